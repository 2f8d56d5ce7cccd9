namespace WaveMonitor.Dlg
{
    partial class DlgMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgMain));
            this.TabSeries = new ActController2.Ctrl.ColorTabPages();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.TextTabName = new System.Windows.Forms.TextBox();
            this.ChkIoMonitor = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ChkStopUpdateChart = new ActController2.Ctrl.ColorCheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.TabContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuAdd = new ActController2.Ctrl.ColorToolStripMenuItem();
            this.MenuRemove = new ActController2.Ctrl.ColorToolStripMenuItem();
            this.ColorTabControl = new ActController2.Ctrl.ColorTabControl();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.TabContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // TabSeries
            // 
            resources.ApplyResources(this.TabSeries, "TabSeries");
            // 
            // TabSeries.ColorTabControl
            // 
            resources.ApplyResources(this.TabSeries.ColorTabControl, "TabSeries.ColorTabControl");
            this.TabSeries.ColorTabControl.CheckedTabBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(140)))), ((int)(((byte)(201)))));
            this.TabSeries.ColorTabControl.CheckedTabForeColor = System.Drawing.Color.White;
            this.TabSeries.ColorTabControl.Name = "ColorTabControl";
            this.TabSeries.ColorTabControl.Radius = 0;
            this.TabSeries.ColorTabControl.SelectedIndex = 0;
            this.TabSeries.ColorTabControl.TabBackColor = System.Drawing.Color.White;
            this.TabSeries.ColorTabControl.TabBorderColor = System.Drawing.Color.Silver;
            this.TabSeries.ColorTabControl.TabForeColor = System.Drawing.Color.Silver;
            this.TabSeries.ColorTabControl.WndProcDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TabSeries_MouseDoubleClick);
            this.TabSeries.ColorTabControl.WndProcClick += new System.Windows.Forms.MouseEventHandler(this.TabSeries_ColorTabControl_MouseClick);
            this.TabSeries.ColorTabControl.WndProcRClick += new System.Windows.Forms.MouseEventHandler(this.TabSeries_ColorTabControl_RMouseClick);
            this.TabSeries.ColorTabControl.SelectedIndexChanged += new System.EventHandler(this.TabSeries_ColorTabControl_SelectedIndexChanged);
            this.TabSeries.ColorTabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.TabSeries_ColorTabControl_Selecting);
            this.TabSeries.Name = "TabSeries";
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Panel1.Controls.Add(this.TextTabName);
            this.splitContainer1.Panel1.Controls.Add(this.TabSeries);
            this.splitContainer1.Panel1.Controls.Add(this.ChkIoMonitor);
            this.splitContainer1.Panel1.Controls.Add(this.label2);
            this.splitContainer1.Panel1.Controls.Add(this.ChkStopUpdateChart);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.White;
            // 
            // TextTabName
            // 
            resources.ApplyResources(this.TextTabName, "TextTabName");
            this.TextTabName.Name = "TextTabName";
            this.TextTabName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextTabName_KeyDown);
            // 
            // ChkIoMonitor
            // 
            resources.ApplyResources(this.ChkIoMonitor, "ChkIoMonitor");
            this.ChkIoMonitor.Name = "ChkIoMonitor";
            this.ChkIoMonitor.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.DimGray;
            this.label2.Name = "label2";
            // 
            // ChkStopUpdateChart
            // 
            resources.ApplyResources(this.ChkStopUpdateChart, "ChkStopUpdateChart");
            this.ChkStopUpdateChart.Name = "ChkStopUpdateChart";
            this.ChkStopUpdateChart.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(82)))), ((int)(((byte)(152)))));
            this.label1.Name = "label1";
            // 
            // TabContextMenu
            // 
            this.TabContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuAdd,
            this.MenuRemove});
            this.TabContextMenu.Name = "ContextMenu";
            resources.ApplyResources(this.TabContextMenu, "TabContextMenu");
            // 
            // MenuAdd
            // 
            this.MenuAdd.BaseForeColor = System.Drawing.Color.White;
            this.MenuAdd.DialogInfo = null;
            this.MenuAdd.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuAdd.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MenuAdd.Name = "MenuAdd";
            resources.ApplyResources(this.MenuAdd, "MenuAdd");
            this.MenuAdd.Click += new System.EventHandler(this.MenuAdd_Click);
            // 
            // MenuRemove
            // 
            this.MenuRemove.BaseForeColor = System.Drawing.Color.White;
            this.MenuRemove.DialogInfo = null;
            this.MenuRemove.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.MenuRemove.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MenuRemove.Name = "MenuRemove";
            resources.ApplyResources(this.MenuRemove, "MenuRemove");
            this.MenuRemove.Click += new System.EventHandler(this.MenuRemove_Click);
            // 
            // ColorTabControl
            // 
            this.ColorTabControl.CheckedTabBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(140)))), ((int)(((byte)(201)))));
            this.ColorTabControl.CheckedTabForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.ColorTabControl, "ColorTabControl");
            this.ColorTabControl.Name = "ColorTabControl";
            this.ColorTabControl.Radius = 0;
            this.ColorTabControl.SelectedIndex = 0;
            this.ColorTabControl.TabBackColor = System.Drawing.Color.White;
            this.ColorTabControl.TabBorderColor = System.Drawing.Color.Silver;
            this.ColorTabControl.TabForeColor = System.Drawing.Color.Silver;
            // 
            // DlgMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainer1);
            this.KeyPreview = true;
            this.Name = "DlgMain";
            this.ShowIcon = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DlgMain_FormClosed);
            this.SizeChanged += new System.EventHandler(this.Chart_Move);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DlgMain_KeyDown);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DlgMain_MouseClick);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DlgMain_MouseDoubleClick);
            this.Move += new System.EventHandler(this.Chart_Move);
            this.Resize += new System.EventHandler(this.Chart_Move);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.TabContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ContextMenuStrip TabContextMenu;
        private ActController2.Ctrl.ColorToolStripMenuItem MenuAdd;
        private ActController2.Ctrl.ColorToolStripMenuItem MenuRemove;
        private System.Windows.Forms.CheckBox ChkIoMonitor;
        private ActController2.Ctrl.ColorCheckBox ChkStopUpdateChart;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private ActController2.Ctrl.ColorTabControl ColorTabControl;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private ActController2.Ctrl.ColorTabPages TabSeries;
        private System.Windows.Forms.TextBox TextTabName;
    }
}
