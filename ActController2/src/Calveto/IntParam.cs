/*
 * Converts a numeric controller parameter of type T between big-endian bytes, raw values and
 * display text. ToStrCtrl and ToStrEdit read the bytes through ReadValue, scale the result by
 * Shift and format it with GetDoubleFmt. The StrEdit and StrCtrl setters parse the text back into
 * Edit and Ctrl through TryParse. EditStatus checks the parse, then Min and Max, then compares the
 * edit text with the controller text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace ActController2.Calveto
{
	/// <summary>
	/// A numeric parameter: Edit and Ctrl hold the raw values, StrEdit and StrCtrl the same values
	/// times Shift as text.
	/// </summary>
	[Serializable]
	public class IntParam<T> : ParamBase
	{
		public T Default { get; set; }
		public T Min { get; set; }
		public T Max { get; set; }
		[XmlIgnore]
		public T Edit { get; set; }
		[XmlIgnore]
		public T Ctrl { get; set; }
		public RefAddress MaxRefAddress { get; set; }
		public RefAddress MaxRefOfsAddress { get; set; }
		public RefAddress MinRefAddress { get; set; }
		public RefAddress MinRefOfsAddress { get; set; }
		public RefAddress SkipOffsetRefAddress { get; set; }

		private string strEdit = string.Empty;
		private string strCtrl = string.Empty;

		[XmlIgnore]
		public override string StrEdit
		{
			get => strEdit;
			set
			{
				strEdit = value ?? string.Empty;
				// Text that does not parse is still stored, while Edit keeps its last value;
				// EditStatus then reports NotNumericError.
				if (TryParse(strEdit, false, out T raw)) { Edit = raw; }
			}
		}

		[XmlIgnore]
		public override string StrEditInch
		{
			// Only a Unit containing "{Unit}" is converted: Edit 1234 with Shift 0.01 gives 12.34
			// mm, divided by InchCoef and shown with four decimals.
			get => Unit.Contains("{Unit}") ? string.Format(GetDoubleFmtInch(Shift), ToInch(ToDouble(Edit) * Shift)) : StrEdit;
			set
			{
				// TryParse multiplies inch text by InchCoef, so StrEdit always receives millimetre
				// text.
				if (Unit.Contains("{Unit}") && TryParse(value, true, out T raw)) { StrEdit = string.Format(GetDoubleFmt(Shift), ToDouble(raw) * Shift); }
				else { StrEdit = value; }
			}
		}

		[XmlIgnore]
		public override string StrCtrl
		{
			get => strCtrl;
			set
			{
				strCtrl = value ?? string.Empty;
				if (TryParse(strCtrl, false, out T raw)) { Ctrl = raw; }
			}
		}

		public override string StrDefault => string.Format(GetDoubleFmt(Shift), ToDouble(Default) * Shift);

		public override StatusType EditStatus
		{
			get
			{
				if (!TryParse(StrEdit, false, out T _)) { return StatusType.NotNumericError; }
				if (ToDouble(Edit) < ToDouble(Min)) { return StatusType.LowerLimitError; }
				if (ToDouble(Edit) > ToDouble(Max)) { return StatusType.UpperLimitError; }
				// The texts are compared, not the raw values, so an entry such as "5" against a
				// controller "5.00" counts as Update.
				return StrCtrl != StrEdit ? StatusType.Update : StatusType.NotChanged;
			}
		}

		public override int ToStrCtrl(List<byte> data, uint offset)
		{
			double value = ReadValue(data, offset);
			StrCtrl = string.Format(GetDoubleFmt(Shift), value * Shift);
			StrCtrlInch = Unit.Contains("{Unit}") ? string.Format(GetDoubleFmtInch(Shift), ToInch(value * Shift)) : StrCtrl;
			// Returns the bit width read.
			return Bit;
		}

		public override int ToStrEdit(List<byte> data, uint offset)
		{
			StrEdit = string.Format(GetDoubleFmt(Shift), ReadValue(data, offset) * Shift);
			return Bit;
		}

		/// <summary>Reads Byte bytes high byte first; signed when the parameter may go below zero.</summary>
		private double ReadValue(List<byte> data, uint offset)
		{
			long value = 0;
			for (int i = 0; i < Byte; i++)
			{
				value = (value << 8) | data[(int)offset + i];
			}
			int bits = Byte * 8;
			// Sign extension: with Byte 2, 0xFFFE reads as 65534, bit 15 is set, and subtracting
			// 65536 gives -2; the bits < 64 test keeps the shift within a long.
			if (ToDouble(Min) < 0 && bits < 64 && (value & (1L << (bits - 1))) != 0)
			{
				value -= 1L << bits;
			}
			return value;
		}

		/// <summary>Text in the display unit to the raw value: 12.34 with Shift 0.01 gives 1234.</summary>
		private bool TryParse(string text, bool isInch, out T raw)
		{
			raw = default;
			if (!double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out double value)) { return false; }
			if (isInch) { value *= (double)Calveto.Unit.InchCoef; }
			// Rounds to the nearest raw step; a value outside T's range makes Convert.ChangeType
			// throw instead of returning false.
			raw = (T)Convert.ChangeType(Math.Round(value / Shift), typeof(T), CultureInfo.InvariantCulture);
			return true;
		}

		private static double ToDouble(T value) => Convert.ToDouble(value, CultureInfo.InvariantCulture);
	}
}
