using System;
using System.Drawing;
using System.Windows.Forms;
using ActController2.Plugin;

namespace ActController2.Ctrl
{
    /// <summary>
    /// Menu item whose text is drawn in BaseForeColor (setting it sets ForeColor, which a later
    /// ForeColor assignment may override), or in DisabledForeColor when disabled, so that white
    /// texts stay readable on the dark menus. DialogInfo links the item to the plug-in window it
    /// shows.
    /// </summary>
    public class ColorToolStripMenuItem : ToolStripMenuItem
    {
        /// <summary>
        /// True while the renderer paints this item: the renderers draw a disabled text in
        /// GrayText, so during painting the item reports itself enabled and reports the wanted
        /// colour as its ForeColor.
        /// </summary>
        private bool painting;
        private string toolTipTextBase;
        private Color baseForeColor = Color.White;

        public DialogInfo DialogInfo { get; set; }

        public Color BaseForeColor
        {
            get { return baseForeColor; }
            set { baseForeColor = value; ForeColor = value; }
        }

        public Color DisabledForeColor { get; set; } = Color.FromArgb(80, 229, 241, 248);

        /// <summary>
        /// The tip text to show; callers blank ToolTipText to hide tips and restore it from here.
        /// </summary>
        public string ToolTipTextBase
        {
            get { return toolTipTextBase; }
            set { toolTipTextBase = value; ToolTipText = value; }
        }

        public ColorToolStripMenuItem() { ForeColor = baseForeColor; }

        public ColorToolStripMenuItem(string text) : this() { Text = text; }

        public ColorToolStripMenuItem(string text, string description) : this(text) { ToolTipTextBase = description; }

        public ColorToolStripMenuItem(string text, Image image, EventHandler onClick) : this(text)
        {
            Image = image;
            if (onClick != null)
            {
                Click += onClick;
            }
        }

        public ColorToolStripMenuItem(string text, Image image, params ToolStripItem[] dropDownItems) : this(text)
        {
            Image = image;
            DropDownItems.AddRange(dropDownItems);
        }

        public override bool Enabled
        {
            get { return painting || base.Enabled; }
            set { base.Enabled = value; }
        }

        public override Color ForeColor
        {
            get { return painting && !base.Enabled ? DisabledForeColor : base.ForeColor; }
            set { base.ForeColor = value; }
        }

        protected override void OnDropDownShow(EventArgs e)
        {
            // The drop-down takes the menu's renderer (Mono gives it the default one), so that the
            // white texts get the dark background.
            if (Owner != null && DropDown.Renderer != Owner.Renderer)
            {
                DropDown.Renderer = Owner.Renderer;
            }
            base.OnDropDownShow(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            painting = true;
            try
            {
                base.OnPaint(e);
            }
            finally
            {
                painting = false;
            }
        }
    }

    /// <summary>
    /// One of a group of exclusive menu choices: while its CheckState is not Unchecked the item
    /// shows a round option mark as its image, which the renderer frames as checked.
    /// </summary>
    public class ColorToolStripMenuItemWithOptionButton : ColorToolStripMenuItem
    {
        public ColorToolStripMenuItemWithOptionButton(string text, Image image, EventHandler onClick) : base(text, image, onClick) { }

        protected override void OnCheckStateChanged(EventArgs e)
        {
            base.OnCheckStateChanged(e);
            Image mark = null;
            if (CheckState != CheckState.Unchecked)
            {
                mark = new Bitmap(16, 16);
                using (var g = Graphics.FromImage(mark))
                using (var brush = new SolidBrush(BaseForeColor))
                {
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    g.FillEllipse(brush, 4, 4, 8, 8);
                }
            }
            Image = mark;
        }
    }

    /// <summary>
    /// Menu item showing SelectedColor as a swatch at its right end; the click handler picks the
    /// colour with a ColorDialog and stores it here.
    /// </summary>
    public class ColorToolStripMenuItemWithColorDialog : ColorToolStripMenuItem
    {
        private Color selectedColor = Color.Black;

        public ColorToolStripMenuItemWithColorDialog(string text, Image image, EventHandler onClick) : base(text, image, onClick) { }

        public Color SelectedColor
        {
            get { return selectedColor; }
            set { selectedColor = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var rect = new Rectangle(Width - Height - 4, 4, Height - 8, Height - 8);
            using (var brush = new SolidBrush(SelectedColor))
            {
                e.Graphics.FillRectangle(brush, rect);
            }
            e.Graphics.DrawRectangle(Pens.Gray, rect);
        }
    }
}
