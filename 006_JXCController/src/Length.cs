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
    }
}
