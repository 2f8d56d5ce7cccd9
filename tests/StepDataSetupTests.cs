/*
 * Each test gets a new simulator and main program, waits for slave 1 to finish its EEPROM read,
 * and opens the comm log and the step data window. Tests drive the program's menus and grid cells,
 * then check the frames sent and the device words read back. Dispose closes the program, stops the
 * simulator and turns the upload/download message back on.
 */
using ActController2.Ctrl;
using ActController2.Dlg;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Col = ActController2.Ctrl.StepDataDataGridView.GridCol;
using Setup = ActController2.Calveto.Setup;

namespace Tests
{
    /// <summary>
    /// The step data window in the main program against the simulator: the program scans,
    /// selects the controller and hands it to the plug-in; the tests use the program's menus and
    /// the window's grid, and read the frames sent in the program's comm log.
    /// </summary>
    public class StepDataSetupTests : IDisposable
    {
        /// <summary>
        /// A field initializer runs before the constructor body, so the COM1 link exists before
        /// DlgMain is created.
        /// </summary>
        private readonly Simulator simulator = new Simulator();
        private readonly DlgMain main;
        private readonly Form window;
        private readonly StepDataDataGridView grid;
        private readonly ListBox commLog;

        public StepDataSetupTests()
        {
            // With this context in place, work posted by the program lands on the test thread's
            // message queue, which WaitFor pumps.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Setup.IsShowUpDownloadMessage = false;
            main = new DlgMain();
            try
            {
                main.Show();
                // Waits up to WaitFor's default of 20 s.
                Assert.True(Ui.WaitFor(() => main.ConnectedSlave.SlaveId == 1 && main.ConnectedSlave.IsEepInitDone));
                Menu("View", "Comm log").PerformClick();
                commLog = Application.OpenForms.Cast<Form>().Last(f => f.Text == "Comm log").Controls.OfType<ListBox>().First();
                window = main.MdiChildren.First(f => f.GetType().FullName == "StepDataSetup.Dlg.DlgMain");
                if (!window.Visible)
                {
                    Menu("View", "Step Data").PerformClick();
                }
                grid = (StepDataDataGridView)window.Controls.Find("DataGridStepList", true)[0];
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public void Dispose()
        {
            main.Close();
            main.Dispose();
            simulator.Dispose();
            Setup.IsShowUpDownloadMessage = true;
        }

        /// <summary>
        /// Matches each level by text with '&amp;' mnemonics removed; First throws if a level is
        /// missing.
        /// </summary>
        private ToolStripMenuItem Menu(params string[] path)
        {
            var items = main.MainMenuStrip.Items;
            ToolStripMenuItem item = null;
            foreach (var text in path)
            {
                item = items.OfType<ToolStripMenuItem>().First(i => i.Text.Replace("&", "") == text);
                items = item.DropDownItems;
            }
            return item;
        }

        private void Write() => Menu("Action", "Step Data", "Write changed steps").PerformClick();

        /// <summary>Runs the action while each modal form it opens is answered by the given one.</summary>
        private void Answer(Action action, Action<Form> answer)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            // On each 100 ms tick, every visible modal form is handed to the callback. The
            // callback may see the same form on several ticks, so it must tolerate repeats.
            timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList().ForEach(answer);
            timer.Start();
            action();
            timer.Dispose();
        }

        /// <summary>File > Load > Step Data with a file of the dialog's given file type (0 .bkp, 1 .dat).</summary>
        private void Load(string file, int type) => Answer(Menu("File", "Load", "Step Data").PerformClick, form =>
        {
            // Only controls of exactly type ComboBox count. A form with fewer than two is not the
            // file dialog and is left alone; otherwise the first box is the file type and the
            // second is the file name.
            var boxes = form.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ToList();
            if (boxes.Count < 2)
            {
                return;
            }
            boxes[0].SelectedIndex = type;
            boxes[1].Text = file;
            form.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
        });

        /// <summary>A .dat file of the given step rows, loaded through File > Load.</summary>
        private void LoadDat(params string[] rows)
        {
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".dat");
            // A file of two rows gets StepNum=2, followed by the two rows joined with CRLF.
            File.WriteAllText(file, $"[ACT Controller Drive Data]\r\nVersion=1.0\r\nINCH=0\r\nStepNum={rows.Length}\r\n" + string.Join("\r\n", rows));
            Load(file, 1);
            File.Delete(file);
        }

        /// <summary>Option > Setup with lengths in inch on or off, then OK.</summary>
        private void Inch(bool on) => Answer(Menu("Option", "Setup").PerformClick, form =>
        {
            form.Controls.OfType<CheckBox>().First().Checked = on;
            form.AcceptButton.PerformClick();
        });

        /// <summary>Lets the log take the frames sent so far (it is filled through BeginInvoke).</summary>
        private void Settle()
        {
            // The condition stays false for 300 ms, so WaitFor pumps messages that long and queued
            // log lines get added.
            var until = DateTime.Now.AddMilliseconds(300);
            Ui.WaitFor(() => DateTime.Now > until);
        }

        private void ClearLog()
        {
            // Settling first lets frames from earlier actions arrive before the clear, so they are
            // not counted later.
            Settle();
            commLog.Items.Clear();
        }

        /// <summary>The frames of a function sent since the log was cleared, as hex text without the CRC.</summary>
        private List<string> Sent(string function)
        {
            Settle();
            // The frame text follows the last double space. Its last six characters, a
            // space-separated two-byte CRC such as " AB CD", are cut off.
            return commLog.Items.Cast<string>().Where(l => l.Contains($"Send: {function} "))
                .Select(l => l.Substring(l.LastIndexOf("  ") + 2)).Select(f => f.Substring(0, f.Length - 6)).ToList();
        }

        private string Cell(Col col, int row) => grid[(int)col, row].Value?.ToString();

        private void Edit(Col col, int row, string text) => grid[(int)col, row].Value = text;

        private void Select(int row)
        {
            grid.ClearSelection();
            grid.CurrentCell = grid[0, row];
            grid.Rows[row].Selected = true;
        }

        /// <summary>
        /// Reads one word big-endian: bytes 0x00, 0xC8 give 200.
        /// </summary>
        private int Device(uint address)
        {
            var data = main.ConnectedSlave.ReadEeprom(address, 1);
            return data[0] << 8 | data[1];
        }

        [Fact]
        public void ReadTakesAllStepsFromTheControllerAndDropsEdits()
        {
            Assert.Equal("[Step Data] 01 - LEY16B-100", window.Text);
            Assert.Equal(64, grid.Rows.Count);
            Assert.Equal(new[] { "1 Positioning", "ABS", "100", "50.00" }, new[] { Col.StepNo, Col.MoveMode, Col.Speed, Col.Position }.Select(c => Cell(c, 1)));
            Assert.Equal(("2", ""), (Cell(Col.StepNo, 2), Cell(Col.Speed, 2)));

            Edit(Col.Speed, 1, "250");
            Assert.True(main.IsPluginEditingParameters());
            ClearLog();
            Menu("Action", "Step Data", "Read all steps").PerformClick();
            // 01 03 04 00 00 70 asks slave 1 for 0x70 = 112 registers from 0x0400.
            Assert.Contains("01 03 04 00 00 70", Sent("03"));
            Assert.Equal("100", Cell(Col.Speed, 1));
            Assert.False(main.IsPluginEditingParameters());
        }

        [Fact]
        public void WriteIsRefusedWhileProtectedAndSendsOnlyTheChangedStep()
        {
            // With the word at 0x000C set to 0x6402, Write answers with an Information box and
            // sends nothing. After 0x6401, the write goes through.
            main.WriteParameter(1, 0x000C, 1, new List<byte> { 0x64, 2 });
            Edit(Col.Speed, 1, "200");
            ClearLog();
            Assert.Equal(new[] { "Information: " }, Ui.Answer(Write));
            Assert.Empty(Sent("10"));
            Assert.True(main.IsPluginEditingParameters());

            main.WriteParameter(1, 0x000C, 1, new List<byte> { 0x64, 1 });
            ClearLog();
            Write();
            // Only step 1's speed is sent: slave 1, function 0x10, address 0x0411, one register,
            // two bytes, value 0x00C8 = 200.
            Assert.Equal(new[] { "01 10 04 11 00 01 02 00 C8" }, Sent("10"));
            Assert.Equal(200, Device(0x0411));
            Assert.Equal("200", Cell(Col.Speed, 1));
            Assert.False(main.IsPluginEditingParameters());
        }

        [Fact]
        public void TeachTakesTheCurrentPositionIntoAbsStepsOnly()
        {
            // An inching move of 12.34 mm through the motion command block, as the teaching
            // window sends it.
            main.WriteParameter(1, 0x9102, 6, new List<byte> { 0, 2, 0, 100, 0, 0, 0x04, 0xD2, 0x03, 0xE8, 0x03, 0xE8 });
            main.WriteParameter(1, 0x9100, 1, new List<byte> { 1, 0 });
            // Positions are in hundredths, so 1234 is the 12.34 mm that row 1 should take.
            Assert.True(Ui.WaitFor(() => main.ConnectedSlave.ReadStatus().CurrentPosition == 1234));
            var teach = grid.ContextMenuStrip.Items["MenuGetPos"];

            // Row 0 is switched to INC, and teaching is disabled while it is selected.
            Edit(Col.MoveMode, 0, "INC");
            Select(0);
            Assert.False(teach.Enabled);

            Select(1);
            Assert.True(teach.Enabled);
            teach.PerformClick();
            Assert.Equal("12.34", Cell(Col.Position, 1));
            Assert.Equal("0.00", Cell(Col.Position, 0));
        }

        [Fact]
        public void BackupFileSavesAndLoadsTheSteps()
        {
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".bkp");
            Ui.Answer(Menu("File", "Save", "Step Data").PerformClick, file);
            Assert.True(File.Exists(file));

            Edit(Col.Speed, 1, "200");
            Write();
            Assert.Equal(200, Device(0x0411));

            // Loading the backup brings back speed 100 while the device holds 200, so the grid
            // counts as edited and the write sends 0x0064.
            Load(file, 0);
            Assert.Equal("100", Cell(Col.Speed, 1));
            Assert.True(main.IsPluginEditingParameters());
            ClearLog();
            Write();
            Assert.Equal(new[] { "01 10 04 11 00 01 02 00 64" }, Sent("10"));
            Assert.Equal(100, Device(0x0411));
            File.Delete(file);
        }

        [Fact]
        public void DriveDataFileFillsAllStepsForWriting()
        {
            // 40.05 and 0.57 have no exact double: their hundredths must round, not truncate.
            LoadDat(Enumerable.Range(0, 64).Select(i => $"Step{i}=ABS,{100 + i},{35 + i}.05,1000,1000,0,0,10,100,0,0,0.57,c{i}").ToArray());

            Assert.Equal(new[] { "5 Positioning", "ABS", "105", "40.05", "10", "0.57", "c5" }, new[] { Col.StepNo, Col.MoveMode, Col.Speed, Col.Position, Col.PushingSpeed, Col.PositionWidth, Col.Comment }.Select(c => Cell(c, 5)));
            Write();
            // Step n's block starts at 0x0400 + n * 0x10, so step 5's begins at 0x0450. Speed 105
            // is at +1, 40.05 is at +3 as 4005 = 0x0FA5, and 0.57 is at 0x045F as 57 = 0x39.
            Assert.Equal((1, 105, 0x0FA5, 0x39), (Device(0x0450), Device(0x0451), Device(0x0453), Device(0x045F)));
            Assert.False(main.IsPluginEditingParameters());
        }

        [Fact]
        public void DriveDataFileOfTwoStepsChangesThoseStepsOnly()
        {
            // Step 2's first two words are set to 1 and 100 and read back. The two-step file must
            // leave them, and the comment typed in row 2, untouched.
            main.WriteParameter(1, 0x0420, 2, new List<byte> { 0, 1, 0, 0x64 });
            Menu("Action", "Step Data", "Read all steps").PerformClick();
            Edit(Col.Comment, 2, "kept");
            LoadDat("Step0=ABS,200,10,1000,1000,0,0,10,100,0,0,0.5,a", "Step1=INC,300,20,1000,1000,0,0,10,100,0,0,0.5,b");
            Assert.Equal(new[] { "a", "b", "kept" }, Enumerable.Range(0, 3).Select(i => Cell(Col.Comment, i)));
            Write();
            // Row 1 became INC with speed 300: its first word reads 2 where ABS rows read 1. Step
            // 2 still holds 1 and 100.
            Assert.Equal((2, 300, 1, 100), (Device(0x0410), Device(0x0411), Device(0x0420), Device(0x0421)));
        }

        [Fact]
        public void DriveDataFileWithABadStepIsRefused()
        {
            var speeds = new[] { Cell(Col.Speed, 0), Cell(Col.Speed, 1) };
            // Step1 has only two fields, so the whole file is refused with an Error box and
            // neither row changes.
            Assert.Equal(new[] { "Error: " }, Ui.Answer(() => LoadDat("Step0=ABS,200,10,1000,1000,0,0,10,100,0,0,0.5,a", "Step1=INC,300")));
            Assert.Equal(speeds, new[] { Cell(Col.Speed, 0), Cell(Col.Speed, 1) });
            Assert.False(main.IsPluginEditingParameters());
        }

        [Fact]
        public void AnEntryBetweenHundredthsIsWrittenAsShown()
        {
            Edit(Col.Position, 1, "12.345");
            // Shown and written values agree: 12.345 shows as 12.35 and is stored as 1235.
            Assert.Equal("12.35", Cell(Col.Position, 1));
            Write();
            Assert.Equal(1235, Device(0x0413));
        }

        [Fact]
        public void InchOnAndOffLeavesTheStepsUnchanged()
        {
            var steps = new[] { Col.Speed, Col.Position, Col.Accel, Col.Decel, Col.PositionWidth };
            try
            {
                Inch(true);
                Assert.Equal(new[] { "3.9", "1.969", "39.4", "39.4", "0.020" }, steps.Select(c => Cell(c, 1)));
                Inch(false);
            }
            finally
            {
                // Unit.IsInch is static, so it is reset even when an assertion fails and cannot
                // leak into later tests.
                ActController2.Calveto.Unit.IsInch = false;
            }
            // After the round trip through inch, the cells show their exact values again, nothing
            // is marked edited and nothing is written.
            Assert.Equal(new[] { "100", "50.00", "1000", "1000", "0.50" }, steps.Select(c => Cell(c, 1)));
            Assert.False(main.IsPluginEditingParameters());
            ClearLog();
            Write();
            Assert.Empty(Sent("10"));
        }
    }
}
