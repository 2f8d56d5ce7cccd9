/*
 * Registers one step data dialog with the host and wires View, File and Action menu entries to it
 * through lambdas that resolve the dialog at click time. Save and the Action submenu items start
 * disabled. UpdateConnectedSlave enables them only while a controller with a nonzero SlaveId is
 * connected; load and print stay usable offline. Id, Enable, Permission and the window's
 * visibility, state and bounds are read from user settings in LoadIniDatas and written back in
 * SaveIniFile. LoadIniFile runs last in the constructor so the dialog and menus exist before
 * settings are applied.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ActController2.Ctrl;
using ActController2.Plugin;
using JXCController;
using StepDataSetup.Dlg;
using StepDataSetup.Properties;
using static ActController2.Calveto.Protect;

namespace StepDataSetup
{
    /// <summary>
    /// Registers the step data dialog: a view entry, save/load/print entries under the file menu
    /// and read/write entries under the action menu.
    /// </summary>
    public class PluginInterface : PluginDefine
    {
        /// <summary>
        /// Main is 0, matching the single dlgMains.Add in the constructor.
        /// </summary>
        private enum DialogId
        {
            Main
        }

        private DlgMain Dialog => (DlgMain)dlgMains[(int)DialogId.Main].Dialog;

        public PluginInterface(IMain parent)
            : base(parent)
        {
            Name = Resources.Name;
            // Name must be set first because it is used as the dialog's title here.
            dlgMains.Add(new DialogInfo(new DlgMain(parent), parent, Name));
            Description = Resources.Description;

            // The (Image) cast pins null to the image parameter when the constructor overload is
            // chosen. Enabled = false keeps saving off until a connected slave is reported.
            MenuFileSaveInfos.Add(new MenuInfo(new ColorToolStripMenuItem(Name, (Image)null, (s, e) => Dialog.SaveFile()) { ToolTipTextBase = Resources.ToolTipBtnSave, Enabled = false }));
            // Load and print have no Enabled = false, so they stay available with no controller.
            MenuFileLoadInfos.Add(new MenuInfo(new ColorToolStripMenuItem(Name, (Image)null, (s, e) => Dialog.LoadFile()) { ToolTipTextBase = Resources.ToolTipBtnLoad }));
            MenuFilePrintInfos.Add(new MenuInfo(new ColorToolStripMenuItem(Name, (Image)null, (s, e) => Dialog.Print())));

            MenuViewInfos.Add(new MenuInfo(new ColorToolStripMenuItem(Name, Resources.Description) { DialogInfo = dlgMains[(int)DialogId.Main] }));
            MenuViewInfos[0].SetShowWindowEvent();

            // Both submenu items start disabled; the loop in UpdateConnectedSlave toggles them
            // together.
            MenuActionInfos.Add(new MenuInfo(new ColorToolStripMenuItem(Name, (Image)null,
                new ToolStripItem[]
                {
                    new ColorToolStripMenuItem(Resources.MenuActionUpload, (Image)null, (s, e) => Dialog.UploadAll()) { ToolTipTextBase = Resources.ToolTipBtnUpload, Enabled = false },
                    new ColorToolStripMenuItem(Resources.MenuActionDownload, (Image)null, (s, e) => Dialog.DownloadAll()) { ToolTipTextBase = Resources.ToolTipBtnDownload, Enabled = false },
                })));

            LoadIniFile();
        }

        protected override void LoadIniDatas()
        {
            if (Settings.Default.UpgradeRequired)
            {
                try
                {
                    // On success, clearing and saving the flag stops later starts from upgrading
                    // again. On any exception, ResetIniFile runs and loading continues.
                    Settings.Default.Upgrade();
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
            // The stored int is cast straight back to UserType, the reverse of the int cast in
            // SaveIniFile.
            Permission = (UserType)Settings.Default.Permission;
        }

        public override void SaveIniFile()
        {
            Settings.Default.Id = Id;
            Settings.Default.Enable = Enable;
            Settings.Default.Visible = Dialog.Visible;
            Settings.Default.WindowState = Dialog.SaveWindowState;
            // Bounds are stored as X, Y, width, height, the same order as the default 0,0,760,640.
            Settings.Default.WindowRect = new Rectangle(Dialog.Left, Dialog.Top, Dialog.Width, Dialog.Height);
            Settings.Default.Permission = (int)Permission;
            Settings.Default.Save();
        }

        public override bool IsEditingParameters()
        {
            return Dialog.IsEditingParameters();
        }

        /// <summary>
        /// The title names the controller; saving, reading and writing need a connected one (the
        /// backup file is written from the controller's image).
        /// </summary>
        public override void UpdateConnectedSlave(Slave slave)
        {
            // A null slave gives 0 and so false. A slave with SlaveId 3 gives true. A non-null
            // slave with SlaveId 0 also counts as disconnected.
            bool connected = (slave?.SlaveId ?? 0) != 0;
            // Unlike the Id, a missing name is passed on as null, not as an empty string.
            UpdateSlaveInfo(slave?.SlaveId ?? 0, slave?.Name);
            Dialog.ChangeController(slave);
            // Index 0 is the only save entry added in the constructor.
            MenuFileSaveInfos[0].MenuItem.Enabled = connected;
            // Every item in the Action submenu, both upload and download, follows the connection
            // state.
            foreach (ToolStripItem item in MenuActionInfos[0].MenuItem.DropDownItems)
            {
                item.Enabled = connected;
            }
        }
    }
}
