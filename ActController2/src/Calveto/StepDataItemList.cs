/*
 * Holds the parameters of one step and attaches each one to that step and to the list's edit
 * handlers. Items of length C5 or C6 are stored as AsciiParameter wrappers. UpdateVisibleList
 * rebuilds VisibleList by choosing, for each address and length slot, which items to show: the
 * required item with the highest protect code, or else the items that are always shown.
 */
using System.Collections.Generic;
using System.Linq;
using JXCController;

namespace ActController2.Calveto
{
    /// <summary>
    /// StepData内パラメータ一覧
    /// </summary>
    public class StepDataItemList : List<StepDataItem>
    {
        /// <summary>
        /// ステップデータ
        /// </summary>
        private readonly StepData parent;
        /// <summary>
        /// 画面表示一覧
        /// </summary>
        public List<StepDataItem> VisibleList { get; private set; } = new List<StepDataItem>();
        /// <summary>
        /// 編集ファイル値
        /// </summary>
        internal List<byte> EditData = new List<byte>();
        /// <summary>
        /// 値変更イベント
        /// </summary>
        public event StepDataItem.EditValueChangedHandler EditValueChanged;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parent">ステップデータ</param>
        /// <param name="editEvent">値変更イベント</param>
        public StepDataItemList(StepData parent, StepDataItem.EditValueChangedHandler editEvent = null)
        {
            this.parent = parent;
            if (editEvent != null)
            {
                // The constructor's handler is on the list's event before any Add, so it reaches
                // every item added later.
                EditValueChanged += editEvent;
            }
        }
        /// <summary>
        /// StepDataItem追加
        /// </summary>
        /// <param name="value">StepDataItem</param>
        public new void Add(StepDataItem value)
        {
            value.Parent = parent;
            // Adds the handlers the list has at this moment. A delegate is combined as a value, so
            // handlers subscribed to the list later never reach this item.
            value.EditValueChanged += EditValueChanged;
            // For C5 and C6 lengths, an AsciiParameter built from the item's fields is stored
            // instead of the item itself.
            if (value.Length == Length.C5 || value.Length == Length.C6)
            {
                base.Add(new AsciiParameter(value));
            }
            else
            {
                base.Add(value);
            }
        }
        /// <summary>
        /// 画面表示一覧更新
        /// </summary>
        public void UpdateVisibleList()
        {
            // Rebuilt on demand because Required evaluates its expressions against the current
            // values.
            InitVisibleList();
        }
        /// <summary>
        /// 画面表示一覧作成
        /// </summary>
        private void InitVisibleList()
        {
            // Cleared first, so a rebuild keeps nothing from the previous call.
            VisibleList.Clear();
            // One entry per distinct address and length; items sharing address and length but
            // differing in protect code are handled in a single pass, so each slot is added once.
            foreach (var define in this.Select(i => new { i.WordAddress, i.Length }).Distinct())
            {
                // Anonymous types compare by value, so Distinct gives each address and length pair
                // once, in first-seen order. FindAll returns a new list, so RemoveAll below
                // doesn't touch this collection.
                var slotItems = this.FindAll(i => i.WordAddress == define.WordAddress && i.Length == define.Length);
                { // 「必須」の項目を検索
                    List<StepDataItem> requiredItems = slotItems.FindAll(i => i.Required == Requireds.Required);
                    if (1 == requiredItems.Count)
                    { // 見つけたらこの項目のみReturn
                        VisibleList.AddRange(requiredItems);
                        continue;
                    }
                    else if (1 < requiredItems.Count)
                    { // 「必須」の項目が複数見つけたら、最大RequiredProtectCodeの項目のみReturn
                        // With several required items, only those with the highest
                        // RequiredProtectCode are kept and the first of them is shown: of codes 1
                        // and 2, the item with 2 is shown.
                        requiredItems = requiredItems.FindAll(i => i.RequiredProtectCode == requiredItems.Max(x => x.RequiredProtectCode));
                        if (0 < requiredItems.Count)
                        {
                            VisibleList.Add(requiredItems[0]);
                        }
                        continue;
                    }
                }
                { // 「必須」の項目が見つからなかった場合は、「必須ではない」の項目を検索
                    // With no required item, only AlwaysShow items, those whose RequiredText is
                    // empty, are shown, all of them; NotRequired items never appear.
                    slotItems.RemoveAll(i => i.Required != Requireds.AlwaysShow);
                    if (0 < slotItems.Count)
                    {
                        VisibleList.AddRange(slotItems);
                        continue;
                    }
                }
            }
        }
    }
}
