using System;
using System.ComponentModel;
using System.Drawing;

namespace WelroNix
{
    namespace NextCollection
    {
        /// <summary>
        /// provides some way to enable edit and view of the nxLineStyle type converter, sort of a copy of the standard font editor
        /// </summary>
        public class nxLineStyleTypeConverter : TypeConverter
        {
            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
                // Returning true lets the property grid expand a line style into its
                // sub-properties.
                return true;
            }
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                // Ignores the instance and the filter attributes and always lists every public
                // property of nxLineStyle, such as Color and Width.
                return TypeDescriptor.GetProperties(typeof(nxLineStyle));
            }
        }
        /// <summary>
        /// nxLineStyle provides a nice stand-alone encapsulation for a nice drawing tool
        /// </summary>
        [TypeConverter(typeof(nxLineStyleTypeConverter))]
        public class nxLineStyle
        {
            /// <summary>
            /// event fired when the nxLineStyle changes width or color.
            /// </summary>
            public event EventHandler Change;

            /// <summary>
            /// Gets or sets the value of the color used by the rule
            /// </summary>
            public Color Color
            {
                get { return _Color; }
                set
                {
                    // Change fires only on a real change. Assigning the current value raises
                    // nothing, so it causes no repaint.
                    if (_Color != value)
                    {
                        _Color = value;
                        OnChange();
                    }
                }
            }

            /// <summary>
            /// Default black; nxDivider relies on these defaults for a fresh style.
            /// </summary>
            private Color _Color = Color.Black;

            /// <summary>
            /// Gets or sets the width used by the rule
            /// </summary>
            [DefaultValue(1)]
            public int Width
            {
                get { return _Width; }
                set
                {
                    if (_Width != value)
                    {
                        _Width = value;
                        OnChange();
                    }
                }
            }
            /// <summary>
            /// Must stay equal to the DefaultValue(1) attribute, or the designer will serialize the
            /// default.
            /// </summary>
            private int _Width = 1;
            protected void OnChange()
            {
                // The null check covers the case of no subscribers.
                if (Change != null)
                    Change(this, new EventArgs());
            }
        }
    }
}
