/*
 * Gives a two-byte step value a table of value/display choices and looks up the display text for
 * the current edit text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ActController2.Calveto
{
    /// <summary>
    /// 選択肢を持つ2バイトのステップパラメータクラス
    /// 
    /// StrEditDispプロパティ：StrEditの値に対応する、ComboTableの表示文字列
    /// </summary>
    [Serializable]
    public class ComboStep2Byte : IntStep2Byte
    {
        [Browsable(false)]
        [XmlElement(Type = typeof(ComboBoxSrc))]
        public List<ComboBoxSrc> ComboTable;

        [Browsable(false)]
        public string StrEditDisp
        {
            get
            {
                // Matches StrEdit against each entry's Value by exact string equality, and returns
                // empty when nothing matches; JxcStep treats that empty result as a hidden step.
                // ComboTable must be set before this is read.
                ComboBoxSrc entry = ComboTable.Find((ComboBoxSrc x) => x.Value == StrEdit);
                if (entry != null)
                {
                    return entry.Display;
                }
                return string.Empty;
            }
        }
    }
}
