using System.Collections;
using System.Drawing;

namespace WelroNix
{
    /// <summary>
    /// What the design-time editors keep in a cell of their own grids: the row it stands in, the
    /// column and cell view it stands for, an image and a tag.
    /// </summary>
    public partial class nxGridCell
    {
        private bool fAllowEdit = true;
        private object fColumnObject;
        private string fColumnName;
        private Image fImage;
        private object fTag;
        private InxColumnView fView;

        /// <summary>
        /// A cell holding value, not yet in a row.
        /// </summary>
        public nxGridCell(object value) : this()
        {
            FValue = value;
        }

        /// <summary>
        /// Whether the cell may be edited in place.
        /// </summary>
        public bool AllowEdit
        {
            get { return fAllowEdit; }
            set { fAllowEdit = value; }
        }

        /// <summary>
        /// The column the cell stands for in an editor's list of columns.
        /// </summary>
        public object ColumnObject
        {
            get { return fColumnObject; }
            set { fColumnObject = value; }
        }

        /// <summary>
        /// The name of that column, or of the view the cell shows.
        /// </summary>
        public string ColumnName
        {
            get { return fColumnName; }
            set { fColumnName = value; }
        }

        public Image Image
        {
            get { return fImage; }
            set { fImage = value; }
        }

        /// <summary>
        /// The items the cell holds: the elements of a list value, else the value alone.
        /// </summary>
        public IList Items
        {
            get
            {
                IList list = FValue as IList;
                return list != null ? list : new object[] { FValue };
            }
        }

        /// <summary>
        /// The row the cell stands in, when it was added through its row.
        /// </summary>
        public nxGridRow Row
        {
            get { return FCells == null ? null : FCells.Row; }
        }

        public object Tag
        {
            get { return fTag; }
            set { fTag = value; }
        }

        /// <summary>
        /// The cell view that shows the cell.
        /// </summary>
        public InxColumnView View
        {
            get { return fView; }
            set { fView = value; }
        }
    }
}
