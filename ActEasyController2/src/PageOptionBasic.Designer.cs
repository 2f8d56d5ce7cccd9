namespace ActEasyController2.Dlg
{
    partial class PageOptionBasic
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageOptionBasic));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.PanelHint = new System.Windows.Forms.Panel();
            this.ChkHint = new ActController2.Ctrl.ColorCheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.PanelLang = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CmbLanguage = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.PanelUnit = new System.Windows.Forms.Panel();
            this.RadioInch = new ActController2.Ctrl.ColorRadioButton();
            this.RadioMm = new ActController2.Ctrl.ColorRadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.PanelItem = new System.Windows.Forms.Panel();
            this.Panel = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.PanelHint.SuspendLayout();
            this.PanelLang.SuspendLayout();
            this.panel1.SuspendLayout();
            this.PanelUnit.SuspendLayout();
            this.PanelItem.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.PanelHint, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.PanelLang, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.PanelUnit, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.PanelItem, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // PanelHint
            // 
            this.PanelHint.Controls.Add(this.ChkHint);
            this.PanelHint.Controls.Add(this.label4);
            resources.ApplyResources(this.PanelHint, "PanelHint");
            this.PanelHint.Name = "PanelHint";
            // 
            // ChkHint
            // 
            resources.ApplyResources(this.ChkHint, "ChkHint");
            this.ChkHint.Checked = true;
            this.ChkHint.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChkHint.FlatAppearance.BorderSize = 0;
            this.ChkHint.Name = "ChkHint";
            this.ChkHint.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.FromArgb(119, 119, 119);
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Name = "label4";
            // 
            // PanelLang
            // 
            this.PanelLang.Controls.Add(this.panel1);
            this.PanelLang.Controls.Add(this.label3);
            resources.ApplyResources(this.PanelLang, "PanelLang");
            this.PanelLang.Name = "PanelLang";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(220, 221, 221);
            this.panel1.Controls.Add(this.CmbLanguage);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // CmbLanguage
            // 
            resources.ApplyResources(this.CmbLanguage, "CmbLanguage");
            this.CmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbLanguage.FormattingEnabled = true;
            this.CmbLanguage.Name = "CmbLanguage";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(119, 119, 119);
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Name = "label3";
            // 
            // PanelUnit
            // 
            this.PanelUnit.Controls.Add(this.RadioInch);
            this.PanelUnit.Controls.Add(this.RadioMm);
            this.PanelUnit.Controls.Add(this.label1);
            resources.ApplyResources(this.PanelUnit, "PanelUnit");
            this.PanelUnit.Name = "PanelUnit";
            // 
            // RadioInch
            // 
            resources.ApplyResources(this.RadioInch, "RadioInch");
            this.RadioInch.CheckedDiameterColor = System.Drawing.Color.FromArgb(1, 114, 190);
            this.RadioInch.Name = "RadioInch";
            this.RadioInch.UseVisualStyleBackColor = true;
            // 
            // RadioMm
            // 
            resources.ApplyResources(this.RadioMm, "RadioMm");
            this.RadioMm.Checked = true;
            this.RadioMm.CheckedDiameterColor = System.Drawing.Color.FromArgb(1, 114, 190);
            this.RadioMm.Name = "RadioMm";
            this.RadioMm.TabStop = true;
            this.RadioMm.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(119, 119, 119);
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Name = "label1";
            // 
            // PanelItem
            // 
            this.PanelItem.Controls.Add(this.Panel);
            this.PanelItem.Controls.Add(this.label2);
            resources.ApplyResources(this.PanelItem, "PanelItem");
            this.PanelItem.Name = "PanelItem";
            // 
            // Panel
            // 
            resources.ApplyResources(this.Panel, "Panel");
            this.Panel.Name = "Panel";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(119, 119, 119);
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Name = "label2";
            // 
            // PageOptionBasic
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "PageOptionBasic";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.PanelHint.ResumeLayout(false);
            this.PanelLang.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.PanelUnit.ResumeLayout(false);
            this.PanelUnit.PerformLayout();
            this.PanelItem.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel PanelUnit;
        private ActController2.Ctrl.ColorRadioButton RadioInch;
        private ActController2.Ctrl.ColorRadioButton RadioMm;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel PanelItem;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TableLayoutPanel Panel;
        private System.Windows.Forms.Panel PanelLang;
        private System.Windows.Forms.ComboBox CmbLanguage;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel PanelHint;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel1;
        public ActController2.Ctrl.ColorCheckBox ChkHint;
    }
}
