namespace ParameterSetup.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager => resourceMan ??= new global::System.Resources.ResourceManager("ParameterSetup.Properties.Resources", typeof(Resources).Assembly);

        internal static global::System.Globalization.CultureInfo Culture { get => resourceCulture; set => resourceCulture = value; }

        internal static string Name => ResourceManager.GetString("Name", resourceCulture);
        internal static string Description => ResourceManager.GetString("Description", resourceCulture);
        internal static string NameExtend => ResourceManager.GetString("NameExtend", resourceCulture);
        internal static string DescriptionExtend => ResourceManager.GetString("DescriptionExtend", resourceCulture);
        internal static string NameOrig2 => ResourceManager.GetString("NameOrig2", resourceCulture);
        internal static string TabExtend => ResourceManager.GetString("TabExtend", resourceCulture);
        internal static string DefineFileName => ResourceManager.GetString("DefineFileName", resourceCulture);
        internal static string BtnUpload => ResourceManager.GetString("BtnUpload", resourceCulture);
        internal static string BtnDownload => ResourceManager.GetString("BtnDownload", resourceCulture);
        internal static string ToolTipBtnUpload => ResourceManager.GetString("ToolTipBtnUpload", resourceCulture);
        internal static string ToolTipBtnDownload => ResourceManager.GetString("ToolTipBtnDownload", resourceCulture);
        internal static string ToolTipBtnUploadAll => ResourceManager.GetString("ToolTipBtnUploadAll", resourceCulture);
        internal static string ToolTipBtnDownloadAll => ResourceManager.GetString("ToolTipBtnDownloadAll", resourceCulture);
        internal static string ToolTipBtnSave => ResourceManager.GetString("ToolTipBtnSave", resourceCulture);
        internal static string ToolTipBtnLoad => ResourceManager.GetString("ToolTipBtnLoad", resourceCulture);
        internal static string MsgConfirmUpload => ResourceManager.GetString("MsgConfirmUpload", resourceCulture);
        internal static string MsgConfirmDownload => ResourceManager.GetString("MsgConfirmDownload", resourceCulture);
        internal static string MsgConfirmExport => ResourceManager.GetString("MsgConfirmExport", resourceCulture);
        internal static string MsgCompleted => ResourceManager.GetString("MsgCompleted", resourceCulture);
        internal static string MsgSendCompleted => ResourceManager.GetString("MsgSendCompleted", resourceCulture);
        internal static string MsgNeedReset => ResourceManager.GetString("MsgNeedReset", resourceCulture);
        internal static string MsgMinLimitError => ResourceManager.GetString("MsgMinLimitError", resourceCulture);
        internal static string MsgMaxLimitError => ResourceManager.GetString("MsgMaxLimitError", resourceCulture);
        internal static string MsgReadOnlyOffline => ResourceManager.GetString("MsgReadOnlyOffline", resourceCulture);
        internal static string MsgInfoTitle => ResourceManager.GetString("MsgInfoTitle", resourceCulture);
        internal static string MsgErrorTitle => ResourceManager.GetString("MsgErrorTitle", resourceCulture);
        internal static string FileSaveTitle => ResourceManager.GetString("FileSaveTitle", resourceCulture);
        internal static string FileOpenTitle => ResourceManager.GetString("FileOpenTitle", resourceCulture);
        internal static string MenuFileBackup => ResourceManager.GetString("MenuFileBackup", resourceCulture);
        internal static string MenuActionUploadAll => ResourceManager.GetString("MenuActionUploadAll", resourceCulture);
        internal static string MenuActionDownloadAll => ResourceManager.GetString("MenuActionDownloadAll", resourceCulture);
        internal static string GridHeaderNo => ResourceManager.GetString("GridHeaderNo", resourceCulture);
        internal static string GridHeaderName => ResourceManager.GetString("GridHeaderName", resourceCulture);
        internal static string GridHeaderEdit => ResourceManager.GetString("GridHeaderEdit", resourceCulture);
        internal static string GridHeaderUnit => ResourceManager.GetString("GridHeaderUnit", resourceCulture);
        internal static string GridHeaderCtrl => ResourceManager.GetString("GridHeaderCtrl", resourceCulture);
        internal static string GridHeaderRange => ResourceManager.GetString("GridHeaderRange", resourceCulture);
    }
}
