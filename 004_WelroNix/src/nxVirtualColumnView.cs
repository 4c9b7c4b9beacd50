/*
 * A view for virtual columns whose measuring and painting defer entirely to nxColumnView.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    public class nxVirtualColumnView : WelroNix.nxColumnView
    {
        public override Size GetBestSize(Graphics graphics)
        {
            return base.GetBestSize(graphics);
        }

        protected override void OnPaintContent(PaintEventArgs e, Color foreColor)
        {
            base.OnPaintContent(e, foreColor);
        }
    }

}
