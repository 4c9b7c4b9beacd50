/*
 * A text column that turns any value into a string for display and carries a formula parser, which
 * is saved and loaded with the column's XML. The parser is created only in ReadXmlAsAttribute, so
 * until attributes have been read it stays null and both element methods skip it.
 */
using System;
using System.ComponentModel;

namespace WelroNix {
  [Description("NextSheet Column")]
  public class nxSheetColumn : nxTextColumn, InxSheetColumm {
    private   nxFormulaParser FParser = null;
    
    public nxSheetColumn()
      :base()
    {
      this.EmptyValue = string.Empty;

      this.FDefaultValue = string.Empty;
    }

    public nxSheetColumn(string headerText)
      :this()
    {
      this.Header.Text = headerText;
    }

    public nxFormulaParser Parser {
      get { return this.FParser; }
    }

    [Description("Type of Data allowed for this Column.")]
    [Category("Histogram")]
    public override Type ValueType {
      get { return typeof(string); }
    }

    /// <summary>
    /// Unlike the base, null or DBNull still goes through the base formatting as an empty string,
    /// so with TextBefore "(" and TextAfter ")" an empty cell shows "()".
    /// </summary>
    public override string GetDisplayText(object value) {
      if (value == null || value == System.DBNull.Value)
        return base.GetDisplayText(string.Empty);
      return base.GetDisplayText(value.ToString());
    }

    public override void ReadXmlAsAttribute(System.Xml.XmlReader reader) {
      base.ReadXmlAsAttribute(reader);
      this.FParser = new WelroNix.Parser.nxFormulaParsers();
    }

    public override void ReadXmlAsElement(System.Xml.XmlReader reader) {
      base.ReadXmlAsElement(reader);
      if (this.FParser != null && this.FParser is WelroNix.Parser.nxFormulaParsers)
        (this.FParser as WelroNix.Parser.nxFormulaParsers).ReadXmlAsElement(reader);
    }

    public override void WriteXmlAsAttribute(System.Xml.XmlWriter writer) {
      base.WriteXmlAsAttribute(writer);
    }

    public override void WriteXmlAsElement(System.Xml.XmlWriter writer) {
      base.WriteXmlAsElement(writer);
      if (this.FParser != null && this.FParser is WelroNix.Parser.nxFormulaParsers)
        (this.FParser as WelroNix.Parser.nxFormulaParsers).WriteXmlAsElement(writer);
    }

  }
}
