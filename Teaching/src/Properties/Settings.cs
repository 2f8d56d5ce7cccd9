/*
 * Keeps this tool's per-user window placement, flags and permission between runs in the .NET
 * application settings store. Every caller reaches one shared, synchronized instance through
 * Default. Each property reads or writes one named entry through the base indexer and casts it to
 * the declared type. Writes stay in memory until the store is saved, and an entry that was never
 * saved reads as its DefaultSettingValue string, converted to the property type.
 */
namespace Teaching.Properties {
    using System;
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.8.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Built once, on first use of the class; the Synchronized wrapper serializes access when
        /// several threads touch the settings.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public Int32 Id {
            get {
                // The cast unboxes the stored object, so a value saved with another type throws
                // InvalidCastException rather than converting.
                return ((int)(this["Id"]));
            }
            set {
                this["Id"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public Boolean Enable {
            // Reads true until false is saved, the opposite default from Visible.
            get {
                return ((bool)(this["Enable"]));
            }
            set {
                this["Enable"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public Boolean Visible {
            // Reads false until true is written and saved.
            get {
                return ((bool)(this["Visible"]));
            }
            set {
                this["Visible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState WindowState {
            // "Normal" converts to FormWindowState.Normal, so a first run reads neither minimized
            // nor maximized.
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["WindowState"]));
            }
            set {
                this["WindowState"] = value;
            }
        }
        
        /// <summary>
        /// "0, 0, 368, 387" parses as X 0, Y 0, width 368 and height 387. This is the first-run
        /// placement until SaveIniFile stores real bounds.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 368, 387")]
        public global::System.Drawing.Rectangle WindowRect {
            get {
                return ((global::System.Drawing.Rectangle)(this["WindowRect"]));
            }
            set {
                this["WindowRect"] = value;
            }
        }
        
        /// <summary>
        /// Read back as ActController2.Calveto.Protect.UserType. Until a permission is saved, it is
        /// that enum's zero value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public Int32 Permission {
            // Any integer can be stored, including one that matches no member of the enum it is
            // read back as.
            get {
                return ((int)(this["Permission"]));
            }
            set {
                this["Permission"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public Boolean UpgradeRequired {
            get {
                // With no saved entry, as on a first run, this reads true from the default; it
                // reads false only once false has been written and saved.
                return ((bool)(this["UpgradeRequired"]));
            }
            set {
                this["UpgradeRequired"] = value;
            }
        }
    }
}
