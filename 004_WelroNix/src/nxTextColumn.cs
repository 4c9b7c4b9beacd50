/*
 * A column of text values that adds a fixed prefix and suffix to displayed text and supports a
 * wildcard filter with option flags and a multi-line setting. The factory methods create its text
 * view and in-place editor. All five settings are written as XML attributes and read back under
 * the same names.
 */
using System;
using System.ComponentModel;

namespace WelroNix {
  [Description("Text Column")]
  public class nxTextColumn : nxUserColumn {
    private   bool FMultiLine;
    private   string FFilter = "";
    private   nxStringFilterOptions FFilterOptions = (nxStringFilterOptions)(0);
    private   string FTextAfter = "";
    private   string FTextBefore = "";

    public nxTextColumn()
      :base()
    {
      this.EmptyValue = string.Empty;

      this.FDefaultValue = string.Empty;
    }

    public nxTextColumn(string headerText)
      :this()
    {
      this.Header.Text = headerText;
    }

    [Category("Filtering")]
    [DefaultValue("")]
    public string Filter {
      get { return FFilter; }
      set { FFilter = value; }
    }

    [TypeConverter(typeof(WelroNix.NorsaLia.nxFlagsEnumTypeConverter))]
    [Category("Filtering")]
    [DefaultValue(0)]
    public nxStringFilterOptions FilterOptions {
      get { return FFilterOptions; }
      set { FFilterOptions = value; }
    }

    [DefaultValue(false)]
    [Category("Specific")]
    [Description("Enable multi-line text in cells")]
    public bool MultiLine {
      get { return FMultiLine; }
      set { FMultiLine = value; }
    }

    [DefaultValue("")]
    public string TextAfter {
      get { return FTextAfter; }
      set { FTextAfter = value; }
    }

    [DefaultValue("")]
    public string TextBefore {
      get { return FTextBefore; }
      set { FTextBefore = value; }
    }

    public override InxInplaceEdit CreateInplaceEdit() {
      return new nxTextInplaceEdit(this);
    }

    public override InxColumnView CreateView() {
      return new nxTextColumnView();    
    }

    /// <summary>
    /// Null and DBNull show as empty with no prefix or suffix; otherwise, with TextBefore "$" and
    /// TextAfter " USD", the value 5 shows as "$5 USD".
    /// </summary>
    public override string GetDisplayText(object value) {
      if (value == null || value == System.DBNull.Value)
        return string.Empty;
      return FTextBefore + value.ToString() + FTextAfter;
    }

    /// <summary>
    /// A null or empty filter matches every value; otherwise the value's text, or "" for null, is
    /// compared by nxStringUtils.Like, with the Contains and Caption bits of FilterOptions passed
    /// as two separate flags.
    /// </summary>
    public override bool IsMatchFilter(object value) {
      string filter = Filter;
      if (filter == null || filter == string.Empty)
        return true;
      return NorsaLia.nxStringUtils.Like(value == null ? "" : value.ToString(), filter, 
        ((FFilterOptions & nxStringFilterOptions.Contains) != 0), 
        ((FFilterOptions & nxStringFilterOptions.Caption) != 0));
    }

    /// <summary>
    /// Each attribute must be present: GetAttribute returns null for a missing one, Enum.Parse and
    /// bool.Parse throw on null, and the string fields simply become null.
    /// </summary>
    public override void ReadXmlAsAttribute(System.Xml.XmlReader reader) {
      base.ReadXmlAsAttribute(reader);
      this.FFilter = reader.GetAttribute("Filter");
      this.FFilterOptions = (nxStringFilterOptions)(Enum.Parse(typeof(nxStringFilterOptions), reader.GetAttribute("FilterOptions")));
      this.FMultiLine = bool.Parse(reader.GetAttribute("MultiLine"));
      this.FTextAfter = reader.GetAttribute("TextAfter");
      this.FTextBefore = reader.GetAttribute("TextBefore");
    }

    public override void ReadXmlAsElement(System.Xml.XmlReader reader) {
      base.ReadXmlAsElement(reader);
    }

    public override void WriteXmlAsAttribute(System.Xml.XmlWriter writer) {
      base.WriteXmlAsAttribute(writer);
      writer.WriteAttributeString("Filter", this.FFilter);
      // Written as the enum's ToString text, which Enum.Parse in ReadXmlAsAttribute accepts when
      // reading it back.
      writer.WriteAttributeString("FilterOptions", this.FFilterOptions.ToString());
      writer.WriteAttributeString("MultiLine", this.FMultiLine.ToString());
      writer.WriteAttributeString("TextAfter", this.FTextAfter);
      writer.WriteAttributeString("TextBefore", this.FTextBefore);
    }

    public override void WriteXmlAsElement(System.Xml.XmlWriter writer) {
      base.WriteXmlAsElement(writer);
   }

  }

}
