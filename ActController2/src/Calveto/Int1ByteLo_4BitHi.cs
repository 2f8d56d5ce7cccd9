using System;
using System.Collections.Generic;

namespace ActController2.Calveto
{
	/// <summary>
	/// The high nibble (bits 7-4) of a low byte. EditToByteList gives the value already in bits
	/// 7-4, to be ORed with the low nibble of the next item.
	/// </summary>
	[Serializable]
	public class Int1ByteLo_4BitHi : Int1ByteLo
	{
		public override int Bit => 4;
		public override uint BitAddress => ByteAddress << 3;
		public override List<byte> EditToByteList() => new List<byte>() { (byte)(Math.Min(Edit, 0xf) << 4) };
		public override int ToStrCtrl(List<byte> data, uint offset) => base.ToStrCtrl(new List<byte>() { (byte)(data[(int)offset] >> 4) }, 0);
		public override int ToStrEdit(List<byte> data, uint offset) => base.ToStrEdit(new List<byte>() { (byte)(data[(int)offset] >> 4) }, 0);
	}
}
