namespace WelroNix
{
    /// <summary>
    /// The language of the hints the views show.
    /// </summary>
    public enum Localization
    {
        English
    }
}
