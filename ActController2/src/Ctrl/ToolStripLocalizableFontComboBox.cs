/*
 * Tool strip combo box whose Font is re-exposed with Localizable so the designer stores a font per
 * culture.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ActController2.Ctrl {
    public class ToolStripLocalizableFontComboBox : ToolStripComboBox {
        public ToolStripLocalizableFontComboBox() : base() {
        }

        [Localizable(true)]
        public new Font Font {
            get { return base.Font; }
            set { base.Font = value; }
        }
    }
}
