/*
 * Base class for controller plugins: it keeps the plugin's main dialogs, the menu items that show
 * them, and the version and settings state. Menu lists tie each ColorToolStripMenuItem to a
 * DialogInfo. Showing or hiding a dialog goes through those items so the menu check mark follows
 * the dialog. Update calls from the host are passed on to every dialog in dlgMains. MenuInfo adds
 * click and closing handlers over a menu tree. DialogInfo wraps one dialog and turns a user close
 * into a hide, so the dialog can be shown again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using static ActController2.Calveto.Protect;
using ActController2.Properties;
using Forms = System.Windows.Forms;
using Drawing = System.Drawing;
using ActController2.Ctrl;

namespace ActController2.Plugin
{
    public class PluginDefine
    {
        // ** プラグインの UI 上でのメインウインドウの ID
        private enum DialogId
        {
            Main,
        }
        /// <summary>
        /// Only the starting capacity of dlgMains. A List&lt;T&gt; capacity presizes storage and
        /// does not cap how many entries are added.
        /// </summary>
        private const int dialogCapacity = 5;       // ** プラグインのメインウインドウは 5 までとする

        /// <summary>
        /// Every broadcast method (UpdateSetup, UpdateUser, UpdateIoStatus, UpdateVisibleToolTip,
        /// UpdateSlaveInfo) loops over these entries. SetWindowState also reads each entry's saved
        /// Visible, WindowState and WindowRect.
        /// </summary>
        protected List<DialogInfo> dlgMains = new List<DialogInfo>(dialogCapacity);
        protected IMain mdiParent;
        /// <summary>
        /// Set by UpdateConnectedSlave; null means no slave is connected.
        /// </summary>
        protected JXCController.Slave currentSlave;
        protected string FileVersion = string.Empty;       // ** AssemblyVersion(netfx)/AssemblyFileVersion(netcore) が 3.0.0.0 の場合は "X.XX" を指定する

        /// <summary>
        /// VisiblePluginDialog(Form, bool) searches the Save, View, Action, Extend and Top lists in
        /// that order. The Load and Print lists are not searched.
        /// </summary>
        public List<MenuInfo> MenuFileSaveInfos { get; protected set; } = new List<MenuInfo>();
        public List<MenuInfo> MenuFileLoadInfos { get; protected set; } = new List<MenuInfo>();
        public List<MenuInfo> MenuFilePrintInfos { get; protected set; } = new List<MenuInfo>();
        public List<MenuInfo> MenuViewInfos { get; protected set; } = new List<MenuInfo>();
        public List<MenuInfo> MenuActionInfos { get; protected set; } = new List<MenuInfo>();
        public List<MenuInfo> MenuExtendInfos { get; protected set; } = new List<MenuInfo>();
        public List<MenuInfo> MenuTopInfos { get; protected set; } = new List<MenuInfo>();

        /// <summary>
        /// The host window is stored here and also handed to each DialogInfo as its Parent.
        /// </summary>
        public PluginDefine(IMain parent)
        {
            this.mdiParent = parent;
        }

        public int Id { get; set; }
        /// <summary>
        /// GetType() returns the runtime type, so this names the derived plugin class, not
        /// PluginDefine.
        /// </summary>
        public string ClassName => GetType().FullName;

        // ** 戻り値の値は 1.5.0 (V1.41) のような形での情報を返す
        public virtual string Version
        {
            get
            {
                // Looking up the assembly by GetType() picks the derived plugin's own assembly, so
                // each plugin reports its own version.
                Assembly assembly = Assembly.GetAssembly(this.GetType());

                // ** プラグインの AssemblyVersion は  V3.0.0.0 のような形であるが、後方互換性のため、それ以外の場合、バージョンを呼び出し側に返している
                if(FileVersion != string.Empty)
                {
                    return assembly.GetName().Version.ToString() + " (V" + FileVersion + ")";
                }
                return string.Format("{0}", assembly.GetName().Version);
            }
        }
        // ** プラグインのバージョンを数値に変換して返す
        public double VersionNumber
        {
            get
            {
                Assembly assembly = Assembly.GetAssembly(this.GetType());

                // ** プラグインのバージョン表記が X.YY.AAA.AAA で規定されていることに依存している
                return double.Parse(string.Format("{0}.{1}{2}{3}",
                    assembly.GetName().Version.Major,
                    assembly.GetName().Version.Minor,
                    assembly.GetName().Version.Build,
                    assembly.GetName().Version.Revision),
                    System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        // ** プラグインが動作する上で、システムのバージョンが満たして得ぶ情報との実装。
        // ** デフォルト 0 (= すべてのバージョンで動作)
        public virtual double AvailableMinVersion => 0;

        public string Description { get; protected set; }
        public string Name { get; protected set; }
        public UserType Permission { get; set; }            // ** UserType 型は ./Calveto/Protect/Users.cs にて定義

        private bool enable;
        /// <summary>
        /// Setting false hides every dialog in dlgMains and unchecks its menu item. Setting true
        /// only sets the flag and shows nothing.
        /// </summary>
        public bool Enable
        { 
            get { return enable; } 
            set 
            { 
                enable = value;
                if(value == false)
                {
                    VisiblePluginDialog(false);
                }
            } 
        }

        // ** プラグインの ini ファイル読込
        protected void LoadIniFile() 
        {
            // Any exception from LoadIniDatas resets and saves the default settings, so a broken
            // settings store falls back to defaults instead of stopping the load.
            try
            {
                LoadIniDatas();
            }
            catch (Exception)
            {
                ResetIniFile();
            }
        }
        // ** プラグインの ini ファイル 初期化
        protected void ResetIniFile()
        {
            // Settings.Default is shared application settings. Reset followed by Save writes the
            // defaults back to storage, not only to memory.
            Settings.Default.Reset();           // ** メインウインドウの位置、大きさ初期化
            Settings.Default.Save();
        }
        // ** プラグインの独自 ini ファイル読込
        protected virtual void LoadIniDatas() { }
        // ** プラグインの ini ファイル 保存
        public virtual void SaveIniFile()
        {
        }

        // ** スレーブ情報の下部ステータスバー表示を更新する
        public virtual void UpdateSlaveInfo(uint slaveId, string slaveName)
        {
            // With slaveId 0 each title shows the offline text; otherwise it shows the two-digit
            // id and the given name.
            foreach (var info in dlgMains)
            {
                info.SetTitle(slaveId, slaveName);
            }
        }
        // ** プラグインの設定を更新(iniファイルの読込などで使用)
        public virtual void SetWindowState()
        {
            // Visibility is applied before position. The saved size and position are applied even
            // to dialogs left hidden, so they reopen where they were.
            foreach (var info in dlgMains)
            {
                VisiblePluginDialog(info.Dialog, info.Visible);
                SetWindowPosition(info);
            }
        }
        // ** プラグインの指定したダイアログを表示/非表示を制御し、メニューのチェック状態を変化
        public virtual bool VisiblePluginDialog(Forms.Form form, bool visible)
        {
            // A null form matches nothing and returns false without touching any menu.
            if (form != null)
            {
                // The search stops at the first matching menu item. Only that item's check mark
                // changes, even if another list refers to the same dialog.
                if (VisiblePluginDialog(this.MenuFileSaveInfos, form, visible)) { return true; }
                if (VisiblePluginDialog(this.MenuViewInfos, form, visible)) { return true; }
                if (VisiblePluginDialog(this.MenuActionInfos, form, visible)) { return true; }
                if (VisiblePluginDialog(this.MenuExtendInfos, form, visible)) { return true; }
                if (VisiblePluginDialog(this.MenuTopInfos, form, visible)) { return true; }
            }
            return false;
        }
        // ** プラグインのダイアログを表示/非表示を制御し、メニューのチェック状態を変化
        public virtual void VisiblePluginDialog(bool visible)
        {
            foreach (var info in dlgMains)
            {
                VisiblePluginDialog(info.Dialog, visible);
            }
        }
        // ** ダイアログ表示、非表示
        protected virtual bool VisiblePluginDialog(List<MenuInfo> menus, Forms.Form form, bool visible)
        {
            // Each top item is checked first, then only its direct drop-down children. Deeper
            // levels are not searched here.
            foreach (var info in menus)
            {
                if (SetVisibleDialog(info.MenuItem, form, visible))
                {
                    return true;
                }
                if (info.MenuItem.HasDropDownItems == true)
                {
                    foreach (var obj in info.MenuItem.DropDownItems)
                    {
                        // ** EN300_ExternalOutput は 2 押し構造のため、KEY を押した際に OUTPUT が押されていると
                        // ** 表示状態ではあるが MenuItem.Checked プロパティは FALSE が返される。この場合、特定の
                        // ** 項目は，直下の DropDownItems 内の MenuItems へのチェック必要があるためのソース追加。
                        ColorToolStripMenuItem menu = obj as ColorToolStripMenuItem;
                        // Entries that are not ColorToolStripMenuItem, such as separators, give
                        // null from the as-cast and are skipped.
                        if (menu != null)
                        {
                            if (SetVisibleDialog(menu, form, visible))
                            {
                                return true;
                            }
                        }
                    }
                }
            }		
            return false;
        }
        /// <summary>
        /// The match is by reference against the item's DialogInfo.Dialog. On a match the form is
        /// shown and brought to front, or hidden, and the item's Checked follows the visible value.
        /// </summary>
        protected bool SetVisibleDialog(ColorToolStripMenuItem menuItem, Forms.Form form, bool visible)
        {
            // ** オーナードロー化のため、表示名称を調べるときに DialogInfo でテーブルを組む
            if(menuItem.DialogInfo != null)
            {
                if(menuItem.DialogInfo?.Dialog == form)
                {
                    if(visible)
                    {
                        form.Show();
                        form.BringToFront();
                    }
                    else
                    {
                        form.Hide();
                    }
                    menuItem.Checked = visible;
                    return true;
                }
            }
            return false;
        }
        protected virtual void SetWindowPosition(DialogInfo info)
        {
            // WindowState is set first. Bounds are copied from WindowRect only in the Normal
            // state, so a maximized or minimized dialog keeps the size the window system gives it.
            if(info != null)
            {
                if(info?.Dialog != null)
                {
                    info.Dialog.WindowState = info.WindowState;
                    if (info.WindowState == Forms.FormWindowState.Normal)
                    {
                        info.Dialog.Left = info.WindowRect.Left;
                        info.Dialog.Top = info.WindowRect.Top;
                        info.Dialog.Width = info.WindowRect.Width;
                        info.Dialog.Height = info.WindowRect.Height;
                    }
                }
            }
        }
        // ** OK 押下時のデータ変更確認が行われた場合に呼ばれるため、ここで UpdateInformation(); を呼ばないこと
        public virtual void UpdateSetup()
        {
            // Each entry's Dialog is dereferenced with no null check, so every entry here must
            // hold a dialog. The order per dialog is Refresh, then UpdateUnit, then UpdateSetup.
            foreach (var info in dlgMains)
            {
                info.Dialog.Refresh();
                info.Dialog.UpdateUnit();
                info.Dialog.UpdateSetup();
            }
        }
        // ** ユーザーの権限が変わるような処理のときに必要(ex. アカウント操作ダイアログで権限を変えた直後に当該ユーザーでログインしている場合)
        public virtual void UpdateUser()
        {
            foreach (var info in dlgMains)
            {
                info.Dialog.UpdateUser();
            }
        }
        // ** IO が変わったときなどに必要
        public virtual void UpdateIoStatus(JXCController.Slave slave)
        {
            foreach (var info in dlgMains)
            {
                info.Dialog.UpdateIoStatus(slave);
            }
        }
        public virtual void UpdateVisibleToolTip()
        {
            foreach (var info in dlgMains)
            {
                info.Dialog.UpdateVisibleToolTip();
            }
        }
        public virtual bool IsEditingParameters() { return false; }
        /// <summary>
        /// A null slave passes id 0, which gives the offline title. Description must be non-null,
        /// because Replace is called on it. Removing CRLF keeps a multi-line description on one
        /// title line.
        /// </summary>
        public virtual void UpdateConnectedSlave(JXCController.Slave slave)
        {
            currentSlave = slave;
            UpdateSlaveInfo(slave != null ? slave.SlaveId : 0, Description.Replace("\r\n", string.Empty));
        }

        // ** srcDirName フォルダで culture フォルダ(日英のフォルダ)のみを移行する
        // **  cuture フォルダも用意する場合は 日本語は ja-JP や ja とする必要がある
        protected void CopyCultureFiles(string srcDirName, string destDirName)
        {
            // srcDirName is a file path; its parent folder is searched through every level of
            // subfolders.
            var dirs = Directory.GetDirectories(Path.GetDirectoryName(srcDirName), "*", SearchOption.AllDirectories);

            // AllCultures includes neutral names such as "ja" and specific ones such as "ja-JP". A
            // folder counts as a culture folder only if its leaf name equals one of these names
            // exactly.
            System.Globalization.CultureInfo[] cultures = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures);
            foreach (var dir in dirs)
            {
                foreach (var culture in cultures)
                {
                    // ** 言語名のディレクトリが有るか調べる
                    string srcFold = Path.GetFileName(dir);
                    if (culture.Name == srcFold)
                    {
                        // The source folder is rebuilt as the parent of srcDirName plus the leaf
                        // name, and the destination as destDirName plus the same leaf. For
                        // example, buf\Foo.dll with a folder named "ja" copies from buf\ja into
                        // destDirName\ja.
                        CopyDirectroy(Path.GetFileName(srcDirName) ?? "", Path.GetDirectoryName(srcDirName) + @"\" + srcFold, destDirName + @"\" + srcFold);
                        // Stopping at the first matching culture means each folder is copied at
                        // most once.
                        break;
                    }
                }
            }
        }
        // ** 指定したディレクトリの *.resource.dll のみを移行する
        protected void CopyDirectroy(string pluginFileName, string srcDirName, string destDirName)
        {
            // ** 司令部フォルダに指定した言語のフォルダを作成しておく
            if (Directory.Exists(destDirName) == false)
            {
                // The language folder is created first, so File.Copy has a target folder even on
                // the first install.
                Directory.CreateDirectory(destDirName);
            }
            // ** 指定したディレクトリ内のファイルを１件ずつ調べる
            foreach (var file in Directory.GetFiles(srcDirName))
            {
                // Only satellite assemblies of this plugin are copied. For "Foo.dll" the wanted
                // stem is "Foo.resources", which matches "Foo.resources.dll" once its extension is
                // removed. Existing files are overwritten.
                var filebufName = Path.GetFileName(file);
                // ** 指定したファイル名かどうかを調べる
                if ((Path.GetFileNameWithoutExtension(filebufName) ?? "") == Path.GetFileNameWithoutExtension(pluginFileName) + ".resources")
                {
                    // ** ファイルが上書きできる場合、ファイルを上書きコピーする
                    // ** ファイルが存在しない場合にも、同一フォルダにファイルを保存する
                    File.Copy(file, destDirName + @"\" + filebufName, true);
                }
            }
        }

        // ** プラグインに依存するファイルをチェックする
        // **   引数 : pluginFileName は プラグイン本体のファイル名
        // **           srcDirName は    バッファフォルダ            
        // **           destDirName は プラグインが格納される本体の格納フォルダ
        // **  戻り値 : true = プラグイン本体を読み込む / false = 読み込まない
        public virtual bool CheckPluginNecessaryFiles(PluginDefine body, string bufFolderName, string dllFileName)
        {
            // ** バッファと対象プラグインが同一でなかったら、プラグイン本体の読込可否
            return body.Name != Name;
        }
    }

    /// <summary>
    /// Wraps one top-level menu item. SetShowWindowEvent wires handlers over that item and all
    /// items beneath it.
    /// </summary>
    public class MenuInfo
    {
        public ColorToolStripMenuItem MenuItem { get; set; }

        public MenuInfo(ColorToolStripMenuItem menuItem) { MenuItem = menuItem; }

        /// <summary>
        /// The dialog's Tag is set to its menu item so OnClosingMainForm can find the item to
        /// uncheck. Nested drop-downs are handled by recursion. Each call adds another
        /// subscription, so this should run once per menu tree.
        /// </summary>
        private void SetFormClosingEvent(ColorToolStripMenuItem menuItem)
        {
            if(menuItem.DialogInfo != null)
            {
                menuItem.DialogInfo.Dialog.Tag = menuItem;
                menuItem.DialogInfo.Dialog.FormClosing += OnClosingMainForm;
            }
            foreach (var child in menuItem.DropDownItems)
            {
                var childItem = child as ColorToolStripMenuItem;
                if (childItem != null)
                {
                    if (childItem.DialogInfo != null)
                    {
                        childItem.DialogInfo.Dialog.Tag = childItem;
                        childItem.DialogInfo.Dialog.FormClosing += OnClosingMainForm;
                    }
                    if (childItem.HasDropDownItems == true)
                    {
                        SetFormClosingEvent(childItem);
                    }
                }
            }                
        }
        /// <summary>
        /// The top item gets the click handler whenever it has a DialogInfo, even if it has
        /// children. A child gets the handler only when it has a DialogInfo and no drop-down items;
        /// a child with drop-down items is recursed into instead.
        /// </summary>
        private void SetClickEvent(ColorToolStripMenuItem menuItem)
        {
            if(menuItem.DialogInfo != null)
            {
                menuItem.Click += new EventHandler(ShowWindow);
            }
            foreach (var child in menuItem.DropDownItems)
            {
                var childItem = child as ColorToolStripMenuItem;
                if (childItem != null)
                {
                    if (childItem.DialogInfo != null && childItem.HasDropDownItems == false)
                    {
                        childItem.Click += new EventHandler(ShowWindow);
                    }
                    if (childItem.HasDropDownItems == true)
                    {
                        SetClickEvent(childItem);
                    }
                }
            }                
        }
        /// <summary>
        /// Runs on every close attempt, whether or not the close is later cancelled, so the check
        /// mark is cleared even when the dialog is only hidden.
        /// </summary>
        private void OnClosingMainForm(object sender, Forms.FormClosingEventArgs e)
        {
            var menu = ((Forms.Form)sender).Tag as ColorToolStripMenuItem;
            if (menu != null)
            {
                // ** ドキュメント保護状態で × ボタンを押下された場合に、メニューのチェック状態が維持されるための処置
                menu.Checked = false;
            }   
        }

        /// <summary>
        /// Closing handlers are set before click handlers. Each must be wired once per MenuInfo.
        /// </summary>
        public void SetShowWindowEvent()
        {
            // ** ダイアログの Form に Closing イベントをセットする
            SetFormClosingEvent(MenuItem);
            // ** メニューにクリックイベントをセットする
            SetClickEvent(MenuItem);
        }

        /// <summary>
        /// 指定したメニューに指定しているダイアログが非表示なら表示
        /// 指定したメニューに指定しているダイアログが表示中なら非表示
        /// 指定したメニューの表示状態は、ダイアログの表示状態に従う
        /// </summary>
        public void ShowWindow(ColorToolStripMenuItem item)
        {
            // ** MainWindow の場合は、直接非表示にされて DialogInfo にダイアログがセットされていない場合があるので null チェック
            if(item.DialogInfo?.Dialog != null)
            {
                // Checked is flipped first, then it decides between show and hide. If the item was
                // unchecked it is now checked, so the dialog is shown. If it was checked but its
                // dialog is not the active MDI child, the dialog is brought forward and rechecked
                // instead of hidden. Only a checked dialog that is already active gets hidden.
                item.Checked = !item.Checked;
                if(item.Checked || item.DialogInfo.Parent.ActiveMdiChild != item.DialogInfo.Dialog)
                {
                    // ** チェックオンであれば、ダイアログを表示し最前面に表示する
                    item.DialogInfo.Dialog.Activate();
                    item.DialogInfo.Dialog.TopMost = true;
                    // A minimized dialog is restored to Normal so that showing it actually makes
                    // it visible.
                    if(item.DialogInfo.Dialog.WindowState == Forms.FormWindowState.Minimized)
                    {
                        item.DialogInfo.Dialog.WindowState = Forms.FormWindowState.Normal;
                    }
                    item.DialogInfo.Dialog.Show();
                    // Forces the check back on after the show path, which is reached even when the
                    // toggle just turned it off.
                    item.Checked = true;
                }
                else
                {
                    // ** チェックオフであれば、ダイアログを非表示にする
                    item.DialogInfo.Dialog.Hide();
                }
                // ** IsDropDown なら インスタンスを Hide
                if (item.Owner.IsDropDown == true)
                {
                    // Closes the open drop-down after the choice, so the menu does not stay open
                    // over the dialog.
                    item.Owner.Hide();
                }                
            }
        }
        /// <summary>
        /// 指定したメニューに指定しているダイアログが非表示なら、表示するだけ。
        /// 指定したメニューのチェック状態は、指定したダイアログの表示状態に従う
        /// </summary>
        private void ShowWindow(object sender, EventArgs e)
        {
            // The cast assumes the sender is a ColorToolStripMenuItem; SetClickEvent only attaches
            // this handler to such items.
            ShowWindow((ColorToolStripMenuItem)sender);
        }
    }

    public class DialogInfo
    {
        public string Name { get; set; }
        public PluginMainDialog Dialog { get; set; }
        public IMain Parent { get; private set; }
        /// <summary>
        /// Visible, WindowState and WindowRect hold saved layout that SetWindowState applies back
        /// to Dialog.
        /// </summary>
        public bool Visible { get; set; }
        public Forms.FormWindowState WindowState { get; set; }
        public Drawing.Rectangle WindowRect { get; set; }

        /// <summary>
        /// A null dialog is allowed. The title, the starting window state and the closing handler
        /// are set only when a dialog is given. Every dialog starts from the same shared
        /// Settings.Default.WindowState.
        /// </summary>
        public DialogInfo(PluginMainDialog dialog, IMain imain, string name)
        {
            Dialog = dialog;
            Parent = imain;
            Name = name;
            if (dialog != null)
            {
                // ** タイトルバーに Serial No を付加する
                SetTitle(0);
                dialog.WindowState = Settings.Default.WindowState;
                dialog.FormClosing += new Forms.FormClosingEventHandler(OnClosingMainForm);
            }
        }

        /// <summary>
        /// slaveId.ToString("00") pads to at least two digits: 3 gives "[Name] 03 - model", while
        /// 123 stays "123".
        /// </summary>
        public void SetTitle(uint slaveId, string model = "")
        {
            if (Dialog != null)
            {
                if (slaveId == 0)
                {
                    Dialog.Text = "[" + Name + "] " + Resources.OfflineText;
                }
                else
                {
                    Dialog.Text = "[" + Name + "] " + slaveId.ToString("00") + " - " + model;
                }
            }
        }
        /// <summary>
        /// A null text becomes an empty title.
        /// </summary>
        public void SetTitle(string text = "")
        {
            if (Dialog != null)
            {
                Dialog.Text = text ?? "";
            }
        }

        public virtual void OnClosingMainForm(object sender, Forms.FormClosingEventArgs e)
        {
            // ** イベントセット/解除を Show/Hide で行っているのは、システム全体のファイルをロードした際に初めてイベントをセットしているが
            // ** そのシステムがプラグイン対応でない場合、システムセット直後にファイルセット済みでは、プラグインがエラーになることが発覚したため
            if (Parent.IsApplicationExit == false && e.Cancel == false)
            {
                // ** アプリケーション終了処理でなければ、非表示にして終わる
                // ** アプリケーション終了については、司令部終了処理の中で各プラグインを Close

                // ** WindowState をセットすると FormClose 動作する可能性があるのでハイドするまでステートを保持しておく
                // ** MDI にセットすると WinState がノーマルに戻るようなウィンドウ自体の仕様を回避する二段構えの処置
                var state = Dialog.WindowState;
                // A maximized dialog is minimized before it is hidden, and its saved state is put
                // back afterwards. This way the window is hidden without restoring it to Normal
                // first, yet it reopens maximized.
                if (state == Forms.FormWindowState.Maximized)
                {
                    Dialog.WindowState = Forms.FormWindowState.Minimized;
                }
                Dialog.Hide();
                Dialog.WindowState = state;
                // Cancelling keeps the form alive so the menu can show it again. During
                // application exit, or if an earlier handler already cancelled, the close goes
                // ahead untouched.
                e.Cancel = true;
            }
        }
    }
}
