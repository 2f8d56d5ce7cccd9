/*
 * Checks the controller model against a register image built in memory, with no port opened.
 * MakeController writes the model name, signal pattern and code words, the mode word and a status
 * block that holds the version. Each test then reads names, modes, signal labels, required-state
 * results or written widths back from that image. SlaveId decides which variant of a two-part
 * expression is judged.
 */
using JXCController;
using JXCController.Calveto;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class JXCControllerTests
    {
        /// <summary>A controller image with its model name, mode and version set.</summary>
        public static JxcController MakeController(int version = 110, ushort mode = 0x1452)
        {
            // Runs ProgramFolder's static setup first, so the data files the controller reads are
            // found beside the test host and in out/.
            ProgramFolder.Ensure();
            var c = new JxcController { SlaveId = 1 };
            c.WriteEeprom(0x0000, 1, new List<byte> { 1, 1 });
            // The name takes 8 words, so the 10 ASCII bytes are padded with 6 zeros to the 16
            // bytes the write expects.
            c.WriteEeprom(0x000E, 8, Encoding.ASCII.GetBytes("LEY16B-100").Concat(new byte[6]).ToList());
            c.WriteEeprom(0x008E, 2, new List<byte> { 0x04, 0x01, 0x00, 0x02 });
            c.WriteEeprom(0x0094, 2, new List<byte> { 0, 6, 0, 6 });
            c.WriteEeprom(0x00EE, 1, new List<byte> { 0, 1 });
            c.WriteEeprom(0x0100, 3, new List<byte> { 1, 1, 1, 1, 2, 3 });
            c.WriteEeprom(0x0108, 3, new List<byte> { 1, 1, 2, 3, 4, 5 });
            // The mode word is stored high byte first: 0x1452 becomes 0x14, 0x52.
            c.WriteEeprom(0x9011, 1, new List<byte> { (byte)(mode >> 8), (byte)mode });
            var status = new byte[32];
            // The version goes in bytes 24 and 25, high byte first, so 110 is stored as 0x00,
            // 0x6E.
            status[24] = (byte)(version >> 8); status[25] = (byte)version;
            c.WriteStatus(status.ToList());
            // The same 32 bytes also go into the image at 0x9000 as 16 words, so the status block
            // and the image agree.
            c.WriteEeprom(0x9000, 16, status.ToList());
            return c;
        }

        [Fact]
        public void ControllerImageGivesNamesTypeAndMode()
        {
            var c = MakeController();
            Assert.Equal("LEY16B-100", c.Name);
            Assert.Equal("JXC51", c.ReadControllerType());
            Assert.Equal("JXC51", c.BlankControllerName);
            Assert.Equal("JXC51", c.BackupControllerName);
            Assert.Contains("Simple positioning mode", c.GetProductMode());
            Assert.Equal(LogCommandTypes.CommandType0, c.GetLogCommandType());

            var newer = MakeController(210, 0x0018);
            Assert.Equal("JXC61", newer.BlankControllerName);
            Assert.Equal("JXC51/61", newer.GetProductMode());
            Assert.Equal(LogCommandTypes.CommandType1, newer.GetLogCommandType());

            // Version 500 matches no known controller: the blank name keeps a wildcard and the
            // backup name is Unknown.
            var unknown = MakeController(500);
            Assert.Equal("JXC*", unknown.BlankControllerName);
            Assert.Equal("Unknown", unknown.BackupControllerName);
        }

        [Fact]
        public void SignalNamesFollowThePatternAndCodes()
        {
            var c = MakeController();
            Assert.Equal(new[] { "IN0", "IN1", "IN2", "IN3", "HOLD", "SVON" }, c.InputStr);
            Assert.Equal(new[] { "OUT0", "OUT1", "BUSY", "SVRE", "SETON", "INP" }, c.OutputStr);
            // Rewriting word 0x0000 and the code word at 0x0120 turns the first two input names
            // into HOLD* and an empty label.
            c.WriteEeprom(0x0000, 1, new List<byte> { 1, 2 });
            c.WriteEeprom(0x0120, 1, new List<byte> { 0xFE, 0x7F });
            Assert.Equal(new[] { "HOLD*", "" }, c.InputStr.Take(2));
        }

        [Fact]
        public void StepCommentsStayInRange()
        {
            var c = new JxcController();
            c.ClearStepComments();
            c.SetStepComment(3, "pick");
            // StepMax is one past the last slot, so this write is dropped and the read below gives
            // an empty string.
            c.SetStepComment(JxcController.StepMax, "lost");
            Assert.Equal("pick", c.GetStepComment(3));
            Assert.Equal(string.Empty, c.GetStepComment(JxcController.StepMax));
        }

        [Theory]
        [InlineData("", Required.RequiredTypes.AlwaysShow)]
        [InlineData("D008E[BIT_11_8]=4", Required.RequiredTypes.Required)]
        [InlineData("D008E[BL]!=1", Required.RequiredTypes.NotRequired)]
        [InlineData("D008E[BL]=1&&D00EE[W]>0", Required.RequiredTypes.Required)]
        [InlineData("D008E[BL]=2||D00EE[W]<1", Required.RequiredTypes.NotRequired)]
        [InlineData("D008E[W]&0xFF=1", Required.RequiredTypes.Required)]
        [InlineData("D008E[BL]|0x02=3", Required.RequiredTypes.Required)]
        [InlineData("(D008E[W]&0xFF)=1", Required.RequiredTypes.Required)]
        [InlineData("D00EE[W]=1:D00EE[W]=0", Required.RequiredTypes.Required)]
        public void JudgeRequiredEvaluatesExpressions(string text, Required.RequiredTypes expected)
        {
            // Traced on MakeController's image: D008E holds 0x0401, so BIT_11_8 is 4, BL is 1,
            // W&0xFF is 1 and BL|0x02 is 3. D00EE holds 1, and with SlaveId 1 the part before the
            // colon is judged, so D00EE[W]=1 gives Required. Empty text gives AlwaysShow.
            Assert.Equal(expected, MakeController().JudgeRequired(null, text));
        }

        [Fact]
        public void ValuesAreWrittenInTheirWidth()
        {
            var c = MakeController();
            // SBL writes one signed byte into the low half of the word, so -2 lands as 0xFE in
            // byte 1 of the two bytes read back.
            Required.SetRegister(c, 0x0030, Length.SBL, -2);
            Assert.Equal(0xFE, c.ReadBufferData(0x0030, 1)[1]);
            var edit = new JXCController.Datas.EepromDatas(0x100);
            // DW spans two words, high word first, so 0x12345678 reads back as 12 34 56 78.
            Required.SetEditData(edit, 0x0010, Length.DW, 0x12345678);
            Assert.Equal(new byte[] { 0x12, 0x34, 0x56, 0x78 }, edit.Read(0x0010, 2));
        }

        [Fact]
        public void OfflineControllerTakesTheSecondVariant()
        {
            var c = MakeController();
            // With SlaveId 0 the variant after the colon is judged: D00EE holds 1, so D00EE[W]=0
            // is false and the result is NotRequired.
            c.SlaveId = 0;
            Assert.Equal(Required.RequiredTypes.NotRequired, c.JudgeRequired(null, "D00EE[W]=1:D00EE[W]=0"));
        }
    }
}
