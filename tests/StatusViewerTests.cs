/*
 * Puts two status controls under test against a controller from JXCControllerTests.MakeController.
 * One test checks the grid's row count and Pulse column before and after an EEPROM write. The
 * other checks an I/O lamp group's labels, its checked states and how the force-output callback's
 * return value decides a clicked lamp's state.
 */
using JXCController;
using StatusViewer.Ctrl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class StatusViewerTests
    {
        [Fact]
        public void StatusGridShowsThePulseRowOnlyForAPulseController()
        {
            var c = JXCControllerTests.MakeController();
            using (var form = new Form())
            {
                var grid = new StatusDataGridView();
                form.Controls.Add(grid);
                form.Show();
                grid.InitDataGrid(grid.GetDataSource());
                // ChangeController is called again after the EEPROM write so the grid is rebuilt
                // from the changed data: 7 rows and a hidden Pulse column become 8 rows and a
                // visible one.
                grid.ChangeController(c);
                Assert.Equal((7, false), (grid.Rows.Count, grid.Columns[(int)StatusDataGridView.GridCol.Pulse].Visible));
                c.WriteEeprom(0x008E, 1, new List<byte> { 0x04, 0x04 });
                grid.ChangeController(c);
                Assert.Equal((8, true), (grid.Rows.Count, grid.Columns[(int)StatusDataGridView.GridCol.Pulse].Visible));
            }
        }

        [Theory]
        [InlineData(false, true)]
        [InlineData(true, false)]
        public void IoGroupNamesItsLampsAndForcesOutputs(bool refuse, bool expectedChecked)
        {
            var c = JXCControllerTests.MakeController();
            c.WriteOutData(0x19, true);
            var group = new IoGroup { RowCount = 4, IOType = IoLabel.IOTypes.YContact, BitAdderss = 0x18, BitLength = 8, AllowCheck = true };
            var forced = new List<(byte, bool)>();
            group.ForceOutputCallback = (address, isCheck) => { forced.Add((address, isCheck)); return refuse; };
            group.ChangeController(c);
            group.SetEnableForceOutput(true);
            // Lamps fill column by column, four rows each, so lamp i sits at column i / 4, row i %
            // 4 and stands for bit 0x18 + i; lamp 1 is bit 0x19, which was set above.
            var lamps = Enumerable.Range(0, 8).Select(i => (IoLabel)group.GetControlFromPosition(i / 4, i % 4)).ToList();
            Assert.Equal(c.GetOutStr(0x18, 8), lamps.Select(l => l.Text));
            Assert.True(lamps[1].Checked);

            // OnClick is protected, so it is called through reflection to act as a click on lamp
            // 2, bit 0x1A. A callback returning true leaves the lamp unchecked; false lets it
            // become checked.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lamps[2], new object[] { EventArgs.Empty });
            Assert.Equal(new[] { ((byte)0x1A, true) }, forced);
            Assert.Equal(expectedChecked, lamps[2].Checked);
        }
    }
}
