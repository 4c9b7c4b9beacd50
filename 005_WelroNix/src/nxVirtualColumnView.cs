/*
 * Column view that overrides sizing and content painting; GetBestSize returns an empty Size and
 * OnPaintContent draws nothing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// Inherited from NxColumnView.
    /// </summary>
    public class nxVirtualColumnView : nxColumnView
    {
        public override Size GetBestSize (Graphics graphics) { return default(Size); }

        protected override void OnPaintContent (PaintEventArgs e, Color foreColor)
        {
        }
    }
}
