/*
 * A type converter that lets the property grid expand an nxLineStyle into its own sub-properties.
 * Both answers come from delegates obtained through Module.Invoke.Invoke and called with this
 * converter.
 */
using System;
using System.ComponentModel;

namespace WelroNix.NextCollection
{
    public class nxLineStyleTypeConverter : TypeConverter
    {

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            try
            {
                // The grid asks this first and calls GetProperties only when it returns true.
                return( (nxLineStyleTypeConverter.GetPropertiesSupportedInvoker)Module.Invoke.Invoke(76))(this, context) ;
            }
            catch
            {
                throw ;
            }
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            try
            {
                // value is the object being shown in the grid, and attributes filters which of its
                // properties are returned.
                return( (nxLineStyleTypeConverter.GetPropertiesInvoker)Module.Invoke.Invoke(77))(this, context, value, attributes) ;
            }
            catch
            {
                throw ;
            }
        }
        private delegate PropertyDescriptorCollection GetPropertiesInvoker(nxLineStyleTypeConverter p0, ITypeDescriptorContext context, object value, Attribute[] attributes) ;
        
        private delegate bool GetPropertiesSupportedInvoker(nxLineStyleTypeConverter p0, ITypeDescriptorContext context) ;
    }
}
