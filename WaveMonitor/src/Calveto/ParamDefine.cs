using System;
using System.Xml.Serialization;

namespace WaveMonitor.Calveto
{
    /// <summary>
    /// モニタ可能なデータの定義 (レジスタ)
    /// </summary>
    [Serializable]
    public class ParamDefine
    {
        public enum Unit
        {
            Word,
        }

        public string Name { get; set; }

        /// <summary>
        /// XML form of the address, in hex like MonitorSeries.WordAddress.
        /// </summary>
        public string WordAddress
        {
            set { this.WordAddressDec = Convert.ToUInt32(value, 16); }
            get { return this.WordAddressDec.ToString("X4"); }
        }

        [XmlIgnore]
        public uint WordAddressDec { get; set; }

        /// <summary>
        /// Words for registers, bits for coils and inputs.
        /// </summary>
        public int DataLength { get; set; } = 1;
        public Unit DataUnit { get; set; }
        /// <summary>
        /// The raw value times Coef is shown; 0.01 turns 0.01 mm steps into mm.
        /// </summary>
        public double Coef { get; set; } = 1;

        /// <summary>
        /// What a read command must cover from this address on.
        /// </summary>
        public int ForFrameDataLength => this.DataLength;
    }

    /// <summary>
    /// コイル (FC01) の定義
    /// </summary>
    [Serializable]
    public class ParamReadCoilsDefine : ParamDefine
    {
    }

    /// <summary>
    /// 入力 (FC02) の定義
    /// </summary>
    [Serializable]
    public class ParamReadInputDiscretesDefine : ParamDefine
    {
    }
}
