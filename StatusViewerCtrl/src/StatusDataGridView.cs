/*
 * Shows a fixed list of status rows (model, comment, step, position, speed, torque, target, pulse
 * input) as a read-only grid with name, value and pulse columns. InitDataGrid builds the columns
 * and binds statusBase through ListDatas. ChangeController then rebinds according to the
 * controller's pulse setting, showing the Pulse column and the pulse-input row only for pulse-type
 * controllers. After each binding, the Pulse cells of the position, speed and target rows are
 * painted white against the column's grey default. Rows and columns are addressed through the
 * GridRow and GridCol enums, whose order must match statusBase and the column arrays.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using JXCController;

namespace StatusViewer.Ctrl {
    /// <summary>
    /// 顯示模組狀態的列印表格控制項
    /// </summary>
    public class StatusDataGridView : DataGridView {
        /// <summary>
        /// 狀態資訊格式
        /// </summary>
        public class Status {
            public string Name { get; set; }
            public string Value { get; set; }
            public string Pulse { get; set; }
            /// <summary>
            /// Marks rows shown only for pulse-type controllers; SetStyle filters them out
            /// otherwise.
            /// </summary>
            public bool IsPulse { get; set; }

            public Status(string name, string value, string pulse, bool ispulse = false) {
                this.Name = name;
                this.Value = value;
                this.Pulse = pulse;
                this.IsPulse = ispulse;
            }
        }
        /// <summary>
        /// Value顯示跟Pulse顯示
        /// </summary>
        public enum GridCol {
            /// <summary>
            /// The order must match the header, width, alignment and property-name arrays in
            /// InitDataGrid, which are indexed by these values.
            /// </summary>
            ItemName,
            Value,
            Pulse,
        }
        /// <summary>
        /// 依各行主顯示字串
        /// </summary>
        public enum GridRow {
            /// <summary>
            /// Used as row indexes into the bound list, so the order must follow statusBase. The
            /// one IsPulse row is last, so filtering it out leaves the other indexes unchanged.
            /// </summary>
            ModelName,
            Comment,
            StepNo,
            CurrentPosition,
            CurrentSpeed,
            CurrentTorque,
            TargetPosition,
            PulseInput,
        }

        /// <summary>
        /// 狀態顯示內容清單
        /// </summary>
        private readonly List<Status> statusBase = new List<Status> {
            new Status(Properties.Resources.DataGridStatusHeaderTypeNo, "JXC", "",false),
            new Status(Properties.Resources.DataGridStatusHeaderUnitName, "JXC91", "",false),
            new Status(Properties.Resources.DataGridStatusHeaderStepNo, string.Format("{0:F0}", 0), "",false),
            new Status(Properties.Resources.DataGridStatusHeaderPosition, string.Format("{0:F2}", 0), string.Format("{0:F1}", 0),false),
            new Status(Properties.Resources.DataGridStatusHeaderSpeed, string.Format("{0:F0}", 0), string.Format("{0:F1}", 0),false),
            new Status(Properties.Resources.DataGridStatusHeaderForce, string.Format("{0:F0}", 0), "",false),
            new Status(Properties.Resources.DataGridStatusHeaderTarget, string.Format("{0:F2}", 0), string.Format("{0:F1}", 0),false),
            new Status(Properties.Resources.DataGridStatusHeaderPulseInput, string.Format("{0:F0}", 0), "",true)
        };
        /// <summary>
        /// 實例表格
        /// </summary>
        public BindingSource ListDatas { get; set; } = new BindingSource();


        public StatusDataGridView() {
            this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DoubleBuffered = true;
            this.ShowCellToolTips = false;
            this.AutoGenerateColumns = false;
        }
        /// <summary>
        /// 重定尺寸中心欄 手動回歸到手型游標。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e) {
            base.OnColumnWidthChanged(e);
            // Repaints the whole grid right after each column width change.
            this.Refresh();
        }
        /// <summary>
        /// 為了補字體出現異常的問題
        /// </summary>
        /// <param name="e"></param>
        private DataGridViewCellStyle _oldColumnHeadersDefaultCellStyle;
        protected override void OnColumnHeadersDefaultCellStyleChanged(EventArgs e) {
            base.OnColumnHeadersDefaultCellStyleChanged(e);
            var newStyle = this.ColumnHeadersDefaultCellStyle;
            // On the first style change, or when the stored style's font differs, the font is
            // cleared and set again, so the style reports a font change with the same value.
            if (_oldColumnHeadersDefaultCellStyle == null
                   || _oldColumnHeadersDefaultCellStyle.Font != newStyle.Font) {
                var font = newStyle.Font;
                newStyle.Font = null;
                newStyle.Font = font;
            }
            _oldColumnHeadersDefaultCellStyle = newStyle;
        }
        /// <summary>
        /// 取得StatusDataGridView格式數據資料
        /// </summary>
        /// <returns></returns>
        public List<Status> GetDataSource() {
            // Returns the field itself, not a copy, so binding it directly shares the list with
            // the grid.
            return statusBase;
        }

        /// <summary>
        /// 初始化StatusDataGridView控制項
        /// </summary>
        /// <param name="dataSource">格式數據資料顯示</param>
        public void InitDataGrid(List<Status> dataSource) {
            string[] headerTexts = new string[] {Properties.Resources.DataGridStatusHeaderItem,
            Properties.Resources.DataGridStatusHeaderMonitor,
            Properties.Resources.DataGridStatusHeaderPulse};
            int[] widths = new int[] { 90, 134, 112 };
            DataGridViewContentAlignment[] aligns = new DataGridViewContentAlignment[3] {
                DataGridViewContentAlignment.MiddleLeft,
                DataGridViewContentAlignment.MiddleRight,
                 DataGridViewContentAlignment.MiddleRight,
            };
            string[] dataPropertyNames = new string[3] { "Name", "Value", "Pulse" };
            // The arrays hold three entries, so this loop throws IndexOutOfRangeException if
            // GridCol gains a value without the arrays growing. Each call adds another set of
            // columns, so the grid must be set up only once.
            for (int i = 0; i < Enum.GetValues(typeof(GridCol)).Length; i++) {
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn() {
                    SortMode = DataGridViewColumnSortMode.NotSortable,
                    HeaderText = headerTexts[i],
                    ReadOnly = true,
                    Width = widths[i],
                    DataPropertyName = dataPropertyNames[i],
                };

                col.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                col.DefaultCellStyle.Alignment = aligns[i];
                // The Pulse column starts hidden with a grey default background. SetStyle shows it
                // for pulse controllers, and SetCellBackColor turns white the three rows that
                // carry pulse text.
                if (i == (int)GridCol.Pulse) {
                    col.DefaultCellStyle.BackColor = Color.FromArgb(0xBB, 0xBB, 0xBB);//#BBBBBB
                    col.Visible = false;
                }
                else {
                    col.DefaultCellStyle.BackColor = Color.White;
                }


                this.Columns.Add(col);
            }

            // Binds the list as given, so the pulse-input row stays until SetStyle filters it out.
            ListDatas.DataSource = dataSource;
            this.DataSource = ListDatas;
        }



        /// <summary>
        /// 設定資料顯示後的動作
        /// </summary>
        /// <param name="e"></param>
        private bool isPulseType;
        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e) {
            base.OnDataBindingComplete(e);
            // Runs after every rebind, because rebinding recreates the rows and their cell styles
            // start again from the column defaults.
            SetCellBackColor();
            SetStyle(isPulseType, false);
        }

        /// <summary>
        /// 更換controller時的動作
        /// </summary>
        /// <param name="controller"></param>
        public void ChangeController(Slave controller) {
            // The controller must be a non-null JxcController. isInit true forces the column and
            // data source to be reset even when the pulse setting has not changed.
            SetStyle(((JxcController)controller).IsEepPulseType, true);
        }

        /// <summary>
        /// 依控制器是否Pulse Type顯示不同的格式
        /// </summary>
        /// <param name="isPulse">是否Pulse Type</param>
        /// <param name="isInit">是否初始化</param>
        private void SetStyle(bool isPulse, bool isInit = false) {
            // Skips the work when the pulse setting matches the last one applied, unless isInit is
            // set.
            if (isInit || isPulseType != isPulse) {
                Columns[(int)GridCol.Pulse].Visible = isPulse;
                List<Status> newDataSource = GetDataSource();

                if (newDataSource != null) {
                    if (!isPulse) {
                        // Non-pulse controllers get a filtered copy without the pulse-input row;
                        // pulse controllers get statusBase itself.
                        newDataSource = newDataSource.Where(i => !i.IsPulse).ToList();
                    }

                    ListDatas.DataSource = newDataSource;
                    this.DataSource = ListDatas;
                    // Recorded only after a rebind, so a null data source leaves the previous
                    // setting in place.
                    isPulseType = isPulse;
                }

            }
        }
        /// <summary>
        /// Pulse的背景是白色，所有Cell的背景色有兩種，逐一指定
        /// </summary>
        private void SetCellBackColor() {
            // Rows are addressed by GridRow value, so the bound list needs at least seven rows
            // (TargetPosition is index 6) or this throws ArgumentOutOfRangeException. The Pulse
            // cell style is set even while the column is hidden.
            Rows[(int)GridRow.CurrentPosition].Cells[(int)GridCol.Pulse].Style.BackColor = Color.White;
            Rows[(int)GridRow.CurrentSpeed].Cells[(int)GridCol.Pulse].Style.BackColor = Color.White;
            Rows[(int)GridRow.TargetPosition].Cells[(int)GridCol.Pulse].Style.BackColor = Color.White;
        }
    }
}
