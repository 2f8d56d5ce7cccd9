/*
 * Runs the wave monitor as the main window opens it, against the simulator. Checks monitoring
 * runs, the chart and its data grid, tab and setup editing, and saving data, images and setup
 * files. Run gives each test a connected main window with the monitor open on its default setup,
 * then closes both. Tests start and end a run with the S and E keys through Chart_KeyDown, and
 * answer file dialogs and message boxes through Ui.Answer. Private controls and fields are reached
 * by name through reflection, and the page is fetched again after anything that rebuilds it.
 */
using ActController2.Calveto;
using ActController2.Ctrl;
using ActController2.Dlg;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WaveMonitor.Calveto;
using WaveMonitor.Ctrl;
using Xunit;
using Wave = WaveMonitor.Properties.Resources;

namespace Tests
{
    /// <summary>
    /// The wave monitor as the main window loads it (View > WaveMonitor), against the simulator,
    /// starting from the default setup: Monitor1 plots position, speed and torque (0x9000-0x9003).
    /// </summary>
    public class WaveMonitorTests
    {
        private static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items) =>
            items.Cast<ToolStripItem>().ToList().SelectMany(i => new[] { i }.Concat(i is ToolStripMenuItem m ? Items(m.DropDownItems) : Enumerable.Empty<ToolStripItem>())).ToList();

        private static IEnumerable<Control> All(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        private static ToolStripItem Menu(DlgMain main, string text) => Items(main.MainMenuStrip.Items).First(i => i.Text == text);

        /// <summary>
        /// The setup page is the selected tab of the first tab control. A reset or a loaded setup
        /// file builds new pages, so callers fetch it again after those.
        /// </summary>
        private static SetupTabPage Page(Form wave) => (SetupTabPage)All(wave).OfType<ColorTabControl>().First().SelectedTab;

        /// <summary>A new file name with the dialog's extension (so no overwrite question).</summary>
        private static string NewFile(string extension)
        {
            // The name is fixed per extension, so each run deletes the previous file first.
            var file = Path.Combine(Path.GetTempPath(), "wave-test." + extension);
            File.Delete(file);
            return file;
        }

        private static List<double> Column(DataGridView grid, int column) =>
            grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToDouble(r.Cells[column].Value)).ToList();

        /// <summary>Runs the job with the main window on the simulator and the monitor window open.</summary>
        private static void Run(Action<DlgMain, Form> job, params string[] image)
        {
            // Gives the test thread a Windows Forms context, so work the windows post back runs on
            // this thread while Ui.WaitFor pumps its messages.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // Resets the settings so every test starts from the default setup, whatever an earlier
            // test saved.
            WaveMonitor.Properties.Settings.Default.Reset();
            using (new Simulator(image))
            using (var main = new DlgMain())
            {
                main.Show();
                // Waits until slave 1 is connected and its parameters are loaded before the
                // monitor is opened.
                Assert.True(Ui.WaitFor(() => main.ConnectedSlave.SlaveId == 1 && main.ConnectedSlave.IsEepInitDone));
                // Finds the monitor window by its type, through the View item that holds it.
                var view = Items(main.MainMenuStrip.Items).OfType<ColorToolStripMenuItem>().First(i => i.DialogInfo?.Dialog is WaveMonitor.Dlg.DlgMain);
                view.PerformClick();
                try
                {
                    job(main, view.DialogInfo.Dialog);
                }
                finally
                {
                    // The monitor's last round (and its poll restart) ends before the window.
                    Ui.WaitFor(() => false, 600);
                    // The user level is static, so tests that raise it to Maker get it set back
                    // here.
                    Protect.User = Protect.UserType.User;
                    main.Close();
                }
            }
        }

        [Fact]
        public void MonitoringAddsTheControllersValuesAndPlotsThem()
        {
            // Step 1 at 5 mm/s: 10 s from 0 to 50 mm, so samples fall inside the move even when the
            // monitor stalls for a few seconds as the drive starts on a loaded machine.
            Run((main, wave) =>
            {
                var page = Page(wave);
                var grid = page.ChartTabPage.ChartDataGridView;
                // S starts a run; the key is accepted, and accepted keys return false in these
                // tests.
                Assert.False(page.Chart_KeyDown(Keys.S));
                // Servo on, step 1 selected, then coil 0x1A written to set the axis moving while
                // the run records.
                main.WriteCoil(1, 0x19, true);
                main.WriteStepNo(1, 1);
                main.WriteCoil(1, 0x1A, true);
                // Waits for more than two rows and a last position cell of 50, the step's end
                // point.
                Assert.True(Ui.WaitFor(() => grid.Rows.Count > 2 && Column(grid, 2).Last() == 50));
                Assert.False(page.Chart_KeyDown(Keys.E));

                // Rows: #, time, position [mm], speed, torque; under way at 5 mm/s.
                var rows = grid.Rows.Cast<DataGridViewRow>().ToList();
                // At least one row must show 5 mm/s with the position strictly between 0 and 50,
                // so a sample was taken during the move.
                Assert.Contains(rows, r => (double)r.Cells[3].Value == 5 && (double)r.Cells[2].Value > 0 && (double)r.Cells[2].Value < 50);
                var position = page.ChartTabPage.Chart.Series[Wave.CurrentPosition + "[mm]"];
                // Each chart series holds the same values as its grid column: position from column
                // 2, speed from column 3, and the time column as the x values.
                Assert.Equal(Column(grid, 2), position.Points.Select(p => p.YValues[0]));
                Assert.Equal(Column(grid, 1), position.Points.Select(p => p.XValue));
                Assert.Equal(Column(grid, 3), page.ChartTabPage.Chart.Series[Wave.CurrentSpeed + "[mm/s]"].Points.Select(p => p.YValues[0]));
            }, "R 0411 0005");
        }

        [Fact]
        public void SerialEnableStopsTheMonitoringAndOfflineRefusesStart()
        {
            Run((main, wave) =>
            {
                var page = Page(wave);
                Assert.False(page.Chart_KeyDown(Keys.S));
                // Setting coil 0x30 stops the run and disables Start, and clearing it enables
                // Start again.
                main.WriteCoil(1, 0x30, true);
                Assert.True(Ui.WaitFor(() => !page.IsStart && !page.SetupControl.BtnStart.Enabled));

                main.WriteCoil(1, 0x30, false);
                Assert.True(Ui.WaitFor(() => page.SetupControl.BtnStart.Enabled));
                ((MenuBase)main.MainMenuStrip).MenuOptionDisconnect.PerformClick();
                // After Disconnect, Start is disabled at once and the S key is refused, returning
                // true.
                Assert.False(page.SetupControl.BtnStart.Enabled);
                Assert.True(page.Chart_KeyDown(Keys.S));
            });
        }

        [Fact]
        public void PausedChartGetsTheRowsAtStopAndTheMainPollPauses()
        {
            Run((main, wave) =>
            {
                var page = Page(wave);
                // Maker level is set before AutoCreateCommand, as in the other tests that call it.
                Protect.User = Protect.UserType.Maker;
                page.SetupControl.AutoCreateCommand();
                // Chart updates are held back and the I/O monitor is switched off, so rows must
                // reach the grid only when the run ends.
                All(wave).OfType<CheckBox>().Single(c => c.Name == "ChkStopUpdateChart").Checked = true;
                All(wave).OfType<CheckBox>().Single(c => c.Name == "ChkIoMonitor").Checked = false;
                Assert.False(page.Chart_KeyDown(Keys.S));
                Ui.WaitFor(() => false, 1500);
                // While the held run goes on, the main window has stopped its own polling, the
                // wait dialog shows and the grid is still empty.
                Assert.True(main.IsStopMonitorMode);
                Assert.True(page.DlgMonitorWait.Visible);
                Assert.Equal(0, page.ChartTabPage.ChartDataGridView.Rows.Count);

                // Ending the run resumes the main poll, hides the dialog and delivers the held
                // rows.
                Assert.False(page.Chart_KeyDown(Keys.E));
                Assert.False(main.IsStopMonitorMode);
                Assert.False(page.DlgMonitorWait.Visible);
                Assert.True(page.ChartTabPage.ChartDataGridView.Rows.Count > 2);
            });
        }

        [Fact]
        public void MonitoringStartedAgainAtOnceRunsOnce()
        {
            Run((main, wave) =>
            {
                var page = Page(wave);
                Assert.False(page.Chart_KeyDown(Keys.S));
                // The run is stopped after 1 s and started again at once. A second run left going
                // would add rows with times repeated or out of order.
                Ui.WaitFor(() => false, 1000);
                Assert.False(page.Chart_KeyDown(Keys.E));
                Assert.False(page.Chart_KeyDown(Keys.S));
                Ui.WaitFor(() => false, 2500);
                Assert.False(page.Chart_KeyDown(Keys.E));

                // One run's rows, counting up in time.
                var times = Column(page.ChartTabPage.ChartDataGridView, 1);
                Assert.True(times.Count > 3);
                // Sorted distinct times equal the column only if the times strictly increase.
                Assert.Equal(times.OrderBy(time => time).Distinct(), times);
            });
        }

        [Fact]
        public void AnUnnamedSeriesKeepsTheRowsWhenTheSeriesChange()
        {
            Run((main, wave) =>
            {
                var page = Page(wave);
                // A setup whose first series has no axis name: it gets no grid column.
                page.SetupControl.MonitorSeries.Items[0].AxisName = null;
                // The test read adds one row even though the first series has no column.
                Assert.False(page.SetupControl.StartMonitorEvent(page.SetupControl.MonitorSeries, 0));
                var grid = page.ChartTabPage.ChartDataGridView;
                Assert.Equal(1, grid.Rows.Count);

                // Unchecking the second series hides its speed column without dropping the row,
                // and the column keeps its header.
                All(page.SetupControl).OfType<SeriesDataGridView>().Single().Rows[1].Cells[0].Value = false;
                Assert.Equal(1, grid.Rows.Count);
                // Grid columns are bound by series index, so "1" is the second series, speed.
                var speed = grid.Columns.Cast<DataGridViewColumn>().Single(c => c.DataPropertyName == "1");
                Assert.Equal((Wave.CurrentSpeed + "[mm/s]", false), (speed.HeaderText, speed.Visible));
            });
        }

        [Fact]
        public void RemoveTakesTheClickedTabAndItsSetup()
        {
            Run((main, wave) =>
            {
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                var tabs = All(wave).OfType<ColorTabControl>().First();
                // Tab 0 stays selected, so the removed tab can only be the one that was clicked.
                tabs.SelectedIndex = 0;
                var tab = tabs.GetTabRect(1);
                // 0x0205 is WM_RBUTTONUP, and lParam packs y in the high 16 bits and x in the low
                // 16 bits at the centre of tab 1. For example, a rect at x 100, width 80, y 2,
                // height 20 gives (12 << 16) | 140.
                var rightClick = Message.Create(tabs.Handle, 0x0205, IntPtr.Zero, (IntPtr)((tab.Y + tab.Height / 2) << 16 | (tab.X + tab.Width / 2)));
                // The message goes straight to the tab control's WndProc; Remove is then clicked
                // on the tab menu and the menu is closed.
                typeof(ColorTabControl).GetMethod("WndProc", flags).Invoke(tabs, new object[] { rightClick });
                ((ToolStripItem)typeof(WaveMonitor.Dlg.DlgMain).GetField("MenuRemove", flags).GetValue(wave)).PerformClick();
                ((ContextMenuStrip)typeof(WaveMonitor.Dlg.DlgMain).GetField("TabContextMenu", flags).GetValue(wave)).Close();

                var setup = (MonitorSetup)typeof(WaveMonitor.Dlg.DlgMain).GetField("setup", flags).GetValue(wave);
                Assert.Equal(1, tabs.TabCount);
                // One tab is left, and the setup's items match the remaining tabs' texts in order.
                Assert.Equal(tabs.TabPages.Cast<TabPage>().Select(p => p.Text), setup.SetupItems.Select(i => i.Name));
            });
        }

        [Fact]
        public void AutoCreateTestReadAndExports()
        {
            Run((main, wave) =>
            {
                var page = Page(wave);
                Protect.User = Protect.UserType.Maker;
                page.SetupControl.AutoCreateCommand();
                // AutoCreateCommand builds a single multi-register read of four words at 0x9000.
                var command = Assert.Single(page.SetupControl.MonitorSeries.Commands.Items);
                Assert.IsType<CommandReadMultipleRegisters>(command);
                Assert.Equal((0x9000u, 4), (command.DecAddress, command.DataLength));

                // The test read fetches the status itself: the local image is cleared first.
                main.ConnectedSlave.WriteEeprom(0x9000, 4, new List<byte>(new byte[8]));
                Assert.False(page.SetupControl.StartMonitorEvent(page.SetupControl.MonitorSeries, 0));
                var grid = page.ChartTabPage.ChartDataGridView;
                // From the image line, 0x0FA0 is 4000, shown as 40.0 mm, followed by 7 and 30.
                // Before them come row number 1 and time 0.
                Assert.Equal(new object[] { 1L, 0L, 40.0, 7.0, 30.0 }, grid.Rows[0].Cells.Cast<DataGridViewCell>().Take(5).Select(c => c.Value));

                var csv = NewFile("csv");
                // Ui.Answer types the new file name into the save dialog and clicks Save.
                Ui.Answer(Menu(main, Wave.MenuFileMonitorDataSave).PerformClick, csv);
                var lines = File.ReadAllLines(csv);
                Assert.Equal(2, lines.Length);
                // The file holds a header line and one data row, since the test read made one row.
                Assert.StartsWith($"#,{Wave.DataGridMonitorTime},Position[mm],Speed[mm/s],Torque[%],", lines[0]);
                Assert.StartsWith("1,0,40,7,30,", lines[1]);

                var bmp = NewFile("bmp");
                Ui.Answer(Menu(main, Wave.MenuFileMonitorImageSave).PerformClick, bmp);
                using (var image = new Bitmap(bmp))
                {
                    // The saved image has the chart's size.
                    Assert.Equal(page.ChartTabPage.Chart.Size, image.Size);
                }
            }, "R 9000 0000 0FA0 0007 001E");
        }

        [Fact]
        public void SetupFileKeepsTheSetupAndItsColoursOverAReset()
        {
            Run((main, wave) =>
            {
                Protect.User = Protect.UserType.Maker;
                var page = Page(wave);
                page.SetupControl.AutoCreateCommand();
                // The sampling cycle 50 and pattern 1's background are changed so the reset and
                // the reload can be told apart.
                page.SetupControl.NumericSamplingCycle.Value = 50;
                Menu(main, Wave.MenuActionPattern1).PerformClick();
                Assert.Equal(Color.FromArgb(0xFF, 0xFF, 0x80), page.ChartTabPage.Chart.BackColor);
                // Pattern 1's background picked in the colour dialog (its first colour, OK).
                var back = Items(main.MainMenuStrip.Items).Where(i => i.Text == Wave.MenuActionColorBackColor).First();
                Ui.Answer(back.PerformClick);
                var picked = MonitorSetup.ColorList[2].BackColor;
                Assert.Equal(picked, page.ChartTabPage.Chart.BackColor);

                var file = NewFile("jwm");
                // Saves the setup file. Reset then asks one question, answered Yes, and brings
                // back the defaults: no commands, cycle 300 and a black background.
                Ui.Answer(Menu(main, Wave.MenuFileSetupFile).PerformClick, file);
                Assert.Single(Ui.Answer(Menu(main, Wave.ResetSetup).PerformClick, button: "Yes"));
                page = Page(wave);
                Assert.Empty(page.SetupControl.MonitorSeries.Commands.Items);
                Assert.Equal(300, page.SetupControl.NumericSamplingCycle.Value);
                Assert.Equal(Color.Black, page.ChartTabPage.Chart.BackColor);

                // Loading the saved file restores the command and the cycle. Applying pattern 1
                // again gives the picked colour, so the file also keeps the pattern colours.
                Ui.Answer(Menu(main, Wave.Name + " " + Wave.MenuFileSetupFile).PerformClick, file);
                page = Page(wave);
                Assert.IsType<CommandReadMultipleRegisters>(Assert.Single(page.SetupControl.MonitorSeries.Commands.Items));
                Assert.Equal(50, page.SetupControl.NumericSamplingCycle.Value);
                Menu(main, Wave.MenuActionPattern1).PerformClick();
                Assert.Equal(picked, page.ChartTabPage.Chart.BackColor);
            });
        }

        [Fact]
        public void NewTabTakesASeriesNamedAfterItsParameter()
        {
            Run((main, wave) =>
            {
                var tabs = All(wave).OfType<ColorTabControl>().First();
                var menuAdd = (ToolStripItem)typeof(WaveMonitor.Dlg.DlgMain).GetField("MenuAdd", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(wave);
                // Adding a tab makes three from the default two and selects the new one, so Page
                // returns it.
                menuAdd.PerformClick();
                Assert.Equal(3, tabs.TabCount);
                var page = Page(wave);
                Assert.Equal(Wave.NewTab, page.Text);

                // Data type Register, parameter Step No., shown: the row is named after the parameter.
                var grid = All(page.SetupControl).OfType<SeriesDataGridView>().Single();
                // A new setup has 16 series rows.
                Assert.Equal(16, grid.Rows.Count);
                // Function code, address 0x9006 and the shown box are set in that order, and the
                // two name cells then take the parameter's name.
                grid.Rows[0].Cells[4].Value = DataType.WaveFunctionCode.ReadMultipleRegisters;
                grid.Rows[0].Cells[5].Value = 0x9006u;
                grid.Rows[0].Cells[0].Value = true;
                Assert.Equal(new object[] { Wave.StepNo, Wave.StepNo }, new[] { grid.Rows[0].Cells[2].Value, grid.Rows[0].Cells[3].Value });
                // The shown series appears in the chart and as a visible grid column under the
                // same name.
                Assert.Contains(page.ChartTabPage.Chart.Series, s => s.Name == Wave.StepNo);
                Assert.Contains(page.ChartTabPage.ChartDataGridView.Columns.Cast<DataGridViewColumn>(), c => c.HeaderText == Wave.StepNo && c.Visible);
            });
        }
    }
}
