using System.Collections.Generic;
using System.Xml.Serialization;

namespace CommsTest.Calveto
{
    // -------------------------------------------------------------------
    // ファイルデータクラス
    // -------------------------------------------------------------------
    public class FileDatas
    {
        // テストコマンドリスト
        [XmlArrayItem(type: typeof(TestCommand))]
        [XmlArrayItem(type: typeof(TestCommandReadCoils))]
        [XmlArrayItem(type: typeof(TestCommandReadInputDiscretes))]
        [XmlArrayItem(type: typeof(TestCommandReadMultipleRegisters))]
        [XmlArrayItem(type: typeof(TestCommandWriteCoil))]
        [XmlArrayItem(type: typeof(TestCommandDiagnostics))]
        [XmlArrayItem(type: typeof(TestCommandForceMultipleCoils))]
        [XmlArrayItem(type: typeof(TestCommandWriteMultipleRegisters))]
        [XmlArrayItem(type: typeof(TestCommandOriginal))]
        public List<TestCommand> CommandList { get; set; } = new List<TestCommand>();

        //----------------------------------------------
        // 外部IF
        //----------------------------------------------
        public FileDatas()
        {
        }
    }
}
