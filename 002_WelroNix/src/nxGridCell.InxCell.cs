using System;
using System.Drawing;

namespace WelroNix
{
    /// <summary>
    /// The InxCell half of nxGridCell: the value, its text, and where the cell stands.
    /// </summary>
    public partial class nxGridCell
    {
        /// <summary>
        /// The location of no cell: hot, pressed and text-fit cells start here.
        /// </summary>
        public static readonly Point EmptyPoint = new Point(-1, -1);

        /// <summary>
        /// Set by nxGridCells on the first cell of a row.
        /// </summary>
        internal bool fisfirst;

        private bool FSelected;

        /// <summary>
        /// Raised when Value is set; nxGridCells passes it on as its OnCellChanged.
        /// </summary>
        public event EventHandler OnValueChanged;

        public string DisplayText
        {
            get { return Convert.ToString(FValue); }
        }

        /// <summary>
        /// X is the column (the cell's index in its row), Y the row's index in the whole tree.
        /// </summary>
        public Point Location
        {
            get
            {
                if (FCells == null) return new Point(FCol, FRow);
                return new Point(FCells.IndexOf(this), FCells.Row == null ? FRow : FCells.Row.AbsoluteIndex);
            }
        }

        public string Name
        {
            get { return FName; }
            set { FName = value; }
        }

        public bool Selected
        {
            get { return FSelected; }
            set { FSelected = value; }
        }

        public object Value
        {
            get { return FValue; }
            set
            {
                FValue = value;
                if (OnValueChanged != null) OnValueChanged(this, EventArgs.Empty);
                // A cell of a column that updates immediately has its grid repainted at once.
                NextGrid grid = FCells == null || FCells.Row == null ? null : FCells.Row.Grid;
                int column = grid == null ? -1 : FCells.IndexOf(this);
                if (grid != null && grid.Columns.Exists(column) && grid.Columns[column].UpdateImmediate)
                    grid.Redraw();
            }
        }

        /// <summary>
        /// The value a cell action reports while the mouse is over the cell.
        /// </summary>
        public object HotValue
        {
            get { return FValue; }
        }

        /// <summary>
        /// The value a cell action reports while the cell is pressed.
        /// </summary>
        public object PressedValue
        {
            get { return FValue; }
        }

        /// <summary>
        /// The value the text-fit tip shows for a cell whose text does not fit.
        /// </summary>
        public object TextFitValue
        {
            get { return DisplayText; }
        }

        public override string ToString()
        {
            return DisplayText;
        }
    }
}
