// Stands in for the electric-actuator controller at the far end of the serial line (Modbus RTU
// slave). socat makes the serial device and joins it to this program:
//     socat pty,raw,echo=0,link=out/COM1 EXEC:"mono out/stubs/ControllerSimulator.exe [image]"
// Request frames arrive on stdin and each reply leaves on stdout in one write, so the baud rate
// the program sets on its side does not matter. A frame ends where its own length says (from the
// function code; FC0F/FC10 carry a byte count; the raw 7E "LOGDATA"/"LOGE" frames by their text);
// a pause of more than GapMs inside a frame, or an unknown function code, drops the bytes up to
// the next pause. Frames for another slave id or with a bad CRC get no answer.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace ControllerSimulator
{
    internal static class Program
    {
        private const int GapMs = 20;

        private static readonly BlockingCollection<byte> received = new BlockingCollection<byte>();

        private static int Main(string[] args)
        {
            var imagePath = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "image.txt");
            var controller = new Controller(File.ReadAllLines(imagePath));
            var output = Console.OpenStandardOutput();
            new Thread(ReadInput) { IsBackground = true }.Start();

            var frame = new List<byte>();
            while (true)
            {
                frame.Clear();
                frame.Add(received.Take());
                int length;
                while ((length = FrameLength(frame)) < 0 || frame.Count < length)
                {
                    if (length == 0 || !received.TryTake(out var b, GapMs))
                    {
                        break;
                    }
                    frame.Add(b);
                }
                if (length <= 0 || frame.Count < length)
                {
                    // Incomplete or unknown: skip everything up to the next pause.
                    while (received.TryTake(out _, GapMs))
                    {
                    }
                    continue;
                }
                var reply = controller.Answer(frame.ToArray());
                if (reply != null)
                {
                    output.Write(reply, 0, reply.Length);
                    output.Flush();
                }
            }
        }

        /// <summary>Whole frame length, -1 while more bytes are needed to tell, 0 for an unknown frame.</summary>
        private static int FrameLength(List<byte> frame)
        {
            if (frame.Count < 2)
            {
                return -1;
            }
            switch (frame[1])
            {
                case 0x01:
                case 0x02:
                case 0x03:
                case 0x05:
                case 0x08:
                    return 8;
                case 0x0F:
                case 0x10:
                    return frame.Count < 7 ? -1 : 9 + frame[6];
                case 0x7E:
                    return frame.Count < 6 ? -1 : frame[5] == 'D' ? 11 : frame[5] == 'E' ? 8 : 0;
                default:
                    return 0;
            }
        }

        private static void ReadInput()
        {
            var input = Console.OpenStandardInput();
            var buffer = new byte[4096];
            int count;
            while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                for (var i = 0; i < count; i++)
                {
                    received.Add(buffer[i]);
                }
            }
            // The line is gone (socat ended).
            Environment.Exit(0);
        }
    }
}
