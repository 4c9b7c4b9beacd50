using System.Drawing;

namespace WelroNix
{
    /// <summary>
    /// Rectangle arithmetic of the column views.
    /// </summary>
    public static class ColumnHelper
    {
        /// <summary>
        /// r less the given pixels on its left, top, right and bottom sides.
        /// </summary>
        public static Rectangle CutRectangle(Rectangle r, int left, int top, int right, int bottom)
        {
            return Rectangle.FromLTRB(r.Left + left, r.Top + top, r.Right - right, r.Bottom - bottom);
        }
    }
}
