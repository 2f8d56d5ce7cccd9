/*
 * Base for a controller on the bus. It owns the EEPROM image, a buffer image of the same size, the
 * IO bit image and the status, and exposes read and write helpers that pass straight through to
 * them. The copy helpers move one word range between the buffer and EEPROM images, which lets
 * edits be staged in the buffer and then committed. Condition texts are evaluated against this
 * slave through JudgeRequired.
 */
using System.Collections.Generic;

namespace JXCController;

public abstract class Slave
{
    public virtual uint SlaveId { get; set; }
    public virtual uint Baudrate { get; set; }
    public virtual string Name { get; }
    public virtual ushort FrameDelay { get; set; }
    public virtual ushort FrameSilence { get; set; }
    public bool IsEepInitDone { get; set; }

    public virtual bool IsAlarm { get; }

    /// <summary>
    /// Virtual so that derived controllers can change how condition texts are judged. By default
    /// the shared evaluator is called with this slave.
    /// </summary>
    public virtual Calveto.Required.RequiredTypes JudgeRequired(Datas.EepromDatas buffer, string text)
    {
        return Calveto.Required.JudgeRequired(this, buffer, text);
    }

    #region Data-R

    public virtual List<byte> ReadEeprom()
    {
        return Eeprom.Read();
    }

    public virtual List<byte> ReadEeprom(uint wAddress, uint wLength)
    {
        return Eeprom.Read(wAddress, wLength);
    }

    public virtual List<byte> ReadBufferData()
    {
        return BufferData.Read();
    }

    public virtual List<byte> ReadBufferData(uint wAddress, uint wLength)
    {
        return BufferData.Read(wAddress, wLength);
    }

    public List<bool> ReadInData(uint bAddress, uint bLength)
    {
        return IOData.ReadInData(bAddress, bLength);
    }

    public List<bool> ReadOutData(uint bAddress, uint bLength)
    {
        return IOData.ReadOutData(bAddress, bLength);
    }

    #endregion

    #region Data-W

    public bool WriteEeprom(uint wAddress, uint wLength, List<byte> data)
    {
        return Eeprom.Write(wAddress, wLength, data);
    }

    public bool WriteBufferData(uint wAddress, uint wLength, List<byte> data)
    {
        return BufferData.Write(wAddress, wLength, data);
    }

    /// <summary>
    /// Reads the range from the buffer image and writes the same range into the EEPROM image. The
    /// next method copies in the opposite direction.
    /// </summary>
    public void CopyBuffer2Eep(uint wAddress, uint wLength)
    {
        Eeprom.Write(wAddress, wLength, BufferData.Read(wAddress, wLength));
    }

    public void CopyEep2Buffer(uint wAddress, uint wLength)
    {
        BufferData.Write(wAddress, wLength, Eeprom.Read(wAddress, wLength));
    }

    /// <summary>
    /// The final flag of WriteData picks the area: false targets inputs here, and WriteOutData
    /// passes true for outputs.
    /// </summary>
    public bool WriteInData(int bAddress, bool data)
    {
        return IOData.WriteData(bAddress, data, false);
    }

    public bool WriteInDatas(int bAddress, int bLength, List<byte> data)
    {
        return IOData.WriteInDatas(bAddress, bLength, data);
    }

    public bool WriteOutData(int bAddress, bool data)
    {
        return IOData.WriteData(bAddress, data, true);
    }

    public bool WriteOutDatas(int bAddress, int bLength, List<bool> data)
    {
        return IOData.WriteOutDatas(bAddress, bLength, data);
    }

    public bool WriteOutDatas(int bAddress, int bLength, List<byte> data)
    {
        return IOData.WriteOutDatas(bAddress, bLength, data);
    }

    #endregion

    /// <summary>
    /// The EEPROM and buffer images are built with the same size, so any range copied between them
    /// fits in both.
    /// </summary>
    protected Datas.EepromDatas Eeprom = new(0x1241E);
    protected Datas.EepromDatas BufferData = new(0x1241E);

    /// <summary>
    /// The IO image is built with size 0x80, matching the 128 input names JxcController keeps.
    /// </summary>
    protected Datas.IODatas IOData = new(0x80);

    #region 状態情報

    /// <summary>
    /// Only WriteStatus replaces the contents, and ReadStatus returns this same object, so callers
    /// see later updates.
    /// </summary>
    public Status Status { get; private set; } = new();

    public void WriteStatus(List<byte> data)
    {
        Status.WriteStatus(data);
    }

    public Status ReadStatus()
    {
        return Status;
    }

    #endregion
}
