using System;
using System.Drawing;
using System.Windows.Forms;

namespace ActController2.Ctrl
{
    /// <summary>
    /// NumericUpDown that keeps a white background after its enabled state changes.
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
    }
}
