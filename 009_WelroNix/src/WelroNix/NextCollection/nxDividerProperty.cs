using System;
using System.Drawing.Design;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Reflection;

namespace WelroNix.NextCollection
{
    /// <summary>
    /// Lets the property grid expand an nxLineStyle into Color and Width sub-properties.
    /// </summary>
    public class nxLineStyleTypeConverter : TypeConverter
    {
        #region Public Methods (2) 

        /// <summary>
        /// Overriden method from the TypeConverter class</summary>
        /// <param name="context">Wether this type suports properties</param>
        /// <returns>True if this type converter defines a property user interface through the
        /// GetProperties method</returns>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // Returning true makes the grid show an expand box and ask GetProperties for the
            // children.
            return true;
        }
        /// <summary>
        /// Overriden method from the TypeConverter class. Collects the properties of the nxLineStyle
        /// so that they are shown as sub properties. The value passed to this function is not used.
        /// </summary>
        /// <param name="context">The context</param>
        /// <param name="value">The object from which we are supposed to retrieved the properties</param>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            //first get all the properties of the nxLineStyle
            PropertyDescriptorCollection defproperties = TypeDescriptor.GetProperties(typeof(nxLineStyle), attributes);
            //we will be passing our properties, in our collection
            PropertyDescriptor[] properties = new PropertyDescriptor[defproperties.Count];
            // The array is sized from defproperties.Count and every item is stored, so i never
            // passes its end.
            int i = 0;
            foreach (PropertyDescriptor item in defproperties)
            {
                // Every case falls through to default, so all properties of nxLineStyle are copied
                // in their original order.
                switch (item.Name)
                {
                    case "Color":
                    case "Width":
                    default:
                        properties[i] = item;
                        break;
                }
                i++;
            }
            PropertyDescriptorCollection collection = new PropertyDescriptorCollection(properties);

            return collection;
        }

        #endregion Public Methods 
    }
    /// <summary>
    /// Describes the color and the width of a line</summary>
    [TypeConverter(typeof(nxLineStyleTypeConverter))]
    public class nxLineStyle
    {
        #region Fields (2) 

        /// <summary>
        /// A new style draws a black line one pixel wide.
        /// </summary>
        private System.Drawing.Color _Color = System.Drawing.Color.Black;
        /// <summary>
        /// This must stay equal to the DefaultValue(1) on Width, or the designer will serialize the
        /// default as a change.
        /// </summary>
        private int _Width = 1;

        #endregion Fields 

        #region Events (1) 

        /// <summary>
        /// Raised after every Color or Width assignment, even when the new value equals the old
        /// one.
        /// </summary>
        public event System.EventHandler Change;

        #endregion Events 

        #region Public Properties (2) 

        /// <summary>
        /// Returns/Sets the color of the line</summary>
        public System.Drawing.Color Color
        {
            get { return _Color; }
            set
            {
                _Color = value;
                OnChange();
            }
        }
        /// <summary>
        /// Returns/Sets the width of the line</summary>

        [DefaultValue(1)]
        public int Width
        {
            get { return _Width; }
            set
            {
                _Width = value;
                OnChange();
            }
        }

        #endregion Public Properties 

        #region Protected Methods (1) 

        /// <summary>
        /// Raises the change event when the user changes a property</summary>
        protected void OnChange()
        {
            // Change is null while nothing is subscribed, and this check keeps OnChange from
            // throwing then.
            if (Change != null)
                Change(this, EventArgs.Empty);
        }

        #endregion Protected Methods 
    }
}
