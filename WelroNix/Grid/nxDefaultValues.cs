using System.ComponentModel;

namespace WelroNix
{
    /// <summary>
    /// Gives a property the value named by its DefaultValue attribute.
    /// </summary>
    public static class nxDefaultValues
    {
        /// <summary>
        /// Sets the property only when it is writable, has a DefaultValue attribute and differs from
        /// that value, so constructors can line their fields up with the declared defaults.
        /// </summary>
        public static void UpdateDefaultValue(object component, string propertyName)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(component)[propertyName];
            if (property == null || property.IsReadOnly)
                return;
            DefaultValueAttribute attribute = (DefaultValueAttribute)property.Attributes[typeof(DefaultValueAttribute)];
            if (attribute == null || object.Equals(property.GetValue(component), attribute.Value))
                return;
            property.SetValue(component, attribute.Value);
        }
    }
}
