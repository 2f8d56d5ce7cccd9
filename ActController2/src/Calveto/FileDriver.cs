using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ActController2.Calveto
{
    /// <summary>
    /// Saves and loads files the user picks in a file dialog.
    /// </summary>
    public static class FileDriver
    {
        /// <summary>Writes data as XML to the file chosen in the dialog.</summary>
        public static DialogResult WriteSelectFile<T>(T data, SaveFileDialog dialog)
        {
            var result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                using (var sw = new StreamWriter(dialog.FileName, false, new UTF8Encoding(false)))
                {
                    new XmlSerializer(typeof(T)).Serialize(sw, data);
                }
            }
            return result;
        }

        /// <summary>Reads XML from the file chosen in the dialog into data; data stays as it is on cancel.</summary>
        public static DialogResult ReadSelectFile<T>(ref T data, OpenFileDialog dialog)
        {
            var result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                using (var sr = new StreamReader(dialog.FileName, Encoding.UTF8))
                {
                    data = (T)new XmlSerializer(typeof(T)).Deserialize(sr);
                }
            }
            return result;
        }

        /// <summary>Writes each inner list as one comma-separated line to the file chosen in the dialog.</summary>
        public static DialogResult WriteSelectCsvFile<T>(List<List<T>> rows, SaveFileDialog dialog, IWin32Window owner = null)
        {
            var result = dialog.ShowDialog(owner);
            if (result == DialogResult.OK)
            {
                File.WriteAllLines(dialog.FileName, rows.Select(row => string.Join(",", row)), Encoding.UTF8);
            }
            return result;
        }
    }
}
