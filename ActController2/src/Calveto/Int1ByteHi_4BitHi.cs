using System;
using System.Collections.Generic;

namespace ActController2.Calveto
{
	/// <summary>
	/// The high nibble (bits 7-4) of a high byte, packed as Int1ByteLo_4BitHi is.
	/// </summary>
	[Serializable]
	public class Int1ByteHi_4BitHi : Int1ByteHi
	{
		public override int Bit => 4;
		public override uint BitAddress => ByteAddress << 3;
		public override List<byte> EditToByteList() => new List<byte>() { (byte)(Math.Min(Edit, 0xf) << 4) };
		public override int ToStrCtrl(List<byte> data, uint offset) => base.ToStrCtrl(new List<byte>() { (byte)(data[(int)offset] >> 4) }, 0);
		public override int ToStrEdit(List<byte> data, uint offset) => base.ToStrEdit(new List<byte>() { (byte)(data[(int)offset] >> 4) }, 0);
	}

	/// <summary>
	/// The low nibble (bits 3-0) of a high byte, as Int1ByteLo_4BitLo is of a low byte.
	/// </summary>
	[Serializable]
	public class Int1ByteHi_4BitLo : Int1ByteHi
	{
		public override int Bit => 4;
		public override uint BitAddress => (ByteAddress << 3) + 4;
		public override List<byte> EditToByteList() => new List<byte>() { (byte)Math.Min(Edit, 0xf) };
		public override int ToStrCtrl(List<byte> data, uint offset) => base.ToStrCtrl(new List<byte>() { (byte)(data[(int)offset] & 0xf) }, 0);
		public override int ToStrEdit(List<byte> data, uint offset) => base.ToStrEdit(new List<byte>() { (byte)(data[(int)offset] & 0xf) }, 0);
	}
}
