/*
 * A WinForms control for composing one serial test command. InitFunction builds one
 * CommsEditDataGridView per entry in comboDefine and stacks them in PanelDataGrid.
 * ShowDataGridView keeps visible only the grid whose code matches ComboFunction, and each
 * selection change resets that grid's command and copies its lengths into the three length boxes.
 * Only the Original function (code None) unlocks the lengths and format buttons and gets a context
 * menu, whose cut, paste, insert and delete all go through EditOriginalRows. The send button
 * passes the visible grid's bytes and the receive lengths to the parent DlgMain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ActController2.Serial.Protocol;
using CommsTest.Calveto;
using CommsTest.Ctrl;
using CommsTest.Properties;
using Mac;

namespace CommsTest.Dlg; 

public class CommsEditCtrl : UserControl
{
	/// <summary>
	/// One combo item: ComboFunction shows Text and returns FunctionCode as its SelectedValue,
	/// through the DisplayMember and ValueMember set in InitFunction.
	/// </summary>
	public class ComboFunctionSrc
	{
		public JxcSerialProtocol.FunctionCode FunctionCode { get; set; }

		public string Text { get; set; }
	}

	/// <summary>
	/// Binding list for ComboFunction, filled by InitFunction with one entry per comboDefine node
	/// in the same order.
	/// </summary>
	private List<ComboFunctionSrc> funcDataSource = new List<ComboFunctionSrc>();

	/// <summary>
	/// Fixes the order of both the combo items and the grids. Each node gives a function code, a
	/// display text and, in its Tag, the TestCommand its grid edits. GetGridObject and
	/// SetComboFunction search by code, so only the first grid with a given code is ever found.
	/// </summary>
	private readonly List<CommsTestTreeViewNode> comboDefine = new List<CommsTestTreeViewNode>
	{
		new CommsTestTreeViewNodeReadCoils(),
		new CommsTestTreeViewNodeReadInputDiscretes(),
		new CommsTestTreeViewNodeReadMultipleRegisters(),
		new CommsTestTreeViewNodeWriteCoil(),
		new CommsTestTreeViewNodeDiagnostics(),
		new CommsTestTreeViewNodeForceMultipleCoils(),
		new CommsTestTreeViewNodeWriteMultipleRegisters(),
		new CommsTestTreeViewNodeOriginal()
	};

	/// <summary>
	/// Raised with the original sender by ToolTipMouseMove when the mouse moves over this control
	/// or one of the three length tables; CommEditLeaveEvent is raised the same way by
	/// ToolTipMouseLeave.
	/// </summary>
	public MouseEventHandler CommEditMoveEvent;

	public EventHandler CommEditLeaveEvent;

	public bool IsBlockClearSelectedNode;

	private System.ComponentModel.IContainer components = null;

	private Label label2;

	private Label label6;

	private Label label4;

	private Label label3;

	private ActController2.Ctrl.ColorNumericUpDown NumericRecvNgLen;

	private ActController2.Ctrl.ColorNumericUpDown NumericRecvLen;

	private ActController2.Ctrl.ColorRadioButton RadioAscii;

	private ActController2.Ctrl.ColorRadioButton RadioNumeric;

	private Label label5;

	private ActController2.Ctrl.ColorNumericUpDown NumericSendLen;

	private Panel PanelDataGrid;

	private ActController2.Ctrl.ControlEllipse BtnTestSend;

	private Label label1;

	/// <summary>
	/// Command title; InitCommand clears it and SetCommand fills it.
	/// </summary>
	public System.Windows.Forms.TextBox TextTitle;

	public System.Windows.Forms.ComboBox ComboFunction;

	private System.Windows.Forms.ContextMenuStrip OriginalEditContextMenu;

	private ActController2.Ctrl.ColorToolStripMenuItem OrigMenuCopy;

	private ActController2.Ctrl.ColorToolStripMenuItem OrigOrigMenuCut;

	private ActController2.Ctrl.ColorToolStripMenuItem OrigMenuPaste;

	private ActController2.Ctrl.ColorToolStripMenuItem OrigMenuDelete;

	private ToolStripSeparator toolStripSeparator2;

	public ActController2.Ctrl.ColorToolStripMenuItem OrigMenuCalcCrc;

	private ToolStripSeparator toolStripMenuItem1;

	private ActController2.Ctrl.ColorToolStripMenuItem OrigMenuInsert;

	private Label label7;

	private Label label8;

	private Label label9;

	private Panel panel5;

	private TableLayoutPanel tableLayoutPanel3;

	private Panel panel1;

	private TableLayoutPanel tableLayoutPanel1;

	private Panel panel2;

	private TableLayoutPanel tableLayoutPanel2;

	private Panel panel3;

	/// <summary>
	/// InitFunction must follow InitializeComponent, because it fills PanelDataGrid and binds
	/// ComboFunction. ResetEditCtrl then resets the first function's command and syncs the boxes
	/// and the enabled state.
	/// </summary>
	public CommsEditCtrl()
	{
		InitializeComponent();
		Dock = DockStyle.Fill;
		InitFunction();
		ResetEditCtrl();
	}

	/// <summary>
	/// The caller owns the ToolTip; both radio buttons get the same text.
	/// </summary>
	public void InitToolTip(ToolTip toolTip)
	{
		toolTip.SetToolTip(BtnTestSend, Resources.ToolTipBtnTestSend);
		toolTip.SetToolTip(TextTitle, Resources.ToolTipTextTitle);
		toolTip.SetToolTip(ComboFunction, Resources.ToolTipComboFunction);
		toolTip.SetToolTip(NumericSendLen, Resources.ToolTipNumericSendLen);
		toolTip.SetToolTip(NumericRecvLen, Resources.ToolTipNumericRecvLen);
		toolTip.SetToolTip(NumericRecvNgLen, Resources.ToolTipNumericRecvNgLen);
		toolTip.SetToolTip(RadioNumeric, Resources.ToolTipRadioNumericAcsii);
		toolTip.SetToolTip(RadioAscii, Resources.ToolTipRadioNumericAcsii);
	}

	private void InitFunction()
	{
		PanelDataGrid.Controls.Clear();
		// Grids are added in the same order as the combo items, so
		// PanelDataGrid.Controls[ComboFunction.SelectedIndex] is the grid for the selected
		// function. Several methods here depend on that, so keep both lists in step.
		foreach (CommsTestTreeViewNode item in comboDefine)
		{
			funcDataSource.Add(new ComboFunctionSrc
			{
				FunctionCode = item.FunctionCode,
				Text = item.Text
			});
			// The node's Tag must hold a TestCommand, or the cast throws; the grid is built around
			// that command.
			CommsEditDataGridView commsEditDataGridView = new CommsEditDataGridView((TestCommand)item.Tag);
			// Codes above Original recompute the lengths after a cell edit. The others get the
			// raw-edit context menu with Cut, Paste, Insert and CRC.
			if (item.FunctionCode > JxcSerialProtocol.FunctionCode.None)
			{
				commsEditDataGridView.CellEndEdit += CommsEditDataGridView_CellEditEnd;
			}
			else
			{
				commsEditDataGridView.ContextMenuStrip = OriginalEditContextMenu;
			}
			PanelDataGrid.Controls.Add(commsEditDataGridView);
		}
		// DisplayMember and ValueMember are set before DataSource so that, once bound,
		// SelectedValue yields the FunctionCode that the handlers cast to int. All grids are added
		// before this point, because a selection change runs ResetEditCtrl, which looks up the
		// selected grid.
		ComboFunction.DisplayMember = "Text";
		ComboFunction.ValueMember = "FunctionCode";
		ComboFunction.DataSource = funcDataSource;
		ComboFunction.SelectedIndex = 0;
	}

	public void UpdateOriginalData()
	{
		TestCommand originCommand = GetGridObject(-1).Command;
		// The receive lengths are copied from the boxes into the command before UpdateOriginalData
		// runs.
		originCommand.BufRecvDataLength = (int)NumericRecvLen.Value;
		originCommand.BufRecvNgDataLength = (int)NumericRecvNgLen.Value;
		originCommand.UpdateOriginalData();
	}

	public void InitCommand()
	{
		TextTitle.Text = "";
		// Resets every function's command, not just the visible one.
		foreach (Control control in PanelDataGrid.Controls)
		{
			((CommsEditDataGridView)control).ResetCommand();
		}
		UpdateCommsLength(GetGridObject().Command);
	}

	public void DuplicateCommand()
	{
		TestCommand command = GetGridObject().Command;
		// The edited frames are copied before InitCommand, which resets every grid's command and
		// clears the title. They are then put back into the fresh command, so the duplicate gets
		// an empty title; the boxes take the original's lengths back for UpdateOriginalData.
		List<TestFrame> editFrames = command.DuplicateEditFrames();
		InitCommand();
		UpdateCommsLength(command);
		command = GetGridObject().Command;
		command.SendFrame.EditFrames = editFrames;
		UpdateOriginalData();
		SetCommand(TextTitle.Text, command);
	}

	/// <summary>
	/// Sends the visible grid's edit bytes, with the expected receive lengths taken from the boxes
	/// rather than from the command.
	/// </summary>
	private void BtnTestSend_Click(object sender, EventArgs e)
	{
		DialogResult dialogResult = DialogResult.Yes;
		TestCommand command = GetGridObject().Command;
		// Only WriteMultipleRegisters asks first, and No cancels the send. The cast requires this
		// control to sit on a DlgMain.
		if (command.FunctionCode == JxcSerialProtocol.FunctionCode.WriteMultipleRegisters)
		{
			dialogResult = MessageBox.Show(Resources.MsgInfoWrite, "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
		}
		if (dialogResult == DialogResult.Yes)
		{
			((DlgMain)ParentForm).SendRawData(command.SendFrame.GetEditDatas(), (int)NumericRecvLen.Value, (int)NumericRecvNgLen.Value);
		}
	}

	private void NumericSendLen_ValueChanged(object sender, EventArgs e)
	{
		TestCommand command = GetGridObject().Command;
		// Only the Original function resizes its frame from this box. ResetBindings makes the grid
		// show the new row count.
		if (command.FunctionCode == JxcSerialProtocol.FunctionCode.None)
		{
			command.ChangeFrameDataLength((int)NumericSendLen.Value);
			((CommsEditDataGridView)PanelDataGrid.Controls[ComboFunction.SelectedIndex]).ListDatas.ResetBindings(metadataChanged: false);
		}
	}

	/// <summary>
	/// Resets and returns the command of the grid for functionCode, where a negative value means
	/// the selected function. Returns null when no grid has that code.
	/// </summary>
	private TestCommand ResetCommand(int functionCode = -1)
	{
		if (functionCode < 0)
		{
			functionCode = (int)ComboFunction.SelectedValue;
		}
		CommsEditDataGridView gridObject = GetGridObject(functionCode);
		gridObject?.ResetCommand();
		return gridObject?.Command;
	}

	/// <summary>
	/// A negative code means the function selected in the combo. Returns null when no grid matches.
	/// </summary>
	public CommsEditDataGridView GetGridObject(int functionCode = -1)
	{
		if (functionCode < 0)
		{
			functionCode = (int)ComboFunction.SelectedValue;
		}
		// Linear search in PanelDataGrid order; the first grid with the code wins.
		foreach (CommsEditDataGridView control in PanelDataGrid.Controls)
		{
			if (control.Command.FunctionCode == (JxcSerialProtocol.FunctionCode)functionCode)
			{
				return control;
			}
		}
		return null;
	}

	/// <summary>
	/// Shows the grids whose command has the given code and hides all others, so the stacked grids
	/// display one at a time.
	/// </summary>
	private void ShowDataGridView(int functionCode)
	{
		foreach (CommsEditDataGridView control in PanelDataGrid.Controls)
		{
			control.Visible = control.Command.FunctionCode == (JxcSerialProtocol.FunctionCode)functionCode;
		}
	}

	private void ComboFunction_SelectedIndexChanged(object sender, EventArgs e)
	{
		ResetEditCtrl();
	}

	/// <summary>
	/// Runs from the constructor and on every combo selection change. Selecting a function
	/// therefore discards whatever its grid held, which is why SetCommand loads its data only after
	/// switching.
	/// </summary>
	public void ResetEditCtrl()
	{
		TestCommand testCommand = ResetCommand();
		ShowDataGridView((int)ComboFunction.SelectedValue);
		UpdateCommsLength(testCommand);
		// Lengths and the data format can be edited only for the Original function.
		SetEnable(testCommand.FunctionCode == JxcSerialProtocol.FunctionCode.None);
	}

	/// <summary>
	/// A null command, or one whose code has no grid, leaves the title, the selection and the grids
	/// unchanged.
	/// </summary>
	public void SetCommand(string title, TestCommand newCommand)
	{
		if (newCommand != null)
		{
			CommsEditDataGridView commsEditDataGridView = SetComboFunction(newCommand.FunctionCode);
			if (commsEditDataGridView != null)
			{
				TextTitle.Text = title;
				commsEditDataGridView.UpdateDataSource(newCommand);
				UpdateCommsLength(newCommand);
			}
		}
	}

	/// <summary>
	/// Selects the function in the combo, which raises SelectedIndexChanged and so ResetEditCtrl,
	/// resetting that grid's command. Callers must load their data after this returns, as
	/// SetCommand does, or the reset wipes it. Returns null, leaving the selection unchanged, when
	/// no grid has the code.
	/// </summary>
	public CommsEditDataGridView SetComboFunction(JxcSerialProtocol.FunctionCode functionCode)
	{
		CommsEditDataGridView commsEditDataGridView = null;
		foreach (CommsEditDataGridView control in PanelDataGrid.Controls)
		{
			if (control.Command.FunctionCode == functionCode)
			{
				commsEditDataGridView = control;
				break;
			}
		}
		if (commsEditDataGridView != null)
		{
			// Set before SelectedValue changes, because that change raises SelectedIndexChanged at
			// once.
			IsBlockClearSelectedNode = true;
			ComboFunction.SelectedValue = functionCode;
		}
		return commsEditDataGridView;
	}

	/// <summary>
	/// Covers the send length, both receive lengths and the two format radio buttons.
	/// </summary>
	private void SetEnable(bool enable)
	{
		NumericSendLen.Enabled = enable;
		NumericRecvLen.Enabled = enable;
		NumericRecvNgLen.Enabled = enable;
		RadioAscii.Enabled = enable;
		RadioNumeric.Enabled = enable;
	}

	/// <summary>
	/// Attached only to grids whose code is above None, so their length boxes follow edits that
	/// change the frame.
	/// </summary>
	private void CommsEditDataGridView_CellEditEnd(object sender, DataGridViewCellEventArgs e)
	{
		UpdateCommsLength(GetGridObject().Command);
	}

	/// <summary>
	/// NumericUpDown.Value throws if the command's lengths fall outside the designer limits: 1024
	/// for send, 65535 for receive.
	/// </summary>
	private void UpdateCommsLength(TestCommand cmd)
	{
		NumericSendLen.Value = cmd.SendFrame.EditCount;
		NumericRecvLen.Value = cmd.BufRecvDataLength;
		NumericRecvNgLen.Value = cmd.BufRecvNgDataLength;
	}

	/// <summary>
	/// Wired only to RadioNumeric. The two buttons share a container, so checking either one
	/// toggles it and this runs both ways. Numeric maps to Rtu.
	/// </summary>
	private void RadioRtu_CheckedChanged(object sender, EventArgs e)
	{
		CommsEditDataGridView.SendType type = CommsEditDataGridView.SendType.Rtu;
		if (RadioAscii.Checked)
		{
			type = CommsEditDataGridView.SendType.Ascii;
		}
		SetSendType(type);
	}

	/// <summary>
	/// Only the selected grid gets the new format.
	/// </summary>
	private void SetSendType(CommsEditDataGridView.SendType type)
	{
		((CommsEditDataGridView)PanelDataGrid.Controls[ComboFunction.SelectedIndex]).SetSendType(type);
	}

	/// <summary>
	/// Returns -1 when no row is selected, and MenuCalcCrc_Click skips the result then.
	/// </summary>
	private int CalcCrc()
	{
		int result = -1;
		CommsEditDataGridView commsEditDataGridView = (CommsEditDataGridView)PanelDataGrid.Controls[ComboFunction.SelectedIndex];
		if (commsEditDataGridView.SelectedRows.Count <= 0)
		{
			MessageBox.Show(Resources.MsgInfoSelectLines, "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
		else
		{
			// The CRC covers every row from the lowest to the highest selected index, including
			// unselected rows in between. For example, selecting rows 2 and 5 takes GetRange(2,
			// 4), which is rows 2 to 5.
			List<int> rowIndexes = SortedRowIndexList(commsEditDataGridView.SelectedRows);
			int firstRow = rowIndexes[0];
			int lastRow = rowIndexes[rowIndexes.Count - 1];
			result = commsEditDataGridView.Command.SendFrame.GetCrc16(commsEditDataGridView.Command.SendFrame.EditFrames.GetRange(firstRow, lastRow - firstRow + 1));
		}
		return result;
	}

	/// <summary>
	/// Takes the low bytes of the rows from the first to the last selected row, gaps included, or
	/// returns an empty string when nothing is selected. div is the separator passed to
	/// ListToHexString.
	/// </summary>
	private string GetSelectedText(string div = "")
	{
		string result = "";
		List<byte> bytes = new List<byte>();
		CommsEditDataGridView commsEditDataGridView = (CommsEditDataGridView)PanelDataGrid.Controls[ComboFunction.SelectedIndex];
		if (commsEditDataGridView.SelectedRows.Count > 0)
		{
			List<int> rowIndexes = SortedRowIndexList(commsEditDataGridView.SelectedRows);
			int firstRow = rowIndexes[0];
			int lastRow = rowIndexes[rowIndexes.Count - 1];
			foreach (TestFrame item in commsEditDataGridView.Command.SendFrame.EditFrames.GetRange(firstRow, lastRow - firstRow + 1))
			{
				// Only the low byte of each value is shown. For example, 0x1A5 appears as A5.
				bytes.Add((byte)(item.DecValue & 0xFFu));
			}
			// ASCII text is used only for the Original function with Ascii checked, and it ignores
			// div.
			if (commsEditDataGridView.Command.FunctionCode == JxcSerialProtocol.FunctionCode.None && RadioAscii.Checked)
			{
				result = ListAccess.ListToAsciiString(bytes, "");
			}
			else
			{
				result = ListAccess.ListToHexString(bytes, div);
			}
		}
		return result;
	}

	/// <summary>
	/// SelectedRows is not kept in row order, so the indexes are sorted to find the first and last
	/// row.
	/// </summary>
	private List<int> SortedRowIndexList(DataGridViewSelectedRowCollection rows)
	{
		List<int> list = new List<int>(rows.Count);
		foreach (DataGridViewRow row in rows)
		{
			list.Add(row.Index);
		}
		list.Sort();
		return list;
	}

	/// <summary>
	/// When no row is selected, CalcCrc shows its own message and returns -1, so nothing more is
	/// shown. X4 prints four uppercase hex digits, so a CRC of 0xF0 shows as 00F0.
	/// </summary>
	private void MenuCalcCrc_Click(object sender, EventArgs e)
	{
		int crc = CalcCrc();
		if (crc >= 0)
		{
			string selectedText = GetSelectedText(" ");
			MessageBox.Show(Resources.CalcCrcTest + ": " + selectedText + "\r\nCRC16: " + crc.ToString("X4"), "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
	}

	/// <summary>
	/// Copy must run first, because the delete removes the selected rows that the copy reads.
	/// </summary>
	private void MenuCut_Click(object sender, EventArgs e)
	{
		MenuCopy_Click(sender, e);
		MenuDelete_Click(sender, e);
	}

	/// <summary>
	/// Nothing goes to the clipboard when no row is selected.
	/// </summary>
	private void MenuCopy_Click(object sender, EventArgs e)
	{
		string text = GetSelectedText(" ");
		if (text != "")
		{
			Clipboard.SetText(text);
		}
	}

	/// <summary>
	/// Inserts the clipboard's bytes (hex separated by spaces, or text in the ASCII view) before
	/// the first selected row.
	/// </summary>
	private void MenuPaste_Click(object sender, EventArgs e)
	{
		// Paste only inserts, so the selected rows move down behind the new bytes.
		List<byte> datas = new List<byte>();
		string text = Clipboard.GetText();
		if (RadioAscii.Checked)
		{
			foreach (char c in text)
			{
				// Each char keeps only its low 8 bits, so 'A' becomes 0x41 and characters above
				// U+00FF lose their high byte.
				datas.Add((byte)c);
			}
		}
		else
		{
			foreach (string hex in text.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
			{
				// Tokens that are not a single hex byte are skipped. For example, "01 ZZ 1FF 0A"
				// yields 01 and 0A: ZZ is not hex and 1FF overflows a byte. A 0x prefix is not
				// accepted either.
				if (byte.TryParse(hex, System.Globalization.NumberStyles.AllowHexSpecifier, null, out byte value))
				{
					datas.Add(value);
				}
			}
		}
		// An empty clipboard gives an empty list, and the rows are rebuilt unchanged.
		EditOriginalRows(0, datas);
	}

	private void MenuInsert_Click(object sender, EventArgs e)
	{
		// Inserts one zero byte before the first selected row, or at the end when none is
		// selected.
		EditOriginalRows(0, new List<byte> { 0 });
	}

	private void MenuDelete_Click(object sender, EventArgs e)
	{
		CommsEditDataGridView commsEditDataGridView = GetGridObject();
		if (commsEditDataGridView.SelectedRows.Count > 0)
		{
			List<int> rowIndexes = SortedRowIndexList(commsEditDataGridView.SelectedRows);
			// Removes the span from the first to the last selected row, unselected rows included:
			// selecting rows 1 and 3 removes rows 1, 2 and 3.
			EditOriginalRows(rowIndexes[rowIndexes.Count - 1] - rowIndexes[0] + 1, new List<byte>());
		}
	}

	/// <summary>
	/// Replaces removeCount rows from the first selected row (the end when none is selected) by
	/// the given bytes. The rows are rebuilt so that their names follow their order.
	/// </summary>
	private void EditOriginalRows(int removeCount, List<byte> insertDatas)
	{
		CommsEditDataGridView commsEditDataGridView = GetGridObject();
		TestCommand command = commsEditDataGridView.Command;
		List<byte> datas = command.SendFrame.GetEditDatas();
		// Example: with bytes 01 02 03 and row 1 selected, pasting AA BB gives start 1 and remove
		// 0, so the result is 01 AA BB 02 03. Delete with the same selection removes one byte and
		// gives 01 03.
		int start = commsEditDataGridView.SelectedRows.Count > 0 ? SortedRowIndexList(commsEditDataGridView.SelectedRows)[0] : datas.Count;
		datas.RemoveRange(start, removeCount);
		datas.InsertRange(start, insertDatas);
		command.SendFrame.EditFrames.Clear();
		command.ChangeFrameDataLength(datas.Count);
		for (int i = 0; i < datas.Count; i++)
		{
			command.SendFrame.SetEditData(i, datas[i]);
		}
		// ResetBindings makes the grid show the rebuilt rows, and UpdateCommsLength puts the new
		// count in the send length box.
		commsEditDataGridView.ListDatas.ResetBindings(metadataChanged: false);
		UpdateCommsLength(command);
	}

	/// <summary>
	/// Forwards to subscribers; nothing happens when none is attached.
	/// </summary>
	private void ToolTipMouseMove(object sender, MouseEventArgs e)
	{
		CommEditMoveEvent?.Invoke(sender, e);
	}

	private void ToolTipMouseLeave(object sender, EventArgs e)
	{
		CommEditLeaveEvent?.Invoke(sender, e);
	}

	/// <summary>
	/// The components container holds the context menu, so disposing it releases that menu too.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Designer layout. The handlers for the combo, send length box, numeric radio button, send
	/// button, menu items and mouse events are attached here, so they already fire when
	/// InitFunction binds the combo.
	/// </summary>
	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommsTest.Dlg.CommsEditCtrl));
		TextTitle = new System.Windows.Forms.TextBox();
		label2 = new System.Windows.Forms.Label();
		label6 = new System.Windows.Forms.Label();
		label4 = new System.Windows.Forms.Label();
		label3 = new System.Windows.Forms.Label();
		NumericRecvNgLen = new ActController2.Ctrl.ColorNumericUpDown();
		NumericRecvLen = new ActController2.Ctrl.ColorNumericUpDown();
		RadioAscii = new ActController2.Ctrl.ColorRadioButton();
		RadioNumeric = new ActController2.Ctrl.ColorRadioButton();
		label5 = new System.Windows.Forms.Label();
		NumericSendLen = new ActController2.Ctrl.ColorNumericUpDown();
		PanelDataGrid = new System.Windows.Forms.Panel();
		ComboFunction = new System.Windows.Forms.ComboBox();
		BtnTestSend = new ActController2.Ctrl.ControlEllipse();
		label1 = new System.Windows.Forms.Label();
		OriginalEditContextMenu = new System.Windows.Forms.ContextMenuStrip(components);
		OrigOrigMenuCut = new ActController2.Ctrl.ColorToolStripMenuItem();
		OrigMenuCopy = new ActController2.Ctrl.ColorToolStripMenuItem();
		OrigMenuPaste = new ActController2.Ctrl.ColorToolStripMenuItem();
		toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
		OrigMenuInsert = new ActController2.Ctrl.ColorToolStripMenuItem();
		OrigMenuDelete = new ActController2.Ctrl.ColorToolStripMenuItem();
		toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
		OrigMenuCalcCrc = new ActController2.Ctrl.ColorToolStripMenuItem();
		label7 = new System.Windows.Forms.Label();
		label8 = new System.Windows.Forms.Label();
		label9 = new System.Windows.Forms.Label();
		panel5 = new System.Windows.Forms.Panel();
		tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
		panel1 = new System.Windows.Forms.Panel();
		tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
		panel2 = new System.Windows.Forms.Panel();
		tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
		panel3 = new System.Windows.Forms.Panel();
		((System.ComponentModel.ISupportInitialize)NumericRecvNgLen).BeginInit();
		((System.ComponentModel.ISupportInitialize)NumericRecvLen).BeginInit();
		((System.ComponentModel.ISupportInitialize)RadioAscii).BeginInit();
		((System.ComponentModel.ISupportInitialize)RadioNumeric).BeginInit();
		((System.ComponentModel.ISupportInitialize)NumericSendLen).BeginInit();
		OriginalEditContextMenu.SuspendLayout();
		panel5.SuspendLayout();
		tableLayoutPanel3.SuspendLayout();
		panel1.SuspendLayout();
		tableLayoutPanel1.SuspendLayout();
		panel2.SuspendLayout();
		tableLayoutPanel2.SuspendLayout();
		panel3.SuspendLayout();
		SuspendLayout();
		resources.ApplyResources(TextTitle, "TextTitle");
		TextTitle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
		TextTitle.Name = "TextTitle";
		resources.ApplyResources(label2, "label2");
		label2.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
		label2.Name = "label2";
		resources.ApplyResources(label6, "label6");
		label6.BackColor = System.Drawing.Color.Transparent;
		label6.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
		label6.Name = "label6";
		resources.ApplyResources(label4, "label4");
		label4.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
		label4.Name = "label4";
		resources.ApplyResources(label3, "label3");
		label3.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
		label3.Name = "label3";
		resources.ApplyResources(NumericRecvNgLen, "NumericRecvNgLen");
		NumericRecvNgLen.BorderStyle = System.Windows.Forms.BorderStyle.None;
		NumericRecvNgLen.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
		NumericRecvNgLen.Maximum = new decimal(new int[4] { 65535, 0, 0, 0 });
		NumericRecvNgLen.Name = "NumericRecvNgLen";
		NumericRecvNgLen.Value = new decimal(new int[4] { 1, 0, 0, 0 });
		resources.ApplyResources(NumericRecvLen, "NumericRecvLen");
		NumericRecvLen.BorderStyle = System.Windows.Forms.BorderStyle.None;
		NumericRecvLen.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
		NumericRecvLen.Maximum = new decimal(new int[4] { 65535, 0, 0, 0 });
		NumericRecvLen.Name = "NumericRecvLen";
		NumericRecvLen.Value = new decimal(new int[4] { 1, 0, 0, 0 });
		resources.ApplyResources(RadioAscii, "RadioAscii");
		RadioAscii.CheckedDiameterColor = System.Drawing.Color.FromArgb(1, 114, 190);
		RadioAscii.Diameter = 16f;
		RadioAscii.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
		RadioAscii.InnerDiameter = 9f;
		RadioAscii.Name = "RadioAscii";
		RadioAscii.UseVisualStyleBackColor = true;
		resources.ApplyResources(RadioNumeric, "RadioNumeric");
		RadioNumeric.Checked = true;
		RadioNumeric.CheckedDiameterColor = System.Drawing.Color.FromArgb(1, 114, 190);
		RadioNumeric.Diameter = 16f;
		RadioNumeric.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
		RadioNumeric.InnerDiameter = 9f;
		RadioNumeric.Name = "RadioNumeric";
		RadioNumeric.TabStop = true;
		RadioNumeric.UseVisualStyleBackColor = true;
		RadioNumeric.CheckedChanged += new System.EventHandler(RadioRtu_CheckedChanged);
		resources.ApplyResources(label5, "label5");
		label5.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
		label5.Name = "label5";
		resources.ApplyResources(NumericSendLen, "NumericSendLen");
		NumericSendLen.BorderStyle = System.Windows.Forms.BorderStyle.None;
		NumericSendLen.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
		NumericSendLen.Maximum = new decimal(new int[4] { 1024, 0, 0, 0 });
		NumericSendLen.Name = "NumericSendLen";
		NumericSendLen.Value = new decimal(new int[4] { 1, 0, 0, 0 });
		NumericSendLen.ValueChanged += new System.EventHandler(NumericSendLen_ValueChanged);
		resources.ApplyResources(PanelDataGrid, "PanelDataGrid");
		PanelDataGrid.BackColor = System.Drawing.Color.White;
		PanelDataGrid.Name = "PanelDataGrid";
		resources.ApplyResources(ComboFunction, "ComboFunction");
		ComboFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		ComboFunction.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
		ComboFunction.FormattingEnabled = true;
		ComboFunction.Name = "ComboFunction";
		ComboFunction.SelectedIndexChanged += new System.EventHandler(ComboFunction_SelectedIndexChanged);
		BtnTestSend.Alignment = System.Drawing.StringAlignment.Center;
		resources.ApplyResources(BtnTestSend, "BtnTestSend");
		BtnTestSend.BorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
		BtnTestSend.BorderSize = 1;
		BtnTestSend.Checked = false;
		BtnTestSend.CheckedBackColor = System.Drawing.Color.FromArgb(0, 116, 190);
		BtnTestSend.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 116, 190);
		BtnTestSend.CheckedForeColor = System.Drawing.Color.White;
		BtnTestSend.CheckOnClick = false;
		BtnTestSend.ForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
		BtnTestSend.LineAlignment = System.Drawing.StringAlignment.Center;
		BtnTestSend.MouseOverBackColor = System.Drawing.Color.FromArgb(229, 241, 248);
		BtnTestSend.MouseOverForeColor = System.Drawing.Color.FromArgb(0, 116, 190);
		BtnTestSend.Name = "BtnTestSend";
		BtnTestSend.RadiusLeft = 15;
		BtnTestSend.RadiusRight = 15;
		BtnTestSend.ShadowWeight = 0;
		BtnTestSend.Click += new System.EventHandler(BtnTestSend_Click);
		resources.ApplyResources(label1, "label1");
		label1.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
		label1.Name = "label1";
		OriginalEditContextMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
		OriginalEditContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[8] { OrigOrigMenuCut, OrigMenuCopy, OrigMenuPaste, toolStripMenuItem1, OrigMenuInsert, OrigMenuDelete, toolStripSeparator2, OrigMenuCalcCrc });
		OriginalEditContextMenu.Name = "ContextMenu";
		resources.ApplyResources(OriginalEditContextMenu, "OriginalEditContextMenu");
		OrigOrigMenuCut.BaseForeColor = System.Drawing.Color.White;
		OrigOrigMenuCut.DialogInfo = null;
		OrigOrigMenuCut.DisabledForeColor = System.Drawing.Color.FromArgb(80, 229, 241, 248);
		resources.ApplyResources(OrigOrigMenuCut, "OrigOrigMenuCut");
		OrigOrigMenuCut.ForeColor = System.Drawing.Color.White;
		OrigOrigMenuCut.Name = "OrigOrigMenuCut";
		OrigOrigMenuCut.Click += new System.EventHandler(MenuCut_Click);
		OrigMenuCopy.BaseForeColor = System.Drawing.Color.White;
		OrigMenuCopy.DialogInfo = null;
		OrigMenuCopy.DisabledForeColor = System.Drawing.Color.FromArgb(80, 229, 241, 248);
		resources.ApplyResources(OrigMenuCopy, "OrigMenuCopy");
		OrigMenuCopy.ForeColor = System.Drawing.Color.White;
		OrigMenuCopy.Name = "OrigMenuCopy";
		OrigMenuCopy.Click += new System.EventHandler(MenuCopy_Click);
		OrigMenuPaste.BaseForeColor = System.Drawing.Color.White;
		OrigMenuPaste.DialogInfo = null;
		OrigMenuPaste.DisabledForeColor = System.Drawing.Color.FromArgb(80, 229, 241, 248);
		resources.ApplyResources(OrigMenuPaste, "OrigMenuPaste");
		OrigMenuPaste.ForeColor = System.Drawing.Color.White;
		OrigMenuPaste.Name = "OrigMenuPaste";
		OrigMenuPaste.Click += new System.EventHandler(MenuPaste_Click);
		toolStripMenuItem1.Name = "toolStripMenuItem1";
		resources.ApplyResources(toolStripMenuItem1, "toolStripMenuItem1");
		OrigMenuInsert.BaseForeColor = System.Drawing.Color.White;
		OrigMenuInsert.DialogInfo = null;
		OrigMenuInsert.DisabledForeColor = System.Drawing.Color.FromArgb(80, 229, 241, 248);
		resources.ApplyResources(OrigMenuInsert, "OrigMenuInsert");
		OrigMenuInsert.ForeColor = System.Drawing.Color.White;
		OrigMenuInsert.Name = "OrigMenuInsert";
		OrigMenuInsert.Click += new System.EventHandler(MenuInsert_Click);
		OrigMenuDelete.BaseForeColor = System.Drawing.Color.White;
		OrigMenuDelete.DialogInfo = null;
		OrigMenuDelete.DisabledForeColor = System.Drawing.Color.FromArgb(80, 229, 241, 248);
		resources.ApplyResources(OrigMenuDelete, "OrigMenuDelete");
		OrigMenuDelete.ForeColor = System.Drawing.Color.White;
		OrigMenuDelete.Name = "OrigMenuDelete";
		OrigMenuDelete.Click += new System.EventHandler(MenuDelete_Click);
		toolStripSeparator2.Name = "toolStripSeparator2";
		resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
		OrigMenuCalcCrc.BaseForeColor = System.Drawing.Color.White;
		OrigMenuCalcCrc.DialogInfo = null;
		OrigMenuCalcCrc.DisabledForeColor = System.Drawing.Color.FromArgb(80, 229, 241, 248);
		OrigMenuCalcCrc.ForeColor = System.Drawing.Color.Black;
		OrigMenuCalcCrc.Name = "OrigMenuCalcCrc";
		resources.ApplyResources(OrigMenuCalcCrc, "OrigMenuCalcCrc");
		OrigMenuCalcCrc.Click += new System.EventHandler(MenuCalcCrc_Click);
		resources.ApplyResources(label7, "label7");
		label7.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
		label7.Name = "label7";
		resources.ApplyResources(label8, "label8");
		label8.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
		label8.Name = "label8";
		resources.ApplyResources(label9, "label9");
		label9.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
		label9.Name = "label9";
		panel5.BackColor = System.Drawing.Color.FromArgb(220, 221, 221);
		panel5.Controls.Add(tableLayoutPanel3);
		resources.ApplyResources(panel5, "panel5");
		panel5.Name = "panel5";
		tableLayoutPanel3.BackColor = System.Drawing.Color.White;
		resources.ApplyResources(tableLayoutPanel3, "tableLayoutPanel3");
		tableLayoutPanel3.Controls.Add(NumericSendLen, 0, 1);
		tableLayoutPanel3.Name = "tableLayoutPanel3";
		tableLayoutPanel3.MouseLeave += new System.EventHandler(ToolTipMouseLeave);
		tableLayoutPanel3.MouseMove += new System.Windows.Forms.MouseEventHandler(ToolTipMouseMove);
		panel1.BackColor = System.Drawing.Color.FromArgb(220, 221, 221);
		panel1.Controls.Add(tableLayoutPanel1);
		resources.ApplyResources(panel1, "panel1");
		panel1.Name = "panel1";
		tableLayoutPanel1.BackColor = System.Drawing.Color.White;
		resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
		tableLayoutPanel1.Controls.Add(NumericRecvLen, 0, 1);
		tableLayoutPanel1.Name = "tableLayoutPanel1";
		tableLayoutPanel1.MouseLeave += new System.EventHandler(ToolTipMouseLeave);
		tableLayoutPanel1.MouseMove += new System.Windows.Forms.MouseEventHandler(ToolTipMouseMove);
		panel2.BackColor = System.Drawing.Color.FromArgb(220, 221, 221);
		panel2.Controls.Add(tableLayoutPanel2);
		resources.ApplyResources(panel2, "panel2");
		panel2.Name = "panel2";
		tableLayoutPanel2.BackColor = System.Drawing.Color.White;
		resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
		tableLayoutPanel2.Controls.Add(NumericRecvNgLen, 0, 1);
		tableLayoutPanel2.Name = "tableLayoutPanel2";
		tableLayoutPanel2.MouseLeave += new System.EventHandler(ToolTipMouseLeave);
		tableLayoutPanel2.MouseMove += new System.Windows.Forms.MouseEventHandler(ToolTipMouseMove);
		resources.ApplyResources(panel3, "panel3");
		panel3.BackColor = System.Drawing.Color.FromArgb(220, 221, 221);
		panel3.Controls.Add(ComboFunction);
		panel3.Name = "panel3";
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		BackColor = System.Drawing.Color.White;
		Controls.Add(panel3);
		Controls.Add(panel1);
		Controls.Add(panel2);
		Controls.Add(panel5);
		Controls.Add(label6);
		Controls.Add(label4);
		Controls.Add(label3);
		Controls.Add(label5);
		Controls.Add(RadioAscii);
		Controls.Add(RadioNumeric);
		Controls.Add(TextTitle);
		Controls.Add(label2);
		Controls.Add(PanelDataGrid);
		Controls.Add(BtnTestSend);
		Controls.Add(label9);
		Controls.Add(label8);
		Controls.Add(label7);
		Controls.Add(label1);
		resources.ApplyResources(this, "$this");
		Name = "CommsEditCtrl";
		MouseLeave += new System.EventHandler(ToolTipMouseLeave);
		MouseMove += new System.Windows.Forms.MouseEventHandler(ToolTipMouseMove);
		((System.ComponentModel.ISupportInitialize)NumericRecvNgLen).EndInit();
		((System.ComponentModel.ISupportInitialize)NumericRecvLen).EndInit();
		((System.ComponentModel.ISupportInitialize)RadioAscii).EndInit();
		((System.ComponentModel.ISupportInitialize)RadioNumeric).EndInit();
		((System.ComponentModel.ISupportInitialize)NumericSendLen).EndInit();
		OriginalEditContextMenu.ResumeLayout(false);
		panel5.ResumeLayout(false);
		tableLayoutPanel3.ResumeLayout(false);
		panel1.ResumeLayout(false);
		tableLayoutPanel1.ResumeLayout(false);
		panel2.ResumeLayout(false);
		tableLayoutPanel2.ResumeLayout(false);
		panel3.ResumeLayout(false);
		ResumeLayout(false);
		PerformLayout();
	}
}
