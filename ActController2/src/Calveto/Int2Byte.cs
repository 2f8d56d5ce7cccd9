/*
 * Sends a parameter as two bytes, high byte first, and clamps values above 0xFFFF.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ActController2.Calveto
{
	[Serializable]
	public class Int2Byte : IntParam<int>
	{
		public override int Byte => 2;

		public override List<byte> EditToByteList()
		{
			List<byte> sendDatas = new List<byte>(this.Byte);
			// Values above 0xFFFF send FF FF. Otherwise, on a little-endian host, 0x1234 comes out
			// of BitConverter as 34 12 and is sent as 12 34.
			if (Edit > 0xffff)
				sendDatas.AddRange(BitConverter.GetBytes((ushort)0xffff));
			else
				sendDatas.AddRange(BitConverter.GetBytes((short)(Edit & 0xffff)));
			//endian変換
			sendDatas.Reverse();
			return sendDatas;
		}
	}
}
