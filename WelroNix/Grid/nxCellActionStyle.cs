namespace WelroNix
{
    /// <summary>
    /// What the style painter draws as hot and pressed: nothing, the single cell or the whole row.
    /// </summary>
    public enum nxCellActionStyle
    {
        None,
        Cell,
        Row
    }
}
