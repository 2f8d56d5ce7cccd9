using ActController2.Calveto;
using ActController2.Ctrl;
using ActController2.Dlg;
using ActController2.Serial;
using ActController2.Serial.Protocol;
using ActEasyController2.Properties;
using JXCController;
using Mac;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using static ActController2.Serial.Protocol.SerialProtocol;
using JXCController.Calveto;

namespace ActEasyController2.Dlg
{
    /// <summary>
    /// メインフォーム クラス
    /// </summary>
    public partial class DlgMain : Form
    {
        #region データメンバ

        /// <summary>WM_CLOSE メッセージ</summary>
        private const int WM_CLOSE = 0x0010;

        /// <summary>条件データ</summary>
        protected StepDataDefine StepDataList;

        /// <summary>条件データ操作</summary>
        private readonly StepDatabaseDriver StepDriver = new StepDatabaseDriver { DataBaseFilePath = "Sys\\StepDefine.sqlite" };

        /// <summary>通信ポート</summary>
        private JxcSerialPorts ports = new JxcSerialPorts();

        /// <summary>未接続時のコントローラ</summary>
        private Slave OfflineController = new JxcController();

        /// <summary>
        /// BusyフラグOFF検出
        /// </summary>
        private bool isWaitExecDone;

        /// <summary>取得毎データ</summary>
        private ObservableCollection<SlaveInfo> slaveInfos;

        /// <summary>コンボボックス用データ</summary>
        private List<SlaveInfo> comboDataSource;

        /// <summary>アラームダイアログ</summary>
        private DlgAlarm dlgAlarm;

        /// <summary>アラーム情報</summary>
        private bool isAlarm;

        /// <summary>
        /// 終了前のサーボオフ用フラグ
        /// </summary>
        private bool isSendCommandBeforeExit;

        /// <summary>状態取得用タイマー</summary>
        private System.Windows.Forms.Timer GetStatusTimer = new System.Windows.Forms.Timer();

        /// <summary>状態取得周期</summary>
        private readonly int readStatusInterval = 300;

        /// <summary>姿勢待ちタイムアウト時間</summary>
        private readonly uint waitInterval = 10000;

        /// <summary>コンボボックス用ソース</summary>
        private BindingSource slaveBinding = new BindingSource();

        /// <summary>列表示設定</summary>
        private List<bool> columnVisible;

        // 以下、移動用
        /// <summary>値をセットしたフラグ フォーカスを失った際に値もどり。</summary>
        private bool isSetMove;

        /// <summary>接続時間設定値</summary>
        private int origTimioutSec;

        /// <summary>速度設定値</summary>
        private int speed;

        /// <summary>加速度設定値</summary>
        private int jogAccel;

        /// <summary>減速度設定値</summary>
        private int jogDecel;

        /// <summary>押付け力設定値</summary>
        private int jogTorque;

        /// <summary>移動量設定値</summary>
        private int moveValue;

        /// <summary>移動量設定最大値</summary>
        private int moveMax;

        /// <summary>速度設定最小値</summary>
        private int speedMin;

        /// <summary>速度設定最大値</summary>
        private int speedMax;

        /// <summary>言語設定値</summary>
        private string language;

        /// <summary>
        /// 取得待ち方法
        /// ネストをするとロックしてくれないので、ロック漏れを防ぐためにはフラグを使用する。
        /// </summary>
        private static bool duringMonitor;

        /// <summary>
        /// 起動初期化中フラグ
        /// </summary>
        private bool isInitialize;

        /// <summary>
        /// 無効状態中のTooltip対象コントロール
        /// </summary>
        private Control currentDisabledToolTipControl;

        #endregion

        #region プロパティ

        /// <summary>
        /// スレーブコンボボックス
        /// </summary>
        private ActController2.Themes.ComboBox ComboSlave
        {
            // The combo is a WPF control hosted in ElementHost, so it is reached through Child;
            // the as cast gives null if the child is another type, and callers dereference the
            // result directly.
            get
            {
                return ElementHost.Child as ActController2.Themes.ComboBox;
            }
        }
        
        /// <summary>コントローラ</summary>
        public Slave ConnectedSlave { get; private set; }

        /// <summary>取得停止</summary>
        public bool IsStopMonitorMode { get; set; } = false;

        /// <summary>終了中フラグ</summary>
        public bool IsApplicationExit { get; private set; }

        /// <summary>速度変更バー値</summary>
        private ushort TrackSpeedValue => (ushort)(TrackSpeed.Value);

        /// <summary>移動量設定値</summary>
        private int NumMoveValue
        {
            // Converts the NumMove display value into hundredths of a millimetre for the inching
            // command, e.g. 1.25 mm gives 125. Inch mode reaches the same unit through Status.ToMm
            // with factor 100.0. Millimetres are scaled as decimal, so 0.29 mm gives 29; the int
            // cast truncates toward zero.
            get
            {
                if (Unit.IsInch)
                {
                    // A new Status instance is created only as the receiver for ToMm; no data from
                    // the connected controller is read here.
                    var status = new JXCController.Status();
                    return (int)status.ToMm((double)NumMove.Value, 100.0);
                }
                else
                {
                    // SetNumMoveValue sets NumMove's Minimum to a positive value, so this result
                    // is normally at least 1; BtnMoveM negates it itself for the reverse
                    // direction.
                    return (int)(NumMove.Value * 100);
                }
            }
        }
        #endregion

        /// <summary>
        /// アセンブリ解決時に自身のアセンブリを返す。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private static System.Reflection.Assembly ResolveEvent(object sender, ResolveEventArgs e)
        {
            // Answers every resolve request with the assembly containing DlgMain, whatever name e
            // asks for.
            return typeof(DlgMain).Assembly;
        }

        /// <summary>
        /// フォームを作成する。
        /// </summary>
        public DlgMain()
        {
            // Culture must be set before InitializeComponent, because ApplyResources reads
            // localized texts and layout for the current UI culture; swapping the order would
            // build the form in the default language.
            InitLanguage();
            InitializeComponent();
            // DropDownadjusting
            comboBox1.ObjectHeight = 40;
            MainMenu.Renderer = new ToolStripProfessionalRenderer(new ToolStripCustomMenuColorTable());
            // Runs after InitializeComponent so WindowState applies to a built form, and before
            // InitStepDataGridView so Unit.IsInch is already restored when UpdateUnit formats the
            // grid and move box.
            LoadIniFile();

            // アラーム
            dlgAlarm = new DlgAlarm(null, null);
            // The alarm dialog is created once and reused for the life of the form; BtnAlarm
            // reopens this instance and UpdateIoStatus feeds it new state on each poll.
            dlgAlarm.ClearAlarm += OnClearAlarm;
            dlgAlarm.ResetAlarm += OnResetAlarm;

            // Only wires the tick handler and interval; polling starts later, from StartTimer,
            // once a controller is found.
            InitTimer();
            // ConnectedSlave is still null here, so step definitions load without a controller and
            // the grid is bound to OfflineController until ChangeController switches it.
            InitStepDataGridView();
            // Tooltips are set last because VisibleToolTip needs Setup.IsShowToolTipHint, which
            // LoadIniFile restored.
            InitToolTip();
        }

        /// <summary>
        /// Pulses coil 68 on then off, and only if both writes succeed rereads the 0x40 words at
        /// 0x0380 so the alarm data held for the slave is refreshed; each step runs only after the
        /// previous one returned Success, and with no controller the id falls back to 0.
        /// </summary>
        private void OnClearAlarm(object sender, EventArgs e)
        {
            var ret = WriteCoil(ConnectedSlave?.SlaveId ?? 0, 68, true, false);
            if (ret == SerialErrorCode.Success)
            {
                ret = WriteCoil(ConnectedSlave?.SlaveId ?? 0, 68, false, false);
            }

            if (ret == SerialErrorCode.Success)
            {
                ret = ports.ReadParameters(ConnectedSlave?.SlaveId ?? 0, 0x0380, 0x0040, true);
            }
        }

        /// <summary>
        /// Sets the reset request and leaves it on; no off write follows here, unlike
        /// SendResetCommand.
        /// </summary>
        private void OnResetAlarm(object sender, EventArgs e)
        {
            WriteCoil(ConnectedSlave?.SlaveId ?? 0, DevReg.SignalOut.RESET_REQ, true, false);
        }

        /// <summary>
        /// ツールチップを初期化する。
        /// </summary>
        private void InitToolTip()
        {
            // ToolTipTextBase keeps each menu item's text so SetToolTip can blank ToolTipText when
            // hints are off and restore it when they are turned on again.
            MenuSetupSafe.ToolTipTextBase = Resources.ToolTipBtnSafe;
            MenuFileOpen.ToolTipTextBase = Resources.ToolTipMenuFileOpen;
            MenuFileSave.ToolTipTextBase = Resources.ToolTipMenuFileSave;
            MenuEditCopy.ToolTipTextBase = Resources.ToolTipMenuEditCopy;
            MenuEditCut.ToolTipTextBase = Resources.ToolTipMenuEditCut;
            MenuEditDelete.ToolTipTextBase = Resources.ToolTipMenuEditDelete;
            MenuEditPaste.ToolTipTextBase = Resources.ToolTipMenuEditPaste;
            MenuOptionScan.ToolTipTextBase = Resources.ToolTipMenuOptionScan;
            MenuOptionSetup.ToolTipTextBase = Resources.ToolTipMenuOptionSetup;
            MenuHelpVersion.ToolTipTextBase = Resources.ToolTipMenuHelpVersion;
            MenuShowHelp.ToolTipTextBase = Resources.ToolTipMenuShowHelp;

            // Controls share the DynamicTitleToolTip; BtnStrokeStudy is assigned twice, and the
            // later call leaves it with the stroke study text.
            ToolTip.SetToolTip(BtnAlarm, Resources.ToolTipBtnAlarm);
            ToolTip.SetToolTip(BtnTest, Resources.ToolTipBtnGo);
            ToolTip.SetToolTip(BtnStrokeStudy, Resources.ToolTipBtnStudyOut);
            ToolTip.SetToolTip(BtnStudyOut, Resources.ToolTipBtnStudyOut);
            ToolTip.SetToolTip(ToggleJog, Resources.ToolTipToggleJog);
            ToolTip.SetToolTip(LblSetupItem, Resources.ToolTipSelectItem);
            ToolTip.SetToolTip(ElementHost, Resources.ToolTipComboSlave);
            ToolTip.SetToolTip(ToggleMonitor, Resources.ToolTipToggleMonitor);
            ToolTip.SetToolTip(BtnReset, Resources.ToolTipBtnReset);
            ToolTip.SetToolTip(BtnStrokeStudy, Resources.ToolTipBtnStrokeStudy);
            ToolTip.SetToolTip(BtnSvre, Resources.ToolTipBtnSvre);
            ToolTip.SetToolTip(BtnBusy, Resources.ToolTipBtnBusy);
            ToolTip.SetToolTip(BtnInp, Resources.ToolTipBtnInp);
            ToolTip.SetToolTip(BtnSeton, Resources.ToolTipBtnSeton);
            ToolTip.SetToolTip(BtnJogM, Resources.ToolTipBtnJog);
            ToolTip.SetToolTip(BtnJogP, Resources.ToolTipBtnJog);
            ToolTip.SetToolTip(BtnMoveM, Resources.ToolTipBtnMove);
            ToolTip.SetToolTip(BtnMoveP, Resources.ToolTipBtnMove);
            ToolTip.SetToolTip(NumMove, Resources.ToolTipNumMove);
            ToolTip.SetToolTip(LblCurrentDriveNo, Resources.ToolTipLblCurrentDriveNo);
            ToolTip.SetToolTip(LblCurrentPosition, Resources.ToolTipLblCurrentPosition);
            ToolTip.SetToolTip(LblCurrentSpeed, Resources.ToolTipLblCurrentSpeed);
            ToolTip.SetToolTip(LblCurrentTorque, Resources.ToolTipLblCurrentTorque);
            ToolTip.SetToolTip(BtnTeaching, Resources.ToolTipBtnTeaching);
            ToolTip.SetToolTip(BtnOrig, Resources.ToolTipBtnOrig);
            ToolTip.SetToolTip(TrackSpeed, Resources.ToolTipTrackSpeed);

            // Applies the saved hint setting at once, so hints that are turned off never appear on
            // the first hover.
            VisibleToolTip();
        }

        /// <summary>
        /// ツールチップの表示状態を設定する。
        /// </summary>
        private void VisibleToolTip()
        {
            // Both the ToolTip component and the menu strip are switched, since menu item tips are
            // shown by the strip rather than by the ToolTip component.
            var isVisible = Setup.IsShowToolTipHint;
            ToolTip.Active = isVisible;
            MainMenu.ShowItemToolTips = isVisible;

            SetToolTips(MainMenu, isVisible);
        }

        /// <summary>
        /// メニューのツールチップの表示状態を設定する。
        /// </summary>
        /// <param name="menu">メニュー</param>
        /// <param name="visible">表示状態</param>
        private void SetToolTips(MenuStrip menu, bool visible)
        {
            // The foreach casts each top-level item to ColorToolStripMenuItem, which holds for the
            // four items the designer adds; top-level items keep their own ToolTipText and only
            // their drop-down children are changed.
            foreach (ColorToolStripMenuItem item in menu.Items)
            {
                SetToolTip(item, visible);
            }
        }

        /// <summary>
        /// メニューのツールチップの表示状態を設定する。
        /// </summary>
        /// <param name="menuItem">メニュー</param>
        /// <param name="visible">表示状態</param>
        private void SetToolTip(ColorToolStripMenuItem menuItem, bool visible)
        {
            // Separators fail the type test and are skipped; nested submenus are handled by
            // recursion, so any depth is covered.
            foreach (var item in menuItem.DropDownItems)
            {
                if (item is ColorToolStripMenuItem menu)
                {
                    // Empty text rather than the base text hides the tip for this item while hints
                    // are off.
                    string message = string.Empty;
                    if (visible)
                    {
                        message = menu.ToolTipTextBase;
                    }

                    menu.ToolTipText = message;
                    if (menu.HasDropDownItems)
                    {
                        SetToolTip(menu, visible);
                    }
                }
            }
        }

        /// <summary>
        /// 発売先国により言語を初期化する
        /// </summary>
        private void InitLanguage()
        {
            // The first entry of LanguageList is the fallback when nothing matches, so the list
            // must hold at least one language.
            var defaultLanguage = PageOptionBasic.LanguageList[0].Culture;

            // "Default" means follow the OS: the two-letter ISO code of the UI culture is compared
            // with the first two characters of each supported culture name, e.g. a system language
            // "de" would match an entry named "de-DE".
            if (Properties.Settings.Default.Language.Equals("Default"))
            {
                var currentLanguage = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
                var languages = PageOptionBasic.LanguageList
                    .Where(i => i.Culture.Substring(0, 2) == currentLanguage)
                    .ToList();
                if (0 < languages.Count)
                {
                    // 言語が見つかった場合は翻訳対応の言語に切り替える。
                    defaultLanguage = languages[0].Culture;
                }
            }
            else
            {
                // A saved name must equal a list entry exactly; an unknown saved name leaves the
                // first list entry in force.
                var languages = PageOptionBasic.LanguageList
                    .Where(i => i.Culture == Properties.Settings.Default.Language)
                    .ToList();
                if (0 < languages.Count)
                {
                    // 言語が見つかった場合は翻訳対応の言語に切り替える。
                    defaultLanguage = languages[0].Culture;
                }
            }

            // Passing false ignores the user's regional overrides, so numbers and dates use the
            // culture's own defaults.
            var culture = new CultureInfo(defaultLanguage, false);

            // Both UI and formatting cultures are set for this thread, and Resources.Culture is
            // pinned as well so resource lookups made from any thread use the same language.
            Thread.CurrentThread.CurrentUICulture = culture;
            Thread.CurrentThread.CurrentCulture = culture;
            Properties.Resources.Culture = culture;
            // language stores the resolved culture name rather than "Default", and SaveIniFile
            // writes it back, so later starts use this concrete choice.
            language = Thread.CurrentThread.CurrentUICulture.ToString();
        }

        /// <summary>
        /// ウィンドウメッセージ処理
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // WM_CLOSE arrives before FormClosing; setting IsApplicationExit here makes the serial
            // wrappers stop restarting the poll timer, and the servo-off check is taken while the
            // connection is still open.
            if (m.Msg == WM_CLOSE)
            {
                // 終了中であることを記録する
                IsApplicationExit = true;
                isSendCommandBeforeExit = CheckNeedServoOffBeforeExit();
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// 終了前に必要なサーボオフが必要か
        /// </summary>
        /// <returns>要/不要</returns>
        public bool CheckNeedServoOffBeforeExit()
        {
            // Returns the TEACHING_REQ output bit as held by ConnectedSlave; with no controller
            // the null-conditional chain yields false.
            if (ConnectedSlave?.ReadOutData(DevReg.SignalOut.TEACHING_REQ, 1)[0] ?? false)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 終了時の初期化
        /// </summary>
        private void DlgMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The check is repeated here so a close that did not pass through WM_CLOSE still stops
            // the actuator; SafeExitActuator checks once more itself before sending anything.
            if (CheckNeedServoOffBeforeExit())
            {
                // 強制的にサーボオフする
                SafeExitActuator();
            }
            // Application.Exit ends the message loop for all open forms, not only this one.
            Application.Exit();
        }

        /// <summary>
        /// 終了後の初期化
        /// </summary>
        private void DlgMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // ポートをクリアする
            ports.ClearPorts(null);

            // Settings are saved on FormClosed so the final window state and the language and
            // columns chosen in the options dialog are written.
            SaveIniFile();
        }

        /// <summary>
        /// 設定ファイルへ書き込む。
        /// </summary>
        private void SaveIniFile()
        {
            // WindowState is stored as it is, so a form closed while minimized starts minimized
            // next time.
            Settings.Default.WindowState = WindowState;
            Settings.Default.StepVisible = columnVisible;
            Settings.Default.IsInch = Unit.IsInch;
            Settings.Default.Language = language;
            Settings.Default.IsShowToolTipHint = Setup.IsShowToolTipHint;

            Settings.Default.Save();
        }

        /// <summary>
        /// iniファイルを取得する。
        /// </summary>
        private void LoadIniFile()
        {
            // Any exception while reading stored settings resets all settings to defaults and
            // saves them, so the next start reads defaults; properties assigned before the
            // exception keep their values for this run.
            try
            {
                WindowState = Settings.Default.WindowState;
                Unit.IsInch = Settings.Default.IsInch;
                Setup.IsShowToolTipHint = Settings.Default.IsShowToolTipHint;
            }
            catch (Exception)
            {
                Properties.Settings.Default.Reset();
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// 状態監視の周期タイマー処理初期化
        /// </summary>
        private void InitTimer()
        {
            // A Windows Forms timer ticks on the UI thread, so OnTimer may touch controls
            // directly.
            GetStatusTimer.Tick += OnTimer;
            GetStatusTimer.Interval = readStatusInterval;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void DlgMain_Shown(object sender, EventArgs e)
        {
            // Scanning starts in Shown rather than the constructor so the form is visible as owner
            // of the progress and message dialogs.
            ReadAllWithProgress();
        }

        /// <summary>
        /// 現在値を元に停止する
        /// </summary>
        private void SafeExitActuator()
        {
            // Acts only while the TEACHING_REQ output is on, otherwise nothing is sent; each
            // WriteCoil below stops and restarts polling itself, so polling may resume between
            // writes unless the app is exiting.
            if (CheckNeedServoOffBeforeExit())
            {
                MessageBox.Show(this,
                    Resources.MsgSetMonitorMode,
                    Resources.MsgInfoTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

                StopTimer();

                // Copies the first 50 output bits so the block write below resends bits 24 to 32
                // with only Hold and the Cx bits changed.
                var portValue = ConnectedSlave.ReadOutData(0, 50);

                //Hold=0
                portValue[24] = false;

                //Cx=0
                for (var i = 26; i <= 33; ++i)
                {
                    portValue[i] = false;
                }

                // Order of writes: P.RESET and TEACHING_REQ off first, then Hold and Cx, then
                // READY last; results are not checked, so a failed write does not stop the ones
                // after it.
                WriteCoil(ConnectedSlave.SlaveId, 49, false, false); //P.RESET=OFF
                WriteCoil(ConnectedSlave.SlaveId, DevReg.SignalOut.TEACHING_REQ, false, false); //IO Test=OFF
                // Writes 9 coils starting at address 24, taking elements 24 through 32 of the
                // copy.
                WriteCoils(ConnectedSlave.SlaveId, 24, 9, portValue.GetRange(24, 9), false); //Hold,CX OFF
                WriteCoil(ConnectedSlave.SlaveId, DevReg.SignalOut.READY, false, false); //Svon=OFF
            }
        }

        /// <summary>
        /// 指定したSlaveIDのスレーブをコンボボックスで選択する。
        /// </summary>
        /// <param name="slaveId">SlaveID</param>
        private void ChangeIndexComboSlave(int slaveId = -1)
        {
            // slaveInfos must already be built by InitComboSlave; the default id -1 or an id with
            // no entry leaves the selection untouched.
            var matchingInfos = slaveInfos.ToList()
                .Where(i => i.SlaveId == slaveId)
                .ToList();

            if (slaveId >= 0)
            {
                if (0 < matchingInfos?.Count)
                {
                    // A minimized window is restored so the newly selected controller is visible.
                    if (WindowState == FormWindowState.Minimized)
                    {
                        WindowState = FormWindowState.Normal;
                    }

                    // Clearing first forces a WPF SelectionChanged even when matchingInfos[0] is
                    // already selected, so the selection handler runs again.
                    ComboSlave.SelectedItem = null;
                    ComboSlave.SelectedItem = matchingInfos[0];
                }
            }
        }

        /// <summary>
        /// コンボボックスで選択中のスレーブ情報に更新する。
        /// </summary>
        /// <returns>接続したSlaveID</returns>
        private uint UpdateSlaveInfo()
        {
            // SelectedValue comes from SelectedValuePath "SlaveId"; a failed parse leaves slaveId
            // at 0, and an empty combo or missing selection returns 0 without touching
            // ConnectedSlave.
            if (ComboSlave.Items.Count > 0 && ComboSlave.SelectedValue != null)
            {
                uint.TryParse(ComboSlave.SelectedValue.ToString(), out var slaveId);
                return UpdateSlaveInfo(slaveId);
            }

            return 0;
        }

        /// <summary>
        /// 指定したスレーブ情報に更新する。
        /// </summary>
        /// <param name="newSlaveId">接続するSlaveID</param>
        /// <returns>接続したSlaveID</returns>
        private uint UpdateSlaveInfo(uint newSlaveId)
        {
            // An id with no controller in ports falls back to OfflineController and id 0, and the
            // combo is asked to select id 0; ChangeIndexComboSlave does nothing if no entry has id
            // 0.
            var controller = ports.GetController(newSlaveId);
            if (controller == null)
            {
                controller = OfflineController;
                newSlaveId = 0;
                ChangeIndexComboSlave(0);
            }

            // ChangeController compares against the previous ConnectedSlave, so ConnectedSlave
            // must not be updated before this call.
            ChangeController(controller);
            ConnectedSlave = controller;
            return newSlaveId;
        }

        /// <summary>
        /// 1つのスレーブを取得する。
        /// </summary>
        /// <param name="slaveId">取得スレーブID</param>
        public Slave GetSlave(uint slaveId)
        {
            return ports.GetController(slaveId);
        }

        /// <summary>
        /// 進捗を表示しながらコントローラの情報を全て読み込む。
        /// </summary>
        /// <param name="isScan">コントローラを検索する場合はtrue</param>
        public SerialErrorCode ReadAllWithProgress(bool isScan = true)
        {
            // The first attempt uses the given scan flag; if nothing is found, the user is looped
            // through communication settings until a controller is found, they decline, or the app
            // is closing.
            var isFound = ReadInitParameter(isScan);
            if (!isFound)
            {
                isFound = ReSearchControllers();
            }

            if (isFound)
            {
                // The return value is Success on both paths; whether a controller was found shows
                // only in the message and in polling being started.
                MessageBox.Show(Resources.MegInfoEasyMode,
                    Resources.MsgInfoTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                StartTimer();
            }

            return SerialErrorCode.Success;
        }

        /// <summary>
        /// 進捗ダイアログを表示して初期パラメータを読み込む。
        /// </summary>
        /// <param name="isScan">コントローラを検索する場合はtrue</param>
        /// <returns>読み込めた場合はtrue</returns>
        private bool ReadInitParameter(bool isScan = true)
        {
            var isSuccess = false;
            // isInitialize stays set for the whole dialog so StartTimer, which every wrapper calls
            // after its read, does not start polling in the middle of initialization.
            isInitialize = true;
            using (var dlg = new DlgProgress(Resources.ConfirmConnectedController, ProgressDialog_DoWork, isScan))
            {
                // Success needs both an OK close and a SerialErrorCode.Success result from the
                // worker; any other combination counts as not found.
                if (dlg.ShowDialog(this) == DialogResult.OK && (SerialErrorCode)dlg.Result == SerialErrorCode.Success)
                {
                    isSuccess = true;
                }

                isInitialize = false;
            }

            return isSuccess;
        }

        /// <summary>
        /// 通信設定を確認しながらコントローラを再検索する。
        /// </summary>
        /// <returns>見つかった場合はtrue</returns>
        private bool ReSearchControllers()
        {
            // Each pass asks whether to check communication settings: Yes opens the setup dialog
            // and rescans if it yields a connected slave, No closes the form and ends the loop;
            // IsApplicationExit set by WM_CLOSE also ends it.
            var isFound = false;
            while (!isFound && !IsApplicationExit)
            {
                if (MessageBox.Show(Resources.MsgInfoConfirmComms,
                    Resources.MsgInfoTitle,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    if (CheckComms())
                    {
                        // If CheckComms finds no connected slave, isFound stays false and the
                        // question is asked again.
                        isFound = ReadInitParameter(true);
                    }
                }
                else
                {
                    Close();
                    break;
                }
            }

            return isFound;
        }

        /// <summary>
        /// 進捗ダイアログの読み込み処理。
        /// </summary>
        private void ProgressDialog_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the BackgroundWorker thread. The selection handler is detached so
            // programmatic selections through ChangeIndexComboSlave do not run SafeExitActuator
            // and UpdateConnectedSlave; both return paths re-attach it.
            ComboSlave.SelectionChanged -= ComboSlave_SelectionChangeCommitted;
            var ret = SerialErrorCode.Success;
            var bw = (BackgroundWorker)sender;
            // The argument is the DlgProgress.ProgressThreadArgument carrying the isScan flag;
            // without a scan, only slaves already known to ports are used.
            if ((e.Argument as DlgProgress.ProgressThreadArgument).IsScan)
            {
                ScanSlave(bw, null, null);
            }

            // Only slaves reported Connected are initialized; with none, the result is
            // IllegalArgumentError and the form falls back to the offline controller below.
            var selection = ports.GetSlaveInfo().FindAll(item => item.Status == SlaveInfo.SlaveStatus.Connected);
            if (selection.Count > 0)
            {
                // Selection runs on the WPF dispatcher because the combo belongs to the UI thread;
                // Invoke blocks this worker until it is applied.
                ComboSlave.Dispatcher.Invoke(new Action(() =>
                {
                    ChangeIndexComboSlave((int)selection[0].SlaveId);
                }));

                // The error check sits at the top of the loop, so a failed ReadInit cancels the
                // work before the next slave; ReadInit also returns IllegalArgumentError for a
                // slave already initialized at its baud rate, which counts as failure here.
                foreach (var info in selection)
                {
                    if (ret != SerialErrorCode.Success)
                    {
                        e.Cancel = true;
                        e.Result = ret;
                        ComboSlave.SelectionChanged += ComboSlave_SelectionChangeCommitted;
                        return;
                    }

                    ret = ReadInit(info);
                }

                // Selection is repeated after all reads so the first connected slave ends up
                // selected even if ReadInit selected later slaves along the way.
                ComboSlave.Dispatcher.Invoke(new Action(() =>
                {
                    ChangeIndexComboSlave((int)selection[0].SlaveId);
                }));
            }
            else
            {
                ret = SerialErrorCode.IllegalArgumentError;
            }

            if (ret != SerialErrorCode.Success)
            {
                // On failure the offline controller is assigned directly and the display refresh
                // is posted to the UI thread, since this method normally runs on the worker.
                ConnectedSlave = OfflineController;
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(() =>
                    {
                        UpdateConnectedSlave();
                    }));
                }
                else
                {
                    UpdateConnectedSlave();
                }
            }

            // DlgProgress exposes this value as dlg.Result, which ReadInitParameter compares with
            // Success.
            e.Result = ret;
            ComboSlave.SelectionChanged += ComboSlave_SelectionChangeCommitted;
        }

        /// <summary>
        /// スレーブの初期情報を読み込む。
        /// </summary>
        /// <param name="info">スレーブ情報</param>
        private SerialErrorCode ReadInit(SlaveInfo info)
        {
            // Stays IllegalArgumentError when the slave is not Connected or was already initialized at this baud
            // rate.
            var ret = SerialErrorCode.IllegalArgumentError;
            // Runs on the worker thread; each wrapper call stops polling and would restart it, but
            // isInitialize keeps StartTimer from doing so during this sequence.
            if (info.Status == SlaveInfo.SlaveStatus.Connected && !ports.IsControllerInitDone(info.SlaveId, info.BaudRate))
            {
                ret = ReadStatus(info.SlaveId, false);
                if (ret == SerialErrorCode.Success)
                {
                    ret = ReadInputStatus(info.SlaveId, false);
                }

                if (ret == SerialErrorCode.Success)
                {
                    // SetAlarm reads the alarm status held by ports after the input read and posts
                    // the button update to the UI thread when called off it.
                    SetAlarm(info.SlaveId);
                    ret = ReadOutputStatus(info.SlaveId, false);
                }

                // ret is overwritten here whatever the status and IO reads returned, so a failed
                // read there does not stop the parameter, alarm and step data reads that follow.
                ret = ReadAllParameters(info.SlaveId, false);
                if (ret == SerialErrorCode.Success)
                {
                    ret = ReadAllAlarms(info.SlaveId, false);
                }

                if (ret == SerialErrorCode.Success)
                {
                    ret = ReadAllStepDatas(info.SlaveId, false);
                }

                if (ret == SerialErrorCode.Success)
                {
                    // Two words at 0x9011 are read last; the slave is marked initialized only if
                    // parameters, alarms, step data and this read all succeed.
                    ret = ReadParameter(info.SlaveId, 0x9011, 0x0002, false);
                }

                if (ret == SerialErrorCode.Success)
                {
                    // Marking init done makes a later ReadInit for the same slave and baud rate
                    // skip every read.
                    ports.SetControllerInitDone(info.SlaveId);
                    ComboSlave.Dispatcher.Invoke(new Action(() =>
                    {
                        ChangeIndexComboSlave((int)info.SlaveId);
                    }));
                }

                // BeginInvoke posts the refresh without waiting, so the worker moves on to the
                // next slave while the UI updates.
                BeginInvoke(new MethodInvoker(() =>
                {
                    UpdateConnectedSlave();
                }));
            }

            return ret;
        }

        /// <summary>
        /// ステップデータテーブルを初期化する。
        /// </summary>
        private void InitStepDataGridView()
        {
            // The column visibility list read from settings is passed to the grid here and written
            // back by SaveIniFile.
            columnVisible = Settings.Default.StepVisible;
            // ref lets GetParameters fill or replace StepDataList from the step definition
            // database; ConnectedSlave is still null at this point.
            StepDriver.GetParameters(ConnectedSlave, ref StepDataList);
            DataGridStepList.Initialize(StepDataList);
            DataGridStepList.ChangeController(OfflineController);
            DataGridStepList.VisibleColumns(columnVisible);
            UpdateUnit();
        }

        /// <summary>
        /// 状態取得タイマーを開始する。
        /// </summary>
        private void StartTimer()
        {
            // Polling starts only when the timer is idle, the slave id is non-zero, its EEPROM
            // init is done, monitoring is not stopped, and the app is neither exiting nor
            // initializing; any failed condition leaves polling off without notice.
            if (!GetStatusTimer.Enabled)
            {
                var isConnected = (ConnectedSlave?.SlaveId ?? 0) != 0;
                if (isConnected)
                {
                    if ((ConnectedSlave?.IsEepInitDone ?? false) && !IsStopMonitorMode && !IsApplicationExit && !isInitialize)
                    {
                        // The timer must be started on the UI thread that owns it; from a worker
                        // the start is posted and this method returns before it happens.
                        if (InvokeRequired)
                        {
                            BeginInvoke(new MethodInvoker(() =>
                            {
                                GetStatusTimer.Start();
                            }));
                            return;
                        }

                        GetStatusTimer.Start();
                    }
                }
            }
        }

        /// <summary>
        /// 状態取得タイマーを停止する。
        /// </summary>
        public void StopTimer()
        {
            // WaitProcess checks duringMonitor for up to readStatusInterval / 50 = 6 rounds of 50
            // ms, about 300 ms, before the timer is stopped.
            WaitProcess(ref duringMonitor);
            if (InvokeRequired)
            {
                // From a background thread the caller waits until the UI thread has stopped the
                // timer, so no tick runs after this returns.
                Invoke(new MethodInvoker(() =>
                {
                    GetStatusTimer.Stop();
                }));
                return;
            }

            GetStatusTimer.Stop();
        }

        /// <summary>
        /// 機種選択コンボボックスの選択が変更された際の処理。
        /// </summary>
        private void ComboSlave_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SafeExitActuator runs while ConnectedSlave is still the previous controller, so
            // leaving it happens before the switch.
            SafeExitActuator();
            UpdateConnectedSlave();
        }

        /// <summary>
        /// 原点復帰結果により復帰中フラグを停止する。
        /// </summary>
        private void CompletedOrig()
        {
            // The wait flag is cleared first so EnableControls re-enables the buttons on the next
            // poll; if the coil write fails, the ORIGIN_REQ bit is cleared in ConnectedSlave's
            // data through WriteOutData instead.
            isWaitExecDone = false;
            if (WriteCoil(ConnectedSlave?.SlaveId ?? 0, DevReg.SignalOut.ORIGIN_REQ, false) != SerialErrorCode.Success)
            {
                ConnectedSlave.WriteOutData(DevReg.SignalOut.ORIGIN_REQ, false);
            }
        }

        /// <summary>
        /// 移動結果により移動中フラグを停止する。
        /// </summary>
        private void CompletedMove()
        {
            // If the write fails, the TARGET_MOVE_REQ bit is cleared in ConnectedSlave's data
            // instead. Unchecking the move toggles raises their CheckedChanged handlers, which act
            // only while the button is Enabled; for inching moves EnableControls disabled them
            // when the move started.
            if (WriteCoil(ConnectedSlave?.SlaveId ?? 0, DevReg.SignalOut.TARGET_MOVE_REQ, false) != SerialErrorCode.Success)
            {
                ConnectedSlave.WriteOutData(DevReg.SignalOut.TARGET_MOVE_REQ, false);
            }

            BtnMoveP.Checked = false;
            BtnMoveM.Checked = false;
            isWaitExecDone = false;
        }

        /// <summary>
        /// 状態取得周期イベント処理。
        /// </summary>
        private void OnTimer(object sender, EventArgs e)
        {
            // Runs on the UI thread every 300 ms. A tick is skipped while duringMonitor is set or
            // no controller with a positive id is selected; otherwise status, inputs, coils and,
            // when needed, the alarm block are read in order, each only after the previous read
            // succeeded.
            using (var mutex = new Mutex())
            {
                var wait = true;
                mutex.WaitOne();

                try
                {
                    wait = duringMonitor;
                }
                finally
                {
                    mutex.ReleaseMutex();
                }

                if (!wait)
                {
                    var slaveId = ConnectedSlave?.SlaveId ?? 0;
                    if (slaveId > 0)
                    {
                        mutex.WaitOne();
                        try
                        {
                            duringMonitor = true;
                        }
                        finally
                        {
                            mutex.ReleaseMutex();
                        }

                        // ports is called directly instead of through the wrappers, so the poll
                        // itself never stops or restarts the timer; isOnce is true for each read.
                        SerialErrorCode ret = ports.ReadStatus(slaveId, true);
                        if (ret == SerialErrorCode.Success)
                        {
                            // Reads 0x60 = 96 input bits from address 0, the same range the
                            // ReadInputStatus overload uses.
                            ret = ports.ReadInputDiscretes(slaveId, 0x00, 0x60, true);
                        }

                        if (ret == SerialErrorCode.Success)
                        {
                            // IN を読み始めた時にアラームが変化したら
                            SetAlarm(slaveId);
                            // Reads the same 96-bit range of coils after the alarm button is
                            // updated from the new input state.
                            ret = ports.ReadCoils(slaveId, 0x00, 0x60, true);
                        }

                        // isAlarm holds the state from the previous tick, so the alarm block is
                        // read on every tick while an alarm is on and once more on the tick after
                        // it clears; e.g. states true, true, false, false give reads on the first
                        // three ticks only.
                        var isConnectedSlaveAlarm = ConnectedSlave?.IsAlarm ?? false;

                        // アラーム情報 OUT を読み始めた時にアラームが変化したら
                        if (ret == SerialErrorCode.Success && (isAlarm || isConnectedSlaveAlarm))
                        {
                            // エラー情報読み込み 
                            ret = ports.ReadParameters(slaveId, 0x380, 0x0040, true);
                            // Updated only when this branch runs, so a failed earlier read keeps
                            // the old value until a later tick succeeds.
                            isAlarm = isConnectedSlaveAlarm;
                        }

                        // The flag is cleared before the display refresh, so a StopTimer caller
                        // waiting in WaitProcess is released as soon as the serial work ends.
                        mutex.WaitOne();
                        try
                        {
                            duringMonitor = false;
                        }
                        finally
                        {
                            mutex.ReleaseMutex();
                        }

                        // The display refreshes even when a read failed, using whatever data
                        // ConnectedSlave holds.
                        UpdateIoStatus();
                    }
                }
            }
        }


        /// <summary>
        /// 状態表示を更新する。
        /// </summary>
        private void UpdateIoStatus()
        {
            // The alarm button blink comes from ports' alarm status; the alarm dialog and the main
            // controls then read the same ConnectedSlave.
            UpdateToolStripCtrl();

            // アラーム ダイアログ更新
            dlgAlarm.UpdateIoStatus(ConnectedSlave);

            UpdateState(ConnectedSlave);
        }

        /// <summary>
        /// コントローラの状態を表示する。
        /// </summary>
        /// <param name="controller">コントローラ</param>
        private void UpdateState(Slave controller)
        {
            // A null controller leaves every control as it is.
            if (controller != null)
            {
                EnableControls(controller);
                // ReadStatus on the Slave object supplies the drive number, position, speed and
                // torque labels.
                UpdatePosition(controller.ReadStatus());
            }
        }

        /// <summary>
        /// 各機能のコントロールの有効無効を設定する
        /// </summary>
        /// <param name="controller">コントローラ</param>
        private void EnableControls(Slave controller)
        {
            // All state comes from bits held by the controller object: TEACHING_REQ output
            // (written by ChangeMode), READY output (written by SetSvon), ORIGIN_DONE input,
            // ORIGIN_REQ output and IsAlarm. With a null controller every flag is false, so almost
            // every control ends disabled.
            var isConnect = (controller?.SlaveId ?? 0) != 0;
            var isIoEnable = controller?.ReadOutData(DevReg.SignalOut.TEACHING_REQ, 1)[0] ?? false;
            var isSvon = controller?.ReadOutData(DevReg.SignalOut.READY, 1)[0] ?? false;
            var isProgDone = controller?.ReadInData(DevReg.SignalIn.ORIGIN_DONE, 1)[0] ?? false;
            var isAlarm = controller?.IsAlarm ?? false;
            var isBusy = controller?.ReadOutData(DevReg.SignalOut.ORIGIN_REQ, 1)[0] ?? false;
            var IsJogDisp = false;
            if (controller != null)
            {
                // The hard cast expects every non-null controller to be a JxcController;
                // IsEepPulseType true disables MenuSetupSafe here and the cut, copy, paste and
                // delete items in ChangeController.
                IsJogDisp = ((JxcController)controller).IsEepPulseType;
            }

            // isEnabled needs a connection, TEACHING_REQ on, no alarm and READY on; most motion
            // controls add ORIGIN_DONE, no running origin request, and no command being observed
            // through isWaitExecDone.
            var isEnabled = (isConnect && isIoEnable && !isAlarm) && isSvon;

            //
            // 動作状態
            //
            ToggleMonitor.Enabled = isConnect;
            BtnReset.Enabled = isConnect;
            MenuSetupSafe.Enabled = (isEnabled && !IsJogDisp);
            // A checked monitor toggle means TEACHING_REQ is off.
            ToggleMonitor.Checked = !isIoEnable;
            BtnSeton.Checked = isProgDone;
            // The indicators mirror input bits 73, INPOS, 72 and 85; they are LabelEllipse
            // controls with CheckOnClick false, so clicking them does not change them.
            BtnSvre.Checked = controller?.ReadInData(73, 1)[0] ?? false;
            BtnInp.Checked = controller?.ReadInData(DevReg.SignalIn.INPOS, 1)[0] ?? false;
            BtnBusy.Checked = controller?.ReadInData(72, 1)[0] ?? false;
            BtnStudyOut.Checked = controller?.ReadInData(85, 1)[0] ?? false;

            //
            // 制御情報
            //
            BtnOrig.Checked = isBusy;

            //
            // 原点復帰
            //
            ToggleJog.Checked = isSvon;
            // Origin return does not require ORIGIN_DONE, unlike the test move and inching, so it
            // can be run first.
            BtnOrig.Enabled = isEnabled && !isBusy && !isWaitExecDone;

            //
            // テストムーブ
            //
            BtnTest.Enabled = isEnabled && isProgDone && !isBusy && !isWaitExecDone;

            //
            // ストローク調査
            //
            BtnStrokeStudy.Enabled = BtnStrokeStudy.Visible && isEnabled && !isWaitExecDone;

            //
            // ジョグ運転
            //
            ToggleJog.Enabled = isIoEnable;

            //
            // 寸動移動
            //
            NumMove.Enabled = isEnabled && isProgDone && !isBusy && !isWaitExecDone;
            // Jog buttons ignore ORIGIN_DONE and isWaitExecDone: a jog lasts only while the button
            // is held and is ended by the reset sent on mouse-up.
            BtnJogM.Enabled = isEnabled && !isBusy;
            BtnJogP.Enabled = isEnabled && !isBusy;

            //
            // ジョグ移動
            //
            BtnMoveM.Enabled = isEnabled && isProgDone && !isBusy && !isWaitExecDone;
            BtnMoveP.Enabled = isEnabled && isProgDone && !isBusy && !isWaitExecDone;
            TrackSpeed.Enabled = isEnabled && !isBusy;
        }

        /// <summary>
        /// CTRL再検索要求時のイベント処理
        /// </summary>
        /// <param name="bw">進捗を表示するダイアログ</param>
        /// <param name="newSearchIdList">再検索SlaveID</param>
        /// <param name="callback">SerialPortのCallback</param>
        public List<Slave> ReScanSlave(BackgroundWorker bw, List<uint> newSearchIdList = null, JxcSerialPort.FoundControllerHandler callback = null)
        {
            // Entry point for other dialogs: rescans, only the given ids when a list is passed,
            // and returns the found controllers; a null list from ports becomes a single-entry
            // list with the offline controller.
            ScanSlave(bw, newSearchIdList, callback);

            return GetFoundControllers();
        }

        /// <summary>
        /// 見つかったコントローラを取得する。
        /// </summary>
        /// <returns>見つかったList<Slave></returns>
        private List<Slave> GetFoundControllers()
        {
            var controllers = ports.GetControllers();

            if (controllers == null)
            {
                controllers = new List<Slave>() { OfflineController };
            }
            return controllers;
        }

        /// <summary>
        /// 現在のスレーブスキャン番号を取得する。
        /// </summary>
        /// <returns>スレーブスキャン番号</returns>
        public int GetCurrentScanNum()
        {
            return ports.GetCurrentScanNum();
        }

        /// <summary>
        /// 機種を検索する
        /// </summary>
        /// <param name="bw">BackgroundWorker</param>
        /// <param name="newSearchIdList"></param>
        /// <param name="callback"></param>
        public void ScanSlave(BackgroundWorker bw, List<uint> newSearchIdList = null, JxcSerialPort.FoundControllerHandler callback = null)
        {
            ports.ClearPorts(null);

            // ポートを探す
            ports.SearchAvailablePorts(bw, newSearchIdList, null, callback);

            // From a worker thread the combo and selection are rebuilt through Invoke, which waits
            // for the rebuild to finish before returning.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    // 新規コントローラリストを初期化
                    InitToolStripCtrl();
                }));
                return;
            }

            InitToolStripCtrl();
        }

        /// <summary>
        /// ツールチップのイベント処理
        /// </summary>
        private void DataGridStepList_SetInfoEvent(object sender, StepDataDataGridView.SetInfoEventArgs e)
        {
            // Tag receives the title and HtmlText the body the grid sends for the current item.
            TextInfo.Tag = e.Title;
            TextInfo.HtmlText = e.Info;
        }

        /// <summary>
        /// ステップデータテーブルの値変更および、選択行の変更時の状態表示を行う。
        /// </summary>
        private void DataGridStepList_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Edits are written only once the controller's EEPROM init is done, so no write
            // reaches a controller whose EEPROM was not read.
            if (ConnectedSlave?.IsEepInitDone ?? false)
            {
                Download(1024, 1024);
            }
        }

        /// <summary>
        /// アクチュエータに指定したアドレス、指定した長さのバッファを送信する。
        /// </summary>
        /// <param name="wAddress">アドレス</param>
        /// <param name="wLength">長さ</param>
        private void Download(uint wAddress, uint wLength)
        {
            // Collects each visible, downloadable item marked Update and writes one block from the
            // lowest word address to the end of the last item at the highest address. Example:
            // items at 1040 (2 words) and 1045 (1 word) give start 1040 and length 1045 - 1040 + 1
            // = 6; words in between are resent from ConnectedSlave's buffer.
            var slaveId = ConnectedSlave?.SlaveId ?? 0;
            if (slaveId > 0)
            {
                // コミット
                DataGridStepList.NotifyCurrentCellDirty(true);
                // Committing first moves a pending cell edit into StepDataList, so the statuses
                // checked below include it.
                DataGridStepList.CommitEdit(DataGridViewDataErrorContexts.Commit);
                Cursor.Current = Cursors.WaitCursor;
                var list = new List<StepDataItem>();
                foreach (var row in StepDataList.StepList)
                {
                    list.AddRange(row.VisibleItemList.Where(i => i != null && i.CanDownloadValue && i.Status == EditStatus.Update));
                }

                if ((list != null) && 0 < list.Count)
                {
                    // ApplyEdit is called on StepDataList before ReadBufferData supplies the bytes
                    // to send.
                    StepDataList.ApplyEdit();
                    var startAddress = list.Min(i => i.WordAddressDec);
                    var endAddress = list.Max(i => i.WordAddressDec);
                    var endList = list.Where(i => i.WordAddressDec == endAddress).ToList();
                    var length = endAddress - startAddress + endList[endList.Count - 1].Word;
                    if (WriteParameter(ConnectedSlave.SlaveId, startAddress, length, ConnectedSlave.ReadBufferData(startAddress, length), false) == SerialErrorCode.Success)
                    {
                        // After a successful write, step values are reloaded from the controller
                        // object and the grid is redrawn.
                        StepDataList.InitParameters(ConnectedSlave);
                        DataGridStepList.Refresh();
                    }
                }

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// ツールバーの選択状態を変更する処理
        /// </summary>
        public void InitToolStripCtrl()
        {
            // The current id is captured before InitComboSlave rebuilds the list, so the same
            // controller is reselected if ports still holds it; otherwise the offline one is used.
            var slaveId = ConnectedSlave?.SlaveId ?? 0;

            InitComboSlave();
            UpdateSlaveInfo(slaveId);

            UpdateToolStripCtrl();
        }

        /// <summary>
        /// 機種選択コンボボックスに接続中のスレーブ情報を設定する。
        /// </summary>
        private void InitComboSlave()
        {
            // slaveInfos keeps id 0 entries, but only Connected, searched slaves are bound to the combo.
            // When none qualify, the combo keeps its previous items.
            slaveInfos = new ObservableCollection<SlaveInfo>(ports.GetSlaveInfo()
                .Where(i => (i.Status == SlaveInfo.SlaveStatus.Connected && i.IsSearch) || i.SlaveId == 0));
            comboDataSource = new List<SlaveInfo>(slaveInfos);

            if (comboDataSource.Where(i => i.Status == SlaveInfo.SlaveStatus.Connected && i.IsSearch).Count() > 0)
            {
                slaveBinding.DataSource = comboDataSource.Where(i => i.Status == SlaveInfo.SlaveStatus.Connected && i.IsSearch);
                ComboSlave.ItemsSource = slaveBinding;
                // The "SlaveId" value path is what UpdateSlaveInfo parses back into a uint.
                ComboSlave.SelectedValuePath = "SlaveId";
                ComboSlave.DisplayMemberPath = "Description";
            }
        }

        /// <summary>
        /// ツールバーの状態を更新する。
        /// </summary>
        private void UpdateToolStripCtrl()
        {
            UpdateToolStripCtrl(ConnectedSlave);
        }

        /// <summary>
        /// ツールバーの状態を更新する。
        /// </summary>
        /// <param name="controller">コントローラ</param>
        private void UpdateToolStripCtrl(Slave controller)
        {
            // Called on every poll tick through UpdateIoStatus, keeping the alarm blink in step
            // with the connected slave.
            SetAlarm();
            SetStatusToolStripCtrl(controller);
        }

        /// <summary>
        /// 接続コントローラを更新する。
        /// </summary>
        public void UpdateConnectedSlave()
        {
            // Reads the combo selection into ConnectedSlave first, then refreshes the alarm
            // indicator for it.
            UpdateSlaveInfo();
            UpdateToolStripCtrl();
        }

        /// <summary>
        /// アラーム状態を判定してボタンに設定するイベント処理。
        /// </summary>
        private void SetAlarm()
        {
            // With no controller, the alarm status is asked for id 0.
            SetAlarm(ports.GetAlarmStatus(ConnectedSlave?.SlaveId ?? 0));
        }

        /// <summary>
        /// アラーム状態を判定してボタンに設定するイベント処理。
        /// </summary>
        /// <param name="slaveId">SlaveId</param>
        private void SetAlarm(uint slaveId)
        {
            // The status is read on the calling thread; only the button update is posted to the UI
            // thread.
            var alarm = ports.GetAlarmStatus(slaveId);
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() =>
                {
                    SetAlarm(alarm);
                }));
                return;
            }

            SetAlarm(alarm);
        }

        /// <summary>
        /// アラーム状態を判定してボタンに設定するイベント処理。
        /// </summary>
        /// <param name="isAlarm">アラーム有無</param>
        private void SetAlarm(bool isAlarm)
        {
            // IsBlink is assigned only on a change, so the button is not set to the same value
            // every 300 ms.
            if (BtnAlarm.IsBlink != isAlarm)
            {
                BtnAlarm.IsBlink = isAlarm;
            }
        }

        /// <summary>
        /// ビット配列に変換する。
        /// </summary>
        /// <param name="value">1byteデータ</param>
        /// <param name="bLength">配列長さ</param>
        /// <returns></returns>
        private List<bool> ConvertByteToBoolArray(byte value, int bLength)
        {
            // Produces least significant bit first and pads with false up to 8 entries. Example:
            // value 5 with bLength 8 gives on, off, on, then five off; a bLength above 8 gives
            // bLength entries, the extra ones false.
            var list = new List<bool>(); ;
            var val = value;
            for (var i = 0; i < bLength; i++)
            {
                var b = false;
                if ((val & 0x1) == 1)
                {
                    b = true;
                }

                list.Add(b);
                val = (byte)(val >> 1);
            }

            for (var j = 0; j < 8 - bLength; j++)
            {
                list.Add(false);
            }
            return list;
        }

        /// <summary>
        /// ツールバーのステータス情報を表示する。
        /// </summary>
        /// <param name="controller">コントローラ</param>
        private void SetStatusToolStripCtrl(Slave controller)
        {
        }

        /// <summary>
        /// 処理終了を待つ。
        /// </summary>
        /// <param name="waitFlg">終了待ちフラグ</param>
        /// <returns></returns>
        private bool WaitProcess(ref bool waitFlg)
        {
            // タイムアウト:(readStatusInterval / 50) 回 × 50ms
            var timeOut = readStatusInterval / 50;
            // Checks the flag every 50 ms for at most 6 rounds; even a flag that is already clear
            // costs one 50 ms sleep. The return value is true on every path.
            var bFlag = true;

            using (var mutex = new Mutex())
            {
                while (bFlag && timeOut > 0)
                {
                    mutex.WaitOne();
                    try
                    {
                        bFlag = waitFlg;
                    }
                    finally
                    {
                        mutex.ReleaseMutex();
                    }

                    --timeOut;
                    Thread.Sleep(50);
                }

                // Reaching 0 means every round read the flag as set or the last round was the
                // first to see it clear; either way the flag is forced to false.
                if (timeOut == 0)
                {
                    mutex.WaitOne();
                    try
                    {
                        waitFlg = false;
                        return true;
                    }
                    finally
                    {
                        mutex.ReleaseMutex();
                    }
                }
            }

            return true;
        }

        /// <summary>接続先の入力ステータスを取得する</summary>
        /// <param name="bAddress">取得先のアドレス</param>
        /// <param name="bLength">取得サイズ</param>
        /// <param name="isOnce">再接続しない</param>
        public SerialErrorCode ReadInputStatus(uint slaveId, byte bAddress, byte bLength, bool isOnce = false)
        {
            // Reads bLength input bits from bAddress. Like each wrapper here, polling is stopped
            // around the serial call and restarted only when not exiting, with StartTimer's own
            // conditions still applying.
            StopTimer();
            var ret = ports.ReadInputDiscretes(slaveId, bAddress, bLength, isOnce);
            if (!IsApplicationExit)
            {
                StartTimer();
            }

            return ret;
        }

        /// <summary>接続先の出力ステータスを取得する</summary>
        /// <param name="bAddress">取得先のアドレス</param>
        /// <param name="bLength">取得サイズ</param>
        /// <param name="isOnce">再接続しない</param>
        public SerialErrorCode ReadOutputStatus(uint slaveId, byte bAddress, byte bLength, bool isOnce = false)
        {
            // Coil counterpart of ReadInputStatus with the same timer handling.
            StopTimer();
            var ret = ports.ReadCoils(slaveId, bAddress, bLength, isOnce);
            if (!IsApplicationExit)
            {
                StartTimer();
            }

            return ret;
        }

        /// <summary>接続先の入力ステータスを取得する</summary>
        /// <param name="isOnce">再接続しない</param>
        private SerialErrorCode ReadInputStatus(uint slaveId, bool isOnce = false)
        {
            // Fixed range of 0x60 inputs from address 0, matching what OnTimer polls.
            StopTimer();
            var ret = ports.ReadInputDiscretes(slaveId, 0x00, 0x60, isOnce);
            if (!IsApplicationExit)
            {
                StartTimer();
            }

            return ret;
        }

        /// <summary>接続先の出力ステータスを取得する</summary>
        /// <param name="isOnce">再接続しない</param>
        private SerialErrorCode ReadOutputStatus(uint slaveId, bool isOnce = false)
        {
            StopTimer();
            var ret = ports.ReadCoils(slaveId, 0x00, 0x60, isOnce);
            if (!IsApplicationExit)
            {
                StartTimer();
            }

            return ret;
        }

        /// <summary>
        /// コントローラのスレーブ情報を取得する。
        /// </summary>
        /// <param name="slaveId">対象スレーブID</param>
        /// <param name="isOnce">一回だけならtrue</param>
        public SerialErrorCode ReadStatus(uint slaveId, bool isOnce = false)
        {
            StopTimer();
            var ret = ports.ReadStatus(slaveId, isOnce);
            if (!IsApplicationExit)
            {
                StartTimer();
            }

            return ret;
        }

        /// <summary>
        /// スレーブから、指定した長さのデータを読み込む。
        /// </summary>
        /// <param name="slaveId">対象スレーブID</param>
        /// <param name="wAddress">アドレス</param>
        /// <param name="wLength">長さ</param>
        /// <param name="isOnce">接続できなくてもtrue</param>
        public SerialErrorCode ReadParameter(uint slaveId, uint wAddress, uint wLength, bool isOnce)
        {
            StopTimer();
            var ret = ports.ReadParameters(slaveId, wAddress, wLength, isOnce);
            // Besides exit, this wrapper also leaves polling off while IsStopMonitorMode is set.
            if (!IsApplicationExit && !IsStopMonitorMode)
            {
                StartTimer();
            }

            return ret;
        }

        /// <summary>
        /// スレーブに、指定した長さのデータを書き込む。
        /// </summary>
        /// <param name="slaveId">対象スレーブID</param>
        /// <param name="wAddress">アドレス</param>
        /// <param name="wLength">長さ</param>
        /// <param name="sendData">送信データ</param>
        /// <param name="isOnce">接続できなくてもtrue</param>
        public SerialErrorCode WriteParameter(uint slaveId, uint wAddress, uint wLength, List<byte> sendData, bool isOnce)
        {
            StopTimer();

            var ret = ports.WriteParameters(slaveId, wAddress, wLength, sendData, isOnce);
            if (ret == SerialErrorCode.Success)
            {
                // On success ports reloads the current slave info and the combo binding is reset,
                // so the combo items are redrawn from the reloaded info.
                ports.ReloadCurrentSlaveInfo(slaveId);    // Update current slave info
                slaveBinding.ResetBindings(false);
            }

            if (!IsApplicationExit)
            {
                StartTimer();
            }

            return ret;
        }

        /// <summary>ステップ No.を送信する</summary>
        /// <param name="slaveId">対象スレーブ</param>
        /// <param name="stepNo">設定するステップ番号</param>
        /// <param name="isOnce">再試行しない</param>
        public SerialErrorCode WriteStepNo(uint slaveId, int stepNo, bool isOnce = false)
        {
            // The step number goes to 8 coils from 0x0010, lowest bit first; e.g. step 5 writes
            // on, off, on and five off. The byte cast keeps only the low 8 bits, so 256 is sent as
            // 0.
            return WriteCoils(slaveId, 0x0010, 8, ConvertByteToBoolArray((byte)stepNo, 8), isOnce);
        }

        /// <summary>複数のコイルを実行する。</summary>
        /// <param name="slaveId">対象スレーブ</param>
        /// <param name="bAddress">書き込み先アドレス</param>
        /// <param name="bLength">書き込みサイズ</param>
        /// <param name="isOns">ON/OFF</param>
        /// <param name="isOnce">再試行しない</param>
        public SerialErrorCode WriteCoils(uint slaveId, byte bAddress, byte bLength, List<bool> isOns, bool isOnce = false)
        {
            StopTimer();
            var ret = ports.ForceMultipleCoils(slaveId, bAddress, bLength, isOns, isOnce);
            if (!IsApplicationExit)
            {
                StartTimer();
            }

            return ret;
        }

        /// <summary>コイル指定アドレスを実行する。</summary>
        /// <param name="slaveId">対象スレーブ</param>
        /// <param name="bAddress">書き込み先アドレス</param>
        /// <param name="isOn">書き込むビットデータ</param>
        /// <param name="isOnce">再試行しない</param>
        public SerialErrorCode WriteCoil(uint slaveId, byte bAddress, bool isOn, bool isOnce = false)
        {
            StopTimer();
            var ret = ports.WriteCoil(slaveId, bAddress, isOn, isOnce);
            if (!IsApplicationExit)
            {
                StartTimer();
            }

            return ret;
        }

        /// <summary>
        /// Sends raw bytes with the same timer handling and returns the SerialCommand from ports;
        /// recvLen and recvNgLen are passed through unchanged.
        /// </summary>
        public SerialCommand SendRawData(List<byte> sendData, int recvLen, int recvNgLen, bool isOnce = false)
        {
            StopTimer();
            var ret = ports.SendRawData(sendData, recvLen, recvNgLen, isOnce);
            if (!IsApplicationExit)
            {
                StartTimer();
            }
            return ret;
        }

        /// <summary>スレーブ上の全ての情報を取得する</summary>
        private SerialErrorCode ReadAllParameters(uint slaveId, bool isOnce = false)
        {
            // Reads 0x180 = 384 words from address 0; the alarm reads use 0x40 words at 0x0380 and
            // the step reads 0x400 words at 0x0400.
            return ReadParameter(slaveId, 0x0000, 0x0180, isOnce);
        }

        /// <summary>スレーブ上の全アラーム情報を取得する</summary>
        private SerialErrorCode ReadAllAlarmsOnce(uint slaveId)
        {
            return ReadParameter(slaveId, 0x0380, 0x0040, true);
        }

        /// <summary>スレーブ上の全アラーム情報を取得する</summary>
        private SerialErrorCode ReadAllAlarms(uint slaveId, bool isOnce = false)
        {
            return ReadParameter(slaveId, 0x0380, 0x0040, isOnce);
        }

        /// <summary>スレーブ上の全ステップ情報を取得する</summary>
        private SerialErrorCode ReadAllStepDatas(uint slaveId, bool isOnce = false)
        {
            return ReadParameter(slaveId, 0x0400, 0x0400, isOnce);
        }

        /// <summary>
        /// 接続中のコントローラを設定する。
        /// </summary>
        /// <param name="nextController">次の接続コントローラ</param>
        private void ChangeController(Slave nextController)
        {
            // Reference comparison: a new controller saves the old values and loads its own into
            // StepDataList, while reselecting the same one only refreshes limits and rows.
            if (ConnectedSlave !=  nextController)
            {
                // 現在の値を取得
                SavePreviousControllerValue();
                // ConnectedSlave is set here, before LoadNextControllerValue and the EEPROM reads
                // below that depend on it.
                ConnectedSlave = nextController;
                LoadNextControllerValue(nextController);
            }
            else
            {
                StepDataList.InitLimitRefBuffer(nextController);
                DataGridStepList.UpdateStepRows();
            }

            DataGridStepList.ChangeController(nextController);

            UpdateParameters(nextController);

            // Byte 1 of the word read at EEPROM 0x0089 picks the unit: exactly 0x02 gives Mm, any
            // other value Inch.
            Unit.CurrentControllerUnitCode = nextController.ReadEeprom(0x0089, 1)[1] == 0x02 ? Unit.UnitCode.Mm : Unit.UnitCode.Inch;

            // ConnectedSlave now equals nextController, so both names refer to the same controller
            // from here on.
            var IsJogDisp = ((JxcController)ConnectedSlave)?.IsEepPulseType ?? false;

            // Byte 1 of EEPROM 0x000C equal to 0x02 turns off file open and editing and makes the
            // grid read-only; isExProduct covers the offline case with id 0 and only affects
            // Delete.
            var isExPositioning = nextController?.ReadEeprom(0x000C, 1)[1] == 0x02;
            var isExProduct = nextController?.SlaveId == 0;

            MenuFileOpen.Enabled = !isExPositioning;
            MenuEditCut.Enabled = !isExPositioning && !IsJogDisp;
            MenuEditCopy.Enabled = !isExPositioning && !IsJogDisp;
            MenuEditPaste.Enabled = !isExPositioning && !IsJogDisp;
            MenuEditDelete.Enabled = !(isExPositioning || isExProduct || IsJogDisp);
            DataGridStepList.ReadOnly = isExPositioning;

            VisibleStrokeStudy();
            SetEnableGetPosControls();

            // Speed and move values read in UpdateParameters are applied to the controls only when
            // IsEepInitDone is true.
            if (nextController?.IsEepInitDone == true)
            {
                SetTrackSpeedValue();
                SetNumMoveValue();
            }
        }

        /// <summary>
        /// ストローク調査の表示有無をを設定する。
        /// </summary>
        private void VisibleStrokeStudy()
        {
            // 0 < null evaluates false, so with no controller both buttons are hidden; the cast
            // requires a JxcController, and the product mode text must contain the ModeLecp2Name
            // resource.
            var isMultiple = (0 < ConnectedSlave?.SlaveId);
            var isModeExpectLecp2 = ((JxcController)ConnectedSlave)?.GetProductMode().Contains(Resources.ModeLecp2Name) ?? false;

            BtnStrokeStudy.Visible = isMultiple && isModeExpectLecp2;
            BtnStudyOut.Visible = isMultiple && isModeExpectLecp2;
        }

        /// <summary>
        /// 各機能の値を更新する。
        /// </summary>
        /// <param name="controller">コントローラ</param>
        private void UpdateParameters(Slave controller)
        {
            if (controller != null)
            {
                // Single words are built with MakeWord and the two-word move values with
                // MakeDWord; moveValue and moveMax are in the hundredths that SetNumMoveValue
                // divides by 100 for display.
                origTimioutSec = (int)JXCController.Calveto.Required.MakeWord(controller.ReadEeprom(0x0075, 1));
                speed = (int)JXCController.Calveto.Required.MakeWord(controller.ReadEeprom(EepRom.Parameter.PCMD0030, 1));
                jogAccel = (int)JXCController.Calveto.Required.MakeWord(controller.ReadEeprom(EepRom.Parameter.PCMD0031, 1));
                jogDecel = (int)JXCController.Calveto.Required.MakeWord(controller.ReadEeprom(EepRom.Parameter.PCMD0032, 1));
                jogTorque = (int)JXCController.Calveto.Required.MakeWord(controller.ReadEeprom(EepRom.Parameter.PCMD0033, 1));
                moveValue = (int)JXCController.Calveto.Required.MakeDWord(controller.ReadEeprom(EepRom.Parameter.PCMD0034, 2));
                moveMax = (int)JXCController.Calveto.Required.MakeDWord(controller.ReadEeprom(0x0084, 2));
                speedMin = (int)JXCController.Calveto.Required.MakeWord(controller.ReadEeprom(EepRom.Parameter.PCMD004E, 1));
                speedMax = (int)JXCController.Calveto.Required.MakeWord(controller.ReadEeprom(0x0050, 1));
                // A stored minimum above the maximum is swapped, e.g. min 500 and max 20 become
                // min 20 and max 500.
                if (speedMin > speedMax)
                {
                    var oldMin = speedMin;
                    var oldMax = speedMax;
                    speedMax = oldMin;
                    speedMin = oldMax;
                }
            }
        }

        /// <summary>
        /// 速度設定スクロールバーの情報を更新する。
        /// </summary>
        /// <param name="newMin">移動速度Min</param>
        /// <param name="newMax">移動速度Max</param>
        private void SetTrackValue(int newMin, int newMax, int newValue)
        {
            // Equal limits would leave the bar no range, so they are widened by one on each side,
            // e.g. 50 and 50 become 49 and 51.
            if (newMax == newMin)
            {
                newValue = newMin;
                newMax++;
                newMin--;
            }

            // The limits are opened to the full decimal range first so Value and the new limits
            // can be assigned without conflicting with the previous range.
            TrackSpeed.Maximum = decimal.MaxValue;
            TrackSpeed.Minimum = decimal.MinValue;

            // Speed is clamped and assigned only when the last applied speed lies outside the new
            // range; e.g. speed 500 with range 10 to 200 becomes 200, while an in-range old speed
            // leaves the bar value as it is.
            if (oldSpeed < newMin || newMax < oldSpeed)
            {
                speed = Math.Min(newMax, speed);
                speed = Math.Max(newMin, speed);

                TrackSpeed.Value = speed;
                oldSpeed = speed;
            }

            TrackSpeed.Maximum = newMax;
            TrackSpeed.Minimum = newMin;
        }

        /// <summary>
        /// 速度設定スクロールバーの情報を更新する。
        /// </summary>
        private void SetTrackSpeedValue()
        {
            // Uses speedMin, speedMax and speed from UpdateParameters, then refreshes the speed
            // label and unit.
            SetTrackValue(speedMin, speedMax, speed);

            // 速度設定テキスト
            SetSpeedText();
        }
        /// <summary>
        /// Last speed assigned to the bar; -1 until the first SetTrackValue, so that first call
        /// assigns Value whenever newMin is 0 or more.
        /// </summary>
        int oldSpeed = -1;


        /// <summary>
        /// 移動量設定値をNumeric UpDownコントロールへ設定する。
        /// </summary>
        private void SetNumMoveValue()
        {
            // moveValue is clamped to 1 through moveMax, and each clamp clears isSetMove so the
            // box is refilled below; if moveMax is below 1, the second clamp wins and moveValue
            // ends at moveMax.
            if (moveValue < 1)
            {
                moveValue = 1;
                isSetMove = false;
            }

            if (moveValue > moveMax)
            {
                moveValue = moveMax;
                isSetMove = false;
            }

            if (Unit.IsInch)
            {
                // The box is rebuilt when its maximum no longer matches moveMax, or when no value
                // is set and the user is not editing in it, so a refresh does not overwrite text
                // being typed.
                if (NumMove.Maximum != (decimal)JXCController.Status.ToInch(moveMax, 0.01) || (!isSetMove && !NumMove.Focused))
                {
                    // Value is first set to the new Minimum so changing Maximum cannot leave Value
                    // out of range, then the real value is applied; inch mode shows 3 decimals in
                    // steps of 0.001.
                    NumMove.DecimalPlaces = 3;
                    NumMove.Increment = 0.001M;
                    NumMove.Minimum = (decimal)JXCController.Status.ToInch(1, 0.01);
                    NumMove.Value = NumMove.Minimum;

                    NumMove.Maximum = (decimal)JXCController.Status.ToInch(moveMax, 0.01);
                    NumMove.Value = (decimal)JXCController.Status.ToInch(moveValue, 0.01);
                    isSetMove = true;
                }
            }
            else
            {
                // Example in mm: moveMax 10000 gives a maximum of 100.00 and moveValue 250 shows
                // 2.50, in steps of 0.01.
                if (NumMove.Maximum != (decimal)(moveMax / 100F) || (!isSetMove && !NumMove.Focused))
                {
                    NumMove.DecimalPlaces = 2;
                    NumMove.Increment = 0.010M;
                    NumMove.Minimum = 0.010M;
                    NumMove.Value = NumMove.Minimum;

                    NumMove.Maximum = (decimal)(moveMax / 100F);
                    NumMove.Value = (decimal)(moveValue / 100F);
                    isSetMove = true;
                }
            }
        }

        /// <summary>
        /// 必要に応じて前回の値を保持する。
        /// </summary>
        private void SavePreviousControllerValue()
        {
            var controller = ConnectedSlave;
        }

        /// <summary>
        /// 指定したスレーブの情報をダイアログ各ページへセットする。
        /// </summary>
        /// <param name="nextController">読み込み先のスレーブ</param>
        private void LoadNextControllerValue(Slave nextController)
        {
            // StepDataList is reloaded from the new controller before the grid redraws.
            StepDataList.InitParameters(nextController);
            SetControllerValueToList(nextController, 0x0400, 0x0400);
            DataGridStepList.Refresh();
        }

        /// <summary>
        /// 指定したアドレス範囲のデータをInfo、Page、Listに読み込む。
        /// </summary>
        /// <param name="controller">コントローラ</param>
        /// <param name="wAddress">アドレス</param>
        /// <param name="wLength">長さ</param>
        private void SetControllerValueToList(Slave controller, uint wAddress, uint wLength)
        {
            SetComment(controller);
        }

        /// <summary>条件コメントを変更する。</summary>
        /// <param name="controller">コントローラ</param>
        private void SetComment(Slave controller)
        {
        }

        /// <summary>ステップ数値範囲を更新する。</summary>
        /// <param name="stepNo">ステップNo</param>
        /// <param name="controller">コントローラ</param>
        private void UpdateLimit(int stepNo, Slave controller)
        {
        }

        /// <summary>
        /// 切り取りイベント処理
        /// </summary>
        private void MenuEditCut_Click(object sender, EventArgs e)
        {
            // The grid change is pushed to the controller at once through Download.
            DataGridStepList.Cut();
            Download(0x0400, 0x0400);

        }

        /// <summary>
        /// コピーイベント処理
        /// </summary>
        private void MenuEditCopy_Click(object sender, EventArgs e)
        {
            // Copying changes nothing on the controller, so no download follows.
            DataGridStepList.Copy();
        }

        /// <summary>
        /// 貼り付けイベント処理
        /// </summary>
        private void MenuEditPaste_Click(object sender, EventArgs e)
        {
            DataGridStepList.Paste();
            Download(0x0400, 0x0400);

        }

        /// <summary>
        /// クリアイベント処理
        /// </summary>
        private void MenuEditDelete_Click(object sender, EventArgs e)
        {
            DataGridStepList.Clear();
            Download(0x0400, 0x0400);
        }

        /// <summary>
        /// コントローラの再検索を行うイベント処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuOptionScan_Click(object sender, EventArgs e)
        {
            // slaveInfos is cleared, the old controller is taken out of test mode, and
            // ConnectedSlave is dropped before the rescan, so StartTimer finds no slave to poll
            // until a new one is selected.
            slaveInfos.Clear();
            SafeExitActuator();
            ConnectedSlave = null;
            ReadAllWithProgress(true);
        }

        /// <summary>
        /// [設定]-[環境設定]の処理を行う。
        /// </summary>
        private void ShowMenuOptionSetup()
        {
            // Polling is stopped while the options dialog works with the ports; the controller
            // list is copied first so changes can be detected afterwards.
            StopTimer();

            var oldControllers = new List<Slave>(ports.GetCurrentControllers());
            using (var dlg = new DlgOptionSetup(ports, language, columnVisible))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // 画面に表示されている情報を更新する
                    language = dlg.Language;
                    // The columns and language chosen in the dialog are kept for SaveIniFile.
                    columnVisible = dlg.ColumnVisible;

                    DataGridStepList.VisibleColumns(columnVisible);
                    // UpdateUnit reformats the grid, move box, speed label and position after a
                    // possible unit change.
                    UpdateUnit();

                    VisibleToolTip();
                }

                // With no controllers left, the re-search prompt loop runs; polling restarts once
                // it finds one.
                if ((ports.GetControllers()?.Count ?? 0) == 0)
                {
                    if (ReSearchControllers())
                    {
                        StartTimer();
                    }
                }
                else
                {
                    // The combo and selection are rebuilt only when the controller list changed;
                    // UpdateConnectedSlave and StartTimer run either way.
                    if (IsChangeController(oldControllers, ports.GetControllers()))
                    {
                        InitToolStripCtrl();
                    }
                    UpdateConnectedSlave();
                    StartTimer();
                }
            }
        }

        /// <summary>
        /// [設定]-[環境設定]メニューイベント処理。
        /// </summary>
        private void MenuOptionSetup_Click(object sender, EventArgs e)
        {
            ShowMenuOptionSetup();
        }

        /// <summary>
        /// コントローラー情報が変更されているかを判定する。
        /// </summary>
        /// <param name="oldSlaves">更新前</param>
        /// <param name="newSlaves">更新後</param>
        private bool IsChangeController(List<Slave> oldSlaves, List<Slave> newSlaves)
        {
            // Lists differ when their counts differ or when a pair at the same index has an EEPROM
            // value in the new image that is missing from the old; Except compares as sets, so old
            // [1,2] and new [2,1] compare equal.
            if (newSlaves == null && oldSlaves == null)
            {
                return false;
            }

            if ((newSlaves?.Count ?? 0) != (oldSlaves?.Count ?? 0))
            {
                return true;
            }

            for (var i = 0; i < (newSlaves?.Count ?? 0); ++i)
            {
                if (i < (oldSlaves?.Count ?? 0) &&
                    newSlaves[i].ReadEeprom().Except(oldSlaves[i].ReadEeprom()).Count() > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>単位変更対応</summary>
        private void UpdateUnit()
        {
            // Step data, grid, move box and speed label are updated first, then the position
            // labels from ConnectedSlave's status.
            SavePreviousControllerValue();
            StepDataList.UpdateUnit();
            DataGridStepList.UpdateUnit();
            SetNumMoveValue();
            SetSpeedText();

            if (ConnectedSlave != null)
            {
                UpdatePosition(ConnectedSlave.ReadStatus());
            }
        }

        /// <summary>
        /// ポジションを更新する。
        /// </summary>
        /// <param name="status">コントローラ</param>
        private void UpdatePosition(JXCController.Status status)
        {
            // Position is divided by 100 and shown with 2 decimals, e.g. 12345 shows 123.45; inch
            // mode divides the inch position by 1000 (3 decimals) and inch speed by 10 (1
            // decimal). A null status shows zeros and empty drive number and torque.
            var strUnit = Unit.Text;
            LblPosUnit.Text = strUnit;
            LblMoveUnit.Text = strUnit;
            var strPos = "{0:F2}";
            var strSpd = "{0}";
            var pos = (status?.CurrentPosition ?? 0) / 100F;
            var spd = (double)(status?.CurrentSpeed ?? 0);
            if (Unit.IsInch)
            {
                strPos = "{0:F3}";
                strSpd = "{0:F1}";
                pos = (status?.CurrentPositionInch ?? 0) / 1000F;
                spd = (status?.CurrentSpeedInch ?? 0) / 10F;
            }

            LblCurrentDriveNo.Text = status?.DriveNo.ToString(); // NOSONAR
            LblCurrentPosition.Text = string.Format(strPos, pos);
            LblCurrentSpeed.Text = string.Format(strSpd, spd);
            LblCurrentTorque.Text = status?.CurrentTorque.ToString();
        }

        /// <summary>
        /// バージョン情報を表示する。
        /// </summary>
        private void MenuHelpVersion_Click(object sender, EventArgs e)
        {
            var version = Resources.NoController;
            if ((ConnectedSlave != null) && (ConnectedSlave != OfflineController))
            {
                // ControllerVersion is divided by 100 and shown with two decimals, e.g. 123 shows
                // 1.23; the offline controller shows the NoController text instead.
                version = (ConnectedSlave.Status.ControllerVersion / 100F).ToString("0.00");
            }

            using (var dlg = new DlgVersion(version))
            {
                dlg.ShowDialog(this);
            }
        }

        /// <summary>
        /// [設定]-[環境設定]ラベルクリックイベント処理。
        /// </summary>
        private void LblSetupItem_Click(object sender, EventArgs e)
        {
            ShowMenuOptionSetup();
        }

        /// <summary>
        /// [安全モード設定]ボタン処理。
        /// </summary>
        private void MenuSetupSafe_Click(object sender, EventArgs e)
        {
            var isSafe = !MenuSetupSafe.Checked;

            // 切り替え直後は変化が無いのでボタンに合わせて切替
            MenuSetupSafe.Checked = isSafe;
            // SetSafeMode only shows the message for the chosen direction and returns true, so
            // coil 50 is written with the new state and WriteCoil restarts polling.
            StopTimer();
            if (SetSafeMode(isSafe))
            {
                WriteCoil(ConnectedSlave.SlaveId, 50, isSafe);
            }
            else
            {
                GetStatusTimer.Start();
            }
        }

        /// <summary>
        /// 安全モードを設定する
        /// </summary>
        /// <param name="isSafe">モード</param>
        private bool SetSafeMode(bool isSafe = true)
        {
            if (isSafe)
            {
                MessageBox.Show(Resources.MsgSetSafeMode,
                    Resources.MsgInfoTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(Resources.MsgResetSafeMode,
                    Resources.MsgInfoTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            return true;
        }

        /// <summary>
        /// コントローラが見つからなかった場合の通信設定リトライダイアログ
        /// </summary>
        /// <returns>見つかった場合はtrue</returns>
        private bool CheckComms()
        {
            // The communication setup opens only once a scan has built slaveInfos;
            // InitToolStripCtrl then rebuilds the list from ports.
            if (slaveInfos != null)
            {
                using (var dlg = new DlgCommSetup(ports))
                {
                    dlg.ShowDialog();
                    InitToolStripCtrl();
                }
            }

            // Counts Connected entries in the list rebuilt by InitToolStripCtrl.
            return (slaveInfos?.ToList().Where(item => item.Status == SlaveInfo.SlaveStatus.Connected).ToList().Count ?? 0) > 0;
        }

        /// <summary>
        /// 速度設定スクロールバーのイベント処理
        /// </summary>
        private void TrackSpeed_Scroll(object sender, ScrollEventArgs e)
        {
            SetSpeedText();
        }

        /// <summary>
        /// 速度設定テキストを変更する。
        /// </summary>
        private void SetSpeedText()
        {
            // The speed unit is the length unit plus " / s". Inch mode converts the bar value with
            // ToInch factor 1 and one decimal; mm mode shows the bar value as it is.
            var unit = Unit.Text + " / s";

            LblSpeedUnit.Text = unit;
            LblCurrentSpeedUnit.Text = unit;

            if (Unit.IsInch)
            {
                LblSpeed.Text = (JXCController.Status.ToInch(Convert.ToDouble(TrackSpeed.Value), 1)).ToString("F1");
            }
            else
            {
                LblSpeed.Text = TrackSpeed.Value.ToString();
            }
        }

        /// <summary>
        /// アラーム ダイアログを開く
        /// </summary>
        private void BtnAlarm_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the alarm dialog closes and the button stays checked
            // meanwhile; the poll timer keeps ticking during the modal loop, so UpdateIoStatus
            // keeps feeding the dialog.
            BtnAlarm.Checked = true;
            dlgAlarm.ShowDialog();
            BtnAlarm.Checked = false;
        }

        /// <summary>
        /// アラームリセットボタン
        /// </summary>
        private void BtnReset_Click(object sender, EventArgs e)
        {
            // On success isWaitExecDone is cleared, which makes an observer loop still running for
            // a move or origin return exit at its next check.
            if (WriteCoil(ConnectedSlave.SlaveId, DevReg.SignalOut.RESET_REQ, true) == SerialErrorCode.Success)
            {
                isWaitExecDone = false;
            }
        }

        /// <summary>
        /// モードを変更する
        /// </summary>
        private bool ChangeMode(bool isSwitchToTest)
        {
            // The user is asked first; on acceptance TEACHING_REQ is written to the target state,
            // then READY to the same state only if that succeeded. On refusal the timer restarts
            // directly, without StartTimer's checks.
            var isToTest = false;

            StopTimer();
            if (isSwitchToTest)
            {
                isToTest = SetTestMode();
            }
            else
            {
                // isToTest holds whether the user confirmed the change, in either direction.
                isToTest = SetMonitorMode();
            }

            if (isToTest)
            {
                if (WriteCoil(ConnectedSlave.SlaveId, DevReg.SignalOut.TEACHING_REQ, isSwitchToTest) == SerialErrorCode.Success)
                {
                    WriteCoil(ConnectedSlave.SlaveId, DevReg.SignalOut.READY, isSwitchToTest);
                }
            }
            else
            {
                GetStatusTimer.Start();
            }

            return isToTest;
        }

        /// <summary>
        /// モニタ―に切り替えるメニューのイベントハンドラ
        /// </summary>
        private void ToggleMonitor_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking the monitor toggle requests test mode, checking it requests monitor mode.
            ChangeMode(!ToggleMonitor.Checked);
        }

        /// <summary>
        /// モニタ―モードを設定する
        /// </summary>
        private bool SetMonitorMode()
        {
            return (MessageBox.Show(Resources.MsgSetMonitorMode, Resources.MsgInfoTitle,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK);
        }

        /// <summary>
        /// ナットテストモードを設定する
        /// </summary>
        private bool SetTestMode()
        {
            var bRet = false;

            // If byte 0 of EEPROM 0x000D is 1, the switch is refused with a message and no
            // confirmation is asked.
            if (ConnectedSlave.ReadEeprom(0x000D, 1)[0] == 1)
            {
                //DDUの場合
                bRet = false;
                MessageBox.Show(Resources.MsgErrorEnableSw, Resources.MsgInfoTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                bRet = (MessageBox.Show(Resources.MsgSetTestMode, Resources.MsgInfoTitle,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK);
            }
            return bRet;
        }

        /// <summary>
        /// サーボオン・オフを切り替える
        /// </summary>
        /// <param name="isSvon">サーボオン中でサーボオフにする場合true、サーボオンにする場合false</param>
        private void SetSvon(bool isSvon)
        {
            // true only turns READY off; false turns TEACHING_REQ on, coil 0x33 off and READY on
            // in that order, each write sent whatever the previous one returned.
            if (isSvon)
            {
                WriteCoil(ConnectedSlave?.SlaveId ?? 0, DevReg.SignalOut.READY, false);
                return;
            }

            WriteCoil(ConnectedSlave?.SlaveId ?? 0, DevReg.SignalOut.TEACHING_REQ, true);
            // P.RESETは、リモートの場合のみPLCから操作可能のため、ここで操作する。
            WriteCoil(ConnectedSlave?.SlaveId ?? 0, 0x33, false);
            WriteCoil(ConnectedSlave?.SlaveId ?? 0, DevReg.SignalOut.READY, true);
        }

        private void ToggleJog_Click(object sender, EventArgs e)
        {
            SetSvon(!ToggleJog.Checked);
        }

        /// <summary>
        /// ジョグボタンを押した時の処理
        /// </summary>
        private void BtnJog_MouseDown(object sender, MouseEventArgs e)
        {
            // Jogging starts on press: the jog command block goes to LINE_COMMAND_REG and, only if
            // that succeeds, the start word 0x01 0x00 to LINE_COMMAND_ALLOC_REG. A disabled button
            // leaves ret at InvalidReplyError, so nothing is sent.
            var ret = SerialErrorCode.InvalidReplyError;
            // Any sender other than BtnJogM is treated as BtnJogP.
            if ((sender as ControlEllipse) == BtnJogM)
            {
                if (BtnJogM.Enabled)
                {
                    ret = WriteParameter(ConnectedSlave?.SlaveId ?? 0, DevReg.ExtendCommand.LINE_COMMAND_REG, DevReg.ExtendCommand.RANGES_DEPTH,
                        GetJogCommand(MoveCommand.JogM, TrackSpeedValue), false);          //ジョグ運転反転
                }
            }
            else
            {
                if (BtnJogP.Enabled)
                {
                    ret = WriteParameter(ConnectedSlave?.SlaveId ?? 0, DevReg.ExtendCommand.LINE_COMMAND_REG, DevReg.ExtendCommand.RANGES_DEPTH,
                        GetJogCommand(MoveCommand.JogP, TrackSpeedValue), false);
                }
            }

            if (ret == SerialErrorCode.Success)
            {
                WriteParameter(ConnectedSlave?.SlaveId ?? 0, DevReg.ExtendCommand.LINE_COMMAND_ALLOC_REG, 1,
                    new List<byte> {0x01, 0x00}, false); //ドライブ正転
            }
        }

        /// <summary>
        /// ジョグボタン離した時の処理
        /// </summary>
        private void BtnJog_MouseUp(object sender, MouseEventArgs e)
        {
            // Unchecks whichever jog button is checked, BtnJogP when neither is; the reset that
            // ends the jog is sent only while both buttons are enabled.
            if (BtnJogM.Checked)
            {
                BtnJogM.Checked = false;
            }
            else
            {
                BtnJogP.Checked = false;
            }

            if (BtnJogM.Enabled && BtnJogP.Enabled)
            {
                SendResetCommand();
            }
        }

        /// <summary>
        /// アラームリセット（Busy）を発行する
        /// </summary>
        private void SendResetCommand()
        {
            // Pulses RESET_REQ: on, then off only if the on write succeeded.
            if (WriteCoil(ConnectedSlave?.SlaveId ?? 0, DevReg.SignalOut.RESET_REQ, true) == SerialErrorCode.Success)
            {
                WriteCoil(ConnectedSlave?.SlaveId ?? 0, DevReg.SignalOut.RESET_REQ, false);
            }
        }

        /// <summary>ジョグ運転用コマンド</summary>
        /// <param name="cmd">ジョグ運転命令</param>
        /// <param name="vec">速度指定</param>
        /// <returns>コマンド</returns>
        private List<byte> GetJogCommand(MoveCommand cmd, UInt16 vec)
        {
            // Jogs carry no target position; acceleration, deceleration and torque are the EEPROM
            // values read in UpdateParameters, pushVec is 1 and inpos 50. JogP sends command 9 and
            // JogM 10.
            return GetTeachingCommand((UInt16)cmd, vec, 0, (UInt16)jogAccel, (UInt16)jogDecel, 0, 0, 1, (UInt16)jogTorque, 0, 0, 50);
        }

        /// <summary>
        /// 寸動移動命令生成
        /// </summary>
        /// <param name="vec">移動速度</param>
        /// <param name="pos">移動位置</param>
        /// <returns>コマンド</returns>
        private List<byte> GetInchingCommand(UInt16 vec, Int32 pos)
        {
            // Inching uses the same layout with command 2 and the signed distance pos in
            // hundredths.
            return GetTeachingCommand((UInt16)MoveCommand.Inch, vec, pos, (UInt16)jogAccel, (UInt16)jogDecel, 0, 0, 1, (UInt16)jogTorque, 0, 0, 50);
        }

        /// <summary>
        /// ティーチングコマンド生成
        /// </summary>
        /// <param name="cmd">動作指定</param>
        /// <param name="vec">移動速度</param>
        /// <param name="tgPos">移動位置</param>
        /// <param name="accel">加速度</param>
        /// <param name="decel">減速度</param>
        /// <param name="pushTrq">pushトルク</param>
        /// <param name="hold">Hold</param>
        /// <param name="pushVec">push速度</param>
        /// <param name="pos_trq">位置決めトルク</param>
        /// <param name="area1">エリア1</param>
        /// <param name="area2">エリア2</param>
        /// <param name="intpos">完了幅</param>
        /// <returns></returns>
        private List<byte> GetTeachingCommand(ushort cmd, UInt16 vec, Int32 tgPos,
                UInt16 accel, UInt16 decel, UInt16 pushTrq, UInt16 hold, UInt16 pushVec, UInt16 pos_trq,
                Int32 area1, Int32 area2, Int32 inpos)
        {
            // Builds 32 bytes, big-endian: eight 16-bit fields as high byte then low byte, and
            // four 32-bit fields as high word then low word. Example: inpos 50 becomes 00 00 00
            // 32.
            return new List<byte>(32) {
                Required.HiByte(cmd), Required.LoByte(cmd),
                Required.HiByte(vec), Required.LoByte(vec),
                Required.HiByte(Required.HiWord(tgPos)), Required.LoByte(Required.HiWord(tgPos)),
                Required.HiByte(Required.LoWord(tgPos)), Required.LoByte(Required.LoWord(tgPos)),
                Required.HiByte(accel), Required.LoByte(accel),
                Required.HiByte(decel), Required.LoByte(decel),
                Required.HiByte(pushTrq), Required.LoByte(pushTrq),
                Required.HiByte(hold), Required.LoByte(hold),
                Required.HiByte(pushVec), Required.LoByte(pushVec),
                Required.HiByte(pos_trq), Required.LoByte(pos_trq),
                Required.HiByte(Required.HiWord(area1)), Required.LoByte(Required.HiWord(area1)),
                Required.HiByte(Required.LoWord(area1)), Required.LoByte(Required.LoWord(area1)),
                Required.HiByte(Required.HiWord(area2)), Required.LoByte(Required.HiWord(area2)),
                Required.HiByte(Required.LoWord(area2)), Required.LoByte(Required.LoWord(area2)),
                Required.HiByte(Required.HiWord(inpos)), Required.LoByte(Required.HiWord(inpos)),
                Required.HiByte(Required.LoWord(inpos)), Required.LoByte(Required.LoWord(inpos))
            };
        }

        /// <summary>
        /// 指定したポートを選択する。
        /// </summary>
        /// <param name="portNo">ポート番号</param>
        public JxcSerialPort SelectTargetPort(uint portNo)
        {
            return ports.SelectTargetPort(portNo);
        }

        /// <summary>
        /// [テストムーブ]ボタン処理。
        /// </summary>
        private void BtnTest_Click(object sender, EventArgs e)
        {
            // A selected grid row is required and its index becomes the step number. The move
            // request is forced off, the step number written, then the request set on; INPOS is
            // cleared locally before the observer starts so an old in-position bit does not end
            // the wait at once.
            var index = DataGridStepList.GetSelectedRowIndex();
            if (index >= 0)
            {
                var ret = SerialErrorCode.Success;

                ret = WriteCoil(ConnectedSlave.SlaveId, DevReg.SignalOut.TARGET_MOVE_REQ, false, false);
                if (ret == SerialErrorCode.Success)
                {
                    ret = WriteStepNo(ConnectedSlave.SlaveId, index, false);
                }

                if (ret == SerialErrorCode.Success)
                {
                    // 移動無効なので逆論理。
                    WriteCoil(ConnectedSlave.SlaveId, DevReg.SignalOut.TARGET_MOVE_REQ, true, false);
                    isWaitExecDone = true;
                    ConnectedSlave?.WriteInData(DevReg.SignalIn.INPOS, false);
                    // The observer runs on a thread-pool thread and returns to the UI thread only
                    // for CompletedMove.
                    Task.Run(() =>
                    {
                        ObserveMoveDone();
                    });
                }
                else
                {
                    // A failed write ends the attempt through CompletedMove, which also clears the
                    // move request.
                    CompletedMove();
                }
            }
        }

        /// <summary>
        /// 移動が完了したかどうかを監視する
        /// </summary>
        private void ObserveMoveDone()
        {
            // Polls INPOS as held by ConnectedSlave, which OnTimer keeps updating, every 100 ms.
            // It stops when INPOS is set, on alarm or monitor mode, when isWaitExecDone is cleared
            // elsewhere, or when the MmTimer set to waitInterval (10000 ms) expires; each exit
            // posts CompletedMove.
            using (var timer = new MmTimer())
            {
                timer.SetExpireMs(waitInterval);
                while (!ConnectedSlave.ReadInData(DevReg.SignalIn.INPOS, 1)[0])
                {
                    if (IsAlarmOrMonitorMode() || !isWaitExecDone)
                    {
                        break;
                    }
                    Thread.Sleep(100);

                    if (timer.IsExpired)
                    {
                        break;
                    }
                }

                timer.Enabled = false;
            }

            BeginInvoke(new MethodInvoker(() =>
            {
                CompletedMove();
            }));
        }

        /// <summary>
        /// 原点復帰が完了したかどうかを監視する
        /// </summary>
        private void ObserveOrigDone()
        {
            // Same loop as ObserveMoveDone, waiting on ORIGIN_DONE and ending in CompletedOrig.
            using(var timer = new MmTimer())
            {
                timer.SetExpireMs(waitInterval);
                while (!ConnectedSlave.ReadInData(DevReg.SignalIn.ORIGIN_DONE, 1)[0])
                {
                    if (IsAlarmOrMonitorMode() || !isWaitExecDone)
                    {
                        break;
                    }
                    Thread.Sleep(100);
                    if (timer.IsExpired)
                    {
                        break;
                    }
                }
                timer.Enabled = false;
            }

            BeginInvoke(new MethodInvoker(() =>
            {
                CompletedOrig();
            }));
        }

        /// <summary>
        /// [寸動マイナス]ボタン処理。
        /// </summary>
        private void BtnMoveM_CheckedChanged(object sender, EventArgs e)
        {
            // The Enabled check matters because the handler also fires when CompletedMove unchecks
            // the button; by then EnableControls has disabled it with isWaitExecDone set.
            if (BtnMoveM.Enabled)
            {
                isWaitExecDone = true;
                // Controls are disabled before the serial writes, so a second click cannot start
                // another move meanwhile.
                EnableControls(ConnectedSlave);
                // The distance is negated for the minus direction, e.g. 1.25 mm gives a target of
                // -125.
                var ret = WriteParameter(ConnectedSlave?.SlaveId ?? 0, DevReg.ExtendCommand.LINE_COMMAND_REG, DevReg.ExtendCommand.RANGES_DEPTH,
                    GetInchingCommand(TrackSpeedValue, (-1) * NumMoveValue), false);    //寸動命令
                if (ret == SerialErrorCode.Success)
                {
                    ret = WriteParameter(ConnectedSlave?.SlaveId ?? 0, DevReg.ExtendCommand.LINE_COMMAND_ALLOC_REG, 1,
                        new List<byte> {0x01, 0x00}, false); //ドライブ正転
                }

                if (ret == SerialErrorCode.Success)
                {
                    ConnectedSlave?.WriteInData(DevReg.SignalIn.INPOS, false);
                    Task.Run(() =>
                    {
                        ObserveMoveDone();
                    });
                }
                else
                {
                    CompletedMove();
                }
            }
        }

        /// <summary>
        /// [寸動プラス]ボタン処理。
        /// </summary>
        private void BtnMoveP_CheckedChanged(object sender, EventArgs e)
        {
            // Mirror of BtnMoveM with a positive distance.
            if (BtnMoveP.Enabled)
            {
                isWaitExecDone = true;
                EnableControls(ConnectedSlave);
                var ret = WriteParameter(ConnectedSlave?.SlaveId ?? 0, DevReg.ExtendCommand.LINE_COMMAND_REG, DevReg.ExtendCommand.RANGES_DEPTH,
                    GetInchingCommand(TrackSpeedValue, NumMoveValue), false);           //寸動命令
                if (ret == SerialErrorCode.Success)
                {
                    ret = WriteParameter(ConnectedSlave?.SlaveId ?? 0, DevReg.ExtendCommand.LINE_COMMAND_ALLOC_REG, 1,
                        new List<byte> {0x01, 0x00}, false); //ドライブ正転
                }

                if (ret == SerialErrorCode.Success)
                {
                    ConnectedSlave?.WriteInData(DevReg.SignalIn.INPOS, false);
                    Task.Run(() =>
                    {
                        ObserveMoveDone();
                    });
                }
                else
                {
                    CompletedMove();
                }
            }
        }

        /// <summary>
        /// [PE修正]ボタン処理。
        /// </summary>
        private void BtnTeaching_Click(object sender, EventArgs e)
        {
            // The controller's current status goes to the grid through SetTeachingValue, and the
            // changed items are then downloaded; offline, the status passed is null.
            var newValue = ConnectedSlave?.ReadStatus();
            DataGridStepList.SetTeachingValue(newValue);
            Download(0x0400, 0x0400);
        }

        /// <summary>
        /// ファイル > 保存 を行う。
        /// </summary>
        private void MenuFileSave_Click(object sender, EventArgs e)
        {
            SaveFile();
        }

        /// <summary>
        /// バックアップファイルを保存する
        /// </summary>
        public void SaveFile()
        {
            // Writes the connected controller's data to a .bkp file; the cast requires
            // ConnectedSlave to be a JxcController, which OfflineController is.
            using (var oFile = new SaveFileDialog())
            {
                var file = new JxcBackupFile();
                oFile.Filter = @"Backup File(*.bkp) | *.bkp;*.BKP";
                oFile.FilterIndex = 1;
                oFile.Title = Resources.FileSaveTitle;
                oFile.RestoreDirectory = true;
                if (oFile.ShowDialog() == DialogResult.OK)
                {
                    SavePreviousControllerValue();
                    file.Write(oFile.FileName, (JxcController)ConnectedSlave);
                }
            }
        }

        /// <summary>
        /// ファイル > 開く を行う。
        /// </summary>
        private void MenuFileOpen_Click(object sender, EventArgs e)
        {
            // Loaded step data is pushed to the controller right away through Download.
            LoadFile();
            Download(0x0400, 0x0400);
        }

        /// <summary>
        /// バックアップファイルを開く
        /// </summary>
        public void LoadFile()
        {
            using (var oFile = new OpenFileDialog())
            {
                // FilterIndex is read after the dialog closes, so it reflects the filter the user
                // picked: 1 reads a backup file, 2 a .dat or .PRM file through ActDatFile.
                oFile.Filter = @"Backup File(*.bkp) | *.bkp;*.BKP | ACTController dat File(*.dat) | *.dat;*.PRM";
                oFile.FilterIndex = 1;
                oFile.Title = Resources.FileOpenTitle;
                oFile.RestoreDirectory = true;
                if (oFile.ShowDialog() == DialogResult.OK)
                {
                    // Editing is ended and an undo point recorded before the file replaces the
                    // step values.
                    DataGridStepList.EndEditMode();

                    DataGridStepList.SetUndoStack();
                    IJxcBackupFileInterface file = null;
                    if (oFile.FilterIndex == 1)
                    {
                        file = new JxcBackupFile();
                    }
                    else if (oFile.FilterIndex == 2)
                    {
                        file = new ActDatFile();
                    }
                    
                    // The file is read into StepDataList itself, which LoadFileValue then applies
                    // as edit values.
                    file.ReadStepDataFile(oFile.FileName, StepDataList);
                    LoadFileValue(StepDataList);
                    SetEnableGetPosControls();
                }
            }
        }

        /// <summary>
        /// ファイルの値を読み込む
        /// </summary>
        private void LoadFileValue(StepDataDefine newBuffer)
        {
            // newBuffer is StepDataList for the only caller here, so the list is updated from
            // itself and CancelUpdateLimitReferenceBuffer is called on the same object.
            StepDataList.UpdateEditParameters(newBuffer);
            DataGridStepList.SetDataGridViewSelectedRowStyles();
            newBuffer.CancelUpdateLimitReferenceBuffer();
        }

        /// <summary>
        /// ファイル > 終了 を行う。
        /// </summary>
        private void MenuFileEnd_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// [原点復帰]ボタン処理。
        /// </summary>
        private void BtnOrig_CheckedChanged(object sender, EventArgs e)
        {
            // 原位置復帰動作
            isWaitExecDone = true;
            // Controls are disabled before the origin request so BtnOrig cannot start a second
            // one; ORIGIN_DONE is cleared locally so the observer waits for the controller to set
            // it again.
            EnableControls(ConnectedSlave);
            if (WriteCoil(ConnectedSlave?.SlaveId ?? 0, DevReg.SignalOut.ORIGIN_REQ, true) == SerialErrorCode.Success)
            {
                ConnectedSlave?.WriteInData(DevReg.SignalIn.ORIGIN_DONE, false);
                Task.Run(() =>
                {
                    ObserveOrigDone();
                });
            }
        }

        /// <summary>
        /// [ストローク調査]ボタン処理。
        /// </summary>
        private void BtnStrokeStudy_CheckedChanged(object sender, EventArgs e)
        {
            isWaitExecDone = true;

            BtnStrokeStudy.Enabled = false;

            // 状態信号を元に戻す
            var ret = SerialErrorCode.Success;
            // Output 35 is turned off first if it is on, so the next write always changes it from
            // off to on.
            if (ConnectedSlave?.ReadOutData(35, 1)[0] ?? false)
            {
                ret = WriteCoil(ConnectedSlave?.SlaveId ?? 0, 35, false);
            }

            if (ret == SerialErrorCode.Success)
            {
                if (WriteCoil(ConnectedSlave?.SlaveId ?? 0, 35, true) == SerialErrorCode.Success)
                {
                    // Input 72 is set locally so the observer's first loop waits until the
                    // controller reports it clear.
                    ConnectedSlave?.WriteInData(72, true);
                    Task.Run(() =>
                    {
                        ObserveStrokeStudyDone();
                    });
                }
            }
        }

        /// <summary>
        /// アラームまたはモニタモードであることを判定する。
        /// </summary>
        /// <returns>判定結果</returns>
        private bool IsAlarmOrMonitorMode()
        {
            // Monitor mode here means TEACHING_REQ is off; either that or an alarm ends the
            // observer loops.
            return (!ConnectedSlave.ReadOutData(DevReg.SignalOut.TEACHING_REQ, 1)[0] || ConnectedSlave.IsAlarm);
        }

        /// <summary>
        /// ストローク調査が完了したかどうかを監視する
        /// </summary>
        private void ObserveStrokeStudyDone()
        {
            // Two phases: while input 72 stays on and the wait flag is set, poll every 200 ms with
            // no time limit; then wait up to 5000 ms for input 85. Alarm, monitor mode or timeout
            // sets isError; a flag cleared in phase one leaves isError false and skips phase two.
            var isError = false;
            
            while (ConnectedSlave.ReadInData(72, 1)[0] && isWaitExecDone)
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
                using (var timer = new MmTimer())
                {
                    timer.SetExpireMs(5000);
                    while (!ConnectedSlave.ReadInData(85, 1)[0])
                    {
                        if (IsAlarmOrMonitorMode())
                        {
                            isError = true;
                            break;
                        }
                        Thread.Sleep(200);
                        if (timer.IsExpired)
                        {
                            timer.Enabled = false;
                            isError = true;
                            break;
                        }
                    }

                    timer.Enabled = false;
                }
            }

            // CompletedStrokeStudy runs on the UI thread for every outcome.
            BeginInvoke(new MethodInvoker(() =>
            {
                CompletedStrokeStudy(isError);
            }));
        }

        /// <summary>
        /// ストローク調査が完了した場合の処理
        /// </summary>
        /// <param name="isError">条件データの位置範囲外の場合はtrue</param>
        private void CompletedStrokeStudy(bool isError)
        {
            BtnStrokeStudy.Checked = false;
            if (isError)
            {
                MessageBox.Show(Resources.MsgStrokeStudyError,
                    Resources.MsgErrorTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            else if (isWaitExecDone)
            {
                // On success the 0x20 words at 0x0410 are reread and the step list reloaded, so
                // the grid shows the values now held by the controller.
                BtnStrokeStudy.Enabled = true;

                // コントローラの条件データを取得する
                if (ReadParameter(ConnectedSlave?.SlaveId ?? 0, 0x0410, 0x0020, false) == SerialErrorCode.Success)
                {
                    LoadNextControllerValue(ConnectedSlave);
                    DataGridStepList.UpdateStepRows();
                    DataGridStepList.Refresh();
                }
            }

            isWaitExecDone = false;
        }

        /// <summary>
        /// ヘルプを表示する。
        /// </summary>
        private void MenuShowHelp_Click(object sender, EventArgs e)
        {
            using (var dlg = new DlgHelp())
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// 無効状態であるツールチップを非表示にする。
        /// </summary>
        private void HideDisabledToolTipControl()
        {
            // Disabled controls get no mouse events, so their tip is shown and hidden from the
            // parent's handlers and this field tracks which control has it.
            if (currentDisabledToolTipControl != null)
            {
                ToolTip.Hide(currentDisabledToolTipControl);
                currentDisabledToolTipControl = null;
            }
        }

        /// <summary>
        /// ToolTip for Disabled Controls.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolTipBase_MouseMove(object sender, MouseEventArgs e)
        {
            // GetChildAtPoint uses the sender's coordinates and finds only its direct children.
            var childControl = ((Control)sender).GetChildAtPoint(e.Location);

            if (childControl != currentDisabledToolTipControl)
            {
                HideDisabledToolTipControl();
            }

            // Shown once per control at its centre, e.g. a 120 by 40 button gets the tip at (60,
            // 20); it stays until the mouse reaches another child or leaves.
            if (childControl != null && !childControl.Enabled && currentDisabledToolTipControl == null)
            {
                string tipText = ToolTip.GetToolTip(childControl);
                ToolTip.Show(tipText, childControl, childControl.Width >> 1, childControl.Height >> 1);
                currentDisabledToolTipControl = childControl;
            }
        }

        private void ToolTipBase_MouseLeave(object sender, EventArgs e)
        {
            HideDisabledToolTipControl();
        }

        /// <summary>
        /// キーダウンイベント処理
        /// </summary>
        private void DataGridStepList_KeyDown(object sender, KeyEventArgs e)
        {
            // Key edits pass to the grid only when isExPositioning and IsJogDisp are both false,
            // the same conditions ChangeController uses for the edit menu; a true return from
            // OnKeyDown leads to a download.
            var isExPositioning = (ConnectedSlave?.ReadEeprom(0x000C, 1)[1] ?? 0) == 0x02;
            var IsJogDisp = ((JxcController)ConnectedSlave)?.IsEepPulseType ?? false;

            if (!isExPositioning && !IsJogDisp && DataGridStepList.OnKeyDown(e.KeyCode, e.Control))
            {
                Download(0x0400, 0x0400);
            }
        }

        /// <summary>
        /// Cellの値が変更になったときのイベントハンドラです。チェックボックスやコンボボックスなどの変更が発生したとき
        /// </summary>
        private void DataGridStepList_CompletedCellValueChanged(object sender, EventArgs e)
        {
            SetEnableGetPosControls();
        }

        /// <summary>
        /// GetPosボタンの状態を関連付けられたデータソースと表示の位置の同期プロセスが完了したときに設定する。
        /// </summary>
        private void DataGridStepList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            SetEnableGetPosControls();
        }

        /// <summary>
        /// データグリッドビューの選択状態が変化したときのイベントハンドラです。キーボード操作やマウス操作で、
        /// 設定位置情報が含まれている行が選択されたとき。
        /// </summary>
        private void DataGridStepList_SelectionChanged(object sender, EventArgs e)
        {
            SetEnableGetPosControls();
        }

        /// <summary>
        /// PEと関連付けられているステップが選択されているかを判定する。
        /// </summary>
        /// <returns></returns>
        private bool IsContainsAbs()
        {
            // True when any selected row is editable, its fourth visible item can be pasted and
            // its second visible item does not read "INC"; offline or with fewer than four visible
            // items, the row does not count.
            if (0 < (ConnectedSlave?.SlaveId ?? 0))
            {
                if (DataGridStepList?.SelectedRows != null)
                {
                    foreach (DataGridViewRow row in DataGridStepList.SelectedRows)
                    {
                        var info = StepDataList.StepList[row.Index];
                        if (info != null && 3 < info.VisibleItemList?.Count)
                        {
                            if ((info.IsEditable && (info.VisibleItemList[3]?.CanPaste ?? false)) && info.VisibleItemList[1]?.StrEdit != "INC")
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 位置取得ボタンの有効状態を設定する。
        /// </summary>
        private void SetEnableGetPosControls()
        {
            // Called on selection, binding and value changes, after file loads and on controller
            // switches, so BtnTeaching follows the current selection.
            var isAbsExists = IsContainsAbs();
            BtnTeaching.Enabled = isAbsExists;
        }

        /// <summary>
        /// 移動命令
        /// </summary>
        private enum MoveCommand : int
        {
            /// <summary>寸動</summary>
            Inch = 2,

            /// <summary>ジョグ(+)</summary>
            JogP = 9,

            /// <summary>ジョグ(-)</summary>
            JogM = 10,
        }
    }
}
