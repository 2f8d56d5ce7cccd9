/*
 * A horizontal line annotation that the user drags to move the border between two vertically
 * stacked chart areas. PositionChanging takes the new Y before the annotation's own Y is updated,
 * grows one area by the distance moved and shrinks the other by the same amount. Areas are found
 * by comparing each area's Tag text with the two stored area names, so every area in the chart
 * needs a non-null Tag.
 */
using WaveMonitor.Calveto;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

namespace WaveMonitor.Ctrl
{
    /// <summary>
    /// チャートエリアの幅調整コントロール
    /// </summary>
    public class ChartLineAnnotation : HorizontalLineAnnotation
    {
        ChartArea baseArea;
        ChartArea alignArea;
        Chart baseChart;

        public ChartLineAnnotation(Chart chart, ChartArea area, ChartArea align, RectangleF rect)
        {
            baseChart = chart;
            baseArea = area;
            alignArea = align;

            //移動可能の設定
            AllowMoving = true;

            //デフォルトの設定
            LineWidth = 1;
            // The line is transparent, so the handle is invisible but can still be dragged.
            LineColor = Color.Transparent;

            X = rect.X;
            Y = rect.Y;
            Width = rect.Width;
        }

        public void PositionChanging(float y)
        {
            // Example: Y = 50 and y = 55 give defH = 5, so a base height of 40 becomes 45, an
            // align height of 50 becomes 45 and the align top moves from 50 to 55.
            float defH = y - (float)Y;

            float baseH = baseArea.Position.Height + defH;
            float alignH = alignArea.Position.Height - defH;
            float top = alignArea.Position.Y + defH;

            // If the move would leave a height at zero or below, or put the align top at or above
            // the base top, it is ignored and neither area changes.
            if (baseH > 0 && alignH > 0 && top > baseArea.Position.Y)
            {
                foreach (ChartArea area in baseChart.ChartAreas)
                {
                    if (area.Tag.ToString() == baseArea.Name)
                    {
                        area.Position.Height = baseH;
                    }
                    else if (area.Tag.ToString() == alignArea.Name)
                    {
                        area.Position.Y = top;
                        area.Position.Height = alignH;
                    }
                }
            }
        }
    }
}
