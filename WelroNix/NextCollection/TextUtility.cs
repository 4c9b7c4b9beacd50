using System.Globalization;

namespace WelroNix.NextCollection
{
    /// <summary>
    /// Text helpers for the NextCollection controls.
    /// </summary>
    public static class TextUtility
    {
        /// <summary>
        /// Upper-cases the first letter of each word, following the current culture: "read more"
        /// becomes "Read More". Words written wholly in capitals stay as they are.
        /// </summary>
        public static string ToCapwords(string s)
        {
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(s);
        }
    }
}
