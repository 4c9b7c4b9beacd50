namespace WelroNix
{
    /// <summary>
    /// Text tests of the bindable column.
    /// </summary>
    public static class nxUnicode
    {
        /// <summary>
        /// Whether value is the marker text: a string equal to it.
        /// </summary>
        public static bool IsOfType(object value, string marker)
        {
            string text = value as string;
            return text != null && marker != null && text == marker;
        }
    }
}
