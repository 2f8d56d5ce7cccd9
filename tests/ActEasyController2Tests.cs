/*
 * Drives ActEasyController2's option dialog and its basic option page without the main window. It
 * checks that OK writes the unit and hint choices into the static Unit and Setup settings and the
 * column choices into ColumnVisible, and that the Unit row collapses for one controller unit code.
 */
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
    /// control, which Mono cannot load): the option dialog and its page.
    /// </summary>
    public class ActEasyController2Tests
    {
        [Fact]
        public void OptionDialogAppliesUnitHintsAndColumns()
        {
            // Thirteen column flags, true at even indices: columns 0, 2, 4 ... are visible and 1,
            // 3, 5 ... hidden.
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
                    // Clicking OK applies the changes to the dialog and to the static settings;
                    // the asserts below read them back.
                    dlg.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();

                    Assert.Equal(DialogResult.OK, dlg.DialogResult);
                    Assert.True(Unit.IsInch);
                    Assert.False(Setup.IsShowToolTipHint);
                    Assert.Equal("ja-JP", dlg.Language);
                    // Checking the second box of Panel turns column 1 on, so the expected list
                    // changes only at index 1.
                    visible[1] = true;
                    Assert.Equal(visible, dlg.ColumnVisible);
                }
            }
            finally
            {
                // Unit.IsInch and Setup.IsShowToolTipHint are static and outlive the dialog, so
                // they are reset here for later tests in the same process.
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
            // The code is set before the page is created and put back afterwards, because it is
            // shared static state.
            Unit.CurrentControllerUnitCode = code;
            try
            {
                using (var page = new PageOptionBasic("en", null))
                {
                    var table = (TableLayoutPanel)page.Controls[0];
                    // Layout runs first so GetRowHeights returns computed heights; the Unit row is
                    // 64 pixels for Mm and 0 for JXCP253.
                    table.PerformLayout();
                    Assert.Equal(height, table.GetRowHeights()[(int)PageOptionBasic.GridRow.Unit]);
                }
            }
            finally
            {
                Unit.CurrentControllerUnitCode = old;
            }
        }
    }
}
