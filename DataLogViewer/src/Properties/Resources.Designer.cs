namespace DataLogViewer.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager => resourceMan ??= new global::System.Resources.ResourceManager("DataLogViewer.Properties.Resources", typeof(Resources).Assembly);

        internal static global::System.Globalization.CultureInfo Culture { get => resourceCulture; set => resourceCulture = value; }

        internal static string Name => ResourceManager.GetString("Name", resourceCulture);
        internal static string Description => ResourceManager.GetString("Description", resourceCulture);
        internal static string ToolTipMenuFileSave => ResourceManager.GetString("ToolTipMenuFileSave", resourceCulture);
        internal static string DefineFileName => ResourceManager.GetString("DefineFileName", resourceCulture);
        internal static string ModeLecpName => ResourceManager.GetString("ModeLecpName", resourceCulture);
        internal static string DataGridAlarmHeadderTime => ResourceManager.GetString("DataGridAlarmHeadderTime", resourceCulture);
        internal static string DataGridAlarmHeadderCode => ResourceManager.GetString("DataGridAlarmHeadderCode", resourceCulture);
        internal static string FileSaveTitle => ResourceManager.GetString("FileSaveTitle", resourceCulture);
        internal static string NoController => ResourceManager.GetString("NoController", resourceCulture);
        internal static string LabelInfo0Label0 => ResourceManager.GetString("LabelInfo0Label0", resourceCulture);
        internal static string LabelInfo0Label1 => ResourceManager.GetString("LabelInfo0Label1", resourceCulture);
        internal static string LabelInfo1Label0 => ResourceManager.GetString("LabelInfo1Label0", resourceCulture);
        internal static string LabelInfo1Label1 => ResourceManager.GetString("LabelInfo1Label1", resourceCulture);
        internal static string MsgErrorAlarm => ResourceManager.GetString("MsgErrorAlarm", resourceCulture);
        internal static string MsgErrorSvon => ResourceManager.GetString("MsgErrorSvon", resourceCulture);
        internal static string MsgErrorExport => ResourceManager.GetString("MsgErrorExport", resourceCulture);
        internal static string MsgInfoTitle => ResourceManager.GetString("MsgInfoTitle", resourceCulture);
        internal static string ToolTipTextMainteDataCount => ResourceManager.GetString("ToolTipTextMainteDataCount", resourceCulture);
        internal static string ToolTipLabelInfo => ResourceManager.GetString("ToolTipLabelInfo", resourceCulture);
        internal static string ToolTipTextAlarmDataCount => ResourceManager.GetString("ToolTipTextAlarmDataCount", resourceCulture);
        internal static string ToolTipBtnGetLog => ResourceManager.GetString("ToolTipBtnGetLog", resourceCulture);
    }
}
