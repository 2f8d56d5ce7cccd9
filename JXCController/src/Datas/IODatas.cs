/*
 * Keeps two fixed-length bit images, one for inputs and one for outputs, each 128 points by
 * default, stored as bool lists indexed by point number. Writes arrive either as bool lists or as
 * packed bytes, which WriteDatas unpacks least significant bit first. Reads return a sub-range of
 * either image. Ranged writes and reads trim to the data supplied and to the image length, while
 * WriteData indexes directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JXCController.Datas
{
    public class IODatas
    {
        private const int IOSize = 128;

        private List<bool> InData;
        private List<bool> OutData;

        public IODatas(int ioSize = IOSize)
        {
            this.InData = new List<bool>(new bool[ioSize]);
            this.OutData = new List<bool>(new bool[ioSize]);
        }

        public bool WriteOutDatas(int bAddress, int bLength, List<bool> data)
        {
            //コピー終了位置
            int iEnd = bAddress + bLength;

            //コピー元の方が小さい場合は、耐える長さまで
            if (bLength > data.Count)
            {
                iEnd = bAddress + data.Count;
            }

            //出力先の長さが足りない場合は、足りる長さまで
            int outLength = this.OutData?.Count ?? 0;
            // Trimming to the image length keeps a long write from throwing. Points past the end
            // are dropped without notice, and true is still returned.
            if (outLength < iEnd) { iEnd = outLength; }

            for (int i = bAddress; i < iEnd; i++)
            {
                // This call passes isOutput as true, so this overload only ever changes the output
                // image.
                this.WriteData(i, data[i - bAddress], true);
            }

            return true;
        }

        public bool WriteData(int bAddress, bool data, bool isOutput = false)
        {
            if (isOutput)
            {
                // There is no bounds check here: an index outside 0 to Count-1 makes List throw
                // ArgumentOutOfRangeException.
                this.OutData[bAddress] = data;
            }
            else
            {
                this.InData[bAddress] = data;
            }

            return true;
        }

        public bool WriteInDatas(int bAddress, int bLength, List<byte> data)
        {
            return this.WriteDatas(bAddress, bLength, data, false);
        }

        public bool WriteOutDatas(int bAddress, int bLength, List<byte> data)
        {
            return this.WriteDatas(bAddress, bLength, data, true);
        }

        private bool WriteDatas(int bAddress, int bLength, List<byte> data, bool isOutput = false)
        {
            //書き込み先の入出力用データ本体
            List<bool> dest = this.InData;

            if (isOutput)
            {
                dest = this.OutData;
            }


            //出力データから、入出力1行分のデータを復元する　LSB first 上位bitがデバイス番号の大きい方
            List<bool> source = new List<bool>(bLength);

            // Each byte adds exactly eight bits, so source ends up holding eight times the byte
            // count regardless of bLength. The capacity passed when source is created is only a
            // hint.
            foreach (var d in data)
            {
                var b = d;

                for (var i = 0; i < 8; i++)
                {
                    // Example: with bLength 8, byte 0x05 unpacks to true, false, true and then
                    // five false, so written at address 16 it sets points 16 and 18 and clears
                    // points 17 and 19 to 23.
                    source.Add(Convert.ToBoolean(b & 0x01));
                    b >>= 1;
                }
            }


            //コピー終了位置
            int iEnd = bAddress + bLength;

            //コピー元の方が小さい場合は、耐える長さまで
            if (bLength > source.Count)
            {
                // This trims the end to the unpacked bit count. Surplus bits beyond bLength are
                // never copied, because iEnd otherwise stays at bAddress + bLength.
                iEnd = bAddress + source.Count;
            }

            //出力先の長さが足りない場合は、足りる長さまで
            int outLength = dest?.Count ?? 0;
            if (outLength < iEnd) { iEnd = outLength; }

            for (int i = bAddress; i < iEnd; i++)
            {
                dest[i] = source[i - bAddress];
            }


            return true;
        }

        public List<bool> ReadInData(uint bAddress, uint bLength)
        {
            return this.ReadData(bAddress, bLength, false);
        }

        public List<bool> ReadOutData(uint bAddress, uint bLength)
        {
            return this.ReadData(bAddress, bLength, true);
        }

        private List<bool> ReadData(uint bAddress, uint bLength, bool isOutput = false)
        {
            var length = bLength;

            List<bool> source = this.InData;

            if (isOutput)
            {
                source = this.OutData;
            }

            if ((bAddress + length) > source.Count)
            {
                // The length is shortened to what remains in the image. For example, address 120
                // and length 16 on 128 points returns eight values.
                length = (uint)source.Count - bAddress;
            }

            return source.GetRange((int)bAddress, (int)length);
        }

    }
}
