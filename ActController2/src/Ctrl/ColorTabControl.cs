using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ActController2.Ctrl
{
    /// <summary>
    /// Tab control whose tabs are drawn flat: the selected tab in CheckedTabBackColor and
    /// CheckedTabForeColor, the others in TabBackColor and TabForeColor with a TabBorderColor
    /// frame, the top corners rounded by Radius. Mouse messages reaching the control (its tab
    /// strip) are also raised as WndProcClick, WndProcDoubleClick and WndProcRClick.
    /// </summary>
    public class ColorTabControl : TabControl
    {
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONDBLCLK = 0x0203;
        private const int WM_RBUTTONUP = 0x0205;

        public event MouseEventHandler WndProcClick;
        public event MouseEventHandler WndProcDoubleClick;
        public event MouseEventHandler WndProcRClick;

        public Color CheckedTabBackColor { get; set; } = Color.FromArgb(0, 116, 190);
        public Color CheckedTabForeColor { get; set; } = Color.White;
        public Color TabBackColor { get; set; } = Color.White;
        public Color TabBorderColor { get; set; } = Color.Silver;
        public Color TabForeColor { get; set; } = Color.Silver;
        public int Radius { get; set; }

        public ColorTabControl()
        {
            DrawMode = TabDrawMode.OwnerDrawFixed;
        }

        /// <summary>
        /// Removes every tab page; the pages themselves are kept for adding again.
        /// </summary>
        public void Clear()
        {
            TabPages.Clear();
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            var rect = GetTabRect(e.Index);
            var selected = e.Index == SelectedIndex;
            using (var path = new GraphicsPath())
            {
                int d = Radius * 2;
                if (d > 0)
                {
                    path.AddArc(rect.Left, rect.Top, d, d, 180, 90);
                    path.AddArc(rect.Right - d - 1, rect.Top, d, d, 270, 90);
                }
                else
                {
                    path.AddLine(rect.Left, rect.Top, rect.Right - 1, rect.Top);
                }
                path.AddLine(rect.Right - 1, rect.Bottom, rect.Left, rect.Bottom);
                path.CloseFigure();
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                using (var brush = new SolidBrush(selected ? CheckedTabBackColor : TabBackColor))
                using (var pen = new Pen(selected ? CheckedTabBackColor : TabBorderColor))
                {
                    e.Graphics.FillPath(brush, path);
                    e.Graphics.DrawPath(pen, path);
                }
            }
            TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, Font, rect, selected ? CheckedTabForeColor : TabForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            base.OnDrawItem(e);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            MouseEventHandler handler = null;
            var button = MouseButtons.Left;
            switch (m.Msg)
            {
                case WM_LBUTTONDOWN: handler = WndProcClick; break;
                case WM_LBUTTONDBLCLK: handler = WndProcDoubleClick; break;
                case WM_RBUTTONUP: handler = WndProcRClick; button = MouseButtons.Right; break;
            }
            if (handler != null)
            {
                // LParam holds the client position: x in the low word, y in the high word.
                int lParam = (int)m.LParam.ToInt64();
                handler(this, new MouseEventArgs(button, m.Msg == WM_LBUTTONDBLCLK ? 2 : 1, (short)(lParam & 0xffff), (short)(lParam >> 16), 0));
            }
        }
    }

    /// <summary>
    /// Container holding one ColorTabControl docked to fill it.
    /// </summary>
    public class ColorTabPages : UserControl
    {
        public ColorTabControl ColorTabControl { get; } = new ColorTabControl { Dock = DockStyle.Fill };

        public ColorTabPages()
        {
            Controls.Add(ColorTabControl);
        }
    }
}
