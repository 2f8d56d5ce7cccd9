/*
 * Hosts the monitoring window: one SetupTabPage per SetupItem of the current MonitorSetup, with
 * the selected page's chart shown in the right split panel and tab i kept paired with
 * SetupItems[i]. Starting a monitor builds a new DataTable for the series, then either sends the
 * read commands once or starts two background loops tagged with a run number. One loop sends the
 * commands each interval and raises isGetMonitorData; the other waits the same interval, turns the
 * controller's read values into a table row and queues an IO status refresh on the UI thread.
 * While the run lasts, a WinForms timer copies the table into the grid under lockDataObj, and
 * StopMonitor makes the last copy. The setup is read from application settings at construction,
 * written back on close, and can also be saved to or loaded from a file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using ActController2.Calveto;
using WaveMonitor.Properties;
using WaveMonitor.Calveto;
using WaveMonitor.Ctrl;
using System.Data;
using ActController2.Plugin;
using JXCController;
using System.Threading.Tasks;
using ActController2.Ctrl;

namespace WaveMonitor.Dlg
{
    public partial class DlgMain : PluginMainDialog
    {
        /// <summary>
        /// Result of hit-testing a tab header: the tab page under the pointer and its header
        /// rectangle, used to place the rename box.
        /// </summary>
        internal class ClickedTabPage
        {
            internal Rectangle ClickedRect { get; set; }
            internal SetupTabPage ClickedObject { get; set; }
        }

        /// <summary>
        /// Selected setup page, or null when no tab is selected (index -1).
        /// </summary>
        private SetupTabPage CurrentTabPage
        {
            get
            {
                if (TabSeries.ColorTabControl.SelectedIndex < 0)
                {
                    return null;
                }
                return (SetupTabPage)TabSeries?.ColorTabControl.TabPages[TabSeries.ColorTabControl.SelectedIndex];
            }
        }

        /// <summary>
        /// Page last hit by a right click or double click; rename and the Remove menu act on it
        /// rather than on the selected page.
        /// </summary>
        private SetupTabPage clickedTabPage;
        /// <summary>
        /// SetupItems[i] belongs to tab i, and every add, remove or rename below keeps that
        /// pairing.
        /// </summary>
        private MonitorSetup setup;
        private MonitorSeriesList currentMonitorSeriesList;
        /// <summary>
        /// Table of the current run; replaced by InitSeries and filled from the worker thread, so
        /// reads and writes of its rows go under lockDataObj.
        /// </summary>
        private DataTable dataTable;
        private System.Windows.Forms.Timer chartUpdateTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Written on one thread and read on another. isMonitor false ends both loops and allows
        /// tab switches again; isGetMonitorData is set by the send loop once per round and cleared
        /// by the table loop, each time under lockFlgObj.
        /// </summary>
        private bool isMonitor, isGetMonitorData;
        /// <summary>
        /// Counts the monitoring runs; the loops of an earlier run end once a new one starts.
        /// </summary>
        private int monitorRun;
        private bool isInit;
        /// <summary>
        /// Floor in ms for the grid refresh period, so a short sampling cycle does not refresh the
        /// grid every few ms.
        /// </summary>
        private const int MinimumChartUpdateInterval = 100;
        /// <summary>
        /// Static, so every DlgMain instance shares these two locks. lockFlgObj guards
        /// isGetMonitorData.
        /// </summary>
        private static object lockFlgObj = new object();    // ロック用オブジェクトを作る
        /// <summary>
        /// Guards the rows of dataTable between the table loop, OnChartUpdate and StopMonitor.
        /// </summary>
        private static object lockDataObj = new object();    // ロック用オブジェクトを作る

        /// <summary>
        /// Order matters: setup must be loaded before tabs are built from it, and the tabs must
        /// exist before UpdateUser and InitToolTip walk them.
        /// </summary>
        public DlgMain(IMain parent) : base(parent)
        {
            InitializeComponent();
            LoadIniFile();
            InitTabCtrl();
            UpdateUser();
            InitTimer();

            InitToolTip();
        }

        public override void UpdateVisibleToolTip()
        {
            base.UpdateVisibleToolTip();

            // Each page's setup control has its own tooltips, so the visibility setting is passed
            // on to all of them.
            foreach (SetupTabPage page in TabSeries?.ColorTabControl.TabPages)
            {
                page.SetupControl.UpdateVisibleToolTip();
            }
        }

        /// <summary>
        /// Called again from ResetSetup after the pages are rebuilt, since new pages start without
        /// tooltips.
        /// </summary>
        protected override void InitToolTip()
        {
            ToolTip.SetToolTip(ChkStopUpdateChart, Resources.ToolTipChkStopUpdateChart);
            ToolTip.SetToolTip(TabSeries.ColorTabControl, Resources.ToolTipColorTabControl);

            foreach (SetupTabPage page in TabSeries?.ColorTabControl.TabPages)
            {
                page.SetupControl.InitToolTip(ToolTip);
                page.ChartTabPage.InitToolTip(ToolTip);
            }
        }

        /// <summary>
        /// グラフ画面をキャプチャする
        /// </summary>
        public void CaptureChart()
        {
            CurrentTabPage?.ChartTabPage.CaptureChart();
        }

        /// <summary>
        /// グラフデータをCSV出力する
        /// </summary>
        public void ExportCsvDatas()
        {
            CurrentTabPage?.ChartTabPage.ExportCsvDatas();
        }

        /// <summary>
        /// Only hooks the tick; the timer is started by StartCyclicData and stopped by StopMonitor.
        /// </summary>
        private void InitTimer()
        {
            chartUpdateTimer.Tick += OnChartUpdate;
        }

        private void TabSeries_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ShowTextTabName(GetClickedTabPage(e.X, e.Y));
        }

        private void DlgMain_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ShowTextTabName(GetClickedTabPage(e.X, e.Y));
        }

        /// <summary>
        /// Lays the rename TextBox over the clicked tab header and centres it vertically: a header
        /// at Y 4 with height 24 and a box height of 20 gives Y 4 + TabSeries.Top + 2. Nothing
        /// happens when no header was hit.
        /// </summary>
        private void ShowTextTabName(ClickedTabPage page)
        {
            clickedTabPage = page?.ClickedObject;
            if (clickedTabPage != null)
            {
                TextTabName.Location = new Point(
                    page.ClickedRect.X + TabSeries.Left + 30,
                    page.ClickedRect.Y + TabSeries.Top + ((page.ClickedRect.Height - TextTabName.Height) >> 1));
                TextTabName.Width = page.ClickedRect.Width;
                TextTabName.Visible = true;
                // Focus comes first and SelectAll last, so the old name is selected and the first
                // key typed replaces it.
                TextTabName.Focus();
                TextTabName.Text = clickedTabPage.Text;
                TextTabName.SelectAll();
            }
        }

        /// <summary>
        /// Commits a pending rename; does nothing while the box is hidden, so extra clicks are
        /// harmless.
        /// </summary>
        private void EditEndTextTabName()
        {
            if (TextTabName.Visible && clickedTabPage != null)
            {
                clickedTabPage.Text = TextTabName.Text;
                TextTabName.Visible = false;

                // The item name is copied from the selected page, and only when an item exists at
                // that index.
                if (setup.SetupItems.Count > TabSeries.ColorTabControl.SelectedIndex)
                {
                    setup.SetupItems[TabSeries.ColorTabControl.SelectedIndex].Name = CurrentTabPage.Text;
                }
            }
        }

        private void TextTabName_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    EditEndTextTabName();
                    break;
                // Escape only hides the box; the tab keeps its old name, and a later click commits
                // nothing because the box is no longer visible.
                case Keys.Escape:
                    TextTabName.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// A pending rename is committed first, so the menu never opens while the box is open. The
        /// menu appears only over a tab header.
        /// </summary>
        private void TabSeries_ColorTabControl_RMouseClick(object sender, MouseEventArgs e)
        {
            EditEndTextTabName();

            ClickedTabPage page = GetClickedTabPage(e.X, e.Y);
            clickedTabPage = page?.ClickedObject;
            if (clickedTabPage != null)
            {
                TabContextMenu.Show((TabControl)sender, e.Location);
            }
        }

        private void TabSeries_ColorTabControl_MouseClick(object sender, MouseEventArgs e)
        {
            EditEndTextTabName();
        }

        private void DlgMain_MouseClick(object sender, MouseEventArgs e)
        {
            EditEndTextTabName();
        }

        /// <summary>
        /// Always returns an object; ClickedObject stays null when no header contains the point.
        /// The coordinates are those of the control that raised the mouse event. If headers
        /// overlapped, the last match would win.
        /// </summary>
        private ClickedTabPage GetClickedTabPage(int x, int y)
        {
            var clicked = new ClickedTabPage();

            for (int i = 0; i < TabSeries.ColorTabControl.TabPages.Count; i++)
            {
                if (TabSeries.ColorTabControl.GetTabRect(i).Contains(x, y))
                {
                    clicked.ClickedObject = (SetupTabPage)TabSeries.ColorTabControl.GetControl(i);
                    clicked.ClickedRect = TabSeries.ColorTabControl.GetTabRect(i);
                }
            }

            return clicked;
        }


        /// <summary>
        /// The new tab is selected before InitSeries runs, because InitSeries works on
        /// CurrentTabPage. With the new index equal to SetupItems.Count, InitSeries appends a
        /// SetupItem, keeping tabs and items paired.
        /// </summary>
        private void MenuAdd_Click(object sender, EventArgs e)
        {
            SetupTabPage newPage = new SetupTabPage(this, setup.DataTypes);
            TabSeries.ColorTabControl.TabPages.Add(newPage);
            newPage.ChartTabPage.Chart.SetupBackColor(setup.ColorIndex);
            newPage.DlgMonitorWait.SetupBackColor(setup.ColorIndex);
            // UpdateUser runs again so the new page's Modbus group follows the user level.
            UpdateUser();
            AddNewTabEvents(newPage);
            TabSeries.ColorTabControl.SelectedIndex = TabSeries.ColorTabControl.TabPages.Count - 1;

            InitSeries(new MonitorSeriesList());
        }

        /// <summary>
        /// At least one tab always remains. The item is removed before the tab so both lists shift
        /// together: removing tab 1 of 3 removes item 1, and item 2 moves down one index along with
        /// its tab.
        /// </summary>
        private void MenuRemove_Click(object sender, EventArgs e)
        {
            if (clickedTabPage != null)
            {
                if (TabSeries.ColorTabControl.TabPages.Count <= 1)
                {
                    MessageBox.Show(Resources.MsgTabRemoveError, Resources.MsgErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The clicked page's item goes, which need not be the selected page's.
                var clickedIndex = TabSeries.ColorTabControl.TabPages.IndexOf(clickedTabPage);
                if (setup.SetupItems.Count > clickedIndex)
                {
                    setup.SetupItems.Remove(setup.SetupItems[clickedIndex]);
                }

                TabSeries.ColorTabControl.TabPages.Remove(clickedTabPage);
            }
        }

        private void DlgMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveIniFile();
        }

        /// <summary>
        /// The saved color list is refreshed from the running colors before the setup is
        /// serialized.
        /// </summary>
        public void SaveFile()
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Wave Monitor Setup File(*.jwm) | *.jwm;*.JWM";
            dlg.FilterIndex = 1;
            dlg.Title = Resources.FileSaveTitle;
            dlg.RestoreDirectory = true;

            setup.UpdateSavedColorList();
            FileDriver.WriteSelectFile<MonitorSetup>(setup, dlg);
            dlg.Dispose();
        }

        /// <summary>
        /// Reads into a temporary object so a cancelled or failed read leaves the current setup and
        /// tabs untouched; on success the tabs are rebuilt and the loaded colors are applied.
        /// </summary>
        public void LoadFile()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Wave Monitor Setup File(*.jwm) | *.jwm;*.JWM";
            dlg.FilterIndex = 1;
            dlg.Title = Resources.FileOpenTitle;
            dlg.RestoreDirectory = true;

            MonitorSetup tempSetup = new MonitorSetup();
            if (FileDriver.ReadSelectFile<MonitorSetup>(ref tempSetup, dlg) == DialogResult.OK)
            {
                setup = tempSetup;
                setup.UpdateStaticColorList();
                InitTabCtrl();
                UpdateUser();
                SetChartColor();
            }
            dlg.Dispose();
        }

        /// <summary>
        /// Acts only after the user agrees: settings revert to defaults and are saved, then the
        /// setup is reread and the tabs, tooltips and user-level visibility are rebuilt.
        /// </summary>
        public void ResetSetup()
        {
            if (MessageBox.Show(Resources.MsgInfoResetSetup, Resources.MsgInfoTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
            {
                Settings.Default.Reset();
                Settings.Default.Save();
                LoadIniFile();
                InitTabCtrl();
                InitToolTip();
                UpdateUser();
            }
        }

        private void LoadIniFile()
        {
            // If stored settings cannot be read, they are reset and saved, and setup takes the
            // default.
            try
            {
                setup = Settings.Default.LastSetupData;
            }
            catch (Exception)
            {
                // 保存した設定ファイルを削除
                Settings.Default.Reset();
                Settings.Default.Save();
                setup = Settings.Default.LastSetupData;
            }
        }

        /// <summary>
        /// Runs on FormClosed, so the tabs and series present at close are what the next start
        /// loads.
        /// </summary>
        private void SaveIniFile()
        {
            Settings.Default.LastSetupData = setup;
            Settings.Default.Save();
        }

        /// <summary>
        /// isInit blocks UpdateSeries and InitSeries while pages are built, because building a page
        /// may raise the series events before the pages are in place. Panel2 is emptied so the
        /// chart of a discarded page no longer shows. Any exception from clearing the tabs is
        /// ignored.
        /// </summary>
        private void InitTabCtrl()
        {
            isInit = true;

            splitContainer1.Panel2.Controls.Clear();

            try
            {
                TabSeries.ColorTabControl.TabPages.Clear();
            }
            catch (Exception)
            {
            }

            // One page per item in list order, which sets up the pairing of tab i with item i.
            foreach (SetupItem setupItem in setup.SetupItems)
            {
                SetupTabPage newPage = new SetupTabPage(this, setup.DataTypes, setupItem);
                AddNewTabEvents(newPage);
                TabSeries.ColorTabControl.TabPages.Add(newPage);
            }

            ShowChartTabPage();


            isInit = false;
        }

        /// <summary>
        /// Routes each page's start, stop, scroll and series events to this dialog, which then
        /// works on the selected page; called for every page created.
        /// </summary>
        private void AddNewTabEvents(SetupTabPage tabPage)
        {
            // イベント追加
            tabPage.SetupControl.StartMonitorEvent += StartMonitor;
            tabPage.StartMonitorEvent += StartMonitor;
            tabPage.StopMonitorEvent += StopMonitor;
            tabPage.AxisXScrollEvent += AxisXScroll;
            tabPage.SetupControl.SeriesUpdateEvent += UpdateSeries;
            tabPage.SetupControl.SeriesInitEvent += InitSeries;
        }

        /// <summary>
        /// The row's first cell holds the 1-based row number written by AddDataTableRow, so 1 is
        /// subtracted: a row numbered 5 gives chart index 4. An empty or unparsable cell becomes 0,
        /// which gives -1.
        /// </summary>
        private void AxisXScroll(int interval, int rowIndex)
        {
            var val = CurrentTabPage.ChartTabPage.ChartDataGridView.Rows[rowIndex].Cells[0].Value?.ToString() ?? "0";
            int.TryParse(val, out int index);
            CurrentTabPage.ChartTabPage.Chart.UpdateChartData(interval, index - 1);
        }

        /// <summary>
        /// Ignored during InitTabCtrl. Unlike InitSeries, this passes no table to the chart area;
        /// the grid's current row, if there is one, is scrolled to again using the sampling cycle
        /// as the interval.
        /// </summary>
        private void UpdateSeries(MonitorSeriesList series)
        {
            if (!isInit)
            {
                CurrentTabPage.UpdateSeries(series);

                if (TabSeries.ColorTabControl.SelectedIndex >= 0 && TabSeries.ColorTabControl.SelectedIndex < setup.SetupItems.Count)
                {
                    CurrentTabPage.ChartTabPage.Chart.UpdateChartArea(setup.SetupItems[TabSeries.ColorTabControl.SelectedIndex], null);
                }

                // 選択中の行と列を保持
                var rowIdx = CurrentTabPage.ChartTabPage.ChartDataGridView.CurrentRow?.Index ?? -1;
                if (rowIdx >= 0)
                {
                    AxisXScroll((int)CurrentTabPage.SetupControl.NumericSamplingCycle.Value, rowIdx);
                }
            }
        }

        /// <summary>
        /// Creates a new empty dataTable for the series, which drops the rows of any earlier run.
        /// When the selected tab has no SetupItem yet, one is added with the tab name and series.
        /// </summary>
        private void InitSeries(MonitorSeriesList series)
        {
            if (!isInit)
            {
                CurrentTabPage.InitSeries(series);

                dataTable = CurrentTabPage.ChartTabPage.ChartDataGridView.GetInitDataTable(series);

                if (setup.SetupItems.Count <= TabSeries.ColorTabControl.SelectedIndex)
                {
                    setup.SetupItems.Add(new SetupItem() { Name = CurrentTabPage.Text, MonitorSeries = series });
                }

                CurrentTabPage.ChartTabPage.Chart.UpdateChartArea(setup.SetupItems[TabSeries.ColorTabControl.SelectedIndex], dataTable);
            }
        }

        /// <summary>
        /// Fired by the form's Move, Resize and SizeChanged events so the current page's wait
        /// dialog follows the window.
        /// </summary>
        private void Chart_Move(object sender, EventArgs e)
        {
            CurrentTabPage.SetMonitorWaitDlgPosition();
        }
        /// <summary>
        /// Returns true only when no controller with a nonzero id is selected, after showing a
        /// warning; otherwise returns false. An interval above 0 starts cyclic monitoring, and 0 or
        /// less reads once. The table is rebuilt first so it matches the series before any row is
        /// added.
        /// </summary>
        private bool StartMonitor(MonitorSeriesList series, int interval)
        {
            bool result = false;

            currentMonitorSeriesList = series;

            InitSeries(series);

            if ((currentSlave?.SlaveId ?? 0) == 0)
            {
                MessageBox.Show(Resources.MsgConnectController, Resources.MsgErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                result = true;
            }
            else if (interval > 0)
            {
                StartCyclicData(series, interval);
            }
            else
            {
                SendTestData(series);
            }

            return result;
        }

        public void AddDataTableRow(System.Collections.Generic.List<double> data, int time)
        {
            // The table holds "No" and "Time" plus one column per value. A row is added only when
            // data has at least one value per value column. Value columns are named by their
            // series item's index.
            if (dataTable.Columns.Count > data.Count + 2)
            {
                return;
            }

            // With columns No, Time, 0 and 1 (four in all), a list of two values passes because 4
            // > 4 is false, while a list of one is skipped because 4 > 3. The first row added gets
            // No 1.
            var row = dataTable.NewRow();
            long count = dataTable.Rows.Count;

            row["No"] = count + 1;
            row["Time"] = time;

            for (int i = 0; i < data.Count; i++)
            {
                // A series item without an axis name has no column.
                if (dataTable.Columns.Contains(i.ToString()))
                {
                    row[i.ToString()] = data[i];
                }
            }

            dataTable.Rows.Add(row);
        }

        /// <summary>
        /// Must run on the UI thread. monitorRun is incremented before the loops start, and each
        /// loop captures that number, so loops from an older run stop even if isMonitor is set true
        /// again quickly.
        /// </summary>
        private void StartCyclicData(MonitorSeriesList series, int interval)
        {
            isMonitor = true;
            dataTable.Clear();
            CurrentTabPage.ChartTabPage.ChartDataGridView.ClearDataTable();
            mainInterface.IsStopMonitorMode = !ChkIoMonitor.Checked;

            // With chart updates stopped, a warning shows and the timer is not started, so the
            // grid gets data only from StopMonitor.
            if (ChkStopUpdateChart.Checked)
            {
                CurrentTabPage.ShowLabelMonitorWarinig(true);
            }

            var run = ++monitorRun;
            // 送信
            Task.Run(() => SendCycleData(series, interval, run));

            Task.Run(() => UpdateDataTable(series, interval, run));

            // 表示更新
            if (!ChkStopUpdateChart.Checked)
            {
                // An interval of 20 gives a 100 ms timer, and an interval of 500 gives 500 ms.
                chartUpdateTimer.Interval = Math.Max(MinimumChartUpdateInterval, interval);
                chartUpdateTimer.Start();
            }
        }

        /// <summary>
        /// isMonitor false ends both loops at their next check, though a loop already inside an
        /// iteration may finish it. The final copy is taken under the lock so it holds only whole
        /// rows.
        /// </summary>
        private void StopMonitor()
        {
            isMonitor = false;
            chartUpdateTimer.Stop();
            currentMonitorSeriesList = null;
            mainInterface.IsStopMonitorMode = false;

            // 保持していたデータをグリッドへ設定
            lock (lockDataObj)
            {
                CurrentTabPage.ChartTabPage.ChartDataGridView.UpdateDataSource(dataTable.Copy());
            }

            CurrentTabPage.ShowLabelMonitorWarinig(false);
        }

        /// <summary>
        /// コントローラデータを定周期で要求
        /// このメソッドはスレッドで動作予定
        /// </summary>
        /// <param name="series">モニタコマンド</param>
        /// <param name="interval">モニタ周期[ms]</param>
        /// <param name="run">The monitoring run this loop belongs to</param>
        // 周期データの送信メソッド
        private void SendCycleData(MonitorSeriesList series, int interval, int run)
        {
            // Each round sends every command, stopping at the first failed one, and then sets
            // isGetMonitorData even after a failure. The rest of the interval is spent spinning on
            // the timer after one 1 ms sleep, so a round that takes longer than interval is
            // followed at once by the next.
            while (isMonitor && run == monitorRun)
            {
                using (MmTimer timer = new MmTimer())
                {
                    timer.SetExpireMs((uint)interval);

                    foreach (Command cmd in series.Commands.Items)
                    {
                        if (Send(cmd, false) != ActController2.Serial.Protocol.SerialProtocol.SerialErrorCode.Success)
                        {
                            break;
                        }
                    }

                    lock (lockFlgObj)
                    {
                        isGetMonitorData = true;
                    }

                    Thread.Sleep(1);
                    while (!timer.IsExpired)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// コントローラデータを定周期で取得し、データグリッドを更新
        /// </summary>
        /// <param name="series">モニタコマンド</param>
        /// <param name="interval">モニタ周期[ms]</param>
        /// <param name="run">The monitoring run this loop belongs to</param>
        // データテーブル更新メソッド
        private void UpdateDataTable(MonitorSeriesList series, int interval, int run)
        {
            // time is the sampling time in ms written into each row. It grows by interval on every
            // pass, even when no row is added: with interval 50, rows read 0, 50, 100, and a
            // missed round shows as a gap such as 0, 100.
            int time = 0;
            int currentInterval = interval;                                // 基本周期

            while (isMonitor && run == monitorRun)
            {
                using (MmTimer timer = new MmTimer())
                {
                    if (!timer.Enabled)
                    {
                        timer.SetExpireMs((uint)currentInterval);
                    }

                    Thread.Sleep(1);
                    while (!timer.IsExpired)
                    {
                        // Sleep(0) gives up the rest of the time slice while waiting.
                        Thread.Sleep(0);
                    }

                    // Lock order is lockFlgObj, then lockDataObj. OnChartUpdate and StopMonitor
                    // take only lockDataObj. Keep this nesting order in any new code so the
                    // threads cannot wait on each other. A run started again meanwhile gets no
                    // row from this one.
                    lock (lockFlgObj)
                    {
                        if (isGetMonitorData && run == monitorRun)
                        {
                            // Cleared before the row is built, so one send round yields at most
                            // one row.
                            isGetMonitorData = false;

                            lock (lockDataObj)
                            {
                                AddDataTable(series?.Items, time);
                            }

                            currentInterval = interval;                                // 基本周期

                            // IO状態更新
                            BeginInvoke((MethodInvoker)(() =>
                            {
                                UpdateIoStatus(currentSlave);
                            }));
                        }
                    }

                    timer.SetExpireMs((uint)currentInterval);
                    time += currentInterval;
                }
            }
        }

        /// <summary>
        /// チャートの背景色を適用する
        /// </summary>
        public void SetChartColor()
        {
            // Reapplies the color stored in the setup, as after LoadFile.
            SetChartColor(setup.ColorIndex);
        }

        /// <summary>
        /// チャートの色を適用する
        /// </summary>
        /// <param name="colorType">色タイプ</param>
        public void SetChartColor(MonitorSetup.ColorType colorType)
        {
            // Stored in the setup so it is kept with the settings and with saved files.
            setup.ColorIndex = colorType;

            foreach (SetupTabPage page in TabSeries?.ColorTabControl.TabPages)
            {
                page.ChartTabPage.Chart.SetupBackColor(colorType);
                page.DlgMonitorWait.SetupBackColor(colorType);
            }
        }

        /// <summary>
        /// チャートを更新するイベント
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントデータ</param>
        private void OnChartUpdate(object sender, EventArgs e)
        {
            // Runs on the UI thread at each timer tick. The grid gets a copy taken under
            // lockDataObj, so the table loop can keep adding rows while the grid shows a fixed
            // snapshot. Any exception is dropped, and the next tick tries again.
            try
            {
                lock (lockDataObj)
                {
                    using (DataTable tempDataTable = dataTable.Copy())
                    {
                        CurrentTabPage.ChartTabPage.ChartDataGridView.UpdateDataSource(tempDataTable);
                    }
                }

                Thread.Sleep(1);
            }
            catch (Exception)
            {
            }
           
        }

        /// <summary>
        /// A single read on the UI thread. At the first failed command a timeout message shows and
        /// the remaining commands are skipped, yet a row with time 0 is still built from the values
        /// the controller object holds. isMonitor is never set, so the chart timer does not run.
        /// </summary>
        private void SendTestData(MonitorSeriesList series)
        {
            foreach (Command cmd in series.Commands.Items)
            {
                if (Send(cmd, false) != ActController2.Serial.Protocol.SerialProtocol.SerialErrorCode.Success)
                {
                    MessageBox.Show(Resources.MsgCommsTimeout, Resources.MsgErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                }
            }

            AddDataTable(series.Items, 0);
            CurrentTabPage.ChartTabPage.ChartDataGridView.UpdateDataSource(dataTable.Copy());

            currentMonitorSeriesList = null;
        }

        /// <summary>
        /// Only the three read command types send anything; other commands return Success. For
        /// coils and inputs, address and length are cast to byte, which keeps the low 8 bits, so
        /// 300 becomes 44.
        /// </summary>
        private ActController2.Serial.Protocol.SerialProtocol.SerialErrorCode Send(Command cmd, bool isOnce = false)
        {
            ActController2.Serial.Protocol.SerialProtocol.SerialErrorCode error = ActController2.Serial.Protocol.SerialProtocol.SerialErrorCode.Success;

            if (cmd is CommandReadMultipleRegisters)
            {
                error = mainInterface.ReadParameter(currentSlave.SlaveId, cmd.DecAddress, (uint)cmd.DataLength, isOnce);
            }
            else if (cmd is CommandReadCoils)
            {
                error = mainInterface.ReadOutputStatus(currentSlave.SlaveId, (byte)cmd.DecAddress, (byte)cmd.DataLength, isOnce);
            }
            else if (cmd is CommandReadInputDiscretes || cmd is CommandReadInputDiscretesSerial)
            {
                error = mainInterface.ReadInputStatus(currentSlave.SlaveId, (byte)cmd.DecAddress, (byte)cmd.DataLength, isOnce);
            }

            return error;
        }

        /// <summary>
        /// Builds one value per series item in list order, so value i lands in column "i" in
        /// AddDataTableRow.
        /// </summary>
        private void AddDataTable(System.Collections.Generic.List<MonitorSeries> seriesList, int time)
        {
            System.Collections.Generic.List<double> data = new System.Collections.Generic.List<double>();

            foreach (MonitorSeries se in seriesList)
            {
                ParamDefine define = setup.DataTypes.GetParamDefine(se.WordAddressDec);

                // 該当するデータアドレスがない機器は0を設定
                if (define == null && se.FunctionCode != DataType.WaveFunctionCode.NonDevice)
                {
                    data.Add(0);
                    continue;
                }

                switch (se.FunctionCode)
                {
                    case DataType.WaveFunctionCode.ReadMultipleRegisters:
                        // Decimal places come from the coefficient, truncated: 0.01 gives
                        // log10(100) = 2, while 0.5 gives log10(2) ≈ 0.30 and so 0.
                        int roundNum = (int)Math.Log10(1 / define.Coef);            // 小数点有効桁数取得
                        // The bytes read form an integer, which is scaled and rounded away from
                        // zero: raw 1234 with coef 0.01 gives 12.34.
                        data.Add(Math.Round(ConvertList2Int(currentSlave.ReadEeprom(define.WordAddressDec, (uint)define.DataLength)) * define.Coef, roundNum, MidpointRounding.AwayFromZero));
                        break;
                    case DataType.WaveFunctionCode.ReadCoils:
                        // A name ending in "*" inverts the first bit, so 1 is stored as 0 and 0 as
                        // 1; otherwise the bit is stored as 0 or 1.
                        if (define.Name.EndsWith("*"))
                        {
                            data.Add(Convert.ToDouble(!Convert.ToBoolean(currentSlave.ReadOutData(define.WordAddressDec, (uint)define.DataLength)[0])));
                        }
                        else
                        {
                            data.Add(Convert.ToDouble(currentSlave.ReadOutData(define.WordAddressDec, (uint)define.DataLength)[0]));
                        }

                        break;
                    case DataType.WaveFunctionCode.ReadInputDiscretes:
                    case DataType.WaveFunctionCode.ReadInputDiscretesSerial:
                        // Same inversion rule as for coils, applied to input data.
                        if (define.Name.EndsWith("*"))
                        {
                            data.Add(Convert.ToDouble(!Convert.ToBoolean(currentSlave.ReadInData(define.WordAddressDec, (uint)define.DataLength)[0])));
                        }
                        else
                        {
                            data.Add(Convert.ToDouble(currentSlave.ReadInData(define.WordAddressDec, (uint)define.DataLength)[0]));
                        }

                        break;
                    default:
                        break;
                }
            }

            AddDataTableRow(data, time);
        }

        /// <summary>
        /// Big-endian: each byte shifts the earlier ones up 8 bits, so {0x01, 0x02} gives 258. Four
        /// bytes reach the sign bit, so {0xFF, 0xFF, 0xFF, 0xFE} gives -2; with more than four, the
        /// earliest bytes are shifted out. An empty list gives 0.
        /// </summary>
        public int ConvertList2Int(System.Collections.Generic.List<byte> src)
        {
            int dst = 0;

            foreach (byte data in src)
            {
                dst <<= 8;
                dst += data;
            }

            return dst;
        }
#region 抽象クラス実装

        /// <summary>
        /// コントローラ変更通知
        /// </summary>
        /// <param name="slave">選択したコントローラオブジェクト</param>
        public override void ChangeController(Slave slave)
        {
            currentSlave = slave;

            // With no controller or id 0, every page's start button is disabled. Otherwise a
            // page's button is enabled only when a selected page exists and is not started; if it
            // is started, or no tab is selected, the buttons stay as they were.
            foreach (SetupTabPage page in TabSeries?.ColorTabControl.TabPages)
            {
                if ((slave?.SlaveId ?? 0) == 0)
                {
                    page.EnableBtnStart = false;
                    continue;
                }

                if (!CurrentTabPage?.IsStart ?? false)
                {
                    page.EnableBtnStart = true;
                    continue;
                }
            }
        }

        /// <summary>
        /// コントローラ停止通知
        /// </summary>
        /// <param name="controller">選択したコントローラオブジェクト</param>
        public override void UpdateIoStatus(Slave controller)
        {
            // The teaching request output bit; with no controller it reads as false.
            bool isPcControl = controller?.ReadOutData(Mac.DevReg.SignalOut.TEACHING_REQ, 1)[0] ?? false;

            // While monitoring, a set bit stops the selected page's monitor and disables every
            // start button, and a clear bit changes nothing. When idle, start buttons are enabled
            // only while the bit is clear.
            foreach (SetupTabPage page in TabSeries?.ColorTabControl.TabPages)
            {
                if (isMonitor == true)
                {
                    if (isPcControl == true)
                    {
                        // Raised once per page, because it sits inside this loop.
                        CurrentTabPage.SetupControl.StopMonitorEvent();

                        //ボタンControlの有効化・無効化処理
                        page.EnableBtnStart = false;
                    }
                }
                else
                {
                    //ボタンControlの有効化・無効化処理
                    page.EnableBtnStart = !isPcControl;
                }
            }
        }

        /// <summary>
        /// ユーザ権限変更
        /// </summary>
        public override void UpdateUser()
        {
            // The Modbus command group is shown only to users at Maker level or higher.
            bool isMakerOrHigher = Protect.User >= Protect.UserType.Maker;

            foreach (SetupTabPage page in TabSeries?.ColorTabControl.TabPages)
            {
                page.SetupControl.GroupModbusCmd.Visible = isMakerOrHigher;
            }
        }
        #endregion

        private void DlgMain_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees keys first; they go to the selected page only
            // while its chart has focus.
            if (CurrentTabPage?.ChartTabPage.Chart.Focused == true)
            {
                CurrentTabPage.Chart_KeyDown(e.KeyCode);
            }
        }

        /// <summary>
        /// タブの切り替えを実行
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント引数</param>
        private void TabSeries_ColorTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowChartTabPage();
        }

        /// <summary>
        /// 選択したタブのプロットタブを表示する
        /// </summary>
        private void ShowChartTabPage()
        {
            // Panel2 holds only the selected page's chart; the title takes the resource text with
            // "%s" replaced by the tab name.
            if (CurrentTabPage != null)
            {
                splitContainer1.Panel2.Controls.Clear();
                splitContainer1.Panel2.Controls.Add(CurrentTabPage.ChartTabPage);
                CurrentTabPage.ChartTabPage.LblTitle.Text = Resources.LblTitleText.Replace("%s", CurrentTabPage.Text);
            }
        }

        /// <summary>
        /// タブ変更前の処理 : 監視中はタブ変更不可
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント引数</param>
        private void TabSeries_ColorTabControl_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Switching is refused while monitoring, because the loops, the timer and StopMonitor
            // all work on the selected page and its table.
            if (isMonitor == true)
            {
                e.Cancel = true;
                return;
            }
        }
    }
}
