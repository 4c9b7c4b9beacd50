using System.Windows.Forms;
using System.ComponentModel;

namespace WelroNix.NextCollection
{
  /// <summary>
  /// Summary description for nxHeaderPanelContent.
  /// </summary>
  [ToolboxItem(false)]
  [Designer(typeof(nxContentPanelDesigner))]
  public class nxHeaderPanelContent : Panel
  {
    /// <summary>
    /// Only defers to Panel; kept as a place to customize painting.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public nxHeaderPanelContent()
    {
    }
  }
}
