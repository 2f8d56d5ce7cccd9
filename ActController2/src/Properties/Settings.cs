namespace ActController2.Properties {
    using System;
    
    
    /// <summary>
    /// Typed access to the main program's user-scoped settings. Each property returns its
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
        /// The window state every window starts in.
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
        /// The main window's position and size.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("40, 40, 1200, 800")]
        public global::System.Drawing.Rectangle WindowRect {
            get {
                return ((global::System.Drawing.Rectangle)(this["WindowRect"]));
            }
            set {
                this["WindowRect"] = value;
            }
        }
        
        /// <summary>
        /// The number of the COM port last connected; 0 when none.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public Int32 COMPort {
            get {
                return ((int)(this["COMPort"]));
            }
            set {
                this["COMPort"] = value;
            }
        }
        
        /// <summary>
        /// The baud rates a scan tries, bit 0 = 9600 .. bit 5 = 230400; 16 is 115200.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("16")]
        public UInt32 CheckBaudrate {
            get {
                return ((uint)(this["CheckBaudrate"]));
            }
            set {
                this["CheckBaudrate"] = value;
            }
        }
    }
}
