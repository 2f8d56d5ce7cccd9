/*
 * Shows up to eight alarm rows in a grid with the columns number, code, title and a hint button.
 * InitAlarmDataGrid must run first: it builds the unbound column set, and the other members cast
 * the last column's cells to DataGridViewHintButtonCell. UpdateDataSource then binds a
 * SlaveAlarmDatas list through a BindingSource and enables each row's hint button only when that
 * row has a code. Clicking an enabled hint button opens DlgAlarmHint modally with the whole list
 * and the clicked row index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using ActController2.Dlg;
using ActController2.Properties;
using ActController2.Calveto;

namespace ActController2.Ctrl
{
    public class AlarmDataGridView : DataGridView
    {
        /// <summary>
        /// Row count of the alarm table; SlaveAlarmDatas creates exactly this many entries.
        /// </summary>
        public const int MaxAlarmRow = 8;

        #region 共通

        /// <summary>
        /// Column order; each value is also the index into the parallel arrays in InitAlarmDataGrid
        /// and into Columns.
        /// </summary>
        public enum GridCol
        {
            No,
            Code,
            Condition,
            Contermeasure
        }

        public AlarmDataGridView()
        {
            // Set the DoubleBuffer 
            DoubleBuffered = true;
        }

        private DataGridViewCellStyle _oldColumnHeadersDefaultCellStyle;

        /// <summary>
        /// 列ヘッダーにフォント変更を反映させる
        /// </summary>
        /// <seealso cref="http://stackoverflow.com/questions/7523580/how-to-make-dataformat-in-datagridview-work-but-not-to-style-headers"/>
        protected override void OnColumnHeadersDefaultCellStyleChanged(EventArgs e)
        {
            base.OnColumnHeadersDefaultCellStyleChanged(e);
            var style = ColumnHeadersDefaultCellStyle;
            // The field keeps a reference to the style object itself, so this branch runs on the
            // first call, or after a different style object with another font is assigned.
            if (_oldColumnHeadersDefaultCellStyle == null || _oldColumnHeadersDefaultCellStyle.Font != style.Font)
            {
                var font = style.Font;
                // Clearing the font and setting it back makes the style report a font change.
                style.Font = null;
                style.Font = font;
            }
            _oldColumnHeadersDefaultCellStyle = style;
        }

        /// <summary>
        ///  列Widthを変更した場合に再描画
        /// </summary>
        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            // Refresh repaints the whole control at once rather than waiting for invalidated
            // areas.
            Refresh();
        }

        public void UpdateDataSource(SlaveAlarmDatas dataSource)
        {
            // A reference check: passing the same object again does nothing, so after editing its
            // entries the caller must call SetHintsEnable itself.
            if (slaveAlarmDatas != dataSource)
            {
                slaveAlarmDatas = dataSource;
                bindingSource.DataSource =
                    slaveAlarmDatas.List;
                DataSource = bindingSource;
                // false means the item properties are unchanged; the grid only rereads the values.
                bindingSource.ResetBindings(false);
                SetHintsEnable();
            }
        }
        #endregion

        #region HeaderButton
        private BindingSource bindingSource = new BindingSource();

        public void SetHintsEnable()
        {
            foreach (DataGridViewRow row in Rows)
            {
                // Relies on grid rows matching list entries one to one by index.
                var enable = (!string.IsNullOrEmpty(slaveAlarmDatas.List[row.Index].Code));
                ((DataGridViewHintButtonCell)row.Cells[(int)GridCol.Contermeasure]).Enabled = enable;
            }
        }

        protected override void OnCellContentClick(DataGridViewCellEventArgs e)
        {
            base.OnCellContentClick(e);

            // Header clicks arrive with RowIndex -1.
            if (e.RowIndex < 0)
                return;

            if (e.ColumnIndex == (int)GridCol.Contermeasure &&
                ((DataGridViewHintButtonCell)this[(int)GridCol.Contermeasure, e.RowIndex]).Enabled)
            {
                DlgAlarmHint dlg = new DlgAlarmHint(slaveAlarmDatas.List, e.RowIndex);
                dlg.ShowDialog();
                return;
            }
        }
        #endregion

        // Data(Slave)
        #region SLAVE
        public class SlaveAlarmDatas
        {
            public List<SlaveAlarmData> List { get; set; }
            public SlaveAlarmDatas()
            {
                // Eight entries numbered 1 to 8, all without AlarmInfo, so every code starts empty
                // and every hint button starts disabled.
                List = new List<SlaveAlarmData>(MaxAlarmRow) {
                    new SlaveAlarmData{ No = 1 },
                    new SlaveAlarmData{ No = 2 },
                    new SlaveAlarmData{ No = 3 },
                    new SlaveAlarmData{ No = 4 },
                    new SlaveAlarmData{ No = 5 },
                    new SlaveAlarmData{ No = 6 },
                    new SlaveAlarmData{ No = 7 },
                    new SlaveAlarmData{ No = 8 },
                };
            }
        }

        private SlaveAlarmDatas slaveAlarmDatas;


        /// <summary>
        /// Only the AlarmInfo setter raises PropertyChanged, even when the value is the same; No
        /// changes silently, and Code and Title are derived from AlarmInfo.
        /// </summary>
        public class SlaveAlarmData : INotifyPropertyChanged
        {
            /// <summary>
            ///  プロパティ変更を通知する
            /// </summary>
            /// <param name="propertyName"></param>
            private void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            public event PropertyChangedEventHandler PropertyChanged;

            public int No { get; set; }
            public string Code
            {
                get
                {
                    if (AlarmInfo != null)
                    {
                        // The numeric code is padded to three digits: 7 gives "01-007", and 1234
                        // gives "01-1234".
                        return "01-" + AlarmInfo.Code.ToString("000");
                    }
                    return string.Empty;
                }
            }

            public string Title
            {
                // Empty when either AlarmInfo or its Title is null.
                get { return AlarmInfo?.Title ?? string.Empty; }
            }

            AlarmInfo _alarmInfo = null;
            public AlarmInfo AlarmInfo {
                get { return _alarmInfo; }
                set {
                    _alarmInfo = value;
                    NotifyPropertyChanged("AlarmInfo");
                }
            }
        }
        #endregion

        #region GridInit
        /// <summary>
        /// アラームGird初期化
        /// </summary>
        public void InitAlarmDataGrid()
        {
            // The four arrays are indexed by GridCol, so adding a column needs an entry in each
            // array and a new enum value.
            var headerTexts = new String[] {
            "No.", Resources.DataGridAlarmHeaderCode, Resources.DataGridAlarmHeaderComment, Resources.DataGridAlarmHeaderHint
            };
            var columnWidths = new int[] {
            30, 80, 230, 60
            };
            // These are the bound property names; the button column's empty entry is never read.
            var paramName = new string[] {
            "No", "Code", "Title", ""
            };
            var cellAlignments = new DataGridViewContentAlignment[] {
            DataGridViewContentAlignment.MiddleRight, DataGridViewContentAlignment.MiddleCenter,
            DataGridViewContentAlignment.MiddleLeft, DataGridViewContentAlignment.MiddleCenter
            };

            EnableHeadersVisualStyles = false;
            // Without this, binding would add a column for every public property, AlarmInfo
            // included.
            AutoGenerateColumns = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;

            for (int i = 0; i < Enum.GetValues(typeof(GridCol)).Length; i++)
            {
                DataGridViewColumn column;
                // UseColumnTextForButtonValue shows the same Text in every row, and the column has
                // no DataPropertyName, so it is not bound.
                if (i == (int)GridCol.Contermeasure)
                {
                    // Column 3 is Cell is Hint Button
                    column = new DataGridViewButtonColumn()
                    {
                        CellTemplate = new DataGridViewHintButtonCell(),
                        Name = headerTexts[i],
                        UseColumnTextForButtonValue = true,
                        Text = Resources.DataGridAlarmButtonHint
                    };
                }
                else
                {
                    column = new DataGridViewColumn()
                    {
                        CellTemplate = new DataGridViewTextBoxCell(),
                        DataPropertyName = paramName[i],
                        SortMode = DataGridViewColumnSortMode.NotSortable,
                        HeaderText = headerTexts[i]
                    };
                }
                column.ReadOnly = true;

                // 列の長さを固定する
                column.Width = columnWidths[i];

                // ヘッダーのテキストを中央詰めにする
                column.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                // 列のテキストを上下左右中央詰めにする
                column.DefaultCellStyle.Alignment = cellAlignments[i];

                // Columns are added in enum order, so GridCol values double as column indices.
                Columns.Add(column);
            }
        }
        #endregion
    }
}
