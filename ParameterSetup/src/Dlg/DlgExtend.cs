/*
 * Keeps three parameter tab definitions built from a deserialized define file, shows one grid per
 * tab, and moves values between those grids, a per-controller buffer on the current slave, and the
 * controller reached through the main interface. Switching controller first writes grid edits into
 * the old slave's buffer, then loads the new slave's buffer into the lists, or defaults when its
 * word 0 first byte is zero. Upload reads words from the controller and reloads the lists for that
 * range. Download collects changed ranges, pads them to whole words from the buffer, writes them
 * and may ask for a reset. tabData is the shared state for all of this, and SelectedTabDefine maps
 * the shown tab back to its definition by reference.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ActController2.Plugin;
using System.Collections.Generic;
using ActController2.Calveto;
using Microsoft.Win32;
using ActController2.Serial.Protocol;

namespace ParameterSetup.Dlg
{
	public partial class DlgExtend : PluginMainDialog
	{
		/// <summary>
		/// Built anew by InitDataGridPrinter on each Print, so grids and the page handler are
		/// attached once per print.
		/// </summary>
		DataGridViewPrinter dataGridViewPrinter;
		/// <summary>
		/// All three pages in the order InitParamDefine adds them; save, load, upload-all and
		/// read-only switching walk every page, including the hidden third one.
		/// </summary>
		private Calveto.TabDefines tabData = new Calveto.TabDefines();
		private readonly string xmlName = Properties.Resources.DefineFileName;
		/// <summary>
		/// Index of the tab whose caption the tooltip currently shows; -1 means none, so the next
		/// move over any tab sets it.
		/// </summary>
		private int setTabIndex = -1;
		/// <summary>The definition of the shown tab (the shown tabs are a filtered part of TabList).</summary>
		private Ctrl.ParameterTabPage SelectedTabDefine => this.tabData.TabList.Find(tab => tab.TabPage == this.ParameterTabCtrl.ColorTabControl.SelectedTab);

		/// <summary>
		/// Order matters: TabList must be filled before grids are created, grids before tabs are
		/// shown, and SetUpDownloadBtnText(0) reads TabPages[0], so it needs at least one tab to be
		/// shown.
		/// </summary>
		public DlgExtend(IMain parent)
			: base(parent)
			
		{
			InitializeComponent();
			this.InitParamDefine();
			this.InitTabCtrl();
			this.InitToolTip();
			this.SetVisibleTabCtrl();
			this.SetUpDownloadBtnText(0);
		}

		protected override void InitToolTip()
		{

			ToolTip.SetToolTip(BtnUpload, Properties.Resources.ToolTipBtnUpload);
			ToolTip.SetToolTip(BtnDownload, Properties.Resources.ToolTipBtnDownload);
			ToolTip.SetToolTip(BtnUploadAll, Properties.Resources.ToolTipBtnUploadAll);
			ToolTip.SetToolTip(BtnDownloadAll, Properties.Resources.ToolTipBtnDownloadAll);

		}

		/// <summary>
		/// Hit-tests a 1x1 rectangle at the cursor against each tab rectangle. The tab already
		/// captioned is skipped, so the tooltip is set only when the pointer reaches a different
		/// tab; e.g. with setTabIndex 1 and the pointer still on tab 1, nothing changes.
		/// </summary>
		private void ParameterTabCtrl_ColorTabControl_MouseMove(object sender, MouseEventArgs e)
		{
			if (ToolTip.Active)
			{
				Rectangle r = new Rectangle(e.X, e.Y, 1, 1);
				for (int i = 0; i < this.ParameterTabCtrl.ColorTabControl.TabCount; i++)
				{
					if (this.setTabIndex != i)
					{
						if (this.ParameterTabCtrl.ColorTabControl.GetTabRect(i).IntersectsWith(r))
						{
							// The caption also goes to AccessibleDescription, not only to the
							// tooltip.
							this.ParameterTabCtrl.ColorTabControl.AccessibleDescription = this.ParameterTabCtrl.ColorTabControl.TabPages[i].Text;
							ToolTip.SetToolTip(this.ParameterTabCtrl.ColorTabControl, this.ParameterTabCtrl.ColorTabControl.TabPages[i].Text);
							this.setTabIndex = i;
							return;
						}
					}
				}
			}
		}

		private void ParameterTabCtrl_ColorTabControl_MouseLeave(object sender, EventArgs e)
		{

			// Clearing the tip and resetting to -1 lets re-entering the same tab show its caption
			// again.
			ToolTip.SetToolTip(this.ParameterTabCtrl.ColorTabControl, null);
			this.setTabIndex = -1;
		}

	/// <summary>
	/// Each SelectParamBaseList call takes only the first entry it returns, and the address and
	/// length given to each page are separate from those of its parameters. The third page is never
	/// shown or printed and GetUpdateList skips it, but it is still saved, loaded and uploaded with
	/// the others.
	/// </summary>
	private void InitParamDefine()
	{
			Calveto.TabDefines defines = new Calveto.TabDefines();
			defines = defines.Deserialize(this.xmlName);

			List<ParamBase> tab0Params = new List<ParamBase>()
			{
								defines.SelectParamBaseList(117)[0],																defines.SelectParamBaseList(129)[0],				defines.SelectParamBaseList(130)[0],										};
			List<ParamBase> tab1Params = new List<ParamBase>()
			{
				defines.SelectParamBaseList(48)[0],				defines.SelectParamBaseList(49)[0],				defines.SelectParamBaseList(50)[0],				defines.SelectParamBaseList(51)[0],				defines.SelectParamBaseList(52, 2)[0],				defines.SelectParamBaseList(55)[0],				defines.SelectParamBaseList(69)[0],				defines.SelectParamBaseList(74)[0],				defines.SelectParamBaseList(75)[0],				defines.SelectParamBaseList(76)[0],				defines.SelectParamBaseList(78)[0],				defines.SelectParamBaseList(82)[0],				defines.SelectParamBaseList(120)[0]			};
			List<ParamBase> tab2Params = new List<ParamBase>()
			{
								defines.SelectParamBaseList(6)[0],																defines.SelectParamBaseList(7)[0],				defines.SelectParamBaseList(12)[0],
				defines.SelectParamBaseList(144, 2)[0]
			};
			// Pages are added in this order, and every loop over TabList follows it.
			tabData?.TabList.Add(
				new Ctrl.ParameterTabPage
				{
					 WordAddressDec = 129, WordLength = 1,					
					 AvailableUsers = Protect.ProtectFlg.Admin|Protect.ProtectFlg.Maker|
					 Protect.ProtectFlg.User|Protect.ProtectFlg.User,
					 Text = Properties.Resources.NameOrig2,
										 ParamList = new Calveto.JxcParams{
						Params = tab0Params},
				});
			tabData?.TabList.Add(
				new Ctrl.ParameterTabPage
				{
					 WordAddressDec = 48, WordLength = 35,					
					 AvailableUsers = Protect.ProtectFlg.Admin|Protect.ProtectFlg.Maker|
					 Protect.ProtectFlg.User|Protect.ProtectFlg.User,
					 Text = Properties.Resources.TabExtend,
										 ParamList = new Calveto.JxcParams{
						Params = tab1Params},
				});
			tabData?.TabList.Add(
				new Ctrl.ParameterTabPage
				{
					 WordAddressDec = 6, WordLength = 138,					Useable = false,					Text = string.Empty,
					 					ParamList = new Calveto.JxcParams{
						Params = tab2Params},
				});

			// Runs only after all three pages are in TabList.
			this.tabData?.SetLimitValue();
		}

		public override void ChangeController(JXCController.Slave controller)
		{

			// SavePreviousControllerValue writes to this.currentSlave, so it must run before the
			// field is reassigned; reselecting the same slave skips the save but still reloads.
			if (this.currentSlave != controller)
			{
				this.SavePreviousControllerValue();
				this.currentSlave = controller;
			}
			ResetCndVisible(controller);
			this.LoadNextControllerValue(controller);
			this.FixValue();
			// A null controller gives id 0, which disables the buttons.
			this.SetButtonEnable(controller?.SlaveId ?? 0);

		}

		/// <summary>
		/// Slave id 0 disables all four buttons and makes every grid read-only, hidden page
		/// included; any other id enables them.
		/// </summary>
		private void SetButtonEnable(uint slaveId)
		{

			var enabled = slaveId != 0;
			this.BtnUpload.Enabled = enabled;
			this.BtnDownload.Enabled = enabled;
			this.BtnUploadAll.Enabled = enabled;
			this.BtnDownloadAll.Enabled = enabled;
			foreach (Ctrl.ParameterTabPage page in this.tabData.TabList)
			{
				page.TabPageControl.DataGridView.SetReadOnly(!enabled);
			}
		}

		/// <summary>
		/// Copies each parameter's edited bytes into the current slave's buffer at its word
		/// address; does nothing when there is no slave.
		/// </summary>
		private void SavePreviousControllerValue()
		{
			if (this.currentSlave != null)
			{
				foreach (Ctrl.ParameterTabPage page in this.tabData.TabList)
				{
					foreach (ParamBase p in page.ParamList.Params)
					{
						this.currentSlave.WriteBufferData(p.WordAddressDec, p.Word, p.EditToByteList());
					}
				}
			}
		}
		/// <summary>
		/// When the first byte of buffer word 0 is non-zero, values are read from the slave for
		/// parameters in range. Otherwise, or with a null controller, every parameter gets its
		/// default, which is also written into the buffer, and the range is ignored.
		/// </summary>
		private void LoadNextControllerValue(JXCController.Slave nextController, int wAddress = -1, int wLength = -1)
		{
			var isEepInitDone = (nextController?.ReadBufferData(0, 1)[0] ?? 0) > 0;
			if (isEepInitDone)
			{
				foreach (Ctrl.ParameterTabPage page in this.tabData.TabList)
				{
					foreach (ParamBase p in page.ParamList.Params)
					{
						// && binds tighter than ||: a negative wAddress loads everything, else a
						// parameter must fit wholly inside the range. With wAddress 48 and wLength
						// 1, a one-word parameter at 48 loads (48 <= 48, 49 <= 49); a two-word one
						// at 52 does not.
						if (wAddress < 0 || wAddress <= p.WordAddressDec && p.WordAddressDec + p.Word <= wAddress + wLength)
						{
							this.SetControllerValueToList(nextController, p.WordAddressDec, p.Word);
						}
					}
				}
			}
			else
			{
				foreach (Ctrl.ParameterTabPage page in this.tabData.TabList)
				{
					foreach (ParamBase p in page.ParamList.Params)
					{
						page.ParamList.SetDefaultValueToList(p.WordAddressDec, p.Word);
						nextController?.WriteBufferData(p.WordAddressDec, p.Word, page.ParamList.ToByteList(p.WordAddressDec, p.Word));
					}
				}
			}
			// Repaints so the grids show the reloaded values.
			this.ParameterTabCtrl.Refresh();
		}

		/// <summary>
		/// With IsEepInitDone, only the Useable == false page copies StrCtrl into StrEdit. Without
		/// it, or with no slave, every parameter on every page has its StrCtrl cleared.
		/// </summary>
		private void FixValue()
		{
			IEnumerable<Ctrl.ParameterTabPage> pages = this.tabData?.TabList;

			if (this.currentSlave?.IsEepInitDone ?? false)
			{
				pages = this.tabData?.TabList.Where(i => i.Useable == false).ToList();
			}
			foreach (Ctrl.ParameterTabPage page in pages)
			{
				foreach (ParamBase p in page.ParamList.Params)
				{
					if (this.currentSlave?.IsEepInitDone ?? false)
					{
						p.StrEdit = p.StrCtrl;
					}
					else
					{
						p.ClearStrCtrl();
					}
				}
			}
		}

		/// <summary>
		/// Attached to CellFormatting on every grid, so SetLimitValue runs again each time any cell
		/// is formatted.
		/// </summary>
		private void SetLimit(object sender, DataGridViewCellFormattingEventArgs e)
		{
			this.tabData?.SetLimitValue();
		}

		/// <summary>
		/// Tag keeps the title for the double-click dialog caption. An image is appended by putting
		/// a zero-length selection at the end of the plain text and replacing it with the RTF.
		/// </summary>
		private void SetInfo(object sender, Ctrl.ParameterDagaGridView.SetInfoEventArgs e)
		{
			this.TextInfo.Tag = e.Title;
			this.TextInfo.Text = e.Info;
			if (e.ImageRtf != string.Empty)
			{
				this.TextInfo.Select(e.Info.Length, 0);
				this.TextInfo.SelectedRtf = e.ImageRtf;
			}
		}

		/// <summary>
		/// Passes both the buffer copy and the EEPROM copy of the range to the lists; for slave id
		/// 0 the controller-side values are then cleared.
		/// </summary>
		private void SetControllerValueToList(JXCController.Slave controller, uint wAddress, uint wLength)
		{
			this.tabData.SetValueToList(
				wAddress,
				wLength,
				controller?.ReadBufferData(wAddress, wLength),
				controller?.ReadEeprom(wAddress, wLength)
			);
			if (controller.SlaveId == 0)
			{
				this.tabData.ClearCtrlValue(wAddress, wLength);
			}
		}

		/// <summary>
		/// Grids are created for every page, hidden one included, because saving, loading and
		/// SetButtonEnable reach each page's TabPageControl.
		/// </summary>
		private void InitTabCtrl()
		{
			foreach (Ctrl.ParameterTabPage page in this.tabData?.TabList)
			{
				page.CreateDataGridView(page.ParamList.Params);
				page.ResetCndVisible(this.currentSlave);
				page.TabPageControl.DataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(this.SetLimit);
				page.TabPageControl.DataGridView.SetInfoEvent += new Ctrl.ParameterDagaGridView.SetInfoHandler(this.SetInfo);
			}
		}

		/// <summary>
		/// Unhooking SetInfo around ResetCndVisible keeps events raised during it away from the
		/// info box. The remove and add of an equal delegate keep the count at the one added in
		/// InitTabCtrl.
		/// </summary>
		private void ResetCndVisible(JXCController.Slave controller)
		{
			foreach (Ctrl.ParameterTabPage page in this.tabData?.TabList)
			{
				page.TabPageControl.DataGridView.SetInfoEvent -= new Ctrl.ParameterDagaGridView.SetInfoHandler(this.SetInfo);
				page.ResetCndVisible(controller);
				page.TabPageControl.DataGridView.SetInfoEvent += new Ctrl.ParameterDagaGridView.SetInfoHandler(this.SetInfo);
			}
		}

		private int GetValue(Type dataType, uint wAddress)
		{
			if (this.currentSlave != null)
			{
				if (dataType == typeof(Int1ByteHi))
				{
					return this.currentSlave.ReadEeprom(wAddress, 1)[0] & 0xf;
				}
				if (dataType == typeof(Int1ByteLo))
				{
					return this.currentSlave.ReadEeprom(wAddress, 1)[0] & 0xf;
				}
			}
			return 0;
		}

		/// <summary>
		/// Rebuilds the tab strip from TabList, adding only pages the Protect check admits and that
		/// are Useable. Shown indexes then differ from TabList indexes, which is why
		/// SelectedTabDefine matches by TabPage reference.
		/// </summary>
		private void SetVisibleTabCtrl()
		{
			this.ParameterTabCtrl.ColorTabControl.Clear();
			foreach (Ctrl.ParameterTabPage page in this.tabData.TabList)
			{
				page.TabPageControl.DataGridView.SetInfoEvent -= new Ctrl.ParameterDagaGridView.SetInfoHandler(this.SetInfo);
				if (Protect.IsControllerAdmit(page.AvailableUsers) && page.Useable)
				{
					this.ParameterTabCtrl.ColorTabControl.TabPages.Add(page.TabPage);
				}
				page.TabPageControl.DataGridView.SetInfoEvent += new Ctrl.ParameterDagaGridView.SetInfoHandler(this.SetInfo);
			}
		}

		/// <summary>
		/// A title is drawn only while the printer's m_intIndx is 0, and the body start moves down
		/// by the 20 px title size. The page number goes 2 px below an end line set 17 px above the
		/// bottom margin; with a bottom of 1000, the end is 983 and the number sits at y 985,
		/// starting at the horizontal midpoint.
		/// </summary>
		private void DataGridViewPrinter_BeforePrintPage(object sender, DataGridViewPrinter.BeforePrintPageEventArgs e)
		{
			if (this.dataGridViewPrinter.m_intIndx == 0)
			{
				var titleFontSize = 20;
				Font titleFont = new Font(this.Font.FontFamily, titleFontSize, GraphicsUnit.Pixel);
				e.VirticalStartPosition = e.MarginBounds.Top + titleFontSize;
				string title = Properties.Resources.NameExtend;
				if (ParameterTabCtrl.ColorTabControl.TabPages.Count > 1)
				{
					// GridCount indexes the shown tabs; InitDataGridPrinter adds grids with the
					// same filter as SetVisibleTabCtrl, so the two line up.
					title = Properties.Resources.Name + " " + ParameterTabCtrl.ColorTabControl.TabPages[dataGridViewPrinter.GridCount].Text;
				}
				e.Graphics.DrawString(
					title,
					titleFont,
					Brushes.Black,
					e.MarginBounds.Left,
					e.MarginBounds.Top);
			}
			var pageNumFontSize = 12;
			Font pageNumFont = new Font(this.Font.FontFamily, pageNumFontSize, GraphicsUnit.Pixel);
			e.VirticalEndPosition = e.MarginBounds.Bottom - pageNumFontSize - 5;
			e.Graphics.DrawString(
				e.PageNum.ToString(),
				pageNumFont,
				Brushes.Black,
				(e.MarginBounds.Left + e.MarginBounds.Right) / 2,
				e.VirticalEndPosition + 2);

		}

		private void InitDataGridPrinter()
		{
			this.dataGridViewPrinter = new DataGridViewPrinter
			{
				DrawColor = false
			};
			foreach (Ctrl.ParameterTabPage page in this.tabData?.TabList)
			{
				if (Protect.IsControllerAdmit(page.AvailableUsers) && page.Useable)
				{
					this.dataGridViewPrinter.AddDataGridView(page.TabPageControl.DataGridView);
				}
			}
			this.dataGridViewPrinter.BeforePrintPage += new DataGridViewPrinter.BeforePrintPageHandler(this.DataGridViewPrinter_BeforePrintPage);
		}

		public void Print()
		{
			this.InitDataGridPrinter();
			this.dataGridViewPrinter.Preview("Extended parameter list");
		}

		/// <summary>
		/// The confirmation and completion messages appear only when isShowUpDownloadMessage is
		/// set; the completion message also needs a slave id above 0.
		/// </summary>
		private void BtnUpload_Click(object sender, EventArgs e)
		{
			var result = true;
			if(this.isShowUpDownloadMessage)
			{
				result = MessageBox.Show(
					Properties.Resources.MsgConfirmUpload,
					Properties.Resources.MsgInfoTitle,
					MessageBoxButtons.OKCancel,
					MessageBoxIcon.Information
				) == DialogResult.OK;
			}
			if(result)
			{
				if (this.currentSlave?.SlaveId > 0)
				{
					foreach (ParamBase p in this.SelectedTabDefine.ParamList.Params)
					{
						// Each parameter is read in its own request, so the lists reload once per
						// parameter.
						this.Upload(p.WordAddressDec, p.Word);
					}
					if(this.isShowUpDownloadMessage)
					{
						MessageBox.Show(Properties.Resources.MsgCompleted, Properties.Resources.MsgInfoTitle,
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
		}

		private void BtnUploadAll_Click(object sender, EventArgs e)
		{
			this.UploadAll();
		}

		/// <summary>
		/// Pushes grid edits into the current slave's buffer before each grid runs its own
		/// UpdateSetup.
		/// </summary>
		public override void UpdateSetup()
		{
			base.UpdateSetup();
			this.SavePreviousControllerValue();
			foreach (Ctrl.ParameterTabPage page in this.tabData.TabList)
			{
				page.TabPageControl.DataGridView.UpdateSetup();
			}
		}

		/// <summary>
		/// Asks the main interface to read the range from the slave. Only on Success are parameters
		/// inside that range reloaded; on failure the lists stay as they were.
		/// </summary>
		private void Upload(uint wAddress, uint wLength)
		{
			if (this.currentSlave?.SlaveId > 0)
			{
				Cursor.Current = Cursors.WaitCursor;
				if (this.mainInterface.ReadParameter(this.currentSlave.SlaveId, wAddress, wLength) ==
					SerialProtocol.SerialErrorCode.Success)
				{
					this.LoadNextControllerValue(this.currentSlave, (int)wAddress, (int)wLength);
				}
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Same flow as BtnUpload_Click, but across every page in TabList, hidden one included.
		/// </summary>
		public void UploadAll()
		{
			var result = true;
			if(this.isShowUpDownloadMessage)

			{
				result = MessageBox.Show(
						Properties.Resources.MsgConfirmUpload,
						Properties.Resources.MsgInfoTitle,
						MessageBoxButtons.OKCancel,
						MessageBoxIcon.Information
					) == DialogResult.OK;
			}
			if(result)
			{
				if(this.currentSlave?.SlaveId > 0)
				{
					foreach (Ctrl.ParameterTabPage page in this.tabData.TabList)
					{
						foreach (ParamBase p in page.ParamList.Params)
						{
							this.Upload(p.WordAddressDec, p.Word);
						}
					}
					if(this.isShowUpDownloadMessage)
					{
						MessageBox.Show(Properties.Resources.MsgCompleted, Properties.Resources.MsgInfoTitle,
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
		}

		/// <summary>
		/// Collects {address, length} pairs of changed ranges from one page, or from every page
		/// when page is null.
		/// </summary>
		private List<uint[]> GetUpdateList(Ctrl.ParameterTabPage page = null)
		{
			List<uint[]> updateList = new List<uint[]>();
			if (page == null)
			{
				foreach (Ctrl.ParameterTabPage tabPage in this.tabData.TabList)
				{
					this.GetUpdateList(tabPage, updateList);
				}
			}
			else
			{
				this.GetUpdateList(page, updateList);
			}
			return updateList;
		}

		/// <summary>
		/// True when any Useable page has a changed range; as a side effect it commits pending cell
		/// edits on every grid.
		/// </summary>
		public bool IsEditingParameters()
		{
			List<uint[]> updateList = this.GetUpdateList();
			return updateList.Count > 0;
		}

		/// <summary>
		/// Download runs twice: a negative first result (no slave, nothing changed or a failed
		/// write) shows only the completed message. A positive second result is added, so the reset
		/// message shows if either pass returned 1. Limit errors are reported after both passes.
		/// </summary>
		public void DownloadAll()
		{
			var result = true;

			if(this.isShowUpDownloadMessage)
			{
				result = MessageBox.Show(
					Properties.Resources.MsgConfirmDownload,
					Properties.Resources.MsgInfoTitle,
					MessageBoxButtons.OKCancel,
					MessageBoxIcon.Information
				) == DialogResult.OK;
			}
			if (result)
			{
				// Null when there is no slave; then word 0xc is left alone and Download returns
				// -1.
				var ref_E0000C = this.currentSlave?.ReadEeprom(0xc, 1);
				var SerialError = SerialProtocol.SerialErrorCode.Success;
				// ReadEeprom returns two bytes per word. The second byte of word 0xc is raised
				// to 100 for the download, and the first byte is kept. The word as read is written
				// back after the download.
				if (ref_E0000C != null && ref_E0000C[1] < 100)
				{
					SerialError = this.mainInterface.WriteParameter(this.currentSlave.SlaveId, 0xc, 1, new List<byte>() { ref_E0000C[0], 100 });
				}
				// If raising word 0xc fails, nothing is downloaded, no message is shown and
				// nothing is restored.
				if (SerialError == SerialProtocol.SerialErrorCode.Success)
				{
					var ret = this.Download();
					if (0 <= ret)
					{
						var ret1 = this.Download();
						if (0 < ret1)
						{
							ret += ret1;
						}
						this.ShowDownloadLimitError();
						if (0 < ret)
						{
							MessageBox.Show(Properties.Resources.MsgNeedReset, Properties.Resources.MsgInfoTitle,
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
						{
							if(this.isShowUpDownloadMessage)
							{
								MessageBox.Show(Properties.Resources.MsgSendCompleted, Properties.Resources.MsgInfoTitle,
								MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
						}
					}
					else
					{
						if(this.isShowUpDownloadMessage)
						{
							MessageBox.Show(Properties.Resources.MsgCompleted, Properties.Resources.MsgInfoTitle,
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
					}
					// The protect word is put back whenever it was raised, also when nothing was sent.
					if (ref_E0000C != null && ref_E0000C[1] < 100) this.mainInterface.WriteParameter(this.currentSlave.SlaveId, 0xc, 1, ref_E0000C);
				}
			}
		}

		/// <summary>
		/// Same sequence as DownloadAll, restricted to the selected tab's definition.
		/// </summary>
		private void BtnDownload_Click(object sender, EventArgs e)
		{
			var result = true;
			if(this.isShowUpDownloadMessage)
			{
				result = MessageBox.Show(
					Properties.Resources.MsgConfirmDownload,
					Properties.Resources.MsgInfoTitle,
					MessageBoxButtons.OKCancel,
					MessageBoxIcon.Information
				) == DialogResult.OK;
			}
			if (result)
			{
				var ref_E0000C = this.currentSlave?.ReadEeprom(0xc, 1);
				var SerialError = SerialProtocol.SerialErrorCode.Success;
				if (ref_E0000C != null && ref_E0000C[1] < 100)
				{
					SerialError = this.mainInterface.WriteParameter(this.currentSlave.SlaveId, 0xc, 1, new List<byte>() { ref_E0000C[0], 100 });
				}
				if (SerialError == SerialProtocol.SerialErrorCode.Success)
				{
					var ret = this.Download(this.SelectedTabDefine);
					if (0 <= ret)
					{
						var ret1 = this.Download(this.SelectedTabDefine);
						if (0 < ret1)
						{
							ret += ret1;
						}
						this.ShowDownloadLimitError(this.SelectedTabDefine);
						if (0 < ret)
						{
							MessageBox.Show(Properties.Resources.MsgNeedReset, Properties.Resources.MsgInfoTitle,
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
						{
							if(this.isShowUpDownloadMessage)
							{
								MessageBox.Show(Properties.Resources.MsgSendCompleted, Properties.Resources.MsgInfoTitle,
								MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
						}
					}
					else
					{
						if(this.isShowUpDownloadMessage)

						{
							MessageBox.Show(Properties.Resources.MsgCompleted, Properties.Resources.MsgInfoTitle,
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
					}
					// The protect word is put back whenever it was raised, also when nothing was sent.
					if (ref_E0000C != null && ref_E0000C[1] < 100) this.mainInterface.WriteParameter(this.currentSlave.SlaveId, 0xc, 1, ref_E0000C);
				}
			}
		}

		private void BtnDownloadAll_Click(object sender, EventArgs e)
		{
			this.DownloadAll();
		}


		/// <summary>
		/// Marks and commits the current cell first, so an edit still in progress counts. This
		/// happens on every page, before the Useable check.
		/// </summary>
		private void GetUpdateList(Ctrl.ParameterTabPage page, List<uint[]> updateList)
		{
			var dataGrid = page.TabPageControl.DataGridView;
			dataGrid.NotifyCurrentCellDirty(true);
			dataGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
			if (page.Useable)
			{
				foreach (ParamBase p in page.ParamList.Params)
				{
					updateList.AddRange(page.ParamList.GetUpdatedList(p.WordAddressDec, p.Word));
				}
			}
		}

		/// <summary>
		/// Returns -1 for no slave, no changed range or a failed write, else 0 or 1 from
		/// ShowNeedResetMessage. It commits the selected grid and saves edits to the buffer before
		/// collecting ranges, so the buffer fill below sees current values.
		/// </summary>
		private int Download(Ctrl.ParameterTabPage page = null)
		{
			var ret = -1;
			if (this.currentSlave?.SlaveId > 0)
			{
				var dataGrid = this.SelectedTabDefine.TabPageControl.DataGridView;
				dataGrid.NotifyCurrentCellDirty(true);
				dataGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
				Cursor.Current = Cursors.WaitCursor;
				this.SavePreviousControllerValue();

				var updateList = this.GetUpdateList(page);
				if (updateList.Count > 0)
				{
					var SerialError = SerialProtocol.SerialErrorCode.Success;
					foreach (uint[] updateParam in updateList)
					{
						var writeData = this.tabData.ToByteList(updateParam[0], updateParam[1]);
						// Each word needs two bytes. Missing bytes come from the slave's buffer:
						// an even count takes byte [0] of the next word, an odd one byte [1]. For
						// {48, 2} with 3 bytes, the fourth is byte [1] of word 49.
						while (writeData.Count < updateParam[1] << 1)
						{
							if (writeData.Count % 2 == 0)
							{
								writeData.Add(this.currentSlave.ReadBufferData(
									updateParam[0] + (uint)(writeData.Count >> 1), 1)[0]);
							}
							else
							{
								writeData.Add(this.currentSlave.ReadBufferData(
									updateParam[0] + (uint)(writeData.Count >> 1), 1)[1]);
							}
						}
						SerialError = this.mainInterface.WriteParameter(this.currentSlave.SlaveId,
							updateParam[0], updateParam[1], writeData);
						if (SerialError != SerialProtocol.SerialErrorCode.Success)
						{
							// Stops at the first failed write; ranges written before it stay
							// written, and ret stays -1.
							break;
						}
					}
					if (SerialError == SerialProtocol.SerialErrorCode.Success)
					{
						// Refreshes the main tool strip and connected-slave state only after every
						// range was written.
						this.mainInterface.InitToolStripCtrl();
						this.mainInterface.UpdateConnectedSlave();
						ret = Convert.ToInt32(this.ShowNeedResetMessage(updateList));
					}
				}
				Cursor.Current = Cursors.Default;
			}
			return ret;
		}

		/// <summary>
		/// Shows nothing; returns true when a selected-tab parameter starting within the range,
		/// upper end inclusive, passes the visibility and reset checks. It looks only at the
		/// selected tab, also when the list came from all pages; with 48 and 2, addresses 48 to 50
		/// qualify.
		/// </summary>
		private bool ShowNeedResetMessage(List<uint[]> updateList)
		{
			foreach (uint[] updateParam in updateList)
			{
				var list = this.SelectedTabDefine.ParamList.Params.
					Where(i =>
						i.WordAddressDec >= updateParam[0] && i.WordAddressDec <= updateParam[0] + updateParam[1] &&
						i.CndVisible?.RefAddress == null &&
						(i.CndVisible?.Visible ?? false) &&
						i.NeedReset && i.EditStatus == ParamBase.StatusType.NotNumericError
					).ToList();
				if (list.Count > 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Gathers visible, unconditioned parameters with a limit or exclusive status from one page
		/// or all pages. Only lower and upper limit errors add a line, and the warning shows
		/// whenever the list is not empty.
		/// </summary>
		private void ShowDownloadLimitError(Ctrl.ParameterTabPage page = null)
		{
			List<ParamBase> list = new List<ParamBase>();
			if (page == null)
			{
				foreach (Ctrl.ParameterTabPage tabPage in this.tabData.TabList)
				{
					list.AddRange(tabPage.ParamList.Params.
						Where(i =>
							i.CndVisible?.RefAddress == null &&
							(i.CndVisible?.Visible ?? false) &&
							(i.EditStatus == ParamBase.StatusType.LowerLimitError ||
							i.EditStatus == ParamBase.StatusType.UpperLimitError ||
							i.EditStatus == ParamBase.StatusType.EXCLUSIVE_ERROR)
						).ToList());
				}
			}
			else
			{
				list.AddRange(
					page.ParamList.Params.
						Where(i =>
							i.CndVisible?.RefAddress == null &&
							(i.CndVisible?.Visible ?? false) &&
							(i.EditStatus == ParamBase.StatusType.LowerLimitError ||
							i.EditStatus == ParamBase.StatusType.UpperLimitError ||
							i.EditStatus == ParamBase.StatusType.EXCLUSIVE_ERROR))
						.ToList());
			}
			if (list.Count > 0)
			{
				var message = "";
				foreach (ParamBase p in list)
				{
					switch (p.EditStatus)
					{
						case ParamBase.StatusType.LowerLimitError:
							message += p.Name + ": " + Properties.Resources.MsgMinLimitError + "\r\n";
							break;
						case ParamBase.StatusType.UpperLimitError:
							message += p.Name + ": " + Properties.Resources.MsgMaxLimitError + "\r\n";
							break;
					}
				}
				MessageBox.Show(message, Properties.Resources.MsgErrorTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Forwards the right-hand panel's mouse events to the base tooltip handlers.
		/// </summary>
		private void ToolTip_MouseMove(object sender, MouseEventArgs e)
		{
			this.ToolTipBase_MouseMove(sender, e);
		}

		private void ToolTip_MouseLeave(object sender, EventArgs e)
		{
			this.ToolTipBase_MouseLeave(sender, e);
		}

		/// <summary>
		/// The caption joins the selected tab text with the title kept in TextInfo.Tag; the using
		/// block disposes the dialog after it closes.
		/// </summary>
		private void TextInfo_DoubleClick(object sender, EventArgs e)
		{
			using (Dlg.DlgInfo dlg = new Dlg.DlgInfo(
				$"[{this.SelectedTabDefine.Text}] {this.TextInfo.Tag}", this.TextInfo))
			{
				dlg.ShowDialog();
			}
		}

		private void ParameterTabCtrl_ColorTabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedIndex is -1 when no tab is selected, so the info box is refreshed only for a
			// real tab.
			if (this.ParameterTabCtrl.ColorTabControl.SelectedIndex >= 0)
			{
				this.SelectedTabDefine.TabPageControl.DataGridView.SetInfo();
			}
			this.SetUpDownloadBtnText(this.ParameterTabCtrl.ColorTabControl.SelectedIndex);
		}

		/// <summary>
		/// Replaces the %s in the resource text with the tab caption; a negative index leaves the
		/// texts unchanged. Refresh makes the custom buttons redraw at once.
		/// </summary>
		private void SetUpDownloadBtnText(int tabIndex = 0)
		{
			if (tabIndex >= 0)
			{
				this.BtnUpload.Text = Properties.Resources.BtnUpload.Replace("%s", this.ParameterTabCtrl.ColorTabControl.TabPages[tabIndex].Text);
				this.BtnDownload.Text = Properties.Resources.BtnDownload.Replace("%s", this.ParameterTabCtrl.ColorTabControl.TabPages[tabIndex].Text);
				this.BtnUpload.Refresh();
				this.BtnDownload.Refresh();
			}
		}
	}
}
