/*
 * A text parameter whose controller and edited strings are built from Byte bytes at offset, one
 * char per byte, stopping at the first zero byte. It has no unit, so the inch string equals the
 * plain one.
 */
using System;
using System.Collections.Generic;

namespace ActController2.Calveto
{
	[Serializable]
	public class StrParam : ParamBase
	{
		public string Default { set; get; }
		public string Ctrl { set; get; }
		public string Edit { set; get; }
		public override string FormattedUnit => "-";

		public override string ToString()
		{
			// The word address is shown as four hex digits, so 0x12 becomes 0012h, followed by the
			// name and info padded to fixed widths.
			return string.Format("{0:X4}h / {1} /  \r\n{2}", WordAddressDec, Name.PadRight(20), FormattedInfo.PadRight(40));
		}

		public override string StrDefault => Default;

		public override int ToStrCtrl(List<byte> data, uint offset)
		{
			string str = string.Empty;
			for(int i = 0; i < Byte; i++)
			{
				if (data[i + (int)offset] == '\0') //null以後は表示を無視
					break;
				str += ((char)data[i + (int)offset]).ToString();
			}
			StrCtrl = str;
			StrCtrlInch = StrCtrl;

			return Bit;
		}

		public override int ToStrEdit(List<byte> data, uint offset)
		{
			string str = string.Empty;
			for (int i = 0; i < Byte; i++)
			{
				if (data[i + (int)offset] == '\0') //null以後は表示を無視
					break;
				str += ((char)data[i + (int)offset]).ToString();
			}
			StrEdit = str;
			return Bit;
		}
	}
}
