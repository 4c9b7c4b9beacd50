using System;
using System.Xml;
using System.ComponentModel;
using WelroNix.Localize;

namespace WelroNix {
  [Description("NextSheet Column")]
  public class nxSheetColumn : nxTextColumn, InxSheetColumm {

    nxFormulaParser FParser = null;

    /// <summary>
    /// Default constructor
    /// </summary>
    public nxSheetColumn() {
      EmptyValue = string.Empty;
      FDefaultValue = string.Empty;
    }

    /// <summary>
    /// Conctructor
    /// </summary>
    public nxSheetColumn(string headerText)
      : this() {
      Header.Text = headerText;
    }

    public nxFormulaParser Parser {
      get { return FParser; }
    }

    [Category("Histogram")]
    [Description("Type of Data allowed for this Column.")]
    public override Type ValueType {
      // Without a parser the column reports string values.
      get {
        if (FParser != null)
          return FParser.ValueType;
        return typeof(string);
      }
    }

    public override string GetDisplayText(object value) {
      // When a parser is set and returns a token, the token's vector text replaces the TextBefore
      // and TextAfter wrapping of the base class.
      nxToken token = (FParser != null) ? FParser.ParseValue(value) : null;
      if (token != null) {
        return token.GetVectorAsStr();
      }
      return base.GetDisplayText(value);
    }

    /// <summary>
    /// The MultiLine value read by the base class is always overridden, so a sheet column is always
    /// multi-line once loaded.
    /// </summary>
    public override void ReadXmlAsAttribute(XmlReader reader) {
      base.ReadXmlAsAttribute(reader);
      MultiLine = true;
    }

    public override void ReadXmlAsElement(XmlReader reader) {
      base.ReadXmlAsElement(reader);
      MultiLine = true;
    }

    /// <summary>
    /// The base class has already written MultiLine, which the readers above set anyway.
    /// </summary>
    public override void WriteXmlAsAttribute(XmlWriter writer) {
      base.WriteXmlAsAttribute(writer);
    }

    /// <summary>
    /// The base class has already written the MultiLine element, which ReadXmlAsElement consumes.
    /// </summary>
    public override void WriteXmlAsElement(XmlWriter writer) {
      base.WriteXmlAsElement(writer);
    }
  }
}
