using System.Globalization;

namespace WelroNix
{
    /// <summary>
    /// Tests on the text of numbers, as the number column's filter reads them.
    /// </summary>
    public static class StrUtils
    {
        public static bool StrIsInt(string s)
        {
            int value;
            return int.TryParse(s, NumberStyles.Integer, CultureInfo.CurrentCulture, out value);
        }

        public static bool StrIsFloat(string s)
        {
            double value;
            return double.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        }
    }
}
