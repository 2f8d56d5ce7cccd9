/*
 * Tool strip item hosting a ColorNumericUpDown inside a table inside a padded panel. It forwards
 * value, range, step, formatting and enabled state to that box and draws a light grey outer
 * border.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ActController2.Ctrl {
    public class ToolStripNumericUpDown : ToolStripControlHost {
        /// <summary>
        /// Starts disabled, so the control must be enabled through Enabled before the user can edit
        /// it.
        /// </summary>
        readonly ColorNumericUpDown numericUpDown = new ColorNumericUpDown() {
            BorderStyle = BorderStyle.None,
            Dock = DockStyle.Fill,
            Enabled = false,
        };

        public TableLayoutPanel Table = new TableLayoutPanel() {
            Dock = DockStyle.Fill,
            RowCount = 3, ColumnCount = 1,
        };

        public ToolStripNumericUpDown() 
            : base(new Panel() { Padding = new Padding(1) }) { // padding 1 for paint outer border
            ((Panel)Control).Controls.Add(Table);

            this.Table.SuspendLayout();

            this.Table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            // Rows: a 3 px top gap, a 25 px row for the numeric box, then a filler row taking the
            // remaining height.
            this.Table.RowStyles.Add(new RowStyle(SizeType.Absolute, 3));
            this.Table.RowStyles.Add(new RowStyle(SizeType.Absolute, 25));
            this.Table.RowStyles.Add(new RowStyle(SizeType.Percent, 100));

            this.Table.ResumeLayout();

            this.Table.Controls.Add(numericUpDown, 0, 1);
        }

        /// <summary>
        /// This hides rather than overrides the host's Enabled: through this type it toggles only
        /// the inner box, while through a ToolStripItem reference the host's own Enabled is used.
        /// </summary>
        public bool Enabled {
            get {
                return numericUpDown.Enabled;
            }
            set {
                numericUpDown.Enabled = value;
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);

            using (Pen outerBorderPen = new Pen(Color.FromArgb(220, 221, 221))) {
                // Width - 1 and Height - 1 keep the outline inside the item, since DrawRectangle
                // draws one pixel wider and taller than the given size.
                e.Graphics.DrawRectangle(outerBorderPen, 0, 0, this.Width - 1, this.Height - 1);
            } 
        }

        public ColorNumericUpDown NumericUpDown {
            get {
                return this.numericUpDown;
            }
        }

        public decimal Value {
            get {
                return this.NumericUpDown.Value;
            }
            set {
                // Value must lie within Minimum and Maximum, or NumericUpDown throws
                // ArgumentOutOfRangeException, so set the range first.
                this.NumericUpDown.Value = value;
            }
        }

        public decimal Maximum {
            get {
                return this.NumericUpDown.Maximum;
            }
            set {
                this.NumericUpDown.Maximum = value;
            }
        }

        public decimal Minimum {
            get {
                return this.NumericUpDown.Minimum;
            }
            set {
                this.NumericUpDown.Minimum = value;
            }
        }

        public decimal Increment {
            get {
                return this.NumericUpDown.Increment;
            }
            set {
                this.NumericUpDown.Increment = value;
            }
        }

        public int DecimalPlaces {
            get {
                return this.NumericUpDown.DecimalPlaces;
            }
            set {
                this.NumericUpDown.DecimalPlaces = value;
            }
        }


        public HorizontalAlignment NumericTextAlign {
            get {
                return this.NumericUpDown.TextAlign;
            }
            set {
                this.NumericUpDown.TextAlign = value;
            }
        }
    }
}
