/*
 * Provides a DataGridView check box column whose cells paint their own 16-by-16 box over the
 * standard cell rendering. The column only installs the custom cell as its template, so new cells
 * in the column are created from it. On each paint the cell lets the base class draw first. It
 * then decides checked or unchecked from the cell value, fills the box blue with a white check
 * mark or plain white, and outlines it in silver.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace ActController2.Ctrl
{
    /// <summary>
    /// 限りなくAccessのチェックボックスに近しくするためのクラスです
    /// </summary>
    public class DataGridViewWithColorCheckBoxColumn : DataGridViewCheckBoxColumn
    {
        public DataGridViewWithColorCheckBoxColumn()
        {
            this.CellTemplate = new DataGridViewWithColorCheckBoxCell();
        }
    }

    public class DataGridViewWithColorCheckBoxCell : DataGridViewCheckBoxCell
    {
        protected override void Paint(System.Drawing.Graphics graphics, System.Drawing.Rectangle clipBounds, System.Drawing.Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

            // The box keeps this fixed size even when the cell is smaller, so it can spill past a
            // short row. Example: a 100x22 cell at (0,0) gives a top-left corner of (42,3), since
            // (100-16)/2 is 42 and (22-16)/2 is 3.
            Size size = new Size(16, 16);
            Point pt = new Point(cellBounds.X + ((cellBounds.Width - size.Width) / 2), cellBounds.Y + ((cellBounds.Height - size.Height) / 2));
            Rectangle rect = new Rectangle(pt, size);
            // Null counts as unchecked. A value whose text is not "True" or "False" counts as
            // unchecked; a CheckState counts as checked only when Checked.
            bool isChecked;
            if (value is CheckState)
                isChecked = (CheckState)value == CheckState.Checked;
            else
                Boolean.TryParse(value != null ? value.ToString() : "False", out isChecked);
            if (isChecked)
            {
                graphics.FillRectangle(new SolidBrush(Color.FromArgb(0, 116, 190)), rect);
                ControlPaint.DrawMenuGlyph(graphics, rect.X + 2, rect.Y, rect.Width - 2, rect.Height, MenuGlyph.Checkmark, Color.White, Color.FromArgb(0, 116, 190));
            }
            else
            {
                using (SolidBrush brush = new SolidBrush(Color.White))
                    graphics.FillRectangle(brush, rect);
            }
            using (var borderPen = new Pen(Color.Silver, 0.7f) { LineJoin = LineJoin.Round })
                graphics.DrawRectangle(borderPen, rect);//塗りつぶし四角の枠線;
        }
    }
}
