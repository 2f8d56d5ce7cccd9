/*
 * Decides whether an item applies by evaluating a condition text that refers to words of the
 * slave's EEPROM (D) or of the edit buffer (E), and holds helpers that format, clamp and pack such
 * values. JudgeRequired calls Eval, which hands the text to ConvertParameter: spaces are removed,
 * the slave id picks one side of an "A:B" text, MatchBracket resolves parenthesised groups,
 * Calculation resolves the rest, and DataTable.Compute gives the final value. GetControllerValues
 * reads each reference through GetRegister or GetEditData, and EvalBoolean turns comparisons into
 * True or False. All methods are static and share no state, and the byte helpers treat words as
 * high byte first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace JXCController.Calveto
{
    public static class Required
    {
        public enum RequiredTypes
        {
            AlwaysShow,
            Required,
            NotRequired,
        }

        /// <summary>
        /// A null or empty condition means the item shows in every case. Any other text is
        /// evaluated as a bool expression, and its truth picks Required or NotRequired.
        /// </summary>
        public static RequiredTypes JudgeRequired(Slave client, JXCController.Datas.EepromDatas buffer, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return RequiredTypes.AlwaysShow;
            }

            if (Eval<bool>(client, buffer, text))
            {
                return RequiredTypes.Required;
            }

            return RequiredTypes.NotRequired;
        }

        #region Format

        /// <summary>
        /// Gives the number of decimal places for a step size that is a power of ten. For example,
        /// 0.01 has log -2 and gives 2, while 1 or 10 give 0 because positive logs are cut to 0.
        /// </summary>
        internal static double ShiftFormat(double shift)
        {
            return Math.Abs(Math.Min(0d, Math.Log10(shift)));
        }

        /// <summary>
        /// Snaps value to a tenth of shift. For example, shift 0.1 and value 1.234 give a step of
        /// 0.01, then 123.4, which rounds to 123, which gives 1.23. Math.Round defaults to banker's
        /// rounding, so an exact half goes to the even step.
        /// </summary>
        internal static double CalcRound(double shift, double value)
        {
            double round = shift / 10.0;

            return Math.Round(value / round) * round;
        }

        internal static string GetFormattedValue(decimal shift, string value)
        {
            decimal dValue;
            // Text that doesn't parse leaves dValue at zero, so it prints as zero in the shift's
            // format. Parsing follows the current culture.
            decimal.TryParse(value, out dValue);

            return GetFormattedValue(shift, dValue);
        }

        internal static string GetFormattedValue(decimal shift, decimal value)
        {
            // The interpolation builds the format string itself. For example, shift 0.01 yields
            // "{0:F2}", so 3.14159 prints as 3.14.
            return string.Format($"{{0:F{ShiftFormat(double.Parse(shift.ToString()))}}}", value);
        }

        #endregion

        #region Eval

        /// <summary>
        /// Entry into the evaluator: ConvertParameter rewrites the text into a plain expression
        /// with all references replaced, and that expression is then computed as T.
        /// </summary>
        internal static T Eval<T>(Slave client, JXCController.Datas.EepromDatas editData, string text) where T : struct
        {
            return Eval<T>(ConvertParameter<T>(client, editData, text));
        }

        /// <summary>
        /// Clamps value into the range the width can hold. It returns true only when the value had
        /// to change.
        /// </summary>
        internal static bool RoundLength<T>(ref T value, Length length) where T : struct
        {
            var range = GetLimit(length);

            if (range != null)
            {
                decimal max = range[0];
                decimal min = range[1];

                // Widths that GetLimit doesn't list (Undef and the ASCII widths) leave both bounds
                // at zero, which turns clamping off.
                if (max != decimal.Zero || min != decimal.Zero)
                {
                    // The dynamic conversion lets any numeric T be compared as decimal. For
                    // example, SBH with 200 becomes 127 and returns true, while 100 stays as it is
                    // and returns false.
                    var round = (decimal)(dynamic)value;
                    if ((round > max) || (round < min))
                    {
                        round = Math.Min(max, Math.Max(min, round));
                        value = (T)(dynamic)round;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Index 0 holds the largest value the width can hold and index 1 the smallest; the four
        /// nibble widths span 0..15.
        /// </summary>
        private static decimal[] GetLimit(Length length)
        {
            decimal[] range = new decimal[2];
            switch (length)
            {
                case Length.BH:
                case Length.BL:
                    range[0] = byte.MaxValue;
                    range[1] = 0;
                    break;

                case Length.SBH:
                case Length.SBL:
                    range[0] = sbyte.MaxValue;
                    range[1] = sbyte.MinValue;
                    break;

                case Length.W:
                    range[0] = ushort.MaxValue;
                    range[1] = 0;
                    break;

                case Length.SW:
                    range[0] = short.MaxValue;
                    range[1] = short.MinValue;
                    break;

                case Length.DW:
                    range[0] = uint.MaxValue;
                    range[1] = 0;
                    break;

                case Length.SDW:
                    range[0] = int.MaxValue;
                    range[1] = int.MinValue;
                    break;

                case Length.BIT_15_12:
                case Length.BIT_11_8:
                case Length.BIT_7_4:
                case Length.BIT_3_0:
                    range[0] = 15;
                    range[1] = 0;
                    break;
            }

            return range;
        }

        /// <summary>
        /// Empty text after removing spaces becomes "True" for bool and "0" otherwise, so an empty
        /// condition counts as met.
        /// </summary>
        private static string ConvertParameter<T>(Slave client, JXCController.Datas.EepromDatas editData, string text) where T : struct
        {
            string copyText = text.Replace(" ", string.Empty);
            if (string.IsNullOrEmpty(copyText))
            {
                if (typeof(T) == typeof(Boolean))
                {
                    return true.ToString();
                }
                else
                {
                    return 0.ToString();
                }
            }

            // A null client counts as slave id 0.
            copyText = GetCurrentRefsText((uint)(client?.SlaveId ?? 0), copyText);

            // Groups are resolved first, so Calculation only sees text whose parentheses are
            // already replaced.
            copyText = MatchBracket<T>(client, editData, copyText);

            copyText = Calculation<T>(client, editData, copyText);

            return copyText;
        }

        private static string MatchBracket<T>(Slave client, JXCController.Datas.EepromDatas editData, string text) where T : struct
        {
            // The greedy leading .* makes the match land on the last '(' that has a ')' after it,
            // and the group ends at the first ')'. Inner and later groups therefore resolve first.
            // For example, in "(E0001[BH]=1)&&(E0002[BL]>3)" the E0002 group becomes True or False
            // before the E0001 group.
            var regex = new Regex(@".*\((?<ref>([^\)]*))\).*");
            string convertText = text;

            while (true)
            {
                MatchCollection match = regex.Matches(convertText);
                // Text with no parenthesised group gives no match and ends the loop.
                if (match.Count != 1)
                {
                    break;
                }

                // The captured group text excludes its parentheses and contains neither '(' nor
                // ')'.
                string refs = match[0].Groups["ref"].Value;
                // Every identical copy of the same group is replaced by its computed value at
                // once. A group without a comparison keeps its number for the text around it.
                string value = GetControllerValues(client, editData, refs);
                convertText = convertText.Replace("(" + refs + ")", typeof(T) == typeof(Boolean) && (value.Contains("True") || value.Contains("False")) ? EvalLogicalOpetatorsText(value) : value);
            }

            return convertText;
        }

        /// <summary>
        /// Resolves the references and comparisons left outside any group. For a bool result, the
        /// remaining chain of True and False is folded into one value.
        /// </summary>
        private static string Calculation<T>(Slave client, JXCController.Datas.EepromDatas editData, string text) where T : struct
        {
            string convertText = GetControllerValues(client, editData, text);

            if (typeof(T) == typeof(Boolean))
            {
                convertText = EvalLogicalOpetatorsText(convertText);
            }

            return convertText;
        }

        private static T Eval<T>(string exp) where T : struct
        {
            using (DataTable table = new DataTable())
            {
                // Uses DataTable expression syntax: for example, "5>3" gives true and "3*2" gives
                // 6. The result goes through its string form into T's type converter.
                object value = table.Compute(exp, string.Empty);
                return (T)System.ComponentModel.TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(value.ToString());
            }
        }

        /// <summary>
        /// Folds a chain such as "True&amp;&amp;False||True" strictly left to right, with no
        /// precedence of &amp;&amp; over ||. In that example, True, then &amp;&amp;False gives
        /// False, then ||True gives True. Empty text returns "False".
        /// </summary>
        private static string EvalLogicalOpetatorsText(string text)
        {
            bool res = false;
            string[] separator = new string[] { "&&", "||" };
            var parameters = text.Split(separator, StringSplitOptions.None);

            // The header moves index past each token, and the body moves it past the two-character
            // operator, so index always points at the operator before the next token.
            for (int index = 0, pos = 0; (index < text.Length) && (pos < parameters.Length); index += parameters[pos].Length, pos++)
            {
                bool boolValue;
                if (bool.TryParse(parameters[pos], out boolValue))
                {
                    if (index == 0)
                    {
                        res = boolValue;
                    }
                    else
                    {
                        // In "True&&False", index 4 reads "&&".
                        switch (text.Substring(index, 2))
                        {
                            case "&&":
                                res &= boolValue;
                                break;

                            case "||":
                                res |= boolValue;
                                break;
                        }

                        index += 2;
                    }
                }
            }

            return res.ToString();
        }

        /// <summary>
        /// Replaces each reference, such as "D0010[SW]", with its number: E reads the edit buffer
        /// and D reads the slave, both at the given width. EvalBoolean then turns the comparisons
        /// in the result into True or False.
        /// </summary>
        private static string GetControllerValues(Slave client, JXCController.Datas.EepromDatas dataList, string input)
        {
            string target = input;
            // Width names come from the Length enum with its aliases included, so "E0020[W0]" and
            // "E0020[W]" both match. The trailing .* swallows the rest of the line, so each pass
            // yields one match.
            var pattern = @"(?<ref>((?<dataOrEdit>(D|E))(?<address>[0-9a-zA-Z]{4})\[(?<length>(" + string.Join("|", Enum.GetNames(typeof(JXCController.Length))) + "))\\]))(\\s|\\+|-|\\*|/|$)?.*";
            var regex = new Regex(pattern);
            var matches = regex.Matches(target + "$");

            // The loop repeats until no reference is left in the text, and a reference to a D
            // address with a null client becomes 0.
            while (0 < matches.Count)
            {
                foreach (Match match in matches)
                {
                    string waddr = match.Groups["address"].ToString();
                    if (!Enum.TryParse(match.Groups["length"].ToString(), out JXCController.Length length))
                    {
                        length = JXCController.Length.W;
                    }

                    bool isEditInfo = match.Groups["dataOrEdit"].ToString().Equals("E");
                    string orgText = match.Groups["ref"].ToString();

                    // Every copy of the same reference is replaced at once. An address that isn't
                    // four hex digits makes Convert.ToUInt16 throw a FormatException.
                    target = target.Replace(orgText, isEditInfo ? GetEditData(dataList, waddr, length).ToString() : GetRegister(client, waddr, length).ToString());
                }

                matches = regex.Matches(target + "$");
            }

            target = EvalBoolean(target);

            return target;
        }

        /// <summary>
        /// An "A:B" text holds two alternatives: slave id 0 picks B, and any other id picks A. With
        /// more colons, the parts after the second are ignored.
        /// </summary>
        private static string GetCurrentRefsText(uint slaveId, string text)
        {
            if (text.Contains(":"))
            {
                int refIndex = 0;
                if (slaveId == 0)
                {
                    refIndex = 1;
                }

                return text.Split(new char[] { ':' })[refIndex];
            }
            else
            {
                return text;
            }
        }

        /// <summary>
        /// Handles each part between &amp;&amp; and ||. Parts with '&lt;' or '&gt;' go to
        /// DataTable. Parts with '=' or '!=' compare integers after any bitwise operation: for
        /// example, "0x12&amp;0x10=0x10" works out to 16=16 and becomes True. Parts without a
        /// comparison stay as they are.
        /// </summary>
        private static string EvalBoolean(string text)
        {
            string target = text;
            string[] separaters = { "&&", "||" };
            foreach (var comp in target.Split(separaters, StringSplitOptions.None))
            {
                if (comp.Contains("<") || comp.Contains(">"))
                {
                    target = target.Replace(comp, Eval<bool>(comp).ToString());
                }

                if (comp.Contains("="))
                {
                    // Removing '!' leaves the two sides of "a!=b". Only a single '=' yields two
                    // sides, and text with more '=' signs is left unchanged.
                    string[] splited = comp.Replace("!", string.Empty).Split('=');
                    if (splited.Length == 2)
                    {
                        long value1 = ConvertLogicTextToLong(CalcLogicalOperations(splited[0]));
                        long value2 = ConvertLogicTextToLong(CalcLogicalOperations(splited[1]));

                        if (comp.Contains("!="))
                        {
                            target = target.Replace(comp, (value1 != value2).ToString());
                        }
                        else
                        {
                            target = target.Replace(comp, (value1 == value2).ToString());
                        }
                    }
                }
            }

            return target;
        }

        /// <summary>
        /// Decimal text parses directly. Otherwise, text containing "0x" is read as hex up to 32
        /// bits, so "0xFF" gives 255. Anything else gives 0, since TryParse sets value to 0 on
        /// failure.
        /// </summary>
        private static long ConvertLogicTextToLong(string text)
        {
            if (!long.TryParse(text, out long value))
            {
                if (text.Contains("0x"))
                {
                    value = (long)Convert.ToUInt32(text.Replace("0x", string.Empty), 16);
                }
            }

            return value;
        }
        #endregion

        #region Register

        /// <summary>
        /// The address is hex text, so "0010" means word 16. Text above FFFF makes Convert.ToUInt16
        /// throw an OverflowException.
        /// </summary>
        internal static long GetRegister(Slave client, string wordAddress, JXCController.Length length)
        {
            return GetRegister(client, (uint)Convert.ToUInt16(wordAddress, 16), length);
        }

        internal static long GetEditData(JXCController.Datas.EepromDatas editData, string wordAddress, JXCController.Length length)
        {
            return GetEditData(editData, (uint)Convert.ToUInt16(wordAddress, 16), length);
        }

        /// <summary>
        /// Reads eight words and decodes them as ASCII, dropping NUL characters so that padding
        /// doesn't show.
        /// </summary>
        internal static string GetAscii(Slave client, uint wordAddress)
        {
            return System.Text.Encoding.ASCII.GetString(client.ReadEeprom(wordAddress, 8u)
                .ToArray())
                .Replace("\0", string.Empty)
                ?? string.Empty;
        }

        /// <summary>
        /// Unlisted widths (Undef and the ASCII widths) return 0. For example, with a high byte of
        /// 0xA5, BH gives 165, SBH gives -91, BIT_15_12 gives 10 and BIT_11_8 gives 5.
        /// </summary>
        internal static long GetEditData(JXCController.Datas.EepromDatas editData, uint wordAddress, JXCController.Length length)
        {
            switch (length)
            {
                case JXCController.Length.BH:
                    return editData.ReadHiByte(wordAddress);

                case JXCController.Length.SBH:
                    return (sbyte)editData.ReadHiByte(wordAddress);

                case JXCController.Length.BL:
                    return editData.ReadLoByte(wordAddress);

                case JXCController.Length.SBL:
                    return (sbyte)editData.ReadLoByte(wordAddress);

                case JXCController.Length.W:
                    return (ushort)editData.ReadWord(wordAddress);

                case JXCController.Length.SW:
                    return editData.ReadWord(wordAddress);

                case JXCController.Length.DW:
                    return (uint)editData.ReadDWord(wordAddress);

                case JXCController.Length.SDW:
                    return editData.ReadDWord(wordAddress);

                case JXCController.Length.BIT_15_12:
                    return (editData.ReadHiByte(wordAddress) >> 4) & 0xF;

                case JXCController.Length.BIT_11_8:
                    return editData.ReadHiByte(wordAddress) & 0xF;

                case JXCController.Length.BIT_7_4:
                    return (editData.ReadLoByte(wordAddress) >> 4) & 0xF;

                case JXCController.Length.BIT_3_0:
                    return editData.ReadLoByte(wordAddress) & 0xF;
            }

            return 0;
        }

        /// <summary>
        /// Uses the same decoding on the slave's EEPROM. A one-word read holds the high byte at [0]
        /// and the low byte at [1]; a two-word read holds four bytes, high first. A null client or
        /// an unlisted width gives 0. For example, SW over bytes FF FE gives -2.
        /// </summary>
        internal static long GetRegister(Slave client, uint wordAddress, JXCController.Length length)
        {
            if(client != null)
            {
                switch (length)
                {
                    case JXCController.Length.BH:
                        return client.ReadEeprom(wordAddress, 1u)[0];

                    case JXCController.Length.SBH:
                        return (sbyte)client.ReadEeprom(wordAddress, 1u)[0];

                    case JXCController.Length.BL:
                        return client.ReadEeprom(wordAddress, 1u)[1];

                    case JXCController.Length.SBL:
                        return (sbyte)client.ReadEeprom(wordAddress, 1u)[1];

                    case JXCController.Length.W:
                        return MakeWord(client.ReadEeprom(wordAddress, 1u).ToList());

                    case JXCController.Length.SW:
                        return (short)MakeWord(client.ReadEeprom(wordAddress, 1u).ToList());

                    case JXCController.Length.DW:
                        return MakeDWord(client.ReadEeprom(wordAddress, 2u).ToList());

                    case JXCController.Length.SDW:
                        return (int)MakeDWord(client.ReadEeprom(wordAddress, 2u).ToList());

                    case JXCController.Length.BIT_15_12:
                        return (client.ReadEeprom(wordAddress, 1u)[0] >> 4) & 0xF;

                    case JXCController.Length.BIT_11_8:
                        return client.ReadEeprom(wordAddress, 1u)[0] & 0xF;

                    case JXCController.Length.BIT_7_4:
                        return (client.ReadEeprom(wordAddress, 1u)[1] >> 4) & 0xF;

                    case JXCController.Length.BIT_3_0:
                        return client.ReadEeprom(wordAddress, 1u)[1] & 0xF;
                }
            }

            return 0;
        }

        internal static void SetRegister(Slave client, uint wordAddress, JXCController.Length length, long value)
        {
            // The bytes are built before the client check, so ValueToByteList's range rules apply
            // even when the client is null.
            var valueData = ValueToByteList(length, value);

            if (client != null)
            {
                switch (length)
                {
                    case Length.Undef:
                    case Length.ASCII16:
                    case Length.ASCII32:
                    case Length.BIT_15_12:
                    case Length.BIT_11_8:
                    case Length.BIT_7_4:
                    case Length.BIT_3_0:
                        // Nibble, ASCII and Undef widths write nothing here.
                        break;

                    case Length.BH:
                    case Length.SBH:
                        // A byte width writes a whole word, so the other byte is first read back
                        // from the buffer to keep it unchanged.
                        client.WriteBufferData(wordAddress, 1u, new List<byte>(){ valueData[0], client.ReadBufferData(wordAddress, 1u)[1] });
                        break;

                    case Length.BL:
                    case Length.SBL:
                        client.WriteBufferData(wordAddress, 1u, new List<byte>() { client.ReadBufferData(wordAddress, 1u)[0], valueData[0] });
                        break;

                    case Length.W:
                    case Length.SW:
                        client.WriteBufferData(wordAddress, 1u, valueData);
                        break;

                    case Length.DW:
                    case Length.SDW:
                        client.WriteBufferData(wordAddress, 2u, valueData);
                        break;
                }
            }
        }

        internal static void SetEditData(JXCController.Datas.EepromDatas editData, uint wordAddress, JXCController.Length length, long value)
        {
            var valueData = ValueToByteList(length, value);
            // One word per two bytes, so a four-byte DW value writes both words.
            editData.Write(wordAddress, (uint)(valueData.Count >> 1), valueData);
        }

        /// <summary>
        /// Packs a value into bytes with the high byte first. Byte widths need a value that parses
        /// into 0..255 (signed ones -128..127), otherwise the parse throws. Unlisted widths return
        /// null.
        /// </summary>
        internal static List<byte> ValueToByteList(JXCController.Length length, long value)
        {
            switch (length)
            {
                case JXCController.Length.BH:
                case JXCController.Length.BL:
                case JXCController.Length.SBH:
                case JXCController.Length.SBL:
                    return new List<byte>() { length == JXCController.Length.SBH || length == JXCController.Length.SBL ? unchecked((byte)sbyte.Parse(value.ToString())) : byte.Parse(value.ToString()) };

                case JXCController.Length.W:
                    // The cast keeps the low 16 bits, so 0x12345 becomes bytes 23 45; SW does the
                    // same, and -2 becomes FF FE.
                    var wValue = ((ushort)value);
                    return new List<byte>() { HiByte(wValue), LoByte(wValue) };

                case JXCController.Length.SW:
                    var swValue = ((short)value);
                    return new List<byte>() { HiByte(swValue), LoByte(swValue) };

                case JXCController.Length.DW:
                    // For example, 0x12345678 becomes bytes 12 34 56 78.
                    var dwValue = ((ulong)value);
                    return new List<byte>()
                    {
                        HiByte(HiWord(dwValue)),
                        LoByte(HiWord(dwValue)),
                        HiByte(LoWord(dwValue)),
                        LoByte(LoWord(dwValue)),
                    };

                case JXCController.Length.SDW:
                    return new List<byte>()
                    {
                        HiByte(HiWord(value)),
                        LoByte(HiWord(value)),
                        HiByte(LoWord(value)),
                        LoByte(LoWord(value)),
                    };

                case JXCController.Length.BIT_15_12:
                case JXCController.Length.BIT_7_4:
                    // The nibble moves into the upper half: 0x1B keeps B and gives 0xB0, while the
                    // 11_8 and 3_0 widths keep it in the lower half as 0x0B.
                    return new List<byte>() { byte.Parse((((value & 0xF) << 4)).ToString()) };

                case JXCController.Length.BIT_11_8:
                case JXCController.Length.BIT_3_0:
                    return new List<byte>() { byte.Parse((value & 0xF).ToString()) };

            }

            return null;
        }

        /// <summary>
        /// Text with '&amp;' is worked out as an &amp; chain, otherwise text with '|' as an |
        /// chain, and text with neither comes back unchanged. For example, "0x0F|0x30" gives "63".
        /// </summary>
        internal static string CalcLogicalOperations(string text)
        {
            if (text.Contains("&"))
            {
                return CalcLogicalOperation('&', text);
            }
            else if (text.Contains("|"))
            {
                return CalcLogicalOperation('|', text);
            }
            return text;
        }

        /// <summary>
        /// Each operand is parsed by StrToLong and combined into res. The operands are rejoined
        /// with the operator to rebuild the matched text, which is then replaced by the result. For
        /// example, "0x12&amp;0x10" gives "16".
        /// </summary>
        private static string CalcLogicalOperation(char logicalFlg, string text)
        {
            string replaceText = text;
            string calcedText = string.Empty;

            if (text.Contains(logicalFlg))
            {
                // Starting from all ones makes the first '&' operand become the result. For '|'
                // it starts at zero.
                long res = logicalFlg == '|' ? 0L : long.MaxValue;
                var operands = text.Split(new char[] { logicalFlg });
                for (int pos = 0; pos < operands.Length; pos++)
                {
                    string operand = operands[pos];

                    switch (logicalFlg)
                    {
                        case '&':
                            res &= StrToLong(operand);
                            break;

                        case '|':
                            res |= StrToLong(operand);
                            break;

                        default:
                            continue;
                    }

                    calcedText += string.Format("{0}{1}", operand, logicalFlg);
                }

                replaceText = replaceText.Replace(calcedText.TrimEnd(new[] { '&' }).TrimEnd(new[] { '|' }), res.ToString());
            }

            return replaceText;
        }

        /// <summary>
        /// Operands that start with "0x" are hex and others are decimal. Both are read as UInt32,
        /// so negative text or text wider than 32 bits throws.
        /// </summary>
        private static long StrToLong(string text)
        {
            if (text.StartsWith("0x"))
            {
                return Convert.ToUInt32(text.Replace("0x", string.Empty), 16);
            }
            else
            {
                return Convert.ToUInt32(text);
            }
        }
        #endregion

        /// <summary>
        /// Swaps the two nibbles, so 0xA5 becomes 0x5A.
        /// </summary>
        public static byte SwapBit(byte bytedata)
        {
            return MakeByte((byte)((bytedata & 0x0f)), (byte)((bytedata & 0xf0) >> 4));
        }

        /// <summary>
        /// Rotates the four bytes at offset left by n bits, read high first as one 32-bit value.
        /// For example, 80 00 00 01 rotated by 1 gives 00 00 00 03. If fewer than four bytes follow
        /// offset, GetRange throws.
        /// </summary>
        public static void RotateBit(List<byte> values, int offset, int n)
        {
            uint value = MakeDWord(values.GetRange(offset, 4));
            // C# masks a uint shift count to five bits, so an n of 0 leaves the value unchanged.
            value = (value << n) | (value >> (32 - n));

            values[offset] = HiByte(HiWord(value));
            values[offset + 1] = LoByte(HiWord(value));
            values[offset + 2] = HiByte(LoWord(value));
            values[offset + 3] = LoByte(LoWord(value));
        }

        /// <summary>
        /// Only the low nibble of each argument counts, so (0x3, 0xC) gives 0x3C.
        /// </summary>
        public static byte MakeByte(byte high, byte low)
        {
            return (byte)((low & 0x0f) | ((high & 0x0f) << 4));
        }

        public static ushort MakeWord(byte high, byte low)
        {
            return (ushort)((low & 0xff) | ((high & 0xff) << 8));
        }

        /// <summary>
        /// Reads the first two bytes, high first. Fewer than two bytes give 0, and extra bytes are
        /// ignored.
        /// </summary>
        public static ushort MakeWord(this List<byte> data)
        {
            if (data.Count < 2)
            {
                return 0;
            }

            return (ushort)((data[1] & 0xff) | ((data[0] & 0xff) << 8));
        }

        /// <summary>
        /// For example, bytes 12 34 56 78 give 0x12345678, and fewer than four bytes give 0.
        /// </summary>
        public static uint MakeDWord(this List<byte> data)
        {
            if (data.Count < 4)
            {
                return 0;
            }

            return (MakeWord(data.GetRange(2, 2)) & 0xffffu) | ((MakeWord(data.GetRange(0, 2)) & 0xffffu) << 16);
        }

        /// <summary>
        /// Works through dynamic, so T must support &amp; with an int at run time. For example,
        /// 0x12345678 gives 0x5678.
        /// </summary>
        public static short LoWord<T>(this T value) where T : struct
        {
            return (short)((dynamic)value & 0xFFFF);
        }

        /// <summary>
        /// Keeps bits 16..31 only, and the mask drops anything above 32 bits. For example,
        /// 0x12345678 gives 0x1234.
        /// </summary>
        public static short HiWord<T>(this T value) where T : struct
        {
            return (short)((((dynamic)value & uint.MaxValue) >> 16) & 0xFFFF);
        }

        public static byte LoByte(this short value)
        {
            return (byte)(value & 0xFF);
        }

        public static byte HiByte(this short value)
        {
            return (byte)((value >> 8) & 0xFF);
        }

        public static byte LoByte(this ushort value)
        {
            return (byte)(value & 0xFF);
        }

        public static byte HiByte(this ushort value)
        {
            return (byte)((value >> 8) & 0xFF);
        }
    }
}
