/*
 * Sends the parameter as four bytes, high byte first, by reversing BitConverter output, so on a
 * little-endian host 0x01020304 is sent as 01 02 03 04.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ActController2.Calveto
{
	[Serializable]
	public class Int4Byte : IntParam<int>
	{
		public override int Byte => 4;

		public override List<byte> EditToByteList()
		{
			List<byte> sendDatas = new List<byte>(Byte);
			sendDatas.AddRange(BitConverter.GetBytes((int)(Edit & 0xffffffff)));
			//endian変換
			sendDatas.Reverse();
			return sendDatas;
		}
	}
}
