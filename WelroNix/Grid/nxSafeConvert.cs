using System.Globalization;

namespace WelroNix
{
    /// <summary>
    /// Reads numbers and flags from attribute text that may be missing.
    /// </summary>
    public static class nxSafeConvert
    {
        /// <summary>
        /// The number in s, or 0 when s is null or no number.
        /// </summary>
        public static int GetSafeInt32Value(this string s)
        {
            int value;
            return int.TryParse(s, NumberStyles.Integer, CultureInfo.CurrentCulture, out value) ? value : 0;
        }

        /// <summary>
        /// The flag in s ("True"/"False"), or false when s is null or no flag.
        /// </summary>
        public static bool GetSafeBooleanValue(this string s)
        {
            bool value;
            return bool.TryParse(s, out value) && value;
        }
    }
}
