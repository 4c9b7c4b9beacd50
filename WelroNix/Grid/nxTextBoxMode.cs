namespace WelroNix
{
    /// <summary>
    /// What a text column's text box takes.
    /// </summary>
    public enum nxTextBoxMode
    {
        String
    }
}
