using System.Globalization;

namespace WelroNix
{
    /// <summary>
    /// Number formatting shared by the edit boxes.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// The number with the given decimals in the current culture. Without trailing zeroes, 2.50
        /// with 2 decimals gives "2.5" and 3.00 gives "3".
        /// </summary>
        public static string FloatToStr(double value, int decimals, bool trailingZeroes)
        {
            if (decimals < 0)
                decimals = 0;
            if (trailingZeroes)
                return value.ToString("F" + decimals, CultureInfo.CurrentCulture);
            return value.ToString("0." + new string('#', decimals), CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The decimal separator: the current culture's when local is set, else ".".
        /// </summary>
        public static string GetDecimalSymbol(bool local)
        {
            return local ? CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator : ".";
        }
    }
}
