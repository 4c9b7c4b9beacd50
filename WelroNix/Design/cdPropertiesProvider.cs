using System.ComponentModel;

namespace WelroNix
{
    /// <summary>
    /// Describes an object to a property grid with the object's own properties, so the grid edits
    /// the object itself through this provider.
    /// </summary>
    public class cdPropertiesProvider : CustomTypeDescriptor
    {
        public cdPropertiesProvider(object instance)
            : base(TypeDescriptor.GetProvider(instance).GetTypeDescriptor(instance))
        {
        }
    }
}
