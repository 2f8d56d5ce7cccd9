/*
 * Registers the log viewer plug-in with its host. The constructor creates the single dialog, a
 * View menu entry bound to it and a File Save entry that exports through the dialog. It then loads
 * stored settings and applies the current user level. LoadIniDatas and SaveIniFile move the id,
 * enable flag, permission and window visibility, state and bounds between the dialog and the user
 * settings. The host passes the connected controller to UpdateConnectedSlave, which records its id
 * and name and hands it to the dialog.
 */
using ActController2.Ctrl;
using ActController2.Plugin;
using DataLogViewer.Dlg;
using DataLogViewer.Properties;
using JXCController;
using System;
using System.Drawing;
using static ActController2.Calveto.Protect;

namespace DataLogViewer
{
    /// <summary>
    /// Plug-in entry for the log viewer: one dialog, a View entry that shows it and a File > Save
    /// entry that exports the logs read last as CSV.
    /// </summary>
    public class PluginInterface : PluginDefine
    {
        /// <summary>
        /// These values index dlgMains. Main is 0, which matches the one dialog added in the
        /// constructor.
        /// </summary>
        enum DialogId
        {
            Main,
        }

        public PluginInterface(IMain parent)
            : base(parent)
        {
            Name = Resources.Name;
            // The dialog must be in dlgMains before the View entry is built, because that entry
            // takes dlgMains[Main].
            dlgMains.Add(new DialogInfo(new DlgMain(parent), parent, Name));
            Description = Resources.Description;

            MenuViewInfos.Add(new MenuInfo(new ColorToolStripMenuItem(Name, Resources.Description) { DialogInfo = dlgMains[(int)DialogId.Main] }));
            // Index 0 is the entry added just above, the only View entry.
            MenuViewInfos[0].SetShowWindowEvent();

            MenuFileSaveInfos.Add(new MenuInfo(new ColorToolStripMenuItem(Name, null, OnClickMenuFileSave) { ToolTipTextBase = Resources.ToolTipMenuFileSave }));

            LoadIniFile();
            // The window starts with the parts the current user level may see.
            UpdateUser();
        }

        protected override void LoadIniDatas()
        {
            // UpgradeRequired defaults to True, so a new settings store runs Upgrade once and then
            // saves False. Any exception falls back to ResetIniFile.
            if (Settings.Default.UpgradeRequired)
            {
                try
                {
                    Settings.Default.Upgrade();
                    Settings.Default.UpgradeRequired = false;
                    Settings.Default.Save();
                }
                catch
                {
                    ResetIniFile();
                }
            }

            // The values are read after the upgrade step, so they reflect any carried-over
            // settings.
            Id = Settings.Default.Id;
            Enable = Settings.Default.Enable;
            // These write the window state into dlgMains[Main], so the dialog must already exist
            // when settings are read.
            dlgMains[(int)DialogId.Main].Visible = Settings.Default.Visible;
            dlgMains[(int)DialogId.Main].WindowState = Settings.Default.WindowState;
            dlgMains[(int)DialogId.Main].WindowRect = Settings.Default.WindowRect;
            // The permission is stored as an int and cast back to UserType here.
            Permission = (UserType)Settings.Default.Permission;
        }

        public override void SaveIniFile()
        {
            Settings.Default.Id = Id;
            Settings.Default.Enable = Enable;
            // These are read from the live dialog, so the saved visibility and bounds match the
            // window at save time.
            Settings.Default.Visible = dlgMains[(int)DialogId.Main].Dialog.Visible;
            Settings.Default.WindowState = dlgMains[(int)DialogId.Main].Dialog.SaveWindowState;
            Settings.Default.WindowRect = new Rectangle(
                dlgMains[(int)DialogId.Main].Dialog.Left,
                dlgMains[(int)DialogId.Main].Dialog.Top,
                dlgMains[(int)DialogId.Main].Dialog.Width,
                dlgMains[(int)DialogId.Main].Dialog.Height);
            Settings.Default.Permission = (int)Permission;
            Settings.Default.Save();
        }

        /// <summary>
        /// ログをCSVファイルに保存
        /// </summary>
        public void OnClickMenuFileSave(object sender, EventArgs e)
        {
            ((DlgMain)dlgMains[(int)DialogId.Main].Dialog).Export();
        }

        /// <summary>
        /// 接続中のスレーブ情報を受け取り
        /// </summary>
        public override void UpdateConnectedSlave(Slave slave)
        {
            // Also called with null, which the dialog treats as no controller.
            UpdateSlaveInfo(slave?.SlaveId ?? 0, slave?.Name ?? string.Empty);
            // A null slave gives id 0 and an empty name before it reaches the dialog.
            dlgMains[(int)DialogId.Main].Dialog.ChangeController(slave);
        }
    }
}
