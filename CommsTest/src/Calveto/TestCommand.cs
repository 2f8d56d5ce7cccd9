/*
 * Defines editable request frames: a base command builds a TestFrames from header, fixed-data and
 * CRC slot types, and subclasses for single function codes change the layout, default bytes,
 * display text and expected reply lengths. The base constructor runs a fixed sequence of virtual
 * steps, so each override works on a frame that CreateFrameData has already made. Each command
 * keeps two copies of each reply length: the committed RecvDataLength and RecvNgDataLength, which
 * are serialized, and Buf copies that edits change, marked XmlIgnore. InitEditFrame resets the
 * edit state to the committed one, UpdateOriginalData commits it, and both pass the same request
 * on to SendFrame.
 */
using ActController2.Serial.Protocol;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using static ActController2.Serial.Protocol.JxcSerialProtocol;

namespace CommsTest.Calveto
{
    // -------------------------------------------------------------------
    // コマンド親クラス
    // -------------------------------------------------------------------
    [Serializable]
    public class TestCommand
    {
        // ファンクションコード
        public virtual FunctionCode FunctionCode => FunctionCode.None;

        // コマンド名
        public virtual string Title { get; set; }

        // コマンド名
        public virtual string CommandName { get; }

        // データ長
        public virtual int ByteLength => 0;

        // 固定長ヘッダー長
        protected virtual int FixedHeaderLength => headderDefines.Count + dataDefines.Count;    // SlaveId + FunctionCode + 固定Data

        // Formattedアドレス
        public virtual string FormattedAddress { get; }

        // Formatted長さ
        public virtual string FormattedLength { get; }

        // Formatted最初&最後
        public virtual string FormattedData { get; }

        // デフォルトのコマンド名
        public virtual string DefaultTitle { get; }

        // フレーム
        public TestFrames SendFrame { get; set; }

        // 受信Nodeのデータ長
        public int RecvDataLength { get; set; } = 0;

        // 受信NGNodeのデータ長
        public int RecvNgDataLength { get; set; } = 0;

        // 受信Nodeのデータ長
        [XmlIgnore]
        public int BufRecvDataLength { get; set; } = 0;

        // 受信NGNodeのデータ長
        [XmlIgnore]
        public int BufRecvNgDataLength { get; set; } = 0;

        // ヘッダー
        protected readonly List<TestFrames.DataType> headderDefines = new List<TestFrames.DataType>()
        {
            TestFrames.DataType.SlaveId,
            TestFrames.DataType.FunctionCode,
        };

        // CRC
        protected readonly List<TestFrames.DataType> crcDefines = new List<TestFrames.DataType>()
        {
            TestFrames.DataType.CrcLo,
            TestFrames.DataType.CrcHi,
        };

        // 固定Data
        protected readonly List<TestFrames.DataType> dataDefines = new List<TestFrames.DataType>()
        {
            TestFrames.DataType.Data0Hi,
            TestFrames.DataType.Data0Lo,
            TestFrames.DataType.Data1Hi,
            TestFrames.DataType.Data1Lo,
        };

        //----------------------------------------------
        // 外部IF
        //----------------------------------------------
        public TestCommand()
        {
            // CreateFrameData must run first, because every later step reads or writes SendFrame.
            // Overrides called here run before the subclass constructor body, but subclass field
            // initializers such as defaultByteLength and defaultTestData have already run, so
            // those values are usable.
            CreateFrameData();
            // Sets the reply lengths (committed and Buf copies) and, in subclasses, the display
            // names of the data fields.
            InitFrameDefines();
            SetDefaultDatas();
            // Runs after SetDefaultDatas, so the initial CRC is set only once the default bytes
            // are in place.
            SetInitCheckSum();
            // Titles and the edit copy are prepared last, from the fully initialised frame.
            SendFrame.InitFrameTitles();
            SendFrame.InitEditFrame();
        }
        // フレームの定義初期値を設定
        protected virtual void InitFrameDefines()
        {
            // The base expects 5 bytes for both the normal and the NG reply; FC05, FC08 and FC0F
            // use (8, 5) instead and do not call this.
            InitDataLength(5, 5);
        }
        // 編集値フレームを複製
        public List<TestFrame> DuplicateEditFrames()
        {
            // Passes straight through to SendFrame.
            return SendFrame.DuplicateEditFrames();
        }
        // データ長設定
        protected void InitDataLength(int recvDataLength, int recvNgDataLength)
        {
            // The committed value and its Buf edit copy get the same number, so edits start from
            // the committed state.
            RecvDataLength = recvDataLength;
            BufRecvDataLength = recvDataLength;
            RecvNgDataLength = recvNgDataLength;
            BufRecvNgDataLength = recvNgDataLength;
        }
        // 編集値を初期化
        public void InitEditFrame()
        {
            // Feeding the committed lengths back through InitDataLength overwrites the Buf copies
            // and discards unsaved length edits; the frame's own edit copy is reset next.
            InitDataLength(RecvDataLength, RecvNgDataLength);
            SendFrame.InitEditFrame();
        }
        // 確定値を更新
        public void UpdateOriginalData()
        {
            // Works in the opposite direction to InitEditFrame: the Buf lengths become the
            // committed ones, then the frame commits its edited bytes.
            UpdateDataLength();
            SendFrame.UpdateOriginalFrame();
        }

        // データ長更新
        protected void UpdateDataLength()
        {
            // The Buf copies are XmlIgnore, so only values copied here into the committed
            // properties reach the XML form.
            RecvDataLength = BufRecvDataLength;
            RecvNgDataLength = BufRecvNgDataLength;
        }
        // フレームのデータ生成
        protected virtual void CreateFrameData()
        {
            // Base order is SlaveId, FunctionCode, Data0Hi, Data0Lo, Data1Hi, Data1Lo, CrcLo,
            // CrcHi, eight slots in all.
            var defines = new List<TestFrames.DataType>();
            defines.AddRange(headderDefines);
            defines.AddRange(dataDefines);
            defines.AddRange(crcDefines);
            SendFrame = new TestFrames(defines);
        }
        // フレームのデータ長変更
        public void ChangeFrameDataLength()
        {
            // ByteLength is computed from the current edit data (0 in the base, 0 also when the
            // lookup returns null). In FC01, a quantity byte (Data1Lo) of 10 gives (10 + 7) >> 3 =
            // 2, because + binds tighter than >>.
            SendFrame.SetEditData(TestFrames.DataType.DataNum, (byte)ByteLength);
            // The virtual overload decides what a new length means: the base rewrites frame rows,
            // while FC01, FC02 and FC03 only recompute the expected reply length.
            ChangeFrameDataLength(ByteLength);
        }
        // フレームのデータ長更新
        public virtual void ChangeFrameDataLength(int newLength)
        {
            // Passes FixedHeaderLength (2 header + 4 fixed data = 6 here, 7 in FC0F) with
            // newLength to the TestFrames word-row update.
            SendFrame.UpdateEditWriteWordValueRow(FixedHeaderLength, newLength);
        }
        // デフォルト値を設定
        protected virtual void SetDefaultDatas()
        {
            // The edit copy is prepared first; ByteLength on the DataNum line reads edit data, not
            // the initial values set here.
            SendFrame.InitEditFrame();
            // The slave id defaults to 1, and the function code byte comes from the subclass's
            // FunctionCode (None in the base).
            SendFrame.SetInitData(TestFrames.DataType.SlaveId, 1);
            SendFrame.SetInitData(TestFrames.DataType.FunctionCode, (byte)FunctionCode);
            // DataNum starts at ByteLength, which is 0 in the base.
            SendFrame.SetInitData(TestFrames.DataType.DataNum, (byte)ByteLength);

            // These four fields are disabled; their values come from FunctionCode, ByteLength and
            // the CRC calls. Subclasses disable further fields before calling this method.
            SendFrame.EnableFrameDatas(TestFrames.DataType.FunctionCode, false);
            SendFrame.EnableFrameDatas(TestFrames.DataType.DataNum, false);
            SendFrame.EnableFrameDatas(TestFrames.DataType.CrcLo, false);
            SendFrame.EnableFrameDatas(TestFrames.DataType.CrcHi, false);
        }
        // 初期値SumチェックをセットConstructor用
        protected virtual void SetInitCheckSum()
        {
            // The null-conditional calls make this a no-op while SendFrame is null. The edit copy
            // is reset before SetInitCrc, both from the constructor and from SetAutoCalcData.
            SendFrame?.InitEditFrame();
            SendFrame?.SetInitCrc();
        }
        // 編集値Sumチェックをセット
        public virtual void SetEditCheckSum()
        {
            // Sets the CRC of the edit copy only; the initial copy keeps its checksum until
            // SetInitCheckSum runs.
            SendFrame?.SetEditCrc();
        }
        // 自動で値をセットするもの
        protected virtual void SetAutoCalcData()
        {
            // Refreshes the initial DataNum from ByteLength, which reads edit data, then
            // recomputes the initial CRC through SetInitCheckSum.
            SendFrame.SetInitData(TestFrames.DataType.DataNum, (byte)ByteLength);
            SetInitCheckSum();
        }
    }

    // -------------------------------------------------------------------
    // FC01クラス
    // -------------------------------------------------------------------
    [Serializable]
    public class TestCommandReadCoils : TestCommand
    {
        // コマンド名
        public override string CommandName { get => "Read Coils"; }

        // ファンクションコード
        public override FunctionCode FunctionCode => FunctionCode.ReadCoils;

        // データ長
        public override int ByteLength => (SendFrame.GetEditDatas(TestFrames.DataType.Data1Lo)?[0] + 7 >> 3) ?? 0;

        // Formattedデータ長
        public override string FormattedLength => $"{JXCController.Calveto.Required.MakeWord(SendFrame.GetInitDatas(TestFrames.DataType.Data1Hi)?[0] ?? 0, SendFrame.GetInitDatas(TestFrames.DataType.Data1Lo)?[0] ?? 0)}{Properties.Resources.ModbusTextNumFc01}"; // Bit

        // Formattedアドレス
        public override string FormattedAddress
        {
            get
            {
                // The count comes from Data1Lo alone, while the start joins Data0Hi and Data0Lo.
                // Both read the initial data, not the edit copy.
                var num = SendFrame.GetInitDatas(TestFrames.DataType.Data1Lo)?[0] ?? 0;
                int start = JXCController.Calveto.Required.MakeWord(SendFrame.GetInitDatas(TestFrames.DataType.Data0Hi)?[0] ?? 0, SendFrame.GetInitDatas(TestFrames.DataType.Data0Lo)?[0] ?? 0);
                // With start 0x10 and num 4 this gives "Y10 - Y13"; num 0 or 1 gives just "Y10".
                // X2 pads to at least two uppercase hex digits.
                return (num > 1) ? $"Y{start:X2} - Y{start + num - 1:X2}" : $"Y{start:X2}";
            }
        }

        //----------------------------------------------
        // 内部メソッド
        //----------------------------------------------
        protected override void SetDefaultDatas()
        {
            // Data0Hi and Data1Hi are disabled before base.SetDefaultDatas adds the fields every
            // command disables.
            SendFrame.EnableFrameDatas(TestFrames.DataType.Data0Hi, false);
            SendFrame.EnableFrameDatas(TestFrames.DataType.Data1Hi, false);

            base.SetDefaultDatas();
        }
        // フレームの定義初期値を設定
        protected override void InitFrameDefines()
        {
            // Keeps the base reply lengths (5, 5) and adds the FC01 names for the two data fields;
            // a null resource becomes an empty string.
            base.InitFrameDefines();
            SendFrame.Data0Name = Properties.Resources.ModbusTextData0Fc01 ?? "";
            SendFrame.Data1Name = Properties.Resources.ModbusTextData1Fc01 ?? "";
        }
        // フレームのデータ長更新
        public override void ChangeFrameDataLength(int newLength)
        {
            // Only the expected reply length changes, in its Buf copy, and the request frame is
            // untouched. A byte length of 2 gives 2 + 3 + 2 = 7.
            BufRecvDataLength = newLength + 3 + crcDefines.Count;
        }
    }

    // -------------------------------------------------------------------
    // FC02クラス
    // -------------------------------------------------------------------
    [Serializable]
    public class TestCommandReadInputDiscretes : TestCommand
    {
        // コマンド名
        public override string CommandName { get => "Read Input Discretes"; }

        // ファンクションコード
        public override FunctionCode FunctionCode => FunctionCode.ReadInputDiscretes;

        // データ長
        public override int ByteLength => (SendFrame.GetEditDatas(TestFrames.DataType.Data1Lo)?[0] + 7 >> 3) ?? 0;

        // Formattedデータ長
        public override string FormattedLength => $"{JXCController.Calveto.Required.MakeWord(SendFrame.GetInitDatas(TestFrames.DataType.Data1Hi)?[0] ?? 0, SendFrame.GetInitDatas(TestFrames.DataType.Data1Lo)?[0] ?? 0)}{Properties.Resources.ModbusTextNumFc02}"; // Bit

        // Formattedアドレス
        public override string FormattedAddress
        {
            get
            {
                // Same reading as FC01, with an X prefix: start 0x20 and num 3 give "X20 - X22".
                var num = SendFrame.GetInitDatas(TestFrames.DataType.Data1Lo)?[0] ?? 0;
                int start = JXCController.Calveto.Required.MakeWord(SendFrame.GetInitDatas(TestFrames.DataType.Data0Hi)?[0] ?? 0, SendFrame.GetInitDatas(TestFrames.DataType.Data0Lo)?[0] ?? 0);
                return (num > 1) ? $"X{start:X2} - X{start + num - 1:X2}" : $"X{start:X2}";
            }
        }

        // Formatted最初&最後
        public override string FormattedData { get; }

        //----------------------------------------------
        // 内部メソッド
        //----------------------------------------------
        // フレームの定義初期値を設定
        protected override void InitFrameDefines()
        {
            // Base reply lengths with the FC02 field names.
            base.InitFrameDefines();
            SendFrame.Data0Name = Properties.Resources.ModbusTextData0Fc02 ?? "";
            SendFrame.Data1Name = Properties.Resources.ModbusTextData1Fc02 ?? "";
        }
        /// <summary>
        /// Disables Data0Hi and Data1Hi, like FC01, before the shared defaults run.
        /// </summary>
        protected override void SetDefaultDatas()
        {
            SendFrame.EnableFrameDatas(TestFrames.DataType.Data0Hi, false);
            SendFrame.EnableFrameDatas(TestFrames.DataType.Data1Hi, false);

            base.SetDefaultDatas();
        }
        // フレームのデータ長更新
        public override void ChangeFrameDataLength(int newLength)
        {
            // Same rule as FC01: newLength + 3 + 2 CRC bytes.
            BufRecvDataLength = newLength + 3 + crcDefines.Count;
        }
    }

    // -------------------------------------------------------------------
    // FC03クラス
    // -------------------------------------------------------------------
    [Serializable]
    public class TestCommandReadMultipleRegisters : TestCommand
    {
        // コマンド名
        public override string CommandName { get => "Read Multiple Registers"; }

        // ファンクションコード
        public override FunctionCode FunctionCode => FunctionCode.ReadMultipleRegisters;

        // データ長
        public override int ByteLength => (SendFrame.GetEditDatas(TestFrames.DataType.Data1Lo)?[0] << 1) ?? 0;

        // Formattedデータ長
        public override string FormattedLength => $"{JXCController.Calveto.Required.MakeWord(SendFrame.GetInitDatas(TestFrames.DataType.Data1Hi)?[0] ?? 0, SendFrame.GetInitDatas(TestFrames.DataType.Data1Lo)?[0] ?? 0) << 1}byte";// Byte

        // Formattedアドレス
        public override string FormattedAddress
        {
            get
            {
                // Uses four hex digits: start 0x0100 and num 2 give "D0100 - D0101".
                var num = SendFrame.GetInitDatas(TestFrames.DataType.Data1Lo)?[0] ?? 0;
                int start = JXCController.Calveto.Required.MakeWord(SendFrame.GetInitDatas(TestFrames.DataType.Data0Hi)?[0] ?? 0, SendFrame.GetInitDatas(TestFrames.DataType.Data0Lo)?[0] ?? 0);
                return (num > 1) ? $"D{start:X4} - D{start + num - 1:X4}" : $"D{start:X4}";
            }
        }

        //----------------------------------------------
        // 内部メソッド
        //----------------------------------------------
        // フレームの定義初期値を設定
        protected override void InitFrameDefines()
        {
            // FC03 field names on top of the base lengths.
            base.InitFrameDefines();
            SendFrame.Data0Name = Properties.Resources.ModbusTextData0Fc03 ?? "";
            SendFrame.Data1Name = Properties.Resources.ModbusTextData1Fc03 ?? "";
        }
        /// <summary>
        /// Unlike FC01 and FC02, only Data1Hi is disabled, so both start-address bytes stay
        /// editable.
        /// </summary>
        protected override void SetDefaultDatas()
        {
            SendFrame.EnableFrameDatas(TestFrames.DataType.Data1Hi, false);

            base.SetDefaultDatas();
        }
        // フレームのデータ長更新
        public override void ChangeFrameDataLength(int newLength)
        {
            // When called from ChangeFrameDataLength(), newLength is ByteLength = Data1Lo << 1.
            // For example, Data1Lo 5 gives 10 bytes and a reply length of 10 + 3 + 2 = 15.
            BufRecvDataLength = newLength + 3 + crcDefines.Count;
        }
    }

    // -------------------------------------------------------------------
    // FC05クラス
    // -------------------------------------------------------------------
    [Serializable]
    public class TestCommandWriteCoil : TestCommand
    {
        // コマンド名
        public override string CommandName { get => "Write Coil"; }

        // ファンクションコード
        public override FunctionCode FunctionCode => FunctionCode.WriteCoil;

        // Formattedアドレス
        public override string FormattedAddress => $"Y{JXCController.Calveto.Required.MakeWord(SendFrame.GetInitDatas(TestFrames.DataType.Data0Hi)?[0] ?? 0, SendFrame.GetInitDatas(TestFrames.DataType.Data0Lo)?[0] ?? 0):X2}";

        // Formatted最初&最後
        public override string FormattedData
        {
            get
            {
                // Only Data1Hi decides the text: 0xFF gives ON, 0x00 gives OFF, and any other
                // value gives an empty string. Data1Lo is not read.
                int formattedData = SendFrame.GetInitDatas(TestFrames.DataType.Data1Hi)?[0] ?? 0;
                if (formattedData == 0xFF)
                {
                    return "ON";
                }
                else if (formattedData == 0x00)
                {
                    return "OFF";
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        // Formattedデータ長
        public override string FormattedLength => "1" +  Properties.Resources.ModbusTextNumFc05; // Bit

        // フレームの定義初期値を設定
        protected override void InitFrameDefines()
        {
            // Does not call the base: the normal reply is 8 bytes and the NG reply 5.
            InitDataLength(8, 5);
            SendFrame.Data0Name = Properties.Resources.ModbusTextData0Fc05 ?? "";
            SendFrame.Data1Name = Properties.Resources.ModbusTextData1Fc05 ?? "";
            // WriteValueName joins the FC05 resource text with TestFrames.UniqueNoKey.
            SendFrame.WriteValueName = Properties.Resources.ModbusTextDataFc05 + TestFrames.UniqueNoKey;
        }
        /// <summary>
        /// Disables Data0Hi and Data1Lo, which leaves Data0Lo and Data1Hi editable; Data1Hi is the
        /// byte that FormattedData reads.
        /// </summary>
        protected override void SetDefaultDatas()
        {
            SendFrame.EnableFrameDatas(TestFrames.DataType.Data0Hi, false);
            SendFrame.EnableFrameDatas(TestFrames.DataType.Data1Lo, false);

            base.SetDefaultDatas();
        }
    }

    // -------------------------------------------------------------------
    // FC08クラス
    // -------------------------------------------------------------------
    [Serializable]
    public class TestCommandDiagnostics : TestCommand
    {
        // Formatted最初&最後
        public override string FormattedData => $"{JXCController.Calveto.Required.MakeWord(SendFrame.GetInitDatas(TestFrames.DataType.Data1Hi)?[0] ?? 0, SendFrame.GetInitDatas(TestFrames.DataType.Data1Lo)?[0] ?? 0):X2}";

        // コマンド名
        public override string CommandName { get => "Diagnostics"; }

        // ファンクションコード
        public override FunctionCode FunctionCode => FunctionCode.Diagnostics;

        // フレームの定義初期値を設定
        protected override void InitFrameDefines()
        {
            // Same (8, 5) reply lengths as FC05, without the base call.
            InitDataLength(8, 5);
            SendFrame.Data0Name = Properties.Resources.ModbusTextData0Fc08 ?? "";
            SendFrame.Data1Name = Properties.Resources.ModbusTextData1Fc08 ?? "";
        }
        /// <summary>
        /// Both Data0 bytes are fixed at 0 and disabled, and the Data1 pair starts from
        /// defaultTestData (0x1234). The field initializer sets that value before the base
        /// constructor calls this override.
        /// </summary>
        protected override void SetDefaultDatas()
        {
            SendFrame.SetInitData(TestFrames.DataType.Data0Hi, 0);
            SendFrame.SetInitData(TestFrames.DataType.Data0Lo, 0);
            SendFrame.SetInitWordData(TestFrames.DataType.Data1Hi, defaultTestData);

            SendFrame.EnableFrameDatas(TestFrames.DataType.Data0Hi, false);
            SendFrame.EnableFrameDatas(TestFrames.DataType.Data0Lo, false);

            base.SetDefaultDatas();
        }

        // デフォルトのテスト値
        protected short defaultTestData = 0x1234;
    }

    // -------------------------------------------------------------------
    // FC0Fクラス
    // -------------------------------------------------------------------
    [Serializable]
    public class TestCommandForceMultipleCoils : TestCommand
    {
        // コマンド名
        public override string CommandName { get => "Force Multiple Coils"; }

        // ファンクションコード
        public override FunctionCode FunctionCode => FunctionCode.ForceMultipleCoils;

        // デフォルトByte数
        private readonly byte defaultByteLength = 1;

        // データ長
        public override int ByteLength => (SendFrame.GetEditDatas(TestFrames.DataType.Data1Lo)?[0] + 7 >> 3) ?? 0;

        // 固定長ヘッダー長
        protected override int FixedHeaderLength => headderDefines.Count + dataDefines.Count + 1;   // SlaveId + FunctionCode + 固定Data + 可変バイト数

        // Formattedアドレス
        public override string FormattedAddress
        {
            get
            {
                // Coil range as in FC01, with the count taken from Data1Lo only.
                var num = SendFrame.GetInitDatas(TestFrames.DataType.Data1Lo)?[0] ?? 0;
                int start = JXCController.Calveto.Required.MakeWord(SendFrame.GetInitDatas(TestFrames.DataType.Data0Hi)?[0] ?? 0, SendFrame.GetInitDatas(TestFrames.DataType.Data0Lo)?[0] ?? 0);
                return (num > 1) ? $"Y{start:X2} - Y{start + num - 1:X2}" : $"Y{start:X2}";
            }
        }

        // Formattedデータ長
        public override string FormattedLength => $"{SendFrame.GetInitDatas(TestFrames.DataType.DataNum)?[0] ?? 0}byte";// Byte

        // フレームの定義初期値を設定
        protected override void InitFrameDefines()
        {
            // (8, 5) reply lengths, FC0F field names, and a name for the WriteValue rows.
            InitDataLength(8, 5);
            SendFrame.Data0Name = Properties.Resources.ModbusTextData0Fc0F ?? "";
            SendFrame.Data1Name = Properties.Resources.ModbusTextData1Fc0F ?? "";
            SendFrame.WriteValueName = Properties.Resources.ModbusTextDataFc0F + TestFrames.UniqueNoKey;
        }
        /// <summary>
        /// Builds the header, fixed data, one DataNum slot, defaultByteLength WriteValue slots and
        /// then the CRC: 2 + 4 + 1 + 1 + 2 = 10 slots. It runs from the base constructor, yet
        /// defaultByteLength is already 1 because field initializers run before base constructors.
        /// </summary>
        protected override void CreateFrameData()
        {
            var defines = new List<TestFrames.DataType>();
            defines.AddRange(headderDefines);
            defines.AddRange(dataDefines);
            defines.Add(TestFrames.DataType.DataNum);
            for (int i = 0; i < defaultByteLength; i++)
            {
                defines.Add(TestFrames.DataType.WriteValue);
            }
            defines.AddRange(crcDefines);
            SendFrame = new TestFrames(defines);
        }
        /// <summary>
        /// Data1Lo starts at defaultByteLength. A quantity of 1 gives ByteLength (1 + 7) &gt;&gt; 3
        /// = 1, which matches the single WriteValue slot.
        /// </summary>
        protected override void SetDefaultDatas()
        {
            SendFrame.EnableFrameDatas(TestFrames.DataType.Data0Hi, false);
            SendFrame.EnableFrameDatas(TestFrames.DataType.Data1Hi, false);
            SendFrame.SetInitData(TestFrames.DataType.Data1Lo, defaultByteLength);

            base.SetDefaultDatas();
        }
        // フレームのデータ長更新
        public override void ChangeFrameDataLength(int newLength)
        {
            // Calls the WriteValue row update instead of the base word-row update, passing
            // FixedHeaderLength 7 because DataNum sits before the values.
            SendFrame.UpdateEditWriteValueRow(FixedHeaderLength, newLength);
        }
    }
}
