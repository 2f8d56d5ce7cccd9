using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ActController2.Serial.Protocol;
using CommsTest.Calveto;
using CommsTest.Properties;

namespace CommsTest.Ctrl
{
    /// <summary>
    /// Grid that edits the frame of one command: a name row per byte and its value, as hex or as
    /// an ASCII character. Rows that are not enabled (function code, byte count, CRC) are read-only
    /// and follow the edited rows.
    /// </summary>
    public class CommsEditDataGridView : DataGridView
    {
        /// <summary>How the value column shows and takes a byte.</summary>
        public enum SendType
        {
            Rtu,
            Ascii,
        }

        private readonly DataGridViewTextBoxColumn hexColumn;
        private readonly DataGridViewTextBoxColumn asciiColumn;
        private SendType sendType = SendType.Rtu;

        /// <summary>The command being edited; the grid shows its EditFrames.</summary>
        public TestCommand Command { get; private set; }

        public BindingSource ListDatas { get; } = new BindingSource();

        public CommsEditDataGridView(TestCommand command)
        {
            Dock = DockStyle.Fill;
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            BackgroundColor = Color.White;
            Columns.Add(new DataGridViewTextBoxColumn { HeaderText = Resources.DataGridHeaderName, DataPropertyName = nameof(TestFrame.Info), ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill, SortMode = DataGridViewColumnSortMode.NotSortable });
            hexColumn = new DataGridViewTextBoxColumn { HeaderText = Resources.DataGridHeaderValue, DataPropertyName = nameof(TestFrame.HexValue), Width = 80, MaxInputLength = 2, SortMode = DataGridViewColumnSortMode.NotSortable };
            asciiColumn = new DataGridViewTextBoxColumn { HeaderText = Resources.DataGridHeaderValue, DataPropertyName = nameof(TestFrame.AsciiValue), Width = 80, MaxInputLength = 1, SortMode = DataGridViewColumnSortMode.NotSortable, Visible = false };
            Columns.AddRange(hexColumn, asciiColumn);
            UpdateDataSource(command);
            DataSource = ListDatas;
        }

        /// <summary>Replaces the command by a new default one of the same function.</summary>
        public void ResetCommand()
        {
            UpdateDataSource((TestCommand)Activator.CreateInstance(Command.GetType()));
        }

        /// <summary>Edits the given command, starting from its confirmed frame and lengths.</summary>
        public void UpdateDataSource(TestCommand command)
        {
            Command = command;
            Command.InitEditFrame();
            // The current row may lie past the new frame's rows: back to the first one before rebinding.
            ListDatas.Position = 0;
            ListDatas.DataSource = Command.SendFrame.EditFrames;
        }

        public void SetSendType(SendType type)
        {
            sendType = type;
            hexColumn.Visible = type == SendType.Rtu;
            asciiColumn.Visible = type == SendType.Ascii;
        }

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            e.Cancel = !Command.SendFrame.EditFrames[e.RowIndex].Enable;
            base.OnCellBeginEdit(e);
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex >= 0 && e.RowIndex < Command.SendFrame.EditCount && !Command.SendFrame.EditFrames[e.RowIndex].Enable)
            {
                e.CellStyle.ForeColor = Color.Gray;
            }
            base.OnCellFormatting(e);
        }

        /// <summary>
        /// The typed text is taken as the byte (invalid text keeps the old one); then the byte
        /// count, the rows it sizes and the CRC follow, before the CellEndEdit handlers run.
        /// </summary>
        protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
        {
            TestFrame frame = Command.SendFrame.EditFrames[e.RowIndex];
            string text = sendType == SendType.Ascii ? frame.AsciiValue : frame.HexValue;
            uint value = frame.DecValue;
            if (sendType == SendType.Ascii)
            {
                if (!string.IsNullOrEmpty(text)) value = text[0];
            }
            else if (!uint.TryParse(text, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
            {
                value = frame.DecValue;
            }
            Command.SendFrame.SetEditData(e.RowIndex, (byte)value);
            if (Command.FunctionCode != JxcSerialProtocol.FunctionCode.None)
            {
                Command.ChangeFrameDataLength();
            }
            Command.SetEditCheckSum();
            // Rows may have been added or removed: rebind once the edit has left the grid.
            if (IsHandleCreated)
            {
                BeginInvoke((Action)(() => ListDatas.ResetBindings(false)));
            }
            else
            {
                ListDatas.ResetBindings(false);
            }
            base.OnCellEndEdit(e);
        }
    }
}
