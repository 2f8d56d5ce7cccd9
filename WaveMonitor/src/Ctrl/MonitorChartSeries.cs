/*
 * Wraps a chart series whose axis bounds and grid spacing come from axis settings combined with
 * the series' own points. The internal constructor stores the Y-axis settings, colour and chart
 * area and seeds two points. GetAxisXLimit and GetAxisYLimit mix custom and automatic values into
 * a Limit. SetSeriesColor switches the line between its given colour and black.
 */
using System;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using WaveMonitor.Calveto;

namespace WaveMonitor.Ctrl
{
    public class MonitorChartSeries : Series
    {
        /// <summary>
        /// Y-axis settings taken from the definition passed to the internal constructor;
        /// GetAxisYLimit uses them when called without settings.
        /// </summary>
        public AxisScaleSetup AxisYMonitorSeries { get; private set; }

        /// <summary>
        /// The constructor's colour is kept here so SetSeriesColor can restore it after monochrome.
        /// </summary>
        private readonly Color colorLineColor;
        private readonly Color monochromeLineColor = Color.Black;

        public MonitorChartSeries(string name) : base(name)
        {
        }

        internal MonitorChartSeries(MonitorSeries axisYDef, SeriesChartType chartType, string name, Color lineColor, string areaName) : base(name)
        {
            this.AxisYMonitorSeries = axisYDef.AxisYScale;
            this.colorLineColor = lineColor;
            this.ChartType = chartType;
            this.ChartArea = areaName;
            Color = lineColor;
            BorderWidth = 2;
            ShadowOffset = 0;
            // Seeds zero-valued points at X 0 and 1000, so a fresh series with automatic X limits
            // gives Max 1000, Min 0, major grid 200 and minor grid 40.
            this.Points.AddXY(0, 0d);
            this.Points.AddXY(1000, 0d);
        }

        /// <summary>
        /// X軸の極値を返却
        /// </summary>
        internal Limit GetAxisXLimit(AxisScaleSetup axisXDef)
        {
            Limit limit = new Limit()
            {
                Max = axisXDef.CustomMaximum,
                Min = axisXDef.CustomMinimum,
                MajorGridInterval = axisXDef.CustomMajorGridInterval,
                MinorGridInterval = axisXDef.CustomMinorGridInterval,
            };

            if (axisXDef.IsAutoMaximum == true)
            {
                double max = 0;
                if (0 < this.Points.Count)
                {
                    max = this.Points.FindMaxByValue("X").XValue;
                }
                limit.Max = Math.Ceiling(max);
            }
            if (axisXDef.IsAutoMinimum == true)
            {
                double min = 0;
                // The automatic minimum is always Max minus 1000, whatever the points are: a
                // largest X of 2345.6 gives Max 2346 and Min 1346.
                min = limit.Max - 1000;
                limit.Min = Math.Floor(min);
            }
            if (axisXDef.IsAutoMajorGridInterval == true)
            {
                limit.MajorGridInterval = (limit.Max - limit.Min) / 5;
            }
            // A negative interval, for example an automatic step when a custom Max lies below Min,
            // is made positive.
            if (limit.MajorGridInterval < 0)
            {
                limit.MajorGridInterval *= -1;
            }
            if (axisXDef.IsAutoMinorGridInterval == true)
            {
                limit.MinorGridInterval = limit.MajorGridInterval / 5;
            }
            
            return limit;
        }
        /// <summary>
        /// Y軸の極値を返却
        /// </summary>
        internal Limit GetAxisYLimit(AxisScaleSetup axisYDef = null)
        {
            
            if(axisYDef == null)
            {
                axisYDef = AxisYMonitorSeries;
            }

            Limit limit = new Limit()
            {
                Max = axisYDef.CustomMaximum,
                Min = axisYDef.CustomMinimum,
                MajorGridInterval = axisYDef.CustomMajorGridInterval,
                MinorGridInterval = axisYDef.CustomMinorGridInterval,
            };

            // Automatic bounds round outward to whole numbers: Y between -0.3 and 0.3 gives Min
            // -1, Max 1, a major grid of 0.4 and a minor grid of 0.08.
            if (axisYDef.IsAutoMaximum == true)
            {
                double max = 0;
                if (0 < this.Points.Count)
                {
                    max = Points.FindMaxByValue("Y").YValues[0];
                }
                limit.Max = Math.Ceiling(max);
            }
            if (axisYDef.IsAutoMinimum == true)
            {
                double min = 0;
                if (0 < this.Points.Count)
                {
                    min = Points.FindMinByValue("Y").YValues[0];
                }
                limit.Min = Math.Floor(min);
            }
            // Keeps the range at least 1. An empty series, or flat data at 0, gives Min 0 and Max
            // 1 with a major grid of 0.2, rather than a zero interval.
            if (limit.Max <= limit.Min)
            {
                limit.Max = limit.Min + 1;
            }
            if (axisYDef.IsAutoMajorGridInterval == true)
            {
                limit.MajorGridInterval = (limit.Max - limit.Min) / 5;
            }
            if(limit.MajorGridInterval < 0)
            {
                limit.MajorGridInterval *= -1;
            }
            if (axisYDef.IsAutoMinorGridInterval == true)
            {
                limit.MinorGridInterval = limit.MajorGridInterval / 5;
            }

            return limit;
        }

        internal virtual void SetSeriesColor(MonitorSetup.ColorType colorType)
        {
            // Monochrome forces black; every other colour type restores the constructor's colour.
            switch (colorType)
            {
                case MonitorSetup.ColorType.Monochrome:
                    Color = monochromeLineColor;
                    break;

                default:
                    Color = colorLineColor;
                    break;
            }
        }

        /// <summary>
        /// Result of both limit methods: axis bounds plus major and minor grid spacing.
        /// </summary>
        internal class Limit
        {
            internal double Max { get; set; }
            internal double Min { get; set; }
            internal double MajorGridInterval { get; set; }
            internal double MinorGridInterval { get; set; }
        }
    }
}
