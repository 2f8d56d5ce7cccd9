/*
 * Converts between millimetres and inches at 25.4 mm per inch, snapped to a step shift, and holds
 * the global unit state. MmToInch rounds away from zero and InchToMm rounds toward zero. IsInch
 * and Text treat a Degree controller as never inch, and Text supplies the string that replaces
 * {Unit}.
 */
using System;

namespace ActController2.Calveto
{
	/// <summary>
	/// 単位変換処理
	/// </summary>
	public static class Unit
	{
		/// <summary>
		/// mm→in
		/// </summary>
		/// <param name="shift"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public static decimal MmToInch(decimal shift, decimal value)
		{
			// Rounds away from zero. With shift 0.001, 1 mm is 0.03937 in and becomes 0.040, and
			// -1 mm becomes -0.040.
			if (value >= 0)
				value = CeilingMmToInch(shift, value);
			else
				value = FloorMmToInch(shift, value);
			return value;
		}

		/// <summary>
		/// in→mm
		/// </summary>
		/// <param name="shift"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public static decimal InchToMm(decimal shift, decimal value)
		{
			// Rounds toward zero. With shift 0.01, 0.123 in is 3.1242 mm, which becomes 3.12, and
			// -0.123 in becomes -3.12.
			if (value >= 0)
				value = FloorInchToMm(shift, value);
			else
				value = CeilingInchToMm(shift, value);
			return value;
		}

		/// <summary>
		/// All stepped conversions divide by shift, so a zero shift throws DivideByZeroException.
		/// </summary>
		public static decimal RoundMmToInch(decimal shift, decimal value)
		{
			value /= InchCoef;
			return Math.Round(value / shift) * shift;
		}

		public static decimal RoundInchToMm(decimal shift, decimal value)
		{
			value *= InchCoef;
			return Math.Round(value / shift) * shift;
		}

		public static decimal FloorMmToInch(decimal shift, decimal value)
		{
			value /= InchCoef;
			return Math.Floor(value / shift) * shift;
		}

		public static decimal FloorInchToMm(decimal shift, decimal value)
		{
			value *= InchCoef;
			return Math.Floor(value / shift) * shift;
		}

		public static decimal CeilingMmToInch(decimal shift, decimal value)
		{
			value /= InchCoef;
			return Math.Ceiling(value / shift) * shift;
		}

		public static decimal CeilingInchToMm(decimal shift, decimal value)
		{
			value *= InchCoef;
			return Math.Ceiling(value / shift) * shift;
		}

		public static decimal RawMmToInch(decimal value)
		{
			return value / InchCoef;
		}

		public static decimal RawInchToMm(decimal value)
		{
			return value * InchCoef;
		}

		/// <summary>
		/// 設定の単位がコントローラーの単位に当てはめられる
		/// </summary>
		public static bool IsInch
		{
			// A Degree controller reports false even when inch is chosen, while the stored choice
			// stays set for when the unit code changes.
			get => isInch && !(CurrentControllerUnitCode == UnitCode.Degree);
			set => isInch = value;
		}

		public const decimal InchCoef = 25.4M;

		public enum UnitCode
		{
			Undef = 0,
			Position = 1,
			Degree = 2,
			Grip10 = 3,
			Grip16 = 4,
			Grip20 = 5,
			Grip25 = 6,
			Grip32 = 7,
			Grip40 = 8,
			Mm = 9,
			Inch = 10,
			JXCP253 = 11
		}

		public static string GetCurrentUnitString(string text)
		{
			return text.Replace("{Unit}", Text);
		}

		public static string Text
		{
			get
			{
				// Degree is checked before inch and returns the degree sign.
				if (CurrentControllerUnitCode == UnitCode.Degree)
					return char.ConvertFromUtf32(0x00b0);
				else if (IsInch)
					return "in";
				else
					return "mm";
			}
		}

		public static UnitCode CurrentControllerUnitCode { get; set; } = UnitCode.Position;
		private static bool isInch = false;
	}
}
