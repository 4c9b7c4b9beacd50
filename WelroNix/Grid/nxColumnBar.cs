namespace WelroNix
{
    /// <summary>
    /// Whether the column header shows its image bar (Off hides the header image).
    /// </summary>
    public enum nxColumnBar
    {
        Off,
        On
    }
}
