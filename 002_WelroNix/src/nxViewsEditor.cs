/*
 * A design-time form that edits the Views collection of the NextGrid handed in through the
 * descriptor context. Each view is a row of an inner grid whose row Tag holds the view object, and
 * RenderViews rebuilds all rows from the collection in order, so row index and collection index
 * match. Toolbar buttons create views from the Type in their Tag, move or delete the selected one,
 * or save and load the collection as XML or binary, while the property editor on the right shows
 * the selected row's view. Double-clicking a report or card view opens the columns editor for it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing.Imaging;
// The cells and rows of the views grid.
using Cell = WelroNix.nxGridCell;
using Row = WelroNix.nxGridRow;

namespace WelroNix
{
    public class nxViewsEditor : Form
    {
        /// <summary>
        /// The Quick Mode toggle, added to the toolbar at run time; it starts disabled and is
        /// enabled by ViewsGrid_CustomDrawCell.
        /// </summary>
        private CheckBox fCheckBox;
        private IDesignerHost fDesignerHost;
        /// <summary>
        /// The grid being edited; fViews is read from its Views property once, in the constructor.
        /// </summary>
        private WelroNix.NextGrid fGrid;
        /// <summary>
        /// Name of the edited grid, passed to Utilities.CreateTypeInstance with each new view.
        /// </summary>
        private string fGridname;
        private nxGridViews fViews;
        /// <summary>
        /// The editor's own list grid; its columns 0, 1 and 2 are name, type and columns.
        /// </summary>
        private NextGrid ViewsGrid;

        private nxTextColumn nameColumn;
        private nxTextColumn typeColumn; 
        private nxTextColumn editColumn;

        private ToolStrip toolStrip1;
        private ToolStripButton AddNxReportViewBtn;
        private ToolStripButton AddNxListViewBtn;
        private ToolStripButton AddNxIconViewBtn;
        private ToolStripButton AddNxSlideViewBtn;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripDropDownButton AddNxOther;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton UpButton;
        private ToolStripButton DownButton;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton DelViewBtn;
        private ToolStripButton ClrViewBtn;
        /// <summary>
        /// The single view of the editor's own list grid.
        /// </summary>
        private nxReportGridView nxReportGridView1;
        private SplitContainer splitContainer1;
        private nxPropertyEditor pgrViewProperties;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripButton saveViewsBtn;
        private ToolStripButton loadViewsBtn;
        private ToolStripSeparator toolStripSeparator5;
        private SaveFileDialog saveFileDialog1;
        private OpenFileDialog openFileDialog1;
        private IContainer components = null;


        #region - constructor and destructor
        public nxViewsEditor(IDesignerHost designerHost, ITypeDescriptorContext context)
        {
            // Comes first because it creates every control used below. context.Instance is cast
            // straight to NextGrid, so any other instance throws InvalidCastException; the rows
            // are built later, in ViewsEditor_Shown.
            InitializeComponent();

            pgrViewProperties.SelectedObjectsChanged +=
                new EventHandler(OnPropertyGridSelectedObjectChanged);

            fDesignerHost = designerHost;
            fGrid = (NextGrid)context.Instance;
            fViews = fGrid.Views;
            fGridname = fGrid.Name;

            FillNxOther();

            // Appended after the designer's items, so the checkbox sits at the end of the toolbar,
            // followed by a separator.
            fCheckBox = new CheckBox();
            fCheckBox.Text = "Quick Mode";
            fCheckBox.Checked = false;
            fCheckBox.Enabled = false;
            fCheckBox.BackColor = Color.Transparent;
            fCheckBox.CheckedChanged += new EventHandler(ModeButton_Click);
            toolStrip1.Items.Add(new ToolStripControlHost(fCheckBox));
            toolStrip1.Items.Add(new ToolStripSeparator());

            // Each Tag is the view Type that the button's Click handler creates.
            AddNxIconViewBtn.Tag = typeof(nxIconsGridView);
            AddNxListViewBtn.Tag = typeof(nxRowGridView);
            AddNxReportViewBtn.Tag = typeof(nxReportGridView);
            AddNxSlideViewBtn.Tag = typeof(nxSlidesGridView);

            //images for toolstrip
            LoadResourceBitmap(typeof(NextGrid).Assembly, AddNxIconViewBtn);
            // LoadResourceBitmap builds the resource name from the Names set in
            // InitializeComponent.
            LoadResourceBitmap(typeof(NextGrid).Assembly, AddNxListViewBtn);
            LoadResourceBitmap(typeof(NextGrid).Assembly, AddNxReportViewBtn);
            LoadResourceBitmap(typeof(NextGrid).Assembly, AddNxSlideViewBtn);

            UpdateStatusBar();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        public IDesignerHost DesignerHost
        {
            get { return fDesignerHost; }
            set { fDesignerHost = value; }
        }

        public nxGridViews Views
        {
            get { return fViews; }
            set { fViews = value; }
        }

        /// <summary>
        /// The grid row at ix must already exist, since UpdateRow indexes ViewsGrid.Rows directly;
        /// the View argument only supplies what that row shows.
        /// </summary>
        protected void AddView(nxGridView View)
        {
            int ix = fViews.AddNew();
            UpdateRow(View, ix);
        }
        /// <summary>
        /// The first matching test wins, so a type that also passes an earlier test gets that
        /// earlier index; unknown types get 0, as a text column does.
        /// </summary>
        protected int GetIndexOfColumnImage(nxUserColumn Column)
        {
            if ((Column is nxTextColumn)) return 0;
            if ((Column is nxImageColumn)) return 1;
            if ((Column is nxButtonColumn)) return 2;
            if ((Column is nxBooleanColumn)) return 3;
            if ((Column is nxComboBoxColumn)) return 4;
            if ((Column is nxActionColumn)) return 5;
            if ((Column is nxCurrencyColumn)) return 6;
            if ((Column is nxProgressColumn)) return 7;
            if ((Column is nxDateColumn)) return 8;
            if ((Column is nxStarColumn)) return 9;
            return 0;
        }
        /// <summary>
        /// Compares the short type name from GetName; any other view type, nxCardGridView included,
        /// gets -1.
        /// </summary>
        protected int GetIndexOfViewImage(string ViewName)
        {
            if (ViewName == "nxIconsGridView") return 0;
            if (ViewName == "nxReportGridView") return 1;
            if (ViewName == "nxRowGridView") return 2;
            if (ViewName == "nxSlidesGridView") return 3;

            return -1;
        }
        /// <summary>
        /// The status bar is refreshed on each property-grid selection change, as it is each time
        /// RenderViews lists the views after an add, move or load.
        /// </summary>
        protected void OnPropertyGridSelectedObjectChanged(object sender, EventArgs e)
        {
            UpdateStatusBar();
        }
        protected void UpdatePropertyGridSite()
        {
        }

        /// <summary>
        /// Unlike the report, row and Other handlers, this one never sets fGrid.AddDefaultColumns.
        /// RenderViews runs even when no instance was created.
        /// </summary>
        private void AddNxIconViewBtn_Click(object sender, EventArgs e)
        {
            //try to create a new instance of the view
            Type type = (Type)((ToolStripButton)sender).Tag;
            nxGridView view = (nxGridView)Utilities.CreateTypeInstance(type, fGridname, DesignerHost);
            if (view != null)
                fViews.Add(view);
            RenderViews();
        }
        private void AddNxListViewBtn_Click(object sender, EventArgs e)
        {
            //try to create a new instance of the view
            Type type = (Type)((ToolStripButton)sender).Tag;
            nxGridView view = (nxGridView)Utilities.CreateTypeInstance(type, fGridname, DesignerHost);
            if (view != null)
            {
                // When this is the first view, the edited grid is told to add its default columns.
                if (fViews.Count == 0)
                    fGrid.AddDefaultColumns = true;
                fViews.Add(view);
            }
            RenderViews();
        }
        private void AddNxOtherView_Click(object sender, EventArgs e)
        {
            // The menu item's Tag holds the Type, set in FillNxOther.
            Type type = (Type)((ToolStripMenuItem)sender).Tag;            
            nxGridView view = (nxGridView)Utilities.CreateTypeInstance(type, fGridname, DesignerHost);
            if (view != null)
            {
                if (fViews.Count == 0)
                    fGrid.AddDefaultColumns = true;
                fViews.Add(view);
            }
            RenderViews();
        }
        private void AddNxReportViewBtn_Click(object sender, EventArgs e)
        {
            //try to create a new instance of the view
            Type type = (Type)((ToolStripButton)sender).Tag;
            nxGridView view = (nxGridView)Utilities.CreateTypeInstance(type, fGridname, DesignerHost);
            if (view != null)
            {
                if (fViews.Count == 0)
                    fGrid.AddDefaultColumns = true;
                fViews.Add(view);
            }
            RenderViews();
        }
        /// <summary>
        /// Like the icon handler, it never asks for default columns.
        /// </summary>
        private void AddNxSlideViewBtn_Click(object sender, EventArgs e)
        {
            //try to create a new instance of the view
            Type type = (Type)((ToolStripButton)sender).Tag;
            nxGridView view = (nxGridView)Utilities.CreateTypeInstance(type, fGridname, DesignerHost);
            if (view != null)
                fViews.Add(view);
            RenderViews();
        }
        /// <summary>
        /// Each pass removes the row of the first selected cell and its view, re-reading
        /// SelectedCells[0] after every removal. The loop count is the number of rows that hold a
        /// selected cell, so several cells of one row remove that row once.
        /// </summary>
        private void DelViewBtn_Click(object sender, EventArgs e)
        {
            int selected = ViewsGrid.SelectedCells.Select(c => c.Row).Distinct().Count();
            if (selected == 0)
                return;

            ViewsGrid.BeginUpdate();
            for (int i = 0; i < selected; i++)
            {
                int ix = ViewsGrid.SelectedCells[0].Row.Index;
                // Views and rows are removed in step, which keeps their indexes matched; the list
                // is not rebuilt, only the status bar refreshed.
                fViews.Remove((nxGridView)ViewsGrid.Rows[ix].Tag);
                ViewsGrid.RemoveAt(ix);
            }
            ViewsGrid.EndUpdate();
            UpdateStatusBar();
        }
        /// <summary>
        /// The view is taken out of the collection and put back one index higher. The Tag of the
        /// selected cell's row is read after the removal, so it must still point to the same view;
        /// the list is then rebuilt with the moved view chosen.
        /// </summary>
        private void DownButton_Click(object sender, EventArgs e)
        {
            if (ViewsGrid.SelectedCells.Count == 0)
                return;
            Cell cell = ViewsGrid.SelectedCells[0];
            if (cell.Row.Index < ViewsGrid.Rows.Count - 1)
            {
                // With views A, B, C and B's row selected, B leaves index 1 and goes back in at 2,
                // giving A, C, B; the last row has nowhere to go and is left alone.
                int ix = cell.Row.Index + 1;
                fViews.Remove((nxGridView)ViewsGrid.Rows[cell.Row.Index].Tag);
                fViews.Insert(ix, (nxGridView)cell.Row.Tag);
                RenderViews();
                ViewsGrid.SelectCell(ViewsGrid.SelectedColumn, ix, Keys.None);
            }
        }
        private void FillNxOther()
        {
            // Cleared first so a second call does not duplicate entries; each item shows the
            // assembly-qualified name and keeps the Type in its Tag.
            AddNxOther.DropDownItems.Clear();
            AddNxOther.DropDownItems.Add("nxIconsGridView - AssemblyQualifiedName: " + typeof(nxIconsGridView).AssemblyQualifiedName, null, AddNxOtherView_Click).Tag = typeof(nxIconsGridView);
            AddNxOther.DropDownItems.Add("nxReportGridView - AssemblyQualifiedName: " + typeof(nxReportGridView).AssemblyQualifiedName, null, AddNxOtherView_Click).Tag = typeof(nxReportGridView);
            AddNxOther.DropDownItems.Add("nxRowGridView - AssemblyQualifiedName: " + typeof(nxRowGridView).AssemblyQualifiedName, null, AddNxOtherView_Click).Tag = typeof(nxRowGridView);
            AddNxOther.DropDownItems.Add("nxSlidesGridView - AssemblyQualifiedName: " + typeof(nxSlidesGridView).AssemblyQualifiedName, null, AddNxOtherView_Click).Tag = typeof(nxSlidesGridView);
        }
        private static void LoadResourceBitmap(Assembly asm, ToolStripItem tsi)
        {            
            // The resource name is built from the item's Name, e.g.
            // "WelroNix.Resources.ViewsEditor.AddNxIconViewBtn.bmp". If there is no such
            // resource, the button keeps no image.
            System.IO.Stream strm = asm.GetManifestResourceStream("WelroNix.Resources.ViewsEditor." + tsi.Name + ".bmp");
            if (strm != null)
            {
                tsi.Image = Image.FromStream(strm);
                strm.Close();
            }
        }
        private string GetName(nxGridView View)
        {
            // Short type name without namespace, e.g. "nxReportGridView"; it fills the Type column
            // and picks the row image.
            Type t = View.GetType();
            return t.Name;
        }
        private void loadViewsBtn_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "Xml file (*.xml)|*.xml|Binary (*.bin)|*.bin";
            openFileDialog1.Title = "Load";
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Only a ".bin" extension, matched in any case, loads binary; any other file is
                // read as XML, and the list is rebuilt after loading.
                if (System.IO.Path.GetExtension(openFileDialog1.FileName).ToLower() == ".bin")
                    Views.LoadBinaryFile(openFileDialog1.FileName);
                else
                    Views.LoadXmlFile(openFileDialog1.FileName);
                RenderViews();
            }
        }
        private void ModeButton_Click(object sender, EventArgs e)
        {
            // The checkbox is disabled while every row is refilled and enabled again afterwards.
            // Quick mode hides column 2 and makes UpdateRow write the name into column 1; rows are
            // found by IndexOf, so row i must show view i.
            fCheckBox.Enabled = false;
            ViewsGrid.Columns[2].Visible = !fCheckBox.Checked;
            NextGrid theGrid = ViewsGrid;
            foreach (nxGridView view in fViews)
            {
                this.UpdateRow(view, fViews.IndexOf(view));
            }
            theGrid.AdjustColumns();
            fCheckBox.Enabled = true;
        }
        private void nxViewsEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs whenever the form closes, whatever the dialog result.
            fGrid.ResetClass();
        }
        private void pgrViewProperties_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
        }
        private void RenderViews()
        {
            ViewsGrid.BeginUpdate();

            // Clearing first means no row survives from an earlier listing.
            ViewsGrid.Rows.Clear();

            foreach (nxGridView View in fViews)
            {
                int ix = ViewsGrid.Rows.Add();

                // Row and first cell both take the view as Tag: the row Tag feeds the move, delete
                // and selection handlers, the cell Tag the double-click.
                Cell r = ViewsGrid.Cells[0, ix];
                r.Tag = View;
                ViewsGrid.Rows[ix].Tag = View;

                UpdateRow(View, ix);
            }
            // The Type column always shows; column 2 shows unless the mode checkbox is on, as in
            // ModeButton_Click.
            ViewsGrid.Columns[1].Visible = true;
            ViewsGrid.Columns[2].Visible = !fCheckBox.Checked;
            // The three columns from InitializeComponent are the only ones; the grid is kept from
            // generating its own.
            ViewsGrid.AutoGenerateColumns = false;
            ViewsGrid.EndUpdate();
            UpdateStatusBar();
        }
        private void saveViewsBtn_Click(object sender, EventArgs e)
        {
            // An empty collection is never saved; the dialog does not even open.
            if (Views.Count == 0)
                return;
            saveFileDialog1.Filter = "Xml file (*.xml)|*.xml|Binary (*.bin)|*.bin";
            saveFileDialog1.Title = "Save";
            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Same extension rule as loading.
                if (System.IO.Path.GetExtension(saveFileDialog1.FileName).ToLower() == ".bin")
                    Views.SaveBinaryFile(saveFileDialog1.FileName);
                else
                    Views.SaveXmlFile(saveFileDialog1.FileName);
            }
        }
        private void UpButton_Click(object sender, EventArgs e)
        {
            if (ViewsGrid.SelectedCells.Count == 0)
                return;
            Cell cell = ViewsGrid.SelectedCells[0];
            // Row 0 stays put. Otherwise the view is taken out and put back one index lower: with
            // A, B, C and C selected, C goes from 2 to 1, giving A, C, B, and the same column is
            // then selected on the new row.
            if (cell.Row.Index > 0)
            {                
                int ix = cell.Row.Index - 1;
                fViews.Remove((nxGridView)cell.Row.Tag);
                fViews.Insert(ix, (nxGridView)cell.Row.Tag);                
                RenderViews();
                ViewsGrid.SelectCell(ViewsGrid.SelectedColumn, ix, Keys.None);
            }
        }
        private void UpdateRow(nxGridView View, int rowIndex)
        {
            Row r = ViewsGrid.Rows[rowIndex];
            // The image follows the view's type name, so a view outside the four known types gets
            // index -1.
            r.ImageIndex = GetIndexOfViewImage(GetName(View));
            // Quick mode writes only the name, into column 1, and leaves the other cells as they
            // were; the normal layout writes name and type and stores the view in column 2's Tag
            // for the double-click, with '\0' as its shown value.
            if (this.fCheckBox.Checked)
            {
                r.Cells[1].Value = View.Name;
            }
            else
            {
                r.Cells[0].Value = View.Name;
                r.Cells[1].Value = GetName(View);
                r.Cells[2].Tag = View;
                r.Cells[2].Value = '\0';
            }
            ViewsGrid.Invalidate();
        }
        private void UpdateStatusBar()
        {
            // Counts the views in fViews, not the grid rows.
            toolStripStatusLabel1.Text = "Total View(s): " + fViews.Count.ToString();                
        }
        private void ViewsEditor_Shown(object sender, EventArgs e)
        {
            // Rows are first built when the form is shown, not in the constructor.
            RenderViews();
        }
        private void ViewsGrid_CellDoubleClick(object sender, nxCellEventArgs e)
        {
            // Column 1 never opens the editor; columns 0 and 2 do when their cell Tag is a report
            // or card view.
            if (e.ColumnIndex == 1)
                return;
            if (!((e.Cell.Tag is nxReportGridView) || (e.Cell.Tag is nxCardGridView)))
                return;            
            nxGridView view = (nxGridView)e.Cell.Tag;            
            
            // The designer host is the one this editor was given (none at run time).
            nxColumnsEditor dlg = new nxColumnsEditor(fDesignerHost, new StandardValueEditorContext(view.gType));
            
            // The columns editor takes this form's icon and the view type in its title, and runs
            // modally over this form.
            dlg.Icon = this.Icon;            
            dlg.Text += " - " + this.GetName(view);
            dlg.ShowDialog(this);
        }
        private void ViewsGrid_CustomDrawCell(object sender, PaintEventArgs e, int x, int y, Rectangle cellRectangle, bool selected, bool focused)
        {
            // The checkbox is enabled once a cell of column 2 is painted while the grid has the
            // focus (the grid paints its whole body, so the clip is never one cell's rectangle).
            if ((x == 2) && (focused))
                fCheckBox.Enabled = true;
        }
        /// <summary>
        /// The grid's CustomDrawCell passes the cell's paint state; this reads it as selected and
        /// focused.
        /// </summary>
        private void ViewsGrid_CustomDrawCell(object sender, PaintEventArgs e, int x, int y, Rectangle cellRectangle, nxCellPaintState cellState)
        {
            ViewsGrid_CustomDrawCell(sender, e, x, y, cellRectangle, (cellState & nxCellPaintState.Selected) != 0, (cellState & nxCellPaintState.Focused) != 0);
        }
        private void ViewsGrid_SelectionChanged(object sender, nxCellEventArgs e)
        {
            // With several rows selected, the last one holding a view ends up in the property
            // editor; with none, the editor is cleared.
            int i = 0;
            foreach (Cell cell in e.Grid.SelectedCells)                
            {
                    if (cell.Row.Tag is nxGridView)
                    {
                        pgrViewProperties.SelectedObject = (nxGridView)cell.Row.Tag;
                        i++;
                    }
            }
            if (i == 0)
                pgrViewProperties.SelectedObject = null;
        }

        /// <summary>
        /// Builds and wires all controls between SuspendLayout and ResumeLayout. The list grid gets
        /// three text columns in the order name, type, columns, which other methods reach as 0, 1
        /// and 2. The split container is added first and the tool strip last; in Windows Forms the
        /// last-added control docks first, so the tool strip takes the top, the status strip the
        /// bottom, and the split container fills what is left.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolStrip1 = new ToolStrip();
            this.AddNxReportViewBtn = new ToolStripButton();
            this.AddNxListViewBtn = new ToolStripButton();
            this.AddNxIconViewBtn = new ToolStripButton();
            this.AddNxSlideViewBtn = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.AddNxOther = new ToolStripDropDownButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.UpButton = new ToolStripButton();
            this.DownButton = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.DelViewBtn = new ToolStripButton();
            this.ClrViewBtn = new ToolStripButton();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.saveViewsBtn = new ToolStripButton();
            this.loadViewsBtn = new ToolStripButton();
            this.ViewsGrid = new NextGrid();
            this.nameColumn = new nxTextColumn();
            this.typeColumn = new nxTextColumn();
            this.editColumn = new nxTextColumn();
            this.nxReportGridView1 = new nxReportGridView();
            this.splitContainer1 = new SplitContainer();
            this.pgrViewProperties = new nxPropertyEditor();
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.saveFileDialog1 = new SaveFileDialog();
            this.openFileDialog1 = new OpenFileDialog();
            this.toolStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.AddNxReportViewBtn,
                this.AddNxListViewBtn,
                this.AddNxIconViewBtn,
                this.AddNxSlideViewBtn,
                this.toolStripSeparator1,
                this.AddNxOther,
                this.toolStripSeparator2,
                this.UpButton,
                this.DownButton,
                this.toolStripSeparator3,
                this.DelViewBtn,
                this.ClrViewBtn,
                this.toolStripSeparator5,
                this.saveViewsBtn,
                this.loadViewsBtn});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.TabIndex = 0;
            // 
            // AddNxReportViewBtn
            // 
            this.AddNxReportViewBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.AddNxReportViewBtn.Name = "AddNxReportViewBtn";
            this.AddNxReportViewBtn.Text = "Add Report View";
            this.AddNxReportViewBtn.Click += new EventHandler(this.AddNxReportViewBtn_Click);
            // 
            // AddNxListViewBtn
            // 
            this.AddNxListViewBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.AddNxListViewBtn.Name = "AddNxListViewBtn";
            this.AddNxListViewBtn.Text = "Add Row View";
            this.AddNxListViewBtn.Click += new EventHandler(this.AddNxListViewBtn_Click);
            // 
            // AddNxIconViewBtn
            // 
            this.AddNxIconViewBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.AddNxIconViewBtn.Name = "AddNxIconViewBtn";
            this.AddNxIconViewBtn.Text = "Add Icon View";
            this.AddNxIconViewBtn.Click += new EventHandler(this.AddNxIconViewBtn_Click);
            // 
            // AddNxSlideViewBtn
            // 
            this.AddNxSlideViewBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.AddNxSlideViewBtn.Name = "AddNxSlideViewBtn";
            this.AddNxSlideViewBtn.Text = "Add Slides View";
            this.AddNxSlideViewBtn.Click += new EventHandler(this.AddNxSlideViewBtn_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // AddNxOther
            // 
            this.AddNxOther.Name = "AddNxOther";
            this.AddNxOther.Text = "Other";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // UpButton
            // 
            this.UpButton.Name = "UpButton";
            this.UpButton.Text = "Up";
            this.UpButton.Click += new EventHandler(this.UpButton_Click);
            // 
            // DownButton
            // 
            this.DownButton.Name = "DownButton";
            this.DownButton.Text = "Down";
            this.DownButton.Click += new EventHandler(this.DownButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // DelViewBtn
            // 
            this.DelViewBtn.Name = "DelViewBtn";
            this.DelViewBtn.Text = "Delete";
            this.DelViewBtn.Click += new EventHandler(this.DelViewBtn_Click);
            // 
            // ClrViewBtn
            // 
            this.ClrViewBtn.Name = "ClrViewBtn";
            this.ClrViewBtn.Text = "Clear";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // saveViewsBtn
            // 
            this.saveViewsBtn.Name = "saveViewsBtn";
            this.saveViewsBtn.Text = "Save";
            this.saveViewsBtn.Click += new EventHandler(this.saveViewsBtn_Click);
            // 
            // loadViewsBtn
            // 
            this.loadViewsBtn.Name = "loadViewsBtn";
            this.loadViewsBtn.Text = "Load";
            this.loadViewsBtn.Click += new EventHandler(this.loadViewsBtn_Click);
            // 
            // ViewsGrid
            // 
            this.ViewsGrid.Dock = DockStyle.Fill;
            this.ViewsGrid.Name = "ViewsGrid";
            this.ViewsGrid.TabIndex = 0;
            this.ViewsGrid.Views.Add(this.nxReportGridView1);
            this.ViewsGrid.Columns.Add(this.nameColumn);
            this.ViewsGrid.Columns.Add(this.typeColumn);
            this.ViewsGrid.Columns.Add(this.editColumn);
            this.nameColumn.Header.Text = "Name";
            this.typeColumn.Header.Text = "Type";
            this.editColumn.Header.Text = "Columns";
            this.ViewsGrid.CellDoubleClick += this.ViewsGrid_CellDoubleClick;
            this.ViewsGrid.CustomDrawCell += this.ViewsGrid_CustomDrawCell;
            this.ViewsGrid.SelectionChanged += this.ViewsGrid_SelectionChanged;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.ViewsGrid);
            this.splitContainer1.Panel2.Controls.Add(this.pgrViewProperties);
            this.splitContainer1.TabIndex = 1;
            // 
            // pgrViewProperties
            // 
            this.pgrViewProperties.Dock = DockStyle.Fill;
            this.pgrViewProperties.Name = "pgrViewProperties";
            this.pgrViewProperties.TabIndex = 0;
            this.pgrViewProperties.PropertyValueChanged += new PropertyValueChangedEventHandler(this.pgrViewProperties_PropertyValueChanged);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripStatusLabel1});
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.TabIndex = 2;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            // 
            // nxViewsEditor
            // 
            this.ClientSize = new Size(600, 400);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "nxViewsEditor";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Views Editor";
            this.Shown += new EventHandler(this.ViewsEditor_Shown);
            this.FormClosing += new FormClosingEventHandler(this.nxViewsEditor_FormClosing);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
