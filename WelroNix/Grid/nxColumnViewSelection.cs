using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// The grid's selection as the views move it: the selected row and column, and the shown rows
    /// before and after a row.
    /// </summary>
    public class nxColumnViewSelection
    {
        private readonly nxColumnViewOwner FOwner;

        public nxColumnViewSelection(nxColumnViewOwner owner)
        {
            FOwner = owner;
        }

        public int CurrentRow
        {
            get { return FOwner.Grid.SelectedRow; }
        }

        public int FocusedRow
        {
            get { return FOwner.Grid.SelectedRow; }
        }

        public int CurrentColumn
        {
            get { return FOwner.Grid.SelectedColumn; }
            set { FOwner.Grid.SelectCell(value, FOwner.Grid.SelectedRow, Keys.None); }
        }

        /// <summary>
        /// Selects the selected row again, so that it is the current one.
        /// </summary>
        public void SelectCurrentRow()
        {
            FOwner.Grid.SelectCell(FOwner.Grid.SelectedColumn, FOwner.Grid.SelectedRow, Keys.None);
        }

        /// <summary>
        /// The shown row after row (before it when forward is false), -1 at the end.
        /// </summary>
        public int NextSibling(int row, bool forward)
        {
            VisibleRowCollection rows = FOwner.VisibleRows;
            int i = rows.IndexOf(row) + (forward ? 1 : -1);
            return i >= 0 && i < rows.Count && rows.IndexOf(row) >= 0 ? rows[i] : -1;
        }

        public int NextSibling(int row)
        {
            return NextSibling(row, true);
        }

        public void SelectedNext()
        {
            int next = NextSibling(CurrentRow, true);
            if (next >= 0)
                FOwner.Grid.SelectCell(CurrentColumn, next, Keys.None);
        }

        public void SelectedPrevious()
        {
            int previous = NextSibling(CurrentRow, false);
            if (previous >= 0)
                FOwner.Grid.SelectCell(CurrentColumn, previous, Keys.None);
        }
    }
}
