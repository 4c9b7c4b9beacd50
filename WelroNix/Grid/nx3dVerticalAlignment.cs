namespace WelroNix
{
    /// <summary>
    /// Where a text stands in the height of its area.
    /// </summary>
    public enum nx3dVerticalAlignment
    {
        Top,
        Center,
        Bottom
    }
}
