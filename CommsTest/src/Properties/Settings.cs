/*
 * Holds the plug-in's persisted user settings. PluginInterface reads them in LoadIniDatas and
 * writes them in SaveIniFile, and DlgMain keeps its command tree in LastCommsTestData. All access
 * goes through the single Default instance, and each property reads or writes the base indexer
 * under a key equal to its own name. Setters change only the in-memory values; nothing is
 * persisted until Save is called, which each caller does after writing.
 */
namespace CommsTest.Properties {
    using System;
    
    
    /// <summary>
    /// Typed access to the plug-in's user-scoped settings. Each property returns its
    /// DefaultSettingValue until a value has been saved for the user.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.8.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized returns a thread-safe wrapper, so every caller of Default shares this one
        /// lock-guarded instance.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// True by default, so LoadIniDatas runs Upgrade once on a fresh settings file.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public Boolean UpgradeRequired {
            get {
                // The key must match the property name exactly; the stored object is unboxed by
                // the cast, so a key with no matching setting fails on access.
                return ((bool)(this["UpgradeRequired"]));
            }
            set {
                this["UpgradeRequired"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public Int32 Id {
            get {
                // PluginInterface copies this to and from its own Id with no conversion.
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
            get {
                // The default of True means a plug-in with no saved settings starts enabled.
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
            get {
                // The default of False keeps the dialog hidden on first start, until SaveIniFile
                // records it as visible.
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
            get {
                // The default string "Normal" is parsed into FormWindowState.Normal.
                return ((global::System.Windows.Forms.FormWindowState)(this["WindowState"]));
            }
            set {
                this["WindowState"] = value;
            }
        }
        
        /// <summary>
        /// The first-run placement: the dialog's own size (DlgMain.resx), until SaveIniFile stores
        /// real bounds.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 750, 720")]
        public global::System.Drawing.Rectangle WindowRect {
            get {
                return ((global::System.Drawing.Rectangle)(this["WindowRect"]));
            }
            set {
                this["WindowRect"] = value;
            }
        }
        
        /// <summary>
        /// Read back as ActController2.Calveto.Protect.UserType; 0 is User.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public Int32 Permission {
            get {
                // SaveIniFile stores the permission as its int value, and LoadIniDatas casts it
                // back, so the enum's numeric values must stay stable between sessions.
                return ((int)(this["Permission"]));
            }
            set {
                this["Permission"] = value;
            }
        }
        
        /// <summary>
        /// The command list of the last session, stored as XML. Null until DlgMain first saves it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::CommsTest.Calveto.FileDatas LastCommsTestData {
            get {
                // DlgMain's LoadIniFile reads this inside its try block, so a stored value that
                // cannot be read back resets every setting, not just this one.
                return ((global::CommsTest.Calveto.FileDatas)(this["LastCommsTestData"]));
            }
            set {
                this["LastCommsTestData"] = value;
            }
        }
    }
}
