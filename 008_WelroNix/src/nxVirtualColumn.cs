/*
 * Makes a text column whose cell values are not stored. GetColumnValue asks the OnCellData
 * handlers for each cell's value through DoCellData. The column reports itself as virtual and
 * paints through nxVirtualColumnView.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Windows.Forms;

namespace WelroNix {
  [Description("Virtual Column")]
  public class nxVirtualColumn : nxTextColumn {

    public nxVirtualColumn() {
    }

    /// <summary>
    /// With no explicit initializer, the base nxTextColumn() constructor still runs first.
    /// </summary>
    public nxVirtualColumn(string header) {
      Header.Text = header;
    }

    public delegate object nxCellDataEvent(object sender, InxCell cell);
    nxCellDataEvent FCellData;
    [Category("WelroNix")]
    public event nxCellDataEvent OnCellData {
      add {
        // The custom accessors keep every subscriber in one multicast delegate field.
        FCellData = ((nxCellDataEvent)System.Delegate.Combine(FCellData, value)); 
      }
      remove {
        FCellData = ((nxCellDataEvent)System.Delegate.Remove(FCellData, value)); 
      }
    }

    // Properties
    public override nxColumnStyle ColumnStyle {
      get {
        return nxColumnStyle.Virtual;
      }
    }

    [Browsable(false)]
    public override bool Virtual {
      get {
        return true;
      }
    }


    public object DoCellData(InxCell cell) {
      if (FCellData != null) {
        // When several handlers are subscribed, only the last handler's return value comes back.
        // When there are none, the result is null.
        return FCellData(this, cell);
      }
      return null; 
    }

    public override InxColumnView CreateView() {
      return new nxVirtualColumnView() { Column = this }; 
    }

    public override object GetColumnValue(InxCell cell) {
      return DoCellData(cell); 
    }


    public override string GetDisplayText(object value) {
      // Values that are not strings, including null, display as null instead of going through the
      // base text with its prefix and suffix.
      return value as string;
    }

    public override void ReadXmlAsAttribute(XmlReader reader) {
      base.ReadXmlAsAttribute(reader);
    }

    public override void ReadXmlAsElement(XmlReader reader) {
      base.ReadXmlAsElement(reader);
    }

    public override void WriteXmlAsAttribute(XmlWriter writer) {
    }

    public override void WriteXmlAsElement(XmlWriter writer) {
    }
  }
}
