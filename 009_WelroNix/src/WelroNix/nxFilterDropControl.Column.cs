using System;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// The column half of nxFilterDropControl: the text box edits the filter of the column the
    /// drop-down is shown for, and the grid filters its rows as the text changes.
    /// </summary>
    public partial class nxFilterDropControl
    {
        private InxColumn FUserColumn;

        /// <summary>
        /// The column whose filter the drop-down edits: a text or number column.
        /// </summary>
        public InxColumn UserColumn
        {
            get { return FUserColumn; }
            set
            {
                FUserColumn = null;
                FilterTextBox.Text = FilterOf(value);
                FUserColumn = value;
            }
        }

        private static string FilterOf(InxColumn column)
        {
            if (column is nxTextColumn) return ((nxTextColumn)column).Filter;
            if (column is nxNumberColumn) return ((nxNumberColumn)column).Filter;
            return "";
        }

        /// <summary>
        /// A text filters the cells of a text or number column; no text lets all rows through.
        /// Another column's filter stays as its own settings make it.
        /// </summary>
        private void FilterTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!(FUserColumn is nxTextColumn) && !(FUserColumn is nxNumberColumn))
                return;
            string filter = FilterTextBox.Text;
            FUserColumn.FilterEnabled = filter.Length > 0;
            if (FUserColumn is nxTextColumn)
                ((nxTextColumn)FUserColumn).Filter = filter;
            else if (FUserColumn is nxNumberColumn)
                ((nxNumberColumn)FUserColumn).Filter = filter;
            if (FUserColumn.Grid != null)
                FUserColumn.Grid.Filter();
        }
    }
}
