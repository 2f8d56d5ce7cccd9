using System;
using WaveMonitor.Calveto;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace WaveMonitor.Ctrl
{
    /// <summary>
    /// モニタリング データグリッドビュー コントロール
    /// </summary>
    public class MonitorDataGridView : DataGridView
    {
        public BindingSource ListDatas { get; set; } = new BindingSource();
        DataTable chartGridDataTable;

        /// <summary>
        /// データグリッドビュー設定
        /// </summary>
        public MonitorDataGridView()
        {
            this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.MultiSelect = false;
            //ヘッダーの塗りつぶしを禁止
            this.EnableHeadersVisualStyles = false;
            // Only the columns built by InitColumnHeadder and InitUserColumnHeadder are shown.
            // Table columns with no matching DataPropertyName are not displayed.
            this.AutoGenerateColumns = false;
            this.AllowUserToAddRows = false;
            this.AllowUserToDeleteRows = false;
            this.RowHeadersVisible = false;
            this.ColumnHeadersDefaultCellStyle.BackColor = SystemColors.GradientInactiveCaption;
            this.ColumnHeadersDefaultCellStyle.ForeColor = Color.Black;
        }

        /// <summary>
        /// データグリッドビューにデータ更新
        /// </summary>
        /// <param name="datas">通信データ</param>
        public void UpdateDataSource(DataTable datas)
        {
            // The source is detached first, so the grid is not bound to the old table while it is
            // being replaced.
            ListDatas.DataSource = null;
            this.chartGridDataTable = null;
            this.chartGridDataTable = datas;
            ListDatas.Clear();
            ListDatas.DataSource = this.chartGridDataTable;
            System.Threading.Thread.Sleep(1);
            if (this.RowCount > 0)
            {
                // Selecting a cell in the last row scrolls the grid so the newest row is visible.
                this.CurrentCell = this[0, this.RowCount - 1];
            }
        }

        /// <summary>
        /// ユーザー定義データグリッドビュー初期化
        /// </summary>
        /// <param name="monitorSeriesList">モニター設定リスト</param>
        public void InitUserDefine(MonitorSeriesList monitorSeriesList)
        {
            // Order matters: GetInitDataTable sizes the table from this.Columns, so the grid
            // columns must exist before it runs.
            this.ClearDataTable();   //設定再読込用に都度一旦クリア
            this.Columns.Clear();   //# 設定再読込用に都度一旦クリア
            this.InitColumnHeadder();   //列データをセット
            this.InitUserColumnHeadder(monitorSeriesList);   //通信データの列を生成

            this.chartGridDataTable = this.GetInitDataTable(monitorSeriesList);
            this.DataSource = this.ListDatas;       //データソース設定
            this.ListDatas.DataSource = this.chartGridDataTable;
        }

        /// <summary>
        /// ユーザー定義データグリッドビュー更新
        /// </summary>
        /// <param name="monitorSeriesList">モニター設定リスト</param>
        public void UpdateUserDefine(MonitorSeriesList monitorSeriesList)
        {
            // The 2 extra columns are # and Time, and each item with an axis name has one. If the
            // count differs, for example because series were added or removed, the grid is fully
            // rebuilt instead of having its headers updated.
            if (monitorSeriesList.Items.FindAll(item => item.AxisName != null).Count + 2 != this.Columns.Count)
            {   //初期化されていない場合は初期化
                this.InitUserDefine(monitorSeriesList);
                return;
            }
            // Each series column is named by its item's index. Only header text and visibility
            // change here, so the bound rows are kept.
            for (int i = 2; i < this.Columns.Count; i++)
            {
                var item = monitorSeriesList.Items[int.Parse(this.Columns[i].DataPropertyName)];
                this.Columns[i].HeaderText = item.AxisName;
                this.Columns[i].Visible = item.Enable;
            }
        }


        /// <summary>
        /// 列ヘッダー設定 (#,Time)
        /// </summary>
        private void InitColumnHeadder()
        {
            // Each DataPropertyName must equal the table's "No" and "Time" column names for the
            // values to bind.
            var headderNames = new string[] { "#", Properties.Resources.DataGridMonitorTime };
            var dataPropertyNames = new string[] { "No", "Time" };
            var colWidths = new int[] { 40, 80 };

            for (int i = 0; i < headderNames.Length; i++)
            {
                var col = new DataGridViewTextBoxColumn
                {
                    CellTemplate = new DataGridViewTextBoxCell(),
                    SortMode = DataGridViewColumnSortMode.NotSortable,
                    HeaderText = headderNames[i],
                    DataPropertyName = dataPropertyNames[i],
                    ReadOnly = true,
                    Width = colWidths[i]
                };
                col.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;  //列ヘッダーの位置調整
                col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;  //列の内容位置調整
                this.Columns.Add(col);
            }
        }

        /// <summary>
        /// データテーブル 初期化
        /// (データソースとしてのデータテーブル)
        /// </summary>
        public void ClearDataTable()
        {
            // The table is null on the first call, before any table has been created.
            this.chartGridDataTable?.Clear();
        }

        /// <summary>
        /// データソース用データテーブルの初期データを返す
        /// </summary>
        public DataTable GetInitDataTable(MonitorSeriesList monitorSeriesList)
        {
            using (var tbl = new DataTable())
            {
                tbl.Columns.Add("No", typeof(long));
                tbl.Columns.Add("Time", typeof(long));

                // Adds one double column for each series column, named by the series item index, to
                // match the DataPropertyName set in InitUserColumnHeadder.
                for (int i = 2; i < this.Columns.Count; i++)
                {
                    tbl.Columns.Add(this.Columns[i].DataPropertyName, typeof(double));
                }

                this.chartGridDataTable = tbl;
                tbl.Clear();
            }

            return this.chartGridDataTable;
        }

        /// <summary>
        /// 通信データ用 列ヘッダーの初期設定
        /// </summary>
        /// <param name="monitorSeriesList">モニター設定リスト</param>
        private void InitUserColumnHeadder(MonitorSeriesList monitorSeriesList)
        {
            for (int i = 0; i < monitorSeriesList.Items.Count; i++)
            {
                // Items without an axis name get no grid column, so there can be fewer columns
                // than items.
                if (monitorSeriesList.Items[i].AxisName == null)   //軸名なしはスキップ
                {
                    continue;
                }

                var col = new DataGridViewTextBoxColumn
                {
                    CellTemplate = new DataGridViewTextBoxCell(),
                    SortMode = DataGridViewColumnSortMode.NotSortable,
                    HeaderText = monitorSeriesList.Items[i].AxisName,
                    DataPropertyName = i.ToString(),
                    ReadOnly = true,
                    Visible = monitorSeriesList.Items[i].Enable,
                    Width = 80
                };
                col.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.Columns.Add(col);
            }
        }
    }
}
