namespace Teaching.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder というクラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションを指定して
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Teaching.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap JogM {
            get {
                object obj = ResourceManager.GetObject("JogM", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap JogP {
            get {
                object obj = ResourceManager.GetObject("JogP", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string MenuActionDirect {
            get {
                return ResourceManager.GetString("MenuActionDirect", resourceCulture);
            }
        }
        
        internal static string MenuActionJog {
            get {
                return ResourceManager.GetString("MenuActionJog", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap MoveM {
            get {
                object obj = ResourceManager.GetObject("MoveM", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap MoveP {
            get {
                object obj = ResourceManager.GetObject("MoveP", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap stop {
            get {
                object obj = ResourceManager.GetObject("stop", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ToolTipBtnJogM {
            get {
                return ResourceManager.GetString("ToolTipBtnJogM", resourceCulture);
            }
        }
        
        internal static string ToolTipBtnJogP {
            get {
                return ResourceManager.GetString("ToolTipBtnJogP", resourceCulture);
            }
        }
        
        internal static string ToolTipBtnMoveM {
            get {
                return ResourceManager.GetString("ToolTipBtnMoveM", resourceCulture);
            }
        }
        
        internal static string ToolTipBtnMoveP {
            get {
                return ResourceManager.GetString("ToolTipBtnMoveP", resourceCulture);
            }
        }
        
        internal static string ToolTipBtnOrig {
            get {
                return ResourceManager.GetString("ToolTipBtnOrig", resourceCulture);
            }
        }
        
        internal static string ToolTipBtnStop {
            get {
                return ResourceManager.GetString("ToolTipBtnStop", resourceCulture);
            }
        }
        
        internal static string ToolTipLblPosition {
            get {
                return ResourceManager.GetString("ToolTipLblPosition", resourceCulture);
            }
        }
        
        internal static string ToolTipNumMove {
            get {
                return ResourceManager.GetString("ToolTipNumMove", resourceCulture);
            }
        }
        
        internal static string ToolTipToggleJog {
            get {
                return ResourceManager.GetString("ToolTipToggleJog", resourceCulture);
            }
        }
        
        internal static string ToolTipTrackSpeed {
            get {
                return ResourceManager.GetString("ToolTipTrackSpeed", resourceCulture);
            }
        }
    }
}
