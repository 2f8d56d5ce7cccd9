/*
 * Drives the serial stack against the controller simulator on a pty. A scan with a chosen baud
 * list must find slave 1. Parameter, coil, input, status and raw transactions then go to the
 * simulator and back into the controller's image. Local values are cleared between a write and its
 * read, so each assertion passes only on data that came over the line. The last test checks the
 * multimedia timer that the reply wait and the sampling use.
 */
using ActController2.Calveto;
using ActController2.Serial;
using JXCController;
using JXCController.Calveto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;
using static ActController2.Serial.Protocol.SerialProtocol;

namespace Tests
{
    /// <summary>The serial stack (JxcSerialPorts, JxcSerialPort, the protocol) against the simulator.</summary>
    public class SerialTests
    {
        /// <summary>
        /// Writes the baud list into the shared settings for the scan and restores the old value in
        /// finally, so even a failed scan leaves the settings as they were for later tests.
        /// </summary>
        private static JxcSerialPorts Scan(params uint[] bauds)
        {
            var ports = new JxcSerialPorts();
            var saved = ActController2.Properties.Settings.Default.CheckBaudrate;
            ActController2.Properties.Settings.Default.CheckBaudrate = ports.GetSearchBaudRateSettingFromsList(bauds.ToList());
            try
            {
                Assert.Equal(SerialErrorCode.Success, ports.SearchAvailablePorts(null, new List<uint> { 2, 1 }));
            }
            finally
            {
                ActController2.Properties.Settings.Default.CheckBaudrate = saved;
            }
            return ports;
        }

        [Fact]
        public void ScanFindsTheControllerAndTransactionsReachIt()
        {
            using (new Simulator())
            {
                var ports = Scan(115200, 9600);
                var info = ports.GetSlaveInfo().Single(i => i.Status == SlaveInfo.SlaveStatus.Connected);
                var controller = (JxcController)ports.GetController(1);
                // The connection settles at 9600 although 115200 is listed first, and the model
                // name comes from the simulator's image.
                Assert.Equal((1u, 9600u, "LEY16B-100"), (info.SlaveId, info.BaudRate, controller.Name));

                Assert.Equal(SerialErrorCode.Success, ports.WriteParameters(1, 0x0030, 1, new List<byte> { 0x01, 0x23 }, false));
                // The local word is zeroed after the write, so the 0x0123 checked below can only
                // come from the read. MakeWord joins 0x01 and 0x23 high byte first.
                controller.WriteEeprom(0x0030, 1, new List<byte> { 0, 0 });
                Assert.Equal(SerialErrorCode.Success, ports.ReadParameters(1, 0x0030, 1, false));
                Assert.Equal(0x0123, controller.ReadEeprom(0x0030, 1).MakeWord());

                Assert.Equal(SerialErrorCode.Success, ports.WriteCoil(1, 0x19, true, false));
                controller.WriteOutData(0x19, false);
                Assert.Equal(SerialErrorCode.Success, ports.ReadCoils(1, 0x00, 0x60, false));
                Assert.Equal(SerialErrorCode.Success, ports.ReadInputDiscretes(1, 0x00, 0x60, false));
                Assert.True(controller.ReadOutData(0x19, 1)[0]);
                // Both bits are checked after the coil and input reads: coil 0x19 was cleared
                // locally, so it reads set only if it came back from the simulator.
                Assert.True(controller.ReadInData(0x49, 1)[0]);

                Assert.Equal(SerialErrorCode.Success, ports.WriteCoil(1, 0x1C, true, false));
                // The pause gives the simulator time to act on the coil before the status is read.
                Thread.Sleep(600);
                Assert.Equal(SerialErrorCode.Success, ports.ReadStatus(1, false));
                Assert.Equal(0, controller.Status.CurrentPosition);
                Assert.Equal(110, controller.Status.ControllerVersion);

                // Asks for a 16384-byte reply, and the count shows the whole reply arrived before
                // the timeout.
                var log = ports.SendRawData(new List<byte> { 1, 0x7E }.Concat(Encoding.ASCII.GetBytes("LOGDATA")).Concat(new byte[] { 0x0C, 0x28 }).ToList(), 16384, 5, false);
                Assert.Equal(16384, log.RecvData.Count);

                // A reply shorter than the length asked for ends at the timeout with what came.
                SerialCommand shortReply = null;
                // Runs on its own thread so Join caps the wait at 5 s; 7 of the 12 bytes asked for
                // arrive.
                var reader = new Thread(() => shortReply = ports.SendRawData(new List<byte> { 1, 3, 0, 0, 0, 1, 0x84, 0x0A }, 12, 5, true));
                reader.Start();
                Assert.True(reader.Join(5000));
                Assert.Equal(7, shortReply.RecvData.Count);
                // Releases the port before the simulator is disposed.
                ports.ClearPorts();
            }
        }

        [Fact]
        public void AnUnknownSlaveIdGetsNoAnswer()
        {
            using (new Simulator("R 0000 0501"))
            {
                var ports = new JxcSerialPorts();
                // With the extra image line the scan gets no reply and keeps no controller or
                // port, so a later status read gives PortNotAvail.
                Assert.Equal(SerialErrorCode.ReplyTimeoutError, ports.SearchAvailablePorts(null, new List<uint> { 1, 2 }));
                Assert.Empty(ports.GetControllers() ?? new List<Slave>());
                Assert.Equal(SerialErrorCode.PortNotAvail, ports.ReadStatus(1));
            }
        }

        [Fact]
        public void TimerSetAgainAsItExpiresExpiresAgain()
        {
            // An expired timer no longer holds itself: it is collected once its user drops it.
            WeakReference dropped = null;
            // The timer lives only in this thread's frame, so once the thread ends the weak
            // reference is the last link to it.
            var user = new Thread(() =>
            {
                var once = new MmTimer();
                once.SetExpireMs(1);
                // Spins until the timer has both expired and turned itself off before letting it
                // go.
                while (!once.IsExpired || once.Enabled)
                {
                }
                Thread.Sleep(50);
                dropped = new WeakReference(once);
            });
            user.Start();
            user.Join();
            // Collects, runs finalizers, then collects again, so objects freed by a finalizer are
            // reclaimed too.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            Assert.False(dropped.IsAlive);

            // As the protocol's reply wait and WaveMonitor's sampling do, with the shortest interval.
            using (var timer = new MmTimer())
            {
                for (var i = 0; i < 500; i++)
                {
                    // Each round re-arms the same timer right after it expired. A round that never
                    // expires fails after one second and names its index.
                    timer.SetExpireMs(1);
                    var watch = System.Diagnostics.Stopwatch.StartNew();
                    while (!timer.IsExpired)
                    {
                        Assert.True(watch.ElapsedMilliseconds < 1000, $"round {i}");
                    }
                }
            }
        }
    }
}
