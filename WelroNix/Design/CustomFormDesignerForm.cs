using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// What the grid's type editors open: the editor form for one of the grid's collections, the
    /// cells editor for its data, the columns, slides or views editor for those collections.
    /// Initialize makes the form from the settings, which are set before it; ShowDialog shows it
    /// and returns how it was closed. The form works on the grid itself, with the services of the
    /// grid's designer when the grid is sited.
    /// </summary>
    public class CustomFormDesignerForm : Component, ISupportInitialize
    {
        private nxCategory fCategories;
        private object fEdited;
        private Form fEditor;
        private string fFilter = string.Empty;
        private bool fFilterAnyCell;
        private bool fFilterColumn;
        private bool fFilterProperties;
        private NextGrid fGrid;
        private bool fInitializing;
        private string fTitle = string.Empty;

        public CustomFormDesignerForm(NextGrid grid, object edited)
        {
            fGrid = grid;
            fEdited = edited;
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
        /// The editor form Initialize made; null before.
        /// </summary>
        public Form Editor
        {
            get { return fEditor; }
        }

        /// <summary>
        /// The name of what is edited ("Cells", "Columns"); with FilterProperties set, the
        /// editor's property grids show only the properties of this category.
        /// </summary>
        public string Filter
        {
            get { return fFilter; }
            set { fFilter = value ?? string.Empty; }
        }

        /// <summary>
        /// Whether a filter on cells takes a row when any of its cells matches.
        /// </summary>
        public bool FilterAnyCell
        {
            get { return fFilterAnyCell; }
            set { fFilterAnyCell = value; }
        }

        /// <summary>
        /// Whether a filter on cells takes a cell when its column's caption matches.
        /// </summary>
        public bool FilterColumn
        {
            get { return fFilterColumn; }
            set { fFilterColumn = value; }
        }

        /// <summary>
        /// Whether Filter narrows the editor's property grids to its category.
        /// </summary>
        public bool FilterProperties
        {
            get { return fFilterProperties; }
            set { fFilterProperties = value; }
        }

        /// <summary>
        /// The caption of the editor form; empty keeps the editor's own.
        /// </summary>
        public string Title
        {
            get { return fTitle; }
            set { fTitle = value ?? string.Empty; }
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
        /// Makes the editor form for the edited collection, as the settings say. Nothing happens
        /// between BeginInit and EndInit, nor for an object no editor is made for.
        /// </summary>
        public void Initialize()
        {
            if (fInitializing)
                return;
            if (fEditor != null)
                fEditor.Dispose();
            IDesignerHost host = fGrid.Site == null ? null : (IDesignerHost)fGrid.Site.GetService(typeof(IDesignerHost));
            ITypeDescriptorContext context = new StandardValueEditorContext(fGrid);
            if (fEdited is nxGridData)
                fEditor = new nxCellsEditor(host, context);
            else if (fEdited is nxColumns)
                fEditor = new nxColumnsEditor(host, context);
            else if (fEdited is nxSlides)
                fEditor = new nxSlidesEditor(host, context);
            else if (fEdited is nxGridViews)
                fEditor = new nxViewsEditor(host, context);
            else
                fEditor = null;
            if (fEditor == null)
                return;
            if (fTitle.Length > 0)
                fEditor.Text = string.IsNullOrEmpty(fGrid.Name) ? fTitle : fTitle + " - " + fGrid.Name;
            if (fFilterProperties && fFilter.Length > 0)
                FilterPropertyGrids(fEditor);
        }

        /// <summary>
        /// Shows the editor form until it is closed; Cancel when Initialize made none.
        /// </summary>
        public DialogResult ShowDialog()
        {
            return fEditor == null ? DialogResult.Cancel : fEditor.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && fEditor != null)
            {
                fEditor.Dispose();
                fEditor = null;
            }
            base.Dispose(disposing);
        }

        private void FilterPropertyGrids(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                PropertyGrid grid = control as PropertyGrid;
                if (grid != null)
                    grid.BrowsableAttributes = new AttributeCollection(new CategoryAttribute(fFilter));
                else
                    FilterPropertyGrids(control);
            }
        }
    }
}
