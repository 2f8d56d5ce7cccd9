/*
 * Provides a DataGridView text column whose cells show a filled circle instead of their text. The
 * column installs the custom cell as its template. The cell paints its background and borders
 * through the base class with empty text, then fills a centred circle in its BackColor property
 * and outlines it in silver.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace ActController2.Ctrl
{
    public class DataGridViewWithStatusLabelColumn : DataGridViewTextBoxColumn
    {
        public DataGridViewWithStatusLabelColumn()
        {
            this.CellTemplate = new DataGridViewWithStatusLabelCell();
        }       
    }

    public class DataGridViewWithStatusLabelCell : DataGridViewTextBoxCell
    {
        public bool Enabled { get; set; }
        public Color BackColor { get; set; }
        public DataGridViewWithStatusLabelCell()
        {

        }

        protected override void Paint(System.Drawing.Graphics graphics, System.Drawing.Rectangle clipBounds, System.Drawing.Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, "", "", errorText, cellStyle, advancedBorderStyle, paintParts);
            // The diameter is the smaller of 14 and the cell's shorter side. Example: a 60x10 cell
            // gets a 10-pixel circle, placed 25 pixels in from the left edge because (60-10)/2 is
            // 25.
            int width = Math.Min(14, Math.Min(cellBounds.Width, cellBounds.Height));
            Point pt = new Point(cellBounds.X + ((cellBounds.Width - width) / 2), cellBounds.Y + ((cellBounds.Height - width) / 2));
            Rectangle rect = new Rectangle(pt, new Size(width, width));
            graphics.FillEllipse(new SolidBrush(BackColor), rect);
            var borderPen = new Pen(Color.Silver, 0.7f);
            graphics.DrawEllipse(borderPen, rect);
            borderPen.Dispose();
        }
    }
}
