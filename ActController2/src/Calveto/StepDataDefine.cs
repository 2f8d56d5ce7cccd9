/*
 * Owns the full set of steps for one controller, together with LimitRefBuffer, a local copy of
 * controller memory that step and item expressions read. The buffer is filled from the controller
 * (InitLimitRefBuffer), kept current as items change (EditValueChanged), and parts of it are
 * reloaded from EEPROM when edits cannot be kept (CancelUpdateLimitReferenceBuffer). GetUpdateList
 * collects changed words for sending, and ApplyEdit commits visible changes. DisplayedUnit records
 * which unit the edit values are in, so UpdateUnit converts them only when the controller's unit
 * differs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using JXCController;
using JXCController.Datas;

namespace ActController2.Calveto
{
    /// <summary>
    /// StepDatabaseDriver.GetParameters builds instances of this class and fills StepList from the
    /// database.
    /// </summary>
    public class StepDataDefine
    {
        /// <summary>
        /// このバッファが扱うコントローラ
        /// </summary>
        public Slave Client { get; private set; }
        /// <summary>
        /// The unit the current edit values are expressed in. It is set after every full load or
        /// conversion.
        /// </summary>
        private StepDataDefine.UnitData DisplayedUnit = new StepDataDefine.UnitData();
        /// <summary>
        /// Builds a fresh instance on each read, so comparisons with DisplayedUnit must go through
        /// the value-based Equals below.
        /// </summary>
        private StepDataDefine.UnitData CurrentUnit
        {
            get
            {
                return new StepDataDefine.UnitData
                {
                    UnitCode = Unit.CurrentControllerUnitCode,
                    IsInch = Unit.IsInch
                };
            }
        }
        public string CurrentUnitName => Unit.Text;

        /// <summary>
        /// A value pair of unit code and inch flag. Two instances are equal when both fields match.
        /// </summary>
        internal class UnitData
        {
            internal Unit.UnitCode UnitCode;
            internal bool IsInch { get; set; }
            public override bool Equals(object obj)
            {
                UnitData data = obj as UnitData;
                return data != null 
                    && data.UnitCode == UnitCode
                    && data.IsInch == IsInch;
            }
            /// <summary>
            /// Combines the hashes of the same two fields that Equals compares, so equal instances
            /// hash alike.
            /// </summary>
            public override int GetHashCode()
            {
                var hashCode = 141887139;
                hashCode = hashCode * -1521134295 + UnitCode.GetHashCode();
                hashCode = hashCode * -1521134295 + IsInch.GetHashCode();
                return hashCode;
            }
        }
        public string FileVersion { get; set; } = string.Empty;

        /// <summary>
        /// 速度等の単位をチェックするためのバッファ
        /// </summary>
        internal EepromDatas LimitRefBuffer = new EepromDatas(74782);

        /// <summary>
        /// Initial capacity is JxcController.StepMax. GetParameters replaces the list with the one
        /// read from the database.
        /// </summary>
        public List<StepData> StepList = new List<StepData>(JxcController.StepMax);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="client">このコントローラー</param>
        public StepDataDefine(Slave client)
        {
            Client = client;
        }
        /// <summary>
        /// Commits only displayed items that can be downloaded and whose status is Update. Hidden
        /// items are left alone.
        /// </summary>
        public void ApplyEdit()
        {
            foreach (var step in this.StepList)
            {
                foreach (var wordItem in step.VisibleItemList)
                {
                    if (wordItem.CanDownloadValue)
                    {
                        if (wordItem.Status.Equals(EditStatus.Update))
                        {
                            wordItem.ApplyEdit();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Unlike ApplyEdit, this walks every item, hidden ones included. Each changed item yields
        /// the pair {WordAddressDec, Word}.
        /// </summary>
        public List<uint[]> GetUpdateList()
        {
            List<uint[]> updateItems = new List<uint[]>();
            foreach (var step in this.StepList)
            {
                foreach (var wordItem in step.Items)
                {
                    if (wordItem.Status.Equals(EditStatus.Update))
                    {
                        updateItems.Add(new uint[] { wordItem.WordAddressDec, wordItem.Word });
                    }
                }
            }
            return updateItems;
        }

        /// <summary>
        /// Mirrors one item's new raw bytes into LimitRefBuffer according to its length kind.
        /// Length kinds not handled here write nothing.
        /// </summary>
        public void EditValueChanged(uint wAddress, Length length, List<Byte> value)
        {
            switch (length)
            {
                // Single-byte kinds write only when exactly one byte arrives; a list of any other
                // size is ignored.
                case Length.Byte:
                case Length.BitAddress:
                    if (value.Count == 1)
                    {
                        this.LimitRefBuffer.WriteHiByte(wAddress, value[0]);
                    }
                    break;
                case Length.Bit:
                case Length.ShortLongAddress:
                    if (value.Count == 1)
                    {
                        this.LimitRefBuffer.WriteLoByte(wAddress, value[0]);
                    }
                    break;
                // The middle argument is the number of words: 1 for the short kinds, 2 for the
                // long and float kinds.
                case Length.ShortLongSigned:
                case Length.ShortLongUnsigned:
                    this.LimitRefBuffer.Write(wAddress, 1, value);
                    break;
                case Length.LongtFloatSigned:
                case Length.LongtFloatUnsigned:
                    this.LimitRefBuffer.Write(wAddress, 2, value);
                    break;
                case Length.HiNibbleBit:
                    {
                        // Keeps only the low four bits of the current byte and ORs the new value
                        // into them, so the upper four bits come from the new value.
                        var mask = this.LimitRefBuffer.ReadHiByte(wAddress) & 0b_0000_1111;
                        this.LimitRefBuffer.WriteHiByte(wAddress, (byte)((value[0]) | mask));
                    }
                    break;
                case Length.HiNibbleBitInverted:
                    {
                        // Keeps only the high four bits of the current byte and ORs the new value
                        // into them, so the lower four bits come from the new value.
                        var mask = this.LimitRefBuffer.ReadHiByte(wAddress) & 0b_1111_0000;
                        this.LimitRefBuffer.WriteHiByte(wAddress, (byte)((mask) | value[0]));
                    }
                    break;
                // Same merge as the high-byte case, applied to the low byte. For example, a
                // current byte of 0x3A keeps 0x0A, and a new value of 0x50 gives 0x5A.
                case Length.LoNibbleBit:
                    {
                        var mask = this.LimitRefBuffer.ReadLoByte(wAddress) & 0b_0000_1111;
                        this.LimitRefBuffer.WriteLoByte(wAddress, (byte)((value[0]) | mask));
                    }
                    break;
                case Length.LoNibbleBitInverted:
                    {
                        // Keeps the high four bits. For example, a current byte of 0x3A keeps
                        // 0x30, and a new value of 0x05 gives 0x35.
                        var mask = this.LimitRefBuffer.ReadLoByte(wAddress) & 0b_1111_0000;
                        this.LimitRefBuffer.WriteLoByte(wAddress, (byte)((mask) | value[0]));
                    }
                    break;
            }
        }
        /// <summary>
        /// 編集データのコピーを生成してスレーブから受け取る
        /// </summary>
        protected void InitLimitRefBuffer()
        {
            // Replaces the buffer with the controller's current read buffer. With no client, null
            // is passed to Copy.
            LimitRefBuffer.Copy(Client?.ReadBufferData());
        }

        /// <summary>
        /// 新規接続時の処理
        /// （ドメインが新規に変更した時、初期化する）
        /// </summary>
        /// <param name="newController">新規接続したスレーブ</param>
        public virtual void InitLimitRefBuffer(Slave newController)
        {
            // The client is set before copying so the buffer comes from the new controller.
            Client = newController;
            InitLimitRefBuffer();
        }
        /// <summary>
        /// 新規接続時の処理
        /// （ドメインが新規に変更した時、初期化する）
        /// </summary>
        /// <param name="newController">新規接続したスレーブ</param>
        public virtual void InitParameters(Slave newController)
        {
            // The buffer must be filled first: InitParameters rebuilds the visible lists, and the
            // Required expressions are evaluated against LimitRefBuffer.
            InitLimitRefBuffer(newController);
            InitParameters();
        }
        /// <summary>
        /// For each step, its items are initialised first and then the step rebuilds its visible
        /// list and cell state, so the visible list reflects the fresh values.
        /// </summary>
        public virtual void InitParameters()
        {
            foreach (var param in StepList)
            {
                foreach (var item in param.Items)
                {
                    item.InitParameter();
                }
                param.UpdateVisibleList();
            }
            // The freshly loaded values are in the controller's current unit, so no later
            // UpdateUnit conversion is needed for them.
            DisplayedUnit = CurrentUnit;
        }

        /// <summary>
        /// 保持している制限参照用バッファを更新する
        /// 通信、ファイルインポートなどの全てのデータ更新のあと行うこと
        /// </summary>
        public virtual void CancelUpdateLimitReferenceBuffer()
        {
            // Restores the buffer for every item whose edit cannot be kept, by rereading that
            // address range from the controller's EEPROM.
            foreach (StepData step in StepList)
            {
                foreach (StepDataItem item in step.Items)
                {
                    // The item's displayed counterpart is matched by address and word count.
                    // Having no counterpart counts as not downloadable.
                    bool canDownloadValue
                        = step.VisibleItemList.Find(i => i.WordAddressDec == item.WordAddressDec
                                                         && i.Word == item.Word)
                                              ?.CanDownloadValue ?? false;
                    if (item.IsLimitError || !canDownloadValue)
                    {
                        LimitRefBuffer.Write(item.WordAddressDec,
                                             item.Word,
                                             Client?.ReadEeprom(item.WordAddressDec, item.Word));
                    }
                }
            }
        }

        /// <summary>
        /// このバッファが保持しているパラメータ現在値を、
        /// 指定したバッファのパラメータで更新する
        /// （インポート時の動作）
        /// </summary>
        /// <param name="newBuffer">このバッファが保持しているパラメータ現在値</param>
        public virtual void UpdateEditParameters(StepDataDefine newBuffer)
        {
            // Walks newBuffer's own steps: items that accept a file value take it through
            // UpdateEditParameter, and each of those steps rebuilds its visible list.
            foreach (var newStep in newBuffer.StepList)
            {
                foreach (var newParam in newStep.Items)
                {
                    if (newParam.CanLoadFileValue)
                    {
                        newParam.UpdateEditParameter();
                    }
                }
                newStep.UpdateVisibleList();
            }
            // Only this instance's unit record changes here; it is marked as already in the
            // current unit.
            DisplayedUnit = CurrentUnit;
        }
        /// <summary>
        /// 単位チェンジに対応するため、数値をチェックする
        /// </summary>
        public void UpdateUnit()
        {
            // Converts only when the unit differs, for example when the controller switched
            // between metric and inch. Every item, hidden ones included, receives both the old and
            // new unit.
            if (!DisplayedUnit.Equals(CurrentUnit))
            {
                foreach (var step in StepList)
                {
                    foreach (var param in step.Items)
                    {
                        param.UpdateUnit(DisplayedUnit, CurrentUnit);
                    }
                }
                // The new unit is recorded so the next call does nothing unless the unit changes
                // again.
                DisplayedUnit = CurrentUnit;
            }
        }
        public Language CurrentLanguage
        {
            get
            {
                // Maps the UI culture's two-letter code, such as "ja", onto Language. A code that
                // is not a defined member falls back to en.
                if (Enum.TryParse(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, out Language lang))
                {
                    return lang;
                }
                return Language.en;
            }
        }
    }
}
