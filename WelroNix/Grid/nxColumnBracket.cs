namespace WelroNix
{
    /// <summary>
    /// The sides of a column header that the painters mark with a bracket.
    /// </summary>
    public enum nxColumnBracket
    {
        None,
        Left,
        Right,
        Both
    }
}
