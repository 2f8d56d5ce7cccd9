using Setup = ActController2.Calveto.Setup;
using ActController2.Ctrl;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Col = ActController2.Ctrl.StepDataDataGridView.GridCol;

namespace Tests
{
    /// <summary>
    /// The step data window (009) in the main program against the controller simulator on COM1:
    /// the program scans, selects the controller and hands it to the plug-in; the tests use the
    /// program's menus and the window's grid, and read the frames sent in the program's comm log.
    /// Modal boxes are answered by a timer: file dialogs with the next queued file, others closed.
    /// </summary>
    public class StepDataSetupTests : IDisposable
    {
        private readonly Process simulator;
        private readonly ActController2.Dlg.DlgMain main;
        private readonly Form window;
        private readonly StepDataDataGridView grid;
        private readonly ListBox commLog;
        private readonly System.Windows.Forms.Timer modalDriver = new System.Windows.Forms.Timer { Interval = 200 };
        private readonly Queue<(string path, int type)> files = new Queue<(string, int)>();
        private readonly List<string> boxes = new List<string>();

        public StepDataSetupTests()
        {
            ProgramFolder.Ensure();
            var output = Path.GetDirectoryName(ProgramFolder.Build);
            var host = Path.GetDirectoryName(Application.ExecutablePath);
            Process.Start("ln", $"-sfn \"{Path.Combine(output, "plugins")}\" \"{Path.Combine(host, "plugins")}\"").WaitForExit();
            File.Delete("COM1");
            simulator = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link=COM1 EXEC:\"mono {Path.Combine(output, "stubs", "ControllerSimulator.exe")}\"") { UseShellExecute = false });
            Pump(() => File.Exists("COM1"));

            modalDriver.Tick += AnswerModal;
            modalDriver.Start();
            Setup.IsShowUpDownloadMessage = false;
            main = new ActController2.Dlg.DlgMain();
            main.Show();
            Pump(() => main.ConnectedSlave.SlaveId == 1);
            Menu("View", "Comm log").PerformClick();
            commLog = Application.OpenForms.Cast<Form>().Last(f => f.Text == "&Comm log").Controls.OfType<ListBox>().First();
            window = main.MdiChildren.First(f => f.GetType().FullName == "StepDataSetup.Dlg.DlgMain");
            if (!window.Visible)
            {
                Menu("View", "Step Data").PerformClick();
            }
            grid = (StepDataDataGridView)window.Controls.Find("DataGridStepList", true)[0];
        }

        public void Dispose()
        {
            main.Close();
            main.Dispose();
            modalDriver.Dispose();
            Setup.IsShowUpDownloadMessage = true;
            Process.Start("kill", simulator.Id.ToString()).WaitForExit();
            simulator.WaitForExit();
        }

        private static void Pump(Func<bool> done, int timeoutMs = 20000)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < timeoutMs, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private void AnswerModal(object sender, EventArgs e)
        {
            foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
            {
                var names = form.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ToList();
                if (names.Count == 2 && files.Count > 0)
                {
                    var (path, type) = files.Dequeue();
                    names[0].SelectedIndex = type;
                    names[1].Text = path;
                    form.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
                }
                else if (form.GetType().Name == "MessageBoxForm")
                {
                    boxes.Add(form.Text);
                    form.Close();
                }
            }
        }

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

        /// <summary>Lets the log take the frames sent so far (it is filled through BeginInvoke).</summary>
        private void Settle()
        {
            var watch = Stopwatch.StartNew();
            Pump(() => watch.ElapsedMilliseconds > 300);
        }

        private void ClearLog()
        {
            Settle();
            commLog.Items.Clear();
        }

        /// <summary>The frames sent since the log was cleared, as hex text without the CRC.</summary>
        private List<string> Sent(string function)
        {
            Settle();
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

        private ushort Device(uint address)
        {
            var data = main.ConnectedSlave.ReadEeprom(address, 1);
            return (ushort)(data[0] << 8 | data[1]);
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
            Application.DoEvents();
            Assert.Contains("01 03 04 00 00 70", Sent("03"));
            Assert.Equal("100", Cell(Col.Speed, 1));
            Assert.False(main.IsPluginEditingParameters());
        }

        [Fact]
        public void WriteIsRefusedWhileProtectedAndSendsOnlyTheChangedStep()
        {
            main.WriteParameter(1, 0x000C, 1, new List<byte> { 0x64, 2 });
            Edit(Col.Speed, 1, "200");
            ClearLog();
            Menu("Action", "Step Data", "Write changed steps").PerformClick();
            Pump(() => boxes.Count > 0);
            Assert.Equal(new[] { "Information" }, boxes);
            Assert.Empty(Sent("10"));
            Assert.True(main.IsPluginEditingParameters());

            main.WriteParameter(1, 0x000C, 1, new List<byte> { 0x64, 1 });
            ClearLog();
            Menu("Action", "Step Data", "Write changed steps").PerformClick();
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
            Pump(() => main.ConnectedSlave.ReadStatus().CurrentPosition == 1234);
            var teach = grid.ContextMenuStrip.Items["MenuGetPos"];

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
            var file = Path.Combine(Path.GetTempPath(), "steps.bkp");
            File.Delete(file);
            files.Enqueue((file, 0));
            Menu("File", "Save", "Step Data").PerformClick();
            Assert.True(File.Exists(file));

            Edit(Col.Speed, 1, "200");
            Menu("Action", "Step Data", "Write changed steps").PerformClick();
            Assert.Equal(200, Device(0x0411));

            files.Enqueue((file, 0));
            Menu("File", "Load", "Step Data").PerformClick();
            Assert.Equal("100", Cell(Col.Speed, 1));
            Assert.True(main.IsPluginEditingParameters());
            ClearLog();
            Menu("Action", "Step Data", "Write changed steps").PerformClick();
            Assert.Equal(new[] { "01 10 04 11 00 01 02 00 64" }, Sent("10"));
            Assert.Equal(100, Device(0x0411));
            File.Delete(file);
        }

        [Fact]
        public void DriveDataFileFillsAllStepsForWriting()
        {
            var file = Path.Combine(Path.GetTempPath(), "steps.dat");
            var rows = Enumerable.Range(0, 64).Select(i => $"Step{i}=ABS,{100 + i},{i}.5,1000,1000,0,0,10,100,0,0,0.5,c{i}");
            File.WriteAllText(file, "[ACT Controller Drive Data]\r\nVersion=1.0\r\nINCH=0\r\nStepNum=64\r\n" + string.Join("\r\n", rows));
            files.Enqueue((file, 1));
            Menu("File", "Load", "Step Data").PerformClick();

            Assert.Equal(new[] { "5 Positioning", "ABS", "105", "5.50", "10", "c5" }, new[] { Col.StepNo, Col.MoveMode, Col.Speed, Col.Position, Col.PushingSpeed, Col.Comment }.Select(c => Cell(c, 5)));
            Menu("Action", "Step Data", "Write changed steps").PerformClick();
            Assert.Equal((1, 105), (Device(0x0450), Device(0x0451)));
            Assert.False(main.IsPluginEditingParameters());
            File.Delete(file);
        }
    }
}
