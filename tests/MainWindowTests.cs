/*
 * Runs the main window against the simulator and checks, through its menus, controls and a few
 * private fields, that each main-program feature reaches controller 1. Every test builds a Bench,
 * which sets a WinForms synchronization context, starts the simulator with optional image lines,
 * shows the window and waits until controller 1 is connected and its EEPROM has been read. Dispose
 * then closes the window before the simulator. Private fields and the protected mouse handler are
 * reached by reflection, so renaming those members breaks the tests at run time, not at compile
 * time.
 */
using ActController2.Calveto;
using ActController2.Ctrl;
using ActController2.Dlg;
using ActController2.Plugin;
using ActController2.Serial;
using JXCController;
using JXCController.Calveto;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static ActController2.Serial.Protocol.SerialProtocol;

namespace Tests
{
    /// <summary>The main program's window, as Program starts it, against the simulator.</summary>
    public class MainWindowTests
    {
        /// <summary>
        /// Flattens the whole menu tree depth-first, each item before its drop-down items, so
        /// deeply nested commands can be found by type or dialog.
        /// </summary>
        private static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items) =>
            items.Cast<ToolStripItem>().SelectMany(i => new[] { i }.Concat(i is ToolStripMenuItem m ? Items(m.DropDownItems) : Enumerable.Empty<ToolStripItem>()));

        /// <summary>
        /// GetField returns null for an unknown or renamed field name, so a wrong name fails here
        /// with a NullReferenceException, and a wrong T fails with an InvalidCastException.
        /// </summary>
        private static T Get<T>(object owner, string field) => (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>
        /// Calls the protected OnMouseClick with a left click at (5,5), for controls that act on a
        /// mouse click and have no PerformClick.
        /// </summary>
        private static void Click(Control control) => typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });

        /// <summary>The main window started on the simulator, with controller 1 found and read.</summary>
        private sealed class Bench : IDisposable
        {
            /// <summary>
            /// Created after the synchronization context is set, and disposed only after the window
            /// has closed.
            /// </summary>
            private readonly Simulator simulator;
            public readonly DlgMain Main;

            public Bench(params string[] image)
            {
                // Installed before the window is created so that work posted back to the UI thread
                // runs on this test thread's message loop.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                simulator = new Simulator(image);
                Main = new DlgMain();
                Main.Show();
                // Every test starts from a connected controller 1 whose EEPROM is read; if WaitFor
                // gives up, the constructor fails and no test body runs.
                Assert.True(Ui.WaitFor(() => Main.ConnectedSlave.SlaveId == 1 && Main.ConnectedSlave.IsEepInitDone));
            }

            public MenuBase Menu => (MenuBase)Main.MainMenuStrip;

            /// <summary>
            /// True only when the window is connected to id 1, its EEPROM read is done and its
            /// private pollTimer is running.
            /// </summary>
            public bool IsPolled => Main.ConnectedSlave.SlaveId == 1 && Main.ConnectedSlave.IsEepInitDone && Get<System.Windows.Forms.Timer>(Main, "pollTimer").Enabled;

            public int Position
            {
                get
                {
                    // The status request to controller 1 comes first, so each WaitFor poll reads a
                    // CurrentPosition from the latest request.
                    Main.ReadStatus(1);
                    return Main.ConnectedSlave.ReadStatus().CurrentPosition;
                }
            }

            /// <summary>
            /// Closes and disposes the window before the simulator, so nothing is still talking to
            /// the controller when it goes away.
            /// </summary>
            public void Dispose()
            {
                Main.Close();
                Main.Dispose();
                simulator.Dispose();
            }
        }

        [Fact]
        public void EveryPluginIsCreatedWithItsMenuItems()
        {
            using (var bench = new Bench())
            {
                var folder = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "plugins");
                // Loads every DLL in the plugins folder next to the executable and keeps the names
                // of those that export a PluginDefine subclass.
                var pluginAssemblies = Directory.GetFiles(folder, "*.dll").Select(Assembly.LoadFrom)
                    .Where(a => a.GetExportedTypes().Any(t => t.IsSubclassOf(typeof(PluginDefine)))).Select(a => a.GetName().Name).ToList();
                var menuAssemblies = Items(bench.Menu.Items).OfType<ColorToolStripMenuItem>().Where(i => i.DialogInfo != null).Select(i => i.DialogInfo.Dialog.GetType().Assembly.GetName().Name);
                // Without this check, an empty plugin set would pass the subset test trivially.
                Assert.NotEmpty(pluginAssemblies);
                // The plugin names must be a subset of the menu dialogs' assembly names, so each
                // plugin has at least one menu item; the menu may also hold the main program's own
                // dialogs.
                Assert.Subset(new HashSet<string>(menuAssemblies), new HashSet<string>(pluginAssemblies));
            }
        }

        [Fact]
        public void TransactionsReachTheController()
        {
            using (var bench = new Bench())
            {
                var main = bench.Main;
                Assert.Equal(SerialErrorCode.Success, main.WriteParameter(1, 0x0030, 1, new List<byte> { 0x00, 0x2A }));
                // Zeroes the cached word, so the 2Ah checked below can only have come back from
                // the controller by the read.
                main.ConnectedSlave.WriteEeprom(0x0030, 1, new List<byte> { 0, 0 });
                Assert.Equal(SerialErrorCode.Success, main.ReadParameter(1, 0x0030, 1));
                Assert.Equal(0x2A, main.ConnectedSlave.ReadEeprom(0x0030, 1).MakeWord());
                Assert.Equal(SerialErrorCode.Success, main.WriteCoil(1, 0x19, true));
                // Reads 10h inputs from 40h, so 49h, checked next, lies inside the range just
                // read.
                Assert.Equal(SerialErrorCode.Success, main.ReadInputStatus(1, 0x40, 0x10));
                Assert.True(main.ConnectedSlave.ReadInData(0x49, 1)[0]);
            }
        }

        [Fact]
        public void FileSaveWritesTheAlarmsAndTheBackup()
        {
            using (var bench = new Bench("R 0380 1020 0000"))
            {
                var csv = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                // Answers the save dialog that the menu item opens with this temporary path.
                Ui.Answer(bench.Menu.MenuFileAlarm.PerformClick, csv);
                // The codes 016 and 032 are 10h and 20h, the bytes the image line sets at 0380h.
                Assert.Equal(new[] { "[Current Alarm]", "No.01,01-016,The axis could not reach its target.", "No.02,01-032,The motor current stayed above its limit." }, File.ReadAllLines(csv).Take(3));

                var backup = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                Ui.Answer(bench.Menu.MenuFileBackup.PerformClick, backup);
                var copy = new JxcController();
                // Reading the saved backup into a new controller object round-trips the file, so
                // its 20h bytes at 0400h must match the live EEPROM.
                new JxcBackupFile().Read(backup, copy);
                Assert.Equal(bench.Main.ConnectedSlave.ReadEeprom(0x0400, 0x20), copy.ReadBufferData(0x0400, 0x20));
            }
        }

        [Fact]
        public void CaptureSavesAndPrintPreviewsTheActiveWindow()
        {
            using (var bench = new Bench())
            {
                var bitmap = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                Ui.Answer(bench.Menu.MenuFileCapture.PerformClick, bitmap);
                // A bitmap file begins with the bytes "BM".
                Assert.Equal("BM", new string(File.ReadAllBytes(bitmap).Take(2).Select(b => (char)b).ToArray()));
                // The print preview must report exactly one distinct text while it runs.
                Assert.Single(Ui.Answer(bench.Menu.MenuFilePrintWindow.PerformClick).Distinct());
            }
        }

        [Fact]
        public void DisconnectAndConnectFromTheControllerList()
        {
            using (var bench = new Bench())
            {
                bench.Menu.MenuOptionDisconnect.PerformClick();
                // Disconnecting sets the connected id to 0 and disables the menu item, so it can't
                // be run twice.
                Assert.Equal(0u, bench.Main.ConnectedSlave.SlaveId);
                Assert.False(bench.Menu.MenuOptionDisconnect.Enabled);

                var list = bench.Main.Controls.OfType<SlaveManageDataGridView>().Single();
                Assert.Equal(SerialErrorCode.Success, list.OnClickConnect(1));
                Assert.True(Ui.WaitFor(() => bench.IsPolled));

                // An id with no controller keeps the no-response LED.
                Assert.NotEqual(SerialErrorCode.Success, list.OnClickConnect(5));
                // Row index 4 is the fifth row, the one checked for id 5; cell 1 carries the LED
                // colour.
                Assert.Equal(list.LedColorList[(int)SlaveInfo.SlaveStatus.NoResponse], ((DataGridViewWithStatusLabelCell)Get<DataGridView>(list, "SlaveDataGridView").Rows[4].Cells[1]).BackColor);
            }
        }

        [Fact]
        public void DriveBarDrivesTheChosenStep()
        {
            using (var bench = new Bench())
            {
                bench.Menu.MenuViewDrive.PerformClick();
                // MenuStrip derives from ToolStrip, so it is excluded to find the one drive bar.
                var bar = bench.Main.Controls.OfType<ToolStrip>().Single(t => !(t is MenuStrip));
                var stepNo = bar.Items.OfType<ToolStripNumericUpDown>().Single();
                var drive = bar.Items.OfType<ToolStripEllipseButton>().Single();
                // Both the step box and the drive button must be laid out larger than 20 pixels,
                // not merely present.
                Assert.True(bar.Visible && stepNo.Enabled && new ToolStripItem[] { stepNo, drive }.All(i => i.Width > 20 && i.Height > 20));
                // Drives step 1 and expects position 5000, then step 0 and expects position 0.
                foreach (var (step, position) in new[] { (1, 5000), (0, 0) })
                {
                    // Typed, without Return.
                    stepNo.NumericUpDown.Text = $"{step}";
                    // The click goes to the hosted control, not to the ToolStrip item that wraps
                    // it.
                    Click(drive.Control);
                    Assert.True(Ui.WaitFor(() => bench.Position == position));
                }
            }
        }

        [Fact]
        public void AlarmWindowResetsAndClearsTheAlarms()
        {
            using (var bench = new Bench("R 0384 1020 0000"))
            {
                var main = bench.Main;
                var alarm = Get<DlgAlarm>(main, "dlgAlarm");
                var current = Get<AlarmDataGridView>(alarm, "DataGridCurrentAlarm");
                // A row counts as shown alarm only when its Code is not empty.
                bool Shows() => ((BindingSource)current.DataSource).List.Cast<AlarmDataGridView.SlaveAlarmData>().Any(a => a.Code != "");
                // Two rounds check that a reset leaves the controller able to raise and reset an
                // alarm again.
                for (var i = 0; i < 2; i++)
                {
                    // Step 5 is not set: driving it raises an alarm.
                    main.WriteStepNo(1, 5);
                    // Setting coil 1Ah and then clearing it gives a single on-off pulse.
                    main.WriteCoil(1, 0x1A, true);
                    main.WriteCoil(1, 0x1A, false);
                    Assert.True(Ui.WaitFor(() => main.ConnectedSlave.IsAlarm && Shows()));
                    Click(Get<Control>(alarm, "BtnReset"));
                    Assert.True(Ui.WaitFor(() => !main.ConnectedSlave.IsAlarm && !Shows()));
                    // Reads the four bytes at 0380h back from the controller, so the check below
                    // sees the state after the reset.
                    main.ReadParameter(1, 0x0380, 4);
                    Assert.All(main.ConnectedSlave.ReadEeprom(0x0380, 4), b => Assert.Equal(0, b));
                }

                // Clear asks for confirmation, which is answered Yes; the image line made 0384h
                // non-zero beforehand.
                Ui.Answer(() => Click(Get<Control>(alarm, "BtnClear")), button: "Yes");
                main.ReadParameter(1, 0x0384, 0x3C);
                Assert.All(main.ConnectedSlave.ReadEeprom(0x0384, 0x3C), b => Assert.Equal(0, b));
            }
        }

        [Theory]
        [InlineData("OK")]
        [InlineData("Cancel")]
        public void CommunicationSetupLeavesTheControllerReadAndPolled(string button)
        {
            using (var bench = new Bench())
            {
                // Either button on the setup dialog, followed by OK on the next message, must
                // leave controller 1 read and polled again.
                Ui.Press(bench.Menu.MenuOptionSetup.PerformClick, ActController2.Properties.Resources.SetupComm, button, "OK");
                Assert.True(Ui.WaitFor(() => bench.IsPolled));
            }
        }

        [Fact]
        public void VersionShowsTheProgramTheControllerAndThePlugins()
        {
            using (var bench = new Bench())
            {
                // Version shows exactly one message, which must hold the controller version and
                // the Teaching plugin's name.
                var shown = Ui.Answer(bench.Menu.MenuHelpVersion.PerformClick).Single();
                Assert.Contains("Controller version: 1.10", shown);
                Assert.Contains("Teaching", shown);
            }
        }

        [Fact]
        public void WindowMenuArrangesAndClosesTheWindows()
        {
            using (var bench = new Bench())
            {
                // Windows that earlier runs left open come back: Close all closes them first.
                bench.Menu.MenuWindowAllClose.PerformClick();
                // Close all must leave no MDI child visible.
                Assert.DoesNotContain(bench.Main.MdiChildren, f => f.Visible);
                bench.Menu.MenuViewAlarm.PerformClick();
                // Opens the Teaching plugin's window, found by its dialog's full type name.
                Items(bench.Menu.Items).OfType<ColorToolStripMenuItem>().First(i => i.DialogInfo?.Dialog.GetType().FullName == "Teaching.Dlg.DlgMain").PerformClick();
                var windows = bench.Main.MdiChildren.Where(f => f.Visible).ToList();
                // Exactly the alarm window and the Teaching window must be visible.
                Assert.Equal(2, windows.Count);

                bench.Menu.MenuWindowCascade.PerformClick();
                // Cascade must offset the two windows so they don't share a location.
                Assert.NotEqual(windows[0].Location, windows[1].Location);
                bench.Menu.MenuWindowTileVertical.PerformClick();
                Assert.Equal(windows[0].Top, windows[1].Top);
                // Tiled vertically, the windows share a top edge and sit side by side, at least
                // one window width apart.
                Assert.True(Math.Abs(windows[1].Left - windows[0].Left) >= windows[0].Width);

                // Closing all again checks the command also works on windows it just arranged.
                bench.Menu.MenuWindowAllClose.PerformClick();
                Assert.DoesNotContain(bench.Main.MdiChildren, f => f.Visible);
            }
        }
    }
}
