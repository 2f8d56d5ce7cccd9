/*
 * Builds a fixed-size modal options form in code around one option page, with its buttons laid out
 * in a strip under the page. A balloon tool tip follows the hint setting each time the form is
 * activated. The caller reads Language and ColumnVisible after the dialog returns OK. The
 * communication button works on the ports object passed to the constructor.
 */
using ActController2.Calveto;
using ActController2.Ctrl;
using ActController2.Dlg;
using ActController2.Serial;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ActEasyController2.Dlg
{
    /// <summary>
    /// Option setup: hosts PageOptionBasic (unit, language, columns, hints) through IPageOption.
    /// OK applies the page and gives its language and column visibility; the communication button
    /// opens DlgCommSetup, which searches the ports again.
    /// </summary>
    public class DlgOptionSetup : Form
    {
        /// <summary>
        /// Owns the tool tip, which is disposed along with the form.
        /// </summary>
        private readonly IContainer components = new Container();
        private readonly PageOptionBasic page;
        /// <summary>
        /// The same object as page, used through its option interface.
        /// </summary>
        private readonly IPageOption option;
        private readonly DynamicTitleToolTip toolTip;

        /// <summary>The culture chosen on the page.</summary>
        public string Language => page.Language;

        /// <summary>Visibility of the step table's columns after the step number.</summary>
        public List<bool> ColumnVisible => page.GetVisible();

        public DlgOptionSetup(JxcSerialPorts ports, string language, List<bool> columnVisible)
        {
            Text = "Options";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            BackColor = Color.White;

            page = new PageOptionBasic(language, columnVisible) { Location = new Point(0, 0) };
            option = page;
            // The 48 extra pixels hold the button row, which starts 10 below the page and is 28
            // high.
            ClientSize = new Size(page.Width, page.Height + 48);

            var buttonComms = new Button { Text = "Communication...", Location = new Point(12, page.Height + 10), Size = new Size(130, 28) };
            buttonComms.Click += (s, e) =>
            {
                // The communication dialog is disposed when it closes, and its result is not used.
                using (var dlg = new DlgCommSetup(ports))
                {
                    dlg.ShowDialog(this);
                }
            };
            var buttonOk = new Button { Text = "OK", Location = new Point(page.Width - 184, page.Height + 10), Size = new Size(80, 28) };
            buttonOk.Click += (s, e) =>
            {
                // The page applies its changes before the dialog closes with OK. Cancel closes the
                // dialog without applying them.
                option.UpdateChange();
                DialogResult = DialogResult.OK;
            };
            var buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(page.Width - 92, page.Height + 10), Size = new Size(80, 28) };
            // Enter runs the OK handler, and Escape acts as Cancel.
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            Controls.AddRange(new Control[] { page, buttonComms, buttonOk, buttonCancel });

            toolTip = new DynamicTitleToolTip(components) { DefaultTitle = "Hint", IsBalloon = true, ToolTipIcon = ToolTipIcon.Info };
            // The page attaches its tool tips only after all controls have been added.
            option.InitToolTip(toolTip);
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // Read on every activation, including when the communication dialog closes, so the
            // hints follow the current setting.
            toolTip.Active = Setup.IsShowToolTipHint;
            option.VisibleToolTip(Setup.IsShowToolTipHint);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Releases the tool tip held by the container.
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
