using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ActController2.Calveto
{
	/// <summary>
	/// ComboBox用パラメータデータ 上位バイトの上位4ビット
	/// </summary>
	[Serializable]
	public class Combo1ByteHi_4BitHi : Int1ByteHi_4BitHi
	{
		[Browsable(false)]
		[XmlElement(typeof(ComboBoxSrc))]
		public List<ComboBoxSrc> ComboTable;
	}

	/// <summary>
	/// ComboBox用パラメータデータ 上位バイトの下位4ビット
	/// </summary>
	[Serializable]
	public class Combo1ByteHi_4BitLo : Int1ByteHi_4BitLo
	{
		[Browsable(false)]
		[XmlElement(typeof(ComboBoxSrc))]
		public List<ComboBoxSrc> ComboTable;
	}

	/// <summary>The controller's unit selection (a one-byte choice).</summary>
	[Serializable]
	public class UnitCode : Combo1ByteLo { }

	/// <summary>The controller's parameter protection level (a one-byte choice).</summary>
	[Serializable]
	public class ProtectCode : Combo1ByteLo { }

	/// <summary>The model name: 16 ASCII characters, NUL padded.</summary>
	[Serializable]
	public class Model : String16Byte
	{
		public override List<byte> EditToByteList()
		{
			var data = new List<byte>(System.Text.Encoding.ASCII.GetBytes(StrEdit ?? string.Empty));
			data.AddRange(new byte[Byte]);
			return data.GetRange(0, Byte);
		}
	}
}
