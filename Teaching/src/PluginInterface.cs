/*
 * Registers one main dialog, a view-menu entry for it, and an action menu with two mutually
 * exclusive mode items, jog and direct, which pass the chosen mode to the dialog. Dialog position,
 * visibility, state, id, enable flag and permission are read from user settings during
 * construction and written back in SaveIniFile. Host updates on connection and I/O status forward
 * the slave to the dialog. They also switch the two action items on or off: a slave with a nonzero
 * id is required, and I/O updates also require its teaching-request output bit to read true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ActController2.Ctrl;
using ActController2.Plugin;
using JXCController;
using static ActController2.Calveto.Protect;
using Teaching.Properties;

namespace Teaching
{
    public class PluginInterface : PluginDefine
    {
        /// <summary>
        /// Main is 0, which indexes both the single entry in dlgMains and the single entry in
        /// MenuActionInfos.
        /// </summary>
        private enum DialogId
        {
            Main
        }

        public PluginInterface(IMain parent)
            : base(parent)
        {
            Name = Resources.Name ?? "";
            // This dialog must be added before the view item below, which reads dlgMains[0].
            dlgMains.Add(new DialogInfo(new Dlg.DlgMain(parent), parent, Name));

            Description = Resources.Description ?? "";
            MenuViewInfos.Add(new MenuInfo(new ColorToolStripMenuItem(Name, Resources.Description) { DialogInfo = dlgMains[(int)DialogId.Main] }));
            MenuViewInfos[0].SetShowWindowEvent();

            // Both sub-items start disabled until UpdateConnectedSlave or UpdateIoStatus turns
            // them on.
            MenuActionInfos.Add(new MenuInfo(
                new ColorToolStripMenuItem(Name, (Image)null,
                    new ToolStripItem[]
                    {
                        new ColorToolStripMenuItemWithOptionButton(Resources.MenuActionJog ?? "", (Image)null, OnClickMenuJog) { ToolTipTextBase = Resources.ToolTipToggleJog, Enabled = false },
                        new ColorToolStripMenuItemWithOptionButton(Resources.MenuActionDirect ?? "", (Image)null, OnClickMenuDirect) { ToolTipTextBase = Resources.ToolTipToggleJog, Enabled = false },
                    }
                )));
            // Jog is the initial mode, and this can only run after the action menu exists because
            // SetActionChecked reads MenuActionInfos[0].
            SetActionChecked(0);

            LoadIniFile();
        }

        protected override void LoadIniDatas()
        {
            // If the upgrade throws, the settings are reset and the reads below take whatever
            // Settings.Default then holds.
            if (Settings.Default.UpgradeRequired)
            {
                try
                {
                    Settings.Default.Upgrade();
                    // Clearing the flag and saving means Upgrade is not attempted again on the
                    // next start.
                    Settings.Default.UpgradeRequired = false;
                    Settings.Default.Save();
                }
                catch
                {
                    ResetIniFile();
                }
            }

            Id = Settings.Default.Id;
            Enable = Settings.Default.Enable;
            dlgMains[(int)DialogId.Main].Visible = Settings.Default.Visible;
            dlgMains[(int)DialogId.Main].WindowState = Settings.Default.WindowState;
            dlgMains[(int)DialogId.Main].WindowRect = Settings.Default.WindowRect;
            // Permission is stored as an int and cast back to UserType; SaveIniFile does the
            // reverse.
            Permission = (UserType)Settings.Default.Permission;
        }

        public override void SaveIniFile()
        {
            Settings.Default.Id = Id;
            Settings.Default.Enable = Enable;
            Settings.Default.Visible = dlgMains[(int)DialogId.Main].Dialog.Visible;
            Settings.Default.WindowState = dlgMains[(int)DialogId.Main].Dialog.SaveWindowState;
            // Only the position comes from the live dialog; width and height keep their stored
            // values.
            Settings.Default.WindowRect = new Rectangle(
                dlgMains[(int)DialogId.Main].Dialog.Left,
                dlgMains[(int)DialogId.Main].Dialog.Top,
                Settings.Default.WindowRect.Width,
                Settings.Default.WindowRect.Height);
            Settings.Default.Permission = (int)Permission;
            Settings.Default.Save();
        }

        public void OnClickMenuJog(object sender, EventArgs e)
        {
            // Jog uses item 0 and passes false to the dialog; direct uses item 1 and passes true.
            SetActionChecked(0);
            ((Dlg.DlgMain)dlgMains[(int)DialogId.Main].Dialog).CheckedChangedBtnJogFromMenu(false);
        }

        public void OnClickMenuDirect(object sender, EventArgs e)
        {
            SetActionChecked(1);
            ((Dlg.DlgMain)dlgMains[(int)DialogId.Main].Dialog).CheckedChangedBtnJogFromMenu(true);
        }

        private void SetActionChecked(int checkedIndex)
        {
            // Picks the other item: checkedIndex 1 gives false, so 0; any other value gives true,
            // so 1. The chosen item is marked Indeterminate rather than Checked.
            int uncheckedIndex = Convert.ToInt32(checkedIndex != 1);
            ((ToolStripMenuItem)((ToolStripDropDownItem)MenuActionInfos[0].MenuItem).DropDownItems[checkedIndex]).CheckState = CheckState.Indeterminate;
            ((ToolStripMenuItem)((ToolStripDropDownItem)MenuActionInfos[0].MenuItem).DropDownItems[uncheckedIndex]).CheckState = CheckState.Unchecked;
        }

        public override void UpdateConnectedSlave(Slave slave)
        {
            // A null slave or a SlaveId of 0 both count as disconnected.
            bool connected = (slave?.SlaveId ?? 0) != 0;
            dlgMains[(int)DialogId.Main].Dialog.ChangeController(slave);
            ((ToolStripDropDownItem)MenuActionInfos[(int)DialogId.Main].MenuItem).DropDownItems[0].Enabled = connected;
            ((ToolStripDropDownItem)MenuActionInfos[(int)DialogId.Main].MenuItem).DropDownItems[1].Enabled = connected;
        }

        public override void UpdateIoStatus(Slave slave)
        {
            bool connected = (slave?.SlaveId ?? 0) != 0;
            // Reads one TEACHING_REQ output bit; a null slave short-circuits to false.
            bool ready = slave?.ReadOutData(Mac.DevReg.SignalOut.TEACHING_REQ, 1u)[0] ?? false;

            ((ToolStripDropDownItem)MenuActionInfos[(int)DialogId.Main].MenuItem).DropDownItems[0].Enabled = connected & ready;
            ((ToolStripDropDownItem)MenuActionInfos[(int)DialogId.Main].MenuItem).DropDownItems[1].Enabled = connected & ready;

            dlgMains[(int)DialogId.Main].Dialog.UpdateIoStatus(slave);
        }
    }
}
