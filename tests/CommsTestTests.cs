/*
 * Exercises the CommsTest plug-in inside the ActController2 main window through its UI and its
 * private handlers. The main window is shown, the plug-in window is opened from its menu item, and
 * the edit grid is typed into as a user would. Button handlers are invoked by reflection, and
 * frames are compared as hex text built from the command's send frame. The test that sends uses
 * Simulator as the controller. The command list lives in CommsTest's settings, which NewMainWindow
 * clears unless a test checks that a list survives a restart.
 */
using ActController2.Ctrl;
using ActController2.Plugin;
using CommsTest.Calveto;
using CommsTest.Ctrl;
using CommsTest.Dlg;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using FunctionCode = ActController2.Serial.Protocol.JxcSerialProtocol.FunctionCode;
using MainWindow = ActController2.Dlg.DlgMain;

namespace Tests
{
    /// <summary>
    /// The CommsTest plug-in in the main window: Modbus test frames built per function,
    /// edited in the grid, sent to the controller and logged, kept in a command list that is saved,
    /// loaded and restored at the next start.
    /// </summary>
    public class CommsTestTests
    {
        /// <summary>
        /// Only instance members declared on the runtime type are found with these flags, which is
        /// enough to reach the dialogs' private fields and handlers.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        private static T Get<T>(object owner, string field) => (T)owner.GetType().GetField(field, Private).GetValue(owner);

        private static object Call(object owner, string method, params object[] args) => owner.GetType().GetMethod(method, Private).Invoke(owner, args);

        /// <summary>
        /// Handlers get a null sender and empty arguments; they are called directly, without a real
        /// click.
        /// </summary>
        private static void Click(object owner, string handler) => Call(owner, handler, null, EventArgs.Empty);

        /// <summary>
        /// Renders the editable bytes of the send frame as space-separated two-digit upper-case
        /// hex, e.g. 0x0E becomes "0E", so frames compare as strings.
        /// </summary>
        private static string Hex(TestCommand command) => string.Join(" ", command.SendFrame.GetEditDatas().Select(b => b.ToString("X2")));

        /// <summary>Opens the plug-in window as Extend > CommsTest does.</summary>
        private static (DlgMain dlg, CommsEditCtrl edit, CommsTestTreeView tree) Open(MainWindow main)
        {
            // Searches every top-level menu's drop-down for the one colour item whose dialog is
            // the CommsTest window; Single fails if none or several match.
            var item = main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ColorToolStripMenuItem>()).Single(i => i.DialogInfo?.Dialog is DlgMain);
            item.PerformClick();
            var dlg = (DlgMain)item.DialogInfo.Dialog;
            return (dlg, Get<CommsEditCtrl>(dlg, "commsEditCtrl"), dlg.TreeCmdList);
        }

        /// <summary>The main window shown (its start-up scan runs in Show), by default with an empty last command list.</summary>
        private static MainWindow NewMainWindow(bool keepList = false)
        {
            ProgramFolder.Ensure();
            // A Windows Forms synchronization context lets work that the windows post back run on
            // this thread when the message loop is pumped.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            if (!keepList)
            {
                // Clearing and saving the stored list makes each test start without commands left
                // by an earlier one.
                CommsTest.Properties.Settings.Default.LastCommsTestData = null;
                CommsTest.Properties.Settings.Default.Save();
            }
            var main = new MainWindow();
            main.Show();
            return main;
        }

        /// <summary>Types a value into a row of the grid, as the user does.</summary>
        private static void Edit(CommsEditDataGridView grid, int row, string text)
        {
            // The last visible cell of the row is the editable value column. BeginEdit(true)
            // selects its text so the new text replaces it, and EndEdit commits it as typing
            // would. DoEvents then lets updates posted by the grid run before the test reads the
            // frame.
            grid.CurrentCell = grid.Rows[row].Cells.Cast<DataGridViewCell>().Last(c => c.Visible);
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            grid.EndEdit();
            Application.DoEvents();
        }

        [Theory]
        [InlineData(typeof(TestCommandReadCoils), "01 01 00 00 00 00 3C 0A", null)]
        [InlineData(typeof(TestCommandReadInputDiscretes), "01 02 00 00 00 00 78 0A", null)]
        [InlineData(typeof(TestCommandReadMultipleRegisters), "01 03 00 00 00 00 45 CA", null)]
        [InlineData(typeof(TestCommandWriteCoil), "01 05 00 00 00 00 CD CA", null)]
        [InlineData(typeof(TestCommandDiagnostics), "01 08 00 00 12 34 ED 7C", null)]
        [InlineData(typeof(TestCommandForceMultipleCoils), "01 0F 00 00 00 01 01 00 2E 97", "Coil byte 1")]
        [InlineData(typeof(TestCommandWriteMultipleRegisters), "01 10 00 00 00 01 02 00 00 A6 50", "Word1 (Lo)")]
        [InlineData(typeof(TestCommandOriginal), "00", "Data1")]
        public void EachFunctionBuildsItsDefaultFrameWithItsCrc(Type type, string frame, string valueRow)
        {
            // Each command type builds its default frame when it is created; the last two bytes of
            // every expected frame are its CRC, and types with variable data must also offer the
            // named value row.
            var command = (TestCommand)Activator.CreateInstance(type);
            Assert.Equal(frame, Hex(command));
            if (valueRow != null)
            {
                Assert.Contains(command.SendFrame.EditFrames, f => f.Info == valueRow);
            }
        }

        [Fact]
        public void EditedFc03FrameGoesToTheControllerAndBothFramesAreLogged()
        {
            using (new Simulator())
            using (var main = NewMainWindow())
            {
                // Waits for the start-up scan to find slave 1 and set IsEepInitDone before the
                // plug-in is opened.
                Assert.True(Ui.WaitFor(() => main.ConnectedSlave.SlaveId == 1 && main.ConnectedSlave.IsEepInitDone));
                var (dlg, edit, _) = Open(main);
                edit.ComboFunction.SelectedValue = FunctionCode.ReadMultipleRegisters;
                var grid = edit.GetGridObject();

                // Start address 000E (the model name), 2 registers: the CRC and the reply length follow.
                Edit(grid, 3, "e");
                // Row 3 is the low byte of the start address and row 5 the low byte of the
                // register count, giving 00 0E and 00 02. The reply holds slave, function, byte
                // count, 2 × 2 data bytes and 2 CRC bytes: 1 + 1 + 1 + 4 + 2 = 9.
                Edit(grid, 5, "2");
                Assert.Equal("01 03 00 0E 00 02 A5 C8", Hex(grid.Command));
                Assert.Equal(9, grid.Command.BufRecvDataLength);

                Click(edit, "BtnTestSend_Click");
                var log = Get<RichTextBox>(dlg, "TextLog");
                // The log shows the sent frame after SND and the simulator's reply after RCV.
                Assert.Matches("SND ---\\s+01 03 00 0E 00 02 A5 C8 \\s+--- .* RCV ---\\s+01 03 04 4C 45 59 31 06 F2", log.Text);

                // A register write asks first; No sends nothing.
                edit.ComboFunction.SelectedValue = FunctionCode.WriteMultipleRegisters;
                var text = log.Text;
                // Ui.Answer presses No on the confirmation raised by the send; an unchanged log
                // shows that nothing went out.
                Ui.Answer(() => Click(edit, "BtnTestSend_Click"), button: "No");
                Assert.Equal(text, log.Text);

                // Clear empties the log completely.
                Click(dlg, "BtnClear_Click");
                Assert.Equal("", log.Text);
                main.Close();
            }
        }

        [Fact]
        public void CommandListAddsUpdatesDuplicatesAndDeletes()
        {
            using (var main = NewMainWindow())
            {
                var (dlg, edit, tree) = Open(main);
                // Flattens the tree to "groupIndex:text" for each command; as the asserts below
                // show, group 4 holds Diagnostics and group 2 ReadMultipleRegisters.
                Func<string[]> nodes = () => tree.Nodes.Cast<TreeNode>().SelectMany(c => c.Nodes.Cast<TreeNode>()).Select(n => n.Parent.Index + ":" + n.Text).ToArray();

                // Add: a new command under its function, named from its frame.
                edit.ComboFunction.SelectedValue = FunctionCode.Diagnostics;
                Click(dlg, "BtnSet_Click");
                // The generated name comes from the frame's data, here the default 1234h.
                Assert.Equal(new[] { "4:Diagnostics (Data: 1234h)" }, nodes());

                // Select: the editor shows it; a function node only picks the function.
                tree.SelectedNode = tree.Nodes[4].Nodes[0];
                Assert.Equal("Update", Get<Control>(dlg, "BtnSet").Text);
                // Row 5 is the data low byte, turning 12 34 into 12 56; the typed title then
                // replaces the generated name on Update.
                Edit(edit.GetGridObject(), 5, "56");
                edit.TextTitle.Text = "Echo";
                Click(dlg, "BtnSet_Click");
                Assert.Equal(new[] { "4:Echo" }, nodes());
                // Selecting a group node only sets the function in the editor and turns the button
                // back to Add.
                tree.SelectedNode = tree.Nodes[2];
                Assert.Equal(FunctionCode.ReadMultipleRegisters, edit.ComboFunction.SelectedValue);
                Assert.Equal("Add", Get<Control>(dlg, "BtnSet").Text);

                // Duplicate by button (then Add) and by dropping a command on the tree.
                tree.SelectedNode = tree.Nodes[4].Nodes[0];
                Assert.Equal("01 08 00 00 12 56 6C 95", Hex(edit.GetGridObject().Command));
                Click(dlg, "BtnDuplicate_Click");
                edit.TextTitle.Text = "Copy";
                Click(dlg, "BtnSet_Click");
                // The drop goes straight to the tree's OnDragDrop with a copy effect, duplicating
                // node 4/1.
                Call(tree, "OnDragDrop", new DragEventArgs(new DataObject(new DragDropInfo((CommsTestTreeViewNode)tree.Nodes[4].Nodes[1])), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.Equal(new[] { "4:Copy", "4:Echo", "4:Echo" }, nodes());
                // Distinct still counts three, so the two Echo entries do not compare equal and
                // are separate commands.
                Assert.Equal(3, tree.GetFileData().CommandList.Distinct().Count());

                // Delete the selected one; New leaves the list.
                tree.SelectedNode = tree.Nodes[4].Nodes[1];
                Click(dlg, "BtnDel_Click");
                // New clears the selection and the title but keeps the two remaining commands.
                Click(dlg, "BtnNew_Click");
                Assert.Equal(2, nodes().Length);
                Assert.Null(tree.SelectedNode);
                Assert.Equal("", edit.TextTitle.Text);
            }
        }

        [Fact]
        public void AddWithTheCursorBelowTheDefaultRowsAddsTheCommand()
        {
            using (var main = NewMainWindow())
            {
                var (dlg, edit, tree) = Open(main);
                edit.ComboFunction.SelectedValue = FunctionCode.WriteMultipleRegisters;
                var grid = edit.GetGridObject();
                // Two registers make the frame 13 bytes, so row 11 exists here, although a fresh
                // command has only 11 rows (indices 0 to 10).
                Edit(grid, 5, "2");
                // Enter on the last word moves the cursor to CRC Lo, past the 11 rows of a new command.
                grid.CurrentCell = grid.Rows[11].Cells[1];
                // After Add the editor shows a fresh 11-row command; a current cell past its end
                // must not stop the add.
                Click(dlg, "BtnSet_Click");
                Assert.Single(tree.Nodes[6].Nodes);
                Assert.Equal(11, grid.Rows.Count);
            }
        }

        [Fact]
        public void DuplicateKeepsTheReplyLengths()
        {
            using (var main = NewMainWindow())
            {
                var (dlg, edit, tree) = Open(main);
                edit.ComboFunction.SelectedValue = FunctionCode.ReadMultipleRegisters;
                // With three registers the expected reply is 1 + 1 + 1 + 3 × 2 + 2 = 11 bytes, and
                // the copy made by Duplicate must carry the same length.
                Edit(edit.GetGridObject(), 5, "3");
                Click(dlg, "BtnSet_Click");
                tree.SelectedNode = tree.Nodes[2].Nodes[0];
                Click(dlg, "BtnDuplicate_Click");
                Click(dlg, "BtnSet_Click");
                Assert.Equal(new[] { 11, 11 }, tree.GetFileData().CommandList.Select(c => c.RecvDataLength));
            }
        }

        [Fact]
        public void CommandListIsSavedLoadedAndKeptForTheNextStart()
        {
            // A GUID name keeps runs from sharing the file; it is deleted at the end.
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            using (var main = NewMainWindow())
            {
                var (dlg, edit, tree) = Open(main);
                edit.ComboFunction.SelectedValue = FunctionCode.WriteMultipleRegisters;
                Edit(edit.GetGridObject(), 5, "2");
                edit.TextTitle.Text = "Two words";
                Click(dlg, "BtnSet_Click");

                // File > Save > CommsTest setup file, delete, then File > Load.
                var fileMenu = main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First().DropDownItems.OfType<ToolStripMenuItem>().ToList();
                // Menu texts carry & accelerators, which are stripped before matching Save or
                // Load; each has a CommsTest setup file sub-item. Ui.Answer gives the file dialog
                // the temp path.
                Func<string, ToolStripItem> setupFile = name => fileMenu.Single(m => m.Text.Replace("&", "") == name).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "CommsTest setup file");
                Assert.Single(Ui.Answer(setupFile("Save").PerformClick, file));
                tree.SelectedNode = tree.Nodes[6].Nodes[0];
                Click(dlg, "BtnDel_Click");
                // Delete empties group 6, so the command seen after Load can only come from the
                // file.
                Assert.Empty(tree.Nodes[6].Nodes);
                Assert.Single(Ui.Answer(setupFile("Load").PerformClick, file));
                tree.SelectedNode = tree.Nodes[6].Nodes[0];
                Assert.Equal("Two words", edit.TextTitle.Text);
                // The loaded command keeps its title and its two zero words with their CRC.
                Assert.Equal("01 10 00 00 00 02 04 00 00 00 00 F3 AF", Hex(edit.GetGridObject().Command));

                // Closing the program keeps the list for the next start.
                main.Close();
            }
            // keepList leaves the saved setting alone, so the list stored when the first window
            // closed is restored; 13 rows match the two-word frame.
            using (var main = NewMainWindow(keepList: true))
            {
                var (_, edit, tree) = Open(main);
                tree.SelectedNode = tree.Nodes[6].Nodes[0];
                Assert.Equal("Two words", tree.SelectedNode.Text);
                Assert.Equal(13, edit.GetGridObject().Rows.Count);
            }
            File.Delete(file);
        }

        [Fact]
        public void RawFrameResizesTakesAsciiEditsRowsAndGivesTheCrcOfSelectedRows()
        {
            using (var main = NewMainWindow())
            {
                var (_, edit, _) = Open(main);
                // FunctionCode.None gives the raw frame, whose length is set by NumericSendLen and
                // whose rows are named Data1, Data2 ...
                edit.ComboFunction.SelectedValue = FunctionCode.None;
                var grid = edit.GetGridObject();
                Get<NumericUpDown>(edit, "NumericSendLen").Value = 3;
                // In ASCII mode each row takes one character, so A, B and C become 41 42 43.
                Get<RadioButton>(edit, "RadioAscii").Checked = true;
                for (int i = 0; i < 3; i++)
                {
                    Edit(grid, i, "ABC".Substring(i, 1));
                }
                Assert.Equal("41 42 43", Hex(grid.Command));

                // CRC of the selected rows, from the first to the last.
                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                grid.Rows[2].Selected = true;
                // Selecting rows 0 and 2 covers all three bytes; 0x8550 is the CRC expected for
                // them.
                Assert.Equal(0x8550, Call(edit, "CalcCrc"));

                // Cut the first two rows, paste them after the last, insert a row before it.
                Get<RadioButton>(edit, "RadioNumeric").Checked = true;
                // Input goes back to numeric first; the context menu items are found by their
                // names as they stand.
                var menu = grid.ContextMenuStrip.Items.Cast<ToolStripItem>();
                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                grid.Rows[1].Selected = true;
                // Cut copies rows 0 and 1 as hex text and removes them, leaving 43.
                menu.Single(i => i.Name == "OrigOrigMenuCut").PerformClick();
                Assert.Equal("41 42", Clipboard.GetText());
                grid.ClearSelection();
                // With no selection, paste appends after the last row, giving 43 41 42; Insert
                // with row 0 selected then adds a zero byte in front.
                menu.Single(i => i.Name == "OrigMenuPaste").PerformClick();
                grid.Rows[0].Selected = true;
                menu.Single(i => i.Name == "OrigMenuInsert").PerformClick();
                Assert.Equal("00 43 41 42", Hex(grid.Command));
                // Row names are renumbered from Data1, and the send length follows the four rows.
                Assert.Equal(new[] { "Data1", "Data2", "Data3", "Data4" }, grid.Command.SendFrame.EditFrames.Select(f => f.Info));
                Assert.Equal(4, Get<NumericUpDown>(edit, "NumericSendLen").Value);
            }
        }

        [Theory]
        [InlineData("FF FE", "65534 (-2)", "1111 1111 1111 1110 ", "\u00FF\u00FE")]
        [InlineData("7F", "127", "0111 1111 ", "\u007F")]
        [InlineData("4C 45 xx", "4998400", "0100 1100 0100 0101 0000 0000 0000 0000 ", "LE")]
        public void LogSelectionDecodesAsDecimalBinaryAndAscii(string hex, string dec, string bin, string ascii)
        {
            // The log decoders are private methods of the plug-in window, called here on a window
            // built with a null argument.
            using (var dlg = new DlgMain(null))
            {
                // FF FE reads as 65534 and, because the high bit is set, also as signed -2; 7F has
                // no signed form. The token xx counts as a zero byte in the decimal value
                // (0x4C4500 = 4998400) and is left out of the ASCII text.
                Assert.Equal(dec, Call(dlg, "ConvertHex2StrDec", hex));
                Assert.Equal(bin, Call(dlg, "ConvertHex2Bin", hex));
                Assert.Equal(ascii, Call(dlg, "ConvertHex2Ascii", hex));
            }
        }
    }
}
