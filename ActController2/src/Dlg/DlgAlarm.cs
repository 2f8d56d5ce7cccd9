/*
 * Shows controller alarms in a two-tab window: a current-alarm grid and a paged history grid, both
 * fed from sixteen in-memory tables. When the host passes a controller to UpdateIoStatus or
 * ChangeController, UpdateAlarmList reads each table's codes from the controller's EEPROM and
 * resolves them against definitions loaded from AlarmDefine.xml. UpdateDataGridView then binds
 * table 0 to the current grid and table currentPageNum - 1 to the history grid. Page changes from
 * the buttons or the page text box go through TextPageNum and ChangeHistoryPage, which keep the
 * page within 1..16 before rebinding. SaveFile writes every table to CSV through GetExportSource.
 */
using ActController2.Ctrl;
using JXCController;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace ActController2.Dlg
{
    /// <summary>
    /// Alarm window with sixteen alarm tables. Table 0 feeds the current-alarm grid and is also
    /// history page 1. Reset and clear are only raised as events for the owner to act on.
    /// </summary>
    public class DlgAlarm : Plugin.PluginMainDialog
    {
        /// <summary>
        /// Both events are invoked with this dialog as sender and the button's click EventArgs.
        /// With no subscriber, the null-conditional invoke does nothing.
        /// </summary>
        public event EventHandler ClearAlarm;
        public event EventHandler ResetAlarm;
        /// <summary>
        /// Number of alarm tables, and also the highest history page. Pages run 1..MaxAlarmTable
        /// and map to table index page - 1.
        /// </summary>
        private const int MaxAlarmTable = 0x10;
        private const string xmlName = "AlarmDefine.xml";
        /// <summary>
        /// Replaced in the constructor by the result of Deserialize, so this initial instance is
        /// discarded. UpdateAlarmList treats null here as no definitions loaded.
        /// </summary>
        private Calveto.JxcAlarms AlarmList = new Calveto.JxcAlarms();
        /// <summary>
        /// Indexed by table number 0..15. Filled with defaults in the constructor and rewritten row
        /// by row in UpdateAlarmList; nothing adds or removes entries afterwards.
        /// </summary>
        private List<AlarmDataGridView.SlaveAlarmDatas> SlaveAlarms;
        private ColorToolStripMenuItem menuItem;
        /// <summary>
        /// 1-based history page bound to DataGridHistoryAlarm. Only ChangeHistoryPage writes it,
        /// and only after clamping.
        /// </summary>
        private int currentPageNum = 1;
        /// <summary>
        /// -1 means no tab tooltip is currently set.
        /// </summary>
        private int setTabIndex = -1;
        private IContainer components;
        private ColorTabPages AlarmTabCtrl;
        private TabPage TabCurrent;
        private ControlEllipse BtnReset;
        private TabPage TabHistory;
        private ControlEllipse BtnClear;
        private Label label1;
        private TextBox TextPage;
        private ControlEllipse BtnNext;
        private ControlEllipse BtnBack;
        private ControlEllipse BtnEnd;
        private ControlEllipse BtnTop;
        private AlarmDataGridView DataGridCurrentAlarm;
        private AlarmDataGridView DataGridHistoryAlarm;
        private Panel panel1;
        private TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// menu may be null, because FormClosing checks it before unchecking. Both grids are
        /// initialized before any UpdateDataSource call, and SlaveAlarms is filled before
        /// UpdateDataGridView indexes it.
        /// </summary>
        public DlgAlarm(Plugin.IMain parent, ColorToolStripMenuItem menu) : base(parent)
        {
            this.menuItem = menu;
            this.InitializeComponent();
            base.Name = Properties.Resources.MenuViewAlarm;
            this.DataGridCurrentAlarm.InitAlarmDataGrid();
            this.DataGridHistoryAlarm.InitAlarmDataGrid();
            // The file name is passed without a path. If the result is null, UpdateAlarmList later
            // builds code-only entries.
            this.AlarmList = Calveto.JxcAlarms.Deserialize(xmlName);
            // Every table is created up front, so indexes 0..15 are always valid before any
            // controller is read.
            this.SlaveAlarms = new List<AlarmDataGridView.SlaveAlarmDatas>(MaxAlarmTable);
            for (int i = 0; i < MaxAlarmTable; i++)
            {
                this.SlaveAlarms.Add(new AlarmDataGridView.SlaveAlarmDatas());
            }
            this.InitToolTip();
            // Binds the still-empty tables before any controller is read. currentPageNum starts at
            // 1, so the history grid also shows table 0.
            this.UpdateDataGridView();
            // Starts with the offline title, because slave id 0 means no controller.
            this.UpdateSlaveInfo(0u, "");
        }

        /// <summary>
        /// Called once from the constructor after InitializeComponent, so these resource strings
        /// replace the designer tooltips set on the same buttons and text box.
        /// </summary>
        protected override void InitToolTip()
        {
            base.ToolTip.SetToolTip(this.BtnReset, Properties.Resources.ToolTipBtnReset);
            base.ToolTip.SetToolTip(this.BtnTop, Properties.Resources.ToolTipBtnAlarmTop);
            base.ToolTip.SetToolTip(this.BtnBack, Properties.Resources.ToolTipBtnAlarmBack);
            base.ToolTip.SetToolTip(this.BtnNext, Properties.Resources.ToolTipBtnAlarmNext);
            base.ToolTip.SetToolTip(this.BtnEnd, Properties.Resources.ToolTipBtnAlarmEnd);
            base.ToolTip.SetToolTip(this.TextPage, Properties.Resources.ToolTipTextPage);
            base.ToolTip.SetToolTip(this.BtnClear, Properties.Resources.ToolTipAlarmBtnClear);
        }

        /// <summary>
        /// Runs on every mouse move over the tab strip and does nothing while tooltips are
        /// inactive. Each tab whose rectangle holds the cursor is passed to SetTabToolTip.
        /// </summary>
        private void AlarmTabCtrl_ColorTabControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (base.ToolTip.Active)
            {
                // A 1x1 rectangle at the cursor is used as a point hit test against each tab.
                Rectangle tabRect = new Rectangle(e.X, e.Y, 1, 1);
                for (int i = 0; i < this.AlarmTabCtrl.ColorTabControl.TabCount; i++)
                {
                    if (this.AlarmTabCtrl.ColorTabControl.GetTabRect(i).IntersectsWith(tabRect))
                    {
                        this.SetTabToolTip(i);
                    }
                }
            }
        }

        private void AlarmTabCtrl_ColorTabControl_MouseLeave(object sender, EventArgs e)
        {
            base.ToolTip.SetToolTip(this.AlarmTabCtrl.ColorTabControl, null);
            this.setTabIndex = -1;
        }

        /// <summary>
        /// Only indexes 0 and 1 set text, which matches the two tabs added in InitializeComponent.
        /// Any other index is still stored in setTabIndex without changing the tooltip.
        /// AccessibleDescription follows the hovered tab's caption.
        /// </summary>
        private void SetTabToolTip(int index)
        {
            // Setting the tooltip only when the hovered tab changes avoids resetting it on every
            // mouse move. MouseLeave puts back -1 so re-entering the same tab sets it again.
            if (index != this.setTabIndex)
            {
                switch (index)
                {
                    case 0:
                        base.ToolTip.SetToolTip(this.AlarmTabCtrl.ColorTabControl, Properties.Resources.ToolTipTabCurrent);
                        this.AlarmTabCtrl.ColorTabControl.AccessibleDescription = this.TabCurrent.Text;
                        break;

                    case 1:
                        base.ToolTip.SetToolTip(this.AlarmTabCtrl.ColorTabControl, Properties.Resources.ToolTipTabHistory);
                        this.AlarmTabCtrl.ColorTabControl.AccessibleDescription = this.TabHistory.Text;
                        break;
                }
                this.setTabIndex = index;
            }
        }

        /// <summary>
        /// The dialog is configured here and handed to FileDriver, then disposed once that call
        /// returns.
        /// </summary>
        public void SaveFile()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Filter = "Alarm File(*.csv) | *.csv",
                FilterIndex = 1,
                Title = Properties.Resources.FileSaveTitle,
                RestoreDirectory = true
            };
            // All sixteen tables are exported, not just the page being shown.
            Calveto.FileDriver.WriteSelectCsvFile<string>(this.GetExportSource(), saveFileDialog, null);
            saveFileDialog.Dispose();
        }

        /// <summary>
        /// Each CSV row is one string cell that already holds the commas, built by concatenation
        /// rather than as three cells. For example, with two alarms in table 0 and an empty first
        /// code in every other table, the output is the current header, two rows and a blank, then
        /// sixteen history headers each followed by a blank. The same two rows also appear under
        /// "[Alarm History 1]".
        /// </summary>
        private List<List<string>> GetExportSource()
        {
            List<List<string>> csvRows = new List<List<string>>
            {
                new List<string> { "[Current Alarm]" }
            };
            // Export stops at the first empty code, so entries after a gap are dropped. Table 0 is
            // written here and again as "[Alarm History 1]".
            for (int j = 0; j < this.SlaveAlarms[0].List.Count; j++)
            {
                if (this.SlaveAlarms[0].List[j].Code == string.Empty)
                {
                    break;
                }
                // For example, slot j = 2 becomes "No.03,<code>,<title>".
                csvRows.Add(new List<string> {
                    "No." + (j + 1).ToString("00") + "," + this.SlaveAlarms[0].List[j].Code + "," + this.SlaveAlarms[0].List[j].AlarmInfo.Title
                });
            }
            // A blank row separates each section in the CSV.
            csvRows.Add(new List<string> { "" });
            // SlaveAlarms.Count is 16 after the constructor, so history sections are numbered 1 to
            // 16.
            for (int i = 0; i < this.SlaveAlarms.Count; i++)
            {
                csvRows.Add(new List<string> { string.Format("[Alarm History {0}]", i + 1) });
                for (int j = 0; j < this.SlaveAlarms[i].List.Count; j++)
                {
                    if (this.SlaveAlarms[i].List[j].Code == string.Empty)
                    {
                        break;
                    }
                    csvRows.Add(new List<string> {
                        "No." + (j + 1).ToString("00") + "," + this.SlaveAlarms[i].List[j].Code + "," + this.SlaveAlarms[i].List[j].AlarmInfo.Title
                    });
                }
                csvRows.Add(new List<string> { "" });
            }
            return csvRows;
        }

        /// <summary>
        /// Every call rereads all sixteen tables from EEPROM before rebinding. A null slave only
        /// rebinds the unchanged tables.
        /// </summary>
        public override void UpdateIoStatus(JXCController.Slave slave)
        {
            this.UpdateAlarmList(slave);
            this.UpdateDataGridView();
        }

        /// <summary>
        /// Unlike UpdateIoStatus, this also stores the slave in currentSlave and retitles the
        /// window.
        /// </summary>
        public override void ChangeController(JXCController.Slave slave)
        {
            this.currentSlave = slave;
            // A null slave maps to id 0, which shows the offline title.
            this.UpdateSlaveInfo((slave != null) ? slave.SlaveId : 0, (slave != null) ? slave.Name : null);
            this.UpdateAlarmList(slave);
            this.UpdateDataGridView();
        }

        /// <summary>
        /// All four buttons are set to enabled first, so a page reached from an end page does not
        /// keep a stale disabled state.
        /// </summary>
        private void SetEnableHistoryButton(int page_num)
        {
            this.BtnNext.Enabled = true;
            this.BtnEnd.Enabled = true;
            this.BtnBack.Enabled = true;
            this.BtnTop.Enabled = true;
            // On page 16, Next/End are disabled. On page 1, Back/Top are disabled. On any page in
            // between, all four stay enabled.
            if (page_num == MaxAlarmTable)
            {
                this.BtnNext.Enabled = false;
                this.BtnEnd.Enabled = false;
            }
            else if (page_num == 1)
            {
                this.BtnBack.Enabled = false;
                this.BtnTop.Enabled = false;
            }
        }

        /// <summary>
        /// Called after every reread and every page change. Table 0 is rebound to the current grid
        /// even when only the history page moved.
        /// </summary>
        private void UpdateDataGridView()
        {
            this.DataGridCurrentAlarm.UpdateDataSource(this.SlaveAlarms[0]);
            // currentPageNum stays within 1..16, so this index is 0..15.
            this.DataGridHistoryAlarm.UpdateDataSource(this.SlaveAlarms[this.currentPageNum - 1]);
        }

        /// <summary>
        /// Only No and AlarmInfo are written here. Row i of table l takes byte i of that table's
        /// EEPROM read as its code.
        /// </summary>
        private void UpdateAlarmList(JXCController.Slave slave)
        {
            // A null slave leaves all tables holding whatever was last read.
            if (slave != null)
            {
                for (int l = 0; l < MaxAlarmTable; l++)
                {
                    // Table l starts at 0x380 + l * 4. For example, table 2 reads from 0x388 and
                    // table 15 from 0x3BC.
                    List<byte> bytes = slave.ReadEeprom((uint)(0x380 + (l * 4)), 4u);
                    for (int i = 0; i < AlarmDataGridView.MaxAlarmRow; i++)
                    {
                        // Row numbers are 1-based, so slot 0 shows as No 1.
                        this.SlaveAlarms[l].List[i].No = i + 1;
                        // With no alarm definitions loaded, a non-zero code still gets an entry
                        // holding just the code. A zero code gets a null AlarmInfo. With
                        // definitions, every code, zero included, goes through GetAlarmInfo.
                        if ((this.AlarmList == null) && (bytes[i] > 0))
                        {
                            this.SlaveAlarms[l].List[i].AlarmInfo = new Calveto.AlarmInfo
                            {
                                Code = bytes[i]
                            };
                        }
                        else
                        {
                            // With definitions loaded, the lookup result is stored as it is, so
                            // whatever GetAlarmInfo returns for a code is what the row shows.
                            this.SlaveAlarms[l].List[i].AlarmInfo = this.AlarmList?.GetAlarmInfo(bytes[i]);
                        }
                    }
                }
                // Runs once after all sixteen tables are written, and only when a slave was given.
                this.UpdateHintButtonsEnable();
            }
        }

        /// <summary>
        /// model defaults to empty and is ignored when slaveId is 0.
        /// </summary>
        public void UpdateSlaveInfo(uint slaveId, string model = "")
        {
            this.SetTitle(slaveId, model);
        }

        private void SetTitle(uint slaveId, string model)
        {
            if (slaveId == 0)
            {
                base.Text = "[" + base.Name + "] " + Properties.Resources.OfflineText;
            }
            else
            {
                // For example, id 3 with model "X" gives "[name] 03 - X".
                base.Text = "[" + base.Name + "] " + slaveId.ToString("00") + " - " + model;
            }
        }

        private void OffsetHistoryPage(int pageOffset)
        {
            // The offset is applied to the value shown in the text box, not to currentPageNum. End
            // (+16) and Top (-16) rely on clamping, so page 5 + 16 = 21 becomes 16.
            this.ChangeHistoryPage(this.TextPageNum + pageOffset);
        }

        /// <summary>
        /// Clamps to 1..16 itself, so callers may pass any int.
        /// </summary>
        private void ChangeHistoryPage(int nextPage)
        {
            if (nextPage < 1)
            {
                nextPage = 1;
            }
            if (nextPage > MaxAlarmTable)
            {
                nextPage = MaxAlarmTable;
            }
            // currentPageNum must be set before UpdateDataGridView, which indexes the history
            // table from it.
            this.SetEnableHistoryButton(nextPage);
            // The text box is rewritten with the clamped value, so typed text like "abc" becomes
            // "1" and later offsets start from the page actually shown.
            this.TextPage.Text = nextPage.ToString();
            this.currentPageNum = nextPage;
            this.UpdateDataGridView();
        }

        private void BtnNext_Click(object sender, EventArgs e)
        {
            this.OffsetHistoryPage(1);
        }

        private void BtnBack_Click(object sender, EventArgs e)
        {
            this.OffsetHistoryPage(-1);
        }

        private void BtnEnd_Click(object sender, EventArgs e)
        {
            // 0x10 equals MaxAlarmTable. From any page 1..16, adding 16 gives at least 17, which
            // clamps to 16.
            this.OffsetHistoryPage(0x10);
        }

        private void BtnTop_Click(object sender, EventArgs e)
        {
            // From any page 1..16, subtracting 16 gives at most 0, which clamps to 1.
            this.OffsetHistoryPage(-16);
        }

        /// <summary>
        /// Fires after focus leaves the text box and validation passes, so typing a page and
        /// tabbing away turns the page.
        /// </summary>
        private void TextPage_Validated(object sender, EventArgs e)
        {
            this.ManualTurnPage();
        }

        /// <summary>
        /// Reached from both Enter and Validated, so one edit can turn the page twice. That is
        /// harmless, because the result is the same page.
        /// </summary>
        private void ManualTurnPage()
        {
            this.ChangeHistoryPage(this.TextPageNum);
        }

        /// <summary>
        /// Cancelling the close keeps this instance alive with its tables and current page.
        /// </summary>
        private void DlgAlarm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While the application keeps running, closing only hides the window and unchecks its
            // menu item. If mainInterface is null, the comparison is false and the close goes
            // ahead.
            if (this.mainInterface?.IsApplicationExit == false)
            {
                if (this.menuItem != null)
                {
                    this.menuItem.Checked = false;
                }
                base.Hide();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Asks each grid to recompute its hint buttons. Called after a controller read and each
        /// time the window becomes visible.
        /// </summary>
        private void UpdateHintButtonsEnable()
        {
            this.DataGridCurrentAlarm.SetHintsEnable();
            this.DataGridHistoryAlarm.SetHintsEnable();
        }

        private void DlgAlarm_VisibleChanged(object sender, EventArgs e)
        {
            if (base.Visible)
            {
                // Hint buttons are refreshed each time the window is shown.
                this.UpdateHintButtonsEnable();
            }
        }

        private void BtnClear_Click(object sender, EventArgs e)
        {
            // The clear request is raised only after the user answers Yes. Reset below is raised
            // with no confirmation.
            if (MessageBox.Show(Properties.Resources.MsgInfoClearAlarmLog, Properties.Resources.MsgInfoTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                this.ClearAlarm?.Invoke(this, e);
            }
        }

        private void BtnReset_Click(object sender, EventArgs e)
        {
            this.ResetAlarm?.Invoke(this, e);
        }

        /// <summary>
        /// Tooltip handling for the history tab's own surface is left to the base class helpers.
        /// </summary>
        private void TabHistory_MouseLeave(object sender, EventArgs e)
        {
            base.ToolTipBase_MouseLeave(sender, e);
        }

        private void TabHistory_MouseMove(object sender, MouseEventArgs e)
        {
            base.ToolTipBase_MouseMove(sender, e);
        }

        /// <summary>
        /// Only Return triggers a page turn.
        /// </summary>
        private void TextPage_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.ManualTurnPage();
            }
        }

        /// <summary>
        /// Read by OffsetHistoryPage and ManualTurnPage. The result is always within 1..16, so
        /// offsets start from a valid page.
        /// </summary>
        private int TextPageNum
        {
            get
            {
                // Empty or non-numeric text counts as page 1. Numbers outside 1..16 are clamped,
                // so "0" gives 1 and "40" gives 16.
                if (int.TryParse(this.TextPage.Text, out int result))
                {
                    if (result < 1)
                    {
                        return 1;
                    }
                    if (result > MaxAlarmTable)
                    {
                        return MaxAlarmTable;
                    }
                    return result;
                }
                return 1;
            }
        }

        /// <summary>
        /// components is disposed only when disposing is true, and the base form is always asked to
        /// dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds two tabs. The current tab holds its grid and Reset. The history tab holds its
        /// grid, Clear, a label, the four page buttons, and the page text box inside a table layout
        /// within a panel. Layout and grid initialization are suspended while properties are set
        /// and resumed at the end. Every event handler of this class is wired here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgAlarm));
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this.AlarmTabCtrl = new ColorTabPages();
            this.TabCurrent = new TabPage();
            this.DataGridCurrentAlarm = new AlarmDataGridView();
            this.BtnReset = new ControlEllipse();
            this.TabHistory = new TabPage();
            this.panel1 = new Panel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.TextPage = new TextBox();
            this.DataGridHistoryAlarm = new AlarmDataGridView();
            this.BtnClear = new ControlEllipse();
            this.label1 = new Label();
            this.BtnNext = new ControlEllipse();
            this.BtnBack = new ControlEllipse();
            this.BtnEnd = new ControlEllipse();
            this.BtnTop = new ControlEllipse();
            this.AlarmTabCtrl.ColorTabControl.SuspendLayout();
            this.TabCurrent.SuspendLayout();
            ((ISupportInitialize)this.DataGridCurrentAlarm).BeginInit();
            this.TabHistory.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)this.DataGridHistoryAlarm).BeginInit();
            base.SuspendLayout();
            resources.ApplyResources(this.AlarmTabCtrl, "AlarmTabCtrl");
            resources.ApplyResources(this.AlarmTabCtrl.ColorTabControl, "AlarmTabCtrl.ColorTabControl");
            this.AlarmTabCtrl.ColorTabControl.CheckedTabBackColor = Color.FromArgb(0, 0x74, 190);
            this.AlarmTabCtrl.ColorTabControl.CheckedTabForeColor = Color.White;
            this.AlarmTabCtrl.ColorTabControl.Controls.Add(this.TabCurrent);
            this.AlarmTabCtrl.ColorTabControl.Controls.Add(this.TabHistory);
            this.AlarmTabCtrl.ColorTabControl.Name = "ColorTabControl";
            this.AlarmTabCtrl.ColorTabControl.Radius = 5;
            this.AlarmTabCtrl.ColorTabControl.SelectedIndex = 0;
            this.AlarmTabCtrl.ColorTabControl.SizeMode = TabSizeMode.Fixed;
            this.AlarmTabCtrl.ColorTabControl.TabBackColor = Color.White;
            this.AlarmTabCtrl.ColorTabControl.TabBorderColor = Color.FromArgb(0xbb, 0xbb, 0xbb);
            this.AlarmTabCtrl.ColorTabControl.TabForeColor = Color.FromArgb(0xbb, 0xbb, 0xbb);
            base.ToolTip.SetToolTip(this.AlarmTabCtrl.ColorTabControl, resources.GetString("AlarmTabCtrl.ColorTabControl.ToolTip"));
            this.AlarmTabCtrl.ColorTabControl.MouseLeave += new EventHandler(this.AlarmTabCtrl_ColorTabControl_MouseLeave);
            this.AlarmTabCtrl.ColorTabControl.MouseMove += new MouseEventHandler(this.AlarmTabCtrl_ColorTabControl_MouseMove);
            this.AlarmTabCtrl.Name = "AlarmTabCtrl";
            base.ToolTip.SetToolTip(this.AlarmTabCtrl, resources.GetString("AlarmTabCtrl.ToolTip"));
            resources.ApplyResources(this.TabCurrent, "TabCurrent");
            this.TabCurrent.BackColor = Color.White;
            this.TabCurrent.Controls.Add(this.DataGridCurrentAlarm);
            this.TabCurrent.Controls.Add(this.BtnReset);
            this.TabCurrent.Name = "TabCurrent";
            base.ToolTip.SetToolTip(this.TabCurrent, resources.GetString("TabCurrent.ToolTip"));
            resources.ApplyResources(this.DataGridCurrentAlarm, "DataGridCurrentAlarm");
            this.DataGridCurrentAlarm.AllowUserToAddRows = false;
            this.DataGridCurrentAlarm.AllowUserToDeleteRows = false;
            this.DataGridCurrentAlarm.AllowUserToResizeRows = false;
            this.DataGridCurrentAlarm.BackgroundColor = Color.White;
            this.DataGridCurrentAlarm.BorderStyle = BorderStyle.None;
            this.DataGridCurrentAlarm.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle.BackColor = Color.FromArgb(0xf8, 0xf8, 0xf8);
            dataGridViewCellStyle.Font = new Font("Yu Gothic UI", 9f);
            dataGridViewCellStyle.ForeColor = Color.FromArgb(0x44, 0x44, 0x44);
            dataGridViewCellStyle.SelectionBackColor = Color.FromArgb(0xf8, 0xf8, 0xf8);
            dataGridViewCellStyle.SelectionForeColor = Color.FromArgb(0x44, 0x44, 0x44);
            dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
            this.DataGridCurrentAlarm.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Yu Gothic UI", 9f);
            dataGridViewCellStyle2.ForeColor = Color.FromArgb(0x44, 0x44, 0x44);
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(0xe5, 0xf1, 0xf8);
            dataGridViewCellStyle2.SelectionForeColor = Color.FromArgb(0x44, 0x44, 0x44);
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.DataGridCurrentAlarm.DefaultCellStyle = dataGridViewCellStyle2;
            this.DataGridCurrentAlarm.EnableHeadersVisualStyles = false;
            this.DataGridCurrentAlarm.GridColor = Color.FromArgb(220, 0xdd, 0xdd);
            this.DataGridCurrentAlarm.MultiSelect = false;
            this.DataGridCurrentAlarm.Name = "DataGridCurrentAlarm";
            this.DataGridCurrentAlarm.ReadOnly = true;
            this.DataGridCurrentAlarm.RowHeadersVisible = false;
            this.DataGridCurrentAlarm.RowTemplate.Height = 0x15;
            this.DataGridCurrentAlarm.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            base.ToolTip.SetToolTip(this.DataGridCurrentAlarm, resources.GetString("DataGridCurrentAlarm.ToolTip"));
            resources.ApplyResources(this.BtnReset, "BtnReset");
            this.BtnReset.Alignment = StringAlignment.Center;
            this.BtnReset.BackColor = Color.White;
            this.BtnReset.BorderColor = Color.FromArgb(0xe8, 0x52, 0x98);
            this.BtnReset.BorderSize = 1;
            this.BtnReset.Checked = false;
            this.BtnReset.CheckedBackColor = Color.FromArgb(0xe8, 0x52, 0x98);
            this.BtnReset.CheckedBorderColor = Color.Empty;
            this.BtnReset.CheckedForeColor = Color.White;
            this.BtnReset.CheckOnClick = false;
            this.BtnReset.ForeColor = Color.FromArgb(0xe8, 0x52, 0x98);
            this.BtnReset.LineAlignment = StringAlignment.Center;
            this.BtnReset.MouseOverBackColor = Color.FromArgb(0xfd, 0xee, 0xf5);
            this.BtnReset.MouseOverForeColor = Color.FromArgb(0xe8, 0x52, 0x98);
            this.BtnReset.Name = "BtnReset";
            this.BtnReset.RadiusLeft = 15;
            this.BtnReset.RadiusRight = 15;
            this.BtnReset.ShadowWeight = 0;
            base.ToolTip.SetToolTip(this.BtnReset, resources.GetString("BtnReset.ToolTip"));
            this.BtnReset.Click += new EventHandler(this.BtnReset_Click);
            resources.ApplyResources(this.TabHistory, "TabHistory");
            this.TabHistory.BackColor = Color.White;
            this.TabHistory.Controls.Add(this.panel1);
            this.TabHistory.Controls.Add(this.DataGridHistoryAlarm);
            this.TabHistory.Controls.Add(this.BtnClear);
            this.TabHistory.Controls.Add(this.label1);
            this.TabHistory.Controls.Add(this.BtnNext);
            this.TabHistory.Controls.Add(this.BtnBack);
            this.TabHistory.Controls.Add(this.BtnEnd);
            this.TabHistory.Controls.Add(this.BtnTop);
            this.TabHistory.Name = "TabHistory";
            base.ToolTip.SetToolTip(this.TabHistory, resources.GetString("TabHistory.ToolTip"));
            this.TabHistory.MouseLeave += new EventHandler(this.TabHistory_MouseLeave);
            this.TabHistory.MouseMove += new MouseEventHandler(this.TabHistory_MouseMove);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = Color.FromArgb(220, 0xdd, 0xdd);
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Name = "panel1";
            base.ToolTip.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackColor = Color.White;
            this.tableLayoutPanel1.Controls.Add(this.TextPage, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            base.ToolTip.SetToolTip(this.tableLayoutPanel1, resources.GetString("tableLayoutPanel1.ToolTip"));
            resources.ApplyResources(this.TextPage, "TextPage");
            this.TextPage.BackColor = Color.White;
            this.TextPage.BorderStyle = BorderStyle.None;
            this.TextPage.Name = "TextPage";
            base.ToolTip.SetToolTip(this.TextPage, resources.GetString("TextPage.ToolTip"));
            this.TextPage.KeyDown += new KeyEventHandler(this.TextPage_KeyDown);
            this.TextPage.Validated += new EventHandler(this.TextPage_Validated);
            resources.ApplyResources(this.DataGridHistoryAlarm, "DataGridHistoryAlarm");
            this.DataGridHistoryAlarm.AllowUserToAddRows = false;
            this.DataGridHistoryAlarm.AllowUserToDeleteRows = false;
            this.DataGridHistoryAlarm.AllowUserToResizeRows = false;
            this.DataGridHistoryAlarm.BackgroundColor = Color.White;
            this.DataGridHistoryAlarm.BorderStyle = BorderStyle.None;
            this.DataGridHistoryAlarm.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = Color.FromArgb(0xf8, 0xf8, 0xf8);
            dataGridViewCellStyle3.Font = new Font("Yu Gothic UI", 9f);
            dataGridViewCellStyle3.ForeColor = Color.FromArgb(0x44, 0x44, 0x44);
            dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(0xf8, 0xf8, 0xf8);
            dataGridViewCellStyle3.SelectionForeColor = Color.FromArgb(0x44, 0x44, 0x44);
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.DataGridHistoryAlarm.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = SystemColors.Window;
            dataGridViewCellStyle4.Font = new Font("Yu Gothic UI", 9f);
            dataGridViewCellStyle4.ForeColor = Color.FromArgb(0x44, 0x44, 0x44);
            dataGridViewCellStyle4.SelectionBackColor = Color.FromArgb(0xe5, 0xf1, 0xf8);
            dataGridViewCellStyle4.SelectionForeColor = Color.FromArgb(0x44, 0x44, 0x44);
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.False;
            this.DataGridHistoryAlarm.DefaultCellStyle = dataGridViewCellStyle4;
            this.DataGridHistoryAlarm.EnableHeadersVisualStyles = false;
            this.DataGridHistoryAlarm.GridColor = Color.FromArgb(220, 0xdd, 0xdd);
            this.DataGridHistoryAlarm.MultiSelect = false;
            this.DataGridHistoryAlarm.Name = "DataGridHistoryAlarm";
            this.DataGridHistoryAlarm.ReadOnly = true;
            this.DataGridHistoryAlarm.RowHeadersVisible = false;
            this.DataGridHistoryAlarm.RowTemplate.Height = 0x15;
            this.DataGridHistoryAlarm.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            base.ToolTip.SetToolTip(this.DataGridHistoryAlarm, resources.GetString("DataGridHistoryAlarm.ToolTip"));
            resources.ApplyResources(this.BtnClear, "BtnClear");
            this.BtnClear.Alignment = StringAlignment.Center;
            this.BtnClear.BackColor = Color.White;
            this.BtnClear.BorderColor = Color.FromArgb(0xe8, 0x52, 0x98);
            this.BtnClear.BorderSize = 1;
            this.BtnClear.Checked = false;
            this.BtnClear.CheckedBackColor = Color.White;
            this.BtnClear.CheckedBorderColor = Color.Empty;
            this.BtnClear.CheckedForeColor = Color.FromArgb(0xe8, 0x52, 0x98);
            this.BtnClear.CheckOnClick = false;
            this.BtnClear.ForeColor = Color.FromArgb(0xe8, 0x52, 0x98);
            this.BtnClear.LineAlignment = StringAlignment.Center;
            this.BtnClear.MouseOverBackColor = Color.FromArgb(0xfd, 0xee, 0xf5);
            this.BtnClear.MouseOverForeColor = Color.FromArgb(0xe8, 0x52, 0x98);
            this.BtnClear.Name = "BtnClear";
            this.BtnClear.RadiusLeft = 15;
            this.BtnClear.RadiusRight = 15;
            this.BtnClear.ShadowWeight = 0;
            base.ToolTip.SetToolTip(this.BtnClear, resources.GetString("BtnClear.ToolTip"));
            this.BtnClear.Click += new EventHandler(this.BtnClear_Click);
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            base.ToolTip.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            resources.ApplyResources(this.BtnNext, "BtnNext");
            this.BtnNext.Alignment = StringAlignment.Center;
            this.BtnNext.BackColor = Color.White;
            this.BtnNext.BorderColor = Color.FromArgb(0xbb, 0xbb, 0xbb);
            this.BtnNext.BorderSize = 1;
            this.BtnNext.Checked = false;
            this.BtnNext.CheckedBackColor = Color.FromArgb(0, 0x74, 190);
            this.BtnNext.CheckedBorderColor = Color.Empty;
            this.BtnNext.CheckedForeColor = Color.White;
            this.BtnNext.CheckOnClick = false;
            this.BtnNext.ForeColor = Color.FromArgb(0x77, 0x77, 0x77);
            this.BtnNext.LineAlignment = StringAlignment.Center;
            this.BtnNext.MouseOverBackColor = Color.FromArgb(0xe5, 0xf1, 0xf8);
            this.BtnNext.MouseOverForeColor = Color.FromArgb(0xbb, 0xbb, 0xbb);
            this.BtnNext.Name = "BtnNext";
            this.BtnNext.RadiusLeft = 0;
            this.BtnNext.RadiusRight = 15;
            this.BtnNext.ShadowWeight = 0;
            base.ToolTip.SetToolTip(this.BtnNext, resources.GetString("BtnNext.ToolTip"));
            this.BtnNext.Click += new EventHandler(this.BtnNext_Click);
            resources.ApplyResources(this.BtnBack, "BtnBack");
            this.BtnBack.Alignment = StringAlignment.Center;
            this.BtnBack.BackColor = Color.White;
            this.BtnBack.BorderColor = Color.FromArgb(0xbb, 0xbb, 0xbb);
            this.BtnBack.BorderSize = 1;
            this.BtnBack.Checked = false;
            this.BtnBack.CheckedBackColor = Color.FromArgb(0, 0x74, 190);
            this.BtnBack.CheckedBorderColor = Color.Empty;
            this.BtnBack.CheckedForeColor = Color.White;
            this.BtnBack.CheckOnClick = false;
            this.BtnBack.ForeColor = Color.FromArgb(0x77, 0x77, 0x77);
            this.BtnBack.LineAlignment = StringAlignment.Center;
            this.BtnBack.MouseOverBackColor = Color.FromArgb(0xe5, 0xf1, 0xf8);
            this.BtnBack.MouseOverForeColor = Color.FromArgb(0xbb, 0xbb, 0xbb);
            this.BtnBack.Name = "BtnBack";
            this.BtnBack.RadiusLeft = 15;
            this.BtnBack.RadiusRight = 1;
            this.BtnBack.ShadowWeight = 0;
            base.ToolTip.SetToolTip(this.BtnBack, resources.GetString("BtnBack.ToolTip"));
            this.BtnBack.Click += new EventHandler(this.BtnBack_Click);
            resources.ApplyResources(this.BtnEnd, "BtnEnd");
            this.BtnEnd.Alignment = StringAlignment.Center;
            this.BtnEnd.BackColor = Color.White;
            this.BtnEnd.BorderColor = Color.FromArgb(0xbb, 0xbb, 0xbb);
            this.BtnEnd.BorderSize = 1;
            this.BtnEnd.Checked = false;
            this.BtnEnd.CheckedBackColor = Color.FromArgb(0, 0x74, 190);
            this.BtnEnd.CheckedBorderColor = Color.Empty;
            this.BtnEnd.CheckedForeColor = Color.White;
            this.BtnEnd.CheckOnClick = false;
            this.BtnEnd.ForeColor = Color.FromArgb(0x77, 0x77, 0x77);
            this.BtnEnd.LineAlignment = StringAlignment.Center;
            this.BtnEnd.MouseOverBackColor = Color.FromArgb(0xe5, 0xf1, 0xf8);
            this.BtnEnd.MouseOverForeColor = Color.FromArgb(0xbb, 0xbb, 0xbb);
            this.BtnEnd.Name = "BtnEnd";
            this.BtnEnd.RadiusLeft = 0;
            this.BtnEnd.RadiusRight = 15;
            this.BtnEnd.ShadowWeight = 0;
            base.ToolTip.SetToolTip(this.BtnEnd, resources.GetString("BtnEnd.ToolTip"));
            this.BtnEnd.Click += new EventHandler(this.BtnEnd_Click);
            resources.ApplyResources(this.BtnTop, "BtnTop");
            this.BtnTop.Alignment = StringAlignment.Center;
            this.BtnTop.BackColor = Color.White;
            this.BtnTop.BorderColor = Color.FromArgb(0xbb, 0xbb, 0xbb);
            this.BtnTop.BorderSize = 1;
            this.BtnTop.Checked = false;
            this.BtnTop.CheckedBackColor = Color.FromArgb(0, 0x74, 190);
            this.BtnTop.CheckedBorderColor = Color.Empty;
            this.BtnTop.CheckedForeColor = Color.White;
            this.BtnTop.CheckOnClick = false;
            this.BtnTop.ForeColor = Color.FromArgb(0x77, 0x77, 0x77);
            this.BtnTop.LineAlignment = StringAlignment.Center;
            this.BtnTop.MouseOverBackColor = Color.FromArgb(0xe5, 0xf1, 0xf8);
            this.BtnTop.MouseOverForeColor = Color.FromArgb(0xbb, 0xbb, 0xbb);
            this.BtnTop.Name = "BtnTop";
            this.BtnTop.RadiusLeft = 15;
            this.BtnTop.RadiusRight = 0;
            this.BtnTop.ShadowWeight = 0;
            base.ToolTip.SetToolTip(this.BtnTop, resources.GetString("BtnTop.ToolTip"));
            this.BtnTop.Click += new EventHandler(this.BtnTop_Click);
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            base.Controls.Add(this.AlarmTabCtrl);
            base.Name = "DlgAlarm";
            base.ShowIcon = false;
            base.ToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            base.FormClosing += new FormClosingEventHandler(this.DlgAlarm_FormClosing);
            base.VisibleChanged += new EventHandler(this.DlgAlarm_VisibleChanged);
            this.AlarmTabCtrl.ColorTabControl.ResumeLayout(false);
            this.TabCurrent.ResumeLayout(false);
            ((ISupportInitialize)this.DataGridCurrentAlarm).EndInit();
            this.TabHistory.ResumeLayout(false);
            this.TabHistory.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)this.DataGridHistoryAlarm).EndInit();
            base.ResumeLayout(false);
        }
    }
}
