/*
 * Holds a test frame as a list of byte rows and keeps two copies of it: Frames, the committed data
 * that is serialized, and EditFrames, a deep copy made by InitEditFrame for editing and copied
 * back by UpdateOriginalFrame. Each TestFrame row stores its byte as DecValue with cached hex and
 * character text, a DataType role, its index in No and display labels. Rows are located by
 * DataType, and every setter updates value, hex and character together; word setters spread a
 * 16-bit value over two adjacent rows. The write-value rows of the edit copy can be removed and
 * reinserted at a new length, and a Modbus CRC-16 of all but the last two rows fills the CRC rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using static CommsTest.Calveto.TestFrames;

namespace CommsTest.Calveto
{
    /// <summary>
    /// テストフレームクラス
    /// </summary>
    [Serializable]
    public class TestFrame
    {
        /// <summary>
        /// Hex and character text are not serialized; after loading from XML they sit at their
        /// defaults while DecValue is restored, until a copy or setter rebuilds them from DecValue.
        /// </summary>
        [XmlIgnore]
        public string HexValue { get; set; } = "00";
        [XmlIgnore]
        public string AsciiValue { get; set; } = "";
        /// <summary>
        /// Only a flag: disabled rows still contribute their byte to GetDatas and to the CRC.
        /// </summary>
        public bool Enable { get; set; } = true;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TestFrame()
        {
        }

        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        public TestFrame(TestFrame baseFrame)
        {
            // Hex and character text are recomputed from DecValue rather than copied, so copies
            // are consistent even when the source came from XML; DecValue 65 gives "41" and "A".
            No = baseFrame.No;
            DecValue = baseFrame.DecValue;
            HexValue = DecValue.ToString("X2");
            AsciiValue = ((char)DecValue).ToString();
            DataType = baseFrame.DataType;
            Enable = baseFrame.Enable;
            Name = baseFrame.Name;
            Info = baseFrame.Info;
        }

        /// <summary>
        /// No(配列の添え字)
        /// </summary>
        public uint No { get; set; }

        /// <summary>
        /// 10進数値
        /// </summary>
        public uint DecValue { get; set; }

        /// <summary>
        /// データ定義
        /// </summary>
        public DataType DataType { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 情報
        /// </summary>
        public string Info { get; set; }

    }

    /// <summary>
    /// テストフレーム一覧クラス
    /// </summary>
    [Serializable]
    public class TestFrames
    {
        /// <summary>
        /// Write Value一意の番号
        /// </summary>
        public static readonly string UniqueNoKey = "{n}";

        /// <summary>
        /// テストフレームデータ定義
        /// </summary>
        public enum DataType
        {
            /// <summary>
            /// None has no entry in RowName or RowInfo; InsertEditDataRow uses it to mean there is
            /// no Lo type.
            /// </summary>
            None,
            SlaveId,
            FunctionCode,
            Data0Hi,
            Data0Lo,
            Data1Hi,
            Data1Lo,
            DataNum,
            /// <summary>
            /// WriteValue is a single-byte value row; WriteValueHi and WriteValueLo together form
            /// one 16-bit word.
            /// </summary>
            WriteValue,
            WriteValueHi,
            WriteValueLo,
            /// <summary>
            /// The CRC is written starting at the first CrcLo row, with its low byte there and its
            /// high byte in the next row, so a frame must place CrcLo directly before CrcHi.
            /// </summary>
            CrcHi,
            CrcLo,
        }

        /// <summary>
        /// Data0,Data1の名称
        /// </summary>
        [XmlIgnore]
        public string Data0Name { get; set; }

        /// <summary>
        /// Data0,Data1の名称
        /// </summary>
        [XmlIgnore]
        public string Data1Name { get; set; }

        /// <summary>
        /// Write Valueのフレーム名称
        /// </summary>
        public string WriteValueName { get; set; }

        /// <summary>
        /// 変更フレーム数
        /// </summary>
        public int EditCount { get { return EditFrames.Count; } }

        /// <summary>
        /// フレーム
        /// </summary>
        public List<TestFrame> Frames { get; set; }

        /// <summary>
        /// 編集用フレーム
        /// </summary>
        [XmlIgnore]
        public List<TestFrame> EditFrames { get; set; }

        /// <summary>
        /// DataTypeに対する行数名称
        /// </summary>
        private Dictionary<DataType, string> RowName
        {
            get
            {
                // A new dictionary is built on each read, and InitFrameTitles and
                // InsertEditDataRow read it once per row; looking up a type without an entry, such
                // as None, throws KeyNotFoundException.
                return new Dictionary<DataType, string>
                {
                    { DataType.SlaveId, "Address" },
                    { DataType.FunctionCode, "Function" },
                    { DataType.Data0Hi, "Data" },
                    { DataType.Data0Lo, "Data" },
                    { DataType.Data1Hi, "Data" },
                    { DataType.Data1Lo, "Data" },
                    { DataType.DataNum, "Data" },
                    { DataType.WriteValue, "Data" },
					{ DataType.WriteValueHi, "Data" },
					{ DataType.WriteValueLo, "Data" },
					{ DataType.CrcHi, $"{Properties.Resources.ModbusTextChecksum} ({Properties.Resources.ModbusTextHi})" },
                    { DataType.CrcLo, $"{Properties.Resources.ModbusTextChecksum} ({Properties.Resources.ModbusTextLo})" },
                };
            }
        }

        /// <summary>
        /// DataTypeに対する行説明文
        /// </summary>
        private Dictionary<DataType, string> RowInfo
        {
            get
            {
                // Reads Data0Name, Data1Name and WriteValueName at every access, so the labels
                // reflect names set after construction; the {n} key inside WriteValueName is
                // replaced by the caller.
                return new Dictionary<DataType, string>
                {
                    { DataType.SlaveId, "Address" },
                    { DataType.FunctionCode, "Function" },
                    { DataType.Data0Hi, $"{Data0Name} ({Properties.Resources.ModbusTextHi})" },
                    { DataType.Data0Lo, $"{Data0Name} ({Properties.Resources.ModbusTextLo})" },
                    { DataType.Data1Hi, $"{Data1Name} ({Properties.Resources.ModbusTextHi})" },
                    { DataType.Data1Lo, $"{Data1Name} ({Properties.Resources.ModbusTextLo})" },
                    { DataType.DataNum,Properties.Resources.ModbusTextByteCount ?? ""},
                    { DataType.WriteValue, WriteValueName ?? ""},
					{ DataType.WriteValueHi, $"{WriteValueName} ({Properties.Resources.ModbusTextHi})" },
					{ DataType.WriteValueLo, $"{WriteValueName} ({Properties.Resources.ModbusTextLo})" },
					{ DataType.CrcHi, $"{Properties.Resources.ModbusTextChecksum} ({Properties.Resources.ModbusTextHi})" },
                    { DataType.CrcLo, $"{Properties.Resources.ModbusTextChecksum} ({Properties.Resources.ModbusTextLo})" },
                };
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TestFrames()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TestFrames(List<DataType> datas)
        {
            //フレーム数初期化
            InitFrameDatas(datas);
        }

        /// <summary>
        /// フレーム数初期化
        /// </summary>
        /// <param name="datas"></param>
        private void InitFrameDatas(List<DataType> datas)
        {
            // Creates one row per listed type in the same order, with No equal to its index and
            // the value 0.
            int len = datas.Count;
            Frames = new List<TestFrame>(len);
            for (int i = 0; i < len; i++)
            {
                Frames.Add(new TestFrame());
                Frames[i].DataType = datas[i];
                Frames[i].No = (uint)i;
            }
        }

        /// <summary>
        /// テストフレームデータ有効設定
        /// </summary>
        /// <param name="dataType">テストフレームデータファイル定義</param>
        /// <param name="enable">有効フラグ</param>
        public void EnableFrameDatas(DataType dataType, bool enable)
        {
            // Searches the committed Frames only and sets the flag on every row of that type; no
            // match changes nothing.
            List<int> posList = GetDataPos(Frames, dataType);

            foreach (var pos in posList)
            {
                EnableFrameDatas(pos, enable);
            }
        }

        /// <summary>
        /// テストフレームデータ有効設定
        /// </summary>
        /// <param name="index">対象のデータ番号</param>
        /// <param name="enable">有効フラグ</param>
        public void EnableFrameDatas(int index, bool enable)
        {
            // The index is not checked, so a value outside Frames throws
            // ArgumentOutOfRangeException.
            Frames[index].Enable = enable;
        }

        /// <summary>
        /// 編集用フレームデータ初期化
        /// </summary>
        public void InitEditFrame()
        {
            // With no Frames the edit copy is left as it was; otherwise each row is copied so
            // edits never touch the committed rows.
            if (Frames != null)
            {
                EditFrames = new List<TestFrame>(Frames.Count);

                foreach (var frame in Frames)
                {
                    EditFrames.Add(new TestFrame(frame));
                }
            }
        }

        /// <summary>
        /// 原データ更新(UIを編集データで更新する)
        /// </summary>
        public void UpdateOriginalFrame()
        {
            // Copies again rather than sharing, so later edits to EditFrames do not leak into
            // Frames; EditFrames must already exist.
            Frames = new List<TestFrame>(EditFrames.Count);
            foreach (var frame in EditFrames)
            {
                Frames.Add(new TestFrame(frame));
            }
        }

        /// <summary>
        /// UIのフレーム名称部を初期化する
        /// </summary>
        public void InitFrameTitles()
        {
            // count numbers the write values: it advances after each WriteValue or WriteValueLo
            // row, so a Hi row and the following Lo row share a number, e.g. Hi, Lo, Hi, Lo give
            // 1, 1, 2, 2.
            int count = 0;
            for (int i = 0; i < Frames.Count; i++)
            {
                Frames[i].Name = RowName[Frames[i].DataType].ToString().Replace(UniqueNoKey, (count + 1).ToString());
                Frames[i].Info = RowInfo[Frames[i].DataType].ToString().Replace(UniqueNoKey, (count + 1).ToString());

                if (Frames[i].DataType == DataType.WriteValue || Frames[i].DataType == DataType.WriteValueLo)
                {
                    count++;
                }
            }
        }

        /// <summary>
        /// 原データ取得(送信データを返す)
        /// </summary>
        /// <returns></returns>
        public List<byte> GetOriginDatas()
        {
            // Returns the byte of every committed row in order, disabled rows included.
            return GetDatas(Frames);
        }

        /// <summary>
        /// 編集データ取得(送信データを返す)
        /// </summary>
        /// <returns></returns>
        public List<byte> GetEditDatas()
        {
            return GetDatas(EditFrames);
        }

        /// <summary>
        /// フレームデータをバイト列に変換する
        /// </summary>
        /// <param name="baseFrames">ベースデータフレーム</param>
        /// <returns></returns>
        private List<byte> GetDatas(List<TestFrame> baseFrames)
        {
            List<byte> datas = new List<byte>();
            foreach (var frame in baseFrames)
            {
                // The cast keeps only the low 8 bits, so a DecValue of 0x1FF is sent as 0xFF.
                datas.Add((byte)frame.DecValue);
            }
            return datas;
        }

        /// <summary>
        /// CheckSumを原データに設定
        /// </summary>
        public void SetInitCrc()
        {
            // Checksums every row except the last two and writes the result at the first CrcLo
            // row; Frames needs at least two rows, or GetRange throws.
            SetInitWordData(DataType.CrcLo, (short)GetCrc16(Frames.GetRange(0, Frames.Count - 2)));
        }

        /// <summary>
        /// CheckSumを編集データに設定
        /// </summary>
        public void SetEditCrc()
        {
            // Same as SetInitCrc on the edit copy; since the checksum covers all leading rows, it
            // goes stale after any row insert or value change until this runs again.
            SetEditWordData(DataType.CrcLo, (short)GetCrc16(EditFrames.GetRange(0, EditFrames.Count - 2)));
        }

        /// <summary>
        /// Wordデータを原データに設定
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="value"></param>
        public void SetInitWordData(DataType dataType, short value)
        {
            SetWordData(Frames, dataType, value);
        }

        /// <summary>
        /// Wordデータを変更データに設定
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="value"></param>
        public void SetEditWordData(DataType dataType, short value)
        {
            SetWordData(EditFrames, dataType, value);
        }

        /// <summary>
        /// フレームデータにWord値をセットする
        /// </summary>
        /// <param name="baseFrames">ベースデータフレーム</param>
        /// <param name="dataType">行の種別</param>
        /// <param name="value">Word値</param>
        private void SetWordData(List<TestFrame> baseFrames, DataType dataType, short value)
        {
            // Only the first row of the given type is used; the word occupies that row and the
            // next one.
            List<int> posList = GetDataPos(baseFrames, dataType);

            // No matching row leaves the frames unchanged without any signal.
            if (posList?.Count > 0)
            {
                SetWordData(baseFrames, posList[0], value);
            }
        }

        /// <summary>
        /// フレームデータにWord値をセットする
        /// </summary>
        /// <param name="baseFrames">ベースデータフレーム</param>
        /// <param name="startPos">位置のインデックス</param>
        /// <param name="value">Word値</param>
        public void SetWordData(List<TestFrame> baseFrames, int startPos, short value)
        {
            byte hi = JXCController.Calveto.Required.HiByte(value);
            byte lo = JXCController.Calveto.Required.LoByte(value);

            //Word Hiの位置ならHi値から化ければそのまま、Lo値は1つ下へ
            if (baseFrames[startPos].DataType == DataType.Data0Hi ||
                baseFrames[startPos].DataType == DataType.Data1Hi || 
                baseFrames[startPos].DataType == DataType.WriteValueHi ||
                baseFrames[startPos].DataType == DataType.CrcHi)
            {
                // A Hi-type start row takes the high byte and the next row the low byte, so Data
                // and write-value words are stored high byte first.
                baseFrames[startPos].DecValue = hi;
                baseFrames[startPos + 1].DecValue = lo;
                baseFrames[startPos].HexValue = hi.ToString("X2");
                baseFrames[startPos + 1].HexValue = lo.ToString("X2");
                baseFrames[startPos].AsciiValue = ((char)hi).ToString();
                baseFrames[startPos + 1].AsciiValue = ((char)lo).ToString();
            }
            //Word Loの位置ならLo値から化ければそのまま、Hi値は1つ上へ
            else
            {
                // Any other start type, such as CrcLo, takes the low byte first and puts the high
                // byte in the following row; startPos + 1 must exist.
                baseFrames[startPos].DecValue = lo;
                baseFrames[startPos + 1].DecValue = hi;
                baseFrames[startPos].HexValue = lo.ToString("X2");
                baseFrames[startPos + 1].HexValue = hi.ToString("X2");
                baseFrames[startPos].AsciiValue = ((char)lo).ToString();
                baseFrames[startPos + 1].AsciiValue = ((char)hi).ToString();
            }
        }

        /// <summary>
        /// Dataを原データに設定
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="value"></param>
        public bool SetInitData(DataType dataType, byte value)
        {
            return SetData(Frames, dataType, value);
        }

        /// <summary>
        /// Dataを変更データに設定
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="value"></param>
        public bool SetEditData(DataType dataType, byte value)
        {
            return SetData(EditFrames, dataType, value);
        }

        /// <summary>
        /// フレームデータに値をセットする
        /// </summary>
        /// <param name="baseFrames">ベースデータフレーム</param>
        /// <param name="dataType">行の種別</param>
        /// <param name="value">値</param>
        private bool SetData(List<TestFrame> baseFrames, DataType dataType, byte value)
        {
            List<int> posList = GetDataPos(baseFrames, dataType);
            // Starts false when no row matches, so the result is true only if at least one row of
            // the type exists; every matching row receives the same byte, unlike the word setter,
            // which writes only the first.
            bool setDatas = posList.Count > 0;

            foreach (int pos in posList)
            {
                setDatas &= SetData(baseFrames, pos, value);
            }
            return setDatas;
        }

        /// <summary>
        /// 変更データにデータをセットする
        /// </summary>
        /// <param name="index">データ番号</param>
        /// <param name="value"></param>
        public bool SetEditData(int index, byte value)
        {
            // Writes by position in the edit copy; an index at or past the end returns false
            // instead of throwing.
            return SetData(EditFrames, index, value);
        }

        /// <summary>
        /// フレームデータに値をセットする
        /// </summary>
        /// <param name="baseFrames">ベースデータフレーム</param>
        /// <param name="index">データ番号</param>
        /// <param name="value">値</param>
        private bool SetData(List<TestFrame> baseFrames, int index, byte value)
        {
            bool setDatas = false;
            if (baseFrames.Count > index)
            {
                setDatas = true;
                baseFrames[index].DecValue = value;
                baseFrames[index].HexValue = value.ToString("X2");
                baseFrames[index].AsciiValue = ((char)value).ToString();
            }
            return setDatas;
        }

        /// <summary>
        /// 原データから指定部分の値を取得する
        /// </summary>
        /// <param name="dataType"></param>
        public List<byte> GetInitDatas(DataType dataType)
        {
            // Returns the bytes of all rows of the type in order, or an empty list, never null,
            // when none match.
            return GetDatas(Frames, dataType);
        }

        /// <summary>
        /// 編集データから指定部分の値を取得する
        /// </summary>
        /// <param name="dataType"></param>
        public List<byte> GetEditDatas(DataType dataType)
        {
            return GetDatas(EditFrames, dataType);
        }

        /// <summary>
        /// フレームデータから指定部分の値を取得する
        /// </summary>
        /// <param name="baseFrames"></param>
        /// <param name="dataType"></param>
        /// <returns></returns>
        private List<byte> GetDatas(List<TestFrame> baseFrames, DataType dataType)
        {
            List<byte> datas = new List<byte>();

            for(int i=0;i<baseFrames.Count;i++)
            {
                if(baseFrames[i].DataType == dataType)
                {
                    datas.Add((byte)baseFrames[i].DecValue);
                }
            }

            return datas;
        }

        /// <summary>
        /// フレーム行の種類を元にリストの位置を取得する
        /// </summary>
        /// <param name="baseFrames"></param>
        /// <param name="dataType"></param>
        /// <returns></returns>
        private List<int> GetDataPos(List<TestFrame> baseFrames, DataType dataType)
        {
            // Returns matching indices in ascending order; removal code relies on that order to
            // delete from the back.
            List<int> posList = new List<int>();

            for (int i = 0; i < baseFrames.Count; i++)
            {
                if (baseFrames[i].DataType == dataType)
                {
                    posList.Add(i);
                }
            }

            return posList;
        }

        /// <summary>
        /// 編集用フレーム中のWrite ValueのWord行をセットする
        /// </summary>
        /// <param name="startPos"></param>
        /// <param name="count"></param>
        public void UpdateEditWriteWordValueRow(int startPos, int count)
        {
            // count is a number of rows, not words: rows alternate Hi and Lo starting with Hi, so
            // 4 rows make two words and an odd count leaves a trailing Hi.
            List<TestFrame> removeData = RemoveEditDataRow();
            InsertEditDataRow(startPos, count, DataType.WriteValueHi, DataType.WriteValueLo, removeData);
        }

        /// <summary>
        /// 編集用フレーム中のWrite ValueのWord行をまとめてセットする
        /// </summary>
        /// <param name="startPos"></param>
        /// <param name="count"></param>
        public void UpdateEditWriteValueRow(int startPos, int count)
        {
            // Same replacement with single-byte WriteValue rows, one per count.
            List<TestFrame> removeData = RemoveEditDataRow();
            InsertEditDataRow(startPos, count, DataType.WriteValue, DataType.None, removeData);
        }

        /// <summary>
        /// 編集用フレームに行を挿入する
        /// </summary>
        /// <param name="startPos">挿入開始位置</param>
        /// <param name="count">行数</param>
        /// <param name="dataTypeHi">挿入値のHi/データを入れる</param>
        /// <param name="dataTypeLo">挿入値のLo値を入れる(Lo値が無い場合はNoneを指定)</param>
        /// <param name="oldData">旧データ</param>
        private void InsertEditDataRow(int startPos, int count, DataType dataTypeHi, DataType dataTypeLo = DataType.None, List<TestFrame> oldData = null)
        {
            // isLo flips after every row when a Lo type is given, making the rows alternate; isNew
            // latches once old data runs out, so all later rows get fresh Info.
            bool isLo = false;
            bool isNew = false;
            for (int i = startPos; i < startPos + count; i++)
            {
                //データの挿入位置の値セット
                DataType dataType = dataTypeHi;

                //起点からoffset(行数)
                int offset = i - startPos;

                //Hi/Loが設定されていた場合、Loに切り替える
                if (isLo) dataType = dataTypeLo;

                //データ挿入
                EditFrames.Insert(i, new TestFrame());
                EditFrames[i].DataType = dataType;
                // No is set to the insert index here; rows after the block are renumbered at the
                // end.
                EditFrames[i].No = (uint)i;

                //既存の行データがない場合は新規な項目を追加する
                if (oldData?.Count > offset)
                {
                    // Old values are reused by position: old bytes 0x11, 0x22 with count 4 give
                    // 11, 22, 00, 00; copied rows also keep their old Info.
                    var decValue = oldData[offset].DecValue;
                    EditFrames[i].DecValue = decValue;
                    EditFrames[i].HexValue = decValue.ToString("X2");
                    EditFrames[i].AsciiValue = ((char)decValue).ToString();
                    EditFrames[i].Info = oldData[offset].Info;
                }
                else
                {
                    isNew = true;
                }

                //Wordの場合、Loの場合は行数が1/2
                if (dataTypeLo != DataType.None)
                {
                    // The old-data lookup above used the full offset; halving it now numbers
                    // words, so rows 0 and 1 get 1 and rows 2 and 3 get 2.
                    offset >>= 1;
                    isLo = !isLo;
                }

                if (isNew)
                {
                    // With WriteValueName "Word{n}", the fourth new Hi/Lo row (offset 3, halved to
                    // 1) gets Info starting with "Word2".
                    EditFrames[i].Info = RowInfo[dataType].ToString().Replace(UniqueNoKey, (offset + 1).ToString());
                }
                // Name is always rebuilt, even for rows whose value and Info came from old data.
                EditFrames[i].Name = RowName[dataType].ToString().Replace(UniqueNoKey, (offset + 1).ToString());
            }

            //以降のNoを振りなおす
            for (int i = startPos + count; i < EditFrames.Count; i++)
            {
                // Rows after the inserted block, such as the CRC rows, shifted position, so No is
                // realigned with the list index.
                EditFrames[i].No = (uint)i;
            }
        }

        /// <summary>
        /// 編集用フレームを複製する
        /// </summary>
        public List<TestFrame> DuplicateEditFrames()
        {
            // Deep copies, so the caller can keep a snapshot that later edits do not change.
            List<TestFrame> editFrames = new List<TestFrame>();

            foreach (var frame in EditFrames)
            {
                editFrames.Add(new TestFrame(frame));
            }

            return editFrames;
        }

        /// <summary>
        /// 編集用フレームから行を削除する
        /// </summary>
        public List<TestFrame> RemoveEditDataRow()
        {
            List<TestFrame> removeFrames = new List<TestFrame>();
            // Collects every WriteValue, WriteValueHi and WriteValueLo row in the edit copy,
            // wherever it sits.
            var posList = GetEditWriteDataPos();

            // Removing from the highest index down keeps the remaining positions valid during the
            // loop.
            posList.Reverse();

            foreach (var pos in posList)
            {
                removeFrames.Add(new TestFrame(EditFrames[pos]));
                EditFrames.RemoveAt(pos);
            }

            // Restores front-to-back order so InsertEditDataRow can match old rows by offset.
            removeFrames.Reverse();

            return removeFrames;
        }

        /// <summary>
        /// 変更用に登録した位置のリストを作成する
        /// </summary>
        /// <returns></returns>
        private List<int> GetEditWriteDataPos()
        {
            List<int> posList = new List<int>();

            for (int i = 0; i < EditFrames.Count; i++)
            {
                if (EditFrames[i].DataType == DataType.WriteValue ||
                    EditFrames[i].DataType == DataType.WriteValueHi ||
                    EditFrames[i].DataType == DataType.WriteValueLo)
                {
                    posList.Add(i);
                }
            }

            return posList;
        }

        /// <summary>
        /// CRC計算を行う
        /// </summary>
        public ushort GetCrc16(List<TestFrame> baseFrames)
        {
            // Modbus CRC-16: start at 0xFFFF and, per byte, shift right eight times, XORing 0xA001
            // on each carry; bytes 01 03 00 00 00 01 give 0x0A84, whose low byte 0x84 is sent
            // first.
            ushort crc = 0xffff;
            int len = baseFrames.Count();

            for (int i = 0; i < len; i++)
            {
                // Only the low 8 bits of each DecValue enter the checksum, matching what GetDatas
                // sends.
                crc ^= (byte)baseFrames[i].DecValue;
                for (int j = 0; j < 8; j++)
                {
                    bool carry = Convert.ToBoolean(crc & 1);
                    crc >>= 1;
                    if (carry)
                    {
                        crc ^= 0xa001;
                    }
                }
            }
            return crc;
        }
    }
}
