/*
 * Defines a text column with an OnCellData event whose handlers take a cell and return an object.
 * DoCellData and GetColumnValue also take a cell and return an object. Subscribing and
 * unsubscribing, the column style, the Virtual flag, view creation, display text and XML save and
 * load each forward to a delegate fetched from Module.Invoke.Invoke and called with this column.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using WelroNix.NorsaLia;

namespace WelroNix
{
  [Description("Virtual Column")]
  public class nxVirtualColumn : nxTextColumn
  {

    /// <summary>
    /// The implicit nxTextColumn() base constructor still runs, so EmptyValue and FDefaultValue are
    /// set to empty strings.
    /// </summary>
    public nxVirtualColumn() 
    {
    }


    /// <summary>
    /// This constructor does not chain to this(), but C# still runs the nxTextColumn() base
    /// constructor first, so the empty and default values exist before the header text is set.
    /// </summary>
    public nxVirtualColumn(string header)
    {
      Header.Text = header;
    }


    /// <summary>
    /// Because the add and remove accessors are custom, += and -= on OnCellData run the delegates
    /// behind keys 848 and 849 rather than compiler-generated storage. The event cannot be raised
    /// by invoking it by name, even inside this class.
    /// </summary>
    [Category("WelroNix")]
    public event nxCellDataEvent OnCellData
    {
      add
      {
        _local_DelFuncSpain_14(this, value);
      }
      remove
      {
        _local_DelFuncSpain_22(this, value);
      }
    }
    

    /// <summary>
    /// Public entry that hands one cell to the delegate behind key 850 and returns that delegate's
    /// result unchanged.
    /// </summary>
    public object DoCellData(InxCell cell)
    {
       return ((_local_DelFuncSpain_15)Module.Invoke.Invoke(850))(this, cell);
    }


    /// <summary>
    /// Getter-only override: no setter exists at this level, so the style cannot be assigned
    /// through this type.
    /// </summary>
    public override nxColumnStyle ColumnStyle
    {
      get
      {
        return _local_DelFuncSpain_12(this);
      }
    }


    public override InxColumnView CreateView()
    {
      return ((_local_DelFuncSpain_11)Module.Invoke.Invoke(851))(this);
    }

    /// <summary>
    /// Overrides the inherited value lookup with its own key. Its signature matches DoCellData, but
    /// it reaches a different delegate.
    /// </summary>
    public override object GetColumnValue(InxCell cell)
    {
      return ((_local_DelFuncSpain_16)Module.Invoke.Invoke(852))(this, cell);
    }


    public override string GetDisplayText(object value)
    {
      return ((_local_DelFuncSpain_17)Module.Invoke.Invoke(853))(this, value);
    }


    public override void ReadXmlAsAttribute(XmlReader reader)
    {
      ((_local_DelFuncSpain_18)Module.Invoke.Invoke(854))(this, reader);
    }

    public override void ReadXmlAsElement(XmlReader reader)
    {
      ((_local_DelFuncSpain_19)Module.Invoke.Invoke(855))(this, reader);
    }


    /// <summary>
    /// Browsable(false) hides Virtual from the property grid, but code can still read it.
    /// </summary>
    [Browsable(false)]
    public override bool Virtual
    {
      get
      {
        return _local_DelFuncSpain_13(this);
      }
    }


    /// <summary>
    /// The attribute and element writers use keys 856 and 857. The readers above use 854 and 855.
    /// </summary>
    public override void WriteXmlAsAttribute(XmlWriter writer)
    {
      ((_local_DelFuncSpain_20)Module.Invoke.Invoke(856))(this, writer);
    }

    public override void WriteXmlAsElement(XmlWriter writer)
    {
      ((_local_DelFuncSpain_21)Module.Invoke.Invoke(857))(this, writer);
    }
    private delegate InxColumnView
        _local_DelFuncSpain_11(nxVirtualColumn p0);

    private delegate object
        _local_DelFuncSpain_15(nxVirtualColumn p0, InxCell cell);

    private delegate object
        _local_DelFuncSpain_16(nxVirtualColumn p0, InxCell cell);

    private delegate string
        _local_DelFuncSpain_17(nxVirtualColumn p0, object value);

    private delegate void
        _local_DelFuncSpain_18(nxVirtualColumn p0, System.Xml.XmlReader reader);

    private delegate void
        _local_DelFuncSpain_19(nxVirtualColumn p0, System.Xml.XmlReader reader);

    private delegate void
        _local_DelFuncSpain_20(nxVirtualColumn p0, System.Xml.XmlWriter writer);

    private delegate void
        _local_DelFuncSpain_21(nxVirtualColumn p0, System.Xml.XmlWriter writer);

    /// <summary>
    /// Add and remove have separate delegate types with the same signature, and the cast for each
    /// key must match its own type.
    /// </summary>
    private delegate
        void delFuncVoidnxVirtualColumnnxCellDataEvent(
            nxVirtualColumn p0, nxCellDataEvent value);
    private delegate nxColumnStyle
        delFuncnxColumnStyleVoid(
            nxVirtualColumn p0);
    private delegate bool
        delFuncboolVoid13(
            nxVirtualColumn p0);
    private delegate void
        delFuncVoidnxVirtualColumnnxCellDataEvent14(
            nxVirtualColumn p0, nxCellDataEvent value);
    #region local delegate VirtualInvoke
    private nxColumnStyle _local_DelFuncSpain_12(
        nxVirtualColumn p0)
    {
      return ((delFuncnxColumnStyleVoid)Module.Invoke.Invoke(846))(p0);
    }
    private bool _local_DelFuncSpain_13(nxVirtualColumn p0)
    {
      return ((delFuncboolVoid13)Module.Invoke.Invoke(847))(p0);
    }
    private void _local_DelFuncSpain_14(nxVirtualColumn p0,
        nxCellDataEvent value)
    {
      ((delFuncVoidnxVirtualColumnnxCellDataEvent)Module.Invoke.Invoke(848))(p0, value);
    }
    private void _local_DelFuncSpain_22(nxVirtualColumn p0,
        nxCellDataEvent value)
    {
      ((delFuncVoidnxVirtualColumnnxCellDataEvent14)Module.Invoke.Invoke(849))(p0, value);
    }
    #endregion

    /// <summary>
    /// Nested, so outside code names it nxVirtualColumn.nxCellDataEvent. When several handlers are
    /// combined into one delegate, invoking it yields only the last handler's return value.
    /// </summary>
    public delegate object nxCellDataEvent(object sender, InxCell cell);
    private nxCellDataEvent FOnCellData;
  }


}
