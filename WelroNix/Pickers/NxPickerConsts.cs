namespace WelroNix
{
    /// <summary>
    /// Sizes shared by the list pickers.
    /// </summary>
    public static class NxPickerConsts
    {
        /// <summary>
        /// The fewest and the most rows a list drop-down may show.
        /// </summary>
        public const int MinPickerDropDown = 1;
        public const int MaxPickerDropDown = 50;

        /// <summary>
        /// Height of a list drop-down: eight rows of 17 pixels and its border.
        /// </summary>
        public const int ListPickerControlHeight = 8 * 17 + 2;
    }
}
