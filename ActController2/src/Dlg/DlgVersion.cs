/*
 * Builds a fixed-size modal dialog showing the product name, the executing assembly's version and
 * the controller version string passed in. When a plug-in list is given, the window grows and a
 * list box below the controller line shows the entries.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ActController2.Dlg
{
    /// <summary>
    /// Shows the program's name and version, the connected controller's firmware version and the
    /// names and versions of the plug-ins, when given.
    /// </summary>
    public class DlgVersion : Form
    {
        public DlgVersion(string controllerVersion, IEnumerable<string> plugins = null)
        {
            Text = "Version";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            BackColor = Color.White;
            // This is the height without plug-ins; the plugins branch below enlarges it.
            ClientSize = new Size(320, 130);
            var labelProgram = new Label
            {
                Text = Application.ProductName + "  Ver. " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version,
                Font = new Font(Font.FontFamily, 11F, FontStyle.Bold),
                Location = new Point(16, 16),
                Size = new Size(288, 24),
            };
            // The controller version is shown as passed; a null version leaves only the caption.
            var labelController = new Label
            {
                Text = "Controller version: " + controllerVersion,
                Location = new Point(16, 50),
                Size = new Size(288, 20),
            };
            var buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(224, 90), Size = new Size(80, 28) };
            AcceptButton = buttonOk;
            CancelButton = buttonOk;
            Controls.AddRange(new Control[] { labelProgram, labelController, buttonOk });
            // Only null, the default, skips the list; an empty sequence still shows an empty list
            // box.
            if (plugins != null)
            {
                ClientSize = new Size(320, 250);
                // Moves OK below the list, which ends at 76 + 124 = 200.
                buttonOk.Top = 210;
                // ListBox.DataSource needs an IList or IListSource, so ToList turns the sequence
                // into one.
                Controls.Add(new ListBox { Location = new Point(16, 76), Size = new Size(288, 124), DataSource = plugins.ToList() });
            }
        }
    }
}
