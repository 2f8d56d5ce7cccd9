/*
 * Loads a drive data file into a controller's step buffer. Read, from the base class, turns the
 * file into rows of cells. GetStepDatas checks the header, takes the inch flag from row 2 and the
 * step count from row 3 into stepMax, and keeps the non-empty rows from row 4 on. ReadStepData
 * writes each row's fields into sixteen buffer words per step from address 1024, plus the step
 * comment. stepMax is instance state that each parse overwrites.
 */
using ActController2.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ActController2.Calveto
{
    /// <summary>ドライブデータファイル .dat</summary>
    public class ActDatFile : ActPrmFile
    {
        /// <summary>
        /// The first cell of the first row must equal this text exactly, or no steps are read.
        /// </summary>
        private readonly string HeaderTitle = "[ACT Controller Drive Data]";

        /// <summary>ステップ最大数</summary>
        private int stepMax = 64;

        public ActDatFile() : base() { }

        /// <summary>
        /// Writes the file's steps into the buffer of a JxcController, or into the reference buffer
        /// and comments of a StepDataDefine; any other edit buffer is left as it is.
        /// </summary>
        public override void ReadStepDataFile(string filePath, object editBuffer)
        {
            // 編集バッファーをキャスト
            var controller = editBuffer as JXCController.JxcController;

            // バッファーへの書き込み
            if (controller != null) ReadStepData(Read(filePath, controller, true, false), controller);

            // A step editing buffer takes the file's steps, and only those, into its reference
            // buffer, as JxcBackupFile does, through a controller image that holds them.
            if (editBuffer is StepDataDefine stepData)
            {
                var image = new JXCController.JxcController();
                // stepMax here is the count just read from the file; the copy runs only when that
                // many rows were written.
                if (ReadStepData(Read(filePath, image, true, false), image) == stepMax)
                {
                    // Copies 16 words per step from address 1024; for 64 steps that is 1024 words,
                    // addresses 1024 to 2047.
                    stepData.LimitRefBuffer.Write(1024, (uint)(16 * stepMax), image.ReadBufferData(1024, (uint)(16 * stepMax)));
                    stepData.StepList.Take(stepMax).ToList().ForEach(step => step.EditComment = image.GetStepComment((uint)step.StepNo));
                }
            }
        }

        /// <summary>ステップデータを読み込む</summary>
        /// <param name="fileDatas">入力されたファイルデータ</param>
        /// <param name="controller">書き込み先のコントローラ</param>
        private int ReadStepData(List<List<string>> fileDatas, JXCController.JxcController controller)
        {
            // 有効ステップ数を求めるためにデータを取得する
            var stepRows = new List<List<string>>();

            // Any exception during parsing or writing shows the invalid-file message and returns
            // zero, though the buffer may already be partly written.
            try
            {
                stepRows = GetStepDatas(fileDatas);

                if (stepRows.Count != stepMax)
                {
                    // エラー表示
                    MessageBox.Show(Resources.MsgFileInvalid, Resources.MsgErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    // ステップデータをデバイスバッファに書き込む
                    for (uint step = 0; step < stepMax; step++)
                    {
                        // Cell 1 of the row holds the fields, split on commas and indexed by
                        // Items; a row with too few fields throws and lands in the catch.
                        var items = stepRows[(int)step][1].Split(',').ToList();
                        var slave = (JXCController.Slave)controller;
                        // Step n starts at word 1024 + 16n, e.g. step 2 at 1056: offset 0 move, 1
                        // speed, 2–3 position, 4 accel, 5 decel, 6 thrust, 7 threshold, 8 push
                        // speed, 9 positioning thrust, 10–11 area 1, 12–13 area 2, 14–15 position
                        // width.
                        slave.WriteBufferData(1024 + (16 * step), 1, GetMoveList(items[(int)Items.Move]));
                        slave.WriteBufferData(1025 + (16 * step), 1, GetWordList(ToMm(items[(int)Items.Speed], 1), 1));
                        // Position, Area1, Area2 and PosWidth pass 100 to ToMm and take two words
                        // each; speed, accel, decel and push speed pass 1 and take one word.
                        slave.WriteBufferData(1026 + (16 * step), 2, GetDWordList(ToMm(items[(int)Items.Position], 100), 1));
                        slave.WriteBufferData(1028 + (16 * step), 1, GetWordList(ToMm(items[(int)Items.Accel], 1), 1));
                        slave.WriteBufferData(1029 + (16 * step), 1, GetWordList(ToMm(items[(int)Items.Decel], 1), 1));
                        slave.WriteBufferData(1030 + (16 * step), 1, GetWordList(items[(int)Items.Thrust], 1));
                        slave.WriteBufferData(1031 + (16 * step), 1, GetWordList(items[(int)Items.Threshold], 1));
                        slave.WriteBufferData(1032 + (16 * step), 1, GetWordList(ToMm(items[(int)Items.PushSpeed], 1), 1));
                        slave.WriteBufferData(1033 + (16 * step), 1, GetWordList(items[(int)Items.PosThrust], 1));
                        slave.WriteBufferData(1034 + (16 * step), 2, GetDWordList(ToMm(items[(int)Items.Area1], 100), 1));
                        slave.WriteBufferData(1036 + (16 * step), 2, GetDWordList(ToMm(items[(int)Items.Area2], 100), 1));
                        slave.WriteBufferData(1038 + (16 * step), 2, GetDWordList(ToMm(items[(int)Items.PosWidth], 100), 1));

                        // コメント
                        controller.SetStepComment(step, items[(int)Items.Comment]);
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show(Resources.MsgFileInvalid, Resources.MsgErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return 0;
            }

            // Equals stepMax after a full write, or zero after a mismatch, since GetStepDatas
            // clears the list.
            return stepRows.Count;
        }

        /// <summary>移動方式(MoveList)に変換</summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private List<byte> GetMoveList(string data)
        {
            // Only exact, case-sensitive matches after trimming count: "ABS" gives code 1, while
            // "inc" falls through to 0.
            data = data.Trim();

            if (data == "ABS" || data == "Absolute") return new List<byte>() { 0x00, 0x01 };    //1 絶対値指定
            if (data == "INC" || data == "Relative") return new List<byte>() { 0x00, 0x02 };    //2 相対値指定

            return new List<byte>() { 0x00, 0x00 };                             //0 無効       
        }

        /// <summary>ファイルデータを行に対応した配列リストに変換</summary>
        /// <param name="fileDatas">ファイルデータ</param>
        private List<List<string>> GetStepDatas(List<List<string>> fileDatas)
        {
            var stepRows = new List<List<string>>();

            // ヘッダ確認
            if (fileDatas.Count > 0 && fileDatas[0][0] == HeaderTitle)
            {
                // A non-numeric flag cell makes int.Parse throw, and any non-zero number sets
                // inchEnable true; rows 0 to 3 must exist, or indexing throws.
                inchEnable = Convert.ToBoolean(int.Parse(fileDatas[2][1]));     //INCH
                // If the cell does not parse, TryParse sets stepMax to zero.
                int.TryParse(fileDatas[3][1], out stepMax);                     //stepNum

                // 有効行のみを抽出
                for (int i = 4; i < fileDatas.Count; i++)
                {
                    // Rows that IsRowEmpty rejects are skipped, so blank rows between steps are
                    // not counted.
                    if (!IsRowEmpty(fileDatas[i])) stepRows.Add(fileDatas[i]);
                }
            }

            // Partial data is dropped: 63 kept rows against a count of 64 return an empty list.
            if (stepRows.Count != stepMax) stepRows.Clear();

            return stepRows;
        }

        /// <summary>項目名</summary>
        protected enum Items
        {
            /// <summary>
            /// Values are positions in a step row's comma-separated cell, so this order must match
            /// the file's column order.
            /// </summary>
            Move,       //移動方式
            Speed,      //速度指令(mm/s)
            Position,   //位置指令
            Accel,      //加速度指令(mm/s2)
            Decel,      //減速度指令(mm/s2)
            Thrust,     //押付推力(%)
            Threshold,  //押付開始閾値(mm)
            PushSpeed,  //押付速度(mm/s)
            PosThrust,  //位置決め推力(%)
            Area1,      //[Area1(mm)]
            Area2,      //[Area2(mm)]
            PosWidth,   //[PosWidth(mm)]
            Comment     //[Comment(STEP[00])]
        }
    }
}
