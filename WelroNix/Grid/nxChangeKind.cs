namespace WelroNix
{
    /// <summary>
    /// What a change to a column's settings touches; nxUserColumn.OnChanged redraws the column
    /// for all kinds but Behavior.
    /// </summary>
    public enum nxChangeKind
    {
        All,
        Appearance,
        Behavior,
        Style,
        View
    }
}
