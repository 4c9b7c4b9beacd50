/*
 * Holds a cell's padding as four separate sides and converts it to and from the Windows Forms
 * Padding struct. The type converter lets the designer's property grid expand a padding value into
 * its Left, Top, Right and Bottom properties.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelroNix {
  public class CellPaddingTypeConverter : TypeConverter {
    public override Boolean GetPropertiesSupported(ITypeDescriptorContext context) {
      // Returning true makes the property grid show the value as expandable.
      return true;
    }

    public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, Object value, Attribute[] attributes) {
      // The properties are read from the type rather than from the instance, so every padding
      // value expands to the same four rows.
      return TypeDescriptor.GetProperties(typeof(nxCellPadding));
    }
  }

  [TypeConverter(typeof(CellPaddingTypeConverter))]
  public class nxCellPadding {
    public nxCellPadding(Int32 Left, Int32 Top, Int32 Right, Int32 Bottom) {
      fLeft = Left;
      fTop = Top;
      fRight = Right;
      fBottom = Bottom;
    }

    public nxCellPadding(Int32 Value) {
      fLeft = Value;
      fTop = Value;
      fRight = Value;
      fBottom = Value;
    }

    /// <summary>
    /// The padding a cell has unless set: 2 on every side, as the DefaultValue attributes say.
    /// </summary>
    public static nxCellPadding DefaultPadding {
      get {
        // Each call builds a new instance, so changing the returned object does not change the
        // next default.
        return new nxCellPadding(2);
      }
    }

    [DefaultValue(2)]
    public Int32 Left {
      get {
        return fLeft;
      }

      set {
        fLeft = value;
      }
    }

    [DefaultValue(0)]
    public Int32 Top {
      get {
        return fTop;
      }

      set {
        fTop = value;
      }
    }

    [DefaultValue(0)]
    public Int32 Bottom {
      get {
        return fBottom;
      }

      set {
        fBottom = value;
      }
    }

    [DefaultValue(2)]
    public Int32 Right {
      get {
        return fRight;
      }

      set {
        fRight = value;
      }
    }

    public Padding ToPadding {
      get {
        return new Padding(fLeft, fTop, fRight, fBottom);
      }
    }

    public static nxCellPadding FromPadding(Padding Padding) {
      // For example, Padding(1, 2, 3, 4) gives Left 1, Top 2, Right 3 and Bottom 4, and ToPadding
      // returns the same sides.
      return new nxCellPadding(Padding.Left, Padding.Top, Padding.Right, Padding.Bottom);
    }

    private Int32 fLeft, fTop, fBottom, fRight;
  }
}
