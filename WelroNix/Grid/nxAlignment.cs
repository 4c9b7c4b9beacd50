/*
 * Maps a ContentAlignment to the horizontal alignment a text box accepts, keeping only the left,
 * centre or right part and dropping the vertical placement.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// Turns a cell's ContentAlignment into the alignment a text box takes.
    /// </summary>
    public static class nxAlignment
    {
        public static HorizontalAlignment ConvertAlign(this ContentAlignment alignment)
        {
            switch (alignment)
            {
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    return HorizontalAlignment.Center;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    return HorizontalAlignment.Right;
                // The three Left values, and any value that is none of the nine named ones, give
                // Left.
                default:
                    return HorizontalAlignment.Left;
            }
        }
    }
}
