using System.Drawing;

namespace WelroNix
{
    /// <summary>
    /// Base for all cells. Every new cell starts with the system window colour as its background.
    /// </summary>
    public class nxBaseCell
    {
        private Color FBackColor;
        private Font FFont;
        /// <summary>
        /// The cell starts in the default state of nxCellState.
        /// </summary>
        internal nxCellState FState = default(nxCellState);

        public nxBaseCell()
        {
            FBackColor = SystemColors.Window;
        }
    }
}
