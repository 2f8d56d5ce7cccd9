/*
 * Finds the COM ports on the PC, scans them for controllers over a configured set of slave IDs and
 * baud rates, and then sends commands through the one port it has selected. Enumeration queries
 * WMI for serial devices. Each scan reorders the devices by preferred name and by the last-used
 * port number, then opens each one and searches it; only ports where controllers answered are kept
 * in SerialPorts. The selected port is held in connectedPort, and most public I/O methods forward
 * to it, opening it first if it is closed. Enumerating closes and forgets every earlier port, so
 * port objects from a previous scan must not be reused. The file also defines SlaveInfo, the
 * per-slave record the scan results are shown with.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using ActController2.Properties;
using ActController2.Serial.Protocol;
using static ActController2.Serial.Protocol.SerialProtocol;
using JXCController;
using ActController2.Serial;
using Mac;

namespace ActController2.Serial
{
    /// <summary>
    /// Keeps the scanned ports and the selected one. connectedPort stays null until
    /// SelectTargetPort finds a port, and each forwarding method checks it before using it.
    /// </summary>
    public class JxcSerialPorts
    {
        #region 定義

        // ボーレート変更設定一覧
        private readonly List<UInt32> baudRateDefine = new List<UInt32>() { 9600, 19200, 38400, 57600, 115200, 230400 };
        /// <summary>
        /// Sets the controller capacity of each enumerated port and the length of the default
        /// SlaveInfo list returned when no port is selected.
        /// </summary>
        private readonly int maxSlaveCount = 32;
        #endregion

        #region メンバー
        // ボーレート検索一覧
        public List<UInt32> SearchBaudrateList { get; set; } = null;

        // スレーブ検索IDを格納するリスト
        public List<UInt32> SearchSlaveIdList { get; set; } = null;

        // 読める通信ポートのリスト
        public List<JxcSerialPort> SerialPorts;
        // 選択された通信ポート
        private JxcSerialPort connectedPort;

        #endregion

        #region コンストラクタ
        public JxcSerialPorts()
        {
            // メンバーの初期化
            SerialPorts = new List<JxcSerialPort>(255);
            // The baud list is read from settings only here and in InitSearchBaudrateList.
            // SearchAvailablePorts calls that method again, so settings changed in between are
            // picked up on the next scan.
            InitSearchBaudrateList();
        }

        #endregion

        public List<Slave> GetCurrentControllers()
        {
            // Returns an empty list when no port is selected, whereas GetControllers returns null
            // in the same case.
            return connectedPort?.Controllers ?? new List<Slave>();
        }

        public void InitSearchBaudrateList()
        {
            SearchBaudrateList = GetSearchBaudRateListFromSettings();
        }

        public void RefreshCurrentPort()
        {
            // A null port counts as closed, so the buffers are flushed only on an open, selected
            // port.
            if(connectedPort?.IsOpen ?? false)
            {
                    connectedPort?.DiscardInBuffer();
                    connectedPort?.DiscardOutBuffer();
            }
        }

        public uint GetCurrentPortNo()
        {
            // 0 means no port is selected. It is also the number of the placeholder entry and of
            // devices whose name holds no COM number.
            return connectedPort?.PortNo ?? 0;
        }

        /// <summary>
        /// Encodes a list of rates into the settings mask. It walks the defined rates from highest
        /// to lowest, shifting left each step and adding 1 when the rate is present, so 9600 ends
        /// in bit 0. For example, {9600, 115200} gives 0,1,2,4,8,17, which is 17. Rates outside
        /// baudRateDefine are ignored, and the inner break makes a duplicate count once.
        /// </summary>
        public UInt32 GetSearchBaudRateSettingFromsList(List<UInt32> baudList)
        {
            UInt32 setting = 0;
            List<UInt32> reverseBaudRateDefine = new List<uint>(baudRateDefine);
            reverseBaudRateDefine.Reverse();

            foreach (UInt32 defined in reverseBaudRateDefine)
            {
                setting <<= 1;
                foreach (UInt32 target in baudList)
                {
                    if (defined == target)
                    {
                        setting += 1;
                        break;
                    }
                }
            }
            return setting;
        }

        /// <summary>
        /// Decodes the mask low bit first, and the index follows the bit position. For example, 17
        /// yields [9600, 115200]. A mask of 0 gives an empty list, which makes every scan count 0.
        /// </summary>
        private List<UInt32> GetSearchBaudRateListFromSettings()
        {
            List<UInt32> baudList = new List<UInt32>(baudRateDefine.Count);
            UInt32 setting = Properties.Settings.Default.CheckBaudrate;
            int index = 0;
            while (setting > 0)
            {
                if ((setting & 1) == 1)
                {
                    baudList.Add(baudRateDefine[index]);
                }
                setting >>= 1;
                index++;
            }
            return baudList;
        }

        /// <summary>
        /// After a search, SerialPorts holds only ports with controllers, in scan order, so this
        /// selects the first of them. With an empty list it returns null and leaves connectedPort
        /// unchanged.
        /// </summary>
        private JxcSerialPort SelectTargetPort()
        {
            if (SerialPorts?.Count > 0)
            {
                return SelectTargetPort(SerialPorts?[0]?.PortNo ?? 0);
            }
            return null;
        }

        /// <summary>
        /// When no port has the given number, connectedPort keeps its previous value and that value
        /// is returned, so the result may be a different port or null.
        /// </summary>
        public JxcSerialPort SelectTargetPort(uint portNo)
        {
            foreach(var port in SerialPorts)
            {
                if (port.PortNo == portNo)
                {
                    connectedPort = port;
                    break;
                }
            }
            return connectedPort;
        }

        /// <summary> 選択しているポートから読み込んだコントローラリストを取得
        /// </summary>
        /// <returns>コントローラリスト</returns>
        public List<Slave> GetControllers()
        {
            // Unlike GetCurrentControllers, this returns null when no port is selected.
            List<Slave> tmpControllers = null;
            if (connectedPort != null)
            {
                tmpControllers = connectedPort.Controllers;
            }
            return tmpControllers;
        }

        /// <summary>
        /// 選択しているポートから読み込んだコントローラリストからスレーブIDが一致するコントローラを取得
        /// </summary>
        /// <returns>コントローラ</returns>
        public Slave GetController(uint slaveId)
        {
            Slave getController = null;
            if (connectedPort != null)
            {
                getController = connectedPort.GetController(slaveId);
            }
            return getController;
        }

        /// <summary>
        /// 選択しているポートから読み込んだスレーブ情報リストを取得
        /// </summary>
        /// <returns>スレーブ情報リスト</returns>
        public List<SlaveInfo> GetSlaveInfo()
        {
            return GetSlaveInfo(connectedPort);
        }

        public List<UInt32> GetSearchSlaveIdList()
        {
            return connectedPort?.GetSearchSlaveIdList() ?? new List<uint>();
        }
        public SerialErrorCode ReloadCurrentSlaveInfo(uint slaveId)
        {
            // Both overloads return PortNotAvail when no port is selected.
            return connectedPort?.ReloadCurrentSlaveInfo(slaveId) ?? SerialErrorCode.PortNotAvail;
        }
        public SerialErrorCode ReloadCurrentSlaveInfo(Slave controller)
        {
            return connectedPort?.ReloadCurrentSlaveInfo(controller) ?? SerialErrorCode.PortNotAvail;
        }

        /// <summary>
        /// ポートから読み込んだスレーブリストを取得
        /// </summary>
        /// <returns>スレーブリスト</returns>
        public List<SlaveInfo> GetSlaveInfo(JxcSerialPort port)
        {
            // With no port, this returns a new default list of maxSlaveCount entries built by
            // JxcSerialPort.GetInitSlaveInfo.
            return port?.SlaveInfos ?? JxcSerialPort.GetInitSlaveInfo(maxSlaveCount);
        }

        /// <summary>
        /// Closes every listed port and drops the selection. It leaves the list itself for
        /// ClearPorts to empty.
        /// </summary>
        private void ReleasePorts()
        {
            foreach (JxcSerialPort port in SerialPorts)
            {
                port?.ClosePort();
            }
            connectedPort = null;
        }

        /// <summary>
        /// Rebuilds SerialPorts from enumeration without opening or scanning anything. If nothing
        /// is found, a single placeholder with PortNo 0 and the not-available text is added, so
        /// callers always get at least one entry.
        /// </summary>
        public List<JxcSerialPort> GetAvailablePorts()
        {
            List<JxcSerialPort> devicelist = GetAvailableDeviceList();
            // 検索したすべてのポート情報をクリア
            SerialPorts.Clear();
            foreach (JxcSerialPort jxcDev in devicelist)
            {
                SerialPorts.Add(jxcDev);
            }
            if (SerialPorts.Count == 0)
            {
                SerialPorts.Add(new JxcSerialPort(1) { PortNo = 0, DeviceName = Resources.PortNotAvaible });
            }

            return SerialPorts;
        }

        /// <summary>
        /// Gives the progress maximum for a scan: the ID count times the baud count, times the
        /// number of ports. Enumerating here closes and clears the current ports as a side effect.
        /// </summary>
        public int GetCurrentScanNum()
        {
            List<JxcSerialPort> portlist = GetAvailableDeviceList();
            return GetIdBaudListCount(portlist, null) * portlist.Count;
        }

        /// <summary>
        /// The ID count comes from the override list when one is given, else from the first port's
        /// own search list. For example, 32 IDs and 2 baud rates give 64 probes per port. With no
        /// ports and no override, the count is 0.
        /// </summary>
        private int GetIdBaudListCount(List<JxcSerialPort> portlist, List<UInt32> newSearchIdList)
        {
            int searchIdCount = 0;
            if (newSearchIdList != null)
            {
                searchIdCount = newSearchIdList.Count;
            }
            else if (portlist.Count > 0)
            {
                searchIdCount = portlist[0].GetSearchSlaveIdList().Count;
            }
            return searchIdCount * SearchBaudrateList.Count;
        }

        /// <summary>
        /// Reloads the baud mask, enumerates and orders the devices, then opens and searches each
        /// port in turn. Ports that found controllers are collected. Without a found-controller
        /// handler, the scan stops at the first such port and saves its number as COMPort, so
        /// SortAvailableDeviceList puts it first next time; with a handler, every port is scanned.
        /// Returns the code from the last port handled, or returns at once on cancellation without
        /// selecting a port.
        /// </summary>
        public SerialErrorCode SearchAvailablePorts(BackgroundWorker bw = null, List<UInt32> newSearchIdList = null, GetLogCallback callback = null, JxcSerialPort.FoundControllerHandler e = null)
        {
            SerialErrorCode errorCode = SerialErrorCode.PortNotAvail;
            InitSearchBaudrateList();
            List<JxcSerialPort> devicelist = GetAvailableDeviceList();
            SortAvailableDeviceList(devicelist, (uint)Properties.Settings.Default.COMPort);
            // 検索したすべてのポート情報をクリア
            SerialPorts.Clear();
            int scanNum = GetIdBaudListCount(devicelist, newSearchIdList);
            for (int i = 0; i < devicelist.Count; i++)
            {
                // Progress advances by scanNum per port. For example, with 3 ports of 64 probes
                // each, the third port starts at 128 out of 192.
                bw?.ReportProgress(i * scanNum, scanNum * devicelist.Count);
                SetCallbackEvent(devicelist[i], callback, e);
                if (devicelist[i]?.IsOpen == false)
                {
                    errorCode = devicelist[i]?.OpenPort()?? SerialErrorCode.PortNotAvail;
                }
                if (errorCode == SerialErrorCode.Success)
                {
                    SearchControllers(devicelist[i], newSearchIdList, bw, i, devicelist.Count);
                    if (devicelist[i].ControllerCount > 0)
                    {
                        // JXC制御機器との接続ができた場合、ポート情報をリストに格納する。
                        SerialPorts.Add(devicelist[i]);
                    }
                    // Ports are added in order and the loop stops at the first one found, so
                    // SerialPorts[0] is the port just scanned.
                    if (e == null && devicelist[i].Controllers.Count > 0)
                    {
                        // 見つかったポート番号を、見つかったポートから最初のポートをポート番号に保存
                        Properties.Settings.Default.COMPort = (int)SerialPorts[0].PortNo;
                        Properties.Settings.Default.Save();
                        break;
                    }
                }
                // A port without controllers is closed and marked as timed out, so only ports with
                // controllers stay open.
                if (devicelist[i].ControllerCount == 0)
                {
                    errorCode = SerialErrorCode.ReplyTimeoutError;
                    devicelist[i].ClosePort();
                }
                if (bw?.CancellationPending == true)
                {
                    return errorCode;
                }
            }

            // Reports completion: the value equals the maximum.
            bw?.ReportProgress(devicelist.Count * scanNum, scanNum*devicelist.Count);
            System.Threading.Thread.Sleep(200);
            // ClearPorts already nulled connectedPort during enumeration, so if no port found
            // controllers the selection stays null.
            SelectTargetPort();
            return errorCode;
        }

        /// <summary>
        /// Handlers are attached with +=. Enumeration creates new port objects each time, so every
        /// scan subscribes on fresh ports.
        /// </summary>
        private void SetCallbackEvent(JxcSerialPort port, GetLogCallback callback, JxcSerialPort.FoundControllerHandler e)
        {
            if (callback != null)
            {
                port.SetGetLogEvent(callback);
            }
            if (e != null)
            {
                port.FoundControllerEvent += e.Invoke;
            }
        }

        /// <summary>
        /// Uses the port's own ID list unless an override is given. The baud list is the shared
        /// SearchBaudrateList, the same for every port.
        /// </summary>
        public SerialErrorCode SearchControllers(JxcSerialPort port, List<uint> newSearchIdList = null, BackgroundWorker bw = null, int portIndex=0, int portCount=0)
        {
            List<uint> searchIdlist = port.GetSearchSlaveIdList();
            List<uint> searchBaudlist = SearchBaudrateList;
            if (newSearchIdList != null)
            {
                searchIdlist = newSearchIdList;
            }
            return port.SearchControllers(searchIdlist, searchBaudlist, bw, portIndex, portCount);
        }

        /// <summary>
        /// Controllers are released first, while their ports are still open for the safe exit
        /// writes; then the ports are closed and the list is emptied.
        /// </summary>
        public void ClearPorts(Form parent=null)
        {
            ReleaseControllers(parent);
            ReleasePorts();
            SerialPorts.Clear();
        }
        /// <summary>
        /// Runs RemoveController for each controller of every listed port, then clears each port's
        /// controller list.
        /// </summary>
        private void ReleaseControllers(Form parent)
        {
            foreach (JxcSerialPort port in SerialPorts)
            {
                // Backwards, because RemoveController takes each controller out of this list.
                for (int i = port.Controllers.Count - 1; i >= 0; i--)
                {
                    RemoveController(port.Controllers[i],parent);
                }
                port.ClearControllers();
            }
        }

        /// <summary>
        /// Looks the slave up by SlaveId on the selected port only. If its teaching request output
        /// is on, a safe exit is run before the controller is cleared from that port.
        /// </summary>
        public void RemoveController(Slave slave, Form parent = null)
        {
            if (connectedPort != null && slave != null)
            {
                Slave controller = connectedPort.GetController(slave.SlaveId);

                // Reads one output bit at TEACHING_REQ. The == true comparison skips the safe exit
                // when no controller matched.
                if (controller?.ReadOutData(DevReg.SignalOut.TEACHING_REQ, 1)[0] == true)
                {
                    // Called off the UI thread, the safe-exit runs through Invoke and is awaited,
                    // so the coils are written before ClearController below runs.
                    if (parent?.InvokeRequired == true)
                    {
                        parent.Invoke(new MethodInvoker(() =>
                        {
                            SafeExitActuator(controller, parent);
                        }));
                    }
                    else
                    {
                        SafeExitActuator(controller, parent);
                    }
                }
                connectedPort.ClearController(slave);
            }
        }

        /// <summary>
        /// Shows an information message owned by parent, then reads 50 output bits and clears 24
        /// and 26 to 33 in the local copy. It writes coil 49 off, then TEACHING_REQ off, then coils
        /// 24 to 32 from the copy, then READY off. Each step runs only if the previous one
        /// succeeded, and the first failing code is returned. The writes go through the public
        /// methods, so a closed port is opened first.
        /// </summary>
        private SerialErrorCode SafeExitActuator(Slave controller, Form parent)
        {
            using (Form msgForm = new Form() { TopMost = true})
            {
                MessageBox.Show(parent, Resources.MsgSetMonitorMode ?? "", Resources.MsgInfoTitle ?? "",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // エクステンド入力出力をクリア
            List<bool> Data = controller.ReadOutData(0, 50);
            Data[24] = false;
            for (int i = 26; i <= 33; ++i)
            {
                Data[i] = false;
            }
            SerialErrorCode error = WriteCoil(controller.SlaveId, 49, false, false);
            if (error == SerialErrorCode.Success)
            {
                error = WriteCoil(controller.SlaveId, DevReg.SignalOut.TEACHING_REQ, false, false);
            }
            if (error == SerialErrorCode.Success)
            {
                // Nine coils from 24 means 24 to 32. Index 25 is written back with the value that
                // was read.
                error = ForceMultipleCoils(controller.SlaveId, 24, 9,
                    Data.GetRange(24, 9), false);
            }
            if (error == SerialErrorCode.Success)
            {
                error = WriteCoil(controller.SlaveId, DevReg.SignalOut.READY, false, false);
            }
            return error;
        }

        /// <summary>
        /// Opens the port, searches and closes it again, so the selected port ends up closed even
        /// if it was open before. The result of OpenPort is not checked.
        /// </summary>
        public SerialErrorCode FindController(UInt32 slaveId, UInt32 baud, List<SlaveInfo> defaultSlaveInfos) {            
            if (connectedPort != null)
            {
                connectedPort?.OpenPort();
                SerialErrorCode ret = connectedPort?.FindController(slaveId, baud, defaultSlaveInfos) ?? SerialErrorCode.PortNotAvail;
                connectedPort?.ClosePort();
                return ret;
            }
            return SerialErrorCode.PortNotAvail;
        }

        /// <summary>
        /// Both init-done methods do nothing useful without a selected port: the query returns
        /// false and the setter does nothing.
        /// </summary>
        public bool IsControllerInitDone(UInt32 slaveId, UInt32 baud)
        {
            return connectedPort?.IsControllerInitDone(slaveId, baud) ?? false;
        }
        public void SetControllerInitDone(UInt32 slaveId)
        {
            connectedPort?.SetControllerInitDone(slaveId);
        }

        public bool GetAlarmStatus(UInt32 slaveId)
        {
            return connectedPort?.GetAlarmStatus(slaveId) ?? false;
        }
        /// <summary>
        /// The same pattern repeats in the I/O methods below: no selected port gives PortNotAvail,
        /// and a closed port is opened first. The OpenPort result is ignored, so a failed open
        /// shows up only as the result of the request itself.
        /// </summary>
        public SerialErrorCode ReadParameters(UInt32 slaveId, UInt32 wAddress, UInt32 wLength, bool isOnce)
        {
            if (connectedPort == null)
            {
                return SerialErrorCode.PortNotAvail;
            }
            if (!connectedPort?.IsOpen ?? true)
            {
                connectedPort?.OpenPort();
            }
            return connectedPort?.ReadParameters(slaveId,wAddress,wLength, isOnce)?? SerialErrorCode.PortNotAvail;
        }
        public SerialErrorCode ReadStatus(UInt32 slaveId, bool isOnce=false)
        {
            if (connectedPort == null)
            {
                return SerialErrorCode.PortNotAvail;
            }
            if (!connectedPort?.IsOpen ?? true)
            {
                connectedPort?.OpenPort();
            }
            return connectedPort?.ReadStatus(slaveId, isOnce) ?? SerialErrorCode.PortNotAvail;
        }

        public SerialErrorCode ForceMultipleCoils(uint slaveId, Byte bAddress, Byte bLength, List<bool> isOns, bool isOnce)
        {
            if (connectedPort == null)
            {
                return SerialErrorCode.PortNotAvail;
            }
            if (!connectedPort?.IsOpen ?? true)
            {
                connectedPort?.OpenPort();
            }
            return connectedPort?.ForceMultipleCoils(slaveId, bAddress, bLength, isOns, isOnce) ?? SerialErrorCode.PortNotAvail;
        }
        public SerialErrorCode WriteParameters(uint slaveId, UInt32 wAddress, UInt32 wLength, List<Byte> sendData, bool isOnce)
        {
            if (connectedPort == null)
            {
                return SerialErrorCode.PortNotAvail;
            }
            if (!connectedPort?.IsOpen ?? true)
            {
                connectedPort?.OpenPort();
            }
            return connectedPort?.WriteParameters(slaveId,wAddress,wLength,sendData, isOnce)?? SerialErrorCode.PortNotAvail;
        }
        /// <summary>
        /// Unlike the other senders, this selects the first listed port when none is selected. When
        /// the open fails, no port exists or the port returns null, it returns an empty
        /// SerialCommand carrying the sent data, with both dates set to the same timestamp.
        /// </summary>
        public SerialCommand SendRawData(List<Byte> sendData, int recvLen, int recvNgLen, bool isOnce)
        {
            // The timestamp uses the Resources.DateFormat pattern and is taken before anything is
            // sent.
            String dateNow = @DateTime.Now.ToString(Resources.DateFormat);
            if (connectedPort == null)
            {
                SelectTargetPort();
            }
            // The ?? true treats a missing port as open, so it skips opening; the null result of
            // the send below is then turned into an empty command.
            if (!(connectedPort?.IsOpen ?? true))
            {
                if ((connectedPort?.OpenPort() ?? SerialErrorCode.OpenError) != SerialErrorCode.Success)
                {
                    // エラー時は空のデータを返答
                    return new SerialCommand(0, null)
                    {
                        SendData = sendData,
                        SendDate = dateNow,
                        RecvDate = dateNow,
                    };
                }
            }
            SerialCommand cmd = connectedPort?.SendRawData(sendData, recvLen, recvNgLen, isOnce);
            if (cmd == null)
            {
                // エラー時は空のデータを返答
                cmd = new SerialCommand(0, null);
                cmd.SendData = sendData;
                cmd.SendDate = dateNow;
                cmd.RecvData = null;
                cmd.RecvDate = dateNow;
            }
            return cmd;
        }
        public SerialErrorCode ReadCoils(uint slaveId, Byte bAddress, Byte bLength, bool isOnce)
        {
            if (connectedPort == null)
            {
                return SerialErrorCode.PortNotAvail;
            }
            if (!connectedPort?.IsOpen ?? true)
            {
                connectedPort?.OpenPort();
            }
            return connectedPort?.ReadCoils(slaveId,bAddress,bLength, isOnce) ?? SerialErrorCode.PortNotAvail;
        }
        public SerialErrorCode WriteCoil(UInt32 slaveId, Byte bAddress, bool isOn, bool isOnce)
        {
            if (connectedPort == null)
            {
                return SerialErrorCode.PortNotAvail;
            }
            if (!connectedPort?.IsOpen ?? true)
            {
                connectedPort?.OpenPort();
            }
            return connectedPort?.WriteCoil(slaveId,bAddress, isOn, isOnce) ?? SerialErrorCode.PortNotAvail;
        }
        public SerialErrorCode ReadInputDiscretes(uint slaveId, Byte bAddress, Byte bLength, bool isOnce)
        {
            if (connectedPort == null)
            {
                return SerialErrorCode.PortNotAvail;
            }
            if (!connectedPort?.IsOpen ?? true)
            {
                connectedPort?.OpenPort();
            }
            return connectedPort?.ReadInputDiscretes(slaveId, bAddress, bLength, isOnce) ?? SerialErrorCode.PortNotAvail;
        }

        /// <summary>
        /// Reaches only ports listed now. Ports created by a later scan get the callback through
        /// SetCallbackEvent instead.
        /// </summary>
        public void SetGetLogEvent(GetLogCallback callback)
        {
            foreach (JxcSerialPort port in SerialPorts)
            {
                port.SetGetLogEvent(callback);
            }
        }
        #region Private

        /// <summary>
        /// PCに接続されているCOMポートを探す
        /// </summary>
        /// <returns>ポート番号順のシリアルポートリスト</returns>
        public List<JxcSerialPort> GetAvailableDeviceList()
        {
            // 既に開いたポートをクローズする
            // 検索したすべてのポート情報をクリア
            ClearPorts();

            // ClearPorts above closes and forgets all earlier ports and the selection. The result
            // is sorted by ascending port number, so names without a COM number (PortNo 0) come
            // first.
            List<JxcSerialPort> devicelists = new List<JxcSerialPort>();

            using (ManagementClass mgmtClass = new ManagementClass("Win32_PnPEntity"))
            {

                // Every Win32_PnPEntity whose Name contains "(COM" becomes a port with 8 data
                // bits, no parity and room for maxSlaveCount controllers. The baud rate is left to
                // the search.
                foreach (ManagementObject item in mgmtClass.GetInstances())
                {
                    string devicename = (string)item.GetPropertyValue("Name");
                    if (devicename == null) continue;
                    if (devicename.IndexOf("(COM") < 0) continue;

                    // 使用可能なポートリストに追加
                    devicelists.Add(new JxcSerialPort(maxSlaveCount) { PortNo = GetPortNoFromDeviceName(devicename), DeviceName = devicename, DataBits = 8, Parity = System.IO.Ports.Parity.None });
                }
            }

            // シリアルポートのソートし直して返す
            devicelists.Sort((JxcSerialPort a, JxcSerialPort b) => (int)(a.PortNo) - (int)(b.PortNo));
            return devicelists;
        }

        // 通信ポートのリストのソート(指定した名前のポートを先頭にする)
        private void SortAvailableDeviceList(List<JxcSerialPort> devicelist, uint defaultPortNo)
        {
            // Each call moves its matches, compared by PortName, to the front, so the later call
            // wins the top spot. The last-used port number is moved last and so ends first of all.
            SetTopDeviceNames(devicelist, "USB Serial Port");
            SetTopDeviceNames(devicelist, "SMC Serial Port");

            SetTopDeviceNo(devicelist, defaultPortNo);//ポート番号が前回値であるものを先頭にする
        }

        protected uint GetPortNoFromDeviceName(string devicename)
        {
            uint portNo = 0;
            // Matches "(COM" followed by 1 to 3 digits not starting with 0, then ")". For example,
            // "Device (COM12)" yields 12. No match, or more than one, leaves 0.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@".*\(COM([1-9][0-9]?[0-9]?)\)");

            System.Text.RegularExpressions.MatchCollection matches = regex.Matches(devicename);

            if (matches.Count == 1)
                portNo = uint.Parse(matches[0].Groups[1].Value);

            return portNo;
        }

        // 一致する名前のデバイスを一番上に表示する
        protected void SetTopDeviceNames(List<JxcSerialPort> deviceList, string portName = "SMC Serial Port")
        {
            // Reversing before inserting at index 0 keeps the matched ports in their original
            // relative order. For example, matches [A, B] end as A, B at the head.
            List<JxcSerialPort> select = deviceList.Where(i => i.PortName == portName).ToList();
            if (0 < select.Count)
            {
                select.Reverse();
                foreach (JxcSerialPort s in select)
                {
                    deviceList.Remove(s);
                    deviceList.Insert(0, s);
                }
            }
        }
        // 指定したデバイス番号を一番上に持ってくる。
        protected void SetTopDeviceNo(List<JxcSerialPort> deviceList, uint deviceNo)
        {
            List<JxcSerialPort> select = deviceList.Where(i => i.PortNo == deviceNo).ToList();
            // The port is moved only when exactly one has the number. If several ports were parsed
            // as 0, none of them is moved.
            if (1 == select.Count)
            {
                deviceList.Remove(select[0]);
                deviceList.Insert(0, select[0]);
            }
        }
        #endregion
    }

    /// <summary>
    /// One slave's scan record. SlaveId is fixed at construction, and the other fields are set
    /// later, with Status starting as Disconnected and Name and Description as empty strings.
    /// </summary>
    public class SlaveInfo
    {
        #region property
        public bool IsSearch { get; set; }
        public UInt32 SlaveId { get; }
        public UInt32 BaudRate { get; set; }
        public SlaveStatus Status { get; set; } = SlaveStatus.Disconnected;
        public string Name { get; set; } = "";
        public string Description { get; set; } = ""; 
        public enum SlaveStatus
        {
            Connected,
            Disconnected,
            NoResponse,
            Not_corresponding
        }
        #endregion
        public SlaveInfo( UInt32 slaveId)
        {
            SlaveId = slaveId;
        }
    }


}
