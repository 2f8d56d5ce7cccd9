/*
 * Holds a controller EEPROM image in memory as a flat byte list addressed in 16-bit words. Each
 * word is two bytes starting at byte offset address times two. Read and Write move ranges of
 * words, and the byte and word accessors build on them by reading one or two words and treating
 * the first byte as the high byte. Out-of-range reads give null or zero instead of throwing, and
 * Write quietly trims to what fits. Copy replaces the whole image, size included, with a copy of
 * another list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JXCController.Datas
{
    public class EepromDatas
    {
        //ACの場合のサイズ
        private const int eepromSize = 74782;

        private List<byte> eeprom;

        public EepromDatas(int eepSize = eepromSize)
        {
            // The image starts zero-filled. The default of 74782 bytes is exactly the 37391 words
            // that Read() returns.
            this.eeprom = new List<byte>(new byte[eepSize]);
        }

        public void Copy(List<byte> copyFrom)
        {
            this.eeprom = new List<byte>(copyFrom);
        }

        public void Copy(EepromDatas copyFrom)
        {
            this.Copy(copyFrom.eeprom);
        }

        public List<byte> Read()
        {
            // 37391 words times two is 74782 bytes, the default size. If Copy installs a shorter
            // buffer, this call returns null.
            return this.Read(0, 37391);     //全領域
        }

        public List<byte> Read(uint waddress, uint wlength)
        {
            uint biteIndex = waddress << 1;
            uint biteLength = wlength << 1;

            // A missing buffer counts as length zero. Example: address 10 and length 3 cover bytes
            // 20 to 25, so the buffer needs at least 26 bytes.
            if ((this.eeprom?.Count ?? 0) >= (biteIndex + biteLength))
            {
                return this.eeprom.GetRange((int)biteIndex, (int)biteLength);
            }
            else
            {
                return null;
            }
        }

        public bool Write(uint wAddress, uint wLength, List<byte> data)
        {
            //コピー開始位置
            uint biteIndex = wAddress << 1;

            //コピー長さ
            uint biteLength = wLength << 1;

            //コピー終了位置
            uint biteEndIndex = biteIndex + biteLength;

            //コピー元の方が小さい場合は、耐える長さまで
            if (biteLength > (data?.Count ?? 0))
            {
                // Example: address 5 and length 4 words with only 6 data bytes give an end of 16,
                // so only bytes 10 to 15 are written. A null data list gives an end equal to the
                // start, and nothing is written.
                biteEndIndex = biteIndex + (uint)(data?.Count ?? 0);
            }

            //コピー先の長さが足りない場合は、足りる長さまで
            var eepLength = (uint)(this.eeprom?.Count ?? 0);
            // If the start already lies past the buffer end, the end is now below the start and
            // the loop writes nothing. The method still returns true, so callers cannot tell a
            // short copy from a full one.
            if (eepLength < biteEndIndex) { biteEndIndex = eepLength; }

            for (var i = biteIndex; i < biteEndIndex; i++)
            {
                this.eeprom[(int)i] = data[(int)(i - biteIndex)];
            }

            return true;
        }

        public byte ReadHiByte(uint wAddress)
        {
            var data = this.Read(wAddress, 1);

            if (data?.Count == 2)
            {
                return data[0];
            }
            else
            {
                return 0;
            }
        }

        public void WriteHiByte(uint wAddress, byte value)
        {
            var data = this.Read(wAddress, 1);
            if (data?.Count == 2)
            {
                data[0] = value;
                // This asks for two words, but Write trims the copy to the two bytes held in data,
                // so only this one word changes.
                this.Write(wAddress, 2, data);
            }
        }

        public byte ReadLoByte(uint wAddress)
        {
            var data = this.Read(wAddress, 1);

            if (data?.Count == 2)
            {
                return data[1];
            }
            else
            {
                return 0;
            }
        }

        public void WriteLoByte(uint wAddress, byte value)
        {
            var data = this.Read(wAddress, 1);
            if (data?.Count == 2)
            {
                data[1] = value;
                this.Write(wAddress, 2, data);
            }
        }

        public short ReadWord(uint wAddress)
        {
            var data = this.Read(wAddress, 1);

            if (data?.Count == 2)
            {
                // List.Reverse swaps the bytes in place, turning the stored high-byte-first order
                // into the order BitConverter expects on little-endian machines. For example,
                // stored bytes 0x12 and 0x34 give 0x1234.
                if (BitConverter.IsLittleEndian) { data.Reverse(); }

                return BitConverter.ToInt16(data.ToArray(), 0);
            }
            else
            {
                // Zero is also a valid stored value, so callers cannot use it to detect a read
                // that went out of range.
                return 0;
            }
        }

        public int ReadDWord(uint wAddress)
        {
            var data = this.Read(wAddress, 2);

            if (data?.Count == 4)
            {
                // The same in-place reversal applies to all four bytes, so the first stored byte
                // becomes the most significant byte of the result.
                if (BitConverter.IsLittleEndian) { data.Reverse(); }

                return BitConverter.ToInt32(data.ToArray(), 0);
            }
            else
            {
                return 0;
            }
        }

    }
}
