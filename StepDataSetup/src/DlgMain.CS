using ActController2.Calveto;
using ActController2.Ctrl;
using ActController2.Plugin;
using ActController2.Serial.Protocol;
using JXCController;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace StepDataSetup.Dlg
{
    public partial class DlgMain : PluginMainDialog
    {
        protected StepDataDefine StepDataList;

        private DataGridViewPrinter dataGridViewPrinter;

        private bool isWaitExecDone;

        public string FileVersion => StepDataList.FileVersion;

        private readonly StepDatabaseDriver StepDriver = new StepDatabaseDriver
        {
            DataBaseFilePath = "Sys\\StepDefine.sqlite"
        };

        public DlgMain(IMain parent)
            : base(parent)
        {
            InitializeComponent();
            InitToolTip();
            InitDataGridView();
        }

        protected override void InitToolTip()
        {
            ToolTip.SetToolTip(BtnCopy, Properties.Resources.ToolTipBtnCopy);
            ToolTip.SetToolTip(BtnCut, Properties.Resources.ToolTipBtnCut);
            ToolTip.SetToolTip(BtnClear, Properties.Resources.ToolTipBtnClear);
            ToolTip.SetToolTip(BtnDownload, Properties.Resources.ToolTipBtnDownload);
            ToolTip.SetToolTip(BtnGetPos, Properties.Resources.ToolTipBtnGetPosn);
            ToolTip.SetToolTip(BtnLoad, Properties.Resources.ToolTipBtnLoad);
            ToolTip.SetToolTip(BtnPaste, Properties.Resources.ToolTipBtnPaste);
            ToolTip.SetToolTip(BtnRedo, Properties.Resources.ToolTipBtnRedo);
            ToolTip.SetToolTip(BtnSave, Properties.Resources.ToolTipBtnSave);
            ToolTip.SetToolTip(BtnUndo, Properties.Resources.ToolTipBtnUndo);
            ToolTip.SetToolTip(BtnUpload, Properties.Resources.ToolTipBtnUpload);
            ToolTip.SetToolTip(BtnStrokeStudy, Properties.Resources.ToolTipBtnStrokeStudy);
        }

        private void InitDataGridView()
        {
            StepDriver.GetParameters(currentSlave, ref StepDataList);
            DataGridStepList.Initialize(StepDataList);
        }

        private void DataGridViewPrinter_BeforePrintPage(object sender, DataGridViewPrinter.BeforePrintPageEventArgs e)
        {
            if (e.PageNum == 1)
            {
                int titleFontSize = 12;
                Font titleFont = new Font(this.Font.FontFamily, titleFontSize, GraphicsUnit.Pixel);
                e.VirticalStartPosition = e.MarginBounds.Top + titleFontSize;
                e.Graphics.DrawString(Properties.Resources.Name ?? "", titleFont, Brushes.Black, e.MarginBounds.Left, e.MarginBounds.Top);
            }
            int pageNumFontSize = 12;
            Font pageNumFont = new Font(this.Font.FontFamily, pageNumFontSize, GraphicsUnit.Pixel);
            e.VirticalEndPosition = e.MarginBounds.Bottom - pageNumFontSize - 5;
            e.Graphics.DrawString(e.PageNum.ToString(), pageNumFont, Brushes.Black, (e.MarginBounds.Left + e.MarginBounds.Right) / 2, e.VirticalEndPosition + 2);
        }

        private void InitDataGridPrinter()
        {
            dataGridViewPrinter = new DataGridViewPrinter
            {
                DrawColor = false
            };
            dataGridViewPrinter.AddDataGridView(DataGridStepList);
            dataGridViewPrinter.BeforePrintPage += DataGridViewPrinter_BeforePrintPage;
        }

        public void Print()
        {
            InitDataGridPrinter();
            dataGridViewPrinter.Preview("Step Data List");
        }

        public override void UpdateSetup()
        {
            base.UpdateSetup();
            SavePreviousControllerValue();
            StepDataList.UpdateUnit();
            DataGridStepList.UpdateUnit();
        }

        public override void UpdateUser()
        {
            DataGridStepList.UpdateUser();
        }

        public override void ChangeController(Slave controller)
        {
            if (currentSlave != controller)
            {
                SavePreviousControllerValue();
                currentSlave = controller;
                LoadNextControllerValue(controller);
            }
            else
            {
                StepDataList.InitLimitRefBuffer(controller);
                DataGridStepList.UpdateStepRows();
            }
            VisibleBtnStrokeStudy();
            SetEnableCtrl();
            SetEnableGetPosControls();
            DataGridStepList.ChangeController(controller);
            UpdateSetup();
        }

        public override void UpdateIoStatus(Slave controller)
        {
            SetEnableCtrl();
        }

        private void VisibleBtnStrokeStudy()
        {
            bool connected = currentSlave?.SlaveId > 0;
            bool isLecp2 = (currentSlave as JxcController)?.GetProductMode().Contains(Properties.Resources.ModeLecp2Name) ?? false;
            BtnStrokeStudy.Visible = connected && isLecp2;
        }

        private void SetEnableCtrl()
        {
            bool connected = currentSlave?.SlaveId > 0;
            bool isMultipleRows = DataGridStepList.IsMultipleRows;
            bool isSvon = currentSlave?.ReadOutData(Mac.DevReg.SignalOut.READY, 1)[0] ?? false;
            bool isEnableWrtie = currentSlave?.ReadInData(48u, 1)[0] ?? false;
            bool isAlarm = currentSlave?.IsAlarm ?? false;
            MenuCopy.Enabled = connected && isMultipleRows;
            MenuPaste.Enabled = connected && isMultipleRows;
            MenuCut.Enabled = connected && isMultipleRows;
            MenuClear.Enabled = connected && isMultipleRows;
            BtnCopy.Enabled = connected && isMultipleRows;
            BtnPaste.Enabled = connected && isMultipleRows;
            BtnCut.Enabled = connected && isMultipleRows;
            BtnClear.Enabled = connected && isMultipleRows;
            BtnUpload.Enabled = connected;
            BtnDownload.Enabled = connected;
            BtnSave.Enabled = connected;
            BtnStrokeStudy.Enabled = BtnStrokeStudy.Visible && isEnableWrtie && isSvon && !isAlarm && !isWaitExecDone;
            DataGridStepList.ReadOnly = !connected;
            SetEnableStackMenu();
        }

        private void SavePreviousControllerValue()
        {
            if (currentSlave != null)
            {
                StepDataList.ApplyEdit();
            }
        }

        private void LoadNextControllerValue(Slave nextController)
        {
            StepDataList.InitParameters(nextController);
            SetComment(nextController);
            DataGridStepList.UpdateStepRows();
        }

        private void LoadFileValue(StepDataDefine newBuffer)
        {
            StepDataList.UpdateEditParameters(newBuffer);
            DataGridStepList.SetDataGridViewSelectedRowStyles();
            newBuffer.CancelUpdateLimitReferenceBuffer();
        }

        private void ClearComment(Slave controller)
        {
            (controller as JxcController)?.ClearStepComments();
            foreach (StepData step in StepDataList.StepList)
            {
                step.EditComment = string.Empty;
            }
            DataGridStepList.Refresh();
        }

        private void SetComment(Slave controller)
        {
            foreach (StepData step in StepDataList.StepList)
            {
                step.EditComment = (controller as JxcController)?.GetStepComment((uint)step.StepNo);
            }
        }

        private void BtnUpload_Click(object sender, EventArgs e)
        {
            UploadAll();
        }

        public void UploadAll()
        {
            bool isToUpload = true;
            if (isShowUpDownloadMessage)
            {
                isToUpload = MessageBox.Show(Properties.Resources.MsgConfirmUpload, Properties.Resources.MsgInfoTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK;
            }
            if (isToUpload)
            {
                DataGridStepList.EndEditMode();
                DataGridStepList.SetUndoStack();
                if (currentSlave?.SlaveId > 0)
                {
                    Upload(1024u, 1024u);
                }
            }
        }

        private void Upload(uint wAddress, uint wLength)
        {
            if (currentSlave?.SlaveId > 0)
            {
                Cursor.Current = Cursors.WaitCursor;
                if (mainInterface.ReadParameter(currentSlave.SlaveId, wAddress, wLength) == SerialProtocol.SerialErrorCode.Success)
                {
                    ClearComment(currentSlave);
                    LoadNextControllerValue(currentSlave);
                    SetEnableGetPosControls();
                    if (isShowUpDownloadMessage)
                    {
                        MessageBox.Show(Properties.Resources.MsgCompleted, Properties.Resources.MsgInfoTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                Cursor.Current = Cursors.Default;
            }
        }

        private void BtnDownload_Click(object sender, EventArgs e)
        {
            DownloadAll();
        }

        public void DownloadAll()
        {
            if ((currentSlave?.ReadEeprom(12u, 1)[1] ?? 0) == 2)
            {
                MessageBox.Show(Properties.Resources.MsgConfirmProtect, Properties.Resources.MsgInfoTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            bool isToDownload = true;
            if (isShowUpDownloadMessage)
            {
                isToDownload = MessageBox.Show(Properties.Resources.MsgConfirmDownload, Properties.Resources.MsgInfoTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK;
            }
            if (isToDownload && currentSlave?.SlaveId > 0)
            {
                Download(1024u, 1024u);
            }
        }

        private List<uint[]> GetUpdatedList()
        {
            return StepDataList.GetUpdateList();
        }

        public bool IsEditingParameters()
        {
            return 0 < GetUpdatedList().Count;
        }

        private void Download(uint wAddress, uint wLength)
        {
            if (currentSlave?.SlaveId > 0)
            {
                DataGridStepList.NotifyCurrentCellDirty(true);
                DataGridStepList.CommitEdit(DataGridViewDataErrorContexts.Commit);
                Cursor.Current = Cursors.WaitCursor;
                List<StepDataItem> list = new List<StepDataItem>();
                foreach (StepData step in StepDataList.StepList)
                {
                    list.AddRange(step.VisibleItemList.Where((StepDataItem i) => i.CanDownloadValue && i.Status == EditStatus.Update && wAddress <= i.WordAddressDec && i.WordAddressDec <= wAddress + wLength).ToList());
                }

                if (list != null && 0 < list.Count)
                {
                    StepDataList.ApplyEdit();
                    uint beginAddress = list.Select((StepDataItem i) => i.WordAddressDec).Min();
                    uint endAddress = list.Select((StepDataItem i) => i.WordAddressDec).Max();
                    List<StepDataItem> endItems = list.Where((StepDataItem i) => i.WordAddressDec == endAddress).ToList();
                    uint wordLength = endAddress - beginAddress + endItems[endItems.Count - 1].Word;
                    SerialProtocol.SerialErrorCode serialErrorCode = mainInterface.WriteParameter(currentSlave.SlaveId, beginAddress, wordLength, currentSlave.ReadBufferData(beginAddress, wordLength));
                    if (serialErrorCode == SerialProtocol.SerialErrorCode.Success)
                    {
                        serialErrorCode = mainInterface.ReadParameter(currentSlave.SlaveId, wAddress, wLength);
                    }
                    if (serialErrorCode == SerialProtocol.SerialErrorCode.Success)
                    {
                        StepDataList.InitParameters(currentSlave);
                        DataGridStepList.Refresh();
                    }
                    if (isShowUpDownloadMessage && serialErrorCode == SerialProtocol.SerialErrorCode.Success)
                    {
                        MessageBox.Show(Properties.Resources.MsgSendCompleted, Properties.Resources.MsgInfoTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else if (isShowUpDownloadMessage)
                {
                    MessageBox.Show(Properties.Resources.MsgCompleted, Properties.Resources.MsgInfoTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                Cursor.Current = Cursors.Default;
            }
        }

        private void DataGridStepList_SetInfoEvent(object sender, StepDataDataGridView.SetInfoEventArgs e)
        {
            TextInfo.Tag = e.Title;
            TextInfo.HtmlText = e.Info;
        }

        private void CopyStepList()
        {
            DataGridStepList.Copy();
        }

        private void PasteStepList()
        {
            DataGridStepList.Paste();
        }

        private void CutStepList()
        {
            DataGridStepList.Cut();
        }

        private void ClearStepList()
        {
            DataGridStepList.Clear();
        }

        private void UndoStepList()
        {
            DataGridStepList.Undo();
        }

        private void RedoStepList()
        {
            DataGridStepList.Redo();
        }

        private void GetPosStepList()
        {
            DataGridStepList.SetTeachingValue(currentSlave?.ReadStatus());
        }

        private void MenuCopy_Click(object sender, EventArgs e)
        {
            CopyStepList();
        }

        private void MenuPaste_Click(object sender, EventArgs e)
        {
            PasteStepList();
        }

        private void MenuCut_Click(object sender, EventArgs e)
        {
            CutStepList();
        }

        private void MenuClear_Click(object sender, EventArgs e)
        {
            ClearStepList();
        }

        private void MenuUndo_Click(object sender, EventArgs e)
        {
            UndoStepList();
        }

        private void MenuRedo_Click(object sender, EventArgs e)
        {
            DataGridStepList.Redo();
            SetEnableStackMenu();
        }

        private void SetEnableStackMenu()
        {
            bool connected = currentSlave?.SlaveId > 0;
            bool isEnableUndo = DataGridStepList.IsEnableUndo;
            bool isEnableRedo = DataGridStepList.IsEnableRedo;
            MenuUndo.Enabled = isEnableUndo && connected;
            MenuRedo.Enabled = isEnableRedo && connected;
            BtnUndo.Enabled = isEnableUndo && connected;
            BtnRedo.Enabled = isEnableRedo && connected;
        }

        private void MenuGetPos_Click(object sender, EventArgs e)
        {
            GetPosStepList();
        }

        //ファイル保存
        public void SaveFile()
        {
            JxcBackupFile jxcBackupFile = new JxcBackupFile();
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Filter = "Backup File(*.bkp) | *.bkp;*.BKP",
                FilterIndex = 1,
                Title = Properties.Resources.FileSaveTitle,
                RestoreDirectory = true
            };
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                SavePreviousControllerValue();
                jxcBackupFile.Write(saveFileDialog.FileName, currentSlave as JxcController);
            }
            saveFileDialog.Dispose();
        }

        public void LoadFile()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Filter = "Backup File(*.bkp) | *.bkp;*.BKP | ACTController dat File(*.dat) | *.dat;*.DAT",
                FilterIndex = 1,
                Title = Properties.Resources.FileOpenTitle,
                RestoreDirectory = true
            };
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                DataGridStepList.EndEditMode();
                DataGridStepList.SetUndoStack();
                IJxcBackupFileInterface jxcBackupFileInterface = null;
                if (openFileDialog.FilterIndex == 1)
                {
                    jxcBackupFileInterface = new JxcBackupFile();
                }
                else if (openFileDialog.FilterIndex == 2)
                {
                    jxcBackupFileInterface = new ActDatFile();
                }
                jxcBackupFileInterface.ReadStepDataFile(openFileDialog.FileName, StepDataList);
                LoadFileValue(StepDataList);
                SetEnableGetPosControls();
                if ((currentSlave?.SlaveId ?? 0) == 0)
                {
                    MessageBox.Show(Properties.Resources.MsgReadOnlyOffline, Properties.Resources.MsgInfoTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            openFileDialog.Dispose();
        }

        private void BtnLoad_Click(object sender, EventArgs e)
        {
            LoadFile();
        }

        private void BtnSave_Click(object sender, EventArgs e)
        {
            bool isToSave = true;
            if (mainInterface.IsPluginEditingParameters())
            {
                isToSave = (MessageBox.Show(Properties.Resources.MsgConfirmExport, Properties.Resources.MsgInfoTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes);
            }
            if (isToSave)
            {
                SaveFile();
            }
        }

        private void BtnCopy_Click(object sender, EventArgs e)
        {
            CopyStepList();
        }

        private void BtnCut_Click(object sender, EventArgs e)
        {
            CutStepList();
        }

        private void BtnPaste_Click(object sender, EventArgs e)
        {
            PasteStepList();
        }

        private void BtnClear_Click(object sender, EventArgs e)
        {
            ClearStepList();
        }

        private void BtnUndo_Click(object sender, EventArgs e)
        {
            UndoStepList();
        }

        private void BtnRedo_Click(object sender, EventArgs e)
        {
            RedoStepList();
        }

        private void BtnGetPos_Click(object sender, EventArgs e)
        {
            GetPosStepList();
        }

        private void ToolTip_MouseMove(object sender, MouseEventArgs e)
        {
            ToolTipBase_MouseMove(sender, e);
        }

        private void ToolTip_MouseLeave(object sender, EventArgs e)
        {
            ToolTipBase_MouseLeave(sender, e);
        }

        private void DataGridStepList_KeyDown(object sender, KeyEventArgs e)
        {
            DataGridStepList.OnKeyDown(e.KeyCode, e.Control);
        }

        private void DataGridStepList_CompletedCellValueChanged(object sender, EventArgs e)
        {
            SetEnableStackMenu();
            SetEnableGetPosControls();
            SetEnableCtrl();
        }

        private void DataGridStepList_SelectionChanged(object sender, EventArgs e)
        {
            SetEnableGetPosControls();
        }

        private bool IsContainsAbs()
        {
            if (currentSlave?.SlaveId > 0)
            {
                if (DataGridStepList?.SelectedRows != null)
                {
                    foreach (DataGridViewRow selectedRow in DataGridStepList.SelectedRows)
                    {
                        StepData stepData = StepDataList.StepList[selectedRow.Index];
                        if (stepData != null && 3 < stepData.VisibleItemList?.Count && stepData.IsEditable && stepData.VisibleItemList[3].CanPaste && !stepData.VisibleItemList[1].StrEdit.Equals("INC"))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private void SetEnableGetPosControls()
        {
            bool containsAbs = IsContainsAbs();
            BtnGetPos.Enabled = containsAbs;
            MenuGetPos.Enabled = containsAbs;
        }

        private void BtnStrokeStudy_CheckedChanged(object sender, EventArgs e)
        {
            isWaitExecDone = true;
            BtnStrokeStudy.Enabled = false;
            SerialProtocol.SerialErrorCode serialErrorCode = SerialProtocol.SerialErrorCode.Success;
            if (currentSlave?.ReadOutData(35u, 1)[0] ?? false)
            {
                serialErrorCode = mainInterface.WriteCoil((currentSlave?.SlaveId ?? 0), 35, isOn: false);
            }
            if (serialErrorCode == SerialProtocol.SerialErrorCode.Success && mainInterface.WriteCoil((currentSlave?.SlaveId ?? 0), 35, isOn: true) == SerialProtocol.SerialErrorCode.Success)
            {
                currentSlave?.WriteInData(72, true);
                Task.Run(delegate
                {
                    ObserveStrokeStudyDone();
                });
            }
        }

        private bool IsAlarmOrMonitorMode()
        {
            return !currentSlave.ReadOutData(Mac.DevReg.SignalOut.TEACHING_REQ, 1)[0] || currentSlave.IsAlarm;
        }

        private void ObserveStrokeStudyDone()
        {
            bool isError = false;
            while (currentSlave.ReadInData(72u, 1)[0] && isWaitExecDone)
            {
                if (IsAlarmOrMonitorMode())
                {
                    isError = true;
                    break;
                }
                Thread.Sleep(200);
            }
            if (!isError && isWaitExecDone)
            {
                using (MmTimer mmTimer = new MmTimer())
                {
                    mmTimer.SetExpireMs(5000u);
                    while (!currentSlave.ReadInData(85u, 1)[0])
                    {
                        if (IsAlarmOrMonitorMode())
                        {
                            isError = true;
                            break;
                        }
                        Thread.Sleep(200);
                        if (mmTimer.IsExpired)
                        {
                            mmTimer.Enabled = false;
                            isError = true;
                            break;
                        }
                    }
                    mmTimer.Enabled = false;
                }
            }
            BeginInvoke(new MethodInvoker(delegate
            {
                CompletedStrokeStudy(isError);
            }));
        }

        private void CompletedStrokeStudy(bool isError)
        {
            BtnStrokeStudy.Checked = false;
            if (isError)
            {
                MessageBox.Show(Properties.Resources.MsgStrokeStudyError, Properties.Resources.MsgErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else if (isWaitExecDone)
            {
                BtnStrokeStudy.Enabled = true;
                if (mainInterface.ReadParameter((currentSlave?.SlaveId ?? 0), 1040u, 32u) == SerialProtocol.SerialErrorCode.Success)
                {
                    LoadNextControllerValue(currentSlave);
                    DataGridStepList.UpdateStepRows();
                }
            }
            isWaitExecDone = false;
        }
    }
}
