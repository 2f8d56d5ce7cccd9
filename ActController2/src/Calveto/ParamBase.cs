using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;

namespace ActController2.Calveto
{
	/// <summary>
	/// One parameter of the controller's memory at a word address: its edit text, the value read
	/// from the controller (Ctrl) and its state.
	/// </summary>
	[Serializable]
	public class ParamBase
	{
		/// <summary>
		/// The states of Calveto.EditStatus, plus the error kinds that no edit here produces.
		/// </summary>
		public enum StatusType
		{
			Undef = Calveto.EditStatus.Undef,
			NotChanged = Calveto.EditStatus.NotChanged,
			UpperLimitError = Calveto.EditStatus.UpperLimitError,
			LowerLimitError = Calveto.EditStatus.LowerLimitError,
			NotNumericError = Calveto.EditStatus.NotNumericError,
			Update = Calveto.EditStatus.Update,
			WriteError,
			EXCLUSIVE_ERROR,
			OutOfRange,
		}

		public int No { get; set; }
		public string Name { get; set; } = string.Empty;
		public string Info { get; set; } = string.Empty;
		public string Unit { get; set; } = string.Empty;
		public double Shift { get; set; } = 1;
		public bool NeedReset { get; set; }
		public CndVisible CndVisible { get; set; }

		/// <summary>The word address as four hex digits, as the definition files hold it.</summary>
		[Browsable(false)]
		public string WordAddress
		{
			get => WordAddressDec.ToString("X4");
			set => WordAddressDec = Convert.ToUInt32(value, 16);
		}
		[XmlIgnore]
		public virtual uint WordAddressDec { get; set; }

		public virtual int Byte => 2;
		public virtual int Bit => Byte * 8;
		/// <summary>A low-byte parameter lies one byte after the high byte of its word.</summary>
		public uint ByteAddress => (WordAddressDec << 1) + (this is Int1ByteLo ? 1u : 0u);
		public virtual uint BitAddress => ByteAddress << 3;
		public uint Word => (uint)(Byte + 1) >> 1;

		[XmlIgnore]
		public virtual string StrEdit { get; set; } = string.Empty;
		[XmlIgnore]
		public virtual string StrEditInch { get => StrEdit; set => StrEdit = value; }
		[XmlIgnore]
		public virtual string StrCtrl { get; set; } = string.Empty;
		[XmlIgnore]
		public string StrCtrlInch { get; set; } = string.Empty;

		public virtual string StrDefault => string.Empty;
		public virtual string FormattedUnit => Calveto.Unit.GetCurrentUnitString(Unit);
		public string FormattedInfo => Info ?? string.Empty;

		public virtual StatusType EditStatus => StrCtrl != StrEdit ? StatusType.Update : StatusType.NotChanged;

		public void ClearStrCtrl()
		{
			StrCtrl = string.Empty;
			StrCtrlInch = string.Empty;
		}

		public virtual List<byte> EditToByteList() => new List<byte>(new byte[Byte]);
		public virtual int ToStrCtrl(List<byte> data, uint offset) => Bit;
		public virtual int ToStrEdit(List<byte> data, uint offset) => Bit;

		/// <summary>A format with as many decimals as the step has, e.g. "{0:F2}" for 0.01.</summary>
		public string GetDoubleFmt(double shift) => "{0:F" + Decimals(shift) + "}";
		/// <summary>Inch values take two decimals more than their mm step.</summary>
		public string GetDoubleFmtInch(double shift) => "{0:F" + (Decimals(shift) + 2) + "}";
		public double ToInch(double mm) => mm / (double)Calveto.Unit.InchCoef;
		private static int Decimals(double shift) => (int)Math.Round(Math.Abs(Math.Min(0d, Math.Log10(shift))));

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0:X4}h / {1}", WordAddressDec, Name);
	}

	/// <summary>
	/// A reference to another parameter by word address (negative: its value counts negative),
	/// read from the controller (IsRefEeprom) or from the edit, plus a fixed offset.
	/// </summary>
	[Serializable]
	public class RefAddress
	{
		public int WordAddressDec { get; set; }
		public bool IsRefEeprom { get; set; }
		public int OffsetValue { get; set; }
	}

	/// <summary>Shows a parameter only while the word at RefAddress holds Value.</summary>
	[Serializable]
	public class CndVisible
	{
		public RefAddress RefAddress { get; set; }
		public int Value { get; set; }
		public bool Visible { get; set; } = true;
	}
}
