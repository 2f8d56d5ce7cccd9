/*
 * Extends SerialPort with a list of found controllers kept in slave-id order, a slave-info table
 * indexed by slave id, and a JxcSerialProtocol through which all of the class's traffic goes.
 * SearchControllers and FindController probe ids and add each controller that answers, marking its
 * table entry connected. The read and write methods then look the controller up by id and pass it
 * to the protocol, returning IllegalArgumentError without sending anything when none is found.
 * OpenPort has to come before any traffic, and ClosePort closes the protocol before the port.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Linq;
using ActController2.Properties;
using ActController2.Serial.Protocol;
using static ActController2.Serial.Protocol.SerialProtocol;
using JXCController;

namespace ActController2.Serial
{
    /// <summary>
    /// 通信ポート: one COM port, the controllers found on it and the Modbus transactions with them
    /// </summary>
    public class JxcSerialPort : SerialPort
    {
        /// <summary>
        /// Raised by FindController once a controller has been added to Controllers and its table
        /// entry updated, so handlers already see both.
        /// </summary>
        public delegate void FoundControllerHandler(Slave controller);
        public event FoundControllerHandler FoundControllerEvent;

        private readonly JxcSerialProtocol protocol;
        /// <summary>
        /// Backing field for PortNo.
        /// </summary>
        private uint portNo;

        public JxcSerialPort(int maxSlaves)
        {
            // The table is built before the protocol is created, and the protocol is handed this
            // port.
            SlaveInfos = GetInitSlaveInfo(maxSlaves);
            protocol = new JxcSerialProtocol(this);
        }

        /// <summary>The port number; the port name is "COM" and this number.</summary>
        public uint PortNo
        {
            get => portNo;
            set
            {
                portNo = value;
                // For example, 5 gives the port name "COM5".
                PortName = "COM" + value;
            }
        }
        public string DeviceName { get; set; }
        public List<Slave> Controllers { get; } = new List<Slave>();
        public int ControllerCount => Controllers.Count;
        /// <summary>Indexed by slave id: entry 0 stands for no controller (offline).</summary>
        public List<SlaveInfo> SlaveInfos { get; }

        /// <summary>
        /// Entry i carries slave id i, so the list can be indexed by id. For example, maxSlaves 4
        /// gives five entries: the offline entry 0 and ids 1 to 4, each marked for search.
        /// </summary>
        public static List<SlaveInfo> GetInitSlaveInfo(int maxSlaves)
        {
            var infos = new List<SlaveInfo>(maxSlaves + 1) { new SlaveInfo(0) { Name = Resources.OfflineText, Description = Resources.OfflineText } };
            for (uint id = 1; id <= maxSlaves; id++)
            {
                infos.Add(new SlaveInfo(id) { IsSearch = true });
            }
            return infos;
        }

        public SerialErrorCode OpenPort()
        {
            try
            {
                // An already open port is not opened again, but the protocol is opened in both
                // cases.
                if (!IsOpen)
                {
                    Open();
                }
                return protocol.OpenProtocol();
            }
            catch (Exception ex)
            {
                // Any failure, from the port or the protocol, is reported only as OpenError, with
                // its message written to the console.
                Console.WriteLine(ex.Message);
                return SerialErrorCode.OpenError;
            }
        }

        public void ClosePort()
        {
            if (IsOpen)
            {
                // The protocol is closed while the port is still open. Nothing is done if the port
                // is already closed.
                protocol.CloseProtocol();
                Close();
            }
        }

        public void SetGetLogEvent(GetLogCallback callback)
        {
            protocol.GetLogEvent = callback;
        }

        public Slave GetController(uint slaveId)
        {
            // Returns null when no controller has this id.
            return Controllers.Find(c => c.SlaveId == slaveId);
        }

        public List<uint> GetSearchSlaveIdList()
        {
            // Entry 0 is never searched, and entries whose IsSearch is cleared are left out.
            return SlaveInfos.Where(i => i.SlaveId > 0 && i.IsSearch).Select(i => i.SlaveId).ToList();
        }

        /// <summary>
        /// Probes every id at every baud rate (FC08); a controller that answers is read (status,
        /// parameters) and added. Progress goes to the worker as (done, (object)total).
        /// </summary>
        public SerialErrorCode SearchControllers(List<uint> ids, List<uint> bauds, BackgroundWorker bw, int portIndex, int portCount)
        {
            // The worker's progress runs across all ports. For example, 3 ids and 2 bauds give
            // total 6; with portIndex 1 and portCount 2, this port reports 6 to 11 out of 12.
            int total = ids.Count * bauds.Count;
            int done = 0;
            foreach (uint baud in bauds)
            {
                foreach (uint id in ids)
                {
                    if (bw?.CancellationPending == true)
                    {
                        // On cancel, the result still reports Success when a controller was found
                        // before it.
                        return ControllerCount > 0 ? SerialErrorCode.Success : SerialErrorCode.ReplyTimeoutError;
                    }
                    bw?.ReportProgress(portIndex * total + done++, total * Math.Max(portCount, 1));
                    // An id that has already answered, at this or an earlier baud rate, is not
                    // probed again.
                    if (GetController(id) == null)
                    {
                        FindController(id, baud, SlaveInfos);
                    }
                }
            }
            return ControllerCount > 0 ? SerialErrorCode.Success : SerialErrorCode.ReplyTimeoutError;
        }

        /// <summary>
        /// Asks one id at one baud rate; an answering controller is read and added, and its entry
        /// in slaveInfos set to connected.
        /// </summary>
        public SerialErrorCode FindController(uint slaveId, uint baud, List<SlaveInfo> slaveInfos)
        {
            var controller = new JxcController { SlaveId = slaveId, Baudrate = baud };
            // The three requests run in order, each only if the previous one succeeded, so ret
            // holds the first failure.
            var ret = protocol.SendReturnQueryDataMessage(controller, true);
            if (ret == SerialErrorCode.Success)
            {
                ret = protocol.SendReadStatus(controller, false);
            }
            if (ret == SerialErrorCode.Success)
            {
                ret = protocol.SendReadMultipleRegisters(controller, 0x0000, 0x0180, false);
            }
            if (ret == SerialErrorCode.Success)
            {
                // Frame delay and silence are set only after all three requests have succeeded.
                controller.FrameDelay = controller.ReadFrameDelay();
                controller.FrameSilence = controller.ReadFrameSilence();
                // Removing any entry with the same id first keeps at most one controller per id.
                // Sorting keeps the list in ascending id order.
                Controllers.RemoveAll(c => c.SlaveId == slaveId);
                Controllers.Add(controller);
                Controllers.Sort((a, b) => a.SlaveId.CompareTo(b.SlaveId));
                // When slaveInfos is null, or it has no entry for this id, no entry is updated.
                SetSlaveInfo(slaveInfos?.Find(i => i.SlaveId == slaveId), controller);
                FoundControllerEvent?.Invoke(controller);
            }
            return ret;
        }

        private static void SetSlaveInfo(SlaveInfo info, Slave controller)
        {
            if (info != null)
            {
                info.Status = SlaveInfo.SlaveStatus.Connected;
                info.BaudRate = controller.Baudrate;
                info.Name = controller.Name;
                // For example, id 3 gives "03: " followed by the controller's name.
                info.Description = $"{controller.SlaveId:00}: {controller.Name}";
            }
        }

        public SerialErrorCode ReloadCurrentSlaveInfo(uint slaveId)
        {
            return ReloadCurrentSlaveInfo(GetController(slaveId));
        }

        /// <summary>Takes the name of the controller's current image into its entry.</summary>
        public SerialErrorCode ReloadCurrentSlaveInfo(Slave controller)
        {
            if (controller == null)
            {
                return SerialErrorCode.IllegalArgumentError;
            }
            SetSlaveInfo(SlaveInfos.Find(i => i.SlaveId == controller.SlaveId), controller);
            return SerialErrorCode.Success;
        }

        public void ClearController(Slave controller)
        {
            // The table entry is kept; only its status changes, so the id can still be searched
            // again.
            Controllers.RemoveAll(c => c.SlaveId == controller.SlaveId);
            var info = SlaveInfos.Find(i => i.SlaveId == controller.SlaveId);
            if (info != null)
            {
                info.Status = SlaveInfo.SlaveStatus.Disconnected;
            }
        }

        public void ClearControllers()
        {
            // A copy is iterated, because ClearController removes items from Controllers.
            foreach (var controller in Controllers.ToList())
            {
                ClearController(controller);
            }
        }

        public bool IsControllerInitDone(uint slaveId, uint baud)
        {
            var controller = GetController(slaveId);
            // The controller must also run at the given baud rate; a controller found at another
            // rate counts as not done.
            return controller != null && controller.Baudrate == baud && controller.IsEepInitDone;
        }

        public void SetControllerInitDone(uint slaveId)
        {
            var controller = GetController(slaveId);
            if (controller != null)
            {
                controller.IsEepInitDone = true;
            }
        }

        public bool GetAlarmStatus(uint slaveId)
        {
            // Returns false when there is no controller with this id.
            return GetController(slaveId)?.IsAlarm ?? false;
        }

        public SerialErrorCode ReadParameters(uint slaveId, uint wAddress, uint wLength, bool isOnce)
        {
            var controller = GetController(slaveId);
            return controller == null ? SerialErrorCode.IllegalArgumentError : protocol.SendReadMultipleRegisters(controller, wAddress, wLength, isOnce);
        }

        public SerialErrorCode ReadStatus(uint slaveId, bool isOnce)
        {
            var controller = GetController(slaveId);
            return controller == null ? SerialErrorCode.IllegalArgumentError : protocol.SendReadStatus(controller, isOnce);
        }

        /// <summary>The data goes into the controller's buffer first, which a successful write copies to its image.</summary>
        public SerialErrorCode WriteParameters(uint slaveId, uint wAddress, uint wLength, List<byte> sendData, bool isOnce)
        {
            var controller = GetController(slaveId);
            if (controller == null)
            {
                return SerialErrorCode.IllegalArgumentError;
            }
            // The buffer is written before the frame is sent, whatever the result of the send.
            controller.WriteBufferData(wAddress, wLength, sendData);
            return protocol.SendWriteMultipleRegisters(controller, wAddress, wLength, sendData, isOnce);
        }

        public SerialErrorCode ReadCoils(uint slaveId, byte bAddress, byte bLength, bool isOnce)
        {
            var controller = GetController(slaveId);
            return controller == null ? SerialErrorCode.IllegalArgumentError : protocol.SendReadCoils(controller, bAddress, bLength, isOnce);
        }

        public SerialErrorCode ReadInputDiscretes(uint slaveId, byte bAddress, byte bLength, bool isOnce)
        {
            var controller = GetController(slaveId);
            return controller == null ? SerialErrorCode.IllegalArgumentError : protocol.SendReadInputDiscretes(controller, bAddress, bLength, isOnce);
        }

        public SerialErrorCode WriteCoil(uint slaveId, byte bAddress, bool isOn, bool isOnce)
        {
            var controller = GetController(slaveId);
            return controller == null ? SerialErrorCode.IllegalArgumentError : protocol.SendWriteCoil(controller, bAddress, isOn, isOnce);
        }

        public SerialErrorCode ForceMultipleCoils(uint slaveId, byte bAddress, byte bLength, List<bool> isOns, bool isOnce)
        {
            var controller = GetController(slaveId);
            return controller == null ? SerialErrorCode.IllegalArgumentError : protocol.SendForceMultipleCoils(controller, bAddress, bLength, isOns, isOnce);
        }

        /// <summary>
        /// Sends a frame as it is, at the rate of the controller it addresses (else the first
        /// one), and waits for recvLen bytes.
        /// </summary>
        public SerialCommand SendRawData(List<byte> sendData, int recvLen, int recvNgLen, bool isOnce)
        {
            // The first byte of the frame is taken as the slave id, and an empty frame looks up id
            // 0. With no match, the first controller is used; with no controllers at all, a new
            // controller at the port's current baud rate is used.
            var slave = GetController(sendData.Count > 0 ? sendData[0] : 0u) ?? Controllers.FirstOrDefault() ?? new JxcController { Baudrate = (uint)BaudRate };
            var cmd = new SerialCommand(0, slave);
            cmd.SetData(sendData, recvLen, recvNgLen);
            // The returned command lets the caller read what came back.
            protocol.DeliverMessage(cmd, isOnce);
            return cmd;
        }
    }
}
