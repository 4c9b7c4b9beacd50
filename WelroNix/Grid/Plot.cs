using System;
using System.Drawing;

namespace WelroNix
{
    /// <summary>
    /// Draws small glyphs pixel by pixel in one colour. Made for a glyph from top to bottom around
    /// column x, it draws at once an arrow pointing up whose widest row is middle; Move then sets
    /// further pixels, given as column and row from the glyph's corner, each with its own
    /// opacity.
    /// </summary>
    public class Plot
    {
        private readonly float fAlpha;
        private readonly Color fColor;
        private readonly Graphics fGraphics;
        private readonly int fStep;
        private readonly int fTop;
        private readonly int fX;

        /// <summary>
        /// step is the size of one plotted pixel; alpha (0 to 1) is the opacity of the arrow's
        /// edge pixels, its inner pixels being opaque.
        /// </summary>
        public Plot(Graphics g, int top, int bottom, int middle, int x, int step, float alpha, Color color)
        {
            fGraphics = g;
            fTop = top;
            fX = x;
            fStep = Math.Max(1, step);
            fAlpha = alpha;
            fColor = color;
            int rows = Math.Max(0, Math.Min(middle, bottom) - top);
            for (int row = 0; row <= rows; row++)
            {
                for (int column = rows - row; column <= rows + row; column++)
                {
                    bool edge = (column == rows - row) || (column == rows + row);
                    Move(column, row, edge ? fAlpha : 1f);
                }
            }
        }

        /// <summary>
        /// Sets the pixel at column, row with the given opacity (0 to 1).
        /// </summary>
        public void Move(int column, int row, float alpha)
        {
            int a = (int)Math.Round(Math.Max(0f, Math.Min(1f, alpha)) * fColor.A);
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(a, fColor)))
                fGraphics.FillRectangle(brush, fX + column * fStep, fTop + row * fStep, fStep, fStep);
        }
    }
}
