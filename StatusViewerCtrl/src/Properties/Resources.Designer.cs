namespace StatusViewer.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager => resourceMan ??= new global::System.Resources.ResourceManager("StatusViewer.Properties.Resources", typeof(Resources).Assembly);

        internal static global::System.Globalization.CultureInfo Culture { get => resourceCulture; set => resourceCulture = value; }

        internal static string DataGridStatusHeaderItem => ResourceManager.GetString("DataGridStatusHeaderItem", resourceCulture);
        internal static string DataGridStatusHeaderMonitor => ResourceManager.GetString("DataGridStatusHeaderMonitor", resourceCulture);
        internal static string DataGridStatusHeaderPulse => ResourceManager.GetString("DataGridStatusHeaderPulse", resourceCulture);
        internal static string DataGridStatusHeaderTypeNo => ResourceManager.GetString("DataGridStatusHeaderTypeNo", resourceCulture);
        internal static string DataGridStatusHeaderUnitName => ResourceManager.GetString("DataGridStatusHeaderUnitName", resourceCulture);
        internal static string DataGridStatusHeaderStepNo => ResourceManager.GetString("DataGridStatusHeaderStepNo", resourceCulture);
        internal static string DataGridStatusHeaderPosition => ResourceManager.GetString("DataGridStatusHeaderPosition", resourceCulture);
        internal static string DataGridStatusHeaderSpeed => ResourceManager.GetString("DataGridStatusHeaderSpeed", resourceCulture);
        internal static string DataGridStatusHeaderForce => ResourceManager.GetString("DataGridStatusHeaderForce", resourceCulture);
        internal static string DataGridStatusHeaderTarget => ResourceManager.GetString("DataGridStatusHeaderTarget", resourceCulture);
        internal static string DataGridStatusHeaderPulseInput => ResourceManager.GetString("DataGridStatusHeaderPulseInput", resourceCulture);
    }
}
