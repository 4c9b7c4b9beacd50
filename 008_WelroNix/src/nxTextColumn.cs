/*
 * Defines a grid column for text values. It shows strings with an optional prefix and suffix, and
 * matches cells against a string filter. It creates an nxTextEdit for in-place editing and an
 * nxColumnView bound to itself for display. It also saves and loads its MultiLine, TextAfter and
 * TextBefore settings as XML, either as attributes or as elements, always after the base class's
 * own data.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace WelroNix {
  [Description("Text Column")]
  public class nxTextColumn : nxUserColumn {

    /// <summary>
    /// Indica se esta habilitado a entrada de textos multilinhas.
    /// </summary>
    bool FMultiLine;

    /// <summary>
    /// Default constructor
    /// </summary>
    public nxTextColumn() {
      // The empty value and the default value both start as an empty string rather than null.
      EmptyValue = string.Empty;
      FDefaultValue = string.Empty;
    }

    /// <summary>
    /// Conctructor
    /// </summary>
    public nxTextColumn(string headerText) : this() {
      // The chained this() call has already run, so the empty and default values are set before
      // the header text.
      Header.Text = headerText;
    }

    string FFilter = "";
    [Category("Filtering")]
    [DefaultValue("")]
    public string Filter {
      get { return FFilter; }
      set { FFilter = value; }
    }

    nxStringFilterOptions FFilterOptions;
    [DefaultValue(0)]
    [Category("Filtering")]
    [System.ComponentModel.TypeConverter(typeof(WelroNix.NorsaLia.nxFlagsEnumTypeConverter))]
    public nxStringFilterOptions FilterOptions {
      get { return FFilterOptions; }
      set { FFilterOptions = value; }
    }

    /// <summary>
    /// Permite habilitar a entrada de textos em mais de uma linha.
    /// </summary>
    [Description("Enable multi-line text in cells")]
    [Category("Specific")]
    [DefaultValue(false)]
    public bool MultiLine {
      get { return FMultiLine; }
      set { FMultiLine = value; }
    }

    string FTextAfter = "";
    [DefaultValue("")]
    public string TextAfter {
      get { return FTextAfter; }
      set { FTextAfter = value; }
    }

    string FTextBefore = "";
    [DefaultValue("")]
    public string TextBefore {
      get { return FTextBefore; }
      set { FTextBefore = value; }
    }

    /// <summary>
    /// Cria o objeto que ira editar a celula.
    /// </summary>
    public override InxInplaceEdit CreateInplaceEdit() {
      return new nxTextEdit(this);
    }

    /// <summary>
    /// Cria o objeto responsavel pela apresentação da celula.
    /// </summary>
    public override InxColumnView CreateView() {
      // The view's rectangles and painting read Column, so the view is bound to this column as
      // soon as it is created.
      return new nxColumnView() { Column = this };
    }

    /// <summary>
    /// Retorna como valor para exibição.
    /// </summary>
    public override string GetDisplayText(object value) {
      // Only strings get the prefix and suffix. For example, "12" with TextBefore "$" and
      // TextAfter " kg" shows "$12 kg". Values of any other type, and null, go to the base text
      // instead.
      if (value is string)
      {
        return TextBefore + ((string)value) + TextAfter;
      }
      else
        return base.GetDisplayText(value);
    }

    public override bool IsMatchFilter(object value) {
      // A null value is matched as an empty string, and a non-null value must be a string for the
      // cast to succeed.
      return nxUtils.MatchText(Filter, FilterOptions, (value == null) ? "" : (string)value);
    }

    public override void ReadXmlAsAttribute(XmlReader reader) {
      base.ReadXmlAsAttribute(reader);
      // If the attribute is missing, Convert.ToBoolean(null) gives false. A string other than a
      // boolean literal throws FormatException.
      MultiLine = System.Convert.ToBoolean(reader.GetAttribute("MultiLine"));
      TextAfter = System.Convert.ToString(reader.GetAttribute("TextAfter"));
      TextBefore = System.Convert.ToString(reader.GetAttribute("TextBefore"));
    }

    public override void ReadXmlAsElement(XmlReader reader) {
      base.ReadXmlAsElement(reader);
      // Element form is positional. Each ReadElementContentAsString call consumes the next
      // element, so these reads must follow the base content in the exact order WriteXmlAsElement
      // writes them.
      MultiLine = System.Convert.ToBoolean(reader.ReadElementContentAsString());
      TextAfter = reader.ReadElementContentAsString();
      TextBefore = reader.ReadElementContentAsString();
    }

    public override void WriteXmlAsAttribute(XmlWriter writer) {
      base.WriteXmlAsAttribute(writer);
      // The attribute names must match the ones ReadXmlAsAttribute looks up. The boolean is
      // written as "True" or "False", which Convert.ToBoolean parses back.
      writer.WriteAttributeString("MultiLine", System.Convert.ToString(MultiLine));
      writer.WriteAttributeString("TextAfter", System.Convert.ToString(TextAfter));
      writer.WriteAttributeString("TextBefore", System.Convert.ToString(TextBefore));
    }

    public override void WriteXmlAsElement(XmlWriter writer) {
      base.WriteXmlAsElement(writer);
      // This element order (MultiLine, TextAfter, TextBefore) is what ReadXmlAsElement depends on,
      // since it reads the elements back without checking their names.
      writer.WriteElementString("MultiLine", System.Convert.ToString(MultiLine));
      writer.WriteElementString("TextAfter", System.Convert.ToString(TextAfter));
      writer.WriteElementString("TextBefore", System.Convert.ToString(TextBefore));
    }
  }
}
