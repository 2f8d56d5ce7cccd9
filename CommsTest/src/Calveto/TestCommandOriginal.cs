/*
 * Defines a raw test command that sends bare data bytes, with no Modbus header or checksum.
 * CreateFrameData builds a frame of a single WriteValue row, and the checksum and default-data
 * hooks are left empty. FormattedData shows the committed bytes as space-separated hex.
 * ChangeFrameDataLength resizes only the WriteValue rows of the edit copy.
 */
using ActController2.Serial.Protocol;
using Mac;
using System.Collections.Generic;
using static CommsTest.Calveto.TestFrames;

namespace CommsTest.Calveto
{
    /// <summary>
    /// 通信テストコマンド(オリジナル)クラス
    /// </summary>
    [System.Serializable]
    public class TestCommandOriginal : TestCommand
    {
        /// <summary>
        /// 既定のデータ数
        /// </summary>
        readonly int defaultLength = 1;

        /// <summary>
        /// Modbusでの固定長ヘッダー(ヘッダー無し)
        /// </summary>
        protected override int FixedHeaderLength
        {
            // Zero means resized WriteValue rows are inserted from index 0 of the edit frames,
            // since the frame holds nothing else.
            get { return 0; }
        }

        /// <summary>
        /// 機能名
        /// </summary>
        public override string CommandName
        {
            get { return "Original"; }
        }

        /// <summary>
        /// 送信データ
        /// </summary>
        public override string FormattedData
        {
            // Reads the committed Frames, so edits appear here only after UpdateOriginalFrame
            // copies them back; disabled rows are included.
            get { return ListAccess.ListToHexString(SendFrame.GetOriginDatas(), " "); }
        }

        /// <summary>
        /// フレーム定義初期化
        /// </summary>
        protected override void InitFrameDefines()
        {
            base.InitFrameDefines();

            //フレーム名称初期化
            SendFrame.Data0Name = "Data";
            SendFrame.Data1Name = "Data";
            // The {n} key stays in the name so row titles can swap in a 1-based number per value
            // row, giving Data1, Data2 and so on.
            SendFrame.WriteValueName = $"Data{UniqueNoKey}";
        }

        /// <summary>
        /// フレーム作成
        /// </summary>
        protected override void CreateFrameData()
        {
            List<DataType> frameDefines = new List<DataType>();

            //デフォルト長のWriteValueを追加
            for (int i = 0; i < defaultLength; i++)
            {
                frameDefines.Add(DataType.WriteValue);
            }

            SendFrame = new TestFrames(frameDefines);
        }

        /// <summary>
        /// チェックサム設定(Modbus)
        /// ※ OriginalはModbusで無いため、処理無し
        /// </summary>
        protected override void SetInitCheckSum()
        {
        }

        /// <summary>
        /// チェックサム設定(Modbus)
        /// ※ OriginalはModbusで無いため、処理無し
        /// </summary>
        public override void SetEditCheckSum()
        {
        }

        /// <summary>
        /// 初期テストフレームデータセット
        /// </summary>
        protected override void SetDefaultDatas()
        {
        }

        /// <summary>
        /// Write Valueのデータ長を変更する
        /// </summary>
        /// <param name="newLength">新行数</param>
        public override void ChangeFrameDataLength(int newLength)
        {
            // Every WriteValue row is removed and newLength rows are inserted at index 0, reusing
            // old values by position: going from 3 rows to 5 keeps the three bytes and adds two
            // rows of 00.
            SendFrame.UpdateEditWriteValueRow(FixedHeaderLength, newLength);
        }
    }
}
