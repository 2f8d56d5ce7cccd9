/*
 * Packs a step parameter's edit value into two bytes, most significant byte first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace ActController2.Calveto
{
    [Serializable]
    public class IntStep2Byte : StepBase
    {
        public IntStep2Byte()
            : base()
        {
        }

        //値を格納するバイト列
        public override List<byte> EditToByteList()
        {
            // The capacity only reserves space; the list starts empty.
            List<byte> tmpbyteList = new List<byte>(Byte);

            // Values above 0xFFFF saturate to FF FF instead of wrapping.
            if(Edit > 0xFFFF)
            {
                tmpbyteList.AddRange(BitConverter.GetBytes((ushort)0xFFFF));
            }
            else
            {
                // Otherwise only the low 16 bits are kept, so -1 becomes FF FF.
                tmpbyteList.AddRange(BitConverter.GetBytes((Int16)(Edit & 0xFFFF)));
            }
            // BitConverter returns the platform's byte order, which is little-endian on x86 and
            // x64, so reversing gives most-significant first: 0x1234 becomes 12 34.
            tmpbyteList.Reverse();
            return tmpbyteList;
        }
        //整数型データのバイト数（２バイト）
        public override int Byte { get; } = 2;
    }
}
