/*
 * Paints a radio button entirely by hand: it clears the background, draws an outer circle
 * vertically centred at the left, fills an inner dot when checked and draws the text to the right.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ActController2.Ctrl
{
    /// <summary>
    /// Radio button drawn by hand: a circle of Diameter with a filled inner circle of
    /// InnerDiameter in CheckedDiameterColor when checked, and the text to its right.
    /// </summary>
    public class ColorRadioButton : RadioButton, ISupportInitialize
    {
        public Color CheckedDiameterColor { get; set; } = Color.FromArgb(1, 114, 190);
        public float Diameter { get; set; } = 16F;
        public float InnerDiameter { get; set; } = 9F;

        public void BeginInit() { }

        /// <summary>
        /// Repaints once initialization ends, so that properties set during it take effect.
        /// </summary>
        public void EndInit() { Invalidate(); }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            var g = pevent.Graphics;
            // Graphics.Clear cannot paint transparency, so a transparent control takes its
            // parent's colour, or Control when it has no parent.
            g.Clear(BackColor == Color.Transparent ? Parent?.BackColor ?? SystemColors.Control : BackColor);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            float top = (Height - Diameter) / 2;
            var outer = new RectangleF(1, top, Diameter, Diameter);
            using (var pen = new Pen(Checked ? CheckedDiameterColor : Color.Silver, 1.2F))
            {
                g.FillEllipse(Brushes.White, outer);
                g.DrawEllipse(pen, outer);
            }
            if (Checked)
            {
                // With the defaults, (16 - 9) / 2 = 3.5, so the dot starts at x 4.5, centred in
                // the outer circle.
                float offset = (Diameter - InnerDiameter) / 2;
                using (var brush = new SolidBrush(CheckedDiameterColor))
                {
                    g.FillEllipse(brush, outer.X + offset, outer.Y + offset, InnerDiameter, InnerDiameter);
                }
            }
            // The text starts 6 pixels after the circle, at x 22 with the default Diameter.
            var textRect = new Rectangle((int)Diameter + 6, 0, Width - (int)Diameter - 6, Height);
            TextRenderer.DrawText(g, Text, Font, textRect, Enabled ? ForeColor : SystemColors.GrayText,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
