/*
 * Treats the low four bits of one byte as the parameter value. EditToByteList clamps the edited
 * value to 15, and ToStrCtrl and ToStrEdit mask the byte at offset to its low nibble before
 * scaling by Shift and formatting.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ActController2.Calveto
{
	[Serializable]
	public class Int1ByteLo_4BitLo : Int1ByteLo
	{
		public override int Bit => 4;
		/// <summary>
		/// This is the bit position of the nibble, so byte address 3 gives 3*8+4 = 28.
		/// </summary>
		public override uint BitAddress => (ByteAddress << 3) + 4;

		public Int1ByteLo_4BitLo()
		{
		}

		public override List<byte> EditToByteList()
		{
			if (Edit > 0xf)
				return new List<byte>() { 0xf };
			else
				return new List<byte>() { (byte)(Edit & 0xf) };
		}

		public override int ToStrCtrl(List<byte> data, uint offset)
		{
			int value = data[(int)offset] & 0xf;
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
			int value = data[(int)offset] & 0xf;
			//表示桁数調整
			StrEdit = string.Format(GetDoubleFmt(Shift), value * Shift);
			return Bit;
		}
	}
}
