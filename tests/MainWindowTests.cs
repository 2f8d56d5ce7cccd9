using ActController2.Calveto;
using ActController2.Ctrl;
using ActController2.Dlg;
using ActController2.Plugin;
using JXCController;
using JXCController.Calveto;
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
        private static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items) =>
            items.Cast<ToolStripItem>().SelectMany(i => new[] { i }.Concat(i is ToolStripMenuItem m ? Items(m.DropDownItems) : Enumerable.Empty<ToolStripItem>()));

        [Fact]
        public void StartFindsTheControllerAndTheMenusDoTheirJobs()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            using (new Simulator("R 0380 1020 0000"))
            using (var main = new DlgMain())
            {
                main.Show();
                Assert.True(Ui.WaitFor(() => main.ConnectedSlave.SlaveId == 1 && main.ConnectedSlave.IsEepInitDone));
                var menu = (MenuBase)main.MainMenuStrip;

                // Every plug-in in the plug-in folder is created and has its items in the menus.
                var folder = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "plugins");
                var pluginAssemblies = Directory.GetFiles(folder, "*.dll").Select(Assembly.LoadFrom)
                    .Where(a => a.GetExportedTypes().Any(t => t.IsSubclassOf(typeof(PluginDefine)))).Select(a => a.GetName().Name).ToList();
                var menuAssemblies = Items(menu.Items).OfType<ColorToolStripMenuItem>().Where(i => i.DialogInfo != null).Select(i => i.DialogInfo.Dialog.GetType().Assembly.GetName().Name);
                Assert.NotEmpty(pluginAssemblies);
                Assert.Subset(new HashSet<string>(menuAssemblies), new HashSet<string>(pluginAssemblies));

                // IMain's transactions reach the controller.
                Assert.Equal(SerialErrorCode.Success, main.WriteParameter(1, 0x0030, 1, new List<byte> { 0x00, 0x2A }));
                main.ConnectedSlave.WriteEeprom(0x0030, 1, new List<byte> { 0, 0 });
                Assert.Equal(SerialErrorCode.Success, main.ReadParameter(1, 0x0030, 1));
                Assert.Equal(0x2A, main.ConnectedSlave.ReadEeprom(0x0030, 1).MakeWord());
                Assert.Equal(SerialErrorCode.Success, main.WriteCoil(1, 0x19, true));
                Assert.Equal(SerialErrorCode.Success, main.ReadInputStatus(1, 0x40, 0x10));
                Assert.True(main.ConnectedSlave.ReadInData(0x49, 1)[0]);

                // File > Save > Alarm writes the alarm tables as CSV.
                var csv = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                Ui.Answer(menu.MenuFileAlarm.PerformClick, csv);
                Assert.Equal(new[] { "[Current Alarm]", "No.01,01-016,The axis could not reach its target.", "No.02,01-032,The motor current stayed above its limit." }, File.ReadAllLines(csv).Take(3));

                // File > Save > Backup writes a file that reads back into a controller image.
                var backup = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                Ui.Answer(menu.MenuFileBackup.PerformClick, backup);
                var copy = new JxcController();
                new JxcBackupFile().Read(backup, copy);
                Assert.Equal(main.ConnectedSlave.ReadEeprom(0x0400, 0x20), copy.ReadBufferData(0x0400, 0x20));

                // Option > Disconnect leaves the offline controller.
                menu.MenuOptionDisconnect.PerformClick();
                Assert.Equal(0u, main.ConnectedSlave.SlaveId);
                Assert.False(menu.MenuOptionDisconnect.Enabled);
                main.Close();
            }
        }
    }
}
