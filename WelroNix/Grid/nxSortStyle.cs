namespace WelroNix
{
    /// <summary>
    /// How a column header shows its sorting: not sorted, or sorted up or down.
    /// </summary>
    public enum nxSortStyle
    {
        None,
        Ascending,
        Descending
    }
}
