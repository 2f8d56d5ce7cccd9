/*
 * Connects the serial ports to the main window's user interface. ReadAllWithProgress scans and
 * reads the controllers on a background worker inside DlgProgress. InitToolStripCtrl then fills
 * the selector and the list, and SelectSlave sets ConnectedSlave, which UpdateConnectedSlave
 * passes to the alarm window and every plug-in. A 300 ms timer polls ConnectedSlave only while it
 * is a fully read controller with a nonzero SlaveId. Every other port access goes through
 * Transact, which stops the timer and locks the ports object, and a tick that cannot take that
 * same lock at once is skipped. IsApplicationExit, set when closing starts, stops the timer, the
 * comm log and later ticks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ActController2.Calveto;
using ActController2.Ctrl;
using ActController2.Plugin;
using ActController2.Properties;
using ActController2.Serial;
using ActController2.Serial.Protocol;
using JXCController;
using static ActController2.Serial.Protocol.SerialProtocol;

namespace ActController2.Dlg
{
	/// <summary>
	/// The main window: an MDI container that owns the serial ports, polls the selected
	/// controller, lists the controllers, and hosts the alarm window and the plug-ins.
	/// </summary>
	public class DlgMain : Form, IMain
	{
		/// <summary>
		/// Watched in WndProc so IsApplicationExit is already true when the close message is
		/// handled, before OnFormClosing runs.
		/// </summary>
		private const int WM_CLOSE = 0x0010;
		/// <summary>
		/// One list row per controller ID, from 0 to 31.
		/// </summary>
		private const int MaxSlaveCount = 32;

		private readonly JxcSerialPorts ports = new JxcSerialPorts();
		/// <summary>
		/// Stands in whenever no connected controller is selected, so ConnectedSlave is never null
		/// and every member access on it is safe from null.
		/// </summary>
		private readonly JxcController offlineController = new JxcController();
		private readonly List<PluginDefine> plugins = new List<PluginDefine>();
		/// <summary>
		/// A Windows Forms timer, so each tick runs on the UI thread; that is why OnPollTimer must
		/// not wait for the ports lock.
		/// </summary>
		private readonly Timer pollTimer = new Timer { Interval = 300 };
		private readonly ColorToolStripMenuItem menuCommLog = new ColorToolStripMenuItem(Resources.MenuViewCommLog, Resources.ToolTipMenuViewCommLog);
		private readonly SlaveManageDataGridView slaveList = new SlaveManageDataGridView { Dock = DockStyle.Left, Width = 420, RowCount = MaxSlaveCount };
		private readonly ToolStrip driveBar = new ToolStrip { Visible = false };
		private readonly ToolStripComboBox comboSlave = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
		private readonly ToolStripBlinkButton btnAlarm = new ToolStripBlinkButton { Text = Resources.MenuViewAlarm };
		/// <summary>
		/// The range is 0 to StepMax-1, but WriteStepNo sends only the value's low eight bits.
		/// </summary>
		private readonly ToolStripNumericUpDown numStepNo = new ToolStripNumericUpDown { Minimum = 0, Maximum = JxcController.StepMax - 1, Enabled = true, Control = { MinimumSize = new Size(60, 24) } };
		private readonly ToolStripEllipseButton btnDrive = new ToolStripEllipseButton { Text = Resources.MenuViewDrive.Replace("&", ""), RadiusLeft = 8, RadiusRight = 8, MouseOverForeColor = SystemColors.ControlText, Control = { MinimumSize = new Size(80, 24) } };
		/// <summary>
		/// Built in the constructor because it needs this window as its owner.
		/// </summary>
		private readonly DlgAlarm dlgAlarm;
		private readonly Form commLog = new Form { Text = Resources.MenuViewCommLog.Replace("&", ""), Size = new Size(640, 360) };
		private readonly ListBox commLogList = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };
		/// <summary>
		/// Null until BuildMenu runs, so handlers that can fire earlier check it first.
		/// </summary>
		private MenuBase menu;
		/// <summary>
		/// True while the progress dialog reads the controllers, so StartTimer refuses to start the
		/// poll.
		/// </summary>
		private bool isInitialize;

		public DlgMain()
		{
			Text = Application.ProductName;
			IsMdiContainer = true;
			StartPosition = FormStartPosition.Manual;
			// The bounds and state come from what OnFormClosing saved last time.
			Bounds = Settings.Default.WindowRect;
			WindowState = Settings.Default.WindowState;
			// Set first, so nothing that runs later in the constructor reads a null
			// ConnectedSlave.
			ConnectedSlave = offlineController;

			driveBar.Items.AddRange(new ToolStripItem[] { comboSlave, btnAlarm, new ToolStripSeparator(), numStepNo, btnDrive });
			// An empty selection maps to ID 0, which SelectSlave turns into offlineController.
			comboSlave.SelectedIndexChanged += (s, e) => SelectSlave((comboSlave.SelectedItem as SlaveItem)?.Info.SlaveId ?? 0);
			btnAlarm.Click += (s, e) => ShowAlarmWindow(true);
			btnDrive.Control.Click += (s, e) => DriveStep((int)numStepNo.Value);

			slaveList.LedColorList = new[] { Color.LimeGreen, Color.Gainsboro, Color.OrangeRed, Color.Gold };
			slaveList.CreateList();
			slaveList.OnCheckAvailableSlaveId = CheckSlaveId;
			slaveList.OnClickConnect = ConnectSlave;
			slaveList.OnClickDisConnect = DisconnectSlave;
			Controls.Add(slaveList);
			Controls.Add(driveBar);

			commLog.Controls.Add(commLogList);
			// While the program runs, closing only hides the log and unchecks its menu item;
			// during exit the close goes through.
			commLog.FormClosing += (s, e) => { if (!IsApplicationExit) { e.Cancel = true; commLog.Hide(); menuCommLog.Checked = false; } };
			menuCommLog.Click += (s, e) => ShowCommLog(!commLog.Visible);

			dlgAlarm = new DlgAlarm(this, null);
			dlgAlarm.ClearAlarm += (s, e) => PulseAlarmCoil(68);
			dlgAlarm.ResetAlarm += (s, e) => PulseAlarmCoil(Mac.DevReg.SignalOut.RESET_REQ);
			dlgAlarm.VisibleChanged += (s, e) => { if (menu != null) menu.MenuViewAlarm.Checked = dlgAlarm.Visible; };

			// The plug-ins must be loaded before BuildMenu, because CreateMenuItems adds their
			// items.
			LoadPlugins();
			BuildMenu();
			pollTimer.Tick += OnPollTimer;
			// The timer is not in a components container, so it is disposed here with the form.
			Disposed += (s, e) => pollTimer.Dispose();
			// The scan waits for Shown so the modal progress dialog has a visible owner; the
			// plug-in windows are restored before it.
			Shown += (s, e) =>
			{
				foreach (var plugin in plugins)
				{
					plugin.SetWindowState();
				}
				ReadAllWithProgress(true);
			};
		}

		#region IMain

		public bool IsStopMonitorMode { get; set; }
		public Slave ConnectedSlave { get; private set; }
		public bool IsApplicationExit { get; private set; }

		/// <summary>
		/// Each IMain access is wrapped in Transact, so the poll is stopped and the ports are
		/// locked around it.
		/// </summary>
		public SerialErrorCode ReadStatus(uint slaveId, bool isOnce = false) => Transact(() => ports.ReadStatus(slaveId, isOnce));
		public SerialErrorCode ReadParameter(uint slaveId, uint wAddress, uint wLength, bool isOnce = false) => Transact(() => ports.ReadParameters(slaveId, wAddress, wLength, isOnce));
		public SerialErrorCode ReadInputStatus(uint slaveId, byte bAddress, byte bLength, bool isOnce = false) => Transact(() => ports.ReadInputDiscretes(slaveId, bAddress, bLength, isOnce));
		public SerialErrorCode ReadOutputStatus(uint slaveId, byte bAddress, byte bLength, bool isOnce = false) => Transact(() => ports.ReadCoils(slaveId, bAddress, bLength, isOnce));
		public SerialErrorCode WriteCoils(uint slaveId, byte bAddress, byte bLength, List<bool> isOns, bool isOnce = false) => Transact(() => ports.ForceMultipleCoils(slaveId, bAddress, bLength, isOns, isOnce));
		public SerialErrorCode WriteCoil(uint slaveId, byte bAddress, bool isOn, bool isOnce = false) => Transact(() => ports.WriteCoil(slaveId, bAddress, isOn, isOnce));
		public SerialCommand SendRawData(List<byte> sendData, int recvLen, int recvNgLen, bool isOnce = false) => Transact(() => ports.SendRawData(sendData, recvLen, recvNgLen, isOnce));

		public SerialErrorCode WriteParameter(uint slaveId, uint wAddress, uint wLength, List<byte> sendData, bool isOnce = false)
		{
			return Transact(() =>
			{
				var ret = ports.WriteParameters(slaveId, wAddress, wLength, sendData, isOnce);
				// The ports reload this controller's info only after a successful write.
				if (ret == SerialErrorCode.Success)
				{
					ports.ReloadCurrentSlaveInfo(slaveId);
				}
				return ret;
			});
		}

		/// <summary>The step number goes to the coils 0x10-0x17, least significant bit first.</summary>
		public SerialErrorCode WriteStepNo(uint slaveId, int stepNo, bool isOnce = false)
		{
			// Example: stepNo 5 (binary 101) gives true, false, true and five false values,
			// written to coils 0x10, 0x11, 0x12 and up to 0x17.
			return WriteCoils(slaveId, 0x10, 8, Enumerable.Range(0, 8).Select(i => ((stepNo >> i) & 1) == 1).ToList(), isOnce);
		}

		/// <summary>
		/// Scans (when asked) and reads every controller found, with a progress dialog, then
		/// selects the first one and starts the poll.
		/// </summary>
		public SerialErrorCode ReadAllWithProgress(bool isScan = false)
		{
			// Stopped before the modal work so no tick competes with the scan; StartTimer at the
			// end decides whether it runs again.
			StopTimer();
			isInitialize = true;
			SerialErrorCode ret;
			using (var dlg = new DlgProgress(Resources.MenuActionScan.Replace("&", ""), ProgressDialog_DoWork, isScan))
			{
				// Cancel means the user cancelled or the work threw, and gives IllegalStateError;
				// OK gives the work's own code.
				ret = dlg.ShowDialog(this) == DialogResult.OK ? (SerialErrorCode)dlg.Result : SerialErrorCode.IllegalStateError;
			}
			isInitialize = false;
			// During the scan the log handler is passed straight to SearchAvailablePorts; from
			// here on the ports report through it themselves.
			ports.SetGetLogEvent(AddCommLog);
			// With ConnectedSlave reset, any controller that InitToolStripCtrl selects differs
			// from it, so SelectSlave runs its full switch and restarts the poll.
			ConnectedSlave = offlineController;
			InitToolStripCtrl();
			StartTimer();
			return ret;
		}

		public JxcSerialPort SelectTargetPort(uint portNo) => ports.SelectTargetPort(portNo);

		public Slave GetSlave(uint slaveId) => ports.GetController(slaveId);

		/// <summary>Passes the selected controller to every plug-in and to the alarm window.</summary>
		public void UpdateConnectedSlave()
		{
			var slave = ConnectedSlave;
			dlgAlarm.ChangeController(slave);
			dlgAlarm.UpdateSlaveInfo(slave.SlaveId, slave.Name);
			foreach (var plugin in plugins)
			{
				plugin.UpdateConnectedSlave(slave);
				plugin.UpdateSlaveInfo(slave.SlaveId, slave.Name);
			}
			if (menu != null)
			{
				// Disconnect is offered only for a real controller, never for ID 0.
				menu.MenuOptionDisconnect.Enabled = slave.SlaveId != 0;
			}
			btnAlarm.IsBlink = ports.GetAlarmStatus(slave.SlaveId);
		}

		public bool IsPluginEditingParameters() => plugins.Any(p => p.IsEditingParameters());

		/// <summary>
		/// Rebuilds the controller selector and the controller list from the ports, selecting the
		/// same controller again, or the first one, or none.
		/// </summary>
		public void InitToolStripCtrl()
		{
			var infos = ports.GetSlaveInfo();
			// Only connected controllers with a nonzero ID go into the selector; the list below
			// also shows the others.
			var connected = infos.Where(i => i.SlaveId != 0 && i.Status == SlaveInfo.SlaveStatus.Connected).ToList();
			foreach (var info in infos.Where(i => i.SlaveId != 0))
			{
				slaveList.SetSlaveAvailable(info.SlaveId, info.IsSearch);
				if (info.Status == SlaveInfo.SlaveStatus.Connected)
				{
					slaveList.SetSlaveConnect(info.SlaveId, info.Name);
				}
				else
				{
					slaveList.SetSlaveStatus(info.SlaveId, info.Status);
				}
			}
			// Example: connected IDs 3 and 5 with ConnectedSlave 5 select 5 again; if 5 is gone, 3
			// is selected; with none connected, SelectSlave(0) runs.
			var selected = connected.Find(i => i.SlaveId == ConnectedSlave.SlaveId) ?? connected.FirstOrDefault();
			comboSlave.Items.Clear();
			comboSlave.Items.AddRange(connected.Select(i => new SlaveItem(i)).ToArray());
			if (selected != null)
			{
				comboSlave.SelectedIndex = connected.IndexOf(selected);
			}
			else
			{
				// SelectSlave(0) still refreshes the alarm window and plug-ins even when
				// offlineController is already selected.
				SelectSlave(0);
			}
		}

		public List<Slave> ReScanSlave(BackgroundWorker bw, Form parent = null, List<uint> newSearchIdList = null, JxcSerialPort.FoundControllerHandler e = null)
		{
			// Runs on the BackgroundWorker's thread, so the selector is rebuilt through
			// BeginInvoke rather than directly.
			ports.ClearPorts(parent);
			ports.SearchAvailablePorts(bw, newSearchIdList, AddCommLog, e);
			BeginInvoke(new MethodInvoker(InitToolStripCtrl));
			// A null controller list becomes a list holding only offlineController.
			return ports.GetControllers() ?? new List<Slave> { offlineController };
		}

		public int GetCurrentScanNum() => ports.GetCurrentScanNum();

		#endregion

		/// <summary>
		/// Every transaction stops the poll and starts it again afterwards, so the two never share
		/// the line.
		/// </summary>
		private T Transact<T>(Func<T> transaction)
		{
			// From another thread the stop and start are only posted to the UI thread, so the lock
			// is what keeps a tick away from the ports meanwhile.
			StopTimer();
			T ret;
			lock (ports)
			{
				ret = transaction();
			}
			StartTimer();
			return ret;
		}

		private void StartTimer()
		{
			// The timer may only be started on the UI thread; from another thread this call posts
			// itself there and checks the conditions then.
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(StartTimer));
			}
			else if (!IsApplicationExit && !isInitialize && ConnectedSlave.SlaveId != 0 && ConnectedSlave.IsEepInitDone)
			{
				pollTimer.Start();
			}
		}

		private void StopTimer()
		{
			if (InvokeRequired)
			{
				// From another thread the stop is posted and runs later on the UI thread.
				BeginInvoke(new MethodInvoker(pollTimer.Stop));
			}
			else
			{
				pollTimer.Stop();
			}
		}

		/// <summary>
		/// The 300 ms poll: status, inputs, coils and, while in alarm, the alarm tables; then the
		/// alarm window and every plug-in get the new image.
		/// </summary>
		private void OnPollTimer(object sender, EventArgs e)
		{
			var slaveId = ConnectedSlave.SlaveId;
			// TryEnter fails while a transaction holds the ports; the tick then returns at once
			// instead of blocking the UI, and the next one tries 300 ms later.
			if (IsApplicationExit || IsStopMonitorMode || slaveId == 0 || !System.Threading.Monitor.TryEnter(ports))
			{
				return;
			}
			// Each read runs only if all earlier ones succeeded, so ret holds the first failure.
			var ret = ports.ReadStatus(slaveId, true);
			if (ret == SerialErrorCode.Success)
			{
				ret = ports.ReadInputDiscretes(slaveId, 0x00, 0x60, true);
			}
			if (ret == SerialErrorCode.Success)
			{
				ret = ports.ReadCoils(slaveId, 0x00, 0x60, true);
			}
			// The alarm range is read only while ConnectedSlave reports an alarm.
			if (ret == SerialErrorCode.Success && ConnectedSlave.IsAlarm)
			{
				ret = ports.ReadParameters(slaveId, 0x0380, 0x0040, true);
			}
			// Released before the UI updates, so the lock covers only the serial traffic.
			System.Threading.Monitor.Exit(ports);
			// Any failed read in this tick marks the controller as not responding.
			slaveList.SetSlaveStatus(slaveId, ret == SerialErrorCode.Success ? SlaveInfo.SlaveStatus.Connected : SlaveInfo.SlaveStatus.NoResponse);
			btnAlarm.IsBlink = ports.GetAlarmStatus(slaveId);
			dlgAlarm.UpdateIoStatus(ConnectedSlave);
			foreach (var plugin in plugins)
			{
				plugin.UpdateIoStatus(ConnectedSlave);
			}
		}

		private void ProgressDialog_DoWork(object sender, DoWorkEventArgs e)
		{
			var bw = (BackgroundWorker)sender;
			// IsScan comes from the argument that DlgProgress passes to RunWorkerAsync.
			if (((DlgProgress.ProgressThreadArgument)e.Argument).IsScan)
			{
				ports.ClearPorts();
				ports.SearchAvailablePorts(bw, null, AddCommLog);
			}
			// With no connected controller the loop never runs, and the dialog closes with OK but
			// this code.
			var ret = SerialErrorCode.IllegalArgumentError;
			foreach (var info in ports.GetSlaveInfo().Where(i => i.SlaveId != 0 && i.Status == SlaveInfo.SlaveStatus.Connected).ToList())
			{
				ret = ReadInit(info.SlaveId);
				// The first failure or a cancel stops the loop, and the later controllers stay
				// unread.
				if (ret != SerialErrorCode.Success || bw.CancellationPending)
				{
					break;
				}
			}
			e.Result = ret;
		}

		/// <summary>
		/// Reads a controller's whole image (status, signals, parameters, alarms, steps, product
		/// mode) and marks it read.
		/// </summary>
		private SerialErrorCode ReadInit(uint slaveId)
		{
			// Example: if ReadCoils fails, the four parameter reads are skipped, ret keeps that
			// error and the controller is not marked done.
			var ret = ports.ReadStatus(slaveId, false);
			var reads = new Func<SerialErrorCode>[]
			{
				() => ports.ReadInputDiscretes(slaveId, 0x00, 0x60, false),
				() => ports.ReadCoils(slaveId, 0x00, 0x60, false),
				() => ports.ReadParameters(slaveId, 0x0000, 0x0180, false),
				() => ports.ReadParameters(slaveId, 0x0380, 0x0040, false),
				() => ports.ReadParameters(slaveId, 0x0400, 0x0400, false),
				() => ports.ReadParameters(slaveId, 0x9011, 0x0002, false),
			};
			foreach (var read in reads)
			{
				if (ret == SerialErrorCode.Success)
				{
					ret = read();
				}
			}
			if (ret == SerialErrorCode.Success)
			{
				ports.SetControllerInitDone(slaveId);
			}
			return ret;
		}

		private void SelectSlave(uint slaveId)
		{
			// An unknown ID or 0 falls back to offlineController.
			var controller = ports.GetController(slaveId) ?? offlineController;
			// Compares object identity: reselecting the same controller does nothing, except for
			// ID 0 below.
			if (controller != ConnectedSlave)
			{
				StopTimer();
				ConnectedSlave = controller;
				UpdateConnectedSlave();
				StartTimer();
			}
			else if (slaveId == 0)
			{
				// Lets a rebuild that finds no controller still push the offline state to the
				// windows.
				UpdateConnectedSlave();
			}
		}

		#region Controller list

		private SerialErrorCode CheckSlaveId(uint slaveId, bool isCheck)
		{
			// The search flag is changed only for a known ID, but the list row always is, and the
			// result is always Success.
			var info = ports.GetSlaveInfo().Find(i => i.SlaveId == slaveId);
			if (info != null)
			{
				info.IsSearch = isCheck;
			}
			slaveList.SetSlaveAvailable(slaveId, isCheck);
			return SerialErrorCode.Success;
		}

		/// <summary>Looks for one controller at each baud rate to search, and reads it when found.</summary>
		private SerialErrorCode ConnectSlave(uint slaveId)
		{
			// Runs on the UI thread with no progress dialog, trying the baud rates in list order
			// until one finds the controller.
			StopTimer();
			// An empty baud list returns this code; otherwise ret holds the last baud rate's
			// result.
			var ret = SerialErrorCode.PortNotAvail;
			foreach (var baud in ports.SearchBaudrateList)
			{
				ret = ports.FindController(slaveId, baud, ports.GetSlaveInfo());
				if (ret == SerialErrorCode.Success)
				{
					ret = ReadInit(slaveId);
					break;
				}
			}
			// Rebuilt even on failure, and the failed row is marked afterwards so the rebuild
			// cannot overwrite it.
			InitToolStripCtrl();
			if (ret != SerialErrorCode.Success)
			{
				slaveList.SetSlaveNoResponse(slaveId);
			}
			StartTimer();
			return ret;
		}

		private SerialErrorCode DisconnectSlave(uint slaveId)
		{
			// An unknown ID returns before the timer is touched.
			var controller = ports.GetController(slaveId);
			if (controller == null)
			{
				return SerialErrorCode.IllegalArgumentError;
			}
			StopTimer();
			ports.RemoveController(controller, this);
			// If the removed controller was selected, the rebuild picks another connected one or
			// falls back to offline.
			InitToolStripCtrl();
			StartTimer();
			return SerialErrorCode.Success;
		}

		/// <summary>An entry of the controller selector.</summary>
		private class SlaveItem
		{
			public SlaveInfo Info { get; }
			public SlaveItem(SlaveInfo info) { Info = info; }
			public override string ToString() => Info.Description;
		}

		#endregion

		#region Plug-ins and menus

		/// <summary>
		/// Creates every public plug-in class of every assembly in the plug-in folder beside the
		/// program; one that needs a newer program, or that an earlier one refuses, is skipped.
		/// </summary>
		private void LoadPlugins()
		{
			// The folder lies beside the program; without it no plug-in is loaded.
			var folder = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Mac.DefineNames.PluginFolderName);
			if (!Directory.Exists(folder))
			{
				return;
			}
			var version = Assembly.GetExecutingAssembly().GetName().Version;
			// Example: version 2.5 gives 2.05 and version 2.15 gives 2.15, compared with
			// AvailableMinVersion.
			var programVersion = version.Major + version.Minor / 100.0;
			// Sorted by path, so the load order and which plug-ins check a new one stay the same
			// on each start.
			foreach (var file in Directory.GetFiles(folder, "*.dll").OrderBy(f => f))
			{
				Type[] types;
				try
				{
					// A file that fails to load or list its types is skipped without a message.
					types = Assembly.LoadFrom(file).GetExportedTypes();
				}
				catch (Exception)
				{
					continue;
				}
				foreach (var type in types.Where(t => t.IsSubclassOf(typeof(PluginDefine)) && !t.IsAbstract))
				{
					// Each plug-in type is constructed with this window as its IMain argument.
					var plugin = (PluginDefine)Activator.CreateInstance(type, (IMain)this);
					// Each plug-in already loaded checks the new one; the first accepted plug-in
					// passes automatically because All is true on an empty list.
					if (plugin.AvailableMinVersion <= programVersion && plugins.All(p => p.CheckPluginNecessaryFiles(plugin, folder, file)))
					{
						plugins.Add(plugin);
					}
				}
			}
		}

		/// <summary>
		/// Makes the menu with the plug-ins' items for the current user level and joins each item
		/// to its job.
		/// </summary>
		private void BuildMenu()
		{
			menu = new MenuBase(menuCommLog) { Renderer = new ToolStripProfessionalRenderer(new ToolStripCustomMenuColorTable()) };
			menu.CreateMenuItems(plugins);
			menu.MenuFileAlarm.Click += (s, e) => dlgAlarm.SaveFile();
			menu.MenuFileBackup.Click += (s, e) => SaveBackup();
			menu.MenuFileCapture.Click += (s, e) => CaptureWindow();
			menu.MenuFilePrintWindow.Click += (s, e) => PrintWindow();
			menu.MenuFileExit.Click += (s, e) => Close();
			menu.MenuViewAlarm.Click += (s, e) => ShowAlarmWindow(!dlgAlarm.Visible);
			// One assignment toggles the bar and sets the check mark to match.
			menu.MenuViewDrive.Click += (s, e) => menu.MenuViewDrive.Checked = driveBar.Visible = !driveBar.Visible;
			menu.MenuOptionScan.Click += (s, e) => ReadAllWithProgress(true);
			menu.MenuOptionDisconnect.Click += (s, e) => DisconnectSlave(ConnectedSlave.SlaveId);
			// Off until UpdateConnectedSlave enables it for a real controller.
			menu.MenuOptionDisconnect.Enabled = false;
			menu.MenuOptionSetup.Click += (s, e) => ShowSetup();
			menu.MenuWindowCascade.Click += (s, e) => LayoutMdi(MdiLayout.Cascade);
			menu.MenuWindowTileVertical.Click += (s, e) => LayoutMdi(MdiLayout.TileVertical);
			menu.MenuWindowAllClose.Click += (s, e) => CloseAllWindows();
			menu.MenuHelpVersion.Click += (s, e) => ShowVersion();
			menu.MenuHelpPassword.Click += (s, e) => ChangeUser();
			menu.MenuShowHelp.Click += (s, e) => new DlgHelp().ShowDialog(this);
			Controls.Add(menu);
			MainMenuStrip = menu;
			ShowToolTips();
		}

		/// <summary>Takes every plug-in's items out of the menu and adds those of the current user level again.</summary>
		private void RebuildPluginMenus()
		{
			// Collects the items of every plug-in menu list, whatever the user level.
			var infos = plugins.SelectMany(p => p.MenuFileSaveInfos.Concat(p.MenuFileLoadInfos).Concat(p.MenuFilePrintInfos).Concat(p.MenuViewInfos)
				.Concat(p.MenuActionInfos).Concat(p.MenuExtendInfos).Concat(p.MenuTopInfos));
			// Only items that sit on a menu are removed; missing items are skipped.
			foreach (var item in infos.Select(i => i.MenuItem).Where(i => i?.Owner != null))
			{
				item.Owner.Items.Remove(item);
			}
			menu.CreateMenuItems(plugins);
		}

		private void ShowToolTips()
		{
			menu.ShowItemToolTips = Setup.IsShowToolTipHint;
			slaveList.VisibleToolTip = Setup.IsShowToolTipHint;
		}

		private void ShowAlarmWindow(bool visible)
		{
			if (visible)
			{
				dlgAlarm.Show();
				dlgAlarm.BringToFront();
			}
			else
			{
				dlgAlarm.Hide();
			}
		}

		private void ShowCommLog(bool visible)
		{
			commLog.Visible = visible;
			menuCommLog.Checked = visible;
		}

		/// <summary>Called from the serial code, on whichever thread talks to the port.</summary>
		private void AddCommLog(Event eventData)
		{
			// Checked on the calling thread, so nothing is posted while the log is hidden or the
			// program is closing.
			if (!commLog.Visible || IsApplicationExit)
			{
				return;
			}
			// Posted to the log window's thread without waiting, so the serial thread is never
			// blocked.
			commLog.BeginInvoke(new MethodInvoker(() =>
			{
				commLogList.Items.Add($"{eventData.Date}  {eventData.Function}  {eventData.Data}");
				// Scrolls so the newest line stays in view.
				commLogList.TopIndex = commLogList.Items.Count - 1;
			}));
		}

		private void CloseAllWindows()
		{
			foreach (var plugin in plugins)
			{
				plugin.VisiblePluginDialog(false);
			}
			ShowAlarmWindow(false);
		}

		#endregion

		#region Menu jobs

		/// <summary>Pulses the alarm window's coil (68 clear, 69 reset) and reads the alarm tables again.</summary>
		private void PulseAlarmCoil(byte coil)
		{
			var slaveId = ConnectedSlave.SlaveId;
			// The coil is switched on and then off; the off write and the re-read follow only if
			// the earlier writes succeed.
			var ret = WriteCoil(slaveId, coil, true, false);
			if (ret == SerialErrorCode.Success)
			{
				ret = WriteCoil(slaveId, coil, false, false);
			}
			if (ret == SerialErrorCode.Success)
			{
				// Reads the alarm range again so the alarm window shows the result of the pulse at
				// once.
				ReadParameter(slaveId, 0x0380, 0x0040, true);
				dlgAlarm.UpdateIoStatus(ConnectedSlave);
			}
		}

		private void DriveStep(int stepNo)
		{
			var slaveId = ConnectedSlave.SlaveId;
			// The move request is cleared first and switched on only after the step number is
			// written; each write stops at the first failure.
			var ret = WriteCoil(slaveId, Mac.DevReg.SignalOut.TARGET_MOVE_REQ, false, false);
			if (ret == SerialErrorCode.Success)
			{
				ret = WriteStepNo(slaveId, stepNo, false);
			}
			if (ret == SerialErrorCode.Success)
			{
				WriteCoil(slaveId, Mac.DevReg.SignalOut.TARGET_MOVE_REQ, true, false);
			}
		}

		/// <summary>Saves the selected controller's parameters and steps to a backup file.</summary>
		private void SaveBackup()
		{
			// Only a JxcController with a nonzero ID is saved; offline, nothing happens.
			if (!(ConnectedSlave is JxcController controller) || controller.SlaveId == 0)
			{
				return;
			}
			using (var dialog = new SaveFileDialog { Filter = "Backup File(*.bkp)|*.bkp", Title = Resources.FileSaveTitle, RestoreDirectory = true })
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					new JxcBackupFile().Write(dialog.FileName, controller);
				}
			}
		}

		/// <summary>What the screen shows of the active window's client area.</summary>
		private Bitmap GetActiveWindowImage()
		{
			Form form = ActiveMdiChild ?? this;
			// Clipped to the screen that holds the form, so parts off that screen are left out.
			var area = Rectangle.Intersect(form.RectangleToScreen(form.ClientRectangle), Screen.FromControl(form).Bounds);
			var image = new Bitmap(area.Width, area.Height);
			using (var g = Graphics.FromImage(image))
			{
				// Copies screen pixels, so any window lying on top appears in the image.
				g.CopyFromScreen(area.Location, Point.Empty, area.Size);
			}
			return image;
		}

		/// <summary>Saves the active window as a bitmap file.</summary>
		private void CaptureWindow()
		{
			using (var image = GetActiveWindowImage())
			using (var dialog = new SaveFileDialog { Filter = "Bitmap File(*.bmp)|*.bmp", Title = Resources.FileSaveTitle, RestoreDirectory = true })
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					image.Save(dialog.FileName, ImageFormat.Bmp);
				}
			}
		}

		/// <summary>Prints the active window, scaled into the page's margins, through a preview.</summary>
		private void PrintWindow()
		{
			using (var image = GetActiveWindowImage())
			using (var document = new PrintDocument())
			using (var preview = new SelectedWindowPrintPreviewDialog { Document = document })
			{
				document.PrintPage += (s, e) =>
				{
					var bounds = e.MarginBounds;
					// Scale never exceeds 1; example: a 1600x900 image in 650x1000 margins scales
					// by 0.406 to about 650x366.
					var scale = Math.Min(1f, Math.Min((float)bounds.Width / image.Width, (float)bounds.Height / image.Height));
					e.Graphics.DrawImage(image, bounds.X, bounds.Y, image.Width * scale, image.Height * scale);
				};
				preview.ShowDialog(this);
			}
		}

		/// <summary>
		/// The settings the program keeps: unit, tool tips, up/download messages and, through the
		/// communication setup, the port and the baud rates to search.
		/// </summary>
		private void ShowSetup()
		{
			using (var dialog = new Form { Text = Resources.MenuOptionSetup.Replace("&", ""), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MaximizeBox = false, MinimizeBox = false, ClientSize = new Size(300, 170) })
			{
				var checkInch = new CheckBox { Text = Resources.SetupInch, Checked = Unit.IsInch, Location = new Point(12, 12), AutoSize = true };
				var checkHint = new CheckBox { Text = Resources.SetupToolTipHint, Checked = Setup.IsShowToolTipHint, Location = new Point(12, 40), AutoSize = true };
				var checkMessage = new CheckBox { Text = Resources.SetupUpDownloadMessage, Checked = Setup.IsShowUpDownloadMessage, Location = new Point(12, 68), AutoSize = true };
				var buttonComm = new Button { Text = Resources.SetupComm, Location = new Point(12, 100), Size = new Size(150, 26) };
				buttonComm.Click += (s, e) =>
				{
					// The poll stops before the communication dialog; ReadAllWithProgress decides
					// whether it starts again.
					StopTimer();
					DialogResult result;
					using (var comm = new DlgCommSetup(ports))
					{
						result = comm.ShowDialog(dialog);
					}
					ports.InitSearchBaudrateList();
					// OK has searched the ports; after Cancel they are closed and searched here.
					ReadAllWithProgress(result != DialogResult.OK);
				};
				var buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(128, 136), Size = new Size(80, 26) };
				var buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(212, 136), Size = new Size(80, 26) };
				dialog.Controls.AddRange(new Control[] { checkInch, checkHint, checkMessage, buttonComm, buttonOk, buttonCancel });
				dialog.AcceptButton = buttonOk;
				dialog.CancelButton = buttonCancel;
				// Only the three check boxes wait for OK; the communication setup has already
				// taken effect.
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					Unit.IsInch = checkInch.Checked;
					Setup.IsShowToolTipHint = checkHint.Checked;
					Setup.IsShowUpDownloadMessage = checkMessage.Checked;
					ShowToolTips();
					foreach (var plugin in plugins)
					{
						plugin.UpdateSetup();
						plugin.UpdateVisibleToolTip();
					}
				}
			}
		}

		private void ShowVersion()
		{
			// Example: ControllerVersion 123 is shown as 1.23; offline, a text is shown instead.
			var firmware = ConnectedSlave.SlaveId != 0 ? (ConnectedSlave.Status.ControllerVersion / 100.0).ToString("0.00") : Resources.OfflineText;
			using (var dialog = new DlgVersion(firmware, plugins.Select(p => p.Name + "  " + p.Version)))
			{
				dialog.ShowDialog(this);
			}
		}

		/// <summary>Chooses the user level, then rebuilds the plug-in menus for it.</summary>
		private void ChangeUser()
		{
			using (var dialog = new Form { Text = Resources.MenuHelpPassword.Replace("&", ""), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MaximizeBox = false, MinimizeBox = false, ClientSize = new Size(260, 80) })
			{
				var combo = new System.Windows.Forms.ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 12), Width = 236, DataSource = Protect.ComboDataSource, DisplayMember = "Text", ValueMember = "User" };
				var buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(168, 44), Size = new Size(80, 26) };
				dialog.Controls.AddRange(new Control[] { combo, buttonOk });
				dialog.AcceptButton = buttonOk;
				// Set in Load, once the data-bound combo is on a loaded form, so the current user
				// shows as selected.
				dialog.Load += (s, e) => combo.SelectedValue = Protect.User;
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					// Plug-ins are told first, then the menus are rebuilt for the new user.
					Protect.User = (Protect.UserType)combo.SelectedValue;
					foreach (var plugin in plugins)
					{
						plugin.UpdateUser();
					}
					RebuildPluginMenus();
				}
			}
		}

		#endregion

		#region Exit

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_CLOSE)
			{
				// Set before the base handles the message, so every close handler sees it.
				IsApplicationExit = true;
			}
			base.WndProc(ref m);
		}

		/// <summary>
		/// Leaves a controller under PC control in monitor mode, saves every plug-in's and the
		/// program's settings and closes the ports.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Also set here, so a close that does not arrive as WM_CLOSE still stops ticks and
			// logging.
			IsApplicationExit = true;
			pollTimer.Stop();
			foreach (var plugin in plugins)
			{
				plugin.SaveIniFile();
			}
			ports.ClearPorts(this);
			// With IsApplicationExit true, the log's FormClosing handler lets it really close.
			commLog.Close();
			// A minimized window is saved as normal, so the next start is not minimized.
			Settings.Default.WindowState = WindowState == FormWindowState.Minimized ? FormWindowState.Normal : WindowState;
			// When the window is maximized, RestoreBounds keeps its normal-size rectangle for next
			// time.
			Settings.Default.WindowRect = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
			Settings.Default.Save();
			base.OnFormClosing(e);
		}

		#endregion
	}
}
