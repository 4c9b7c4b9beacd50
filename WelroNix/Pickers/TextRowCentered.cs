namespace WelroNix
{
    /// <summary>
    /// When an nxPromptLabel centres its text row vertically.
    /// </summary>
    public enum TextRowCentered
    {
        /// <summary>
        /// The row follows Alignment.
        /// </summary>
        Never,
        /// <summary>
        /// The row is always centred, whatever the vertical part of Alignment says.
        /// </summary>
        Always
    }
}
