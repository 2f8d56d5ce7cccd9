namespace ActController2.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager => resourceMan ??= new global::System.Resources.ResourceManager("ActController2.Properties.Resources", typeof(Resources).Assembly);

        internal static global::System.Globalization.CultureInfo Culture { get => resourceCulture; set => resourceCulture = value; }

        internal static string Connect => ResourceManager.GetString("Connect", resourceCulture);
        internal static string Disconnect => ResourceManager.GetString("Disconnect", resourceCulture);
        internal static string DataGridAlarmButtonHint => ResourceManager.GetString("DataGridAlarmButtonHint", resourceCulture);
        internal static string DataGridAlarmHeaderCode => ResourceManager.GetString("DataGridAlarmHeaderCode", resourceCulture);
        internal static string DataGridAlarmHeaderComment => ResourceManager.GetString("DataGridAlarmHeaderComment", resourceCulture);
        internal static string DataGridAlarmHeaderHint => ResourceManager.GetString("DataGridAlarmHeaderHint", resourceCulture);
        internal static string DataGridStepPositioning => ResourceManager.GetString("DataGridStepPositioning", resourceCulture);
        internal static string DataGridStepPushing => ResourceManager.GetString("DataGridStepPushing", resourceCulture);
        internal static string DateFormat => ResourceManager.GetString("DateFormat", resourceCulture);
        internal static string FileSaveTitle => ResourceManager.GetString("FileSaveTitle", resourceCulture);
        internal static string MenuAction => ResourceManager.GetString("MenuAction", resourceCulture);
        internal static string MenuActionDisconnect => ResourceManager.GetString("MenuActionDisconnect", resourceCulture);
        internal static string MenuActionScan => ResourceManager.GetString("MenuActionScan", resourceCulture);
        internal static string MenuExtend => ResourceManager.GetString("MenuExtend", resourceCulture);
        internal static string MenuFile => ResourceManager.GetString("MenuFile", resourceCulture);
        internal static string MenuFileAlarm => ResourceManager.GetString("MenuFileAlarm", resourceCulture);
        internal static string MenuFileBackup => ResourceManager.GetString("MenuFileBackup", resourceCulture);
        internal static string MenuFileCapture => ResourceManager.GetString("MenuFileCapture", resourceCulture);
        internal static string MenuFileExit => ResourceManager.GetString("MenuFileExit", resourceCulture);
        internal static string MenuFileLoad => ResourceManager.GetString("MenuFileLoad", resourceCulture);
        internal static string MenuFilePrint => ResourceManager.GetString("MenuFilePrint", resourceCulture);
        internal static string MenuFilePrintWindow => ResourceManager.GetString("MenuFilePrintWindow", resourceCulture);
        internal static string MenuFileSave => ResourceManager.GetString("MenuFileSave", resourceCulture);
        internal static string MenuHelp => ResourceManager.GetString("MenuHelp", resourceCulture);
        internal static string MenuHelpPassword => ResourceManager.GetString("MenuHelpPassword", resourceCulture);
        internal static string MenuHelpVersion => ResourceManager.GetString("MenuHelpVersion", resourceCulture);
        internal static string MenuOption => ResourceManager.GetString("MenuOption", resourceCulture);
        internal static string MenuOptionSetup => ResourceManager.GetString("MenuOptionSetup", resourceCulture);
        internal static string MenuShowHelp => ResourceManager.GetString("MenuShowHelp", resourceCulture);
        internal static string MenuView => ResourceManager.GetString("MenuView", resourceCulture);
        internal static string MenuViewAlarm => ResourceManager.GetString("MenuViewAlarm", resourceCulture);
        internal static string MenuViewDrive => ResourceManager.GetString("MenuViewDrive", resourceCulture);
        internal static string MenuWindow => ResourceManager.GetString("MenuWindow", resourceCulture);
        internal static string MenuWindowAllClose => ResourceManager.GetString("MenuWindowAllClose", resourceCulture);
        internal static string MenuWindowCascade => ResourceManager.GetString("MenuWindowCascade", resourceCulture);
        internal static string MenuWindowTileVertical => ResourceManager.GetString("MenuWindowTileVertical", resourceCulture);
        internal static string MsgErrorTitle => ResourceManager.GetString("MsgErrorTitle", resourceCulture);
        internal static string MsgFileInvalid => ResourceManager.GetString("MsgFileInvalid", resourceCulture);
        internal static string MsgInfoClearAlarmLog => ResourceManager.GetString("MsgInfoClearAlarmLog", resourceCulture);
        internal static string MsgInfoTitle => ResourceManager.GetString("MsgInfoTitle", resourceCulture);
        internal static string MsgSetMonitorMode => ResourceManager.GetString("MsgSetMonitorMode", resourceCulture);
        internal static string OfflineText => ResourceManager.GetString("OfflineText", resourceCulture);
        internal static string PortNotAvaible => ResourceManager.GetString("PortNotAvaible", resourceCulture);
        internal static string ProtectAdministrator => ResourceManager.GetString("ProtectAdministrator", resourceCulture);
        internal static string ProtectMaker => ResourceManager.GetString("ProtectMaker", resourceCulture);
        internal static string ProtectrNormal => ResourceManager.GetString("ProtectrNormal", resourceCulture);
        internal static string ToolTipAlarmBtnClear => ResourceManager.GetString("ToolTipAlarmBtnClear", resourceCulture);
        internal static string ToolTipBtnAlarmBack => ResourceManager.GetString("ToolTipBtnAlarmBack", resourceCulture);
        internal static string ToolTipBtnAlarmEnd => ResourceManager.GetString("ToolTipBtnAlarmEnd", resourceCulture);
        internal static string ToolTipBtnAlarmNext => ResourceManager.GetString("ToolTipBtnAlarmNext", resourceCulture);
        internal static string ToolTipBtnAlarmTop => ResourceManager.GetString("ToolTipBtnAlarmTop", resourceCulture);
        internal static string ToolTipBtnReset => ResourceManager.GetString("ToolTipBtnReset", resourceCulture);
        internal static string ToolTipMenuFileAlarm => ResourceManager.GetString("ToolTipMenuFileAlarm", resourceCulture);
        internal static string ToolTipMenuFileBackup => ResourceManager.GetString("ToolTipMenuFileBackup", resourceCulture);
        internal static string ToolTipMenuFileCapture => ResourceManager.GetString("ToolTipMenuFileCapture", resourceCulture);
        internal static string ToolTipMenuFilePrintWindow => ResourceManager.GetString("ToolTipMenuFilePrintWindow", resourceCulture);
        internal static string ToolTipMenuHelpPassword => ResourceManager.GetString("ToolTipMenuHelpPassword", resourceCulture);
        internal static string ToolTipMenuHelpVersion => ResourceManager.GetString("ToolTipMenuHelpVersion", resourceCulture);
        internal static string ToolTipMenuOptionDisconnect => ResourceManager.GetString("ToolTipMenuOptionDisconnect", resourceCulture);
        internal static string ToolTipMenuOptionScan => ResourceManager.GetString("ToolTipMenuOptionScan", resourceCulture);
        internal static string ToolTipMenuOptionSetup => ResourceManager.GetString("ToolTipMenuOptionSetup", resourceCulture);
        internal static string ToolTipMenuShowHelp => ResourceManager.GetString("ToolTipMenuShowHelp", resourceCulture);
        internal static string ToolTipMenuViewAlarm => ResourceManager.GetString("ToolTipMenuViewAlarm", resourceCulture);
        internal static string ToolTipMenuViewDrive => ResourceManager.GetString("ToolTipMenuViewDrive", resourceCulture);
        internal static string ToolTipMenuWindowCascade => ResourceManager.GetString("ToolTipMenuWindowCascade", resourceCulture);
        internal static string ToolTipMenuWindowTileVertical => ResourceManager.GetString("ToolTipMenuWindowTileVertical", resourceCulture);
        internal static string ToolTipTabCurrent => ResourceManager.GetString("ToolTipTabCurrent", resourceCulture);
        internal static string ToolTipTabHistory => ResourceManager.GetString("ToolTipTabHistory", resourceCulture);
        internal static string ToolTipTextPage => ResourceManager.GetString("ToolTipTextPage", resourceCulture);
        internal static string MenuViewCommLog => ResourceManager.GetString("MenuViewCommLog", resourceCulture);
        internal static string ToolTipMenuViewCommLog => ResourceManager.GetString("ToolTipMenuViewCommLog", resourceCulture);
        internal static string SetupInch => ResourceManager.GetString("SetupInch", resourceCulture);
        internal static string SetupToolTipHint => ResourceManager.GetString("SetupToolTipHint", resourceCulture);
        internal static string SetupUpDownloadMessage => ResourceManager.GetString("SetupUpDownloadMessage", resourceCulture);
        internal static string SetupComm => ResourceManager.GetString("SetupComm", resourceCulture);
    }
}
