namespace ParameterSetup.Dlg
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

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgMain));
			this.SplitConteinerH = new System.Windows.Forms.SplitContainer();
			this.ParameterTabCtrl = new ActController2.Ctrl.ColorTabPages();
			this.panel1 = new System.Windows.Forms.Panel();
			this.TextInfo = new System.Windows.Forms.RichTextBox();
			this.SplitContainerV = new System.Windows.Forms.SplitContainer();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.BtnExtend = new ActController2.Ctrl.ControlEllipse();
			this.BtnSave = new ActController2.Ctrl.ControlEllipse();
			this.BtnLoad = new ActController2.Ctrl.ControlEllipse();
			this.BtnDownloadAll = new ActController2.Ctrl.ControlEllipse();
			this.BtnDownload = new ActController2.Ctrl.ControlEllipse();
			this.BtnUploadAll = new ActController2.Ctrl.ControlEllipse();
			this.BtnUpload = new ActController2.Ctrl.ControlEllipse();
			((System.ComponentModel.ISupportInitialize)(this.SplitConteinerH)).BeginInit();
			this.SplitConteinerH.Panel1.SuspendLayout();
			this.SplitConteinerH.Panel2.SuspendLayout();
			this.SplitConteinerH.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SplitContainerV)).BeginInit();
			this.SplitContainerV.Panel1.SuspendLayout();
			this.SplitContainerV.Panel2.SuspendLayout();
			this.SplitContainerV.SuspendLayout();
			this.SuspendLayout();
			// 
			// SplitConteinerH
			// 
			resources.ApplyResources(this.SplitConteinerH, "SplitConteinerH");
			this.SplitConteinerH.Name = "SplitConteinerH";
			// 
			// SplitConteinerH.Panel1
			// 
			resources.ApplyResources(this.SplitConteinerH.Panel1, "SplitConteinerH.Panel1");
			this.SplitConteinerH.Panel1.Controls.Add(this.ParameterTabCtrl);
			// 
			// SplitConteinerH.Panel2
			// 
			this.SplitConteinerH.Panel2.Controls.Add(this.panel1);
			// 
			// ParameterTabCtrl
			// 
			resources.ApplyResources(this.ParameterTabCtrl, "ParameterTabCtrl");
			// 
			// ParameterTabCtrl.ColorTabControl
			// 
			resources.ApplyResources(this.ParameterTabCtrl.ColorTabControl, "ParameterTabCtrl.ColorTabControl");
			this.ParameterTabCtrl.ColorTabControl.CheckedTabBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.ParameterTabCtrl.ColorTabControl.CheckedTabForeColor = System.Drawing.Color.White;
			this.ParameterTabCtrl.ColorTabControl.Name = "ColorTabControl";
			this.ParameterTabCtrl.ColorTabControl.Radius = 0;
			this.ParameterTabCtrl.ColorTabControl.SelectedIndex = 0;
			this.ParameterTabCtrl.ColorTabControl.TabBackColor = System.Drawing.Color.White;
			this.ParameterTabCtrl.ColorTabControl.TabBorderColor = System.Drawing.Color.FromArgb(187, 187, 187);
			this.ParameterTabCtrl.ColorTabControl.TabForeColor = System.Drawing.Color.FromArgb(187, 187, 187);
			this.ParameterTabCtrl.ColorTabControl.SelectedIndexChanged += new System.EventHandler(this.ParameterTabCtrl_ColorTabControl_SelectedIndexChanged);
			this.ParameterTabCtrl.ColorTabControl.MouseLeave += new System.EventHandler(this.ParameterTabCtrl_ColorTabControl_MouseLeave);
			this.ParameterTabCtrl.ColorTabControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ParameterTabCtrl_ColorTabControl_MouseMove);
			this.ParameterTabCtrl.Name = "ParameterTabCtrl";
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.BackColor = System.Drawing.Color.FromArgb(220, 221, 221);
			this.panel1.Controls.Add(this.TextInfo);
			this.panel1.Name = "panel1";
			// 
			// TextInfo
			// 
			this.TextInfo.BackColor = System.Drawing.Color.White;
			this.TextInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.TextInfo.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.TextInfo, "TextInfo");
			this.TextInfo.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
			this.TextInfo.Name = "TextInfo";
			this.TextInfo.ReadOnly = true;
			this.TextInfo.ShowSelectionMargin = true;
			this.TextInfo.DoubleClick += new System.EventHandler(this.TextInfo_DoubleClick);
			// 
			// SplitContainerV
			// 
			resources.ApplyResources(this.SplitContainerV, "SplitContainerV");
			this.SplitContainerV.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.SplitContainerV.Name = "SplitContainerV";
			// 
			// SplitContainerV.Panel1
			// 
			this.SplitContainerV.Panel1.BackColor = System.Drawing.Color.White;
			this.SplitContainerV.Panel1.Controls.Add(this.SplitConteinerH);
			// 
			// SplitContainerV.Panel2
			// 
			resources.ApplyResources(this.SplitContainerV.Panel2, "SplitContainerV.Panel2");
			this.SplitContainerV.Panel2.BackColor = System.Drawing.Color.White;
			this.SplitContainerV.Panel2.Controls.Add(this.label2);
			this.SplitContainerV.Panel2.Controls.Add(this.label1);
			this.SplitContainerV.Panel2.Controls.Add(this.BtnExtend);
			this.SplitContainerV.Panel2.Controls.Add(this.BtnSave);
			this.SplitContainerV.Panel2.Controls.Add(this.BtnLoad);
			this.SplitContainerV.Panel2.Controls.Add(this.BtnDownloadAll);
			this.SplitContainerV.Panel2.Controls.Add(this.BtnDownload);
			this.SplitContainerV.Panel2.Controls.Add(this.BtnUploadAll);
			this.SplitContainerV.Panel2.Controls.Add(this.BtnUpload);
			this.SplitContainerV.Panel2.MouseLeave += new System.EventHandler(this.ToolTip_MouseLeave);
			this.SplitContainerV.Panel2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ToolTip_MouseMove);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.ForeColor = System.Drawing.Color.FromArgb(187, 187, 187);
			this.label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.ForeColor = System.Drawing.Color.FromArgb(187, 187, 187);
			this.label1.Name = "label1";
			// 
			// BtnExtend
			// 
			this.BtnExtend.Alignment = System.Drawing.StringAlignment.Center;
			resources.ApplyResources(this.BtnExtend, "BtnExtend");
			this.BtnExtend.BackColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnExtend.BorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnExtend.BorderSize = 1;
			this.BtnExtend.Checked = false;
			this.BtnExtend.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnExtend.CheckedBorderColor = System.Drawing.Color.Empty;
			this.BtnExtend.CheckedForeColor = System.Drawing.Color.White;
			this.BtnExtend.CheckOnClick = false;
			this.BtnExtend.ForeColor = System.Drawing.Color.White;
			this.BtnExtend.LineAlignment = System.Drawing.StringAlignment.Center;
			this.BtnExtend.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
			this.BtnExtend.MouseOverForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnExtend.Name = "BtnExtend";
			this.BtnExtend.RadiusLeft = 20;
			this.BtnExtend.RadiusRight = 20;
			this.BtnExtend.ShadowWeight = 0;
			this.BtnExtend.TabStop = false;
			this.BtnExtend.Click += new System.EventHandler(this.BtnExtend_Click);
			// 
			// BtnSave
			// 
			this.BtnSave.Alignment = System.Drawing.StringAlignment.Center;
			resources.ApplyResources(this.BtnSave, "BtnSave");
			this.BtnSave.BorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnSave.BorderSize = 1;
			this.BtnSave.Checked = false;
			this.BtnSave.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnSave.CheckedBorderColor = System.Drawing.Color.Empty;
			this.BtnSave.CheckedForeColor = System.Drawing.Color.White;
			this.BtnSave.CheckOnClick = false;
			this.BtnSave.ForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnSave.LineAlignment = System.Drawing.StringAlignment.Center;
			this.BtnSave.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
			this.BtnSave.MouseOverForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnSave.Name = "BtnSave";
			this.BtnSave.RadiusLeft = 15;
			this.BtnSave.RadiusRight = 15;
			this.BtnSave.ShadowWeight = 0;
			this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
			// 
			// BtnLoad
			// 
			this.BtnLoad.Alignment = System.Drawing.StringAlignment.Center;
			resources.ApplyResources(this.BtnLoad, "BtnLoad");
			this.BtnLoad.BorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnLoad.BorderSize = 1;
			this.BtnLoad.Checked = false;
			this.BtnLoad.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnLoad.CheckedBorderColor = System.Drawing.Color.Empty;
			this.BtnLoad.CheckedForeColor = System.Drawing.Color.White;
			this.BtnLoad.CheckOnClick = false;
			this.BtnLoad.ForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnLoad.LineAlignment = System.Drawing.StringAlignment.Center;
			this.BtnLoad.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
			this.BtnLoad.MouseOverForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnLoad.Name = "BtnLoad";
			this.BtnLoad.RadiusLeft = 15;
			this.BtnLoad.RadiusRight = 15;
			this.BtnLoad.ShadowWeight = 0;
			this.BtnLoad.Click += new System.EventHandler(this.BtnLoad_Click);
			// 
			// BtnDownloadAll
			// 
			this.BtnDownloadAll.Alignment = System.Drawing.StringAlignment.Center;
			resources.ApplyResources(this.BtnDownloadAll, "BtnDownloadAll");
			this.BtnDownloadAll.BorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnDownloadAll.BorderSize = 1;
			this.BtnDownloadAll.Checked = false;
			this.BtnDownloadAll.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnDownloadAll.CheckedBorderColor = System.Drawing.Color.Empty;
			this.BtnDownloadAll.CheckedForeColor = System.Drawing.Color.White;
			this.BtnDownloadAll.CheckOnClick = false;
			this.BtnDownloadAll.ForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnDownloadAll.LineAlignment = System.Drawing.StringAlignment.Center;
			this.BtnDownloadAll.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
			this.BtnDownloadAll.MouseOverForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnDownloadAll.Name = "BtnDownloadAll";
			this.BtnDownloadAll.RadiusLeft = 20;
			this.BtnDownloadAll.RadiusRight = 20;
			this.BtnDownloadAll.ShadowWeight = 0;
			this.BtnDownloadAll.Click += new System.EventHandler(this.BtnDownloadAll_Click);
			// 
			// BtnDownload
			// 
			this.BtnDownload.Alignment = System.Drawing.StringAlignment.Center;
			resources.ApplyResources(this.BtnDownload, "BtnDownload");
			this.BtnDownload.BorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnDownload.BorderSize = 1;
			this.BtnDownload.Checked = false;
			this.BtnDownload.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnDownload.CheckedBorderColor = System.Drawing.Color.Empty;
			this.BtnDownload.CheckedForeColor = System.Drawing.Color.White;
			this.BtnDownload.CheckOnClick = false;
			this.BtnDownload.ForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnDownload.LineAlignment = System.Drawing.StringAlignment.Center;
			this.BtnDownload.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
			this.BtnDownload.MouseOverForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnDownload.Name = "BtnDownload";
			this.BtnDownload.RadiusLeft = 15;
			this.BtnDownload.RadiusRight = 15;
			this.BtnDownload.ShadowWeight = 0;
			this.BtnDownload.Click += new System.EventHandler(this.BtnDownload_Click);
			// 
			// BtnUploadAll
			// 
			this.BtnUploadAll.Alignment = System.Drawing.StringAlignment.Center;
			resources.ApplyResources(this.BtnUploadAll, "BtnUploadAll");
			this.BtnUploadAll.BorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnUploadAll.BorderSize = 1;
			this.BtnUploadAll.Checked = false;
			this.BtnUploadAll.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnUploadAll.CheckedBorderColor = System.Drawing.Color.Empty;
			this.BtnUploadAll.CheckedForeColor = System.Drawing.Color.White;
			this.BtnUploadAll.CheckOnClick = false;
			this.BtnUploadAll.ForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnUploadAll.LineAlignment = System.Drawing.StringAlignment.Center;
			this.BtnUploadAll.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
			this.BtnUploadAll.MouseOverForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnUploadAll.Name = "BtnUploadAll";
			this.BtnUploadAll.RadiusLeft = 20;
			this.BtnUploadAll.RadiusRight = 20;
			this.BtnUploadAll.ShadowWeight = 0;
			this.BtnUploadAll.Click += new System.EventHandler(this.BtnUploadAll_Click);
			// 
			// BtnUpload
			// 
			this.BtnUpload.Alignment = System.Drawing.StringAlignment.Center;
			resources.ApplyResources(this.BtnUpload, "BtnUpload");
			this.BtnUpload.BorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnUpload.BorderSize = 1;
			this.BtnUpload.Checked = false;
			this.BtnUpload.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnUpload.CheckedBorderColor = System.Drawing.Color.Empty;
			this.BtnUpload.CheckedForeColor = System.Drawing.Color.White;
			this.BtnUpload.CheckOnClick = false;
			this.BtnUpload.ForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnUpload.LineAlignment = System.Drawing.StringAlignment.Center;
			this.BtnUpload.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
			this.BtnUpload.MouseOverForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
			this.BtnUpload.Name = "BtnUpload";
			this.BtnUpload.RadiusLeft = 15;
			this.BtnUpload.RadiusRight = 15;
			this.BtnUpload.ShadowWeight = 0;
			this.BtnUpload.Click += new System.EventHandler(this.BtnUpload_Click);
			// 
			// DlgMain
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.SplitContainerV);
			this.Name = "DlgMain";
			this.ShowIcon = false;
			this.SplitConteinerH.Panel1.ResumeLayout(false);
			this.SplitConteinerH.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SplitConteinerH)).EndInit();
			this.SplitConteinerH.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.SplitContainerV.Panel1.ResumeLayout(false);
			this.SplitContainerV.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SplitContainerV)).EndInit();
			this.SplitContainerV.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private ActController2.Ctrl.ControlEllipse BtnUpload;
		private ActController2.Ctrl.ControlEllipse BtnUploadAll;
		private ActController2.Ctrl.ControlEllipse BtnDownload;
		private ActController2.Ctrl.ControlEllipse BtnDownloadAll;
		private ActController2.Ctrl.ControlEllipse BtnLoad;
		private ActController2.Ctrl.ControlEllipse BtnSave;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.SplitContainer SplitConteinerH;
		private ActController2.Ctrl.ColorTabPages ParameterTabCtrl;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RichTextBox TextInfo;
		private System.Windows.Forms.SplitContainer SplitContainerV;
		private ActController2.Ctrl.ControlEllipse BtnExtend;
	}
}
