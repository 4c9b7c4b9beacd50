using System.Drawing;

namespace WelroNix
{
    /// <summary>
    /// Layout helpers of the column views.
    /// </summary>
    public static class nxCommonUtilities
    {
        /// <summary>
        /// A size in pixels at 96 dpi, scaled to the grid's screen resolution.
        /// </summary>
        public static int ScaleElement(NextGrid grid, int size)
        {
            if (grid == null)
                return size;
            using (Graphics g = grid.CreateGraphics())
                return (int)(size * g.DpiX / 96f);
        }
    }
}
