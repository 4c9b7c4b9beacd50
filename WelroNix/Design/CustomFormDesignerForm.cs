using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// The dialog the grid's type editors open: the items of one of the grid's collections
    /// (cells, columns, slides or views) listed on the left, the properties of the chosen item on
    /// the right. Filter narrows the list to the items whose text contains it; the settings are
    /// read by Initialize, so they are set before it is called.
    /// </summary>
    public class CustomFormDesignerForm : Form, ISupportInitialize
    {
        private nxCategory fCategories;
        private object fEdited;
        private string fFilter = string.Empty;
        private bool fFilterAnyCell;
        private bool fFilterColumn;
        private bool fFilterProperties;
        private NextGrid fGrid;
        private bool fInitializing;
        private ListBox fItems;
        private PropertyGrid fProperties;

        public CustomFormDesignerForm(NextGrid grid, object edited)
        {
            fGrid = grid;
            fEdited = edited;
            Size = new Size(640, 420);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            fProperties = new PropertyGrid();
            fProperties.Dock = DockStyle.Fill;
            fItems = new ListBox();
            fItems.Dock = DockStyle.Left;
            fItems.Width = 200;
            fItems.SelectedIndexChanged += new EventHandler(OnItemSelected);
            Controls.Add(fProperties);
            Controls.Add(fItems);
        }

        /// <summary>
        /// The property categories the editor is meant for.
        /// </summary>
        public nxCategory Categories
        {
            get { return fCategories; }
            set { fCategories = value; }
        }

        /// <summary>
        /// Only the items whose text contains this are listed; empty lists them all.
        /// </summary>
        public string Filter
        {
            get { return fFilter; }
            set { fFilter = value ?? string.Empty; }
        }

        /// <summary>
        /// With a filter, a cell is listed when any cell of its row matches, not only itself.
        /// </summary>
        public bool FilterAnyCell
        {
            get { return fFilterAnyCell; }
            set { fFilterAnyCell = value; }
        }

        /// <summary>
        /// With a filter, a cell is listed when its column's caption matches.
        /// </summary>
        public bool FilterColumn
        {
            get { return fFilterColumn; }
            set { fFilterColumn = value; }
        }

        /// <summary>
        /// The filter also selects the properties shown: only those whose name contains it.
        /// </summary>
        public bool FilterProperties
        {
            get { return fFilterProperties; }
            set { fFilterProperties = value; }
        }

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public void BeginInit()
        {
            fInitializing = true;
        }

        public void EndInit()
        {
            fInitializing = false;
        }

        /// <summary>
        /// Fills the list with the items that pass the filter and shows the first one.
        /// </summary>
        public void Initialize()
        {
            if (fInitializing)
                return;
            fItems.BeginUpdate();
            fItems.Items.Clear();
            foreach (object item in Items())
                if (Matches(item))
                    fItems.Items.Add(item);
            fItems.EndUpdate();
            if (fFilterProperties && fFilter.Length > 0)
                fProperties.BrowsableAttributes = new AttributeCollection(new CategoryAttribute(fFilter));
            if (fItems.Items.Count > 0)
                fItems.SelectedIndex = 0;
        }

        private IEnumerable Items()
        {
            nxGridData data = fEdited as nxGridData;
            if (data != null)
            {
                List<object> cells = new List<object>();
                foreach (nxGridRow row in data)
                    foreach (nxGridCell cell in row.Cells)
                        cells.Add(cell);
                return cells;
            }
            IEnumerable items = fEdited as IEnumerable;
            return items != null ? items : new object[] { fEdited };
        }

        private bool Matches(object item)
        {
            if (fFilter.Length == 0 || fFilterProperties)
                return true;
            if (Contains(item))
                return true;
            nxGridCell cell = item as nxGridCell;
            if (cell == null)
                return false;
            if (fFilterColumn && fGrid.Columns.Exists(cell.Location.X) && Contains(fGrid.Columns[cell.Location.X].Header.Text))
                return true;
            if (fFilterAnyCell && fGrid.Data.Exists(cell.Location.Y))
                foreach (nxGridCell other in fGrid.Data[cell.Location.Y].Cells)
                    if (Contains(other))
                        return true;
            return false;
        }

        private bool Contains(object item)
        {
            string text = Convert.ToString(item);
            return text != null && text.IndexOf(fFilter, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        private void OnItemSelected(object sender, EventArgs e)
        {
            fProperties.SelectedObject = fItems.SelectedItem;
        }
    }
}
