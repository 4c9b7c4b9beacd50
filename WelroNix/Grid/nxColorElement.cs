namespace WelroNix
{
    /// <summary>
    /// The state of an element whose colour is read from the colour scheme.
    /// </summary>
    public enum nxColorElement
    {
        Normal
    }
}
