using ActController2.Ctrl;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace StepDataSetup.Dlg
{
    partial class DlgMain
    {

        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private IContainer components = null;

        private ContextMenuStrip StepContextMenu;

        private ToolStripMenuItem MenuCopy;

        private ToolStripMenuItem MenuCut;

        private ToolStripMenuItem MenuPaste;

        private ToolStripMenuItem MenuClear;

        private ToolStripSeparator toolStripSeparator1;

        private ToolStripMenuItem MenuUndo;

        private ToolStripMenuItem MenuRedo;

        private ToolStripSeparator toolStripSeparator2;

        public ToolStripMenuItem MenuGetPos;

        private SplitContainer SplitContainerV;

        private SplitContainer SplitContainerH;

        private HtmlTextBox TextInfo;

        private ControlEllipse BtnSave;

        private ControlEllipse BtnLoad;

        private ControlEllipse BtnDownload;

        private ControlEllipse BtnUpload;

        private Panel panel1;

        private Panel panel2;

        private StepDataDataGridView DataGridStepList;

        private ControlEllipse BtnRedo;

        private ControlEllipse BtnUndo;

        private ControlEllipse BtnClear;

        private ControlEllipse BtnPaste;

        private ControlEllipse BtnCut;

        private ControlEllipse BtnCopy;

        private ControlEllipse BtnGetPos;

        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.Label label2;

        private ControlEllipse BtnStrokeStudy;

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

        #region デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StepDataSetup.Dlg.DlgMain));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.SplitContainerV = new System.Windows.Forms.SplitContainer();
            this.SplitContainerH = new System.Windows.Forms.SplitContainer();
            this.BtnRedo = new ActController2.Ctrl.ControlEllipse();
            this.BtnUndo = new ActController2.Ctrl.ControlEllipse();
            this.BtnClear = new ActController2.Ctrl.ControlEllipse();
            this.BtnPaste = new ActController2.Ctrl.ControlEllipse();
            this.BtnCut = new ActController2.Ctrl.ControlEllipse();
            this.BtnCopy = new ActController2.Ctrl.ControlEllipse();
            this.BtnGetPos = new ActController2.Ctrl.ControlEllipse();
            this.BtnStrokeStudy = new ActController2.Ctrl.ControlEllipse();
            this.panel2 = new System.Windows.Forms.Panel();
            this.DataGridStepList = new ActController2.Ctrl.StepDataDataGridView();
            this.StepContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuCut = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuClear = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuGetPos = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.TextInfo = new ActController2.Ctrl.HtmlTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.BtnUpload = new ActController2.Ctrl.ControlEllipse();
            this.BtnDownload = new ActController2.Ctrl.ControlEllipse();
            this.BtnLoad = new ActController2.Ctrl.ControlEllipse();
            this.BtnSave = new ActController2.Ctrl.ControlEllipse();
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainerV)).BeginInit();
            this.SplitContainerV.Panel1.SuspendLayout();
            this.SplitContainerV.Panel2.SuspendLayout();
            this.SplitContainerV.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainerH)).BeginInit();
            this.SplitContainerH.Panel1.SuspendLayout();
            this.SplitContainerH.Panel2.SuspendLayout();
            this.SplitContainerH.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridStepList)).BeginInit();
            this.StepContextMenu.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TextInfo)).BeginInit();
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
            this.SplitContainerV.Panel1.Controls.Add(this.SplitContainerH);
            this.ToolTip.SetToolTip(this.SplitContainerV.Panel1, resources.GetString("SplitContainerV.Panel1.ToolTip"));
            // 
            // SplitContainerV.Panel2
            // 
            resources.ApplyResources(this.SplitContainerV.Panel2, "SplitContainerV.Panel2");
            this.SplitContainerV.Panel2.BackColor = System.Drawing.Color.White;
            this.SplitContainerV.Panel2.Controls.Add(this.label1);
            this.SplitContainerV.Panel2.Controls.Add(this.label2);
            this.SplitContainerV.Panel2.Controls.Add(this.BtnUpload);
            this.SplitContainerV.Panel2.Controls.Add(this.BtnDownload);
            this.SplitContainerV.Panel2.Controls.Add(this.BtnLoad);
            this.SplitContainerV.Panel2.Controls.Add(this.BtnSave);
            this.ToolTip.SetToolTip(this.SplitContainerV.Panel2, resources.GetString("SplitContainerV.Panel2.ToolTip"));
            this.SplitContainerV.Panel2.MouseLeave += new System.EventHandler(this.ToolTip_MouseLeave);
            this.SplitContainerV.Panel2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ToolTip_MouseMove);
            this.ToolTip.SetToolTip(this.SplitContainerV, resources.GetString("SplitContainerV.ToolTip"));
            // 
            // SplitContainerH
            // 
            resources.ApplyResources(this.SplitContainerH, "SplitContainerH");
            this.SplitContainerH.BackColor = System.Drawing.Color.White;
            this.SplitContainerH.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.SplitContainerH.Name = "SplitContainerH";
            // 
            // SplitContainerH.Panel1
            // 
            resources.ApplyResources(this.SplitContainerH.Panel1, "SplitContainerH.Panel1");
            this.SplitContainerH.Panel1.BackColor = System.Drawing.Color.White;
            this.SplitContainerH.Panel1.Controls.Add(this.BtnRedo);
            this.SplitContainerH.Panel1.Controls.Add(this.BtnUndo);
            this.SplitContainerH.Panel1.Controls.Add(this.BtnClear);
            this.SplitContainerH.Panel1.Controls.Add(this.BtnPaste);
            this.SplitContainerH.Panel1.Controls.Add(this.BtnCut);
            this.SplitContainerH.Panel1.Controls.Add(this.BtnCopy);
            this.SplitContainerH.Panel1.Controls.Add(this.BtnGetPos);
            this.SplitContainerH.Panel1.Controls.Add(this.BtnStrokeStudy);
            this.SplitContainerH.Panel1.Controls.Add(this.panel2);
            this.ToolTip.SetToolTip(this.SplitContainerH.Panel1, resources.GetString("SplitContainerH.Panel1.ToolTip"));
            this.SplitContainerH.Panel1.MouseLeave += new System.EventHandler(this.ToolTip_MouseLeave);
            this.SplitContainerH.Panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ToolTip_MouseMove);
            // 
            // SplitContainerH.Panel2
            // 
            resources.ApplyResources(this.SplitContainerH.Panel2, "SplitContainerH.Panel2");
            this.SplitContainerH.Panel2.BackColor = System.Drawing.Color.White;
            this.SplitContainerH.Panel2.Controls.Add(this.panel1);
            this.ToolTip.SetToolTip(this.SplitContainerH.Panel2, resources.GetString("SplitContainerH.Panel2.ToolTip"));
            this.ToolTip.SetToolTip(this.SplitContainerH, resources.GetString("SplitContainerH.ToolTip"));
            // 
            // BtnRedo
            // 
            resources.ApplyResources(this.BtnRedo, "BtnRedo");
            this.BtnRedo.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnRedo.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnRedo.BorderSize = 1;
            this.BtnRedo.Checked = false;
            this.BtnRedo.CheckedBackColor = System.Drawing.Color.Empty;
            this.BtnRedo.CheckedBorderColor = System.Drawing.Color.Empty;
            this.BtnRedo.CheckedForeColor = System.Drawing.Color.Empty;
            this.BtnRedo.CheckOnClick = false;
            this.BtnRedo.Cursor = System.Windows.Forms.Cursors.Default;
            this.BtnRedo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnRedo.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnRedo.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.BtnRedo.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnRedo.Name = "BtnRedo";
            this.BtnRedo.RadiusLeft = 15;
            this.BtnRedo.RadiusRight = 15;
            this.BtnRedo.ShadowWeight = 0;
            this.ToolTip.SetToolTip(this.BtnRedo, resources.GetString("BtnRedo.ToolTip"));
            this.BtnRedo.Click += new System.EventHandler(this.BtnRedo_Click);
            // 
            // BtnUndo
            // 
            resources.ApplyResources(this.BtnUndo, "BtnUndo");
            this.BtnUndo.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnUndo.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnUndo.BorderSize = 1;
            this.BtnUndo.Checked = false;
            this.BtnUndo.CheckedBackColor = System.Drawing.Color.Empty;
            this.BtnUndo.CheckedBorderColor = System.Drawing.Color.Empty;
            this.BtnUndo.CheckedForeColor = System.Drawing.Color.Empty;
            this.BtnUndo.CheckOnClick = false;
            this.BtnUndo.Cursor = System.Windows.Forms.Cursors.Default;
            this.BtnUndo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnUndo.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnUndo.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.BtnUndo.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnUndo.Name = "BtnUndo";
            this.BtnUndo.RadiusLeft = 15;
            this.BtnUndo.RadiusRight = 15;
            this.BtnUndo.ShadowWeight = 0;
            this.ToolTip.SetToolTip(this.BtnUndo, resources.GetString("BtnUndo.ToolTip"));
            this.BtnUndo.Click += new System.EventHandler(this.BtnUndo_Click);
            // 
            // BtnClear
            // 
            resources.ApplyResources(this.BtnClear, "BtnClear");
            this.BtnClear.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnClear.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnClear.BorderSize = 1;
            this.BtnClear.Checked = false;
            this.BtnClear.CheckedBackColor = System.Drawing.Color.Empty;
            this.BtnClear.CheckedBorderColor = System.Drawing.Color.Empty;
            this.BtnClear.CheckedForeColor = System.Drawing.Color.Empty;
            this.BtnClear.CheckOnClick = false;
            this.BtnClear.Cursor = System.Windows.Forms.Cursors.Default;
            this.BtnClear.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnClear.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnClear.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.BtnClear.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnClear.Name = "BtnClear";
            this.BtnClear.RadiusLeft = 15;
            this.BtnClear.RadiusRight = 15;
            this.BtnClear.ShadowWeight = 0;
            this.ToolTip.SetToolTip(this.BtnClear, resources.GetString("BtnClear.ToolTip"));
            this.BtnClear.Click += new System.EventHandler(this.BtnClear_Click);
            // 
            // BtnPaste
            // 
            resources.ApplyResources(this.BtnPaste, "BtnPaste");
            this.BtnPaste.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnPaste.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnPaste.BorderSize = 1;
            this.BtnPaste.Checked = false;
            this.BtnPaste.CheckedBackColor = System.Drawing.Color.Empty;
            this.BtnPaste.CheckedBorderColor = System.Drawing.Color.Empty;
            this.BtnPaste.CheckedForeColor = System.Drawing.Color.Empty;
            this.BtnPaste.CheckOnClick = false;
            this.BtnPaste.Cursor = System.Windows.Forms.Cursors.Default;
            this.BtnPaste.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnPaste.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnPaste.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.BtnPaste.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnPaste.Name = "BtnPaste";
            this.BtnPaste.RadiusLeft = 15;
            this.BtnPaste.RadiusRight = 15;
            this.BtnPaste.ShadowWeight = 0;
            this.ToolTip.SetToolTip(this.BtnPaste, resources.GetString("BtnPaste.ToolTip"));
            this.BtnPaste.Click += new System.EventHandler(this.BtnPaste_Click);
            // 
            // BtnCut
            // 
            resources.ApplyResources(this.BtnCut, "BtnCut");
            this.BtnCut.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnCut.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnCut.BorderSize = 1;
            this.BtnCut.Checked = false;
            this.BtnCut.CheckedBackColor = System.Drawing.Color.Empty;
            this.BtnCut.CheckedBorderColor = System.Drawing.Color.Empty;
            this.BtnCut.CheckedForeColor = System.Drawing.Color.Empty;
            this.BtnCut.CheckOnClick = false;
            this.BtnCut.Cursor = System.Windows.Forms.Cursors.Default;
            this.BtnCut.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnCut.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnCut.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.BtnCut.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnCut.Name = "BtnCut";
            this.BtnCut.RadiusLeft = 15;
            this.BtnCut.RadiusRight = 15;
            this.BtnCut.ShadowWeight = 0;
            this.ToolTip.SetToolTip(this.BtnCut, resources.GetString("BtnCut.ToolTip"));
            this.BtnCut.Click += new System.EventHandler(this.BtnCut_Click);
            // 
            // BtnCopy
            // 
            resources.ApplyResources(this.BtnCopy, "BtnCopy");
            this.BtnCopy.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnCopy.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnCopy.BorderSize = 1;
            this.BtnCopy.Checked = false;
            this.BtnCopy.CheckedBackColor = System.Drawing.Color.Empty;
            this.BtnCopy.CheckedBorderColor = System.Drawing.Color.Empty;
            this.BtnCopy.CheckedForeColor = System.Drawing.Color.Empty;
            this.BtnCopy.CheckOnClick = false;
            this.BtnCopy.Cursor = System.Windows.Forms.Cursors.Default;
            this.BtnCopy.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnCopy.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnCopy.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.BtnCopy.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnCopy.Name = "BtnCopy";
            this.BtnCopy.RadiusLeft = 15;
            this.BtnCopy.RadiusRight = 15;
            this.BtnCopy.ShadowWeight = 0;
            this.ToolTip.SetToolTip(this.BtnCopy, resources.GetString("BtnCopy.ToolTip"));
            this.BtnCopy.Click += new System.EventHandler(this.BtnCopy_Click);
            // 
            // BtnGetPos
            // 
            resources.ApplyResources(this.BtnGetPos, "BtnGetPos");
            this.BtnGetPos.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnGetPos.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnGetPos.BorderSize = 1;
            this.BtnGetPos.Checked = false;
            this.BtnGetPos.CheckedBackColor = System.Drawing.Color.Empty;
            this.BtnGetPos.CheckedBorderColor = System.Drawing.Color.Empty;
            this.BtnGetPos.CheckedForeColor = System.Drawing.Color.Empty;
            this.BtnGetPos.CheckOnClick = false;
            this.BtnGetPos.Cursor = System.Windows.Forms.Cursors.Default;
            this.BtnGetPos.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnGetPos.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnGetPos.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.BtnGetPos.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnGetPos.Name = "BtnGetPos";
            this.BtnGetPos.RadiusLeft = 15;
            this.BtnGetPos.RadiusRight = 15;
            this.BtnGetPos.ShadowWeight = 0;
            this.ToolTip.SetToolTip(this.BtnGetPos, resources.GetString("BtnGetPos.ToolTip"));
            this.BtnGetPos.Click += new System.EventHandler(this.BtnGetPos_Click);
            // 
            // BtnStrokeStudy
            // 
            resources.ApplyResources(this.BtnStrokeStudy, "BtnStrokeStudy");
            this.BtnStrokeStudy.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnStrokeStudy.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnStrokeStudy.BorderSize = 1;
            this.BtnStrokeStudy.Checked = false;
            this.BtnStrokeStudy.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnStrokeStudy.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnStrokeStudy.CheckedForeColor = System.Drawing.Color.White;
            this.BtnStrokeStudy.CheckOnClick = true;
            this.BtnStrokeStudy.Cursor = System.Windows.Forms.Cursors.Default;
            this.BtnStrokeStudy.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnStrokeStudy.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnStrokeStudy.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.BtnStrokeStudy.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnStrokeStudy.Name = "BtnStrokeStudy";
            this.BtnStrokeStudy.RadiusLeft = 15;
            this.BtnStrokeStudy.RadiusRight = 15;
            this.BtnStrokeStudy.ShadowWeight = 0;
            this.ToolTip.SetToolTip(this.BtnStrokeStudy, resources.GetString("BtnStrokeStudy.ToolTip"));
            this.BtnStrokeStudy.CheckedChanged += new System.EventHandler(this.BtnStrokeStudy_CheckedChanged);
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.panel2.Controls.Add(this.DataGridStepList);
            this.panel2.Name = "panel2";
            this.ToolTip.SetToolTip(this.panel2, resources.GetString("panel2.ToolTip"));
            // 
            // DataGridStepList
            // 
            resources.ApplyResources(this.DataGridStepList, "DataGridStepList");
            this.DataGridStepList.AllowUserToAddRows = false;
            this.DataGridStepList.AllowUserToDeleteRows = false;
            this.DataGridStepList.AllowUserToResizeRows = false;
            this.DataGridStepList.BackgroundColor = System.Drawing.Color.White;
            this.DataGridStepList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DataGridStepList.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.DataGridStepList.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DataGridStepList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.DataGridStepList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGridStepList.ContextMenuStrip = this.StepContextMenu;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DataGridStepList.DefaultCellStyle = dataGridViewCellStyle2;
            this.DataGridStepList.EnableHeadersVisualStyles = false;
            this.DataGridStepList.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.DataGridStepList.Name = "DataGridStepList";
            this.DataGridStepList.ReadOnly = true;
            this.DataGridStepList.RowHeadersVisible = false;
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.DataGridStepList.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.DataGridStepList.RowTemplate.Height = 21;
            this.DataGridStepList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.ToolTip.SetToolTip(this.DataGridStepList, resources.GetString("DataGridStepList.ToolTip"));
            this.DataGridStepList.CompletedCellValueChanged += new System.EventHandler(this.DataGridStepList_CompletedCellValueChanged);
            this.DataGridStepList.SetInfoEvent += new ActController2.Ctrl.StepDataDataGridView.SetInfoHandler(this.DataGridStepList_SetInfoEvent);
            this.DataGridStepList.SelectionChanged += new System.EventHandler(this.DataGridStepList_SelectionChanged);
            this.DataGridStepList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataGridStepList_KeyDown);
            // 
            // StepContextMenu
            // 
            resources.ApplyResources(this.StepContextMenu, "StepContextMenu");
            this.StepContextMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.StepContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuCopy,
            this.MenuCut,
            this.MenuPaste,
            this.MenuClear,
            this.toolStripSeparator1,
            this.MenuUndo,
            this.MenuRedo,
            this.toolStripSeparator2,
            this.MenuGetPos});
            this.StepContextMenu.Name = "ContextMenu";
            this.ToolTip.SetToolTip(this.StepContextMenu, resources.GetString("StepContextMenu.ToolTip"));
            // 
            // MenuCopy
            // 
            resources.ApplyResources(this.MenuCopy, "MenuCopy");
            this.MenuCopy.Name = "MenuCopy";
            this.MenuCopy.Click += new System.EventHandler(this.MenuCopy_Click);
            // 
            // MenuCut
            // 
            resources.ApplyResources(this.MenuCut, "MenuCut");
            this.MenuCut.Name = "MenuCut";
            this.MenuCut.Click += new System.EventHandler(this.MenuCut_Click);
            // 
            // MenuPaste
            // 
            resources.ApplyResources(this.MenuPaste, "MenuPaste");
            this.MenuPaste.Name = "MenuPaste";
            this.MenuPaste.Click += new System.EventHandler(this.MenuPaste_Click);
            // 
            // MenuClear
            // 
            resources.ApplyResources(this.MenuClear, "MenuClear");
            this.MenuClear.Name = "MenuClear";
            this.MenuClear.Click += new System.EventHandler(this.MenuClear_Click);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // MenuUndo
            // 
            resources.ApplyResources(this.MenuUndo, "MenuUndo");
            this.MenuUndo.Name = "MenuUndo";
            this.MenuUndo.Click += new System.EventHandler(this.MenuUndo_Click);
            // 
            // MenuRedo
            // 
            resources.ApplyResources(this.MenuRedo, "MenuRedo");
            this.MenuRedo.Name = "MenuRedo";
            this.MenuRedo.Click += new System.EventHandler(this.MenuRedo_Click);
            // 
            // toolStripSeparator2
            // 
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // MenuGetPos
            // 
            resources.ApplyResources(this.MenuGetPos, "MenuGetPos");
            this.MenuGetPos.Name = "MenuGetPos";
            this.MenuGetPos.Click += new System.EventHandler(this.MenuGetPos_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.panel1.Controls.Add(this.TextInfo);
            this.panel1.Name = "panel1";
            this.ToolTip.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // TextInfo
            // 
            resources.ApplyResources(this.TextInfo, "TextInfo");
            this.TextInfo.BackColor = System.Drawing.Color.White;
            this.TextInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.TextInfo.ForeColor = System.Drawing.Color.Black;
            this.TextInfo.Name = "TextInfo";
            this.TextInfo.ReadOnly = true;
            this.ToolTip.SetToolTip(this.TextInfo, resources.GetString("TextInfo.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.label1.Name = "label1";
            this.ToolTip.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.label2.Name = "label2";
            this.ToolTip.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // BtnUpload
            // 
            resources.ApplyResources(this.BtnUpload, "BtnUpload");
            this.BtnUpload.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnUpload.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnUpload.BorderSize = 1;
            this.BtnUpload.Checked = false;
            this.BtnUpload.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnUpload.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnUpload.CheckedForeColor = System.Drawing.Color.White;
            this.BtnUpload.CheckOnClick = false;
            this.BtnUpload.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnUpload.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnUpload.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.BtnUpload.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnUpload.Name = "BtnUpload";
            this.BtnUpload.RadiusLeft = 20;
            this.BtnUpload.RadiusRight = 20;
            this.BtnUpload.ShadowWeight = 0;
            this.ToolTip.SetToolTip(this.BtnUpload, resources.GetString("BtnUpload.ToolTip"));
            this.BtnUpload.Click += new System.EventHandler(this.BtnUpload_Click);
            // 
            // BtnDownload
            // 
            resources.ApplyResources(this.BtnDownload, "BtnDownload");
            this.BtnDownload.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnDownload.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnDownload.BorderSize = 1;
            this.BtnDownload.Checked = false;
            this.BtnDownload.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnDownload.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnDownload.CheckedForeColor = System.Drawing.Color.White;
            this.BtnDownload.CheckOnClick = false;
            this.BtnDownload.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnDownload.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnDownload.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.BtnDownload.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnDownload.Name = "BtnDownload";
            this.BtnDownload.RadiusLeft = 15;
            this.BtnDownload.RadiusRight = 15;
            this.BtnDownload.ShadowWeight = 0;
            this.ToolTip.SetToolTip(this.BtnDownload, resources.GetString("BtnDownload.ToolTip"));
            this.BtnDownload.Click += new System.EventHandler(this.BtnDownload_Click);
            // 
            // BtnLoad
            // 
            resources.ApplyResources(this.BtnLoad, "BtnLoad");
            this.BtnLoad.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnLoad.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnLoad.BorderSize = 1;
            this.BtnLoad.Checked = false;
            this.BtnLoad.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnLoad.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnLoad.CheckedForeColor = System.Drawing.Color.White;
            this.BtnLoad.CheckOnClick = false;
            this.BtnLoad.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnLoad.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnLoad.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.BtnLoad.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnLoad.Name = "BtnLoad";
            this.BtnLoad.RadiusLeft = 20;
            this.BtnLoad.RadiusRight = 20;
            this.BtnLoad.ShadowWeight = 0;
            this.ToolTip.SetToolTip(this.BtnLoad, resources.GetString("BtnLoad.ToolTip"));
            this.BtnLoad.Click += new System.EventHandler(this.BtnLoad_Click);
            // 
            // BtnSave
            // 
            resources.ApplyResources(this.BtnSave, "BtnSave");
            this.BtnSave.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnSave.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnSave.BorderSize = 1;
            this.BtnSave.Checked = false;
            this.BtnSave.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnSave.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnSave.CheckedForeColor = System.Drawing.Color.White;
            this.BtnSave.CheckOnClick = false;
            this.BtnSave.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnSave.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnSave.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.BtnSave.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(116)))), ((int)(((byte)(190)))));
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.RadiusLeft = 15;
            this.BtnSave.RadiusRight = 15;
            this.BtnSave.ShadowWeight = 0;
            this.ToolTip.SetToolTip(this.BtnSave, resources.GetString("BtnSave.ToolTip"));
            this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // DlgMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.SplitContainerV);
            this.Name = "DlgMain";
            this.ShowIcon = false;
            this.ToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.SplitContainerV.Panel1.ResumeLayout(false);
            this.SplitContainerV.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainerV)).EndInit();
            this.SplitContainerV.ResumeLayout(false);
            this.SplitContainerH.Panel1.ResumeLayout(false);
            this.SplitContainerH.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainerH)).EndInit();
            this.SplitContainerH.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DataGridStepList)).EndInit();
            this.StepContextMenu.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TextInfo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
