using System.Drawing;

namespace WelroNix
{
    /// <summary>
    /// Where a column stands in its grid: its neighbours in display order, the columns its Span
    /// covers, and its header, cell and footer areas. nxColumns gives each column it holds one
    /// (nxUserColumn.UpdateColumn) and takes it back when the column leaves.
    /// </summary>
    public class nxColumnLayout
    {
        private nxColumns FColumns;
        private nxUserColumn FColumn;

        public nxColumnLayout(nxColumns columns, nxUserColumn column)
        {
            FColumns = columns;
            FColumn = column;
        }

        public nxColumns Columns
        {
            get { return FColumns; }
        }

        public InxGridControl GridControl
        {
            get { return FColumns == null ? null : FColumns.Owner; }
        }

        /// <summary>
        /// Grid columns lie in the body of the grid.
        /// </summary>
        public nxColumnArea Area
        {
            get { return nxColumnArea.Body; }
        }

        public nxUserColumn NextColumn
        {
            get { return FColumns.GetNextColumn(FColumn); }
        }

        public nxUserColumn PrevColumn
        {
            get { return FColumns.GetPrevColumn(FColumn); }
        }

        public InxColumn ParentColumn
        {
            get { return FColumns.ParentColumn(FColumn); }
        }

        /// <summary>
        /// Whether the column draws across the columns after it (its Span is more than one).
        /// </summary>
        public bool Spanned
        {
            get { return FColumn.Span > 1; }
        }

        /// <summary>
        /// The last column the Span covers, counting visible columns in display order; the column
        /// itself when it spans no other.
        /// </summary>
        public nxUserColumn LastSpanned
        {
            get
            {
                nxUserColumn last = FColumn;
                for (int i = 1; i < FColumn.Span; i++)
                {
                    nxUserColumn next = FColumns.GetNextColumn(last);
                    if (next == null) break;
                    last = next;
                }
                return last;
            }
        }

        /// <summary>
        /// The width of the column and of the columns its Span covers.
        /// </summary>
        public int SpanWidth
        {
            get { return LastSpanned.Right - FColumn.Left; }
        }

        /// <summary>
        /// The column's whole height in the grid.
        /// </summary>
        public Rectangle ClientBounds
        {
            get { return new Rectangle(FColumn.Left, 0, FColumn.Width, GridControl == null ? 0 : GridControl.ClientRectangle.Height); }
        }

        /// <summary>
        /// The part above the active view's body: the header.
        /// </summary>
        public Rectangle HeaderBounds
        {
            get
            {
                Rectangle body = BodyRectangle;
                return new Rectangle(FColumn.Left, 0, FColumn.Width, body.Top);
            }
        }

        /// <summary>
        /// The part beside the active view's body: the data cells.
        /// </summary>
        public Rectangle CellBounds
        {
            get
            {
                Rectangle body = BodyRectangle;
                return new Rectangle(FColumn.Left, body.Top, FColumn.Width, body.Height);
            }
        }

        /// <summary>
        /// The part below the active view's body: the footer.
        /// </summary>
        public Rectangle FooterBounds
        {
            get
            {
                Rectangle body = BodyRectangle, client = ClientBounds;
                return new Rectangle(FColumn.Left, body.Bottom, FColumn.Width, client.Bottom - body.Bottom);
            }
        }

        private Rectangle BodyRectangle
        {
            get
            {
                if (GridControl == null || GridControl.ActiveView == null) return ClientBounds;
                return GridControl.ActiveView.BodyRectangle;
            }
        }

        /// <summary>
        /// Moves the column to position in display order; at its place already, the column only
        /// takes the position as its own.
        /// </summary>
        public void Move(nxUserColumn column, int position)
        {
            int current = FColumns.DisplayIndexOf(column);
            if (current == position || current < 0)
                column.FPosition = position;
            else
                FColumns.ChangePosition(current, position);
        }

        /// <summary>
        /// Lets go of the collection, once the column has left it.
        /// </summary>
        public void Free()
        {
            FColumns = null;
        }

        /// <summary>
        /// Takes the column's display position from the collection, after it was added or moved.
        /// </summary>
        public void UpdateSizes()
        {
            if (FColumns == null) return;
            int position = FColumns.DisplayIndexOf(FColumn);
            if (position >= 0) FColumn.FPosition = position;
        }

        public void Refresh(nxColumnArea area)
        {
            if (GridControl != null) GridControl.Invalidate(FColumn, area);
        }
    }
}
