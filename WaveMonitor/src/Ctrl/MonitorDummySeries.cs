/*
 * Builds a hidden duplicate of a series named with "_Copy". It copies the chart type and each
 * point's X and first Y value, and it has no legend entry and transparent colours.
 */
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using WaveMonitor.Calveto;

namespace WaveMonitor.Ctrl
{
    internal class MonitorDummySeries : MonitorChartSeries
    {
        internal MonitorDummySeries(Series baseSeries) : base(baseSeries.Name + "_Copy")
        {
            ChartType = baseSeries.ChartType;
            foreach(DataPoint point in baseSeries.Points)
            {
                Points.AddXY(point.XValue, point.YValues[0]);
            }
            IsVisibleInLegend = false;
            Color = Color.Transparent;
            BorderColor = Color.Transparent;
        }

        /// <summary>
        /// Left empty so a colour-mode switch keeps the copy transparent.
        /// </summary>
        internal override void SetSeriesColor(MonitorSetup.ColorType colorType)
        {
        }
    }
}
