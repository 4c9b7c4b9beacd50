namespace WelroNix
{
    /// <summary>
    /// The sides of a header that show the sort icon; the column's cells keep that room free.
    /// </summary>
    public enum nxSortIconPosition
    {
        None,
        Left,
        Right,
        Both
    }
}
