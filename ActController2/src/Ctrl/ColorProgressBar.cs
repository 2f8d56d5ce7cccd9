/*
 * A progress bar filled in its own BackColor and ForeColor. UserPaint makes the control paint
 * itself instead of using the native bar, and all drawing happens in OnPaintBackground.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ActController2.Ctrl
{
    public class ColorProgressBar : ProgressBar
    {
        public ColorProgressBar()
            : base()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            using (Brush backBrush = new SolidBrush(this.BackColor))
            {
                using (Brush foreBrush = new SolidBrush(this.ForeColor))
                {
                    e.Graphics.FillRectangle(backBrush, this.ClientRectangle);
                    // Fill width is proportional to progress: width 200, Minimum 0, Maximum 100,
                    // Value 25 gives 200 * 25 / 100 = 50 px.
                    int toX = (int)((double)this.ClientSize.Width * (double)(this.Value - this.Minimum) / (this.Maximum - this.Minimum));
                    var progress = new Rectangle(0, 0, toX, this.ClientSize.Height);
                    e.Graphics.FillRectangle(foreBrush, progress);
                }
            }
        }
    }
}
