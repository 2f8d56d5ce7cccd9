/*
 * Models one parameter of a step-data record and keeps two raw values: RawCtrl, read from the
 * controller, and RawEdit, set by editing, each with a display string. Display text is the raw
 * value times Shift, converted to inches when the language's unit text holds "{Unit}" and
 * Calveto.Unit.IsInch is set. Limits, defaults, choices and visibility are expression strings that
 * Calculator evaluates against the client and LimitRefBuffer reached through Parent.Parent.
 * Setting StrEdit drives the rest: it parses and normalizes the text, updates RawEdit, recomputes
 * Status and colours, and raises EditValueChanged. AsciiParameter replaces this with a
 * fixed-length ASCII string kept in EEPROM.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using JXCController;
using System.Xml.Serialization;

namespace ActController2.Calveto
{
    /// <summary>
    /// ASCII長パラメータ編集用
    /// </summary>
    public class AsciiParameter : StepDataItem
    {
        /// <summary>
        /// 編集中文字列
        /// </summary>
        private string _strEdit;
        /// <summary>
        /// 制御中文字列
        /// </summary>
        private string _strCtrl = string.Empty;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="param">StepDataItem</param>
        public AsciiParameter(StepDataItem param) : base()
        {
            // 値セット
            ID = param.ID;
            Parent = param.Parent;
            WordAddress = param.WordAddress;
            RequiredText = param.RequiredText;
            Attribute = param.Attribute;
            NeedReset = param.NeedReset;
            Length = param.Length;
            Byte = param.Byte;
            MaximumText = param.MaximumText;
            MinimumText = param.MinimumText;
            AvailableText = param.AvailableText;
            DefalutText = param.DefalutText;
            // The text, info and unit lists are new lists built from the source item, so later
            // changes to one item's lists don't reach the other.
            Text = new List<string>(param.Text);
            Info = new List<string>(param.Info);
            Unit = new List<string>(param.Unit);
            // Shift is set to 1, so any base-class path that scales a raw value by Shift leaves it
            // unscaled.
            Shift = 1;
        }
        /// <summary>
        /// 変更適用
        /// </summary>
        internal override void ApplyEdit()
        {
            // A null edit string is written as an empty one, which the padding below turns into
            // Byte zero bytes.
            if (StrEdit == null)
            {
                StrEdit = string.Empty;
            }
            // The ASCII bytes get Byte zero bytes appended and are then cut to exactly Byte bytes:
            // with Byte 4, "AB" becomes 41 42 00 00 and "ABCDEF" becomes 41 42 43 44.
            // Encoding.ASCII writes characters outside ASCII as '?'.
            var byteList = System.Text.Encoding.ASCII.GetBytes(StrEdit).ToList().Concat(new List<byte>(new byte[Byte])).ToList();
            // Word words are written at the item's address, so Byte 4 writes 2 words.
            Parent.Parent.Client.WriteEeprom(this.WordAddressDec, Word, byteList.GetRange(0, (int)Byte));
        }
        /// <summary>
        /// 編集パラメータ初期化
        /// </summary>
        public override void InitParameter()
        {
            // When unconnected, the edit text starts as the DefalutText expression string itself,
            // not its evaluated value, and StrCtrl keeps whatever it held before.
            string value = DefalutText;
            if (Parent?.Parent?.Client != null && 0 < Parent?.Parent?.Client.SlaveId)
            {
                // When connected, the EEPROM words are decoded as ASCII and every NUL is removed,
                // so the zero padding added by ApplyEdit doesn't show. The result also becomes the
                // controller string that GetCurrentStatus compares against.
                value = System.Text.Encoding.ASCII.GetString(Parent.Parent.Client.ReadEeprom(WordAddressDec, Word).ToArray()).Replace("\0", string.Empty) ?? "";
                this._strCtrl = value;
            }
            // Assigning through StrEdit recomputes Status for the new text.
            StrEdit = value;
        }
        /// <summary>
        /// 表記変更
        /// </summary>
        /// <returns></returns>
        protected override EditStatus GetCurrentStatus()
        {
            string value = StrEdit;
            // Only items that are shown and editable are checked; all others report NotChanged.
            if (IsRequired && CanEdit)
            {
                // With no client, or a SlaveId of 0 or less, every edit counts as an update
                // because there is no controller string to compare with.
                if (Parent?.Parent?.Client == null || Parent?.Parent?.Client.SlaveId <= 0)
                {
                    // 未接続
                    return EditStatus.Update;
                }
                // Text longer than Byte characters can't fit the EEPROM area. A null text skips
                // this check because the lifted comparison with a null length is false.
                if (Byte < value?.Length)
                { // 桁数
                    return EditStatus.UpperLimitError;
                }
                // Any difference from the EEPROM string, letter case included, counts as an
                // update.
                if (!StrCtrl.Equals(value))
                { // 値の変更
                    return EditStatus.Update;
                }
            }
            return EditStatus.NotChanged;
        }
        /// <summary>
        /// 編集中文字列
        /// </summary>
        public override string StrEdit
        {
            get
            {
                return _strEdit;
            }
            set
            {
                // Unlike the base setter, this stores the text exactly as given and raises no
                // EditValueChanged; only Status is refreshed, and the colours are left to
                // UpdateStatus.
                _strEdit = value;
                Status = GetCurrentStatus();
            }
        }
        /// <summary>
        /// 制御中文字列
        /// </summary>
        public override string StrCtrl
        {
            get
            {
                // Holds the string last read from EEPROM by InitParameter, or empty if none has
                // been read.
                return _strCtrl;
            }
        }
    }
    /// <summary>
    /// ステップデータ内パラメータ
    /// </summary>
    public class StepDataItem
    {
        /// <summary>
        /// ステップデータ
        /// </summary>
        internal StepData Parent;
        /// <summary>
        /// 値変更イベント
        /// </summary>
        public event EditValueChangedHandler EditValueChanged;
        /// <summary>
        /// 値変更イベントハンドラ
        /// </summary>
        /// <param name="wAddress">ワードアドレス</param>
        /// <param name="length">値長さ</param>
        /// <param name="value">値</param>
        public delegate void EditValueChangedHandler(uint wAddress, Length length, List<byte> value);
        /// <summary>
        /// パラメータID
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// パラメータタイプ(未使用)
        /// </summary>
        internal int ParamType { get; set; }
        /// <summary>
        /// ワードアドレス 16進数4桁
        /// </summary>
        internal string WordAddress
        {
            get
            {
                // The address is held as a number, and this form gives at least four uppercase hex
                // digits: 6699 gives "1A2B".
                return string.Format("{0:X4}", WordAddressDec);
            }
            set
            {
                // The text is parsed as hexadecimal, so "0010" sets WordAddressDec to 16; text
                // that isn't hex makes Convert.ToUInt32 throw.
                WordAddressDec = Convert.ToUInt32(value, 16);
            }
        }
        /// <summary>
        /// ワードアドレス 10進数5桁
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public uint WordAddressDec { get; private set; }
        /// <summary>
        /// 値長さ
        /// </summary>
        internal Length Length { get; set; }
        /// <summary>
        /// 値長さ(バイト)
        /// </summary>
        internal uint Byte { get; set; }
        /// <summary>
        /// 値長さ(ワード)
        /// </summary>
        public uint Word { get { return (Byte == 1 ? 1 : Byte >> 1); } }
        /// <summary>
        /// 値下限式
        /// </summary>
        internal string MinimumText { get; set; } = string.Empty;
        /// <summary>
        /// 値上限式
        /// </summary>
        internal string MaximumText { get; set; } = string.Empty;
        /// <summary>
        /// 値表示判定式
        /// </summary>
        internal string RequiredText { get; set; } = string.Empty;
        /// <summary>
        /// 値初期値式
        /// </summary>
        internal string DefalutText { get; set; } = string.Empty;
        /// <summary>
        /// 値選択値式
        /// </summary>
        internal string AvailableText { get; set; } = string.Empty;
        /// <summary>
        /// 再接続判定
        /// </summary>
        internal bool NeedReset { get; set; }
        /// <summary>
        /// 属性
        /// </summary>
        internal Attributes Attribute { get; set; }
        /// <summary>
        /// 必須
        /// </summary>
        internal bool IsRequired { get { return Required.Equals(Requireds.Required) || Required.Equals(Requireds.AlwaysShow); } }
        /// <summary>
        /// Groups the error states. The StrEdit setter uses it to send RawCtrl instead of RawEdit,
        /// and the colour methods use it to mark the field.
        /// </summary>
        internal bool IsLimitError { get { return Status.Equals(EditStatus.UpperLimitError) || Status.Equals(EditStatus.LowerLimitError) || Status.Equals(EditStatus.NotNumericError); } }
        /// <summary>
        /// 値表示
        /// </summary>
        internal bool VisibleValue
        {
            get
            {
                // Values are shown for ReadWrite, ReadOnly and FixedValue; for any other attribute
                // GetForeColor returns Transparent, which hides the text.
                return Attribute.Equals(Attributes.ReadWrite) || Attribute.Equals(Attributes.ReadOnly) || Attribute.Equals(Attributes.FixedValue);
            }
        }
        /// <summary>
        /// 値ダウンロード
        /// </summary>
        public bool CanDownloadValue
        {
            get
            {
                // Only ReadWrite items send their edited value through EditValueChanged in the
                // StrEdit setter.
                return Attribute.Equals(Attributes.ReadWrite);
            }
        }
        /// <summary>
        /// 値アップロード
        /// </summary>
        internal bool CanUploadValue
        {
            get
            {
                return true;
            } 
        }
        /// <summary>
        /// ファイル値ロード
        /// </summary>
        public bool CanLoadFileValue
        {
            get
            {
                // Hide items also take file values, even though their values aren't shown.
                return Attribute.Equals(Attributes.ReadWrite) || Attribute.Equals(Attributes.ReadOnly) || Attribute.Equals(Attributes.Hide);
            }
        }
        /// <summary>
        /// ファイル値セーブ
        /// </summary>
        internal bool CanSaveFileValue
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 値編集
        /// </summary>
        internal bool CanEdit
        {
            get
            {
                // CanEdit gates both the checks in GetCurrentStatus and the status colours.
                return Attribute.Equals(Attributes.ReadWrite);
            }
        }
        /// <summary>
        /// コピー
        /// </summary>
        internal bool CanCopy
        {
            get
            {
                bool result = true;
                // Every attribute except NotAvailable can be copied.
                if (Attribute.Equals(Attributes.NotAvailable))
                {
                    result = false;
                }
                return result;
            }
        }
        /// <summary>
        /// 初期値設定
        /// </summary>
        internal bool CanSetDefault
        {
            get
            {
                // Hide items may be reset to their default even though they can't be edited by
                // hand; paste, cut and clear follow the same rule.
                return Attribute.Equals(Attributes.ReadWrite) || Attribute.Equals(Attributes.Hide);
            }
        }
        /// <summary>
        /// ペースト
        /// </summary>
        public bool CanPaste
        {
            get
            {
                return CanSetDefault;
            }
        }
        /// <summary>
        /// カット
        /// </summary>
        internal bool CanCut
        {
            get
            {
                return CanSetDefault;
            }
        }
        /// <summary>
        /// クリア
        /// </summary>
        internal bool CanClear
        {
            get
            {
                return CanSetDefault;
            }
        }
        /// <summary>
        /// 表示判定
        /// </summary>
        internal Requireds Required
        {
            get
            {
                // An empty RequiredText means the item is always shown. Otherwise the expression
                // is evaluated on every read, so visibility follows the current values.
                if (string.IsNullOrEmpty(RequiredText))
                {
                    return Requireds.AlwaysShow;
                }
                // Client and LimitRefBuffer come from the grandparent; without a parent chain,
                // null is passed to Calculator.
                return Calculator.Eval<bool>(Parent?.Parent?.Client, Parent?.Parent?.LimitRefBuffer, RequiredText) ? Requireds.Required : Requireds.NotRequired;
            }
        }
        /// <summary>
        /// 下限値
        /// </summary>
        internal long Minimum
        {
            get
            {
                // The expression is evaluated on each read and then adjusted by RoundLength for
                // the item's Length; Maximum and Defalut do the same with their own texts.
                var result = Calculator.Eval<long>(Parent?.Parent?.Client, Parent?.Parent?.LimitRefBuffer, MinimumText);
                Calculator.RoundLength(ref result, Length);
                return result;
            }
        }
        /// <summary>
        /// 下限値文字列(倍率適用後、単位を考慮)
        /// 画面説明記載用
        /// </summary>
        internal decimal CurrentMinimum
        {
            get
            {
                // The raw bound times Shift gives the shown bound: raw -100 with Shift 0.01 gives
                // -1.00. Inch mode converts that mm value with the ceiling conversion at
                // CurrentShift.
                var min = Minimum;
                if (AllowEnterInch && Calveto.Unit.IsInch)
                {
                    return Calveto.Unit.CeilingMmToInch(CurrentShift, min * Shift);
                }
                return min * Shift;
            }
        }
        /// <summary>
        /// 上限値
        /// </summary>
        internal long Maximum
        {
            get
            {
                var result = Calculator.Eval<long>(Parent?.Parent?.Client, Parent?.Parent?.LimitRefBuffer, MaximumText);
                Calculator.RoundLength(ref result, Length);
                return result;
            }
        }
        /// <summary>
        /// 上限値文字列(倍率適用後、単位を考慮)
        /// 画面説明記載用
        /// </summary>
        internal decimal CurrentMaximum
        {
            get
            {
                var max = Maximum;
                if (AllowEnterInch && Calveto.Unit.IsInch)
                {
                    // The upper bound uses the floor conversion where the lower bound uses the
                    // ceiling one.
                    return Calveto.Unit.FloorMmToInch(CurrentShift, max * Shift);
                }
                return max * Shift;
            }
        }
        /// <summary>
        /// 初期値
        /// </summary>
        internal long Defalut
        {
            get
            {
                var result = Calculator.Eval<long>(Parent?.Parent?.Client, Parent?.Parent?.LimitRefBuffer, DefalutText);
                Calculator.RoundLength(ref result, Length);
                return result;
            }
        }
        /// <summary>
        /// 選択値一覧
        /// </summary>
        internal List<long> AvailableValues
        {
            get
            {
                List<long> result = new List<long>();
                // NULs are removed, the text is split on '|', and empty pieces are skipped, so
                // "0|10||20" yields three expressions.
                foreach (var text in AvailableText.Replace("\0", string.Empty).Split(new string[] { "|" }, StringSplitOptions.None))
                {
                    if (!string.IsNullOrEmpty(text))
                    {
                        var resultItem = Calculator.Eval<long>(Parent?.Parent?.Client, Parent?.Parent?.LimitRefBuffer, text);
                        // Values for which RoundLength returns true are left out of the list.
                        if (!Calculator.RoundLength(ref resultItem, Length))
                        {
                            result.Add(resultItem);
                        }
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// 選択値一覧(倍率適用後、単位を考慮)
        /// </summary>
        internal List<decimal> CurrentAvailableValues
        {
            get
            {
                List<decimal> result = new List<decimal>();
                // Each raw choice is scaled by Shift and, in inch mode, converted at CurrentShift,
                // so the list uses the same units as the StrEdit value that GetCurrentStatus
                // parses.
                if (AllowEnterInch && Calveto.Unit.IsInch)
                {
                    foreach (var value in AvailableValues)
                    {
                        result.Add(Calveto.Unit.MmToInch(CurrentShift, value * Shift));
                    }
                }
                else
                {
                    foreach (var value in AvailableValues)
                    {
                        result.Add(value * Shift);
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// 変更適用
        /// </summary>
        internal virtual void ApplyEdit()
        {
            // Writes the edited raw value to the controller register; the displayed text isn't
            // used.
            SetRegister(WordAddressDec, Length, RawEdit);
        }
        /// <summary>
        /// ファイル値ロード時、倍率を適用して編集中文字列に設定
        /// </summary>
        /// <param name="value">値</param>
        public virtual void SetFileParameter(string value)
        {
            // Only whole-number file values are taken; any other text leaves the edit text as it
            // was. The raw value is scaled as in SetStrEdit, so 250 with Shift 0.1 becomes "25.0".
            if (long.TryParse(value.ToString(), out long valueLong))
            {
                if (AllowEnterInch && Calveto.Unit.IsInch)
                {
                    StrEdit = Calveto.Unit.RoundMmToInch(CurrentShift, valueLong * Shift).ToString();
                }
                else
                {
                    StrEdit = (valueLong * Shift).ToString();
                }
            }
        }
        /// <summary>
        /// 表記変更
        /// </summary>
        /// <returns></returns>
        protected virtual EditStatus GetCurrentStatus()
        {
            decimal valueDecimal = 0;
            // Text that doesn't parse leaves valueDecimal at 0 and is checked as 0.
            decimal.TryParse(StrEdit, out valueDecimal);
            if (IsRequired && CanEdit)
            {
                // When unconnected, every shown editable value counts as an update because there
                // is no controller value to compare with.
                if (Parent?.Parent?.Client == null || Parent?.Parent?.Client.SlaveId <= 0)
                {
                    // 未接続
                    return EditStatus.Update;
                }
                // A value below the shown lower bound still passes if it is one of the available
                // choices. With a range of 0 to 10.00 and the choice -1, "-1" passes but "-2"
                // gives LowerLimitError.
                if (valueDecimal < CurrentMinimum  && !CurrentAvailableValues.Contains(valueDecimal))
                { // 下限値
                    return EditStatus.LowerLimitError;
                }
                if (CurrentMaximum < valueDecimal && !CurrentAvailableValues.Contains(valueDecimal))
                { // 上限値
                    return EditStatus.UpperLimitError;
                }
                // Items with a choice list hold an entry label as their text, not a number, so
                // they are also checked on RawEdit and compared by raw value.
                if (0 < ComboBox.Count)
                {
                    if (RawEdit < CurrentMinimum && !CurrentAvailableValues.Contains(valueDecimal))
                    { // 下限値
                        return EditStatus.LowerLimitError;
                    }
                    if (CurrentMaximum < RawEdit && !CurrentAvailableValues.Contains(valueDecimal))
                    { // 上限値
                        return EditStatus.UpperLimitError;
                    }
                    if (!RawCtrl.Equals(RawEdit))
                    { // 値の変更
                        return EditStatus.Update;
                    }
                }
                else
                {
                    // Both texts come from Calculator.GetFormattedValue at CurrentShift, and that
                    // is what makes a plain string comparison meaningful here.
                    if (!StrCtrl.Equals(StrEdit))
                    { // 値の変更
                        return EditStatus.Update;
                    }
                }
            }
            return EditStatus.NotChanged;
        }
        /// <summary>
        /// 編集状態
        /// </summary>
        public EditStatus Status { get; set; }
        /// <summary>
        /// 入力文字色取得
        /// </summary>
        /// <returns>文字色</returns>
        protected virtual Color GetForeColor()
        {
            // Text is shown only when the step is editable or the item's ParamType is MoveMode;
            // otherwise Transparent hides it.
            if ((Parent?.IsEditable == true) || ParamType.Equals((int)StepDatabaseDriver.ParamTypes.MoveMode))
            {
                if (this.VisibleValue)
                {
                    if (this.CanEdit)
                    {
                        if (this.Status.Equals(EditStatus.NotChanged))
                        { // 値の変更なし
                            return SystemColors.WindowText;
                        }
                        else if (this.Status.Equals(EditStatus.Update))
                        { // 値の変更あり
                            // Changed values and limit errors get their own colours; any other
                            // state falls back to the normal window text colour.
                            return Color.FromArgb(0, 113, 189);
                        }
                        else if (IsLimitError)
                        { // 上下限異常
                            return Color.FromArgb(233, 82, 149);
                        }
                        return SystemColors.WindowText;
                    }
                    else
                    { // 編集不可
                        return SystemColors.WindowText;
                    }
                }
                else
                { // 非表示
                    return Color.Transparent;
                }
            }
            else
            { // 非表示
                return Color.Transparent;
            }
        }
        /// <summary>
        /// 入力背景色取得
        /// </summary>
        /// <returns>背景色</returns>
        protected virtual Color GetBackColor()
        {
            // The background only marks limit errors. Non-editable items get the control colour,
            // and when the step isn't editable the plain window colour is used.
            if (Parent?.IsEditable == true)
            {
                if (this.CanEdit)
                {
                    if (this.Status.Equals(EditStatus.NotChanged))
                    { // 値の変更なし
                        return SystemColors.Window;
                    }
                    else if (this.Status.Equals(EditStatus.Update))
                    { // 値の変更あり
                        return SystemColors.Window;
                    }
                    else if (IsLimitError)
                    { // 上下限異常
                        return Color.FromArgb(253, 238, 245);
                    }
                    return SystemColors.Window;
                }
                else
                { // 編集不可
                    return SystemColors.Control;
                }
            }
            else
            { // 非表示
                return SystemColors.Window;
            }
        }
        /// <summary>
        /// スレーブの値を取得
        /// </summary>
        /// <param name="wordAddress">ワードアドレス</param>
        /// <param name="length">値長さ</param>
        /// <returns>値</returns>
        internal long GetRegister(uint wordAddress, Length length)
        {
            // Reads the controller register through Calculator using the grandparent's client;
            // SetRegister writes the same way.
            return Calculator.GetRegister(Parent?.Parent?.Client, wordAddress, length);
        }
        /// <summary>
        /// スレーブの値を変更
        /// </summary>
        /// <param name="wordAddress">ワードアドレス</param>
        /// <param name="length">値長さ</param>
        /// <param name="value">値</param>
        internal void SetRegister(uint wordAddress, Length length, long value)
        {
            Calculator.SetRegister(Parent?.Parent?.Client, wordAddress, length, value);
        }
        /// <summary>
        /// ファイル値を取得
        /// </summary>
        /// <param name="wordAddress">ワードアドレス</param>
        /// <param name="length">値長さ</param>
        /// <returns>値</returns>
        internal long GetEditData(uint wordAddress, Length length)
        {
            // Reads from LimitRefBuffer, the same buffer that every Calculator.Eval call here
            // receives, rather than from the controller.
            return Calculator.GetEditData(Parent?.Parent?.LimitRefBuffer, wordAddress, length);
        }
        /// <summary>
        /// ファイル値を変更
        /// </summary>
        internal void SetEditData()
        {
            // Stores RawEdit in LimitRefBuffer at this item's address and Length.
            Calculator.SetEditData(Parent?.Parent?.LimitRefBuffer, WordAddressDec, Length, RawEdit);
        }
        /// <summary>
        /// Re-expresses the edit text after the unit changes between mm and inch. It acts only on
        /// inch-capable items whose text is numeric and whose from-unit has a UnitCode other than
        /// 0. CurrentShift reads Calveto.Unit.IsInch at the time of the call, so the conversion
        /// scale follows the global unit setting rather than from or to.
        /// </summary>
        internal void UpdateUnit(StepDataDefine.UnitData from, StepDataDefine.UnitData to)
        {
            if (AllowEnterInch && decimal.TryParse(StrEdit, out decimal inch) && from.UnitCode != 0)
            {
                // An item the user hasn't changed shows its controller value in the new unit; its
                // text, already rounded, would drift a step on each conversion.
                if (Status.Equals(EditStatus.NotChanged))
                {
                    SetStrEdit(RawCtrl);
                    return;
                }
                // Edited text is converted directly; a change between two mm units or between two
                // inch units leaves it alone.
                if (!from.IsInch && to.IsInch)
                {
                    StrEdit = Calveto.Unit.RoundMmToInch(CurrentShift, inch).ToString();
                }
                if (from.IsInch && !to.IsInch)
                {
                    StrEdit = Calveto.Unit.RoundInchToMm(CurrentShift, inch).ToString();
                }
            }
        }
        /// <summary>
        /// Starts empty, so assigning an empty StrEdit to a new item changes nothing but the status
        /// and colours.
        /// </summary>
        private string _strEdit = string.Empty;
        /// <summary>
        /// 入力背景色
        /// </summary>
        public Color BackColor { get; set; } = SystemColors.Window;
        /// <summary>
        /// 入力文字色
        /// </summary>
        public Color ForeColor { get; set; } = SystemColors.WindowText;
        /// <summary>
        /// 倍率
        /// </summary>
        internal decimal Shift { get; set; } = 1;
        /// <summary>
        /// 編集中値
        /// </summary>
        internal long RawEdit { get; set; }
        /// <summary>
        /// 制御中値
        /// </summary>
        internal long RawCtrl { get; set; }
        /// <summary>
        /// 編集値設定
        /// </summary>
        /// <param name="value">値</param>
        private void SetEditValue(string value)
        {
            // Items with a choice list store the label of the matching entry, and other items
            // store a formatted number; Status is refreshed after either.
            if (0 < ComboBox.Count)
            {
                SetComboEditValue(value);
            }
            else
            {
                SetNumericEditValue(value);
            }
            Status = GetCurrentStatus();
        }
        /// <summary>
        /// 編集値(選択)設定
        /// </summary>
        /// <param name="value">値</param>
        private void SetComboEditValue(string value)
        {
            decimal valueDecimal;
            // The text is cleared first, so input that doesn't parse leaves an empty label and
            // RawEdit as it was.
            _strEdit = string.Empty;
            if (decimal.TryParse(value, out valueDecimal))
            {
                if (AllowEnterInch && Calveto.Unit.IsInch)
                { // 入力単位が「インチ」
                    // In inch mode the number is divided by Shift and converted to mm at
                    // CurrentShift before matching; in mm mode it is matched as given.
                    valueDecimal = Calveto.Unit.InchToMm(CurrentShift, valueDecimal / Shift);
                }
                // Entries are matched on their evaluated Value, and when none matches, the first
                // entry's label is shown. The caller has already checked that the list isn't
                // empty.
                ComboBox combo = ComboBox.Find(x => (decimal)x.Value == valueDecimal);
                if (combo == null)
                {
                    combo = ComboBox[0];
                }
                _strEdit = combo.CurrentText;
                // The converted value is rounded to the nearest whole raw value.
                this.RawEdit = (long)Math.Round(valueDecimal, MidpointRounding.AwayFromZero);
            }
        }
        /// <summary>
        /// 編集値(数値)設定
        /// </summary>
        /// <param name="value">値</param>
        private void SetNumericEditValue(string value)
        {
            decimal valueDecimal;
            // Text that doesn't parse leaves both the stored text and RawEdit unchanged.
            if (decimal.TryParse(value, out valueDecimal))
            {
                // The raw value is the input divided by CurrentShift, rounded half away from zero:
                // "12.345" with Shift 0.01 gives 1234.5, which rounds to 1235.
                var valueRaw = (long)Math.Round(valueDecimal / CurrentShift, MidpointRounding.AwayFromZero);
                if (AllowEnterInch && Calveto.Unit.IsInch)
                { // 入力単位が「インチ」
                    // In inch mode the raw value is the mm conversion divided by Shift, and the
                    // (long) cast truncates toward zero, so 1234.9 becomes 1234.
                    valueRaw = (long)(Calveto.Unit.InchToMm(CurrentShift, valueDecimal) / Shift);
                }
                // With Shift above 1, the text is snapped to a multiple of the step, which is
                // Shift, or Shift / 10 in inch mode. Adding half a step with the value's sign and
                // then truncating with (int) rounds half away from zero. With Shift 5, 12 becomes
                // (12 + 2.5) / 5 = 2.9, then 2, then 10; 12.5 becomes 15, and -12 becomes -10.
                if (1 < Shift)
                { // 倍率が1以上
                    if (AllowEnterInch && Calveto.Unit.IsInch)
                    { // 入力単位が「インチ」
                        decimal inchShift = Shift / 10;
                        _strEdit = Calculator.GetFormattedValue(CurrentShift, (int)(((valueDecimal + (0 <= valueDecimal ? 0.5m : -0.5m) * inchShift) / inchShift)) * inchShift);
                    }
                    else
                    { // 入力単位が「ミリメートル」
                        _strEdit = Calculator.GetFormattedValue(CurrentShift, (int)(((valueDecimal + (0 <= valueDecimal ? 0.5m : -0.5m) * Shift) / Shift)) * Shift);
                    }
                }
                else
                { // 倍率が1以下
                    // With Shift 1 or less, the text is only reformatted at CurrentShift.
                    _strEdit = Calculator.GetFormattedValue(CurrentShift, valueDecimal);
                }
                this.RawEdit = valueRaw;
            }
        }
        /// <summary>
        /// 編集中文字列
        /// </summary>
        public virtual string StrEdit
        {
            get
            {
                return _strEdit;
            }
            set
            {
                // Work is done only when the text differs from what is stored. Because the stored
                // text is normalized, setting "12" after it became "10" runs the whole path again.
                if (_strEdit != value)
                {
                    this.SetEditValue(value);
                    if (CanDownloadValue)
                    {
                        // When the edit is in a limit error state, listeners get the controller
                        // value instead, so an erroneous RawEdit is never sent. The bytes come
                        // from Calculator.ValueToByteList for this address and Length.
                        var v = IsLimitError ? RawCtrl : RawEdit;
                        EditValueChanged?.Invoke(WordAddressDec, Length, Calculator.ValueToByteList(WordAddressDec, Length, v));
                    }
                }
                // Status and colours are refreshed on every assignment, even when the text is
                // unchanged.
                UpdateStatus();
            }
        }
        /// <summary>
        /// 表示・状態設定
        /// </summary>
        public void UpdateStatus()
        {
            // Status must be set first because both colour methods read it.
            this.Status = GetCurrentStatus();
            this.BackColor = GetBackColor();
            this.ForeColor = GetForeColor();
        }
        /// <summary>
        /// 制御中文字列
        /// </summary>
        public virtual string StrCtrl
        {
            get
            {
                // Without a connected slave there is no controller value to show, so the string is
                // empty.
                if (Parent?.Parent?.Client != null && 0 < Parent?.Parent?.Client.SlaveId)
                {
                    if (AllowEnterInch && Calveto.Unit.IsInch)
                    {
                        // RawCtrl is scaled and formatted the same way as edited text, so an
                        // unchanged value's StrEdit and StrCtrl can match.
                        return Calculator.GetFormattedValue(CurrentShift, Calveto.Unit.RoundMmToInch(CurrentShift, RawCtrl * Shift));
                    }
                    return Calculator.GetFormattedValue(CurrentShift, RawCtrl * Shift);
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// 編集パラメータ初期化
        /// </summary>
        public virtual void InitParameter()
        {
            // When connected, the controller value comes from the register while the edit text
            // comes from LimitRefBuffer, so a pending edit held there is kept. When unconnected,
            // both start at the evaluated default.
            if (Parent?.Parent?.Client != null && 0 < Parent?.Parent?.Client.SlaveId)
            {
                this.RawCtrl = GetRegister(WordAddressDec, Length);
                SetStrEdit(GetEditData(WordAddressDec, Length));
            }
            else
            {
                this.RawCtrl = Defalut;
                SetStrEdit(Defalut);
            }
        }
        /// <summary>
        /// 編集パラメータ更新
        /// </summary>
        public virtual void UpdateEditParameter()
        {
            // Needs only a client, whatever its SlaveId; RawCtrl is left as it was.
            if (Parent?.Parent?.Client != null)
            {
                SetStrEdit(GetEditData(WordAddressDec, Length));
            }
        }
        /// <summary>
        /// ファイル値を設定
        /// </summary>
        /// <param name="value">ファイル値</param>
        public void SetStrEdit(long value)
        {
            // Turns a raw value into display text and assigns it through StrEdit, which parses it
            // back, updates RawEdit and may raise EditValueChanged. Raw 1234 with Shift 0.01
            // becomes "12.34".
            if (AllowEnterInch && Calveto.Unit.IsInch)
            {
                StrEdit = Calveto.Unit.RoundMmToInch(CurrentShift, value * Shift).ToString();
            }
            else
            {
                StrEdit = (value * Shift).ToString();
            }
        }
        /// <summary>
        /// 選択メニュー取得
        /// </summary>
        internal ComboBoxList ComboBox = new ComboBoxList();
        /// <summary>
        /// 説明
        /// </summary>
        public string CurrentText
        {
            get
            {
                return GetCurrentCultureString(Text);
            }
        }
        /// <summary>
        /// 説明(値の範囲情報)
        /// </summary>
        internal string CurrentInfo
        {
            get
            {
                // Range info is given under the same condition under which GetForeColor shows the
                // value text.
                if ((Parent?.IsEditable == true) || ParamType == (int)StepDatabaseDriver.ParamTypes.MoveMode)
                {
                    return GetCurrentCultureInfo(Info);
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// 単位
        /// </summary>
        public string CurrentUnit
        {
            get
            {
                return GetCurrentCultureString(Unit);
            }
        }
        /// <summary>
        /// 説明
        /// </summary>
        internal List<string> Text = new List<string>(Enum.GetValues(typeof(Language)).Length);
        /// <summary>
        /// 説明(値の範囲情報)
        /// </summary>
        internal List<string> Info = new List<string>(Enum.GetValues(typeof(Language)).Length);
        /// <summary>
        /// 単位
        /// </summary>
        internal List<string> Unit = new List<string>(Enum.GetValues(typeof(Language)).Length);
        /// <summary>
        /// 強度パラメータエラー保護アドレス　優先コード
        /// </summary>
        internal int RequiredProtectCode { get; set; } = 1;
        /// <summary>
        /// インチ入力可能判定
        /// </summary>
        private bool AllowEnterInch
        {
            get
            {
                // Inch entry is allowed when the current language's unit text contains the
                // "{Unit}" placeholder. This needs Parent.Parent and a Unit entry for that
                // language.
                return Unit[(int)Parent?.Parent?.CurrentLanguage].Contains("{Unit}");
            }
        }
        /// <summary>
        /// インチ判定値
        /// </summary>
        private decimal CurrentShift
        {
            get
            {
                // Inch values get one more decimal step: Shift 0.01 gives a CurrentShift of 0.001.
                if (AllowEnterInch && Calveto.Unit.IsInch)
                    return Shift / 10;
                return Shift;
            }
        }
        /// <summary>
        /// 現在の言語に適合した文字列を取得
        /// </summary>
        /// <param name="text">文字列一覧</param>
        /// <returns>文字列</returns>
        public string GetCurrentCultureString(List<string> text)
        {
            // Returns empty when there is no language or the list has no entry for it; otherwise
            // the entry is passed through Calveto.Unit.GetCurrentUnitString.
            if (Parent?.Parent?.CurrentLanguage != null && (int)Parent.Parent.CurrentLanguage < text.Count)
            {
                return Calveto.Unit.GetCurrentUnitString(text[(int)Parent?.Parent?.CurrentLanguage]);
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// 現在の言語に適合した文字列を取得(値の範囲情報)
        /// </summary>
        /// <param name="text">文字列一覧</param>
        /// <returns>文字列</returns>
        private string GetCurrentCultureInfo(List<string> text)
        {
            // The info template receives CurrentMinimum as {0} and CurrentMaximum as {1}.
            return string.Format(GetCurrentInfo(GetCurrentCultureString(text)), CurrentMinimum, CurrentMaximum);
        }
        /// <summary>
        /// 現在の言語に適合した文字列を取得(値の範囲情報)
        /// </summary>
        /// <param name="info">文字列</param>
        /// <returns>文字列</returns>
        private string GetCurrentInfo(string info)
        {
            if (AllowEnterInch && Calveto.Unit.IsInch)
            {
                string result = info;
                // Because the leading .* is greedy, a single-line template produces one match,
                // whose group holds the digit of its last "{n:Fd}" placeholder.
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@".*{[0-9]:(?:f|F)([0-9])}");
                var matches = regex.Matches(result);
                int beforeShift = 0;
                // Only a single match is rewritten; a template yielding no match or several
                // matches is returned as it is.
                if (matches.Count == 1)
                {
                    beforeShift = int.Parse(matches[0].Groups[1].Value);
                    // Every ":f" or ":F" followed by that digit becomes ":F" followed by the
                    // number ShiftFormat gives for Shift / 10. If ShiftFormat returns 3, "{0:F2}
                    // to {1:F2}" becomes "{0:F3} to {1:F3}".
                    var afterShift = (int)Calculator.ShiftFormat(double.Parse((Shift / 10).ToString()));
                    result = result.Replace(string.Format(":f{0}", beforeShift), string.Format(":F{0}", afterShift));
                    result = result.Replace(string.Format(":F{0}", beforeShift), string.Format(":F{0}", afterShift));
                }
                return result;
            }
            return info;
        }
    }
    /// <summary>
    /// 選択メニュー取得
    /// </summary>
    internal class ComboBoxList : List<ComboBox>
    {
    }
    /// <summary>
    /// 選択メニュー取得
    /// </summary>
    internal class ComboBox
    {
        /// <summary>
        /// ステップデータ
        /// </summary>
        private readonly StepDataItem parent;
        /// <summary>
        /// 値
        /// </summary>
        public string ValueText { get; set; }
        /// <summary>
        /// 値
        /// </summary>
        public int Value
        {
            get
            {
                // Evaluated on every read with the item's grandparent client and buffer, so a
                // choice's value can change with the controller or buffer contents.
                return Calculator.Eval<int>(parent?.Parent?.Parent?.Client, parent?.Parent?.Parent?.LimitRefBuffer, ValueText);
            }
        }
        /// <summary>
        /// 値文字列
        /// </summary>
        public List<string> Text = new List<string>(Enum.GetValues(typeof(Language)).Length);
        /// <summary>
        /// 値表示設定
        /// </summary>
        public string CurrentText
        {
            get
            {
                // Null when the entry has no parent item.
                return parent?.GetCurrentCultureString(Text);
            }
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parent">ステップデータ</param>
        public ComboBox(StepDataItem parent)
        {
            this.parent = parent;
        }
    }
}
