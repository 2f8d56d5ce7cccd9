using System.Drawing;
using System.Windows.Forms;

namespace ActController2.Ctrl
{
    /// <summary>
    /// Dark blue menu colours for a ToolStripProfessionalRenderer, on which the white texts of
    /// ColorToolStripMenuItem are readable.
    /// </summary>
    public class ToolStripCustomMenuColorTable : ProfessionalColorTable
    {
        private static readonly Color Back = Color.FromArgb(0, 116, 190);
        private static readonly Color Select = Color.FromArgb(42, 140, 201);
        private static readonly Color Press = Color.FromArgb(0, 90, 150);
        private static readonly Color Line = Color.FromArgb(120, 180, 220);

        public override Color MenuStripGradientBegin => Back;
        public override Color MenuStripGradientEnd => Back;
        public override Color ToolStripDropDownBackground => Back;
        public override Color ImageMarginGradientBegin => Back;
        public override Color ImageMarginGradientMiddle => Back;
        public override Color ImageMarginGradientEnd => Back;
        public override Color MenuBorder => Press;
        public override Color MenuItemBorder => Line;
        public override Color MenuItemSelected => Select;
        public override Color MenuItemSelectedGradientBegin => Select;
        public override Color MenuItemSelectedGradientEnd => Select;
        public override Color MenuItemPressedGradientBegin => Press;
        public override Color MenuItemPressedGradientMiddle => Press;
        public override Color MenuItemPressedGradientEnd => Press;
        public override Color ToolStripGradientBegin => Press;
        public override Color ToolStripGradientMiddle => Press;
        public override Color ToolStripGradientEnd => Press;
        public override Color ImageMarginRevealedGradientBegin => Back;
        public override Color ImageMarginRevealedGradientMiddle => Back;
        public override Color ImageMarginRevealedGradientEnd => Back;
        public override Color CheckBackground => Press;
        public override Color CheckSelectedBackground => Press;
        public override Color CheckPressedBackground => Press;
        public override Color ButtonSelectedBorder => Line;
        public override Color SeparatorDark => Line;
        public override Color SeparatorLight => Back;
    }
}
