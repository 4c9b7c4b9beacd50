/*
 * Converts an XML attribute string to an enum value, and returns the given default when the string
 * is null or empty.
 */
namespace WelroNix.NorsaLia
{
	using System;



	public static class nxUtils
	{
		public static T XmlAttributeToEnum<T>(string value, Enum defaultValue)
		{
			return string.IsNullOrEmpty(value) ? (T) (object) defaultValue : (T) Enum.Parse(defaultValue.GetType(), value);
		}
	}
}
