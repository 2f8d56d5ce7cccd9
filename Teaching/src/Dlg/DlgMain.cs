/*
 * Lets a user drive one actuator controller by hand: homing, jogging while a button is held,
 * fixed-distance moves and a stop. ChangeController reads jog and limit values from the
 * controller's EEPROM into fields, then fits the speed slider and distance box to them, while
 * UpdateIoStatus recomputes which controls are enabled from the controller's I/O flags. Jogs and
 * moves are sent as a 32-byte command table followed by a request word in an allocation register.
 * Homing and moves then start a worker task that polls for a done flag and posts completion back
 * to the GUI thread, with isWaitExecDone shared between them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Mac;
using ActController2;
using ActController2.Calveto;
using ActController2.Ctrl;
using ActController2.Plugin;
using ActController2.Serial.Protocol;
using JXCController;
using Teaching.Properties;
using JXCController.Calveto;

namespace Teaching.Dlg
{
    /// <summary>
    /// currentSlave, mainInterface, ToolTip and the ToolTipBase handlers used below come from
    /// PluginMainDialog, since this class declares none of them.
    /// </summary>
    public class DlgMain : PluginMainDialog
    {
        #region enum

        /// <summary>
        /// 指定可能コマンド
        /// </summary>
        private enum MoveCommand
        {
            /// <summary>
            /// These values go out as the first word of the command table.
            /// </summary>
            Inch = 2,
            /// <summary>
            /// The jog codes are picked by which button raised BtnJog_MouseDown. Both positioning
            /// buttons send Inch instead, so for them the sign of the distance, not the code, gives
            /// the direction.
            /// </summary>
            JogP = 9,
            JogM = 10
        }

        #endregion

        #region const

        /// <summary>
        /// 完了報告待ちのタイムアウト時間
        /// </summary>
        private readonly UInt32 waitInterval = 10000; //ms

        /// <summary>
        /// インチ単位とのレート
        /// </summary>
        private readonly double InchCoef = 25.4;

        #endregion

        #region フィールド

        /// <summary>
        /// Cleared whenever SetNumMoveValue clamps moveValue; while it is false and NumMove has no
        /// focus, the next SetNumMoveValue rewrites the box even if its Maximum already matches.
        /// </summary>
        private bool isSetMove;       //MoveValueプロパティをセット済みならtrue
        /// <summary>
        /// Shared with the polling worker, which reads it between polls. Set when a homing or
        /// positioning command starts; cleared by CompletedMove, CompletedOrig or a successful
        /// SendResetCommand. EnableControls reads it to lock out other motion meanwhile.
        /// </summary>
        private bool isWaitExecDone;  //移動指示後から完了報告まで
        private int origTimioutSec;   //原点復帰のタイムアウト時間[s]

        /// <summary>
        /// Loaded from EEPROM and pulled into speedMin..speedMax by SetTrackValue when oldSpeed
        /// lies outside that range. Commands read the slider through TrackSpeedValue, not this
        /// field.
        /// </summary>
        private int speed;     //速度設定値
        /// <summary>
        /// These three are one-word EEPROM values, cast to ushort into the same slots of both the
        /// jog and the inching tables, so a change here affects both kinds of motion.
        /// </summary>
        private int jogAccel;  //JOG移動時の加減速度
        private int jogDecel;  //JOG移動時の加減速度
        private int jogTorque; //JOG移動時の押しつけトルク
        /// <summary>
        /// Starts at -1, below any non-negative minimum, so the first SetTrackValue always places
        /// the slider through the clamp branch.
        /// </summary>
        private int oldSpeed = -1; //前回（トレースバーの目盛の最小変更時の）速度を保持

        /// <summary>
        /// In 0.01 mm counts from a two-word EEPROM value; SetNumMoveValue clamps it to 1..moveMax
        /// before showing it.
        /// </summary>
        private int moveValue; //最後に入力した移動量
        /// <summary>
        /// Same counts; it sets NumMove's Maximum, so 12000 allows up to 120.00 in millimetres.
        /// </summary>
        private int moveMax;   //移動量の最大値

        /// <summary>
        /// UpdateParameters swaps the two if they are read reversed. Equal bounds disable the
        /// slider in EnableControls and give it a two-step range in SetTrackValue.
        /// </summary>
        private int speedMin;  //速度の最小値
        private int speedMax;  //速度の最大値

        private System.Windows.Forms.Timer waitTimer = new System.Windows.Forms.Timer();
        #endregion

        #region プロパティ

        /// <summary>
        /// The speed bounds come from one-word EEPROM values, so the slider value is expected to
        /// fit in ushort.
        /// </summary>
        private ushort TrackSpeedValue => (ushort)TrackSpeed.Value;

        /// <summary>
        /// 移動量
        /// </summary>
        private int NumMoveValue
        {
            // Inch example: 0.500 in gives 0.5 × 2540 = 1270, the value GetTeachingCommand's
            // example shows negated for a minus move.
            get
            {
                // Converts the entered distance to 0.01 mm controller units: millimetres times
                // 100 (as decimal, so 0.29 mm gives 29), inches times 100 × InchCoef. The cast
                // truncates toward zero. Example: 1.25 mm gives 125.
                if (ActController2.Calveto.Unit.IsInch)
                    return (int)((double)NumMove.Value * (100.0 * InchCoef));
                else
                    return (int)(NumMove.Value * 100);
            }
        }

        #endregion

        /// <summary>
        /// メインフォームのコンストラクタ.
        /// </summary>
        /// <param name="parent">ActControllerのメインフォームのインスタンス</param>
        public DlgMain(IMain parent) : base(parent)
        {
            // Must run before InitToolTip, which refers to the controls created here.
            InitializeComponent();

            //TooltipのInitialDelayはForm毎に設定
            InitToolTip();
        }

        #region 必要に応じて変更される処理
        /// <summary>
        /// Sets each interactive control's tooltip from the plug-in's Resources, overwriting the
        /// text the designer code applied from the form's resource file.
        /// </summary>
        protected override void InitToolTip()
        {
            ToolTip.SetToolTip(ToggleJog, Resources.ToolTipToggleJog);
            ToolTip.SetToolTip(LblPosition, Resources.ToolTipLblPosition);
            ToolTip.SetToolTip(BtnOrig, Resources.ToolTipBtnOrig);
            ToolTip.SetToolTip(BtnStop, Resources.ToolTipBtnStop);
            ToolTip.SetToolTip(BtnJogP, Resources.ToolTipBtnJogP);
            ToolTip.SetToolTip(BtnJogM, Resources.ToolTipBtnJogM);
            ToolTip.SetToolTip(NumMove, Resources.ToolTipNumMove);
            ToolTip.SetToolTip(BtnMoveP, Resources.ToolTipBtnMoveP);
            ToolTip.SetToolTip(BtnMoveM, Resources.ToolTipBtnMoveM);
            ToolTip.SetToolTip(TrackSpeed, Resources.ToolTipTrackSpeed);
        }

        /// <summary>
        /// 通信対象のコントローラを更新したときの処理.
        /// </summary>
        /// <param name="controller">更新後のコントローラインスタンス</param>
        public override void ChangeController(Slave controller)
        {
            // UpdateParameters reads the passed controller; if it is null the old field values
            // stay, but the slider and box are still refitted to them.
            base.ChangeController(controller);

            //パラメータを読み込む
            UpdateParameters(controller);

            //各コントロールに読み込んだパラメータを反映
            SetTrackSpeedValue();
            // Must follow UpdateParameters, since it reads moveMax and moveValue.
            SetNumMoveValue();
        }

        /// <summary>
        /// 単位を更新したときの処理.
        /// </summary>
        public override void UpdateUnit()
        {
            // A unit change alters NumMove's expected maximum, so the box is rewritten in the new
            // unit.
            SetNumMoveValue();
            // The slider value stays in controller units across a unit change; only the label text
            // is converted.
            SetSpeedText();
            //位置
            UpdatePosition(currentSlave?.ReadStatus());
        }

        /// <summary>
        /// I/O状態を更新したときの処理.
        /// </summary>
        /// <param name="controller">IOを取得したいコントローラインスタンス</param>
        public override void UpdateIoStatus(Slave controller)
        {
            // Without a controller the controls keep their last state.
            if (controller == null)
                return;

            // Enables are recomputed from the controller's flags on every I/O update, so anything
            // disabled here comes back once those flags allow it.
            EnableControls(controller);

            //位置
            UpdatePosition(controller.ReadStatus());
        }
        #endregion

        #region 完了報告の待ち受け


        /// <summary>
        /// 指令動作の完了報告を待ちうけ、駆動指令を送信したフォームに通知します
        /// </summary>
        private void ObserveMoveDone()
        {
            //waitIntervalを上限にIO状態をポーリングする
            using (MmTimer mmTimer = new MmTimer()) //Disposeが必要
            {
                mmTimer.SetExpireMs(waitInterval);

                // Runs on a worker thread. Polls every 100 ms until INPOS is set, an alarm is
                // raised, or isWaitExecDone is cleared by a reset (Stop). The timer caps the wait
                // at waitInterval, about 100 polls.
                while (!currentSlave.ReadInData(DevReg.SignalIn.INPOS, 1)[0] && !currentSlave.IsAlarm && isWaitExecDone)
                {
                    Thread.Sleep(100);

                    // Expiry is tested only after a sleep, so a wait can run past waitInterval by
                    // one poll and one read; the loop then ends without the flag and completion is
                    // still posted.
                    if (mmTimer.IsExpired)
                        break; //Io状態を取得できない
                }

                // Stopped before the using block disposes it.
                mmTimer.Enabled = false;
            }

            //GUIスレッド上で下記の処理を実行
            this.BeginInvoke((MethodInvoker)(() =>
            {
                // Completion is always posted to the GUI thread, whether the wait ended on INPOS,
                // an alarm, a reset or the timeout, because it touches controls.
                CompletedMove();
            }));
        }

        /// <summary>
        /// 指令動作の完了報告を待ちうけ、駆動指令を送信したフォームに通知します
        /// </summary>
        private void ObserveOrigDone()
        {
            //waitIntervalを上限にIO状態をポーリングする
            using (MmTimer mmTimer = new MmTimer()) //Disposeが必要
            {
                mmTimer.SetExpireMs(waitInterval);

                // Same loop as ObserveMoveDone but waiting on ORIGIN_DONE, which
                // BtnOrig_CheckedChanged clears before starting this task; an alarm, a reset or
                // the timeout also ends it.
                while (!currentSlave.ReadInData(DevReg.SignalIn.ORIGIN_DONE, 1)[0] && !currentSlave.IsAlarm && isWaitExecDone)
                {
                    Thread.Sleep(100);

                    if (mmTimer.IsExpired)
                        break; //Io状態を取得できない
                }

                mmTimer.Enabled = false;
            }

            //GUIスレッド上で下記の処理を実行
            this.BeginInvoke((MethodInvoker)(() =>
            {
                // BeginInvoke queues the call and returns, so the worker task finishes without
                // waiting for CompletedOrig to run.
                CompletedOrig();
            }));
        }

        /// <summary>
        /// 移動完了後の処理
        /// </summary>
        private void CompletedMove()
        {
            // If the coil write fails, the request bit is cleared through the slave's output data
            // instead.
            if (mainInterface.WriteCoil((currentSlave?.SlaveId ?? 0), DevReg.SignalOut.TARGET_MOVE_REQ, false) !=
                SerialProtocol.SerialErrorCode.Success)
            {
                currentSlave.WriteOutData(DevReg.SignalOut.TARGET_MOVE_REQ, false);
            }

            // Both buttons are unchecked while still disabled and before isWaitExecDone is
            // cleared, so the CheckedChanged this raises fails the Enabled test and does not start
            // another move.
            BtnMoveP.Checked = false;
            BtnMoveM.Checked = false;

            // CompletedMove does not call EnableControls, so the motion buttons come back on the
            // next I/O refresh whose flags allow it.
            isWaitExecDone = false;
        }

        /// <summary>
        /// 原点復帰完了後の処理
        /// </summary>
        private void CompletedOrig()
        {
            // Dropping ORIGIN_REQ also clears BtnOrig, since EnableControls copies that output bit
            // into BtnOrig.Checked on the next refresh; the output data is written instead if the
            // coil write fails.
            if (mainInterface.WriteCoil((currentSlave?.SlaveId ?? 0), DevReg.SignalOut.ORIGIN_REQ, false) !=
                SerialProtocol.SerialErrorCode.Success)
            {
                currentSlave.WriteOutData(DevReg.SignalOut.ORIGIN_REQ, false);
            }

            isWaitExecDone = false;
        }

        #endregion



        /// <summary>
        /// トラックバーの表示を設定する
        /// </summary>
        /// <param name="newMin">新しく設定する最小値</param>
        /// <param name="newMax">新しく設定する最大値</param>
        /// <param name="newValue">新しく設定する値</param>
        private void SetTrackValue(int newMin, int newMax, int newValue)
        {
            // The range is opened wide first so the Value set below is not checked against the old
            // range; the real range is applied at the end.
            TrackSpeed.Maximum = decimal.MaxValue;
            TrackSpeed.Minimum = decimal.MinValue;

            // A single allowed speed gets a range of one step either side so Maximum stays above
            // Minimum. For example, 50..50 becomes 49..51 with the value 50. EnableControls keeps
            // the slider disabled in this case.
            if (newMax == newMin) //min==max
            {
                newValue = newMin;
                newMax++;
                newMin--;
                // speed and oldSpeed are left unchanged here; only the slider shows the single
                // allowed value.
                TrackSpeed.Value = (decimal)newValue;
            }
            //現在速度が規定範囲外なら
            else if (oldSpeed < newMin || newMax < oldSpeed)
            {
                // Example: range 10..200 and speed 250 give speed 200, which the slider and
                // oldSpeed then take. If oldSpeed already lies inside the new range, the value is
                // not set and only the bounds change.
                speed = Math.Min(newMax, speed);
                speed = Math.Max(newMin, speed);
                TrackSpeed.Value = (decimal)speed;
                oldSpeed = speed;
            }
            TrackSpeed.Maximum = (decimal)newMax;
            TrackSpeed.Minimum = (decimal)newMin;
        }

        /// <summary>
        /// 速度のNumericUpdowの最大値を更新する
        /// </summary>
        private void SetTrackSpeedValue()
        {
            // newValue is used only when the bounds are equal; otherwise the speed field drives
            // the clamp.
            SetTrackValue(speedMin, speedMax, speed);
            //単位に応じて速度の表示を更新する
            SetSpeedText();
        }

        /// <summary>
        /// 移動量のNumericUpdowの最大値を更新する
        /// </summary>
        private void SetNumMoveValue()
        {
            // moveValue is kept within 1..moveMax. Clearing isSetMove forces the box to be
            // rewritten below. The upper clamp runs second, so it decides when moveMax is below 1.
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


            // The box is rewritten only when its Maximum no longer matches moveMax in the current
            // unit, or when isSetMove is false and the user is not editing it, so a clamp or unit
            // change shows up but typing is otherwise left alone. Inches use three decimals and a
            // 0.001 step, with limits and value converted by Status.ToInch from the same 0.01 mm
            // counts.
            if (ActController2.Calveto.Unit.IsInch)
            {
                //新たにセットするのとトラックバーが操作されてない時
                if ((NumMove.Maximum != (decimal)Status.ToInch(moveMax, 0.01)) || (!isSetMove && !NumMove.Focused))
                {
                    NumMove.DecimalPlaces = 3;
                    NumMove.Increment = (decimal)0.001;
                    NumMove.Minimum = (decimal)Status.ToInch(1, 0.01);
                    // The value is parked at the new Minimum before Maximum changes, so it stays
                    // inside the range while the bounds are rewritten; the real value is set last.
                    NumMove.Value = NumMove.Minimum;
                    NumMove.Maximum = (decimal)Status.ToInch(moveMax, 0.01);
                    NumMove.Value = (decimal)Status.ToInch(moveValue, 0.01);

                    isSetMove = true;
                }
            }
            else
            {
                //新たにセットするのとトラックバーが操作されてない時
                if ((NumMove.Maximum != (decimal)(moveMax / 100f)) || (!isSetMove && !NumMove.Focused))
                {
                    // Millimetres use two decimals, a 0.01 step and a minimum of one count.
                    // Example: moveMax 5000 gives Maximum 50.00, and moveValue 250 shows 2.50.
                    NumMove.DecimalPlaces = 2;
                    NumMove.Increment = (decimal)0.01;
                    NumMove.Minimum = (decimal)0.01;
                    NumMove.Value = NumMove.Minimum;
                    NumMove.Maximum = (decimal)(moveMax / 100f);
                    NumMove.Value = (decimal)(moveValue / 100f);

                    isSetMove = true;
                }
            }
        }

        /// <summary>
        /// i/oによってボタンの押下可能かを更新する
        /// </summary>
        /// <param name="controller">通信対象</param>
        private void EnableControls(Slave controller)
        {
            //通信できていない場合は中止する
            bool isCommunication = (controller?.SlaveId ?? 0) != 0;

            //準備完了のステータスフラグ
            bool isReady = controller?.ReadOutData(DevReg.SignalOut.READY, 1)[0] ?? false;

            //ユーザースクリプト受け付けのステータスフラグ
            bool isEnableUserSLscript = controller?.ReadOutData(DevReg.SignalOut.TEACHING_REQ, 1)[0] ?? false;

            //原点復帰済みフラグ
            bool isOriginDone = controller?.ReadInData(DevReg.SignalIn.ORIGIN_DONE, 1)[0] ?? false;

            //ALMフラグ
            bool isAlarm = controller?.IsAlarm ?? false;

            //原点復帰中のフラグ
            bool isOrigin = controller?.ReadOutData(DevReg.SignalOut.ORIGIN_REQ, 1)[0] ?? false;


            //ジョグイネーブルコントロールを支配する
            ToggleJog.Enabled = isCommunication && isReady && !isWaitExecDone;

            //ユーザースクリプト停止中ならチェックを外す
            ToggleJog.Checked = isEnableUserSLscript;

            //位置決め動作を受け付けの共通条件
            bool isContinue = isCommunication && isReady && !isAlarm && isEnableUserSLscript;

            //原点復帰チェックならTrue
            BtnOrig.Checked = isOrigin;
            //原点復帰ボタンのが押せるか
            BtnOrig.Enabled = isContinue && !isOrigin && !isWaitExecDone;

            //STOPボタンが押せるか
            BtnStop.Enabled = isContinue;

            //JP MPボタンが押せるか
            BtnJogP.Enabled = isContinue && !isOrigin && !isWaitExecDone;
            // Jogging needs no completed homing; the positioning box and buttons below also
            // require ORIGIN_DONE.
            BtnJogM.Enabled = isContinue && !isOrigin && !isWaitExecDone;

            //移動量入力ボックスが操作できるか
            NumMove.Enabled = isContinue && isOriginDone && !isOrigin && !isWaitExecDone;


            //位置決めボタンが押せるか
            BtnMoveM.Enabled = isContinue && isOriginDone && !isOrigin && !isWaitExecDone;
            // Stop is gated only by isContinue, so it stays usable during homing and moves, unlike
            // every other motion control here. With a null controller each flag reads false, which
            // disables every control this method sets and unchecks the toggle.
            BtnMoveP.Enabled = isContinue && isOriginDone && !isOrigin && !isWaitExecDone;

            //速度入力ボックスが操作できるか
            TrackSpeed.Enabled = isContinue && !isOrigin && !isWaitExecDone && (speedMin < speedMax);
        }

        /// <summary>
        /// EEprom設定値を再読み込みして各項目にセットする.
        /// </summary>
        /// <param name="controller">通信対象</param>
        private void UpdateParameters(Slave controller)
        {
            // A null controller leaves every value from the previous controller in place.
            if (controller != null)
            {
                //原点復帰タイムアウト時間取得
                origTimioutSec = Required.MakeWord(controller.ReadEeprom(117u, 1));

                // JOG速度設定値取得
                speed = Required.MakeWord(controller.ReadEeprom(EepRom.Parameter.PCMD0030, 1));
                // JOG加減速度設定値取得
                jogAccel = Required.MakeWord(controller.ReadEeprom(EepRom.Parameter.PCMD0031, 1));
                // JOG減速度設定値取得
                jogDecel = Required.MakeWord(controller.ReadEeprom(EepRom.Parameter.PCMD0032, 1));
                // JOG押付けトルク設定値取得
                jogTorque = Required.MakeWord(controller.ReadEeprom(EepRom.Parameter.PCMD0033, 1));

                // 移動量
                moveValue = (int)(Required.MakeDWord(controller.ReadEeprom(EepRom.Parameter.PCMD0034, 2)));
                //移動量上限値取得
                moveMax = (int)Required.MakeDWord(controller.ReadEeprom(132u, 2));

                //速度最小値取得
                speedMin = Required.MakeWord(controller.ReadEeprom(EepRom.Parameter.PCMD004E, 1));
                //速度最大値取得
                speedMax = Required.MakeWord(controller.ReadEeprom(80u, 1));

                //逆転していたら入れ替える
                if (speedMin > speedMax)
                {
                    // Swapped so speedMin ≤ speedMax holds for SetTrackValue and the slider's
                    // enable test.
                    int tmp = speedMin;
                    // Example: values read as 300 and 20 end as speedMin 20 and speedMax 300.
                    speedMin = speedMax;
                    speedMax = tmp;
                }
            }
        }
        /// <summary>
        /// 位置の表示を更新する.
        /// </summary>
        /// <param name="status">コントローラのステータス</param>
        private void UpdatePosition(Status status)
        {
            //現在単位
            string strUnit = (ActController2.Calveto.Unit.Text);
            //移動量の単位
            LblPosUnit.Text = strUnit;
            //単位切替え
            LblMoveUnit.Text = strUnit;


            //位置
            string potFormat = "{0:F2}";
            // Position comes in 0.01 mm units, or 0.001 in units for inches. Example: 12345 shows
            // as 123.45, and an inch value of 4860 shows as 4.860.
            double pot = (status?.CurrentPosition ?? 0) / 100f; ;
            if (ActController2.Calveto.Unit.IsInch)
            {
                potFormat = "{0:F3}";
                pot = (status?.CurrentPositionInch ?? 0) / 1000f;
            }
            // With no status the position is 0, shown as 0.00 or 0.000 depending on the unit.
            LblPosition.Text = string.Format(potFormat, pot);
        }

        /// <summary>
        /// 原点復帰でクリックした際の反応
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void BtnOrig_CheckedChanged(object sender, EventArgs e)
        {
            // Set before EnableControls so the motion buttons are disabled before the homing
            // request goes out.
            isWaitExecDone = true;
            EnableControls(currentSlave);
            // If the request write fails, no watcher starts and isWaitExecDone stays set until a
            // successful reset, such as the one Stop sends, clears it.
            if (mainInterface.WriteCoil((currentSlave?.SlaveId ?? 0), DevReg.SignalOut.ORIGIN_REQ, true) ==
                SerialProtocol.SerialErrorCode.Success)
            {
                // ORIGIN_DONE is cleared before the watcher starts so a done flag from an earlier
                // homing does not end the wait at once.
                currentSlave?.WriteInData(DevReg.SignalIn.ORIGIN_DONE, false);
                //原点復帰通知
                Task.Run(() =>
                {
                    // Runs the poll on a thread-pool task, keeping the GUI thread free for the
                    // wait of up to waitInterval.
                    ObserveOrigDone();
                });
            }
        }

        #region ジョグ移動を開始

        #region 指令文字列の生成
        /// <summary>
        /// Jog移動の指令テーブルを返します
        /// </summary>
        /// <param name="cmd">移動方向</param>
        /// <param name="vec">速度</param>
        /// <returns>Jog指令テーブルの文字列</returns>
        private List<byte> GetJogCommand(MoveCommand cmd, ushort vec)
        {
            // A jog sends target position 0; the direction comes from the command code. jogTorque
            // goes in the pos_trq slot and pushTrq is 0.
            return
                GetTeachingCommand((ushort)cmd,
                    vec,
                    0,
                    (ushort)jogAccel,
                    (ushort)jogDecel,
                    0,
                    0,
                    1,
                    (ushort)jogTorque,
                    0,
                    0,
                    50);
        }

        /// <summary>
        /// pos is a signed distance in 0.01 mm units. BtnMoveM passes it negated.
        /// </summary>
        private List<byte> GetInchingCommand(ushort vec, int pos)
        {
            // Same table as a jog except for the Inch code and the signed target distance;
            // acceleration, deceleration and torque come from the EEPROM jog settings, and 50 goes
            // in the last slot as for jogs.
            return
                GetTeachingCommand((ushort)MoveCommand.Inch,
                    vec,
                    pos,
                    (ushort)jogAccel,
                    (ushort)jogDecel,
                    0,
                    0,
                    1,
                    (ushort)jogTorque,
                    0,
                    0,
                    50);
        }


        /// <summary>
        /// Parameters follow the byte order of the table. Negative int fields go out as two's
        /// complement through HiWord and LoWord. Both callers send pushTrq, hold, area1 and area2
        /// as 0 and pushVec as 1.
        /// </summary>
        private List<byte> GetTeachingCommand(
            ushort cmd,
            ushort vec,
            int tgPos,
            ushort accel,
            ushort decel,
            ushort pushTrq,
            ushort hold,
            ushort pushVec,
            ushort pos_trq,
            int area1,
            int area2,
            int inpos)
        {
            // Builds the fixed 32-byte command table: 2+2+4+2+2+2+2+2+2+4+4+4 bytes, each field
            // written high byte first. A 32-bit field sends its high word before its low word, so
            // tgPos -1270 (0xFFFFFB0A) goes out as FF FF FB 0A.
            return new List<byte>(32)
            {
                Required.HiByte(cmd),
                Required.LoByte(cmd),

                Required.HiByte(vec),
                Required.LoByte(vec),

                Required.HiByte((Required.HiWord(tgPos))),
                Required.LoByte((Required.HiWord(tgPos))),
                Required.HiByte((Required.LoWord(tgPos))),
                Required.LoByte((Required.LoWord(tgPos))),

                Required.HiByte(accel),
                Required.LoByte(accel),

                Required.HiByte(decel),
                Required.LoByte(decel),

                Required.HiByte(pushTrq),
                Required.LoByte(pushTrq),

                Required.HiByte(hold),
                Required.LoByte(hold),

                Required.HiByte(pushVec),
                Required.LoByte(pushVec),

                Required.HiByte(pos_trq),
                Required.LoByte(pos_trq),

                Required.HiByte((Required.HiWord(area1))),
                Required.LoByte((Required.HiWord(area1))),
                Required.HiByte((Required.LoWord(area1))),
                Required.LoByte((Required.LoWord(area1))),

                Required.HiByte((Required.HiWord(area2))),
                Required.LoByte((Required.HiWord(area2))),
                Required.HiByte((Required.LoWord(area2))),
                Required.LoByte((Required.LoWord(area2))),

                Required.HiByte((Required.HiWord(inpos))),
                Required.LoByte((Required.HiWord(inpos))),
                Required.HiByte((Required.LoWord(inpos))),
                Required.LoByte((Required.LoWord(inpos))),
            };
        }

        #endregion

        #region 速度のトレースバーとラベルを更新する.

        /// <summary>
        /// 速度の設定値(Convert.ToDouble(TrackSpeed.Value))をラベルの表示する.
        /// </summary>
        private void SetSpeedText()
        {
            //単位切替え
            string strUnit = (ActController2.Calveto.Unit.Text + " / s");
            LblSpeedUnit.Text = strUnit;

            if (ActController2.Calveto.Unit.IsInch)
            {
                // Speed is shown in the slider's units for millimetres, converted to one decimal
                // for inches.
                LblSpeed.Text = Status.ToInch(Convert.ToDouble(TrackSpeed.Value), 1).ToString("F1");
            }
            else
            {
                // In millimetres the slider's value is shown unchanged, so a value of 120 reads
                // 120 next to the unit label.
                LblSpeed.Text = TrackSpeed.Value.ToString();
            }
        }

        #endregion

        /// <summary>
        /// JOGP JOGMクリックでマウスが押された
        /// </summary>
        private void BtnJog_MouseDown(object sender, MouseEventArgs e)
        {

            SerialProtocol.SerialErrorCode errorCode = SerialProtocol.SerialErrorCode.PortNotAvail;

            //JogMボタン
            if (sender as ControlEllipse == BtnJogM)
            {
                // Enabled carries the gates set by EnableControls, so a press is refused here
                // whenever jogging is not allowed.
                if (BtnJogM.Enabled)
                {
                    //ターゲット移動のコマンドレジスタ
                    errorCode = mainInterface.WriteParameter((currentSlave?.SlaveId ?? 0),
                        DevReg.ExtendCommand.LINE_COMMAND_REG,
                        DevReg.ExtendCommand.RANGES_DEPTH,
                        GetJogCommand(MoveCommand.JogM, TrackSpeedValue));
                }
            }
            //JogPボタン
            else
            {
                // Any sender other than BtnJogM is taken as the plus button; only the two jog
                // buttons are wired to this handler.
                if (BtnJogP.Enabled)
                {
                    errorCode = mainInterface.WriteParameter((currentSlave?.SlaveId ?? 0),
                        DevReg.ExtendCommand.LINE_COMMAND_REG,
                        DevReg.ExtendCommand.RANGES_DEPTH,
                        GetJogCommand(MoveCommand.JogP, TrackSpeedValue));
                }
            }

            // The allocation register is written only after the jog table was accepted. If the
            // pressed jog button was disabled, errorCode stays PortNotAvail and nothing is sent.
            if (errorCode == SerialProtocol.SerialErrorCode.Success)
            {
                //JOG_MOVE目標移動要求ビット 1:発令
                mainInterface.WriteParameter((currentSlave?.SlaveId ?? 0),
                    DevReg.ExtendCommand.LINE_COMMAND_ALLOC_REG, 1,
                    new List<byte>()
                    {
                        1,
                        0
                    });
            }
        }

        /// <summary>
        /// Jog移動ボタンのクリックイベント.
        /// </summary>
        /// <param name="sender">イベント元</param>
        /// <param name="e">The <see cref="EventHandler" /> instance containing the event data.</param>
        private void BtnJog_MouseUp(object sender, MouseEventArgs e)
        {
            //どちらかは外れる
            if (BtnJogM.Checked)
            {
                // Releasing either jog button ends the jog through SendResetCommand, but only when
                // both jog buttons are enabled, so a release during homing or a move sends no
                // reset. Only one button is unchecked: the minus one if it reads checked, else the
                // plus one.
                BtnJogM.Checked = false;
            }
            else
            {
                BtnJogP.Checked = false;
            }

            //互いによいとき（同じ押下同じのクリック） 未操作なら
            if (BtnJogM.Enabled && BtnJogP.Enabled)
            {
                //リセット処理
                SendResetCommand();
            }
        }
        #endregion

        /// <summary>
        /// 停止クリックで即停止
        /// </summary>
        private void BtnStop_Click(object sender, EventArgs e)
        {
            //原点復帰を止める
            mainInterface.WriteCoil((currentSlave?.SlaveId ?? 0), DevReg.SignalOut.ORIGIN_REQ, false);
            // ORIGIN_REQ is dropped first. The reset pulse then clears isWaitExecDone, which ends
            // a running watcher on its next poll.
            SendResetCommand();
        }

        /// <summary>
        /// I/OフラグのControlEllipseボタン.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void BtnMoveM_CheckedChanged(object sender, EventArgs e)
        {
            if (BtnMoveM.Enabled)
            {
                // Set, and the enables refreshed, before any write, so the other motion controls
                // are locked while the command is sent.
                isWaitExecDone = true;
                EnableControls(currentSlave);

                // The command table is written first. The allocation register is written only if
                // the table was accepted. Any failure undoes the button state through
                // CompletedMove.
                SerialProtocol.SerialErrorCode errorCode = mainInterface.WriteParameter((currentSlave?.SlaveId ?? 0),
                DevReg.ExtendCommand.LINE_COMMAND_REG,
                DevReg.ExtendCommand.RANGES_DEPTH,
                GetInchingCommand(TrackSpeedValue, -NumMoveValue));

                if (errorCode == SerialProtocol.SerialErrorCode.Success)
                {
                    //目標移動要求ビット 1:発令
                    errorCode = mainInterface.WriteParameter((currentSlave?.SlaveId ?? 0),
                        DevReg.ExtendCommand.LINE_COMMAND_ALLOC_REG,
                        1,
                        new List<byte>()
                        {
                            1,
                            0
                        });
                }

                // INPOS is cleared only after both writes succeeded and before the watcher starts,
                // so a flag left over from the last move cannot end the wait at once.
                if (errorCode == SerialProtocol.SerialErrorCode.Success)
                {
                    //INPOSをリセット
                    currentSlave?.WriteInData(DevReg.SignalIn.INPOS, false);
                    //目標到達通知スレッド
                    Task.Run(() => { ObserveMoveDone(); });
                }
                else
                {
                    // CompletedMove also clears TARGET_MOVE_REQ and unchecks both buttons,
                    // returning the dialog to idle after a failed write.
                    CompletedMove();
                }
            }
        }

        /// <summary>
        /// I/OフラグのControlEllipseボタン.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void BtnMoveP_CheckedChanged(object sender, EventArgs e)
        {
            if (BtnMoveP.Enabled)
            {
                isWaitExecDone = true;
                EnableControls(currentSlave);

                // Same sequence as the minus move, with a positive distance.
                SerialProtocol.SerialErrorCode errorCode = mainInterface.WriteParameter((currentSlave?.SlaveId ?? 0),
                    DevReg.ExtendCommand.LINE_COMMAND_REG,
                    DevReg.ExtendCommand.RANGES_DEPTH,
                        GetInchingCommand(TrackSpeedValue, NumMoveValue));

                if (errorCode == SerialProtocol.SerialErrorCode.Success)
                {
                    //目標移動要求ビット 1:発令
                    errorCode = mainInterface.WriteParameter((currentSlave?.SlaveId ?? 0),
                        DevReg.ExtendCommand.LINE_COMMAND_ALLOC_REG,
                        1,
                        new List<byte>()
                        {
                            1,
                            0
                        });
                }

                if (errorCode == SerialProtocol.SerialErrorCode.Success)
                {
                    //INPOSをリセット
                    currentSlave?.WriteInData(DevReg.SignalIn.INPOS, false);
                    //目標到達通知スレッド
                    Task.Run(() => { ObserveMoveDone(); });
                }
                else
                {
                    // As with the minus move, a failed write ends the attempt at once through
                    // CompletedMove.
                    CompletedMove();
                }
            }        
        }

        #region リセット処理
        /// <summary>
        /// リセットコマンドを送信します
        /// </summary>
        private void SendResetCommand()
        {
            // RESET_REQ is pulsed high then low. It is lowered, and isWaitExecDone cleared, only
            // if raising it succeeded.
            if (mainInterface.WriteCoil((currentSlave?.SlaveId ?? 0), DevReg.SignalOut.RESET_REQ, true) ==
                SerialProtocol.SerialErrorCode.Success)
            {
                //リセット停止
                mainInterface.WriteCoil((currentSlave?.SlaveId ?? 0), DevReg.SignalOut.RESET_REQ, false);

                // Clearing it lets a polling worker leave its loop on the next check; that worker
                // still posts CompletedMove or CompletedOrig, which drops the request bit.
                isWaitExecDone = false;
            }
        }

        #endregion

        #region リフレッシュ

        /// <summary>
        /// ジョグ有効トグルのチェック変更時の処理.
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void BtnJog_CheckedChanged(object sender, EventArgs e)
        {
            // Shared with CheckedChangedBtnJogFromMenu so the user toggle and the menu write
            // TEACHING_REQ the same way.
            CheckedChangedBtnJog();
        }

        /// <summary>リモートで操作のチェックが変更された際に、ボタンの状態を更新する.</summary>
        /// <param name="isDirect">
        ///   <c>true</c> if this instance is direct; otherwise, <c>false</c>.
        /// </param>
        public void CheckedChangedBtnJogFromMenu(bool isDirect = false)
        {
            // The toggle is checked unless the menu reports direct operation. Setting Checked
            // raises no CheckedChanged, so TEACHING_REQ is written here.
            ToggleJog.Checked = !isDirect;
            CheckedChangedBtnJog();
        }

        /// <summary>ユーザースクリプトのリクエストonのメソッドを呼び出す。</summary>
        private void CheckedChangedBtnJog()
        {
            // TEACHING_REQ follows the toggle on every change, whether the user or EnableControls
            // changed it.
            if (ToggleJog.Checked)
            {
                // The coil is written with the toggle's state on each call, whether or not it
                // already holds that value.
                mainInterface.WriteCoil((currentSlave?.SlaveId ?? 0), DevReg.SignalOut.TEACHING_REQ, true);
            }
            else
            {
                mainInterface.WriteCoil((currentSlave?.SlaveId ?? 0), DevReg.SignalOut.TEACHING_REQ, false);
            }
        }

        #endregion


        /// <summary>
        /// 速度のトレースバーが変更される時にラベルを更新する
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private void TrackSpeed_Scroll(object sender, ScrollEventArgs e)
        {
            // Only the label changes while the thumb moves; the speed is read from the slider
            // again when each command is built.
            SetSpeedText();
        }

        #region メインフォーム固有の処理

        /// <summary>
        /// フォーム領域外に出ると、Tooltipを表示しなくする。
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private void DlgMain_MouseLeave(object sender, EventArgs e)
        {
            // Also wired to tableLayoutPanel3, so leaving that panel is handled like leaving the
            // form.
            ToolTipBase_MouseLeave(sender, e);
        }

        private void DlgMain_MouseMove(object sender, MouseEventArgs e)
        {
            // Also fed by mouse moves over tableLayoutPanel3.
            ToolTipBase_MouseMove(sender, e);
        }
        #endregion


        /// <summary>
        /// メインフォーム表示時にウィンドウ状態を初期化する
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private void DlgMain_VisibleChanged(object sender, EventArgs e)
        {
            // Each time the window is shown it returns to the normal window state.
            if (Visible)
            {
                //最小化されていたら通常状態に戻す
                //最大化されていたら戻す
                WindowState = FormWindowState.Normal;
            }
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// Never assigned in the designer code, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label LblPosUnit;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Unlike the other buttons, BtnStop has CheckOnClick off and is handled through Click.
        /// </summary>
        private ControlEllipse BtnStop;
        private ControlEllipse BtnJogP;
        private ControlEllipse BtnMoveP;
        private ControlEllipse BtnMoveM;
        private ControlEllipse BtnJogM;
        private ControlEllipse BtnOrig;
        private System.Windows.Forms.Label LblSpeedUnit;
        private System.Windows.Forms.Label LblSpeed;
        private System.Windows.Forms.Label LblPosition;
        private System.Windows.Forms.Label LblMoveUnit;
        /// <summary>
        /// The designer range 0..100 with value 0 holds until SetTrackValue fits it to the EEPROM
        /// speed limits.
        /// </summary>
        private ColorTrackBar TrackSpeed;
        /// <summary>
        /// CheckOnClick is on, so a click flips it and BtnJog_CheckedChanged writes TEACHING_REQ.
        /// </summary>
        private ToggleEllipse ToggleJog;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        /// <summary>
        /// The designer limits of 0.01 to 65535 with a 0.01 step hold until SetNumMoveValue
        /// rewrites them.
        /// </summary>
        private ColorNumericUpDown NumMove;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base form disposal runs in every case, after the optional container cleanup.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, applies localized resources and tooltips, and wires every event
        /// handler above; BeginInit and the SuspendLayout calls defer layout until all properties
        /// are set.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgMain));
            this.label1 = new System.Windows.Forms.Label();
            this.LblPosUnit = new System.Windows.Forms.Label();
            this.NumMove = new ColorNumericUpDown();
            this.LblMoveUnit = new System.Windows.Forms.Label();
            this.LblSpeed = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.LblSpeedUnit = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.LblPosition = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.TrackSpeed = new ColorTrackBar();
            this.ToggleJog = new ToggleEllipse();
            this.BtnOrig = new ControlEllipse();
            this.BtnJogM = new ControlEllipse();
            this.BtnMoveM = new ControlEllipse();
            this.BtnMoveP = new ControlEllipse();
            this.BtnJogP = new ControlEllipse();
            this.BtnStop = new ControlEllipse();
            this.panel5 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.NumMove)).BeginInit();
            this.panel5.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.label1.Name = "label1";
            this.ToolTip.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // LblPosUnit
            // 
            resources.ApplyResources(this.LblPosUnit, "LblPosUnit");
            this.LblPosUnit.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.LblPosUnit.Name = "LblPosUnit";
            this.ToolTip.SetToolTip(this.LblPosUnit, resources.GetString("LblPosUnit.ToolTip"));
            // 
            // NumMove
            // 
            resources.ApplyResources(this.NumMove, "NumMove");
            this.NumMove.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.NumMove.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.NumMove.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.NumMove.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
            this.NumMove.Name = "NumMove";
            this.ToolTip.SetToolTip(this.NumMove, resources.GetString("NumMove.ToolTip"));
            this.NumMove.Value = new decimal(new int[] { 1, 0, 0, 131072 });
            // 
            // LblMoveUnit
            // 
            resources.ApplyResources(this.LblMoveUnit, "LblMoveUnit");
            this.LblMoveUnit.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.LblMoveUnit.Name = "LblMoveUnit";
            this.ToolTip.SetToolTip(this.LblMoveUnit, resources.GetString("LblMoveUnit.ToolTip"));
            // 
            // LblSpeed
            // 
            resources.ApplyResources(this.LblSpeed, "LblSpeed");
            this.LblSpeed.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.LblSpeed.Name = "LblSpeed";
            this.ToolTip.SetToolTip(this.LblSpeed, resources.GetString("LblSpeed.ToolTip"));
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.label6.Name = "label6";
            this.ToolTip.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // LblSpeedUnit
            // 
            resources.ApplyResources(this.LblSpeedUnit, "LblSpeedUnit");
            this.LblSpeedUnit.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.LblSpeedUnit.Name = "LblSpeedUnit";
            this.ToolTip.SetToolTip(this.LblSpeedUnit, resources.GetString("LblSpeedUnit.ToolTip"));
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.label7.Name = "label7";
            this.ToolTip.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.label4.Name = "label4";
            this.ToolTip.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.label5.Name = "label5";
            this.ToolTip.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.label3.Name = "label3";
            this.ToolTip.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // LblPosition
            // 
            resources.ApplyResources(this.LblPosition, "LblPosition");
            this.LblPosition.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.LblPosition.Name = "LblPosition";
            this.ToolTip.SetToolTip(this.LblPosition, resources.GetString("LblPosition.ToolTip"));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.label2.Name = "label2";
            this.ToolTip.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // TrackSpeed
            // 
            resources.ApplyResources(this.TrackSpeed, "TrackSpeed");
            this.TrackSpeed.BarBackColor = System.Drawing.Color.FromArgb(220, 221, 221);
            this.TrackSpeed.BarElapsedColor = System.Drawing.Color.FromArgb(220, 221, 221);
            this.TrackSpeed.BarHeight = 7F;
            this.TrackSpeed.BorderRoundRectSize = new System.Drawing.Size(3, 3);
            this.TrackSpeed.LargeChange = new decimal(new int[] { 5, 0, 0, 0 });
            this.TrackSpeed.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.TrackSpeed.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.TrackSpeed.Name = "TrackSpeed";
            this.TrackSpeed.ScaleDivisions = new decimal(new int[] { 10, 0, 0, 0 });
            this.TrackSpeed.ScaleSubDivisions = new decimal(new int[] { 5, 0, 0, 0 });
            this.TrackSpeed.ShowDivisionsText = true;
            this.TrackSpeed.ShowSmallScale = false;
            this.TrackSpeed.SmallChange = new decimal(new int[] { 1, 0, 0, 0 });
            this.TrackSpeed.ThumbColor = System.Drawing.Color.FromArgb(51, 144, 205);
            this.TrackSpeed.ThumbRoundRectSize = new System.Drawing.Size(15, 15);
            this.TrackSpeed.ThumbSize = new System.Drawing.Size(15, 15);
            this.TrackSpeed.TickAdd = 0F;
            this.TrackSpeed.TickColor = System.Drawing.Color.Empty;
            this.TrackSpeed.TickDivide = 0F;
            this.TrackSpeed.TickStyle = System.Windows.Forms.TickStyle.None;
            this.ToolTip.SetToolTip(this.TrackSpeed, resources.GetString("TrackSpeed.ToolTip"));
            this.TrackSpeed.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.TrackSpeed.Scroll += new System.Windows.Forms.ScrollEventHandler(this.TrackSpeed_Scroll);
            // 
            // ToggleJog
            // 
            resources.ApplyResources(this.ToggleJog, "ToggleJog");
            this.ToggleJog.Alignment = System.Drawing.StringAlignment.Center;
            this.ToggleJog.BorderColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.ToggleJog.BorderSize = 1;
            this.ToggleJog.Checked = false;
            this.ToggleJog.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.ToggleJog.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.ToggleJog.CheckedForeColor = System.Drawing.Color.White;
            this.ToggleJog.CheckOnClick = true;
            this.ToggleJog.ForeColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.ToggleJog.LineAlignment = System.Drawing.StringAlignment.Center;
            this.ToggleJog.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
            this.ToggleJog.MouseOverForeColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.ToggleJog.Name = "ToggleJog";
            this.ToggleJog.RadiusLeft = 15;
            this.ToggleJog.RadiusRight = 15;
            this.ToggleJog.ShadowWeight = 0;
            this.ToolTip.SetToolTip(this.ToggleJog, resources.GetString("ToggleJog.ToolTip"));
            this.ToggleJog.CheckedChanged += new System.EventHandler(this.BtnJog_CheckedChanged);
            // 
            // BtnOrig
            // 
            resources.ApplyResources(this.BtnOrig, "BtnOrig");
            this.BtnOrig.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnOrig.BorderColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.BtnOrig.BorderSize = 1;
            this.BtnOrig.Checked = false;
            this.BtnOrig.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnOrig.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnOrig.CheckedForeColor = System.Drawing.Color.White;
            this.BtnOrig.CheckOnClick = true;
            this.BtnOrig.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnOrig.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnOrig.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
            this.BtnOrig.MouseOverForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnOrig.Name = "BtnOrig";
            this.BtnOrig.RadiusLeft = 15;
            this.BtnOrig.RadiusRight = 15;
            this.BtnOrig.ShadowWeight = 0;
            this.ToolTip.SetToolTip(this.BtnOrig, resources.GetString("BtnOrig.ToolTip"));
            this.BtnOrig.CheckedChanged += new System.EventHandler(this.BtnOrig_CheckedChanged);
            // 
            // BtnJogM
            // 
            resources.ApplyResources(this.BtnJogM, "BtnJogM");
            this.BtnJogM.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnJogM.BackgroundImage = Resources.JogM;
            this.BtnJogM.BorderColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.BtnJogM.BorderSize = 1;
            this.BtnJogM.Checked = false;
            this.BtnJogM.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnJogM.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnJogM.CheckedForeColor = System.Drawing.Color.White;
            this.BtnJogM.CheckOnClick = true;
            this.BtnJogM.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnJogM.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnJogM.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
            this.BtnJogM.MouseOverForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnJogM.Name = "BtnJogM";
            this.BtnJogM.RadiusLeft = 15;
            this.BtnJogM.RadiusRight = 0;
            this.BtnJogM.ShadowWeight = 0;
            this.ToolTip.SetToolTip(this.BtnJogM, resources.GetString("BtnJogM.ToolTip"));
            this.BtnJogM.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BtnJog_MouseDown);
            this.BtnJogM.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtnJog_MouseUp);
            // 
            // BtnMoveM
            // 
            resources.ApplyResources(this.BtnMoveM, "BtnMoveM");
            this.BtnMoveM.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnMoveM.BackgroundImage = Resources.MoveM;
            this.BtnMoveM.BorderColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.BtnMoveM.BorderSize = 1;
            this.BtnMoveM.Checked = false;
            this.BtnMoveM.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnMoveM.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnMoveM.CheckedForeColor = System.Drawing.Color.White;
            this.BtnMoveM.CheckOnClick = true;
            this.BtnMoveM.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnMoveM.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnMoveM.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
            this.BtnMoveM.MouseOverForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnMoveM.Name = "BtnMoveM";
            this.BtnMoveM.RadiusLeft = 15;
            this.BtnMoveM.RadiusRight = 0;
            this.BtnMoveM.ShadowWeight = 0;
            this.ToolTip.SetToolTip(this.BtnMoveM, resources.GetString("BtnMoveM.ToolTip"));
            this.BtnMoveM.CheckedChanged += new System.EventHandler(this.BtnMoveM_CheckedChanged);
            // 
            // BtnMoveP
            // 
            resources.ApplyResources(this.BtnMoveP, "BtnMoveP");
            this.BtnMoveP.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnMoveP.BackgroundImage = Resources.MoveP;
            this.BtnMoveP.BorderColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.BtnMoveP.BorderSize = 1;
            this.BtnMoveP.Checked = false;
            this.BtnMoveP.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnMoveP.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnMoveP.CheckedForeColor = System.Drawing.Color.White;
            this.BtnMoveP.CheckOnClick = true;
            this.BtnMoveP.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnMoveP.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnMoveP.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
            this.BtnMoveP.MouseOverForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnMoveP.Name = "BtnMoveP";
            this.BtnMoveP.RadiusLeft = 0;
            this.BtnMoveP.RadiusRight = 15;
            this.BtnMoveP.ShadowWeight = 0;
            this.ToolTip.SetToolTip(this.BtnMoveP, resources.GetString("BtnMoveP.ToolTip"));
            this.BtnMoveP.CheckedChanged += new System.EventHandler(this.BtnMoveP_CheckedChanged);
            // 
            // BtnJogP
            // 
            resources.ApplyResources(this.BtnJogP, "BtnJogP");
            this.BtnJogP.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnJogP.BackgroundImage = Resources.JogP;
            this.BtnJogP.BorderColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.BtnJogP.BorderSize = 1;
            this.BtnJogP.Checked = false;
            this.BtnJogP.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnJogP.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnJogP.CheckedForeColor = System.Drawing.Color.White;
            this.BtnJogP.CheckOnClick = true;
            this.BtnJogP.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnJogP.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnJogP.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
            this.BtnJogP.MouseOverForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnJogP.Name = "BtnJogP";
            this.BtnJogP.RadiusLeft = 0;
            this.BtnJogP.RadiusRight = 15;
            this.BtnJogP.ShadowWeight = 0;
            this.ToolTip.SetToolTip(this.BtnJogP, resources.GetString("BtnJogP.ToolTip"));
            this.BtnJogP.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BtnJog_MouseDown);
            this.BtnJogP.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtnJog_MouseUp);
            // 
            // BtnStop
            // 
            resources.ApplyResources(this.BtnStop, "BtnStop");
            this.BtnStop.Alignment = System.Drawing.StringAlignment.Center;
            this.BtnStop.BackgroundImage = Resources.stop;
            this.BtnStop.BorderColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.BtnStop.BorderSize = 1;
            this.BtnStop.Checked = false;
            this.BtnStop.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnStop.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
            this.BtnStop.CheckedForeColor = System.Drawing.Color.White;
            this.BtnStop.CheckOnClick = false;
            this.BtnStop.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnStop.LineAlignment = System.Drawing.StringAlignment.Center;
            this.BtnStop.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
            this.BtnStop.MouseOverForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.BtnStop.Name = "BtnStop";
            this.BtnStop.RadiusLeft = 15;
            this.BtnStop.RadiusRight = 15;
            this.BtnStop.ShadowWeight = 0;
            this.ToolTip.SetToolTip(this.BtnStop, resources.GetString("BtnStop.ToolTip"));
            this.BtnStop.Click += new System.EventHandler(this.BtnStop_Click);
            // 
            // panel5
            // 
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.BackColor = System.Drawing.Color.FromArgb(220, 221, 221);
            this.panel5.Controls.Add(this.tableLayoutPanel3);
            this.panel5.Name = "panel5";
            this.ToolTip.SetToolTip(this.panel5, resources.GetString("panel5.ToolTip"));
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel3.Controls.Add(this.NumMove, 0, 1);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.ToolTip.SetToolTip(this.tableLayoutPanel3, resources.GetString("tableLayoutPanel3.ToolTip"));
            this.tableLayoutPanel3.MouseLeave += new System.EventHandler(this.DlgMain_MouseLeave);
            this.tableLayoutPanel3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DlgMain_MouseMove);
            // 
            // DlgMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.TrackSpeed);
            this.Controls.Add(this.LblPosUnit);
            this.Controls.Add(this.LblMoveUnit);
            this.Controls.Add(this.LblPosition);
            this.Controls.Add(this.LblSpeed);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.ToggleJog);
            this.Controls.Add(this.LblSpeedUnit);
            this.Controls.Add(this.BtnOrig);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.BtnJogM);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.BtnMoveM);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.BtnMoveP);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.BtnJogP);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.BtnStop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "DlgMain";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.VisibleChanged += new System.EventHandler(this.DlgMain_VisibleChanged);
            this.MouseLeave += new System.EventHandler(this.DlgMain_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DlgMain_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.NumMove)).EndInit();
            this.panel5.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
