namespace WelroNix
{
    /// <summary>
    /// The part of a cell a view asks the grid to repaint.
    /// </summary>
    public enum RefreshCell
    {
        /// <summary>The area of the cell that takes mouse and keys (InteractiveRectangle).</summary>
        InteractiveArea
    }
}
