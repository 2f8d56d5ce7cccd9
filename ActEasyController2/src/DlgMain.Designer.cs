namespace ActEasyController2.Dlg
{
    partial class DlgMain
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgMain));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.SplitContainerV = new System.Windows.Forms.SplitContainer();
            this.panel5 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.NumMove = new ActController2.Ctrl.ColorNumericUpDown();
            this.panelOperation = new System.Windows.Forms.Panel();
            this.ElementHost = new System.Windows.Forms.Integration.ElementHost();
            this.comboBox1 = new ActController2.Themes.ComboBox();
            this.ToggleJog = new ActController2.Ctrl.ToggleEllipse();
            this.ToggleMonitor = new ActController2.Ctrl.ToggleEllipse();
            this.TrackSpeed = new ActController2.Ctrl.ColorTrackBar();
            this.BtnMoveP = new ActController2.Ctrl.ControlEllipse();
            this.BtnMoveM = new ActController2.Ctrl.ControlEllipse();
            this.BtnJogP = new ActController2.Ctrl.ControlEllipse();
            this.BtnJogM = new ActController2.Ctrl.ControlEllipse();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.LblSpeedUnit = new System.Windows.Forms.Label();
            this.LblCurrentSpeedUnit = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.LblMoveUnit = new System.Windows.Forms.Label();
            this.LblPosUnit = new System.Windows.Forms.Label();
            this.LblCurrentTorque = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.LblCurrentSpeed = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.LblSpeed = new System.Windows.Forms.Label();
            this.LblCurrentPosition = new System.Windows.Forms.Label();
            this.LblCurrentDriveNo = new System.Windows.Forms.Label();
            this.ButtonTable = new System.Windows.Forms.TableLayoutPanel();
            this.BtnTeaching = new ActController2.Ctrl.ControlEllipse();
            this.BtnTest = new ActController2.Ctrl.ControlEllipse();
            this.BtnOrig = new ActController2.Ctrl.ControlEllipse();
            this.BtnReset = new ActController2.Ctrl.ControlEllipse();
            this.BtnStrokeStudy = new ActController2.Ctrl.ControlEllipse();
            this.BtnStudyOut = new ActController2.Ctrl.LabelEllipse();
            this.BtnAlarm = new ActController2.Ctrl.BlinkEllipse();
            this.BtnSvre = new ActController2.Ctrl.LabelEllipse();
            this.BtnSeton = new ActController2.Ctrl.LabelEllipse();
            this.BtnBusy = new ActController2.Ctrl.LabelEllipse();
            this.BtnInp = new ActController2.Ctrl.LabelEllipse();
            this.splitContainerStep = new System.Windows.Forms.SplitContainer();
            this.panelStepList = new System.Windows.Forms.Panel();
            this.DataGridStepList = new ActController2.Ctrl.StepDataDataGridView();
            this.LblSetupItem = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelInfo = new System.Windows.Forms.Panel();
            this.TextInfo = new ActController2.Ctrl.HtmlTextBox();
            this.splitContainerH = new System.Windows.Forms.SplitContainer();
            this.MainMenu = new System.Windows.Forms.MenuStrip();
            this.MenuFile = new ActController2.Ctrl.ColorToolStripMenuItem();
            this.MenuFileOpen = new ActController2.Ctrl.ColorToolStripMenuItem();
            this.MenuFileSave = new ActController2.Ctrl.ColorToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuFileEnd = new ActController2.Ctrl.ColorToolStripMenuItem();
            this.MenuEdit = new ActController2.Ctrl.ColorToolStripMenuItem();
            this.MenuEditCut = new ActController2.Ctrl.ColorToolStripMenuItem();
            this.MenuEditCopy = new ActController2.Ctrl.ColorToolStripMenuItem();
            this.MenuEditPaste = new ActController2.Ctrl.ColorToolStripMenuItem();
            this.MenuEditDelete = new ActController2.Ctrl.ColorToolStripMenuItem();
            this.MenuOption = new ActController2.Ctrl.ColorToolStripMenuItem();
            this.MenuOptionScan = new ActController2.Ctrl.ColorToolStripMenuItem();
            this.MenuOptionSetup = new ActController2.Ctrl.ColorToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuSetupSafe = new ActController2.Ctrl.ColorToolStripMenuItem();
            this.MenuHelp = new ActController2.Ctrl.ColorToolStripMenuItem();
            this.MenuHelpVersion = new ActController2.Ctrl.ColorToolStripMenuItem();
            this.MenuShowHelp = new ActController2.Ctrl.ColorToolStripMenuItem();
            this.ToolTip = new ActController2.Ctrl.DynamicTitleToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainerV)).BeginInit();
            this.SplitContainerV.Panel1.SuspendLayout();
            this.SplitContainerV.Panel2.SuspendLayout();
            this.SplitContainerV.SuspendLayout();
            this.panel5.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumMove)).BeginInit();
            this.panelOperation.SuspendLayout();
            this.ButtonTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerStep)).BeginInit();
            this.splitContainerStep.Panel1.SuspendLayout();
            this.splitContainerStep.Panel2.SuspendLayout();
            this.splitContainerStep.SuspendLayout();
            this.panelStepList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridStepList)).BeginInit();
            this.panelInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TextInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerH)).BeginInit();
            this.splitContainerH.Panel1.SuspendLayout();
            this.splitContainerH.Panel2.SuspendLayout();
            this.splitContainerH.SuspendLayout();
            this.MainMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // SplitContainerV
            // 
            resources.ApplyResources(this.SplitContainerV, "SplitContainerV");
            this.SplitContainerV.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.SplitContainerV.Name = "SplitContainerV";
            // 
            // SplitContainerV.Panel1
            // 
            resources.ApplyResources(this.SplitContainerV.Panel1, "SplitContainerV.Panel1");
            this.SplitContainerV.Panel1.BackColor = System.Drawing.Color.White;
            this.SplitContainerV.Panel1.Controls.Add(this.panel5);
            this.SplitContainerV.Panel1.Controls.Add(this.panelOperation);
            this.SplitContainerV.Panel1.Controls.Add(this.TrackSpeed);
            this.SplitContainerV.Panel1.Controls.Add(this.BtnMoveP);
            this.SplitContainerV.Panel1.Controls.Add(this.BtnMoveM);
            this.SplitContainerV.Panel1.Controls.Add(this.BtnJogP);
            this.SplitContainerV.Panel1.Controls.Add(this.BtnJogM);
            this.SplitContainerV.Panel1.Controls.Add(this.label9);
            this.SplitContainerV.Panel1.Controls.Add(this.label8);
            this.SplitContainerV.Panel1.Controls.Add(this.LblSpeedUnit);
            this.SplitContainerV.Panel1.Controls.Add(this.LblCurrentSpeedUnit);
            this.SplitContainerV.Panel1.Controls.Add(this.label5);
            this.SplitContainerV.Panel1.Controls.Add(this.LblMoveUnit);
            this.SplitContainerV.Panel1.Controls.Add(this.LblPosUnit);
            this.SplitContainerV.Panel1.Controls.Add(this.LblCurrentTorque);
            this.SplitContainerV.Panel1.Controls.Add(this.label3);
            this.SplitContainerV.Panel1.Controls.Add(this.LblCurrentSpeed);
            this.SplitContainerV.Panel1.Controls.Add(this.label6);
            this.SplitContainerV.Panel1.Controls.Add(this.label10);
            this.SplitContainerV.Panel1.Controls.Add(this.label7);
            this.SplitContainerV.Panel1.Controls.Add(this.label4);
            this.SplitContainerV.Panel1.Controls.Add(this.label2);
            this.SplitContainerV.Panel1.Controls.Add(this.LblSpeed);
            this.SplitContainerV.Panel1.Controls.Add(this.LblCurrentPosition);
            this.SplitContainerV.Panel1.Controls.Add(this.LblCurrentDriveNo);
            this.SplitContainerV.Panel1.Controls.Add(this.ButtonTable);
            this.SplitContainerV.Panel1.MouseLeave += new System.EventHandler(this.ToolTipBase_MouseLeave);
            this.SplitContainerV.Panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ToolTipBase_MouseMove);
            // 
            // SplitContainerV.Panel2
            // 
            resources.ApplyResources(this.SplitContainerV.Panel2, "SplitContainerV.Panel2");
            this.SplitContainerV.Panel2.BackColor = System.Drawing.Color.White;
            this.SplitContainerV.Panel2.Controls.Add(this.BtnStudyOut);
            this.SplitContainerV.Panel2.Controls.Add(this.BtnAlarm);
            this.SplitContainerV.Panel2.Controls.Add(this.BtnSvre);
            this.SplitContainerV.Panel2.Controls.Add(this.BtnSeton);
            this.SplitContainerV.Panel2.Controls.Add(this.BtnBusy);
            this.SplitContainerV.Panel2.Controls.Add(this.BtnInp);
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.panel5.Controls.Add(this.tableLayoutPanel3);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.NumMove, 0, 1);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.MouseLeave += new System.EventHandler(this.ToolTipBase_MouseLeave);
            this.tableLayoutPanel3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ToolTipBase_MouseMove);
            // 
            // NumMove
            // 
            resources.ApplyResources(this.NumMove, "NumMove");
            this.NumMove.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.NumMove.DecimalPlaces = 2;
            this.NumMove.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.NumMove.Name = "NumMove";
            // 
            // panelOperation
            // 
            resources.ApplyResources(this.panelOperation, "panelOperation");
            this.panelOperation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.panelOperation.Controls.Add(this.ElementHost);
            this.panelOperation.Controls.Add(this.ToggleJog);
            this.panelOperation.Controls.Add(this.ToggleMonitor);
            this.panelOperation.Name = "panelOperation";
            this.panelOperation.MouseLeave += new System.EventHandler(this.ToolTipBase_MouseLeave);
            this.panelOperation.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ToolTipBase_MouseMove);
            // 
            // ElementHost
            // 
            resources.ApplyResources(this.ElementHost, "ElementHost");
            this.ElementHost.Name = "ElementHost";
            this.ElementHost.Child = this.comboBox1;
            // 
            // ToggleJog
            // 
            this.ToggleJog.Alignment = System.Drawing.StringAlignment.Center;
            this.ToggleJog.BackColor = System.Drawing.Color.White;
            this.ToggleJog.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.ToggleJog.BorderSize = 1;
            this.ToggleJog.Checked = false;
            this.ToggleJog.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.ToggleJog.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.ToggleJog.CheckedForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.ToggleJog, "ToggleJog");
            this.ToggleJog.CheckOnClick = true;
            this.ToggleJog.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ToggleJog.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.ToggleJog.LineAlignment = System.Drawing.StringAlignment.Center;
            this.ToggleJog.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.ToggleJog.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.ToggleJog.Name = "ToggleJog";
            this.ToggleJog.RadiusLeft = 20;
            this.ToggleJog.RadiusRight = 20;
            this.ToggleJog.ShadowWeight = 0;
            this.ToggleJog.CheckedChanged += new System.EventHandler(this.ToggleJog_Click);
            // 
            // ToggleMonitor
            // 
            this.ToggleMonitor.Alignment = System.Drawing.StringAlignment.Center;
            this.ToggleMonitor.BackColor = System.Drawing.Color.White;
            this.ToggleMonitor.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.ToggleMonitor.BorderSize = 1;
            this.ToggleMonitor.Checked = true;
            this.ToggleMonitor.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.ToggleMonitor.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.ToggleMonitor.CheckedForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.ToggleMonitor, "ToggleMonitor");
            this.ToggleMonitor.CheckOnClick = true;
            this.ToggleMonitor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ToggleMonitor.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.ToggleMonitor.LineAlignment = System.Drawing.StringAlignment.Center;
            this.ToggleMonitor.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.ToggleMonitor.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.ToggleMonitor.Name = "ToggleMonitor";
            this.ToggleMonitor.RadiusLeft = 20;
            this.ToggleMonitor.RadiusRight = 20;
            this.ToggleMonitor.ShadowWeight = 0;
            this.ToggleMonitor.CheckedChanged += new System.EventHandler(this.ToggleMonitor_CheckedChanged);
            // 
            // TrackSpeed
            // 
            this.TrackSpeed.BarBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.TrackSpeed.BarElapsedColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.TrackSpeed.BarHeight = 10F;
            this.TrackSpeed.BorderRoundRectSize = new System.Drawing.Size(8, 8);
            resources.ApplyResources(this.TrackSpeed, "TrackSpeed");
            this.TrackSpeed.LargeChange = new decimal(new int[] { 5, 0, 0, 0 });
            this.TrackSpeed.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.TrackSpeed.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.TrackSpeed.Name = "TrackSpeed";
            this.TrackSpeed.ScaleDivisions = new decimal(new int[] { 10, 0, 0, 0 });
            this.TrackSpeed.ScaleSubDivisions = new decimal(new int[] { 5, 0, 0, 0 });
            this.TrackSpeed.ShowDivisionsText = true;
            this.TrackSpeed.ShowSmallScale = false;
            this.TrackSpeed.SmallChange = new decimal(new int[] { 1, 0, 0, 0 });
            this.TrackSpeed.ThumbColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(144)))), ((int)(((byte)(205)))));
            this.TrackSpeed.ThumbRoundRectSize = new System.Drawing.Size(20, 20);
            this.TrackSpeed.ThumbSize = new System.Drawing.Size(20, 20);
            this.TrackSpeed.TickAdd = 0F;
            this.TrackSpeed.TickColor = System.Drawing.Color.Empty;
            this.TrackSpeed.TickDivide = 0F;
            this.TrackSpeed.TickStyle = System.Windows.Forms.TickStyle.None;
            this.TrackSpeed.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.TrackSpeed.Scroll += new System.Windows.Forms.ScrollEventHandler(this.TrackSpeed_Scroll);
            // 
            // BtnMoveP
            // 
            this.BtnMoveP.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnMoveP.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnMoveP.BorderSize = 1;
            this.BtnMoveP.Checked = false;
            this.BtnMoveP.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnMoveP.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnMoveP.CheckedForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.BtnMoveP, "BtnMoveP");
            this.BtnMoveP.CheckOnClick = true;
            this.BtnMoveP.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnMoveP.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnMoveP.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnMoveP.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.BtnMoveP.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnMoveP.Name = "BtnMoveP";
            this.BtnMoveP.RadiusLeft = 0;
            this.BtnMoveP.RadiusRight = 18;
            this.BtnMoveP.ShadowWeight = 0;
            this.BtnMoveP.CheckedChanged += new System.EventHandler(this.BtnMoveP_CheckedChanged);
            // 
            // BtnMoveM
            // 
            this.BtnMoveM.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnMoveM.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnMoveM.BorderSize = 1;
            this.BtnMoveM.Checked = false;
            this.BtnMoveM.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnMoveM.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnMoveM.CheckedForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.BtnMoveM, "BtnMoveM");
            this.BtnMoveM.CheckOnClick = true;
            this.BtnMoveM.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnMoveM.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnMoveM.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnMoveM.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.BtnMoveM.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnMoveM.Name = "BtnMoveM";
            this.BtnMoveM.RadiusLeft = 18;
            this.BtnMoveM.RadiusRight = 0;
            this.BtnMoveM.ShadowWeight = 0;
            this.BtnMoveM.CheckedChanged += new System.EventHandler(this.BtnMoveM_CheckedChanged);
            // 
            // BtnJogP
            // 
            this.BtnJogP.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnJogP.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnJogP.BorderSize = 1;
            this.BtnJogP.Checked = false;
            this.BtnJogP.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnJogP.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnJogP.CheckedForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.BtnJogP, "BtnJogP");
            this.BtnJogP.CheckOnClick = false;
            this.BtnJogP.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnJogP.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnJogP.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnJogP.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.BtnJogP.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnJogP.Name = "BtnJogP";
            this.BtnJogP.RadiusLeft = 0;
            this.BtnJogP.RadiusRight = 18;
            this.BtnJogP.ShadowWeight = 0;
            this.BtnJogP.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BtnJog_MouseDown);
            this.BtnJogP.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtnJog_MouseUp);
            // 
            // BtnJogM
            // 
            this.BtnJogM.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnJogM.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnJogM.BorderSize = 1;
            this.BtnJogM.Checked = false;
            this.BtnJogM.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnJogM.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnJogM.CheckedForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.BtnJogM, "BtnJogM");
            this.BtnJogM.CheckOnClick = false;
            this.BtnJogM.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnJogM.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnJogM.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnJogM.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.BtnJogM.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnJogM.Name = "BtnJogM";
            this.BtnJogM.RadiusLeft = 18;
            this.BtnJogM.RadiusRight = 0;
            this.BtnJogM.ShadowWeight = 0;
            this.BtnJogM.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BtnJog_MouseDown);
            this.BtnJogM.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtnJog_MouseUp);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.label9.Name = "label9";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.label8.Name = "label8";
            // 
            // LblSpeedUnit
            // 
            resources.ApplyResources(this.LblSpeedUnit, "LblSpeedUnit");
            this.LblSpeedUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.LblSpeedUnit.Name = "LblSpeedUnit";
            // 
            // LblCurrentSpeedUnit
            // 
            resources.ApplyResources(this.LblCurrentSpeedUnit, "LblCurrentSpeedUnit");
            this.LblCurrentSpeedUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.LblCurrentSpeedUnit.Name = "LblCurrentSpeedUnit";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.label5.Name = "label5";
            // 
            // LblMoveUnit
            // 
            resources.ApplyResources(this.LblMoveUnit, "LblMoveUnit");
            this.LblMoveUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.LblMoveUnit.Name = "LblMoveUnit";
            // 
            // LblPosUnit
            // 
            resources.ApplyResources(this.LblPosUnit, "LblPosUnit");
            this.LblPosUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.LblPosUnit.Name = "LblPosUnit";
            // 
            // LblCurrentTorque
            // 
            resources.ApplyResources(this.LblCurrentTorque, "LblCurrentTorque");
            this.LblCurrentTorque.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.LblCurrentTorque.Name = "LblCurrentTorque";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.label3.Name = "label3";
            // 
            // LblCurrentSpeed
            // 
            resources.ApplyResources(this.LblCurrentSpeed, "LblCurrentSpeed");
            this.LblCurrentSpeed.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.LblCurrentSpeed.Name = "LblCurrentSpeed";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.label6.Name = "label6";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.label10.Name = "label10";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.label7.Name = "label7";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.label4.Name = "label4";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.label2.Name = "label2";
            // 
            // LblSpeed
            // 
            resources.ApplyResources(this.LblSpeed, "LblSpeed");
            this.LblSpeed.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.LblSpeed.Name = "LblSpeed";
            // 
            // LblCurrentPosition
            // 
            resources.ApplyResources(this.LblCurrentPosition, "LblCurrentPosition");
            this.LblCurrentPosition.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.LblCurrentPosition.Name = "LblCurrentPosition";
            // 
            // LblCurrentDriveNo
            // 
            resources.ApplyResources(this.LblCurrentDriveNo, "LblCurrentDriveNo");
            this.LblCurrentDriveNo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.LblCurrentDriveNo.Name = "LblCurrentDriveNo";
            // 
            // ButtonTable
            // 
            resources.ApplyResources(this.ButtonTable, "ButtonTable");
            this.ButtonTable.Controls.Add(this.BtnTeaching, 0, 0);
            this.ButtonTable.Controls.Add(this.BtnTest, 2, 0);
            this.ButtonTable.Controls.Add(this.BtnOrig, 4, 0);
            this.ButtonTable.Controls.Add(this.BtnReset, 6, 0);
            this.ButtonTable.Controls.Add(this.BtnStrokeStudy, 8, 0);
            this.ButtonTable.Name = "ButtonTable";
            // 
            // BtnTeaching
            // 
            this.BtnTeaching.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnTeaching.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnTeaching.BorderSize = 1;
            this.BtnTeaching.Checked = false;
            this.BtnTeaching.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnTeaching.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnTeaching.CheckedForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.BtnTeaching, "BtnTeaching");
            this.BtnTeaching.CheckOnClick = false;
            this.BtnTeaching.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnTeaching.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnTeaching.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnTeaching.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.BtnTeaching.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnTeaching.Name = "BtnTeaching";
            this.BtnTeaching.RadiusLeft = 17;
            this.BtnTeaching.RadiusRight = 17;
            this.BtnTeaching.ShadowWeight = 0;
            this.BtnTeaching.Click += new System.EventHandler(this.BtnTeaching_Click);
            // 
            // BtnTest
            // 
            this.BtnTest.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnTest.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnTest.BorderSize = 1;
            this.BtnTest.Checked = false;
            this.BtnTest.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnTest.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnTest.CheckedForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.BtnTest, "BtnTest");
            this.BtnTest.CheckOnClick = false;
            this.BtnTest.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnTest.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnTest.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnTest.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.BtnTest.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnTest.Name = "BtnTest";
            this.BtnTest.RadiusLeft = 17;
            this.BtnTest.RadiusRight = 17;
            this.BtnTest.ShadowWeight = 0;
            this.BtnTest.Click += new System.EventHandler(this.BtnTest_Click);
            // 
            // BtnOrig
            // 
            this.BtnOrig.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnOrig.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnOrig.BorderSize = 1;
            this.BtnOrig.Checked = false;
            this.BtnOrig.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnOrig.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnOrig.CheckedForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.BtnOrig, "BtnOrig");
            this.BtnOrig.CheckOnClick = true;
            this.BtnOrig.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnOrig.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnOrig.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnOrig.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.BtnOrig.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnOrig.Name = "BtnOrig";
            this.BtnOrig.RadiusLeft = 17;
            this.BtnOrig.RadiusRight = 17;
            this.BtnOrig.ShadowWeight = 0;
            this.BtnOrig.CheckedChanged += new System.EventHandler(this.BtnOrig_CheckedChanged);
            // 
            // BtnReset
            // 
            this.BtnReset.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnReset.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(82)))), ((int)(((byte)(152)))));
            this.BtnReset.BorderSize = 1;
            this.BtnReset.Checked = false;
            this.BtnReset.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(82)))), ((int)(((byte)(152)))));
            this.BtnReset.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(82)))), ((int)(((byte)(152)))));
            this.BtnReset.CheckedForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.BtnReset, "BtnReset");
            this.BtnReset.CheckOnClick = false;
            this.BtnReset.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnReset.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(82)))), ((int)(((byte)(152)))));
            this.BtnReset.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnReset.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(237)))), ((int)(((byte)(244)))));
            this.BtnReset.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(82)))), ((int)(((byte)(152)))));
            this.BtnReset.Name = "BtnReset";
            this.BtnReset.RadiusLeft = 17;
            this.BtnReset.RadiusRight = 17;
            this.BtnReset.ShadowWeight = 0;
            this.BtnReset.Click += new System.EventHandler(this.BtnReset_Click);
            // 
            // BtnStrokeStudy
            // 
            this.BtnStrokeStudy.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnStrokeStudy.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnStrokeStudy.BorderSize = 1;
            this.BtnStrokeStudy.Checked = false;
            this.BtnStrokeStudy.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnStrokeStudy.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnStrokeStudy.CheckedForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.BtnStrokeStudy, "BtnStrokeStudy");
            this.BtnStrokeStudy.CheckOnClick = true;
            this.BtnStrokeStudy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnStrokeStudy.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnStrokeStudy.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnStrokeStudy.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.BtnStrokeStudy.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnStrokeStudy.Name = "BtnStrokeStudy";
            this.BtnStrokeStudy.RadiusLeft = 17;
            this.BtnStrokeStudy.RadiusRight = 17;
            this.BtnStrokeStudy.ShadowWeight = 0;
            this.BtnStrokeStudy.CheckedChanged += new System.EventHandler(this.BtnStrokeStudy_CheckedChanged);
            // 
            // BtnStudyOut
            // 
            this.BtnStudyOut.Alignment = System.Drawing.StringAlignment.Center;
            resources.ApplyResources(this.BtnStudyOut, "BtnStudyOut");
            this.BtnStudyOut.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.BtnStudyOut.BorderSize = 1;
            this.BtnStudyOut.Checked = false;
            this.BtnStudyOut.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(227)))), ((int)(((byte)(241)))));
            this.BtnStudyOut.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(227)))), ((int)(((byte)(241)))));
            this.BtnStudyOut.CheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnStudyOut.CheckOnClick = false;
            this.BtnStudyOut.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.BtnStudyOut.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnStudyOut.MouseOverBackColor = System.Drawing.Color.Empty;
            this.BtnStudyOut.MouseOverForeColor = System.Drawing.Color.Empty;
            this.BtnStudyOut.Name = "BtnStudyOut";
            this.BtnStudyOut.RadiusLeft = 5;
            this.BtnStudyOut.RadiusRight = 5;
            this.BtnStudyOut.ShadowWeight = 0;
            // 
            // BtnAlarm
            // 
            this.BtnAlarm.Alignment = System.Drawing.StringAlignment.Center;
            resources.ApplyResources(this.BtnAlarm, "BtnAlarm");
            this.BtnAlarm.BackColor = System.Drawing.Color.White;
            this.BtnAlarm.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(82)))), ((int)(((byte)(152)))));
            this.BtnAlarm.BorderSize = 1;
            this.BtnAlarm.Checked = false;
            this.BtnAlarm.CheckedBackColor = System.Drawing.Color.White;
            this.BtnAlarm.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(82)))), ((int)(((byte)(152)))));
            this.BtnAlarm.CheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(82)))), ((int)(((byte)(152)))));
            this.BtnAlarm.CheckOnClick = true;
            this.BtnAlarm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnAlarm.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(82)))), ((int)(((byte)(152)))));
            this.BtnAlarm.Interval = 500;
            this.BtnAlarm.IsBlink = false;
            this.BtnAlarm.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnAlarm.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(237)))), ((int)(((byte)(244)))));
            this.BtnAlarm.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(82)))), ((int)(((byte)(152)))));
            this.BtnAlarm.Name = "BtnAlarm";
            this.BtnAlarm.RadiusLeft = 20;
            this.BtnAlarm.RadiusRight = 20;
            this.BtnAlarm.ShadowWeight = 0;
            this.BtnAlarm.ToggleBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(82)))), ((int)(((byte)(152)))));
            this.BtnAlarm.ToggleForeColor = System.Drawing.Color.White;
            this.BtnAlarm.Click += new System.EventHandler(this.BtnAlarm_Click);
            // 
            // BtnSvre
            // 
            this.BtnSvre.Alignment = System.Drawing.StringAlignment.Center;
            resources.ApplyResources(this.BtnSvre, "BtnSvre");
            this.BtnSvre.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.BtnSvre.BorderSize = 1;
            this.BtnSvre.Checked = false;
            this.BtnSvre.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(227)))), ((int)(((byte)(241)))));
            this.BtnSvre.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(227)))), ((int)(((byte)(241)))));
            this.BtnSvre.CheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnSvre.CheckOnClick = false;
            this.BtnSvre.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.BtnSvre.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnSvre.MouseOverBackColor = System.Drawing.Color.Empty;
            this.BtnSvre.MouseOverForeColor = System.Drawing.Color.Empty;
            this.BtnSvre.Name = "BtnSvre";
            this.BtnSvre.RadiusLeft = 5;
            this.BtnSvre.RadiusRight = 5;
            this.BtnSvre.ShadowWeight = 0;
            // 
            // BtnSeton
            // 
            this.BtnSeton.Alignment = System.Drawing.StringAlignment.Center;
            resources.ApplyResources(this.BtnSeton, "BtnSeton");
            this.BtnSeton.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.BtnSeton.BorderSize = 1;
            this.BtnSeton.Checked = false;
            this.BtnSeton.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(227)))), ((int)(((byte)(241)))));
            this.BtnSeton.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(227)))), ((int)(((byte)(241)))));
            this.BtnSeton.CheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnSeton.CheckOnClick = false;
            this.BtnSeton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.BtnSeton.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnSeton.MouseOverBackColor = System.Drawing.Color.Empty;
            this.BtnSeton.MouseOverForeColor = System.Drawing.Color.Empty;
            this.BtnSeton.Name = "BtnSeton";
            this.BtnSeton.RadiusLeft = 5;
            this.BtnSeton.RadiusRight = 5;
            this.BtnSeton.ShadowWeight = 0;
            // 
            // BtnBusy
            // 
            this.BtnBusy.Alignment = System.Drawing.StringAlignment.Center;
            resources.ApplyResources(this.BtnBusy, "BtnBusy");
            this.BtnBusy.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.BtnBusy.BorderSize = 1;
            this.BtnBusy.Checked = false;
            this.BtnBusy.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(227)))), ((int)(((byte)(241)))));
            this.BtnBusy.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(227)))), ((int)(((byte)(241)))));
            this.BtnBusy.CheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnBusy.CheckOnClick = false;
            this.BtnBusy.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.BtnBusy.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnBusy.MouseOverBackColor = System.Drawing.Color.Empty;
            this.BtnBusy.MouseOverForeColor = System.Drawing.Color.Empty;
            this.BtnBusy.Name = "BtnBusy";
            this.BtnBusy.RadiusLeft = 5;
            this.BtnBusy.RadiusRight = 5;
            this.BtnBusy.ShadowWeight = 0;
            // 
            // BtnInp
            // 
            this.BtnInp.Alignment = System.Drawing.StringAlignment.Center;
            resources.ApplyResources(this.BtnInp, "BtnInp");
            this.BtnInp.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.BtnInp.BorderSize = 1;
            this.BtnInp.Checked = false;
            this.BtnInp.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(227)))), ((int)(((byte)(241)))));
            this.BtnInp.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(227)))), ((int)(((byte)(241)))));
            this.BtnInp.CheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnInp.CheckOnClick = false;
            this.BtnInp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.BtnInp.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnInp.MouseOverBackColor = System.Drawing.Color.Empty;
            this.BtnInp.MouseOverForeColor = System.Drawing.Color.Empty;
            this.BtnInp.Name = "BtnInp";
            this.BtnInp.RadiusLeft = 5;
            this.BtnInp.RadiusRight = 5;
            this.BtnInp.ShadowWeight = 0;
            // 
            // splitContainerStep
            // 
            this.splitContainerStep.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.splitContainerStep, "splitContainerStep");
            this.splitContainerStep.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainerStep.Name = "splitContainerStep";
            // 
            // splitContainerStep.Panel1
            // 
            this.splitContainerStep.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainerStep.Panel1.Controls.Add(this.panelStepList);
            this.splitContainerStep.Panel1.Controls.Add(this.LblSetupItem);
            this.splitContainerStep.Panel1.Controls.Add(this.label1);
            resources.ApplyResources(this.splitContainerStep.Panel1, "splitContainerStep.Panel1");
            // 
            // splitContainerStep.Panel2
            // 
            this.splitContainerStep.Panel2.BackColor = System.Drawing.Color.White;
            this.splitContainerStep.Panel2.Controls.Add(this.panelInfo);
            // 
            // panelStepList
            // 
            resources.ApplyResources(this.panelStepList, "panelStepList");
            this.panelStepList.BackColor = System.Drawing.Color.DarkGray;
            this.panelStepList.Controls.Add(this.DataGridStepList);
            this.panelStepList.Name = "panelStepList";
            // 
            // DataGridStepList
            // 
            this.DataGridStepList.AllowUserToAddRows = false;
            this.DataGridStepList.AllowUserToDeleteRows = false;
            this.DataGridStepList.AllowUserToResizeRows = false;
            this.DataGridStepList.BackgroundColor = System.Drawing.Color.White;
            this.DataGridStepList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DataGridStepList.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.DataGridStepList.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 12F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DataGridStepList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.DataGridStepList, "DataGridStepList");
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 12F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DataGridStepList.DefaultCellStyle = dataGridViewCellStyle2;
            this.DataGridStepList.EnableHeadersVisualStyles = false;
            this.DataGridStepList.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.DataGridStepList.Name = "DataGridStepList";
            this.DataGridStepList.RowHeadersVisible = false;
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.DataGridStepList.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.DataGridStepList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DataGridStepList.CompletedCellValueChanged += new System.EventHandler(this.DataGridStepList_CompletedCellValueChanged);
            this.DataGridStepList.SetInfoEvent += new ActController2.Ctrl.StepDataDataGridView.SetInfoHandler(this.DataGridStepList_SetInfoEvent);
            this.DataGridStepList.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridStepList_CellValueChanged);
            this.DataGridStepList.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.DataGridStepList_DataBindingComplete);
            this.DataGridStepList.SelectionChanged += new System.EventHandler(this.DataGridStepList_SelectionChanged);
            this.DataGridStepList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataGridStepList_KeyDown);
            // 
            // LblSetupItem
            // 
            resources.ApplyResources(this.LblSetupItem, "LblSetupItem");
            this.LblSetupItem.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LblSetupItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.LblSetupItem.Name = "LblSetupItem";
            this.LblSetupItem.Tag = "";
            this.LblSetupItem.Click += new System.EventHandler(this.LblSetupItem_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.label1.Name = "label1";
            // 
            // panelInfo
            // 
            resources.ApplyResources(this.panelInfo, "panelInfo");
            this.panelInfo.BackColor = System.Drawing.Color.DarkGray;
            this.panelInfo.Controls.Add(this.TextInfo);
            this.panelInfo.Name = "panelInfo";
            // 
            // TextInfo
            // 
            this.TextInfo.BackColor = System.Drawing.Color.White;
            this.TextInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextInfo.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.TextInfo, "TextInfo");
            this.TextInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.TextInfo.Name = "TextInfo";
            this.TextInfo.ReadOnly = true;
            // 
            // splitContainerH
            // 
            this.splitContainerH.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            resources.ApplyResources(this.splitContainerH, "splitContainerH");
            this.splitContainerH.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerH.Name = "splitContainerH";
            // 
            // splitContainerH.Panel1
            // 
            this.splitContainerH.Panel1.Controls.Add(this.SplitContainerV);
            // 
            // splitContainerH.Panel2
            // 
            this.splitContainerH.Panel2.Controls.Add(this.splitContainerStep);
            // 
            // MainMenu
            // 
            this.MainMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(191)))));
            resources.ApplyResources(this.MainMenu, "MainMenu");
            this.MainMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuFile,
            this.MenuEdit,
            this.MenuOption,
            this.MenuHelp});
            this.MainMenu.Name = "MainMenu";
            // 
            // MenuFile
            // 
            this.MenuFile.BaseForeColor = System.Drawing.Color.White;
            this.MenuFile.DialogInfo = null;
            this.MenuFile.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuFileOpen,
            this.MenuFileSave,
            this.toolStripMenuItem1,
            this.MenuFileEnd});
            this.MenuFile.ForeColor = System.Drawing.Color.White;
            this.MenuFile.Name = "MenuFile";
            resources.ApplyResources(this.MenuFile, "MenuFile");
            // 
            // MenuFileOpen
            // 
            this.MenuFileOpen.BaseForeColor = System.Drawing.Color.White;
            this.MenuFileOpen.DialogInfo = null;
            this.MenuFileOpen.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuFileOpen.ForeColor = System.Drawing.Color.White;
            this.MenuFileOpen.Name = "MenuFileOpen";
            resources.ApplyResources(this.MenuFileOpen, "MenuFileOpen");
            this.MenuFileOpen.Click += new System.EventHandler(this.MenuFileOpen_Click);
            // 
            // MenuFileSave
            // 
            this.MenuFileSave.BaseForeColor = System.Drawing.Color.White;
            this.MenuFileSave.DialogInfo = null;
            this.MenuFileSave.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuFileSave.ForeColor = System.Drawing.Color.White;
            this.MenuFileSave.Name = "MenuFileSave";
            resources.ApplyResources(this.MenuFileSave, "MenuFileSave");
            this.MenuFileSave.Click += new System.EventHandler(this.MenuFileSave_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // MenuFileEnd
            // 
            this.MenuFileEnd.BaseForeColor = System.Drawing.Color.White;
            this.MenuFileEnd.DialogInfo = null;
            this.MenuFileEnd.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuFileEnd.ForeColor = System.Drawing.Color.White;
            this.MenuFileEnd.Name = "MenuFileEnd";
            resources.ApplyResources(this.MenuFileEnd, "MenuFileEnd");
            this.MenuFileEnd.Click += new System.EventHandler(this.MenuFileEnd_Click);
            // 
            // MenuEdit
            // 
            this.MenuEdit.BaseForeColor = System.Drawing.Color.White;
            this.MenuEdit.DialogInfo = null;
            this.MenuEdit.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuEditCut,
            this.MenuEditCopy,
            this.MenuEditPaste,
            this.MenuEditDelete});
            this.MenuEdit.ForeColor = System.Drawing.Color.White;
            this.MenuEdit.Name = "MenuEdit";
            resources.ApplyResources(this.MenuEdit, "MenuEdit");
            // 
            // MenuEditCut
            // 
            this.MenuEditCut.BaseForeColor = System.Drawing.Color.White;
            this.MenuEditCut.DialogInfo = null;
            this.MenuEditCut.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuEditCut.ForeColor = System.Drawing.Color.White;
            this.MenuEditCut.Name = "MenuEditCut";
            resources.ApplyResources(this.MenuEditCut, "MenuEditCut");
            this.MenuEditCut.Click += new System.EventHandler(this.MenuEditCut_Click);
            // 
            // MenuEditCopy
            // 
            this.MenuEditCopy.BaseForeColor = System.Drawing.Color.White;
            this.MenuEditCopy.DialogInfo = null;
            this.MenuEditCopy.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuEditCopy.ForeColor = System.Drawing.Color.White;
            this.MenuEditCopy.Name = "MenuEditCopy";
            resources.ApplyResources(this.MenuEditCopy, "MenuEditCopy");
            this.MenuEditCopy.Click += new System.EventHandler(this.MenuEditCopy_Click);
            // 
            // MenuEditPaste
            // 
            this.MenuEditPaste.BaseForeColor = System.Drawing.Color.White;
            this.MenuEditPaste.DialogInfo = null;
            this.MenuEditPaste.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuEditPaste.ForeColor = System.Drawing.Color.White;
            this.MenuEditPaste.Name = "MenuEditPaste";
            resources.ApplyResources(this.MenuEditPaste, "MenuEditPaste");
            this.MenuEditPaste.Click += new System.EventHandler(this.MenuEditPaste_Click);
            // 
            // MenuEditDelete
            // 
            this.MenuEditDelete.BaseForeColor = System.Drawing.Color.White;
            this.MenuEditDelete.DialogInfo = null;
            this.MenuEditDelete.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuEditDelete.ForeColor = System.Drawing.Color.White;
            this.MenuEditDelete.Name = "MenuEditDelete";
            resources.ApplyResources(this.MenuEditDelete, "MenuEditDelete");
            this.MenuEditDelete.Click += new System.EventHandler(this.MenuEditDelete_Click);
            // 
            // MenuOption
            // 
            this.MenuOption.BaseForeColor = System.Drawing.Color.White;
            this.MenuOption.DialogInfo = null;
            this.MenuOption.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuOption.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuOptionScan,
            this.MenuOptionSetup,
            this.toolStripMenuItem2,
            this.MenuSetupSafe});
            this.MenuOption.ForeColor = System.Drawing.Color.White;
            this.MenuOption.Name = "MenuOption";
            resources.ApplyResources(this.MenuOption, "MenuOption");
            // 
            // MenuOptionScan
            // 
            this.MenuOptionScan.BaseForeColor = System.Drawing.Color.White;
            this.MenuOptionScan.DialogInfo = null;
            this.MenuOptionScan.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuOptionScan.ForeColor = System.Drawing.Color.White;
            this.MenuOptionScan.Name = "MenuOptionScan";
            resources.ApplyResources(this.MenuOptionScan, "MenuOptionScan");
            this.MenuOptionScan.Click += new System.EventHandler(this.MenuOptionScan_Click);
            // 
            // MenuOptionSetup
            // 
            this.MenuOptionSetup.BaseForeColor = System.Drawing.Color.White;
            this.MenuOptionSetup.DialogInfo = null;
            this.MenuOptionSetup.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuOptionSetup.ForeColor = System.Drawing.Color.White;
            this.MenuOptionSetup.Name = "MenuOptionSetup";
            resources.ApplyResources(this.MenuOptionSetup, "MenuOptionSetup");
            this.MenuOptionSetup.Click += new System.EventHandler(this.MenuOptionSetup_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // MenuSetupSafe
            // 
            this.MenuSetupSafe.BaseForeColor = System.Drawing.Color.White;
            this.MenuSetupSafe.DialogInfo = null;
            this.MenuSetupSafe.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuSetupSafe.ForeColor = System.Drawing.Color.White;
            this.MenuSetupSafe.Name = "MenuSetupSafe";
            resources.ApplyResources(this.MenuSetupSafe, "MenuSetupSafe");
            this.MenuSetupSafe.Click += new System.EventHandler(this.MenuSetupSafe_Click);
            // 
            // MenuHelp
            // 
            this.MenuHelp.BaseForeColor = System.Drawing.Color.White;
            this.MenuHelp.CheckOnClick = true;
            this.MenuHelp.DialogInfo = null;
            this.MenuHelp.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuHelpVersion,
            this.MenuShowHelp});
            this.MenuHelp.ForeColor = System.Drawing.Color.White;
            this.MenuHelp.Name = "MenuHelp";
            resources.ApplyResources(this.MenuHelp, "MenuHelp");
            // 
            // MenuHelpVersion
            // 
            this.MenuHelpVersion.BaseForeColor = System.Drawing.Color.White;
            this.MenuHelpVersion.DialogInfo = null;
            this.MenuHelpVersion.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuHelpVersion.ForeColor = System.Drawing.Color.White;
            this.MenuHelpVersion.Name = "MenuHelpVersion";
            resources.ApplyResources(this.MenuHelpVersion, "MenuHelpVersion");
            this.MenuHelpVersion.Click += new System.EventHandler(this.MenuHelpVersion_Click);
            // 
            // MenuShowHelp
            // 
            this.MenuShowHelp.BaseForeColor = System.Drawing.Color.White;
            this.MenuShowHelp.DialogInfo = null;
            this.MenuShowHelp.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuShowHelp.ForeColor = System.Drawing.Color.White;
            this.MenuShowHelp.Name = "MenuShowHelp";
            resources.ApplyResources(this.MenuShowHelp, "MenuShowHelp");
            this.MenuShowHelp.Click += new System.EventHandler(this.MenuShowHelp_Click);
            // 
            // ToolTip
            // 
            this.ToolTip.AutomaticDelay = 200;
            this.ToolTip.AutoPopDelay = 10000;
            this.ToolTip.DefaultTitle = "Hint";
            this.ToolTip.InitialDelay = 200;
            this.ToolTip.IsBalloon = true;
            this.ToolTip.ReshowDelay = 40;
            this.ToolTip.ShowAlways = true;
            this.ToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.ToolTip.ToolTipTitle = "Hint";
            this.ToolTip.UseFading = false;
            // 
            // DlgMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainerH);
            this.Controls.Add(this.MainMenu);
            this.DoubleBuffered = true;
            this.Name = "DlgMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DlgMain_FormClosed);
            this.Shown += new System.EventHandler(this.DlgMain_Shown);
            this.MouseLeave += new System.EventHandler(this.ToolTipBase_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ToolTipBase_MouseMove);
            this.SplitContainerV.Panel1.ResumeLayout(false);
            this.SplitContainerV.Panel1.PerformLayout();
            this.SplitContainerV.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainerV)).EndInit();
            this.SplitContainerV.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NumMove)).EndInit();
            this.panelOperation.ResumeLayout(false);
            this.ButtonTable.ResumeLayout(false);
            this.splitContainerStep.Panel1.ResumeLayout(false);
            this.splitContainerStep.Panel1.PerformLayout();
            this.splitContainerStep.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerStep)).EndInit();
            this.splitContainerStep.ResumeLayout(false);
            this.panelStepList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DataGridStepList)).EndInit();
            this.panelInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TextInfo)).EndInit();
            this.splitContainerH.Panel1.ResumeLayout(false);
            this.splitContainerH.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerH)).EndInit();
            this.splitContainerH.ResumeLayout(false);
            this.MainMenu.ResumeLayout(false);
            this.MainMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainerH;
        private System.Windows.Forms.SplitContainer SplitContainerV;
        private System.Windows.Forms.SplitContainer splitContainerStep;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label LblCurrentDriveNo;
        private System.Windows.Forms.Label LblPosUnit;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label LblCurrentPosition;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label LblCurrentSpeedUnit;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label LblCurrentTorque;
        private System.Windows.Forms.Label LblCurrentSpeed;
        private System.Windows.Forms.Label label4;
        private ActController2.Ctrl.ColorTrackBar TrackSpeed;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private ActController2.Ctrl.ColorNumericUpDown NumMove;
        private System.Windows.Forms.Label LblMoveUnit;
        private ActController2.Ctrl.ControlEllipse BtnTeaching;
        private ActController2.Ctrl.ControlEllipse BtnTest;
        private ActController2.Ctrl.ControlEllipse BtnReset;
        private ActController2.Ctrl.ControlEllipse BtnOrig;
        private System.Windows.Forms.Label LblSpeedUnit;
        private System.Windows.Forms.Label LblSpeed;
        private System.Windows.Forms.Label label10;
        private ActController2.Ctrl.ControlEllipse BtnJogM;
        private System.Windows.Forms.Panel panelOperation;
        private ActController2.Ctrl.ToggleEllipse ToggleMonitor;
        private ActController2.Ctrl.ControlEllipse BtnJogP;
        private ActController2.Ctrl.ControlEllipse BtnMoveP;
        private ActController2.Ctrl.ControlEllipse BtnMoveM;
        private System.Windows.Forms.MenuStrip MainMenu;
        private ActController2.Ctrl.ColorToolStripMenuItem MenuFile;
        private ActController2.Ctrl.ColorToolStripMenuItem MenuEdit;
        private ActController2.Ctrl.ColorToolStripMenuItem MenuOption;
        private ActController2.Ctrl.ColorToolStripMenuItem MenuHelp;
        private ActController2.Ctrl.ColorToolStripMenuItem MenuFileOpen;
        private ActController2.Ctrl.ColorToolStripMenuItem MenuFileSave;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private ActController2.Ctrl.ColorToolStripMenuItem MenuFileEnd;
        private ActController2.Ctrl.ColorToolStripMenuItem MenuEditCut;
        private ActController2.Ctrl.ColorToolStripMenuItem MenuEditCopy;
        private ActController2.Ctrl.ColorToolStripMenuItem MenuEditPaste;
        private ActController2.Ctrl.ColorToolStripMenuItem MenuEditDelete;
        private ActController2.Ctrl.ColorToolStripMenuItem MenuOptionScan;
        private ActController2.Ctrl.ColorToolStripMenuItem MenuOptionSetup;
        private ActController2.Ctrl.ColorToolStripMenuItem MenuHelpVersion;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private ActController2.Ctrl.ColorToolStripMenuItem MenuSetupSafe;
        private System.Windows.Forms.Panel panelInfo;
        private ActController2.Ctrl.HtmlTextBox TextInfo;
        private System.Windows.Forms.Panel panelStepList;
        public ActController2.Ctrl.StepDataDataGridView DataGridStepList;
        private ActController2.Ctrl.BlinkEllipse BtnAlarm;
        private ActController2.Ctrl.LabelEllipse BtnSvre;
        private ActController2.Ctrl.LabelEllipse BtnSeton;
        private ActController2.Ctrl.LabelEllipse BtnBusy;
        private ActController2.Ctrl.LabelEllipse BtnInp;
        private System.Windows.Forms.Label LblSetupItem;
        private ActController2.Ctrl.ColorToolStripMenuItem MenuShowHelp;
        private ActController2.Ctrl.DynamicTitleToolTip ToolTip;
        private ActController2.Ctrl.ToggleEllipse ToggleJog;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Integration.ElementHost ElementHost;
        private ActController2.Themes.ComboBox comboBox1;
        private System.Windows.Forms.TableLayoutPanel ButtonTable;
        private ActController2.Ctrl.LabelEllipse BtnStudyOut;
        private ActController2.Ctrl.ControlEllipse BtnStrokeStudy;
    }
}
