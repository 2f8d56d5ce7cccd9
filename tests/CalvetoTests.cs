/*
 * Unit tests for the Calveto layer, run against an in-memory JxcController made by
 * JXCControllerTests.MakeController and seeded by Image(). They cover the register calculator's
 * widths, expressions and writes, the step database and the limits it takes from a controller, the
 * typed parameter encoders, and the backup, .prm, .dat and alarm definition files. Tests that load
 * Sys files call ProgramFolder.Ensure first, and each file test deletes the temp file it wrote.
 */
using ActController2.Calveto;
using JXCController;
using JXCController.Calveto;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Tests
{
    public class CalvetoTests
    {
        private static JxcController Image()
        {
            var c = JXCControllerTests.MakeController();
            // The eight bytes form the words 0x0020 = 0x1234, 0x0021 = 0xFEDC, 0x0022 = 0xFFFF and
            // 0x0023 = 0xFF9C, which the widths and signs below are read from.
            c.WriteEeprom(0x0020, 4, new List<byte> { 0x12, 0x34, 0xFE, 0xDC, 0xFF, 0xFF, 0xFF, 0x9C });
            return c;
        }

        /// <summary>
        /// On word 0x1234, B0 and S0 take the high byte 0x12 and B1 the low byte 0x34. NH, SH, NL
        /// and SL take the nibbles 1 to 4 from the top, and D0 joins 0x0020 with 0x0021.
        /// </summary>
        [Theory]
        [InlineData(Length.B0, 0x12)]
        [InlineData(Length.B1, 0x34)]
        [InlineData(Length.S0, 0x12)]
        [InlineData(Length.NH, 0x1)]
        [InlineData(Length.SH, 0x2)]
        [InlineData(Length.NL, 0x3)]
        [InlineData(Length.SL, 0x4)]
        [InlineData(Length.W0, 0x1234)]
        [InlineData(Length.D0, 0x1234FEDC)]
        public void CalculatorReadsEachWidth(Length length, long expected)
        {
            Assert.Equal(expected, Calculator.GetRegister(Image(), 0x0020, length));
        }

        [Fact]
        public void CalculatorSignedWidthsAndWrites()
        {
            var c = Image();
            // The signed widths: S1 takes the low byte 0xDC as -36, W1 reads 0xFEDC as -292, and
            // D1 from 0x0022 reads 0xFFFFFF9C as -100.
            Assert.Equal(-36, Calculator.GetRegister(c, 0x0021, Length.S1));
            Assert.Equal(-292, Calculator.GetRegister(c, 0x0021, Length.W1));
            Assert.Equal(-100, Calculator.GetRegister(c, 0x0022, Length.D1));
            // -5 fills the whole word as 0xFFFB, and then B1 replaces only its low byte, so the
            // high byte 0xFF stays.
            Calculator.SetRegister(c, 0x0030, Length.ShortLongSigned, -5);
            Assert.Equal(new byte[] { 0xFF, 0xFB }, c.ReadBufferData(0x0030, 1));
            Calculator.SetRegister(c, 0x0030, Length.B1, 7);
            Assert.Equal(new byte[] { 0xFF, 0x07 }, c.ReadBufferData(0x0030, 1));
            // A 32-bit write spans words 0x0031 and 0x0032, which is why two words are read back.
            Calculator.SetRegister(c, 0x0031, Length.LongtFloatSigned, -2);
            Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFE }, c.ReadBufferData(0x0031, 2));
        }

        /// <summary>
        /// With B0 = 0x12, the bracketed form gives (0x12 + 1) * 2 = 0x26, and the ":7" suffix
        /// leaves 0x1234 as it is.
        /// </summary>
        [Theory]
        [InlineData("D0020[W0]+1", 0x1235)]
        [InlineData("D0020[B0]*2", 0x24)]
        [InlineData("D0020[W0]:7", 0x1234)]
        [InlineData("(D0020[B0]+1)*2", 0x26)]
        public void CalculatorEvaluatesNumbers(string text, long expected)
        {
            Assert.Equal(expected, Calculator.Eval<long>(Image(), null, text));
        }

        /// <summary>
        /// &amp; and | bind before =: 0x1234 &amp; 0xFF gives 52 with or without brackets, and 0x34
        /// | 0x01 gives 0x35.
        /// </summary>
        [Theory]
        [InlineData("D0020[B0]=18&&D0020[B1]!=0", true)]
        [InlineData("D0020[B0]>18||D0020[B1]<0", false)]
        [InlineData("D0020[W0]&0xFF=52", true)]
        [InlineData("D0020[B1]|0x01=0x35", true)]
        [InlineData("(D0020[W0]&0xFF)=52", true)]
        public void CalculatorEvaluatesConditions(string text, bool expected)
        {
            Assert.Equal(expected, Calculator.Eval<bool>(Image(), null, text));
        }

        /// <summary>
        /// GetParameters creates steps from the database through the ref argument, which starts
        /// null, and InitParameters must then run with the same client before the list is used.
        /// </summary>
        private static StepDataDefine LoadSteps(Slave client)
        {
            ProgramFolder.Ensure();
            StepDataDefine steps = null;
            new StepDatabaseDriver { DataBaseFilePath = "Sys\\StepDefine.sqlite" }.GetParameters(client, ref steps);
            steps.InitParameters(client);
            return steps;
        }

        [Fact]
        public void StepDatabaseGivesStepsItemsCombosAndLimits()
        {
            var offline = LoadSteps(new JxcController());
            Assert.Equal(64, offline.StepList.Count);
            Assert.Equal("1.00", offline.FileVersion);
            var items = offline.StepList[2].Items;
            Assert.Equal(12, items.Count);
            StepDataItem Item(StepDatabaseDriver.ParamTypes type) => items.First(i => i.ParamType == (int)type);
            Assert.Equal(0x0420u, Item(StepDatabaseDriver.ParamTypes.MoveMode).WordAddressDec);
            Assert.Equal(new[] { "---", "ABS", "INC" }, Item(StepDatabaseDriver.ParamTypes.MoveMode).ComboBox.Select(i => i.CurrentText));
            Assert.Equal((0x0422u, 2u), (Item(StepDatabaseDriver.ParamTypes.Position).WordAddressDec, Item(StepDatabaseDriver.ParamTypes.Position).Word));
            Assert.Equal(1000, Item(StepDatabaseDriver.ParamTypes.Speed).Maximum);
            Assert.Equal(new[] { "Speed", "速度" }, Item(StepDatabaseDriver.ParamTypes.Speed).Text);

            var c = Image();
            c.WriteEeprom(0x0050, 1, new List<byte> { 0x01, 0x2C });
            Assert.Equal(300, LoadSteps(c).StepList[0].Items.First(i => i.ParamType == (int)StepDatabaseDriver.ParamTypes.Speed).Maximum);
        }

        [Fact]
        public void StepItemStatusFollowsTheLimits()
        {
            var c = Image();
            // Words 0x004E to 0x0050 become 10, 0 and 300, and step 0's speed word 0x0401 becomes
            // 100. CopyEep2Buffer copies them before loading, and the item then shows 100 as its
            // controller value.
            c.WriteEeprom(0x004E, 3, new List<byte> { 0, 10, 0, 0, 0x01, 0x2C });
            c.WriteEeprom(0x0401, 1, new List<byte> { 0, 100 });
            c.CopyEep2Buffer(0, 0x800);
            var speed = LoadSteps(c).StepList[0].Items.First(i => i.ParamType == (int)StepDatabaseDriver.ParamTypes.Speed);
            Assert.Equal("100", speed.StrCtrl);
            Assert.Equal(EditStatus.NotChanged, speed.Status);
            // The edits are judged against the range 10 to 300: 301 lies above it, 5 below it and
            // 250 inside it.
            speed.StrEdit = "301";
            Assert.Equal(EditStatus.UpperLimitError, speed.Status);
            speed.StrEdit = "5";
            Assert.Equal(EditStatus.LowerLimitError, speed.Status);
            speed.StrEdit = "250";
            Assert.Equal(EditStatus.Update, speed.Status);
            Assert.Equal(250, speed.RawEdit);
        }

        [Fact]
        public void IntParamDecodesEncodesAndJudges()
        {
            // With Shift 0.1, 0xFFF6 = -10 decodes as "-1.0", an edit of 2.5 encodes as 25 =
            // 0x0019, and Max 100 caps the edit at 10.0.
            var p = new Int2Byte { WordAddressDec = 0x30, Min = -100, Max = 100, Shift = 0.1, Unit = "{Unit}" };
            p.ToStrCtrl(new List<byte> { 0xFF, 0xF6 }, 0);
            Assert.Equal("-1.0", p.StrCtrl);
            p.ToStrEdit(new List<byte> { 0xFF, 0xF6 }, 0);
            Assert.Equal(ParamBase.StatusType.NotChanged, p.EditStatus);
            p.StrEdit = "2.5";
            Assert.Equal(ParamBase.StatusType.Update, p.EditStatus);
            Assert.Equal(new byte[] { 0x00, 0x19 }, p.EditToByteList());
            p.StrEdit = "10.1";
            Assert.Equal(ParamBase.StatusType.UpperLimitError, p.EditStatus);
            p.StrEdit = "-10.1";
            Assert.Equal(ParamBase.StatusType.LowerLimitError, p.EditStatus);
            p.StrEdit = "x";
            Assert.Equal(ParamBase.StatusType.NotNumericError, p.EditStatus);
            // An inch edit of 1 reappears in StrEdit as 25.4.
            p.StrEditInch = "1";
            Assert.Equal("25.4", p.StrEdit);

            var hi = new Int1ByteHi { WordAddressDec = 0x0C, Max = 255 };
            var lo = new Int1ByteLo { WordAddressDec = 0x0C, Max = 255 };
            hi.ToStrCtrl(new List<byte> { 0x64, 0x02 }, 0);
            // lo reads the same list at the offset lo.ByteAddress - hi.ByteAddress, so the two
            // items split word 0x0C into 0x64 = 100 and 0x02 = 2. An edit of 300, above Max 255,
            // then encodes as the single byte 0xFF.
            lo.ToStrCtrl(new List<byte> { 0x64, 0x02 }, lo.ByteAddress - hi.ByteAddress);
            Assert.Equal(("100", "2"), (hi.StrCtrl, lo.StrCtrl));
            hi.StrEdit = "300";
            Assert.Equal(new byte[] { 0xFF }, hi.EditToByteList());

            var nibble = new Int1ByteLo_4BitHi { Max = 15 };
            // The item reads the upper nibble of 0xA7 as 10 and encodes an edit of 3 into the
            // upper nibble as 0x30.
            nibble.ToStrCtrl(new List<byte> { 0xA7 }, 0);
            nibble.StrEdit = "3";
            Assert.Equal(("10", (byte)0x30), (nibble.StrCtrl, nibble.EditToByteList()[0]));
        }

        [Fact]
        public void BackupFileRoundTripsParametersAndSteps()
        {
            ProgramFolder.Ensure();
            var c = Image();
            // Sixteen words at 0x0400 hold the bytes 0 to 31, and step 0 gets a comment. The
            // copy's buffer must match the source's EEPROM and comment, and the written file must
            // not contain the ASCII text "BackupData".
            c.WriteEeprom(0x0400, 16, Enumerable.Range(0, 32).Select(i => (byte)i).ToList());
            c.SetStepComment(0, "first");
            var file = Path.GetTempFileName();
            new JxcBackupFile().Write(file, c);
            Assert.DoesNotContain("BackupData", Encoding.ASCII.GetString(File.ReadAllBytes(file)));

            var copy = new JxcController { SlaveId = 1 };
            new JxcBackupFile().Read(file, copy);
            Assert.Equal(c.ReadEeprom(0x0020, 4), copy.ReadBufferData(0x0020, 4));
            Assert.Equal(c.ReadEeprom(0x0400, 16), copy.ReadBufferData(0x0400, 16));
            Assert.Equal("first", copy.GetStepComment(0));
            File.Delete(file);
        }

        [Fact]
        public void PrmFileLoadsIntoTheBuffer()
        {
            // Rows 0, 1, 4, 14 and 113 are replaced by named keys. The rest stay as P<i>=0, giving
            // 470 parameter rows.
            var rows = Enumerable.Range(0, 470).Select(i => "P" + i + "=0").ToList();
            rows[0] = "Id=1"; rows[1] = "Pattern=2"; rows[4] = "Stroke=1.5"; rows[14] = "Model=MODEL-X"; rows[113] = "P118=2.5";
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "[ACT Controller Parameter]\r\nVersion=1.0\r\nINCH=1\r\nA=\r\nB=\r\n" + string.Join("\r\n", rows));
            var c = new JxcController();
            // On a PC whose numbers have a decimal comma, too.
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE parses "1.5" with a decimal comma. The finally block restores the old culture
            // so that later tests keep it.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                new ActPrmFile().ReadParameterFile(file, c);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
            Assert.Equal(new byte[] { 1, 2 }, c.ReadBufferData(0, 1));
            // Stroke 1.5 with INCH=1 gives 1.5 × 25.4 = 38.1, stored as 3810. P118=2.5 lands at
            // word 118 as 250, and the model name fills words 14 to 21 as ASCII padded with zeros.
            Assert.Equal(3810u, c.ReadBufferData(2, 2).MakeDWord());
            Assert.Equal(250u, c.ReadBufferData(118, 2).MakeDWord());
            Assert.Equal("MODEL-X", Encoding.ASCII.GetString(c.ReadBufferData(14, 8).ToArray()).TrimEnd('\0'));
            File.Delete(file);
        }

        [Fact]
        public void DatFileLoadsIntoAStepBuffer()
        {
            var steps = LoadSteps(new JxcController());
            // Step i gets the position i.5. Step 0's speed sits at 0x0401 and step 2 starts at
            // 0x0420, so steps lie 0x10 words apart. Step 3's position word 0x0432 therefore holds
            // 3.5 as 350.
            var rows = Enumerable.Range(0, 64).Select(i => $"Step{i}=ABS,100,{i}.5,1000,1000,0,0,10,100,0,0,0.5,c{i}");
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "[ACT Controller Drive Data]\r\nVersion=1.0\r\nINCH=0\r\nStepNum=64\r\n" + string.Join("\r\n", rows));
            new ActDatFile().ReadStepDataFile(file, steps);
            Assert.Equal(350, Calculator.GetEditData(steps.LimitRefBuffer, 0x0432, Length.D1));
            Assert.Equal("c3", steps.StepList[3].EditComment);
            File.Delete(file);
        }

        [Fact]
        public void AlarmDefinitionsAreLookedUp()
        {
            ProgramFolder.Ensure();
            var alarms = JxcAlarms.Deserialize("AlarmDefine.xml");
            // Code 0 has no entry, while code 77 yields an entry with an empty Title and Code 77.
            Assert.Null(alarms.GetAlarmInfo(0));
            Assert.Equal("Overload", alarms.GetAlarmInfo(32).Name);
            Assert.Equal(("", 77), (alarms.GetAlarmInfo(77).Title, alarms.GetAlarmInfo(77).Code));
        }
    }
}
