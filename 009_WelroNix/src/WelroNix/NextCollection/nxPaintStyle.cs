/*
 * Holds a colour, text decoration and text transform that controls use as a per-state paint style,
 * and lets the designer expand it in the property grid. The converter reports property support and
 * returns the object's own descriptors, so Color, TextDecoration and TextTransform show as child
 * rows.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace WelroNix.NextCollection
{
    public class nxPaintStyleConverter : TypeConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(value, attributes);
        }
    }

    [TypeConverter(typeof(nxPaintStyleConverter))]
    public class nxPaintStyle
    {
        private Color _Color;

        private nxTextDecoration _TextDecoration = nxTextDecoration.Inherit;

        private nxTextTransform _TextTransform = nxTextTransform.None;

        public Color Color
        {
            get { return _Color; }
            set { _Color = value; }
        }

        [DefaultValue(nxTextDecoration.Inherit)]
        public nxTextDecoration TextDecoration
        {
            get { return _TextDecoration; }
            set { _TextDecoration = value; }
        }

        [DefaultValue(nxTextTransform.None)]
        public nxTextTransform TextTransform
        {
            get { return _TextTransform; }
            set { _TextTransform = value; }
        }

        /// <summary>
        /// Only UpperCase changes the string, using ToUpper with the current culture; every other
        /// transform returns the input as is. A null string with UpperCase throws
        /// NullReferenceException.
        /// </summary>
        public string TransformString(string s)
        {
            if (TextTransform == nxTextTransform.UpperCase)
                return s.ToUpper();

            return s;
        }
    }
}
