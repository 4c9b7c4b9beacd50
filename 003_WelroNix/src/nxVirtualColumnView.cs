/*
 * Specializes nxColumnView for virtual columns by overriding only GetBestSize and OnPaintContent.
 * Each override forwards to its own delegate from Module.Invoke.Invoke, and every other member is
 * inherited unchanged.
 */
using System.Windows.Forms;
using System.Drawing;



namespace WelroNix
{
  public class nxVirtualColumnView : nxColumnView
  {

    /// <summary>
    /// This override does not call base, so nxColumnView's measuring delegate is never used for
    /// this view.
    /// </summary>
    public override Size GetBestSize(Graphics graphics)
    {
        return _local_DelFuncSpain_0(this, graphics);
    }


    /// <summary>
    /// Replaces content painting without calling base. The other paint steps still run through
    /// nxColumnView.
    /// </summary>
    protected override void OnPaintContent(PaintEventArgs e, Color foreColor)
    {
      _local_DelFuncSpain_1(this, e, foreColor);
    }

    #region declarations
    /// <summary>
    /// These delegate types reuse names from nxColumnView. Private nested types in the base class
    /// are not visible here, so the names do not clash.
    /// </summary>
    private delegate System.Drawing.Size
        delFuncSizeGraphics(
            nxVirtualColumnView p0, Graphics graphics);
    private delegate void
    delFuncVoidPaintEventArgsColor(
        nxVirtualColumnView p0, PaintEventArgs e, Color foreColor);
    #endregion
    #region local delegate VirtualInvoke
    private System.Drawing.Size _local_DelFuncSpain_0(nxVirtualColumnView p0,
        Graphics graphics)
    {
      return ((delFuncSizeGraphics)Module.Invoke.Invoke(900))(p0, graphics);
    }
    private void _local_DelFuncSpain_1(nxVirtualColumnView p0,
        PaintEventArgs e, Color foreColor)
    {
      ((delFuncVoidPaintEventArgsColor)Module.Invoke.Invoke(901))(p0, e, foreColor);
    }
    #endregion
  }

}
