namespace WelroNix
{
    /// <summary>
    /// A row view's selected row seen as the current record of a data set.
    /// </summary>
    public class nxGridDataset
    {
        private readonly nxGridView fView;

        public nxGridDataset(nxGridView view)
        {
            fView = view;
        }

        /// <summary>
        /// True when there are rows to move over.
        /// </summary>
        public bool Active
        {
            get { return fView.RowCount > 0; }
        }

        /// <summary>
        /// The current record: the selected row, from 0.
        /// </summary>
        public int RecNo
        {
            get { return fView.SelectedCell.Y; }
            set
            {
                int column = fView.SelectedCell.X < 0 ? 0 : fView.SelectedCell.X;
                fView.GridControl.SelectCell(column, value, System.Windows.Forms.Keys.None);
            }
        }

        /// <summary>
        /// True while a cell value is being edited and not yet written.
        /// </summary>
        public bool UpdatesPending
        {
            get { return (fView.GridControl.InplaceEdit != null) && fView.GridControl.InplaceEdit.Visible; }
        }

        public void MoveBy(int distance)
        {
            RecNo = RecNo + distance;
        }
    }
}
