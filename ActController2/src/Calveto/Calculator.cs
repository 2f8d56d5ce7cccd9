/*
 * Evaluates expression text that refers to device registers ("D" refs, read through the Slave) or
 * to the EepromDatas edit buffer ("E" refs), and reads and writes those values at byte, word,
 * double-word and nibble sizes, high byte first. Eval<T> runs the pipeline ConvertParameter →
 * GetCurrentRefsText → MatchBracket → GetControllerValues/EvalBoolean → Calculation, then computes
 * the final text with DataTable.Compute. Parenthesized groups are resolved first, innermost first,
 * and each one is replaced by its value. The class also formats and rounds display values and
 * clamps values to the range of a Length.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using JXCController;
using JXCController.Datas;
using Mac;
using JXCController.Calveto;

namespace ActController2.Calveto {
  /// <summary>計算クラス</summary>
  static class Calculator {

    /// <summary>Shiftを表示桁数に変換します</summary>
    internal static double ShiftFormat(double shift) {
      // The display digit count is the negated base-10 log of shift, rounded up and floored at zero:
      // shift 0.01 gives log -2, so 2 decimals, and any shift of 1 or more gives 0.
      return Math.Ceiling(Math.Abs(Math.Min(0, Math.Log10(shift))));
    }

    /// <summary>丸め処理を行います</summary>
    internal static double CalcRound(double shift, double value) {
      // The value is rounded to one tenth of shift: with shift 0.1 the step is 0.01, so 1.2345
      // becomes 123.45, rounds to 123 and comes back as about 1.23.
      var step = shift / 10.0;
      return Math.Round(value / step) * step;
    }

    internal static string GetFormattedValue( decimal shift, string value ) {
      decimal d;
      // If the text does not parse, d stays 0, so the method formats zero.
      decimal.TryParse( value, out d );
      return GetFormattedValue( shift, d );
    }

    internal static string GetFormattedValue( decimal shift, decimal value ) {
      // This builds a format such as "{0:F2}" from ShiftFormat. With shift 0.01, the value 3.14159
      // is shown as "3.14".
      return string.Format( string.Format( "{{0:F{0}}}", ShiftFormat( double.Parse( shift.ToString() ) ) ), value );
    }

    internal static T Eval<T>(Slave client, EepromDatas editData, string text ) where T : struct {
      // The text is turned into a plain expression of numbers or True/False first, and only then
      // computed.
      return Eval<T>( ConvertParameter<T>( client, editData, text ) );
    }
    
    /// <summary>
    /// Clamps value into the range of length and returns true only when it had to change it. For
    /// example, W1 with 40000 becomes 32767 and returns true.
    /// </summary>
    internal static bool RoundLength<T>( ref T value, Length length ) where T : struct {
      decimal[] range = GetLimit( length );
      if ( range != null ) {
        decimal max = range[0];
        decimal min = range[1];
        // A range of [0, 0] comes from a length that GetLimit does not list, and it means no
        // clamping.
        if ( !( max == decimal.Zero && min == decimal.Zero  ) ) {
          // The dynamic conversion needs T to convert to and from decimal at run time.
          decimal val = ( decimal)(dynamic)value;
          if ( val > max || val < min ) {
            val = Math.Min( max, Math.Max( min, val ) );
            value = (T)(dynamic)val;
            return true;
          }
        }
      }
      return false;
    }

    private static decimal[] GetLimit( Length length ) {
      // Index 0 holds the maximum and index 1 the minimum. A length not listed keeps both at zero.
      decimal[] range = new decimal[ 2 ];
      switch ( length ) {
        case Length.B0:
        case Length.B1:
          range[0] = new decimal(255);
          range[1] = 0;
          break;
        case Length.S0:
        case Length.S1:
          range[0] = new decimal(127);
          range[1] = new decimal(-128);
          break;
        case Length.W0:
          range[0] = new decimal(65535);
          range[1] = 0;
          break;
        case Length.W1:
          range[0] = new decimal(32767);
          range[1] = new decimal(-32768);
          break;
        case Length.D0:
          range[0] = new decimal(uint.MaxValue);
          range[1] = 0;
          break;
        case Length.D1:
          range[0] = new decimal(int.MaxValue);
          range[1] = new decimal(int.MinValue);
          break;
        case Length.NH:
        case Length.NL:
        case Length.SH:
        case Length.SL:
          range[0] = new decimal(15);
          range[1] = 0;
          break;
      }
      return range;
    }

    private static string ConvertParameter<T>(Slave client, EepromDatas editData, string text) where T : struct {
      var str = text.Replace(" ", string.Empty);
      // Empty text evaluates to True for a bool result and to 0 otherwise.
      if ( string.IsNullOrEmpty( str) ) {
        if ( typeof( T ) == typeof( bool ) ) {
          return true.ToString();
        }
        return (0).ToString();
      }
      // A null client is treated as slave id 0.
      str = GetCurrentRefsText( client != null ? client.SlaveId : 0, str );
      str = MatchBracket<T>( client, editData , str );
      str = Calculation<T>( client, editData , str );
      return str;
    }

    private static string MatchBracket<T>(Slave client, EepromDatas editData , string text) where T : struct {
      // The greedy leading .* makes the match start at the last "(". Its content cannot hold ")",
      // so it is always an innermost group: "(1+(2*3))" yields "2*3" first, then "1+6".
      var regex = new Regex( ".*\\((?<ref>([^\\)]*))\\).*");
      var str = text;
      while (true) {
        var matches = regex.Matches( str );
        if ( matches.Count == 1 ) {
          var bracketText = matches[0].Groups["ref"].Value;
          // Every identical bracketed group is replaced with its computed value in a single pass.
          // A group without a comparison is a number, in a condition too.
          var numberText = GetControllerValues( client, editData , bracketText );
          var bracketValue = typeof( T ) == typeof( bool ) && ( numberText.Contains( "True" ) || numberText.Contains( "False" ) ) ? EvalLogicalOpetatorsText( numberText ) : EvalBracket( numberText );
          str = str.Replace( "(" + bracketText + ")", bracketValue );
        }
        else {
          // Each pass removes at least one pair of parentheses, so the loop stops once no "(...)"
          // remains.
          break;
        }
      }
      return str;
    }

    private static string EvalBracket(string exp) {
      try {
        using (var dt = new DataTable()) {
          // The "R" format with the invariant culture keeps full precision and a "." decimal
          // point, so the number can be parsed again by the next Compute.
          return Convert.ToDouble(dt.Compute("1.0 * " + exp, string.Empty)).ToString("R", CultureInfo.InvariantCulture);
        }
      }
      catch (Exception) {
        // On a compute error the content is returned as it is, without its parentheses.
        return exp;
      }
    }

    private static string Calculation<T>(Slave client, EepromDatas editData , string text) where T : struct {
      var str = GetControllerValues( client, editData , text );
      if ( typeof( T ) == typeof( bool ) ) {
        // For a bool result, the True/False pieces left after the comparisons are combined here.
        str = EvalLogicalOpetatorsText( str );
      }
      return str;
    }

    private static T Eval<T>(string exp) where T : struct {
      var type = typeof(T);
      try {
        using (var dt = new DataTable()) {
          if (type == typeof(bool)) {
            return (T)(object)Convert.ToBoolean(dt.Compute(exp, string.Empty).ToString());
          }
          // By precedence, the 1.0 multiplier applies to the first term of the expression.
          var val = Convert.ToDouble(dt.Compute("1.0 * " + exp, string.Empty).ToString());
          // The value is truncated toward zero: 7.9 gives 7 and -7.9 gives -7.
          val = Math.Truncate(val);
          return (T)(dynamic)val;
        }
      }
      catch (Exception) {
      }
      // If anything throws, the result falls back to true for bool and to zero for numbers.
      if (type == typeof(bool)) {
        return (T) (object) true;
      } 
      return (T)(object)0;
    }

    private static string EvalLogicalOpetatorsText(string text) {
      
      var exp = false;
      var str = text;
      var operands = str.Split(new[] { "&&", "||" }, StringSplitOptions.None);
      // i tracks the position of each operand in text, so the operator after it can be read.
      // Operands are combined strictly from left to right, with no precedence:
      // "True||False&&False" is (True||False)&&False, which is False.
      for (int i = 0, j = 0; i < text.Length && j < operands.Length; i += operands[j].Length, j++ )
      {
        bool bVal;
        if ( bool.TryParse( operands[j], out bVal ) ) {
          if ( i == 0 ) {
            exp = bVal;
          }
          else {
            // i now points just past the previous operand, at its two-character operator. The i +=
            // 2 below skips that operator.
            switch ( text.Substring( i, 2 ) ) {
              case "&&":
                exp &= bVal;
                break;
              case "||":
                exp |= bVal;
                break;
            }
            i += 2;
          }
        }
      }
      return exp.ToString();
    }

    /// <summary>入力文字列中のデータ参照をアドレス参照文に置き換え、式の文で返します</summary>
    private static string GetControllerValues(Slave client, EepromDatas dataList, string input) {
      var output = input;
      // This matches references such as "D00A0[W0]" or "E1234[D1]": D or E, four address
      // characters, and a Length name in brackets.
      var pattern = "(?<ref>((?<dataOrEdit>(D|E))(?<address>[0-9a-zA-Z]{4})\\[(?<length>(" + 
                    string.Join( "|", Enum.GetNames( typeof( Length ) ) ) + "))\\]))(\\s|\\+|-|\\*|/|$)?.*";
      var regix = new Regex(pattern);
      // The trailing .* in the pattern means each scan yields only the first remaining reference.
      // Replace swaps every identical occurrence, and rescanning continues until no reference is
      // left.
      var matches = regix.Matches(output + "$");
      while (0 < matches.Count) {
        foreach (Match m in matches) {
          var strAddress = m.Groups["address"].ToString();
          Length length;
          if (!Enum.TryParse(m.Groups["length"].ToString(), out length)) {
            length = Length.W0;
          }
          // "E" reads from the edit buffer. "D" reads from the device through GetRegister.
          var isEditAddress = m.Groups["dataOrEdit"].ToString().Equals("E");

          var strMatch = m.Groups["ref"].ToString();
          output = output.Replace( strMatch,
                                   isEditAddress
                                     ? GetEditData( dataList, strAddress, length ).ToString()
                                     : GetRegister( client, strAddress, length ).ToString() );
        }
        matches = regix.Matches(output + "$");
      }
      regix = null;
      // Comparisons are resolved only after every reference has been replaced by a number.
      output = EvalBoolean(output);
      return output;
    }

    private static string GetCurrentRefsText(uint slaveId, string text) {
      // For "A:B", a nonzero slave id gets "A", and slave id 0 (or a null client) gets "B". Text
      // after a second colon is ignored.
      if (text.Contains(":")) {
        var i = 0;
        if (slaveId == 0) {
          i = 1;
        }
        return text.Split(':')[i];
      }
      return text;
    }

    private static string EvalBoolean(string text) {
      var str = text;
      var operands = str.Split(new[] { "&&", "||" }, StringSplitOptions.None);
      foreach (var s in operands) {
        // An operand with < or > is computed by DataTable and replaced with True or False.
        if ( s.Contains( "<" ) || s.Contains( ">" ) ) {
          str = str.Replace( s, Eval<bool>( s ).ToString() );
        }
        if (s.Contains("=")) {
          // "!" is removed before splitting, so "a!=b" splits into two sides. "==" splits into
          // three parts, so it is left unchanged.
          var sSplit = s.Replace("!", string.Empty).Split('=');
          if (sSplit.Length == 2) {
            // Both sides may use bitwise & or | and hex. "0x0F&0x3C=12" compares 12 with 12 and
            // becomes "True".
            var val1 = ConvertLogicTextToLong(CalcLogicalOperations(sSplit[0]));
            var val2 = ConvertLogicTextToLong(CalcLogicalOperations(sSplit[1]));
            if (s.Contains("!=")) {
              str = str.Replace(s, (!(val1 == val2)).ToString());
            }
            else {
              str = str.Replace(s, (val1 == val2).ToString());
            }
          }
        }
      }
      return str;
    }

    private static long ConvertLogicTextToLong(string text) {
      long result;
      // Text that is neither a decimal long nor text containing "0x" yields 0, because TryParse
      // sets result to 0.
      if (!long.TryParse(text, out result)) {
        if (text.Contains("0x")) {
          result = Convert.ToUInt32(text.Replace("0x", ""), 16);
        }
      }
      return result;
    }

    internal static long GetRegister(Slave client, string wordAddress, Length length) {
      // The four-character address is read as hex, so "00A0" is word 160.
      return GetRegister( client, Convert.ToUInt16(wordAddress, 16), length );
    }

    internal static long GetEditData(EepromDatas editData, string wordAddress, Length length) {
      return GetEditData( editData, Convert.ToUInt16(wordAddress, 16), length );
    }

    internal static string GetAscii(Slave client, uint wordAddress) {
      // The count of 8 is in the same unit that GetRegister passes as 1 for a single word. NUL
      // characters are then removed from the text.
      var data = client.ReadEeprom( wordAddress, 8 );
      return Encoding.ASCII.GetString( data.ToArray() ).Replace( "\0", string.Empty ) ?? "";
    }

    internal static long GetEditData(EepromDatas editData, uint wordAddress, Length length) {
      switch ( length ) {
        case Length.B0: {
          // B0/S0 take the high byte of the word and B1/S1 the low byte. The S variants are
          // sign-extended.
          var data = editData.ReadHiByte( wordAddress );
          return data;
        }
        case Length.S0: {
          var data = editData.ReadHiByte( wordAddress );
          return (sbyte)data;
        }
        case Length.B1: {
          var data = editData.ReadLoByte( wordAddress );
          return data;
        }
        case Length.S1: {
          var data = editData.ReadLoByte( wordAddress );
          return (sbyte)data;
        }
        case Length.W0: {
          var data = editData.ReadWord( wordAddress );
          return (ushort)data;
        }
        case Length.W1: {
          var data = editData.ReadWord( wordAddress );
          return data;
        }
        case Length.D0: {
          var data = editData.ReadDWord( wordAddress );
          return (uint)data;
        }
        case Length.D1: {
          var data = editData.ReadDWord( wordAddress );
          return data;
        }
        case Length.NH: {
          var data = editData.ReadHiByte( wordAddress );
          // NH gives the upper nibble and SH the lower nibble of the high byte. For 0xA7, NH is 10
          // and SH is 7. NL and SL do the same for the low byte.
          data >>= 4;
          data &= 0x0F;
          return data;
        }
        case Length.SH: {
          var data = editData.ReadHiByte( wordAddress );
          data &= 0x0F;
          return data;
        }
        case Length.NL: {
          var data = editData.ReadLoByte( wordAddress );
          data >>= 4;
          data &= 0x0F;
          return data;
        }
        case Length.SL: {
          var data = editData.ReadLoByte( wordAddress );
          data &= 0x0F;
          return data;
        }
        default:
          return 0;
      }
    }

    internal static long GetRegister(Slave client, uint wordAddress, Length length) {
      // A null client, or a length not listed, reads as 0.
      if ( client != null ) {
        switch ( length ) {
          case Length.B0: {
            // Byte [0] of the word read is the high byte and [1] is the low byte, matching
            // GetEditData.
            var data = client.ReadEeprom( wordAddress, 1 )[0];
            return data;
          }
          case Length.S0: {
            var data = client.ReadEeprom( wordAddress, 1 )[0];
            return (sbyte)data;
          }
          case Length.B1: {
            var data = client.ReadEeprom( wordAddress, 1 )[1];
            return data;
          }
          case Length.S1: {
            var data = client.ReadEeprom( wordAddress, 1 )[1];
            return (sbyte)data;
          }
          case Length.W0: {
            var data = client.ReadEeprom( wordAddress, 1 ).ToList().MakeWord();
            return data;
          }
          case Length.W1: {
            var data = client.ReadEeprom( wordAddress, 1 ).ToList().MakeWord();
            // A signed W1 cast turns 0xFFFE into -2. D1 sign-extends in the same way.
            return (short)data;
          }
          case Length.D0: {
            var data = client.ReadEeprom( wordAddress, 2 ).ToList().MakeDWord();
            return data;
          }
          case Length.D1: {
            var data = client.ReadEeprom( wordAddress, 2 ).ToList().MakeDWord();
            return (int)data;
          }
          case Length.NH: {
            var data = client.ReadEeprom( wordAddress, 1 )[0];
            data >>= 4;
            data &= 0x0F;
            return data;
          }
          case Length.SH: {
            var data = client.ReadEeprom( wordAddress, 1 )[0];
            data &= 0x0F;
            return data;
          }
          case Length.NL: {
            var data = client.ReadEeprom( wordAddress, 1 )[1];
            data >>= 4;
            data &= 0x0F;
            return data;
          }
          case Length.SL: {
            var data = client.ReadEeprom( wordAddress, 1 )[1];
            data &= 0x0F;
            return data;
          }
        }
      }
      return 0;
    }

    /// <summary>バッファ内のひとつなぎになっているレジスタ領域に、任意サイズのデータを適切なバイト数で書き込む</summary>
    internal static void SetRegister(Slave client, uint wordAddress, Length length, long value) {
      // The bytes are built before the null-client check, so a B or S value out of range throws
      // even without a client.
      var data = ValueToByteList( wordAddress, length, value );
      if (client != null) {
        switch (length) {
          // Nibble lengths and any length not listed fall here and write nothing.
          default: {
            return;
          }
          case Length.B0:
          case Length.S0: {
            // A single-byte write reads the current buffer word and keeps its other byte. B1 with
            // 0x12 over 0xAB34 writes 0xAB, 0x12.
            client.WriteBufferData(wordAddress, 1, new List<byte>() { data[0], client.ReadBufferData(wordAddress, 1)[1] });
            break;
          }
          case Length.B1:
          case Length.S1: {
            client.WriteBufferData(wordAddress, 1, new List<byte>() { client.ReadBufferData( wordAddress, 1 )[0], data[0] });
            break;
          }
          case Length.W0:
          case Length.W1: {
            // W writes two bytes to one word and D writes four bytes to two words.
            client.WriteBufferData(wordAddress, 1, data);
            break;
          }
          case Length.D0:
          case Length.D1: {
            client.WriteBufferData(wordAddress, 2, data);
            break;
          }
        }
      }
    }

    /// <summary>一時バッファ内のひとつなぎになっているレジスタ領域に、任意サイズのデータを適切なバイト数で書き込む</summary>
    internal static void SetEditData(EepromDatas editData, uint wordAddress, Length length, long value) {
      var data = ValueToByteList( wordAddress, length, value );
      // The word count is the byte count halved: 4 bytes give 2 words, 2 give 1, and a single byte
      // gives 0.
      editData.Write(wordAddress, (uint)(data.Count >> 1), data);
    }

    internal static List<byte> ValueToByteList(uint wordAddress, Length length, long value) {
      switch (length) {
        case Length.B0:
        case Length.B1:
        case Length.S0:
        case Length.S1: {
          // B0/B1 accept only 0 to 255 and S0/S1 only -128 to 127. Values outside throw
          // OverflowException.
          return new List<byte>() { length == Length.S0 || length == Length.S1 ? unchecked((byte)sbyte.Parse(value.ToString())) : byte.Parse(value.ToString()) };
        }
        case Length.W0: {
          // The value is truncated to 16 bits, so 70000 becomes 0x1170 and is stored as 0x11,
          // 0x70. W0 and W1 give the same bytes for the same bit pattern, and -2 gives 0xFF, 0xFE.
          var data = (ushort)value;
          return new List<byte>() { data.HiByte(), data.LoByte() };
        }
        case Length.W1: {
          var data = (short)value;
          return new List<byte>() { data.HiByte(), data.LoByte() };
        }
        case Length.D0: {
          var data = (ulong)value;
          // Bytes are stored most significant first: high word high byte, high word low byte, then
          // the low word the same way.
          return new List<byte>() { data.HiWord().HiByte(), data.HiWord().LoByte(), data.LoWord().HiByte(), data.LoWord().LoByte() };
        }
        case Length.D1: {
          var data = value;
          return new List<byte>() { data.HiWord().HiByte(), data.HiWord().LoByte(), data.LoWord().HiByte(), data.LoWord().LoByte() };
        }
        case Length.NH:
        case Length.NL: {
          // Only the low nibble is kept and moved to the upper half, so 0x1A gives 0xA0. SH/SL
          // keep it in the lower half, giving 0x0A.
          return new List<byte>() { byte.Parse(((value & 0x0F) << 4).ToString()) };
        }
        case Length.SH:
        case Length.SL: {
          return new List<byte>() { byte.Parse((value & 0x0F).ToString()) };
        }
      }
      // A length not listed yields null.
      return null;
    }

    internal static string CalcLogicalOperations(string text) {
      // Only one operator kind is folded per call, and & is checked before |.
      if (text.Contains("&")) {
        return CalcLogicalOperation('&', text);
      }
      if (text.Contains("|")) {
        return CalcLogicalOperation( '|', text );
      }
      return text;
    }

    private static string CalcLogicalOperation(char logicalFlg, string text)
    {
      var retStr = text;
      var buf = string.Empty;
      if ( text.Contains( logicalFlg ) ) {
        // For & the accumulator starts with every bit set except the sign bit, so "0x0F&0x3C"
        // folds to 12. For | it starts at zero.
        var dat = logicalFlg == '|' ? 0L : long.MaxValue;
        var sText = text.Split( logicalFlg );
        // buf rebuilds the split pieces joined by the flag, plus a trailing flag that is trimmed
        // below, so it matches the original text.
        for ( int i = 0 ; i < sText.Length ; buf += string.Format( "{0}{1}", sText[i], logicalFlg ), i++ ) {
          switch ( logicalFlg ) {
            case '&': {
              dat &= StrToLong( sText[i] );
              break;
            }
            case '|': {
              dat |= StrToLong( sText[i] );
              break;
            }
          }
        }
        // The folded text is replaced by the number. For example, "1|0x10" becomes "17".
        retStr = retStr.Replace( buf.TrimEnd( '&' ).TrimEnd( '|' ), dat.ToString() );
      }
      return retStr;
    }

    private static long StrToLong(string text) {
      // Both forms are parsed as uint, so negative or larger numbers throw.
      return text.StartsWith( "0x" ) ? Convert.ToUInt32( text.Replace( "0x", string.Empty ), 16 ) : Convert.ToUInt32( text );
    }
  }
}
