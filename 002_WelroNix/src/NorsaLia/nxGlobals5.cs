/*
 * Handler signature for mouse gesture events: sender plus gesture arguments.
 */
using System.Windows.Forms;

namespace WelroNix.NorsaLia
{
    public delegate void nxMouseGestureEventHandler(object sender, nxMouseGestureEventArgs args);
}
