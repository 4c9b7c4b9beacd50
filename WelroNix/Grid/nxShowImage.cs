namespace WelroNix
{
    /// <summary>
    /// When an image column shows its image: always, or only in the focused current cell.
    /// </summary>
    public enum nxShowImage
    {
        Always,
        Focused
    }
}
