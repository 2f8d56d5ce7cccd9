/*
 * Lets the bound DataGridView sort rows by any column through the BindingList sort hooks.
 * ApplySortCore records the property and direction, sorts the inner list with Compare, and raises
 * a Reset so the grid redraws every row. The Core properties report that stored state back to the
 * grid. OnComparison puts nulls lowest and breaks ties by MainteData.No; otherwise it uses
 * IComparable or string comparison, and Compare flips the result for descending order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DataLogViewer.Ctrl
{
    /// <summary>
    /// DataGridViewのDataSourceに使用
    /// </summary>
    public class SortableBindingList<T> : BindingList<T> where T : class  // refクラスが必要
    {
        /// <summary>
        /// The sort state is kept here so that DataGridView can show the sort glyph and sort again.
        /// </summary>
        private bool isSorted;
        private ListSortDirection sortDirection;
        private PropertyDescriptor sortProperty;

        /// <summary>
        /// SortableBindingListにデフォルトコンストラクタを定義
        /// </summary>
        public SortableBindingList() { }

        /// <summary>
        /// SortableBindingListにIList{T}を引数とするコンストラクタを定義
        /// </summary>
        public SortableBindingList(IList<T> list) : base (list) { }

        protected override bool SupportsSortingCore => true;
        protected override bool IsSortedCore => isSorted;
        protected override ListSortDirection SortDirectionCore => sortDirection;
        protected override PropertyDescriptor SortPropertyCore => sortProperty;

        /// <summary>
        /// ソートを解除する
        /// </summary>
        protected override void RemoveSortCore()
        {
            sortDirection = ListSortDirection.Ascending;
            sortProperty = null;
            isSorted = false;
        }

        /// <summary>
        /// ソート実行
        /// </summary>
        /// <param name="prop">プロパティ</param>
        /// <param name="direction">ソート方向</param>
        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            sortProperty = prop;
            // ソート方向を保持
            sortDirection = direction;
            // ItemsをListとして取得する
            if (!(Items is List<T> items))
            {
                // The inner list is sorted only when it is a List<T>, as with the default
                // constructor. Otherwise the property and direction are stored, but isSorted keeps
                // its old value and no Reset is raised.
                return;
            }
            //ソートを実行
            items.Sort(Compare);
            // ソート状態を保持
            isSorted = true;
            // データが変わったというイベントを発生
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>
        /// ソートの比較を行う
        /// </summary>
        private int Compare(T lhs, T rhs)
        {
            var result = OnComparison(lhs, rhs);

            // 降順の場合は比較結果を反転させます。
            return sortDirection == ListSortDirection.Ascending ? result : result * -1;
        }

        /// <summary>
        /// プロパティ値を比較してソートするSortが有効であることが前提
        /// RemoveSortされた場合、SortPropertyがNullとなるので比較不可となる。
        /// </summary>
        private int OnComparison(T lhs, T rhs)
        {
            // Tのlhs,rhsから、SortPropertyのプロパティ名で値を取得
            var lhsValue = lhs == null ? null : sortProperty.GetValue(lhs);
            var rhsValue = rhs == null ? null : sortProperty.GetValue(rhs);

            // lhsがnull, rhsがnullは同じ。lhsがnullでrhsがnullでない場合は-1、その反対は1を返す
            if (lhsValue == null)
            {
                // Nulls count as smallest, so ascending order puts them first and descending
                // order, after the flip in Compare, puts them last.
                return rhsValue == null ? 0 : -1;
            }

            if (rhsValue == null)
            {
                return 1;
            }

            // 値が同じ場合はNoの昇順になるようにする
            if (lhsValue.Equals(rhsValue))
            {
                // The casts assume T is MainteData, so a tie on any other element type throws
                // InvalidCastException. Together with the flip in Compare, ties come out in
                // ascending No for both directions. Example: descending with No 5 against No 3
                // returns -1 here, Compare turns it into 1, and No 3 comes first. This fixed tie
                // order also makes the result independent of the unstable List.Sort.
                if (((LogDataGridView.MainteData)(object)lhs).No == ((LogDataGridView.MainteData)(object)rhs).No)
                {
                    return 0;
                }
                if (((LogDataGridView.MainteData)(object)lhs).No > ((LogDataGridView.MainteData)(object)rhs).No)
                {
                    return sortDirection == ListSortDirection.Ascending ? 1 : -1;
                }
                return sortDirection == ListSortDirection.Ascending ? -1 : 1;
            }

            // 実装したinterfaceがIComparableなら、IComparableを使って比較する
            // 大概のプロパティがIComparable実装しているので、大概これでソートされます。
            if (lhsValue is IComparable)
            {
                // Covers boxed values such as the int No and the padded Formatted strings; for
                // strings this uses the culture-sensitive comparison.
                return ((IComparable)lhsValue).CompareTo(rhsValue);
            }

            // IComparable実装していない場合は、文字列で比較を行う
            return lhsValue.ToString().CompareTo(rhsValue.ToString());
        }
    }
}
