/*
 * Abstract base for column viewers. Captured, ClientRectangle, Owner and Clone each fetch a
 * delegate from Module.Invoke.Invoke and invoke it with this view, while OnPaint is left abstract
 * for each concrete view to supply.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// Base class for derived viewers.
    /// </summary>
  public abstract class nxControlView : InxControlView
  {
      private bool FCaptured;
      private Rectangle FClientRectangle;
      private Control FOwner;

       public bool Captured
       {
         get { return ((delFuncboolVoid)Module.Invoke.Invoke(858))(this); }
         set { ((delFuncVoidbool)Module.Invoke.Invoke(859))(this, value); }
       }

       public Rectangle ClientRectangle
       {
         get { return ((delFuncRectangleVoid16)Module.Invoke.Invoke(860))(this); }
         set { ((delFuncVoidRectangle18)Module.Invoke.Invoke(861))(this, value); }
       }

       public Control Owner
       {
         get { return ((delFuncControlVoid17)Module.Invoke.Invoke(862))(this); }
         set { ((delFuncVoidControl19)Module.Invoke.Invoke(863))(this, value); }
       }

      /// <summary>
      /// Returns object, so callers must cast the result. The delegate type used here is named like
      /// a helper method, but it is a delegate type declared below.
      /// </summary>
      public object Clone()
      {
        return ((_local_DelFuncSpain_3)Module.Invoke.Invoke(864))(this);
      }


      /// <summary>
      /// Every concrete view must implement painting. nxColumnView does so by forwarding to a
      /// delegate.
      /// </summary>
      public abstract void OnPaint(PaintEventArgs e, Color backColor, Color foreColor, object value); 
       
      #region Declarations
    private delegate object
        _local_DelFuncSpain_3(nxControlView p0);
    private delegate bool
        delFuncboolVoid(nxControlView p0);
    private delegate
        Rectangle delFuncRectangleVoid16(
            nxControlView p0);
    private delegate
        Control delFuncControlVoid17(
            nxControlView p0);
    private delegate void
        delFuncVoidbool(
            nxControlView p0, bool value);
    private delegate void
        delFuncVoidRectangle18(
            nxControlView p0, Rectangle value);
    private delegate void
        delFuncVoidControl19(
            nxControlView p0, Control value);
      #endregion

    }
}
