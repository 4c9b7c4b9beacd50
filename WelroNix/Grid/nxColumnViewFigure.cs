using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// How the grid lays out and words what the views draw.
    /// </summary>
    public class nxColumnViewFigure
    {
        private readonly NextGrid FGrid;
        private readonly nxColumnViewPainter FTheme = new nxColumnViewPainter(true);

        public nxColumnViewFigure(NextGrid grid)
        {
            FGrid = grid;
        }

        /// <summary>
        /// Whether the grid lays out from right to left.
        /// </summary>
        public bool RightAlignedColumnHeaders
        {
            get { return FGrid.RightToLeft == RightToLeft.Yes; }
        }

        public Localization Localization
        {
            get { return Localization.English; }
        }

        /// <summary>
        /// The painter that draws over the renderer with the system's visual style.
        /// </summary>
        public nxColumnViewPainter Theme
        {
            get { return FTheme; }
        }
    }
}
