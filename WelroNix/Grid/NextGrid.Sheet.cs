namespace WelroNix
{
    using System.ComponentModel;
    using System.Drawing;

    /// <summary>
    /// The members of NextGrid that the sheet calculations (nxGridBridge, nxSheetMethods) read.
    /// </summary>
    public partial class NextGrid
    {
        nxSheet FSheet;
        double FDefaultColWidth = 80;

        /// <summary>
        /// Number of rows of the grid data, children of rows included.
        /// </summary>
        [Browsable(false)]
        public int RowCount
        {
            get { return Data.NodeCount; }
        }

        /// <summary>
        /// Number of columns.
        /// </summary>
        [Browsable(false)]
        public int ColCount
        {
            get { return Columns.Count; }
        }

        /// <summary>
        /// Column width the sheet assumes when it estimates the visible cells; 80 like a new column.
        /// </summary>
        [DefaultValue(80d)]
        public double DefaultColWidth
        {
            get { return FDefaultColWidth; }
            set { FDefaultColWidth = value; }
        }

        /// <summary>
        /// Row height of the active view, 0 without a view.
        /// </summary>
        [Browsable(false)]
        public float DefaultRowHeight
        {
            get { return ActiveView != null ? ActiveView.RowHeight : 0; }
        }

        /// <summary>
        /// First visible cell: X the column at the left edge of the view, found from the horizontal
        /// scroll position (columns are scrolled by pixels), Y the first visible row.
        /// </summary>
        [Browsable(false)]
        public Point OffsetXY
        {
            get { nxUserColumn first = Columns.GetColumnAt(HorzScrollBar.Position); return new Point(first != null ? first.Index : 0, FirstVisibleRow); }
        }

        /// <summary>
        /// The sheet of the grid's cells, made on first use.
        /// </summary>
        [Browsable(false)]
        public nxSheet Sheet
        {
            get
            {
                if (FSheet == null)
                    FSheet = new nxSheet(this);
                return FSheet;
            }
        }
    }
}
