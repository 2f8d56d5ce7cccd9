// Stand-in for the element classes of the framework's System.Windows.Forms.DataVisualization.Charting
// (Mono's assembly is a non-working placeholder): plain holders of what the callers set, which
// Chart (Chart.cs) reads when it draws and drags annotations.
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Line, FastLine }
    public enum AxisEnabled { Auto, True, False }
    [Flags] public enum AntiAliasingStyles { None = 0, Text = 1, Graphics = 2, All = 3 }
    public enum TextAntiAliasingQuality { Normal }
    public enum BorderSkinStyle { None, Raised }

    public class ChartElement
    {
        public object Tag { get; set; }
    }

    public class ChartNamedElement : ChartElement
    {
        public string Name { get; set; } = "";
    }

    /// <summary>Position and size in percent of the chart (areas) or of the area (inner plot).</summary>
    public class ElementPosition : ChartElement
    {
        float x, y, width, height;
        public bool Auto { get; set; } = true;
        public float X { get => x; set { x = value; Auto = false; } }
        public float Y { get => y; set { y = value; Auto = false; } }
        public float Width { get => width; set { width = value; Auto = false; } }
        public float Height { get => height; set { height = value; Auto = false; } }
    }

    public class LabelStyle : ChartElement
    {
        public bool Enabled { get; set; } = true;
        public Color ForeColor { get; set; } = Color.Black;
        public string Format { get; set; } = "";
        public Font Font { get; set; }
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
        public double Interval { get; set; } = double.NaN;
        public Color LineColor { get; set; } = Color.Black;
        public int LineWidth { get; set; } = 1;
    }

    public class TickMark : Grid
    {
    }

    public class Axis
    {
        public AxisEnabled Enabled { get; set; }
        /// <summary>NaN: taken from the data.</summary>
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        /// <summary>0: a round step near a fifth of the shown range.</summary>
        public double Interval { get; set; }
        public string Title { get; set; } = "";
        public Color TitleForeColor { get; set; } = Color.Black;
        public Color LineColor { get; set; } = Color.Black;
        public int LineWidth { get; set; } = 1;
        public LabelStyle LabelStyle { get; set; } = new LabelStyle();
        public Grid MajorGrid { get; set; } = new Grid();
        public Grid MinorGrid { get; set; } = new Grid { Enabled = false };
        public TickMark MajorTickMark { get; set; } = new TickMark();

        // Shown range and its pixel ends, set by Chart's layout.
        internal double ViewMin, ViewMax;
        internal float PixMin, PixMax;

        internal float ToPixel(double value)
        {
            double p = PixMin + (value - ViewMin) / (ViewMax - ViewMin) * (PixMax - PixMin);
            return (float)Math.Max(-1e6, Math.Min(1e6, p));
        }

        internal double MajorInterval()
        {
            double i = MajorGrid.Interval > 0 ? MajorGrid.Interval : Interval > 0 ? Interval : NiceStep(ViewMax - ViewMin);
            return (ViewMax - ViewMin) / i > 200 ? NiceStep(ViewMax - ViewMin) : i;
        }

        /// <summary>1, 2 or 5 times a power of ten, near a fifth of the range.</summary>
        internal static double NiceStep(double range)
        {
            double raw = range / 5, magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw))), n = raw / magnitude;
            return (n <= 1 ? 1 : n <= 2 ? 2 : n <= 5 ? 5 : 10) * magnitude;
        }
    }

    public class Cursor
    {
        /// <summary>NaN: no cursor line.</summary>
        public double Position { get; set; } = double.NaN;
        public double Interval { get; set; } = 1;
        public Color LineColor { get; set; } = Color.Red;
        public int LineWidth { get; set; } = 1;
    }

    public class ChartArea : ChartNamedElement
    {
        public ChartArea()
        {
        }

        public ChartArea(string name)
        {
            Name = name;
        }

        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Cursor CursorX { get; } = new Cursor();
        /// <summary>Auto: the chart's free height is split evenly between the auto areas.</summary>
        public ElementPosition Position { get; set; } = new ElementPosition();
        public ElementPosition InnerPlotPosition { get; set; } = new ElementPosition();
        public Color BackColor { get; set; } = Color.Empty;
        /// <summary>Frame around the plot, none while Empty.</summary>
        public Color BorderColor { get; set; } = Color.Empty;
        public bool Visible { get; set; } = true;
        /// <summary>Name of the area whose plot left/width, X view and X cursor this one takes.</summary>
        public string AlignWithChartArea { get; set; } = "";

        // Set by Chart's layout, in pixels.
        internal RectangleF Rect, Plot;
    }

    public class DataPoint
    {
        public DataPoint()
        {
        }

        public DataPoint(double xValue, double yValue)
        {
            XValue = xValue;
            YValues[0] = yValue;
        }

        public double XValue { get; set; }
        public double[] YValues { get; set; } = new double[1];
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        public int AddXY(double xValue, double yValue)
        {
            Add(new DataPoint(xValue, yValue));
            return Count - 1;
        }

        /// <summary>useValue: "X", "Y", "Y2" ...; null when there are no points.</summary>
        public DataPoint FindMaxByValue(string useValue)
        {
            return Find(useValue, 1);
        }

        public DataPoint FindMinByValue(string useValue)
        {
            return Find(useValue, -1);
        }

        DataPoint Find(string useValue, int sign)
        {
            DataPoint found = null;
            foreach (DataPoint p in this)
            {
                if (found == null || sign * (Value(p, useValue) - Value(found, useValue)) > 0)
                    found = p;
            }
            return found;
        }

        static double Value(DataPoint p, string useValue)
        {
            if (useValue == "X")
                return p.XValue;
            return p.YValues[useValue.Length > 1 ? int.Parse(useValue.Substring(1)) - 1 : 0];
        }
    }

    public class Series : ChartNamedElement
    {
        public Series()
        {
        }

        public Series(string name)
        {
            Name = name;
        }

        /// <summary>Empty or unknown: the chart's first area.</summary>
        public string ChartArea { get; set; } = "";
        public SeriesChartType ChartType { get; set; }
        /// <summary>Empty: a colour of the chart's palette.</summary>
        public Color Color { get; set; } = Color.Empty;
        public Color BorderColor { get; set; } = Color.Empty;
        public int BorderWidth { get; set; } = 1;
        public int ShadowOffset { get; set; }
        public bool IsVisibleInLegend { get; set; } = true;
        public string Legend { get; set; } = "";
        public bool Enabled { get; set; } = true;
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class Legend : ChartNamedElement
    {
        public Legend()
        {
        }

        public Legend(string name)
        {
            Name = name;
        }

        public bool Enabled { get; set; } = true;
        public Color ForeColor { get; set; } = Color.Black;
        public Color BackColor { get; set; } = Color.Empty;
    }

    public class BorderSkin : ChartElement
    {
        public Color PageColor { get; set; } = Color.White;
        public BorderSkinStyle SkinStyle { get; set; }
    }

    /// <summary>X, Y, Width, Height in percent of the chart; NaN counts as 0.</summary>
    public abstract class Annotation : ChartNamedElement
    {
        public double X { get; set; } = double.NaN;
        public double Y { get; set; } = double.NaN;
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public Color LineColor { get; set; } = Color.Black;
        public int LineWidth { get; set; } = 1;
        /// <summary>The line can then be dragged with the mouse (AnnotationPositionChanging).</summary>
        public bool AllowMoving { get; set; }
        public bool Visible { get; set; } = true;
    }

    /// <summary>Line from (X, Y) to (X + Width, Y + Height).</summary>
    public class LineAnnotation : Annotation
    {
    }

    /// <summary>Line annotation that is dragged up and down only.</summary>
    public class HorizontalLineAnnotation : LineAnnotation
    {
    }

    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        public T this[string name] => FindByName(name) ?? throw new ArgumentException("No chart element named '" + name + "'.");

        public T FindByName(string name)
        {
            foreach (T item in this)
            {
                if (item.Name == name)
                    return item;
            }
            return null;
        }
    }

    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea>
    {
        public ChartArea Add(string name)
        {
            var area = new ChartArea(name);
            Add(area);
            return area;
        }
    }

    public class SeriesCollection : ChartNamedElementCollection<Series>
    {
        public Series Add(string name)
        {
            var series = new Series(name);
            Add(series);
            return series;
        }
    }

    public class LegendCollection : ChartNamedElementCollection<Legend>
    {
    }

    public class AnnotationCollection : ChartNamedElementCollection<Annotation>
    {
    }

    public class AnnotationPositionChangingEventArgs : EventArgs
    {
        public Annotation Annotation { get; set; }
        public double NewLocationX { get; set; }
        public double NewLocationY { get; set; }
    }
}
