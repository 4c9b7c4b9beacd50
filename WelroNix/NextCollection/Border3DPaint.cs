using System.Drawing;
using System.Windows.Forms;

namespace WelroNix.NextCollection
{
    /// <summary>
    /// Border helpers for the NextCollection controls.
    /// </summary>
    public static class Border3DPaint
    {
        /// <summary>
        /// The area inside the control's border. The border of a control is drawn outside its
        /// client area, so this is the client rectangle.
        /// </summary>
        public static Rectangle GetClientRectangle(Control control)
        {
            return control.ClientRectangle;
        }
    }
}
