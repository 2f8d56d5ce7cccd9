namespace ActEasyController2.Properties {
    using System;
    
    
    /// <summary>
    /// Typed access to the program's user-scoped settings. Each property returns its
    /// DefaultSettingValue until a value has been saved for the user.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.8.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// The culture of the program's texts; "Default" follows the system's language.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Default")]
        public string Language {
            get {
                return ((string)(this["Language"]));
            }
            set {
                this["Language"] = value;
            }
        }
        
        /// <summary>
        /// The state the main window starts in.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState WindowState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["WindowState"]));
            }
            set {
                this["WindowState"] = value;
            }
        }
        
        /// <summary>
        /// Positions and speeds are shown in inch instead of mm.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsInch {
            get {
                return ((bool)(this["IsInch"]));
            }
            set {
                this["IsInch"] = value;
            }
        }
        
        /// <summary>
        /// The operating hints (tool tips) are shown.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsShowToolTipHint {
            get {
                return ((bool)(this["IsShowToolTipHint"]));
            }
            set {
                this["IsShowToolTipHint"] = value;
            }
        }
        
        /// <summary>
        /// Visibility of the step table's 13 columns after the step number; all shown by default.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfBoolean xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <boolean>true</boolean>\r\n  <boolean>true</boolean>\r\n  <boolean>true</boolean>\r\n  <boolean>true</boolean>\r\n  <boolean>true</boolean>\r\n  <boolean>true</boolean>\r\n  <boolean>true</boolean>\r\n  <boolean>true</boolean>\r\n  <boolean>true</boolean>\r\n  <boolean>true</boolean>\r\n  <boolean>true</boolean>\r\n  <boolean>true</boolean>\r\n  <boolean>true</boolean>\r\n</ArrayOfBoolean>")]
        public global::System.Collections.Generic.List<bool> StepVisible {
            get {
                return ((global::System.Collections.Generic.List<bool>)(this["StepVisible"]));
            }
            set {
                this["StepVisible"] = value;
            }
        }
    }
}
