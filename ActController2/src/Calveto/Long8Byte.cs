/*
 * Reads and writes a 64-bit parameter as eight bytes, high byte first. ToStrCtrl and ToStrEdit
 * rebuild the value from the bytes at offset, multiply it by Shift and format it, and
 * EditToByteList reverses the BitConverter bytes of Edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ActController2.Calveto
{
	[Serializable]
	public class Long8Byte : IntParam<Int64>
	{
		public override int Byte => 8;

		public override int ToStrCtrl(List<byte> data, uint offset)
		{
			Int64 value = 0;
			// Each pass shifts the total left one byte and adds the next byte, so trailing bytes
			// 01 02 give 0x0102 = 258.
			for(int i = 0; i < Byte; i++)
			{
				value <<= 8;
				value += data[i + (int)offset];
			}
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
			Int64 value = 0;
			for (int i = 0; i < Byte; i++)
			{
				value <<= 8;
				value += data[i + (int)offset];
			}
			//表示桁数調整
			StrEdit = string.Format(GetDoubleFmt(Shift), value * Shift);
			return Bit;
		}

		public override List<byte> EditToByteList()
		{
			List<byte> sendDatas = new List<byte>(Byte);
			sendDatas.AddRange(BitConverter.GetBytes(Edit));
			//endian変換
			sendDatas.Reverse();
			return sendDatas;
		}
	}
}
