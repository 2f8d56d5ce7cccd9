/*
 * Builds a dark-themed menu bar of fixed File, View, Action, Window, Option, Help and extension
 * menus, then lets plugins add items to them. The constructor takes the communication log item
 * from the caller and builds every fixed menu. CreateMenuItems must then be called once with the
 * plugin list. It adds each eligible plugin's items to its target menu, appends the built-in view
 * items, hides the extension menu when it has no items, and sets communication log visibility from
 * Protect.User.
 */
using ActController2.Calveto;
using ActController2.Plugin;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ActController2.Ctrl
{
    /// <summary>
    /// Menu bar whose fixed menus are extended by plugin items and then shown or hidden by content
    /// and user level.
    /// </summary>
    public class MenuBase : MenuStrip
    {
        #region member

        /// <summary>
        /// Has no plugin target; holds load, save, capture, print and exit with two separators.
        /// </summary>
        private ColorToolStripMenuItem menuFile;
        /// <summary>
        /// Holds the alarm and backup items, followed by any plugin save items.
        /// </summary>
        private ColorToolStripMenuItem menuFileSave;
        /// <summary>
        /// Starts with no drop-down items and gets only plugin load items. It is not passed to
        /// SetMenuItems, so it stays visible even when empty.
        /// </summary>
        private ColorToolStripMenuItem menuFileLoad;
        private ToolStripSeparator menuFilebar;
        private ToolStripSeparator menuFilebar2;
        public ColorToolStripMenuItem MenuFileExit;
        public ColorToolStripMenuItem MenuFileAlarm;
        public ColorToolStripMenuItem MenuFileBackup;
        public ColorToolStripMenuItem MenuFileCapture;
        /// <summary>
        /// Holds the print-window item, followed by any plugin print items.
        /// </summary>
        private ColorToolStripMenuItem menuFilePrint;
        public ColorToolStripMenuItem MenuFilePrintWindow;
        private ColorToolStripMenuItem menuView;
        /// <summary>
        /// Shown and hidden together with MenuViewCommLog, so the separator never stands alone.
        /// </summary>
        private ToolStripSeparator MenuViewCommLogBar;
        /// <summary>
        /// Not created in InitializeComponent; it is the item passed to the constructor.
        /// </summary>
        public ColorToolStripMenuItem MenuViewCommLog;
        public ColorToolStripMenuItem MenuViewAlarm;
        public ColorToolStripMenuItem MenuViewDrive;
        public ColorToolStripMenuItem menuAction;
        private ColorToolStripMenuItem menuOption;
        public ColorToolStripMenuItem MenuOptionScan;
        /// <summary>
        /// Created disabled; nothing in this class enables it.
        /// </summary>
        public ColorToolStripMenuItem MenuOptionDisconnect;
        public ColorToolStripMenuItem MenuOptionSetup;
        public ToolStripSeparator MenuOptionBar;
        private ColorToolStripMenuItem menuWindow;
        public ColorToolStripMenuItem MenuWindowCascade;
        public ColorToolStripMenuItem MenuWindowTileVertical;
        private ToolStripSeparator menuWindowBar;
        public ColorToolStripMenuItem MenuWindowAllClose;
        public ColorToolStripMenuItem MenuHelp;
        public ColorToolStripMenuItem MenuHelpVersion;
        public ColorToolStripMenuItem MenuHelpPassword;
        public ColorToolStripMenuItem MenuShowHelp;
        /// <summary>
        /// Has no built-in items; it is filled only by plugins.
        /// </summary>
        private ColorToolStripMenuItem menuExtend;

        #endregion

        /// <summary>
        /// menuCommLog must not be null, since SetSpecialMenu sets its Visible property and would
        /// throw.
        /// </summary>
        public MenuBase(ColorToolStripMenuItem menuCommLog)
        {
            // The communication log item is supplied by the caller and must be assigned before
            // InitializeComponent, which places it in the view menu.
            this.MenuViewCommLog = menuCommLog;
            InitializeComponent();
        }

        /// <summary>
        /// メニュー初期化
        /// </summary>
        private void InitializeComponent()
        {
            this.MenuViewCommLogBar = new ToolStripSeparator();
            this.menuFile = new ColorToolStripMenuItem();
            this.menuFileLoad = new ColorToolStripMenuItem();
            this.menuFileSave = new ColorToolStripMenuItem();
            this.MenuFileAlarm = new ColorToolStripMenuItem();
            this.MenuFileBackup = new ColorToolStripMenuItem();
            this.menuFilebar = new ToolStripSeparator();
            this.MenuFileCapture = new ColorToolStripMenuItem();
            this.menuFilePrint = new ColorToolStripMenuItem();
            this.MenuFilePrintWindow = new ColorToolStripMenuItem();
            this.menuFilebar2 = new ToolStripSeparator();
            this.MenuFileExit = new ColorToolStripMenuItem();
            this.menuView = new ColorToolStripMenuItem();
            this.menuAction = new ColorToolStripMenuItem();
            this.menuWindow = new ColorToolStripMenuItem();
            this.MenuWindowCascade = new ColorToolStripMenuItem();
            this.MenuWindowTileVertical = new ColorToolStripMenuItem();
            this.menuWindowBar = new ToolStripSeparator();
            this.MenuWindowAllClose = new ColorToolStripMenuItem();
            this.menuOption = new ColorToolStripMenuItem();
            this.MenuOptionScan = new ColorToolStripMenuItem();
            this.MenuOptionDisconnect = new ColorToolStripMenuItem();
            this.MenuOptionBar = new ToolStripSeparator();
            this.MenuOptionSetup = new ColorToolStripMenuItem();
            this.MenuHelp = new ColorToolStripMenuItem();
            this.MenuHelpVersion = new ColorToolStripMenuItem();
            this.MenuHelpPassword = new ColorToolStripMenuItem();
            this.MenuShowHelp = new ColorToolStripMenuItem();
            this.menuExtend = new ColorToolStripMenuItem();
            this.MenuViewAlarm = new ColorToolStripMenuItem();
            this.MenuViewDrive = new ColorToolStripMenuItem();
            this.SuspendLayout();

            // 
            // MenuViewCommLogBar
            // 
            this.MenuViewCommLogBar.Name = "MenuViewCommLogBar";
            this.MenuViewCommLogBar.Size = new System.Drawing.Size(6, 6);
            // 
            // menuFile
            // 
            this.menuFile.BaseForeColor = System.Drawing.Color.White;
            this.menuFile.DisabledForeColor =
                System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFileLoad,
            this.menuFileSave,
            this.menuFilebar,
            this.MenuFileCapture,
            this.menuFilePrint,
            this.menuFilebar2,
            this.MenuFileExit});
            this.menuFile.ForeColor = System.Drawing.Color.White;
            this.menuFile.Name = "menuFile";
            this.menuFile.Size = new System.Drawing.Size(51, 20);
            this.menuFile.Text = ActController2.Properties.Resources.MenuFile;
            this.menuFile.ToolTipTextBase = null;
            // 
            // menuFileLoad
            // 
            this.menuFileLoad.BaseForeColor = System.Drawing.Color.White;
            this.menuFileLoad.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.menuFileLoad.ForeColor = System.Drawing.Color.White;
            this.menuFileLoad.Name = "menuFileLoad";
            this.menuFileLoad.Size = new System.Drawing.Size(157, 22);
            this.menuFileLoad.Text = ActController2.Properties.Resources.MenuFileLoad;
            this.menuFileLoad.ToolTipTextBase = null;
            // 
            // menuFileSave
            // 
            this.menuFileSave.BaseForeColor = System.Drawing.Color.White;
            this.menuFileSave.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.menuFileSave.DropDownItems.AddRange(new ColorToolStripMenuItem[] { this.MenuFileAlarm, this.MenuFileBackup });
            this.menuFileSave.ForeColor = System.Drawing.Color.White;
            this.menuFileSave.Name = "menuFileSave";
            this.menuFileSave.Size = new System.Drawing.Size(157, 22);
            this.menuFileSave.Text = ActController2.Properties.Resources.MenuFileSave;
            this.menuFileSave.ToolTipTextBase = null;
            // 
            // MenuFileAlarm
            // 
            this.MenuFileAlarm.BaseForeColor = System.Drawing.Color.White;
            this.MenuFileAlarm.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuFileAlarm.ForeColor = System.Drawing.Color.White;
            this.MenuFileAlarm.Name = "MenuFileAlarm";
            this.MenuFileAlarm.Size = new System.Drawing.Size(177, 22);
            this.MenuFileAlarm.Text = ActController2.Properties.Resources.MenuFileAlarm;
            this.MenuFileAlarm.ToolTipTextBase = ActController2.Properties.Resources.ToolTipMenuFileAlarm;
            // 
            // MenuFileBackup
            // 
            this.MenuFileBackup.BaseForeColor = System.Drawing.Color.White;
            this.MenuFileBackup.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuFileBackup.ForeColor = System.Drawing.Color.White;
            this.MenuFileBackup.Name = "MenuFileBackup";
            this.MenuFileBackup.Size = new System.Drawing.Size(177, 22);
            this.MenuFileBackup.Text = ActController2.Properties.Resources.MenuFileBackup;
            this.MenuFileBackup.ToolTipTextBase = ActController2.Properties.Resources.ToolTipMenuFileBackup;
            // 
            // menuFilebar
            // 
            this.menuFilebar.Name = "menuFilebar";
            this.menuFilebar.Size = new System.Drawing.Size(154, 6);
            // 
            // MenuFileCapture
            // 
            this.MenuFileCapture.BaseForeColor = System.Drawing.Color.White;
            this.MenuFileCapture.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuFileCapture.ForeColor = System.Drawing.Color.White;
            this.MenuFileCapture.Name = "MenuFileCapture";
            this.MenuFileCapture.Size = new System.Drawing.Size(157, 22);
            this.MenuFileCapture.Text = ActController2.Properties.Resources.MenuFileCapture;
            this.MenuFileCapture.ToolTipTextBase = ActController2.Properties.Resources.ToolTipMenuFileCapture;
            // 
            // MenuFilePrintWindow
            // 
            this.MenuFilePrintWindow.BaseForeColor = System.Drawing.Color.White;
            this.MenuFilePrintWindow.DisabledForeColor =
                System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuFilePrintWindow.ForeColor = System.Drawing.Color.White;
            this.MenuFilePrintWindow.Name = "MenuFilePrintWindow";
            this.MenuFilePrintWindow.Size = new System.Drawing.Size(157, 22);
            this.MenuFilePrintWindow.Text = ActController2.Properties.Resources.MenuFilePrintWindow;
            this.MenuFilePrintWindow.ToolTipTextBase = ActController2.Properties.Resources.ToolTipMenuFilePrintWindow;
            // 
            // menuFilePrint
            // 
            this.menuFilePrint.BaseForeColor = System.Drawing.Color.White;
            this.menuFilePrint.DisabledForeColor =
                System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.menuFilePrint.ForeColor = System.Drawing.Color.White;
            this.menuFilePrint.Name = "MenuFilePrint";
            this.menuFilePrint.Size = new System.Drawing.Size(157, 22);
            this.menuFilePrint.Text = ActController2.Properties.Resources.MenuFilePrint;
            this.menuFilePrint.ToolTipTextBase = null;
            this.menuFilePrint.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.MenuFilePrintWindow});
            // 
            // menuFilebar2
            // 
            this.menuFilebar2.Name = "menuFilebar2";
            this.menuFilebar2.Size = new System.Drawing.Size(154, 6);
            // 
            // MenuFileExit
            // 
            this.MenuFileExit.BaseForeColor = System.Drawing.Color.White;
            this.MenuFileExit.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuFileExit.ForeColor = System.Drawing.Color.White;
            this.MenuFileExit.Name = "MenuFileExit";
            this.MenuFileExit.Size = new System.Drawing.Size(157, 22);
            this.MenuFileExit.Text = ActController2.Properties.Resources.MenuFileExit;
            this.MenuFileExit.ToolTipTextBase = null;
            // 
            // menuView
            // 
            this.menuView.BaseForeColor = System.Drawing.Color.White;
            this.menuView.DisabledForeColor =
                System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.menuView.ForeColor = System.Drawing.Color.White;
            this.menuView.Name = "menuView";
            this.menuView.Size = new System.Drawing.Size(59, 20);
            this.menuView.Text = ActController2.Properties.Resources.MenuView;
            this.menuView.ToolTipTextBase = null;
            this.menuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuViewDrive,
            this.MenuViewAlarm,
            this.MenuViewCommLogBar,
            this.MenuViewCommLog});
            // 
            // menuAction
            // 
            this.menuAction.BaseForeColor = System.Drawing.Color.White;
            this.menuAction.DisabledForeColor =
                System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.menuAction.ForeColor = System.Drawing.Color.White;
            this.menuAction.Name = "menuAction";
            this.menuAction.Size = new System.Drawing.Size(70, 20);
            this.menuAction.Text = ActController2.Properties.Resources.MenuAction;
            this.menuAction.ToolTipTextBase = null;
            // 
            // menuWindow
            // 
            this.menuWindow.BaseForeColor = System.Drawing.Color.White;
            this.menuWindow.DisabledForeColor =
                System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.menuWindow.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuWindowCascade,
            this.MenuWindowTileVertical,
            this.menuWindowBar,
            this.MenuWindowAllClose});
            this.menuWindow.ForeColor = System.Drawing.Color.White;
            this.menuWindow.Name = "menuWindow";
            this.menuWindow.Size = new System.Drawing.Size(82, 20);
            this.menuWindow.Text = ActController2.Properties.Resources.MenuWindow;
            this.menuWindow.ToolTipTextBase = null;
            // 
            // MenuWindowCascade
            // 
            this.MenuWindowCascade.BaseForeColor = System.Drawing.Color.White;
            this.MenuWindowCascade.DisabledForeColor =
                System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuWindowCascade.ForeColor = System.Drawing.Color.White;
            this.MenuWindowCascade.Name = "MenuWindowCascade";
            this.MenuWindowCascade.Size = new System.Drawing.Size(169, 22);
            this.MenuWindowCascade.Text = ActController2.Properties.Resources.MenuWindowCascade;
            this.MenuWindowCascade.ToolTipTextBase = ActController2.Properties.Resources.ToolTipMenuWindowCascade;
            // 
            // MenuWindowTileVertical
            // 
            this.MenuWindowTileVertical.BaseForeColor = System.Drawing.Color.White;
            this.MenuWindowTileVertical.DisabledForeColor =
                System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuWindowTileVertical.ForeColor = System.Drawing.Color.White;
            this.MenuWindowTileVertical.Name = "MenuWindowTileVertical";
            this.MenuWindowTileVertical.Size = new System.Drawing.Size(169, 22);
            this.MenuWindowTileVertical.Text = ActController2.Properties.Resources.MenuWindowTileVertical;
            this.MenuWindowTileVertical.ToolTipTextBase = ActController2.Properties.Resources.ToolTipMenuWindowTileVertical;
            // 
            // menuWindowBar
            // 
            this.menuWindowBar.Name = "menuWindowBar";
            this.menuWindowBar.Size = new System.Drawing.Size(166, 6);
            // 
            // MenuWindowAllClose
            // 
            this.MenuWindowAllClose.BaseForeColor = System.Drawing.Color.White;
            this.MenuWindowAllClose.DisabledForeColor =
                System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuWindowAllClose.ForeColor = System.Drawing.Color.White;
            this.MenuWindowAllClose.Name = "MenuWindowAllClose";
            this.MenuWindowAllClose.Size = new System.Drawing.Size(169, 22);
            this.MenuWindowAllClose.Text = ActController2.Properties.Resources.MenuWindowAllClose;
            this.MenuWindowAllClose.ToolTipTextBase = null;
            // 
            // menuOption
            // 
            this.menuOption.BaseForeColor = System.Drawing.Color.White;
            this.menuOption.DisabledForeColor =
                System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.menuOption.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuOptionScan,
            this.MenuOptionDisconnect,
            this.MenuOptionBar,
            this.MenuOptionSetup});
            this.menuOption.ForeColor = System.Drawing.Color.White;
            this.menuOption.Name = "menuOption";
            this.menuOption.Size = new System.Drawing.Size(73, 20);
            this.menuOption.Text = ActController2.Properties.Resources.MenuOption;
            this.menuOption.ToolTipTextBase = null;
            // 
            // MenuOptionScan
            // 
            this.MenuOptionScan.BaseForeColor = System.Drawing.Color.White;
            this.MenuOptionScan.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuOptionScan.ForeColor = System.Drawing.Color.White;
            this.MenuOptionScan.Name = "MenuOptionScan";
            this.MenuOptionScan.Size = new System.Drawing.Size(118, 22);
            this.MenuOptionScan.Text = ActController2.Properties.Resources.MenuActionScan;
            this.MenuOptionScan.ToolTipTextBase = ActController2.Properties.Resources.ToolTipMenuOptionScan;
            // 
            // MenuOptionDisconnect
            // 
            this.MenuOptionDisconnect.BaseForeColor = System.Drawing.Color.White;
            this.MenuOptionDisconnect.DisabledForeColor =
                System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuOptionDisconnect.Enabled = false;
            this.MenuOptionDisconnect.ForeColor = System.Drawing.Color.White;
            this.MenuOptionDisconnect.Name = "MenuOptionDisconnect";
            this.MenuOptionDisconnect.Size = new System.Drawing.Size(118, 22);
            this.MenuOptionDisconnect.Text = ActController2.Properties.Resources.MenuActionDisconnect;
            this.MenuOptionDisconnect.ToolTipTextBase = ActController2.Properties.Resources.ToolTipMenuOptionDisconnect;
            // 
            // MenuOptionBar
            // 
            this.MenuOptionBar.Name = "MenuOptionBar";
            this.MenuOptionBar.Size = new System.Drawing.Size(115, 6);
            // 
            // MenuOptionSetup
            // 
            this.MenuOptionSetup.BaseForeColor = System.Drawing.Color.White;
            this.MenuOptionSetup.DisabledForeColor =
                System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuOptionSetup.ForeColor = System.Drawing.Color.White;
            this.MenuOptionSetup.Name = "MenuOptionSetup";
            this.MenuOptionSetup.Size = new System.Drawing.Size(118, 22);
            this.MenuOptionSetup.Text = ActController2.Properties.Resources.MenuOptionSetup;
            this.MenuOptionSetup.ToolTipTextBase = ActController2.Properties.Resources.ToolTipMenuOptionSetup;
            // 
            // MenuHelp
            // 
            this.MenuHelp.BaseForeColor = System.Drawing.Color.White;
            this.MenuHelp.DisabledForeColor =
                System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuHelpVersion,
            this.MenuHelpPassword,
            this.MenuShowHelp});
            this.MenuHelp.ForeColor = System.Drawing.Color.White;
            this.MenuHelp.Name = "MenuHelp";
            this.MenuHelp.Size = new System.Drawing.Size(61, 20);
            this.MenuHelp.Text = ActController2.Properties.Resources.MenuHelp;
            this.MenuHelp.ToolTipTextBase = null;
            // 
            // MenuHelpVersion
            // 
            this.MenuHelpVersion.BaseForeColor = System.Drawing.Color.White;
            this.MenuHelpVersion.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuHelpVersion.ForeColor = System.Drawing.Color.White;
            this.MenuHelpVersion.Name = "MenuHelpVersion";
            this.MenuHelpVersion.Size = new System.Drawing.Size(124, 22);
            this.MenuHelpVersion.Text = ActController2.Properties.Resources.MenuHelpVersion;
            this.MenuHelpVersion.ToolTipTextBase = ActController2.Properties.Resources.ToolTipMenuHelpVersion;
            // 
            // MenuHelpPassword
            // 
            this.MenuHelpPassword.BaseForeColor = System.Drawing.Color.White;
            this.MenuHelpPassword.DisabledForeColor =
                System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuHelpPassword.ForeColor = System.Drawing.Color.White;
            this.MenuHelpPassword.Name = "MenuHelpPassword";
            this.MenuHelpPassword.Size = new System.Drawing.Size(124, 22);
            this.MenuHelpPassword.Text = ActController2.Properties.Resources.MenuHelpPassword;
            this.MenuHelpPassword.ToolTipTextBase = ActController2.Properties.Resources.ToolTipMenuHelpPassword;
            // 
            // MenuShowHelp
            // 
            this.MenuShowHelp.BaseForeColor = System.Drawing.Color.White;
            this.MenuShowHelp.DisabledForeColor =
                System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuShowHelp.ForeColor = System.Drawing.Color.White;
            this.MenuShowHelp.Name = "MenuShowHelp";
            this.MenuShowHelp.Size = new System.Drawing.Size(124, 22);
            this.MenuShowHelp.Text = ActController2.Properties.Resources.MenuShowHelp;
            this.MenuShowHelp.ToolTipTextBase = ActController2.Properties.Resources.ToolTipMenuShowHelp;
            // 
            // menuExtend
            // 
            this.menuExtend.BaseForeColor = System.Drawing.Color.White;
            this.menuExtend.DisabledForeColor =
                System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.menuExtend.ForeColor = System.Drawing.Color.White;
            this.menuExtend.Name = "menuExtend";
            this.menuExtend.Size = new System.Drawing.Size(69, 20);
            this.menuExtend.Text = ActController2.Properties.Resources.MenuExtend;
            this.menuExtend.ToolTipTextBase = null;
            // 
            // MenuViewAlarm
            // 
            this.MenuViewAlarm.BaseForeColor = System.Drawing.Color.White;
            this.MenuViewAlarm.DisabledForeColor =
                System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuViewAlarm.ForeColor = System.Drawing.Color.White;
            this.MenuViewAlarm.Name = "MenuViewAlarm";
            this.MenuViewAlarm.Size = new System.Drawing.Size(32, 19);
            this.MenuViewAlarm.Text = ActController2.Properties.Resources.MenuViewAlarm;
            this.MenuViewAlarm.ToolTipTextBase = ActController2.Properties.Resources.ToolTipMenuViewAlarm;
            // 
            // MenuViewDrive
            // 
            this.MenuViewDrive.BaseForeColor = System.Drawing.Color.White;
            this.MenuViewDrive.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuViewDrive.ForeColor = System.Drawing.Color.White;
            this.MenuViewDrive.Name = "MenuViewDrive";
            this.MenuViewDrive.Size = new System.Drawing.Size(32, 19);
            this.MenuViewDrive.Text = ActController2.Properties.Resources.MenuViewDrive;
            this.MenuViewDrive.ToolTipTextBase = null;
            this.MenuViewDrive.ToolTipTextBase = ActController2.Properties.Resources.ToolTipMenuViewDrive;
            // 
            // MenuBase
            // 
            this.Name = "MenuBase";
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.menuView,
            this.menuAction,
            this.menuWindow,
            this.menuOption,
            this.MenuHelp,
            this.menuExtend});
            this.ResumeLayout(false);
        }

        #region method

        /// <summary>
        /// プラグインのメニュー作成
        /// </summary>
        /// <param name="plugins"></param>
        public void CreateMenuItems(List<PluginDefine> plugins)
        {
            // A null list throws here. An empty list adds no plugin items and leaves the extension
            // menu hidden.
            foreach (PluginDefine plugin in plugins)
            {
                // Only enabled plugins whose required permission does not exceed the current user
                // level contribute menu items.
                if (plugin.Enable && plugin.Permission <= Protect.User)
                {
                    this.CreatePluginMenuItem(plugin.MenuFileSaveInfos, this.menuFileSave);
                    this.CreatePluginMenuItem(plugin.MenuFileLoadInfos, this.menuFileLoad);
                    this.CreatePluginMenuItem(plugin.MenuFilePrintInfos, this.menuFilePrint);
                    this.CreatePluginMenuItem(plugin.MenuViewInfos, this.menuView);
                    this.CreatePluginMenuItem(plugin.MenuActionInfos, this.menuAction);
                    // Example: a plugin with two extension entries, one whose MenuItem is null,
                    // adds one item, so the extension menu becomes visible.
                    this.CreatePluginMenuItem(plugin.MenuExtendInfos, this.menuExtend);
                    // A null target makes the plugin items top-level entries, appended after the
                    // extension menu.
                    this.CreatePluginMenuItem(plugin.MenuTopInfos, null);
                }
            }

            // The view items are added here, after plugin items, so plugin view entries appear
            // above the built-in drive, alarm and communication log entries.
            this.SetMenuItems(this.menuView, new ToolStripItem[] { this.MenuViewDrive, this.MenuViewAlarm, this.MenuViewCommLogBar, this.MenuViewCommLog });
            // The extension menu has no built-in items, so it stays hidden unless at least one
            // plugin added an entry to it.
            this.SetMenuItems(this.menuExtend);
            // Visibility is applied only here, so a later change to Protect.User has no effect on
            // the menu until this runs again.
            this.SetSpecialMenu(Protect.User);
        }

        /// <summary>
        /// ToplevelMenuにおけるメニューアイテムをセットする
        /// アイテムが登録されていなければメニューを表示しない
        /// </summary>
        /// <param name="baseMenu"></param>
        /// <param name="addItems"></param>
        private void SetMenuItems(ColorToolStripMenuItem baseMenu, ToolStripItem[] addItems = null)
        {
            // With no items to add, the call only recomputes visibility from the current drop-down
            // count.
            if (addItems != null)
            {
                baseMenu.DropDownItems.AddRange(addItems);
            }
            // A top-level menu with no drop-down items is hidden rather than shown as an empty
            // heading.
            baseMenu.Visible = (0 < baseMenu.DropDownItems.Count);
        }

        /// <summary>
        /// プラグインメニュー作成
        /// </summary>
        /// <param name="baseMenu"></param>
        private void CreatePluginMenuItem(List<MenuInfo> menuinfos, ColorToolStripMenuItem baseMenu)
        {
            // A null list throws; an empty list adds nothing.
            foreach (var menu in menuinfos)
            {
                // Entries without a menu item are skipped, so a plugin may declare menu info that
                // adds nothing.
                if (menu.MenuItem != null)
                {
                    if (baseMenu == null)
                    {
                        // Appended to the end of the bar, after the extension menu, because that
                        // menu was added last in InitializeComponent.
                        this.Items.Add(menu.MenuItem);
                    }
                    else
                    {
                        baseMenu.DropDownItems.AddRange(new ToolStripItem[] { menu.MenuItem });
                    }
                }
            }
        }

        /// <summary>
        /// 特定メニュー、コントロールの表示/非表示設定
        /// </summary>
        /// <param name="user"></param>
        private void SetSpecialMenu(Protect.UserType user)
        {
            // The user argument is not read; visibility depends only on Protect.User, so the log
            // entry and its separator are shown for every access level above User.
            bool visible = (Protect.User != Protect.UserType.User);
            // The separator below is set to the same flag, so both are shown or hidden together.
            this.MenuViewCommLog.Visible = visible;
            this.MenuViewCommLogBar.Visible = visible;
        }

        #endregion
    }
}
