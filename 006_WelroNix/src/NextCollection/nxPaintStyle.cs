/*
 * A text style holding a colour, a decoration and a case transform. Its converter lets the
 * property grid expand it into its own sub-properties.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.Versioning;

namespace WelroNix.NextCollection {
  [TypeConverter(typeof(nxPaintStyleConverter))]
  public class nxPaintStyle {
    // General
    private Color _Color;
    private nxTextDecoration _TextDecoration = nxTextDecoration.Inherit;
    private nxTextTransform _TextTransform = nxTextTransform.None;

    public Color Color {
      get {
        return _Color;
      }
      set {
        _Color = value;
      }
    }
    [DefaultValue(nxTextDecoration.Inherit)]
    public nxTextDecoration TextDecoration {
      get {
        return _TextDecoration;
      }
      set {
        _TextDecoration = value;
      }
    }
    [DefaultValue(nxTextTransform.None)]
    public nxTextTransform TextTransform {
      get {
        return _TextTransform;
      }
      set {
        _TextTransform = value;
      }
    }
    /// <summary>
    /// Applies the TextTransform rule to s. Uppercase turns "ab c" into "AB C" and Lowercase does
    /// the reverse, both under current-culture rules. Capitalize uses the string extension, and
    /// None or any other value returns s unchanged.
    /// </summary>
    public string TransformString(string s) {
      switch (TextTransform) {
        case nxTextTransform.Capitalize:
          return s.Capitalize();
        case nxTextTransform.Lowercase:
          return s.ToLower();
        case nxTextTransform.Uppercase:
          return s.ToUpper();
        default:
          return s;
      }
    }
  }

  public class nxPaintStyleConverter : TypeConverter {
    /// <summary>
    /// Returning true here, and handing back the value's own property descriptors, makes the grid
    /// show an expandable entry with Color, TextDecoration and TextTransform as child rows.
    /// </summary>
    public override bool GetPropertiesSupported(ITypeDescriptorContext context) {
      return true;
    }
    public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
      return TypeDescriptor.GetProperties(value);
    }
  }

}
