/*
 * Shows a modal window with fixed help text in a read-only, vertically scrolling text box, and one
 * OK button that closes it. The border style is left at its default, so unlike the other dialogs
 * this window can be resized.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ActController2.Dlg
{
    /// <summary>
    /// A short help text on how the program is used.
    /// </summary>
    public class DlgHelp : Form
    {
        /// <summary>
        /// A multiline TextBox needs "\r\n" to break lines, so each paragraph ends with two of them
        /// to leave a blank line.
        /// </summary>
        private const string HelpText =
            "1. Connect the controller to a COM port and switch it on. At start the program searches the ports " +
            "for controllers; the scan menu searches again, and the communication setup sets the COM port and " +
            "the baud rates to search.\r\n\r\n" +
            "2. Select the controller: the program's windows show and edit its data.\r\n\r\n" +
            "3. The alarm window shows the current alarms and the alarm history; reset clears an alarm once its " +
            "cause has been removed.\r\n\r\n" +
            "4. The file menu saves the controller's data to a backup file.";

        public DlgHelp()
        {
            Text = "Help";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(480, 320);
            // Anchored on all four sides, the text box grows and shrinks with the window.
            var text = new TextBox
            {
                Text = HelpText,
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                BackColor = Color.White,
                Location = new Point(12, 12),
                Size = new Size(456, 256),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
            };
            // Anchored bottom-right, the button keeps its distance from that corner when the
            // window is resized.
            var buttonOk = new Button
            {
                Text = "OK",
                DialogResult = DialogResult.OK,
                Location = new Point(388, 280),
                Size = new Size(80, 28),
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right,
            };
            // Using the same button for Enter and Esc means every way of closing returns
            // DialogResult.OK.
            AcceptButton = buttonOk;
            CancelButton = buttonOk;
            Controls.AddRange(new Control[] { text, buttonOk });
        }
    }
}
