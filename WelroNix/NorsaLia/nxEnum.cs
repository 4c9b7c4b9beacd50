namespace WelroNix.NorsaLia
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Helpers for enumerations.
    /// </summary>
    public static class nxEnum
    {
        /// <summary>
        /// The numeric values of an enumeration in declaration order; pt8 = 8 gives 8.
        /// </summary>
        public static IEnumerable<double> GetEnumValues(Type enumType)
        {
            foreach (object value in Enum.GetValues(enumType))
            {
                yield return Convert.ToDouble(value);
            }
        }
    }
}
