using System;
using System.ComponentModel;

namespace WelroNix
{
    /// <summary>
    /// Reads the text of an XML attribute back into a property value.
    /// </summary>
    public static class nxColumnViewXmlDecoder
    {
        /// <summary>
        /// The value text stands for in type, through the type's converter and the invariant
        /// culture, as the columns write them: "12" for an int, "Red" for a colour, "Center" for
        /// an enum value.
        /// </summary>
        public static object ReadXmlValue(string text, Type type)
        {
            if (type == typeof(string))
                return text;
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
        }
    }
}
