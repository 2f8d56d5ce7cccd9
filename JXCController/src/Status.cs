/*
 * Decodes a status block of at least 32 bytes into read-only properties: WriteStatus slices it at
 * fixed offsets and ListToInt reads each field most-significant byte first. The Inch properties
 * convert stored values on every read through ToInch.
 */
using System;
using System.Collections.Generic;

namespace JXCController
{
    public class Status
    {
        /// <summary>
        /// Длинна в миллиметрах одного дюйма
        /// </summary>
        private const float InchCoef = 25.4f;
        /// <summary>
        /// Scales data by shift, converts millimetres to inches, then rounds to a multiple of
        /// shift/10; for example, ToInch(254, 10) gives 2540/25.4 = 100, rounded to whole units.
        /// </summary>
        public static double ToInch(double data, double shift = 1)
        {
            double step = shift / 10;
            return Math.Round(data * shift / InchCoef / step) * step;
        }
        public double ToMm(double data, double shift = 1)
        {
            double step = shift / 10;
            return Math.Round(data * shift * InchCoef / step) * step;
        }
        public int CurrentPosition { get; private set; }
        /// <summary>
        /// With shift 10 the result is inches times ten, rounded to a whole number.
        /// </summary>
        public int CurrentPositionInch { get { return (int)ToInch(CurrentPosition, 10); } }
        public int CurrentSpeed { get; private set; }
        public int CurrentSpeedInch { get { return (int)ToInch(CurrentSpeed, 10); } }
        public int CurrentTorque { get; private set; }
        public int TargetPosition { get; private set; }
        public int TargetPositionInch { get { return (int)ToInch(TargetPosition, 10); } }
        public int DriveNo { get; private set; }
        public int ControllerVersion { get; private set; }
        public List<byte> ActiveAlarm { get; private set; } = new List<byte>(8);
        public int PulseInput { get; private set; }
        public void WriteStatus(List<byte> datas)
        {
            // Shorter input leaves every property unchanged.
            if (datas.Count >= 32)
            {
                CurrentPosition = ListToInt(datas, 4);
                CurrentSpeed = ListToInt(datas, 2, 4);
                CurrentTorque = ListToInt(datas, 2, 6);
                TargetPosition = ListToInt(datas, 4, 8);
                DriveNo = ListToInt(datas, 2, 12);
                // Replaces the list with the eight raw bytes at offsets 16 to 23.
                ActiveAlarm = datas.GetRange(16, 8);
                ControllerVersion = ListToInt(datas, 2, 24);
                PulseInput = ListToInt(datas, 4, 28);
            }
        }
        /// <summary>
        /// Bytes [0x01, 0x2C] give 1*256 + 44 = 300.
        /// </summary>
        private int ListToInt(List<byte> data, int bLength, int offset = 0)
        {
            int outData = 0;
            for (int i = 0; i < bLength; i++)
            {
                outData <<= 8;
                outData += data[i + offset];
            }
            return outData;
        }
    }
}
