/*
 * Defines a grid text column with a filter string and filter options, a multi-line mode, and text
 * placed before and after values. Property accessors call parameterless private helpers that pass
 * this themselves. The overrides for creating the in-place editor and view, display text, filter
 * matching and XML save and load cast and invoke their delegates inline. Each route ends in a
 * delegate fetched from Module.Invoke.Invoke by an integer key.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

using WelroNix.NorsaLia;
namespace WelroNix
{
  [Description("Text Column")]
  public class nxTextColumn : nxUserColumn
  {
    /// <summary>
    /// Backing fields with initializers. The filter, after-text and before-text start as empty
    /// strings, matching the DefaultValue("") attributes on their properties.
    /// </summary>
    bool FMultiLine;
    string FFilter = "";
    nxStringFilterOptions FFilterOptions = new nxStringFilterOptions();
    string FTextAfter = "";
    string FTextBefore = "";

    /// <summary>
    /// Sets empty strings as both the empty value and the default value. nxSheetColumn and
    /// nxVirtualColumn rely on this constructor running as their base.
    /// </summary>
    public nxTextColumn()
    {
      EmptyValue = string.Empty;
      FDefaultValue = string.Empty;
    }


    /// <summary>
    /// Chaining to this() means the empty and default values are in place before the header text is
    /// set.
    /// </summary>
    public nxTextColumn(string headerText)
      : this()
    {
      Header.Text = headerText;
    }


    #region Filter

    /// <summary>
    /// DefaultValue tells the designer when the value equals its default, so the designer can skip
    /// serializing it and can offer a reset.
    /// </summary>
    [Category("Filtering")]
    [DefaultValue("")]
    public string Filter
    {
      get
      {
        return _local_DelFuncSpain_0();
      }
      set
      {
        _local_DelFuncSpain_1(value);
      }
    }


    /// <summary>
    /// The property grid edits this value through nxFlagsEnumTypeConverter. None is the value it
    /// treats as the default.
    /// </summary>
    [TypeConverter(typeof(nxFlagsEnumTypeConverter))]
    [Category("Filtering")]
    [DefaultValue(nxStringFilterOptions.None)]
    public nxStringFilterOptions FilterOptions
    {
      get
      {
        return _local_DelFuncSpain_2();
      }
      set
      {
        _local_DelFuncSpain_3(value);
      }
    }
    #endregion



    [Description("Enable multi-line text in cells")]
    [Category("Specific")]
    [DefaultValue(false)]
    public bool MultiLine
    {
      get
      {
        return _local_DelFuncSpain_4();
      }
      set
      {
        _local_DelFuncSpain_5(value);
      }
    }


    /// <summary>
    /// TextAfter and TextBefore carry no Category, so the property grid lists them under its
    /// default category.
    /// </summary>
    [DefaultValue("")]
    public string TextAfter
    {
      get
      {
        return _local_DelFuncSpain_6();
      }
      set
      {
        _local_DelFuncSpain_7(value);
      }
    }


    [DefaultValue("")]
    public string TextBefore
    {
      get
      {
        return _local_DelFuncSpain_8();
      }
      set
      {
        _local_DelFuncSpain_9(value);
      }
    }


    /// <summary>
    /// Factory for the in-place editor. Each call invokes the delegate again, and no editor is kept
    /// by this class.
    /// </summary>
    public override InxInplaceEdit CreateInplaceEdit()
    {
      return ((_local_DelFuncSpain_10)Module.Invoke.Invoke(831))(this);
    }


    /// <summary>
    /// nxVirtualColumn overrides this factory with its own key.
    /// </summary>
    public override InxColumnView CreateView()
    {
      return ((_local_DelFuncSpain_11)Module.Invoke.Invoke(832))(this);

    }


    public override string GetDisplayText(object value)
    {
      return ((_local_DelFuncSpain_12)Module.Invoke.Invoke(833))(this, value);
    }


    /// <summary>
    /// Returns the delegate's bool verdict for the given value. Filter and FilterOptions are not
    /// read in this class.
    /// </summary>
    public override bool IsMatchFilter(object value)
    {
      return ((_local_DelFuncSpain_13)Module.Invoke.Invoke(834))(this, value);
    }


    #region SAVE & LOAD


    /// <summary>
    /// Attribute and element forms of reading and writing each use a separate key. nxSheetColumn
    /// and nxVirtualColumn override all four members.
    /// </summary>
    public override void ReadXmlAsAttribute(XmlReader reader)
    {
      ((_local_DelFuncSpain_14)Module.Invoke.Invoke(835))(this, reader);
    }

    public override void ReadXmlAsElement(XmlReader reader)
    {
      ((_local_DelFuncSpain_15)Module.Invoke.Invoke(836))(this, reader);
    }


    public override void WriteXmlAsAttribute(XmlWriter writer)
    {
      ((_local_DelFuncSpain_16)Module.Invoke.Invoke(837))(this, writer);
    }

    public override void WriteXmlAsElement(XmlWriter writer)
    {
      ((_local_DelFuncSpain_17)Module.Invoke.Invoke(838))(this, writer);
    }

    #endregion

    private delegate InxInplaceEdit
        _local_DelFuncSpain_10(nxTextColumn p0);

    private delegate InxColumnView
        _local_DelFuncSpain_11(nxTextColumn p0);

    private delegate string
        _local_DelFuncSpain_12(nxTextColumn p0, object value);

    private delegate bool
        _local_DelFuncSpain_13(nxTextColumn p0, object value);

    private delegate void
        _local_DelFuncSpain_14(nxTextColumn p0, System.Xml.XmlReader reader);

    private delegate void
        _local_DelFuncSpain_15(nxTextColumn p0, System.Xml.XmlReader reader);

    private delegate void
        _local_DelFuncSpain_16(nxTextColumn p0, System.Xml.XmlWriter writer);

    private delegate void
        _local_DelFuncSpain_17(nxTextColumn p0, System.Xml.XmlWriter writer);

    /// <summary>
    /// delFuncStringVoid, delFuncStringVoid11 and delFuncStringVoid12 share a signature but are
    /// distinct types. The cast in each getter helper must match the type of the object returned.
    /// </summary>
    private delegate string
        delFuncStringVoid(nxTextColumn p0);
    private delegate nxStringFilterOptions
        delFuncnxStringFilterOptionsVoid(
            nxTextColumn p0);
    private delegate bool
        delFuncboolVoid(
            nxTextColumn p0);
    private delegate string
        delFuncStringVoid11(nxTextColumn p0);
    private delegate string
        delFuncStringVoid12(nxTextColumn p0);
    private delegate void
        delFuncVoidString(
            nxTextColumn p0, string value);
    private delegate void
        delFuncVoidnxStringFilterOptions(
            nxTextColumn p0, nxStringFilterOptions value);
    private delegate void
        delFuncVoidbool(
            nxTextColumn p0, bool value);
    private delegate void
        delFuncVoidString17(
            nxTextColumn p0, string value);
    private delegate void
        delFuncVoidString18(
            nxTextColumn p0, string value);
    #region local delegate VirtualInvoke
    /// <summary>
    /// Unlike nxColumnView's helpers, these take no view parameter and pass this themselves, so
    /// they act only on the current instance.
    /// </summary>
    private string _local_DelFuncSpain_0()
    {
      return ((delFuncStringVoid)Module.Invoke.Invoke(821))(this);
    }
    private void _local_DelFuncSpain_1(string value)
    {
      ((delFuncVoidString)Module.Invoke.Invoke(822))(this, value);
    }
    private nxStringFilterOptions _local_DelFuncSpain_2()
    {
      return ((delFuncnxStringFilterOptionsVoid)Module.Invoke.Invoke(823))(this);
    }
    private void _local_DelFuncSpain_3(nxStringFilterOptions value)
    {
      ((delFuncVoidnxStringFilterOptions)Module.Invoke.Invoke(824))(this, value);
    }
    private bool _local_DelFuncSpain_4()
    {
      return ((delFuncboolVoid)Module.Invoke.Invoke(825))(this);
    }
    private void _local_DelFuncSpain_5(bool value)
    {
      ((delFuncVoidbool)Module.Invoke.Invoke(826))(this, value);
    }
    private string _local_DelFuncSpain_6()
    {
      return ((delFuncStringVoid11)Module.Invoke.Invoke(827))(this);
    }
    private void _local_DelFuncSpain_7(string value)
    {
      ((delFuncVoidString17)Module.Invoke.Invoke(828))(this, value);
    }
    private string _local_DelFuncSpain_8()
    {
      return ((delFuncStringVoid12)Module.Invoke.Invoke(829))(this);
    }
    private void _local_DelFuncSpain_9(string value)
    {
      ((delFuncVoidString18)Module.Invoke.Invoke(830))(this, value);
    }
    #endregion
  }

}
