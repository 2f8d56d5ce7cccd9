// Stand-in for the Chart control of the framework's System.Windows.Forms.DataVisualization.Charting
// (Mono's assembly is a non-working placeholder). It keeps the areas, series, legends and
// annotations its callers give it and draws each area as a frame with grid, labels and axis titles,
// each series as a plain polyline in its colour, the X cursor and line annotations as lines. The
// mouse drags movable annotations on the same layout. The real chart repaints on every change of
// its elements; this one repaints a few times a second instead.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        static readonly Color[] palette = { Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65), Color.FromArgb(224, 64, 10), Color.FromArgb(5, 100, 146), Color.FromArgb(191, 191, 191), Color.FromArgb(26, 59, 105) };
        readonly Timer repaint = new Timer { Interval = 200 };
        Annotation dragged;
        bool overMovable;
        Point dragFrom;
        double dragX, dragY;

        public Chart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
            repaint.Tick += (s, e) => { if (Visible) Invalidate(); };
            repaint.Start();
        }

        public ChartAreaCollection ChartAreas { get; } = new ChartAreaCollection();
        public SeriesCollection Series { get; } = new SeriesCollection();
        public LegendCollection Legends { get; } = new LegendCollection();
        public AnnotationCollection Annotations { get; } = new AnnotationCollection();
        public AntiAliasingStyles AntiAliasing { get; set; } = AntiAliasingStyles.All;
        /// <summary>
        /// These four properties are only stored. Render never reads TextAntiAliasingQuality,
        /// BackSecondaryColor, BorderlineColor or BorderSkin, while the real chart uses them for
        /// text quality, the background gradient and the outer frame.
        /// </summary>
        public TextAntiAliasingQuality TextAntiAliasingQuality { get; set; }
        public Color BackSecondaryColor { get; set; }
        public Color BorderlineColor { get; set; }
        public BorderSkin BorderSkin { get; set; } = new BorderSkin();

        /// <summary>Sender: the chart. The annotation then takes the (possibly changed) new location.</summary>
        public event EventHandler<AnnotationPositionChangingEventArgs> AnnotationPositionChanging;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Render(e.Graphics, ClientRectangle);
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            if (AnnotationAt(e.Location) is Annotation a && a.AllowMoving)
            {
                dragged = a;
                dragFrom = e.Location;
                dragX = double.IsNaN(a.X) ? 0 : a.X;
                dragY = double.IsNaN(a.Y) ? 0 : a.Y;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragged == null)
            {
                Layout(ClientRectangle);
                bool over = AnnotationAt(e.Location) is Annotation a && a.AllowMoving;
                if (over != overMovable)
                    Cursor = (overMovable = over) ? Cursors.SizeNS : Cursors.Default;
                return;
            }
            var args = new AnnotationPositionChangingEventArgs
            {
                Annotation = dragged,
                NewLocationX = dragged is HorizontalLineAnnotation ? dragX : dragX + (e.X - dragFrom.X) * 100.0 / Math.Max(1, Width),
                NewLocationY = dragY + (e.Y - dragFrom.Y) * 100.0 / Math.Max(1, Height),
            };
            AnnotationPositionChanging?.Invoke(this, args);
            dragged.X = args.NewLocationX;
            dragged.Y = args.NewLocationY;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragged = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                repaint.Dispose();
            base.Dispose(disposing);
        }

        // ---- layout ----

        IEnumerable<Series> SeriesOf(ChartArea area)
        {
            return Series.Where(s => s.Enabled && (s.ChartArea == area.Name || ChartAreas.FindByName(s.ChartArea) == null && ChartAreas.IndexOf(area) == 0));
        }

        List<Series> LegendEntries()
        {
            return Series.Where(s => s.Enabled && s.IsVisibleInLegend && (Legends.FindByName(s.Legend) ?? Legends.FirstOrDefault())?.Enabled == true).ToList();
        }

        /// <summary>The chart less its legend (right): where auto areas go.</summary>
        RectangleF FreeSpace(Rectangle bounds, List<Series> legend)
        {
            RectangleF free = bounds;
            if (legend.Count > 0)
                free.Width -= legend.Max(s => TextRenderer.MeasureText(s.Name, Font).Width) + 34;
            return free;
        }

        static RectangleF Percent(ElementPosition pos, RectangleF r)
        {
            return new RectangleF(r.X + r.Width * pos.X / 100, r.Y + r.Height * pos.Y / 100, r.Width * pos.Width / 100, r.Height * pos.Height / 100);
        }

        /// <summary>Sets each visible area's rectangles and its axes' shown ranges.</summary>
        List<ChartArea> Layout(Rectangle bounds)
        {
            RectangleF free = FreeSpace(bounds, LegendEntries());
            var areas = ChartAreas.Where(a => a.Visible).ToList();
            var autos = areas.Where(a => a.Position.Auto).ToList();
            foreach (ChartArea a in areas)
            {
                RectangleF r = a.Position.Auto
                    ? new RectangleF(free.X, free.Y + free.Height * autos.IndexOf(a) / autos.Count, free.Width, free.Height / autos.Count)
                    : Percent(a.Position, bounds);
                a.Rect = r;
                if (a.InnerPlotPosition.Auto)
                {
                    float left = r.Left + (a.AxisY.Title != "" ? 66 : 50), right = r.Right - 12;
                    float top = r.Top + 8, bottom = r.Bottom - (a.AxisX.Title != "" ? 38 : 22);
                    a.Plot = new RectangleF(left, top, Math.Max(1, right - left), Math.Max(1, bottom - top));
                }
                else
                {
                    a.Plot = Percent(a.InnerPlotPosition, r);
                }
                Scale(a, a.AxisX, true);
                Scale(a, a.AxisY, false);

                ChartArea align = ChartAreas.FindByName(a.AlignWithChartArea);
                if (align != null && align != a && areas.IndexOf(align) < areas.IndexOf(a))
                {
                    a.Plot = new RectangleF(align.Plot.X, a.Plot.Y, align.Plot.Width, a.Plot.Height);
                    a.AxisX.ViewMin = align.AxisX.ViewMin;
                    a.AxisX.ViewMax = align.AxisX.ViewMax;
                    a.CursorX.Position = align.CursorX.Position;
                }
                a.AxisX.PixMin = a.Plot.Left;
                a.AxisX.PixMax = a.Plot.Right;
                a.AxisY.PixMin = a.Plot.Bottom;
                a.AxisY.PixMax = a.Plot.Top;
            }
            return areas;
        }

        /// <summary>Shown range: Minimum/Maximum, NaN ones from the data.</summary>
        void Scale(ChartArea area, Axis axis, bool x)
        {
            double min = double.PositiveInfinity, max = double.NegativeInfinity;
            foreach (Series s in SeriesOf(area))
            {
                foreach (DataPoint p in s.Points)
                {
                    double v = x ? p.XValue : p.YValues[0];
                    if (!double.IsNaN(v))
                    {
                        min = Math.Min(min, v);
                        max = Math.Max(max, v);
                    }
                }
            }
            // Ends taken from the data are rounded out to a round step, as 0..79.3 to 0..80.
            double step = max > min ? Axis.NiceStep(max - min) : 1;
            // A data minimum is floored to the step, and no IsStartedFromZero setting is applied.
            // For all-positive data the real chart's Y axis starts from zero by default, so it can
            // show a wider range than this one.
            min = !double.IsNaN(axis.Minimum) ? axis.Minimum : double.IsInfinity(min) ? 0 : Math.Floor(min / step) * step;
            max = !double.IsNaN(axis.Maximum) ? axis.Maximum : double.IsInfinity(max) ? min + 1 : Math.Ceiling(max / step) * step;
            axis.ViewMin = min;
            axis.ViewMax = max > min ? max : min + 1;
        }

        Annotation AnnotationAt(PointF pt)
        {
            for (int i = Annotations.Count - 1; i >= 0; i--)
            {
                Annotation a = Annotations[i];
                if (a.Visible && a is LineAnnotation && Distance(pt, AnnotationLine(a)) <= 3 + a.LineWidth / 2f)
                    return a;
            }
            return null;
        }

        PointF[] AnnotationLine(Annotation a)
        {
            Func<double, double> z = v => double.IsNaN(v) ? 0 : v;
            float x = (float)(z(a.X) * Width / 100), y = (float)(z(a.Y) * Height / 100);
            return new[] { new PointF(x, y), new PointF(x + (float)(z(a.Width) * Width / 100), y + (float)(z(a.Height) * Height / 100)) };
        }

        static double Distance(PointF p, PointF[] line)
        {
            float dx = line[1].X - line[0].X, dy = line[1].Y - line[0].Y;
            double t = dx == 0 && dy == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - line[0].X) * dx + (p.Y - line[0].Y) * dy) / (dx * dx + dy * dy)));
            double ex = line[0].X + t * dx - p.X, ey = line[0].Y + t * dy - p.Y;
            return Math.Sqrt(ex * ex + ey * ey);
        }

        // ---- drawing ----

        void Render(Graphics g, Rectangle bounds)
        {
            g.SmoothingMode = (AntiAliasing & AntiAliasingStyles.Graphics) != 0 ? SmoothingMode.AntiAlias : SmoothingMode.None;
            g.TextRenderingHint = (AntiAliasing & AntiAliasingStyles.Text) != 0 ? TextRenderingHint.AntiAlias : TextRenderingHint.SystemDefault;
            using (var back = new SolidBrush(BackColor))
                g.FillRectangle(back, bounds);

            var areas = Layout(bounds);
            foreach (ChartArea a in areas)
                DrawArea(g, a);

            var legend = LegendEntries();
            if (legend.Count > 0)
            {
                RectangleF free = FreeSpace(bounds, legend);
                Legend l = Legends.First(x => x.Enabled);
                var box = new RectangleF(free.Right + 4, free.Top + 8, bounds.Right - free.Right - 8, legend.Count * (Font.Height + 4) + 4);
                if (l.BackColor.A > 0)
                    using (var b = new SolidBrush(l.BackColor))
                        g.FillRectangle(b, box);
                for (int i = 0; i < legend.Count; i++)
                {
                    float y = box.Top + 2 + i * (Font.Height + 4) + Font.Height / 2f;
                    using (var pen = new Pen(SeriesColor(legend[i]), 2))
                        g.DrawLine(pen, box.Left + 4, y, box.Left + 22, y);
                    Text(g, legend[i].Name, Font, l.ForeColor, new RectangleF(box.Left + 26, y - Font.Height / 2f - 2, box.Width - 26, Font.Height + 4), StringAlignment.Near);
                }
            }

            foreach (Annotation a in Annotations)
            {
                // Only line annotations are painted here, and only they can be picked by the
                // mouse. Text, shape and other annotation kinds kept in Annotations never appear,
                // unlike in the real chart.
                if (a.Visible && a is LineAnnotation && a.LineColor.A > 0)
                {
                    PointF[] line = AnnotationLine(a);
                    using (var pen = new Pen(a.LineColor, a.LineWidth))
                        g.DrawLine(pen, line[0].X + bounds.X, line[0].Y + bounds.Y, line[1].X + bounds.X, line[1].Y + bounds.Y);
                }
            }
        }

        Color SeriesColor(Series s)
        {
            return s.Color.IsEmpty ? palette[Math.Max(0, Series.IndexOf(s)) % palette.Length] : s.Color;
        }

        void DrawArea(Graphics g, ChartArea a)
        {
            RectangleF p = a.Plot;
            if (a.BackColor.A > 0)
                using (var b = new SolidBrush(a.BackColor))
                    g.FillRectangle(b, p);

            Grid(g, a, a.AxisX, a.AxisX.MinorGrid, true);
            Grid(g, a, a.AxisX, a.AxisX.MajorGrid, true);
            Grid(g, a, a.AxisY, a.AxisY.MinorGrid, false);
            Grid(g, a, a.AxisY, a.AxisY.MajorGrid, false);

            Region clip = g.Clip;
            // A line on the edge of the plot (a value at the axis minimum) stays visible.
            g.SetClip(RectangleF.Inflate(p, 2, 2), CombineMode.Intersect);
            foreach (Series s in SeriesOf(a))
            {
                Color color = SeriesColor(s);
                if (s.Points.Count < 2 || color.A == 0 || s.BorderWidth <= 0)
                    continue;
                // Every series is drawn as a polyline through its points, whatever its chart type.
                // The real chart draws columns, points, areas and other kinds according to the
                // series' ChartType.
                PointF[] points = s.Points.Select(d => new PointF(a.AxisX.ToPixel(d.XValue), a.AxisY.ToPixel(d.YValues[0]))).ToArray();
                using (var pen = new Pen(color, s.BorderWidth))
                    g.DrawLines(pen, points);
            }
            if (!double.IsNaN(a.CursorX.Position))
                Line(g, a.CursorX.LineColor, a.CursorX.LineWidth, a.AxisX.ToPixel(a.CursorX.Position), p.Top, a.AxisX.ToPixel(a.CursorX.Position), p.Bottom);
            g.Clip = clip;

            Line(g, a.AxisX.LineColor, a.AxisX.LineWidth, p.Left, p.Bottom, p.Right, p.Bottom);
            Line(g, a.AxisY.LineColor, a.AxisY.LineWidth, p.Left, p.Top, p.Left, p.Bottom);
            if (a.BorderColor.A > 0)
                using (var pen = new Pen(a.BorderColor))
                    g.DrawRectangle(pen, p.X, p.Y, p.Width, p.Height);

            Labels(g, a, a.AxisX, 0);
            Labels(g, a, a.AxisY, 1);
        }

        static void Grid(Graphics g, ChartArea a, Axis axis, Grid grid, bool x)
        {
            if (!grid.Enabled || axis.Enabled == AxisEnabled.False || grid.LineColor.A == 0)
                return;
            double step = grid == axis.MajorGrid ? axis.MajorInterval() : grid.Interval > 0 ? grid.Interval : axis.MajorInterval() / 5;
            if ((axis.ViewMax - axis.ViewMin) / step > 1000)
                return;
            RectangleF p = a.Plot;
            for (double v = Math.Ceiling(axis.ViewMin / step) * step; v <= axis.ViewMax; v += step)
            {
                float px = axis.ToPixel(v);
                if (x)
                    Line(g, grid.LineColor, grid.LineWidth, px, p.Top, px, p.Bottom);
                else
                    Line(g, grid.LineColor, grid.LineWidth, p.Left, px, p.Right, px);
            }
        }

        /// <summary>Labels at the major interval and the axis title; side 0 bottom, 1 left.</summary>
        void Labels(Graphics g, ChartArea a, Axis axis, int side)
        {
            if (axis.Enabled == AxisEnabled.False)
                return;
            RectangleF p = a.Plot, r = a.Rect;
            LabelStyle style = axis.LabelStyle;
            Font font = style.Font ?? Font;
            double step = axis.Interval > 0 && (axis.ViewMax - axis.ViewMin) / axis.Interval <= 200 ? axis.Interval : axis.MajorInterval();
            for (double v = Math.Ceiling(axis.ViewMin / step) * step; style.Enabled && v <= axis.ViewMax + step * 1e-9; v += step)
            {
                double value = Math.Abs(v) < step * 1e-9 ? 0 : v;
                string text = style.Format.Contains("{") ? string.Format(style.Format, value) : value.ToString(style.Format == "" ? "G6" : style.Format);
                float px = axis.ToPixel(value);
                if (side == 0)
                    Text(g, text, font, style.ForeColor, new RectangleF(px - 40, p.Bottom + 2, 80, font.Height + 2), StringAlignment.Center);
                else
                    Text(g, text, font, style.ForeColor, new RectangleF(p.Left - 80, px - font.Height / 2f - 1, 77, font.Height + 2), StringAlignment.Far);
            }
            if (axis.Title == "")
                return;
            if (side == 0)
            {
                Text(g, axis.Title, Font, axis.TitleForeColor, new RectangleF(p.Left, p.Bottom + font.Height + 4, p.Width, Font.Height + 4), StringAlignment.Center);
                return;
            }
            GraphicsState state = g.Save();
            g.TranslateTransform(r.Left + 2, p.Top + p.Height / 2);
            g.RotateTransform(-90);
            Text(g, axis.Title, Font, axis.TitleForeColor, new RectangleF(-p.Height / 2, 0, p.Height, Font.Height + 4), StringAlignment.Center);
            g.Restore(state);
        }

        static void Line(Graphics g, Color color, int width, float x1, float y1, float x2, float y2)
        {
            if (color.A == 0 || width <= 0)
                return;
            using (var pen = new Pen(color, width))
                g.DrawLine(pen, x1, y1, x2, y2);
        }

        static void Text(Graphics g, string text, Font font, Color color, RectangleF rect, StringAlignment alignment)
        {
            if (color.A == 0 || string.IsNullOrEmpty(text))
                return;
            using (var brush = new SolidBrush(color))
            using (var format = new StringFormat { Alignment = alignment, LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap })
                g.DrawString(text, font, brush, rect, format);
        }
    }
}
