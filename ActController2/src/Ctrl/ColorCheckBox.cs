/*
 * Draws a flat checkbox itself instead of the system glyph. OnPaint clears to BackColor, writes
 * Text at a fixed offset, then draws a 16x16 box at (4,4): filled blue with a white check mark
 * when checked, white when not, with a thin silver outline either way.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.ComponentModel;

namespace ActController2.Ctrl
{
    public class ColorCheckBox : CheckBox
    {
        [Localizable(true)]
        public string ToolTipTitle { get; set; }

        public ColorCheckBox()
        {
            this.Appearance = Appearance.Button;
            this.FlatStyle = FlatStyle.Flat;
            this.TextAlign = ContentAlignment.MiddleRight;
            this.FlatAppearance.BorderSize = 0;

            // AutoSize off so the fixed Height below is kept.
            this.AutoSize = false;
            this.Height = 16;
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            // 背景色をクリアする
            pevent.Graphics.Clear(this.BackColor);
            using (var sb = new SolidBrush(this.ForeColor))
            {
                // テキストを描く
                pevent.Graphics.DrawString(this.Text, this.Font, sb, 27.0F, 6);
            }

            var rect = new Rectangle(new Point(4, 4), new Size(16, 16));

            if (this.Checked)
            {
                // チェックボックスの中を塗りつぶす
                pevent.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(0, 116, 190)), rect);

                // 白でチェックマークを描く
                using (var sb = new SolidBrush(Color.White))
                {
                    // The glyph is shifted 2 px right and narrowed by 2 px, so it spans x 6 to 20.
                    ControlPaint.DrawMenuGlyph(
                        pevent.Graphics,
                        rect.X + 2,
                        rect.Y,
                        rect.Width - 2,
                        rect.Height,
                        MenuGlyph.Checkmark,
                        Color.White,
                        Color.FromArgb(0, 116, 190));
                }
            }
            else
            {
                // チェックがないときは、背景色を白で塗る
                pevent.Graphics.FillRectangle(Brushes.White, rect);
            }

            var pen = new Pen(Color.Silver, 0.7F)
            {
                LineJoin = LineJoin.Round
            };
            pevent.Graphics.DrawRectangle(pen, rect);
            pen.Dispose();
        }
    }
}
