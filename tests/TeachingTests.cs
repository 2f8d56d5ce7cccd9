/*
 * Opens the Teaching plug-in inside the main window against the simulator and drives it as a user
 * would. Bench connects and switches servo and PC control on. It then fires the window's private
 * buttons through reflection and reads the controller's coils, inputs and position back over the
 * port. Each test checks both the controller's state and how the window's buttons follow it.
 * Bench.Dispose closes everything in the reverse of the order it was built, so the next test
 * starts with a fresh simulator.
 */
using ActController2.Calveto;
using ActController2.Ctrl;
using ActController2.Dlg;
using ActController2.Plugin;
using ActController2.Serial.Protocol;
using JXCController;
using JXCController.Calveto;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>The Teaching plug-in in the main window, against the simulator.</summary>
    public class TeachingTests
    {
        /// <summary>
        /// The main window with the simulator, servo on (the main program has no control for it) and
        /// the Teaching window opened from View, with PC control switched on by its toggle.
        /// </summary>
        private sealed class Bench : IDisposable
        {
            private readonly Simulator simulator;
            public readonly DlgMain Main;
            public PluginMainDialog Window;

            public Bench(params string[] image)
            {
                // The simulator comes first, so the COM1 link exists when the main window starts
                // connecting.
                simulator = new Simulator(image);
                Main = new DlgMain();
                try
                {
                    // If this fails, the constructor never returns a Bench for using to dispose,
                    // so it disposes itself and rethrows.
                    Start();
                }
                catch
                {
                    Dispose();
                    throw;
                }
            }

            private void Start()
            {
                Main.Show();
                // Pumps messages until slave 1 is connected and its EEPROM image is loaded.
                Assert.True(Ui.WaitFor(() => Main.ConnectedSlave.SlaveId == 1 && Main.ConnectedSlave.IsEepInitDone));
                Main.WriteCoil(1, 0x19, true);
                // The plug-in is loaded from the plug-in folder, so its types are matched by name.
                var view = Items(Main.MainMenuStrip.Items).OfType<ColorToolStripMenuItem>().First(i => i.DialogInfo?.Dialog.GetType().FullName == "Teaching.Dlg.DlgMain");
                Window = view.DialogInfo.Dialog;
                // Closed, whatever the last session left.
                Window.Hide();
                // Unchecking first makes the click below show the window, whatever state the menu
                // item was left in.
                view.Checked = false;
                view.PerformClick();
                Assert.True(Window.Visible);
                // Until the first poll every button stands enabled; without PC control the motion buttons are off.
                Assert.True(Ui.WaitFor(() => Control<ControlEllipse>("ToggleJog").Enabled && !Control<ControlEllipse>("BtnJogP").Enabled));
                // Fires the toggle through its mouse-down handler, as Press does for every button.
                Press("ToggleJog");
                Assert.True(Ui.WaitFor(() => Control<ControlEllipse>("BtnJogP").Enabled));
            }

            /// <summary>
            /// Reads a private instance field of the window by name. A misspelt name gives a null
            /// field, and the call then throws.
            /// </summary>
            public T Control<T>(string name) => (T)Window.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Window);

            /// <summary>
            /// Run and the stop test wait for this field to turn false after a command.
            /// </summary>
            public bool IsWaiting => Control<bool>("isWaitExecDone");

            public void Press(string button) => Mouse(button, "OnMouseDown");

            public void Release(string button) => Mouse(button, "OnMouseUp");

            public void Click(string button) => Mouse(button, "OnMouseClick");

            private void Mouse(string button, string method)
            {
                var control = Control<Control>(button);
                // Calls the control's protected mouse handler directly with a left click at (5,
                // 5), so no real input or focus is needed.
                control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
            }

            public ColorToolStripMenuItem Action(string text) => Items(Main.MainMenuStrip.Items).OfType<ColorToolStripMenuItem>().First(i => i.Text == text);

            public Slave Slave => Main.ConnectedSlave;

            /// <summary>
            /// Reads the status over the port first, so the value is the controller's current
            /// position rather than the last polled one.
            /// </summary>
            public int Position
            {
                get
                {
                    Main.ReadStatus(1);
                    return Slave.ReadStatus().CurrentPosition;
                }
            }

            public bool Coil(byte address)
            {
                // Reads the coil over the port before reading the local image, as Position does.
                Main.ReadOutputStatus(1, address, 1);
                return Slave.ReadOutData(address, 1)[0];
            }

            /// <summary>Presses the button and returns how long the wait for the controller took.</summary>
            public long Run(string button)
            {
                // The time runs from the press until the wait flag clears, with messages pumped
                // meanwhile; more than 5 s fails the test.
                var watch = Stopwatch.StartNew();
                Press(button);
                Assert.True(Ui.WaitFor(() => !IsWaiting, 5000));
                return watch.ElapsedMilliseconds;
            }

            public void Dispose()
            {
                // Leaves the window closed in the settings; under PC control, closing answers the
                // monitor-mode notice.
                Window?.Hide();
                // Ui.Answer clicks OK on any message box the close opens, so Close does not block
                // the test.
                Ui.Answer(Main.Close);
                Main.Dispose();
                simulator.Dispose();
            }

            /// <summary>
            /// Flattens the menu tree depth-first, each item before its drop-down items.
            /// </summary>
            private static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items) =>
                items.Cast<ToolStripItem>().SelectMany(i => new[] { i }.Concat(i is ToolStripMenuItem m ? Items(m.DropDownItems) : Enumerable.Empty<ToolStripItem>()));
        }

        [Fact]
        public void PcControlFollowsTheToggleAndTheDirectMenu()
        {
            using (var bench = new Bench())
            {
                // Coil 0x30 reads set once the toggle has switched PC control on. The Direct
                // action clears it, and the window then turns jogging off and unchecks the toggle.
                Assert.True(bench.Coil(0x30));
                var direct = bench.Action(Teaching.Properties.Resources.MenuActionDirect);
                // Waits for the item to become enabled before clicking it.
                Assert.True(Ui.WaitFor(() => direct.Enabled));
                direct.PerformClick();
                Assert.False(bench.Coil(0x30));
                Assert.True(Ui.WaitFor(() => !bench.Control<ControlEllipse>("BtnJogP").Enabled && !bench.Control<ToggleEllipse>("ToggleJog").Checked));
            }
        }

        [Fact]
        public void OriginReturnEndsOnSeton()
        {
            // The axis stands at 50.00 mm and returns at 100 mm/s.
            using (var bench = new Bench("R 9000 0000 1388", "R 0022 0064"))
            {
                Assert.False(bench.Control<ControlEllipse>("BtnMoveP").Enabled);
                // 50.00 mm at 100 mm/s takes 500 ms, so the wait must fall between 400 and 3000
                // ms.
                Assert.InRange(bench.Run("BtnOrig"), 400, 3000);
                // Afterwards input 0x4A is set, the position is 0 and coil 0x1C is clear. Move,
                // disabled before the return, becomes enabled.
                Assert.True(bench.Slave.ReadInData(0x4A, 1)[0]);
                Assert.Equal(0, bench.Slave.ReadStatus().CurrentPosition);
                Assert.False(bench.Coil(0x1C));
                Assert.True(Ui.WaitFor(() => bench.Control<ControlEllipse>("BtnMoveP").Enabled));
            }
        }

        [Theory]
        [InlineData(false, 0.29, 29, "0.87", "mm")]
        [InlineData(true, 0.100, 254, "0.300", "in")]
        public void InchingMovesByTheDistanceAndEndsOnInp(bool isInch, double distance, int units, string shown, string unit)
        {
            // The origin is set (SETON).
            using (var bench = new Bench("I 4A 1"))
            {
                try
                {
                    // Unit.IsInch is static and shared, so the finally below sets it back for
                    // other tests.
                    Unit.IsInch = isInch;
                    bench.Window.UpdateUnit();
                    // Typed without Return, twice: the entry after one the window has read was lost.
                    foreach (var (typed, position) in new[] { (distance, units), (2 * distance, 3 * units) })
                    {
                        // The text is set without Return, so the button must pick up the new value
                        // on its own.
                        bench.Control<NumericUpDown>("NumMove").Text = $"{typed}";
                        Assert.True(Ui.WaitFor(() => bench.Control<ControlEllipse>("BtnMoveP").Enabled));
                        Assert.InRange(bench.Run("BtnMoveP"), 0, 2000);
                        Assert.True(bench.Slave.ReadInData(0x4B, 1)[0]);
                        Assert.Equal(position, bench.Slave.ReadStatus().CurrentPosition);
                    }
                    Assert.True(Ui.WaitFor(() => bench.Control<Label>("LblPosition").Text == shown));
                    Assert.Equal(unit, bench.Control<Label>("LblPosUnit").Text);
                }
                finally
                {
                    Unit.IsInch = false;
                }
            }
        }

        [Fact]
        public void JogPressWritesTheCommandBlockAndReleaseStops()
        {
            // Jog acceleration 2000 in the controller's parameters.
            using (var bench = new Bench("R 0031 07D0"))
            {
                // Speed 60 shows up as the fourth word of the command block written at 0x9100.
                bench.Control<ColorTrackBar>("TrackSpeed").Value = 60;
                bench.Press("BtnJogP");
                // Reads the 0x12 words of the command block from the controller, so the check sees
                // what the press sent.
                Assert.Equal(SerialProtocol.SerialErrorCode.Success, bench.Main.ReadParameter(1, 0x9100, 0x12));
                var block = Enumerable.Range(0, 0x12).Select(i => bench.Slave.ReadEeprom((uint)(0x9100 + i), 1).MakeWord()).ToList();
                // Start word, then command 9 (jog +), speed, position 0, accel, decel, ..., force.
                Assert.Equal(new[] { 0x0100, 0, 9, 60, 0, 0, 2000, 1000 }, block.Take(8).Select(w => (int)w));
                // Word 11 of the block must hold 100.
                Assert.Equal(100, block[11]);
                Thread.Sleep(300);
                // After 300 ms at speed 60 the axis has moved. Once released it must stay where it
                // stopped, and coil 0x45 must be clear.
                Assert.InRange(bench.Position, 1000, 9999);
                bench.Release("BtnJogP");
                var stopped = bench.Position;
                Thread.Sleep(300);
                Assert.Equal(stopped, bench.Position);
                Assert.False(bench.Coil(0x45));
            }
        }

        [Fact]
        public void StopEndsAnInchingMove()
        {
            using (var bench = new Bench("I 4A 1"))
            {
                // At speed 10 the 50 mm move is still under way when the stop, sent 300 ms in,
                // arrives; the position stays between 1 and 1000.
                bench.Control<ColorTrackBar>("TrackSpeed").Value = 10;
                bench.Control<NumericUpDown>("NumMove").Value = 50;
                Assert.True(Ui.WaitFor(() => bench.Control<ControlEllipse>("BtnMoveP").Enabled));
                bench.Press("BtnMoveP");
                Thread.Sleep(300);
                bench.Click("BtnStop");
                // Stop must end the wait within 1 s, and the position read then must not change
                // over the next 300 ms.
                Assert.True(Ui.WaitFor(() => !bench.IsWaiting, 1000));
                var stopped = bench.Position;
                Assert.InRange(stopped, 1, 1000);
                Thread.Sleep(300);
                Assert.Equal(stopped, bench.Position);
            }
        }
    }
}
