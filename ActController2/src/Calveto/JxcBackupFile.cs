/*
 * Turns a controller's parameter words and step words into comma-separated text rows, passes the
 * bytes through JxcCryptographic.Encrypt into a file, and reverses that path on read. On write,
 * WriteFileStream emits a header row, then ParamFileStream rows headed by a D-prefixed hex word
 * address, then StepFileStream rows in 16-word blocks, with step comments stored as UTF-8 behind
 * the [UTF-8] marker. On read, ConvertText restores those comments and FileStream splits rows and
 * cells. GetParamDatas and GetStepDatas then cut the table at the first blank row after the
 * parameters. ReadParameter writes at the addresses named in the file, while the step readers
 * count addresses up from 1024.
 */
using System;

using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

using JXCController;
using Mac;
using JXCController.Calveto;

namespace ActController2.Calveto
{
    /// <summary>
    /// バックアップファイルの入出力（パラメータ・ステップデータ）を行うクラス
    /// </summary>
    public class JxcBackupFile : IJxcBackupFileInterface
    {
        /// <summary>
        /// Printed as three digits after BackupDataV in the header, so 4 gives BackupDataV004; the
        /// read path does not compare it with anything.
        /// </summary>
        private const int fileVersion = 4;                  // ファイルバージョン


        /// <summary>
        /// Utf encode変換の結果反映のための文字列
        /// </summary>
        private const string utf8ConvertFlg = "[UTF-8]";


        /// <summary>
        /// アプリケーションのバージョン
        /// </summary>
        private double AppliVersion
        {
            get
            {
                Assembly myAssembly = Assembly.GetExecutingAssembly();
                return double.Parse(string.Format("{0}.{1}{2}{3}", myAssembly.GetName().Version.Major, myAssembly.GetName().Version.Minor, myAssembly.GetName().Version.Build, myAssembly.GetName().Version.Revision), CultureInfo.InvariantCulture);
            }
        }


        /// <summary>
        /// タイトル・ファイルデータカラム番号 定義
        /// </summary>
        public enum BackupFileColumn
        {
            /// <summary>
            /// Wアドレスまたはインデックスカラム
            /// </summary>
            WAddressOrIndex = 0,

            /// <summary>
            /// 名称カラム
            /// </summary>
            Name = 1,

            /// <summary>
            /// 値カラム
            /// </summary>
            Value = 2
        }

        /// <summary>
        /// コントローラのパラメータ・ステップデータをファイルへ出力
        /// </summary>
        /// <param name="filePath">ファイル出力のパスです。</param>
        /// <param name="controller">スレーブコントローラデータです。</param>
        public void Write(string filePath, JxcController controller)
        {
            // ファイル出力
            File.WriteAllBytes(filePath, JxcCryptographic.Encrypt(WriteFileStream(controller)).ToArray());
        }

        // 本体ファイル情報取得
        private List<byte> WriteFileStream(JxcController controller)
        {
            // Rows are appended in file order: one ASCII header row (format tag, controller
            // version divided by 100 so 123 prints as 1.23, application version, current local
            // time, backup name), then the parameter section, then the step section.
            List<byte> stream = new List<byte>();

            // ファイルヘッダ
            stream.AddRange(Encoding.ASCII.GetBytes(
                string.Format("BackupDataV{0:000},", fileVersion) +
                string.Format("{0:0.00},", (float)controller.Status.ControllerVersion / 100.0f) + // Base_Firmware_version
                string.Format("{0:0.00},", AppliVersion) + // Apply_version
                string.Format("{0:yyyy/MM/dd HH:mm:ss},", DateTime.Now) + //Apply_datetime
                controller.BackupControllerName +
                "\r\n").ToList()
                );

            //パラメータ出力処理
            stream.AddRange(ParamFileStream(controller));

            //ステップ出力処理
            stream.AddRange(StepFileStream(controller));


            // Returned as plain bytes; Write hands the whole list to JxcCryptographic.Encrypt in
            // one call.
            return stream;
        }

        /// <summary>
        /// コントローラのパラメータファイルまたはステップデータファイルからパラメータとステップデータを読込
        /// </summary>
        /// <param name="filePath">ファイル出力のパスです。</param>
        /// <param name="controller">スレーブコントローラデータです</param>
        /// <param name="isParamRead">パラメータの読込有無です。</param>
        /// <param name="isStepRead">ステップデータの読込有無です。</param>
        public void Read(string filePath, JxcController controller, bool isParamRead = true, bool isStepRead = true)
        {
            // Decrypts the whole file, restores UTF-8 step comments and splits it into rows of
            // cells; both sections are later taken from this one table.
            List<List<string>> fileDatas = ConvertByteToText(JxcCryptographic.Decrypt(File.ReadAllBytes(filePath).ToList()));

            // パラメータデータ送信処理
            if (isParamRead)
            {
                // Each section finds its own rows in fileDatas, so running one, both or neither
                // does not change which rows the other uses.
                ReadParameter(fileDatas, controller);
            }

            // ステップデータ送信処理
            if (isStepRead)
            {
                // Step words are always placed starting at word 1024, whatever ReadParameter
                // wrote.
                ReadStepData(fileDatas, controller);
            }
        }

        /// <summary>
        /// Text pipeline shared by Read and ReadStepDataFile. Marker decoding must run before row
        /// and cell splitting, because it works on byte offsets that splitting would lose.
        /// </summary>
        private List<List<string>> ConvertByteToText(List<byte> origDatas)
        {
            return FileStream(ConvertText(utf8ConvertFlg, origDatas));
        }

        /// <summary>
        /// Utf8Encode 設定値 Byte変換
        /// </summary>
        /// <param name="convertFlg">変換指定文字列</param>
        /// <param name="origDatas">Encode対象のストリーム</param>
        /// <returns>変換後 Encode対象のストリーム</returns>
        private string ConvertText(string convertFlg, List<byte> origDatas)
        {
            // ASCII decoding maps every byte to exactly one character, turning non-ASCII bytes
            // into '?', so before any replacement a character index equals a byte index into
            // origDatas.
            string streamStr = Encoding.ASCII.GetString(origDatas.ToArray());
            // Search position in the current, partly converted string.
            int findIndex = 0;
            // How much shorter streamStr has become than origDatas; adding it to a string index
            // after earlier replacements gives the matching byte offset in origDatas.
            int lengthDiff = 0;

            // Each pass converts one marker; the loop ends once IndexOf returns -1.
            while (findIndex >= 0)
            {
                try
                {
                    findIndex = streamStr.IndexOf(convertFlg, findIndex);
                    if (findIndex >= 0)
                    {
                        // Moves past the marker so findIndex points at the first byte of the UTF-8
                        // text.
                        findIndex = findIndex + convertFlg.Length;

                        // The text ends at the next comma, which in a step row separates the
                        // comment cell from the word-offset cell. A comma inside the comment
                        // therefore ends the span at that point. UTF-8 multi-byte sequences
                        // contain no comma bytes, so they cannot end it.
                        int returnIndex = streamStr.IndexOf(",", findIndex);
                        if (returnIndex < 0)
                        {
                            // Without a later comma the span runs to the end of the string.
                            returnIndex = streamStr.Length;
                        }

                        // Decodes the original bytes, not the '?' characters. The span is
                        // returnIndex - findIndex bytes long and starts at findIndex + lengthDiff
                        // in origDatas.
                        string str = Encoding.UTF8.GetString(origDatas.GetRange(findIndex + lengthDiff, returnIndex - findIndex).ToArray());

                        string retStr;
                        // Splices out the marker and the '?' span and inserts the decoded text.
                        // The else branch handles a span that reaches the end of the string, where
                        // there is no tail to append.
                        if (streamStr.Length - returnIndex > 0)
                        {
                            retStr =
                                streamStr.Substring(0, findIndex - convertFlg.Length) +
                                str +
                                streamStr.Substring(returnIndex, streamStr.Length - returnIndex);
                        }
                        else
                        {
                            retStr =
                                streamStr.Substring(0, findIndex - convertFlg.Length) +
                                str;
                        }

                        // The shrink from this pass is the marker length plus the byte span minus
                        // the decoded length. Example: marker at 5, six bytes decoding to two
                        // characters, so findIndex is 12 and returnIndex is 18. lengthDiff grows
                        // by 18 - 5 - 2 = 11. The comma that sat at 18 now sits at 7, and 7 + 11 =
                        // 18 in origDatas.
                        lengthDiff = lengthDiff + returnIndex - (findIndex - convertFlg.Length) - str.Length;

                        streamStr = retStr;
                    }
                }
                catch (Exception e)
                {
                }
            }

            // Every marker is removed and its text decoded; rows without a marker pass through as
            // ASCII.
            return streamStr;
        }

        /// <summary>
        /// コントローラのパラメータをファイルから読込
        /// </summary>
        /// <param name="filePath">ファイル出力のパスです。</param>
        /// <param name="controller">スレーブコントローラデータです</param>
        public void ReadParameterFile(string filePath, JxcController controller)
        {
            // Parameters only; the step section of the same file is not applied.
            Read(filePath, controller, true, false);
        }

        /// <summary>
        /// コントローラのステップデータをファイルから読込
        /// </summary>
        /// <param name="filePath">ファイル出力のパスです。</param>
        /// <param name="editBuffer">ステップデータ編集バッファ</param>
        public void ReadStepDataFile(string filePath, object editBuffer)
        {
            // Dispatches on the runtime type. A controller gets the steps through Read and
            // ReadStepData, and a StepDataDefine through ReadStepFile. Any other object, including
            // null, matches neither test, so the file is not read.
            if (editBuffer is JxcController)
            {
                // Steps only; parameter rows in the file are left alone.
                Read(filePath, (JxcController)editBuffer, false, true);
            }
            else if (editBuffer is StepDataDefine)
            {
                // Same decrypt and text conversion as Read, repeated here because Read only
                // targets a JxcController.
                List<List<string>> fileDatas = ConvertByteToText(JxcCryptographic.Decrypt(File.ReadAllBytes(filePath).ToList()));
                // The steps go into the StepDataDefine object, not to a controller.
                ReadStepFile(fileDatas, (StepDataDefine)editBuffer);
            }
        }

        /// <summary>
        /// Same walk as ReadStepData, but words go to the edit buffer's LimitRefBuffer and comments
        /// to StepList. It returns the number of step rows seen, not the number of words written.
        /// </summary>
        private int ReadStepFile(List<List<string>> fileDatas, StepDataDefine stepData)
        {

            // Base of the step area. GetStepNWord writes step n at word 1024 + 16·n, and the loop
            // stops at 2048, which leaves room for 64 blocks of 16 words.
            uint wAddress = 1024;
            int rowIndex = 0;

            // Rows from the first blank line after the parameter section to the end of the file.
            List<List<string>> sendDatas = GetStepDatas(fileDatas);

            // Any exception ends the loop quietly; words already placed in the buffer stay there.
            try
            {
                // Stops at whichever runs out first, the address range or the rows.
                while (wAddress < 2048 && rowIndex < sendDatas.Count)
                {
                    List<byte> values = new List<byte>();
                    int plusIndex = 1;

                    // Blank lines and the StepData title count as empty and are stepped over one
                    // row at a time without moving wAddress.
                    if (!IsRowEmpty(sendDatas[rowIndex]))
                    {
                        // Only a row at word offset 0 is followed by the offset 1 row, whose
                        // second cell is "1". Its first cell is the comment, with the marker
                        // already removed by ConvertText, or an empty string when none was
                        // written. Example: step 2 starts at 1056, and (1056 - 1024) >> 4 = 2.
                        if (sendDatas[rowIndex + 1][(int)BackupFileColumn.Name] == "1")
                        {
                            stepData.StepList[(int)((wAddress - 1024) >> 4)].EditComment = sendDatas[rowIndex + 1][(int)BackupFileColumn.WAddressOrIndex];
                        }

                        // 取得データをバッファに設定
                        plusIndex = GetStepValues(rowIndex, sendDatas, out values);
                        // Bytes to words: two bytes give 1, and the four bytes of a 32-bit value
                        // give 2.
                        uint length = (uint)(values.Count >> 1);

                        stepData.LimitRefBuffer.Write(wAddress, length, values);

                        // Addresses come from this running count, not from the file's offset
                        // column. A missing or extra row therefore shifts every later word.
                        wAddress += length;
                    }

                    // 1 for a single-word row or a skipped row, 2 when a dashed continuation row
                    // was consumed with it.
                    rowIndex += plusIndex;
                }
            }
            catch (Exception e)
            {
            }

            // Counts all step rows, including blank and title rows; the callers here discard it.
            return sendDatas.Count;
        }

        /// <summary>
        /// Applies the parameter section. Each row with a hex address in its first cell is written
        /// at that address, so unlike the step readers the rows need not be contiguous.
        /// </summary>
        private int ReadParameter(List<List<string>> fileDatas, JxcController controller)
        {
            uint wAddress = 0x00;
            int rowIndex = 0;

            // Only the parameter section is scanned, so step rows, whose first cell can hold a
            // step number such as "3", are never mistaken for addresses.
            List<List<string>> sendDatas = GetParamDatas(fileDatas);

            // Any exception stops the remaining rows; earlier writes are kept.
            try
            {
                // 0x180 is one past the last address ParamFileStream emits (0x017F). A row naming
                // a higher address is still written, and then the loop ends.
                while (wAddress < 0x180 && rowIndex < sendDatas.Count)
                {
                    // Gives -1 for rows without a hex address: the file header, the Parameter
                    // title, blank lines, and continuation rows whose first cell is empty.
                    int hexWordAddress = GetParamWordAddress(sendDatas[rowIndex]);
                    int plusIndex = 1;

                    // Rows without a positive address are passed over one row at a time.
                    if (hexWordAddress > 0)
                    {
                        // The address is taken from the row itself; wAddress only feeds the 0x180
                        // bound.
                        wAddress = (uint)hexWordAddress;

                        // The value cell of word 14 is text rather than a number, so it is written
                        // as ASCII bytes instead of being parsed.
                        if (wAddress == 14)
                        {
                            // Addr14のみ 特例で名称取得

                            // ユニット名取得
                            List<byte> values = Encoding.ASCII.GetBytes(sendDatas[rowIndex][(int)BackupFileColumn.Value]).ToList();
                            // Pads with zero bytes to 16, i.e. 8 words, so a shorter name clears
                            // the rest of the area: a 4-letter name gets 12 zeros. A name over 16
                            // bytes makes the count negative, the array constructor throws, and
                            // the catch ends the read.
                            values.AddRange(new byte[16 - values.Count]);

                            // Covers words 14 to 21, which is why ParamFileStream resumes at 0x16
                            // = 22. The file carries two unit-name rows, and both write this same
                            // area.
                            controller.WriteBufferData(wAddress, 8, values);
                        }
                        else
                        {
                            // 取得データをバッファに設定
                            List<byte> values = new List<byte>();
                            // Consumes one or two rows, depending on what the next row looks like
                            // (see GetValues).
                            plusIndex = GetValues(rowIndex, sendDatas, out values);

                            // The word count is half the byte count: 2 bytes give 1 word, 4 give
                            // 2.
                            controller.WriteBufferData(wAddress, (uint)(values.Count >> 1), values);
                        }
                    }

                    // Skips the continuation row as well, so the second row of a byte pair or a
                    // 32-bit pair is never read again as a row of its own.
                    rowIndex += plusIndex;
                }
            }
            catch (Exception e)
            {
            }

            // Parameter row count; Read discards it.
            return sendDatas.Count;
        }

        // ステップデータ読込
        private int ReadStepData(List<List<string>> fileDatas, JxcController controller)
        {

            // The same base GetStepNWord uses when writing, 0x0400.
            uint wAddress = 1024;
            int rowIndex = 0;

            List<List<string>> sendDatas = GetStepDatas(fileDatas);

            // Any exception ends the read; earlier buffer writes remain.
            try
            {
                // At most 64 blocks of 16 words fit between 1024 and 2048.
                while (wAddress < 2048 && rowIndex < sendDatas.Count)
                {
                    List<byte> values = new List<byte>();
                    int plusIndex = 1;

                    if (!IsRowEmpty(sendDatas[rowIndex]))
                    {
                        // Only an offset 0 row has a next row whose second cell is "1", so the
                        // comment is set once per step. When the file had no comment, it is set to
                        // an empty string.
                        if (sendDatas[rowIndex + 1][(int)BackupFileColumn.Name] == "1")
                        {
                            // (wAddress - 1024) >> 4 turns the running address into the step
                            // number, e.g. 1072 gives 3.
                            controller.SetStepComment((wAddress - 1024) >> 4, sendDatas[rowIndex + 1][(int)BackupFileColumn.WAddressOrIndex]);
                        }

                        // 取得データをバッファに設定
                        plusIndex = GetStepValues(rowIndex, sendDatas, out values);
                        uint length = (uint)(values.Count >> 1);

                        // Words go to controller.WriteBufferData at the running address, in file
                        // row order.
                        controller.WriteBufferData(wAddress, length, values);

                        // The file's offset column is never consulted; the address only advances
                        // by the words just written.
                        wAddress += length;
                    }

                    rowIndex += plusIndex;
                }
            }
            catch (Exception e)
            {
            }

            return sendDatas.Count;
        }

        /// <summary>
        /// ファイルデータからパラメータ領域部分のみの抽出（ステップデータ領域行を除外）
        /// </summary>
        /// <param name="fileDatas">ファイルデータ</param>
        /// <returns> パラメータ部行列</returns>
        private List<List<string>> GetParamDatas(List<List<string>> fileDatas)
        {
            // Collects rows from the top of the table until the parameter section ends.
            List<List<string>> paramDatas = new List<List<string>>();

            foreach (List<string> sendRow in fileDatas)
            {
                // The count guard keeps the first two rows: the header, and the Parameter title
                // that IsRowEmpty treats as empty. The section therefore ends only at the first
                // blank row after them.
                if (2 <= paramDatas.Count && IsRowEmpty(sendRow))
                {
                    // The blank row is left out, so GetStepDatas starts exactly on it.
                    break;
                }

                paramDatas.Add(sendRow);
            }

            return paramDatas;
        }

        /// <summary>
        /// ファイルデータからステップデータ領域部分のみの抽出（パラメータ部行除外）
        /// </summary>
        /// <param name="fileDatas">ファイルデータ</param>
        /// <returns> ステップデータ部行列</returns>
        private List<List<string>> GetStepDatas(List<List<string>> fileDatas)
        {
            // Reuses the parameter cut, so the two sections never overlap and together cover every
            // row.
            int startIndex = GetParamDatas(fileDatas).Count;
            int maxRow = fileDatas.Count;

            List<List<string>> stepDatas = new List<List<string>>();

            // Copies every remaining row, including the blank lines and the StepData title; the
            // readers skip those as empty.
            for (int idx = startIndex; idx < maxRow; idx++)
            {
                stepDatas.Add(fileDatas[idx]);
            }

            return stepDatas;
        }

        /// <summary>
        /// 行がタイトル行か判断
        /// </summary>
        /// <param name="rowData">行データ</param>
        /// <returns> True:タイトル行、False:上記以外</returns>
        private bool IsRowTitle(List<string> rowData)
        {
            // Guards an empty list; FileStream itself always yields at least one cell per row.
            if (0 < rowData.Count)
            {
                // Compares the whole first cell. "Parameter," splits into "Parameter" and "" and
                // matches, as does "StepData"; the header row does not.
                if (rowData[(int)BackupFileColumn.WAddressOrIndex] == "Parameter" ||
                    rowData[(int)BackupFileColumn.WAddressOrIndex] == "StepData")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 行が空白か判断
        /// </summary>
        /// <param name="rowData">行データ</param>
        /// <returns> True:空白行、False:上記以外</returns>
        private bool IsRowEmpty(List<string> rowData)
        {
            int emptyCount = 0;

            // Title rows count as empty without their cells being checked. So do rows with fewer
            // than three cells, such as a blank line, which splits into a single empty cell.
            if (IsRowTitle(rowData) || rowData.Count < 3)
            { // タイトル行を含む行かデータ部が存在しない場合カラムをクリア（不正行に対する空行置換え）
                emptyCount = rowData.Count;
            }
            else
            {
                // Counts leading empty cells and stops at the first non-empty one, so the row is
                // empty only when every cell is. Example: ",1,5" stops at the second cell with a
                // count of 1, which is below 3, so the row is not empty.
                foreach (string rowStr in rowData)
                {
                    if (rowStr != "") { break; }
                    emptyCount++;
                }
            }

            return rowData.Count <= emptyCount;
        }

        /// <summary>
        /// 行データからWordアドレスを取得
        /// </summary>
        /// <param name="rowData">行データ</param>
        /// <returns> 値取得に失敗した場合、-1</returns>
        private int GetParamWordAddress(List<string> rowData)
        {
            // For parameter rows, the first cell is D plus four hex digits, e.g. "D001a" from
            // GetHiByte or GetNWord, or "D000E" from GetUnitName.
            string word_str = rowData[(int)BackupFileColumn.WAddressOrIndex];
            // Keeps only the last four characters, so "D001a" becomes "001a". HexNumber accepts
            // both letter cases, so that parses to 26.
            if (4 < word_str.Length)
            {
                // WAddressがD+wwww形式の場合 hexデータ部wwwwを抽出。
                word_str = word_str.Substring(word_str.Length - 4, 4);
            }

            // Hex文字を数値に変換できなければ-1にする。
            if (!int.TryParse(word_str, NumberStyles.HexNumber, null, out int hexWordAddress))
            {
                // Text that is not hex gives -1: "V004" from the header, "eter" from the title, or
                // an empty cell.
                hexWordAddress = -1;
            }

            return hexWordAddress;
        }

        /// <summary>
        /// ファイルデータから現在値を設定
        /// </summary>
        /// <param name="rowIndex">行番号</param>
        /// <param name="fileDatas">ファイルデータ</param>
        /// <param name="values">値バッファ</param>
        /// <returns> 現在行の値データを取得するために総読み込み数</returns>
        private int GetStepValues(int rowIndex, List<List<string>> fileDatas, out List<byte> values)
        {
            // Step rows skip the empty-first-cell pair test in GetValues. Almost every step row
            // has an empty first cell, and that test would otherwise pack two word rows into one
            // byte pair.
            return GetValues(rowIndex, fileDatas, out values, true);
        }

        /// <summary>
        /// Converts one value row, or a pair of rows, into bytes with the high byte first and
        /// returns how many rows it consumed (1 or 2). The row after the current one decides the
        /// layout.
        /// </summary>
        private int GetValues(int rowIndex, List<List<string>> fileDatas, out List<byte> values, bool isStep=false)
        {
            int retRowIndex = 1;

            // The last row has no next row to inspect, so its value is taken as one 16-bit word.
            if (fileDatas.Count - 1 <= rowIndex)
            { // 最終行の場合
                // A failed TryParse leaves 0, so a non-numeric value cell writes zero.
                int.TryParse(fileDatas[rowIndex][(int)BackupFileColumn.Value], out int highValue);

                // The cast to short keeps the low 16 bits, so 65535 and -1 give the same word.
                values = new List<byte>() { Required.HiByte((short)highValue), Required.LoByte((short)highValue) };
            }
            else if (fileDatas[rowIndex + 1][(int)BackupFileColumn.Value].Contains("----"))
            {
                // 32Bit設定の場合
                int.TryParse(fileDatas[rowIndex][(int)BackupFileColumn.Value], out int highValue);
                // The 32-bit case is recognised by the dashed row that GetDWord and GetStepDWord
                // write after a 2-word value. BitConverter gives the host byte order and Reverse
                // puts the high byte first: 100000 (0x000186A0) becomes 00 01 86 A0 on a
                // little-endian host. This test comes before the empty-cell test because the
                // dashed row also has an empty first cell.
                values = BitConverter.GetBytes(highValue).Reverse().ToList(); // Littlecelangになってしまう。

                // The dashed row carries no data and is consumed together with the value row.
                retRowIndex = 2;
            }
            else if (!isStep && fileDatas[rowIndex + 1][(int)BackupFileColumn.WAddressOrIndex] == "")
            {
                // 次行同カラムの WAdressが空白の場合、16bit設定
                int.TryParse(fileDatas[rowIndex][(int)BackupFileColumn.Value], out int highValue);
                // A byte pair from GetBytes. The current row's value becomes the first byte and
                // the next row's value the second, each masked to 8 bits, so a value of 300 would
                // store 44 (300 & 0xff).
                int.TryParse(fileDatas[rowIndex + 1][(int)BackupFileColumn.Value], out int loValue);
                values = new List<byte>() { (byte)(highValue & 0xff), (byte)(loValue & 0xff) };

                // Both rows of the pair are consumed.
                retRowIndex = 2;
            }
            else
            {
                // A plain word row: the next row starts with its own address, so this value stands
                // alone.
                int.TryParse(fileDatas[rowIndex][(int)BackupFileColumn.Value], out int highValue);
                values = new List<byte>() { Required.HiByte((short)highValue), Required.LoByte((short)highValue) };
            }

            return retRowIndex;
        }

        private bool SetBufferData(JxcController controller, List<byte> values, uint wAddress, uint wLength)
        {
            // Returns true without writing when values holds fewer bytes than wLength; otherwise
            // returns whatever WriteBufferData returns.
            if ((uint)values.Count < wLength ||
                controller.WriteBufferData(wAddress, wLength, values))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// ストリームから行列に変更
        /// </summary>
        /// <param name="stream">文字列化ストリーム</param>
        /// <returns> 変換後 文字列化ファイル行列</returns>
        private List<List<string>> FileStream(string stream)
        {
            // Turns CRLF into LF and then also splits on any lone CR, so each line becomes one
            // row. Every line, even a blank one, yields at least one cell.
            List<List<string>> textStream = new List<List<string>>();

            // 文字列の改行変換
            List<string> lines = stream.Replace("\r\n", "\n").Split(new char[] { '\n', '\r' }).ToList();
            for (int idx = 0; idx < lines.Count; idx++)
            {
                textStream.Add(new List<string>());
                // Cells are split on every comma with no quoting, so a value containing a comma
                // spreads over several cells.
                textStream[idx].AddRange(lines[idx].Split(',').ToList());
            }

            return textStream;
        }

        // パラメータ取得
        private List<byte> ParamFileStream(JxcController controller)
        {
            // Emits the Parameter title, then one or two rows per word in ascending address order
            // from 0x0000 to 0x017F. GetBytes writes two rows for one word, GetWord one row, and
            // GetDWord a value row plus a dashed row covering two words, so the call after a
            // GetDWord is two addresses on.
            List<byte> stream = new List<byte>();

            //パラメータファイルヘッダ
            stream.AddRange(Encoding.ASCII.GetBytes(
                "Parameter,"  + "\r\n"
                ).ToList());

            //パラメータファイルユニット名
            stream.AddRange(GetUnitName(controller, "Unit name="));

            //パラメータファイル設定値
            stream.AddRange(GetBytes(controller, "Controller ID=","IO patern=",0x0000));
            // Each address must follow the coverage of the call before it: a byte pair at 0x0001,
            // then a DWord at 0x0002 covering words 2 and 3, so the next call is at 0x0004.
            stream.AddRange(GetBytes(controller, "ACC/DEC pattern=", "S-motion rate=",0x0001));
            stream.AddRange(GetDWord(controller, "Stroke(+)="    ,0x0002));
            stream.AddRange(GetDWord(controller, "Stroke(-)="     ,0x0004));
            stream.AddRange(GetWord (controller, "Max speed="     ,0x0006));
            stream.AddRange(GetWord (controller, "Max ACC/DEC="   ,0x0007));
            stream.AddRange(GetDWord(controller, "Def In position=",0x0008));
            stream.AddRange(GetDWord(controller, "ORIG offset="    ,0x000a));
            stream.AddRange(GetBytes(controller, "Max force="      , "Para protect=",0x000c));
            stream.AddRange(GetBytes(controller, "Enable SW="      ,"0013=",0x000d));
            // The second unit-name row sits in its address slot between 0x000D and 0x0016. It
            // stands for words 14 to 21, the 16-byte ASCII area ReadParameter fills; reading
            // applies both unit-name rows to those same words.
            stream.AddRange(GetUnitName(controller, "Unit name="));
            // Resumes at 0x0016 = 14 + 8, right after the unit-name area.
            stream.AddRange(GetDWord(controller, "W-AREA1=",0x0016));
            stream.AddRange(GetDWord(controller, "W-AREA2=",0x0018));
            stream.AddRange(GetDWord(controller, "ORG Correct=",0x001A));
            stream.AddRange(GetWord (controller, "Sensor type=",0x001C));
            stream.AddRange(GetWord (controller, "Option set1=",0x001D));
            stream.AddRange(GetWord (controller, "Undefined parameter 11=",0x001E));
            stream.AddRange(GetWord (controller, "Undefined parameter 12=",0x001F));
            stream.AddRange(GetBytes(controller, "ORIG direction=" ,"ORIG mode=" ,0x0020));
            stream.AddRange(GetBytes(controller, "ORIG limit="     ,"ORIG time=",0x0021));
            stream.AddRange(GetWord (controller, "ORIG speed="    ,0x0022));
            stream.AddRange(GetWord (controller, "ORIG ACC/DEC="  ,0x0023));
            stream.AddRange(GetWord (controller, "Creep speed="   ,0x0024));
            stream.AddRange(GetBytes(controller, "ORIG sensor="   , "0058=",0x0025));
            stream.AddRange(GetWord (controller, "ORIG SW Dir=",0x0026));
            stream.AddRange(GetWord (controller, "Undefined parameter 21=",0x0027));
            stream.AddRange(GetWord (controller, "0061=",0x0028));
            stream.AddRange(GetWord (controller, "0062=",0x0029));
            stream.AddRange(GetWord (controller, "0063=",0x002A));
            stream.AddRange(GetWord (controller, "0064=",0x002B));
            stream.AddRange(GetWord (controller, "0065=",0x002C));
            stream.AddRange(GetWord (controller, "0066=",0x002D));
            stream.AddRange(GetWord (controller, "0067=",0x002E));
            stream.AddRange(GetWord (controller, "0068=",0x002F));
            stream.AddRange(GetWord (controller, "JOG speed="     ,0x0030));
            stream.AddRange(GetWord (controller, "JOG Accel="     ,0x0031));
            stream.AddRange(GetWord (controller, "JOG Decel="     ,0x0032));
            stream.AddRange(GetWord (controller, "JOG force="     ,0x0033));
            stream.AddRange(GetDWord(controller, "Move distance=" ,0x0034));
            stream.AddRange(GetWord (controller, "Pushing time="   ,0x0036));
            stream.AddRange(GetWord (controller, "Safe speed LIM=",0x0037));
            stream.AddRange(GetWord (controller, "BUSY ON speed=" ,0x0038));
            stream.AddRange(GetWord (controller, "Safe func set1=",0x0039));
            stream.AddRange(GetWord (controller, "Safe func set2=",0x003A));
            stream.AddRange(GetWord (controller, "Maker Setting 301=",0x003B));
            stream.AddRange(GetWord (controller, "Maker Setting 302=",0x003C));
            stream.AddRange(GetWord (controller, "Maker Setting 303=",0x003D));
            stream.AddRange(GetWord (controller, "Maker Setting 304=",0x003E));
            stream.AddRange(GetWord (controller, "Maker Setting 305=",0x003F));
            stream.AddRange(GetBytes(controller, "Phase Det Dir="     ,"0151=",0x0040));
            stream.AddRange(GetWord (controller, "Phase Det time="   ,0x0041));
            stream.AddRange(GetBytes(controller, "Limit SW="        ,"Limit SW type=",0x0042));
            stream.AddRange(GetBytes(controller, "Pole sensor="  , "0156=",0x0043));
            stream.AddRange(GetWord (controller, "Maker Setting 001=",0x0044));
            stream.AddRange(GetWord (controller, "Maker Setting 002=",0x0045));
            stream.AddRange(GetWord (controller, "Maker Setting 003=",0x0046));
            stream.AddRange(GetWord(controller, "Brake timing=",0x0047));
            stream.AddRange(GetBytes(controller, "AUTO PD="        ,"PD I limit=",  0x0048));
            stream.AddRange(GetBytes(controller, "PD delay time="  ,  "0164=",0x0049));
            stream.AddRange(GetWord (controller, "Maker Setting 004=",0x004A));
            stream.AddRange(GetWord (controller, "Maker Setting 005=",0x004B));
            stream.AddRange(GetWord (controller, "Maker Setting 006=",0x004C));
            stream.AddRange(GetWord (controller, "Maker Setting 007=",0x004D));
            stream.AddRange(GetWord (controller, "Maker Setting 008=",0x004E));
            stream.AddRange(GetWord (controller, "Maker Setting 009=",0x004F));
            stream.AddRange(GetWord (controller, "Maker Setting 010=",0x0050));
            stream.AddRange(GetWord (controller, "Maker Setting 011=",0x0051));
            stream.AddRange(GetBytes(controller, "Comm speed=",          "Silent INT=",0x0052));
            stream.AddRange(GetWord (controller, "Min Resp delay="        ,0x0053));
            stream.AddRange(GetWord (controller, "Table Rev="             ,0x0054));
            stream.AddRange(GetWord (controller, "Maker Setting 012="     ,0x0055));
            stream.AddRange(GetWord (controller, "Maker Setting 306="      ,0x0056));
            stream.AddRange(GetWord (controller, "0179="              ,0x0057));
            stream.AddRange(GetWord (controller, "Drive mode Def="     ,0x0058));
            stream.AddRange(GetWord (controller, "Speed Def="       ,0x0059));
            stream.AddRange(GetWord (controller, "Accel Def="        ,0x005A));
            stream.AddRange(GetWord (controller, "Decel Def="        ,0x005B));
            stream.AddRange(GetWord (controller, "Push Force Def="    ,0x005C));
            stream.AddRange(GetWord (controller, "Trigger LV Def="    ,0x005D));
            stream.AddRange(GetWord (controller, "Pushing SPD Def="   ,0x005E));
            stream.AddRange(GetWord (controller, "Posi Force Def="     ,0x005F));
            // The DWords step by two (0x0060, 0x0062, 0x0064, 0x0066), so the byte pair that
            // follows is at 0x0068.
            stream.AddRange(GetDWord(controller, "Area1 Def="        ,0x0060));
            stream.AddRange(GetDWord(controller, "Area2 Def="        ,0x0062));
            stream.AddRange(GetDWord(controller, "In position Def="   ,0x0064));
            stream.AddRange(GetDWord(controller, "Data RST PARA3="      ,0x0066));
            stream.AddRange(GetBytes (controller, "Data RST PARA4="     , "TB setting=",0x0068));
            stream.AddRange(GetWord (controller, "Maker Setting 307="     ,0x0069));
            stream.AddRange(GetWord (controller, "0215="              ,0x006A));
            stream.AddRange(GetWord (controller, "0216="              ,0x006B));
            stream.AddRange(GetWord (controller, "0217="             ,0x006C));
            stream.AddRange(GetWord (controller, "0218="              ,0x006D));
            stream.AddRange(GetWord (controller, "0219="              ,0x006E));
            stream.AddRange(GetWord (controller, "0220="              ,0x006F));
            stream.AddRange(GetWord (controller, "Maker Setting 013="      ,0x0070));
            stream.AddRange(GetWord (controller, "Maker Setting 014="     ,0x0071));
            stream.AddRange(GetWord (controller, "Maker Setting 015="       ,0x0072));
            stream.AddRange(GetWord (controller, "Maker Setting 016="      ,0x0073));
            stream.AddRange(GetWord (controller, "Maker Setting 017="      ,0x0074));
            stream.AddRange(GetWord (controller, "Maker Setting 018="      ,0x0075));
            stream.AddRange(GetDWord(controller, "Maker Setting 019="      ,0x0076));
            stream.AddRange(GetBytes(controller, "Maker Setting 020="      , "0258=",0x0078));
            stream.AddRange(GetWord (controller, "Maker Setting 021="      ,0x0079));
            stream.AddRange(GetWord (controller, "Maker Setting 308="      ,0x007A));
            stream.AddRange(GetWord (controller, "Maker Setting 309="      ,0x007B));
            stream.AddRange(GetWord (controller, "0262="               ,0x007C));
            stream.AddRange(GetWord (controller, "0263="               ,0x007D));
            stream.AddRange(GetWord (controller, "0264="               ,0x007E));
            stream.AddRange(GetWord (controller, "0265="               ,0x007F));
            stream.AddRange(GetBytes(controller, "Maker Setting 022="      , "Maker Setting 023=",0x0080));
            stream.AddRange(GetBytes(controller, "Maker Setting 024="      , "Maker Setting 025=",0x0081));
            stream.AddRange(GetDWord(controller, "Maker Setting 026="     ,0x0082));
            stream.AddRange(GetDWord(controller, "Maker Setting 027="      ,0x0084));
            stream.AddRange(GetDWord(controller, "Maker Setting 028="      ,0x0086));
            stream.AddRange(GetBytes(controller, "Maker Setting 029="      ,  "Maker Setting 030=",0x0088));
            stream.AddRange(GetBytes(controller, "Maker Setting 031="     ,  "Maker Setting 032=",0x0089));
            stream.AddRange(GetBytes(controller, "Maker Setting 033="     ,  "Maker Setting 034=",0x008A));
            stream.AddRange(GetWord (controller, "Maker Setting 035="     ,0x008B));
            stream.AddRange(GetDWord(controller, "Maker Setting 036="     ,0x008C));
            stream.AddRange(GetDWord(controller, "Unit No.="               ,0x008E));
            stream.AddRange(GetDWord(controller, "Maker Setting 037="      ,0x0090));
            stream.AddRange(GetWord (controller, "Maker Setting 038="      ,0x0092));
            stream.AddRange(GetWord (controller, "Maker Setting 039="      ,0x0093));
            stream.AddRange(GetDWord(controller, "Maker Setting 040="      ,0x0094));
            stream.AddRange(GetBytes(controller, "Maker Setting 041="      , "Maker Setting 042=",0x0096));
            stream.AddRange(GetWord (controller, "Maker Setting 043="      ,0x0097));
            stream.AddRange(GetWord (controller, "Maker Setting 044="      ,0x0098));
            stream.AddRange(GetWord (controller, "Maker Setting 045="  ,0x0099));
            stream.AddRange(GetWord (controller, "Maker Setting 046="      ,0x009A));
            stream.AddRange(GetWord (controller, "Maker Setting 047="     ,0x009B));
            stream.AddRange(GetWord (controller, "Maker Setting 048="      ,0x009C));
            stream.AddRange(GetWord (controller, "Maker Setting 049="      ,0x009D));
            stream.AddRange(GetWord (controller, "Maker Setting 310="      ,0x009E));
            stream.AddRange(GetWord (controller, "Maker Setting 311="      ,0x009F));
            stream.AddRange(GetDWord(controller, "Maker Setting 050="      ,0x00A0));
            stream.AddRange(GetDWord(controller, "Maker Setting 051="      ,0x00A2));
            stream.AddRange(GetDWord(controller, "Maker Setting 052="      ,0x00A4));
            stream.AddRange(GetDWord(controller, "Maker Setting 053="      ,0x00A6));
            stream.AddRange(GetDWord(controller, "Maker Setting 054="      ,0x00A8));
            stream.AddRange(GetDWord(controller, "Maker Setting 055="      ,0x00AA));
            stream.AddRange(GetDWord(controller, "Maker Setting 056="      ,0x00AC));
            stream.AddRange(GetDWord(controller, "Maker Setting 057="      ,0x00AE));
            stream.AddRange(GetDWord(controller, "Maker Setting 058="      ,0x00B0));
            stream.AddRange(GetDWord(controller, "Maker Setting 059="      ,0x00B2));
            stream.AddRange(GetDWord(controller, "Maker Setting 060="      ,0x00B4));
            stream.AddRange(GetDWord(controller, "Maker Setting 061="      ,0x00B6));
            stream.AddRange(GetDWord(controller, "Maker Setting 062="      ,0x00B8));
            stream.AddRange(GetDWord(controller, "Maker Setting 063="      ,0x00BA));
            stream.AddRange(GetDWord(controller, "Maker Setting 064="      ,0x00BC));
            stream.AddRange(GetDWord(controller, "Maker Setting 065="      ,0x00BE));
            stream.AddRange(GetWord(controller, "Maker Setting 312="      ,0x00C0));
            stream.AddRange(GetWord( controller, "Maker Setting 313="      ,0x00C1));
            stream.AddRange(GetWord(controller, "Maker Setting 314="      ,0x00C2));
            stream.AddRange(GetWord(controller, "Maker Setting 315="      ,0x00C3));
            stream.AddRange(GetWord(controller, "Maker Setting 316="      ,0x00C4));
            stream.AddRange(GetWord(controller, "Maker Setting 317="      ,0x00C5));
            stream.AddRange(GetWord(controller, "0353="                 ,0x00C6));
            stream.AddRange(GetWord(controller, "0354="               ,0x00C7));
            stream.AddRange(GetWord(controller, "0355="              ,0x00C8));
            stream.AddRange(GetWord(controller, "0356="             ,0x00C9));
            stream.AddRange(GetWord(controller, "0357="              ,0x00CA));
            stream.AddRange(GetWord(controller, "0358="              , 0x00CB));
            stream.AddRange(GetWord(controller, "0359="              ,0x00CC));
            stream.AddRange(GetWord(controller, "0360="              ,0x00CD));
            stream.AddRange(GetWord(controller, "0361="           ,0x00CE));
            stream.AddRange(GetWord(controller, "0362="              ,0x00CF));
            stream.AddRange(GetWord(controller, "0363="             , 0x00D0));
            stream.AddRange(GetWord(controller, "0364="              ,0x00D1));
            stream.AddRange(GetWord(controller, "0365="              ,0x00D2));
            stream.AddRange(GetWord(controller, "0366="              ,0x00D3));
            stream.AddRange(GetWord(controller, "0367="              ,0x00D4));
            stream.AddRange(GetWord(controller, "0368="               , 0x00D5));
            stream.AddRange(GetWord(controller, "0369="               , 0x00D6));
            stream.AddRange(GetWord(controller, "0370="              , 0x00D7));
            stream.AddRange(GetWord(controller, "0371="             , 0x00D8));
            stream.AddRange(GetWord(controller, "0372="              , 0x00D9));
            stream.AddRange(GetWord(controller, "0373="               ,0x00DA));
            stream.AddRange(GetWord(controller, "0374="             , 0x00DB));
            stream.AddRange(GetWord(controller, "0375="              , 0x00DC));
            stream.AddRange(GetWord(controller, "0376="              ,0x00DD));
            stream.AddRange(GetWord(controller, "0377="             , 0x00DE));
            stream.AddRange(GetWord(controller, "0378="              , 0x00DF));
            stream.AddRange(GetWord(controller, "0379="             , 0x00E0));
            stream.AddRange(GetWord(controller, "0380="              , 0x00E1));
            stream.AddRange(GetWord(controller, "0381="            , 0x00E2));
            stream.AddRange(GetWord(controller, "0382="             , 0x00E3));
            stream.AddRange(GetWord(controller, "0383="              , 0x00E4));
            stream.AddRange(GetWord(controller, "0384="             , 0x00E5));
            stream.AddRange(GetWord(controller, "0385="               ,0x00E6));
            stream.AddRange(GetWord(controller, "0386="              , 0x00E7));
            stream.AddRange(GetWord(controller, "0387="              , 0x00E8));
            stream.AddRange(GetWord(controller, "0388="             ,0x00E9));
            stream.AddRange(GetWord(controller, "0389="              , 0x00EA));
            stream.AddRange(GetWord(controller, "0390="              , 0x00EB));
            stream.AddRange(GetWord(controller, "0391="               , 0x00EC));
            stream.AddRange(GetWord(controller, "0392="              , 0x00ED));
            stream.AddRange(GetWord(controller, "0393="               , 0x00EE));
            stream.AddRange(GetWord(controller, "0394="              , 0x00EF));
            stream.AddRange(GetWord(controller, "0395="             , 0x00F0));
            stream.AddRange(GetWord(controller, "0396="              ,0x00F1));
            stream.AddRange(GetWord(controller, "0397="              , 0x00F2));
            stream.AddRange(GetWord(controller, "0398="               , 0x00F3));
            stream.AddRange(GetWord(controller, "0399="            , 0x00F4));
            stream.AddRange(GetWord(controller, "0400="           , 0x00F5));
            stream.AddRange(GetWord(controller, "0401="           , 0x00F6));
            stream.AddRange(GetWord(controller, "0402="             , 0x00F7));
            stream.AddRange(GetWord(controller, "0403="              , 0x00F8));
            stream.AddRange(GetWord(controller, "0404="              , 0x00F9));
            stream.AddRange(GetWord(controller, "0405="             , 0x00FA));
            stream.AddRange(GetWord(controller, "0406="              , 0x00FB));
            stream.AddRange(GetWord(controller, "0407="             , 0x00FC));
            stream.AddRange(GetWord(controller, "0408="              , 0x00FD));
            stream.AddRange(GetWord(controller, "0409="              , 0x00FE));
            stream.AddRange(GetWord(controller, "0410="              , 0x00FF));
            // From 0x0100 each word holds two byte-wide settings, written as a pair of rows that
            // ReadParameter joins back together through the empty-first-cell test in GetValues.
            stream.AddRange(GetBytes(controller, "IN1 func(P1M0)=",  "IN2 func(P1M0)=",0x0100));
            stream.AddRange(GetBytes(controller, "IN3 func(P1M0)=",  "IN4 func(P1M0)=",0x0101));
            stream.AddRange(GetBytes(controller, "IN5 func(P1M0)=", "IN6 func(P1M0)=",0x0102));
            stream.AddRange(GetBytes(controller, "IN7 func(P1M0)=", "IN8 func(P1M0)=",0x0103));
            stream.AddRange(GetBytes(controller, "IN9 func(P1M0)=", "IN10 func(P1M0)=",0x0104));
            stream.AddRange(GetBytes(controller, "IN11 func(P1M0)=", "IN12 func(P1M0)=",0x0105));
            stream.AddRange(GetBytes(controller, "IN13 func(P1M0)=", "IN14 func(P1M0)=",0x0106));
            stream.AddRange(GetBytes(controller, "IN15 func(P1M0)=", "IN16 func(P1M0)=",0x0107));
            stream.AddRange(GetBytes(controller,  "OUT1 func(P1M0)=", "OUT2 func(P1M0)=",0x0108));
            stream.AddRange(GetBytes(controller, "OUT3 func(P1M0)=",  "OUT4 func(P1M0)=",0x0109));
            stream.AddRange(GetBytes(controller,  "OUT5 func(P1M0)=",  "OUT6 func(P1M0)=",0x010A));
            stream.AddRange(GetBytes(controller,  "OUT7 func(P1M0)=",  "OUT8 func(P1M0)=",0x010B));
            stream.AddRange(GetBytes(controller, "OUT9 func(P1M0)=", "OUT10 func(P1M0)=",0x010C));
            stream.AddRange(GetBytes(controller, "OUT11 func(P1M0)=",  "OUT12 func(P1M0)=",0x010D));
            stream.AddRange(GetBytes(controller, "OUT13 func(P1M0)=",  "OUT14 func(P1M0)=",0x010E));
            stream.AddRange(GetBytes(controller, "OUT15 func(P1M0)=", "OUT16 func(P1M0)=",0x010F));
            stream.AddRange(GetBytes(controller, "IN1 func(P1M1)=",  "IN2 func(P1M1)=",0x0110));
            stream.AddRange(GetBytes(controller, "IN3 func(P1M1)=",  "IN4 func(P1M1)=",0x0111));
            stream.AddRange(GetBytes(controller, "IN5 func(P1M1)=", "IN6 func(P1M1)=",0x0112));
            stream.AddRange(GetBytes(controller, "IN7 func(P1M1)=", "IN8 func(P1M1)=",0x0113));
            stream.AddRange(GetBytes(controller, "IN9 func(P1M1)=", "IN10 func(P1M1)=",0x0114));
            stream.AddRange(GetBytes(controller, "IN11 func(P1M1)=",  "IN12 func(P1M1)=",0x0115));
            stream.AddRange(GetBytes(controller, "IN13 func(P1M1)=",  "IN14 func(P1M1)=",0x0116));
            stream.AddRange(GetBytes(controller, "IN15 func(P1M1)=", "IN16 func(P1M1)=",0x0117));
            stream.AddRange(GetBytes(controller, "OUT1 func(P1M1)=",  "OUT2 func(P1M1)=",0x0118));
            stream.AddRange(GetBytes(controller, "OUT3 func(P1M1)=",  "OUT4 func(P1M1)=",0x0119));
            stream.AddRange(GetBytes(controller, "OUT5 func(P1M1)=",  "OUT6 func(P1M1)=",0x011A));
            stream.AddRange(GetBytes(controller, "OUT7 func(P1M1)=",  "OUT8 func(P1M1)=",0x011B));
            stream.AddRange(GetBytes(controller,  "OUT9 func(P1M1)=", "OUT10 func(P1M1)=",0x011C));
            stream.AddRange(GetBytes(controller, "OUT11 func(P1M1)=",  "OUT12 func(P1M1)=",0x011D));
            stream.AddRange(GetBytes(controller, "OUT13 func(P1M1)=",  "OUT14 func(P1M1)=",0x011E));
            stream.AddRange(GetBytes(controller, "OUT15 func(P1M1)=", "OUT16 func(P1M1)=",0x011F));
            stream.AddRange(GetBytes(controller, "IN1 func(P2M0)=",  "IN2 func(P2M0)=",0x0120));
            stream.AddRange(GetBytes(controller, "IN3 func(P2M0)=",  "IN4 func(P2M0)=",0x0121));
            stream.AddRange(GetBytes(controller, "IN5 func(P2M0)=", "IN6 func(P2M0)=",0x0122));
            stream.AddRange(GetBytes(controller, "IN7 func(P2M0)=", "IN8 func(P2M0)=",0x0123));
            stream.AddRange(GetBytes(controller, "IN9 func(P2M0)=", "IN10 func(P2M0)=",0x0124));
            stream.AddRange(GetBytes(controller, "IN11 func(P2M0)=", "IN12 func(P2M0)=",0x0125));
            stream.AddRange(GetBytes(controller, "IN13 func(P2M0)=", "IN14 func(P2M0)=",0x0126));
            stream.AddRange(GetBytes(controller, "IN15 func(P2M0)=", "IN16 func(P2M0)=",0x0127));
            stream.AddRange(GetBytes(controller, "OUT1 func(P2M0)=",  "OUT2 func(P2M0)=",0x0128));
            stream.AddRange(GetBytes(controller,  "OUT3 func(P2M0)=",  "OUT4 func(P2M0)=",0x0129));
            stream.AddRange(GetBytes(controller, "OUT5 func(P2M0)=",  "OUT6 func(P2M0)=",0x012A));
            stream.AddRange(GetBytes(controller, "OUT7 func(P2M0)=",  "OUT8 func(P2M0)=",0x012B));
            stream.AddRange(GetBytes(controller, "OUT9 func(P2M0)=", "OUT10 func(P2M0)=",0x012C));
            stream.AddRange(GetBytes(controller, "OUT11 func(P2M0)=",  "OUT12 func(P2M0)=",0x012D));
            stream.AddRange(GetBytes(controller, "OUT13 func(P2M0)=",  "OUT14 func(P2M0)=",0x012E));
            stream.AddRange(GetBytes(controller, "OUT15 func(P2M0)=", "OUT16 func(P2M0)=",0x012F));
            stream.AddRange(GetBytes(controller, "IN1 func(P2M1)=",  "IN2 func(P2M1)=",0x0130));
            stream.AddRange(GetBytes(controller, "IN3 func(P2M1)=",  "IN4 func(P2M1)=",0x0131));
            stream.AddRange(GetBytes(controller, "IN5 func(P2M1)=", "IN6 func(P2M1)=",0x0132));
            stream.AddRange(GetBytes(controller, "IN7 func(P2M1)=", "IN8 func(P2M1)=",0x0133));
            stream.AddRange(GetBytes(controller, "IN9 func(P2M1)=", "IN10 func(P2M1)=",0x0134));
            stream.AddRange(GetBytes(controller, "IN11 func(P2M1)=",  "IN12 func(P2M1)=",0x0135));
            stream.AddRange(GetBytes(controller, "IN13 func(P2M1)=",  "IN14 func(P2M1)=",0x0136));
            stream.AddRange(GetBytes(controller, "IN15 func(P2M1)=", "IN16 func(P2M1)=",0x0137));
            stream.AddRange(GetBytes(controller, "OUT1 func(P2M1)=",  "OUT2 func(P2M1)=",0x0138));
            stream.AddRange(GetBytes(controller, "OUT3 func(P2M1)=",  "OUT4 func(P2M1)=",0x0139));
            stream.AddRange(GetBytes(controller, "OUT5 func(P2M1)=",  "OUT6 func(P2M1)=",0x013A));
            stream.AddRange(GetBytes(controller, "OUT7 func(P2M1)=",  "OUT8 func(P2M1)=",0x013B));
            stream.AddRange(GetBytes(controller, "OUT9 func(P2M1)=", "OUT10 func(P2M1)=",0x013C));
            stream.AddRange(GetBytes(controller, "OUT11 func(P2M1)=",  "OUT12 func(P2M1)=",0x013D));
            stream.AddRange(GetBytes(controller, "OUT13 func(P2M1)=",  "OUT14 func(P2M1)=",0x013E));
            stream.AddRange(GetBytes(controller, "OUT15 func(P2M1)=", "OUT16 func(P2M1)=",0x013F));
            stream.AddRange(GetBytes(controller, "IN1 func(P3M0)=",  "IN2 func(P3M0)=",0x0140));
            stream.AddRange(GetBytes(controller, "IN3 func(P3M0)=",  "IN4 func(P3M0)=",0x0141));
            stream.AddRange(GetBytes(controller, "IN5 func(P3M0)=", "IN6 func(P3M0)=",0x0142));
            stream.AddRange(GetBytes(controller, "IN7 func(P3M0)=", "IN8 func(P3M0)=",0x0143));
            stream.AddRange(GetBytes(controller, "IN9 func(P3M0)=", "IN10 func(P3M0)=",0x0144));
            stream.AddRange(GetBytes(controller, "IN11 func(P3M0)=", "IN12 func(P3M0)=",0x0145));
            stream.AddRange(GetBytes(controller, "IN13 func(P3M0)=", "IN14 func(P3M0)=",0x0146));
            stream.AddRange(GetBytes(controller, "IN15 func(P3M0)=", "IN16 func(P3M0)=",0x0147));
            stream.AddRange(GetBytes(controller, "OUT1 func(P3M0)=",  "OUT2 func(P3M0)=",0x0148));
            stream.AddRange(GetBytes(controller, "OUT3 func(P3M0)=",  "OUT4 func(P3M0)=",0x0149));
            stream.AddRange(GetBytes(controller,  "OUT5 func(P3M0)=",  "OUT6 func(P3M0)=",0x014A));
            stream.AddRange(GetBytes(controller,  "OUT7 func(P3M0)=",  "OUT8 func(P3M0)=",0x014B));
            stream.AddRange(GetBytes(controller, "OUT9 func(P3M0)=", "OUT10 func(P3M0)=",0x014C));
            stream.AddRange(GetBytes(controller, "OUT11 func(P3M0)=",  "OUT12 func(P3M0)=",0x014D));
            stream.AddRange(GetBytes(controller, "OUT13 func(P3M0)=",  "OUT14 func(P3M0)=",0x014E));
            stream.AddRange(GetBytes(controller, "OUT15 func(P3M0)=", "OUT16 func(P3M0)=",0x014F));
            stream.AddRange(GetBytes(controller, "IN1 func(P3M1)=",  "IN2 func(P3M1)=",0x0150));
            stream.AddRange(GetBytes(controller, "IN3 func(P3M1)=",  "IN4 func(P3M1)=",0x0151));
            stream.AddRange(GetBytes(controller, "IN5 func(P3M1)=", "IN6 func(P3M1)=",0x0152));
            stream.AddRange(GetBytes(controller, "IN7 func(P3M1)=", "IN8 func(P3M1)=",0x0153));
            stream.AddRange(GetBytes(controller, "IN9 func(P3M1)=", "IN10 func(P3M1)=",0x0154));
            stream.AddRange(GetBytes(controller, "IN11 func(P3M1)=",  "IN12 func(P3M1)=",0x0155));
            stream.AddRange(GetBytes(controller, "IN13 func(P3M1)=",  "IN14 func(P3M1)=",0x0156));
            stream.AddRange(GetBytes(controller, "IN15 func(P3M1)=", "IN16 func(P3M1)=",0x0157));
            stream.AddRange(GetBytes(controller,  "OUT1 func(P3M1)=", "OUT2 func(P3M1)=",0x0158));
            stream.AddRange(GetBytes(controller,"OUT3 func(P3M1)=",  "OUT4 func(P3M1)=",0x0159));
            stream.AddRange(GetBytes(controller, "OUT5 func(P3M1)=",  "OUT6 func(P3M1)=",0x015A));
            stream.AddRange(GetBytes(controller, "OUT7 func(P3M1)=",  "OUT8 func(P3M1)=",0x015B));
            stream.AddRange(GetBytes(controller, "OUT9 func(P3M1)=", "OUT10 func(P3M1)=",0x015C));
            stream.AddRange(GetBytes(controller, "OUT11 func(P3M1)=",  "OUT12 func(P3M1)=",0x015D));
            stream.AddRange(GetBytes(controller, "OUT13 func(P3M1)=",  "OUT14 func(P3M1)=",0x015E));
            stream.AddRange(GetBytes(controller, "OUT15 func(P3M1)=", "OUT16 func(P3M1)=",0x015F));
            // The remaining words up to 0x017F are single-word rows; 0x017F is the last address,
            // just below the 0x180 bound in ReadParameter.
            stream.AddRange(GetWord(controller, "0692="              ,0x0160));
            stream.AddRange(GetWord(controller, "0693="              , 0x0161));
            stream.AddRange(GetWord(controller, "0694="              , 0x0162));
            stream.AddRange(GetWord(controller, "0695="             , 0x0163));
            stream.AddRange(GetWord(controller, "0696="             , 0x0164));
            stream.AddRange(GetWord(controller, "0697="             , 0x0165));
            stream.AddRange(GetWord(controller, "0698="              ,0x0166));
            stream.AddRange(GetWord(controller, "0699="               , 0x0167));
            stream.AddRange(GetWord(controller, "0700="              , 0x0168));
            stream.AddRange(GetWord(controller, "0701="              ,0x0169));
            stream.AddRange(GetWord(controller, "0702="              , 0x016A));
            stream.AddRange(GetWord(controller, "0703="              , 0x016B));
            stream.AddRange(GetWord(controller, "0704="             , 0x016C));
            stream.AddRange(GetWord(controller, "0705="             , 0x016D));
            stream.AddRange(GetWord(controller, "0706="               ,0x016E));
            stream.AddRange(GetWord(controller, "0707="               , 0x016F));
            stream.AddRange(GetWord(controller, "0708="               , 0x0170));
            stream.AddRange(GetWord(controller, "0709="             , 0x0171));
            stream.AddRange(GetWord(controller, "0710="            , 0x0172));
            stream.AddRange(GetWord(controller, "0711="            , 0x0173));
            stream.AddRange(GetWord(controller, "0712="             , 0x0174));
            stream.AddRange(GetWord(controller, "0713="             , 0x0175));
            stream.AddRange(GetWord(controller, "0714="                ,0x0176));
            stream.AddRange(GetWord(controller, "0715="              , 0x0177));
            stream.AddRange(GetWord(controller, "0716="              , 0x0178));
            stream.AddRange(GetWord(controller, "0717="             ,0x0179));
            stream.AddRange(GetWord(controller, "0718="              , 0x017A));
            stream.AddRange(GetWord(controller, "0719="              , 0x017B));
            stream.AddRange(GetWord(controller, "0720="             , 0x017C));
            stream.AddRange(GetWord(controller, "0721="             , 0x017D));
            stream.AddRange(GetWord(controller, "0722="               ,0x017E));
            stream.AddRange(GetWord(controller, "0723="               , 0x017F));


            // The last row ends with a CRLF, so the two CRLFs StepFileStream starts with produce
            // two blank rows. The first of them ends the parameter section in GetParamDatas.
            return stream;
        }

        // ステップ情報取得
        private List<byte> StepFileStream(JxcController controller)
        {
            // Blank rows, the StepData title, then one block per step; the readers treat the title
            // and blank rows as empty.
            List<byte> stream = new List<byte>();

            //ステップファイルヘッダ
            stream.AddRange(Encoding.ASCII.GetBytes(
                "\r\n" +
                "\r\n" +
                "StepData\r\n").ToArray<byte>()
                );

            //ステップ
            for (uint stepNo = 0; stepNo < JxcController.StepMax; stepNo++)
            {
                // One 16-row block per step for stepNo 0 to StepMax - 1, each filling 16
                // consecutive words.
                stream.AddRange(GetStepData(controller, stepNo));
            }

            return stream;
        }

        // ステップ1項目行取得
        private List<byte> GetStepData(JxcController controller, uint stepNo)
        {

            // Offsets 0 to 15 of one step. The DWords at 2, 10, 12 and 14 also cover the word
            // after them, so these 12 calls emit 16 rows for 16 words.
            List<byte> stream = new List<byte>();

            // The offset 0 row carries the step number in its first cell; the readers use the
            // offset 1 row after it to find the comment.
            stream.AddRange(GetStepWord(controller, stepNo, 0x00));
            // The offset 1 row also carries the step comment in its first cell.
            stream.AddRange(GetStepWord(controller, stepNo, 0x01));
            stream.AddRange(GetStepDWord(controller, stepNo, 0x02));
            stream.AddRange(GetStepWord(controller, stepNo, 0x04));
            stream.AddRange(GetStepWord(controller, stepNo, 0x05));
            stream.AddRange(GetStepWord(controller, stepNo, 0x06));
            stream.AddRange(GetStepWord(controller, stepNo, 0x07));
            stream.AddRange(GetStepWord(controller, stepNo, 0x08));
            stream.AddRange(GetStepWord(controller, stepNo, 0x09));
            stream.AddRange(GetStepDWord(controller, stepNo, 0x0A));
            stream.AddRange(GetStepDWord(controller, stepNo, 0x0C));
            stream.AddRange(GetStepDWord(controller, stepNo, 0x0E));


            return stream;
        }

        // 1ワードセル取得
        private List<byte> GetStepWord(JxcController controller, uint stepNo, uint wordOffset)
        {
            // One word: a single row.
            return GetStepNWord(controller, stepNo, wordOffset, 1);
        }

        // 2ワードセル取得
        private List<byte> GetStepDWord(JxcController controller, uint stepNo, uint wordOffset)
        {
            List<byte> stream = new List<byte>();
            stream.AddRange(GetStepNWord(controller, stepNo, wordOffset, 2));
            // Dashed continuation row: an empty first cell, offset + 1 as the second cell, and
            // dashes as the value, which GetValues takes as the 32-bit sign. For offset 2 this
            // gives ",3,--------------".
            stream.AddRange(Encoding.ASCII.GetBytes(string.Format(",{0}," + "--------------" + "\r\n", wordOffset + 1)).ToList());
            return stream;
        }

        // nワードセル取得
        private List<byte> GetStepNWord(JxcController controller, uint stepNo, uint wordOffset, uint wLength)
        {
            // Word address of this cell: 0x0400 + offset + 16·step, e.g. step 3 offset 2 gives
            // 1024 + 2 + 48 = 1074.
            uint index = 0x0400 + wordOffset + stepNo * 0x10;
            // First cell of the row; empty except at offset 0, where it holds the step number.
            string nakami = string.Empty;

            if (wordOffset == 0x00)
            { nakami = stepNo.ToString(); }
            // The offset 1 row puts the comment in its first cell, prefixed with the [UTF-8]
            // marker and encoded as UTF-8 while the rest of the row stays ASCII; ConvertText
            // undoes this on read.
            if (wordOffset == 0x01)
            {
                List<byte> stream = new List<byte>();

                string dataStr = controller.GetStepComment(stepNo);

                // With a null comment, the first cell stays empty and no marker is written.
                if (dataStr != null)
                {
                    stream.AddRange(Encoding.ASCII.GetBytes(utf8ConvertFlg));
                    stream.AddRange(Encoding.UTF8.GetBytes(dataStr));
                }

                if (wLength <= 1)
                {
                    // The value cell has the same format as the general path below; GetStepWord
                    // always passes length 1 for this offset.
                    stream.AddRange(Encoding.ASCII.GetBytes(string.Format(",{0},{1}\r\n", wordOffset, Required.MakeWord(controller.ReadEeprom(index, wLength)))).ToList());
                }
                else
                {
                    stream.AddRange(Encoding.ASCII.GetBytes(string.Format(",{0},{1}\r\n", wordOffset, (int)Required.MakeDWord(controller.ReadEeprom(index, wLength)))).ToList());
                }

                return stream;
            }

            // One word prints the MakeWord result in decimal. Two words print the MakeDWord result
            // cast to int, so values with the top bit set appear negative and parse back through
            // int.TryParse.
            if (wLength <= 1)
            {
                return Encoding.ASCII.GetBytes(string.Format("{0},{1},{2}\r\n", nakami, wordOffset, Required.MakeWord(controller.ReadEeprom(index, wLength)))).ToList();
            }
            else
            {
                return Encoding.ASCII.GetBytes(string.Format("{0},{1},{2}\r\n", nakami, wordOffset, (int)Required.MakeDWord(controller.ReadEeprom(index, wLength)))).ToList();
            }
        }

        // ユニット名取得
        private List<byte> GetUnitName(JxcController controller, string title)
        {
            // The fixed first cell "D000E" is read back by GetParamWordAddress as word 14.
            // controller.Name is ASCII-encoded, so any non-ASCII character is written as '?'.
            return Encoding.ASCII.GetBytes("D000E," + title + "," + controller.Name + "\r\n").ToList();
        }

        // 1ワードセル取得（2行取得）
        private List<byte> GetBytes(JxcController controller, string titleHi, string titleLo, uint wAddress)
        {
            // Two rows for one word: the first carries the address, the second an empty first
            // cell, which GetValues reads back as a byte pair.
            List<byte> retList = new List<byte>();

            retList.AddRange(GetHiByte(controller, titleHi, wAddress));
            retList.AddRange(GetLoByte(controller, titleLo, wAddress));

            return retList;
        }

        // 1ワードセル取得（1行取得）：上位8bit
        private List<byte> GetHiByte(JxcController controller, string title, uint wAddress)
        {
            // Byte 0 of the word at wAddress, printed in decimal; the address is lower-case hex,
            // so 0x001A prints as "D001a".
            return Encoding.ASCII.GetBytes(string.Format("D{0:x4},{1},{2}\r\n", wAddress, title, controller.ReadEeprom(wAddress, 1)[0])).ToList();
        }

        // 1ワードセル取得（1行取得）：下位8bit
        private List<byte> GetLoByte(JxcController controller,  string title, uint wAddress)
        {
            // Byte 1 of the same word, read again from the controller. The row starts with a comma
            // so its first cell is empty.
            return Encoding.ASCII.GetBytes(string.Format(",{0},{1}\r\n", title, controller.ReadEeprom(wAddress, 1)[1])).ToList();
        }

        // nワードセル取得（1行取得）
        private List<byte> GetNWord(JxcController controller, string title, uint wAddress, uint wLength)
        {
            if (wLength <= 1)
            {
                // A single word: the MakeWord result in decimal after the D-prefixed address, e.g.
                // "D0006,Max speed=,500".
                return Encoding.ASCII.GetBytes(string.Format("D{0:x4},{1},{2}\r\n", wAddress, title, Required.MakeWord(controller.ReadEeprom(wAddress, wLength)))).ToList();
            }
            else
            {
                // Two words: the MakeDWord result cast to int, so the value is printed signed.
                return Encoding.ASCII.GetBytes(string.Format("D{0:x4},{1},{2}\r\n", wAddress, title, (int)Required.MakeDWord(controller.ReadEeprom(wAddress, wLength)))).ToList();
            }
        }

        // 1ワードセル取得（1行取得）
        private List<byte> GetWord(JxcController controller, string title, uint wAddress)
        {
            return GetNWord(controller, title, wAddress, 1);
        }

        // 2ワードセル取得（2行取得）
        private List<byte> GetDWord(JxcController controller, string title, uint wAddress)
        {
            List<byte> retList = new List<byte>();
            // The value row stands for both wAddress and wAddress + 1.
            retList.AddRange(GetNWord(controller, title, wAddress, 2));
            // The dashed row has two empty leading cells, because parameter rows have no offset
            // column; GetValues only looks for the dashes in the value cell.
            retList.AddRange(Encoding.ASCII.GetBytes("," + "," + "--------------" + "\r\n").ToList());
            return retList;
        }
    }
}
