/*
 * Describes the series shown on the monitor chart and answers layout questions about them.
 * MonitorSeriesList owns the MonitorSeries items together with the sampling time, the commands and
 * the X axis scale, and its queries consider only enabled series, grouped by chart area name. Each
 * MonitorSeries keeps its word address and line color as strings so they survive XML
 * serialization, while the numeric and Color forms and the drawing series stay out of the XML.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;

namespace WaveMonitor.Calveto
{
    [Serializable]
    public class MonitorSeriesList
    {
        static internal readonly Color[] paletteColors = {
                Color.Red, Color.Blue, Color.Green, Color.Purple, Color.Lime,
                Color.Fuchsia, Color.Teal, Color.Yellow, Color.Gray, Color.Aqua,
                Color.Navy, Color.Maroon, Color.Olive, Color.Silver, Color.Tomato,
                Color.Moccasin};

        /// <summary>
        /// The index must be 0 to 15, the palette length, and any other value throws.
        /// </summary>
        public static Color GetColor(int index)
        {
            return MonitorSeriesList.paletteColors[index];
        }

        public List<MonitorSeries> Items = new List<MonitorSeries>();

        public Commands Commands { get; set; } = new Commands();
        public int SamplingTime { get; set; } = 300;
        /// <summary>
        /// With the minimum at 0, a maximum of 1000 with intervals of 200 and 40 gives 5 major and
        /// 25 minor divisions, the same ratios as the Y default of 1 with 0.2 and 0.04.
        /// </summary>
        public AxisScaleSetup AxisXScale { get; set; } = new AxisScaleSetup()
        {
            CustomMaximum = 1000,
        };

        public List<MonitorSeries> GetSeriesItemsByFuncCode(DataType.WaveFunctionCode functionCode)
        {
            // OR-ing 128 also admits the serial variant of a code, so for ReadInputDiscretes
            // (0x02) series coded 0x82 match too.
            return this.Items.Where(i => { return i.Enable && (i.FunctionCode == functionCode || (int)i.FunctionCode == ((int)functionCode | 128)); }).ToList();
        }

        public IEnumerable<string> AlignWithChartAreaName()
        {
            // Each area name appears once even when several enabled series share it.
            return this.Items.Where((MonitorSeries item) => { return item.Enable; }).Select((MonitorSeries item) => { return item.ChartAreaName; }).Distinct();
        }

        public int MaxAlignWithChartAreaSeriesCount()
        {
            int result = 0;
            List<string> areas = AlignWithChartAreaName().ToList();
            foreach (string areaName in areas)
            {
                int count = Items.Where((MonitorSeries item) => { return item.Enable && (item.ChartAreaName == areaName); }).Count();
                result = Math.Max(result, count);
            }
            return result;
        }

        public string AlignWithChartAreaName(string baseName)
        {
            string result = baseName;
            List<string> areas = AlignWithChartAreaName().ToList();
            // Returns the area listed before baseName, so with areas A, B, C the name C gives B,
            // while the first area or an unknown name comes back unchanged.
            for (var i = 1; i < areas.Count; i++)
            {
                if (baseName == areas[i])
                    result = areas[i - 1];
            }
            return result;
        }
        public string AlignWithChartAreaAnnotationName(string baseName)
        {
            string result = baseName;
            List<string> areas = AlignWithChartAreaName().ToList();
            // Mirrors the previous method but returns the following area, so with A, B, C the name
            // B gives C, while C or an unknown name is returned as is.
            for (var i = 0; i < areas.Count - 1; i++)
            {
                if (baseName == areas[i])
                    result = areas[i + 1];
            }
            return result;
        }


        public MonitorSeries GetDefine(ChartArea chartArea)
        {
            // Strips both prefixes to get the axis name, so ChartArea_AxisY_X1 becomes X1. Tag
            // must be set, since its string is compared with ChartAreaName.
            string name = chartArea.Name.Replace("ChartArea_", "");
            name = name.Replace("AxisY_", "");
            foreach (var item in this.Items)
            {
                if (chartArea.Tag.ToString() == item.ChartAreaName && name == item.AxisName)
                    return item;
            }
            return null;
        }
    }

    [Serializable]
    public class AxisScaleSetup
    {
        public double CustomMinimum { get; set; } = 0;
        public bool IsAutoMaximum { get; set; } = true;
        public bool IsAutoMinimum { get; set; } = true;
        public double CustomMaximum { get; set; } = 1;

        public bool IsAutoMajorGridInterval { get; set; } = true;
        public bool IsAutoMinorGridInterval { get; set; } = true;

        public double CustomMajorGridInterval { get; set; } = 200;
        public double CustomMinorGridInterval { get; set; } = 40;
    }


    [Serializable]
    public class MonitorSeries
    {
        public bool Enable { get; set; } = true;

        public AxisScaleSetup AxisYScale { get; set; } = new AxisScaleSetup()
        {
            CustomMajorGridInterval = 0.2,
            CustomMinorGridInterval = 0.04,
        };

        public string ChartAreaName { get; set; }
        public string AxisName { get; set; }

        public DataType.WaveFunctionCode FunctionCode { get; set; }

        public string WordAddress
        {
            set
            {
                // Parses the text as hexadecimal, so 00FF stores 255, and non-hex text throws.
                this.WordAddressDec = Convert.ToUInt32(value, 16);
            }
            get
            {
                // Formats with at least four uppercase hex digits, so 255 reads back as 00FF.
                return this.WordAddressDec.ToString("X4");
            }
        }

        /// <summary>
        /// Kept out of the XML so the address is stored once, as the hex WordAddress string.
        /// </summary>
        [XmlIgnore]
        public uint WordAddressDec { get; set; }

        [XmlIgnore]
        public Color LineColor { get; set; } = Color.FromArgb(0, 119, 190);

        [XmlIgnore]
        public Ctrl.MonitorChartSeries DrawingSeries { get; set; }

        /// <summary>
        /// This string is the XML form of LineColor, converted through the Color type converter.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string LineColorAsString
        {
            get { return ConvertToString(LineColor); }
            set { LineColor = ConvertFromString<Color>(value); }
        }

        public static string ConvertToString<T>(T value)
        {
            return System.ComponentModel.TypeDescriptor.GetConverter(typeof(T)).ConvertToString(value);
        }

        public static T ConvertFromString<T>(string value)
        {
            return (T)System.ComponentModel.TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(value);
        }


        public MonitorSeries()
        {
            // Overrides the true initializer, which runs first, so new series start disabled.
            Enable = false;
        }
        public MonitorSeries(int index)
        {
            Enable = false;
            LineColor = MonitorSeriesList.GetColor(index);
        }
    }
}
