/*
 * Loads an actuator-controller parameter text file into a JxcController's buffer. Read decodes the
 * file bytes as Shift-JIS and FileStream turns them into rows of '='-separated cells.
 * GetParamDatas then checks the header row and version, reads the inch flag into inchEnable and
 * keeps the non-empty rows from the sixth row on. ReadParameter walks those rows with one cursor
 * in a fixed order, converting each value with ToMm, GetWordList, GetDWordList or
 * GetControllerTypeList and passing the bytes to WriteBufferData at fixed addresses. inchEnable is
 * the only state shared between steps, so GetParamDatas must run before any ToMm call, and
 * ReadParameter calls it first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ActController2.Properties;
using JXCController;
using Mac;
using JXCController.Calveto;

namespace ActController2.Calveto
{
    /// <summary>
    /// inchEnable is instance state written by GetParamDatas and read by every later ToMm call. A
    /// file rejected by the header check leaves the flag at its previous value, but such a file
    /// yields no parameter rows and so reaches no ToMm call.
    /// </summary>
    public class ActPrmFile : IJxcBackupFileInterface
    {
        /// <summary>
        /// Lowest file version GetParamDatas accepts. A version cell that does not parse reads as 0
        /// and is rejected, while "1" or "1.5" passes.
        /// </summary>
        readonly double MinVersion = 1;
        /// <summary>
        /// Minimum number of non-empty parameter rows ReadParameter needs before it writes
        /// anything. With fewer rows it shows an error box and returns without touching the
        /// controller buffer.
        /// </summary>
        readonly int LineCount = 463;
        /// <summary>
        /// Must equal the first cell of the first row exactly, brackets and case included. Cells
        /// are never trimmed, so a space before or after the title makes the file fail the header
        /// check.
        /// </summary>
        readonly string HeaderTitle = "[ACT Controller Parameter]";
        /// <summary>
        /// True when the file's third row holds a non-zero integer. While it is set, ToMm treats
        /// every value it converts as inches and multiplies it into millimetres.
        /// </summary>
        protected bool inchEnable;
        /// <summary>
        /// Millimetres per inch, held as a float. Widened to double it is slightly below 25.4,
        /// about 25.3999996, and the Math.Round in ToMm absorbs that gap for ordinary input.
        /// </summary>
        readonly float InchCoef = 25.4F;

        public ActPrmFile() { }

        /// <summary>
        /// ファイルへ書き込む
        /// </summary>
        /// <param name="filePath">ファイル名</param>
        public virtual void Write(string filePath, JxcController controller)
        {
        }

        /// <summary>
        /// ファイルストリームを生成する
        /// </summary>
        protected List<byte> WriteFileStream(JxcController controller)
        {
            return new List<byte>();
        }

        /// <summary>
        /// パラメータ用JPCファイルを読み込む
        /// </summary>
        /// <param name="filePath">読み込みファイルパス</param>
        public virtual void ReadParameterFile(string filePath, JxcController controller)
        {
            // ReadParameter's returned row count is not used here, so a short or rejected file
            // reaches the user only through its message box. Exceptions from reading the file,
            // such as a missing path, or from GetParamDatas are not caught here and pass to the
            // caller.
            ReadParameter(Read(filePath, controller, true, false), controller);
        }

        /// <summary>
        /// ステップデータ用BINファイルを読み込む
        /// </summary>
        /// <param name="filePath">読み込みファイルパス</param>
        public virtual void ReadStepDataFile(string filePath, object editBuffer)
        {
        }

        /// <summary>
        /// ファイルを読み込む
        /// </summary>
        /// <param name="filePath">読み込みファイルパス</param>
        /// <param name="isParamRead">パラメータを読み込むかどうか</param>
        /// <param name="isStepRead">ステップデータを読み込むかどうか</param>
        protected List<List<string>> Read(string filePath, JxcController controller, bool isParamRead = true, bool isStepRead = true)
        {
            // The whole file is read into memory and decoded in one pass before splitting. On .NET
            // Core and later the "shift-jis" name needs CodePagesEncodingProvider registered,
            // otherwise GetEncoding throws. On .NET Framework the code page is built in.
            return FileStream(Encoding.GetEncoding("shift-jis").GetString(File.ReadAllBytes(filePath)));
        }

        /// <summary>
        /// Cell positions inside one row: Item is the text left of the first '=' and Value the text
        /// between the first and second '='. GetParamDatas also uses Value as a row index, where it
        /// means row 1.
        /// </summary>
        protected enum FileColumn
        {
            Item,
            Value
        }


        /// <summary>
        /// Converts the parameter rows into controller buffer writes and returns how many parameter
        /// rows were found. It returns that count whether the writes ran to the end, stopped on an
        /// exception, or never started because the file was too short.
        /// </summary>
        int ReadParameter(List<List<string>> fileDatas, JxcController controller)
        {
            // GetParamDatas runs before the try block. An exception it raises, for example from
            // int.Parse on the inch flag or from a version row without '=', is not swallowed here
            // and reaches the caller of ReadParameterFile.
            var paramRowData = GetParamDatas(fileDatas);
            // Any exception from a conversion or a WriteBufferData call ends the sequence at that
            // point, with no message shown. Calls already made before the failing one are not
            // undone by this method.
            try
            {
                // i is the single cursor into paramRowData, and every i++ consumes exactly one
                // row. C# evaluates arguments left to right, so in a two-row call the earlier row
                // supplies the high byte. For example, rows "3" then "1" give GetWordList("3",
                // "1"), which returns [0x03, 0x01].
                var i = 0;
                // Checking the count first lets the indexing below run without bounds checks.
                // Every write reads its rows strictly in sequence, so inserting or dropping one
                // row in the file does not fail. Instead it shifts every later value to the wrong
                // address.
                if (paramRowData.Count < LineCount)
                {
                    System.Windows.Forms.MessageBox.Show(Resources.MsgFileInvalid, Resources.MsgErrorTitle,
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    // At this point nothing has been written to the controller. The short count
                    // goes back so a caller can see how many parameter rows the file held.
                    return paramRowData.Count;
                }

                // The first argument is the buffer address and the second the number of address
                // units the data covers. Each address equals the previous address plus that count:
                // the two-unit entry at 2 is followed by 4. One-unit entries get two bytes from
                // GetWordList, two-unit entries four bytes from GetDWordList.
                controller.WriteBufferData(0, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(1, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                // ToMm with 100 scales and rounds, applying the inch conversion when enabled.
                // GetDWordList, keeping its default shift of 1, then only truncates to int and
                // orders the bytes. For example, "40.05" in mm mode becomes 4005, which is
                // 0x00000FA5.
                controller.WriteBufferData(2, 2, GetDWordList(ToMm(paramRowData[i++][(int)FileColumn.Value], 100)));
                controller.WriteBufferData(4, 2, GetDWordList(ToMm(paramRowData[i++][(int)FileColumn.Value], 100)));
                // A one-unit length with no extra scale. ToMm rounds to a whole number, so "12.6"
                // in mm mode becomes 13. In inch mode "1" becomes round(25.3999996) = 25 before
                // GetWordList(double) splits it.
                controller.WriteBufferData(6, 1, GetWordList(ToMm(paramRowData[i++][(int)FileColumn.Value])));
                controller.WriteBufferData(7, 1, GetWordList(ToMm(paramRowData[i++][(int)FileColumn.Value])));
                controller.WriteBufferData(8, 2, GetDWordList(ToMm(paramRowData[i++][(int)FileColumn.Value], 100)));
                controller.WriteBufferData(10, 2, GetDWordList(ToMm(paramRowData[i++][(int)FileColumn.Value], 100)));
                // Two rows packed into one address. GetWordList(string, string) keeps only the
                // text before a colon, so a cell such as "2:label" contributes the number 2 as its
                // byte.
                controller.WriteBufferData(12, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(13, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                // Encoding.ASCII replaces each non-ASCII character with '?', so Shift-JIS text in
                // this cell does not survive. For plain ASCII text the list holds one byte per
                // character, so its length follows the text rather than the size argument 8.
                controller.WriteBufferData(14, 8, Encoding.ASCII.GetBytes(paramRowData[i++][(int)FileColumn.Value]).ToList());
                controller.WriteBufferData(22, 2, GetDWordList(ToMm(paramRowData[i++][(int)FileColumn.Value], 100)));
                controller.WriteBufferData(24, 2, GetDWordList(ToMm(paramRowData[i++][(int)FileColumn.Value], 100)));
                controller.WriteBufferData(26, 2, GetDWordList(ToMm(paramRowData[i++][(int)FileColumn.Value], 100)));
                // A plain integer word read by GetWordList(string). The parsed double is cast to
                // short, so "7.9" becomes 7. That is truncation, unlike the rounding on the ToMm
                // rows.
                controller.WriteBufferData(28, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(29, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(30, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(31, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(32, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(33, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(34, 1, GetWordList(ToMm(paramRowData[i++][(int)FileColumn.Value])));
                controller.WriteBufferData(35, 1, GetWordList(ToMm(paramRowData[i++][(int)FileColumn.Value])));
                controller.WriteBufferData(36, 1, GetWordList(ToMm(paramRowData[i++][(int)FileColumn.Value])));
                // Another two-row address: the earlier row becomes the high byte and the later one
                // the low byte, each cut to one byte.
                controller.WriteBufferData(37, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(38, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(39, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(40, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(41, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(42, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(43, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(44, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(45, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(46, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(47, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(48, 1, GetWordList(ToMm(paramRowData[i++][(int)FileColumn.Value])));
                controller.WriteBufferData(49, 1, GetWordList(ToMm(paramRowData[i++][(int)FileColumn.Value])));
                controller.WriteBufferData(50, 1, GetWordList(ToMm(paramRowData[i++][(int)FileColumn.Value])));
                controller.WriteBufferData(51, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                // Four bytes scaled by 100 through ToMm, the same conversion as the two-unit
                // entries at addresses 2 and 4.
                controller.WriteBufferData(52, 2, GetDWordList(ToMm(paramRowData[i++][(int)FileColumn.Value], 100)));
                controller.WriteBufferData(54, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(55, 1, GetWordList(ToMm(paramRowData[i++][(int)FileColumn.Value])));
                controller.WriteBufferData(56, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(57, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(58, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(59, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(60, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(61, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(62, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(63, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(64, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(65, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(66, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(67, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(68, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(69, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(70, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(71, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(72, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(73, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(74, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(75, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(76, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(77, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(78, 1, GetWordList(ToMm(paramRowData[i++][(int)FileColumn.Value])));
                controller.WriteBufferData(79, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(80, 1, GetWordList(ToMm(paramRowData[i++][(int)FileColumn.Value])));
                controller.WriteBufferData(81, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(82, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(83, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(84, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(85, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(86, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(87, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(88, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(89, 1, GetWordList(ToMm(paramRowData[i++][(int)FileColumn.Value])));
                controller.WriteBufferData(90, 1, GetWordList(ToMm(paramRowData[i++][(int)FileColumn.Value])));
                controller.WriteBufferData(91, 1, GetWordList(ToMm(paramRowData[i++][(int)FileColumn.Value])));
                controller.WriteBufferData(92, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(93, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(94, 1, GetWordList(ToMm(paramRowData[i++][(int)FileColumn.Value])));
                controller.WriteBufferData(95, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(96, 2, GetDWordList(ToMm(paramRowData[i++][(int)FileColumn.Value], 100)));
                controller.WriteBufferData(98, 2, GetDWordList(ToMm(paramRowData[i++][(int)FileColumn.Value], 100)));
                controller.WriteBufferData(100, 2, GetDWordList(ToMm(paramRowData[i++][(int)FileColumn.Value], 100)));
                controller.WriteBufferData(102, 2, GetDWordList(ToMm(paramRowData[i++][(int)FileColumn.Value], 100)));
                controller.WriteBufferData(104, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(105, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(106, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(107, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(108, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(109, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(110, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(111, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(112, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(113, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(114, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(115, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(116, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(117, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                // Unlike its neighbours, this row is scaled by GetDWordList itself without ToMm,
                // so it gets no inch conversion and no rounding. For example, "0.57" times 100 is
                // 56.99999999999999 in double arithmetic, and the int cast turns it into 56.
                controller.WriteBufferData(118, 2, GetDWordList(paramRowData[i++][(int)FileColumn.Value], 100));
                // Shift 10 applies only to the high row, so "1.5" becomes 15 before the byte cast.
                // The low row is taken unscaled.
                controller.WriteBufferData(120, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value], 10, 1));
                // A one-unit value scaled by 100 and rounded by ToMm, so "2.5" in mm mode becomes
                // 250 before GetWordList(double).
                controller.WriteBufferData(121, 1, GetWordList(ToMm(paramRowData[i++][(int)FileColumn.Value], 100)));
                controller.WriteBufferData(122, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(123, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(124, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(125, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(126, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(127, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(128, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(129, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(130, 2, GetDWordList(ToMm(paramRowData[i++][(int)FileColumn.Value], 100)));
                controller.WriteBufferData(132, 2, GetDWordList(ToMm(paramRowData[i++][(int)FileColumn.Value], 100)));
                controller.WriteBufferData(134, 2, GetDWordList(ToMm(paramRowData[i++][(int)FileColumn.Value], 100)));
                // The rounded ToMm result is turned back into text so it can act as the high byte
                // of a two-row pair. For example, "3.2" becomes 3 and then "3". It is then parsed
                // again with the invariant culture inside GetWordList.
                controller.WriteBufferData(136, 1, GetWordList(ToMm(paramRowData[i++][(int)FileColumn.Value]).ToString(), paramRowData[i++][(int)FileColumn.Value], 1, 1));
                controller.WriteBufferData(137, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(138, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(139, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                // A raw integer written as four bytes with no ToMm step. For example, "100000"
                // becomes 0x000186A0.
                controller.WriteBufferData(140, 2, GetDWordList(paramRowData[i++][(int)FileColumn.Value]));
                // Five consecutive rows, starting with the step number, become four bytes at
                // address 142 through GetControllerTypeList. This one call advances i by five.
                controller.WriteBufferData(142, 2, GetControllerTypeList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(144, 2, GetDWordList(ToMm(paramRowData[i++][(int)FileColumn.Value], 100)));
                controller.WriteBufferData(146, 1, GetWordList(ToMm(paramRowData[i++][(int)FileColumn.Value])));
                controller.WriteBufferData(147, 1, GetWordList(ToMm(paramRowData[i++][(int)FileColumn.Value])));
                controller.WriteBufferData(148, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(149, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(150, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(151, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(152, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(153, 1, GetWordList(ToMm(paramRowData[i++][(int)FileColumn.Value])));
                controller.WriteBufferData(154, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(155, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(156, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(157, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(158, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(159, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                // Sixteen raw four-byte values at the even addresses 160 to 190. None of them
                // passes through ToMm, so inch mode does not affect them and fractions are
                // truncated.
                controller.WriteBufferData(160, 2, GetDWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(162, 2, GetDWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(164, 2, GetDWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(166, 2, GetDWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(168, 2, GetDWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(170, 2, GetDWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(172, 2, GetDWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(174, 2, GetDWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(176, 2, GetDWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(178, 2, GetDWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(180, 2, GetDWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(182, 2, GetDWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(184, 2, GetDWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(186, 2, GetDWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(188, 2, GetDWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(190, 2, GetDWordList(paramRowData[i++][(int)FileColumn.Value]));
                // From here to address 255, each address takes a single row, parsed and truncated
                // to a short by GetWordList(string).
                controller.WriteBufferData(192, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(193, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(194, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(195, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(196, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(197, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(198, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(199, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(200, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(201, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(202, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(203, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(204, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(205, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(206, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(207, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(208, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(209, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(210, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(211, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(212, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(213, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(214, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(215, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(216, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(217, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(218, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(219, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(220, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(221, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(222, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(223, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(224, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(225, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(226, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(227, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(228, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(229, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(230, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(231, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(232, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(233, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(234, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(235, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(236, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(237, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(238, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(239, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(240, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(241, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(242, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(243, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(244, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(245, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(246, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(247, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(248, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(249, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(250, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(251, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(252, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(253, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(254, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(255, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value]));
                // From address 256 to 351, every address takes two rows, high byte first. This
                // stretch therefore consumes two rows per write.
                controller.WriteBufferData(256, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(257, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(258, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(259, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(260, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(261, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(262, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(263, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(264, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(265, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(266, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(267, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(268, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(269, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(270, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(271, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(272, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(273, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(274, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(275, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(276, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(277, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(278, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(279, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(280, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(281, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(282, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(283, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(284, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(285, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(286, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(287, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(288, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(289, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(290, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(291, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(292, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(293, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(294, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(295, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(296, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(297, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(298, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(299, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(300, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(301, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(302, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(303, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(304, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(305, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(306, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(307, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(308, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(309, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(310, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(311, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(312, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(313, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(314, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(315, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(316, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(317, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(318, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(319, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(320, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(321, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(322, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(323, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(324, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(325, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(326, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(327, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(328, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(329, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(330, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(331, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(332, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(333, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(334, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(335, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(336, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(337, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(338, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(339, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(340, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(341, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(342, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(343, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(344, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(345, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(346, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(347, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(348, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(349, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(350, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
                controller.WriteBufferData(351, 1, GetWordList(paramRowData[i++][(int)FileColumn.Value], paramRowData[i++][(int)FileColumn.Value]));
            }
            catch (Exception)
            {
            }
            // Reached both after the last write and after a swallowed exception, so the count
            // alone does not show whether every value was written.
            return paramRowData.Count;
        }



        /// <summary>
        /// Packs five cell values into the four bytes written at address 142. Labels are matched
        /// exactly, so case, spacing and character width all matter. An unmatched label leaves that
        /// code at 0.
        /// </summary>
        List<byte> GetControllerTypeList(string stepNum,
            string controllerType1,
            string controllerType2,
            string actType1,
            string actType2)
        {
            // Each code keeps its initial value when its switch finds no matching case.
            byte retControllerType1 = 0x00;
            byte retControllerType2 = 0x00;
            byte retActType1 = 0x00;
            byte retActType2 = 0x01;

            // byte.TryParse gives 0 for text that is not a whole number in 0 to 255, such as "abc"
            // or "300". Only the low four bits are packed below, so "17" packs as 1.
            byte.TryParse(stepNum, out var retStepNum);

            // Controller family names map to codes 1 to 3. Any other text, including lower case,
            // stays 0.
            switch (controllerType1)
            {
                case "LECP":
                    retControllerType1 = 0x01;
                    break;
                case "LECA":
                    retControllerType1 = 0x02;
                    break;
                case "LECS":
                    retControllerType1 = 0x03;
                    break;
            }

            // Each case group accepts either of its two labels, matched exactly, including
            // half-width katakana and the English wording.
            switch (controllerType2)
            {
                case "ﾎﾟｼﾞｼｮﾅﾀｲﾌﾟ":
                case "positioner type":
                    retControllerType2 = 0x01;
                    break;
                case "未使用":
                case "Unused":
                    retControllerType2 = 0x02;
                    break;
                case "ｼﾘｱﾙﾀｲﾌﾟ":
                case "serial type":
                    retControllerType2 = 0x03;
                    break;
                case "ﾊﾟﾙｽ入力ﾀｲﾌﾟ":
                case "pulse input type":
                    retControllerType2 = 0x04;
                    break;
                case "ﾌﾟﾛｸﾞﾗﾑﾚｽﾀｲﾌﾟ":
                case "programless type":
                    retControllerType2 = 0x05;
                    break;
            }

            // Actuator type labels map to codes 1 to 5, with the same exact matching as the
            // controller type. Any other label leaves 0 in the third byte.
            switch (actType1)
            {
                case "ｸﾞﾘｯﾊﾟA":
                case "Griper A":
                    retActType1 = 0x01;
                    break;
                case "ｸﾞﾘｯﾊﾟB":
                case "Griper B":
                    retActType1 = 0x02;
                    break;
                case "ｼｮｰﾄﾃｰﾌﾞﾙ":
                case "Short Table":
                    retActType1 = 0x03;
                    break;
                case "ﾛｯﾄﾞ":
                case "Stick":
                    retActType1 = 0x04;
                    break;
                case "ﾛﾝｸﾞﾃｰﾌﾞﾙ":
                case "Long Table":
                    retActType1 = 0x05;
                    break;
            }
            if (actType2 == "未使用" || actType2 == "Unused")
            {
                retActType2 = 0x01;
            }

            // The first byte holds the step number in its high nibble and the controller family in
            // its low nibble. For example, step "3" with "LECA" gives (3 << 4) | 2 = 0x32. The
            // next bytes are the controller type code, the actuator type code and retActType2.
            return new List<byte>
            {
                (byte) (((retStepNum & 0x0F) << 4) | (retControllerType1 & 0x0F)),
                retControllerType2,
                retActType1,
                retActType2
            };
        }


        /// <summary>
        /// Builds one two-byte value from two text cells: the first cell is the high byte and the
        /// second the low. Each cell may carry a label after a colon, and hiShift and loShift scale
        /// the two numbers independently before the byte cast.
        /// </summary>
        protected List<byte> GetWordList(string hiByte, string loByte, int hiShift = 1, int loShift = 1)
        {
            // A full-width colon is first turned into ':' so "5：text" and "5:text" both reduce to
            // "5". A cell without any colon is kept whole.
            hiByte = hiByte.Replace("：", ":").Split(':')[0];
            loByte = loByte.Replace("：", ":").Split(':')[0];


            // Parsing uses the invariant culture, so the decimal point is always '.'. A cell that
            // does not parse, such as an empty cell or one holding only a label, becomes 0.
            double.TryParse(hiByte, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var hiNum);
            double.TryParse(loByte, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var loNum);

            // Scaling happens before the sign check, so a shifted negative value wraps too. With
            // hiShift 10, "-0.1" becomes -1.
            hiNum *= hiShift;
            loNum *= loShift;
            // Negative values keep only their low byte through the int cast and the mask. For
            // example, -1 becomes 0xFF and -2 becomes 0xFE. The fraction is dropped first, so -1.5
            // also gives 0xFF.
            if (hiNum < 0) hiNum = (byte)((int)hiNum & 0xFF);
            if (loNum < 0) loNum = (byte)((int)loNum & 0xFF);

            // The double-to-byte cast drops any fraction, so "2.7" gives 2. Both bytes come from
            // separate cells, so neither value can carry into the other.
            return new List<byte> { (byte)((byte)hiNum & 0xFF), (byte)((byte)loNum & 0xFF) };
        }


        /// <summary>
        /// Scales the parsed text by shift and hands the result to GetWordList(double). A cell that
        /// does not parse gives 0.
        /// </summary>
        protected List<byte> GetWordList(string data, int shift = 1)
        {
            // Read with the invariant culture, as ToMm reads. A value that does not parse becomes 0.
            double.TryParse(data, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var num);
            num *= shift;
            // num already carries the scale here, so GetWordList(double) receives the final value
            // and converts it as given.
            return GetWordList(num, shift);
        }

        /// <summary>
        /// Turns a number into two bytes by casting it to short and passing it to Required.HiByte
        /// and Required.LoByte, in that order.
        /// </summary>
        protected List<byte> GetWordList(double value, int shift = 1)
        {
            // The cast to short truncates toward zero, so 7.9 gives 7 and -7.9 gives -7. Values
            // from ToMm are already whole, so for them the cast changes nothing.
            return new List<byte>
            {
                Required.HiByte((short)value),
                Required.LoByte((short)value)
            };
        }
        /// <summary>
        /// Parses with the invariant culture, and a cell that does not parse gives 0, which becomes
        /// four zero bytes. The shift travels on to the double overload, where it is applied once.
        /// </summary>
        protected List<byte> GetDWordList(string data, int shift = 1)
        {
            double.TryParse(data, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var num);
            return GetDWordList(num, shift);
        }

        /// <summary>
        /// Multiplies by shift, truncates toward zero to a 32-bit int and returns four bytes.
        /// </summary>
        protected List<byte> GetDWordList(double value, int shift = 1)
        {
            // BitConverter.GetBytes uses the machine's byte order, little-endian on x86 and x64,
            // and Reverse puts the most significant byte first there. For example, 1234 gives
            // [0x00, 0x00, 0x04, 0xD2] and -1 gives four 0xFF bytes.
            return BitConverter.GetBytes((int)(value * shift)).Reverse().ToList();
        }

        /// <summary>
        /// パラメータデータを返す
        /// </summary>
        /// <param name="fileDatas">読み込まれたデータ</param>
        /// <returns>パラメータデータ</returns>
        List<List<string>> GetParamDatas(List<List<string>> fileDatas)
        {
            // Returns an empty list whenever the file fails a check. ReadParameter treats an empty
            // list like any list shorter than LineCount.
            var paramDatas = new List<List<string>>();
            // Files of five rows or fewer cannot reach the parameter section, which starts at
            // index 5, so they return empty before any fixed row index is read.
            if (fileDatas.Count <= 5) return paramDatas;
            // The version comes from row 1, cell 1, with FileColumn.Value serving as both indexes.
            // A second row without '=' has only one cell, and the indexer then throws
            // ArgumentOutOfRangeException.
            double.TryParse(fileDatas[(int)FileColumn.Value][(int)FileColumn.Value], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var fileVersion);
            // Needs an exact header match and a version of at least MinVersion. "1.0" passes,
            // while "0.9" or unparsable text fails.
            if (fileDatas[0][0] != HeaderTitle || fileVersion < MinVersion) return paramDatas;
            // The third row's value must be an integer: non-zero enables inch mode and 0 disables
            // it. Text such as "1.0" or an empty cell makes int.Parse throw FormatException, which
            // is not caught here.
            inchEnable = Convert.ToBoolean(int.Parse(fileDatas[2][(int)FileColumn.Value]));
            // The fourth and fifth rows (indexes 3 and 4) are skipped whatever they contain. From
            // index 5 on, rows that IsRowEmpty does not reject are kept in file order, so blank
            // lines and lone bracket lines do not use up parameter positions.
            for (var i = 5; i < fileDatas.Count; i++)
                if (!IsRowEmpty(fileDatas[i]))
                    paramDatas.Add(fileDatas[i]);
            return paramDatas;
        }

        /// <summary>
        /// Parses the value with the invariant culture, scales it and rounds. In inch mode it also
        /// multiplies by 25.4. For example, 0.5 in with shift 100 gives round(1270) = 1270, and
        /// 40.05 mm with shift 100 gives 4005 rather than 4004.99...
        /// </summary>
        protected virtual double ToMm(string data, int shift = 1)
        {
            // Parses with the invariant culture, and text that does not parse becomes 0.
            double.TryParse(data, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var result);
            // Math.Round defaults to rounding halves to even. For example, "0.125" with shift 100
            // gives 12.5 and rounds to 12, not 13. The inch coefficient is applied before the
            // shift, and the result is always a whole number.
            return inchEnable ? Math.Round(result * InchCoef * shift) : Math.Round(result * shift);
        }

        /// <summary>
        /// Decides whether a parsed row holds no parameter. ASCII ':' is the only separator
        /// recognised here, unlike GetWordList, which also accepts the full-width colon.
        /// </summary>
        protected bool IsRowEmpty(List<string> rowData)
        {
            var count = 0;
            // A row with one cell is a line without '='. Such rows always count as empty,
            // including section lines like "[Name]" and lines holding only a name.
            if (1 >= rowData.Count)
            {
                count = rowData.Count;
            }
            else
            {
                // Every cell is cut at its first ':' and counted while it is blank or contains
                // '['. The first other cell stops the loop, and the row counts as empty only if no
                // cell stopped it. For example, ["", ""] is empty, ["[A]", ""] is empty, and
                // ["Speed", "100"] is not.
                foreach (var data in rowData)
                {
                    var value = data.Split(':')[0];
                    if (value != "" && !value.Contains("["))
                        break;
                    count++;
                }
            }
            return rowData.Count == count;
        }

        /// <summary>
        /// Splits the decoded text into rows and each row into '='-separated cells. Neither rows
        /// nor cells are trimmed, and every row has at least one cell.
        /// </summary>
        protected List<List<string>> FileStream(string stream)
        {
            var retData = new List<List<string>>();
            // CRLF is collapsed first so a Windows line end yields one split, not an extra empty
            // row. That matters because GetParamDatas reads rows 0 to 2 by fixed index. A lone CR
            // or LF also ends a row, and a trailing newline adds a final empty row that IsRowEmpty
            // later drops.
            var rows = stream.Replace("\r\n", "\n").Split('\n', '\r').ToList();

            for (var i = 0; i < rows.Count; i++)
            {
                retData.Add(new List<string>());
                // The row is split on every '=', so "A=B=C" gives three cells and only "B" is read
                // as the value. Spaces stay in the cells, and " 100" still parses because
                // NumberStyles.Any allows surrounding white space.
                retData[i].AddRange(rows[i].Split('=').ToList());
            }

            return retData;
        }
    }
}
