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

        public Color BackColor
        {
            get { return FBackColor; }
            set { FBackColor = value; }
        }

        /// <summary>
        /// Null until a font is given to this cell; the column's font is used meanwhile.
        /// </summary>
        public Font Font
        {
            get { return FFont; }
            set { FFont = value; }
        }

        public bool IsFontSet
        {
            get { return FFont != null; }
        }

        /// <summary>
        /// Kept in the cell's state flags, apart from the value itself.
        /// </summary>
        public bool Empty
        {
            get { return (FState & nxCellState.Empty) != 0; }
            set { FState = value ? FState | nxCellState.Empty : FState & ~nxCellState.Empty; }
        }
    }
}
