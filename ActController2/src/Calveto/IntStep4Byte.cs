/*
 * Packs a step parameter's edit value into four bytes, most significant byte first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace ActController2.Calveto
{
    [Serializable]
    public class IntStep4Byte : StepBase
    {
        //値を格納するバイト列
        public override List<byte> EditToByteList()
        {
            List<byte> tmpbyteList = new List<byte>(Byte);
            // Keeps the low 32 bits and reverses the little-endian result, e.g. 0x00012345 becomes
            // 00 01 23 45.
            tmpbyteList.AddRange(BitConverter.GetBytes((int)(Edit & 0xFFFFFFFF)));
            tmpbyteList.Reverse();
            return tmpbyteList;
        }
        //整数型データのバイト数（４バイト）
        public override int Byte { get; } = 4;
    }
}
