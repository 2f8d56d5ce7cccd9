/*
 * Tests shared ActController2 controls inside real forms. The cases are a plug-in menu item that
 * shows, hides and reopens its MDI child window, the grid printer's page numbering across several
 * grids, and the step-data grid's editing, clipboard and undo. The step grid uses step definitions
 * loaded from the program's SQLite file and an offline controller.
 */
using ActController2.Calveto;
using ActController2.Ctrl;
using ActController2.Dlg;
using JXCController;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>The shared controls as the windows use them.</summary>
    public class ControlsTests
    {
        [Fact]
        public void PluginMenuItemShowsHidesAndUnchecksItsWindow()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            ProgramFolder.Ensure();
            using (var main = new DlgMain())
            {
                main.Show();
                // Waits until no form is modal, so start-up dialogs are gone before the menu is
                // used.
                Assert.True(Ui.WaitFor(() => !main.Modal && Application.OpenForms.Cast<Form>().All(f => !f.Modal)));
                var menu = (MenuBase)main.MainMenuStrip;
                var item = menu.Items.Cast<ToolStripItem>().OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ColorToolStripMenuItem>())
                    .First(i => i.DialogInfo != null);
                var dialog = item.DialogInfo.Dialog;
                // Closed, whatever an earlier run left open in the settings: a click on the item of
                // the open, active window hides it.
                dialog.Hide();
                // The check mark is cleared as well, matching the hidden window, so the next click
                // opens it.
                item.Checked = false;

                item.PerformClick();
                Assert.True(dialog.Visible && item.Checked);
                Assert.Same(main, dialog.MdiParent);
                // Close hides the window and unchecks the item without disposing it, so the next
                // click shows the same instance again.
                dialog.Close();
                Assert.False(dialog.Visible || item.Checked || dialog.IsDisposed);
                item.PerformClick();
                Assert.True(dialog.Visible && item.Checked);
                main.Close();
            }
        }

        [Fact]
        public void PrinterPaginatesEveryGrid()
        {
            using (var form = new Form())
            {
                var grids = new[] { 120, 3 }.Select(rows =>
                {
                    var grid = new DataGridView { ColumnCount = 2, Dock = DockStyle.Top };
                    form.Controls.Add(grid);
                    // Rows.Add(int) adds that many rows: 120 in the first grid and 3 in the
                    // second.
                    grid.Rows.Add(rows);
                    return grid;
                }).ToList();
                form.Show();
                var printer = new DataGridViewPrinter();
                grids.ForEach(printer.AddDataGridView);
                var pages = new List<int>();
                printer.BeforePrintPage += (s, e) => pages.Add(e.PageNum);
                // Ui.Answer closes the preview; BeforePrintPage has fired once per page, with
                // rising numbers.
                Ui.Answer(() => printer.Preview("Steps"));
                Assert.Equal(new[] { 1, 2, 3, 4 }, pages.Take(4));
                // After the preview both grids are still registered and the grid index is back at
                // 0.
                Assert.Equal((2, 0), (printer.GridCount, printer.m_intIndx));
            }
        }

        [Fact]
        public void StepGridEditsCopiesPastesAndUndoes()
        {
            ProgramFolder.Ensure();
            StepDataDefine steps = null;
            // GetParameters fills steps from the step definition database at a path relative to
            // the program folder prepared above.
            new StepDatabaseDriver { DataBaseFilePath = "Sys\\StepDefine.sqlite" }.GetParameters(null, ref steps);
            var offline = new JxcController();
            using (var form = new Form())
            {
                var grid = new StepDataDataGridView { Dock = DockStyle.Fill };
                form.Controls.Add(grid);
                form.Show();
                grid.Initialize(steps);
                grid.ChangeController(offline);
                steps.InitParameters(offline);
                // Rows are filled only after the step data has taken the offline controller's
                // parameters.
                grid.UpdateStepRows();
                var speed = (int)StepDataDataGridView.GridCol.Speed;
                StepDataItem Speed(int step) => steps.StepList[step].Items.First(i => i.ParamType == (int)StepDatabaseDriver.ParamTypes.Speed);

                // Typing into the Speed cell of step 1 sets its raw value and marks the item
                // Update.
                grid[speed, 1].Value = "250";
                Assert.Equal((250L, EditStatus.Update), (Speed(1).RawEdit, Speed(1).Status));

                grid.ClearSelection();
                grid.Rows[1].Selected = true;
                grid.Copy();
                grid.ClearSelection();
                grid.Rows[5].Selected = true;
                // Pasting the copied row onto row 5 changes both the step item and the cell text.
                grid.Paste();
                Assert.Equal(250, Speed(5).RawEdit);
                Assert.Equal("250", grid[speed, 5].Value);
                grid.Undo();
                // Undo restores the value from before the paste, 100 here; Redo puts 250 back.
                Assert.Equal(100, Speed(5).RawEdit);
                grid.Redo();
                Assert.Equal(250, Speed(5).RawEdit);
            }
        }
    }
}
