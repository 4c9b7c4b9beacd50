using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// What the side-edit and track-bar views see of the grid that shows them: its layout
    /// (Figure), the painters of text and bars (Renderer, and Figure.Theme over it), the
    /// selection, the shown rows, and repainting. It stands for the grid, also where a Control is
    /// taken.
    /// </summary>
    public class nxColumnViewOwner
    {
        private readonly NextGrid FGrid;
        private readonly nxColumnView FView;
        private readonly nxColumnViewFigure FFigure;
        private readonly nxColumnViewPainter FRenderer;
        private readonly nxColumnViewSelection FSelection;

        public nxColumnViewOwner(NextGrid grid, nxColumnView view)
        {
            FGrid = grid;
            FView = view;
            FFigure = new nxColumnViewFigure(grid);
            FRenderer = new nxColumnViewPainter(false);
            FSelection = new nxColumnViewSelection(this);
        }

        public static implicit operator Control(nxColumnViewOwner owner)
        {
            return owner.FGrid;
        }

        public NextGrid Grid
        {
            get { return FGrid; }
        }

        public nxColumnViewFigure Figure
        {
            get { return FFigure; }
        }

        public nxColumnViewPainter Renderer
        {
            get { return FRenderer; }
        }

        public nxColumnViewSelection Selection
        {
            get { return FSelection; }
        }

        public Font HeaderFont
        {
            get { return FGrid.Font; }
        }

        /// <summary>
        /// The room kept free left and right of a text.
        /// </summary>
        public int LeftMargins
        {
            get { return 2; }
        }

        public int RightMargins
        {
            get { return 2; }
        }

        /// <summary>
        /// The top-level rows the grid shows (not hidden, not filtered out), by index.
        /// </summary>
        public VisibleRowCollection VisibleRows
        {
            get
            {
                var rows = new System.Collections.Generic.List<int>();
                for (int i = 0; i < FGrid.Data.ChildCount; i++)
                    if (FGrid.Data[i].Visible && !FGrid.Data[i].Filtered)
                        rows.Add(i);
                return new VisibleRowCollection(rows);
            }
        }

        /// <summary>
        /// Repaints the cell the view is on (its interactive area), or the view's whole column
        /// when wholeColumn is set.
        /// </summary>
        public void InvalidateColumnCellAreas(nxColumnView view, bool wholeColumn, RefreshCell area)
        {
            if (wholeColumn)
                FGrid.Invalidate(view.Column, nxColumnArea.Body);
            else
                FGrid.Invalidate(view.InteractiveRectangle);
        }

        /// <summary>
        /// A click on the view's cell of column selects that cell.
        /// </summary>
        public void PerformItemClick(InxColumn column)
        {
            if (FView.RowIndex >= 0)
                FGrid.SelectCell(column.Index, FView.RowIndex, Keys.None);
        }

        public Point PointToScreen(Point p)
        {
            return FGrid.PointToScreen(p);
        }
    }
}
