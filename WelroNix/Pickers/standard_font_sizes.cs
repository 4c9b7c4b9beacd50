namespace WelroNix
{
    /// <summary>
    /// The point sizes offered in the font picker's size list.
    /// </summary>
    public enum standard_font_sizes
    {
        pt8 = 8,
        pt9 = 9,
        pt10 = 10,
        pt11 = 11,
        pt12 = 12,
        pt14 = 14,
        pt16 = 16,
        pt18 = 18,
        pt20 = 20,
        pt22 = 22,
        pt24 = 24,
        pt26 = 26,
        pt28 = 28,
        pt36 = 36,
        pt48 = 48,
        pt72 = 72
    }
}
