/*
 * Runs the parameter-editing plugin dialog: one tab per block read from the definition file, each
 * holding a grid of parameters, with buttons that move values between the grids, the selected
 * controller's buffer, its EEPROM image and backup files. Grid values and the controller buffer
 * are kept in step by SavePreviousControllerValue (grids to buffer) and LoadNextControllerValue
 * (buffer or defaults to grids), which most actions call around a transfer. Upload asks
 * mainInterface to read a word range and reloads the tabs lying fully inside it; Download commits
 * the open edit, collects changed ranges with GetUpdateList and writes them. Which tabs are shown,
 * printed and sent depends on Protect's current code and each tab's Useable flag. currentSlave is
 * the shared state most methods read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JXCController;
using ActController2.Ctrl;
using ActController2.Plugin;
using ActController2.Calveto;
using ActController2.Serial.Protocol;
using ParameterSetup.Ctrl;
using ParameterSetup.Calveto;

namespace ParameterSetup.Dlg
{
	public partial class DlgMain : PluginMainDialog
	{
		/// <summary>
		/// 印刷用プロパティ
		/// </summary>
		DataGridViewPrinter dataGridViewPrinter;
		/// <summary>
		/// プラグイン間引渡し用
		/// </summary>
		PluginInterface pluginInterface;

		/// <summary>
		/// 定義ファイル名
		/// </summary>
		private readonly string xmlName = Properties.Resources.DefineFileName;
		/// <summary>
		/// 定義ファイルデータ
		/// </summary>
		private TabDefines xmlData = new TabDefines();

		/// <summary>
		/// ツールチップで使用するタブインデックス
		/// </summary>
		private int setTabIndex = -1;
		/// <summary>The definition of the shown tab (the shown tabs are a filtered part of TabList).</summary>
		private ParameterTabPage SelectedTabDefine => this.xmlData.TabList.Find(tab => tab.TabPage == this.ParameterTabCtrl.ColorTabControl.SelectedTab);

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="parent">プラグイン親</param>
		public DlgMain(IMain parent, PluginInterface pluginIf)
			: base(parent)
		{
			// Stored before InitializeComponent so BtnExtend_Click can always reach it.
			this.pluginInterface = pluginIf;
			InitializeComponent();
			// Order matters: the definitions must be loaded before InitTabCtrl builds grids from
			// TabList, and the grids must exist before SetVisibleTabCtrl adds their pages to the
			// tab control.
			this.InitParamDefine();
			this.InitTabCtrl();
			this.InitToolTip();
			this.SetVisibleTabCtrl();
			// Uses the default index 0, so at least one tab must be shown at this point or
			// TabPages[0] throws.
			this.SetUpDownloadBtnText();
		}

		/// <summary>
		/// ツールチップの初期化
		/// </summary>
		protected override void InitToolTip()
		{
			ToolTip.SetToolTip(this.BtnUpload, Properties.Resources.ToolTipBtnUpload);
			ToolTip.SetToolTip(this.BtnDownload, Properties.Resources.ToolTipBtnDownload);
			ToolTip.SetToolTip(this.BtnUploadAll, Properties.Resources.ToolTipBtnUploadAll);
			ToolTip.SetToolTip(this.BtnDownloadAll, Properties.Resources.ToolTipBtnDownloadAll);
			ToolTip.SetToolTip(this.BtnSave, Properties.Resources.ToolTipBtnSave);
			ToolTip.SetToolTip(this.BtnLoad, Properties.Resources.ToolTipBtnLoad);
			ToolTip.SetToolTip(this.BtnExtend, Properties.Resources.DescriptionExtend);
		}

		/// <summary>
		/// タブ遷移時ツールチップ対応
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">マウス引数</param>
		private void ParameterTabCtrl_ColorTabControl_MouseMove(object sender, MouseEventArgs e)
		{
			// While the pointer stays on one tab, setTabIndex blocks further SetToolTip calls; the
			// text is replaced only when the pointer reaches a different tab.
			if (this.ToolTip.Active)
			{
				// A 1x1 rectangle at the pointer, so IntersectsWith acts as a point-in-tab test
				// against each GetTabRect.
				Rectangle mousePos = new Rectangle(e.X, e.Y, 1, 1);
				for (int i = 0; i < this.ParameterTabCtrl.ColorTabControl.TabCount; i++)
				{
					if (i != this.setTabIndex && this.ParameterTabCtrl.ColorTabControl.GetTabRect(i).IntersectsWith(mousePos))
					{
						this.ParameterTabCtrl.ColorTabControl.AccessibleDescription = this.ParameterTabCtrl.ColorTabControl.TabPages[i].Text;
						ToolTip.SetToolTip(this.ParameterTabCtrl.ColorTabControl, this.ParameterTabCtrl.ColorTabControl.TabPages[i].Text);
						this.setTabIndex = i;
						// Only the first tab under the pointer is handled.
						return;
					}
				}
			}
		}
		private void ParameterTabCtrl_ColorTabControl_MouseLeave(object sender, EventArgs e)
		{
			ToolTip.SetToolTip(this.ParameterTabCtrl.ColorTabControl, null);
			// Resetting to -1 lets the same tab set its tooltip again when the pointer comes back.
			this.setTabIndex = -1;
		}
		/// <summary>
		/// UpdateSetup
		/// </summary>
		public override void UpdateSetup()
		{
			base.UpdateSetup();
			// Grid values are written into the current slave's buffer before each grid refreshes
			// its own setup.
			this.SavePreviousControllerValue();
			foreach (var tab in this.xmlData.TabList)
			{
				tab.TabPageControl.DataGridView.UpdateSetup();
			}
		}

		#region "ユーザーメソッド"
		/// <summary>
		/// 定義ファイルフォーマットを読込む
		/// </summary>
		private void InitParamDefine()
		{
			// 定義ファイルフォーマットを読込む
			this.xmlData = this.xmlData.Deserialize(xmlName);

			// 各値に基づき定義の設定値を調整
			xmlData?.SetLimitValue();
		}
		/// <summary>
		/// ユーザーを入力し直して保護再判断
		/// </summary>
		public override void UpdateUser()
		{
			// Each grid recomputes which of its rows are protected for the user now set.
			foreach (var tab in this.xmlData.TabList)
			{
				tab.TabPageControl.DataGridView.SetProtectList();
			}
		}

		/// <summary>
		/// 接続制御器を変更
		/// </summary>
		/// <param name="controller">接続制御器</param>
		public override void ChangeController(JXCController.Slave controller)
		{
			// Grid values belong to the slave shown so far, so they are stored in that slave's
			// buffer before currentSlave moves on; selecting the same slave again skips this.
			if (this.currentSlave != controller)
			{
				SavePreviousControllerValue();
				this.currentSlave = controller;
			}
			// Conditional visibility is reset for the new controller before its values are loaded
			// into the grids.
			ResetCndVisible(controller);
			this.LoadNextControllerValue(controller);
			// UpdateSetup calls SavePreviousControllerValue again, which now writes the values
			// just loaded back into the new slave's buffer.
			this.UpdateSetup();

			// A null controller counts as slave id 0, which disables the transfer buttons.
			this.SetButtonEnable(controller?.SlaveId ?? 0);
		}

		/// <summary>
		/// アップロード、ダウンロード等ON/OFF制御
		/// </summary>
		/// <param name="slaveId">アクティブなID</param>
		private void SetButtonEnable(uint slaveId)
		{
			// Only BtnUpload, BtnDownload, BtnUploadAll, BtnDownloadAll and BtnSave follow this
			// flag; BtnLoad and BtnExtend stay enabled, and every grid becomes read-only when the
			// id is 0.
			bool isEnable = (slaveId != 0);
			this.BtnUpload.Enabled = isEnable;
			this.BtnDownload.Enabled = isEnable;
			this.BtnUploadAll.Enabled = isEnable;
			this.BtnDownloadAll.Enabled = isEnable;
			this.BtnSave.Enabled = isEnable;

			foreach (var tab in this.xmlData.TabList)
			{
				tab.TabPageControl.DataGridView.SetReadOnly(!isEnable);
			}
		}
		/// <summary>
		/// 前回接続制御器の値を保存
		/// </summary>
		private void SavePreviousControllerValue()
		{
			// 初期化前は保存不可
			if (this.currentSlave != null)
			{
				foreach (var tab in this.xmlData.TabList)
				{
					// Each tab writes exactly its own word range: WordLength words starting at
					// WordAddressDec, taken from its parameter list as bytes.
					this.currentSlave.WriteBufferData(tab.WordAddressDec, tab.WordLength,
						tab.ParamList.ToByteList(tab.WordAddressDec, tab.WordLength));
				}
			}
		}
		/// <summary>
		/// 次回接続制御器を取得
		/// </summary>
		/// <param name="nextController">接続制御器</param>
		private void LoadNextControllerValue(JXCController.Slave nextController, int wAddress = -1, int wLength = -1)
		{
			// The first byte of buffer word 0 acts as the flag; a null controller yields 0 and
			// takes the defaults path.
			byte isInit = nextController?.ReadBufferData(0, 1)[0] ?? 0;

			// With wAddress below 0 every tab loads; otherwise only tabs lying fully inside the
			// range. Example: wAddress 0x10, wLength 0x20 loads a tab at 0x18 of length 8 (ends
			// 0x20 ≤ 0x30) but skips one at 0x28 of length 0x10 (ends 0x38 > 0x30).
			if (isInit > 0)
			{
				foreach (var tab in this.xmlData.TabList)
				{
					if (wAddress < 0 || (wAddress <= (int)tab.WordAddressDec &&
						(tab.WordAddressDec + tab.WordLength) <= wAddress + wLength))
					{
						SetControllerValueToList(nextController, tab.WordAddressDec, tab.WordLength);
					}
				}

			}
			else
			{
				foreach (var tab in this.xmlData.TabList)
				{
					// Defaults are put in the list and then copied into the buffer, so buffer and
					// grid agree for an uninitialised controller.
					tab.ParamList.SetDefaultValueToList(tab.WordAddressDec, tab.WordLength);
					nextController?.WriteBufferData(tab.WordAddressDec, tab.WordLength,
						tab.ParamList.ToByteList(tab.WordAddressDec, tab.WordLength));
				}
			}
			// The protect code is re-read from the buffer after every load, which can change the
			// set of shown tabs.
			ResetProtect(nextController);
			this.ParameterTabCtrl.Refresh();
		}
		/// <summary>
		/// Min及びMax値を制御器から取得した値に設定
		/// </summary>
		/// <param name="sender">発火オブジェクト</param>
		/// <param name="e">イベント引数</param>
		private void SetLimit(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// Attached to CellFormatting of every grid, so limits are recomputed each time any
			// cell is formatted.
			this.xmlData?.SetLimitValue();
		}
		/// <summary>
		/// 説明表示
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">引数用のDataGridView</param>
		private void SetInfo(object sender, ParameterDagaGridView.SetInfoEventArgs e)
		{
			// The title is kept in Tag for TextInfo_DoubleClick to build its window caption.
			this.TextInfo.Tag = e.Title;
			this.TextInfo.Text = e.Info;

			// When an image is given, the caret is placed at the end of the plain text and the RTF
			// is inserted there, after the description.
			if (e.ImageRtf != string.Empty)
			{
				this.TextInfo.Select(e.Info.Length, 0);
				this.TextInfo.SelectedRtf = e.ImageRtf;
			}
		}
		/// <summary>
		/// バッファからダウンロードした保護モードを判別
		/// </summary>
		/// <param name="controller">制御器</param>
		private void ResetProtect(Slave controller)
		{
			// 制御器が接続していない時は保護モードフリーに設定する
			byte protectCode = controller?.ReadBufferData(0x0C, 1)[1] ?? 0;
			// The byte is cast straight to the enum, so any value read from the buffer becomes a
			// ProtectCode.
			SetProtect((Protect.ProtectCode)protectCode);
		}

		/// <summary>
		/// 保護モードと表示する定義を制御
		/// </summary>
		/// <param name="protect">保護モード</param>
		private void SetProtect(Protect.ProtectCode protect)
		{
			// Tabs are rebuilt only when the code changes, or on every call while it is Undefined.
			if ((Protect.CurrentControllerBufferProtectCode != protect) || (protect == Protect.ProtectCode.Undefined))
			{
				Protect.SetCurrentControllerBufferProtectCode(protect);
				SetVisibleTabCtrl();
			}
			this.ParameterTabCtrl.Refresh();
		}
		/// <summary>
		/// 値を制御器からセット
		/// </summary>
		/// <param name="controller">制御器</param>
		private void SetControllerValueToList(Slave controller, uint wAddress, uint wLength)
		{
			// Both the buffer and the EEPROM copy of the same range are passed, one for the edited
			// value and one for the controller's value.
			this.xmlData.SetValueToList(wAddress, wLength, controller?.ReadBufferData(wAddress, wLength), controller?.ReadEeprom(wAddress, wLength));
			if (controller.SlaveId == 0)
			{
				// For slave id 0 the controller-side values of this range are cleared after being
				// set.
				this.xmlData.ClearCtrlValue(wAddress, wLength);
			}
		}
		/// <summary>
		/// 項目数に応じて生成したDataGridViewをタグコントロール上に生成
		/// </summary>
		private void InitTabCtrl()
		{
			// Each tab's grid gets only parameters whose word lies in the tab's range and that
			// either have a RefAddress (visibility decided later per controller) or have no
			// RefAddress and Visible true; a parameter with a null CndVisible fails both tests and
			// is left out.
			foreach (var page in this.xmlData?.TabList)
			{
				// 対象アドレスの項目のみデータグリッドに表示
				List<ActController2.Calveto.ParamBase> paramList = page.ParamList.Params.Where
					(i => i.WordAddressDec >= page.WordAddressDec && i.WordAddressDec <
					(page.WordAddressDec + page.WordLength) && (( i.CndVisible?.RefAddress == null &&
					(i.CndVisible?.Visible ?? false)) || i.CndVisible?.RefAddress != null)).ToList();

				page.CreateDataGridView(paramList);
				// currentSlave is still null during construction, so this first pass runs without
				// a controller.
				page.ResetCndVisible(this.currentSlave);

				// Handlers are attached once here; later methods detach and reattach SetInfo in
				// pairs, keeping this single subscription.
				page.TabPageControl.DataGridView.CellFormatting += SetLimit;
				page.TabPageControl.DataGridView.SetProtectEvent += SetProtect;
				page.TabPageControl.DataGridView.SetInfoEvent += this.SetInfo;
			}
		}
		/// <summary>
		/// 接続機種により表示有無を判別
		/// </summary>
		/// <param name="controller">ドラックされた制御器</param>
		private void ResetCndVisible(Slave controller)
		{
			foreach (ParameterTabPage define in this.xmlData?.TabList)
			{
				// SetInfo is detached while visibility is reset, so info raised by the grid during
				// the reset does not reach TextInfo.
				define.TabPageControl.DataGridView.SetInfoEvent -= this.SetInfo;
				define.ResetCndVisible(controller);
				define.TabPageControl.DataGridView.SetInfoEvent += this.SetInfo;
			}
		}
		/// <summary>
		/// EEPROM値指定
		/// </summary>
		/// <param name="dataType">指定データ型</param>
		/// <param name="wAddress">Word 開始アドレス</param>
		private int GetValue(Type dataType, uint wAddress)
		{
			if (this.currentSlave != null)
			{
				// Both accepted types return the low four bits of the word's first EEPROM byte;
				// any other type, or no slave, gives 0.
				if (dataType == typeof(Int1ByteHi))
				{
					return this.currentSlave.ReadEeprom(wAddress, 1)[0] & 0x0F;
				}
				else if (dataType == typeof(Int1ByteLo))
				{
					return this.currentSlave.ReadEeprom(wAddress, 1)[0] & 0x0F;
				}
			}
			return 0;
		}
		/// <summary>
		/// 制御器または保護モードに適したページのみ生成し再生成
		/// </summary>
		private void SetVisibleTabCtrl()
		{
			// The tab control is emptied and refilled from TabList in order, using the same filter
			// as InitDataGridPrinter and GetUpdateList.
			this.ParameterTabCtrl.ColorTabControl.Clear();

			foreach (var page in this.xmlData.TabList)
			{
				page.TabPageControl.DataGridView.SetInfoEvent -= this.SetInfo;

				if (Protect.IsControllerAdmit(page.AvailableUsers) && page.Useable)
				{
					this.ParameterTabCtrl.ColorTabControl.TabPages.Add(page.TabPage);
				}
				page.TabPageControl.DataGridView.SetInfoEvent += this.SetInfo;
			}
		}

		/// <summary>
		/// 印刷前処理
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">印刷引数</param>
		private void DataGridViewPrinter_BeforePrintPage(object sender, DataGridViewPrinter.BeforePrintPageEventArgs e)
		{
			// Only when the printer's m_intIndx is 0 a 20-pixel heading is drawn and the grid
			// start moved down by the same 20 pixels.
			if (this.dataGridViewPrinter.m_intIndx == 0)
			{
				const int iOnloneHeaderSize = 20;
				Font onloneHeaderFont = new Font(this.Font.FontFamily, iOnloneHeaderSize, GraphicsUnit.Pixel);
				e.VirticalStartPosition = e.MarginBounds.Top + iOnloneHeaderSize;
				// GridCount indexes the visible tabs; this matches the printed grid because both
				// lists are built from TabList with the same filter and order.
				e.Graphics.DrawString(Properties.Resources.Name + " " + this.ParameterTabCtrl.ColorTabControl.TabPages[this.dataGridViewPrinter.GridCount].Text,
					onloneHeaderFont, Brushes.Black, e.MarginBounds.Left, e.MarginBounds.Top);
			}
			const int iPageNumberHeaderSize = 12;
			Font pageNumberFont = new Font(this.Font.FontFamily, iPageNumberHeaderSize, GraphicsUnit.Pixel);
			// The page number sits in a 12-pixel band 5 pixels above the bottom margin; with
			// MarginBounds.Bottom 1000 the grid ends at 983 and the number is drawn at 985,
			// centered horizontally.
			e.VirticalEndPosition = e.MarginBounds.Bottom - iPageNumberHeaderSize - 5;
			e.Graphics.DrawString(e.PageNum.ToString(), pageNumberFont, Brushes.Black, (e.MarginBounds.Left + e.MarginBounds.Right) / 2, e.VirticalEndPosition + 2);
		}

		/// <summary>
		/// DataGridViewの印刷用データ生成
		/// </summary>
		private void InitDataGridPrinter()
		{
			// A new printer is built for each print, so the printed grids follow the current
			// protect code.
			this.dataGridViewPrinter = new DataGridViewPrinter()
			{
				DrawColor = false,
			};
			foreach (ParameterTabPage define in this.xmlData?.TabList)
			{
				if (Protect.IsControllerAdmit(define.AvailableUsers) && define.Useable)
				{
					this.dataGridViewPrinter.AddDataGridView(define.TabPageControl.DataGridView);
				}
			}
			this.dataGridViewPrinter.BeforePrintPage += DataGridViewPrinter_BeforePrintPage;
		}
		#endregion

		/// <summary>
		/// 印刷プレビュー制御
		/// </summary>
		public void Print()
		{
			this.InitDataGridPrinter();
			this.dataGridViewPrinter.Preview("Parameter List");
		}

		/// <summary>
		/// アップロード実行
		/// </summary>
		private void BtnUpload_Click(object sender, EventArgs e)
		{
			bool isToUpload = true;
			if (this.isShowUpDownloadMessage)
			{
				isToUpload = MessageBox.Show($"{Properties.Resources.MsgConfirmUpload}",
					$"{Properties.Resources.MsgInfoTitle}", MessageBoxButtons.OKCancel,
					MessageBoxIcon.Asterisk) == DialogResult.OK;
			}
			if (isToUpload)
			{
				// Without a slave, or with slave id 0, nothing is read even after OK.
				if (this.currentSlave?.SlaveId > 0)
				{
					uint wAddress = this.SelectedTabDefine.WordAddressDec;
					uint wLength = this.SelectedTabDefine.WordLength;
					// The range is that of the selected tab, so Upload reloads just that tab
					// unless another lies wholly inside it.
					this.Upload(wAddress, wLength);
				}
			}
		}

		/// <summary>
		/// 項目分割してアップロード
		/// </summary>
		private void BtnUploadAll_Click(object sender, EventArgs e)
		{
			this.UploadAll();
		}

		/// <summary>
		/// アップロード
		/// </summary>
		private void Upload(uint wAddress, uint wLength)
		{
			if (this.currentSlave?.SlaveId > 0)
			{
				Cursor.Current = Cursors.WaitCursor;
				// On failure the grids keep their current values and no completion message is
				// shown.
				if (this.mainInterface.ReadParameter(this.currentSlave.SlaveId, wAddress, wLength) == SerialProtocol.SerialErrorCode.Success)
				{
					// Passing the range limits the reload to tabs lying fully inside the words
					// just read.
					LoadNextControllerValue(this.currentSlave, (int)wAddress, (int)wLength);
					if (this.isShowUpDownloadMessage)
					{
						MessageBox.Show($"{Properties.Resources.MsgCompleted}",
							$"{Properties.Resources.MsgInfoTitle}", MessageBoxButtons.OK,
							MessageBoxIcon.Asterisk);
					}
				}
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// 制御器のバックアップファイル保存
		/// </summary>
		public void SaveFile()
		{
			JxcBackupFile backupFile = new JxcBackupFile();
			SaveFileDialog dialog = new SaveFileDialog()
			{
				Filter = "Backup File(*.bkp) | *.bkp;*.BKP",
				FilterIndex = 1,
				Title = $"{Properties.Resources.FileSaveTitle}",
				RestoreDirectory = true,
			};
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				// The as-cast passes null when the current slave is not a JxcController.
				backupFile.Write(dialog.FileName, this.currentSlave as JxcController);
			}
			dialog.Dispose();

		}

		/// <summary>
		/// パソコンファイルから制御器へファイル読込
		/// </summary>
		public void LoadFile()
		{
			OpenFileDialog dialog = new OpenFileDialog()
			{
				Filter = "Backup File(*.bkp) | *.bkp;*.BKP | ACTController prm File(*.prm) | *.prm;*.PRM",
				FilterIndex = 1,
				Title = $"{Properties.Resources.FileOpenTitle}",
				RestoreDirectory = true,
			};
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				// Grid edits are stored in the buffer before the file is read into the controller,
				// and everything is reloaded from it afterwards.
				SavePreviousControllerValue();
				IJxcBackupFileInterface file = null;
				// FilterIndex is 1-based: 1 is the backup filter, 2 the prm filter; any other
				// value leaves file null and nothing is read.
				if (dialog.FilterIndex == 1)
				{
					file = new JxcBackupFile();
				}
				else if (dialog.FilterIndex == 2)
				{
					file = new ActPrmFile();
				}

				file?.ReadParameterFile(dialog.FileName, this.currentSlave as JxcController);
				LoadNextControllerValue(this.currentSlave);
				this.mainInterface.UpdateConnectedSlave();

				// With no slave, or slave id 0, the file values are shown but cannot be sent.
				if ((this.currentSlave?.SlaveId ?? 0) == 0)
				{
					MessageBox.Show($"{Properties.Resources.MsgReadOnlyOffline}",
						$"{Properties.Resources.MsgInfoTitle}", MessageBoxButtons.OK,
						MessageBoxIcon.Asterisk);
				}
			}
			dialog.Dispose();
		}

		/// <summary>
		/// 全てアップロード
		/// </summary>
		public void UploadAll()
		{
			bool isToUpload = true;
			if (this.isShowUpDownloadMessage)
			{
				isToUpload = MessageBox.Show($"{Properties.Resources.MsgConfirmUpload}",
					$"{Properties.Resources.MsgInfoTitle}", MessageBoxButtons.OKCancel,
					MessageBoxIcon.Asterisk) == DialogResult.OK;
			}
			if (isToUpload)
			{
				// Covers words 0 up to 0x180; only tabs lying fully inside it are reloaded.
				Upload(0, 0x180);
			}
		}

		/// <summary>
		/// 全てダウンロード
		/// </summary>
		public void DownloadAll()
		{
			bool isToDownload = true;
			if (this.isShowUpDownloadMessage)
			{
				isToDownload = MessageBox.Show($"{Properties.Resources.MsgConfirmDownload}",
					$"{Properties.Resources.MsgInfoTitle}", MessageBoxButtons.OKCancel,
					MessageBoxIcon.Asterisk) == DialogResult.OK;
			}
			if (isToDownload)
			{
				uint wAddress = 0;
				uint wLength = 0x180;

				// Download returns -1 when nothing was sent (no online slave, no change, or a
				// failed write), 0 when sent with no reset needed, and 1 when a reset is needed.
				int isResetVal = Download(wAddress, wLength);
				if (0 <= isResetVal)
				{
					// A second pass over the same range; only a positive result is added, so a -1
					// from it does not clear a reset flagged by the first pass.
					int isResetVal2 = Download(wAddress, wLength);
					if (0 < isResetVal2 ) isResetVal += isResetVal2;

					// Limit errors are reported after both passes and before the reset or
					// completion message.
					ShowDownloadLimitError(wAddress, wLength);

					if (0 < isResetVal)
					{
						MessageBox.Show($"{Properties.Resources.MsgNeedReset}", $"{Properties.Resources.MsgInfoTitle}",
							MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else if (this.isShowUpDownloadMessage)
					{
						MessageBox.Show($"{Properties.Resources.MsgSendCompleted}",
							$"{Properties.Resources.MsgInfoTitle}", MessageBoxButtons.OK,
							MessageBoxIcon.Asterisk);
					}
				}
				else if (this.isShowUpDownloadMessage)
				{
					MessageBox.Show($"{Properties.Resources.MsgCompleted}",
						$"{Properties.Resources.MsgInfoTitle}", MessageBoxButtons.OK,
						MessageBoxIcon.Asterisk);
				}
			}
		}

		/// <summary>
		/// ダウンロード実行
		/// </summary>
		private void BtnDownload_Click(object sender, EventArgs e)
		{
			bool isToDownload = true;
			if (this.isShowUpDownloadMessage)
			{
				isToDownload = MessageBox.Show($"{Properties.Resources.MsgConfirmDownload}",
					$"{Properties.Resources.MsgInfoTitle}", MessageBoxButtons.OKCancel,
					MessageBoxIcon.Asterisk) == DialogResult.OK;
			}
			if (isToDownload)
			{
				uint wAddress = this.SelectedTabDefine.WordAddressDec;
				uint wLength = this.SelectedTabDefine.WordLength;

				// Same two-pass flow as DownloadAll, limited to the selected tab's word range.
				int isResetVal = Download(wAddress, wLength);
				if (0 <= isResetVal)
				{
					int isResetVal2 = Download(wAddress, wLength);
					if (0 < isResetVal2) isResetVal += isResetVal2;

					ShowDownloadLimitError(wAddress, wLength);

					if (0 < isResetVal)
					{
						MessageBox.Show($"{Properties.Resources.MsgNeedReset}", $"{Properties.Resources.MsgInfoTitle}",
							MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else if (this.isShowUpDownloadMessage)
					{
						MessageBox.Show($"{Properties.Resources.MsgSendCompleted}",
							$"{Properties.Resources.MsgInfoTitle}", MessageBoxButtons.OK,
							MessageBoxIcon.Asterisk);
					}
				}
				else if (this.isShowUpDownloadMessage)
				{
					MessageBox.Show($"{Properties.Resources.MsgCompleted}",
						$"{Properties.Resources.MsgInfoTitle}", MessageBoxButtons.OK,
						MessageBoxIcon.Asterisk);
				}
			}
		}
		/// <summary>
		/// 全てダウンロード実行
		/// </summary>
		private void BtnDownloadAll_Click(object sender, EventArgs e)
		{
			this.DownloadAll();
		}

		/// <summary>
		/// ダウンロード
		/// </summary>
		/// <param name="wAddress">WORD開始アドレス</param>
		/// <param name="wLength">WORD長</param>
		/// <returns>制御器の再起動要否判断</returns>
		private int Download(uint wAddress, uint wLength)
		{
			int resetNeed = -1;

			if (this.currentSlave?.SlaveId > 0)
			{
				ParameterDagaGridView dataGridView = this.SelectedTabDefine.TabPageControl.DataGridView;
				// Marking the cell dirty and committing pushes an edit still open in the selected
				// grid into its value before anything is collected.
				dataGridView.NotifyCurrentCellDirty(true);
				dataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
				Cursor.Current = Cursors.WaitCursor;
				// Grid values go into the buffer first, so the changed ranges and the bytes sent
				// reflect the latest edits.
				this.SavePreviousControllerValue();
				List<uint[]> updateList = GetUpdateList(wAddress, wLength);
				if (updateList.Count > 0)
				{
					var status = SerialProtocol.SerialErrorCode.Success;
					// The whole range is written in one call only for more than 10 changed ranges
					// and at least 1024 words; the 0x180 range used by DownloadAll is 384 words,
					// so it always writes range by range.
					if (updateList.Count > 10 && wLength >= 1024u)
					{
						List<byte> prms = this.xmlData.ToByteList(wAddress, wLength);
						status = this.mainInterface.WriteParameter(this.currentSlave.SlaveId, wAddress, wLength, prms);
					}
					else
					{
						foreach (uint[] updateParam in updateList)
						{
							List<byte> prms = this.xmlData.ToByteList(updateParam[0], updateParam[1]);

							// Missing bytes are filled from the buffer, two per word. Example:
							// range {0x10, 3} needs 6 bytes; with 4 present, count 4 takes byte
							// [0] and count 5 byte [1] of buffer word 0x12.
							while (prms.Count < updateParam[1] << 1)
							{
								if (prms.Count % 2 == 0)
								{
									prms.Add(this.currentSlave.ReadBufferData(updateParam[0] + (uint)(prms.Count >> 1), 1)[0]);
								}
								else
								{
									prms.Add(this.currentSlave.ReadBufferData(updateParam[0] + (uint)(prms.Count >> 1), 1)[1]);
								}
							}
							// An edit out of range is not sent: the controller's own bytes take its
							// place, so a valid edit sharing its word is still written.
							foreach (var p in this.xmlData.SelectParamBaseList(updateParam[0], updateParam[1]).Where(i =>
								i.EditStatus == ActController2.Calveto.ParamBase.StatusType.UpperLimitError ||
								i.EditStatus == ActController2.Calveto.ParamBase.StatusType.LowerLimitError))
							{
								// The byte offset within the range is the parameter's byte address
								// minus twice the start word; for start word 0x10 (byte 0x20) and
								// ByteAddress 0x23 it is 3.
								int index = (int)(p.ByteAddress - (updateParam[0] << 1));
								prms.RemoveRange(index, p.Byte);
								prms.InsertRange(index, this.currentSlave.ReadEeprom(updateParam[0], updateParam[1]).GetRange(index, p.Byte));
							}

							status = this.mainInterface.WriteParameter(this.currentSlave.SlaveId, updateParam[0], updateParam[1], prms);
							// The first failed write stops the loop; ranges already written stay
							// written.
							if (status != SerialProtocol.SerialErrorCode.Success)
							{
								break;
							}
						}
					}
					if (status == SerialProtocol.SerialErrorCode.Success)
					{
						this.mainInterface.InitToolStripCtrl();
						// The write left the bytes sent in the buffer; the edits go back in, so an
						// edit out of range is not reloaded as the controller's value.
						this.SavePreviousControllerValue();
						this.mainInterface.UpdateConnectedSlave();
						// The bool from the reset check becomes 1 or 0, distinct from the -1 of no
						// send.
						resetNeed = Convert.ToInt32(this.ShowNeedResetMessage(updateList));
					}
				}
				Cursor.Current = Cursors.Default;
			}
			return resetNeed;
		}
		/// <summary>
		/// 変更内容に応じたリセット要否メッセージ
		/// </summary>
		/// <param name="updateList">変更があったアドレス</param>
		/// <returns>リセット要否</returns>
		private bool ShowNeedResetMessage(List<uint[]> updateList)
		{
			foreach (uint[] updateParam in updateList)
			{
				// Only parameters of the selected tab are checked: unconditionally visible ones
				// marked NeedReset whose status is Update in a sent range.
				if (this.SelectedTabDefine.ParamList.Params.Where
					(i => i.WordAddressDec >= updateParam[0] && i.WordAddressDec < (updateParam[0] + updateParam[1])
					&& ((i.CndVisible?.RefAddress == null && (i.CndVisible?.Visible ?? false) &&
					i.NeedReset && i.EditStatus == ActController2.Calveto.ParamBase.StatusType.Update))).ToList().Count > 0)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// 変更内容に応じたエラー要否メッセージ
		/// </summary>
		/// <param name="wAddress">WORD開始アドレス</param>
		/// <param name="wLength">WORD長</param>
		private void ShowDownloadLimitError(uint wAddress, uint wLength)
		{
			// Looks only at the selected tab; the upper bound is inclusive, so a parameter at word
			// wAddress + wLength also counts.
			List<ActController2.Calveto.ParamBase> errorParam = this.SelectedTabDefine.ParamList.Params.Where
					(i => i.WordAddressDec >= wAddress && i.WordAddressDec <= wAddress + wLength
					&& (i.CndVisible?.RefAddress == null && (i.CndVisible?.Visible ?? false) &&
					(i.EditStatus == ActController2.Calveto.ParamBase.StatusType.LowerLimitError ||
					i.EditStatus == ActController2.Calveto.ParamBase.StatusType.UpperLimitError ||
					i.EditStatus == ActController2.Calveto.ParamBase.StatusType.OutOfRange))).ToList();

			if (errorParam.Count > 0)
			{
				String message = "";
				foreach (var param in errorParam)
				{
					// OutOfRange parameters pass the filter but add no text; only the two limit
					// errors produce a line.
					switch (param.EditStatus )
					{
						case ActController2.Calveto.ParamBase.StatusType.LowerLimitError:
							message += param.Name + ": " + Properties.Resources.MsgMinLimitError + "\r\n";
							break;
						case ActController2.Calveto.ParamBase.StatusType.UpperLimitError:
							message += param.Name + ": " + Properties.Resources.MsgMaxLimitError + "\r\n";
							break;
					}
				}
				MessageBox.Show(message, $"{Properties.Resources.MsgErrorTitle}",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// ファイル読込実行
		/// </summary>
		private void BtnLoad_Click(object sender, EventArgs e)
		{
			this.LoadFile();
		}
		/// <summary>
		/// アップロードまたはダウンロードが必要なアドレスのリストを取得する
		/// </summary>
		/// <param name="wAddress">WORD開始アドレス</param>
		/// <param name="wLength">WORD長</param>
		/// <returns>wAddress～長さwLengthの間の変更があるアドレスリスト</returns>
		private List<uint[]> GetUpdateList(uint wAddress, uint wLength)
		{
			List<uint[]> updateList = new List<uint[]>();
			foreach (var tab in this.xmlData.TabList)
			{
				// Tabs hidden by the protect code or not Useable contribute no ranges, so their
				// edits are neither sent nor counted as pending.
				if (Protect.IsControllerAdmit(tab.AvailableUsers) && tab.Useable)
				{
					// Each entry is a pair {start word, word count}, the form Download reads from
					// updateParam[0] and updateParam[1].
					updateList.AddRange(tab.ParamList.GetUpdatedList(wAddress, wLength));
				}
			}
			return updateList;
		}

		/// <summary>
		/// 変更している場合にtrueを返す
		/// </summary>
		public bool IsEditingParameters()
		{
			uint wAddress = 0;
			uint wLength = 0x180;
			// True when any shown tab has a change within words 0 to 0x180.
			return this.GetUpdateList(wAddress, wLength).Count > 0;
		}

		/// <summary>
		/// 保存実行
		/// </summary>
		private void BtnSave_Click(object sender, EventArgs e)
		{
			bool isToSave = true;

			// The check goes through mainInterface, so pending edits it reports lead to a Yes/No
			// confirm before the backup is written.
			if (this.mainInterface.IsPluginEditingParameters())
			{
				// 修正内容が反映されてない場合
				isToSave = MessageBox.Show($"{Properties.Resources.MsgConfirmExport}",
					$"{Properties.Resources.MsgInfoTitle}", MessageBoxButtons.YesNo,
					MessageBoxIcon.Asterisk) == DialogResult.Yes;
			}

			if (isToSave)
			{
				this.SaveFile();
			}
		}


		/// <summary>
		/// ユーザー: ツールチップ(MouseMove)
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">マウス引数</param>
		private void ToolTip_MouseMove(object sender, MouseEventArgs e)
		{
			base.ToolTipBase_MouseMove(sender, e);
		}
		/// <summary>
		/// ユーザー: ツールチップ(MouseLeave)
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">マウス引数</param>
		private void ToolTip_MouseLeave(object sender, EventArgs e)
		{
			base.ToolTipBase_MouseLeave(sender, e);
		}
		/// <summary>
		/// タブ変更
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">引数</param>
		private void ParameterTabCtrl_ColorTabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			// After the tab control is cleared SelectedIndex can be -1, and then no tab definition
			// exists to refresh.
			if (this.ParameterTabCtrl.ColorTabControl.SelectedIndex >= 0)
			{
				this.SelectedTabDefine.TabPageControl.DataGridView.SetInfo();
			}
			// A negative index is ignored by SetUpDownloadBtnText, so the button texts keep their
			// last tab name.
			this.SetUpDownloadBtnText(this.ParameterTabCtrl.ColorTabControl.SelectedIndex);
		}

		/// <summary>
		/// UpDownbuttonのテキストを変更
		/// </summary>
		/// <param name="tabIndex">タブインデックス</param>
		private void SetUpDownloadBtnText(int tabIndex = 0)
		{
			if (tabIndex >= 0)
			{
				// The "%s" placeholder in each resource text is replaced with the tab's caption,
				// and both buttons are redrawn.
				this.BtnUpload.Text = Properties.Resources.BtnUpload.Replace("%s",
				this.ParameterTabCtrl.ColorTabControl.TabPages[tabIndex].Text);
				this.BtnDownload.Text = Properties.Resources.BtnDownload.Replace("%s",
				this.ParameterTabCtrl.ColorTabControl.TabPages[tabIndex].Text);
				this.BtnUpload.Refresh();
				this.BtnDownload.Refresh();
			}
		}
		/// <summary>
		/// 拡張エリアShow
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">引数</param>
		private void BtnExtend_Click(object sender, EventArgs e)
		{
			this.pluginInterface.ShowExtendWindow();
		}

		/// <summary>
		/// TextInfoをダブルクリック
		/// </summary>
		/// <param name="sender">イベント引数</param>
		/// <param name="e">引数</param>
		private void TextInfo_DoubleClick(object sender, EventArgs e)
		{
			// The caption combines the selected tab's text with the title stored in Tag by
			// SetInfo; the using block disposes the window after it closes.
			using (DlgInfo dlgInfo = new DlgInfo(string.Format("[{0}] {1}", this.SelectedTabDefine.Text, TextInfo.Tag),this.TextInfo))
			{
				dlgInfo.ShowDialog();
			}
		}
	}
}
