/*
 * Models lists of read requests so that XmlSerializer can write them out and read them back.
 * Commands wraps the list. Command holds the function code, start address and data count, and New
 * picks a subclass from the function code, so the object's runtime type records its kind.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WaveMonitor.Calveto
{
    /// <summary>
    /// 通信コマンド一覧 (タブ毎にセットアップファイルへ保存)
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(CommandReadMultipleRegisters))]
    [XmlInclude(typeof(CommandReadCoils))]
    [XmlInclude(typeof(CommandReadInputDiscretes))]
    [XmlInclude(typeof(CommandReadInputDiscretesSerial))]
    public class Commands
    {
        /// <summary>
        /// Starts as an empty list, so a new Commands never has null Items; the XmlInclude
        /// attributes let entries of the four subclasses be written with their type and read back
        /// as the same subclass.
        /// </summary>
        public List<Command> Items { get; set; } = new List<Command>();
    }

    /// <summary>
    /// 1回の読出し要求 (開始アドレスとデータ数)
    /// </summary>
    [Serializable]
    public class Command
    {
        public DataType.WaveFunctionCode FunctionCode { get; set; }
        /// <summary>
        /// Unsigned, so the address can never be negative.
        /// </summary>
        public uint DecAddress { get; set; }
        public int DataLength { get; set; }

        /// <summary>
        /// The kind decides how DlgMain sends it; a code without a kind gives a command that sends
        /// nothing.
        /// </summary>
        public static Command New(DataType.WaveFunctionCode functionCode)
        {
            // New sets no properties: FunctionCode, DecAddress and DataLength stay at their
            // default values until the caller assigns them.
            switch (functionCode)
            {
                case DataType.WaveFunctionCode.ReadMultipleRegisters:
                    return new CommandReadMultipleRegisters();
                case DataType.WaveFunctionCode.ReadCoils:
                    return new CommandReadCoils();
                case DataType.WaveFunctionCode.ReadInputDiscretes:
                    return new CommandReadInputDiscretes();
                case DataType.WaveFunctionCode.ReadInputDiscretesSerial:
                    return new CommandReadInputDiscretesSerial();
                // Any code not listed above falls through to a plain Command.
                default:
                    return new Command();
            }
        }
    }

    /// <summary>
    /// The subclasses add no members; their type alone carries the kind, and XmlSerializer rebuilds
    /// them through their implicit parameterless constructors.
    /// </summary>
    [Serializable]
    public class CommandReadMultipleRegisters : Command
    {
    }

    [Serializable]
    public class CommandReadCoils : Command
    {
    }

    [Serializable]
    public class CommandReadInputDiscretes : Command
    {
    }

    [Serializable]
    public class CommandReadInputDiscretesSerial : Command
    {
    }
}
