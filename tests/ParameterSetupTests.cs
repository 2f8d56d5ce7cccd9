using ActController2.Calveto;
using ActController2.Plugin;
using ActController2.Serial;
using ActController2.Serial.Protocol;
using JXCController;
using ParameterSetup;
using ParameterSetup.Calveto;
using ParameterSetup.Ctrl;
using ParameterSetup.Dlg;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static ActController2.Serial.Protocol.SerialProtocol;

namespace Tests
{
    /// <summary>
    /// The ParameterSetup plug-in as the main window joins it (created with IMain, driven through
    /// its menus), against a host whose controller answers from the simulator's start image.
    /// </summary>
    public class ParameterSetupTests : IDisposable
    {
        /// <summary>IMain over one controller (id 1) whose device memory starts as stubs/ControllerSimulator/image.txt.</summary>
        private class Host : Form, IMain
        {
            public readonly byte[] Device = new byte[0x180 * 2];
            public readonly JxcController Controller = new JxcController { SlaveId = 1, IsEepInitDone = true };
            public readonly List<string> Writes = new List<string>();
            public PluginDefine Plugin;

            public Host()
            {
                IsMdiContainer = true;
                foreach (var cells in File.ReadLines(Path.Combine(ProgramFolder.Build, "..", "..", "stubs", "ControllerSimulator", "image.txt"))
                    .Where(l => l.StartsWith("R ")).Select(l => l.Split('#')[0].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)))
                {
                    for (int i = 2, w = Convert.ToInt32(cells[1], 16); i < cells.Length && w < 0x180; i++, w++)
                    {
                        Device[w * 2] = (byte)(Convert.ToInt32(cells[i], 16) >> 8);
                        Device[w * 2 + 1] = (byte)Convert.ToInt32(cells[i], 16);
                    }
                }
                ReadParameter(1, 0, 0x180);
            }

            public SerialErrorCode ReadParameter(uint slaveId, uint wAddress, uint wLength, bool isOnce = false)
            {
                var data = Device.Skip((int)wAddress * 2).Take((int)wLength * 2).ToList();
                Controller.WriteEeprom(wAddress, wLength, data);
                Controller.WriteBufferData(wAddress, wLength, data);
                return SerialErrorCode.Success;
            }

            public SerialErrorCode WriteParameter(uint slaveId, uint wAddress, uint wLength, List<byte> sendData, bool isOnce = false)
            {
                Writes.Add($"{wAddress:X4}:" + string.Concat(sendData.Select(b => b.ToString("X2"))));
                sendData.CopyTo(Device, (int)wAddress * 2);
                Controller.WriteBufferData(wAddress, wLength, sendData);
                Controller.WriteEeprom(wAddress, wLength, sendData);
                return SerialErrorCode.Success;
            }

            public bool IsStopMonitorMode { get; set; }
            public Slave ConnectedSlave => Controller;
            public bool IsApplicationExit => false;
            public SerialErrorCode ReadStatus(uint slaveId, bool isOnce = false) => SerialErrorCode.Success;
            public SerialErrorCode ReadInputStatus(uint slaveId, byte bAddress, byte bLength, bool isOnce = false) => SerialErrorCode.Success;
            public SerialErrorCode ReadOutputStatus(uint slaveId, byte bAddress, byte bLength, bool isOnce = false) => SerialErrorCode.Success;
            public SerialErrorCode WriteCoils(uint slaveId, byte bAddress, byte bLength, List<bool> isOns, bool isOnce = false) => SerialErrorCode.Success;
            public SerialErrorCode WriteCoil(uint slaveId, byte bAddress, bool isOn, bool isOnce = false) => SerialErrorCode.Success;
            public SerialErrorCode WriteStepNo(uint slaveId, int stepNo, bool isOnce = false) => SerialErrorCode.Success;
            public SerialCommand SendRawData(List<byte> sendData, int recvLen, int recvNgLen, bool isOnce = false) => null;
            public SerialErrorCode ReadAllWithProgress(bool isScan = false) => SerialErrorCode.Success;
            public JxcSerialPort SelectTargetPort(uint portNo) => null;
            public Slave GetSlave(uint slaveId) => Controller;
            public void UpdateConnectedSlave() => Plugin.UpdateConnectedSlave(Controller);
            public bool IsPluginEditingParameters() => false;
            public void InitToolStripCtrl() { }
            public List<Slave> ReScanSlave(BackgroundWorker bw, Form parent = null, List<uint> newSearchIdList = null, JxcSerialPort.FoundControllerHandler e = null) => null;
            public int GetCurrentScanNum() => 0;
        }

        private readonly string workingFolder = Directory.GetCurrentDirectory();
        private readonly Host host;
        private readonly PluginInterface plugin;
        private readonly List<string> messages = new List<string>();
        private readonly Timer dialogCloser = new Timer { Interval = 200 };
        private string fileToOpen;
        private int filterToOpen;

        public ParameterSetupTests()
        {
            // The program runs in out/, where Sys\ParameterDefine.xml lies.
            ProgramFolder.Ensure();
            Directory.SetCurrentDirectory(Path.GetDirectoryName(ProgramFolder.Build));
            Setup.IsShowUpDownloadMessage = false;
            Protect.User = Protect.UserType.User;
            host = new Host();
            host.Show();
            plugin = new PluginInterface(host);
            host.Plugin = plugin;
            plugin.UpdateConnectedSlave(host.Controller);
            // Message boxes are noted and closed; file dialogs get fileToOpen.
            dialogCloser.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    var combos = All(form).OfType<System.Windows.Forms.ComboBox>().ToList();
                    var ok = All(form).OfType<Button>().FirstOrDefault(b => b.Text == "Open" || b.Text == "Save");
                    if (ok != null && fileToOpen != null)
                    {
                        combos[0].SelectedIndex = filterToOpen;
                        combos[1].Text = fileToOpen;
                        fileToOpen = null;
                        ok.PerformClick();
                    }
                    else if (ok == null)
                    {
                        messages.Add(form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string);
                        form.Close();
                    }
                }
            };
            dialogCloser.Start();
        }

        public void Dispose()
        {
            dialogCloser.Dispose();
            host.Dispose();
            Setup.IsShowUpDownloadMessage = true;
            Directory.SetCurrentDirectory(workingFolder);
        }

        private static IEnumerable<Control> All(Control control) => control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        private T Dialog<T>() => ((List<DialogInfo>)typeof(PluginDefine).GetField("dlgMains", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(plugin)).Select(i => i.Dialog).OfType<T>().Single();

        private static TabControl Tabs(Form dialog) => All(dialog).OfType<TabControl>().Single();

        private static ParameterDagaGridView Grid(Form dialog, string tab)
        {
            var page = Tabs(dialog).TabPages.Cast<TabPage>().Single(p => p.Text == tab);
            Tabs(dialog).SelectedTab = page;
            return ((ParameterTabPageControl)page.Controls[0]).DataGridView;
        }

        private static DataGridViewCell Setting(ParameterDagaGridView grid, string name, int column = 2) => grid.Rows[grid.Params.FindIndex(p => p.Name == name)].Cells[column];

        private static void Click(List<MenuInfo> menu, string text, int item = -1)
        {
            var entry = menu.Single(m => m.MenuItem.Text == text).MenuItem;
            (item < 0 ? entry : entry.DropDownItems[item]).PerformClick();
            Application.DoEvents();
        }

        [Fact]
        public void DefinitionFileDefinesEveryByteOfTheParameterArea()
        {
            var defines = new TabDefines().Deserialize(ParameterSetup.Properties.Resources.DefineFileName);

            Assert.Equal(new uint[] { 0, 0x30, 0x58, 0x80, 0x100 }, defines.TabList.Select(t => t.WordAddressDec));
            Assert.Equal(0x180u, defines.TabList.Sum(t => t.WordLength));
            var bytes = defines.TabList.SelectMany(t => t.ParamList.Params).SelectMany(p => Enumerable.Range((int)p.ByteAddress, p.Byte));
            Assert.Equal(Enumerable.Range(0, 0x300), bytes.Distinct().OrderBy(b => b));
        }

        [Fact]
        public void TabsShowTheControllerImageAndFollowTheProtectCode()
        {
            var main = Dialog<DlgMain>();
            main.Show();
            Application.DoEvents();

            // Protect code 1 (word 000Ch low byte) hides the administrator tab.
            Assert.Equal(new[] { "Basic", "Operation", "Step defaults", "I/O functions" }, Tabs(main).TabPages.Cast<TabPage>().Select(p => p.Text));
            var basic = Grid(main, "Basic");
            Assert.Equal("LEY16B-100", Setting(basic, "Unit name").FormattedValue);
            Assert.Equal("100", Setting(basic, "Max force").FormattedValue);
            Assert.Equal("1: Basic", Setting(basic, "Para protect").FormattedValue);
            var operation = Grid(main, "Operation");
            Assert.Equal("1", Setting(operation, "Frame silence").FormattedValue);
            Assert.Equal("5", Setting(operation, "Frame delay", 4).FormattedValue);
            Assert.Equal("Write Operation", All(main).Single(c => c.Name == "BtnDownload").Text);

            // An administrator raises the protect code: the administrator tab is shown.
            Protect.User = Protect.UserType.Administrator;
            main.UpdateUser();
            Setting(Grid(main, "Basic"), "Para protect").Value = "3: Administrator";
            Assert.Contains("Controller", Tabs(main).TabPages.Cast<TabPage>().Select(p => p.Text));
            Assert.Equal("mm", Setting(Grid(main, "Controller"), "Unit").FormattedValue);
        }

        [Fact]
        public void WriteRefusesAnEditBelowMinAndSendsOnlyTheChangedWords()
        {
            var operation = Grid(Dialog<DlgMain>(), "Operation");
            Setting(operation, "JOG speed").Value = "0";
            Setting(operation, "JOG Accel").Value = "1500";
            Assert.Equal(ParamBase.StatusType.LowerLimitError, operation.Params[0].EditStatus);
            Assert.True(plugin.IsEditingParameters());

            Click(plugin.MenuActionInfos, ParameterSetup.Properties.Resources.Name, 1);

            Assert.Equal(new[] { "0031:05DC" }, host.Writes);
            Assert.Contains(messages, m => m.StartsWith("JOG speed: " + ParameterSetup.Properties.Resources.MsgMinLimitError));
            Assert.Equal(0x0032, host.Device[0x61]);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ExtendedWriteRaisesTheProtectWordAndAlwaysPutsItBack(bool edit)
        {
            var extend = Dialog<DlgExtend>();
            if (edit)
            {
                Setting(Grid(extend, ParameterSetup.Properties.Resources.TabExtend), "JOG speed").Value = "60";
            }

            Click(plugin.MenuActionInfos, ParameterSetup.Properties.Resources.NameExtend, 1);

            Assert.Equal("000C:6464", host.Writes.First());
            Assert.Equal("000C:6401", host.Writes.Last());
            Assert.Equal(edit, host.Writes.Contains("0030:003C"));
        }

        [Fact]
        public void BackupAndParameterFilesLoadIntoTheEditValues()
        {
            var folder = Path.Combine(Path.GetTempPath(), "ParameterSetupTests");
            Directory.CreateDirectory(folder);
            var backup = Path.Combine(folder, "saved.bkp");
            var prm = Path.Combine(folder, "made.prm");
            File.Delete(backup);
            var rows = Enumerable.Range(0, 470).Select(i => $"P{i}=0").ToArray();
            rows[0] = "ID=1"; rows[1] = "Pattern=1"; rows[4] = "Stroke(+)=120.5"; rows[6] = "Max speed=400"; rows[14] = "Unit name=PRMTEST-XYZ";
            File.WriteAllLines(prm, new[] { "[ACT Controller Parameter]", "Version=1.0", "Inch=0", "", "" }.Concat(rows));
            var basic = Grid(Dialog<DlgMain>(), "Basic");

            fileToOpen = backup;
            Click(plugin.MenuFileSaveInfos, ParameterSetup.Properties.Resources.MenuFileBackup);
            Assert.True(File.Exists(backup));

            fileToOpen = prm;
            filterToOpen = 1;
            Click(plugin.MenuFileLoadInfos, ParameterSetup.Properties.Resources.MenuFileBackup);
            Assert.Equal(new object[] { "120.50", "100.00", "400", "PRMTEST-XYZ" },
                new[] { Setting(basic, "Stroke(+)").FormattedValue, Setting(basic, "Stroke(+)", 4).FormattedValue, Setting(basic, "Max speed").FormattedValue, Setting(basic, "Unit name").FormattedValue });
            Assert.True(plugin.IsEditingParameters());

            fileToOpen = backup;
            filterToOpen = 0;
            Click(plugin.MenuFileLoadInfos, ParameterSetup.Properties.Resources.MenuFileBackup);
            Assert.Equal("100.00", Setting(basic, "Stroke(+)").FormattedValue);
            Assert.Equal("LEY16B-100", Setting(basic, "Unit name").FormattedValue);
            Assert.False(plugin.IsEditingParameters());
        }
    }
}
