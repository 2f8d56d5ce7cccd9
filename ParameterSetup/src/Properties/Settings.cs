/*
 * Keeps this tool's per-user window layout, flags and permission between runs in the .NET
 * application settings store. One shared, synchronized instance is reached through Default, and
 * each property reads or writes one named entry through the base indexer, then casts it to its
 * declared type. A value set here stays in memory until the store is saved. An entry that was
 * never saved falls back to the string in its DefaultSettingValue attribute, converted to the
 * property's type, so "0" becomes 0, "True" becomes true and "Normal" becomes
 * FormWindowState.Normal.
 */
namespace ParameterSetup.Properties {
    using System;

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.8.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {

        /// <summary>
        /// Built once, when the class is first used, and wrapped by Synchronized so that access
        /// from several threads is serialized; every caller of Default shares this one object.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>
        /// User-scoped, so each user profile keeps its own value; until one is saved, the string
        /// "0" converts to the integer 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public Int32 Id {
            get {
                // The cast unboxes the stored object, so a stored value of another type throws
                // InvalidCastException here rather than being converted.
                return ((int)(this["Id"]));
            }
            set {
                this["Id"] = value;
            }
        }

        /// <summary>
        /// With no saved value this reads true, the opposite default from Visible below.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public Boolean Enable {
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
            // Starts as false until true is stored and saved.
            get {
                return ((bool)(this["Visible"]));
            }
            set {
                this["Visible"] = value;
            }
        }

        /// <summary>
        /// The main window's state.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState WindowState {
            // The string "Normal" converts to FormWindowState.Normal, so a first run reads neither
            // minimized nor maximized.
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["WindowState"]));
            }
            set {
                this["WindowState"] = value;
            }
        }

        /// <summary>
        /// The main window's bounds: X, Y, width and height.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 760, 640")]
        public global::System.Drawing.Rectangle WindowRect {
            // With the default this reads as a rectangle at the screen origin, 760 wide and 640
            // high, which is 80 taller than the extended window's default.
            get {
                return ((global::System.Drawing.Rectangle)(this["WindowRect"]));
            }
            set {
                this["WindowRect"] = value;
            }
        }

        /// <summary>
        /// False by default, so the extended window starts hidden.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public Boolean VisibleExtend {
            get {
                return ((bool)(this["VisibleExtend"]));
            }
            set {
                this["VisibleExtend"] = value;
            }
        }

        /// <summary>
        /// The extended window's state.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState WindowStateExtend {
            // Kept apart from WindowState, so minimizing or maximizing one window leaves the
            // other's stored state unchanged.
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["WindowStateExtend"]));
            }
            set {
                this["WindowStateExtend"] = value;
            }
        }

        /// <summary>
        /// The extended window's bounds: X, Y, width and height.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 760, 560")]
        public global::System.Drawing.Rectangle WindowRectExtend {
            // The default "0, 0, 760, 560" gives the same origin and width as WindowRect but a
            // height of 560.
            get {
                return ((global::System.Drawing.Rectangle)(this["WindowRectExtend"]));
            }
            set {
                this["WindowRectExtend"] = value;
            }
        }

        /// <summary>
        /// Read back as ActController2.Calveto.Protect.UserType (0 = User).
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public Int32 Permission {
            // Stored as a plain number, so any integer can be written here, including one that
            // matches no member of the enum it is read back as.
            get {
                return ((int)(this["Permission"]));
            }
            set {
                this["Permission"] = value;
            }
        }

        /// <summary>
        /// Must default to True: LoadIniDatas runs Upgrade only while this reads True.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public Boolean UpgradeRequired {
            // A store with no saved entry for this name, such as on a first run, reads true from
            // the default; only after false is written and saved do later reads return false.
            get {
                return ((bool)(this["UpgradeRequired"]));
            }
            set {
                this["UpgradeRequired"] = value;
            }
        }
    }
}
