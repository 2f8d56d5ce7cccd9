using ActController2.Calveto;
using ActController2.Ctrl;
using ActController2.Dlg;
using DataLogViewer.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The log viewer in the main program against the simulator: View > DataLogViewer opens it,
    /// Get log reads the simulator's log memory (LOGDATA, then LOGE) into the grids and totals,
    /// File > Save > DataLogViewer exports them as CSV.
    /// </summary>
    public class DataLogViewerTests
    {
        private static List<ToolStripItem> Items(ToolStripItemCollection items) =>
            items.Cast<ToolStripItem>().ToList().SelectMany(i => new[] { i }.Concat(i is ToolStripMenuItem m ? Items(m.DropDownItems) : new List<ToolStripItem>())).ToList();

        /// <summary>Starts the main window on the simulator with the extra image lines and opens the viewer from the View menu.</summary>
        private static void Run(string[] image, Action<MenuBase, DataLogViewer.Dlg.DlgMain> job)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            using (new Simulator(image))
            using (var main = new DlgMain())
            {
                try
                {
                    main.Show();
                    Assert.True(Ui.WaitFor(() => main.ConnectedSlave.SlaveId == 1 && main.ConnectedSlave.IsEepInitDone));
                    var menu = (MenuBase)main.MainMenuStrip;
                    var view = Items(menu.Items).OfType<ColorToolStripMenuItem>().First(i => i.DialogInfo?.Dialog is DataLogViewer.Dlg.DlgMain);
                    var dlg = (DataLogViewer.Dlg.DlgMain)view.DialogInfo.Dialog;
                    // The window comes back as it was left (its settings); View opens a closed one.
                    dlg.Close();
                    view.PerformClick();
                    Assert.True(dlg.Visible);
                    Assert.Equal("[DataLogViewer] 01 - LEY16B-100", dlg.Text);
                    job(menu, dlg);
                }
                finally
                {
                    main.Close();
                }
            }
        }

        /// <summary>File > Save > DataLogViewer into a new file; its lines, or null when no file was written.</summary>
        private static string[] Save(MenuBase menu)
        {
            var csv = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Ui.Answer(Items(menu.Items).First(i => i.Text == Resources.Name && ((ColorToolStripMenuItem)i).DialogInfo == null).PerformClick, csv);
            return File.Exists(csv) ? File.ReadAllLines(csv) : null;
        }

        /// <summary>
        /// Both log command types (type 1 from controller version 200 on: its own header in front of
        /// the log memory, 32-bit A3). The start image's 3 maintenance records stay; the alarm ring
        /// has taken 130 records, so all 128 slots are full and slot 2 (0x7820) is the oldest; slot 5
        /// holds alarm code 0.
        /// </summary>
        [Theory]
        [InlineData("L 4004 7820 0082", "3039", "1.10", "43.46")]
        [InlineData("R 900C 00D2|L 3FF0 4040 0000 0378 2000 8200 04D2 0000 0038", "0000 3039", "2.10", "123.45")]
        public void GetLogFillsTheGridsAndSaveExportsThem(string header, string a3, string version, string a3Text)
        {
            var image = header.Split('|').Concat(Enumerable.Range(0, 128).Select(i => $"L {0x7800 + 16 * i:X4} 0000 {60 * (i + 1):X4} {(i == 5 ? 0 : 0x1000):X4} 0000 {a3}")).ToArray();
            Protect.User = Protect.UserType.Maker;
            try
            {
                Run(image, (menu, dlg) =>
                {
                    Assert.False(dlg.GetLog());
                    var rows = Save(menu);
                    Assert.Equal(new[] { $"Controller Version,{version}", "[MAINTE]", "Overload(Total),1234", "Overcurrent(Total),56", "#,L1,L2,L3,L4,L5,L6,L7,L8,L9" }, rows.Take(5));
                    Assert.StartsWith("1,16,", rows[5]);
                    Assert.EndsWith(",51", rows[7]);
                    Assert.Equal(new[] { "", "[ALARM]", "#,Run time,Alarm,A1,A2,A3,A4,A5,A6" }, rows.Skip(8).Take(3));
                    var alarms = rows.Skip(11).Take(128).Select(r => r.Split(',')).ToList();
                    Assert.Equal(new[] { "3", "0:03:00", "16: Drive error" }, alarms[0].Take(3));
                    Assert.Equal(a3Text, alarms[0][5]);
                    Assert.Equal(new[] { "6", "0:06:00", "0: " }, alarms[3].Take(3));
                    Assert.Equal(new[] { "128", "2:08:00" }, alarms[125].Take(2));
                    Assert.Equal(new[] { "130", "0:02:00" }, alarms[127].Take(2));
                    Assert.Equal(new[] { "" }, rows.Skip(139));

                    // Below Maker (Help > Password, OK), the maintenance part is left out and the alarm grid shows 3 columns.
                    Protect.User = Protect.UserType.User;
                    Ui.Answer(menu.MenuHelpPassword.PerformClick);
                    Assert.Equal(new[] { "[ALARM]", "#,Run time,Alarm", "3,0:03:00,16: Drive error" }, Save(menu).Skip(1).Take(3));
                });
            }
            finally
            {
                Protect.User = Protect.UserType.User;
            }
        }

        /// <summary>
        /// The read is refused with a message in alarm (input 0x4F), servo on (coil 0x19) or
        /// external stop (input 0x69) for log command type 0, and for type 1 outside the step
        /// data/simple positioning modes; type 1 in those modes reads anyway. Without a log read,
        /// File > Save writes nothing.
        /// </summary>
        [Theory]
        [InlineData("I 004F 1", true)]
        [InlineData("C 0019 1", true)]
        [InlineData("I 0069 1", true)]
        [InlineData("I 004F 1|R 900C 00D2|R 9011 0018", true)]
        [InlineData("I 004F 1|R 900C 00D2", false)]
        public void RefusesToReadInAlarmServoOnOrStop(string image, bool isRefused)
        {
            Run(image.Split('|'), (menu, dlg) =>
            {
                var refused = false;
                var answered = Ui.Answer(() => refused = dlg.GetLog());
                Assert.Equal(isRefused, refused);
                Assert.Equal(isRefused ? new[] { Resources.MsgInfoTitle + ": " } : new string[0], answered);
                Assert.Equal(isRefused, Save(menu) == null);
            });
        }

        /// <summary>A read refused after a good one (servo turned on) leaves no log: File > Save writes nothing.</summary>
        [Fact]
        public void SaveAfterARefusedReadWritesNothing()
        {
            Run(new string[0], (menu, dlg) =>
            {
                Assert.False(dlg.GetLog());
                ((ActController2.Plugin.IMain)menu.FindForm()).WriteCoil(1, 0x19, true);
                Assert.Single(Ui.Answer(() => Assert.True(dlg.GetLog())));
                Assert.Null(Save(menu));
            });
        }
    }
}
