/*
 * Builds serial test commands in an embedded edit control, keeps them in a command tree, sends raw
 * bytes through the host interface and shows each exchange in a hex log. Selecting a tree node
 * loads its command into the editor; Set writes the editor's command back into the tree and
 * returns to an empty editor. The tree's contents are stored in application settings when the form
 * closes and restored during construction. Right-clicking a selection in the log pops up its
 * decimal, binary and ASCII readings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ActController2.Plugin;
using ActController2.Serial.Protocol;
using CommsTest.Calveto;
using CommsTest.Ctrl;

namespace CommsTest.Dlg
{
    /// <summary>
    /// メインダイアログ
    /// </summary>
    public partial class DlgMain : PluginMainDialog
    {
        //====================
        // プライベート メンバ
        //====================
        /// <summary>コマンド編集コントロール</summary>
        private CommsEditCtrl commsEditCtrl;
        /// <summary>ツールチップ</summary>
        private ToolTip toolTip;

        //====================
        // コンストラクタ
        //====================
        /// <summary>
		/// コンストラクタ
		/// </summary>
		public DlgMain(IMain parent) : base(parent)
        {
            // Must run before Init, which adds to SplitGridV.Panel1 and hooks TreeCmdList events;
            // those fields are null until the designer code creates them.
            InitializeComponent();

            Init();
        }

        //====================
        // プライベートメソッド
        //====================
        /// <summary>
        /// コントロール等の初期化
        /// </summary>
        private void Init()
        {
            // The editor is created before anything that touches it: InitToolTip and the
            // tree-selection handler both use commsEditCtrl.
            this.commsEditCtrl = new CommsEditCtrl();
            this.TreeCmdList.NodeDuplicateEvent += this.NodeDuplicate;
            // A separate tooltip instance used only for the on-demand conversion popup over the
            // log, so hiding it leaves the base-class hover hints alone.
            this.toolTip = new ToolTip();

            this.SplitGridV.Panel1.Controls.Add(this.commsEditCtrl);
            // A change of function code in the editor's combo box normally discards the current
            // command and selection, as handled in ComboFunction_SelectedIndexChanged.
            this.commsEditCtrl.ComboFunction.SelectedIndexChanged += this.ComboFunction_SelectedIndexChanged;
            // Mouse move and leave inside the editor are routed to the base-class tooltip
            // handlers.
            this.commsEditCtrl.CommEditMoveEvent += ToolTipBase_MouseMove;
            this.commsEditCtrl.CommEditLeaveEvent += ToolTipBase_MouseLeave;

            this.InitToolTip();

            // Restoring the saved commands runs last, so that if filling the tree raises
            // AfterSelect, its handler already finds the editor in place.
            this.LoadIniFile();
        }

        /// <summary>
        /// 編集ボタンの状態を変更
        /// </summary>
        /// <param name="enable">状態</param>
        private void SetEditButtonsState(bool enable)
        {
            // With enable true an existing command is selected: New, Duplicate and Delete are
            // usable and Set reads as update; with false the editor holds a new command and Set
            // reads as add.
            string text = Properties.Resources.BtnSetAdd;

            this.BtnNew.Enabled = enable;
            this.BtnDuplicate.Enabled = enable;
            this.BtnDel.Enabled = enable;
            if (enable) text = Properties.Resources.BtnSetUpdate;
            this.BtnSet.Text = text;

        }

        /// <summary>
        /// ツリービューの選択状態を解除
        /// </summary>
        private void ClearSelectNode()
        {
            this.TreeCmdList.ClearSelectNode();
        }

        /// <summary>
        /// 機能コードのドロップダウンリスト選択状態が変更したときのイベントを処理する
        /// </summary>
        private void ComboFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When IsBlockClearSelectedNode is set, this change only clears the flag and keeps the
            // editor and selection; the flag is reset at the end either way, so it suppresses one
            // change at most.
            if (!this.commsEditCtrl.IsBlockClearSelectedNode)
            {
                // ツリービューで選択中のコマンドがあれば無効化する
                this.commsEditCtrl.InitCommand();
                this.ClearSelectNode();
                this.SetEditButtonsState(false);
            }
            this.commsEditCtrl.IsBlockClearSelectedNode = false;
        }

        /// <summary>
        /// フォームが閉じたときのイベントを処理する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DlgMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Pairs with LoadIniFile: whatever the tree holds at close is what the next start
            // restores.
            this.SaveIniFile();
        }

        /// <summary>
        /// iniファイルからコマンドの設定を読み込む
        /// </summary>
        private void LoadIniFile()
        {
            // Any exception while reading or applying the stored data resets every setting of this
            // settings class to its default and saves, so the next start does not meet the same
            // bad data again.
            try
            {
                var commsTestData = Properties.Settings.Default.LastCommsTestData;
                // A null value, for example when nothing has been saved yet, leaves the tree as
                // the designer created it.
                if (commsTestData != null)
                {
                    this.TreeCmdList.SetFileData(commsTestData);
                }
            }
            catch (Exception)
            {
                // 前回コマンドを復元できない場合は設定を初期化する
                Properties.Settings.Default.Reset();
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// iniファイルにコマンドの設定を保存する
        /// </summary>
        private void SaveIniFile()
        {
            Properties.Settings.Default.LastCommsTestData = this.TreeCmdList.GetFileData();
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// RAWコマンドを送信する
        /// </summary>
        /// <param name="sendData">送信電文</param>
        /// <param name="recvLen">受信電文長</param>
        /// <param name="recvNgLen">NG時の受信電文長</param>
        /// <returns>シリアル通信情報</returns>
        public SerialProtocol.SerialCommand SendRawData(List<byte> sendData, int recvLen, int recvNgLen)
        {
            // Every send is logged before the result is returned; a null result adds no log entry.
            var cmd = this.mainInterface.SendRawData(sendData, recvLen, recvNgLen, true);
            this.SetLogText(cmd);
            return cmd;
        }

        /// <summary>
        /// シリアル通信ログ領域にログを表示
        /// </summary>
        /// <param name="cmd">シリアル通信情報</param>
        private void SetLogText(SerialProtocol.SerialCommand cmd)
        {
            // The whole log text is rebuilt on each call, and a null command writes nothing.
            if (cmd != null)
            {
                var text = this.TextLog.Text;
                string newLog = "";
                newLog += "--- " + cmd.SendDate + "  SND ---\r\n";
                newLog += Mac.ListAccess.ListToHexString(cmd.SendData, " ") + " \r\n";
                newLog += "--- " + cmd.RecvDate + "  RCV ---\r\n";
                newLog += Mac.ListAccess.ListToHexString(cmd.RecvData, " ") + "\r\n\r\n";
                // The new entry is placed before the old text, so the log reads newest first, each
                // entry being a SND header, the sent bytes in spaced hex, a RCV header and the
                // received bytes.
                this.TextLog.Text = newLog + text;
            }
        }

        /// <summary>
        /// 複製ボタンを押したときのイベントを処理する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDuplicate_Click(object sender, EventArgs e)
        {
            this.DuplicateCommand();
        }

        /// <summary>
        /// 新規ボタンを押したときのイベントを処理する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnNew_Click(object sender, EventArgs e)
        {
            CreateNewCommand();
        }

        /// <summary>
        /// コマンドを新規作成する
        /// </summary>
        private void CreateNewCommand()
        {
            // Clears the editor, drops the tree selection and switches Set into add mode, leaving
            // New, Duplicate and Delete disabled.
            this.commsEditCtrl.InitCommand();
            this.ClearSelectNode();
            this.SetEditButtonsState(false);
        }

        /// <summary>
        /// ツリービュー上でのタイトルを「複製」メニューで「定義」ボタンを押したときのイベントを処理する
        /// </summary>
        private void NodeDuplicate()
        {
            // The duplicate is made from the tree's selected command under the tree's title,
            // committed as the editor's original data, and immediately added to the tree as a
            // node, unlike the button path in DuplicateCommand.
            this.commsEditCtrl.DuplicateCommand();
            this.commsEditCtrl.SetCommand(this.TreeCmdList.Title, this.TreeCmdList.SelectedCommand);
            this.commsEditCtrl.UpdateOriginalData();
            this.ClearSelectNode();
            this.TreeCmdList.SetNode(this.commsEditCtrl.TextTitle.Text, this.commsEditCtrl.GetGridObject().Command);
        }

        /// <summary>
        /// 複製ボタンを押したときのイベントを処理する
        /// </summary>
        private void DuplicateCommand()
        {
            // Copies the command already in the editor rather than the tree's, and adds no node;
            // the copy only reaches the tree when Set is pressed.
            this.commsEditCtrl.DuplicateCommand();
            this.commsEditCtrl.SetCommand(this.TreeCmdList.Title, this.commsEditCtrl.GetGridObject().Command);
            this.ClearSelectNode();
            this.SetEditButtonsState(false);
            // SetEditButtonsState(false) disables New, so it is turned back on here to let the
            // user discard the copy.
            this.BtnNew.Enabled = true;

        }

        /// <summary>
        /// 定義・更新のテキストが押されたときのイベントを処理する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSet_Click(object sender, EventArgs e)
        {
            // Commits the edits, writes the node keyed by the editor's title and command, then
            // empties the editor for the next command.
            this.commsEditCtrl.UpdateOriginalData();
            this.TreeCmdList.SetNode(this.commsEditCtrl.TextTitle.Text, this.commsEditCtrl.GetGridObject().Command);
            this.CreateNewCommand();
        }

        /// <summary>
        /// 削除ボタンを押したときのイベントを処理する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDel_Click(object sender, EventArgs e)
        {
            // The node to remove is found from the command currently shown in the editor, not from
            // the tree selection itself.
            this.TreeCmdList.RemoveNode(this.commsEditCtrl.GetGridObject().Command);
        }

        /// <summary>
        /// クリアボタンを押したときのイベントを処理する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClear_Click(object sender, EventArgs e)
        {
            this.TextLog.Text = "";
        }

        /// <summary>
        /// 保存ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSave_Click(object sender, EventArgs e)
        {
            this.SaveFile();
        }

        /// <summary>
        /// 開くボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnLoad_Click(object sender, EventArgs e)
        {
            this.LoadFile();
        }

        /// <summary>
        /// コマンドツリーで別のノードを選択したときのイベントを処理する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TreeCmdList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only a level-1 node counts as a command; any other level still supplies
            // SelectedCommand, whose function code is taken while the editor is emptied.
            var selected = this.TreeCmdList.IsSelectedTreeNodeLevel(1);
            this.SetEditButtonsState(selected);
            if (selected)
            {
                this.commsEditCtrl.SetCommand(this.TreeCmdList.Title, this.TreeCmdList.SelectedCommand);

            }
            else
            {
                this.commsEditCtrl.SetComboFunction(this.TreeCmdList.SelectedCommand.FunctionCode);
                this.commsEditCtrl.ResetEditCtrl();
                this.commsEditCtrl.TextTitle.Text = "";
            }
        }

        /// <summary>
        /// シリアル通信ログ上でマウスのボタンが押されたときのイベントを処理する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextLog_MouseDown(object sender, MouseEventArgs e)
        {
            // 右クリックで選択文字列の変換結果を表示
            if (e.Button == MouseButtons.Right && this.TextLog.SelectedText != "")
            {
                // Only leading and trailing spaces are removed, so " 0A 1B " becomes "0A 1B" and
                // inner spaces still separate the bytes.
                string hex = this.TextLog.SelectedText.Trim(' ');

                // The popup appears 10 pixels right of the cursor and stays for 10000
                // milliseconds.
                toolTip.Show(
                    Properties.Resources.SelectedText + ": " + hex +
                    "\r\n" + Properties.Resources.DecimalNumber + ": " + this.ConvertHex2StrDec(hex) +
                    "\r\n" + Properties.Resources.BinaryNumber + ": " + this.ConvertHex2Bin(hex) +
                    "\r\nASCII: " + this.ConvertHex2Ascii(hex),
                    this.TextLog, e.X + 10, e.Y, 10000
                    );
            }
            else
            {
                // Any other click, or a right-click with nothing selected, hides the popup.
                toolTip.Hide(this.TextLog);
            }
        }

        /// <summary>
        /// 16進文字列を2進文字列に変換する
        /// </summary>
        /// <param name="hex">16進文字列（空白区切り）</param>
        /// <returns>2進文字列（空白区切り）</returns>
        private string ConvertHex2Bin(string hex)
        {
            var bin = "";
            // Tokens are split on single spaces; an empty token from a double space has length
            // zero and adds nothing.
            var hexArr = hex.Split(' ');
            for (int i = 0; i < hexArr.Length; i++)
            {
                var subBin = "";
                if (IsHexString(hexArr[i]))
                {
                    for (int j = 0; j < hexArr[i].Length; j++)
                    {
                        // Each hex digit becomes four binary digits: 'A' gives 10, "1010"; '3'
                        // gives "11", padded to "  11", then "0011", so "0A" yields "0000 1010 ".
                        subBin += Convert.ToString(ConvertHex2Dec(hexArr[i].Substring(j, 1)), 2).PadLeft(4).Replace(" ", "0") + " ";
                    }
                }
                else
                {
                    // For a token that is not hex, each of its characters adds "0000 0000 ".
                    for (int j = 0; j < hexArr[i].Length; j++)
                    {
                        subBin += "0000 0000 ";
                    }
                }
                bin += subBin;
            }
            return bin;
        }

        /// <summary>
        /// 16進文字列を10進文字列に変換する
        /// </summary>
        /// <param name="hex">16進文字列（空白区切り）</param>
        /// <returns>10進文字列</returns>
        private int ConvertHex2Dec(string hex)
        {
            var dec = 0;
            var hexArr = hex.Split(' ');
            for (int i = 0; i < hexArr.Length; i++)
            {
                // The shift runs for every token, so each token is treated as one byte and a
                // non-hex token contributes a zero byte: "01 02" gives 0x0102, which is 258.
                dec <<= 8; // decを左に8ビット分シフトして4:8ビットを確保する
                if (IsHexString(hexArr[i]))
                {
                    dec += Convert.ToInt32(hexArr[i], 16);
                }
            }
            return dec;
        }

        /// <summary>
        /// 16進文字列を10進文字列に変換する(文字列)
        /// </summary>
        /// <param name="hex">16進文字列（空白区切り）</param>
        /// <returns>10進文字列</returns>
        /// <remarks>
        /// 符号付き10進数も表示する
        /// </remarks>
        private string ConvertHex2StrDec(string hex)
        {
            int intVal;
            uint uintVal = 0;
            var hexArr = hex.Split(' ');
            var hexLen = 0;
            for (int i = 0; i < hexArr.Length; i++)
            {
                // Same byte accumulation as ConvertHex2Dec, but unsigned; only the last four
                // tokens survive in 32 bits.
                uintVal <<= 8; // intValを左に8ビット分シフトして4:8ビットを確保する
                // hexLen counts characters of all tokens, hex or not, and sets how many low
                // nibbles the value occupies.
                hexLen += hexArr[i].Length;
                if (IsHexString(hexArr[i]))
                {
                    uintVal += Convert.ToUInt32(hexArr[i], 16);
                }
            }
            // A value of one to seven digits whose first token starts with an uppercase F is
            // sign-extended: for "FF", hexLen 2 gives signMask 0xFFFFFF00, intVal 0xFFFFFFFF,
            // which is -1.
            if (0 < hexLen && hexLen < 8 && hexArr[0].Substring(0, 1) == "F")
            {
                //符号あり
                uint signMask = 0xffffffff;
                for (int i = 0; i < hexLen; i++)
                {
                    signMask <<= 4;
                }
                // For "FF 01", hexLen 4 gives mask 0xFFFF0000 and intVal -255.
                intVal = (int)(signMask | uintVal);
            }
            else
            {
                // 符号なし
                intVal = (int)uintVal;
            }

            var str = uintVal.ToString();

            // The int and uint are both widened to long for this comparison, so a negative intVal
            // always differs and "255 (-1)" is shown for "FF".
            if (intVal != uintVal)
            {
                str += " (" + intVal.ToString() + ")";
            }

            return str;
        }

        /// <summary>
        /// 16進文字列を文字列に変換する
        /// </summary>
        /// <param name="hex">16進文字列（空白区切り）</param>
        /// <returns>文字列</returns>
        private string ConvertHex2Ascii(string hex)
        {
            var ascii = "";
            var hexArr = hex.Split(' ');
            for (int i = 0; i < hexArr.Length; i++)
            {
                if (IsHexString(hexArr[i]))
                {
                    // Each hex token is read as one character code and non-hex tokens are skipped,
                    // so "41 42" gives "AB".
                    ascii += ((char)Convert.ToInt32(hexArr[i], 16)).ToString();
                }
            }
            return ascii;
        }

        /// <summary>
        /// 文字列が16進文字列かどうか判定
        /// </summary>
        /// <param name="value">文字列</param>
        /// <returns>true: 16進文字列, false: 16進文字列ではない</returns>
        private bool IsHexString(string value)
        {
            // Empty input is rejected, which is what makes empty tokens count as non-hex in the
            // converters above.
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            foreach (var character in value)
            {
                // Uri.IsHexDigit accepts 0-9, a-f and A-F.
                if (!Uri.IsHexDigit(character))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// ファイルに保存
        /// </summary>
        public void SaveFile()
        {
            // Saving goes entirely through the tree, which owns its file format.
            this.TreeCmdList.Save();
        }

        /// <summary>
        /// ファイルから読込
        /// </summary>
        public void LoadFile()
        {
            // Loading replaces the tree's contents through its own Load.
            TreeCmdList.Load();
        }

        //===================
        // オーバーライド
        //===================
        /// <summary>
        /// ツールチップの初期化
        /// </summary>
        protected override void InitToolTip()
        {
            // These hover hints go on the base-class ToolTip, not on the toolTip field used for
            // the log popup.
            this.ToolTip.SetToolTip(this.BtnNew, Properties.Resources.ToolTipBtnNew);
            this.ToolTip.SetToolTip(this.BtnDuplicate, Properties.Resources.ToolTipBtnDuplicate);
            this.ToolTip.SetToolTip(this.BtnSet, Properties.Resources.ToolTipBtnSet);
            this.ToolTip.SetToolTip(this.BtnDel, Properties.Resources.ToolTipBtnDel);
            this.ToolTip.SetToolTip(this.BtnSave, Properties.Resources.ToolTipBtnSave);
            this.ToolTip.SetToolTip(this.BtnLoad, Properties.Resources.ToolTipBtnLoad);
            this.ToolTip.SetToolTip(this.BtnClear, Properties.Resources.ToolTipBtnClear);
            this.ToolTip.SetToolTip(this.TreeCmdList, Properties.Resources.ToolTipTreeCmdList);
            this.ToolTip.SetToolTip(this.TextLog, Properties.Resources.ToolTipTextLog);

            // The editor registers its own hints on the same base-class instance.
            this.commsEditCtrl.InitToolTip(this.ToolTip);
        }
    }
}
