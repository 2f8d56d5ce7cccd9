using ActController2.Calveto;
using ActController2.Plugin;
using DataLogViewer.Dlg;
using JXCController;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using Xunit;
using static ActController2.Serial.Protocol.SerialProtocol;

namespace Tests
{
    /// <summary>
    /// The log viewer as the plug-in entry joins it: Get log sends the LOGDATA frame, parses the
    /// dump through the grids' UpdateDataSource and ends with LOGE; File > Save exports the rows.
    /// </summary>
    public class DataLogViewerTests
    {
        /// <summary>
        /// In place of the main window (IMain) until the controller simulator runs under the tests:
        /// records the raw frames and answers LOGDATA with the dump, LOGE with its first 6 bytes;
        /// every other call succeeds.
        /// </summary>
        private class Line : RealProxy
        {
            public readonly List<string> Sent = new List<string>();
            public List<byte> Dump;

            public Line() : base(typeof(IMain)) { }

            public IMain Main => (IMain)GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object ret = SerialErrorCode.Success;
                if (call.MethodName == "SendRawData")
                {
                    var frame = (List<byte>)call.Args[0];
                    Sent.Add($"{BitConverter.ToString(frame.ToArray())}/{call.Args[2]}");
                    ret = new SerialCommand(0, null) { RecvData = frame[5] == 'D' ? Dump : frame.Take(6).ToList() };
                }
                return new ReturnMessage(ret, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// A dump as the controller sends it: type 0 is the log memory 0x4000-0x7FFF (16384 bytes),
        /// type 1 puts 16 more header bytes in front and 2 CRC bytes behind (16402). 2 maintenance
        /// records; the alarm ring has taken 130 records, so all 128 slots are full and slot 2
        /// (0x7820) is the oldest.
        /// </summary>
        private static List<byte> Dump(LogCommandTypes type)
        {
            var shift = type == LogCommandTypes.CommandType1 ? 16 : 0;
            var d = new byte[16384 + (shift > 0 ? 18 : 0)];
            void Put(int at, long value, int length)
            {
                for (var i = 0; i < length; i++)
                {
                    d[at + i] = (byte)(value >> (8 * (length - 1 - i)));
                }
            }
            var header = shift > 0 ? new[] { 0, 2, 3, 5, 2, 7, 2, 9, 3, 12, 4 } : new[] { 0, 2, 2, 4, 2, 6, 2, 8, 4, 12, 4 };
            Put(header[0], 0x4030, 2);
            Put(header[1], 2, header[2]);
            Put(header[3], 0x7820, 2);
            Put(header[5], 130, header[6]);
            Put(header[7], 1234, header[8]);
            Put(header[9], 56, header[10]);
            for (var i = 0; i < 2; i++)
            {
                var at = 0x0010 + shift + 16 * i;
                Put(at, 16 * (i + 1), 2);
                Put(at + 15, 50 + i, 1);
            }
            for (var i = 0; i < 128; i++)
            {
                var at = 0x3800 + shift + 16 * i;
                Put(at, 60 * (i + 1), 4);
                Put(at + 4, i == 5 ? 0 : 16, 1);
                Put(at + 8, 12345, shift > 0 ? 4 : 2);
            }
            return d.ToList();
        }

        private static (DataLogViewer.PluginInterface, DlgMain) Open(Line line, JxcController controller)
        {
            var plugin = new DataLogViewer.PluginInterface(line.Main);
            var dlg = (DlgMain)plugin.MenuViewInfos[0].MenuItem.DialogInfo.Dialog;
            dlg.Show();
            plugin.UpdateConnectedSlave(controller);
            return (plugin, dlg);
        }

        private static List<string> Export(DlgMain dlg)
        {
            var rows = (List<List<string>>)typeof(DlgMain).GetMethod("GetExportSource", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(dlg, null);
            return rows.Select(r => string.Join(",", r)).ToList();
        }

        [Theory]
        [InlineData(110, LogCommandTypes.CommandType0, "1.10", "43.46")]
        [InlineData(210, LogCommandTypes.CommandType1, "2.10", "123.45")]
        public void GetLogParsesTheDumpAndExportsTheRows(int version, LogCommandTypes type, string versionText, string alarmA3)
        {
            var controller = JXCControllerTests.MakeController(version, 0x0018);
            controller.SlaveId = 2;
            var line = new Line { Dump = Dump(type) };
            Protect.User = Protect.UserType.Maker;
            var (plugin, dlg) = Open(line, controller);
            try
            {
                Assert.False(dlg.GetLog());
                Assert.Equal(new[] { "02-7E-4C-4F-47-44-41-54-41-18-D8/5", "02-7E-4C-4F-47-45-FC-B7/5" }, line.Sent);

                var rows = Export(dlg);
                Assert.Equal($"Controller Version,{versionText}", rows[0]);
                Assert.Equal(new[] { "[MAINTE]", "Overload(Total),1234", "Overcurrent(Total),56", "#,L1,L2,L3,L4,L5,L6,L7,L8,L9" }, rows.Skip(1).Take(4));
                Assert.StartsWith("1,16,", rows[5]);
                Assert.EndsWith(",51", rows[6]);
                Assert.Equal(new[] { "", "[ALARM]", "#,Run time,Alarm,A1,A2,A3,A4,A5,A6" }, rows.Skip(7).Take(3));
                var alarms = rows.Skip(10).Take(128).Select(r => r.Split(',')).ToList();
                Assert.Equal(new[] { "3", "0:03:00", "16: Drive error" }, alarms[0].Take(3));
                Assert.Equal(alarmA3, alarms[0][5]);
                Assert.Equal(new[] { "6", "0:06:00", "0: " }, alarms[3].Take(3));
                Assert.Equal(new[] { "128", "2:08:00" }, alarms[125].Take(2));
                Assert.Equal(new[] { "130", "0:02:00" }, alarms[127].Take(2));
                Assert.Equal("", rows[138]);

                // Below Maker, the maintenance part is left out and the alarm grid shows 3 columns.
                Protect.User = Protect.UserType.User;
                plugin.UpdateUser();
                Assert.Equal(new[] { "[ALARM]", "#,Run time,Alarm", "3,0:03:00,16: Drive error" }, Export(dlg).Skip(1).Take(3));
            }
            finally
            {
                Protect.User = Protect.UserType.User;
                dlg.Dispose();
            }
        }

        [Theory]
        [InlineData(110, 0x1451, "alarm", true)]
        [InlineData(110, 0x1451, "servo", true)]
        [InlineData(110, 0x1451, "stop", true)]
        [InlineData(210, 0x0018, "alarm", true)]
        [InlineData(210, 0x1451, "alarm", false)]
        public void RefusesToReadInAlarmServoOnOrStop(int version, ushort mode, string signal, bool refused)
        {
            var controller = JXCControllerTests.MakeController(version, mode);
            _ = signal == "servo" ? controller.WriteOutData(25, true) : controller.WriteInData(signal == "alarm" ? 0x4F : 105, true);
            var line = new Line { Dump = Dump(controller.GetLogCommandType()) };
            var (_, dlg) = Open(line, controller);
            var shown = false;
            var closer = new Timer { Interval = 100 };
            closer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    shown = true;
                    box.Close();
                }
            };
            try
            {
                closer.Start();
                Assert.Equal(refused, dlg.GetLog());
                Assert.Equal(refused, shown);
                Assert.Equal(refused ? 0 : 2, line.Sent.Count);
            }
            finally
            {
                closer.Dispose();
                dlg.Dispose();
            }
        }
    }
}
