namespace ActEasyController2.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager => resourceMan ??= new global::System.Resources.ResourceManager("ActEasyController2.Properties.Resources", typeof(Resources).Assembly);

        internal static global::System.Globalization.CultureInfo Culture { get => resourceCulture; set => resourceCulture = value; }

        internal static string Accel => ResourceManager.GetString("Accel", resourceCulture);
        internal static string Area1 => ResourceManager.GetString("Area1", resourceCulture);
        internal static string Area2 => ResourceManager.GetString("Area2", resourceCulture);
        internal static string Comment => ResourceManager.GetString("Comment", resourceCulture);
        internal static string ConfirmConnectedController => ResourceManager.GetString("ConfirmConnectedController", resourceCulture);
        internal static string Decel => ResourceManager.GetString("Decel", resourceCulture);
        internal static string FileOpenTitle => ResourceManager.GetString("FileOpenTitle", resourceCulture);
        internal static string FileSaveTitle => ResourceManager.GetString("FileSaveTitle", resourceCulture);
        internal static string Inpos => ResourceManager.GetString("Inpos", resourceCulture);
        internal static string MegInfoEasyMode => ResourceManager.GetString("MegInfoEasyMode", resourceCulture);
        internal static string ModeLecp2Name => ResourceManager.GetString("ModeLecp2Name", resourceCulture);
        internal static string Move => ResourceManager.GetString("Move", resourceCulture);
        internal static string MovingF => ResourceManager.GetString("MovingF", resourceCulture);
        internal static string MsgErrorEnableSw => ResourceManager.GetString("MsgErrorEnableSw", resourceCulture);
        internal static string MsgErrorTitle => ResourceManager.GetString("MsgErrorTitle", resourceCulture);
        internal static string MsgInfoChangeLanguage => ResourceManager.GetString("MsgInfoChangeLanguage", resourceCulture);
        internal static string MsgInfoConfirmComms => ResourceManager.GetString("MsgInfoConfirmComms", resourceCulture);
        internal static string MsgInfoTitle => ResourceManager.GetString("MsgInfoTitle", resourceCulture);
        internal static string MsgResetSafeMode => ResourceManager.GetString("MsgResetSafeMode", resourceCulture);
        internal static string MsgSetMonitorMode => ResourceManager.GetString("MsgSetMonitorMode", resourceCulture);
        internal static string MsgSetSafeMode => ResourceManager.GetString("MsgSetSafeMode", resourceCulture);
        internal static string MsgSetTestMode => ResourceManager.GetString("MsgSetTestMode", resourceCulture);
        internal static string MsgStrokeStudyError => ResourceManager.GetString("MsgStrokeStudyError", resourceCulture);
        internal static string NoController => ResourceManager.GetString("NoController", resourceCulture);
        internal static string Position => ResourceManager.GetString("Position", resourceCulture);
        internal static string PushingF => ResourceManager.GetString("PushingF", resourceCulture);
        internal static string PushingSp => ResourceManager.GetString("PushingSp", resourceCulture);
        internal static string Speed => ResourceManager.GetString("Speed", resourceCulture);
        internal static string ToolTipBtnAlarm => ResourceManager.GetString("ToolTipBtnAlarm", resourceCulture);
        internal static string ToolTipBtnBusy => ResourceManager.GetString("ToolTipBtnBusy", resourceCulture);
        internal static string ToolTipBtnGo => ResourceManager.GetString("ToolTipBtnGo", resourceCulture);
        internal static string ToolTipBtnInp => ResourceManager.GetString("ToolTipBtnInp", resourceCulture);
        internal static string ToolTipBtnJog => ResourceManager.GetString("ToolTipBtnJog", resourceCulture);
        internal static string ToolTipBtnMove => ResourceManager.GetString("ToolTipBtnMove", resourceCulture);
        internal static string ToolTipBtnOrig => ResourceManager.GetString("ToolTipBtnOrig", resourceCulture);
        internal static string ToolTipBtnReset => ResourceManager.GetString("ToolTipBtnReset", resourceCulture);
        internal static string ToolTipBtnSafe => ResourceManager.GetString("ToolTipBtnSafe", resourceCulture);
        internal static string ToolTipBtnSeton => ResourceManager.GetString("ToolTipBtnSeton", resourceCulture);
        internal static string ToolTipBtnStrokeStudy => ResourceManager.GetString("ToolTipBtnStrokeStudy", resourceCulture);
        internal static string ToolTipBtnStudyOut => ResourceManager.GetString("ToolTipBtnStudyOut", resourceCulture);
        internal static string ToolTipBtnSvre => ResourceManager.GetString("ToolTipBtnSvre", resourceCulture);
        internal static string ToolTipBtnTeaching => ResourceManager.GetString("ToolTipBtnTeaching", resourceCulture);
        internal static string ToolTipChkHint => ResourceManager.GetString("ToolTipChkHint", resourceCulture);
        internal static string ToolTipCmbLanguage => ResourceManager.GetString("ToolTipCmbLanguage", resourceCulture);
        internal static string ToolTipComboSlave => ResourceManager.GetString("ToolTipComboSlave", resourceCulture);
        internal static string ToolTipLblCurrentDriveNo => ResourceManager.GetString("ToolTipLblCurrentDriveNo", resourceCulture);
        internal static string ToolTipLblCurrentPosition => ResourceManager.GetString("ToolTipLblCurrentPosition", resourceCulture);
        internal static string ToolTipLblCurrentSpeed => ResourceManager.GetString("ToolTipLblCurrentSpeed", resourceCulture);
        internal static string ToolTipLblCurrentTorque => ResourceManager.GetString("ToolTipLblCurrentTorque", resourceCulture);
        internal static string ToolTipMenuEditCopy => ResourceManager.GetString("ToolTipMenuEditCopy", resourceCulture);
        internal static string ToolTipMenuEditCut => ResourceManager.GetString("ToolTipMenuEditCut", resourceCulture);
        internal static string ToolTipMenuEditDelete => ResourceManager.GetString("ToolTipMenuEditDelete", resourceCulture);
        internal static string ToolTipMenuEditPaste => ResourceManager.GetString("ToolTipMenuEditPaste", resourceCulture);
        internal static string ToolTipMenuFileOpen => ResourceManager.GetString("ToolTipMenuFileOpen", resourceCulture);
        internal static string ToolTipMenuFileSave => ResourceManager.GetString("ToolTipMenuFileSave", resourceCulture);
        internal static string ToolTipMenuHelpVersion => ResourceManager.GetString("ToolTipMenuHelpVersion", resourceCulture);
        internal static string ToolTipMenuOptionScan => ResourceManager.GetString("ToolTipMenuOptionScan", resourceCulture);
        internal static string ToolTipMenuOptionSetup => ResourceManager.GetString("ToolTipMenuOptionSetup", resourceCulture);
        internal static string ToolTipMenuShowHelp => ResourceManager.GetString("ToolTipMenuShowHelp", resourceCulture);
        internal static string ToolTipNumMove => ResourceManager.GetString("ToolTipNumMove", resourceCulture);
        internal static string ToolTipPanel => ResourceManager.GetString("ToolTipPanel", resourceCulture);
        internal static string ToolTipRadioUnit => ResourceManager.GetString("ToolTipRadioUnit", resourceCulture);
        internal static string ToolTipSelectItem => ResourceManager.GetString("ToolTipSelectItem", resourceCulture);
        internal static string ToolTipTitlePanel => ResourceManager.GetString("ToolTipTitlePanel", resourceCulture);
        internal static string ToolTipToggleJog => ResourceManager.GetString("ToolTipToggleJog", resourceCulture);
        internal static string ToolTipToggleMonitor => ResourceManager.GetString("ToolTipToggleMonitor", resourceCulture);
        internal static string ToolTipTrackSpeed => ResourceManager.GetString("ToolTipTrackSpeed", resourceCulture);
        internal static string TriggerLv => ResourceManager.GetString("TriggerLv", resourceCulture);
    }
}
