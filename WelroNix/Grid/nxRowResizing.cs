namespace WelroNix
{
    /// <summary>
    /// Whether a row may be resized by dragging: Default follows the view's RowResizing.
    /// </summary>
    public enum nxRowResizing
    {
        Default,
        Enable,
        Disable
    }
}
