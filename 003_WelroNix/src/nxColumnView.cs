/*
 * Implements a per-cell viewer for grid columns. Every InxColumnView property, query, input
 * handler and paint hook is forwarded to a delegate that Module.Invoke.Invoke returns for an
 * integer key, and that delegate is called with this view as its first argument. A public member
 * calls a private _local_DelFuncSpain_N helper, which fetches the delegate, casts it to one of the
 * private delegate types declared below and invokes it in one expression. The virtual members let
 * subclasses such as nxVirtualColumnView replace single steps, for example GetBestSize or
 * OnPaintContent, while everything else still takes the lookup route. Nothing is cached, so each
 * call repeats the lookup.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
  /// <summary>
  /// Inherits Captured, ClientRectangle, Owner and Clone from nxControlView. OnPaint overrides that
  /// class's abstract method, so a view held as the base type still paints through this class.
  /// </summary>
  public class nxColumnView : nxControlView,InxColumnView
  {

      #region Fields
    protected Font FFont;
      private bool FActive;
      private InxCell FCell;
      private nxCellPaintState FCellState; 
      private InxColumn FColumn;
      private nxGridRow FRow = null;
      private bool _SkipContent = false;
      private nxButtonState FState;
      private object _Value;

      
     #endregion


     #region Required Implementation
    /// <summary>
    /// Getter and setter go through different helpers with different keys. Reading back a written
    /// value therefore works only through whatever storage those two delegates share.
    /// </summary>
    public bool Active {
        get { return _local_DelFuncSpain_3(this); }
        set { _local_DelFuncSpain_4(this, value); }
    }

    public InxCell Cell {
        get { return _local_DelFuncSpain_5(this); }
        set { _local_DelFuncSpain_6(this, value); }
    }    

    public nxCellPaintState CellState {
        get { return _local_DelFuncSpain_7(this); }
        set { _local_DelFuncSpain_8(this, value); }
    }     

    public InxColumn Column {
      get { return _local_DelFuncSpain_9(this); }
      set { _local_DelFuncSpain_10(this, value); }
    }   
  
    /// <summary>
    /// Read-only and non-virtual, unlike EditRectangle and InteractiveRectangle below, which
    /// subclasses may override.
    /// </summary>
    public Rectangle ContentRectangle {
        get { return _local_DelFuncSpain_11(this); }
    }  

    public virtual Rectangle EditRectangle {
        get { return _local_DelFuncSpain_12(this); }
    }    

    public virtual Rectangle InteractiveRectangle
    {
        get { return _local_DelFuncSpain_13(this); }
    }

    /// <summary>
    /// The caller's Graphics is passed straight through so the delegate can measure with it.
    /// nxVirtualColumnView overrides this method with a delegate of its own.
    /// </summary>
    public virtual Size GetBestSize(Graphics g)
    {
        return _local_DelFuncSpain_0(this, g);
    }

    public virtual Point GetHintOffset(Graphics g)
    {
        return _local_DelFuncSpain_1(this, g);
    }

    /// <summary>
    /// IsFirst, IsHot and IsPressed are methods rather than properties. Each call performs a fresh
    /// lookup and invocation, and no result is kept in this class.
    /// </summary>
    public bool IsFirst() {
        return _local_DelFuncSpain_2(this);
    }

    public bool IsHot() {
        return _local_DelFuncSpain_14(this);
    }

    public bool IsPressed() {
        return _local_DelFuncSpain_15(this);
    }


    /// <summary>
    /// The input hooks are virtual. An override that still wants the default handling must call
    /// base, or the delegate for that event is never invoked.
    /// </summary>
    public virtual void OnDoubleClick(EventArgs  e){
      _local_DelFuncSpain_16(this, e);
    }

    public virtual void OnKeyUp(KeyEventArgs e){
      _local_DelFuncSpain_17(this, e);
    }

    public virtual void OnMouseDown(MouseEventArgs e){
      _local_DelFuncSpain_18(this, e);
    } 

    public virtual void OnMouseLeave(EventArgs  e){     
      _local_DelFuncSpain_19(this, e);
    }

    public virtual void OnMouseUp(MouseEventArgs  e){
      _local_DelFuncSpain_20(this, e);
    }

    /// <summary>
    /// Protected, unlike the other paint entry points, so only this view or a subclass can trigger
    /// it.
    /// </summary>
    protected virtual void OnNCPaint(PaintEventArgs e)
    {
      _local_DelFuncSpain_22(this, e);
    }

    /// <summary>
    /// Passes backColor, foreColor and value through unchanged, together with the event args.
    /// </summary>
    public override void OnPaint(PaintEventArgs e, Color backColor, Color foreColor, object value)
    {
      _local_DelFuncSpain_21(this, e, backColor, foreColor, value);
    }

    /// <summary>
    /// Not virtual, so every subclass shares this route for receiving a new cell value.
    /// </summary>
    public void OnSetCell(object value)
    {
      _local_DelFuncSpain_23(this, value);
    }

    public virtual void Reset() {
      _local_DelFuncSpain_24(this);
    }  
    
    /// <summary>
    /// nxVirtualColumnView overrides this method and does not call base, so for that view this
    /// delegate is skipped.
    /// </summary>
    protected virtual void OnPaintContent(PaintEventArgs e, Color foreColor){
      _local_DelFuncSpain_25(this, e, foreColor);
    }  

    /// <summary>
    /// Not virtual and protected: subclasses can call it but cannot replace it.
    /// </summary>
    protected void OnPaintEmptyContent(PaintEventArgs e)
    {      
      _local_DelFuncSpain_26(this, e);
    }
    #endregion
    #region Property Implementation
    public object Value {
        get { return _local_DelFuncSpain_27(this); }
        set { _local_DelFuncSpain_28(this, value); }
    }   

	 
    public nxGridRow Row {
      get { return _local_DelFuncSpain_29(this); }
      set { _local_DelFuncSpain_30(this, value); }
    }

    public bool SkipContent {
      get { return _local_DelFuncSpain_31(this); }
      set { _local_DelFuncSpain_32(this, value); }
    }
	
    /// <summary>
    /// Protected, so the button state is read and written only from inside the view hierarchy.
    /// </summary>
    protected nxButtonState State {
      get { return _local_DelFuncSpain_33(this); }
      set { _local_DelFuncSpain_34(this, value); }
    }
    #endregion
    #region declarations
      #region types
    /// <summary>
    /// Every delegate type takes the view as its first parameter p0, so the fetched method receives
    /// the instance explicitly instead of being bound to it. Types with identical signatures are
    /// still distinct types. For example, delFuncboolVoid20 through delFuncboolVoid23 all take a
    /// view and return bool, yet the object returned for key 886 must be a delFuncboolVoid21, or
    /// the cast in _local_DelFuncSpain_2 throws InvalidCastException.
    /// </summary>
    private delegate System.Drawing.Size
        delFuncSizeGraphics(
            nxColumnView p0, Graphics g);
    private delegate System.Drawing.Point
        delFuncPointGraphics(
            nxColumnView p0, Graphics g);
    private delegate bool
        delFuncboolVoid20(
            nxColumnView p0);
    private delegate bool
        delFuncboolVoid21(
            nxColumnView p0);
    private delegate bool
        delFuncboolVoid22(
            nxColumnView p0);
    private delegate void
        delFuncVoidEventArgs3(
            nxColumnView p0, EventArgs e);
    private delegate void
    delFuncVoidKeyEventArgs(
        nxColumnView p0, KeyEventArgs e);
    private delegate void
    delFuncVoidMouseEventArgs(
        nxColumnView p0, MouseEventArgs e);
    private delegate void
    delFuncVoidEventArgs4(
        nxColumnView p0, EventArgs e);
    private delegate void
    delFuncVoidMouseEventArgs5(
        nxColumnView p0, MouseEventArgs e);
    private delegate void
    delFuncVoidPaintEventArgs(
        nxColumnView p0, PaintEventArgs e);
    private delegate void
    delFuncVoidPaintEventArgsColorColorObject(
        nxColumnView p0, PaintEventArgs e, Color backColor, Color foreColor, object value);
    private delegate void
    delFuncVoidObject(
        nxColumnView p0, object value);
    private delegate void
    delFuncVoidVoid(
        nxColumnView p0);
    private delegate void
    delFuncVoidPaintEventArgsColorColor(
        nxColumnView p0, PaintEventArgs e, Color foreColor);
    private delegate void
    delFuncVoidPaintEventArgs4(
        nxColumnView p0, PaintEventArgs e);
    private delegate void
    delFuncVoidboolColor(
        nxColumnView p0, bool value);
    private delegate bool
        delFuncboolVoid23(
            nxColumnView p0);
    private delegate InxCell
        delFuncInxCellVoid(
            nxColumnView p0);
    private delegate void
    delFuncVoidInxCellColor(
        nxColumnView p0, InxCell value);
    private delegate nxCellPaintState
        delFuncnxCellPaintStateVoid(
            nxColumnView p0);
    private delegate void
    delFuncVoidnxCellPaintStateColor(
        nxColumnView p0, nxCellPaintState value);
    private delegate InxColumn
        delFuncInxColumnVoid(
            nxColumnView p0);
    private delegate void
    delFuncVoidInxColumnColor(
        nxColumnView p0, InxColumn value);
    private delegate System.Drawing.Rectangle
        delFuncRectangleVoid27(
            nxColumnView p0);
    private delegate System.Drawing.Rectangle
        delFuncRectangleVoid28(
            nxColumnView p0);
    private delegate System.Drawing.Rectangle
        delFuncRectangleVoid29(
            nxColumnView p0);
    private delegate object
        delFuncobjectVoid30(
            nxColumnView p0);
    private delegate void
    delFuncVoidobjectColor(
        nxColumnView p0, object value);
    private delegate bool
        delFuncboolVoid31(
            nxColumnView p0);
    private delegate void
    delFuncVoidboolColor32(
        nxColumnView p0, bool value);
    private delegate nxGridRow
        delFuncnxGridRowVoid(
            nxColumnView p0);
    private delegate void
    delFuncVoidnxGridRowColor(
        nxColumnView p0, nxGridRow value);
    private delegate nxButtonState
        delFuncnxButtonStateVoid(
            nxColumnView p0);
    private delegate void
    delFuncVoidnxButtonStateColor(
        nxColumnView p0, nxButtonState value);
      #endregion

    #endregion
    #region local delegate VirtualInvoke
    /// <summary>
    /// Every helper repeats this pattern: fetch, cast and invoke. A null result makes the
    /// invocation throw NullReferenceException, and a delegate of another type makes the cast throw
    /// InvalidCastException. Either exception propagates to the public member that called the
    /// helper.
    /// </summary>
    private System.Drawing.Size _local_DelFuncSpain_0(nxColumnView p0,
        Graphics g)
    {
      return ((delFuncSizeGraphics)Module.Invoke.Invoke(884))(p0, g);
    }
    private System.Drawing.Point _local_DelFuncSpain_1(nxColumnView p0,
        Graphics g)
    {
      return ((delFuncPointGraphics)Module.Invoke.Invoke(885))(p0, g);
    }
    /// <summary>
    /// Helper suffixes do not follow key order: this one uses 886 while _local_DelFuncSpain_3 uses
    /// 865, so a helper's key cannot be worked out from its number.
    /// </summary>
    private bool _local_DelFuncSpain_2(nxColumnView p0)
    {
      return ((delFuncboolVoid21)Module.Invoke.Invoke(886))(p0);
    }
    private bool _local_DelFuncSpain_3(nxColumnView p0)
    {
      return ((delFuncboolVoid20)Module.Invoke.Invoke(865))(p0);
    }
    private void _local_DelFuncSpain_4(nxColumnView p0, bool value)
    {
      ((delFuncVoidboolColor)Module.Invoke.Invoke(866))(p0, value);
    }
    private InxCell _local_DelFuncSpain_5(nxColumnView p0)
    {
      return ((delFuncInxCellVoid)Module.Invoke.Invoke(867))(p0);
    }
    private void _local_DelFuncSpain_6(nxColumnView p0, InxCell value)
    {
      ((delFuncVoidInxCellColor)Module.Invoke.Invoke(868))(p0, value);
    }
    private nxCellPaintState _local_DelFuncSpain_7(
        nxColumnView p0)
    {
      return ((delFuncnxCellPaintStateVoid)Module.Invoke.Invoke(869))(p0);
    }
    private void _local_DelFuncSpain_8(nxColumnView p0,
        nxCellPaintState value)
    {
      ((delFuncVoidnxCellPaintStateColor)Module.Invoke.Invoke(870))(p0, value);
    }
    private InxColumn _local_DelFuncSpain_9(nxColumnView p0)
    {
      return ((delFuncInxColumnVoid)Module.Invoke.Invoke(871))(p0);
    }
    private void _local_DelFuncSpain_10(nxColumnView p0,
        InxColumn value)
    {
      ((delFuncVoidInxColumnColor)Module.Invoke.Invoke(872))(p0, value);
    }
    private System.Drawing.Rectangle _local_DelFuncSpain_11(
        nxColumnView p0)
    {
      return ((delFuncRectangleVoid27)Module.Invoke.Invoke(873))(p0);
    }
    private System.Drawing.Rectangle _local_DelFuncSpain_12(
        nxColumnView p0)
    {
      return ((delFuncRectangleVoid28)Module.Invoke.Invoke(874))(p0);
    }
    private System.Drawing.Rectangle _local_DelFuncSpain_13(
        nxColumnView p0)
    {
      return ((delFuncRectangleVoid29)Module.Invoke.Invoke(875))(p0);
    }
    private bool _local_DelFuncSpain_14(nxColumnView p0)
    {
      return ((delFuncboolVoid22)Module.Invoke.Invoke(887))(p0);
    }
    private bool _local_DelFuncSpain_15(nxColumnView p0)
    {
      return ((delFuncboolVoid23)Module.Invoke.Invoke(888))(p0);
    }
    private void _local_DelFuncSpain_16(nxColumnView p0, EventArgs e)
    {
      ((delFuncVoidEventArgs3)Module.Invoke.Invoke(889))(p0, e);
    }
    private void _local_DelFuncSpain_17(nxColumnView p0, KeyEventArgs e)
    {
      ((delFuncVoidKeyEventArgs)Module.Invoke.Invoke(890))(p0, e);
    }
    private void _local_DelFuncSpain_18(nxColumnView p0, MouseEventArgs e)
    {
      ((delFuncVoidMouseEventArgs)Module.Invoke.Invoke(891))(p0, e);
    }
    private void _local_DelFuncSpain_19(nxColumnView p0, EventArgs e)
    {
      ((delFuncVoidEventArgs4)Module.Invoke.Invoke(892))(p0, e);
    }
    private void _local_DelFuncSpain_20(nxColumnView p0,
        MouseEventArgs e)
    {
      ((delFuncVoidMouseEventArgs5)Module.Invoke.Invoke(893))(p0, e);
    }
    /// <summary>
    /// OnPaint reaches this helper with key 895, while OnNCPaint uses _local_DelFuncSpain_22 with
    /// key 894. Keep these pairings intact when reordering helpers.
    /// </summary>
    private void _local_DelFuncSpain_21(nxColumnView p0,
        PaintEventArgs e, Color backColor, Color foreColor, object value)
    {
      ((delFuncVoidPaintEventArgsColorColorObject)Module.Invoke.Invoke(895))(p0, e, backColor, foreColor,
            value);
    }
    private void _local_DelFuncSpain_22(nxColumnView p0,
        PaintEventArgs e)
    {
      ((delFuncVoidPaintEventArgs)Module.Invoke.Invoke(894))(p0, e);
    }
    private void _local_DelFuncSpain_23(nxColumnView p0, object value)
    {
      ((delFuncVoidObject)Module.Invoke.Invoke(896))(p0, value);
    }
    private void _local_DelFuncSpain_24(nxColumnView p0)
    {
      ((delFuncVoidVoid)Module.Invoke.Invoke(897))(p0);
    }
    private void _local_DelFuncSpain_25(nxColumnView p0,
        PaintEventArgs e, Color foreColor)
    {
      ((delFuncVoidPaintEventArgsColorColor)Module.Invoke.Invoke(898))(p0, e, foreColor);
    }
    private void _local_DelFuncSpain_26(nxColumnView p0,
        PaintEventArgs e)
    {
      ((delFuncVoidPaintEventArgs4)Module.Invoke.Invoke(899))(p0, e);
    }
    /// <summary>
    /// Value uses keys 878 and 879, and Row uses 876 and 877. The get/set pairs are adjacent keys,
    /// but they are not in declaration order.
    /// </summary>
    private object _local_DelFuncSpain_27(nxColumnView p0)
    {
      return ((delFuncobjectVoid30)Module.Invoke.Invoke(878))(p0);
    }
    private void _local_DelFuncSpain_28(nxColumnView p0, object value)
    {
      ((delFuncVoidobjectColor)Module.Invoke.Invoke(879))(p0, value);
    }
    private nxGridRow _local_DelFuncSpain_29(nxColumnView p0)
    {
      return ((delFuncnxGridRowVoid)Module.Invoke.Invoke(876))(p0);
    }
    private void _local_DelFuncSpain_30(nxColumnView p0,
        nxGridRow value)
    {
      ((delFuncVoidnxGridRowColor)Module.Invoke.Invoke(877))(p0, value);
    }
    private bool _local_DelFuncSpain_31(nxColumnView p0)
    {
      return ((delFuncboolVoid31)Module.Invoke.Invoke(880))(p0);
    }
    private void _local_DelFuncSpain_32(nxColumnView p0, bool value)
    {
      ((delFuncVoidboolColor32)Module.Invoke.Invoke(881))(p0, value);
    }
    private nxButtonState _local_DelFuncSpain_33(nxColumnView p0)
    {
      return ((delFuncnxButtonStateVoid)Module.Invoke.Invoke(882))(p0);
    }
    private void _local_DelFuncSpain_34(nxColumnView p0,
        nxButtonState value)
    {
      ((delFuncVoidnxButtonStateColor)Module.Invoke.Invoke(883))(p0, value);
    }
    #endregion
  }
}
