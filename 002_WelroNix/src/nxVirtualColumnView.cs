/*
 * Cell view for virtual columns. It asks for a fixed 50 x 23 pixel size, and paints a hatch with a
 * fixed label in the grid font instead of the cell's value.
 */
using System.Windows.Forms;

namespace WelroNix
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    public class nxVirtualColumnView : nxColumnView
    {
        public override Size GetBestSize(Graphics graphics)
        {
            return new Size(50, 23);
        }

        protected override void OnPaintContent(PaintEventArgs e, Color foreColor)
        {
            Graphics g = e.Graphics;

            using (SolidBrush sb = new SolidBrush(foreColor))
            {
                this.OnPaintEmptyContent(e);
                g.DrawString("Computed column", Row.Grid.Font, sb, ClientRectangle, Column.Format);
            }
        }
    }
}
