using System.Drawing;
using System.Windows.Forms;
using WaveMonitor.Calveto;
using WaveMonitor.Dlg;

namespace WaveMonitor.Ctrl
{
    /// <summary>
    /// モニタ設定タブ : 設定画面 (タブ内) とチャート画面 (DlgMain の右側) と監視中メッセージを持つ
    /// </summary>
    public class SetupTabPage : TabPage
    {
        /// <summary>
        /// Returns true when monitoring was refused (no controller).
        /// </summary>
        public delegate bool StartMonitorCallback(MonitorSeriesList series, int interval);
        public delegate void StopMonitorCallback();
        public delegate void AxisXScrollCallback(int interval, int rowIndex);

        public StartMonitorCallback StartMonitorEvent;
        public StopMonitorCallback StopMonitorEvent;
        public AxisXScrollCallback AxisXScrollEvent;

        public SetupControl SetupControl { get; }
        public ChartTabPageControl ChartTabPage { get; }
        public DlgMonitorWait DlgMonitorWait { get; } = new DlgMonitorWait();
        public bool IsStart { get; private set; }

        public bool EnableBtnStart
        {
            set { this.SetupControl.BtnStart.Enabled = value; }
        }

        private readonly DlgMain dlgMain;
        private readonly DataTypes dataTypes;

        public SetupTabPage(DlgMain parent, DataTypes dataTypes)
            : this(parent, dataTypes, new SetupItem() { Name = Properties.Resources.NewTab })
        {
        }

        public SetupTabPage(DlgMain parent, DataTypes dataTypes, SetupItem setupItem)
        {
            this.dlgMain = parent;
            this.dataTypes = dataTypes;
            this.Text = setupItem.Name;

            this.SetupControl = new SetupControl(this) { Dock = DockStyle.Fill };
            this.Controls.Add(this.SetupControl);
            this.ChartTabPage = new ChartTabPageControl(this);
            // Selecting a row (the monitoring selects the newest) scrolls the chart to it.
            this.ChartTabPage.ChartDataGridView.CurrentCellChanged += (sender, e) =>
            {
                if (this.ChartTabPage.ChartDataGridView.CurrentRow != null)
                {
                    this.AxisXScrollEvent?.Invoke((int)this.SetupControl.NumericSamplingCycle.Value, this.ChartTabPage.ChartDataGridView.CurrentRow.Index);
                }
            };

            this.SetupControl.UpdateDataSource(dataTypes, setupItem);
            this.ChartTabPage.InitSetupControl(dataTypes, setupItem);
        }

        /// <summary>
        /// Series shown or renamed: the grid keeps its rows unless the columns changed.
        /// </summary>
        public void UpdateSeries(MonitorSeriesList series)
        {
            this.ChartTabPage.ChartDataGridView.UpdateUserDefine(series);
        }

        /// <summary>
        /// A list other than the edited one (a new tab) becomes the edited one; the grid restarts empty.
        /// </summary>
        public void InitSeries(MonitorSeriesList series)
        {
            if (series != this.SetupControl.MonitorSeries)
            {
                this.SetupControl.UpdateDataSource(this.dataTypes, new SetupItem() { Name = this.Text, MonitorSeries = series });
            }
            this.ChartTabPage.ChartDataGridView.InitUserDefine(series);
        }

        /// <summary>
        /// Disposing the series grid removes its rows, which must not reach the closing dialog.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.SetupControl.SeriesUpdateEvent = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// 監視中メッセージをチャートの中央に置く
        /// </summary>
        public void SetMonitorWaitDlgPosition()
        {
            var chart = this.ChartTabPage.Chart;
            this.DlgMonitorWait.Location = chart.PointToScreen(new Point((chart.Width - this.DlgMonitorWait.Width) / 2, (chart.Height - this.DlgMonitorWait.Height) / 2));
        }

        /// <summary>
        /// チャート更新停止中のメッセージ表示
        /// </summary>
        public void ShowLabelMonitorWarinig(bool visible)
        {
            if (visible)
            {
                this.DlgMonitorWait.Show(this.dlgMain.TopLevelControl);
                this.SetMonitorWaitDlgPosition();
            }
            else
            {
                this.DlgMonitorWait.Hide();
            }
        }

        /// <summary>
        /// S starts and E stops the monitoring; returns true when nothing was done.
        /// </summary>
        public bool Chart_KeyDown(Keys key)
        {
            switch (key)
            {
                case Keys.S:
                    if (this.IsStart || !this.SetupControl.BtnStart.Enabled
                        || (this.StartMonitorEvent?.Invoke(this.SetupControl.MonitorSeries, (int)this.SetupControl.NumericSamplingCycle.Value) ?? true))
                    {
                        return true;
                    }
                    this.IsStart = true;
                    break;
                case Keys.E:
                    if (!this.IsStart)
                    {
                        return true;
                    }
                    this.StopMonitorEvent?.Invoke();
                    this.IsStart = false;
                    break;
                default:
                    return true;
            }

            this.SetupControl.BtnStart.Enabled = !this.IsStart;
            this.SetupControl.BtnStop.Enabled = this.IsStart;
            return false;
        }
    }
}
