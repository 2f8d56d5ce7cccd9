namespace Mac
{
    /// <summary>
    /// Addresses of the controller's signals and command registers (bit addresses for signals,
    /// word addresses for registers).
    /// </summary>
    public static class DevReg
    {
        /// <summary>Coils written by the program.</summary>
        public static class SignalOut
        {
            public const byte READY = 0x19;             // SVON
            public const byte TARGET_MOVE_REQ = 0x1A;   // DRIVE
            public const byte ORIGIN_REQ = 0x1C;        // SETUP
            public const byte TEACHING_REQ = 0x30;      // serial (PC) control enable
            public const byte RESET_REQ = 0x45;         // stop / alarm reset
        }

        /// <summary>Inputs read from the controller.</summary>
        public static class SignalIn
        {
            public const byte ORIGIN_DONE = 0x4A;       // SETON
            public const byte INPOS = 0x4B;             // INP
        }

        /// <summary>The motion command block.</summary>
        public static class ExtendCommand
        {
            public const uint LINE_COMMAND_ALLOC_REG = 0x9100;
            public const uint LINE_COMMAND_REG = 0x9102;
            public const uint RANGES_DEPTH = 16;
        }
    }

    /// <summary>Word addresses in the controller's parameter memory.</summary>
    public static class EepRom
    {
        public static class Parameter
        {
            public const uint PCMD0030 = 0x0030;        // jog speed
            public const uint PCMD0031 = 0x0031;        // jog acceleration
            public const uint PCMD0032 = 0x0032;        // jog deceleration
            public const uint PCMD0033 = 0x0033;        // jog force
            public const uint PCMD0034 = 0x0034;        // inching distance (2 words)
            public const uint PCMD004E = 0x004E;        // minimum speed
        }
    }
}
