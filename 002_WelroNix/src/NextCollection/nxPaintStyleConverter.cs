using System.ComponentModel;
namespace WelroNix.NextCollection
{
	public class nxPaintStyleConverter : TypeConverter
	{
		/// <summary>
		/// Returning true makes the property grid show the style's members as expandable
		/// sub-properties.
		/// </summary>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
	}
}
