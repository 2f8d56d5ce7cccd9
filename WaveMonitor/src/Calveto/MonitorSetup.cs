/*
 * Holds the project settings saved as XML: the data types, the setup items that each own a series
 * list, the chosen color scheme and the editable color schemes. Colors move between three lists:
 * the fixed defaults, SavedColorList, which is serialized, and the static ColorList used at run
 * time. UpdateStaticColorList must run before UpdateSavedColorList, because only it creates
 * SavedColorList when none was loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using WaveMonitor.Ctrl;

namespace WaveMonitor.Calveto
{
    [Serializable]
    public class MonitorSetup
    {
        /// <summary>
        /// Kept out of the XML, this list only seeds SavedColorList when that is null.
        /// </summary>
        [XmlIgnore]
        public readonly List<ColorSetup> DefaultColorList = new List<ColorSetup>() {
            new ColorSetup(Color.Black, Color.Silver, Color.Silver),
            new ColorSetup(Color.White, Color.Black, Color.Black),
            new ColorSetup(Color.FromArgb(0xFF, 0xFF, 0x80), Color.Black, Color.Black),
            new ColorSetup(Color.FromArgb(0xBF, 0xE4, 0xFF), Color.FromArgb(0x80, 0x40, 0x00), Color.FromArgb(0x80, 0x40, 0x00)),
        };

        public void UpdateStaticColorList()
        {
            if (SavedColorList == null) {
                SavedColorList = new List<ColorSetup>();
                foreach(var item in DefaultColorList) {
                    // Copies are made so later edits to the saved list do not change the defaults.
                    SavedColorList.Add(new ColorSetup(item));
                }
            }
            ColorList.Clear();
            foreach (var item in SavedColorList)
            {
                // Fresh copies keep run-time edits to ColorList from touching SavedColorList until
                // UpdateSavedColorList copies them back.
                ColorList.Add(new ColorSetup(item));
            }
        }

        public void UpdateSavedColorList()
        {
            // Throws if SavedColorList is still null.
            SavedColorList.Clear();
            foreach (var item in ColorList)
            {
                SavedColorList.Add(new ColorSetup(item));
            }
        }

        public List<ColorSetup> SavedColorList { get; set; }
        /// <summary>
        /// Because it is static, the XML serializer skips it and every instance shares one run-time
        /// list.
        /// </summary>
        public static List<ColorSetup> ColorList { get; set; } = new List<ColorSetup>();

        /// <summary>
        /// ColorTypeとDefaultColorListのインデックス
        /// </summary>
        public enum ColorType
        {
            /// <summary>
            /// Values follow the order of DefaultColorList, so Color is entry 0 with a black
            /// background and Monochrome is entry 1 with a white one.
            /// </summary>
            Color,
            Monochrome,
            Pattern1,
            Pattern2,
        };
        public ColorType ColorIndex { get; set; }

        public DataTypes DataTypes { get; set; }

        public List<SetupItem> SetupItems { get; set; } = new List<SetupItem>();
    }

    /// <summary>
    /// 個々の色設定保持用クラス
    /// </summary>
    [Serializable]
    public class ColorSetup
    {
        [XmlIgnore]
        public Color BackColor;
        [XmlIgnore]
        public Color ForeColor;
        [XmlIgnore]
        public Color BorderColor;

        /// <summary>
        /// The Color fields are excluded from XML, and these string forms are what gets saved,
        /// converted through the Color type converter.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string BackColorAsString
        {
            get { return ConvertToString(BackColor); }
            set { BackColor = ConvertFromString<Color>(value); }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ForeColorAsString
        {
            get { return ConvertToString(ForeColor); }
            set { ForeColor = ConvertFromString<Color>(value); }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public string BorderColorAsString
        {
            get { return ConvertToString(BorderColor); }
            set { BorderColor = ConvertFromString<Color>(value); }
        }

        public static string ConvertToString<T>(T value)
        {
            return System.ComponentModel.TypeDescriptor.GetConverter(typeof(T)).ConvertToString(value);
        }

        public static T ConvertFromString<T>(string value)
        {
            return (T)System.ComponentModel.TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(value);
        }

        /// <summary>
        /// The XML serializer needs this constructor and then fills the colors through the string
        /// properties.
        /// </summary>
        public ColorSetup()
        {
        }

        public ColorSetup(ColorSetup setup)
            : this(setup.BackColor, setup.ForeColor, setup.BorderColor)
        {
        }

        public ColorSetup(Color backColor, Color foreColor, Color borderColor)
        {
            this.BackColor = backColor;
            this.ForeColor = foreColor;
            this.BorderColor = borderColor;
        }
    }

    /// <summary>
    /// プロジェクト設定保存用のクラス
    /// </summary>
    [Serializable]
    public class SetupItem
    {
        /// <summary>
        /// プロジェクトファイル保存時のファイル名が保持される
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Each setup item owns a separate series list, created empty.
        /// </summary>
        public MonitorSeriesList MonitorSeries { get; set; } = new MonitorSeriesList();
    }
}
