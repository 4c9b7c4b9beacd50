/*
 * Lets the property grid expand an nxPaintStyle by returning the value's own properties, filtered
 * by the given attributes.
 */
using System.ComponentModel;
namespace WelroNix.NextCollection
{
	public class nxPaintStyleConverter : TypeConverter
	{
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes)
		{
			return TypeDescriptor.GetProperties(value, attributes);
		}
	}
}
