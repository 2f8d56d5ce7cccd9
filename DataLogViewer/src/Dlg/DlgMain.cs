/*
 * Reads the maintenance and alarm logs from the selected controller over a raw serial exchange,
 * shows them in two grids with header counters, and exports them as CSV rows. ChangeController
 * stores the slave, reads EEPROM parameter 238 to pick the power type, and picks the command type
 * that sets the labels, header layout and area offsets. GetLog clears the display and calls
 * GetLogData, which may refuse the read on the controller's state, then sends two CRC-framed
 * commands. A reply of the expected length is sliced into header, maintenance and alarm areas.
 * SetHeadder fills the count and address fields that the grid updates read right after it, and
 * isGetLog records success for Export.
 */
using ActController2.Calveto;
using ActController2.Plugin;
using ActController2.Serial.Protocol;
using DataLogViewer.Ctrl;
using DataLogViewer.Properties;
using JXCController;
using Mac;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JXCController.Calveto;

namespace DataLogViewer.Dlg
{
    public partial class DlgMain : PluginMainDialog
    {
        /// <summary>
        /// Set true only after a log reply of exactly the expected length has been decoded; GetLog
        /// resets it first, and Export refuses to run while it is false.
        /// </summary>
        private bool isGetLog = false;
        /// <summary>
        /// Next-address values decoded from the header by SetHeadder and handed unchanged to the
        /// grid updates that follow in GetLogData.
        /// </summary>
        private int MainteNextAddress;
        private int AlarmNextAddress;
        /// <summary>
        /// Record counts from the header, kept unclamped; GetLogData clamps only the byte slices it
        /// takes, not these values.
        /// </summary>
        private int MainteCount;
        private int AlarmCount;
        /// <summary>
        /// Values of parameter 238 that JudgePowerType treats as high-tact; every other value gives
        /// the standard type.
        /// </summary>
        private readonly int[] hiTaktCode = new int[] { 20499, 20599 };
        /// <summary>
        /// Written only by ChangeCommandType for JxcController slaves; it selects the header
        /// layout, the area offsets and which state checks run, and it goes to both grids.
        /// </summary>
        private LogCommandTypes currentLogCommandType;
        /// <summary>
        /// Re-judged on each ChangeController call and passed to both grids with every data update.
        /// </summary>
        private LogDataGridView.PowerTypes powerType;

        public DlgMain(IMain parent)
            : base(parent)
        {
            InitializeComponent();
            LoadIniFile();
            // Must follow InitializeComponent, which gives the info labels the initial Tag text
            // read here; with a null Tag, ToString would throw.
            InitToolTip();
        }

        /// <summary>
        /// Also called again by ChangeCommandType once the label Tags change, so tooltip text
        /// always tracks the current labels.
        /// </summary>
        protected override void InitToolTip()
        {
            ToolTip.SetToolTip(TextMainteDataCount, Resources.ToolTipTextMainteDataCount);
            // "%s" in the resource text is replaced by the lower-cased label tag, with line breaks
            // removed.
            ToolTip.SetToolTip(TextInfo0, Resources.ToolTipLabelInfo.Replace("%s", MainteLabelInfo0.Tag.ToString().ToLower()).Replace("\r\n", string.Empty));
            ToolTip.SetToolTip(TextInfo1, Resources.ToolTipLabelInfo.Replace("%s", MainteLabelInfo1.Tag.ToString().ToLower()).Replace("\r\n", string.Empty));
            ToolTip.SetToolTip(TextAlarmDataCount, Resources.ToolTipTextAlarmDataCount);
            ToolTip.SetToolTip(BtnGetLog, Resources.ToolTipBtnGetLog);
            TextInfo0.AccessibleDescription = MainteLabelInfo0.Tag.ToString();
            TextInfo1.AccessibleDescription = MainteLabelInfo1.Tag.ToString();
        }

        /// <summary>
        /// The maintenance grid is initialized with no definition list, and the alarm grid with
        /// alarm definitions deserialized from the file named in resources.
        /// </summary>
        private void DlgMain_Load(object sender, EventArgs e)
        {
            MainteDataGridView.InitDataGridView(null);
            AlarmDataGridView.InitDataGridView(JxcAlarms.Deserialize(Resources.DefineFileName));
        }

        /// <summary>
        /// 電源タイプを判断して返します
        /// </summary>
        private LogDataGridView.PowerTypes JudgePowerType()
        {
            // パラメータ[238]番を見て通常タイプか、ハイタクトタイプかを判断する
            int code = Required.MakeWord(currentSlave?.ReadEeprom(238, 1) ?? new List<byte>());
            // If parameter 238 holds either of these codes the power type is high-tact; any other
            // value is standard.
            foreach (var item in hiTaktCode)
            {
                if (code.Equals(item))
                    return LogDataGridView.PowerTypes.Hitakt;
            }
            return LogDataGridView.PowerTypes.Standerd;
        }

        /// <summary>
        /// Paired with LoadIniFile, which the constructor calls before the tooltips are set up.
        /// </summary>
        private void DlgMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveIniFile();
        }

        /// <summary>
        /// iniファイルを読み込みます
        /// </summary>
        private void LoadIniFile()
        {
        }

        /// <summary>
        /// iniファイルを保存します
        /// </summary>
        private void SaveIniFile()
        {
        }

        /// <summary>
        /// エクスポート
        /// </summary>
        public void Export()
        {
            // Export needs the last read to have returned a complete log.
            if (!isGetLog)
            {
                MessageBox.Show(Resources.MsgErrorExport, Resources.MsgInfoTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // RestoreDirectory puts the process's current directory back after the dialog closes,
            // so choosing a folder here does not change later relative paths.
            SaveFileDialog sfd = new SaveFileDialog
            {
                Filter = "Log File(*.csv) | *.csv",
                FilterIndex = 1,
                Title = Resources.FileSaveTitle,
                RestoreDirectory = true
            };
            // GetExportSource is evaluated before the call, so the rows reflect the grids and
            // header fields as they stand when Export is invoked.
            FileDriver.WriteSelectCsvFile(GetExportSource(), sfd);
            sfd.Dispose();
        }

        /// <summary>
        /// コントローラのバージョンを返します
        /// </summary>
        private string GetControllerVersion()
        {
            // A null slave or one with id 0 gives the NoController text instead of a version
            // number.
            if (currentSlave is not null && currentSlave.SlaveId > 0)
            {
                // The controller reports its version times 100, so 123 becomes "1.23".
                float ver = currentSlave.Status.ControllerVersion / 100f; // ドットで割るため
                // The "0.00" format always gives two decimals: 105 becomes "1.05" and 100 becomes
                // "1.00". The decimal separator follows the current culture.
                return ver.ToString("0.00");
            }
            else
            {
                return Resources.NoController;
            }
        }

        /// <summary>
        /// エクスポート用のグリッドビューの情報リストを返します
        /// </summary>
        private List<List<string>> GetExportSource()
        {
            // Each inner list is one row of cells. The version row is built as a single cell with
            // the comma already inside its text.
            var exportInfo = new List<List<string>>(1024)
            {
                new List<string>() { $"Controller Version,{GetControllerVersion()}" }
            };
            // The maintenance section is exported only for Maker users, the same rule
            // UpdateUser uses to collapse the maintenance panel.
            if (Protect.User >= Protect.UserType.Maker)
            {
                // The section header rows come first, then the grid's own rows.
                exportInfo.AddRange(GetExportMainteHeadder());
                exportInfo.AddRange(MainteDataGridView.GetExportDatas());
            }
            // The alarm section is always exported, whatever the user level.
            exportInfo.AddRange(GetExportAlarmHeadder());
            exportInfo.AddRange(AlarmDataGridView.GetExportDatas());
            return exportInfo;
        }

        /// <summary>
        /// エクスポート用のメンテナンスログのヘッダー列を返します
        /// </summary>
        private List<List<string>> GetExportMainteHeadder()
        {
            // int.Parse throws on the empty text GetLog leaves behind. Export only gets here when
            // isGetLog is true, and then SetHeadder has already written both fields.
            return new List<List<string>>(5)
            {
                new List<string>() { "[MAINTE]" },
                new List<string>() { "Overload(Total)",$"{int.Parse( TextInfo0.Text ) }" },
                new List<string>() { "Overcurrent(Total)",$"{int.Parse( TextInfo1.Text ) }" }
            };
        }

        /// <summary>
        /// エクスポート用のアラームログのヘッダー列を返します
        /// </summary>
        private List<List<string>> GetExportAlarmHeadder()
        {
            // The alarm section has only its marker row; its counts are not exported.
            return new List<List<string>>(5)
            {
                new List<string>() { "[ALARM]" }
            };
        }

        /// <summary>
        /// 選択したコントローラに通信先を切り替えます
        /// </summary>
        public override void ChangeController(Slave slave)
        {
            // May be null. Later calls such as JudgePowerType and GetLogData use currentSlave with
            // null-conditional access in several places.
            currentSlave = slave;
            // Reading is offered only when a controller with a non-zero id is selected.
            BtnGetLog.Enabled = (slave?.SlaveId ?? 0) != 0;
            // Re-read on every controller switch so the grids decode records for the selected
            // controller's power type.
            powerType = JudgePowerType();
            // Runs after the power type is judged. The labels and command type are then updated
            // only for JxcController slaves.
            ChangeCommandType(slave);
        }

        /// <summary>
        /// スレーブのコマンドタイプに合わせて表示を切り替えます 
        /// </summary>
        private void ChangeCommandType(Slave slave)
        {
            // For any other slave type, the command type and labels from the previous controller
            // stay as they were.
            if (slave is JxcController controller)
            {
                // CommandType1 selects the second label set here, and the 32-byte header layout in
                // GetLogData and SetHeadder; any other type gets the first label set.
                currentLogCommandType = controller?.GetLogCommandType() ?? LogCommandTypes.CommandType0;
                MainteLabelInfo0.Tag = currentLogCommandType == LogCommandTypes.CommandType1 ? Resources.LabelInfo0Label1 : Resources.LabelInfo0Label0;
                // Displayed text is the Tag plus a colon; the bare Tag is what the tooltip and
                // accessible description use.
                MainteLabelInfo0.Text = $"{MainteLabelInfo0.Tag}:";
                MainteLabelInfo1.Tag = currentLogCommandType == LogCommandTypes.CommandType1 ? Resources.LabelInfo1Label1 : Resources.LabelInfo1Label0;
                MainteLabelInfo1.Text = $"{MainteLabelInfo1.Tag}:";
                // Run again because the tooltips and accessible descriptions are built from the
                // Tags just changed.
                InitToolTip();
            }
        }

        /// <summary>
        /// ログデータ取得
        /// </summary>
        private SerialProtocol.SerialCommand GetLogData()
        {
            // False when no slave is selected. It is true only when the product mode string
            // contains ModeLecpName, and together with the command type it decides whether the
            // state checks run.
            var isLecpMode = (((JxcController)currentSlave)?.GetProductMode().Contains(Resources.ModeLecpName) ?? false);
            // コマンドタイプがv0.3～のとき
            // データ開始位置(ヘッダー位置も含む)
            const int headerAreaStartPos = 0;
            // Offsets and lengths below are for the v0.3 layout: 16 header bytes, maintenance
            // records from byte 16 and alarm records from byte 14336, 16 bytes each, in a
            // 16384-byte reply. That leaves room for (14336 - 16) / 16 = 895 maintenance and
            // (16384 - 14336) / 16 = 128 alarm records.
            int mainteAreaStartPos = 16;
            int alarmAreaStartPos = 14336;
            int totalLength = 16384;
            int headerLength = 16;
            const int mainteLength = 16;
            const int alarmLength = 16;
            // The alarm, servo-on and external-stop checks run only for the older command type, or
            // for a product mode that does not contain ModeLecpName. Otherwise the read goes ahead
            // without them. Each refusal returns null before anything is sent.
            if (currentLogCommandType == LogCommandTypes.CommandType0 || !isLecpMode) // = 旧タイプの場合 || レック以外の機種
            {
                // A null slave counts as not in alarm here, so this check does not refuse the
                // read.
                if (currentSlave?.IsAlarm ?? false)
                {
                    // アラーム中なら中止
                    MessageBox.Show(Resources.MsgErrorAlarm, Resources.MsgInfoTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }
                // Reads one output bit, READY; true refuses the read.
                if (currentSlave?.ReadOutData(DevReg.SignalOut.READY, 1)[0] ?? false)
                {
                    // サーボON中なら中止
                    MessageBox.Show(Resources.MsgErrorSvon, Resources.MsgInfoTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }
                // The input status is requested before ReadInData looks at input 105; keep this
                // order.
                mainInterface.ReadInputStatus(currentSlave?.SlaveId ?? 0, 105, 1, false);
                if (currentSlave?.ReadInData(105, 1)[0] ?? false)
                {
                    // 外部停止が入力されていると中止
                    MessageBox.Show(Resources.MsgErrorSvon, Resources.MsgInfoTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }
            }
            // Worked layout for the newer type: the header takes 32 bytes, maintenance starts at
            // 32 and alarms at 14352. Alarms then end at 14352 + 128 × 16 = 16400, leaving 2 bytes
            // of the 16402-byte reply.
            if (currentLogCommandType == LogCommandTypes.CommandType1) // = 新タイプの場合
            {
                // コマンドタイプがv0.4以上のとき
                mainteAreaStartPos = 32;
                alarmAreaStartPos = 14352;
                headerLength = 32;
                totalLength = 16402;
            }
            // ログ取得処理
            // コマンド処理
            var logCommand = new List<byte>(11)
            {
                (byte)currentSlave.SlaveId,
                0x7E,
                0x4C,
                0x4F,
                0x47,
                0x44,
                0x41,
                0x54,
                0x41
            };
            // The CRC covers the slave id and the fixed command bytes. It must be taken before its
            // own two bytes are appended, low byte first.
            ushort crc = GetCrc16(logCommand.GetRange(0, logCommand.Count));
            logCommand.Add(Required.LoByte(crc));
            logCommand.Add(Required.HiByte(crc));

            // Second frame: the same slave id and 0x7E lead byte, four more fixed bytes, then its
            // own CRC low byte first, eight bytes in all.
            var gatheringCommand = new List<byte>(8)
            {
                (byte)currentSlave.SlaveId,
                0x7E,
                0x4C,0x4F,0x47,0x45
            };
            crc = GetCrc16(gatheringCommand);
            gatheringCommand.Add(Required.LoByte(crc));
            gatheringCommand.Add(Required.HiByte(crc));

            // Shows the wait cursor while the two blocking sends run; it is put back just before
            // the return.
            Cursor.Current = Cursors.WaitCursor;
            var logRecv = mainInterface.SendRawData(logCommand, totalLength, 5); // respData: 快速応答16バイトデータ + 快速応答(128byte × 2 × 64 = 16384byte) + CRC 2byte = 0x4012byte
            
            // ログ取得＆セットし直し
            if (logRecv?.RecvData?.Count == totalLength)
            {
                // The first headerLength bytes of the reply go to SetHeadder, which must run
                // before the two updates below because it sets the counts and addresses they read.
                SetHeadder(logRecv.RecvData.GetRange(headerAreaStartPos, headerLength), currentLogCommandType);
                // Counts are clamped to the grid capacity before slicing, because GetRange throws
                // when the range runs past the reply. The unclamped counts still go to
                // UpdateDataSource.
                var mainteCnt = Math.Min(MainteCount, MainteDataGridView.MaxRowCount);
                // Each slice is count × 16 bytes from the area start; for example, a MainteCount
                // of 3 with the older layout takes bytes 16 to 63 of the reply.
                var alarmCnt = Math.Min(AlarmCount, AlarmDataGridView.MaxRowCount);
                MainteDataGridView.UpdateDataSource(MainteNextAddress, MainteCount, logRecv.RecvData.GetRange(mainteAreaStartPos, mainteLength * mainteCnt), powerType, currentLogCommandType);
                AlarmDataGridView.UpdateDataSource(AlarmNextAddress, AlarmCount, logRecv.RecvData.GetRange(alarmAreaStartPos, alarmLength * alarmCnt), powerType, currentLogCommandType);
                // Enables Export; it stays false when the reply length did not match, so the
                // header fields and grids keep the empty state GetLog left.
                isGetLog = true;
            }
            // Sent after every read that got past the checks, whether or not the log reply was
            // complete. This reply, not the log reply, is what the method returns.
            logRecv = mainInterface.SendRawData(gatheringCommand, 0x06, 5);
            // Reached on every path past the checks, refused reads having returned earlier without
            // changing the cursor.
            Cursor.Current = Cursors.Default;
            return logRecv;
        }

        /// <summary>
        /// CRC-16を取得
        /// </summary>
        private ushort GetCrc16(List<byte> baseFrames)
        {
            // Modbus-style CRC-16: start at 0xFFFF, shift right, and XOR with the reflected
            // polynomial 0xA001 whenever a 1 bit falls out.
            ushort crc16 = 0xffff;
            // An empty list skips the loop and returns 0xFFFF unchanged.
            int length = baseFrames.Count;
            for (int frame = 0; frame < length; frame++)
            {
                // Each byte is XORed into the low 8 bits, and the eight shifts then consume its
                // bits least-significant first.
                crc16 ^= baseFrames[frame];
                for (int j = 0; j < 8; j++)
                {
                    bool carry = Convert.ToBoolean(crc16 & 0x01);
                    crc16 >>= 1;
                    if (carry)
                    {
                        crc16 ^= 0xa001;
                    }
                }
            }
            return crc16;
        }

        /// <summary>
        /// ヘッダー(次の書き込みアドレス、最大数値)をグリッド列に反映
        /// </summary>
        private void SetHeadder(List<byte> datas, LogCommandTypes logCommandType)
        {
            // Any type other than CommandType1 is decoded with the 16-byte v0.3 layout.
            if (logCommandType == LogCommandTypes.CommandType1)
            {
                SetHeadderType1(datas);
                return;
            }
            SetHeadderType0(datas);
        }

        /// <summary>
        /// v0.3
        /// </summary>
        private void SetHeadderType0(List<byte> datas)
        {
            // v0.3 header: bytes 0-1 maintenance next address, 2-3 maintenance count, 4-5 alarm
            // next address, 6-7 alarm count, 8-11 and 12-15 the two totals shown in TextInfo0 and
            // TextInfo1.
            MainteNextAddress = Required.MakeWord(datas.GetRange(0, 2));
            MainteCount = Required.MakeWord(datas.GetRange(2, 2));
            AlarmNextAddress = Required.MakeWord(datas.GetRange(4, 2));
            AlarmCount = Required.MakeWord(datas.GetRange(6, 2));
            // Counts and totals are shown as decimal text; Export later parses TextInfo0 and
            // TextInfo1 back with int.Parse.
            TextMainteDataCount.Text = MainteCount.ToString();
            TextInfo0.Text = Required.MakeDWord(datas.GetRange(8, 4)).ToString();
            TextInfo1.Text = Required.MakeDWord(datas.GetRange(12, 4)).ToString();
            TextAlarmDataCount.Text = AlarmCount.ToString();
        }

        /// <summary>
        /// v0.4
        /// </summary>
        private void SetHeadderType1(List<byte> datas)
        {
            // v0.4 header: bytes 0-1 maintenance next address, 2-4 maintenance count, 5-6 alarm
            // next address, 7-8 alarm count, 9-11 the first total, 12-15 the second. Only the
            // first 16 of the 32 header bytes are read.
            MainteNextAddress = Required.MakeWord(datas.GetRange(0, 2));

            List<byte> paddedBytes = new(4) { 0 };
            paddedBytes.AddRange(datas.GetRange(2, 3));
            // The count takes three bytes, so a zero is put in front to give MakeDWord the four
            // bytes it reads.
            MainteCount = (int)Required.MakeDWord(paddedBytes);

            AlarmNextAddress = Required.MakeWord(datas.GetRange(5, 2));
            AlarmCount = (int)Required.MakeWord(datas.GetRange(7, 2));
            TextMainteDataCount.Text = MainteCount.ToString();
            // The same zero-prefix padding is applied to the three-byte first total at bytes 9 to
            // 11.
            paddedBytes = new(4) { 0 };
            paddedBytes.AddRange(datas.GetRange(9, 3));
            TextInfo0.Text = Required.MakeDWord(paddedBytes).ToString();
            TextInfo1.Text = Required.MakeDWord(datas.GetRange(12, 4)).ToString();
            TextAlarmDataCount.Text = AlarmCount.ToString();
        }

        /// <summary>
        /// ログ取得ボタンを押した時
        /// </summary>
        private void BtnGetLog_Click(object sender, EventArgs e)
        {
            // GetLog's result is ignored here; the button only triggers the read.
            GetLog();
        }

        /// <summary>
        /// ログ取得
        /// </summary>
        public bool GetLog()
        {
            // Everything shown is cleared first, so nothing from an earlier read or controller
            // survives a refused or failed one. The button stays disabled while the read runs.
            isGetLog = false;
            TextMainteDataCount.Text = string.Empty;
            TextInfo0.Text = string.Empty;
            TextInfo1.Text = string.Empty;
            TextAlarmDataCount.Text = string.Empty;
            BtnGetLog.Enabled = false;
            MainteDataGridView.ClearBindingList();
            AlarmDataGridView.ClearBindingList();
            // True when GetLogData returned null, either because a state check refused the read or
            // because the second send returned null. A read can return false even when the log
            // reply was incomplete.
            bool ret = (GetLogData() is null);
            BtnGetLog.Enabled = true;
            return ret;
        }

        /// <summary>
        /// ユーザー権限を再チェックして表示を更新します
        /// </summary>
        public override void UpdateUser()
        {
            // Below Maker level the whole maintenance side is collapsed, matching the Maker rule
            // that GetExportSource applies when it builds the export.
            bool visible = Protect.User >= Protect.UserType.Maker;
            SplitMain.Panel1Collapsed = !visible;
            MainteDataGridView.UpdateUser();
            AlarmDataGridView.UpdateUser();

        }

        /// <summary>
        /// グリッドをソートする
        /// </summary>
        public void SortDataGrid()
        {
            // Both grids sort themselves; the dialog only forwards the request.
            MainteDataGridView.SortListBaseColumn();
            AlarmDataGridView.SortListBaseColumn();
        }

        #region "ToolTipの表示を行いたい場合はここから下を記述する"

        /// <summary>
        /// Mouse events are forwarded to the base class's tooltip handlers.
        /// </summary>
        private void DlgMain_MouseMove(object sender, MouseEventArgs e)
        {
            ToolTipBase_MouseMove(sender, e);
        }

        private void DlgMain_MouseLeave(object sender, EventArgs e)
        {
            ToolTipBase_MouseLeave(sender, e);
        }

        #endregion

        #region "Windows フォーム デザイナーで生成されたコード"

        /// <summary>
        /// Disposes the designer component container before the base form releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private IContainer components;
        /// <summary>
        /// Panel1 holds the maintenance labels and grid, and Panel2 the alarm labels and grid;
        /// UpdateUser collapses Panel1.
        /// </summary>
        private System.Windows.Forms.SplitContainer SplitMain;
        private System.Windows.Forms.Label MainteLabelInfo1;
        /// <summary>
        /// Starts with the Tag text set in InitializeComponent. ChangeCommandType replaces it with
        /// resource text, and InitToolTip builds tooltips from it.
        /// </summary>
        private System.Windows.Forms.Label MainteLabelInfo0;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Wired to BtnGetLog_Click. ChangeController enables it only for a non-zero slave id, and
        /// GetLog disables it while a read runs.
        /// </summary>
        private ActController2.Ctrl.ControlEllipse BtnGetLog;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel TextAlarmDataCountPanel;
        private System.Windows.Forms.Label TextAlarmDataCount;
        private System.Windows.Forms.Panel TextOverCurrentPanel;
        private System.Windows.Forms.Label TextInfo1;
        private System.Windows.Forms.Panel TextOverLoadPanel;
        /// <summary>
        /// Filled by SetHeadder with the first total from the header, and cleared by GetLog before
        /// every read.
        /// </summary>
        private System.Windows.Forms.Label TextInfo0;
        private System.Windows.Forms.Panel TextMainteDataCountPanel;
        private System.Windows.Forms.Label TextMainteDataCount;
        private System.Windows.Forms.Panel panel1;
        private MainteDataGridView MainteDataGridView;
        private System.Windows.Forms.Panel panel2;
        private AlarmDataGridView AlarmDataGridView;
        /// <summary>
        /// Panel1 holds SplitMain, and Panel2 holds the get-log button and label5; FixedPanel keeps
        /// Panel2's size when the form is resized.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private SplitContainer splitContainer3;

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgMain));
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            SplitMain = new SplitContainer();
            splitContainer2 = new SplitContainer();
            label6 = new Label();
            TextOverCurrentPanel = new Panel();
            TextInfo1 = new Label();
            label1 = new Label();
            TextOverLoadPanel = new Panel();
            TextInfo0 = new Label();
            MainteLabelInfo0 = new Label();
            TextMainteDataCountPanel = new Panel();
            TextMainteDataCount = new Label();
            MainteLabelInfo1 = new Label();
            panel1 = new Panel();
            MainteDataGridView = new MainteDataGridView();
            splitContainer3 = new SplitContainer();
            label7 = new Label();
            TextAlarmDataCountPanel = new Panel();
            TextAlarmDataCount = new Label();
            label4 = new Label();
            panel2 = new Panel();
            AlarmDataGridView = new AlarmDataGridView();
            splitContainer1 = new SplitContainer();
            label5 = new Label();
            BtnGetLog = new ActController2.Ctrl.ControlEllipse();
            ((ISupportInitialize)SplitMain).BeginInit();
            SplitMain.Panel1.SuspendLayout();
            SplitMain.Panel2.SuspendLayout();
            SplitMain.SuspendLayout();
            ((ISupportInitialize)splitContainer2).BeginInit();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            TextOverCurrentPanel.SuspendLayout();
            TextOverLoadPanel.SuspendLayout();
            TextMainteDataCountPanel.SuspendLayout();
            panel1.SuspendLayout();
            ((ISupportInitialize)MainteDataGridView).BeginInit();
            ((ISupportInitialize)splitContainer3).BeginInit();
            splitContainer3.Panel1.SuspendLayout();
            splitContainer3.Panel2.SuspendLayout();
            splitContainer3.SuspendLayout();
            TextAlarmDataCountPanel.SuspendLayout();
            panel2.SuspendLayout();
            ((ISupportInitialize)AlarmDataGridView).BeginInit();
            ((ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            SuspendLayout();
            // 
            // SplitMain
            // 
            resources.ApplyResources(SplitMain, "SplitMain");
            SplitMain.Name = "SplitMain";
            // 
            // SplitMain.Panel1
            // 
            resources.ApplyResources(SplitMain.Panel1, "SplitMain.Panel1");
            SplitMain.Panel1.Controls.Add(splitContainer2);
            // 
            // SplitMain.Panel2
            // 
            resources.ApplyResources(SplitMain.Panel2, "SplitMain.Panel2");
            SplitMain.Panel2.Controls.Add(splitContainer3);
            // 
            // splitContainer2
            // 
            resources.ApplyResources(splitContainer2, "splitContainer2");
            splitContainer2.FixedPanel = FixedPanel.Panel1;
            splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            splitContainer2.Panel1.Controls.Add(label6);
            splitContainer2.Panel1.Controls.Add(TextOverCurrentPanel);
            splitContainer2.Panel1.Controls.Add(label1);
            splitContainer2.Panel1.Controls.Add(TextOverLoadPanel);
            splitContainer2.Panel1.Controls.Add(MainteLabelInfo0);
            splitContainer2.Panel1.Controls.Add(TextMainteDataCountPanel);
            splitContainer2.Panel1.Controls.Add(MainteLabelInfo1);
            // 
            // splitContainer2.Panel2
            // 
            resources.ApplyResources(splitContainer2.Panel2, "splitContainer2.Panel2");
            splitContainer2.Panel2.Controls.Add(panel1);
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.BackColor = Color.FromArgb(119, 119, 119);
            label6.ForeColor = Color.White;
            label6.Name = "label6";
            // 
            // TextOverCurrentPanel
            // 
            TextOverCurrentPanel.BackColor = Color.FromArgb(220, 221, 221);
            TextOverCurrentPanel.Controls.Add(TextInfo1);
            resources.ApplyResources(TextOverCurrentPanel, "TextOverCurrentPanel");
            TextOverCurrentPanel.Name = "TextOverCurrentPanel";
            // 
            // TextInfo1
            // 
            resources.ApplyResources(TextInfo1, "TextInfo1");
            TextInfo1.BackColor = Color.White;
            TextInfo1.FlatStyle = FlatStyle.Flat;
            TextInfo1.ForeColor = Color.FromArgb(68, 68, 68);
            TextInfo1.Name = "TextInfo1";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.ForeColor = Color.FromArgb(68, 68, 68);
            label1.Name = "label1";
            // 
            // TextOverLoadPanel
            // 
            TextOverLoadPanel.BackColor = Color.FromArgb(220, 221, 221);
            TextOverLoadPanel.Controls.Add(TextInfo0);
            resources.ApplyResources(TextOverLoadPanel, "TextOverLoadPanel");
            TextOverLoadPanel.Name = "TextOverLoadPanel";
            // 
            // TextInfo0
            // 
            resources.ApplyResources(TextInfo0, "TextInfo0");
            TextInfo0.BackColor = Color.White;
            TextInfo0.FlatStyle = FlatStyle.Flat;
            TextInfo0.ForeColor = Color.FromArgb(68, 68, 68);
            TextInfo0.Name = "TextInfo0";
            // 
            // MainteLabelInfo0
            // 
            resources.ApplyResources(MainteLabelInfo0, "MainteLabelInfo0");
            MainteLabelInfo0.ForeColor = Color.FromArgb(68, 68, 68);
            MainteLabelInfo0.Name = "MainteLabelInfo0";
            MainteLabelInfo0.Tag = "累計過負荷検出回数";
            // 
            // TextMainteDataCountPanel
            // 
            TextMainteDataCountPanel.BackColor = Color.FromArgb(220, 221, 221);
            TextMainteDataCountPanel.Controls.Add(TextMainteDataCount);
            resources.ApplyResources(TextMainteDataCountPanel, "TextMainteDataCountPanel");
            TextMainteDataCountPanel.Name = "TextMainteDataCountPanel";
            // 
            // TextMainteDataCount
            // 
            resources.ApplyResources(TextMainteDataCount, "TextMainteDataCount");
            TextMainteDataCount.BackColor = Color.White;
            TextMainteDataCount.ForeColor = Color.FromArgb(68, 68, 68);
            TextMainteDataCount.Name = "TextMainteDataCount";
            // 
            // MainteLabelInfo1
            // 
            resources.ApplyResources(MainteLabelInfo1, "MainteLabelInfo1");
            MainteLabelInfo1.ForeColor = Color.FromArgb(68, 68, 68);
            MainteLabelInfo1.Name = "MainteLabelInfo1";
            MainteLabelInfo1.Tag = "累計過電流検出回数";
            // 
            // panel1
            // 
            panel1.BackColor = Color.FromArgb(220, 221, 221);
            panel1.Controls.Add(MainteDataGridView);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // MainteDataGridView
            // 
            MainteDataGridView.AllowUserToAddRows = false;
            MainteDataGridView.AllowUserToDeleteRows = false;
            MainteDataGridView.AllowUserToOrderColumns = true;
            MainteDataGridView.AllowUserToResizeRows = false;
            MainteDataGridView.BackgroundColor = Color.White;
            MainteDataGridView.BorderStyle = BorderStyle.None;
            MainteDataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = Color.FromArgb(248, 248, 248);
            dataGridViewCellStyle4.Font = new Font("Yu Gothic UI", 9F);
            dataGridViewCellStyle4.ForeColor = Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle4.SelectionBackColor = Color.FromArgb(248, 248, 248);
            dataGridViewCellStyle4.SelectionForeColor = Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            MainteDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(MainteDataGridView, "MainteDataGridView");
            MainteDataGridView.EnableHeadersVisualStyles = false;
            MainteDataGridView.GridColor = Color.FromArgb(220, 221, 221);
            MainteDataGridView.Name = "MainteDataGridView";
            MainteDataGridView.RowHeadersVisible = false;
            dataGridViewCellStyle5.ForeColor = Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle5.SelectionBackColor = Color.FromArgb(229, 241, 248);
            dataGridViewCellStyle5.SelectionForeColor = Color.FromArgb(68, 68, 68);
            MainteDataGridView.RowsDefaultCellStyle = dataGridViewCellStyle5;
            MainteDataGridView.RowTemplate.Height = 21;
            MainteDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 
            // splitContainer3
            // 
            resources.ApplyResources(splitContainer3, "splitContainer3");
            splitContainer3.FixedPanel = FixedPanel.Panel1;
            splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            splitContainer3.Panel1.Controls.Add(label7);
            splitContainer3.Panel1.Controls.Add(TextAlarmDataCountPanel);
            splitContainer3.Panel1.Controls.Add(label4);
            // 
            // splitContainer3.Panel2
            // 
            resources.ApplyResources(splitContainer3.Panel2, "splitContainer3.Panel2");
            splitContainer3.Panel2.Controls.Add(panel2);
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.BackColor = Color.FromArgb(119, 119, 119);
            label7.ForeColor = Color.White;
            label7.Name = "label7";
            // 
            // TextAlarmDataCountPanel
            // 
            TextAlarmDataCountPanel.BackColor = Color.FromArgb(220, 221, 221);
            TextAlarmDataCountPanel.Controls.Add(TextAlarmDataCount);
            resources.ApplyResources(TextAlarmDataCountPanel, "TextAlarmDataCountPanel");
            TextAlarmDataCountPanel.Name = "TextAlarmDataCountPanel";
            // 
            // TextAlarmDataCount
            // 
            resources.ApplyResources(TextAlarmDataCount, "TextAlarmDataCount");
            TextAlarmDataCount.BackColor = Color.White;
            TextAlarmDataCount.ForeColor = Color.FromArgb(68, 68, 68);
            TextAlarmDataCount.Name = "TextAlarmDataCount";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.ForeColor = Color.FromArgb(68, 68, 68);
            label4.Name = "label4";
            // 
            // panel2
            // 
            panel2.BackColor = Color.FromArgb(220, 221, 221);
            panel2.Controls.Add(AlarmDataGridView);
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            // 
            // AlarmDataGridView
            // 
            AlarmDataGridView.AllowUserToAddRows = false;
            AlarmDataGridView.AllowUserToDeleteRows = false;
            AlarmDataGridView.AllowUserToOrderColumns = true;
            AlarmDataGridView.AllowUserToResizeRows = false;
            AlarmDataGridView.BackgroundColor = Color.White;
            AlarmDataGridView.BorderStyle = BorderStyle.None;
            AlarmDataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = Color.FromArgb(248, 248, 248);
            dataGridViewCellStyle1.Font = new Font("Yu Gothic UI", 9F);
            dataGridViewCellStyle1.ForeColor = Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle1.SelectionBackColor = Color.FromArgb(248, 248, 248);
            dataGridViewCellStyle1.SelectionForeColor = Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            AlarmDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(AlarmDataGridView, "AlarmDataGridView");
            AlarmDataGridView.EnableHeadersVisualStyles = false;
            AlarmDataGridView.GridColor = Color.FromArgb(220, 221, 221);
            AlarmDataGridView.Name = "AlarmDataGridView";
            AlarmDataGridView.RowHeadersVisible = false;
            dataGridViewCellStyle2.ForeColor = Color.FromArgb(68, 68, 68);
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(229, 241, 248);
            dataGridViewCellStyle2.SelectionForeColor = Color.FromArgb(68, 68, 68);
            AlarmDataGridView.RowsDefaultCellStyle = dataGridViewCellStyle2;
            AlarmDataGridView.RowTemplate.Height = 21;
            AlarmDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 
            // splitContainer1
            // 
            resources.ApplyResources(splitContainer1, "splitContainer1");
            splitContainer1.FixedPanel = FixedPanel.Panel2;
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(splitContainer1.Panel1, "splitContainer1.Panel1");
            splitContainer1.Panel1.Controls.Add(SplitMain);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(label5);
            splitContainer1.Panel2.Controls.Add(BtnGetLog);
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.AutoEllipsis = true;
            label5.BackColor = Color.Transparent;
            label5.ForeColor = Color.FromArgb(68, 68, 68);
            label5.Name = "label5";
            // 
            // BtnGetLog
            // 
            BtnGetLog.Alignment = StringAlignment.Center;
            resources.ApplyResources(BtnGetLog, "BtnGetLog");
            BtnGetLog.BorderColor = Color.FromArgb(0, 116, 190);
            BtnGetLog.BorderSize = 1;
            BtnGetLog.Checked = false;
            BtnGetLog.CheckedBackColor = Color.FromArgb(0, 116, 190);
            BtnGetLog.CheckedBorderColor = Color.FromArgb(0, 116, 190);
            BtnGetLog.CheckedForeColor = Color.White;
            BtnGetLog.CheckOnClick = false;
            BtnGetLog.ForeColor = Color.FromArgb(0, 116, 190);
            BtnGetLog.LineAlignment = StringAlignment.Center;
            BtnGetLog.MouseOverBackColor = Color.FromArgb(229, 241, 248);
            BtnGetLog.MouseOverForeColor = Color.FromArgb(0, 116, 190);
            BtnGetLog.Name = "BtnGetLog";
            BtnGetLog.RadiusLeft = 17;
            BtnGetLog.RadiusRight = 17;
            BtnGetLog.ShadowWeight = 0;
            BtnGetLog.Click += BtnGetLog_Click;
            // 
            // DlgMain
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.White;
            resources.ApplyResources(this, "$this");
            Controls.Add(splitContainer1);
            Name = "DlgMain";
            ShowIcon = false;
            FormClosed += DlgMain_FormClosed;
            Load += DlgMain_Load;
            MouseLeave += DlgMain_MouseLeave;
            MouseMove += DlgMain_MouseMove;
            SplitMain.Panel1.ResumeLayout(false);
            SplitMain.Panel2.ResumeLayout(false);
            ((ISupportInitialize)SplitMain).EndInit();
            SplitMain.ResumeLayout(false);
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel1.PerformLayout();
            splitContainer2.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer2).EndInit();
            splitContainer2.ResumeLayout(false);
            TextOverCurrentPanel.ResumeLayout(false);
            TextOverLoadPanel.ResumeLayout(false);
            TextMainteDataCountPanel.ResumeLayout(false);
            panel1.ResumeLayout(false);
            ((ISupportInitialize)MainteDataGridView).EndInit();
            splitContainer3.Panel1.ResumeLayout(false);
            splitContainer3.Panel1.PerformLayout();
            splitContainer3.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer3).EndInit();
            splitContainer3.ResumeLayout(false);
            TextAlarmDataCountPanel.ResumeLayout(false);
            panel2.ResumeLayout(false);
            ((ISupportInitialize)AlarmDataGridView).EndInit();
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
