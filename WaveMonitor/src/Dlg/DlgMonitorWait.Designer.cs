namespace WaveMonitor.Dlg
{
    partial class DlgMonitorWait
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

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgMonitorWait));
            this.TextWaitMessage = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // TextWaitMessage
            // 
            resources.ApplyResources(this.TextWaitMessage, "TextWaitMessage");
            this.TextWaitMessage.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.TextWaitMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextWaitMessage.ForeColor = System.Drawing.Color.Silver;
            this.TextWaitMessage.Name = "TextWaitMessage";
            this.TextWaitMessage.ReadOnly = true;
            this.TextWaitMessage.TabStop = false;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::WaveMonitor.Properties.Resources.JXC_roading;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // DlgMonitorWait
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.TextWaitMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "DlgMonitorWait";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeChanged += new System.EventHandler(this.DlgMonitorWait_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox TextWaitMessage;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
