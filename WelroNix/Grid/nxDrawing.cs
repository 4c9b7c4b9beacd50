using System.Drawing;

namespace WelroNix
{
    /// <summary>
    /// Drawing state shared by the views: ScrollPos is the scroll position (column offset, first
    /// row) of the grid that paints or hit-tests last.
    /// </summary>
    public static class nxDrawing
    {
        private static Point fScrollPos = Point.Empty;

        public static Point ScrollPos
        {
            get { return fScrollPos; }
            set { fScrollPos = value; }
        }
    }
}
