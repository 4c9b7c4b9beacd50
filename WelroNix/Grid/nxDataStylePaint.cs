using System.Drawing;

namespace WelroNix
{
    /// <summary>
    /// Paints the hot and pressed marks of the data cells, for the single cell or the whole row
    /// as CellActionStyle says; None paints no marks.
    /// </summary>
    public class nxDataStylePaint
    {
        private nxCellActionStyle fCellActionStyle = nxCellActionStyle.None;
        private Color fHotColor = SystemColors.HotTrack;
        private Color fPressedColor = SystemColors.ControlDark;

        public nxCellActionStyle CellActionStyle
        {
            get { return fCellActionStyle; }
            set { fCellActionStyle = value; }
        }

        public Color HotColor
        {
            get { return fHotColor; }
            set { fHotColor = value; }
        }

        public Color PressedColor
        {
            get { return fPressedColor; }
            set { fPressedColor = value; }
        }

        /// <summary>
        /// Marks cell (x, y) when it is the hot or the pressed cell; the pressed mark is drawn only
        /// while the grid has the focus.
        /// </summary>
        public void Cell(Graphics g, Rectangle r, int x, int y, Color backColor, Color foreColor, Point hotCell, Point pressedCell, bool focused)
        {
            if (focused && pressedCell.X == x && pressedCell.Y == y)
                Mark(g, r, fPressedColor);
            else if (hotCell.X == x && hotCell.Y == y)
                Mark(g, r, fHotColor);
        }

        /// <summary>
        /// Marks every cell of the row that holds the hot or the pressed cell.
        /// </summary>
        public void Row(Graphics g, Rectangle r, int x, int y, Color backColor, Color foreColor, Point hotCell, Point pressedCell)
        {
            if (pressedCell.Y == y)
                Mark(g, r, fPressedColor);
            else if (hotCell.Y == y)
                Mark(g, r, fHotColor);
        }

        private static void Mark(Graphics g, Rectangle r, Color color)
        {
            using (Pen pen = new Pen(color))
                g.DrawRectangle(pen, r.Left, r.Top, r.Width - 1, r.Height - 1);
        }
    }
}
