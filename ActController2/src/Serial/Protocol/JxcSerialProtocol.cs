/*
 * Builds Modbus RTU-style request frames for JXC slaves, exchanges them over the serial port and
 * copies the results into the slave's local image. Each nested command class fills SendData with
 * slave id, function code, address, count, any payload and a trailing CRC-16, and sets in
 * RecvDataLen the reply length it expects. The public Send methods create a command, fill it, pass
 * it to DeliverMessage and, on success, write the reply or the sent values into the slave
 * (outputs, inputs, EEPROM image, status). TransceiveMessage sets the port's baud rate and timing
 * for the slave, sends, receives, logs both directions and then validates the reply with
 * CheckData. Register reads and writes longer than 112 registers are split into successive
 * requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mac;
using JXCController;
using JXCController.Calveto;

namespace ActController2.Serial.Protocol
{
    public class JxcSerialProtocol : SerialProtocol
    {
        /// <summary>
        /// Base for all JXC frames. Subclasses override FC and fill SendData so that the last two
        /// bytes hold the CRC of everything before them.
        /// </summary>
        public class JxcSerialCommand : SerialCommand
        {
            #region Property

            public virtual FunctionCode FC
            {
                get;
            }

            /// <summary>
            /// CRC over the first SendDataLen - 2 bytes, so SendData must already hold at least
            /// that many bytes and SendDataLen must be set before this is read.
            /// </summary>
            public ushort SendDataSum
            {
                get
                {
                    return GetCrc16( SendData.GetRange( 0, SendDataLen - 2 ) );
                }
            }

            /// <summary>
            /// CRC over the reply minus its own two CRC bytes; CheckData compares it with the last
            /// two received bytes.
            /// </summary>
            public ushort RecvDataSum
            {
                get
                {
                    return GetCrc16( RecvData.GetRange( 0, RecvDataLen - 2 ) );
                }
            }

            #endregion

            #region Constructor

            public JxcSerialCommand( uint requestId, JXCController.Slave serialSlave )
                : base( requestId, serialSlave )
            {

            }

            #endregion

            #region Method

            #endregion
        }

        /// <summary>
        /// Fixed 8-byte request: id, function, 2-byte start address (high byte always 0), 2-byte
        /// quantity (high byte always 0), CRC.
        /// </summary>
        public class ReadCoils : JxcSerialCommand
        {
            #region Property

            public override FunctionCode FC
            {
                get
                {
                    return FunctionCode.ReadCoils;
                }
            }

            #endregion

            #region Constructor

            public ReadCoils( uint requestId, JXCController.Slave serialSlave )
                : base( requestId, serialSlave )
            {
                this.SendDataLen = 8;
            }

            #endregion

            #region Method

            public SerialErrorCode SetData( byte bAddress, byte bLength )
            {
                SendData[ 0 ] = Required.LoByte( (short)this.SerialSlave?.SlaveId );
                SendData[ 1 ] = Required.LoByte( (short)FC );
                SendData[ 2 ] = 0x00;
                SendData[ 3 ] = bAddress;
                SendData[ 4 ] = 0x00;
                SendData[ 5 ] = bLength;
                var crc = SendDataSum;
                SendData[ 6 ] = Required.LoByte( crc );
                SendData[ 7 ] = Required.HiByte( crc );

                var bRecv = ( bLength + 7 ) >> 3; // データ要素数 255(0x00 to 0xFF) の1/8が戻りの要素数。1 Byte応答。  
                // Reply is id, function, byte count, the packed bit bytes, then 2 CRC bytes. For
                // bLength 10: (10 + 7) >> 3 = 2 data bytes, so 2 + 4 + 1 = 7.
                this.RecvDataLen = bRecv + 4 + 1;

                return SerialErrorCode.Success;
            }

            #endregion

        }

        /// <summary>
        /// Same frame layout and reply length as ReadCoils; only the function code differs.
        /// </summary>
        public class ReadInputDiscretes : ReadCoils
        {
            #region Property

            public override FunctionCode FC
            {
                get
                {
                    return FunctionCode.ReadInputDiscretes;
                }
            }

            #endregion

            #region Constructor

            public ReadInputDiscretes( uint requestId, JXCController.Slave serialSlave )
                : base( requestId, serialSlave )
            {

            }

            #endregion
        }

        public class ReadMultipleRegisters : JxcSerialCommand
        {
            #region Property

            public override FunctionCode FC
            {
                get
                {
                    return FunctionCode.ReadMultipleRegisters;
                }
            }

            #endregion

            #region Constructor

            public ReadMultipleRegisters( uint requestId, JXCController.Slave serialSlave )
                : base( requestId, serialSlave )
            {
                this.SendDataLen = 8;
            }

            #endregion

            #region Method

            /// <summary>
            /// The address is split into a high and a low byte, so registers up to 0xFFFF can be
            /// reached. The quantity's high byte is always 0, limiting one request to 255
            /// registers.
            /// </summary>
            public virtual SerialErrorCode SetData( uint wAddress, byte wLength )
            {
                SendData[ 0 ] = Required.LoByte( (short)this.SerialSlave?.SlaveId );
                SendData[ 1 ] = Required.LoByte( (short)FC );
                SendData[ 2 ] = Required.HiByte( (short)wAddress );
                SendData[ 3 ] = Required.LoByte( (short)wAddress );
                SendData[ 4 ] = 0x00;
                SendData[ 5 ] = wLength;
                var crc = SendDataSum;
                SendData[ 6 ] = Required.LoByte( crc );
                SendData[ 7 ] = Required.HiByte( crc );

                // Two bytes per register plus id, function, byte count and 2 CRC bytes. For 16
                // registers: 16 * 2 + 5 = 37.
                RecvDataLen = wLength * 2 + 4 + 1;

                return SerialErrorCode.Success;
            }

            #endregion

        }

        /// <summary>
        /// The reply is an 8-byte echo of the request, so RecvDataLen is fixed in the constructor.
        /// </summary>
        public class WriteCoil : JxcSerialCommand
        {
            #region Property

            public override FunctionCode FC
            {
                get
                {
                    return FunctionCode.WriteCoil;
                }
            }

            #endregion

            #region Constructor

            public WriteCoil( uint requestId, JXCController.Slave serialSlave )
                : base( requestId, serialSlave )
            {
                this.SendDataLen = 8;
                this.RecvDataLen = 8;
            }

            #endregion

            #region Method

            public SerialErrorCode SetData( byte bAddress, bool isOn )
            {
                // On is sent as 0xFF00 in bytes 4 and 5 and off as 0x0000; no other value is
                // produced.
                Byte bOn = 0x00;
                if( isOn )
                {
                    bOn = 0xFF;
                }

                SendData[ 0 ] = Required.LoByte( (short)this.SerialSlave?.SlaveId );
                SendData[ 1 ] = Required.LoByte( (short)FC );
                SendData[ 2 ] = 0x00;
                SendData[ 3 ] = bAddress;
                SendData[ 4 ] = bOn;
                SendData[ 5 ] = 0x00;
                var crc = SendDataSum;
                SendData[ 6 ] = Required.LoByte( crc );
                SendData[ 7 ] = Required.HiByte( crc );

                return SerialErrorCode.Success;
            }

            #endregion

        }

        /// <summary>
        /// Bytes 2 and 3 carry sub-function 0x0000, and the reply is expected to be an 8-byte echo.
        /// </summary>
        public class Diagnostics : JxcSerialCommand
        {
            #region Property

            public override FunctionCode FC
            {
                get
                {
                    return FunctionCode.Diagnostics;
                }
            }

            #endregion

            #region Constructor

            public Diagnostics( uint requestId, JXCController.Slave serialSlave )
                : base( requestId, serialSlave )
            {
                this.SendDataLen = 8;
                this.RecvDataLen = 8;
            }

            #endregion

            #region Method

            public override SerialErrorCode SetData( List<byte> data )
            {
                // Exactly two data bytes are needed to fill bytes 4 and 5. Any other count leaves
                // SendData untouched and returns IllegalArgumentError.
                if( data.Count == 2 )
                {
                    SendData[ 0 ] = Required.LoByte( (short)this.SerialSlave?.SlaveId );
                    SendData[ 1 ] = Required.LoByte( (short)FC );
                    SendData[ 2 ] = 0x00;
                    SendData[ 3 ] = 0x00;
                    SendData[ 4 ] = data[ 0 ];
                    SendData[ 5 ] = data[ 1 ];
                    var crc = SendDataSum;
                    SendData[ 6 ] = Required.LoByte( crc );
                    SendData[ 7 ] = Required.HiByte( crc );

                    return SerialErrorCode.Success;
                }
                return SerialErrorCode.IllegalArgumentError;
            }

            #endregion

        }

        /// <summary>
        /// Variable-length request; SendDataLen is set in SetData once the byte count is known. The
        /// reply is a fixed 8-byte echo of address and quantity.
        /// </summary>
        public class ForceMultipleCoils : JxcSerialCommand
        {
            #region Property

            public override FunctionCode FC
            {
                get
                {
                    return FunctionCode.ForceMultipleCoils;
                }
            }

            #endregion

            #region Constructor

            public ForceMultipleCoils( uint requestId, JXCController.Slave serialSlave )
                : base( requestId, serialSlave )
            {
                this.RecvDataLen = 8;
            }

            #endregion

            #region Method

            public SerialErrorCode SetData( byte bAddress, byte bLength, List<bool> isOns )
            {
                // The quantity is raised to the number of supplied states, so none are dropped. A
                // smaller list is padded with off states by the loop below.
                if( bLength < isOns.Count )
                {
                    bLength = (byte)isOns.Count;
                }

                // Ceiling of bLength / 8. For 10 coils: (10 + 7) >> 3 = 2 bytes.
                byte bByteCount = (byte)( ( ( bLength + 7 ) >> 3 ) & 0xFF );

                int bIdx = -1;
                // Frame is id, function, 2 address, 2 quantity, byte count, the data bytes and 2
                // CRC bytes. For 2 data bytes that is 2 + 4 + 5 = 11.
                this.SendDataLen = bByteCount + 4 + 5; // とことんまで外部アドレスとデータ要素の仕様に従うスタイル。  
                SendData[ 0 ] = Required.LoByte( (short)this.SerialSlave?.SlaveId );
                SendData[ 1 ] = Required.LoByte( (short)FC );
                SendData[ 2 ] = 0x00;
                SendData[ 3 ] = bAddress;
                SendData[ 4 ] = 0x00;
                SendData[ 5 ] = bLength;
                SendData[ 6 ] = bByteCount;
                // bIdx moves to the next data byte every eighth coil. With 10 coils, coils 0–7 go
                // to SendData[7] and coils 8–9 go to bits 0–1 of SendData[8].
                for( int i = 0; i < bLength; i++ )
                {
                    if( i % 8 == 0 )
                    {
                        bIdx++;
                    }
                    // Bits are packed least significant first, coil i going to bit i % 8. The OR
                    // relies on these data bytes starting at zero.
                    // States not supplied are sent as off.
                    SendData[ 7 + bIdx ] |= (byte)( Convert.ToByte( i < isOns.Count && isOns[ i ] ) << ( i % 8 ) );
                }
                var crc = SendDataSum;
                // The CRC follows the last data byte, at 7 + bByteCount and 8 + bByteCount.
                SendData[ 7 + bByteCount ] = Required.LoByte( crc );
                SendData[ 8 + bByteCount ] = Required.HiByte( crc );

                return SerialErrorCode.Success;
            }

            #endregion

        }

        /// <summary>
        /// Variable-length register write. SendDataLen is set in SetData, and the reply is a fixed
        /// 8-byte echo of address and quantity.
        /// </summary>
        public class WriteMultipleRegisters : JxcSerialCommand
        {
            #region Property

            public override FunctionCode FC
            {
                get
                {
                    return FunctionCode.WriteMultipleRegisters;
                }
            }

            #endregion

            #region Constructor

            public WriteMultipleRegisters( uint requestId, JXCController.Slave serialSlave )
                : base( requestId, serialSlave )
            {
                this.RecvDataLen = 8;
            }

            #endregion

            #region Method

            public SerialErrorCode SetData( uint wAddress, byte wLength, List<byte> sendData )
            {
                // Two bytes per register. The result is cast to byte, so a wLength above 127
                // wraps; the chunked caller sends at most 112 registers, which gives 224 bytes.
                byte dataLen = (byte)( wLength << 1 );
                this.SendDataLen = dataLen + 4 + 5; // とことんまで外部アドレスとデータ要素の仕様に従うスタイル。  
                SendData[ 0 ] = Required.LoByte( (short)this.SerialSlave?.SlaveId );
                SendData[ 1 ] = Required.LoByte( (short)FC );
                SendData[ 2 ] = Required.HiByte( (short)wAddress );
                SendData[ 3 ] = Required.LoByte( (short)wAddress );
                SendData[ 4 ] = 0x00;
                SendData[ 5 ] = wLength;
                SendData[ 6 ] = dataLen;
                // Missing bytes are sent as 0. For wLength 3 with only 4 bytes supplied, bytes
                // 7–10 come from sendData and 11–12 are zero, for a frame of 6 + 9 = 15 bytes.
                for( int i = 0; i < dataLen; i++ )
                {
                    byte bySend = 0;
                    if( i < sendData.Count )
                    {
                        bySend = sendData[ i ];
                    }
                    SendData[ 7 + i ] = bySend;
                }
                var crc = SendDataSum;
                SendData[ 7 + dataLen ] = Required.LoByte( crc );
                SendData[ 8 + dataLen ] = Required.HiByte( crc );

                return SerialErrorCode.Success;
            }

            #endregion

        }

        /// <summary>
        /// Byte counts of the frame parts. HeadLength covers id and function;
        /// ExceotionMessageLength, 2 + 2 + 1 = 5, is the size of an exception reply and is passed
        /// to RecvSeq.
        /// </summary>
        protected enum ModbusMessageLen
        {
            HeadLength = 2,
            CrcLength = 2,
            FrameLength = HeadLength + CrcLength,
            ExceotionMessageLength = HeadLength + CrcLength + 1,
            MaxMessageLength = 255,
        }

        public enum FunctionCode
        {
            None = 0,

            ReadCoils = 0x01,
            ReadInputDiscretes = 0x02,
            ReadMultipleRegisters = 0x03,
            WriteCoil = 0x05,
            Diagnostics = 0x08,
            ForceMultipleCoils = 0x0F,
            WriteMultipleRegisters = 0x10,
        }

        protected uint RequestId;

        /// <summary>
        /// MaxMessageLength 255 minus the 4-byte head and CRC frame, i.e. 251.
        /// </summary>
        protected const int MaxDataLength = 251;


        #region Constructor

        public JxcSerialProtocol( JxcSerialPort port )
            : base( port )
        {

        }

        #endregion


        #region Public Method

        /// <summary>
        /// Only raises a log event and returns Success; the port itself isn't opened in this
        /// method.
        /// </summary>
        public override SerialErrorCode OpenProtocol()
        {
            GetLogEvent?.Invoke(
                new Event
                {
                    IsFilter = false,
                    Date = GetDateTime(),
                    Function = SerialPort.PortName ?? "",
                    Data = $"COM Port open" 
                } );
            return SerialErrorCode.Success;
        }

        /// <summary>
        /// Only raises a log event; the port itself isn't closed in this method.
        /// </summary>
        public override void CloseProtocol()
        {
            GetLogEvent?.Invoke( 
                new Event 
                { 
                    IsFilter = false, 
                    Date = GetDateTime(), 
                    Function = SerialPort.PortName ?? "", 
                    Data = $"COM Port close" 
                } );
        }

        /// <summary>
        /// Any exception, including one from a null slave, is swallowed, and the last value
        /// assigned to result is returned.
        /// </summary>
        public SerialErrorCode SendReadCoils( JXCController.Slave slave, byte bAddress, byte bLength, bool isOnce )
        {
            var result = SerialErrorCode.Success;

            try
            {
                var cmd = new ReadCoils( RequestId, slave );
                cmd.SetData( bAddress, bLength );

                result = DeliverMessage( cmd, isOnce );
                if( result == SerialErrorCode.Success )
                {
                    // Skips id, function and byte count (3 bytes) and the 2 CRC bytes. Capacity is
                    // used as the reply length, which CheckData requires to equal Count.
                    cmd.SerialSlave.WriteOutDatas( bAddress, bLength, cmd.RecvData.GetRange( 3, cmd.RecvData.Capacity - 5 ));
                }
                // The lists are emptied and dropped once their data has been copied, so the
                // command can't be reused afterwards.
                cmd.RecvData.Clear();
                cmd.SendData.Clear();
                cmd.RecvData = null;
                cmd.SendData = null;
            }
            catch( Exception )
            {
            }

            return result;
        }

        /// <summary>
        /// Same flow as SendReadCoils, but the bits go to the slave's input image through
        /// WriteInDatas.
        /// </summary>
        public SerialErrorCode SendReadInputDiscretes( JXCController.Slave slave, byte bAddress, byte bLength, bool IsOnce )
        {
            var result = SerialErrorCode.Success;

            try
            {
                var cmd = new ReadInputDiscretes( this.RequestId, slave );
                cmd.SetData( bAddress, bLength );

                result = DeliverMessage( cmd, IsOnce );
                if( result == SerialErrorCode.Success )
                {
                    cmd.SerialSlave.WriteInDatas( bAddress, bLength, cmd.RecvData.GetRange( 3, cmd.RecvData.Capacity - 5 ) );
                }
                cmd.RecvData.Clear();
                cmd.SendData.Clear();
                cmd.RecvData = null;
                cmd.SendData = null;
            }
            catch( Exception )
            {
            }

            return result;
        }

        /// <summary>
        /// Reads in chunks of at most 112 registers and stops at the first failing chunk. For
        /// wLength 250 the chunks are 112, 112 and 26. One command object is reused and refilled
        /// for each chunk.
        /// </summary>
        public SerialErrorCode SendReadMultipleRegisters( JXCController.Slave slave, UInt32 wAddress, UInt32 wLength, bool isOnce = false )
        {
            SerialErrorCode result = SerialErrorCode.Success;
            try
            {
                var cmd = new ReadMultipleRegisters( RequestId, slave );
                UInt32 dwLength = wLength;
                UInt32 dwAddress = wAddress;
                while( result == SerialErrorCode.Success && dwLength > 0 ) 
                {
                    UInt32 dwLen = dwLength;
                    // 112 registers give a reply of 112 * 2 + 5 = 229 bytes, within the 255-byte
                    // MaxMessageLength.
                    if( dwLength > 112 )
                    {
                        dwLen = 112;
                    }
                    cmd?.SetData( dwAddress, (byte)dwLen );

                    result = DeliverMessage( cmd, isOnce );
                    if( result == SerialErrorCode.Success )
                    {
                        // The register bytes are stored in the EEPROM image and then copied to the
                        // buffer. The address and remaining count only advance after a successful
                        // chunk, so a failure leaves them at the failed chunk.
                        cmd?.SerialSlave?.WriteEeprom( dwAddress, dwLen, cmd.RecvData.GetRange( 3, cmd.RecvData.Capacity - 4 - 1 ) );
                        cmd?.SerialSlave?.CopyEep2Buffer( dwAddress, dwLen );
                        dwLength -= dwLen;
                        dwAddress += dwLen;
                    }
                }
                cmd.RecvData.Clear();
                cmd.SendData.Clear();
                cmd.RecvData = null;
                cmd.SendData = null;
            }
            catch( Exception )
            {
            }

            return result;
        }

        /// <summary>
        /// Reads 16 registers from 0x9000 in a single request and feeds the same bytes to both the
        /// EEPROM image and the status decoder. A null slave is rejected before any I/O.
        /// </summary>
        public SerialErrorCode SendReadStatus( JXCController.Slave slave, bool isOnce )
        {
            if( slave == null )
            {
                return SerialErrorCode.IllegalArgumentError;
            }

            SerialErrorCode result = SerialErrorCode.Success;
            try
            {
                UInt32 dwAddress = 0x9000;
                UInt32 dwLength = 16;
                var cmd = new ReadMultipleRegisters( RequestId, slave );

                cmd?.SetData( dwAddress, (byte)dwLength );

                result = DeliverMessage( cmd, isOnce );
                if( result == SerialErrorCode.Success )
                {
                    // 16 registers give 32 data bytes: the reply's 37 bytes minus 3 header and 2
                    // CRC bytes.
                    var data = cmd.RecvData.GetRange( 3, cmd.RecvData.Capacity - 4 - 1 );
                    cmd?.SerialSlave?.WriteEeprom( dwAddress, dwLength, data );
                    cmd?.SerialSlave?.WriteStatus( data );
                }

                cmd.RecvData.Clear();
                cmd.SendData.Clear();
                cmd.RecvData = null;
                cmd.SendData = null;
            }
            catch( Exception )
            {
            }

            return result;
        }

        /// <summary>
        /// On success only the one addressed output bit in the slave's image is updated.
        /// </summary>
        public SerialErrorCode SendWriteCoil( JXCController.Slave slave, byte bAddress, bool isOn, bool isOnce )
        {
            var result = SerialErrorCode.Success;

            try
            {
                var cmd = new WriteCoil( this.RequestId, slave );
                cmd.SetData( bAddress, isOn );

                result = DeliverMessage( cmd, isOnce );
                if( result == SerialErrorCode.Success )
                {
                    cmd.SerialSlave.WriteOutData( bAddress, isOn );
                }
                cmd.RecvData.Clear();
                cmd.SendData.Clear();
                cmd.RecvData = null;
                cmd.SendData = null;
            }
            catch( Exception )
            {
            }

            return result;
        }

        /// <summary>
        /// Sends the diagnostic echo with the fixed pattern 0x12, 0x34.
        /// </summary>
        public SerialErrorCode SendReturnQueryDataMessage( JXCController.Slave slave, bool isOnce )
        {
            return SendReturnQueryDataMessage( slave, new List<byte> { 0x12, 0x34 }, isOnce );
        }

        public SerialErrorCode SendReturnQueryDataMessage( JXCController.Slave slave, List<byte> data, bool isOnce )
        {
            var result = SerialErrorCode.Success;

            try
            {
                var cmd = new Diagnostics( this.RequestId, slave );
                // The result of SetData isn't checked; DeliverMessage runs whatever it returns.
                cmd.SetData( data );

                result = DeliverMessage( cmd, isOnce );
                cmd.RecvData.Clear();
                cmd.SendData.Clear();
                cmd.RecvData = null;
                cmd.SendData = null;
            }
            catch( Exception )
            {
            }

            return result;
        }

        /// <summary>
        /// On success the local outputs are taken from the frame as sent, not from the reply, which
        /// only echoes address and quantity.
        /// </summary>
        public SerialErrorCode SendForceMultipleCoils( JXCController.Slave slave, byte bAddress, byte bLength, List<bool> isOns, bool isOnce )
        {
            var result = SerialErrorCode.Success;

            try
            {
                var cmd = new ForceMultipleCoils( this.RequestId, slave );
                cmd.SetData( bAddress, bLength, isOns );

                result = DeliverMessage( cmd, isOnce );
                if( result == SerialErrorCode.Success )
                {
                    // SendData[5] is the quantity after any raise in SetData, and SendData[6] is
                    // the packed byte count, so GetRange(7, ...) yields exactly the packed coil
                    // bytes.
                    cmd.SerialSlave.WriteOutDatas( bAddress, cmd.SendData[ 5 ], cmd.SendData.GetRange( 7, cmd.SendData[ 6 ] ) );
                }
                cmd.RecvData.Clear();
                cmd.SendData.Clear();
                cmd.RecvData = null;
                cmd.SendData = null;

            }
            catch( Exception )
            {
            }

            return result;
        }

        /// <summary>
        /// Writes in chunks of at most 112 registers (224 data bytes, a 233-byte frame) and stops
        /// at the first failing chunk. sendData holds two bytes per register, in register order
        /// starting at wAddress.
        /// </summary>
        public SerialErrorCode SendWriteMultipleRegisters( JXCController.Slave slave, UInt32 wAddress, UInt32 wLength, List<byte> sendData, bool isOnce )
        {
            var result = SerialErrorCode.Success;
            try
            {
                var cmd = new WriteMultipleRegisters( RequestId, slave );
                UInt32 dwLength = wLength;
                UInt32 dwAddress = wAddress;
                while( result == SerialErrorCode.Success && dwLength > 0 )
                {
                    UInt32 dwLen = dwLength;
                    if( dwLength > 112 )
                    {
                        dwLen = 112;
                    }
                    // Byte offset of this chunk within sendData. For wLength 200, the second chunk
                    // starts at wAddress + 112, skips 224 bytes and takes 88 * 2 = 176 bytes.
                    List<byte> writeData = sendData.Skip( (int)( dwAddress - wAddress ) << 1 ).Take( (int)dwLen << 1 ).ToList();
                    cmd?.SetData( dwAddress, (byte)dwLen, writeData );

                    result = DeliverMessage( cmd, isOnce );
                    if( result == SerialErrorCode.Success )
                    {
                        // Only after the slave accepts a chunk is that range of the buffer copied
                        // into the EEPROM image.
                        cmd?.SerialSlave?.CopyBuffer2Eep( dwAddress, dwLen );
                        dwLength -= dwLen;
                        dwAddress += dwLen;
                    }
                }
                cmd.RecvData.Clear();
                cmd.SendData.Clear();
                cmd.RecvData = null;
                cmd.SendData = null;
            }
            catch( Exception )
            {
            }

            return result;
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Modbus RTU CRC-16: initial value 0xFFFF, processed bit by bit with the reflected
        /// polynomial 0xA001. An empty list returns 0xFFFF.
        /// </summary>
        private static UInt16 GetCrc16( List<byte> data )
        {
            UInt16 crc = 0xFFFF;

            int length = data.Count();
            for( int i = 0; i < length; i++ )
            {
                // Each byte is XORed into the low 8 bits, then shifted out one bit at a time.
                crc = (UInt16)( crc ^ data[ i ] );
                for( int j = 0; j < 8; j++ ) 
                {
                    // The low bit is tested before the shift; when it was set, the polynomial is
                    // applied after the shift.
                    bool carry = Convert.ToBoolean( crc & 0x0001 );
                    crc = (UInt16)( crc >> 1 );
                    if( carry ) 
                    {
                        crc = (UInt16)( crc ^ 0xA001 );
                    }
                }
            }

            return crc;
        }

        /// <summary>
        /// Applies the slave's baud rate, frame delay and silence setting, in that order, stopping
        /// at the first failure. The timeout is computed from the baud rate the port reports after
        /// the change.
        /// </summary>
        protected SerialErrorCode SetupSlaveCommTiming( JXCController.Slave slave )
        {
            // The cast of a null Baudrate to int throws. TransceiveMessage catches this and
            // reports ReplyTimeoutError.
            SerialErrorCode result = ChangeBaudRate( (int)slave?.Baudrate );
            if( result == SerialErrorCode.Success )
            {
                result = ChangeFrameDelay( slave != null ? slave.FrameDelay : (ushort)5 );
            }
            if( result == SerialErrorCode.Success )
            {
                SetupTimeout( SerialPort.BaudRate, slave != null ? slave.FrameSilence : (ushort)1 );
            }

            return result;
        }

        /// <summary>
        /// Leaves the port alone when the rate already matches. Otherwise it sets the rate and
        /// reads it back; a mismatch is reported as PortNotAvail.
        /// </summary>
        private SerialErrorCode ChangeBaudRate( Int32 baud )
        {
            SerialErrorCode result = SerialErrorCode.Success;
            if( SerialPort.BaudRate != baud )
            {
                SerialPort.BaudRate = baud;
                if( SerialPort.BaudRate != baud )
                {
                    result = SerialErrorCode.PortNotAvail;
                }
            }

            return result;
        }

        /// <summary>
        /// Always returns Success; it only stores the delay when it differs.
        /// </summary>
        private SerialErrorCode ChangeFrameDelay( UInt16 delay )
        {
            var result = SerialErrorCode.Success;
            if( this.FrameDelay != delay )
            {
                this.FrameDelay = delay;
            }

            return result;
        }


        /// <summary>
        /// One request/reply round. The send and receive log events are raised even when an earlier
        /// step failed, so the log shows what was (or wasn't) exchanged. Any exception is reported
        /// as ReplyTimeoutError.
        /// </summary>
        protected override SerialErrorCode TransceiveMessage( SerialCommand cmd, bool isLogFilter = false )
        {
            var result = SerialErrorCode.ReplyTimeoutError;

            try
            {
                result = SetupSlaveCommTiming( cmd?.SerialSlave );

                // Clearing first means the reply read below can't be mixed with a previous
                // exchange's bytes.
                cmd.RecvData.Clear();
                cmd.SendDate = GetDateTime();
                GetLogEvent?.Invoke( new Event {
                    IsFilter = isLogFilter,
                    Date = cmd.SendDate,
                    Function = $"Send: {ListAccess.ListToHexString( cmd.SendData, 1, 1, "" )} ({cmd.SendData.Count})",
                    Data = $"{ListAccess.ListToHexString( cmd.SendData, " " )}"
                } );
                if( result == SerialErrorCode.Success )
                {
                    result = SendSeq( cmd.SendData );
                }
                if( result == SerialErrorCode.Success ) 
                {
                    result = RecvSeq( cmd.RecvData, (int)ModbusMessageLen.ExceotionMessageLength );
                }
                // The receive time and log entry are recorded whether or not RecvSeq succeeded.
                cmd.RecvDate = GetDateTime();
                GetLogEvent?.Invoke(new Event {
                    IsFilter = isLogFilter,
                    Date = cmd.RecvDate,
                    Function = $"Recv: {ListAccess.ListToHexString( cmd.RecvData, 1, 1, "" )} ({cmd.RecvData.Count})",
                    Data = $"{ListAccess.ListToHexString( cmd.RecvData, " " )}"
                } );

                // Validation runs only on a reply that was received without error.
                if( result == SerialErrorCode.Success )
                {
                    result = CheckData( cmd );
                }
            }
            catch( Exception err )
            {
                result = SerialErrorCode.ReplyTimeoutError;
                Console.WriteLine( err );
            }

            return result;
        }

        /// <summary>
        /// Checks in a fixed order, and the first failing check decides the result: length, CRC,
        /// slave id echo, function code. Commands that aren't JxcSerialCommand get only the length
        /// check.
        /// </summary>
        protected SerialErrorCode CheckData( SerialCommand cmd )
        {
            var result = SerialErrorCode.Success;

            // The expected length is taken from RecvData's Capacity, so any short or overlong
            // reply is rejected before the CRC is read.
            if( cmd.RecvData.Count != cmd.RecvData.Capacity )
            {
                result = SerialErrorCode.IllegalValueResponse;
            }
            else if( cmd is JxcSerialCommand cmdCrc )
            {
                // The last byte is passed as the first MakeWord argument and the one before it as
                // the second, matching the order in which the command classes write their CRC
                // (LoByte, then HiByte).
                if( Required.MakeWord( cmd.RecvData[ cmd.RecvData.Count - 1 ], cmd.RecvData[ cmd.RecvData.Count - 2 ] ) != cmdCrc.RecvDataSum )
                {
                    result = SerialErrorCode.ChecksumError;
                }
                else if( cmd.RecvData[ 0 ] != cmd.SendData[ 0 ] )
                {
                    result = SerialErrorCode.IllegalAddressResponse;
                }
                else if( ( cmd.RecvData[ 1 ] & 0x7F ) != cmd.SendData[ 1 ] )
                {
                    // The top bit is masked off, so a reply whose function code has 0x80 set still
                    // passes this check when the lower bits match.
                    result = SerialErrorCode.IllegalFunctionResponse;
                }
            }

            return result;
        }
        #endregion
    }
}
