/*
 * Base for request/reply exchanges over a serial port. A SerialCommand holds the request bytes and
 * a reply buffer whose capacity is the expected reply length. DeliverMessage retries
 * TransceiveMessage, which logs, sends through SendSeq and Send, then reads through RecvSeq,
 * Receive and ReceiveData. ReceiveData polls the port and re-arms a timer after each byte. The
 * constructor derives the timeouts from the port's baud rate, and subclasses supply OpenProtocol
 * and CloseProtocol.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JXCController;
using Mac;
using ActController2.Properties;
using ActController2.Calveto;
using System.IO.Ports;
using System.Threading;

namespace ActController2.Serial.Protocol
{
    public abstract class SerialProtocol
    {

        /// <summary>
        /// Codes are grouped by class base and each later member counts up from its base, so
        /// IoError is 65, OpenError 66, ChecksumError 129 and IllegalFunctionResponse 161.
        /// </summary>
        public enum SerialErrorCode
        {
            // Success
            Success = 0,

            // Argument error
            IllegalArgumentError,

            // State error
            IllegalStateError,

            // I/O error
            IoErrorClass = 64, // 0x40
            IoError,
            OpenError,
            PortAlreadyOpen,
            TcpioConnectError,
            ConnectionClosedError,
            SocketLibError,
            PortAlreadyBound,
            ListenFailed,
            PortNoAccess,
            PortNotAvail,

            // Protocol error
            ProtocolErrorClass = 128, // 0x80
            ChecksumError,
            InvalidFrameError,
            InvalidReplyError,
            ReplyTimeoutError,
            SendTimeoutError,

            // Code response error
            ExceptionResponse = 160, // 0xA0
            IllegalFunctionResponse,
            IllegalAddressResponse,
            IllegalValueResponse,
            IllegalSlaveFailureResponse,
        }

        /// <summary>
        /// Raised by TransceiveMessage once before sending and once after receiving, even when the
        /// exchange failed.
        /// </summary>
        public GetLogCallback GetLogEvent;

        public delegate void GetLogCallback(Event eventData);

        /// <summary>
        /// Log record: Date comes from GetDateTime, Function is a short hex summary with the byte
        /// count in parentheses, and Data is the bytes as hex.
        /// </summary>
        public class Event
        {
            public bool IsFilter { get; set; }
            public string Date { get; set; }
            public string Function { get; set; }
            public string Data { get; set; }
        }

        /// <summary>
        /// One exchange: SetData fills SendData and sizes RecvData, and TransceiveMessage then
        /// clears RecvData and appends the reply to it.
        /// </summary>
        public class SerialCommand
        {
            protected readonly uint RequestId;
            public Slave SerialSlave { get; protected set; }

            public List<byte> SendData { get; set; } = null;
            public List<byte> RecvData;
            public string SendDate { get; set; }
            public string RecvDate { get; set; }

            private int _sendDataLen = 0;
            /// <summary>
            /// Setting this replaces SendData with a zero-filled list of that many bytes, which
            /// SetData then overwrites in place.
            /// </summary>
            protected int SendDataLen
            {
                get
                {
                    return _sendDataLen;
                }
                set
                {
                    _sendDataLen = value;
                    SendData = new List<byte>(new byte[_sendDataLen]);
                }
            }
            private int _recvDataLen = 0;
            /// <summary>
            /// The value lives on as RecvData.Capacity, which RecvSeq reads back as the expected
            /// reply length. Clearing before setting Capacity keeps Count at zero, so shrinking
            /// does not throw.
            /// </summary>
            protected int RecvDataLen
            {
                get
                {
                    return _recvDataLen;
                }
                set
                {
                    _recvDataLen = value;
                    if (RecvData == null)
                    {
                        RecvData = new List<byte>(value);
                    }
                    else
                    {
                        RecvData.Clear();
                        RecvData.Capacity = value;
                    }
                }
            }

            /// <summary>
            /// Byte count RecvSeq reads first, with the longer FrameDelay plus FrameSilence
            /// timeout.
            /// </summary>
            public virtual int RecvNgDataLen { get; set; } = 0;

            public SerialCommand(uint requestId, Slave serialSlave)
            {
                RequestId = requestId;
                SerialSlave = serialSlave;
            }

            /// <summary>
            /// Order matters: RecvDataLen fixes the reply capacity, then SendDataLen allocates a
            /// list exactly the size of datas, so the copy loop stays in range.
            /// </summary>
            public virtual SerialErrorCode SetData(List<byte> datas, int recvDataLen, int recvNgDataLen)
            {
                RecvDataLen = recvDataLen;
                SendDataLen = datas.Count();
                RecvNgDataLen = recvNgDataLen;
                for (var i = 0; i < SendDataLen; i++)
                {
                    SendData[i] = datas[i];
                }
                return SerialErrorCode.Success;
            }
            public virtual SerialErrorCode SetData(List<byte> datas)
            {
                return SerialErrorCode.Success;
            }
        }

        /// <summary>
        /// Timeouts are computed once from the port's baud rate, so a later baud change is not
        /// reflected.
        /// </summary>
        protected SerialProtocol(SerialPort port)
        {
            SerialPort = port;
            SetupTimeout(port.BaudRate);
        }

        protected System.IO.Ports.SerialPort SerialPort;


        ushort _frameSilence = 0;

        protected ushort _charTimeOutMs = 0;

        protected ushort FrameDelay { get; set; } = 5;
        /// <summary>
        /// Clamped to at least 1 ms so that rounding at high baud rates cannot produce a zero
        /// timeout.
        /// </summary>
        protected ushort FrameSilence
        {
            get
            {
                return _frameSilence;
            }
            set
            {
                if (value < 1)
                {
                    value = 1;
                }
                _frameSilence = value;
            }
        }
        /// <summary>
        /// Same clamp as FrameSilence. At 115200 baud the formula rounds to 0 and is raised to 1.
        /// </summary>
        protected ushort CharTimeOutMs
        {
            get
            {
                return _charTimeOutMs;
            }
            set
            {
                if (value < 1)
                {
                    value = 1;
                }
                _charTimeOutMs = value;
            }
        }

        /// <summary>
        /// With the default 2, DeliverMessage makes up to three attempts.
        /// </summary>
        protected int RetryCount { get; set; } = 2;

        public abstract SerialErrorCode OpenProtocol();
        public abstract void CloseProtocol();

        /// <summary>
        /// One character is taken as 10 bit times, so 10*1000/baud is its duration in ms.
        /// </summary>
        protected virtual void SetupTimeout(int baud, ushort framSilence = 1)
        {
            // Four character times, scaled by framSilence, plus 100 ms, rounded. At 9600 baud:
            // 1.0417*4 + 100 + 0.5 = 104.67, truncated to 104.
            FrameSilence = (ushort)(((10 * 1000.0 * (1.0 / baud)) * 4) * (framSilence) + 100 + 0.5);
            // One and a half character times, rounded. At 9600 baud: 1.5625 + 0.5 = 2.06,
            // truncated to 2.
            CharTimeOutMs = (ushort)((10 * 1000.0 / baud) * 1.5 + 0.5);
        }
        /// <summary>
        /// With isOnce the loop runs exactly once. Otherwise it stops at the first Success and
        /// waits 50 ms only when another attempt follows. It returns the last attempt's code.
        /// </summary>
        public virtual SerialErrorCode DeliverMessage(SerialCommand cmd, bool isOnce)
        {
            var retries = RetryCount;

            if (isOnce == true)
            {
                retries = 0;
            }
            SerialErrorCode error = SerialErrorCode.Success;


            if (SerialPort?.IsOpen == false)
            {
                error = SerialErrorCode.PortNotAvail;
            }

            if (error == SerialErrorCode.Success)
            {
                while (retries >= 0)
                {
                    error = TransceiveMessage(cmd, isOnce);

                    if (error == SerialErrorCode.Success)
                    {

                        break;
                    }
                    retries--;

                    if (retries >= 0)
                    {
                        System.Threading.Thread.Sleep(50);
                    }
                }
            }

            return error;
        }

        /// <summary>
        /// Returns ProtocolErrorClass if an exception escapes before SendSeq returns. Any exception
        /// is written to the console rather than rethrown.
        /// </summary>
        protected virtual SerialErrorCode TransceiveMessage(SerialCommand cmd, bool isLogFilter = false)
        {
            var result = SerialErrorCode.ProtocolErrorClass;
            try
            {
                // Clearing keeps the capacity set by SetData, which RecvSeq uses as the expected
                // length.
                cmd.RecvData.Clear();
                cmd.SendDate = GetDateTime();
                GetLogEvent?.Invoke(new Event() { IsFilter = false, Date = cmd.SendDate, Function = string.Format("Send: {0} ({1})", ListAccess.ListToHexString(cmd.SendData, 1, 1, ""), cmd.SendData.Count), Data = ListAccess.ListToHexString(cmd.SendData, " ") });
                result = SendSeq(cmd.SendData);
                if (result == SerialErrorCode.Success)
                {

                    result = RecvSeq(cmd.RecvData, cmd.RecvNgDataLen);
                }

                cmd.RecvDate = GetDateTime();
                GetLogEvent?.Invoke(new Event() { IsFilter = false, Date = cmd.RecvDate, Function = string.Format("Recv: {0} ({1})", ListAccess.ListToHexString(cmd.RecvData, 1, 1, ""), cmd.RecvData.Count), Data = ListAccess.ListToHexString(cmd.RecvData, " ") });
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            return result;
        }

        /// <summary>
        /// Exceptions are swallowed, and the code held at that point is returned.
        /// </summary>
        protected virtual SerialErrorCode SendSeq(List<byte> sendData)
        {
            var resultSend = SerialErrorCode.Success;
            try
            {
                var sendLen = sendData.Count;

                resultSend = Send(sendData);
            }
            catch (Exception)
            {
            }

            return resultSend;
        }

        /// <summary>
        /// Reads the reply in two parts: first recvNgDataLen bytes, then the rest. A second part is
        /// read only if the first succeeded and more is expected. Example: capacity 8 and
        /// recvNgDataLen 3 means 3 bytes, then 5.
        /// </summary>
        protected virtual SerialErrorCode RecvSeq(List<byte> recvData, int recvNgDataLen)
        {
            var resultRecv = SerialErrorCode.Success;
            try
            {
                var recvDataLen = recvData.Capacity;

                if (resultRecv == SerialErrorCode.Success)
                {
                    // The first part's frame timeout adds FrameDelay to cover the device's time to
                    // reply. At 9600 baud that is 5 + 104 = 109 ms.
                    resultRecv = Receive(recvData, recvNgDataLen, (ushort)(FrameDelay + FrameSilence), CharTimeOutMs);
                }

                if (resultRecv == SerialErrorCode.Success && recvNgDataLen < recvDataLen)
                {
                    resultRecv = Receive(recvData, recvDataLen - recvNgDataLen, FrameSilence, CharTimeOutMs);
                }
            }
            catch (Exception)
            {
            }

            return resultRecv;
        }

        /// <summary>
        /// Both buffers are discarded before writing so leftover bytes from an earlier exchange are
        /// not read as this reply. A failed Write is reported as PortNotAvail.
        /// </summary>
        protected SerialErrorCode Send(List<byte> sendData)
        {
            var resultErr = SerialErrorCode.Success;

            if (!SerialPort.IsOpen)
            {
                resultErr = SerialErrorCode.PortNotAvail;
            }
            else
            {
                // 送信バッファークリア
                SerialPort.DiscardOutBuffer();
                // 受信バッファークリア
                SerialPort.DiscardInBuffer();
                try
                {
                    SerialPort.Write(sendData.ToArray(), 0, sendData.Count);
                }
                catch
                {
                    resultErr = SerialErrorCode.PortNotAvail;
                }
            }

            return resultErr;
        }
        /// <summary>
        /// Checks the port is open before reading, so a closed port returns PortNotAvail without
        /// touching the buffer.
        /// </summary>
        protected SerialErrorCode Receive(List<byte> recvDataBuf, int len, ushort frameTimeout, ushort charTimeout)
        {
            SerialErrorCode resultErr = SerialErrorCode.Success;
            if (!SerialPort.IsOpen)
            {
                resultErr = SerialErrorCode.PortNotAvail;
            }
            else
            {
                resultErr = ReceiveData(recvDataBuf, len, frameTimeout, charTimeout);
            }
            return resultErr;
        }

        /// <summary>
        /// Sleeps in 1 ms steps until the timer expires. The loop only exits on expiry, so the
        /// result is always ReplyTimeoutError.
        /// </summary>
        protected SerialErrorCode WaitExpire(ushort timeout)
        {
            var errorCode = SerialErrorCode.Success;
            using (var mmTmr = new Calveto.MmTimer())
            {
                mmTmr.SetExpireMs(timeout);

                while (errorCode == SerialErrorCode.Success)
                {
                    // 遅延調整用
                    System.Threading.Thread.Sleep(1);

                    if (mmTmr.IsExpired)
                    {
                        errorCode = SerialErrorCode.ReplyTimeoutError;
                    }
                }
            }
            return errorCode;
        }

        /// <summary>
        /// Appends exactly len bytes to recvDataBuf or fails. Any exception, such as a read on a
        /// port closed mid-loop, becomes IoError.
        /// </summary>
        protected SerialErrorCode ReceiveData(List<byte> recvDataBuf, int len, ushort frameTimeout, ushort charTimeout)
        {
            var resultErr = SerialErrorCode.Success;
            try
            {
                int recvLength;
                using (var mmTmr = new Calveto.MmTimer())
                {
                    // The wait for the first byte is frame plus char timeout, with 100 ms more for
                    // reads over 10000 bytes. Using the 9600-baud values above, the first part
                    // waits 109 + 2 = 111 ms.
                    uint timeout = (uint)frameTimeout + (uint)charTimeout;
                    if (len > 10000)
                    {
                        timeout += 100;
                    }
                    mmTmr.SetExpireMs(timeout);

                    while (len > 0)
                    {
                        // 受信バッファーをチェックします。
                        recvLength = SerialPort.BytesToRead;
                        if (recvLength > 0)
                        {
                            // Once bytes arrive, the frame timer is stopped. After each byte it is
                            // re-armed with charTimeout, so later bytes must follow within that
                            // gap.
                            mmTmr.Enabled = false;

                            while (recvLength > 0 && len > 0 && resultErr == SerialErrorCode.Success)
                            {

                                recvDataBuf.Add((byte)(SerialPort.ReadByte() & 0xFF));
                                len--;
                                recvLength--;

                                // 遅延調整用
                                System.Threading.Thread.Sleep(0);

                                if (resultErr == SerialErrorCode.Success)
                                {
                                    mmTmr.SetExpireMs(charTimeout);
                                }
                            }
                        }

                        // Expiry is checked only while bytes are still owed, so a read that
                        // completes as the timer runs out still succeeds.
                        if (len > 0)
                        {
                            if (mmTmr.IsExpired)
                            {
                                resultErr = SerialErrorCode.ReplyTimeoutError;
                                break;
                            }
                        }
                    }
                    mmTmr.Enabled = false;
                }
            }
            catch
            {
                resultErr = SerialErrorCode.IoError;
            }
            return resultErr;
        }

        /// <summary>
        /// The format string comes from the project resources, so every send and receive log entry
        /// shares one timestamp format.
        /// </summary>
        protected string GetDateTime()
        {
            return DateTime.Now.ToString(Resources.DateFormat);
        }
    }
}
