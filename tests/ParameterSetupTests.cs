/*
 * Drives the ParameterSetup plug-in through the main program's menus against a simulator started
 * with no extra image lines, and checks its grids, protect rules, writes and file loads. Run shows
 * the comm log, stores its ListBox in the static commLog field and, after the job, resets the user
 * level, hides the log and closes the window. Writes turns the Modbus write frames in that log
 * into "address:data" strings: "01 10 00 31 00 01 02 05 DC" plus two check bytes becomes
 * "0031:05DC". Grids are reached by tab text and cells by parameter name, so renamed tabs or
 * parameters fail at lookup.
 */
using ActController2.Calveto;
using ActController2.Ctrl;
using ActController2.Dlg;
using ParameterSetup.Calveto;
using ParameterSetup.Ctrl;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Resources = ParameterSetup.Properties.Resources;

namespace Tests
{
    /// <summary>
    /// The ParameterSetup plug-in in the main program against the simulator, used through the
    /// program's menus; the comm log shows the registers written.
    /// </summary>
    public class ParameterSetupTests
    {
        /// <summary>
        /// Starts the program with the simulator and its comm log shown (windows of earlier
        /// programs in this process may still be open), runs the job, hides the log and closes
        /// the program.
        /// </summary>
        private static void Run(Action<DlgMain, MenuBase> job)
        {
            // Set before the window is created so that work posted back to the UI thread runs on
            // this test thread.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // The simulator runs with no extra image lines, so every value the tests read comes
            // from its default image.
            using (new Simulator())
            using (var main = new DlgMain())
            {
                main.Show();
                // The job needs controller 1 connected and its EEPROM read before any grid shows
                // controller values.
                Assert.True(Ui.WaitFor(() => main.ConnectedSlave.SlaveId == 1 && main.ConnectedSlave.IsEepInitDone));
                var menu = (MenuBase)main.MainMenuStrip;
                // Comm logs from earlier runs in this process may still be open; noting them first
                // leaves exactly one new form to find after the click.
                var others = CommLogs().ToList();
                menu.MenuViewCommLog.PerformClick();
                // Stored in a static field, so the tests in this class must not run in parallel
                // with each other.
                commLog = CommLogs().Except(others).Single().Controls.OfType<ListBox>().Single();
                try
                {
                    job(main, menu);
                }
                finally
                {
                    // Tests raise Protect.User, which is static, so it is put back to User even
                    // when the job fails.
                    Protect.User = Protect.UserType.User;
                    // A second click on the same menu item hides the comm log again.
                    menu.MenuViewCommLog.PerformClick();
                    main.Close();
                }
            }
        }

        /// <summary>
        /// ToList copies the items before recursing, so the walk doesn't enumerate the live
        /// collection.
        /// </summary>
        private static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items) =>
            items.Cast<ToolStripItem>().ToList().SelectMany(i => new[] { i }.Concat(i is ToolStripMenuItem m ? Items(m.DropDownItems) : Enumerable.Empty<ToolStripItem>()));

        /// <summary>The menu item with this text under the item with the owner's text.</summary>
        private static ToolStripItem Item(MenuBase menu, string owner, string text) =>
            Items(menu.Items).Single(i => i.Text == text && i.OwnerItem?.Text == owner);

        /// <summary>Shows the plug-in window through its View/Extend menu item.</summary>
        private static T Open<T>(MenuBase menu) where T : Form
        {
            // First matches the first item whose dialog is of type T.
            var item = Items(menu.Items).OfType<ColorToolStripMenuItem>().First(i => i.DialogInfo?.Dialog is T);
            // Clicks only when the window is hidden, so a window shown by an earlier step is
            // returned as it is.
            if (!item.DialogInfo.Dialog.Visible)
            {
                item.PerformClick();
            }
            // Casting through Form takes the dialog from its declared type to the requested form
            // type.
            return (T)(Form)item.DialogInfo.Dialog;
        }

        /// <summary>
        /// Walks every descendant control depth-first, each parent before its children.
        /// </summary>
        private static IEnumerable<Control> All(Control control) => control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>
        /// Throws unless the dialog holds exactly one TabControl.
        /// </summary>
        private static IEnumerable<string> TabTexts(Form dialog) => All(dialog).OfType<TabControl>().Single().TabPages.Cast<TabPage>().Select(p => p.Text);

        private static ParameterDagaGridView Grid(Form dialog, string tab)
        {
            var tabs = All(dialog).OfType<TabControl>().Single();
            // Selects the tab first, so its page is the current one whose first control is taken
            // as the tab page control.
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Text == tab);
            return ((ParameterTabPageControl)tabs.SelectedTab.Controls[0]).DataGridView;
        }

        /// <summary>A parameter's cell: 2 the setting, 4 the controller's value.</summary>
        private static DataGridViewCell Cell(ParameterDagaGridView grid, string name, int column = 2) => grid.Rows[grid.Params.FindIndex(p => p.Name == name)].Cells[column];

        /// <summary>The program's comm log, shown by Run.</summary>
        private static ListBox commLog;

        /// <summary>
        /// The window's title is the menu text with the "&amp;" mnemonic marker removed.
        /// </summary>
        private static IEnumerable<Form> CommLogs() => Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Text == ActController2.Properties.Resources.MenuViewCommLog.Replace("&", ""));

        /// <summary>The register writes (function 10h) sent so far, as "address:data" in hex (a frame sent again after a timeout shows twice).</summary>
        private static List<string> Writes() =>
            commLog.Items.Cast<string>()
                .Select(l => Regex.Match(l, @"Send: .* 01 10 (\w\w) (\w\w) \w\w \w\w \w\w ((?:\w\w )+)\w\w \w\w$")).Where(m => m.Success)
                .Select(m => m.Groups[1].Value + m.Groups[2].Value + ":" + m.Groups[3].Value.Replace(" ", "")).ToList();

        /// <summary>Answers an open-file dialog with the file and the filter (0-based) while the action runs.</summary>
        private static void AnswerOpen(Action action, string file, int filter)
        {
            // This WinForms timer ticks on the UI thread every 100 ms and keeps looking for the
            // open dialog while the action blocks in it.
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // The open-file dialog is recognised as a visible modal form with an "Open"
                    // button.
                    var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && All(f).OfType<Button>().Any(b => b.Text == "Open"));
                    if (dialog != null)
                    {
                        var combos = All(dialog).OfType<System.Windows.Forms.ComboBox>().ToList();
                        // The filter box is the one whose entries mention *.prm; its index chooses
                        // the file type.
                        combos.Single(c => c.Items.Cast<object>().Any(i => i.ToString().Contains("*.prm"))).SelectedIndex = filter;
                        // The editable combo is the file name box.
                        combos.Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                        All(dialog).OfType<Button>().Single(b => b.Text == "Open").PerformClick();
                    }
                };
                // Started before the action, so its ticks run inside the modal dialog's message
                // loop.
                timer.Start();
                // Any message box the load shows is answered by Ui.Answer.
                Ui.Answer(action);
            }
        }

        [Fact]
        public void TabsShowTheControllerImageAndFollowTheProtectCode() => Run((main, menu) =>
        {
            var window = Open<ParameterSetup.Dlg.DlgMain>(menu);

            // Protect code 1 (word 000Ch low byte) hides the administrator tab; a user can't change it.
            Assert.Equal(new[] { "Basic", "Operation", "Step defaults", "I/O functions" }, TabTexts(window));
            var basic = Grid(window, "Basic");
            // Unit name and Max force come from the simulator's default image.
            Assert.Equal("LEY16B-100", Cell(basic, "Unit name").FormattedValue);
            Assert.Equal("100", Cell(basic, "Max force").FormattedValue);
            Assert.Equal("1: Basic", Cell(basic, "Para protect").FormattedValue);
            // At the user level the protect cell is read-only.
            Assert.True(Cell(basic, "Para protect").ReadOnly);
            // Column 4 holds the controller's value of Frame delay.
            Assert.Equal("5", Cell(Grid(window, "Operation"), "Frame delay", 4).FormattedValue);
            Assert.Equal("Write Operation", All(window).Single(c => c.Name == "BtnDownload").Text);

            // An administrator (the level chosen in Help > Password) raises it: the tab is shown.
            Protect.User = Protect.UserType.Administrator;
            // Help > Password applies the level set just above.
            Ui.Answer(menu.MenuHelpPassword.PerformClick);
            // Raising the protect code to 3 is what shows the administrator tab.
            Cell(Grid(window, "Basic"), "Para protect").Value = "3: Administrator";
            Assert.Contains("Controller", TabTexts(window));
            Assert.Equal("mm", Cell(Grid(window, "Controller"), "Unit").FormattedValue);
        });

        [Fact]
        public void WriteRefusesAnEditBelowMinAndSendsOnlyTheChangedWords() => Run((main, menu) =>
        {
            var operation = Grid(Open<ParameterSetup.Dlg.DlgMain>(menu), "Operation");
            // 0 lies below JOG speed's minimum, while 1500 is accepted.
            Cell(operation, "JOG speed").Value = "0";
            Cell(operation, "JOG Accel").Value = "1500";
            // Params[0] is the first parameter of the Operation tab, the one edited below its
            // minimum.
            Assert.Equal(ParamBase.StatusType.LowerLimitError, operation.Params[0].EditStatus);

            var answered = Ui.Answer(((ToolStripMenuItem)Item(menu, Resources.Name, Resources.MenuActionDownloadAll)).PerformClick);
            Assert.True(Ui.WaitFor(() => Writes().Count > 0));
            // Only the valid edit is sent: 1500 is 05DCh at word 0031h; Distinct folds frames sent
            // again after a timeout.
            Assert.Equal(new[] { "0031:05DC" }, Writes().Distinct());
            // The refused edit is reported with an error message.
            Assert.Contains(answered, a => a.StartsWith(Resources.MsgErrorTitle));

            // Read all shows what the controller holds.
            Ui.Answer(((ToolStripMenuItem)Item(menu, Resources.Name, Resources.MenuActionUploadAll)).PerformClick);
            // JOG speed still reads 50 from the controller, so the refused 0 was never written.
            Assert.Equal(new object[] { "50", "1500" }, new[] { Cell(operation, "JOG speed", 4).FormattedValue, Cell(operation, "JOG Accel", 4).FormattedValue });
        });

        [Fact]
        public void WriteBasicWithValidEditsLeavesAnEditAboveMaxMarkedAndUnsent() => Run((main, menu) =>
        {
            var window = Open<ParameterSetup.Dlg.DlgMain>(menu);
            var basic = Grid(window, "Basic");
            // 500 lies above Max force's maximum, and the S-motion rate of 150 turns out to be out
            // of range as well.
            Cell(basic, "Max force").Value = "500";
            Cell(basic, "ACC/DEC pattern").Value = "S-motion";
            Cell(basic, "S-motion rate").Value = "150";
            Cell(basic, "ORIG speed").Value = "30";

            // Write Basic (the button raises Click on a left mouse click). The image's other values lie inside their ranges;
            // word 0001h goes with the controller's S-motion rate.
            var answered = Ui.Answer(() => typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(All(window).Single(c => c.Name == "BtnDownload"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) }));
            Assert.True(Ui.WaitFor(() => Writes().Count > 1));
            // Only ORIG speed's 30 (1Eh at word 0022h) and word 0001h are written; Max force and
            // the S-motion rate are not.
            Assert.Equal(new[] { "0001:0100", "0022:001E" }, Writes().Distinct());
            Assert.Contains(answered, a => a.StartsWith(Resources.MsgErrorTitle));
            // The out-of-range edit stays in the cell instead of reverting to the controller's
            // value.
            Assert.Equal("500", Cell(basic, "Max force").FormattedValue);
            // The two unsent edits stay marked with a limit error.
            Assert.Equal(new[] { "S-motion rate", "Max force" }, basic.Params.Where(p => p.EditStatus == ParamBase.StatusType.UpperLimitError || p.EditStatus == ParamBase.StatusType.LowerLimitError).Select(p => p.Name));

            // Extend > Write all raises the protect word and puts it back with the controller's Max force.
            Open<ParameterSetup.Dlg.DlgExtend>(menu);
            Ui.Answer(((ToolStripMenuItem)Item(menu, Resources.NameExtend, Resources.MenuActionDownloadAll)).PerformClick);
            // Waits until the write that puts the protect word back is the last one in the log.
            Assert.True(Ui.WaitFor(() => Writes().LastOrDefault() == "000C:6401"));
            // Skip(2) passes over the two Basic writes, leaving the raise and then the put-back of
            // word 000Ch.
            Assert.Equal(new[] { "000C:6464", "000C:6401" }, Writes().Distinct().Skip(2));
        });

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ExtendedWriteRaisesTheProtectWordAndAlwaysPutsItBack(bool edit) => Run((main, menu) =>
        {
            var extend = Open<ParameterSetup.Dlg.DlgExtend>(menu);
            if (edit)
            {
                // JOG speed 60 is 003Ch, the data expected at word 0030h below.
                Cell(Grid(extend, Resources.TabExtend), "JOG speed").Value = "60";
            }

            Ui.Answer(((ToolStripMenuItem)Item(menu, Resources.NameExtend, Resources.MenuActionDownloadAll)).PerformClick);

            Assert.True(Ui.WaitFor(() => Writes().LastOrDefault() == "000C:6401"));
            // The protect word is raised before any other write.
            Assert.Equal("000C:6464", Writes().First());
            // The JOG speed write is sent only when the edit was made; without it, only the
            // protect word is raised and put back.
            Assert.Equal(edit, Writes().Contains("0030:003C"));
        });

        [Fact]
        public void BackupAndParameterFilesLoadIntoTheEditValues() => Run((main, menu) =>
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // A fresh folder keeps both files apart from other runs.
            Directory.CreateDirectory(folder);
            var backup = Path.Combine(folder, "saved.bkp");
            var prm = Path.Combine(folder, "made.prm");
            // 470 placeholder rows P0 to P469; the ones used by the test are replaced by index
            // next.
            var rows = Enumerable.Range(0, 470).Select(i => $"P{i}=0").ToArray();
            rows[0] = "ID=1"; rows[1] = "Pattern=1"; rows[4] = "Stroke(+)=120.5"; rows[6] = "Max speed=400"; rows[14] = "Unit name=PRMTEST-XYZ";
            // Header lines, then the rows, form the parameter file read back below.
            File.WriteAllLines(prm, new[] { "[ACT Controller Parameter]", "Version=1.0", "Inch=0", "", "" }.Concat(rows));
            var window = Open<ParameterSetup.Dlg.DlgMain>(menu);
            var basic = Grid(window, "Basic");
            // The Backup items under File > Save and File > Load, found by the owner item's text.
            var save = (ToolStripMenuItem)Item(menu, ActController2.Properties.Resources.MenuFileSave, Resources.MenuFileBackup);
            var load = (ToolStripMenuItem)Item(menu, ActController2.Properties.Resources.MenuFileLoad, Resources.MenuFileBackup);

            Ui.Answer(save.PerformClick, backup);
            Assert.True(File.Exists(backup));

            // Filter index 1 loads the file as a parameter file.
            AnswerOpen(load.PerformClick, prm, 1);
            // The loaded values become edit values, while column 4 still shows the controller's
            // 100.00 for Stroke(+).
            Assert.Equal(new object[] { "120.50", "100.00", "400", "PRMTEST-XYZ" },
                new[] { Cell(basic, "Stroke(+)").FormattedValue, Cell(basic, "Stroke(+)", 4).FormattedValue, Cell(basic, "Max speed").FormattedValue, Cell(basic, "Unit name").FormattedValue });
            // After the .prm load, the main window reports that the plug-in is editing parameters.
            Assert.True(main.IsPluginEditingParameters());

            // Filter index 0 loads the backup saved before the .prm load, so the edit values
            // return to the controller's values.
            AnswerOpen(load.PerformClick, backup, 0);
            Assert.Equal("100.00", Cell(basic, "Stroke(+)").FormattedValue);
            Assert.Equal("LEY16B-100", Cell(basic, "Unit name").FormattedValue);
            // Once the backup values match the controller, the plug-in no longer counts as
            // editing.
            Assert.False(main.IsPluginEditingParameters());
        });
    }
}
