using System.ComponentModel;
using ActController2.Ctrl;
using CommsTest.Ctrl;

namespace CommsTest.Dlg
{
    partial class DlgMain
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.SplitContainer SplitMainV;
        private System.Windows.Forms.SplitContainer SplitGridV;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private System.Windows.Forms.RichTextBox TextLog;
        private ControlEllipse BtnClear;
        private ControlEllipse BtnNew;
        private ControlEllipse BtnSet;
        private ControlEllipse BtnDel;
        private ControlEllipse BtnLoad;
        private ControlEllipse BtnSave;
        public CommsTestTreeView TreeCmdList;
        private ControlEllipse BtnDuplicate;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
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
        /// このメソッドの内容をコード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(DlgMain));
            this.SplitMainV = new System.Windows.Forms.SplitContainer();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.BtnDuplicate = new ControlEllipse();
            this.BtnNew = new ControlEllipse();
            this.BtnSet = new ControlEllipse();
            this.BtnDel = new ControlEllipse();
            this.BtnLoad = new ControlEllipse();
            this.BtnSave = new ControlEllipse();
            this.SplitGridV = new System.Windows.Forms.SplitContainer();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.TextLog = new System.Windows.Forms.RichTextBox();
            this.BtnClear = new ControlEllipse();
            this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TreeCmdList = new CommsTest.Ctrl.CommsTestTreeView();
            ((System.ComponentModel.ISupportInitialize)(this.SplitMainV)).BeginInit();
            this.SplitMainV.Panel1.SuspendLayout();
            this.SplitMainV.Panel2.SuspendLayout();
            this.SplitMainV.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SplitGridV)).BeginInit();
            this.SplitGridV.Panel2.SuspendLayout();
            this.SplitGridV.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // SplitMainV
            // 
            this.SplitMainV.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.SplitMainV, "SplitMainV");
            this.SplitMainV.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.SplitMainV.Name = "SplitMainV";
            // 
            // SplitMainV.Panel1
            // 
            resources.ApplyResources(this.SplitMainV.Panel1, "SplitMainV.Panel1");
            this.SplitMainV.Panel1.BackColor = System.Drawing.Color.White;
            this.SplitMainV.Panel1.Controls.Add(this.label1);
            this.SplitMainV.Panel1.Controls.Add(this.panel2);
            this.SplitMainV.Panel1.Controls.Add(this.BtnDuplicate);
            this.SplitMainV.Panel1.Controls.Add(this.BtnNew);
            this.SplitMainV.Panel1.Controls.Add(this.BtnSet);
            this.SplitMainV.Panel1.Controls.Add(this.BtnDel);
            this.SplitMainV.Panel1.Controls.Add(this.BtnLoad);
            this.SplitMainV.Panel1.Controls.Add(this.BtnSave);
            // 
            // SplitMainV.Panel2
            // 
            this.SplitMainV.Panel2.Controls.Add(this.SplitGridV);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.label1.Name = "label1";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Controls.Add(this.TreeCmdList);
            this.panel2.Name = "panel2";
            // 
            // BtnDuplicate
            // 
            this.BtnDuplicate.Alignment = System.Drawing.StringAlignment.Center;
            resources.ApplyResources(this.BtnDuplicate, "BtnDuplicate");
            this.BtnDuplicate.BorderColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.BtnDuplicate.BorderSize = 1;
            this.BtnDuplicate.Checked = false;
            this.BtnDuplicate.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnDuplicate.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnDuplicate.CheckedForeColor = System.Drawing.Color.White;
            this.BtnDuplicate.CheckOnClick = false;
            this.BtnDuplicate.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnDuplicate.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnDuplicate.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
            this.BtnDuplicate.MouseOverForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnDuplicate.Name = "BtnDuplicate";
            this.BtnDuplicate.RadiusLeft = 5;
            this.BtnDuplicate.RadiusRight = 5;
            this.BtnDuplicate.ShadowWeight = 0;
            this.BtnDuplicate.Click += new System.EventHandler(this.BtnDuplicate_Click);
            // 
            // BtnNew
            // 
            this.BtnNew.Alignment = System.Drawing.StringAlignment.Center;
            resources.ApplyResources(this.BtnNew, "BtnNew");
            this.BtnNew.BorderColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.BtnNew.BorderSize = 1;
            this.BtnNew.Checked = false;
            this.BtnNew.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnNew.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnNew.CheckedForeColor = System.Drawing.Color.White;
            this.BtnNew.CheckOnClick = false;
            this.BtnNew.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnNew.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnNew.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
            this.BtnNew.MouseOverForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnNew.Name = "BtnNew";
            this.BtnNew.RadiusLeft = 5;
            this.BtnNew.RadiusRight = 5;
            this.BtnNew.ShadowWeight = 0;
            this.BtnNew.Click += new System.EventHandler(this.BtnNew_Click);
            // 
            // BtnSet
            // 
            this.BtnSet.Alignment = System.Drawing.StringAlignment.Near;
            resources.ApplyResources(this.BtnSet, "BtnSet");
            this.BtnSet.BorderColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.BtnSet.BorderSize = 1;
            this.BtnSet.Checked = false;
            this.BtnSet.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnSet.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnSet.CheckedForeColor = System.Drawing.Color.White;
            this.BtnSet.CheckOnClick = false;
            this.BtnSet.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnSet.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnSet.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
            this.BtnSet.MouseOverForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnSet.Name = "BtnSet";
            this.BtnSet.RadiusLeft = 5;
            this.BtnSet.RadiusRight = 5;
            this.BtnSet.ShadowWeight = 0;
            this.BtnSet.Click += new System.EventHandler(this.BtnSet_Click);
            // 
            // BtnDel
            // 
            this.BtnDel.Alignment = System.Drawing.StringAlignment.Far;
            resources.ApplyResources(this.BtnDel, "BtnDel");
            this.BtnDel.BorderColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.BtnDel.BorderSize = 1;
            this.BtnDel.Checked = false;
            this.BtnDel.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnDel.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnDel.CheckedForeColor = System.Drawing.Color.White;
            this.BtnDel.CheckOnClick = false;
            this.BtnDel.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnDel.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnDel.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
            this.BtnDel.MouseOverForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnDel.Name = "BtnDel";
            this.BtnDel.RadiusLeft = 5;
            this.BtnDel.RadiusRight = 5;
            this.BtnDel.ShadowWeight = 0;
            this.BtnDel.Click += new System.EventHandler(this.BtnDel_Click);
            // 
            // BtnLoad
            // 
            this.BtnLoad.Alignment = System.Drawing.StringAlignment.Center;
            resources.ApplyResources(this.BtnLoad, "BtnLoad");
            this.BtnLoad.BorderColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.BtnLoad.BorderSize = 1;
            this.BtnLoad.Checked = false;
            this.BtnLoad.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnLoad.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnLoad.CheckedForeColor = System.Drawing.Color.White;
            this.BtnLoad.CheckOnClick = false;
            this.BtnLoad.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnLoad.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnLoad.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
            this.BtnLoad.MouseOverForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnLoad.Name = "BtnLoad";
            this.BtnLoad.RadiusLeft = 15;
            this.BtnLoad.RadiusRight = 15;
            this.BtnLoad.ShadowWeight = 0;
            this.BtnLoad.Click += new System.EventHandler(this.BtnLoad_Click);
            // 
            // BtnSave
            // 
            this.BtnSave.Alignment = System.Drawing.StringAlignment.Center;
            resources.ApplyResources(this.BtnSave, "BtnSave");
            this.BtnSave.BorderColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.BtnSave.BorderSize = 1;
            this.BtnSave.Checked = false;
            this.BtnSave.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnSave.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnSave.CheckedForeColor = System.Drawing.Color.White;
            this.BtnSave.CheckOnClick = false;
            this.BtnSave.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnSave.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnSave.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
            this.BtnSave.MouseOverForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.RadiusLeft = 15;
            this.BtnSave.RadiusRight = 15;
            this.BtnSave.ShadowWeight = 0;
            this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // SplitGridV
            // 
            this.SplitGridV.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.SplitGridV, "SplitGridV");
            this.SplitGridV.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.SplitGridV.Name = "SplitGridV";
            // 
            // SplitGridV.Panel1
            // 
            this.SplitGridV.Panel1.BackColor = System.Drawing.Color.White;
            // 
            // SplitGridV.Panel2
            // 
            this.SplitGridV.Panel2.BackColor = System.Drawing.Color.White;
            this.SplitGridV.Panel2.Controls.Add(this.label2);
            this.SplitGridV.Panel2.Controls.Add(this.panel1);
            this.SplitGridV.Panel2.Controls.Add(this.BtnClear);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.label2.Name = "label2";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.TextLog);
            this.panel1.Name = "panel1";
            // 
            // TextLog
            // 
            resources.ApplyResources(this.TextLog, "TextLog");
            this.TextLog.BackColor = System.Drawing.Color.White;
            this.TextLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextLog.Cursor = System.Windows.Forms.Cursors.Default;
            this.TextLog.ForeColor = System.Drawing.Color.Green;
            this.TextLog.Name = "TextLog";
            this.TextLog.ReadOnly = true;
            this.TextLog.ShowSelectionMargin = true;
            this.TextLog.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TextLog_MouseDown);
            // 
            // BtnClear
            // 
            this.BtnClear.Alignment = System.Drawing.StringAlignment.Center;
            resources.ApplyResources(this.BtnClear, "BtnClear");
            this.BtnClear.BackColor = System.Drawing.Color.FromArgb(232, 82, 152);
            this.BtnClear.BorderColor = System.Drawing.Color.FromArgb(232, 82, 152);
            this.BtnClear.BorderSize = 1;
            this.BtnClear.Checked = false;
            this.BtnClear.CheckedBackColor = System.Drawing.Color.FromArgb(253, 238, 245);
            this.BtnClear.CheckedBorderColor = System.Drawing.Color.FromArgb(232, 82, 152);
            this.BtnClear.CheckedForeColor = System.Drawing.Color.FromArgb(232, 82, 152);
            this.BtnClear.CheckOnClick = false;
            this.BtnClear.ForeColor = System.Drawing.Color.White;
            this.BtnClear.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnClear.MouseOverBackColor = System.Drawing.Color.FromArgb(253, 238, 245);
            this.BtnClear.MouseOverForeColor = System.Drawing.Color.FromArgb(232, 82, 152);
            this.BtnClear.Name = "BtnClear";
            this.BtnClear.RadiusLeft = 15;
            this.BtnClear.RadiusRight = 15;
            this.BtnClear.ShadowWeight = 0;
            this.BtnClear.Click += new System.EventHandler(this.BtnClear_Click);
            // 
            // dataGridViewTextBoxColumn9
            // 
            this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            // 
            // TreeCmdList
            // 
            resources.ApplyResources(this.TreeCmdList, "TreeCmdList");
            this.TreeCmdList.AllowDrop = true;
            this.TreeCmdList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TreeCmdList.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.TreeCmdList.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.TreeCmdList.HideSelection = false;
            this.TreeCmdList.Name = "TreeCmdList";
            this.TreeCmdList.ShowLines = false;
            this.TreeCmdList.Sorted = true;
            this.TreeCmdList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeCmdList_AfterSelect);
            // 
            // DlgMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.SplitMainV);
            this.Name = "DlgMain";
            this.ShowIcon = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DlgMain_FormClosed);
            this.SplitMainV.Panel1.ResumeLayout(false);
            this.SplitMainV.Panel1.PerformLayout();
            this.SplitMainV.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SplitMainV)).EndInit();
            this.SplitMainV.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.SplitGridV.Panel2.ResumeLayout(false);
            this.SplitGridV.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SplitGridV)).EndInit();
            this.SplitGridV.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
