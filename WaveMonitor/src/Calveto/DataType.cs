/*
 * Holds the configured data types, each a function code with its parameter definitions, and looks
 * them up. GetItem finds a type by function code, and GetParamDefine searches the parameters of
 * every type by word address. Both return the first match in list order and null when nothing
 * matches.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WaveMonitor.Calveto
{
    [Serializable]
    public class DataTypes
    {
        public List<DataType> Items { get; set; } = new List<DataType>();

        public DataTypes()
        {

        }

        public DataType GetItem(DataType.WaveFunctionCode functionCode)
        {
            foreach (var item in this.Items)
            {
                if (functionCode == item.FunctionCode)
                    return item;
            }
            return null;
        }

        public ParamDefine GetParamDefine(uint wAddress)
        {
            foreach (var dataType in this.Items)
            {
                foreach (ParamDefine param in dataType.ParamDefines)
                {
                    if (wAddress == param.WordAddressDec)
                        return param;
                }
            }
            return null;
        }
    }

    [Serializable]
    public class DataType
    {
        public string Name { get; set; }
        public WaveFunctionCode FunctionCode { get; set; }
        /// <summary>
        /// Each attribute lets the serialized list hold that type, so ParamDefine and its two
        /// subclasses all round-trip through the XML.
        /// </summary>
        [XmlArrayItem(Type = typeof(ParamDefine))]
        [XmlArrayItem(Type = typeof(ParamReadCoilsDefine))]
        [XmlArrayItem(Type = typeof(ParamReadInputDiscretesDefine))]
        public List<ParamDefine> ParamDefines { get; set; } = new List<ParamDefine>();

        /// <summary>
        /// FunctionCode list
        /// </summary>
        public enum WaveFunctionCode
        {
            None = 0x00,
            ReadCoils = 0x01,
            ReadInputDiscretes = 0x02,
            /// <summary>
            /// Equals ReadInputDiscretes (0x02) with the high bit 0x80 set, and
            /// MonitorSeriesList.GetSeriesItemsByFuncCode relies on this to match both codes.
            /// </summary>
            ReadInputDiscretesSerial = 0x82,
            ReadMultipleRegisters = 0x03,
            WriteCoil = 0x05,
            Diagnostics = 0x08,
            ForceMultipleCoils = 0x0F,
            WriteMultipleRegisters = 0x10,
            /// <summary>
            /// A series not read from the controller.
            /// </summary>
            NonDevice = 0xFF,
        }
    }
}
