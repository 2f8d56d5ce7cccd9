namespace ActController2.Ctrl
{
    partial class SlaveManageDataGridView
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄する場合は true、破棄しない場合は false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SlaveManageDataGridView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.SlaveDataGridView = new System.Windows.Forms.DataGridView();
            this.IsSearch = new ActController2.Ctrl.DataGridViewWithColorCheckBoxColumn();
            this.State = new ActController2.Ctrl.DataGridViewWithStatusLabelColumn();
            this.SlaveId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ModelName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Button = new ActController2.Ctrl.DataGridViewWithStatusButtonColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemSelAll = new ActController2.Ctrl.ColorToolStripMenuItem();
            this.dataGridViewWithStatusButtonColumn1 = new ActController2.Ctrl.DataGridViewWithStatusButtonColumn();
            ((System.ComponentModel.ISupportInitialize)(this.SlaveDataGridView)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // SlaveDataGridView
            // 
            this.SlaveDataGridView.AllowUserToAddRows = false;
            this.SlaveDataGridView.AllowUserToDeleteRows = false;
            this.SlaveDataGridView.AllowUserToResizeColumns = false;
            this.SlaveDataGridView.AllowUserToResizeRows = false;
            this.SlaveDataGridView.BackgroundColor = System.Drawing.Color.White;
            this.SlaveDataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 9F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.SlaveDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.SlaveDataGridView, "SlaveDataGridView");
            this.SlaveDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IsSearch,
            this.State,
            this.SlaveId,
            this.ModelName,
            this.Button});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            dataGridViewCellStyle2.NullValue = "null";
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.SlaveDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.SlaveDataGridView.EnableHeadersVisualStyles = false;
            this.SlaveDataGridView.MultiSelect = false;
            this.SlaveDataGridView.Name = "SlaveDataGridView";
            this.SlaveDataGridView.RowHeadersVisible = false;
            this.SlaveDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.SlaveDataGridView.RowTemplate.Height = 21;
            this.SlaveDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.SlaveDataGridView.ShowCellToolTips = false;
            this.SlaveDataGridView.ColumnHeadersDefaultCellStyleChanged += new System.EventHandler(this.SlaveDataGridView_ColumnHeadersDefaultCellStyleChanged);
            this.SlaveDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.SlaveDataGridView_CellClick);
            this.SlaveDataGridView.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.SlaveDataGridView_CellMouseDown);
            this.SlaveDataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.SlaveDataGridView_CellValueChanged);
            this.SlaveDataGridView.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.SlaveDataGridView_ColumnWidthChanged);
            this.SlaveDataGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this.SlaveDataGridView_CurrentCellDirtyStateChanged);
            this.SlaveDataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.SlaveDataGridView_DataError);
            // 
            // IsSearch
            // 
            this.IsSearch.FillWeight = 45F;
            resources.ApplyResources(this.IsSearch, "IsSearch");
            this.IsSearch.Name = "IsSearch";
            this.IsSearch.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // State
            // 
            dataGridViewCellStyle3.NullValue = "null";
            this.State.DefaultCellStyle = dataGridViewCellStyle3;
            this.State.FillWeight = 45F;
            resources.ApplyResources(this.State, "State");
            this.State.Name = "State";
            this.State.ReadOnly = true;
            this.State.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.State.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SlaveId
            // 
            this.SlaveId.FillWeight = 75F;
            resources.ApplyResources(this.SlaveId, "SlaveId");
            this.SlaveId.Name = "SlaveId";
            this.SlaveId.ReadOnly = true;
            this.SlaveId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ModelName
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ModelName.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.ModelName, "ModelName");
            this.ModelName.Name = "ModelName";
            this.ModelName.ReadOnly = true;
            this.ModelName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Button
            // 
            this.Button.FillWeight = 85F;
            resources.ApplyResources(this.Button, "Button");
            this.Button.Name = "Button";
            this.Button.ReadOnly = true;
            this.Button.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Button.Text = "";
            this.Button.UseColumnTextForButtonValue = true;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemSelAll});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Click += new System.EventHandler(this.ContextMenuStrip1_Click);
            // 
            // ToolStripMenuItemSelAll
            // 
            this.ToolStripMenuItemSelAll.BaseForeColor = System.Drawing.Color.Black;
            this.ToolStripMenuItemSelAll.DialogInfo = null;
            this.ToolStripMenuItemSelAll.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(248)))));
            this.ToolStripMenuItemSelAll.ForeColor = System.Drawing.Color.Black;
            this.ToolStripMenuItemSelAll.Name = "ToolStripMenuItemSelAll";
            resources.ApplyResources(this.ToolStripMenuItemSelAll, "ToolStripMenuItemSelAll");
            // 
            // dataGridViewWithStatusButtonColumn1
            // 
            resources.ApplyResources(this.dataGridViewWithStatusButtonColumn1, "dataGridViewWithStatusButtonColumn1");
            this.dataGridViewWithStatusButtonColumn1.Name = "dataGridViewWithStatusButtonColumn1";
            this.dataGridViewWithStatusButtonColumn1.ReadOnly = true;
            this.dataGridViewWithStatusButtonColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewWithStatusButtonColumn1.Text = "接続確認";
            this.dataGridViewWithStatusButtonColumn1.UseColumnTextForButtonValue = true;
            // 
            // SlaveManageDataGridView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.SlaveDataGridView);
            resources.ApplyResources(this, "$this");
            this.Name = "SlaveManageDataGridView";
            ((System.ComponentModel.ISupportInitialize)(this.SlaveDataGridView)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.DataGridView SlaveDataGridView;
        private DataGridViewWithColorCheckBoxColumn IsSearch;
        private DataGridViewWithStatusLabelColumn State;
        private System.Windows.Forms.DataGridViewTextBoxColumn SlaveId;
        private System.Windows.Forms.DataGridViewTextBoxColumn ModelName;
        private DataGridViewWithStatusButtonColumn Button;
        private DataGridViewWithStatusButtonColumn dataGridViewWithStatusButtonColumn1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private ColorToolStripMenuItem ToolStripMenuItemSelAll;
    }
}
