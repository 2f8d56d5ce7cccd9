/*
 * A tab page control that shows a monitor chart above a data grid in a split container. It has two
 * buttons: one writes the grid to CSV and the other saves the chart as a bitmap. InitSetupControl
 * passes a SetupItem's series settings to the grid and the chart, and InitToolTip attaches
 * tooltips. Both use the child controls that InitializeComponent creates in the constructor. CSV
 * export flattens the grid into comma-joined lines, and image export draws the chart control into
 * a bitmap.
 */
using ActController2.Calveto;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using WaveMonitor.Calveto;

namespace WaveMonitor.Ctrl
{
    /// <summary>
    /// 簡易モニタリングコントロール。
    /// </summary>
    public class ChartTabPageControl : UserControl
    {
        private SetupTabPage setupTabPage;
        private IContainer components;
        private SplitContainer ChartSplitContainer;

        public MonitorChartControl Chart;
        public MonitorDataGridView ChartDataGridView;
        public ActController2.Ctrl.ControlEllipse BtnExportImage;
        public ActController2.Ctrl.ControlEllipse BtnExportCsv;
        public Label LblTitle;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public ChartTabPageControl(SetupTabPage parent)
        {
            this.setupTabPage = parent;

            // The child controls are created here, so InitToolTip and InitSetupControl work only
            // after construction.
            this.InitializeComponent();

            // 表示領域いっぱいに広げます。
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// ツールチップの初期化
        /// </summary>
        /// <param name="toolTip"></param>
        public void InitToolTip(ToolTip toolTip)
        {
            toolTip.SetToolTip(this.BtnExportImage, Properties.Resources.ToolTipMenuFileMonitorImageSave);
            toolTip.SetToolTip(this.BtnExportCsv, Properties.Resources.ToolTipMenuFileMonitorDataSave);
            toolTip.SetToolTip(this.Chart, Properties.Resources.ToolTipChart);
        }

        /// <summary>
        /// 設定初期化
        /// </summary>
        public void InitSetupControl(DataTypes dataTypeSource, SetupItem setupItem)
        {
            // The grid's data table and columns are cleared and rebuilt: # and Time, then one
            // column for each series item that has an axis name.
            this.ChartDataGridView.InitUserDefine(setupItem.MonitorSeries);   //モニタリングデータ設定

            this.Chart.InitChartArea(setupItem);
        }

        private void Chart_Click(object sender, System.EventArgs e)
        {
            // Clicking the chart gives it focus.
            this.Chart.Select();
        }

        private void BtnExportCsv_Click(object sender, EventArgs e)
        {
            //CSV出力
            this.ExportCsvDatas();
        }

        private void BtnExportImage_Click(object sender, EventArgs e)
        {
            //画像出力
            this.CaptureChart();
        }

        /// <summary>
        /// グリッドデータをCSVファイルに保存する。
        /// </summary>
        public void ExportCsvDatas()
        {
            var sfd = new SaveFileDialog
            {
                Filter = "Monitor File(*.csv) | *.csv",
                FilterIndex = 1,
                Title = Properties.Resources.FileSaveTitle,
                RestoreDirectory = true
            };

            // GetExportSource runs before FileDriver receives the dialog, so the grid is read
            // whatever the user chooses in the dialog.
            FileDriver.WriteSelectCsvFile(this.GetExportSource(), sfd);//選択したCSVファイルにデータを保存

            sfd.Dispose();
        }

        /// <summary>
        /// エクスポート対象クラス取得
        /// </summary>
        /// <returns>エクスポート対象クラス</returns>
        private List<List<string>> GetExportSource()
        {
            // Each inner list holds one string that is a whole CSV line.
            var result = new List<List<string>>();

            // ヘッダ取得
            var headder = "";
            foreach (DataGridViewColumn column in this.ChartDataGridView.Columns)
            {
                // Every header text gets a trailing comma, so columns #, Time and A give
                // "#,Time,A,". Hidden series columns are included because Visible is not checked.
                headder += column.HeaderText + ",";
            }
            result.Add(new List<string>() { headder });

            // 値取得
            foreach (DataGridViewRow row in this.ChartDataGridView.Rows)
            {
                var values = "";
                foreach (DataGridViewCell cell in row.Cells)
                {
                    // Cells are read in column order, so values line up under the header.
                    values += cell.Value.ToString() + ",";
                }
                result.Add(new List<string>() { values });
            }
            return result;
        }

        /// <summary>
        /// チャート画像をファイルに保存する。
        /// </summary>
        public void CaptureChart()
        {
            var bmp = this.CaptureWindow();
            // CaptureWindow returns null only when Chart is null, and then no dialog is shown.
            if (bmp != null)
            {
                var sfd = new SaveFileDialog
                {
                    Filter = "Monitor Image(*.bmp) | *.bmp||",
                    FilterIndex = 1,
                    Title = Properties.Resources.FileSaveTitle,
                    RestoreDirectory = true
                };
                // The file is written only on OK, but the bitmap is disposed in every case.
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    bmp.Save(sfd.FileName, ImageFormat.Bmp);
                }
                bmp.Dispose();
            }
        }

        /// <summary>
        /// チャートの画像を取得する
        /// </summary>
        /// <returns>キャプチャした画像</returns>
        private Bitmap CaptureWindow()
        {
            Bitmap result = null;

            var chart = this.Chart;
            if (chart != null)
            {
                var rect = new Rectangle(0, 0, chart.Width, chart.Height);
                // The bitmap is the chart control's current size, and DrawToBitmap fills it from
                // the origin.
                result = new Bitmap(chart.Width, chart.Height);
                chart.DrawToBitmap(result, rect);   //Bitmapに書き込む
            }

            return result;
        }

        protected override void Dispose(bool disposing)
        {
            // The designer's components container is disposed only on an explicit Dispose, not
            // from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region デザイナで生成したコード
        /// <summary>
        /// The chart starts with one area, ChartArea1, set to manual position at 100% width and
        /// height. The chart and button Click handlers are also attached here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(ChartTabPageControl));
            var chartArea1 = new ChartArea();
            var legend1 = new Legend();
            var series1 = new Series();
            var dataGridViewCellStyle1 = new DataGridViewCellStyle();
            var dataGridViewCellStyle2 = new DataGridViewCellStyle();
            ChartSplitContainer = new SplitContainer();
            LblTitle = new Label();
            Chart = new MonitorChartControl();
            BtnExportImage = new ActController2.Ctrl.ControlEllipse();
            BtnExportCsv = new ActController2.Ctrl.ControlEllipse();
            ChartDataGridView = new MonitorDataGridView();
            ((ISupportInitialize)(ChartSplitContainer)).BeginInit();
            ChartSplitContainer.Panel1.SuspendLayout();
            ChartSplitContainer.Panel2.SuspendLayout();
            ChartSplitContainer.SuspendLayout();
            ((ISupportInitialize)(Chart)).BeginInit();
            ((ISupportInitialize)(ChartDataGridView)).BeginInit();
            SuspendLayout();
            // 
            // ChartSplitContainer
            // 
            resources.ApplyResources(ChartSplitContainer, "ChartSplitContainer");
            ChartSplitContainer.BackColor = System.Drawing.Color.White;
            ChartSplitContainer.Name = "ChartSplitContainer";
            // 
            // ChartSplitContainer.Panel1
            // 
            resources.ApplyResources(ChartSplitContainer.Panel1, "ChartSplitContainer.Panel1");
            ChartSplitContainer.Panel1.BackColor = System.Drawing.Color.White;
            ChartSplitContainer.Panel1.Controls.Add(LblTitle);
            ChartSplitContainer.Panel1.Controls.Add(Chart);
            // 
            // ChartSplitContainer.Panel2
            // 
            resources.ApplyResources(ChartSplitContainer.Panel2, "ChartSplitContainer.Panel2");
            ChartSplitContainer.Panel2.BackColor = System.Drawing.Color.White;
            ChartSplitContainer.Panel2.Controls.Add(BtnExportImage);
            ChartSplitContainer.Panel2.Controls.Add(BtnExportCsv);
            ChartSplitContainer.Panel2.Controls.Add(ChartDataGridView);
            // 
            // LblTitle
            // 
            resources.ApplyResources(LblTitle, "LblTitle");
            LblTitle.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            LblTitle.Name = "LblTitle";
            // 
            // Chart
            // 
            resources.ApplyResources(Chart, "Chart");
            Chart.AntiAliasing = AntiAliasingStyles.Graphics;
            Chart.BackColor = System.Drawing.Color.Black;
            Chart.BackSecondaryColor = System.Drawing.Color.Transparent;
            Chart.BorderlineColor = System.Drawing.SystemColors.ControlDark;
            Chart.BorderSkin.PageColor = System.Drawing.Color.Empty;
            Chart.BorderSkin.SkinStyle = BorderSkinStyle.Raised;
            chartArea1.AxisY.LabelStyle.ForeColor = System.Drawing.Color.Transparent;
            chartArea1.AxisY.LineColor = System.Drawing.Color.Transparent;
            chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.White;
            chartArea1.AxisY.MajorTickMark.LineColor = System.Drawing.Color.Transparent;
            chartArea1.BackColor = System.Drawing.Color.Transparent;
            chartArea1.Name = "ChartArea1";
            chartArea1.Position.Auto = false;
            chartArea1.Position.Height = 100F;
            chartArea1.Position.Width = 100F;
            Chart.ChartAreas.Add(chartArea1);
            legend1.Enabled = false;
            legend1.Name = "Legend1";
            Chart.Legends.Add(legend1);
            Chart.Name = "Chart";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = SeriesChartType.Line;
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            Chart.Series.Add(series1);
            Chart.TextAntiAliasingQuality = TextAntiAliasingQuality.Normal;
            Chart.Click += Chart_Click;
            // 
            // BtnExportImage
            // 
            resources.ApplyResources(BtnExportImage, "BtnExportImage");
            BtnExportImage.Alignment = StringAlignment.Center;
            BtnExportImage.BorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
            BtnExportImage.BorderSize = 1;
            BtnExportImage.Checked = false;
            BtnExportImage.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
            BtnExportImage.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
            BtnExportImage.CheckedForeColor = System.Drawing.Color.White;
            BtnExportImage.CheckOnClick = false;
            BtnExportImage.ForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
            BtnExportImage.LineAlignment = StringAlignment.Center;
            BtnExportImage.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
            BtnExportImage.MouseOverForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
            BtnExportImage.Name = "BtnExportImage";
            BtnExportImage.RadiusLeft = 15;
            BtnExportImage.RadiusRight = 15;
            BtnExportImage.ShadowWeight = 0;
            BtnExportImage.Click += BtnExportImage_Click;
            // 
            // BtnExportCsv
            // 
            resources.ApplyResources(BtnExportCsv, "BtnExportCsv");
            BtnExportCsv.Alignment = StringAlignment.Center;
            BtnExportCsv.BorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
            BtnExportCsv.BorderSize = 1;
            BtnExportCsv.Checked = false;
            BtnExportCsv.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
            BtnExportCsv.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
            BtnExportCsv.CheckedForeColor = System.Drawing.Color.White;
            BtnExportCsv.CheckOnClick = false;
            BtnExportCsv.ForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
            BtnExportCsv.LineAlignment = StringAlignment.Center;
            BtnExportCsv.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
            BtnExportCsv.MouseOverForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
            BtnExportCsv.Name = "BtnExportCsv";
            BtnExportCsv.RadiusLeft = 15;
            BtnExportCsv.RadiusRight = 15;
            BtnExportCsv.ShadowWeight = 0;
            BtnExportCsv.Click += BtnExportCsv_Click;
            // 
            // ChartDataGridView
            // 
            resources.ApplyResources(ChartDataGridView, "ChartDataGridView");
            ChartDataGridView.AllowUserToAddRows = false;
            ChartDataGridView.AllowUserToDeleteRows = false;
            ChartDataGridView.BackgroundColor = System.Drawing.Color.White;
            ChartDataGridView.BorderStyle = BorderStyle.None;
            ChartDataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(248, 248, 248);
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 9F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(248, 248, 248);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            ChartDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            ChartDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            ChartDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            ChartDataGridView.EnableHeadersVisualStyles = false;
            ChartDataGridView.MultiSelect = false;
            ChartDataGridView.Name = "ChartDataGridView";
            ChartDataGridView.RowHeadersVisible = false;
            ChartDataGridView.RowTemplate.Height = 21;
            ChartDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 
            // this
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(ChartSplitContainer);
            Name = "ChartTabPageControl";
            ChartSplitContainer.Panel1.ResumeLayout(false);
            ChartSplitContainer.Panel1.PerformLayout();
            ChartSplitContainer.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(ChartSplitContainer)).EndInit();
            ChartSplitContainer.ResumeLayout(false);
            ((ISupportInitialize)(Chart)).EndInit();
            ((ISupportInitialize)(this.ChartDataGridView)).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
