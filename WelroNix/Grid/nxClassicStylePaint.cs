using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// The classic look: headers are raised buttons whatever the mouse does, and sunk while
    /// pressed.
    /// </summary>
    public class nxClassicStylePaint : nxDefaultStylePaint
    {
        public override void OnPaintHeader(int headerHeight, nxColumnLocation location, Rectangle rc)
        {
            ControlPaint.DrawButton(PaintArgs.Graphics, rc, HeaderDown ? ButtonState.Pushed : ButtonState.Normal);
        }
    }
}
