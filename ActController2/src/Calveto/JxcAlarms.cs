using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace ActController2.Calveto
{
    /// <summary>
    /// アラーム定義 (Sys フォルダの XML ファイル)
    /// </summary>
    [Serializable]
    public class JxcAlarms
    {
        [XmlElement("AlarmInfo")]
        public List<AlarmInfo> Alarms { get; set; } = new List<AlarmInfo>();

        /// <summary>
        /// Reads the definitions from the Sys folder; null when the file is missing or unreadable.
        /// </summary>
        public static JxcAlarms Deserialize(string fileName)
        {
            string filePath = Path.Combine(Mac.DefineNames.SystemFolderName, fileName);
            if (!File.Exists(filePath))
            {
                return null;
            }
            try
            {
                using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    return (JxcAlarms)new XmlSerializer(typeof(JxcAlarms)).Deserialize(fs);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Code 0 means no alarm and gives null; a code without definition gives just the code.
        /// </summary>
        public AlarmInfo GetAlarmInfo(int code)
        {
            if (code == 0)
            {
                return null;
            }
            return Alarms.Find(i => i.Code == code) ?? new AlarmInfo { Code = code };
        }
    }

    [Serializable]
    public class AlarmInfo
    {
        public int Code { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
    }
}
