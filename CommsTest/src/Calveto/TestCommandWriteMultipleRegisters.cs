/*
 * Builds a Modbus write-multiple-registers test frame laid out as the header rows, the data rows,
 * one byte-count row, one Hi/Lo pair per register value and the CRC rows. Data0 Hi/Lo hold the
 * start register and Data1 Lo holds the register count, which the display properties read back
 * from the committed Frames. ByteLength instead reads the edit copy, so it follows the count while
 * it is being edited.
 */
using ActController2.Serial.Protocol;
using Mac;
using System.Collections.Generic;
using static CommsTest.Calveto.TestFrames;
using JXCController.Calveto;

namespace CommsTest.Calveto
{
    /// <summary>
    /// 複数レジスタ書込(FC10)テストコマンドクラス
    /// </summary>
    [System.Serializable]
    public class TestCommandWriteMultipleRegisters : TestCommand
    {
        /// <summary>
        /// 既定のOut Wordの長さ
        /// </summary>
        private readonly byte defaultWordLength = 1;

        /// <summary>
        /// 固定のヘッダー長
        /// </summary>
        protected override int FixedHeaderLength
        {
            // Counts every row before the first write value, including the byte-count row, so it
            // is the index where write-value rows start in the frame from CreateFrameData.
            get { return headderDefines.Count + dataDefines.Count + 1; }
        }

        /// <summary>
        /// Write Value位置
        /// </summary>
        public override string FormattedAddress
        {
            get
            {
                int length = SendFrame.GetInitDatas(DataType.Data1Lo)?[0] ?? 0;
                int hi = SendFrame.GetInitDatas(DataType.Data0Hi)?[0] ?? 0;
                int lo = SendFrame.GetInitDatas(DataType.Data0Lo)?[0] ?? 0;
                int writeAddress = Required.MakeWord((byte)hi, (byte)lo);
                // Shows a range when more than one register is written: address 0x1000 with count
                // 3 gives "D1000 - D1002", while a count of 0 or 1 gives just "D1000".
                return length > 1 ? $"D{writeAddress.ToString("X4")} - D{(writeAddress + length - 1).ToString("X4")}" : $"D{writeAddress.ToString("X4")}";
            }
        }

        /// <summary>
        /// Write Valueのデータ長(Byte)
        /// </summary>
        public override string FormattedLength
        {
            get
            {
                byte length = SendFrame.GetInitDatas(DataType.DataNum)?[0] ?? 0;
                return length.ToString() + "byte";
            }
        }

        /// <summary>
        /// 機能名
        /// </summary>
        public override string CommandName
        {
            get { return "Write Multiple Registers"; }
        }

        /// <summary>
        /// 機能コード
        /// </summary>
        public override JxcSerialProtocol.FunctionCode FunctionCode
        {
            get { return JxcSerialProtocol.FunctionCode.WriteMultipleRegisters; }
        }

        /// <summary>
        /// 送信データ(Byte)長
        /// </summary>
        public override int ByteLength
        {
            get
            {
                //データ数取得
                int? dataNum = SendFrame.GetEditDatas(DataType.Data1Lo)?[0];

                //データ数をByteに変換
                int? byteLength = dataNum != null ? dataNum << 1 : null;

                // Each register is two bytes, so the edit count is shifted left once: 3 registers
                // give 6.
                return byteLength ?? 0;
            }
        }

        /// <summary>
        /// フレーム定義初期化
        /// </summary>
        protected override void InitFrameDefines()
        {
            //フレーム数初期化
            InitDataLength(8, 5);

            //フレーム名称初期化
            SendFrame.Data0Name = Properties.Resources.ModbusTextData0Fc10 ?? "";
            SendFrame.Data1Name = Properties.Resources.ModbusTextData1Fc10 ?? "";
            // Hi and Lo rows of one word share a number, because titles advance the counter only
            // after a WriteValueLo row: Word1, Word1, Word2, Word2.
            SendFrame.WriteValueName = $"Word{UniqueNoKey}";
        }

        /// <summary>
        /// フレーム作成
        /// </summary>
        protected override void CreateFrameData()
        {
            List<DataType> frameDefines = new List<DataType>();
            frameDefines.AddRange(headderDefines);
            frameDefines.AddRange(dataDefines);
            frameDefines.Add(DataType.DataNum);
            //Write ValueをWord単位で追加
            for (int i = 0; i < defaultWordLength; i++)
            {
                //Word Hi/Word Loを追加
                frameDefines.AddRange(new List<DataType> { DataType.WriteValueHi, DataType.WriteValueLo });
            }
            // CRC rows must come last, because the checksum is computed over every row except the
            // final two.
            frameDefines.AddRange(crcDefines);
            SendFrame = new TestFrames(frameDefines);
        }

        /// <summary>
        /// 初期テストフレームデータセット
        /// </summary>
        protected override void SetDefaultDatas()
        {
            //Data1 Hi維持
            SendFrame.EnableFrameDatas(DataType.Data1Hi, false);

            //Data1 Lo
            SendFrame.SetInitData(DataType.Data1Lo, defaultWordLength);

            // The count is seeded as 1 to match the single word pair from CreateFrameData; Data1
            // Hi is only flagged disabled and its byte stays in the frame.
            base.SetDefaultDatas();
        }
    }
}
