/*
 * Draws the monitored series as line charts stacked in horizontal bands, one band per group, with
 * each series given its own Y axis to the left of a plot region that all bands share.
 * InitChartArea rebuilds the areas, series and dividers from a setup. UpdateChartData needs the
 * setup and table stored in fields, so it draws nothing until InitChartArea and UpdateChartArea
 * have run. UpdateAxes takes the shared X range from the first series and each Y range from that
 * series' own points.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using WaveMonitor.Calveto;

namespace WaveMonitor.Ctrl
{
    /// <summary>
    /// モニタチャート : 表示中の系列をエリア (ChartAreaName) 毎に縦に並べ、系列毎に Y 軸を持つ。
    /// Each series is drawn in its own transparent area "ChartArea_name" laid over its group's
    /// area, and its Y axis in an area "AxisY_ChartArea_name" shifted to the left, which holds an
    /// invisible copy of the series. All areas of a group carry the group name in Tag.
    /// </summary>
    public class MonitorChartControl : Chart
    {
        /// <summary>Width of one Y axis, in percent of the chart.</summary>
        private const float AxisWidth = 8;
        /// <summary>
        /// Right edge of every inner plot in percent of the chart, so the X axes of all bands end
        /// at the same place.
        /// </summary>
        private const float PlotRight = 98;

        private SetupItem setupItem;
        private DataTable dataTable;
        private MonitorSetup.ColorType colorType;

        public MonitorChartControl()
        {
            // Each drag of a divider passes its proposed Y position, in percent of the chart, to
            // that divider annotation.
            this.AnnotationPositionChanging += (sender, e) => (e.Annotation as ChartLineAnnotation)?.PositionChanging((float)e.NewLocationY);
        }

        /// <summary>
        /// エリアと系列を作り直す (データはシード点のみ)
        /// </summary>
        public void InitChartArea(SetupItem setupItem)
        {
            this.setupItem = setupItem;
            this.ChartAreas.Clear();
            this.Series.Clear();
            this.Annotations.Clear();

            MonitorSeriesList list = setupItem.MonitorSeries;
            List<string> areaNames = list.AlignWithChartAreaName().ToList();
            // Leaves one AxisWidth per counted series, e.g. a count of 3 gives plotLeft 24, so
            // every band's plot starts at the same X.
            float plotLeft = AxisWidth * list.MaxAlignWithChartAreaSeriesCount();
            // Bands share the height equally, e.g. 3 groups give 33.3% each; with no groups,
            // Math.Max keeps the division valid and the loop does nothing.
            float height = 100f / Math.Max(1, areaNames.Count);

            for (int a = 0; a < areaNames.Count; a++)
            {
                // X axis and grid of the group
                ChartArea area = this.AddArea(areaNames[a], areaNames[a], a * height, height, 0, plotLeft, PlotRight);
                // The fixed 0-5 scale with hidden labels gives the group area five grid bands that
                // do not depend on any series' values.
                area.AxisY.Minimum = 0;
                area.AxisY.Maximum = 5;
                area.AxisY.Interval = 1;
                area.AxisY.LabelStyle.Enabled = false;
                area.AxisX.MinorGrid.Enabled = true;
                if (list.AlignWithChartAreaName(areaNames[a]) != areaNames[a])
                {
                    area.AlignWithChartArea = list.AlignWithChartAreaName(areaNames[a]);
                }

                int axisIndex = 0;
                foreach (MonitorSeries item in list.Items.Where(i => i.Enable && i.ChartAreaName == areaNames[a]))
                {
                    ChartArea seriesArea = this.AddArea("ChartArea_" + item.AxisName, areaNames[a], a * height, height, 0, plotLeft, PlotRight);
                    HideAxis(seriesArea.AxisX);
                    HideAxis(seriesArea.AxisY);

                    // Axis areas step leftwards from plotLeft, e.g. with plotLeft 24 the axes of
                    // three series sit at 24, 16 and 8.
                    float axisLeft = plotLeft - AxisWidth * axisIndex++;
                    // The axis area starts one AxisWidth left of its axis line, which leaves room
                    // for the labels and title.
                    ChartArea axisArea = this.AddArea("AxisY_" + seriesArea.Name, areaNames[a], a * height, height, axisLeft - AxisWidth, axisLeft, PlotRight);
                    HideAxis(axisArea.AxisX);
                    axisArea.AxisY.MajorGrid.Enabled = false;
                    axisArea.AxisY.Title = item.AxisName;

                    var series = new MonitorChartSeries(item, SeriesChartType.Line, item.AxisName, item.LineColor, seriesArea.Name);
                    item.DrawingSeries = series;
                    this.Series.Add(series);
                    // An invisible copy sits in the axis area so its Y axis is drawn;
                    // UpdateChartData fills it with the same points as the real series.
                    this.Series.Add(new MonitorDummySeries(series) { ChartArea = axisArea.Name });
                }

                // Divider to the next group, dragged to share the height between the two.
                string next = list.AlignWithChartAreaAnnotationName(areaNames[a]);
                if (next != areaNames[a])
                {
                    // The divider lies on the bottom edge of band a, e.g. at Y 33.3 under band 0
                    // of 3.
                    this.Annotations.Add(new ChartLineAnnotation(this, area, this.ChartAreas[next], new RectangleF(0, (a + 1) * height, 100, 0)));
                }
            }

            this.UpdateAxes();
            this.SetupBackColor(this.colorType);
        }

        /// <summary>
        /// エリアを作り直し、データテーブル (null なら前回のもの) の全行を描く
        /// </summary>
        public void UpdateChartArea(SetupItem setupItem, DataTable dataTable)
        {
            if (dataTable != null)
            {
                this.dataTable = dataTable;
            }
            this.InitChartArea(setupItem);
            // Draws up to the last row; an empty or absent table gives -1, which UpdateChartData
            // ignores.
            this.UpdateChartData(setupItem.MonitorSeries.SamplingTime, (this.dataTable?.Rows.Count ?? 0) - 1);
        }

        /// <summary>
        /// Plots the rows up to index (X = the row's Time in ms), so the X range ends there, and
        /// puts the cursor on it, snapping to the sampling interval.
        /// </summary>
        public void UpdateChartData(int interval, int index)
        {
            // An out-of-range index, or a missing setup or table, leaves the chart as it is.
            if (this.setupItem == null || this.dataTable == null || index < 0 || index >= this.dataTable.Rows.Count)
            {
                return;
            }

            List<MonitorSeries> items = this.setupItem.MonitorSeries.Items;
            // Only series built by the latest InitChartArea are in the chart, so disabled items
            // are skipped.
            foreach (MonitorSeries item in items.Where(i => this.Series.Contains(i.DrawingSeries)))
            {
                // Column "n" of the table holds series item n.
                string column = items.IndexOf(item).ToString();
                if (!this.dataTable.Columns.Contains(column))
                {
                    continue;
                }
                Series copy = this.Series.FindByName(item.DrawingSeries.Name + "_Copy");
                item.DrawingSeries.Points.Clear();
                copy.Points.Clear();
                for (int r = 0; r <= index; r++)
                {
                    DataRow row = this.dataTable.Rows[r];
                    // Cells that do not hold a double, such as DBNull, add no point for that time.
                    if (row[column] is double value)
                    {
                        item.DrawingSeries.Points.AddXY(Convert.ToDouble(row["Time"]), value);
                        copy.Points.AddXY(Convert.ToDouble(row["Time"]), value);
                    }
                }
            }

            // The ranges are recomputed from the new points before the cursor is placed.
            this.UpdateAxes();
            foreach (ChartArea area in this.ChartAreas)
            {
                area.CursorX.Interval = interval;
                // Every area gets the same cursor, so the stacked bands show one vertical line at
                // the selected row's time.
                area.CursorX.Position = Convert.ToDouble(this.dataTable.Rows[index]["Time"]);
            }
        }

        /// <summary>
        /// 配色 (MonitorSetup.ColorList) を適用する
        /// </summary>
        public void SetupBackColor(MonitorSetup.ColorType colorType)
        {
            this.colorType = colorType;
            // The ColorType value is used directly as an index into ColorList.
            ColorSetup color = MonitorSetup.ColorList[(int)colorType];
            this.BackColor = color.BackColor;

            foreach (MonitorChartSeries series in this.Series.OfType<MonitorChartSeries>())
            {
                series.SetSeriesColor(colorType);
            }
            foreach (ChartArea area in this.ChartAreas)
            {
                foreach (Axis axis in new[] { area.AxisX, area.AxisY })
                {
                    axis.LabelStyle.ForeColor = color.ForeColor;
                    axis.TitleForeColor = color.ForeColor;
                    axis.LineColor = color.BorderColor;
                    axis.MajorGrid.LineColor = color.BorderColor;
                    axis.MinorGrid.LineColor = Color.FromArgb(64, color.BorderColor);
                }
                area.CursorX.LineColor = color.ForeColor;
                // Each Y axis title in its series' colour.
                Series series = this.Series.FirstOrDefault(s => s.ChartArea == area.Name.Replace("AxisY_", "") && !(s is MonitorDummySeries));
                if (series != null && area.Name.StartsWith("AxisY_"))
                {
                    area.AxisY.TitleForeColor = series.Color;
                }
            }
        }

        private ChartArea AddArea(string name, string group, float top, float height, float left, float plotLeft, float plotRight)
        {
            var area = new ChartArea(name) { Tag = group, BackColor = Color.Transparent };
            area.Position.X = left;
            area.Position.Y = top;
            // Each area reaches the right edge of the chart, so all their percentages share one
            // right-hand bound.
            area.Position.Width = 100 - left;
            area.Position.Height = height;
            // Inner plot in percent of the area.
            area.InnerPlotPosition.X = (plotLeft - left) * 100 / (100 - left);
            area.InnerPlotPosition.Y = 5;
            area.InnerPlotPosition.Width = (plotRight - plotLeft) * 100 / (100 - left);
            area.InnerPlotPosition.Height = 80;
            this.ChartAreas.Add(area);
            return area;
        }

        private static void HideAxis(Axis axis)
        {
            axis.Enabled = AxisEnabled.False;
            axis.LineWidth = 0;
            axis.MajorGrid.Enabled = false;
        }

        /// <summary>
        /// X range (all areas) from the first series, Y range of each series from its points.
        /// </summary>
        private void UpdateAxes()
        {
            // With no series, the axes keep whatever ranges InitChartArea gave them.
            MonitorChartSeries first = this.Series.OfType<MonitorChartSeries>().FirstOrDefault();
            if (first == null)
            {
                return;
            }
            MonitorChartSeries.Limit x = first.GetAxisXLimit(this.setupItem.MonitorSeries.AxisXScale);
            foreach (ChartArea area in this.ChartAreas)
            {
                SetLimit(area.AxisX, x);
                area.AxisX.MinorGrid.Interval = x.MinorGridInterval;
            }
            foreach (MonitorChartSeries series in this.Series.OfType<MonitorChartSeries>().Where(s => !(s is MonitorDummySeries)))
            {
                MonitorChartSeries.Limit y = series.GetAxisYLimit();
                SetLimit(this.ChartAreas[series.ChartArea].AxisY, y);
                // The axis area gets the same Y range as the series area, so its labels match the
                // drawn line.
                SetLimit(this.ChartAreas["AxisY_" + series.ChartArea].AxisY, y);
            }
        }

        private static void SetLimit(Axis axis, MonitorChartSeries.Limit limit)
        {
            axis.Minimum = limit.Min;
            axis.Maximum = limit.Max;
            axis.Interval = limit.MajorGridInterval;
            axis.MajorGrid.Interval = limit.MajorGridInterval;
        }
    }
}
