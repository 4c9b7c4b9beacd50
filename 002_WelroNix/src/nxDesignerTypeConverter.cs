using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelroNix
{
	/// <summary>
	/// Provides a unified way of converting types of values to other types, as well as for accessing others properties and value standard values collections, and  method for creating a member of Column.Header class or a class derived from this class. 
	/// </summary>
	public class HeaderTypeConverter : TypeConverter 
	{
		/// <summary>
		///  Returns whether this object supports properties, using the specified context.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <returns><b>true</b>  if GetProperties should be called to find the 
		/// values of this object's properties. </returns>
		/// <remarks>
		/// The method is not supported.
		/// </remarks>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			// Header properties are not expanded in the property grid.
			return false;
		}
		
		/// <summary>
		///Gets a collection of properties provided by the expression builder for the specified object. You can use the context object to look up context information about the object, such as its parent object and the component container that holds the object. The returned collection of properties can have a zero length but it cannot be null.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <param name="value">The Object to get the properties for.</param>
		/// <param name="attributes">An array of type Attribute that is used as a filter.</param>
		/// <returns>A PropertyDescriptorCollection with the properties that are exposed for this data type, or null if there are no properties. </returns>
		/// <remarks>
		/// The method is not supported.
		/// </remarks>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[]  attributes )
		{
			return null;
		}
	}

	/// <summary>
	/// Provides a unified way of converting types of values to other types, as well as for accessing others properties and value standard values collections, and  method for creating a member of Column.Footer class or a class derived from this class. 
	/// </summary>
	public class FooterTypeConverter : TypeConverter 
	{
		/// <summary>
		///  Returns whether this object supports properties, using the specified context.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <returns><b>true</b>  if GetProperties should be called to find the 
		/// values of this object's properties. </returns>
		/// <remarks>
		/// This method always returns true.
		/// </remarks>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
  		
		/// <summary>
		///Gets a collection of properties provided by the expression builder for the specified object. You can use the context object to look up context information about the object, such as its parent object and the component container that holds the object. The returned collection of properties can have a zero length but it cannot be null.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <param name="value">The Object to get the properties for.</param>
		/// <param name="attributes">An array of type Attribute that is used as a filter.</param>
		/// <returns>A PropertyDescriptorCollection with the properties that are exposed for this data type, or null if there are no properties. </returns>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[]  attributes)
		{
			// value must not be null, since its runtime type is read directly.
			PropertyDescriptorCollection pd = TypeDescriptor.GetProperties(value.GetType());
			// Sort orders the listed names first, in this order; any other properties follow
			// alphabetically.
			return pd.Sort(new string[]{"DisplayMode","Alignment","Text","Glyph","MultiLine","BackColor","TransparentColor","FormulaKind","Decimals","TextBefore","TextAfter","Expression","FormulaValue"});
		}
	}


	/// <summary>
	/// Provides a unified way of converting types of values to other types, as well as for accessing others properties and value standard values collections, and  method for creating a member of Column.ColumnPart class or a class derived from this class. 
	/// </summary>
	public class ColumnPartTypeConverter : TypeConverter
	{
		/// <summary>
		///  Returns whether this object supports properties, using the specified context.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <returns><b>true</b>  if GetProperties should be called to find the 
		/// values of this object's properties. </returns>
		/// <remarks>
		/// This method always returns true.
		/// </remarks>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		
		/// <summary>
		///Gets a collection of properties for the specified object. You can use the context object to look up context information about the object, such as its parent object and the component container that holds the object. The returned collection of properties can have a zero length but it cannot be null.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <param name="value">The Object to get the properties for.</param>
		/// <param name="attributes">An array of type Attribute that is used as a filter.</param>
		/// <returns>A PropertyDescriptorCollection with the properties that are exposed for this data type, or null if there are no properties. </returns>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			PropertyDescriptorCollection pd = TypeDescriptor.GetProperties(value.GetType());
			// Common part properties come first in this order, matching the start of the footer's
			// list.
			return pd.Sort(new string[]{"DisplayMode","Alignment","Text","Glyph","MultiLine","BackColor","TransparentColor"});
		}
	}

}
