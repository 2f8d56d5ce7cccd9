namespace JXCController
{
    /// <summary>
    /// Data widths. B means byte (H is the high byte of the word, L the low byte), W means word, DW
    /// means two words, an S prefix means signed, and BIT_x_y means a nibble within a word.
    /// </summary>
    public enum Length
    {
        Undef,
        BH,
        BL,
        SBH,
        SBL,
        W,
        SW,
        DW,
        SDW,
        ASCII16,
        ASCII32,
        BIT_15_12,
        BIT_11_8,
        BIT_7_4,
        BIT_3_0,

        // The same widths under the names the step data code uses (0 = high byte, 1 = low byte,
        // S = signed, N/S + H/L = upper/lower nibble of the high/low byte).
        B0 = BH,
        B1 = BL,
        S0 = SBH,
        S1 = SBL,
        W0 = W,
        W1 = SW,
        D0 = DW,
        D1 = SDW,
        NH = BIT_15_12,
        SH = BIT_11_8,
        NL = BIT_7_4,
        SL = BIT_3_0,
        C5 = ASCII16,
        C6 = ASCII32,
        Byte = BH,
        BitAddress = SBH,
        Bit = BL,
        ShortLongAddress = SBL,
        ShortLongSigned = SW,
        ShortLongUnsigned = W,
        LongtFloatSigned = SDW,
        LongtFloatUnsigned = DW,
        HiNibbleBit = BIT_15_12,
        HiNibbleBitInverted = BIT_11_8,
        LoNibbleBit = BIT_7_4,
        LoNibbleBitInverted = BIT_3_0,
    }
}
