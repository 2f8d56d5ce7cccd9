/*
 * Builds a fixed-size modal dialog for one alarm, using the row index as an index into the alarm
 * list. A label shows the alarm's number, its code, the name from its alarm info and its title.
 * The one OK button serves as both accept and cancel button, so Enter, Esc and a click all close
 * the dialog with DialogResult.OK.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ActController2.Ctrl;

namespace ActController2.Dlg
{
    /// <summary>
    /// Shows the details of the alarm in the clicked row of an alarm grid.
    /// </summary>
    public class DlgAlarmHint : Form
    {
        public DlgAlarmHint(List<AlarmDataGridView.SlaveAlarmData> alarms, int rowIndex)
        {
            // rowIndex must be a valid index into alarms; a negative or too large value makes the
            // list indexer throw ArgumentOutOfRangeException.
            var alarm = alarms[rowIndex];
            Text = "Alarm " + alarm.Code;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            BackColor = Color.White;
            ClientSize = new Size(400, 200);
            // A null AlarmInfo shows an empty name instead of throwing, and the blank line sets
            // the title apart from the fields above it.
            var text = new Label
            {
                Location = new Point(16, 16),
                Size = new Size(368, 128),
                Text = "No.: " + alarm.No + "\r\n"
                    + "Code: " + alarm.Code + "\r\n"
                    + "Alarm: " + (alarm.AlarmInfo?.Name ?? string.Empty) + "\r\n\r\n"
                    + alarm.Title,
            };
            var buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(304, 160), Size = new Size(80, 28) };
            AcceptButton = buttonOk;
            CancelButton = buttonOk;
            Controls.AddRange(new Control[] { text, buttonOk });
        }
    }
}
