/*
 * A two-byte step choice that carries three more choice tables read from XML; StrEditDisp still
 * searches only the inherited ComboTable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ActController2.Calveto
{
    [Serializable]
    public class Move : ComboStep2Byte
    {
        [Browsable(false)]
        [XmlElement(Type = typeof(ComboBoxSrc))]
        public List<ComboBoxSrc> ComboTableUser;
        [XmlElement(Type = typeof(ComboBoxSrc))]
        public List<ComboBoxSrc> ComboTableAdmin;
        [XmlElement(Type = typeof(ComboBoxSrc))]
        public List<ComboBoxSrc> ComboTableMaker;
    }
}
