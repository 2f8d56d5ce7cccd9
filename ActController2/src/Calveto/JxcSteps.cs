/*
 * Manages all 64 steps of one slave as copies of a single XML template, each renumbered so its
 * parameters shift by 0x10 words per step. Callers select parameters by a half-open word address
 * range and then clear control texts, load defaults, fill texts from byte images, pack edit values
 * into a zero-padded byte image, or group changed parameters into contiguous write blocks. Every
 * range method walks indices 0 to 63, so Initialize must have produced all 64 steps first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JXCController;
using Mac;

namespace ActController2.Calveto
{
    /// <summary>
    /// スレーブを１台に含まれる最大ステップ数個分の情報をまとめたクラス
    /// このクラスのインスタンスを使用して、アプリケーション内のスレーブの
    /// ステップデータを完全にハンドリングする
    /// </summary>
    [Serializable]
    public class JxcSteps
    {
        /// <summary>
        /// Fixed step count: Initialize creates exactly this many, and SelectStepBaseList indexes
        /// up to it without checking StepDatas.Count.
        /// </summary>
        private const int stepMax = 64;

        public List<JxcStep> StepDatas = new List<JxcStep>();

        /// <summary>
        /// 指定された項目の現在値をデフォルトにする
        /// </summary>
        public void SetDafault(List<StepBase> bases)
        {
            // Resets only the edit text of the given parameters; their control texts are left as
            // they are, unlike in SetDefaultValueToList.
            foreach (var item in bases)
            {
                item.StrEdit = item.StrDefault;
            }
        }

        /// <summary>
        /// JxcStepへ初期化を行う
        /// </summary>
        /// <param name="fileName">ステップデータのファイル名</param>
        /// <returns>全ステップ分のステップデータ</returns>
        public static JxcSteps Initialize(string fileName)
        {
            // When the template cannot be read, the result has no steps, and later range calls
            // throw on StepDatas[0].
            JxcSteps steps = new JxcSteps();
            JxcStep template = JxcStep.Deserialize(fileName);
            if (template is null == false)
            {
                for (int i = 0; i < stepMax; i++)
                {
                    // Each step is built with DeepCopyUtils.DeepCopy of the template and then
                    // renumbered. Setting StepNo shifts every parameter's word address by i ×
                    // 0x10, so step 5 moves a base of 0x400 to 0x450.
                    steps.StepDatas.Add((JxcStep)DeepCopyUtils.DeepCopy(template));
                    steps.StepDatas[i].StepNo = i;
                }
            }
            return steps;
        }

        /// <summary>
        /// 現在値の入力値を消去する
        /// </summary>
        /// <param name="wAddress">基点のワードアドレス</param>
        /// <param name="wLength">アドレス長</param>
        public void ClearCtrlValue(uint wAddress, uint wLength)
        {
            List<StepBase> baseList = SelectStepBaseList(wAddress, wLength);
            foreach (StepBase item in baseList)
            {
                item.ClearStrCtrl();
            }
        }

        /// <summary>
        /// 編集用入力値に、デフォルト値を設定する
        /// </summary>
        /// <param name="wAddress">基点のワードアドレス</param>
        /// <param name="wLength">アドレス長</param>
        public void SetDefaultValueToList(uint wAddress, uint wLength)
        {
            List<StepBase> baseList = SelectStepBaseList(wAddress, wLength);
            foreach (StepBase item in baseList)
            {
                // Edit text gets the default and both control texts are blanked. Parameters whose
                // EditStatus compares StrCtrl with StrEdit, such as Thrust, Area1 and Area2, then
                // report Update for any non-empty default.
                item.StrEdit = item.StrDefault;
                item.StrCtrl = string.Empty;
                item.StrCtrlInch = string.Empty;
            }
        }

        /// <summary>
        /// 参照したバイト配列から編集用入力値と現在値に設定する
        /// </summary>
        /// <param name="wAddress">基点のワードアドレス</param>
        /// <param name="wLength">アドレス長</param>
        /// <param name="editFrom">編集用入力値の元になるバイト配列</param>
        /// <param name="ctrlFrom">現在値の元になるバイト配列</param>
        public void SetValueToList(uint wAddress, uint wLength, List<byte> editFrom, List<byte> ctrlFrom)
        {
            List<StepBase> baseList = SelectStepBaseList(wAddress, wLength);
            foreach (var item in baseList)
            {
                // Offsets are measured from Move of step 0, so both byte lists must start at that
                // parameter's byte address and reach every selected parameter.
                uint index = item.ByteAddress - StepDatas[0].Items[0].ByteAddress;
                item.ToStrEdit(editFrom, index);
                item.ToStrCtrl(ctrlFrom, index);
            }
        }

        /// <summary>
        /// ワードアドレス、ワードサイズで指定した範囲の要素のリストを取得する
        /// ステータスを指定した場合は、そのステータスの要素のみを取得する
        /// </summary>
        /// <param name="wAddress">基点のワードアドレス</param>
        /// <param name="wLength">アドレス長</param>
        /// <param name="status">取得したいステータスの種類</param>
        /// <returns>範囲内の要素のリスト</returns>
        public List<StepBase> SelectStepBaseList(uint wAddress, uint wLength, ParamBase.StatusType status = ParamBase.StatusType.Undef)
        {
            // Results come step by step from 0 to 63, in Items order within each step. The range
            // is half-open, so a parameter exactly at wAddress + wLength is left out.
            List<StepBase> baseList = new List<StepBase>();
            for (int step = 0; step < stepMax; step++)
            {
                List<StepBase> stepItems = new List<StepBase>();
                if(status == ParamBase.StatusType.Undef)
                {
                    stepItems = StepDatas[step].Items.FindAll((item) => { return wAddress <= item.WordAddressDec && item.WordAddressDec < wAddress + wLength; });
                }
                else
                {
                    // A status other than Undef also evaluates EditStatus for each in-range
                    // parameter and keeps only exact matches.
                    stepItems = StepDatas[step].Items.FindAll((item) => { return wAddress <= item.WordAddressDec && item.WordAddressDec < wAddress + wLength && item.EditStatus == status; });
                }
                if (stepItems.Count > 0)
                {
                    baseList.AddRange(stepItems);
                }
            }
            return baseList;
        }
        /// <summary>
        /// 全ステップをバイト配列に格納する
        /// </summary>
        /// <returns>バイト配列</returns>
        public List<byte> ToByteList()
        {
            // 指定アドレスに書き込みたい要素の範囲を抽出する
            List<StepBase> baseList = SelectStepBaseList(1024, 1024);
            // Covers words 1024 to 2047; the byte start 2048 is 1024 doubled, matching the
            // wAddress << 1 conversion in the next overload.
            return ToByteList(baseList, 2048);
        }
        /// <summary>
        /// 全ステップを指定されたアドレスでバイト配列に格納する
        /// </summary>
        /// <param name="wAddress">転送先ワードアドレス</param>
        /// <param name="wLength">ワードアドレス長</param>
        /// <returns>バイト配列</returns>
        public List<byte> ToByteList(uint wAddress, uint wLength)
        {
            // 指定アドレスに書き込みたい要素の範囲を抽出する
            List<StepBase> baseList = SelectStepBaseList(wAddress, wLength);
            // Shifting left by one turns a word address into a byte address, e.g. word 0x400
            // becomes byte 0x800.
            return ToByteList(baseList, wAddress << 1);
        }
        /// <summary>
        /// 要素のリストを指定されたアドレスでバイト配列に格納する
        /// </summary>
        /// <param name="baseList">格納する要素のリスト</param>
        /// <param name="bAddress">転送先バイトアドレス</param>
        /// <returns>バイト配列</returns>
        public List<byte> ToByteList(List<StepBase> baseList, uint bAddress)
        {
            // Builds a contiguous image that starts at bAddress, filling gaps with zero bytes. The
            // list should be in ascending address order; a parameter already behind the current
            // length gets no padding and is appended at once.
            List<byte> byteList = new List<byte>();
            for (int i = 0; i < baseList.Count; i++)
            {
                // 要素のアドレスまで抜ける
                while (byteList.Count < baseList[i].ByteAddress - bAddress )
                {
                    byteList.Add(0);
                }
                
                // 要素がバイトになるならば追加
                if((baseList[i].GetType() == typeof(Int1ByteHi_4BitHi))
                    || (baseList[i].GetType() == typeof(Combo1ByteHi_4BitHi))
                    || (baseList[i].GetType() == typeof(Int1ByteLo_4BitHi))
                    || (baseList[i].GetType() == typeof(Combo1ByteLo_4BitHi)))
                {
                    // The four nibble types share one byte: the upper four bits come from this
                    // parameter and the lower four from the next, which is consumed too, so each
                    // must be followed by its partner. For example, 0x3A then 0x05 gives 0x35.
                    byteList.Add((byte)((baseList[i].EditToByteList()[0] & 0xF0) | (baseList[i + 1].EditToByteList()[0] & 0x0F)));
                    // ループを次の要素へ進める
                    i++;
                }
                else
                {
                    // Any other parameter appends its own EditToByteList output, most significant
                    // byte first for the two- and four-byte classes.
                    byteList.AddRange(baseList[i].EditToByteList());
                }
            }
            return byteList;
        }

        /// <summary>
        /// 更新のあった、ワードアドレス、ワード長のリストを返す
        /// </summary>
        /// <param name="wAddress">送信範囲ワードアドレス最小値</param>
        /// <param name="wLength">送信範囲ワード長さ</param>
        /// <returns>更新地点と長さ</returns>
        public List<uint[]> GetUpdatedList(uint wAddress, uint wLength)
        {
            // Each entry is {start word address, length in words} for a run of Update parameters
            // that touch or overlap, found by walking the list in selection order.
            List<uint[]> updateBlocks = new List<uint[]>();
            List<StepBase> updatedItems = SelectStepBaseList(wAddress, wLength, ParamBase.StatusType.Update);

            // ダミーデータ、番兵
            updatedItems.Add(new StepBase { No = 0, WordAddressDec = 0 });

            // The sentinel with No 0 ends every run at the last real parameter; a Count above 1
            // means at least one real parameter was selected.
            if (updatedItems.Count > 1)
            {
                for (int i = 0; i < updatedItems.Count - 1; i++)
                {
                    // 連続して更新の必要があるアドレスを探す
                    int offset = 0;
                    uint head = updatedItems[i + offset].WordAddressDec;
                    int blockLength = (int)updatedItems[i + offset].Byte;
                    // A run grows while the current parameter's address plus its Word reaches the
                    // next one's address, the next is not the sentinel, and the bytes collected so
                    // far are at most 127. The size test comes before adding, so a run can end
                    // above 127 bytes, e.g. 126 + 4 = 130.
                    while (updatedItems[i + offset].WordAddressDec + updatedItems[i + offset].Word >= updatedItems[i + offset + 1].WordAddressDec
                             && updatedItems[i + offset + 1].No > 0    // ダミーデータは除く
                             && blockLength <= 127)
                    {
                        blockLength += updatedItems[i + offset + 1].Byte;
                        offset++;
                        if(i + offset >= updatedItems.Count - 1)
                        {
                            break;
                        }
                    }
                    // Bytes round up to whole words. Three parameters with Word 1 and Byte 2 at
                    // 0x400, 0x401 and 0x402 give blockLength 6 and the entry {0x400, 3}. The head
                    // is cut to 16 bits and the length to 8.
                    updateBlocks.Add(new uint[] {(ushort) head, (byte)((blockLength + 1) >> 1 & 0xFF) }); // 1 ワード（2バイト）単位へ丸める
                    // Skips the parameters merged into this run so that the next run starts after
                    // them.
                    i += offset;
                }
            }
            return updateBlocks;
        }
    }
}
