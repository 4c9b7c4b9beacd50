/*
 * Defines a sheet text column that adds a formula parser and its own value type, display text and
 * XML save and load. The constructors set empty strings as the empty and default values and can
 * set the header text. Every other member fetches a delegate from Module.Invoke.Invoke, casts it
 * to a private delegate type and invokes it with this column.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace WelroNix
{
  [Description("NextSheet Column")]
  public class nxSheetColumn : nxTextColumn, InxSheetColumm
  {
    nxFormulaParser FParser = null;

    /// <summary>
    /// Runs after the implicit nxTextColumn() base constructor, which makes the same two
    /// assignments.
    /// </summary>
    public nxSheetColumn()
    {
      EmptyValue = string.Empty;
      FDefaultValue = string.Empty;
    }


    /// <summary>
    /// Chaining to this() sets the empty and default values before the header text is assigned.
    /// </summary>
    public nxSheetColumn(string headerText)
      : this()
    {
      Header.Text = headerText;
    }




    /// <summary>
    /// Read-only. Each read invokes the delegate again, and this class keeps no reference to the
    /// returned parser.
    /// </summary>
    public nxFormulaParser Parser
    {
      get
      {
        return _local_DelFuncSpain_0(this);
      }
    }



    /// <summary>
    /// Category and Description only affect how the property grid groups and describes this
    /// getter-only override.
    /// </summary>
    [Category("Histogram")]
    [Description("Type of Data allowed for this Column.")]
    public override System.Type ValueType
    {
      get
      {
        return _local_DelFuncSpain_1(this);
      }
    }


    public override string GetDisplayText(object value)
    {
      return ((_local_DelFuncSpain_2)Module.Invoke.Invoke(841))(this, value);
    }




      #region SAVE & LOAD

    /// <summary>
    /// The four XML overrides replace the nxTextColumn versions for this type through virtual
    /// dispatch. Each direction and form has its own key.
    /// </summary>
    public override void ReadXmlAsAttribute(XmlReader reader)
    {
      ((_local_DelFuncSpain_3)Module.Invoke.Invoke(842))(this, reader);
    }


    public override void ReadXmlAsElement(XmlReader reader) 
    {      
      ((_local_DelFuncSpain_4)Module.Invoke.Invoke(843))(this, reader);
    }


     public override void WriteXmlAsAttribute(XmlWriter writer)
     {
         ((_local_DelFuncSpain_5)Module.Invoke.Invoke(844))(this, writer);
     }


     public override void WriteXmlAsElement(XmlWriter writer)
     {               
        ((_local_DelFuncSpain_6)Module.Invoke.Invoke(845))(this, writer);
     }


     #endregion

    /// <summary>
    /// These delegate types reuse helper-style names and take the column as p0. Each cast must
    /// match the type of the object actually returned.
    /// </summary>
    private delegate string
        _local_DelFuncSpain_2(nxSheetColumn p0, object value);

    private delegate void
        _local_DelFuncSpain_3(nxSheetColumn p0, System.Xml.XmlReader reader);

    private delegate void
        _local_DelFuncSpain_4(nxSheetColumn p0, System.Xml.XmlReader reader);

    private delegate void
        _local_DelFuncSpain_5(nxSheetColumn p0, System.Xml.XmlWriter writer);

    private delegate void
        _local_DelFuncSpain_6(nxSheetColumn p0, System.Xml.XmlWriter writer);

    private delegate nxFormulaParser
        delFuncnxFormulaParserVoid(
            nxSheetColumn p0);
    private delegate System.Type
        delFuncTypeVoid(nxSheetColumn p0);
    #region local delegate VirtualInvoke
    private nxFormulaParser _local_DelFuncSpain_0(
        nxSheetColumn p0)
    {
      return ((delFuncnxFormulaParserVoid)Module.Invoke.Invoke(839))(p0);
    }
    private System.Type _local_DelFuncSpain_1(
        nxSheetColumn p0)
    {
      return ((delFuncTypeVoid)Module.Invoke.Invoke(840))(p0);
    }
    #endregion
  }
}
