namespace CommsTest.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスが使用するキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CommsTest.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   現在のスレッドの CurrentUICulture プロパティをすべての
        ///   リソース参照に対してオーバーライドします。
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
        
        internal static string BinaryNumber {
            get {
                return ResourceManager.GetString("BinaryNumber", resourceCulture);
            }
        }
        
        internal static string BtnSetAdd {
            get {
                return ResourceManager.GetString("BtnSetAdd", resourceCulture);
            }
        }
        
        internal static string BtnSetUpdate {
            get {
                return ResourceManager.GetString("BtnSetUpdate", resourceCulture);
            }
        }
        
        internal static string CalcCrcTest {
            get {
                return ResourceManager.GetString("CalcCrcTest", resourceCulture);
            }
        }
        
        internal static string DataGridHeaderName {
            get {
                return ResourceManager.GetString("DataGridHeaderName", resourceCulture);
            }
        }
        
        internal static string DataGridHeaderValue {
            get {
                return ResourceManager.GetString("DataGridHeaderValue", resourceCulture);
            }
        }
        
        internal static string DecimalNumber {
            get {
                return ResourceManager.GetString("DecimalNumber", resourceCulture);
            }
        }
        
        internal static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        internal static string FileOpenTitle {
            get {
                return ResourceManager.GetString("FileOpenTitle", resourceCulture);
            }
        }
        
        internal static string FileSaveTitle {
            get {
                return ResourceManager.GetString("FileSaveTitle", resourceCulture);
            }
        }
        
        internal static string MenuFileSetupFile {
            get {
                return ResourceManager.GetString("MenuFileSetupFile", resourceCulture);
            }
        }
        
        internal static string ModbusTextByteCount {
            get {
                return ResourceManager.GetString("ModbusTextByteCount", resourceCulture);
            }
        }
        
        internal static string ModbusTextChecksum {
            get {
                return ResourceManager.GetString("ModbusTextChecksum", resourceCulture);
            }
        }
        
        internal static string ModbusTextData0Fc01 {
            get {
                return ResourceManager.GetString("ModbusTextData0Fc01", resourceCulture);
            }
        }
        
        internal static string ModbusTextData0Fc02 {
            get {
                return ResourceManager.GetString("ModbusTextData0Fc02", resourceCulture);
            }
        }
        
        internal static string ModbusTextData0Fc03 {
            get {
                return ResourceManager.GetString("ModbusTextData0Fc03", resourceCulture);
            }
        }
        
        internal static string ModbusTextData0Fc05 {
            get {
                return ResourceManager.GetString("ModbusTextData0Fc05", resourceCulture);
            }
        }
        
        internal static string ModbusTextData0Fc08 {
            get {
                return ResourceManager.GetString("ModbusTextData0Fc08", resourceCulture);
            }
        }
        
        internal static string ModbusTextData0Fc0F {
            get {
                return ResourceManager.GetString("ModbusTextData0Fc0F", resourceCulture);
            }
        }
        
        internal static string ModbusTextData0Fc10 {
            get {
                return ResourceManager.GetString("ModbusTextData0Fc10", resourceCulture);
            }
        }
        
        internal static string ModbusTextData1Fc01 {
            get {
                return ResourceManager.GetString("ModbusTextData1Fc01", resourceCulture);
            }
        }
        
        internal static string ModbusTextData1Fc02 {
            get {
                return ResourceManager.GetString("ModbusTextData1Fc02", resourceCulture);
            }
        }
        
        internal static string ModbusTextData1Fc03 {
            get {
                return ResourceManager.GetString("ModbusTextData1Fc03", resourceCulture);
            }
        }
        
        internal static string ModbusTextData1Fc05 {
            get {
                return ResourceManager.GetString("ModbusTextData1Fc05", resourceCulture);
            }
        }
        
        internal static string ModbusTextData1Fc08 {
            get {
                return ResourceManager.GetString("ModbusTextData1Fc08", resourceCulture);
            }
        }
        
        internal static string ModbusTextData1Fc0F {
            get {
                return ResourceManager.GetString("ModbusTextData1Fc0F", resourceCulture);
            }
        }
        
        internal static string ModbusTextData1Fc10 {
            get {
                return ResourceManager.GetString("ModbusTextData1Fc10", resourceCulture);
            }
        }
        
        internal static string ModbusTextDataFc05 {
            get {
                return ResourceManager.GetString("ModbusTextDataFc05", resourceCulture);
            }
        }
        
        internal static string ModbusTextDataFc0F {
            get {
                return ResourceManager.GetString("ModbusTextDataFc0F", resourceCulture);
            }
        }
        
        internal static string ModbusTextFc01 {
            get {
                return ResourceManager.GetString("ModbusTextFc01", resourceCulture);
            }
        }
        
        internal static string ModbusTextFc02 {
            get {
                return ResourceManager.GetString("ModbusTextFc02", resourceCulture);
            }
        }
        
        internal static string ModbusTextFc03 {
            get {
                return ResourceManager.GetString("ModbusTextFc03", resourceCulture);
            }
        }
        
        internal static string ModbusTextFc05 {
            get {
                return ResourceManager.GetString("ModbusTextFc05", resourceCulture);
            }
        }
        
        internal static string ModbusTextFc08 {
            get {
                return ResourceManager.GetString("ModbusTextFc08", resourceCulture);
            }
        }
        
        internal static string ModbusTextFc0F {
            get {
                return ResourceManager.GetString("ModbusTextFc0F", resourceCulture);
            }
        }
        
        internal static string ModbusTextFc10 {
            get {
                return ResourceManager.GetString("ModbusTextFc10", resourceCulture);
            }
        }
        
        internal static string ModbusTextHi {
            get {
                return ResourceManager.GetString("ModbusTextHi", resourceCulture);
            }
        }
        
        internal static string ModbusTextLo {
            get {
                return ResourceManager.GetString("ModbusTextLo", resourceCulture);
            }
        }
        
        internal static string ModbusTextNumFc01 {
            get {
                return ResourceManager.GetString("ModbusTextNumFc01", resourceCulture);
            }
        }
        
        internal static string ModbusTextNumFc02 {
            get {
                return ResourceManager.GetString("ModbusTextNumFc02", resourceCulture);
            }
        }
        
        internal static string ModbusTextNumFc05 {
            get {
                return ResourceManager.GetString("ModbusTextNumFc05", resourceCulture);
            }
        }
        
        internal static string ModbusTextNumFc0F {
            get {
                return ResourceManager.GetString("ModbusTextNumFc0F", resourceCulture);
            }
        }
        
        internal static string ModbusTextOriginal {
            get {
                return ResourceManager.GetString("ModbusTextOriginal", resourceCulture);
            }
        }
        
        internal static string MsgInfoSelectLines {
            get {
                return ResourceManager.GetString("MsgInfoSelectLines", resourceCulture);
            }
        }
        
        internal static string MsgInfoWrite {
            get {
                return ResourceManager.GetString("MsgInfoWrite", resourceCulture);
            }
        }
        
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        internal static string SelectedText {
            get {
                return ResourceManager.GetString("SelectedText", resourceCulture);
            }
        }
        
        internal static string ToolTipBtnClear {
            get {
                return ResourceManager.GetString("ToolTipBtnClear", resourceCulture);
            }
        }
        
        internal static string ToolTipBtnDel {
            get {
                return ResourceManager.GetString("ToolTipBtnDel", resourceCulture);
            }
        }
        
        internal static string ToolTipBtnDuplicate {
            get {
                return ResourceManager.GetString("ToolTipBtnDuplicate", resourceCulture);
            }
        }
        
        internal static string ToolTipBtnLoad {
            get {
                return ResourceManager.GetString("ToolTipBtnLoad", resourceCulture);
            }
        }
        
        internal static string ToolTipBtnNew {
            get {
                return ResourceManager.GetString("ToolTipBtnNew", resourceCulture);
            }
        }
        
        internal static string ToolTipBtnSave {
            get {
                return ResourceManager.GetString("ToolTipBtnSave", resourceCulture);
            }
        }
        
        internal static string ToolTipBtnSet {
            get {
                return ResourceManager.GetString("ToolTipBtnSet", resourceCulture);
            }
        }
        
        internal static string ToolTipBtnTestSend {
            get {
                return ResourceManager.GetString("ToolTipBtnTestSend", resourceCulture);
            }
        }
        
        internal static string ToolTipComboFunction {
            get {
                return ResourceManager.GetString("ToolTipComboFunction", resourceCulture);
            }
        }
        
        internal static string ToolTipMenuFileLoad {
            get {
                return ResourceManager.GetString("ToolTipMenuFileLoad", resourceCulture);
            }
        }
        
        internal static string ToolTipMenuFileSave {
            get {
                return ResourceManager.GetString("ToolTipMenuFileSave", resourceCulture);
            }
        }
        
        internal static string ToolTipNumericRecvLen {
            get {
                return ResourceManager.GetString("ToolTipNumericRecvLen", resourceCulture);
            }
        }
        
        internal static string ToolTipNumericRecvNgLen {
            get {
                return ResourceManager.GetString("ToolTipNumericRecvNgLen", resourceCulture);
            }
        }
        
        internal static string ToolTipNumericSendLen {
            get {
                return ResourceManager.GetString("ToolTipNumericSendLen", resourceCulture);
            }
        }
        
        internal static string ToolTipRadioNumericAcsii {
            get {
                return ResourceManager.GetString("ToolTipRadioNumericAcsii", resourceCulture);
            }
        }
        
        internal static string ToolTipTextLog {
            get {
                return ResourceManager.GetString("ToolTipTextLog", resourceCulture);
            }
        }
        
        internal static string ToolTipTextTitle {
            get {
                return ResourceManager.GetString("ToolTipTextTitle", resourceCulture);
            }
        }
        
        internal static string ToolTipTreeCmdList {
            get {
                return ResourceManager.GetString("ToolTipTreeCmdList", resourceCulture);
            }
        }
    }
}
