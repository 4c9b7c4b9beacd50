namespace WelroNix
{
    /// <summary>
    /// A column that shows an image beside its text.
    /// </summary>
    public interface InxImageColumn
    {
        nxShowImage ShowImage { get; }
    }
}
