/*
 * Lets a designer edit a NextGrid's columns, rows, cells and views through a preview grid
 * (CellsGrid) and a PropertyGrid. The constructor snapshots the edited grid's Name, Xml and
 * RowHeight, fills the "Cells" drop-down from nxCommonUtilities.GetAllNxObjects, and hosts a mode
 * checkbox in the toolbar. Selection changes in CellsGrid call UpdateSelectedObject, which shows
 * the current column, cell or row in the PropertyGrid, and UpdateButtons, which enables toolbar
 * items from the current part type and the checkbox. With the checkbox checked, RenderColumns and
 * RenderRows fill the preview and resize the edited grid's rows. Closing with Tag "NotOk" writes
 * the snapshot Xml back to the edited grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace WelroNix
{
    /// <summary>
    /// Class Cells editor the editor for <see cref="NextGrid.Columns"/> <see cref="NextGrid.Rows"/> of the <see cref="NextGrid"/> Control.
    /// </summary>
    public class nxCellsEditor : Form
    {
        /// <summary>
        /// Its Checked state picks between the two modes and gates RenderColumns, RenderRows and
        /// the add, clear and delete toolbar items.
        /// </summary>
        private CheckBox fCheckBox;
        private IDesignerHost fDesignerHost;
        /// <summary>
        /// The grid under edit, taken from context.Instance; closing may restore its Xml, and
        /// RenderRows changes its RowHeight.
        /// </summary>
        private NextGrid fGrid;
        private string fGridname;
        /// <summary>
        /// Xml of the edited grid as it was when the editor opened, written back on close when Tag
        /// is "NotOk".
        /// </summary>
        private string fXml;
        /// <summary>
        /// Opening row height; RenderRows always scales this snapshot rather than the current
        /// height, so repeated renders give the same result instead of compounding.
        /// </summary>
        private int fRowHeight;
        /// <summary>
        /// Preview grid that every toolbar action edits; the public Xml property exposes its
        /// content.
        /// </summary>
        private NextGrid CellsGrid;
        private ToolStrip toolStrip1;
        private ToolStripButton AddNxRowBtn;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripDropDownButton AddNxOther;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton UpButton;
        private ToolStripButton DownButton;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton DelRowBtn;
        private ToolStripButton ClrRowBtn;
        private nxReportGridView nxReportGridView1;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private SplitContainer splitContainer1;
        private PropertyGrid pgrCellProperties;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton saveCellsBtn;
        private ToolStripButton loadCellsBtn;
        private ToolStripSeparator toolStripSeparator5;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        private IContainer components = null;
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="designerHost">The designer host.</param>
        /// <param name="context">The context.</param>
        public nxCellsEditor(IDesignerHost designerHost, ITypeDescriptorContext context)
        {
            // Must run first: FillNxOther and the toolbar additions below use AddNxOther and
            // toolStrip1, which it creates.
            InitializeComponent();
            this.fDesignerHost = designerHost;
            // context.Instance must be a NextGrid, or this cast throws InvalidCastException.
            this.fGrid = (NextGrid)context.Instance;
            this.fGridname = fGrid.Name;
            this.fXml = fGrid.Xml;
            this.fRowHeight = fGrid.RowHeight;
            this.FillNxOther();
            // The box starts unchecked, so the editor opens in the mode where RenderColumns and
            // RenderRows return at once.
            this.fCheckBox = new CheckBox
            {
                Text = "Quick Mode",
                Checked = false,
                Enabled = false,
                BackColor = Color.Transparent
            };
            // Toggling the box goes through ModeButton_Click, which re-renders or reselects.
            this.fCheckBox.CheckedChanged += new EventHandler(this.ModeButton_Click);
            // ToolStripControlHost wraps the checkbox so it can sit in the ToolStrip after the
            // items InitializeComponent added.
            this.toolStrip1.Items.Add(new ToolStripControlHost(this.fCheckBox));
            this.toolStrip1.Items.Add(new ToolStripSeparator());
            // Items[0] stays toolStripStatusLabel1, which CellsGrid_SelectionChanged writes; this
            // call appends a further, empty item.
            this.UpdateStatusBar();
        }
        /// <summary>
        /// Gets or sets the host of the UI designer.
        /// </summary>
        /// <remarks>This property is used at run time to get the value of the <see cref="IDesignerHost"/> that represents the host of the UI designer.</remarks>
        public IDesignerHost DesignerHost
        {
            get { return this.fDesignerHost; }
            set { this.fDesignerHost = value; }
        }

        /// <summary>
        /// Gets the XML.
        /// </summary>
        /// <value>The XML.</value>
        public string Xml
        {
            // Reflects edits made in the editor, whereas fXml keeps the edited grid's opening
            // state.
            get { return this.CellsGrid.Xml; }
        }

        #region Methods (24)

        // Protected Methods (7) 

        /// <summary>
        /// Adds the row.
        /// </summary>
        protected void AddRow()
        {
            // The new row gets one cell per current column, styled with the preview grid's
            // RowStyle.
            nxGridRow Row = new nxGridRow(CellsGrid.Columns.Count, CellsGrid.RowStyle);
            // The name comes from the count before the Add: with 3 rows, the new row is "Row4".
            string NewName = "Row" + (CellsGrid.Rows.Count + 1).ToString(System.Globalization.CultureInfo.CurrentCulture);
            Row.Name = NewName;
            CellsGrid.Rows.Add(Row);
            nxView Image = new nxView();
            Image.Name = "Row" + (CellsGrid.Rows.Count + 1).ToString(System.Globalization.CultureInfo.CurrentCulture);
            CellsGrid.ViewElements.Add(Image);
            // Count - 1 is the index of the row just added; UpdateRow sets its cells' images and
            // colors.
            UpdateRow(Row, CellsGrid.Rows.Count - 1);
            this.UpdateButtons();
        }
        /// <summary>
        /// Gets the index of the column image.
        /// </summary>
        /// <param name="Column">The column.</param>
        /// <returns></returns>
        protected int GetIndexOfColumnImage(nxUserColumn Column)
        {
            // Scans the drop-down from index 2 for the MenuItem with type "Column" whose name
            // equals the column's runtime type name, and returns 2 when none matches. Each scanned
            // item's Tag must hold a MenuItem, as FillNxOther sets it.
            MenuItem TempItem = null;
            for (int Index = 2; Index < AddNxOther.DropDownItems.Count; Index++)
            {
                TempItem = (MenuItem)(AddNxOther.DropDownItems[Index]).Tag;
                if (TempItem.Type == "Column" && TempItem.Name == Column.GetType().Name)
                    return Index;
            }
            return 2;
        }
        /// <summary>
        /// Gets the index of the view image.
        /// </summary>
        /// <param name="RowName">Name of the row.</param>
        /// <returns></returns>
        protected int GetIndexOfViewImage(string RowName)
        {
            // Same scan as GetIndexOfColumnImage, matching type "View" and the given name. The
            // single & evaluates both comparisons, which gives the same result as && here.
            MenuItem TempItem = null;
            for (int Index = 2; Index < AddNxOther.DropDownItems.Count; Index++)
            {
                TempItem = (MenuItem)(AddNxOther.DropDownItems[Index]).Tag;
                if (TempItem.Type == "View" & TempItem.Name == RowName)
                    return Index;
            }
            return 2;
        }
        /// <summary>
        /// Handles the SelectedObjectChanged event of the pgrCellProperties control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void pgrCellProperties_SelectedObjectChanged(object sender, EventArgs e)
        {
            // In checked mode the designer host is activated; otherwise the edited grid is
            // refreshed so it shows the change.
            if (this.fCheckBox.Checked)
                this.DesignerHost.Activate();
            if (!this.fCheckBox.Checked)
                this.fGrid.Refresh();

            this.pgrCellProperties.Refresh();
            this.UpdatePropertyGridSite();
        }
        /// <summary>
        /// Gives a selected component that has no Site the edited grid's Site, but only when the
        /// designer host reports a ComponentDesigner for that grid, so the object shares the grid's
        /// site.
        /// </summary>
        protected void UpdatePropertyGridSite()
        {
            if (this.pgrCellProperties.SelectedObject is Component)
            {
                if (((Component)this.pgrCellProperties.SelectedObject).Site == null)
                {
                    if (this.DesignerHost.GetDesigner(this.fGrid) is System.ComponentModel.Design.ComponentDesigner)
                    {
                        if (((Component)this.pgrCellProperties.SelectedObject).Site == null)
                        {
                            ((Component)this.pgrCellProperties.SelectedObject).Site = this.fGrid.Site;
                        }
                    }
                }
            }
            // Refreshes on every call, whether or not a site was assigned.
            this.pgrCellProperties.Refresh();
        }
        // Private Methods (17) 

        private void AddNxOtherRow_Click(object sender, EventArgs e)
        {
            MenuItem MenuItem;
            try
            {
                // The sender's Tag must be a MenuItem, as FillNxOther sets it; any failure is
                // shown in a message box and then rethrown.
                MenuItem = (MenuItem)((ToolStripItem)sender).Tag;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ":" + ex.StackTrace);
                throw;
            }
            // Only "Column" and "View" change the grid; any other type still refreshes the buttons
            // and the property grid below.
            switch (MenuItem.Type)
            {
                case "Column":
                    {
                        // A fresh instance of the template's runtime type is made through its
                        // parameterless constructor, so each click adds a separate column.
                        nxUserColumn c = (nxUserColumn)Activator.CreateInstance(MenuItem.Object.GetType());
                        CellsGrid.Columns.Add(c);
                        // Needs a current row. The new column's cell in that row gets the column's
                        // DefaultValue; an nxHistogramColumn, for example, gives its empty double
                        // array.
                        CellsGrid.Rows[CellsGrid.CurrentRow.Index].Cells[c.Name].Value = c.DefaultValue;
                        // Columns whose full type name starts with "WelroNix.nxDataCheck" have
                        // toggling turned on for their cell.
                        if (c.GetType().ToString().StartsWith("WelroNix.nxDataCheck"))
                        {
                            CellsGrid.Rows[CellsGrid.CurrentRow.Index].Cells[c.Name].AllowToggle = true;
                        }
                        int RowIndex = CellsGrid.CurrentRow.Index;
                        UpdateRow(CellsGrid.Rows[RowIndex], RowIndex);
                        // Calling the selection handler directly updates the status text, property
                        // grid and buttons without waiting for a grid event.
                        this.CellsGrid_SelectionChanged(sender, new nxCellEventArgs(CellsGrid.CurrentCell.ColumnIndex, CellsGrid.CurrentRow.Index));
                    }
                    break;
                case "View":
                    {
                        nxView c = (nxView)Activator.CreateInstance(MenuItem.Object.GetType());
                        // A new Guid gives a unique name, so GetViewByName resolves the current
                        // cell's ViewName to this view alone.
                        c.Name = "View_" + Guid.NewGuid().ToString();
                        this.CellsGrid.Rows[this.CellsGrid.CurrentRow.Index].Cells[this.CellsGrid.CurrentCell.ColumnIndex].ViewName = c.Name;
                        if (c.GetType().ToString().StartsWith("WelroNix.nxViewLink"))
                        {
                            this.CellsGrid.Rows[this.CellsGrid.CurrentRow.Index].Cells[this.CellsGrid.CurrentCell.ColumnIndex].AllowToggle = true;
                        }
                        // The view is added after the cell is linked to it; the handler call below
                        // then refreshes the status text and selection.
                        CellsGrid.ViewElements.Add(c);
                        this.CellsGrid_SelectionChanged(sender, new nxCellEventArgs(CellsGrid.CurrentCell.ColumnIndex, CellsGrid.CurrentRow.Index));
                    }
                    break;
                default:
                    break;
            }
            this.UpdateButtons();
            this.UpdateSelectedObject();
        }

        private void AddNxRowBtn_Click(object sender, EventArgs e)
        {
            this.AddRow();
        }

        private void CellsGrid_CellDoubleClick(object sender, nxCellEventArgs e)
        {
            // A double-click while the current cell has a negative column index closes the editor.
            if (this.CellsGrid.CurrentCell.ColumnIndex < 0)
                this.Close();
        }

        private void CellsGrid_SelectionChanged(object sender, nxCellEventArgs e)
        {
            // Both branches write the same status text from the row and cell indexes; only a valid
            // pair selects an object, and otherwise the property grid is emptied.
            if (e.CellIndex >= 0 && e.RowIndex >= 0)
            {
                this.statusStrip1.Items[0].Text = WelroNix.Properties.Resources.GetString(30) + e.RowIndex.ToString() + " " + WelroNix.Properties.Resources.GetString(31) + e.CellIndex.ToString();
                this.UpdateSelectedObject();
            }
            else
            {
                this.statusStrip1.Items[0].Text = WelroNix.Properties.Resources.GetString(30) + e.RowIndex.ToString() + " " + WelroNix.Properties.Resources.GetString(31) + e.CellIndex.ToString();
                pgrCellProperties.SelectedObject = null;
            }
            this.UpdateButtons();
        }

        /// <summary>
        /// Only cell values are cleared; ViewName links stay, so UpdateRow redraws the same view
        /// images.
        /// </summary>
        private void ClrRowBtn_Click(object sender, EventArgs e)
        {
            nxGridRow Row = CellsGrid.CurrentRow;
            foreach (nxGridCell Cell in Row.Cells)
                Cell.Value = null;
            this.UpdateRow(Row, CellsGrid.CurrentRow.Index);
        }

        private void DelRowBtn_Click(object sender, EventArgs e)
        {
            // Removes the row holding the current cell; only the buttons are refreshed afterwards.
            CellsGrid.Rows.Remove(CellsGrid.CurrentCell.Row);
            this.UpdateButtons();
        }

        /// <summary>
        /// Moves the current column or row one place later with Reorder and Remap. UpdateButtons
        /// disables this button on the last column or row, which keeps the + 1 index in range.
        /// </summary>
        private void DownButton_Click(object sender, EventArgs e)
        {
            switch (CellsGrid.CurrentCell.PartType)
            {
                case nxGridPartType.Column:
                    nxUserColumn NextColumn = (nxUserColumn)CellsGrid.Columns[CellsGrid.CurrentCell.ColumnIndex + 1];
                    CellsGrid.Columns.Reorder(CellsGrid.CurrentCell.ColumnIndex,
                      nxRemapBehavior.Remap, CellsGrid.CurrentCell.ColumnIndex + 1);
                    // After activating the host, the property grid is refilled from the current
                    // cell's index.
                    this.DesignerHost.Activate();
                    this.UpdateSelectedObject();
                    break;
                case nxGridPartType.Row:
                    nxGridRow NextRow = (nxGridRow)CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex + 1];
                    CellsGrid.Rows.Reorder(CellsGrid.CurrentCell.RowIndex,
                      nxRemapBehavior.Remap, CellsGrid.CurrentCell.RowIndex + 1);
                    this.DesignerHost.Activate();
                    this.UpdateSelectedObject();
                    break;
            }
            this.UpdateButtons();
        }

        /// <summary>
        /// Each object from GetAllNxObjects becomes a drop-down item: an nxView as type "View", an
        /// nxUserColumn as type "Column", and any other object is skipped. Each item's Tag keeps
        /// its MenuItem, which the click handler and the index scans read back.
        /// </summary>
        private void FillNxOther()
        {
            object[] AtomicObjects = nxCommonUtilities.GetAllNxObjects();
            MenuItem TempComboItem;
            foreach (object Obj in AtomicObjects)
            {
                if (Obj is nxView)
                {
                    TempComboItem = new MenuItem(((nxView)Obj).Name, 1, "View", Obj, this.AddNxOtherRow_Click);
                    this.AddNxOther.DropDownItems.Add(TempComboItem.NewMenuItem()).Tag = TempComboItem;
                }
                else
                    if (Obj is nxUserColumn)
                    {
                        TempComboItem = new MenuItem(((nxUserColumn)Obj).Name, 0, "Column", Obj, this.AddNxOtherRow_Click);
                        this.AddNxOther.DropDownItems.Add(TempComboItem.NewMenuItem()).Tag = TempComboItem;
                    }
            }
        }

        private void loadCellsBtn_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Columns' and rows' views are cleaned up before the file replaces the grid's
                // content.
                this.CellsGrid.CleanupColumnsViews();
                this.CellsGrid.CleanupRowsViews();
                // On a failed load a message is shown and the grid's Text is cleared, but the
                // steps below still run.
                if (!this.CellsGrid.Load(this.openFileDialog1.FileName))
                {
                    MessageBox.Show(WelroNix.Properties.Resources.GetString(27), WelroNix.Properties.Resources.GetString(28));
                    CellsGrid.Text = "";
                }
                // The first cell becomes current; a load that fails or gives no rows leaves none.
                if (this.CellsGrid.Rows.Count > 0)
                {
                    this.CellsGrid.CurrentCell = this.CellsGrid.Rows[0].Cells[0];
                    this.CellsGrid_SelectionChanged(this, new nxCellEventArgs(this.CellsGrid.CurrentCell));
                }
                // Re-rendering, re-siting and refreshing run whether the load succeeded or not.
                this.RenderColumns();
                this.RenderRows();
                this.UpdatePropertyGridSite();
                this.CellsGrid.Refresh();
            }
        }

        private void ModeButton_Click(object sender, EventArgs e)
        {
            // Checking clears the property grid and renders the preview; unchecking reselects the
            // current part. The checkbox text swaps between the two mode names.
            this.DesignerHost.Activate();
            if (this.fCheckBox.Checked)
            {
                this.pgrCellProperties.SelectedObject = null;
                this.RenderColumns();
                this.RenderRows();
                this.fCheckBox.Text = "Advanced Mode";
            }
            else
            {
                this.fCheckBox.Text = "Quick Mode";
                this.UpdateSelectedObject();
            }
        }

        private void nxCellsEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clears the selection on close, so the PropertyGrid no longer holds the grid's
            // object.
            if (this.pgrCellProperties.SelectedObject != null)
                this.pgrCellProperties.SelectedObject = null;
        }

        private void nxCellsEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Tag set to "NotOk" discards the editor's changes: the snapshot Xml replaces the
            // edited grid's content, when a snapshot exists.
            if ("NotOk" == this.Tag && this.fXml != null)
            {
                this.fGrid.Xml = fXml;
                this.fGrid.Refresh();
            }
            this.DesignerHost.Activate();
            // Every histogram column ends at width 130; the intermediate 132 means the width is
            // really changed even when it is already 130.
            for (int k = 0; k < fGrid.Columns.Count; k++)
            {
                if (fGrid.Columns[k] is nxHistogramColumn)
                {
                    fGrid.Columns[k].Width = 132;
                    fGrid.Columns[k].Width = 130;
                }
            }
            // Clearing Tag means a later close starts from no flag.
            this.Tag = null;
        }

        private void nxCellsEditor_Shown(object sender, EventArgs e)
        {
            // Renders first, so in checked mode the first row exists before the first cell is
            // selected below.
            this.RenderColumns();
            this.RenderRows();
            // As after loading, the first cell becomes current; a grid with no rows leaves none.
            if (this.CellsGrid.Rows.Count > 0)
            {
                this.CellsGrid.CurrentCell = this.CellsGrid.Rows[0].Cells[0];
                this.CellsGrid_SelectionChanged(sender, new nxCellEventArgs(CellsGrid.CurrentCell));
            }
        }

        private void pgrCellProperties_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Repaints the preview so a property edit shows at once.
            this.CellsGrid.Invalidate();
        }

        private void RenderColumns()
        {
            if (!fCheckBox.Checked)
                return;
            nxGridRow TempRow = null;
            // Works on the first row and adds an empty row when the grid has none.
            if (CellsGrid.Rows.Count == 0)
                TempRow = this.CellsGrid.Rows[this.CellsGrid.Rows.Add()];
            else
                TempRow = this.CellsGrid.Rows[0];
            // Starts at drop-down index 2. For each "Column" item, the cell looked up by the
            // item's name gets that name as its value and a RecordCount of 0, so a column with
            // that name must exist in the preview.
            for (int ConvIndex = 2; ConvIndex < this.AddNxOther.DropDownItems.Count; ConvIndex++)
            {
                if (((MenuItem)this.AddNxOther.DropDownItems[ConvIndex].Tag).Type == "Column")
                {
                    string Name = ((MenuItem)this.AddNxOther.DropDownItems[ConvIndex].Tag).Name;
                    TempRow.Cells[Name].Value = Name;
                    TempRow.Cells[Name].RecordCount = 0;
                    Type ColType = ((MenuItem)this.AddNxOther.DropDownItems[ConvIndex].Tag).Object.GetType();
                    // Columns whose type name starts with "nxDataCheck" get a toggling,
                    // non-reversed cell.
                    if (ColType.Name.StartsWith("nxDataCheck"))
                    {
                        TempRow.Cells[Name].Value = ((MenuItem)this.AddNxOther.DropDownItems[ConvIndex].Tag).Name;
                        TempRow.Cells[Name].ToggleReverse = false;
                        TempRow.Cells[Name].AllowToggle = true;
                    }
                }
            }
            // This point is reached only in checked mode, so history and its buttons are always
            // switched off here.
            CellsGrid.History.IsEnabled = !fCheckBox.Checked;
            CellsGrid.HistoryButtonsVisible = !fCheckBox.Checked;
            CellsGrid.Refresh();
            this.UpdateButtons();
        }

        private void RenderRows()
        {
            if (!fCheckBox.Checked)
                return;
            nxGridRow TempRow;
            string ColsUsed;
            nxGridCell TempCell;
            nxView TempView;
            int ViewIndex;
            int TempViewIndex;
            // Builds, for each row, a comma-joined list of the names of columns whose cell view is
            // present in ViewElements. Example: views in columns A and C give ",A,C", trimmed to
            // "A,C"; a row with none gets a resource string plus the row index.
            for (int RowIndex = 0; RowIndex < CellsGrid.Rows.Count; RowIndex++)
            {
                TempRow = CellsGrid.Rows[RowIndex];
                ColsUsed = "";
                for (int CellIndex = 0; CellIndex < TempRow.Cells.Count; CellIndex++)
                {
                    TempCell = TempRow.Cells[CellIndex];
                    TempView = CellsGrid.GetViewByName(TempCell.ViewName);
                    if (TempView != null)
                    {
                        ViewIndex = GetIndexOfViewImage(TempCell.ViewName);
                        if (ViewIndex < this.AddNxOther.DropDownItems.Count)
                            TempViewIndex = CellsGrid.ViewElements.IndexOf(TempView);
                        else
                            TempViewIndex = CellsGrid.ViewElements.IndexOf(TempView);
                        if (TempViewIndex >= 0)
                        {
                            ColsUsed = ColsUsed + "," + CellsGrid.Columns[CellIndex].Name;
                        }
                    }
                }
                if (ColsUsed.StartsWith(","))
                    ColsUsed = ColsUsed.Remove(0, 1);
                else
                    ColsUsed = WelroNix.Properties.Resources.GetString(29) + RowIndex.ToString(System.Globalization.CultureInfo.CurrentCulture);
            }
            // The edited grid's row height is set 55% above its height when the editor opened.
            // For example, 22 becomes 34 with int truncation.
            this.fGrid.RowHeight = (int)(this.fRowHeight * 1.55);
            // Runs after every render, since mode and row count change which buttons apply.
            this.UpdateButtons();
        }

        private void saveCellsBtn_Click(object sender, EventArgs e)
        {
            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
                this.CellsGrid.Save(this.saveFileDialog1.FileName);
        }

        /// <summary>
        /// Mirror of DownButton_Click with index - 1; UpdateButtons disables this button at index
        /// 0, which keeps the index in range.
        /// </summary>
        private void UpButton_Click(object sender, EventArgs e)
        {
            switch (CellsGrid.CurrentCell.PartType)
            {
                case nxGridPartType.Column:
                    nxUserColumn NextColumn = (nxUserColumn)CellsGrid.Columns[CellsGrid.CurrentCell.ColumnIndex - 1];
                    CellsGrid.Columns.Reorder(CellsGrid.CurrentCell.ColumnIndex,
                      nxRemapBehavior.Remap, CellsGrid.CurrentCell.ColumnIndex - 1);
                    this.DesignerHost.Activate();
                    this.UpdateSelectedObject();
                    break;
                case nxGridPartType.Row:
                    nxGridRow NextRow = (nxGridRow)CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex - 1];
                    CellsGrid.Rows.Reorder(CellsGrid.CurrentCell.RowIndex,
                      nxRemapBehavior.Remap, CellsGrid.CurrentCell.RowIndex - 1);
                    this.DesignerHost.Activate();
                    this.UpdateSelectedObject();
                    break;
            }
            this.UpdateButtons();
        }

        private void UpdateButtons()
        {
            // Both move buttons start disabled and are re-enabled only for a column part with more
            // than one column, or a row part with more than one row.
            this.UpButton.Enabled = false;
            this.DownButton.Enabled = false;
            if (CellsGrid.Columns.Count > 1 && CellsGrid.CurrentCell.PartType == nxGridPartType.Column)
            {
                // Up is disabled at column index 0, as there is no column before it.
                this.UpButton.Enabled = (CellsGrid.CurrentCell.ColumnIndex > 0);
                // With 4 columns, index 3 gives false, so Down is disabled on the last column.
                this.DownButton.Enabled = (CellsGrid.CurrentCell.ColumnIndex < CellsGrid.Columns.Count - 1);
            }
            if (CellsGrid.Rows.Count > 1 && CellsGrid.CurrentCell.PartType == nxGridPartType.Row)
            {
                // Rows follow the same rule: Up needs a row above and Down a row below.
                this.UpButton.Enabled = (CellsGrid.CurrentCell.RowIndex > 0);
                this.DownButton.Enabled = (CellsGrid.CurrentCell.RowIndex < CellsGrid.Rows.Count - 1);
            }
            // Adding rows or cells needs checked mode; clearing and deleting also need at least
            // one row and a row part selected.
            this.AddNxRowBtn.Enabled = this.fCheckBox.Checked;
            this.ClrRowBtn.Enabled = (this.fCheckBox.Checked && CellsGrid.Rows.Count > 0 && CellsGrid.CurrentCell.PartType == nxGridPartType.Row);
            this.DelRowBtn.Enabled = (this.fCheckBox.Checked && CellsGrid.Rows.Count > 0 && CellsGrid.CurrentCell.PartType == nxGridPartType.Row);
            this.AddNxOther.Enabled = this.fCheckBox.Checked;
        }

        private void UpdateRow(nxGridRow Row, int rowIndex)
        {
            // A new Random per call gives the random text colors for progress and hyperlink views.
            Random rnd = new Random();
            string ColsUsed = ",";
            nxGridCell TempCell;
            nxView TempView;
            nxUserColumn TempColWidth;
            // Sets the preview's row height to 24 passed through ScaleElement on every call.
            this.CellsGrid.RowHeight = nxCommonUtilities.ScaleElement(this.CellsGrid, 24);
            for (int CellIndex = 0; CellIndex < Row.Cells.Count; CellIndex++)
            {
                TempCell = Row.Cells[CellIndex];
                // Toggling is switched off for every cell before the images are chosen.
                TempCell.AllowToggle = false;
                TempView = CellsGrid.GetViewByName(TempCell.ViewName);
                // The column is found by the cell's ColumnName, and its width is set for some view
                // types.
                TempColWidth = Row.Grid.Columns[Row.Cells[CellIndex].ColumnName];
                if (TempView != null)
                {
                    ColsUsed = ColsUsed + CellsGrid.Columns[CellIndex].Name + "";
                    // note20 is the default image, and the branches below may replace it. Media,
                    // histogram and scale views use ImageList image 2 and list views image 3, so
                    // the ImageList must hold at least four images.
                    TempCell.Image = WelroNix.Properties.Resources.note20;
                    if (TempView is nxControlView)
                        TempCell.Image = WelroNix.Properties.Resources.note20;
                    else if (TempView is nxDataBar)
                        TempCell.Image = WelroNix.Properties.Resources.note20;
                    else if (TempView is nxLinearProgressView)
                    {
                        TempCell.Image = WelroNix.Properties.Resources.note20;
                        // Random.Next excludes its upper bound, so each color component falls in 0
                        // to 254.
                        TempView.ForeColor = Color.FromArgb(rnd.Next(0, 255), rnd.Next(0, 255), rnd.Next(0, 255));
                        TempColWidth.Width = 100;
                    }
                    else if (TempView is nxMediaView)
                        TempCell.Image = CellsGrid.ImageList.Images[2];
                    else if (TempView is nxHistogramView)
                        TempCell.Image = CellsGrid.ImageList.Images[2];
                    else if (TempView is nxHyperLinkView)
                    {
                        TempCell.Image = WelroNix.Properties.Resources.note20;
                        TempView.ForeColor = Color.FromArgb(rnd.Next(0, 255), rnd.Next(0, 255), rnd.Next(0, 255));
                        TempColWidth.Width = 225;
                    }
                    else if (TempView is nxScaleView)
                        TempCell.Image = CellsGrid.ImageList.Images[2];
                    else if (TempView is nxCheckBoxView)
                        TempCell.Image = WelroNix.Properties.Resources.note20;
                    else if (TempView is nxImageView)
                        TempCell.Image = WelroNix.Properties.Resources.note20;
                    else if (TempView is nxTextBoxView)
                        TempCell.Image = WelroNix.Properties.Resources.note20;
                    else if (TempView is nxTextView)
                        TempCell.Image = WelroNix.Properties.Resources.note20;
                    else if (TempView is nxListView)
                        TempCell.Image = CellsGrid.ImageList.Images[3];
                    else if (TempView is nxMaskedTextView)
                        TempCell.Image = WelroNix.Properties.Resources.note20;
                    else if (TempView is nxComboBoxView)
                        TempCell.Image = WelroNix.Properties.Resources.note20;
                    else if (TempView is nxDateTimeView)
                        TempCell.Image = WelroNix.Properties.Resources.note20;
                    else if (TempView is nxNumericView)
                        TempCell.Image = WelroNix.Properties.Resources.note20;
                    // The cell's text color follows the view's ForeColor, including the random
                    // colors set above.
                    TempCell.TextColor = TempView.ForeColor;
                    TempCell.ViewName = TempView.Name;
                    // Keeps an existing cell name and sets the fixed one only when the name is
                    // null.
                    TempCell.Name = TempCell.Name ?? "SetInFormLoad";
                }
                else
                    TempCell.Image = null;
            }
        }

        /// <summary>
        /// A column part needs at least one column, a cell part a row index of 0 or more, and any
        /// other part empties the property grid.
        /// </summary>
        private void UpdateSelectedObject()
        {
            // A cell selection shows the clicked cell.
            if (this.CellsGrid.CurrentCell.PartType == nxGridPartType.Column && CellsGrid.Columns.Count > 0)
                this.pgrCellProperties.SelectedObject = CellsGrid.Columns[CellsGrid.CurrentCell.ColumnIndex];
            else if (this.CellsGrid.CurrentCell.PartType == nxGridPartType.Cell && CellsGrid.CurrentCell.RowIndex >= 0)
                this.pgrCellProperties.SelectedObject = CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].Cells[CellsGrid.CurrentCell.ColumnIndex];
            else if (this.CellsGrid.CurrentCell.PartType == nxGridPartType.Row)
                this.pgrCellProperties.SelectedObject = CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex];
            else
                this.pgrCellProperties.SelectedObject = null;
        }

        private void UpdateStatusBar()
        {
            // Appends an empty item after the status label.
            this.statusStrip1.Items.Add("");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the form: a split container holds CellsGrid, with its header hidden, rows not
        /// selectable and Xml taken from resources, above the PropertyGrid. It also builds the
        /// toolbar, the hidden nxReportGridView1 and the .nxc file dialogs, and wires every event
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(nxCellsEditor));
            this.CellsGrid = new WelroNix.NextGrid();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.AddNxRowBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.AddNxOther = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.UpButton = new System.Windows.Forms.ToolStripButton();
            this.DownButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.DelRowBtn = new System.Windows.Forms.ToolStripButton();
            this.ClrRowBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.saveCellsBtn = new System.Windows.Forms.ToolStripButton();
            this.loadCellsBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.nxReportGridView1 = new WelroNix.nxReportGridView();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pgrCellProperties = new System.Windows.Forms.PropertyGrid();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.CellsGrid)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // CellsGrid
            // 
            this.CellsGrid.AlternatingBackground = System.Drawing.Color.Empty;
            this.CellsGrid.AntiAliasing = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.CellsGrid.BackColor = System.Drawing.SystemColors.Window;
            this.CellsGrid.BorderColor = System.Drawing.Color.Black;
            this.CellsGrid.CellParsingError = WelroNix.nxCellErrorAction.None;
            this.CellsGrid.ColumnFilterButtonsVisible = false;
            this.CellsGrid.ColumnHeaderHeight = 20;
            this.CellsGrid.ContextMenuStrip = this.nxReportGridView1.BaseContextMenu;
            this.CellsGrid.DefaultRowHeight = 22;
            this.CellsGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CellsGrid.Header.Draw = WelroNix.nxDrawMode.VisualStyles;
            this.CellsGrid.Header.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CellsGrid.Header.ForeColor = System.Drawing.Color.Black;
            this.CellsGrid.Header.Sorting = WelroNix.nxSortStyle.MultipleSorting;
            this.CellsGrid.Header.StateActive.BackColor = System.Drawing.Color.Empty;
            this.CellsGrid.Header.StateActive.BackColor2 = System.Drawing.Color.Empty;
            this.CellsGrid.Header.StateActive.BackColorImage = null;
            this.CellsGrid.Header.StateActive.BorderColor = System.Drawing.Color.Empty;
            this.CellsGrid.Header.StateActive.FilterIconColor = System.Drawing.Color.Empty;
            this.CellsGrid.Header.StateActive.ForeColor = System.Drawing.Color.Empty;
            this.CellsGrid.Header.StateActive.SortingIconColor = System.Drawing.Color.Empty;
            this.CellsGrid.Header.StateNormal.BackColor = System.Drawing.Color.Empty;
            this.CellsGrid.Header.StateNormal.BackColor2 = System.Drawing.Color.Empty;
            this.CellsGrid.Header.StateNormal.BackColorImage = null;
            this.CellsGrid.Header.StateNormal.BorderColor = System.Drawing.Color.Empty;
            this.CellsGrid.Header.StateNormal.FilterIconColor = System.Drawing.Color.Empty;
            this.CellsGrid.Header.StateNormal.ForeColor = System.Drawing.Color.Empty;
            this.CellsGrid.Header.StateNormal.SortingIconColor = System.Drawing.Color.Empty;
            this.CellsGrid.Header.StatePressed.BackColor = System.Drawing.Color.Empty;
            this.CellsGrid.Header.StatePressed.BackColor2 = System.Drawing.Color.Empty;
            this.CellsGrid.Header.StatePressed.BackColorImage = null;
            this.CellsGrid.Header.StatePressed.BorderColor = System.Drawing.Color.Empty;
            this.CellsGrid.Header.StatePressed.FilterIconColor = System.Drawing.Color.Empty;
            this.CellsGrid.Header.StatePressed.ForeColor = System.Drawing.Color.Empty;
            this.CellsGrid.Header.StatePressed.SortingIconColor = System.Drawing.Color.Empty;
            this.CellsGrid.Header.StateTracking.BackColor = System.Drawing.Color.Empty;
            this.CellsGrid.Header.StateTracking.BackColor2 = System.Drawing.Color.Empty;
            this.CellsGrid.Header.StateTracking.BackColorImage = null;
            this.CellsGrid.Header.StateTracking.BorderColor = System.Drawing.Color.Empty;
            this.CellsGrid.Header.StateTracking.FilterIconColor = System.Drawing.Color.Empty;
            this.CellsGrid.Header.StateTracking.ForeColor = System.Drawing.Color.Empty;
            this.CellsGrid.Header.StateTracking.SortingIconColor = System.Drawing.Color.Empty;
            this.CellsGrid.Header.Visible = false;
            this.CellsGrid.InfoText = resources.GetString("CellsGrid.InfoText");
            this.CellsGrid.Location = new System.Drawing.Point(0, 0);
            this.CellsGrid.LoopNavigation = false;
            this.CellsGrid.Name = "CellsGrid";
            this.CellsGrid.Rows.Clear();
            this.CellsGrid.RowSplitLine.StateActive.BackColor = System.Drawing.Color.Empty;
            this.CellsGrid.RowSplitLine.StateActive.BackColor2 = System.Drawing.Color.Empty;
            this.CellsGrid.RowSplitLine.StateActive.BackColorImage = null;
            this.CellsGrid.RowSplitLine.StateActive.BorderColor = System.Drawing.Color.Empty;
            this.CellsGrid.RowSplitLine.StateActive.FilterIconColor = System.Drawing.Color.Empty;
            this.CellsGrid.RowSplitLine.StateActive.ForeColor = System.Drawing.Color.Empty;
            this.CellsGrid.RowSplitLine.StateActive.SortingIconColor = System.Drawing.Color.Empty;
            this.CellsGrid.RowSplitLine.StateNormal.BackColor = System.Drawing.Color.Empty;
            this.CellsGrid.RowSplitLine.StateNormal.BackColor2 = System.Drawing.Color.Empty;
            this.CellsGrid.RowSplitLine.StateNormal.BackColorImage = null;
            this.CellsGrid.RowSplitLine.StateNormal.BorderColor = System.Drawing.Color.Empty;
            this.CellsGrid.RowSplitLine.StateNormal.FilterIconColor = System.Drawing.Color.Empty;
            this.CellsGrid.RowSplitLine.StateNormal.ForeColor = System.Drawing.Color.Empty;
            this.CellsGrid.RowSplitLine.StateNormal.SortingIconColor = System.Drawing.Color.Empty;
            this.CellsGrid.RowSplitLine.StatePressed.BackColor = System.Drawing.Color.Empty;
            this.CellsGrid.RowSplitLine.StatePressed.BackColor2 = System.Drawing.Color.Empty;
            this.CellsGrid.RowSplitLine.StatePressed.BackColorImage = null;
            this.CellsGrid.RowSplitLine.StatePressed.BorderColor = System.Drawing.Color.Empty;
            this.CellsGrid.RowSplitLine.StatePressed.FilterIconColor = System.Drawing.Color.Empty;
            this.CellsGrid.RowSplitLine.StatePressed.ForeColor = System.Drawing.Color.Empty;
            this.CellsGrid.RowSplitLine.StatePressed.SortingIconColor = System.Drawing.Color.Empty;
            this.CellsGrid.RowSplitLine.StateTracking.BackColor = System.Drawing.Color.Empty;
            this.CellsGrid.RowSplitLine.StateTracking.BackColor2 = System.Drawing.Color.Empty;
            this.CellsGrid.RowSplitLine.StateTracking.BackColorImage = null;
            this.CellsGrid.RowSplitLine.StateTracking.BorderColor = System.Drawing.Color.Empty;
            this.CellsGrid.RowSplitLine.StateTracking.FilterIconColor = System.Drawing.Color.Empty;
            this.CellsGrid.RowSplitLine.StateTracking.ForeColor = System.Drawing.Color.Empty;
            this.CellsGrid.RowSplitLine.StateTracking.SortingIconColor = System.Drawing.Color.Empty;
            this.CellsGrid.Rows.Selectable = false;
            this.CellsGrid.RowSplitLine.Visible = false;
            this.CellsGrid.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.CellsGrid.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.CellsGrid.Size = new System.Drawing.Size(793, 244);
            this.CellsGrid.TabIndex = 0;
            this.CellsGrid.Text = "nextGrid2";
            this.CellsGrid.Xml = resources.GetString("CellsGrid.Xml");
            this.CellsGrid.CellDoubleClick += new WelroNix.CellEventHandler(this.CellsGrid_CellDoubleClick);
            this.CellsGrid.SelectionChanged += new WelroNix.CellEventHandler(this.CellsGrid_SelectionChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddNxRowBtn,
            this.toolStripSeparator1,
            this.AddNxOther,
            this.toolStripSeparator2,
            this.UpButton,
            this.DownButton,
            this.toolStripSeparator3,
            this.DelRowBtn,
            this.ClrRowBtn,
            this.toolStripSeparator4,
            this.saveCellsBtn,
            this.loadCellsBtn,
            this.toolStripSeparator5});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(793, 25);
            this.toolStrip1.TabIndex = 6;
            // 
            // AddNxRowBtn
            // 
            this.AddNxRowBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AddNxRowBtn.Image = global::WelroNix.Properties.Resources.row_add;
            this.AddNxRowBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddNxRowBtn.Name = "AddNxRowBtn";
            this.AddNxRowBtn.Size = new System.Drawing.Size(23, 22);
            this.AddNxRowBtn.Text = "Add Row";
            this.AddNxRowBtn.ToolTipText = "Add Row";
            this.AddNxRowBtn.Click += new System.EventHandler(this.AddNxRowBtn_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // AddNxOther
            // 
            this.AddNxOther.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AddNxOther.Image = ((System.Drawing.Image)(resources.GetObject("AddNxOther.Image")));
            this.AddNxOther.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddNxOther.Name = "AddNxOther";
            this.AddNxOther.Size = new System.Drawing.Size(38, 22);
            this.AddNxOther.Text = "Cells";
            this.AddNxOther.ToolTipText = "Cells";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // UpButton
            // 
            this.UpButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.UpButton.Image = global::WelroNix.Properties.Resources.nav_up_yellow;
            this.UpButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.UpButton.Name = "UpButton";
            this.UpButton.Size = new System.Drawing.Size(23, 22);
            this.UpButton.Text = "Move Column Left";
            this.UpButton.ToolTipText = "Move Column Left";
            this.UpButton.Click += new System.EventHandler(this.UpButton_Click);
            // 
            // DownButton
            // 
            this.DownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DownButton.Image = global::WelroNix.Properties.Resources.nav_down_yellow;
            this.DownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DownButton.Name = "DownButton";
            this.DownButton.Size = new System.Drawing.Size(23, 22);
            this.DownButton.Text = "Move Right";
            this.DownButton.ToolTipText = "Move Right";
            this.DownButton.Click += new System.EventHandler(this.DownButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // DelRowBtn
            // 
            this.DelRowBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DelRowBtn.Image = global::WelroNix.Properties.Resources.row_del;
            this.DelRowBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DelRowBtn.Name = "DelRowBtn";
            this.DelRowBtn.Size = new System.Drawing.Size(23, 22);
            this.DelRowBtn.Text = "Remove Row";
            this.DelRowBtn.ToolTipText = "Remove Row";
            this.DelRowBtn.Click += new System.EventHandler(this.DelRowBtn_Click);
            // 
            // ClrRowBtn
            // 
            this.ClrRowBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ClrRowBtn.Image = global::WelroNix.Properties.Resources.cells_clear;
            this.ClrRowBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ClrRowBtn.Name = "ClrRowBtn";
            this.ClrRowBtn.Size = new System.Drawing.Size(23, 22);
            this.ClrRowBtn.Text = "Clear Cells";
            this.ClrRowBtn.ToolTipText = "Clear Row";
            this.ClrRowBtn.Click += new System.EventHandler(this.ClrRowBtn_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // saveCellsBtn
            // 
            this.saveCellsBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveCellsBtn.Image = global::WelroNix.Properties.Resources.save;
            this.saveCellsBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveCellsBtn.Name = "saveCellsBtn";
            this.saveCellsBtn.Size = new System.Drawing.Size(23, 22);
            this.saveCellsBtn.Text = "Save...";
            this.saveCellsBtn.ToolTipText = "Save...";
            this.saveCellsBtn.Click += new System.EventHandler(this.saveCellsBtn_Click);
            // 
            // loadCellsBtn
            // 
            this.loadCellsBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.loadCellsBtn.Image = global::WelroNix.Properties.Resources.open;
            this.loadCellsBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.loadCellsBtn.Name = "loadCellsBtn";
            this.loadCellsBtn.Size = new System.Drawing.Size(23, 22);
            this.loadCellsBtn.Text = "Load...";
            this.loadCellsBtn.ToolTipText = "Load...";
            this.loadCellsBtn.Click += new System.EventHandler(this.loadCellsBtn_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // nxReportGridView1
            // 
            this.nxReportGridView1.BackColor = System.Drawing.Color.LightBlue;
            this.nxReportGridView1.BindReports = true;
            this.nxReportGridView1.DataBindingMode = WelroNix.Reports.DataBindingMode.Online;
            this.nxReportGridView1.FillPolicy = WelroNix.nxFillPolicy.None;
            this.nxReportGridView1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.nxReportGridView1.ForceRefresh = false;
            this.nxReportGridView1.Location = new System.Drawing.Point(190, 26);
            this.nxReportGridView1.Name = "nxReportGridView1";
            this.nxReportGridView1.Report = null;
            this.nxReportGridView1.ReportName = null;
            this.nxReportGridView1.ReportsDataSource = null;
            this.nxReportGridView1.ReportsNavigation = WelroNix.Reports.ReportsNavigation.None;
            this.nxReportGridView1.ReportsPageSize = 100;
            this.nxReportGridView1.ReportsProcessingMode = WelroNix.Reports.ReportsProcessingMode.Remote;
            this.nxReportGridView1.Size = new System.Drawing.Size(373, 193);
            this.nxReportGridView1.TabIndex = 4;
            this.nxReportGridView1.Text = "nxReportGridView1";
            this.nxReportGridView1.Visible = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 275);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(793, 22);
            this.statusStrip1.TabIndex = 7;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.AutoSize = false;
            this.toolStripStatusLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripStatusLabel1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(779, 17);
            this.toolStripStatusLabel1.Text = global::WelroNix.Properties.Resources.SelectedObject;
            this.toolStripStatusLabel1.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.toolStripStatusLabel1.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 25);
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.CellsGrid);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.pgrCellProperties);
            this.splitContainer1.Panel2.Controls.Add(this.statusStrip1);
            this.splitContainer1.Size = new System.Drawing.Size(793, 297);
            this.splitContainer1.SplitterDistance = 246;
            this.splitContainer1.TabIndex = 8;
            // 
            // pgrCellProperties
            // 
            this.pgrCellProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgrCellProperties.Location = new System.Drawing.Point(0, 0);
            this.pgrCellProperties.Name = "pgrCellProperties";
            this.pgrCellProperties.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.pgrCellProperties.Size = new System.Drawing.Size(793, 25);
            this.pgrCellProperties.TabIndex = 9;
            this.pgrCellProperties.ToolbarVisible = false;
            this.pgrCellProperties.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgrCellProperties_PropertyValueChanged);
            this.pgrCellProperties.SelectedObjectsChanged += new System.EventHandler(this.pgrCellProperties_SelectedObjectChanged);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "NextCells|*.nxc|All files|*.*";
            this.openFileDialog1.Title = "Open Cell Set";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "NextCells|*.nxc|All files|*.*";
            this.saveFileDialog1.Title = "Save Cell Set";
            // 
            // nxCellsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(793, 322);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.nxReportGridView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "nxCellsEditor";
            this.Text = "NextGrid Cells Editor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.nxCellsEditor_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.nxCellsEditor_FormClosed);
            this.Shown += new System.EventHandler(this.nxCellsEditor_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.CellsGrid)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Methods 
    }
}
