using System;
using System.ComponentModel.Design;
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
        /// A new instance of type. With a designer host the host creates it, sited in the designed
        /// form under a name made of ownerName, the type's name and a number
        /// ("nextGrid1nxReportGridView1"); without one it is made with the type's default
        /// constructor.
        /// </summary>
        public static object CreateTypeInstance(Type type, string ownerName, IDesignerHost host)
        {
            if (host == null)
                return Activator.CreateInstance(type);
            string prefix = ownerName + type.Name;
            int number = 1;
            while (host.Container.Components[prefix + number] != null)
                number++;
            return host.CreateComponent(type, prefix + number);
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
