using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WaveMonitor.Calveto;

namespace WaveMonitor.Ctrl
{
    /// <summary>
    /// モニタ系列の設定グリッド : 表示, 色, エリア, Y 軸タイトル, データ種別, パラメータ
    /// </summary>
    public class SeriesDataGridView : DataGridView
    {
        /// <summary>
        /// One row per palette colour (MonitorSeriesList.GetColor).
        /// </summary>
        private const int SeriesCount = 16;

        public BindingSource ListDatas { get; set; } = new BindingSource();
        private DataTypes dataTypes;

        public SeriesDataGridView()
        {
            this.AutoGenerateColumns = false;
        }

        /// <summary>
        /// Fills the list up to 16 series (empty names, disabled) and binds one row to each.
        /// </summary>
        public void InitDataGrid(DataTypes dataTypes, MonitorSeriesList monitorSeries)
        {
            this.dataTypes = dataTypes;
            for (int i = monitorSeries.Items.Count; i < SeriesCount; i++)
            {
                monitorSeries.Items.Add(new MonitorSeries(i) { ChartAreaName = "", AxisName = "" });
            }

            this.DataSource = null;
            this.Columns.Clear();
            this.Columns.Add(new DataGridViewCheckBoxColumn() { DataPropertyName = "Enable", HeaderText = Properties.Resources.DataGridChartSeriesDiaplay, ToolTipText = Properties.Resources.ToolTipDataGridChartSeriesDiaplay, Width = 50 });
            this.Columns.Add(new DataGridViewTextBoxColumn() { DataPropertyName = "LineColor", HeaderText = Properties.Resources.DataGridChartSeriesColor, ToolTipText = Properties.Resources.ToolTipDataGridChartSeriesColor, ReadOnly = true, Width = 50 });
            this.Columns.Add(new DataGridViewTextBoxColumn() { DataPropertyName = "ChartAreaName", HeaderText = Properties.Resources.DataGridChartAreaName, ToolTipText = Properties.Resources.ToolTipDataGridChartAreaName, Width = 80 });
            this.Columns.Add(new DataGridViewTextBoxColumn() { DataPropertyName = "AxisName", HeaderText = Properties.Resources.DataGridAxisYTitle, ToolTipText = Properties.Resources.ToolTipDataGridAxisYTitle, Width = 120 });
            this.Columns.Add(new DataGridViewComboBoxColumn()
            {
                DataPropertyName = "FunctionCode",
                HeaderText = Properties.Resources.DataGridDataType,
                ToolTipText = Properties.Resources.ToolTipDataGridDataType,
                CellTemplate = new ComboBoxCell(),
                DataSource = new[] { new DataType() { Name = "" } }.Concat(dataTypes.Items).ToList(),
                DisplayMember = "Name",
                ValueMember = "FunctionCode",
                Width = 80,
            });
            // Every parameter is a valid value of the column; each row lists those of its data type.
            this.Columns.Add(new DataGridViewComboBoxColumn()
            {
                DataPropertyName = "WordAddressDec",
                HeaderText = Properties.Resources.DataGridParameterName,
                ToolTipText = Properties.Resources.ToolTipDataGridParameterName,
                CellTemplate = new ComboBoxCell(),
                DataSource = this.GetParamDefines(null),
                DisplayMember = "Name",
                ValueMember = "WordAddressDec",
                Width = 120,
            });

            this.ListDatas.DataSource = monitorSeries.Items;
            this.DataSource = this.ListDatas;
        }

        /// <summary>
        /// An empty entry (address 0), then the parameters of the data type (of all types for null).
        /// </summary>
        private List<ParamDefine> GetParamDefines(DataType dataType)
        {
            var result = new List<ParamDefine>() { new ParamDefine() { Name = "" } };
            foreach (DataType item in this.dataTypes.Items.Where(i => dataType == null || i == dataType))
            {
                result.AddRange(item.ParamDefines);
            }
            return result;
        }

        private void SetParamSource(DataGridViewRow row)
        {
            var item = (MonitorSeries)row.DataBoundItem;
            List<ParamDefine> defines = this.GetParamDefines(this.dataTypes.GetItem(item.FunctionCode) ?? new DataType());
            ((DataGridViewComboBoxCell)row.Cells[5]).DataSource = defines;
            if (!defines.Any(d => d.WordAddressDec == item.WordAddressDec))
            {
                row.Cells[5].Value = 0u;
            }
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewRow row in this.Rows)
            {
                this.SetParamSource(row);
            }
            base.OnDataBindingComplete(e);
        }

        /// <summary>
        /// Before the owner hears of the change: a new data type narrows the parameter list, and
        /// a parameter chosen in an unnamed row clears its empty names so that the owner names
        /// the row after the parameter.
        /// </summary>
        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex == 4)
            {
                this.SetParamSource(this.Rows[e.RowIndex]);
            }
            var item = e.RowIndex >= 0 ? (MonitorSeries)this.Rows[e.RowIndex].DataBoundItem : null;
            if (e.ColumnIndex == 5 && item.ChartAreaName == "" && item.AxisName == "" && item.WordAddressDec != 0)
            {
                item.ChartAreaName = item.AxisName = null;
            }
            base.OnCellValueChanged(e);
        }

        /// <summary>
        /// Combo choices take effect at once instead of when the cell is left.
        /// </summary>
        protected override void OnCurrentCellDirtyStateChanged(System.EventArgs e)
        {
            if (this.IsCurrentCellDirty && this.CurrentCell is DataGridViewComboBoxCell)
            {
                this.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
            base.OnCurrentCellDirtyStateChanged(e);
        }

        /// <summary>
        /// The colour cell shows the colour; a click on it picks another.
        /// </summary>
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 1 && e.Value is Color color)
            {
                e.CellStyle.BackColor = color;
                e.CellStyle.SelectionBackColor = color;
                e.Value = "";
                e.FormattingApplied = true;
            }
            base.OnCellFormatting(e);
        }

        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex == 1)
            {
                using (var dialog = new ColorDialog() { Color = (Color)this.Rows[e.RowIndex].Cells[1].Value })
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        this.Rows[e.RowIndex].Cells[1].Value = dialog.Color;
                    }
                }
            }
            base.OnCellClick(e);
        }

        /// <summary>
        /// Shows the name of the item holding the value and takes back the value of the item
        /// chosen by name, as the framework's combo cell does (Mono's keeps the shown text).
        /// </summary>
        private class ComboBoxCell : DataGridViewComboBoxCell
        {
            protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
            {
                object item = this.Find(this.ValueMember, value);
                return item != null ? Member(item, this.DisplayMember) : base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
            }

            public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
            {
                object item = this.Find(this.DisplayMember, formattedValue);
                return item != null ? Member(item, this.ValueMember) : base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
            }

            private object Find(string member, object value)
            {
                return ((IEnumerable)this.DataSource)?.Cast<object>().FirstOrDefault(i => Equals(Member(i, member), value));
            }

            private static object Member(object item, string member)
            {
                return TypeDescriptor.GetProperties(item)[member].GetValue(item);
            }
        }

        /// <summary>
        /// A value not in a combo's list is shown empty instead of raising a message box.
        /// </summary>
        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            base.OnDataError(false, e);
        }
    }
}
