using System.Collections.Generic;

namespace WelroNix
{
    /// <summary>
    /// The grid's data seen as a table: Rows lists the rows as the grid shows them, children of
    /// expanded rows after their parent, hidden and filtered rows left out.
    /// </summary>
    public class nxDataTable : nxGridData
    {
        public nxDataTable() : base() { }

        public List<nxGridRow> Rows
        {
            get
            {
                List<nxGridRow> rows = new List<nxGridRow>();
                AddShown(this, rows);
                return rows;
            }
        }

        private static void AddShown(nxGridRow parent, List<nxGridRow> rows)
        {
            if (parent.HasChildren == false) return;
            foreach (nxGridRow Row in parent.Children)
            {
                if (Row.Visible == false || Row.Filtered == true) continue;
                rows.Add(Row);
                if (Row.Expanded) AddShown(Row, rows);
            }
        }
    }
}
