using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// Support calls of the controls.
    /// </summary>
    public static class nxLicensingSupport
    {
        /// <summary>
        /// The mouse position on the screen.
        /// </summary>
        public static Point ReadMousePosition()
        {
            return Control.MousePosition;
        }
    }
}
