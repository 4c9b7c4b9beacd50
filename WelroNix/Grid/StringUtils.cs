using System;

namespace WelroNix
{
    /// <summary>
    /// Text helpers of the text and virtual columns.
    /// </summary>
    public static class StringUtils
    {
        /// <summary>
        /// Whether text passes filter: an empty filter passes everything; otherwise the filter
        /// must be found in the text, or equal it with ExactMatch, ignoring case unless
        /// CaseSensitive is set.
        /// </summary>
        public static bool IsMatch(string text, string filter, nxStringFilterOptions options)
        {
            if (string.IsNullOrEmpty(filter))
                return true;
            StringComparison comparison = (options & nxStringFilterOptions.CaseSensitive) != 0
                ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
            if ((options & nxStringFilterOptions.ExactMatch) != 0)
                return string.Equals(text, filter, comparison);
            return text.IndexOf(filter, comparison) >= 0;
        }

        /// <summary>
        /// Replaces each line break (CR LF, CR or LF) in text with replacement.
        /// </summary>
        public static string ReplaceCR(string text, string replacement)
        {
            return text.Replace("\r\n", replacement).Replace("\r", replacement).Replace("\n", replacement);
        }
    }
}
