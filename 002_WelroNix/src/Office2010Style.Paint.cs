using System.Drawing;
using System.Drawing.Drawing2D;

namespace WelroNix
{
    /// <summary>
    /// The gradient fills of the Office-style painter.
    /// </summary>
    public partial class Office2010Style
    {
        /// <summary>
        /// Fills r from color1 at the top to color2 at the bottom.
        /// </summary>
        protected void DrawGradient(Graphics g, Color color1, Color color2, Rectangle r)
        {
            DrawGradient(g, color1, color2, r, false);
        }

        /// <summary>
        /// Fills r from color1 to color2: left to right when horizontal, otherwise top to bottom.
        /// </summary>
        protected void DrawGradient(Graphics g, Color color1, Color color2, Rectangle r, bool horizontal)
        {
            if (r.Width <= 0 || r.Height <= 0)
                return;
            using (LinearGradientBrush brush = new LinearGradientBrush(r, color1, color2,
                horizontal ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical))
            {
                g.FillRectangle(brush, r);
            }
        }
    }
}
