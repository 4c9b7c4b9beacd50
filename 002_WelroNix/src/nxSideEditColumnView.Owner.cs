using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// The other half of nxSideEditColumnView: the grid as the view sees it (ColumnViewOwner),
    /// the cell's value as a number the view changes (CurrentValue), and the key handlers the
    /// track bar view builds on.
    /// </summary>
    public partial class nxSideEditColumnView
    {
        private nxColumnViewOwner FColumnViewOwner;

        /// <summary>
        /// The grid of the view's column, null while the column is in no grid.
        /// </summary>
        protected nxColumnViewOwner ColumnViewOwner
        {
            get
            {
                NextGrid grid = Grid;
                if (grid == null)
                    return null;
                if (FColumnViewOwner == null || FColumnViewOwner.Grid != grid)
                    FColumnViewOwner = new nxColumnViewOwner(grid, this);
                return FColumnViewOwner;
            }
        }

        /// <summary>
        /// The cell the view is on.
        /// </summary>
        protected Rectangle Rectangle
        {
            get { return ClientRectangle; }
        }

        /// <summary>
        /// The column as a track bar column, null for the other side-edit columns.
        /// </summary>
        protected nxTrackBarColumn TrackBarColumn
        {
            get { return Column as nxTrackBarColumn; }
        }

        /// <summary>
        /// The height of the bar: the track bar column's, 4 pixels for the others.
        /// </summary>
        protected int TrackHeight
        {
            get { return TrackBarColumn != null ? TrackBarColumn.TrackHeight : 4; }
        }

        /// <summary>
        /// The cell's value as a number (0 for an empty cell); setting it writes the number into
        /// the cell.
        /// </summary>
        protected ValueViewState CurrentValue
        {
            get { return new ValueViewState(Value == null ? 0 : Convert.ToDouble(Value)); }
            set
            {
                Value = value.Value;
                if (Cell != null)
                    Cell.Value = value.Value;
            }
        }

        /// <summary>
        /// The view itself takes no keys; the track bar view moves its value with them.
        /// </summary>
        public virtual void OnKeyDown(KeyEventArgs e)
        {
        }

        public virtual void OnKeyPress(KeyPressEventArgs e)
        {
        }
    }
}
