/*
 * Edits one monitor setup held in the shared MonitorSeries list: a grid of series, a grid of read
 * commands, a sampling-time box and start, stop and test buttons. UpdateDataSource has to run
 * before any handler, because it sets dataTypes and MonitorSeries, which nearly every handler
 * dereferences. Edits in the series grid write into MonitorSeries and raise SeriesUpdateEvent, or
 * SeriesInitEvent once a row is complete, so listeners can redraw. Commands are rebuilt from the
 * series addresses, with at most one command per function code. Start and stop go through the
 * parent page's chart key handler, and the buttons are toggled only when that handler returns
 * false.
 */
using System;
using System.Windows.Forms;
using ActController2;
using System.Collections.Generic;

namespace WaveMonitor.Ctrl
{
    public class SetupControl : UserControl
    {
        public delegate void SeriesInitCallback(Calveto.MonitorSeriesList series);
        public delegate void SeriesUpdateCallback(Calveto.MonitorSeriesList series);

        /// <summary>
        /// Raised by the test button with MonitorSeries and 0. It is null-checked, so leaving it
        /// unset just skips the run.
        /// </summary>
        public SetupTabPage.StartMonitorCallback StartMonitorEvent;
        /// <summary>
        /// Raised after edits that do not need the series rebuilt: checkbox clicks, columns 0 to 3,
        /// row removal and Delete.
        /// </summary>
        public SeriesUpdateCallback SeriesUpdateEvent;
        /// <summary>
        /// Raised only from SeriesUpdate, once a row has both names and non-"0" values in columns 4
        /// and 5.
        /// </summary>
        public SeriesInitCallback SeriesInitEvent;

        /// <summary>
        /// Null until UpdateDataSource runs. SetCommandRow looks up the frame length of a parameter
        /// here.
        /// </summary>
        private WaveMonitor.Calveto.DataTypes dataTypes;
        /// <summary>
        /// Assigned in UpdateDataSource and replaced in part by AutoCreateCommand and the Delete
        /// key handler.
        /// </summary>
        public Calveto.MonitorSeriesList MonitorSeries;
        /// <summary>
        /// Parent page whose Chart_KeyDown carries out start and stop, so the buttons act the same
        /// as the chart's S and E keys.
        /// </summary>
        SetupTabPage setupTabPage;

        public SetupControl(SetupTabPage parent)
        {
            setupTabPage = parent;
            InitializeComponent();

            // The label takes its numbers from the control, so it follows any change to the range.
            this.LblSamplingInfo.Text = string.Format(Properties.Resources.LblSamplingInfo, this.NumericSamplingCycle.Minimum, this.NumericSamplingCycle.Maximum);
        }

        /// <summary>
        /// The caller owns the ToolTip. Only these five controls get texts here.
        /// </summary>
        public void InitToolTip(ToolTip toolTip)
        {
            toolTip.SetToolTip(this.NumericSamplingCycle, Properties.Resources.ToolTipNumericSamplingCycle);
            toolTip.SetToolTip(this.BtnStart, Properties.Resources.ToolTipBtnStart);
            toolTip.SetToolTip(this.BtnStop, Properties.Resources.ToolTipBtnStop);
            toolTip.SetToolTip(this.BtnAutoCreateCommand, Properties.Resources.ToolTipBtnAutoCreateCommand);
            toolTip.SetToolTip(this.BtnTest, Properties.Resources.ToolTipBtnTest);
        }

        /// <summary>
        /// Reads a global setting each time it is called, so call it again after that setting
        /// changes.
        /// </summary>
        public void UpdateVisibleToolTip()
        {
            this.SeriesDataGridView.ShowCellToolTips = ActController2.Calveto.Setup.IsShowToolTipHint;
        }

        public void UpdateDataSource(Calveto.DataTypes dataTypeSource, Calveto.SetupItem setupItem)
        {
            this.dataTypes = dataTypeSource;
            // This must come before the sampling time is set. Setting it raises ValueChanged, and
            // that handler writes into MonitorSeries.
            this.MonitorSeries = setupItem.MonitorSeries;

            // 採樣周期
            this.NumericSamplingCycle.Value = setupItem.MonitorSeries.SamplingTime;

            // The series grid is given the same list that MonitorSeries now points to, so checkbox
            // and Delete edits reach the grid's rows by index.
            this.SeriesDataGridView.InitDataGrid(dataTypeSource, setupItem.MonitorSeries);

            // The command grid is initialised before it is filled with the current commands.
            this.CommandDataGridView.InitDataGrid();
            this.CommandDataGridView.UpdateDataGrid(dataTypes, this.MonitorSeries.Commands.Items);
        }

        private void BtnAutoCreateCommand_Click(object sender, EventArgs e)
        {
            AutoCreateCommand();
        }

        public void AutoCreateCommand()
        {
            // A new list replaces all earlier commands. Register reads are added before discrete
            // reads.
            var commands = new Calveto.Commands();
            this.SetCommandRow(Calveto.DataType.WaveFunctionCode.ReadMultipleRegisters, commands);
            this.SetCommandRow(Calveto.DataType.WaveFunctionCode.ReadInputDiscretes, commands);

            // 獲取Commands並且更新
            this.MonitorSeries.Commands = commands;
            this.CommandDataGridView.UpdateDataGrid(dataTypes, this.MonitorSeries.Commands.Items);
        }

        /// <summary>
        /// Adds one command to cmdList covering the lowest to the highest word address of every
        /// series that uses functionCode. Adds nothing if no series uses it.
        /// </summary>
        private void SetCommandRow(Calveto.DataType.WaveFunctionCode functionCode, Calveto.Commands cmdList)
        {
            long max = -1;
            long min = long.MaxValue;

            // Series are chosen by function code only, whether or not they are enabled.
            List<Calveto.MonitorSeries> series = MonitorSeries.GetSeriesItemsByFuncCode(functionCode);

            foreach (Calveto.MonitorSeries item in series)
            {
                // Both bounds are updated from the same address, so a single series gives min
                // equal to max and a span of zero.
                if (min > item.WordAddressDec)
                {
                    min = item.WordAddressDec;
                }

                if (max < item.WordAddressDec)
                {
                    max = item.WordAddressDec;
                }
            }

            // With no series, min stays long.MaxValue and max stays -1, so no command is built for
            // this function code.
            if ((0 < series.Count) && (0 <= min && max < long.MaxValue))
            {
                var command = Calveto.Command.New(functionCode);
                // The function code is set again after the factory call, so the command carries it
                // whatever New does with it.
                command.FunctionCode = functionCode;
                command.DecAddress = (uint)min;
                // Spans from the lowest to the highest address, plus the frame length of the
                // parameter at the highest address. Example: addresses 100 and 105, with 2 at 105,
                // give DataLength 5 + 2 = 7. If no parameter is defined at that address, nothing
                // is added.
                command.DataLength = (int)(max - min) + (dataTypes.GetParamDefine((uint)max)?.ForFrameDataLength ?? 0);
                // Commands are appended in call order, so AutoCreateCommand's order decides the
                // row order in the command grid.
                cmdList.Items.Add(command);
            }
        }

        private void BtnTest_Click(object sender, EventArgs e)
        {
            DialogResult ret = DialogResult.Yes;

            // Without commands the user is asked to auto-create them. Answering No cancels the
            // test run.
            if (this.MonitorSeries.Commands.Items.Count <= 0)
            {
                ret = MessageBox.Show(Properties.Resources.MsgInfoAutoCreateCommand, Properties.Resources.MsgErrorTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (ret == DialogResult.Yes)
                {
                    this.AutoCreateCommand();
                }
            }

            // Runs when commands already existed or the user chose Yes. If auto-create built none,
            // the run still starts with an empty list.
            if (ret == DialogResult.Yes) this.StartMonitorEvent?.Invoke(this.MonitorSeries, 0);
        }

        /// <summary>
        /// Column 0 holds the enable checkbox. Header clicks give RowIndex -1 and skip the write,
        /// but still raise the update and repaint.
        /// </summary>
        private void SeriesDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (0 <= e.RowIndex && e.ColumnIndex == 0)
            {
                // EditedFormattedValue is read because the checkbox value is not committed to the
                // cell yet when its content is clicked.
                if (bool.TryParse(this.SeriesDataGridView.CurrentCell.EditedFormattedValue.ToString(), out bool isChecked))
                {
                    this.MonitorSeries.Items[e.RowIndex].Enable = isChecked;
                }
            }

            this.SeriesUpdateEvent?.Invoke(this.MonitorSeries);
            // Repaints so the checkbox state shown matches the value just written.
            this.SeriesDataGridView.Refresh();
        }

        private void SeriesDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            this.SeriesUpdate(e.RowIndex, e.ColumnIndex);
        }

        /// <summary>
        /// Reached from CellValueChanged, including changes this class makes itself to columns 2, 3
        /// and 5.
        /// </summary>
        private void SeriesUpdate(int rowIndex, int columnIndex)
        {
            // Columns 0 to 3 only refresh the series. Other columns rebuild them, and only once
            // both name cells are set and columns 4 and 5 are not "0".
            if (columnIndex == 0 || columnIndex == 1 || columnIndex == 2 || columnIndex == 3)
            {
                if (columnIndex == 3)
                {
                    // Column 3 holds the title being made unique and column 2 the area name. Null
                    // cells become empty strings.
                    this.SetUniqueAxisYTitle(rowIndex, this.SeriesDataGridView.Rows[rowIndex].Cells[3].Value?.ToString() ?? string.Empty, this.SeriesDataGridView.Rows[rowIndex].Cells[2].Value?.ToString() ?? string.Empty);
                }

                this.SeriesUpdateEvent?.Invoke(this.MonitorSeries);
            }
            else
            {
                // A new value in column 5 can fill empty name cells from its displayed text.
                if (columnIndex == 5)
                {
                    // Names are filled first so the check below can see them.
                    this.AutoInputSeriesName(rowIndex);
                }

                if (this.SeriesDataGridView.Rows[rowIndex].Cells[2].Value != null &&
                    this.SeriesDataGridView.Rows[rowIndex].Cells[3].Value != null &&
                    this.SeriesDataGridView.Rows[rowIndex].Cells[4].Value.ToString() != "0" && this.SeriesDataGridView.Rows[rowIndex].Cells[5].Value.ToString() != "0")
                {
                    this.SeriesInitEvent?.Invoke(this.MonitorSeries);
                }
            }
        }

        /// <summary>
        /// Finds a title no other row uses. Each pass counts the rows that do not clash with the
        /// candidate, where the row itself always counts. A full count means the candidate is
        /// unique; otherwise the next suffix is tried. Example: "Temp" and "Temp_1" are held by
        /// other rows, so this row gets "Temp_2". An empty cell compares as an empty string.
        /// </summary>
        private void SetUniqueAxisYTitle(int baseRowIndex, string baseTitle, string baseAreaName)
        {
            var distinctRows = 0;
            // Suffixes start at 1, so the first clash gives "_1".
            var count = 1;

            var newTitle = baseTitle;

            while (distinctRows < this.SeriesDataGridView.Rows.Count)
            {
                foreach (DataGridViewRow row in this.SeriesDataGridView.Rows)
                {
                    if (row.Index != baseRowIndex && (row.Cells[3].Value?.ToString() ?? string.Empty) == newTitle)
                    {
                        continue;
                    }

                    distinctRows++;
                }

                // The count is reset so the next pass checks the new candidate against every row.
                if (distinctRows < this.SeriesDataGridView.Rows.Count)
                {
                    newTitle = baseTitle + string.Format("_{0}", count);
                    count++;
                    distinctRows = 0;
                }
            }

            // Writing the cell raises CellValueChanged again, which calls back into this method
            // with the new title. That title is already unique, so this guard stops the loop
            // there.
            if (baseTitle != newTitle)
            {
                this.SeriesDataGridView.Rows[baseRowIndex].Cells[3].Value = newTitle;
            }
        }

        /// <summary>
        /// The series list is not touched here. Listeners just get the current list again.
        /// </summary>
        private void SeriesDataGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            this.SeriesUpdateEvent?.Invoke(this.MonitorSeries);
        }

        /// <summary>
        /// Fires on every row entry, so an empty row picks up names as soon as it is visited.
        /// </summary>
        private void SeriesDataGridView_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // CurrentCell may be null; -1 is then rejected by the range check.
            this.AutoInputSeriesName(this.SeriesDataGridView.CurrentCell?.RowIndex ?? -1);
        }

        private void AutoInputSeriesName(int rowIndex)
        {
            if ((0 <= rowIndex && rowIndex < this.SeriesDataGridView.Rows.Count))
            {
                // Only an empty row gets names, so user-typed names are kept. Filling columns 2
                // and 3 raises CellValueChanged, so the new title is also made unique.
                if (this.SeriesDataGridView.Rows[rowIndex].Cells[2].Value == null && this.SeriesDataGridView.Rows[rowIndex].Cells[3].Value == null)
                {
                    // Only when column 5 shows text. Its formatted value, not its raw value,
                    // becomes both names.
                    if ((this.SeriesDataGridView.Rows[rowIndex].Cells[5].FormattedValue?.ToString() ?? "") != "")
                    {
                        // 將數據名稱填寫到參數數據名稱處
                        this.SeriesDataGridView.Rows[rowIndex].Cells[2].Value = this.SeriesDataGridView.Rows[rowIndex].Cells[5].FormattedValue.ToString();

                        // 將數據名稱填寫到DataGridView數據名稱
                        this.SeriesDataGridView.Rows[rowIndex].Cells[3].Value = this.SeriesDataGridView.Rows[rowIndex].Cells[5].FormattedValue.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// 與Chart控件中相應按鍵一致
        /// </summary>
        private void BtnStart_Click(object sender, EventArgs e)
        {
            // S 通信启动
            if (this.setupTabPage.Chart_KeyDown(Keys.S)) return;

            // Reached only when Chart_KeyDown returns false for S. On true the buttons keep their
            // state.
            this.BtnStart.Enabled = false;
            this.BtnStop.Enabled = true;
        }

        /// <summary>
        /// Public, so the owner can stop monitoring and get the same button toggling as the Stop
        /// button.
        /// </summary>
        public void StopMonitorEvent()
        {
            // E 通信停止
            if (this.setupTabPage.Chart_KeyDown(Keys.E)) return;

            this.BtnStart.Enabled = true;
            this.BtnStop.Enabled = false;
        }

        private void BtnStop_Click(object sender, EventArgs e)
        {
            this.StopMonitorEvent();
        }

        /// <summary>
        /// Only Delete is handled. Other keys fall through to the grid's default handling.
        /// </summary>
        private void SeriesDataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete)
            {
                return;
            }

            // The row is cleared instead of removed, so the list keeps its length and later rows
            // keep their indices.
            int currIndex = this.SeriesDataGridView.CurrentCell.RowIndex;

            this.MonitorSeries.Items.RemoveAt(currIndex);
            // The new blank item is built with its own index, so the item at position n is rebuilt
            // with n.
            this.MonitorSeries.Items.Insert(currIndex, new Calveto.MonitorSeries(currIndex));

            // Makes the grid read the replaced item, since the list was changed directly and not
            // through the grid.
            this.SeriesDataGridView.ListDatas.ResetBindings(false);

            // 發送移除和更新消息
            this.SeriesUpdateEvent?.Invoke(this.MonitorSeries);
        }

        /// <summary>
        /// Also runs when UpdateDataSource sets Value, which is why MonitorSeries must be assigned
        /// first there.
        /// </summary>
        private void NumericSamplingCycle_ValueChanged(object sender, EventArgs e)
        {
            // The control's range is 30 to 400 in steps of 10, so the value has no fraction and
            // int.Parse accepts its text.
            this.MonitorSeries.SamplingTime = int.Parse(this.NumericSamplingCycle.Value.ToString());
        }

        /// <summary>
        /// Disposes the designer container, then the base control with its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the child controls and hooks up every event handler. ValueChanged is
        /// attached after Value is set to 300, so that first value does not reach the handler while
        /// MonitorSeries is still null.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupControl));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.label2 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.NumericSamplingCycle = new ActController2.Ctrl.ColorNumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SeriesDataGridView = new SeriesDataGridView();
            this.label8 = new System.Windows.Forms.Label();
            this.GroupModbusCmd = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.BtnAutoCreateCommand = new ActController2.Ctrl.ControlEllipse();
            this.BtnTest = new ActController2.Ctrl.ControlEllipse();
            this.CommandDataGridView = new CommandDataGridView();
            this.LblSamplingInfo = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.BtnStart = new ActController2.Ctrl.ControlEllipse();
            this.BtnStop = new ActController2.Ctrl.ControlEllipse();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericSamplingCycle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SeriesDataGridView)).BeginInit();
            this.GroupModbusCmd.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CommandDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this.label2);
            this.splitContainer1.Panel1.Controls.Add(this.panel5);
            this.splitContainer1.Panel1.Controls.Add(this.label4);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel1.Controls.Add(this.SeriesDataGridView);
            this.splitContainer1.Panel1.Controls.Add(this.label8);
            this.splitContainer1.Panel1.Controls.Add(this.GroupModbusCmd);
            this.splitContainer1.Panel1.Controls.Add(this.LblSamplingInfo);
            this.splitContainer1.Panel1.Controls.Add(this.label5);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.BtnStart);
            this.splitContainer1.Panel2.Controls.Add(this.BtnStop);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.FromArgb(220, 221, 221);
            this.panel5.Controls.Add(this.tableLayoutPanel3);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.NumericSamplingCycle, 0, 1);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // NumericSamplingCycle
            // 
            resources.ApplyResources(this.NumericSamplingCycle, "NumericSamplingCycle");
            this.NumericSamplingCycle.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.NumericSamplingCycle.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.NumericSamplingCycle.Maximum = new decimal(new int[] { 400, 0, 0, 0 });
            this.NumericSamplingCycle.Minimum = new decimal(new int[] { 30, 0, 0, 0 });
            this.NumericSamplingCycle.Name = "NumericSamplingCycle";
            this.NumericSamplingCycle.Value = new decimal(new int[] { 300, 0, 0, 0 });
            this.NumericSamplingCycle.ValueChanged += new System.EventHandler(this.NumericSamplingCycle_ValueChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.label4.Name = "label4";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // SeriesDataGridView
            // 
            this.SeriesDataGridView.AllowDrop = true;
            this.SeriesDataGridView.AllowUserToAddRows = false;
            this.SeriesDataGridView.AllowUserToDeleteRows = false;
            this.SeriesDataGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this.SeriesDataGridView, "SeriesDataGridView");
            this.SeriesDataGridView.BackgroundColor = System.Drawing.Color.White;
            this.SeriesDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SeriesDataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(248, 248, 248);
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 9F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(248, 248, 248);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.SeriesDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.SeriesDataGridView.EnableHeadersVisualStyles = false;
            this.SeriesDataGridView.GridColor = System.Drawing.Color.FromArgb(220, 221, 221);
            this.SeriesDataGridView.Name = "SeriesDataGridView";
            this.SeriesDataGridView.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(248, 248, 248);
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.SeriesDataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.SeriesDataGridView.RowTemplate.Height = 21;
            this.SeriesDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.SeriesDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.SeriesDataGridView_CellContentClick);
            this.SeriesDataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.SeriesDataGridView_CellValueChanged);
            this.SeriesDataGridView.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.SeriesDataGridView_RowEnter);
            this.SeriesDataGridView.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.SeriesDataGridView_RowsRemoved);
            this.SeriesDataGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeriesDataGridView_KeyDown);
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = System.Drawing.Color.FromArgb(232, 82, 152);
            this.label8.Name = "label8";
            // 
            // GroupModbusCmd
            // 
            resources.ApplyResources(this.GroupModbusCmd, "GroupModbusCmd");
            this.GroupModbusCmd.Controls.Add(this.label6);
            this.GroupModbusCmd.Controls.Add(this.label3);
            this.GroupModbusCmd.Controls.Add(this.BtnAutoCreateCommand);
            this.GroupModbusCmd.Controls.Add(this.BtnTest);
            this.GroupModbusCmd.Controls.Add(this.CommandDataGridView);
            this.GroupModbusCmd.Name = "GroupModbusCmd";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.label6.Name = "label6";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ForeColor = System.Drawing.Color.FromArgb(232, 82, 152);
            this.label3.Name = "label3";
            // 
            // BtnAutoCreateCommand
            // 
            resources.ApplyResources(this.BtnAutoCreateCommand, "BtnAutoCreateCommand");
            this.BtnAutoCreateCommand.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnAutoCreateCommand.BorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnAutoCreateCommand.BorderSize = 1;
            this.BtnAutoCreateCommand.Checked = false;
            this.BtnAutoCreateCommand.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnAutoCreateCommand.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnAutoCreateCommand.CheckedForeColor = System.Drawing.Color.White;
            this.BtnAutoCreateCommand.CheckOnClick = false;
            this.BtnAutoCreateCommand.ForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnAutoCreateCommand.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnAutoCreateCommand.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
            this.BtnAutoCreateCommand.MouseOverForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnAutoCreateCommand.Name = "BtnAutoCreateCommand";
            this.BtnAutoCreateCommand.RadiusLeft = 8;
            this.BtnAutoCreateCommand.RadiusRight = 8;
            this.BtnAutoCreateCommand.ShadowWeight = 0;
            this.BtnAutoCreateCommand.Click += new System.EventHandler(this.BtnAutoCreateCommand_Click);
            // 
            // BtnTest
            // 
            resources.ApplyResources(this.BtnTest, "BtnTest");
            this.BtnTest.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnTest.BorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnTest.BorderSize = 1;
            this.BtnTest.Checked = false;
            this.BtnTest.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnTest.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnTest.CheckedForeColor = System.Drawing.Color.White;
            this.BtnTest.CheckOnClick = false;
            this.BtnTest.ForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnTest.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnTest.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
            this.BtnTest.MouseOverForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnTest.Name = "BtnTest";
            this.BtnTest.RadiusLeft = 8;
            this.BtnTest.RadiusRight = 8;
            this.BtnTest.ShadowWeight = 0;
            this.BtnTest.Click += new System.EventHandler(this.BtnTest_Click);
            // 
            // CommandDataGridView
            // 
            this.CommandDataGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this.CommandDataGridView, "CommandDataGridView");
            this.CommandDataGridView.BackgroundColor = System.Drawing.Color.White;
            this.CommandDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.CommandDataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(248, 248, 248);
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 9F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(248, 248, 248);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.CommandDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Arial", 9F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.CommandDataGridView.DefaultCellStyle = dataGridViewCellStyle4;
            this.CommandDataGridView.EnableHeadersVisualStyles = false;
            this.CommandDataGridView.GridColor = System.Drawing.Color.FromArgb(220, 221, 221);
            this.CommandDataGridView.Name = "CommandDataGridView";
            this.CommandDataGridView.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(248, 248, 248);
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Arial", 9F);
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.CommandDataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.CommandDataGridView.RowTemplate.Height = 21;
            this.CommandDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // LblSamplingInfo
            // 
            this.LblSamplingInfo.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.LblSamplingInfo, "LblSamplingInfo");
            this.LblSamplingInfo.ForeColor = System.Drawing.Color.FromArgb(232, 82, 152);
            this.LblSamplingInfo.Name = "LblSamplingInfo";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.label5.Name = "label5";
            // 
            // BtnStart
            // 
            this.BtnStart.Alignment = System.Drawing.StringAlignment.Center;
            resources.ApplyResources(this.BtnStart, "BtnStart");
            this.BtnStart.BorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnStart.BorderSize = 1;
            this.BtnStart.Checked = false;
            this.BtnStart.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnStart.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnStart.CheckedForeColor = System.Drawing.Color.White;
            this.BtnStart.CheckOnClick = false;
            this.BtnStart.ForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnStart.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnStart.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
            this.BtnStart.MouseOverForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnStart.Name = "BtnStart";
            this.BtnStart.RadiusLeft = 15;
            this.BtnStart.RadiusRight = 15;
            this.BtnStart.ShadowWeight = 0;
            this.BtnStart.Click += new System.EventHandler(this.BtnStart_Click);
            // 
            // BtnStop
            // 
            this.BtnStop.Alignment = System.Drawing.StringAlignment.Center;
            resources.ApplyResources(this.BtnStop, "BtnStop");
            this.BtnStop.BorderColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.BtnStop.BorderSize = 1;
            this.BtnStop.Checked = false;
            this.BtnStop.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnStop.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnStop.CheckedForeColor = System.Drawing.Color.White;
            this.BtnStop.CheckOnClick = false;
            this.BtnStop.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnStop.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnStop.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
            this.BtnStop.MouseOverForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnStop.Name = "BtnStop";
            this.BtnStop.RadiusLeft = 15;
            this.BtnStop.RadiusRight = 15;
            this.BtnStop.ShadowWeight = 0;
            this.BtnStop.Click += new System.EventHandler(this.BtnStop_Click);
            // 
            // SetupControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this, "$this");
            this.Name = "SetupControl";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NumericSamplingCycle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SeriesDataGridView)).EndInit();
            this.GroupModbusCmd.ResumeLayout(false);
            this.GroupModbusCmd.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CommandDataGridView)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Remains null in the code shown, so Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Custom grid type with InitDataGrid and ListDatas, which this class uses to bind and
        /// refresh the series list.
        /// </summary>
        private SeriesDataGridView SeriesDataGridView;
        private ActController2.Ctrl.ControlEllipse BtnAutoCreateCommand;
        private CommandDataGridView CommandDataGridView;
        private ActController2.Ctrl.ControlEllipse BtnTest;
        private System.Windows.Forms.Label label3;
        public ActController2.Ctrl.ControlEllipse BtnStart;
        public ActController2.Ctrl.ControlEllipse BtnStop;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        public System.Windows.Forms.Panel GroupModbusCmd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label LblSamplingInfo;
        /// <summary>
        /// Public, so other code can read or set the sampling time. Each change is written to
        /// MonitorSeries through ValueChanged.
        /// </summary>
        public ActController2.Ctrl.ColorNumericUpDown NumericSamplingCycle;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.SplitContainer splitContainer1;
    }
}
