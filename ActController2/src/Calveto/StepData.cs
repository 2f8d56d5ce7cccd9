/*
 * Holds one step row of the step-data grid: the step's item definitions, the list of items
 * currently shown, and string properties through which grid cells read and write each parameter.
 * UpdateVisibleList rebuilds the shown list and then calls UpdateCellStyle, which recomputes
 * editability, the step label and each item's status, in that order. The shown list is indexed by
 * the numeric value of StepDatabaseDriver.ParamTypes; slot 0 is padding. Getters return empty text
 * while the step is not editable, and setters write through to every item of the same parameter
 * type. Edits to the items are passed to the parent definition through the EditValueChanged event
 * wired in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JXCController;

namespace ActController2.Calveto
{
    /// <summary>
    /// One step of the table; the Edit* properties are its cells, and Parent provides the
    /// controller and reference buffer that the Required expression is evaluated against.
    /// </summary>
    public class StepData
    {
        /// <summary>
        /// Every item defined for this step. VisibleItemList holds only the ones picked for
        /// display, at most one per parameter type.
        /// </summary>
        internal StepDataItemList Items;

        /// <summary>
        /// 親バッファー
        /// </summary>
        public StepDataDefine Parent { get; set; }


        /// <summary>
        /// データ分類
        /// </summary>
        public int StepNo { get; set; }
        /// <summary>
        /// Label shown in the step-number column; it is refreshed by UpdateCellStyle and by the
        /// EditThrust setter.
        /// </summary>
        public string StepNoText { get; set; }
        /// <summary>
        /// Label rule: on an editable step, a PushingForce item with no limit or numeric error and
        /// a raw value above 0 gives the pushing text; anything else gives the positioning text. On
        /// a step that is not editable, only the number is shown, for example "3".
        /// </summary>
        private string GetStepNoText()
        {
            if (IsEditable)
            {
                // Index 6 is safe here because IsEditable can only be true after UpdateVisibleList
                // has filled the list past MoveMode.
                if (VisibleItemList[(int)StepDatabaseDriver.ParamTypes.PushingForce] != null
                    && VisibleItemList[(int)StepDatabaseDriver.ParamTypes.PushingForce].Status != EditStatus.UpperLimitError
                    && VisibleItemList[(int)StepDatabaseDriver.ParamTypes.PushingForce].Status != EditStatus.LowerLimitError
                    && VisibleItemList[(int)StepDatabaseDriver.ParamTypes.PushingForce].Status != EditStatus.NotNumericError
                    && 0 < VisibleItemList[(int)StepDatabaseDriver.ParamTypes.PushingForce].RawEdit)
                {
                    // 押し付け
                    return $"{StepNo} {Properties.Resources.DataGridStepPushing}";
                }
                else
                {
                    // 位置決め
                    return $"{StepNo} {Properties.Resources.DataGridStepPositioning}";
                }
            }
            else
            {
                return $"{StepNo}";
            }
        }

        /// <summary>
        /// このステップの表示可否の評価式
        /// </summary>
        internal string RequiredText { get; set; }
        /// <summary>
        /// このステップに表示するかどうか
        /// </summary>
        internal bool IsRequired => (Required.Equals(Requireds.Required))
                                 || (Required.Equals(Requireds.AlwaysShow));
        /// <summary>
        /// An empty expression means the step is always shown. Otherwise the expression is
        /// evaluated as a bool against the parent's client and LimitRefBuffer; with no parent, both
        /// arguments are null.
        /// </summary>
        internal Requireds Required
        {
            get
            {
                if (string.IsNullOrEmpty(RequiredText))
                {
                    return Requireds.AlwaysShow;
                }
                else if (Calculator.Eval<bool>(Parent?.Client,
                                               Parent?.LimitRefBuffer,
                                               RequiredText))
                {
                    return Requireds.Required;
                }
                else
                {
                    return Requireds.NotRequired;
                }
            }
        }

        /// <summary>
        /// このステップの1ステップあたりのbyte数
        /// </summary>
        internal int Byte { get; set; }

        /// <summary>
        /// このステップの先頭アドレス。
        /// </summary>
        internal string WordAddress { get; set; }

        /// <summary>
        /// 表示リストを更新する
        /// </summary>
        public void UpdateVisibleList()
        {
            // このステップが必要なければ表示リストはなし
            VisibleItemList.Clear();
            // A step that is not required keeps an empty list, so every index lookup below falls
            // back to null or empty text.
            if (IsRequired)
            {
                // Slot 0 is filler. Its expression is "False" so it is never shown, and it makes
                // list index N line up with ParamTypes value N, which starts at 1.
                VisibleItemList.Add(new StepDataItem()
                {
                    Text = new List<string>() { "Padding" },
                    RequiredText = "False",
                });

                // The item list's own visible list must be refreshed before binding, because
                // BindStepDataItem reads from it.
                Items.UpdateVisibleList();
                // Adds exactly one entry per ParamTypes value, in declaration order, which may be
                // null. A filled list therefore has 1 + 12 entries.
                foreach (StepDatabaseDriver.ParamTypes paramType
                         in Enum.GetValues(typeof(StepDatabaseDriver.ParamTypes)))
                {
                    VisibleItemList.Add(BindStepDataItem(paramType));
                }
            }
            // This also runs for a step that is not required, so its editability and label are
            // reset to match the now-empty list.
            UpdateCellStyle();
        }

        /// <summary>
        /// Set only by GetIsEditable, through UpdateCellStyle or the EditMove setter.
        /// </summary>
        public bool IsEditable { get; private set; }
        /// <summary>
        /// Position can be taken only when the move-mode raw value prints as "1" and the Position
        /// item allows editing. A missing item gives false.
        /// </summary>
        public bool CanGetPos
        {
            get
            {
                var param = GetStepDataItem(StepDatabaseDriver.ParamTypes.MoveMode);
                var moveMode = param?.RawEdit.ToString().Equals("1") ?? false;
                if (moveMode)
                {
                    return GetStepDataItem(StepDatabaseDriver.ParamTypes.Position)?.CanEdit ?? false;
                }
                else
                {
                    return false;
                }
            }
        }


        public void UpdateCellStyle()
        {
            // Editability goes first because GetStepNoText reads it.
            IsEditable = GetIsEditable();
            StepNoText = GetStepNoText();
            // Null slots, such as parameter types that have no visible item, are skipped.
            UpdateStepDataStatus();
        }
        private void UpdateStepDataStatus()
        {
            foreach (var param in VisibleItemList)
            {
                param?.UpdateStatus();
            }
        }

        /// <summary>
        /// Editability comes from the MoveMode slot. If the list is too short or the slot is null,
        /// the result is false. A MoveMode item that cannot be edited makes the whole step
        /// editable. Otherwise a non-zero raw value without a limit error is required; for example,
        /// a raw value of 0 locks the step.
        /// </summary>
        internal bool GetIsEditable()
        {
            if ((int)StepDatabaseDriver.ParamTypes.MoveMode < VisibleItemList.Count)
            {
                StepDataItem stepDataItem = VisibleItemList[(int)StepDatabaseDriver.ParamTypes.MoveMode];
                if (stepDataItem == null)
                {
                    return false;
                }
                else if (false == stepDataItem.CanEdit)
                {
                    return true;
                }
                else
                {
                    return stepDataItem.RawEdit != 0 && !stepDataItem.IsLimitError;
                }
            }
            return false;
        }
        private StepDataItem BindStepDataItem(StepDatabaseDriver.ParamTypes paramType)
        {
            // Takes the first visible item whose ParamType matches. Duplicates after the first are
            // ignored for display.
            var dataItems = Items.VisibleList.Where(i => i.ParamType == (int)paramType).ToList();
            if (0 < dataItems.Count)
            {
                return dataItems[0];
            }
            return null;
        }

        /// <summary>
        /// Unlike the other Edit* getters, this one does not depend on IsEditable. Move mode is
        /// what decides editability, so it must stay readable.
        /// </summary>
        public string EditMove
        {
            get
            {
                if ((int)StepDatabaseDriver.ParamTypes.MoveMode < VisibleItemList.Count)
                {
                    return VisibleItemList[(int)StepDatabaseDriver.ParamTypes.MoveMode]?.StrEdit ?? string.Empty;
                }
                return string.Empty;
            }
            set
            {
                // Ignored when the list has fewer than two entries, for example for a step that is
                // not required.
                if ((int)StepDatabaseDriver.ParamTypes.MoveMode < VisibleItemList.Count && VisibleItemList[(int)StepDatabaseDriver.ParamTypes.MoveMode] != null)
                {
                    // A null value is written as "0". MoveMode then reads as 0, which makes
                    // GetIsEditable false unless the item cannot be edited.
                    SetItems(StepDatabaseDriver.ParamTypes.MoveMode, value ?? "0");
                    // Editability is recomputed at once because it depends on the value just
                    // written. The step label is not refreshed here.
                    IsEditable = GetIsEditable();
                }
            }
        }
        /// <summary>
        /// CanPaste and the *Attribute properties look up the item list directly rather than
        /// VisibleItemList. A missing item gives false or NotAvailable.
        /// </summary>
        public bool CanMoveModePaste => BindStepDataItem(StepDatabaseDriver.ParamTypes.MoveMode)?.CanPaste ?? false;
        
        public bool CanSpeedPaste => BindStepDataItem(StepDatabaseDriver.ParamTypes.Speed)?.CanPaste ?? false;
        public string EditSpeed
        {
            get
            {
                return GetItem(StepDatabaseDriver.ParamTypes.Speed);
            }
            set
            {
                SetItems(StepDatabaseDriver.ParamTypes.Speed, value);
            }
        }
        public Attributes PositionAttribute => BindStepDataItem(StepDatabaseDriver.ParamTypes.Position)?.Attribute ?? Attributes.NotAvailable;
        public string EditPosition
        {
            get
            {
                return GetItem(StepDatabaseDriver.ParamTypes.Position);
            }
            set
            {
                SetItems(StepDatabaseDriver.ParamTypes.Position, value);
            }
        }
        public Attributes AccelAttribute => BindStepDataItem(StepDatabaseDriver.ParamTypes.Accel)?.Attribute ?? Attributes.NotAvailable;
        public string EditAccel
        {
            get
            {
                return GetItem(StepDatabaseDriver.ParamTypes.Accel);
            }
            set
            {
                SetItems(StepDatabaseDriver.ParamTypes.Accel, value);
            }
        }
        public Attributes DecelAttribute => BindStepDataItem(StepDatabaseDriver.ParamTypes.Decel)?.Attribute ?? Attributes.NotAvailable;
        public string EditDecel
        {
            get
            {
                return GetItem(StepDatabaseDriver.ParamTypes.Decel);
            }
            set
            {
                SetItems(StepDatabaseDriver.ParamTypes.Decel, value);
            }
        }
        public Attributes ThrustAttribute => BindStepDataItem(StepDatabaseDriver.ParamTypes.PushingForce)?.Attribute ?? Attributes.NotAvailable;
        /// <summary>
        /// The setter also refreshes the label, because the pushing force decides between the
        /// pushing and positioning text.
        /// </summary>
        public string EditThrust
        {
            get
            {
                return GetItem(StepDatabaseDriver.ParamTypes.PushingForce);
            }
            set
            {
                SetItems(StepDatabaseDriver.ParamTypes.PushingForce, value);
                StepNoText = GetStepNoText();
            }
        }
        public Attributes ThresholdAttribute => BindStepDataItem(StepDatabaseDriver.ParamTypes.TriggerLV)?.Attribute ?? Attributes.NotAvailable;
        public string EditThreshold
        {
            get
            {
                return GetItem(StepDatabaseDriver.ParamTypes.TriggerLV);
            }
            set
            {
                SetItems(StepDatabaseDriver.ParamTypes.TriggerLV, value);
            }
        }
        public Attributes PushingSpeedAttribute => BindStepDataItem(StepDatabaseDriver.ParamTypes.PushingSpeed)?.Attribute ?? Attributes.NotAvailable;
        public string EditPushSpeed
        {
            get
            {
                return GetItem(StepDatabaseDriver.ParamTypes.PushingSpeed);
            }
            set
            {
                SetItems(StepDatabaseDriver.ParamTypes.PushingSpeed, value);
            }
        }
        public string EditPosThrust
        {
            get
            {
                return GetItem(StepDatabaseDriver.ParamTypes.MovingForce);
            }
            set
            {
                SetItems(StepDatabaseDriver.ParamTypes.MovingForce, value);
            }
        }
        public string EditArea1
        {
            get
            {
                return GetItem(StepDatabaseDriver.ParamTypes.Area1);
            }
            set
            {
                SetItems(StepDatabaseDriver.ParamTypes.Area1, value);
            }
        }
        public string EditArea2
        {
            get
            {
                return GetItem(StepDatabaseDriver.ParamTypes.Area2);
            }
            set
            {
                SetItems(StepDatabaseDriver.ParamTypes.Area2, value);
            }
        }
        public string EditPosWidth
        {
            get
            {
                return GetItem(StepDatabaseDriver.ParamTypes.PositionWidth);
            }
            set
            {
                SetItems(StepDatabaseDriver.ParamTypes.PositionWidth, value);
            }
        }
        /// <summary>
        /// The comment is stored here and, when the parent's client is a JxcController, also sent
        /// to it under this step number.
        /// </summary>
        public string EditComment
        {
            get
            {
                return _editComment;
            }
            set
            {
                _editComment = value;
                if (Parent?.Client is JxcController client)
                {
                    client.SetStepComment((uint)StepNo, value);
                }
            }
        }
        /// <summary>
        /// The parameter type's numeric value is used directly as the list index. This works
        /// because of the padding in slot 0.
        /// </summary>
        public StepDataItem GetStepDataItem(StepDatabaseDriver.ParamTypes paramType)
        {
            if ((int)paramType < VisibleItemList.Count)
            {
                return VisibleItemList[(int)paramType];
            }
            return null;
        }
        /// <summary>
        /// Returns every item of that type from the full item list, not just the displayed one. The
        /// guard only checks that the visible list was filled; for a step that is not required it
        /// returns null.
        /// </summary>
        public List<StepDataItem> GetStepDataItems(StepDatabaseDriver.ParamTypes paramType)
        {
            if ((int)paramType < VisibleItemList.Count)
            {
                return this.Items.FindAll(i => i.ParamType == (int)paramType);
            }
            return null;
        }
        
        /// <summary>
        /// Shared getter for the Edit* properties: blank while the step is not editable, or when no
        /// item is shown for the type.
        /// </summary>
        private string GetItem(StepDatabaseDriver.ParamTypes paramType)
        {
            var stepDataItem =  GetStepDataItem(paramType);
            if (IsEditable && stepDataItem != null)
            {
                return stepDataItem.StrEdit;
            }
            return string.Empty;
        }

        /// <summary>
        /// Writes to every item of the type, including ones that are not visible, but only those
        /// that accept a value (CanSetDefault). MoveMode skips the IsEditable check; otherwise a
        /// locked step could never be unlocked, since editability comes from MoveMode.
        /// </summary>
        internal void SetItems(StepDatabaseDriver.ParamTypes paramType, string value)
        {
            var stepDataItems = GetStepDataItems(paramType);
            if (stepDataItems != null)
            {
                foreach (var stepDataItem in stepDataItems)
                {
                    if ((paramType == StepDatabaseDriver.ParamTypes.MoveMode || IsEditable)
                        && stepDataItem?.CanSetDefault == true)
                    {
                        stepDataItem.StrEdit = value;
                    }
                }
            }
        }

        /// <summary>
        /// Single-item variant: it writes only the displayed item and requires IsEditable even for
        /// MoveMode.
        /// </summary>
        private void SetItem(StepDatabaseDriver.ParamTypes paramType, string value)
        {
            var stepDataItem = GetStepDataItem(paramType);
            if (IsEditable && stepDataItem?.CanSetDefault == true)
            {
                stepDataItem.StrEdit = value;
            }
        }

        /// <summary>
        /// Filled by UpdateVisibleList and read by index throughout this class and by
        /// StepDataDefine.
        /// </summary>
        public List<StepDataItem> VisibleItemList = new List<StepDataItem>(Enum.GetValues(typeof(StepDatabaseDriver.ParamTypes)).Length);

        private string _editComment = string.Empty;

        public StepData()
        {
            // The item list is created with this step as its owner.
            Items = new StepDataItemList(this, null);
        }
        public StepData(StepDataDefine prarent) : this()
        {
            Parent = prarent;
            if (prarent != null)
            {
                // Edits to any item are forwarded to the parent, which mirrors them into its
                // LimitRefBuffer. Without a parent, edits are not mirrored anywhere.
                Items.EditValueChanged += prarent.EditValueChanged;
            }
        }
    }
}
