/*
 * Plugin that registers one dialog, a menu entry that shows it, and File menu items that save or
 * load a setup file, then restores its persisted state. The constructor puts the dialog into
 * dlgMains before building menus, because the menu entry and both File handlers reach it through
 * dlgMains[(int)DialogId.Main]. LoadIniDatas copies application settings into Id, Enable, dialog
 * visibility and placement, and Permission; SaveIniFile writes the same values back and saves
 * them. Connected-slave updates are forwarded to the dialog.
 */
using ActController2.Ctrl;
using ActController2.Plugin;
using CommsTest.Dlg;
using CommsTest.Properties;
using JXCController;
using System;
using System.Windows.Forms;

namespace CommsTest
{
    public class PluginInterface : PluginDefine
    {
        /// <summary>
        /// Values are indexes into dlgMains, so Main (0) must match the order in which the
        /// constructor adds dialogs.
        /// </summary>
        enum DialogId
        {
            Main,
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parent"></param>
        public PluginInterface(IMain parent) :
            base(parent)
        {
            // 独自プラグインの名前
            Name = Resources.Name;

            // プラグインのダイアログを登録
            dlgMains.Add(new DialogInfo(new DlgMain(parent), parent, Name));

            // 独自プラグインの説明
            Description = Resources.Description;

            // ====================================================================
            //  メニューのリストを登録する
            // ====================================================================
            // メニュー
            MenuExtendInfos.Add(new MenuInfo(new ColorToolStripMenuItem(Name, Resources.Description)
            {
                DialogInfo = dlgMains[(int)DialogId.Main]
            }));
            // Index 0 refers to the entry added just above only while it is the first item in
            // MenuExtendInfos.
            MenuExtendInfos[0].SetShowWindowEvent();

            // メニュー［ファイル］-［プログラム名 セットアップファイルを保存］
            MenuFileSaveInfos.Add(new MenuInfo(new ColorToolStripMenuItem(this.Name + " " + Resources.MenuFileSetupFile,
                                                                        null,
                                                                        OnClickMenuFileSave) { ToolTipTextBase = Resources.ToolTipMenuFileSave }));
            // メニュー［ファイル］-［プログラム名 セットアップファイルを読込］
            MenuFileLoadInfos.Add(new MenuInfo(new ColorToolStripMenuItem(this.Name + " " + Resources.MenuFileSetupFile,
                                                                        null, 
                                                                        OnClickMenuFileLoad) { ToolTipTextBase = Resources.ToolTipMenuFileLoad, }));

            // Settings are restored last, once the dialog is registered, because LoadIniDatas
            // writes into dlgMains[Main].
            LoadIniFile();
        }

        /// <summary>
        /// iniファイルから値を読み込む
        /// </summary>
        protected override void LoadIniDatas()
        {
            // アプリケーション設定をアップグレードが必要な場合
            if (Settings.Default.UpgradeRequired)
            {
                // Upgrade migrates stored settings into the current settings; if any step throws,
                // the catch resets the stored values instead.
                try
                {
                    // アプリケーション設定をアップグレードする
                    Settings.Default.Upgrade();
                    // Clearing the flag and saving it means the upgrade runs only once; without
                    // Save the flag would still be true on the next start.
                    Settings.Default.UpgradeRequired = false;
                    Settings.Default.Save();
                }
                catch
                {
                    ResetIniFile();
                }
            }

            // Version 2.0.0の影響（expand.jsonの中にshort型のシリアルデータが登録できないため）
            Id = Settings.Default.Id;

            // 動作の許可
            Enable = Settings.Default.Enable;
            // ダイアログ
            dlgMains[(int)DialogId.Main].Visible = Settings.Default.Visible;
            dlgMains[(int)DialogId.Main].WindowState = Settings.Default.WindowState;
            // These placement values are the ones SaveIniFile stores as a rectangle built from the
            // dialog's bounds.
            dlgMains[(int)DialogId.Main].WindowRect = Settings.Default.WindowRect;

            // アクセス権
            Permission = (ActController2.Calveto.Protect.UserType)Settings.Default.Permission;
        }

        /// <summary>
        /// iniファイルに値を保存する
        /// </summary>
        public override void SaveIniFile()
        {
            // Version 2.0.0の影響（expand.jsonの中にshort型のシリアルデータが登録できないため）
            Settings.Default.Id = Id;
            // 動作の許可
            Settings.Default.Enable = base.Enable;
            // Visibility is read from the live Dialog, so what gets stored is its state at save
            // time.
            Settings.Default.Visible = dlgMains[(int)DialogId.Main].Dialog.Visible;    /// ダイアログ
            Settings.Default.WindowState = dlgMains[(int)DialogId.Main].Dialog.SaveWindowState;
            // Left, Top, Width and Height are packed into one Rectangle, for example (10, 20, 640,
            // 480), and LoadIniDatas restores it as WindowRect.
            Settings.Default.WindowRect = new System.Drawing.Rectangle(dlgMains[(int)DialogId.Main].Dialog.Left,
                                                                    dlgMains[(int)DialogId.Main].Dialog.Top,
                                                                    dlgMains[(int)DialogId.Main].Dialog.Width,
                                                                    dlgMains[(int)DialogId.Main].Dialog.Height);

            // アクセス権
            Settings.Default.Permission = (int)Permission;

            // Nothing assigned above is persisted until Save is called.
            Settings.Default.Save();
        }

        /// <summary>
        /// コンフィグを保存
        /// </summary>
        public void OnClickMenuFileSave(object sender, EventArgs e)
        {
            ((DlgMain)dlgMains[(int)DialogId.Main].Dialog).SaveFile();
        }

        /// <summary>
        /// コンフィグを読込
        /// </summary>
        public void OnClickMenuFileLoad(object sender, EventArgs e)
        {
            ((DlgMain)dlgMains[(int)DialogId.Main].Dialog).LoadFile();
        }

        /// <summary>
        /// 接続中のスレーブ情報を受け取り
        /// </summary>
        /// <param name="slave"></param> 
        public override void UpdateConnectedSlave(Slave slave)
        {
            if(slave != null)
            {
                uint slaveId = slave.SlaveId;
            }
            // The slave is passed on as received, so ChangeController can also get null.
            dlgMains[(int)DialogId.Main].Dialog.ChangeController(slave);
        }
    }
}
