/*
 * Draws a DataGridView button column whose cells show a rounded, pill-shaped button labelled from
 * each cell's connection status, ignoring the bound value. The column installs the custom cell as
 * its template. Mouse enter and leave set a hover flag that Paint reads to pick the fill colour.
 * Enabled decides both whether hover is tracked and whether the outline and text are drawn faded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using ActController2.Properties;
using ActController2.Serial;

namespace ActController2.Ctrl {
    public class DataGridViewWithStatusButtonColumn : DataGridViewButtonColumn {
        public DataGridViewWithStatusButtonColumn()
            : base() {
            // Rows created by the grid are copies of this template, so every cell in the column is
            // a DataGridViewWithStatusButtonCell.
            this.CellTemplate = new DataGridViewWithStatusButtonCell();
        }
    }

    public class DataGridViewWithStatusButtonCell : DataGridViewButtonCell {
        /// <summary>
        /// Read only by the hover and paint code below; disabled cells draw at low alpha and get no
        /// hover highlight.
        /// </summary>
        public bool Enabled { get; set; }

        protected bool MouseInRegion { get; set; }

        public class Status {
            private readonly SlaveInfo.SlaveStatus statusCode;
            public string Text { get; }

            public Status(SlaveInfo.SlaveStatus status, string text) {
                this.statusCode = status;
                this.Text = text;
            }
        }

        /// <summary>
        /// Paint picks the label by casting CurrentSlaveStatus to int and indexing this list, so
        /// entry positions must match the enum's integer values; Connected shows the disconnect
        /// label and the other statuses show the connect label.
        /// </summary>
        private List<Status> StatusList { get; } = new List<Status>(Enum.GetValues(typeof(SlaveInfo.SlaveStatus)).Length) {
            new Status(SlaveInfo.SlaveStatus.Connected, Resources.Disconnect),
            new Status(SlaveInfo.SlaveStatus.NoResponse, Resources.Connect),
            new Status(SlaveInfo.SlaveStatus.Disconnected, Resources.Connect),
            new Status(SlaveInfo.SlaveStatus.Not_corresponding, Resources.Connect),
        };

        public SlaveInfo.SlaveStatus CurrentSlaveStatus = SlaveInfo.SlaveStatus.Disconnected;

        public DataGridViewWithStatusButtonCell()
            : base() {
        }

        public override object Clone() {
            DataGridViewWithStatusButtonCell newCell = (DataGridViewWithStatusButtonCell)base.Clone();
            newCell.Enabled = this.Enabled;
            return newCell;
        }

        /// <summary>
        /// The flag check avoids repainting the whole grid on repeated enters; disabled cells never
        /// set the flag, so they never highlight.
        /// </summary>
        protected override void OnMouseEnter(int rowIndex) {
            base.OnMouseEnter(rowIndex);
            if (this.Enabled && !MouseInRegion) {
                MouseInRegion = true;
                this.DataGridView.Invalidate();
            }
        }

        protected override void OnMouseLeave(int rowIndex) {
            base.OnMouseLeave(rowIndex);
            if (MouseInRegion) {
                MouseInRegion = false;
                this.DataGridView.Invalidate();
            }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts) {
            // The supplied value and formatted value are replaced by the status label, so the
            // button text follows CurrentSlaveStatus rather than cell data.
            formattedValue = StatusList[(int)CurrentSlaveStatus].Text;
            this.BorderWidths(advancedBorderStyle);
            Rectangle area = new Rectangle(cellBounds.X, cellBounds.Y + 2, cellBounds.Width, cellBounds.Height - 5);

            // Half the inset height as radius makes the ends full semicircles; e.g. a 25 px cell
            // gives area height 20 and radius 10, so the 20 px arcs nearly meet and the straight
            // sides shrink to almost nothing.
            int radius = area.Height >> 1;

            if ((paintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background) {
                Color backColor = cellStyle.BackColor;
                if (this.Selected) {
                    backColor = cellStyle.SelectionBackColor;
                }

                using (Brush cellBackground = new SolidBrush(backColor)) {
                    graphics.FillRectangle(cellBackground, cellBounds);
                }
            }

            if ((paintParts & DataGridViewPaintParts.Border) == DataGridViewPaintParts.Border) {
                this.PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
            }

            Color backgroundColor = Color.White;
            Color outlineColor = Color.FromArgb(187, 187, 187);
            Color textColor = Color.FromArgb(119, 119, 119);
            if (!this.Enabled) {
                outlineColor = Color.FromArgb(50, outlineColor);
                textColor = Color.FromArgb(50, textColor);
            }

            if (MouseInRegion) {
                backgroundColor = Color.FromArgb(229, 241, 248);
            }

            graphics.FillPath(new SolidBrush(backgroundColor), this.GetRoundRect(area, radius));
            graphics.DrawPath(new Pen(outlineColor), this.GetRoundRect(area, radius));
            
            if (formattedValue is string text) {
                Size textSize = TextRenderer.MeasureText(text, this.DataGridView.Font);
                // The text is offset by half the spare space on each axis; e.g. area width 100 and
                // text width 40 start the text 30 px in.
                Rectangle rectText = new Rectangle(
                    area.X + ((area.Width - textSize.Width) >> 1), 
                    area.Y + ((area.Height - textSize.Height) >> 1),
                    area.Width, area.Height);
                using (Brush foreground = new SolidBrush(textColor))
                using (var bold = new Font(this.DataGridView.Font, FontStyle.Bold)) {
                    graphics.DrawString(text, bold, foreground, rectText);
                }
            }
        }

        /// <summary>
        /// Builds a closed outline clockwise from the top-left, with quarter arcs of diameter 2 ×
        /// radius joined by straight edges. Width and height drop by 1 first so a 1 px pen on Right
        /// and Bottom stays inside the rectangle. With radius 0 the arcs are skipped, giving a
        /// plain rectangle.
        /// </summary>
        public GraphicsPath GetRoundRect(Rectangle rect, int radius) {
            GraphicsPath gp = new GraphicsPath();

            int arcW = radius << 1;
            rect.Height -= 1;
            rect.Width -= 1;
            gp.StartFigure();

            if (radius > 0) {
                gp.AddArc(rect.Left, rect.Top, arcW, arcW, 180, 90);
            }

            gp.AddLine(rect.Left + radius, rect.Top, rect.Right - radius, rect.Top);

            if (radius > 0) {
                gp.AddArc(rect.Right - arcW, rect.Top, arcW, arcW, 270, 90);
            }
            
            gp.AddLine(rect.Right, rect.Top + radius, rect.Right, rect.Bottom - radius);

            if (radius > 0) {
                gp.AddArc(rect.Right - arcW, rect.Bottom - arcW, arcW, arcW, 0, 90);
            }

            gp.AddLine(rect.Right - radius, rect.Bottom, rect.Left + radius, rect.Bottom);

            if (radius > 0) {
                gp.AddArc(rect.Left, rect.Bottom - arcW, arcW, arcW, 90, 90);
            }

            gp.AddLine(rect.Left, rect.Bottom - radius, rect.Left, rect.Top + radius);
            gp.CloseFigure();

            return gp;
        }
    }
}
