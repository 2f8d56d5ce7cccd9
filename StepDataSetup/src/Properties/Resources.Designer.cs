namespace StepDataSetup.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager => resourceMan ??= new global::System.Resources.ResourceManager("StepDataSetup.Properties.Resources", typeof(Resources).Assembly);

        internal static global::System.Globalization.CultureInfo Culture { get => resourceCulture; set => resourceCulture = value; }

        internal static string Name => ResourceManager.GetString("Name", resourceCulture);
        internal static string Description => ResourceManager.GetString("Description", resourceCulture);
        internal static string FileOpenTitle => ResourceManager.GetString("FileOpenTitle", resourceCulture);
        internal static string FileSaveTitle => ResourceManager.GetString("FileSaveTitle", resourceCulture);
        internal static string ModeLecp2Name => ResourceManager.GetString("ModeLecp2Name", resourceCulture);
        internal static string MsgInfoTitle => ResourceManager.GetString("MsgInfoTitle", resourceCulture);
        internal static string MsgErrorTitle => ResourceManager.GetString("MsgErrorTitle", resourceCulture);
        internal static string MsgConfirmUpload => ResourceManager.GetString("MsgConfirmUpload", resourceCulture);
        internal static string MsgCompleted => ResourceManager.GetString("MsgCompleted", resourceCulture);
        internal static string MsgConfirmProtect => ResourceManager.GetString("MsgConfirmProtect", resourceCulture);
        internal static string MsgConfirmDownload => ResourceManager.GetString("MsgConfirmDownload", resourceCulture);
        internal static string MsgSendCompleted => ResourceManager.GetString("MsgSendCompleted", resourceCulture);
        internal static string MsgReadOnlyOffline => ResourceManager.GetString("MsgReadOnlyOffline", resourceCulture);
        internal static string MsgConfirmExport => ResourceManager.GetString("MsgConfirmExport", resourceCulture);
        internal static string MsgStrokeStudyError => ResourceManager.GetString("MsgStrokeStudyError", resourceCulture);
        internal static string MenuActionUpload => ResourceManager.GetString("MenuActionUpload", resourceCulture);
        internal static string MenuActionDownload => ResourceManager.GetString("MenuActionDownload", resourceCulture);
        internal static string ToolTipBtnCopy => ResourceManager.GetString("ToolTipBtnCopy", resourceCulture);
        internal static string ToolTipBtnCut => ResourceManager.GetString("ToolTipBtnCut", resourceCulture);
        internal static string ToolTipBtnPaste => ResourceManager.GetString("ToolTipBtnPaste", resourceCulture);
        internal static string ToolTipBtnClear => ResourceManager.GetString("ToolTipBtnClear", resourceCulture);
        internal static string ToolTipBtnUndo => ResourceManager.GetString("ToolTipBtnUndo", resourceCulture);
        internal static string ToolTipBtnRedo => ResourceManager.GetString("ToolTipBtnRedo", resourceCulture);
        internal static string ToolTipBtnGetPosn => ResourceManager.GetString("ToolTipBtnGetPosn", resourceCulture);
        internal static string ToolTipBtnUpload => ResourceManager.GetString("ToolTipBtnUpload", resourceCulture);
        internal static string ToolTipBtnDownload => ResourceManager.GetString("ToolTipBtnDownload", resourceCulture);
        internal static string ToolTipBtnSave => ResourceManager.GetString("ToolTipBtnSave", resourceCulture);
        internal static string ToolTipBtnLoad => ResourceManager.GetString("ToolTipBtnLoad", resourceCulture);
        internal static string ToolTipBtnStrokeStudy => ResourceManager.GetString("ToolTipBtnStrokeStudy", resourceCulture);
    }
}
