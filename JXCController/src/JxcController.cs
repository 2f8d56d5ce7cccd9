/*
 * Reads a controller's identity, communication settings and signal labels from the EEPROM and IO
 * images that Slave holds, and keeps a small in-memory table of step comments. Fixed words are
 * decoded into model, family and network names. The BCW type word and the status firmware version
 * are matched against the restriction list loaded from the functional file. For the input and
 * output panels, signal codes stored in EEPROM are turned into labels using the name tables, and
 * the matching IO bits are read with the same clamped count so labels and states line up by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JXCController.Calveto;
using JXCController.Datas;
using JXCController.Properties;

namespace JXCController;

public class JxcController : Slave
{
    /// <summary>
    /// Size of the step comment list. Valid step numbers run from 0 to 63; the getters and setters
    /// below check this bound themselves.
    /// </summary>
    public const int StepMax = 64;
    private const string SystemFolderName = "Sys";
    /// <summary>
    /// Upper limit on the signal counts read from EEPROM words 148 and 149, so the label and state
    /// lists never hold more than 32 entries.
    /// </summary>
    private const uint maxIoSize = 32;
    /// <summary>
    /// This instance is replaced by the one the constructor loads, so it is only the value seen
    /// before the constructor body runs.
    /// </summary>
    private readonly FunctionalFile functionalFile = new();

    /// <summary>
    /// Indexed by the absolute value of a signal code byte from EEPROM, so only codes 0 to 21 get a
    /// name. Entries containing {0} receive a running number, and empty entries give a blank label
    /// for that slot.
    /// </summary>
    private readonly List<string> inName = new(32) // 入力名称
    {
        "", //00h
        "IN{0}", //01h
        "HOLD", //02h
        "SVON", //03h
        "DRIVE", //04h
        "RESET", //05h
        "SETUP", //06h
        "JOG-", //07h
        "JOG+", //08h
        "FLGTH", //09h
        "MODE", //0Ah
        "WRST", //0Bh
        "EMS", //0Ch
        "TL", //0Dh
        "CLR", //0Eh
        "", //0Fh
        "",
        "",
        "",
        "",
        "IN{0}", //14h
        "STUDY" //15h
    };

    /// <summary>
    /// Same scheme as inName for output signal codes. It has 23 entries, so codes 0 to 22 are
    /// named.
    /// </summary>
    private readonly List<string> outName = new(32) // 出力名称
    {
        "", //00h
        "OUT{0}", //01h
        "BUSY", //02h
        "SVRE", //03h
        "SETON", //04h
        "INP", //05h
        "AREA", //06h
        "WAREA", //07h
        "ESTOP", //08h
        "ALARM", //09h
        "JOGM", //0Ah
        "JOGP", //0Bh
        "MODE", //0Ch
        "WREND", //0Dh
        "LS", //0Eh
        "TLOUT", //0Fh
        "",
        "",
        "",
        "",
        "OUT{0}", //14h
        "READY", //15h
        "STUDY_OUT" //16h
    };

    /// <summary>
    /// Starts as 64 null entries. ClearStepComments replaces them with empty strings.
    /// </summary>
    private List<string> stepComments = new(new string[StepMax]);

    /// <summary>
    /// Returns the live list rather than a copy, so changes made by the caller show up in
    /// GetStepComment.
    /// </summary>
    public List<string> GetStepComments()
    {
        return stepComments;
    }

    /// <summary>
    /// ReadEeprom returns two bytes per word, high byte first, so index 1 is the low byte of word
    /// 142. GetProductMode tests the same byte.
    /// </summary>
    public bool IsEepPulseType => ReadEeprom(142, 1)![1] == 0x04;

    /// <summary>
    /// Indexed by input bit address. The first 16 addresses share one resource text and each later
    /// address has its own, giving 128 entries in total.
    /// </summary>
    private readonly List<string> strXContactNames = new(128) // IN信号の名称
    {
        Resources.ContactNameX00_0F ?? "",
        Resources.ContactNameX00_0F ?? "",
        Resources.ContactNameX00_0F ?? "",
        Resources.ContactNameX00_0F ?? "",
        Resources.ContactNameX00_0F ?? "",
        Resources.ContactNameX00_0F ?? "",
        Resources.ContactNameX00_0F ?? "",
        Resources.ContactNameX00_0F ?? "",
        Resources.ContactNameX00_0F ?? "",
        Resources.ContactNameX00_0F ?? "",
        Resources.ContactNameX00_0F ?? "",
        Resources.ContactNameX00_0F ?? "",
        Resources.ContactNameX00_0F ?? "",
        Resources.ContactNameX00_0F ?? "",
        Resources.ContactNameX00_0F ?? "",
        Resources.ContactNameX00_0F ?? "",
        Resources.ContactNameX10 ?? "",
        Resources.ContactNameX11 ?? "",
        Resources.ContactNameX12 ?? "",
        Resources.ContactNameX13 ?? "",
        Resources.ContactNameX14 ?? "",
        Resources.ContactNameX15 ?? "",
        Resources.ContactNameX16 ?? "",
        Resources.ContactNameX17 ?? "",
        Resources.ContactNameX18 ?? "",
        Resources.ContactNameX19 ?? "",
        Resources.ContactNameX1A ?? "",
        Resources.ContactNameX1B ?? "",
        Resources.ContactNameX1C ?? "",
        Resources.ContactNameX1D ?? "",
        Resources.ContactNameX1E ?? "",
        Resources.ContactNameX1F ?? "",
        Resources.ContactNameX20 ?? "",
        Resources.ContactNameX21 ?? "",
        Resources.ContactNameX22 ?? "",
        Resources.ContactNameX23 ?? "",
        Resources.ContactNameX24 ?? "",
        Resources.ContactNameX25 ?? "",
        Resources.ContactNameX26 ?? "",
        Resources.ContactNameX27 ?? "",
        Resources.ContactNameX28 ?? "",
        Resources.ContactNameX29 ?? "",
        Resources.ContactNameX2A ?? "",
        Resources.ContactNameX2B ?? "",
        Resources.ContactNameX2C ?? "",
        Resources.ContactNameX2D ?? "",
        Resources.ContactNameX2E ?? "",
        Resources.ContactNameX2F ?? "",
        Resources.ContactNameX30 ?? "",
        Resources.ContactNameX31 ?? "",
        Resources.ContactNameX32 ?? "",
        Resources.ContactNameX33 ?? "",
        Resources.ContactNameX34 ?? "",
        Resources.ContactNameX35 ?? "",
        Resources.ContactNameX36 ?? "",
        Resources.ContactNameX37 ?? "",
        Resources.ContactNameX38 ?? "",
        Resources.ContactNameX39 ?? "",
        Resources.ContactNameX3A ?? "",
        Resources.ContactNameX3B ?? "",
        Resources.ContactNameX3C ?? "",
        Resources.ContactNameX3D ?? "",
        Resources.ContactNameX3E ?? "",
        Resources.ContactNameX3F ?? "",
        Resources.ContactNameX40 ?? "",
        Resources.ContactNameX41 ?? "",
        Resources.ContactNameX42 ?? "",
        Resources.ContactNameX43 ?? "",
        Resources.ContactNameX44 ?? "",
        Resources.ContactNameX45 ?? "",
        Resources.ContactNameX46 ?? "",
        Resources.ContactNameX47 ?? "",
        Resources.ContactNameX48 ?? "",
        Resources.ContactNameX49 ?? "",
        Resources.ContactNameX4A ?? "",
        Resources.ContactNameX4B ?? "",
        Resources.ContactNameX4C ?? "",
        Resources.ContactNameX4D ?? "",
        Resources.ContactNameX4E ?? "",
        Resources.ContactNameX4F ?? "",
        Resources.ContactNameX50 ?? "",
        Resources.ContactNameX51 ?? "",
        Resources.ContactNameX52 ?? "",
        Resources.ContactNameX53 ?? "",
        Resources.ContactNameX54 ?? "",
        Resources.ContactNameX55 ?? "",
        Resources.ContactNameX56 ?? "",
        Resources.ContactNameX57 ?? "",
        Resources.ContactNameX58 ?? "",
        Resources.ContactNameX59 ?? "",
        Resources.ContactNameX5A ?? "",
        Resources.ContactNameX5B ?? "",
        Resources.ContactNameX5C ?? "",
        Resources.ContactNameX5D ?? "",
        Resources.ContactNameX5E ?? "",
        Resources.ContactNameX5F ?? "",
        Resources.ContactNameX60 ?? "",
        Resources.ContactNameX61 ?? "",
        Resources.ContactNameX62 ?? "",
        Resources.ContactNameX63 ?? "",
        Resources.ContactNameX64 ?? "",
        Resources.ContactNameX65 ?? "",
        Resources.ContactNameX66 ?? "",
        Resources.ContactNameX67 ?? "",
        Resources.ContactNameX68 ?? "",
        Resources.ContactNameX69 ?? "",
        Resources.ContactNameX6A ?? "",
        Resources.ContactNameX6B ?? "",
        Resources.ContactNameX6C ?? "",
        Resources.ContactNameX6D ?? "",
        Resources.ContactNameX6E ?? "",
        Resources.ContactNameX6F ?? "",
        Resources.ContactNameX70 ?? "",
        Resources.ContactNameX71 ?? "",
        Resources.ContactNameX72 ?? "",
        Resources.ContactNameX73 ?? "",
        Resources.ContactNameX74 ?? "",
        Resources.ContactNameX75 ?? "",
        Resources.ContactNameX76 ?? "",
        Resources.ContactNameX77 ?? "",
        Resources.ContactNameX78 ?? "",
        Resources.ContactNameX79 ?? "",
        Resources.ContactNameX7A ?? "",
        Resources.ContactNameX7B ?? "",
        Resources.ContactNameX7C ?? "",
        Resources.ContactNameX7D ?? "",
        Resources.ContactNameX7E ?? "",
        Resources.ContactNameX7F ?? ""
    };

    /// <summary>
    /// Indexed by output bit address. The first 16 addresses share one text, giving 96 entries in
    /// total.
    /// </summary>
    private readonly List<string> strYContactNames = new(96) // OUT信号の名称
    {
        Resources.ContactNameY00_0F ?? "",
        Resources.ContactNameY00_0F ?? "",
        Resources.ContactNameY00_0F ?? "",
        Resources.ContactNameY00_0F ?? "",
        Resources.ContactNameY00_0F ?? "",
        Resources.ContactNameY00_0F ?? "",
        Resources.ContactNameY00_0F ?? "",
        Resources.ContactNameY00_0F ?? "",
        Resources.ContactNameY00_0F ?? "",
        Resources.ContactNameY00_0F ?? "",
        Resources.ContactNameY00_0F ?? "",
        Resources.ContactNameY00_0F ?? "",
        Resources.ContactNameY00_0F ?? "",
        Resources.ContactNameY00_0F ?? "",
        Resources.ContactNameY00_0F ?? "",
        Resources.ContactNameY00_0F ?? "",
        Resources.ContactNameY10 ?? "",
        Resources.ContactNameY11 ?? "",
        Resources.ContactNameY12 ?? "",
        Resources.ContactNameY13 ?? "",
        Resources.ContactNameY14 ?? "",
        Resources.ContactNameY15 ?? "",
        Resources.ContactNameY16 ?? "",
        Resources.ContactNameY17 ?? "",
        Resources.ContactNameY18 ?? "",
        Resources.ContactNameY19 ?? "",
        Resources.ContactNameY1A ?? "",
        Resources.ContactNameY1B ?? "",
        Resources.ContactNameY1C ?? "",
        Resources.ContactNameY1D ?? "",
        Resources.ContactNameY1E ?? "",
        Resources.ContactNameY1F ?? "",
        Resources.ContactNameY20 ?? "",
        Resources.ContactNameY21 ?? "",
        Resources.ContactNameY22 ?? "",
        Resources.ContactNameY23 ?? "",
        Resources.ContactNameY24 ?? "",
        Resources.ContactNameY25 ?? "",
        Resources.ContactNameY26 ?? "",
        Resources.ContactNameY27 ?? "",
        Resources.ContactNameY28 ?? "",
        Resources.ContactNameY29 ?? "",
        Resources.ContactNameY2A ?? "",
        Resources.ContactNameY2B ?? "",
        Resources.ContactNameY2C ?? "",
        Resources.ContactNameY2D ?? "",
        Resources.ContactNameY2E ?? "",
        Resources.ContactNameY2F ?? "",
        Resources.ContactNameY30 ?? "",
        Resources.ContactNameY31 ?? "",
        Resources.ContactNameY32 ?? "",
        Resources.ContactNameY33 ?? "",
        Resources.ContactNameY34 ?? "",
        Resources.ContactNameY35 ?? "",
        Resources.ContactNameY36 ?? "",
        Resources.ContactNameY37 ?? "",
        Resources.ContactNameY38 ?? "",
        Resources.ContactNameY39 ?? "",
        Resources.ContactNameY3A ?? "",
        Resources.ContactNameY3B ?? "",
        Resources.ContactNameY3C ?? "",
        Resources.ContactNameY3D ?? "",
        Resources.ContactNameY3E ?? "",
        Resources.ContactNameY3F ?? "",
        Resources.ContactNameY40 ?? "",
        Resources.ContactNameY41 ?? "",
        Resources.ContactNameY42 ?? "",
        Resources.ContactNameY43 ?? "",
        Resources.ContactNameY44 ?? "",
        Resources.ContactNameY45 ?? "",
        Resources.ContactNameY46 ?? "",
        Resources.ContactNameY47 ?? "",
        Resources.ContactNameY48 ?? "",
        Resources.ContactNameY49 ?? "",
        Resources.ContactNameY4A ?? "",
        Resources.ContactNameY4B ?? "",
        Resources.ContactNameY4C ?? "",
        Resources.ContactNameY4D ?? "",
        Resources.ContactNameY4E ?? "",
        Resources.ContactNameY4F ?? "",
        Resources.ContactNameY50 ?? "",
        Resources.ContactNameY51 ?? "",
        Resources.ContactNameY52 ?? "",
        Resources.ContactNameY53 ?? "",
        Resources.ContactNameY54 ?? "",
        Resources.ContactNameY55 ?? "",
        Resources.ContactNameY56 ?? "",
        Resources.ContactNameY57 ?? "",
        Resources.ContactNameY58 ?? "",
        Resources.ContactNameY59 ?? "",
        Resources.ContactNameY5A ?? "",
        Resources.ContactNameY5B ?? "",
        Resources.ContactNameY5C ?? "",
        Resources.ContactNameY5D ?? "",
        Resources.ContactNameY5E ?? "",
        Resources.ContactNameY5F ?? ""
    };

    public JxcController()
    {
        // Loads the log command and functional restriction tables that GetLogCommandType and the
        // controller name lookups search.
        functionalFile = FunctionalFile.ReadFile();
    }

    #region プロパティー

    public void ClearStepComments()
    {
        // Refills all 64 slots with empty strings, so comments read back afterwards are never
        // null.
        stepComments = new List<string>(Enumerable.Repeat(string.Empty, StepMax));
    }

    public string GetStepComment(uint stepNo)
    {
        // Out-of-range step numbers read as empty instead of throwing.
        if (stepNo >= StepMax)
        {
            return string.Empty;
        }

        return stepComments[(int)stepNo];
    }

    public void SetStepComment(uint stepNo, string comment)
    {
        // Writes to step numbers of 64 or more are ignored without any error.
        if (stepNo < StepMax)
        {
            stepComments[(int)stepNo] = comment;
        }
    }

    public LogCommandTypes GetLogCommandType()
    {
        // Entries are checked in file order, and the first whose condition text is judged Required
        // decides the type. If none match, the result falls back to CommandType0.
        foreach (var i in functionalFile.LogCommands)
        {
            if (JudgeRequired(null, i.RequiredText) == Calveto.Required.RequiredTypes.Required)
            {
                return (LogCommandTypes)i.LogCommandType;
            }
        }

        return LogCommandTypes.CommandType0;
    }

    /// <summary>
    /// Re-reads EEPROM on every access; nothing is cached.
    /// </summary>
    public override string Name => ReadModelName();

    private string ReadModelName()
    {
        var nameReadData = Eeprom!.Read(14, 8);
        // Eight words come back as 16 bytes of ASCII with NUL padding removed. Any other byte
        // count yields an empty name.
        return nameReadData.Count == 16 ? Encoding.ASCII.GetString([.. nameReadData]).Replace("\0", "") : "";
    }

    public int BcwType => ReadBcwType();

    private int ReadBcwType()
    {
        var data = Eeprom!.Read(238, 1);
        // Combines the two bytes high byte first, e.g. 0x01 and 0x2C give 0x012C = 300. A short
        // read gives -1.
        return data.Count == 2 ? (data[1] & 0xff) | ((data[0] & 0xff) << 8) : -1;
    }

    /// <summary>
    /// Lists every controller name from the restriction table once, whatever the current BCW type.
    /// </summary>
    public List<string> BlankControllerNames =>
        functionalFile.FunctionalRestrictions.Select(i => i.ControllerName).Distinct().ToList();

    public string BlankControllerName => ReadBlankControllerName();

    private string ReadBlankControllerName()
    {
        var result = "JXC*";
        var bcwType = BcwType;
        foreach (var i in functionalFile.FunctionalRestrictions)
        {
            // The first entry whose BCW type matches and whose version range contains the
            // controller version, with both ends inclusive, wins. If none match, the name stays
            // the JXC* default.
            if (i.BkcType == bcwType && i.SoftwareVersion.Min <= Status.ControllerVersion &&
                Status.ControllerVersion <= i.SoftwareVersion.Max)
            {
                result = i.ControllerName;
                break;
            }
        }

        return result;
    }

    public string BackupControllerName => ReadBackupControllerName();

    private string ReadBackupControllerName()
    {
        // Uses the same matching rule as ReadBlankControllerName, but takes the backup name and
        // falls back to Unknown.
        var result = "Unknown";
        var bcwType = BcwType;
        foreach (var i in functionalFile.FunctionalRestrictions)
        {
            if (i.BkcType == bcwType && i.SoftwareVersion.Min <= Status.ControllerVersion &&
                Status.ControllerVersion <= i.SoftwareVersion.Max)
            {
                result = i.BackupControllerName;
                break;
            }
        }

        return result;
    }

    public ushort ReadFrameSilence()
    {
        var frameSilence = Eeprom!.Read(82, 1);
        // Uses only the low byte of word 82. A short read gives 1.
        return frameSilence.Count == 2 ? (ushort)frameSilence[1] : (ushort)1;
    }

    public ushort ReadFrameDelay()
    {
        var frameDelay = Eeprom!.Read(83, 1);
        // Uses the whole of word 83, high byte first. A short read gives 5.
        return frameDelay.Count == 2 ? (ushort)((frameDelay[1] & 0xff) | ((frameDelay[0] & 0xff) << 8)) : (ushort)5;
    }

    public string ReadControllerType()
    {
        var data = Eeprom!.Read(142, 2);
        if (data.Count != 4)
        {
            return string.Empty;
        }

        // The low nibble of the high byte of word 142 selects the family. For family 1 the low
        // byte picks the variant. Families 4 to 6 pass the low byte of word 143 as the network id,
        // e.g. bytes 04 xx xx 05 give "JXCE1".
        return (data[0] & 0xF) switch
        {
            0x01 => data[1] switch
            {
                0x01 => "LECP6",
                0x04 => "LECPA",
                0x05 => "---",
                _ => "LECP"
            },
            0x02 => "LECA",
            0x03 => "LECS",
            0x04 => SetNetworkModelName("JXC*1", data[3]),
            0x05 => SetNetworkModelName("JXC*H", data[3]),
            0x06 => SetNetworkModelName("JXC*F", data[3]),
            _ => string.Empty
        };
    }

    public string GetProductMode()
    {
        // When this low byte is 4, the pulse-type case that IsEepPulseType reports, the mode word
        // is not consulted and the result is empty.
        var data = Eeprom!.Read(142, 1)![1];
        if (data == 4)
        {
            return string.Empty;
        }

        // Only the three listed values of word 0x9011 produce a name. Every other value gives an
        // empty string.
        var emtrAspReg = Eeprom!.ReadWord(0x9011);
        return emtrAspReg switch
        {
            0x18 => "JXC51/61",
            0x1451 => "JXC51/61(Mode: " + Resources.ModeLecp1Name + ")",
            0x1452 => "JXC51/61(Mode: " + Resources.ModeLecp2Name + ")",
            _ => string.Empty
        };
    }

    private string SetNetworkModelName(string controllerType, int networkId)
    {
        // An id that is not listed leaves the * in place, e.g. JXC*H with id 0x01 stays "JXC*H".
        var networkType = "*";

        switch (networkId)
        {
            case 0x02:
                networkType = "5"; //CC-Link2
                break;
            case 0x03:
                networkType = "6"; //CC-Link1
                break;
            case 0x04:
                networkType = "9"; //DeviceNet
                break;
            case 0x05:
                networkType = "E"; //EtherNet/IP
                break;
            case 0x06:
                networkType = "P"; //PROFIBUS DP
                break;
            case 0x07:
                networkType = "D"; //D-sub
                break;
            case 0x08:
                networkType = "L"; //EtherCAT
                break;
            case 0x09:
                networkType = "M"; //PROFINET
                break;
        }

        return controllerType.Replace("*", networkType);
    }

    #endregion

    #region 機能
    public override bool IsAlarm
    {
        get
        {
            // The alarm state is input bit 0x4F.
            return IOData!.ReadInData(0x4f, 1)[0];
        }
    }

    public List<bool> GetOutDatas(uint bAddress, uint bLength)
    {
        // Yields null instead of throwing when IOData is null.
        return IOData?.ReadOutData(bAddress, bLength);
    }

    #endregion

    #region 陥入フォームで使用する

    public List<bool> GetInDatas(uint bAddress, uint bLength)
    {
        return IOData?.ReadInData(bAddress, bLength);
    }

    public List<string> GetOutStr(uint bAddress, uint bLength)
    {
        // The address and length index the name tables directly. List.GetRange throws if the range
        // runs past the 96 output or 128 input names.
        return strYContactNames.GetRange((int)bAddress, (int)bLength);
    }

    public List<string> GetInStr(uint bAddress, uint bLength)
    {
        return strXContactNames.GetRange((int)bAddress, (int)bLength);
    }

    public List<string> InputStr
    {
        get
        {
            // The low byte of word 0 selects a 32-word block, e.g. a value of 2 puts the codes at
            // word 0x100 + 32.
            var portOffset = (uint)((Eeprom!.Read(0, 1)[1] - 1) * 32);
            // Clamping here keeps the label count in step with InputDatas, which applies the same
            // cap.
            var ioSize = Eeprom!.Read(148, 1)![1];
            if (ioSize > maxIoSize)
            {
                ioSize = (byte)maxIoSize;
            }

            var result = new List<string>(ioSize); // 最大32個
            // Each word holds two codes, so the word count is rounded up and the extra byte
            // trimmed off, e.g. 5 signals read 3 words (6 bytes) and keep 5.
            var buf = Eeprom!.Read(0x100 + portOffset, (ioSize + 1u) >> 1).GetRange(0, (int)ioSize);
            var num = 0;
            foreach (var u in buf)
            {
                // A negative code marks the signal with a trailing *, and its absolute value picks
                // the name, e.g. 0xFE is -2, which gives "HOLD*".
                var signedCode = (sbyte)u;
                if (Math.Abs(signedCode) < inName.Count)
                {
                    var sign = signedCode < 0 ? "*" : string.Empty;
                    result.Add(string.Format(inName[Math.Abs(signedCode)], num) + sign);
                    // The counter only advances on numbered names, so codes 01, 02, 01 give IN0,
                    // HOLD, IN1.
                    num += Convert.ToInt32(inName[Math.Abs(signedCode)].Contains("{0}"));
                }
                else
                {
                    // An unknown code still adds an entry, so each label stays at the index of its
                    // signal.
                    result.Add("");
                }
            }

            return result;
        }
    }

    public List<bool> InputDatas
    {
        get
        {
            // Uses the same word and cap as InputStr so each state pairs with the label at the
            // same index.
            var ioSize = Eeprom!.Read(148, 1)![1];
            if (ioSize > maxIoSize)
            {
                ioSize = (byte)maxIoSize;
            }

            return GetInDatas(0, ioSize);
        }
    }

    public List<string> OutputStr
    {
        get
        {
            // Same decoding as InputStr, but for outputs. The count comes from word 149 and the
            // codes start at word 0x108 within the selected block.
            var portOffset = (uint)((Eeprom!.Read(0, 1)[1] - 1) * 32);
            var ioSize = Eeprom!.Read(149, 1)![1];
            if (ioSize > maxIoSize)
            {
                ioSize = (byte)maxIoSize;
            }

            var result = new List<string>(ioSize); // 最大32個
            var buf = Eeprom!.Read(0x108 + portOffset, (ioSize + 1u) >> 1).GetRange(0, (int)ioSize);
            var num = 0;
            foreach (var u in buf)
            {
                var signedCode = (sbyte)u;
                if (Math.Abs(signedCode) < outName.Count)
                {
                    var sign = signedCode < 0 ? "*" : string.Empty;
                    result.Add(string.Format(outName[Math.Abs(signedCode)], num) + sign);
                    num += Convert.ToInt32(outName[Math.Abs(signedCode)].Contains("{0}"));
                }
                else
                {
                    // An unknown code still adds an empty entry, so each label stays at the index
                    // of its signal.
                    result.Add("");
                }
            }

            return result;
        }
    }

    public List<bool> OutputDatas
    {
        get
        {
            // Uses the same word and cap as OutputStr so each state pairs with the label at the
            // same index.
            var ioSize = Eeprom!.Read(149, 1)![1];
            if (ioSize > maxIoSize)
            {
                ioSize = (byte)maxIoSize;
            }

            return GetOutDatas(0, ioSize);
        }
    }

    #endregion
}
