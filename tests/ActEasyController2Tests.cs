using ActController2.Calveto;
using ActController2.Ctrl;
using ActController2.Serial;
using ActEasyController2.Dlg;
using JXCController;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The parts of ActEasyController2's jobs that run without its window (DlgMain holds a WPF
    /// control, which Mono cannot load): the step table as the window builds it at start, the
    /// option dialog, and the mode text that shows the stroke study.
    /// </summary>
    public class ActEasyController2Tests
    {
        [Fact]
        public void StepTableLoadsWithAllColumnsShownByDefault()
        {
            // As DlgMain's constructor (InitStepDataGridView, ConnectedSlave still null) and its
            // first ChangeController to the offline controller do it.
            ProgramFolder.Ensure();
            StepDataDefine steps = null;
            new StepDatabaseDriver { DataBaseFilePath = "Sys\\StepDefine.sqlite" }.GetParameters(null, ref steps);
            var offline = new JxcController();
            using (var grid = new StepDataDataGridView())
            {
                grid.Initialize(steps);
                grid.ChangeController(offline);
                grid.VisibleColumns(ActEasyController2.Properties.Settings.Default.StepVisible);
                steps.InitParameters(offline);
                grid.UpdateStepRows();

                Assert.Equal(64, grid.Rows.Count);
                Assert.Equal(14, grid.Columns.Count);
                Assert.All(grid.Columns.Cast<DataGridViewColumn>(), c => Assert.True(c.Visible));
            }
        }

        [Fact]
        public void OptionDialogAppliesUnitHintsAndColumns()
        {
            var visible = Enumerable.Range(0, 13).Select(i => i % 2 == 0).ToList();
            try
            {
                using (var dlg = new DlgOptionSetup(new JxcSerialPorts(), "ja-JP", visible))
                {
                    dlg.Show();
                    Assert.Equal(visible, dlg.ColumnVisible);
                    ((RadioButton)dlg.Controls.Find("RadioInch", true)[0]).Checked = true;
                    ((CheckBox)dlg.Controls.Find("ChkHint", true)[0]).Checked = false;
                    ((CheckBox)dlg.Controls.Find("Panel", true)[0].Controls[1]).Checked = true;
                    dlg.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();

                    Assert.Equal(DialogResult.OK, dlg.DialogResult);
                    Assert.True(Unit.IsInch);
                    Assert.False(Setup.IsShowToolTipHint);
                    Assert.Equal("ja-JP", dlg.Language);
                    visible[1] = true;
                    Assert.Equal(visible, dlg.ColumnVisible);
                }
            }
            finally
            {
                Unit.IsInch = false;
                Setup.IsShowToolTipHint = true;
            }
        }

        [Theory]
        [InlineData(Unit.UnitCode.Mm, 64)]
        [InlineData(Unit.UnitCode.JXCP253, 0)]
        public void OptionPageHidesTheUnitRowForJxcp253(Unit.UnitCode code, int height)
        {
            var old = Unit.CurrentControllerUnitCode;
            Unit.CurrentControllerUnitCode = code;
            try
            {
                using (var page = new PageOptionBasic("en", null))
                {
                    var table = (TableLayoutPanel)page.Controls[0];
                    table.PerformLayout();
                    Assert.Equal(height, table.GetRowHeights()[(int)PageOptionBasic.GridRow.Unit]);
                }
            }
            finally
            {
                Unit.CurrentControllerUnitCode = old;
            }
        }

        [Theory]
        [InlineData(0x1452, true)]
        [InlineData(0x1451, false)]
        public void StrokeStudyShowsInSimplePositioningModeOnly(int mode, bool shown)
        {
            // DlgMain.VisibleStrokeStudy looks for its own ModeLecp2Name in the controller's mode.
            var productMode = JXCControllerTests.MakeController(mode: (ushort)mode).GetProductMode();
            Assert.Equal(shown, productMode.Contains(ActEasyController2.Properties.Resources.ModeLecp2Name));
        }
    }
}
