using System.Drawing;

namespace WelroNix.NextCollection
{
    /// <summary>
    /// Drawing helpers for the NextCollection controls.
    /// </summary>
    public static class GDIOUtils
    {
        /// <summary>
        /// Frames the border's rectangle with its pen, then draws each of its lines with the same
        /// pen.
        /// </summary>
        public static void DrawBorderStyle(Graphics g, BorderStyle border)
        {
            g.DrawRectangle(border.Color, border.ModifyRectangle);
            foreach (LineStyle line in border.LineStyles)
                g.DrawLine(border.Color, line.X1, line.Y1, line.X2, line.Y2);
        }
    }
}
