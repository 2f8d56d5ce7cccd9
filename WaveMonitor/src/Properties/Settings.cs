/*
 * Keeps per-user settings for the monitor plug-in: an integer id and permission, enable and
 * visible flags, window state and bounds, an upgrade flag and the last monitor setup. Every
 * property reads and writes through the ApplicationSettingsBase indexer, keyed by a string equal
 * to the property's own name, and the base class finds the setting by that name. Callers share the
 * single instance exposed by Default, and changes stay in memory until Save is called on it.
 * LastSetupData alone has logic: with nothing stored it builds a full default setup, and both its
 * getter and setter run colour-list updates on the MonitorSetup around storage.
 */
namespace WaveMonitor.Properties {
    using System;
    
    
    /// <summary>
    /// Typed access to the plug-in's user-scoped settings. Each property returns its
    /// DefaultSettingValue until a value has been saved for the user.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.8.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the instance so that property access from more than one thread is
        /// serialised on one object.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        /// This is the only instance the class exposes, so every part of the program reads and
        /// writes the same in-memory values. A value set by one caller is visible to all others at
        /// once, before anything is saved.
        /// </summary>
        public static Settings Default {
            get {
                // No lazy creation happens here. The static field initialiser has already built
                // and wrapped the instance, so this getter returns the same object on every call.
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Plug-in Id. It stays 0 until a value is saved.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public Int32 Id {
            get {
                // The base indexer returns object, and the stored value is unboxed to int. Because
                // the default text "0" is converted to the declared Int32 type, a user who never
                // saved an Id reads 0. That user cannot be told apart from one who saved 0.
                return ((int)(this["Id"]));
            }
            set {
                // Assigning through the indexer raises the base class's SettingChanging event
                // before the change and PropertyChanged after it. The new value stays in memory
                // until Save writes the user file.
                this["Id"] = value;
            }
        }
        
        /// <summary>
        /// True by default, so the plug-in starts enabled on first run.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public Boolean Enable {
            get {
                // The value is unboxed to bool. The key string "Enable" must stay identical to the
                // property name, or the base class cannot find the setting and the indexer throws.
                return ((bool)(this["Enable"]));
            }
            set {
                // Like the other setters, this updates only the shared in-memory value. A change
                // made here is lost at exit unless Save runs first.
                this["Enable"] = value;
            }
        }
        
        /// <summary>
        /// False by default, so the main window starts hidden on first run.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public Boolean Visible {
            get {
                // The default text "False" is converted to the declared Boolean type, so this cast
                // gets a real bool even when nothing has been saved.
                return ((bool)(this["Visible"]));
            }
            set {
                // The value is written under the same "Visible" key the getter reads. Renaming
                // either string alone would split the two.
                this["Visible"] = value;
            }
        }
        
        /// <summary>
        /// The text "Normal" is parsed into FormWindowState.Normal.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState WindowState {
            get {
                // The value round-trips as the enum's member name, as the "Normal" default shows.
                // The getter therefore returns a typed FormWindowState, and callers need no
                // parsing of their own.
                return ((global::System.Windows.Forms.FormWindowState)(this["WindowState"]));
            }
            set {
                // Any FormWindowState member can be stored, including Minimized and Maximized. The
                // getter returns whichever one was last assigned.
                this["WindowState"] = value;
            }
        }
        
        /// <summary>
        /// "0, 0, 760, 600" parses as X 0, Y 0, width 760 and height 600. This is the first-run
        /// placement until SaveIniFile stores real bounds.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 760, 600")]
        public global::System.Drawing.Rectangle WindowRect {
            get {
                // Rectangle is a struct, so this getter hands back a copy. Changing Width or X on
                // a local copy leaves the setting untouched. To store new bounds, assign a whole
                // Rectangle through the setter.
                return ((global::System.Drawing.Rectangle)(this["WindowRect"]));
            }
            set {
                // The whole rectangle is replaced at once. For example, new Rectangle(10, 20, 800,
                // 600) replaces all four default numbers together.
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
            get {
                // The value is kept as a plain Int32, not as the enum, so callers convert it with
                // a cast. C# enum casts accept any int, so a stored number with no matching
                // UserType member still round-trips unchanged.
                return ((int)(this["Permission"]));
            }
            set {
                // No range check is made, and whatever integer is assigned is stored as it is.
                this["Permission"] = value;
            }
        }
        
        /// <summary>
        /// Must default to True. LoadIniDatas runs Upgrade only while this reads True, and a fresh
        /// settings file holds only defaults.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public Boolean UpgradeRequired {
            get {
                // A fresh user file yields the default True from here. Only a False that has been
                // assigned and saved changes what later reads return.
                return ((bool)(this["UpgradeRequired"]));
            }
            set {
                // Setting this to False and saving makes later reads return False from the user
                // file, and the default no longer applies.
                this["UpgradeRequired"] = value;
            }
        }

        /// <summary>
        /// There is no default value, so this["LastSetupData"] stays null until a setup is
        /// assigned. Until then the getter builds the default below on every read without storing
        /// it. Changes to that returned object persist only once they are assigned back through the
        /// setter.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValue(null)]
        public WaveMonitor.Calveto.MonitorSetup LastSetupData
        {
            // Every read goes through one of two branches. The stored branch is taken once any
            // setup has been assigned through the setter. The default branch is taken otherwise.
            get
            {
                // The indexer yields null here because the setting has no default text to convert.
                // Any setup assigned through the setter is non-null, so this check is what
                // separates "never set" from "set".
                if (this["LastSetupData"] != null)
                {
                    // The stored object is cast back to MonitorSetup. UpdateStaticColorList then
                    // runs on it before it is returned.
                    WaveMonitor.Calveto.MonitorSetup result = ((WaveMonitor.Calveto.MonitorSetup)(this["LastSetupData"]));
                    // 静的IDを導入したので serialize に付き合わせる
                    result.UpdateStaticColorList();
                    // UpdateStaticColorList runs on every read of a stored setup, not only the
                    // first. Code that reads LastSetupData repeatedly repeats that work each time.
                    return result;
                }
                else
                {
                    // Default
                    WaveMonitor.Calveto.MonitorSetup iDefaultSetup =
                        new Calveto.MonitorSetup()
                        {
                            ColorIndex = Calveto.MonitorSetup.ColorType.Color,

                            DataTypes = new Calveto.DataTypes()
                            {
                                Items = new System.Collections.Generic.List<Calveto.DataType>
                                {
                                    new Calveto.DataType
                                    {
                                        // Register definitions. WordAddress is hex text, and
                                        // DataLength counts words, so a two-word item also covers
                                        // the next address. 9000 takes 9000 to 9001, so speed
                                        // starts at 9002. 9004 takes 9004 to 9005, so the step
                                        // number starts at 9006. New entries must not overlap
                                        // these ranges.
                                        Name = "Register",
                                        FunctionCode = Calveto.DataType.WaveFunctionCode.ReadMultipleRegisters,
                                        ParamDefines = new System.Collections.Generic.List<Calveto.ParamDefine>
                                        {
                                            new Calveto.ParamDefine
                                            {
                                                // 0x09000
                                                // 現在位置
                                                Name = WaveMonitor.Properties.Resources.CurrentPosition,
                                                WordAddress = "9000",
                                                DataLength = 2,
                                                DataUnit = Calveto.ParamDefine.Unit.Word,
                                                Coef = 0.01,
                                            },

                                            new Calveto.ParamDefine
                                            {
                                                // 0x09002
                                                // 現在速度
                                                Name = WaveMonitor.Properties.Resources.CurrentSpeed,
                                                WordAddress = "9002",
                                                DataLength = 1,
                                                DataUnit = Calveto.ParamDefine.Unit.Word,
                                            },

                                            new Calveto.ParamDefine
                                            {
                                                // 0x09003
                                                // 現在の推力
                                                Name = WaveMonitor.Properties.Resources.CurrentTorque,
                                                WordAddress = "9003",
                                                DataLength = 1,
                                                DataUnit = Calveto.ParamDefine.Unit.Word,
                                            },

                                            new Calveto.ParamDefine
                                            {
                                                // 0x09004
                                                // 移動先の位置
                                                Name = WaveMonitor.Properties.Resources.TargetPosition,
                                                WordAddress = "9004",
                                                DataLength = 2,
                                                DataUnit = Calveto.ParamDefine.Unit.Word,
                                                Coef = 0.01,
                                            },

                                            new Calveto.ParamDefine
                                            {
                                                // 0x09006
                                                // 表示中ステップ番号
                                                Name = WaveMonitor.Properties.Resources.StepNo,
                                                WordAddress = "9006",
                                                DataLength = 1,
                                                DataUnit = Calveto.ParamDefine.Unit.Word,
                                            }
                                        },
                                    },
                                    new Calveto.DataType
                                    {
                                        Name = "Input",
                                        FunctionCode = Calveto.DataType.WaveFunctionCode.ReadInputDiscretesSerial,
                                        ParamDefines = new System.Collections.Generic.List<Calveto.ParamDefine>
                                        {
                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                // Input bits. The addresses are hex text, as "6C"
                                                // shows. The list is not in address order: SETUP at
                                                // 6C comes before HOLD at 68. Code reading it
                                                // therefore cannot assume ascending addresses.
                                                Name = "IN0",
                                                WordAddress = "60",
                                            },
                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                Name = "IN1",
                                                WordAddress = "61",
                                            },
                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                Name = "IN2",
                                                WordAddress = "62",
                                            },
                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                Name = "IN3",
                                                WordAddress = "63",
                                            },
                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                Name = "IN4",
                                                WordAddress = "64",
                                            },
                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                Name = "IN5",
                                                WordAddress = "65",
                                            },

                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                Name = "SETUP",
                                                WordAddress = "6C",
                                            },

                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                Name = "HOLD",
                                                WordAddress = "68",
                                            },
                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                Name = "SVON",
                                                WordAddress = "69",
                                            },
                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                Name = "DRIVE",
                                                WordAddress = "6A",
                                            },
                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                Name = "RESET",
                                                WordAddress = "6B",
                                            },
                                        },
                                    },
                                    new Calveto.DataType
                                    {
                                        Name = "Output",
                                        FunctionCode = Calveto.DataType.WaveFunctionCode.ReadInputDiscretes,
                                        ParamDefines = new System.Collections.Generic.List<Calveto.ParamDefine>
                                        {
                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                // Output bits use ReadInputDiscretes rather than the
                                                // Serial code used for inputs. After 40 to 45, the
                                                // addresses again run out of order: 48, 4C, 4D, 4A,
                                                // 49, 4E, 4F, 4B.
                                                Name = "OUT0",
                                                WordAddress = "40",
                                            },

                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                Name = "OUT1",
                                                WordAddress = "41",
                                            },
                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                Name = "OUT2",
                                                WordAddress = "42",
                                            },
                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                Name = "OUT3",
                                                WordAddress = "43",
                                            },
                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                Name = "OUT4",
                                                WordAddress = "44",
                                            },
                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                Name = "OUT5",
                                                WordAddress = "45",
                                            },

                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                Name = "BUSY",
                                                WordAddress = "48",
                                            },

                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                Name = "AREA",
                                                WordAddress = "4C",
                                            },

                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                Name = "WAREA",
                                                WordAddress = "4D",
                                            },

                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                Name = "SETON",
                                                WordAddress = "4A",
                                            },

                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                Name = "SVRE",
                                                WordAddress = "49",
                                            },

                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                Name = "ESTOP*",
                                                WordAddress = "4E",
                                            },

                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                Name = "ALARM*",
                                                WordAddress = "4F",
                                            },

                                            new Calveto.ParamReadInputDiscretesDefine
                                                {
                                                Name = "INP",
                                                WordAddress = "4B",
                                            },
                                        },
                                    },
                                }
                            },
                            SetupItems = new System.Collections.Generic.List<Calveto.SetupItem>()
                            {
                                new Calveto.SetupItem()
                                {
                                    // Monitor1 charts three of the register definitions above.
                                    // Each series names its register by the same FunctionCode and
                                    // WordAddress as a definition, so an address change there
                                    // needs the same change here. The 16 is only an initial list
                                    // capacity and does not limit the number of series. Monitor2
                                    // starts with an empty list.
                                    Name = WaveMonitor.Properties.Resources.Monitor1,
                                    MonitorSeries = new Calveto.MonitorSeriesList()
                                    {
                                        Items = new System.Collections.Generic.List<Calveto.MonitorSeries>(16)
                                        {
                                            // 位置
                                            new Calveto.MonitorSeries
                                            {
                                                // All three series share the "Status" chart area.
                                                // GetColor(0), GetColor(1) and GetColor(2) give each
                                                // series a line colour by index, and each axis name
                                                // appends its unit in brackets to the resource text.
                                                Enable = true,
                                                ChartAreaName = "Status",
                                                AxisName = WaveMonitor.Properties.Resources.CurrentPosition + "[mm]",
                                                FunctionCode = Calveto.DataType.WaveFunctionCode.ReadMultipleRegisters,
                                                WordAddress = "9000",
                                                LineColor = Calveto.MonitorSeriesList.GetColor(0),
                                            },

                                            // 速度
                                            new Calveto.MonitorSeries
                                            {
                                                Enable = true,
                                                ChartAreaName = "Status",
                                                AxisName = WaveMonitor.Properties.Resources.CurrentSpeed + "[mm/s]",
                                                FunctionCode = Calveto.DataType.WaveFunctionCode.ReadMultipleRegisters,
                                                WordAddress = "9002",
                                                LineColor = Calveto.MonitorSeriesList.GetColor(1),
                                            },

                                            // Torque
                                            new Calveto.MonitorSeries
                                            {
                                                Enable = true,
                                                ChartAreaName = "Status",
                                                AxisName = WaveMonitor.Properties.Resources.CurrentTorque + "[%]",
                                                FunctionCode = Calveto.DataType.WaveFunctionCode.ReadMultipleRegisters,
                                                WordAddress = "9003",
                                                LineColor = Calveto.MonitorSeriesList.GetColor(2),
                                            },

                                        },
                                    }
                                },

                                new Calveto.SetupItem()
                                {
                                    Name = WaveMonitor.Properties.Resources.Monitor2,
                                    MonitorSeries = new Calveto.MonitorSeriesList()
                                    {
                                        Items = new System.Collections.Generic.List<Calveto.MonitorSeries>(16)
                                    }
                                },
                            }
                        };

                    // The default passes through UpdateStaticColorList just as a stored setup
                    // does, so ColorList is prepared the same way whichever branch runs.
                    iDefaultSetup.UpdateStaticColorList();

                    // The default is returned without being assigned to the indexer. Two reads
                    // therefore yield two separate object trees, and editing one leaves the other
                    // unchanged. To keep the default, a caller must assign it back through the
                    // setter.
                    return iDefaultSetup;
                }
            }
            // value must not be null, because UpdateSavedColorList is called on it before it is
            // stored. Assigning null throws instead of falling back to the default.
            set
            {
                // 静的IDを導入したので serialize に付き合わせる
                value.UpdateSavedColorList();
                // UpdateSavedColorList runs before storing, so the object held by the settings
                // already carries its updated colour list when Save serialises it. After the first
                // assignment, every read takes the stored branch, so later edits to the default
                // definitions above do not reach users who already have a stored setup.
                this["LastSetupData"] = value;
            }
        }
    }
}
