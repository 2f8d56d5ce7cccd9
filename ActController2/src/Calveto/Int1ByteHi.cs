/*
 * Packs an integer parameter into one byte for sending, and renders one received byte at
 * data[offset] as display text. The text is the byte value scaled by Shift and formatted with the
 * digit format for Shift.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ActController2.Calveto
{
	[Serializable]
	public class Int1ByteHi : IntParam<int>
	{
		public override int Byte => 1;

		public override List<byte> EditToByteList()
		{
			// Values below zero are not clamped: Edit & 0xff keeps only the low bits, so -1 is
			// sent as 0xFF.
			List<byte> sendDatas = new List<byte>(Byte);
			// Values above 255 saturate to 0xFF.
			if (Edit > 255)
				sendDatas.Add((byte)0xff);
			else
				sendDatas.Add((byte)(Edit & 0xff));
			return sendDatas;
		}

		public override int ToStrCtrl(List<byte> data, uint offset)
		{
			// Reads one unsigned byte, range 0 to 255.
			int value = data[(int)offset] & 0xff;
			//表示桁数調整
			StrCtrl = string.Format(GetDoubleFmt(Shift), value * Shift);
			//インチ変換がある場合は、インチ用文字列を作成
			if (Unit.Contains("{Unit}"))
				StrCtrlInch = string.Format(GetDoubleFmtInch(Shift), ToInch(value * Shift));
			else
				StrCtrlInch = StrCtrl;

			return Bit;
		}

		public override int ToStrEdit(List<byte> data, uint offset)
		{
			int value = data[(int)offset] & 0xff;
			//表示桁数調整
			StrEdit = string.Format(GetDoubleFmt(Shift), value * Shift);
			return Bit;
		}
	}
}
