/*
 * A grid button cell drawn as a rounded pill with bold centered text, with its own Enabled flag
 * and hover state. A disabled button draws its border and text at low alpha, and a hovered enabled
 * button gets a light blue fill. Changing Enabled or the hover state invalidates the whole owning
 * grid so the new look is painted. GetRoundRect supplies the outline, and a radius of half the
 * height gives fully rounded ends.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace ActController2.Ctrl
{
    public class DataGridViewHintButtonCell : DataGridViewButtonCell
    {
        /// <summary>
        /// Defaults to false, so a new cell is disabled until Enabled is set.
        /// </summary>
        private bool enabled;

        public bool Enabled
        {
            get {
                return enabled;
            }
            set {
                if (enabled != value)
                {
                    enabled = value;
                    // A cell not yet added to a grid just stores the value.
                    if (DataGridView != null)
                    {
                        DataGridView.Invalidate();
                    }
                }
            }
        }

        protected bool MouseInRegion { get; set; }

        protected override void OnMouseEnter(int rowIndex)
        {
            base.OnMouseEnter(rowIndex);
            // Hover is only tracked while enabled, but leaving always clears it.
            if (Enabled && !MouseInRegion)
            {
                MouseInRegion = true;
                DataGridView.Invalidate();
            }
        }

        protected override void OnMouseLeave(int rowIndex)
        {
            base.OnMouseLeave(rowIndex);
            if (MouseInRegion)
            {
                MouseInRegion = false;
                DataGridView.Invalidate();
            }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            BorderWidths(advancedBorderStyle);
            // The button sits 2 px below the cell top and ends 3 px above its bottom: a 22 px cell
            // gives height 17 and r = 8.
            var bounds = new Rectangle(cellBounds.X, cellBounds.Y + 2, cellBounds.Width, cellBounds.Height - 5);
            int r = bounds.Height / 2;
            if ((paintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background)
            {
                var cellBackground = cellStyle.BackColor;
                // A selected row keeps its selection color behind the button.
                if (Selected)
                {
                    cellBackground = cellStyle.SelectionBackColor;
                }
                using (var cellBackgroundBrush = new SolidBrush(cellBackground))
                {
                    graphics.FillRectangle(cellBackgroundBrush, cellBounds);
                }
            }
            if ((paintParts & DataGridViewPaintParts.Border) == DataGridViewPaintParts.Border)
            {
                PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
            }
            var iconBackground = Color.White;
            var iconBorder = Color.FromArgb(0xbb, 0xbb, 0xbb);
            var iconText = Color.FromArgb(0x77, 0x77, 0x77);
            if (!Enabled)
            {
                // Alpha 50 of 255 fades the border and text to mark the button as disabled.
                iconBorder = Color.FromArgb(50, iconBorder);
                iconText = Color.FromArgb(50, iconText);
            }
            if (MouseInRegion)
            {
                iconBackground = Color.FromArgb(0xe5, 0xf1, 0xf8);
            }
            graphics.FillPath(new SolidBrush(iconBackground), GetRoundRect(bounds, r));
            graphics.DrawPath(new Pen(iconBorder), GetRoundRect(bounds, r));
            if (formattedValue is string)
            {
                // Halving the spare space centers the text: bounds width 60 and text width 30 give
                // a 15 px offset.
                var formattedStringSize = TextRenderer.MeasureText((string)formattedValue, DataGridView.Font);
                var hintTextBounds = new Rectangle(
                    bounds.X + ((bounds.Width - formattedStringSize.Width) >> 1),
                    bounds.Y + ((bounds.Height - formattedStringSize.Height) >> 1),
                    bounds.Width,
                    bounds.Height
                    );
                using (var hintBrush = new SolidBrush(iconText))
                using (var bold = new Font(DataGridView.Font, FontStyle.Bold))
                {
                    graphics.DrawString((string)formattedValue, bold, hintBrush, hintTextBounds);
                }
            }
        }

        /// <summary>
        /// Builds a closed outline of four corner arcs joined by straight edges, going clockwise
        /// from the top-left corner.
        /// </summary>
        public GraphicsPath GetRoundRect(Rectangle rect, int radius)
        {
            var path = new GraphicsPath();
            // arc is the corner diameter, the size of the box each AddArc draws into.
            var arc = radius << 1;

            // Shrinking by 1 px keeps the right and bottom strokes inside the given rectangle.
            rect.Height -= 1;
            rect.Width -= 1;

            path.StartFigure();
            // With radius 0 the arcs are skipped and the lines alone form a plain rectangle.
            if (radius > 0)
            {
                // The sweeps 180, 270, 0 and 90 degrees, each 90 long, cover the top-left,
                // top-right, bottom-right and bottom-left corners in turn.
                path.AddArc(rect.Left, rect.Top, arc, arc, 180, 90);
            }
            path.AddLine(rect.Left + radius, rect.Top, rect.Right - radius, rect.Top);
            if (radius > 0)
            {
                path.AddArc(rect.Right - arc, rect.Top, arc, arc, 270, 90);
            }
            path.AddLine(rect.Right, rect.Top + radius, rect.Right, rect.Bottom - radius);
            if (radius > 0)
            {
                path.AddArc(rect.Right - arc, rect.Bottom - arc, arc, arc, 0, 90);
            }
            path.AddLine(rect.Right - radius, rect.Bottom, rect.Left + radius, rect.Bottom);
            if (radius > 0)
            {
                path.AddArc(rect.Left, rect.Bottom - arc, arc, arc, 90, 90);
            }
            path.AddLine(rect.Left, rect.Bottom - radius, rect.Left, rect.Top + radius);
            path.CloseFigure();
            return path;
        }
    }
}
