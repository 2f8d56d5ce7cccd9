using System;
using System.Drawing;
using System.Windows.Forms;

namespace ActController2.Ctrl
{
    /// <summary>
    /// NumericUpDown that keeps a white background after its enabled state changes, and takes
    /// the next text typed as an edit even when it set its own text without changing it.
    /// </summary>
    public class ColorNumericUpDown : NumericUpDown
    {
        public ColorNumericUpDown() : base()
        {
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Set after the base call so it replaces whatever background the base handling
            // applied.
            BackColor = Color.White;
        }

        protected override void UpdateEditText()
        {
            base.UpdateEditText();
            // Mono leaves ChangingText set when the text was already the same, and then takes
            // the user's next change as its own, so a one-character entry was not parsed.
            ChangingText = false;
        }
    }
}
