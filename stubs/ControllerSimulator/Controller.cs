// Stands in for the controller's memory and its one axis: registers
// 0x0000-0xFFFF (parameters, alarm tables, steps, status 0x9000-0x900F, command block 0x9100),
// coils, inputs and the log memory 0x4000-0x7FFF that the raw LOGDATA frame dumps. Positions
// are in 0.01 mm, speeds in mm/s; the axis moves at constant speed between Stroke(-) (word
// 0x0004) and Stroke(+) (word 0x0002).
//
// The initial image is a text file (image.txt beside the exe, or the path given on the command
// line). One entry per line, fields separated by blanks, addresses and words in hex, '#' starts a
// comment:
//     R <word address> <word> <word> ...      registers from that address on
//     C <bit address> <0|1> <0|1> ...         coils from that address on
//     I <bit address> <0|1> <0|1> ...         inputs from that address on
//     L <byte address> <word> <word> ...      log memory (0x4000-0x7FFF), words high byte first;
//                                             0x3FF0-0x3FFF: the header in front of a type-1 dump
// Everything not named is 0. The slave id is the high byte of register 0x0000.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace ControllerSimulator
{
    internal class Controller
    {
        private const int LogStart = 0x3FF0;

        private readonly ushort[] registers = new ushort[0x10000];
        private readonly bool[] coils = new bool[0x10000];
        private readonly bool[] inputs = new bool[0x10000];
        private readonly byte[] log = new byte[0x4010];
        private readonly object sync = new object();

        /// <summary>The legs of the running motion (target, speed); empty when the axis stands.</summary>
        private readonly Queue<KeyValuePair<int, int>> legs = new Queue<KeyValuePair<int, int>>();
        private Action motionDone;
        private int force;
        private double position;
        private readonly Stopwatch clock = Stopwatch.StartNew();
        private double lastTick;

        public Controller(IEnumerable<string> image)
        {
            foreach (var line in image)
            {
                var fields = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length < 2)
                {
                    continue;
                }
                var address = Convert.ToInt32(fields[1], 16);
                var values = fields.Skip(2).Select(i => Convert.ToInt32(i, 16)).ToList();
                for (var i = 0; i < values.Count; i++)
                {
                    switch (fields[0])
                    {
                        case "R": registers[address + i] = (ushort)values[i]; break;
                        case "C": coils[address + i] = values[i] != 0; break;
                        case "I": inputs[address + i] = values[i] != 0; break;
                        case "L":
                            log[address - LogStart + 2 * i] = (byte)(values[i] >> 8);
                            log[address - LogStart + 2 * i + 1] = (byte)values[i];
                            break;
                    }
                }
            }
            position = ReadInt(0x9000);
            new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(10);
                    lock (sync)
                    {
                        Tick();
                    }
                }
            }) { IsBackground = true }.Start();
        }

        private int SlaveId => registers[0] >> 8;

        private int StrokeMax => ReadInt(0x0002);

        private int StrokeMin => ReadInt(0x0004);

        /// <summary>The reply to one complete request frame, or null for no reply.</summary>
        public byte[] Answer(byte[] request)
        {
            var n = request.Length;
            if (request[0] != SlaveId || Crc(request, n - 2) != (request[n - 2] | request[n - 1] << 8))
            {
                return null;
            }
            var address = request[2] << 8 | request[3];
            var count = request[4] << 8 | request[5];
            var reply = new List<byte> { request[0], request[1] };
            lock (sync)
            {
                switch (request[1])
                {
                    case 0x01:
                    case 0x02:
                        var bits = request[1] == 0x01 ? coils : inputs;
                        var packed = new byte[(count + 7) / 8];
                        for (var i = 0; i < count; i++)
                        {
                            if (bits[(address + i) & 0xFFFF])
                            {
                                packed[i / 8] |= (byte)(1 << (i % 8));
                            }
                        }
                        reply.Add((byte)packed.Length);
                        reply.AddRange(packed);
                        break;
                    case 0x03:
                        reply.Add((byte)(2 * count));
                        for (var i = 0; i < count; i++)
                        {
                            var word = registers[(address + i) & 0xFFFF];
                            reply.Add((byte)(word >> 8));
                            reply.Add((byte)word);
                        }
                        break;
                    case 0x05:
                    case 0x08:
                        if (request[1] == 0x05)
                        {
                            WriteCoil(address, request[4] == 0xFF);
                        }
                        reply.AddRange(request.Skip(2).Take(4));
                        break;
                    case 0x0F:
                        for (var i = 0; i < Math.Min(count, 8 * request[6]); i++)
                        {
                            WriteCoil((address + i) & 0xFFFF, (request[7 + i / 8] >> (i % 8) & 1) != 0);
                        }
                        reply.AddRange(request.Skip(2).Take(4));
                        break;
                    case 0x10:
                        for (var i = 0; i < Math.Min(count, request[6] / 2); i++)
                        {
                            registers[(address + i) & 0xFFFF] = (ushort)(request[7 + 2 * i] << 8 | request[8 + 2 * i]);
                        }
                        if (address <= 0x9100 && 0x9100 < address + count && registers[0x9100] == 0x0100)
                        {
                            RunCommandBlock();
                        }
                        reply.AddRange(request.Skip(2).Take(4));
                        break;
                    case 0x7E:
                        // LOGDATA dumps the log memory (from controller version 200 on, log command
                        // type 1: the 16 bytes at 0x3FF0 in front and a CRC behind); LOGE (end of
                        // the log read) is acknowledged with its first six bytes.
                        if (request[5] == 'E')
                        {
                            return request.Take(6).ToArray();
                        }
                        var logCrc = Crc(log, log.Length);
                        return registers[0x900C] < 200 ? log.Skip(16).ToArray() : log.Concat(new[] { (byte)logCrc, (byte)(logCrc >> 8) }).ToArray();
                }
            }
            var crc = Crc(reply.ToArray(), reply.Count);
            reply.Add((byte)crc);
            reply.Add((byte)(crc >> 8));
            return reply.ToArray();
        }

        private static int Crc(byte[] data, int length)
        {
            var crc = 0xFFFF;
            for (var i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (var j = 0; j < 8; j++)
                {
                    crc = (crc & 1) != 0 ? crc >> 1 ^ 0xA001 : crc >> 1;
                }
            }
            return crc;
        }

        private int ReadInt(int address)
        {
            return registers[address] << 16 | registers[address + 1];
        }

        private void WriteInt(int address, int value)
        {
            registers[address] = (ushort)(value >> 16);
            registers[address + 1] = (ushort)value;
        }

        private void WriteCoil(int address, bool isOn)
        {
            var isRising = isOn && !coils[address];
            coils[address] = isOn;
            if (0x10 <= address && address <= 0x1C)
            {
                // IN0-5, HOLD, SVON, DRIVE, RESET, SETUP as the controller sees them.
                inputs[0x60 + address - 0x10] = isOn;
            }
            switch (address)
            {
                case 0x19: // SVON -> SVRE
                    inputs[0x49] = isOn;
                    break;
                case 0x30: // serial control enable -> write enable
                    inputs[0x30] = isOn;
                    break;
                case 0x1C: // SETUP: return to origin
                    if (isRising)
                    {
                        inputs[0x4A] = false;
                        Start(new[] { new KeyValuePair<int, int>(0, registers[0x0022]) }, registers[0x0033],
                            () => inputs[0x4A] = true);
                    }
                    break;
                case 0x1A: // DRIVE: run the step on coils 0x10-0x15
                    if (isRising)
                    {
                        var step = Enumerable.Range(0, 6).Sum(i => coils[0x10 + i] ? 1 << i : 0);
                        var target = StepTarget(step, (int)Math.Round(position));
                        if (target == null)
                        {
                            RaiseAlarm(1);
                            break;
                        }
                        Start(new[] { target.Value }, registers[0x0409 + 0x10 * step], () =>
                        {
                            registers[0x9006] = (ushort)step;
                            for (var i = 0; i < 6; i++)
                            {
                                inputs[0x40 + i] = (step >> i & 1) != 0;
                            }
                        });
                    }
                    break;
                case 0x1B: // RESET
                case 0x45: // alarm reset / stop
                    if (isRising)
                    {
                        Stop();
                        inputs[0x4F] = false;
                        for (var i = 0; i < 4; i++)
                        {
                            registers[0x0380 + i] = 0;
                            registers[0x9008 + i] = 0;
                        }
                    }
                    break;
                case 0x44: // clear the alarm history (tables 1-15)
                    if (isRising)
                    {
                        Array.Clear(registers, 0x0384, 0x3C);
                    }
                    break;
                case 0x23: // stroke study: run through steps 0 and 1
                    if (isRising)
                    {
                        var first = StepTarget(0, (int)Math.Round(position));
                        var second = first == null ? null : StepTarget(1, first.Value.Key);
                        if (second == null)
                        {
                            RaiseAlarm(1);
                            break;
                        }
                        Start(new[] { first.Value, second.Value }, registers[0x0409], () => inputs[0x55] = true);
                    }
                    else if (!isOn)
                    {
                        inputs[0x55] = false;
                    }
                    break;
            }
        }

        /// <summary>The move of step n from a position (target, speed), or null when the step is not valid.</summary>
        private KeyValuePair<int, int>? StepTarget(int step, int from)
        {
            var address = 0x0400 + 0x10 * step;
            var mode = registers[address] & 0xFF;
            var target = mode == 1 ? ReadInt(address + 2) : mode == 2 ? from + ReadInt(address + 2) : int.MinValue;
            if (target < StrokeMin || StrokeMax < target || registers[address + 1] == 0)
            {
                return null;
            }
            return new KeyValuePair<int, int>(target, registers[address + 1]);
        }

        /// <summary>The block at 0x9102: +0 command (2 inch, 9 jog+, 10 jog-), +1 speed, +2-3 distance, +9 force.</summary>
        private void RunCommandBlock()
        {
            var speed = registers[0x9103];
            switch (registers[0x9102])
            {
                case 2:
                    var target = (int)Math.Round(position) + ReadInt(0x9104);
                    if (target < StrokeMin || StrokeMax < target || speed == 0)
                    {
                        RaiseAlarm(1);
                        return;
                    }
                    Start(new[] { new KeyValuePair<int, int>(target, speed) }, registers[0x910B], null);
                    break;
                case 9:
                case 10:
                    var end = registers[0x9102] == 9 ? StrokeMax : StrokeMin;
                    Start(new[] { new KeyValuePair<int, int>(end, speed) }, registers[0x910B], null);
                    break;
            }
        }

        private void Start(IEnumerable<KeyValuePair<int, int>> path, int moveForce, Action done)
        {
            legs.Clear();
            foreach (var leg in path)
            {
                legs.Enqueue(leg);
            }
            motionDone = done;
            force = moveForce;
            WriteInt(0x9004, legs.Last().Key);
            inputs[0x48] = true;  // BUSY
            inputs[0x4B] = false; // INP
            lastTick = clock.Elapsed.TotalSeconds;
            UpdateStatus();
        }

        /// <summary>Stops the axis where it is; the stop position becomes the target.</summary>
        private void Stop()
        {
            legs.Clear();
            motionDone = null;
            WriteInt(0x9004, (int)Math.Round(position));
            inputs[0x48] = false;
            inputs[0x4B] = true;
            UpdateStatus();
        }

        private void Tick()
        {
            var now = clock.Elapsed.TotalSeconds;
            var elapsed = now - lastTick;
            lastTick = now;
            if (legs.Count == 0)
            {
                return;
            }
            var leg = legs.Peek();
            var distance = Math.Max(1, leg.Value) * 100.0 * elapsed;
            if (Math.Abs(leg.Key - position) > distance)
            {
                position += Math.Sign(leg.Key - position) * distance;
            }
            else
            {
                position = leg.Key;
                legs.Dequeue();
                if (legs.Count == 0)
                {
                    var done = motionDone;
                    Stop();
                    done?.Invoke();
                }
            }
            UpdateStatus();
        }

        private void UpdateStatus()
        {
            var isMoving = legs.Count > 0;
            WriteInt(0x9000, (int)Math.Round(position));
            registers[0x9002] = isMoving ? (ushort)legs.Peek().Value : (ushort)0;
            registers[0x9003] = isMoving ? (ushort)force : (ushort)0;
        }

        /// <summary>
        /// Stops the axis, sets ALARM and adds the code to the current alarms (table 0 and status
        /// 0x9008-0x900B, up to eight) and in front of the history (tables 1-15).
        /// </summary>
        private void RaiseAlarm(byte code)
        {
            Stop();
            inputs[0x4F] = true;
            AddAlarmCode(0x0380, code);
            AddAlarmCode(0x9008, code);
            for (var i = 0x03BF; i > 0x0384; i--)
            {
                registers[i] = (ushort)(registers[i] >> 8 | registers[i - 1] << 8);
            }
            registers[0x0384] = (ushort)(code << 8 | registers[0x0384] >> 8);
        }

        private void AddAlarmCode(int address, byte code)
        {
            for (var i = 0; i < 8; i++)
            {
                var word = registers[address + i / 2];
                var shift = i % 2 == 0 ? 8 : 0;
                if ((word >> shift & 0xFF) == 0)
                {
                    registers[address + i / 2] = (ushort)(word | code << shift);
                    return;
                }
            }
        }
    }
}
