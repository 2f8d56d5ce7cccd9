/*
 * Shows one grid row per slave and turns clicks into calls on the delegates the host assigns,
 * while the host pushes availability, status and model names back through the public setters.
 * Slave ids are 1-based, and row index = id − 1. Every accessor checks the index against the
 * RowCount property rather than the grid's own row count, so CreateList (or RowCount calls to
 * AddRow) must run after RowCount and LedColorList are set. The needUpdate flag is shared by the
 * bulk setters and the per-row setters, so that a batch repaints once instead of once per row.
 */
using ActController2.Serial;
using ActController2.Serial.Protocol;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ActController2.Ctrl
{
    public partial class SlaveManageDataGridView : UserControl
    {
        /// <summary>
        /// The numeric value of each member is used directly as a column index. The order must
        /// match the order of the columns added to the grid: check box, status label, id, model
        /// name, button.
        /// </summary>
        private enum GridCol
        {
            IsAvailableSlave,
            Status,
            SlaveId,
            ModelName,
            ConnectButton
        }

        /// <summary>
        /// Indexed by (int)SlaveInfo.SlaveStatus in AddRow and SetSlaveStatus. It must be assigned
        /// before rows are created and must hold an entry for every status value used.
        /// </summary>
        public Color[] LedColorList { get; set; }

        public delegate SerialProtocol.SerialErrorCode ClickConnect(uint slaveId);
        public delegate SerialProtocol.SerialErrorCode ClickDisConnect(uint slaveId);
        public delegate SerialProtocol.SerialErrorCode CheckAvailableSlaveId(uint slaveId,bool isCheck);

        /// <summary>
        /// Invoked with ?. in CellClick, so it may be left unassigned, and its returned error code
        /// is not looked at.
        /// </summary>
        public ClickConnect OnClickConnect;
        /// <summary>
        /// Invoked without a null check when a connected row's button is clicked; the row only
        /// switches to disconnected if this returns Success.
        /// </summary>
        public ClickDisConnect OnClickDisConnect;

        /// <summary>
        /// Invoked without a null check on every click in the check box column; it receives the
        /// toggled value, not the value currently shown.
        /// </summary>
        public CheckAvailableSlaveId OnCheckAvailableSlaveId;

        /// <summary>
        /// While false, SetSlaveStatus and EnableConnectButton skip their grid Refresh, so bulk
        /// operations can update many rows and repaint once.
        /// </summary>
        private bool needUpdate = true;

        /* 表示数設定 */
        public int RowCount { get; set; }

        /* ツールチップ表示/非表示設定 */
        private bool visibleToolTip;
        public bool VisibleToolTip
        {
            get => visibleToolTip;
            set
            {
                visibleToolTip = value;
                SlaveDataGridView.ShowCellToolTips = value;
            }
        }

        public SlaveManageDataGridView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// スレーブリストの作成
        /// </summary>
        public void CreateList()
        {
            // Rebuilds from scratch, so ids stay 1..RowCount even if CreateList is called again.
            SlaveDataGridView.Rows.Clear();
            for (int i = 0; i < RowCount; i++)
                AddRow();
        }

        public void AddRow()
        {
            DataGridViewRow row = new DataGridViewRow();
            row.CreateCells(SlaveDataGridView);

            ((DataGridViewWithColorCheckBoxCell) row.Cells[(int) GridCol.IsAvailableSlave]).Value = false;
            ((DataGridViewWithStatusLabelCell) row.Cells[(int) GridCol.Status]).Value = "";
            ((DataGridViewWithStatusLabelCell) row.Cells[(int) GridCol.Status]).BackColor = LedColorList[(int)SlaveInfo.SlaveStatus.Disconnected];
            // Read before the row is added, so the first row gets 1, the second 2, and so on,
            // matching slaveId = index + 1.
            row.Cells[(int) GridCol.SlaveId].Value = SlaveDataGridView.RowCount + 1;
            row.Cells[(int) GridCol.ModelName].Value = "";
            ((DataGridViewWithStatusButtonCell)row.Cells[(int)GridCol.ConnectButton]).Enabled = false;
            ((DataGridViewWithStatusButtonCell) row.Cells[(int) GridCol.ConnectButton]).CurrentSlaveStatus = SlaveInfo.SlaveStatus.Disconnected;
            SlaveDataGridView.Rows.Add(row);
            // Mono's button cell reads its grid when its value is set, so it is set once the row
            // is in the grid.
            ((DataGridViewWithStatusButtonCell) row.Cells[(int) GridCol.ConnectButton]).Value = "";
        }

        /// <summary>
        /// Rows 1..RowCount−1 are updated with refresh suppressed. The last row is updated after
        /// needUpdate is restored, so any refresh reached from its value change can run. With
        /// RowCount 0 the loop is skipped, and id 0 is rejected by the range check.
        /// </summary>
        public void SetSlavesAvailable(bool available)
        {
            needUpdate = false;
            for (uint slaveId = 1; slaveId < RowCount; slaveId++)
            {
                SetSlaveAvailable(slaveId, available);
            }
            needUpdate = true;
            SetSlaveAvailable((uint)RowCount, available);
        }

        public void SetSlaveAvailable(uint slaveId, bool available)
        {
            // Ids outside 1..RowCount, including 0 (which becomes −1 here), are silently ignored.
            int i = (int) slaveId - 1;
            if (i >= 0 && RowCount > i)
            {
                ((DataGridViewWithColorCheckBoxCell) SlaveDataGridView.Rows[i].Cells[(int) GridCol.IsAvailableSlave]).Value = available;
                ((DataGridViewWithStatusButtonCell) SlaveDataGridView.Rows[i].Cells[(int) GridCol.ConnectButton]).Enabled = available;
            }
        }

        public bool GetSlaveAvailable(uint slaveId)
        {
            int i = (int) slaveId - 1;
            // The cell value is parsed through its string form; a null value counts as "false".
            // Out-of-range ids also report false.
            if (i >= 0 && RowCount > i)
                return Convert.ToBoolean(
                    ((DataGridViewWithColorCheckBoxCell) SlaveDataGridView.Rows[i].Cells[(int) GridCol.IsAvailableSlave]).Value?.ToString() ?? "false");

            return false;
        }

        private void ClearSlaveName(uint slaveId)
        {
            SetSlaveName(slaveId,"");
        }

        private void SetSlaveName(uint slaveId, string name)
        {
            int i = (int)slaveId - 1;
            if (i >= 0 && RowCount > i)
            {
                SlaveDataGridView.Rows[i].Cells[(int)GridCol.ModelName].Value = name;
            }
        }

        /// <summary>
        /// スレーブ通信ステータスの設定
        /// </summary>
        /// <param name="slaveId">スレーブID</param>
        /// <param name="status">スレーブ状態</param>
        public void SetSlaveStatus(uint slaveId,SlaveInfo.SlaveStatus status)
        {
            // An id of 3 maps to row 2; the status both colours the label cell and is stored on
            // the button cell, where GetSlaveStatus reads it back.
            int i = (int)slaveId - 1;
            if (i >= 0 && RowCount > i)
            {
                ((DataGridViewWithStatusLabelCell)SlaveDataGridView.Rows[i].Cells[(int)GridCol.Status]).BackColor = LedColorList[(int) status];
                ((DataGridViewWithStatusButtonCell)SlaveDataGridView.Rows[i].Cells[(int)GridCol.ConnectButton]).CurrentSlaveStatus = status;
                if (needUpdate)
                {
                    SlaveDataGridView.Refresh();
                }
            }
        }

        /// <summary>
        /// 指定のスレーブ選択状態に応じて、接続ボタンの活性/非活性を設定する
        /// </summary>
        /// <param name="slaveId">スレーブID</param>
        /// <param name="enable">活性:true, 非活性:false</param>
        public void EnableConnectButton(uint slaveId, bool enable)
        {
            int i = (int)slaveId - 1;
            if (i >= 0 && RowCount > i)
            {
                ((DataGridViewWithStatusButtonCell)SlaveDataGridView.Rows[i].Cells[(int)GridCol.ConnectButton]).Enabled =  enable;
                // Disabling a row's button also resets it: the status becomes Disconnected and the
                // model name is cleared. This is how unchecking a slave wipes its row.
                if (!enable)
                {
                    SetSlaveStatus(slaveId, SlaveInfo.SlaveStatus.Disconnected);
                    ClearSlaveName(slaveId);
                }
                else
                {
                    if (needUpdate)
                    {
                        SlaveDataGridView.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// 指定スレーブの接続ボタン状態を取得する
        /// </summary>
        /// <param name="slaveId">スレーブID</param>
        /// <returns>接続ボタン状態</returns>
        private SlaveInfo.SlaveStatus GetSlaveStatus(uint slaveId)
        {
            int i = (int)slaveId - 1;
            if (i >= 0 && RowCount > i)
                return ((DataGridViewWithStatusButtonCell)SlaveDataGridView.Rows[i].Cells[(int)GridCol.ConnectButton]).CurrentSlaveStatus;

            return SlaveInfo.SlaveStatus.Disconnected;
        }

        public void SetSlaveInfo(uint slaveId,string slaveName)
        {
            // Marks the slave selected first, then shows it as Connected with its name.
            SetSlaveAvailable(slaveId,true);
            SetSlaveConnect(slaveId,slaveName);
        }

        public void ClearSlaveInfos()
        {
            for (uint i = 1; i <= RowCount; i++)
                ClearSlaveInfo(i);
        }

        public void SetSlavesDisconnect()
        {
            // Refresh is suppressed per row and done once after all rows are reset; needUpdate is
            // restored only afterwards.
            needUpdate = false;
            for (uint i = 1; i <= RowCount; i++)
            {
                SetSlaveDisconnect(i);
            }
            SlaveDataGridView.Refresh();
            needUpdate = true;
        }

        public void ClearSlaveInfo(uint slaveId)
        {
            // Leaves the row unchecked, with the button disabled, status Disconnected and no model
            // name.
            SetSlaveAvailable(slaveId,false);
            SetSlaveDisconnect(slaveId);
        }

        public void SetSlaveConnect(uint slaveId,string slaveName)
        {
            SetSlaveStatus(slaveId, SlaveInfo.SlaveStatus.Connected);
            SetSlaveName(slaveId,slaveName);
        }

        private void SetSlaveDisconnect(uint slaveId)
        {
            SetSlaveStatus(slaveId, SlaveInfo.SlaveStatus.Disconnected);
            ClearSlaveName(slaveId);
        }

        public void SetSlaveNoResponse(uint slaveId)
        {
            SetSlaveStatus(slaveId, SlaveInfo.SlaveStatus.NoResponse);
            ClearSlaveName(slaveId);
        }

        private void SlaveDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // ヘッダー以外なら
            if (e.RowIndex >= 0)
            {
                // Header clicks have RowIndex −1 and are filtered out above; row 0 becomes slave
                // 1.
                uint slaveId = (uint)(e.RowIndex + 1);
                // 選択列ならスレーブの選択状態変更
                if (e.ColumnIndex == (int)GridCol.IsAvailableSlave)
                {
                    OnCheckAvailableSlaveId.Invoke(slaveId,!GetSlaveAvailable(slaveId));
                }
                // 接続列ならスレーブの接続/切断処理
                else if (e.ColumnIndex == (int)GridCol.ConnectButton)
                {
                    // Clicks on the button of an unselected slave do nothing.
                    if (GetSlaveAvailable(slaveId))
                    {
                        if (GetSlaveStatus(slaveId) == SlaveInfo.SlaveStatus.Connected)
                        {
                            // The row is shown as disconnected only when the disconnect callback
                            // reports Success.
                            if (OnClickDisConnect.Invoke(slaveId) == SerialProtocol.SerialErrorCode.Success)
                            {
                                SetSlaveDisconnect(slaveId);
                            }
                        }
                        else
                        {
                            // The button is disabled (which also shows the row as Disconnected and
                            // clears its name) for the length of the callback, and re-enabled
                            // afterwards whatever the callback returns.
                            EnableConnectButton(slaveId, false);
                            OnClickConnect?.Invoke(slaveId);
                            EnableConnectButton(slaveId, true);
                        }
                    }
                }
            }
        }

        private void SlaveDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                uint slaveId = (uint)(e.RowIndex + 1);
                // Keeps the button's enabled state in step with the check box; unchecking thereby
                // also resets status and name through EnableConnectButton.
                if (e.ColumnIndex == (int)GridCol.IsAvailableSlave)
                {
                    EnableConnectButton(slaveId, GetSlaveAvailable(slaveId));
                }
                
            }
        }

        private void SlaveDataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Commits the check box edit at once, so CellValueChanged fires on the click itself
            // rather than when the cell loses focus.
            if (SlaveDataGridView.IsCurrentCellDirty)
            {
                SlaveDataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void SlaveDataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // 選択ヘッダーを右クリックしたらメニュー表示
            if (e.ColumnIndex == (int)GridCol.IsAvailableSlave && e.RowIndex < 0 && e.Button == MouseButtons.Right)
                contextMenuStrip1.Show(this, e.X, e.Y);
        }
        
        /// <summary>
        /// 「すべてチェック」「すべてチェックを外す」
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ContextMenuStrip1_Click(object sender, EventArgs e)
        {
            // Toggles all rows: if every row is selected (e.g. 8 of 8), all are cleared; otherwise
            // (e.g. 5 of 8) all are selected.
            SetSlavesAvailable(!(GetAvailableSlaveList().Count == RowCount));
        }

        /// <summary>
        /// スレーブ選択リスト取得
        /// </summary>
        /// <returns>スレーブ選択リスト</returns>
        public List<uint> GetAvailableSlaveList()
        {
            // Returns ids in ascending order; an empty list when nothing is selected or RowCount
            // is 0.
            List<uint> availableList = new List<uint>(RowCount);
            for (uint i = 1; i <= RowCount; i++)
                if (GetSlaveAvailable(i)) availableList.Add(i);

            return availableList;
        }

        private void SlaveDataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Cancels the data error event, so errors from cell values are swallowed instead of
            // being raised further.
            e.Cancel = true;
        }

        private void SlaveDataGridView_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Repaints the whole control, not only the grid, after a column resize.
            Refresh();
        }

        /// <summary>
        /// Holds the style object last seen, not a copy of it. Once it is the current object, its
        /// Font always equals the current Font, so the block below runs only on the first change or
        /// when a different style object is assigned.
        /// </summary>
        private DataGridViewCellStyle _oldColumnHeadersDefaultCellStyle;

        private void SlaveDataGridView_ColumnHeadersDefaultCellStyleChanged(object sender, EventArgs e)
        {
            DataGridViewCellStyle defaultCellStyle =
                SlaveDataGridView.ColumnHeadersDefaultCellStyle;
            if (_oldColumnHeadersDefaultCellStyle == null ||
                _oldColumnHeadersDefaultCellStyle.Font != defaultCellStyle.Font)
            {
                // Clearing the font and putting the same font back makes the header style re-apply
                // it.
                Font oldFont = defaultCellStyle.Font;
                defaultCellStyle.Font = null;
                defaultCellStyle.Font = oldFont;
            }
            _oldColumnHeadersDefaultCellStyle = defaultCellStyle;
        }
    }
}
