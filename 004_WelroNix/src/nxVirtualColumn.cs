/*
 * A column that stores no values of its own: each cell's value is fetched on demand by raising
 * OnCellData, and the column reports itself as Virtual and creates an nxVirtualColumnView.
 */
using System.ComponentModel;

namespace WelroNix {
  [Description("Virtual Column")]
  public class nxVirtualColumn : nxTextColumn {
    public delegate object nxCellDataEvent(object sender, InxCell cell);

    public nxVirtualColumn()
      :base()
    {
    }

    public nxVirtualColumn(string header)
      :this()
    {
      this.Header.Text = header;
    }

    public override nxColumnStyle ColumnStyle {
      get { return nxColumnStyle.Virtual; }
    }

    [Browsable(false)]
    public override bool Virtual {
      get { return true; }
    }

    private nxCellDataEvent FCellData;

    [Category("WelroNix")]
    public event nxCellDataEvent OnCellData {
      add { FCellData += value; }
      remove { FCellData -= value; }
    }

    public override InxColumnView CreateView() {
      return new nxVirtualColumnView();
    }

    /// <summary>
    /// Copies the delegate to a local before the null check, so an unsubscribe between the check
    /// and the call cannot leave it null; with no handler the value is null, and with several
    /// handlers only the last one's return value is used.
    /// </summary>
    public object DoCellData(InxCell cell) {
      nxCellDataEvent handler = FCellData;
      if (handler != null)
        return handler(this, cell);
      return null;
    }

    public override object GetColumnValue(InxCell cell) {
      return DoCellData(cell);
    }

    /// <summary>
    /// Shows plain ToString text, without the TextBefore and TextAfter that the text column adds.
    /// </summary>
    public override string GetDisplayText(object value) {
      return value == null ? "" : value.ToString();
    }

    #region IO

    public override void ReadXmlAsAttribute(System.Xml.XmlReader reader) {
      base.ReadXmlAsAttribute(reader);
    }

    public override void ReadXmlAsElement(System.Xml.XmlReader reader) {
      base.ReadXmlAsElement(reader);
    }

    public override void WriteXmlAsAttribute(System.Xml.XmlWriter writer) {
      base.WriteXmlAsAttribute(writer);
    }

    public override void WriteXmlAsElement(System.Xml.XmlWriter writer) {
      base.WriteXmlAsElement(writer);
    }

    #endregion

  }

}
