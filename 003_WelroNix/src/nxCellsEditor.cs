/*
 * Lets a designer edit the columns of a NextGrid in a dialog. Each non-internal column of the grid
 * (fGrid) is shown as a row of the editor's own list, CellsGrid, whose second cell carries the
 * column object and a view that column made. Selecting a row loads that view into the property
 * grid. Up, Down, Delete and Clear change fGrid.Columns together with the rows. RenderRows
 * rebuilds the list from the grid when the form is shown, and RenderColumns rebuilds the grid from
 * the list if the form closes with OK. Save writes the grid's columns to an XML file, and Load
 * reads UserColumn elements back into new columns and rows.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Xml;
using System.Reflection;
using System.IO;
using System.Drawing;
// The cell views are the views the columns make.
using nxGridCellView = WelroNix.InxColumnView;

namespace WelroNix
{
    public class nxCellsEditor : Form
    {
        /// <summary>
        /// The Quick Mode box, built in the constructor and placed on the tool strip; the
        /// CustomDrawCell handler reads its Checked state on every paint to pick the row height.
        /// </summary>
        private CheckBox fCheckBox;
        /// <summary>
        /// Handed to the property grid by UpdatePropertyGridSite when the form is shown.
        /// </summary>
        private System.ComponentModel.Design.IDesignerHost fDesignerHost;
        /// <summary>
        /// The grid being edited, taken from the designer context; the buttons change its Columns
        /// directly rather than a copy.
        /// </summary>
        private NextGrid fGrid;
        private string fGridname;
        private string fXml;
        /// <summary>
        /// The editor's own list: each row has a check-box cell at index 0 and, in cell 1, a
        /// column's view and column object.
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
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// context.Instance must be a NextGrid, or the cast throws before the form is filled.
        /// InitializeComponent has to run first because FillNxOther and the Quick Mode box use the
        /// tool strip it creates.
        /// </summary>
        public nxCellsEditor(System.ComponentModel.Design.IDesignerHost designerHost, System.ComponentModel.ITypeDescriptorContext context)
        {
            InitializeComponent();
            this.fDesignerHost = designerHost;
            this.fGrid = (NextGrid)context.Instance;
            this.fGridname = fGrid.Name;
            this.fXml = fGrid.Xml;
            this.FillNxOther();
            fCheckBox = new CheckBox();
            fCheckBox.Text = "Quick Mode";
            fCheckBox.Checked = false;
            fCheckBox.Enabled = false;
            fCheckBox.BackColor = Color.Transparent;
            fCheckBox.CheckedChanged += new EventHandler(ModeButton_Click);
            // Added after InitializeComponent, so the box and its separator come after the last
            // designer item on the strip.
            toolStrip1.Items.Add(new ToolStripControlHost(fCheckBox));
            toolStrip1.Items.Add(new ToolStripSeparator());
            this.UpdateStatusBar();
            this.UpdateButtons();
        }

        public System.ComponentModel.Design.IDesignerHost DesignerHost
        {
            get
            {
                return this.fDesignerHost;
            }
            set
            {
                this.fDesignerHost = value;
            }
        }

        public string Xml
        {
            get
            {
                // Exported from fGrid on each read, so it reflects every change made so far rather
                // than the text captured in the constructor.
                return nxNextGridXmlExport.Export(this.fGrid);
            }
        }
        // Add a new Row with nextGrid properties
        protected void AddRow()
        {
            nxGridRow Row = new nxGridRow();
            // The new row belongs to fGrid itself, not to the editor list; its second cell gets a
            // new view made by the grid's first column.
            Row = this.fGrid.AddRow();
            Row.Cells.Add(new nxGridCell(false));
            Row.Cells.Add(new nxGridCell(""));
            object currentView = Row.View;
            string currentViews = currentView.ToString();
            // Keeps the text after the first dot: "A.B" becomes "B"; with no dot IndexOf gives -1,
            // so the whole string stays.
            currentViews = currentViews.Substring(currentViews.IndexOf(".") + 1);
            Row.Cells[1].ColumnName = currentViews;
            // UpdateButtons offers Add only while the grid has a column.
            Row.Cells[1].View = fGrid.Columns[0].CreateView();
            Row.Cells[1].Value = Row.Cells[1].View;
            this.UpdateRow(Row, this.CellsGrid.Rows.Count);
            // The list is then rebuilt from fGrid.Columns by RenderRows.
            this.RenderRows();
            UpdateStatusBar();
        }

        /// <summary>
        /// Picks an image-list index by column type: text 2, check box 3, color 4, image 5, and 6
        /// for any other type or for null.
        /// </summary>
        protected int GetIndexOfColumnImage(nxUserColumn Column)
        {
            int intImageIndex = 6;
            if (Column is nxTextColumn)
            {
                intImageIndex = 2;
            }
            else
                if (Column is nxCheckBoxColumn)
                {
                    intImageIndex = 3;
                }
                else
                    if (Column is nxColorColumn)
                    {
                        intImageIndex = 4;
                    }
                    else
                        if (Column is nxImageColumn)
                        {
                            intImageIndex = 5;
                        }
            return intImageIndex;
        }


        /// <summary>
        /// Same mapping keyed by name, compared whole and case-sensitive: only "Text", "CheckBox",
        /// "Color" and "Image" get 2 to 5; any other string, or null, gives 6. UpdateRow passes a
        /// view's type name here.
        /// </summary>
        protected int GetIndexOfViewImage(string RowName)
        {
            int intImageIndex = 6;
            if (RowName == "Text")
            {
                intImageIndex = 2;
            }
            else
                if (RowName == "CheckBox")
                {
                    intImageIndex = 3;
                }
                else
                    if (RowName == "Color")
                    {
                        intImageIndex = 4;
                    }
                    else
                        if (RowName == "Image")
                        {
                            intImageIndex = 5;
                        }
            return intImageIndex;

        }

        /// <summary>
        /// Wired to SelectedObjectsChanged: once the property grid holds nothing, the list drops
        /// its selection to match.
        /// </summary>
        protected void pgrCellProperties_SelectedObjectChanged(object sender, EventArgs e)
        {
            if (pgrCellProperties.SelectedObject == null)
            {
                CellsGrid.RowsDeselectAll();
            }
        }

        /// <summary>
        /// Called from the Shown handler. It sets the PropertyGrid's non-public PropertyGridView
        /// member by reflection, passing the designer host, and does nothing while no object is
        /// selected.
        /// </summary>
        protected void UpdatePropertyGridSite()
        {
            if (pgrCellProperties.SelectedObject != null)
            {
                typeof(PropertyGrid).InvokeMember("PropertyGridView", BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic, null, pgrCellProperties, new object[] { fDesignerHost });
            }
        }

        private void AddNxOtherRow_Click(object sender, EventArgs e)
        {
            AddRow();
        }

        private void AddNxRowBtn_Click(object sender, EventArgs e)
        {
            AddRow();
        }

        /// <summary>
        /// Refreshes the property grid from the selection first, since the popup is built from
        /// pgrCellProperties.SelectedObject. With Quick Mode off and a view selected, the popup
        /// opens only for a row whose view cell holds more than one item.
        /// </summary>
        private void CellsGrid_CellDoubleClick(object sender, nxCellEventArgs e)
        {
            UpdateSelectedObject();

            if (!fCheckBox.Checked)
            {
                if (pgrCellProperties.SelectedObject == null)
                {
                    return;
                }
                if (this.CellsGrid.Columns.Count > 0)
                {
                    PropertiesForm popup;
                    IList Items = ((nxGridRow)e.Row).Cells[1].Items;
                    if (Items.Count > 1)
                    {
                        cdPropertiesProvider PPProvider = new cdPropertiesProvider(this.pgrCellProperties.SelectedObject);
                        popup = new PropertiesForm(PPProvider);
                        popup.Type = "Cell Properties: " + ((nxGridRow)e.Row).Cells[1].ColumnName;
                        popup.Grid = this.CellsGrid;
                        popup.cdPropertyList = ((nxGridRow)e.Row).Cells[1].ToString();
                        popup.ShowDialog();
                        // Processes messages queued while the modal popup was open before the
                        // handler returns.
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
            }
        }

        /// <summary>
        /// In Quick Mode each cell is painted over with the grid color and rows are set to 16
        /// pixels; otherwise rows are 24 pixels. The height is set again on every paint.
        /// </summary>
        private void CellsGrid_CustomDrawCell(object sender, PaintEventArgs e, int x, int y, Rectangle cellRectangle, bool selected, bool focused)
        {
            if (this.fCheckBox.Checked)
            {
                e.Graphics.FillRectangle(new SolidBrush(this.CellsGrid.GridColor), e.ClipRectangle);
                this.CellsGrid.DefaultRow.Height = 16;
            }
            else
            {
                this.CellsGrid.DefaultRow.Height = 24;
            }
        }

        /// <summary>
        /// The grid's CustomDrawCell passes the cell's paint state; this reads it as selected and
        /// focused.
        /// </summary>
        private void CellsGrid_CustomDrawCell(object sender, PaintEventArgs e, int x, int y, Rectangle cellRectangle, nxCellPaintState cellState)
        {
            // Each flag is tested on its own bit, so a cell that is both selected and focused
            // passes true for both.
            CellsGrid_CustomDrawCell(sender, e, x, y, cellRectangle,
                (cellState & nxCellPaintState.Selected) != 0, (cellState & nxCellPaintState.Focused) != 0);
        }

        private void CellsGrid_SelectionChanged(object sender, nxCellEventArgs e)
        {
            UpdateSelectedObject();
        }

        /// <summary>
        /// Clears the list and the grid's non-internal columns together, then empties the property
        /// grid and refreshes the count and the Add buttons.
        /// </summary>
        private void ClrRowBtn_Click(object sender, EventArgs e)
        {
            this.CellsGrid.Rows.Clear();
            // The grid's columns go with the rows (its own, internal columns are not listed).
            this.fGrid.Columns.ClearWithoutInternals();
            this.CellsGrid.Redraw();
            this.pgrCellProperties.SelectedObject = null;
            UpdateStatusBar();
            this.UpdateButtons();
        }

        private void DelRowBtn_Click(object sender, EventArgs e)
        {
            IList Rows = this.CellsGrid.Rows;
            if (Rows.Count > 0)
            {
                // Deletes the last row, not the selected one, and its column from the grid, which
                // follows the list, as after Add, Up and Down.
                this.fGrid.Columns.Remove((nxUserColumn)this.CellsGrid.Rows[Rows.Count - 1].Cells[1].ColumnObject);
                // Rows.Count is unchanged at this point because only the grid's column was removed
                // above; removing the row first would make the column lookup hit the row before
                // it.
                Rows.Remove(this.CellsGrid.Rows[Rows.Count - 1]);
                UpdateStatusBar();
                this.UpdateButtons();
            }
        }

        /// <summary>
        /// Moves the chosen row one place down and keeps it chosen, and its column in the grid with
        /// it (the rows stand in the grid's column order).
        /// </summary>
        private void DownButton_Click(object sender, EventArgs e)
        {
            int ix = this.CellsGrid.SelectedRow;
            // Needs a selected row that is not the last: with 3 rows, ix 0 or 1 moves, while ix 2
            // or a negative index does nothing.
            if (ix >= 0 && ix < this.CellsGrid.Rows.Count - 1)
            {
                nxGridRow Row = this.CellsGrid.Rows[ix];
                this.CellsGrid.Rows.Remove(Row);
                this.CellsGrid.Rows.Insert(ix + 1, Row);
                this.fGrid.Columns.ChangeIndex(ix, ix + 1);
                // Reselects the row at its new place, keeping the list's current column.
                this.CellsGrid.SelectCell(this.CellsGrid.SelectedColumn, ix + 1, Keys.None);
            }
            UpdateButtons();
        }
        /// <summary>
        /// Clears first so a second call does not add a second "Row" entry; that entry runs AddRow
        /// like the Add button.
        /// </summary>
        private void FillNxOther()
        {
            this.AddNxOther.DropDownItems.Clear();
            this.AddNxOther.DropDownItems.Add("Row", null, new EventHandler(AddNxOtherRow_Click));
        }

        private void loadCellsBtn_Click(object sender, EventArgs e)
        {
            DialogResult result = this.openFileDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                FileStream fileStream = new FileStream(this.openFileDialog1.FileName, FileMode.Open);
                XmlReader reader = XmlReader.Create(fileStream);
                // Read once from nxUserColumn, not from each loaded column's own type, so only
                // properties that nxUserColumn declares or inherits can be set from attributes;
                // other attributes are skipped.
                PropertyInfo[] Properties = typeof(nxUserColumn).GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        string Str = reader.LocalName;
                        // Any element whose name starts with "UserColumn", at any depth, is taken
                        // as a column; one without a type attribute is ignored.
                        if (Str.StartsWith("UserColumn"))
                        {
                            Str = reader.GetAttribute("type");
                            if (Str != null)
                            {
                                string colName = null;
                                // throwOnError is true, so an unknown type name ends the load with
                                // an exception; a name without an assembly part is looked up only
                                // in the calling assembly and the core library.
                                Type type = Type.GetType(Str, true);
                                // A null argument array selects the public parameterless
                                // constructor; a type that is not an nxUserColumn fails the cast.
                                nxUserColumn nuc = (nxUserColumn)Activator.CreateInstance(type, null);
                                int cnt = reader.AttributeCount;
                                for (int i = 0; i < cnt; i++)
                                {
                                    // Each attribute, the type attribute included, is matched
                                    // against the property names with an exact, case-sensitive
                                    // comparison.
                                    reader.MoveToAttribute(i);
                                    Str = reader.LocalName;
                                    PropertyInfo Prop = null;
                                    foreach (PropertyInfo Prop2 in Properties)
                                    {
                                        if (Str == Prop2.Name)
                                        {
                                            Prop = Prop2;
                                            break;
                                        }
                                    }
                                    if (Prop != null)
                                    {
                                        // A value of type object (DefaultValue, EmptyValue) comes
                                        // back in the type of the new column's own one.
                                        object Value;
                                        if (Prop.PropertyType == typeof(object))
                                            Value = new VariantPropReader(nuc).ReadVariant(reader, Prop.GetValue(nuc, null));
                                        else
                                            Value = nxColumnViewXmlDecoder.ReadXmlValue(reader.Value, Prop.PropertyType);
                                        // Needs a set accessor on the matched property; the value
                                        // is the attribute converted to the property's type.
                                        Prop.SetValue(nuc, Value, null);
                                        // The Name attribute, if present, also labels the new row;
                                        // without it colName stays null.
                                        if (Str == "Name")
                                            colName = (string)Value;
                                    }
                                }
                                // The column joins fGrid at once, before its row is built, through
                                // the same call RenderColumns uses.
                                this.fGrid.Columns.AddInternal(false, nuc);
                                nxGridRow Row = new nxGridRow();
                                nxGridCell cell = new nxGridCell(colName);
                                cell.ColumnName = colName;
                                cell.ColumnObject = nuc;
                                cell.View = nuc.CreateView();
                                Row.Cells.Add(new nxGridCell(false));
                                Row.Cells.Add(cell);
                                this.CellsGrid.Rows.Add(Row);
                                // The row is formatted like the rows RenderRows builds.
                                this.UpdateRow(Row, this.CellsGrid.Rows.Count - 1);
                            }
                        }
                        else if (Str == "ImageView")
                        {
                            // An ImageView element applies to the row of the most recent
                            // UserColumn, so in the file it has to follow one.
                            nxGridCell cell = this.CellsGrid.Rows[CellsGrid.Rows.Count - 1].Cells[1];
                            cell.ColumnName =  reader.GetAttribute("type");
                            string imagelistKey = reader.GetAttribute("ImageListKey");
                            if (!string.IsNullOrEmpty(imagelistKey))
                            {
                                cell.Value = fGrid.ImageList.Images[imagelistKey];
                            }
                        }
                    }
                }
                // The stream is only closed when every step before this succeeds. An exception
                // leaves the file open. The loaded columns were added after the grid's own, in the
                // list's order, so those keep their cells.
                UpdateStatusBar();
                this.UpdateButtons();
                fileStream.Close();
            }
        }

        private void ModeButton_Click(object sender, EventArgs e)
        {
            // Runs whenever Quick Mode changes; the custom draw handler reads the box again on
            // each paint.
            this.CellsGrid.ClearCustomDrawing();
        }

        private void nxCellsEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                // Add, Up, Down, Delete and Clear change the grid at once; the form has no OK
                // button, so this runs only for a caller that sets DialogResult.
                this.RenderColumns();
            }
        }

        private void nxCellsEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void nxCellsEditor_Shown(object sender, EventArgs e)
        {
            // The designer host is handed to the property grid before the list is filled.
            this.UpdatePropertyGridSite();
            CellsGrid.GridColor = Color.WhiteSmoke;
            // The list opens with the grid's columns.
            this.RenderRows();
        }

        private void pgrCellProperties_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Refreshes the property grid first, so it shows the selected row's view after the
            // edit.
            UpdateSelectedObject();
            switch (e.ChangedItem.Label)
            {
                case "Name":
                    int i = CellsGrid.SelectedRows[0].Index;
                    CellsGrid.Columns[i].Name = (string)e.ChangedItem.Value;
                    CellsGrid.Columns[i].Header.Text = (string)e.ChangedItem.Value;
                    CellsGrid.Rows[i].Cells[1].ColumnName = (string)e.ChangedItem.Value;
                    CellsGrid.Redraw();
                    break;
                case "Header Text":
                    CellsGrid.Columns[CellsGrid.SelectedRows[0].Index].Header.Text = (string)e.ChangedItem.Value;
                    break;
            }
        }

        /// <summary>
        /// Removes the grid's non-internal columns and adds back each row's column object in list
        /// order; a row with fewer than two cells adds nothing.
        /// </summary>
        private void RenderColumns()
        {
            this.fGrid.Columns.ClearWithoutInternals();
            foreach (nxGridRow Row in this.CellsGrid.Rows)
            {
                if (Row.Cells.Count > 1)
                {
                    nxUserColumn Column = (nxUserColumn)Row.Cells[1].ColumnObject;
                    fGrid.Columns.AddInternal(false, Column);
                }
            }
        }

        /// <summary>
        /// Clears the list and adds one row per non-internal column of fGrid, in the grid's order;
        /// each row holds the column object and a view newly made by that column.
        /// </summary>
        private void RenderRows()
        {
            this.CellsGrid.Rows.Clear();
            foreach (nxUserColumn Column in this.fGrid.Columns)
            {
                if (!Column.Internal)
                {
                    nxGridRow Row = new nxGridRow();
                    nxGridCell cell = new nxGridCell(Column.Name);
                    Row.Cells.Add(new nxGridCell(false));
                    Row.Cells.Add(cell);
                    cell.ColumnObject = Column;
                    nxGridCellView View = Column.CreateView();
                    cell.ColumnName = View.GetType().Name;
                    cell.View = View;
                    // The same view serves as the cell's view and as its value.
                    cell.Value = View;
                    this.CellsGrid.Rows.Add(Row);
                    this.UpdateRow(Row, this.CellsGrid.Rows.Count);
                }
            }
        }

        /// <summary>
        /// Writes fGrid's columns through Columns.WriteXml inside a NextCellsXml root element,
        /// indented by three spaces; Load finds the columns by their UserColumn element names.
        /// </summary>
        private void saveCellsBtn_Click(object sender, EventArgs e)
        {
            DialogResult result = this.saveFileDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                // OpenOrCreate keeps an existing file's bytes, so the leftover tail is cut off
                // below.
                FileStream fileStream = new FileStream(this.saveFileDialog1.FileName, FileMode.OpenOrCreate);
                XmlTextWriter writer = new XmlTextWriter(fileStream, System.Text.Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                writer.Indentation = 3;
                writer.WriteStartDocument();
                writer.WriteStartElement("NextCellsXml");
                fGrid.Columns.WriteXml(writer);
                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Flush();
                // After Flush, Position is the end of the new text, and truncating there drops
                // what remains of a longer earlier file. Example: writing 900 bytes over a
                // 1200-byte file would leave 1200 bytes without this call.
                fileStream.SetLength(fileStream.Position);
                writer.Close();
                fileStream.Close();
            }
        }

        private void UpButton_Click(object sender, EventArgs e)
        {
            int ix = this.CellsGrid.SelectedRow;
            // ix must be at least 1: row 0 cannot move up, and a negative index is skipped.
            if (ix > 0)
            {
                nxGridRow Row = this.CellsGrid.Rows[ix];
                this.CellsGrid.Rows.Remove(Row);
                this.CellsGrid.Rows.Insert(ix - 1, Row);
                this.fGrid.Columns.ChangeIndex(ix, ix - 1);
                this.CellsGrid.SelectCell(this.CellsGrid.SelectedColumn, ix - 1, Keys.None);
            }
            UpdateButtons();
        }
        /// <summary>
        /// Add and Add Other copy a view from the grid's first column, so they are offered only while
        /// the grid has a column.
        /// </summary>
        private void UpdateButtons()
        {
            this.AddNxRowBtn.Enabled = this.fGrid.Columns.Count > 0;
            this.AddNxOther.Enabled = this.fGrid.Columns.Count > 0;
        }

        /// <summary>
        /// Formats a list row that already has two cells. Cell 0 gets a read-only text view from
        /// the grid's factory, and cell 1 is made read-only and named "View". Cell 1 takes an image
        /// from the grid's ImageList when it has a view and the mapped index is in range. Example:
        /// a view type name that is not one of the four names maps to 6, which needs at least 7
        /// images.
        /// </summary>
        private void UpdateRow(nxGridRow Row, int rowIndex)
        {
            Row.Cells[0].AllowEdit = false;
            Row.Cells[0].View = this.fGrid.Factory.CreateText();
            nxGridCell cell = Row.Cells[1];
            cell.AllowEdit = false;
            cell.ColumnName = "View";
            nxGridCellView view = cell.View;
            string name = view == null ? null : view.GetType().Name;
            if (name != null && this.fGrid.ImageList != null && this.GetIndexOfViewImage(name) < this.fGrid.ImageList.Images.Count)
            {
                int intIndex = this.GetIndexOfViewImage(name);
                cell.Image = this.fGrid.ImageList.Images[intIndex];
            }
        }

        /// <summary>
        /// Shows the first selected row's view in the property grid; no selection, or a row with
        /// fewer than two cells, clears it.
        /// </summary>
        private void UpdateSelectedObject()
        {
            IList SelectedRows = CellsGrid.SelectedRows;
            if (SelectedRows.Count > 0)
            {
                nxGridRow SelectedRow = (nxGridRow)SelectedRows[0];
                if (SelectedRow.Cells.Count < 2)
                {
                    pgrCellProperties.SelectedObject = null;
                }
                else
                {
                    nxGridCellView view = SelectedRow.Cells[1].View;
                    pgrCellProperties.SelectedObject = view;
                }
            }
            else
            {
                pgrCellProperties.SelectedObject = null;
            }
        }

        private void UpdateStatusBar()
        {
            // Shows fGrid.Columns.Count as the collection reports it, for example "3 columns".
            this.toolStripStatusLabel1.Text = String.Format("{0} columns", this.fGrid.Columns.Count);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the tool strip, a split view with the list on the left and the property grid on
        /// the right, and the status strip. The list gets two columns, a check box and a "View"
        /// text column, matching the two cells the editor's rows carry.
        /// </summary>
        private void InitializeComponent()
        {
            this.CellsGrid = new NextGrid();
            this.nxReportGridView1 = new nxReportGridView();
            this.toolStrip1 = new ToolStrip();
            this.AddNxRowBtn = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.AddNxOther = new ToolStripDropDownButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.UpButton = new ToolStripButton();
            this.DownButton = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.DelRowBtn = new ToolStripButton();
            this.ClrRowBtn = new ToolStripButton();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.saveCellsBtn = new ToolStripButton();
            this.loadCellsBtn = new ToolStripButton();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.splitContainer1 = new SplitContainer();
            this.pgrCellProperties = new PropertyGrid();
            this.openFileDialog1 = new OpenFileDialog();
            this.saveFileDialog1 = new SaveFileDialog();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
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
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(584, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // AddNxRowBtn
            // 
            this.AddNxRowBtn.Name = "AddNxRowBtn";
            this.AddNxRowBtn.Text = "Add";
            this.AddNxRowBtn.Click += new EventHandler(this.AddNxRowBtn_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // AddNxOther
            // 
            this.AddNxOther.Name = "AddNxOther";
            this.AddNxOther.Text = "Add Other";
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
            // DelRowBtn
            // 
            this.DelRowBtn.Name = "DelRowBtn";
            this.DelRowBtn.Text = "Delete";
            this.DelRowBtn.Click += new EventHandler(this.DelRowBtn_Click);
            // 
            // ClrRowBtn
            // 
            this.ClrRowBtn.Name = "ClrRowBtn";
            this.ClrRowBtn.Text = "Clear";
            this.ClrRowBtn.Click += new EventHandler(this.ClrRowBtn_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // saveCellsBtn
            // 
            this.saveCellsBtn.Name = "saveCellsBtn";
            this.saveCellsBtn.Text = "Save";
            this.saveCellsBtn.Click += new EventHandler(this.saveCellsBtn_Click);
            // 
            // loadCellsBtn
            // 
            this.loadCellsBtn.Name = "loadCellsBtn";
            this.loadCellsBtn.Text = "Load";
            this.loadCellsBtn.Click += new EventHandler(this.loadCellsBtn_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 25);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.CellsGrid);
            this.splitContainer1.Panel2.Controls.Add(this.pgrCellProperties);
            this.splitContainer1.Size = new Size(584, 415);
            this.splitContainer1.SplitterDistance = 300;
            this.splitContainer1.TabIndex = 1;
            // 
            // CellsGrid
            // 
            this.CellsGrid.Dock = DockStyle.Fill;
            this.CellsGrid.Name = "CellsGrid";
            this.CellsGrid.TabIndex = 0;
            this.CellsGrid.Columns.Add(new nxCheckBoxColumn());
            this.CellsGrid.Columns.Add(new nxTextColumn("View"));
            this.CellsGrid.CellDoubleClick += this.CellsGrid_CellDoubleClick;
            this.CellsGrid.SelectionChanged += this.CellsGrid_SelectionChanged;
            this.CellsGrid.CustomDrawCell += this.CellsGrid_CustomDrawCell;
            // 
            // pgrCellProperties
            // 
            this.pgrCellProperties.Dock = DockStyle.Fill;
            this.pgrCellProperties.Name = "pgrCellProperties";
            this.pgrCellProperties.TabIndex = 0;
            this.pgrCellProperties.PropertyValueChanged += new PropertyValueChangedEventHandler(this.pgrCellProperties_PropertyValueChanged);
            this.pgrCellProperties.SelectedObjectsChanged += new EventHandler(this.pgrCellProperties_SelectedObjectChanged);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripStatusLabel1});
            this.statusStrip1.Location = new Point(0, 440);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(584, 22);
            this.statusStrip1.TabIndex = 2;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Text = "";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
            // 
            // nxCellsEditor
            // 
            this.ClientSize = new Size(584, 462);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "nxCellsEditor";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Cells Editor";
            this.FormClosed += new FormClosedEventHandler(this.nxCellsEditor_FormClosed);
            this.FormClosing += new FormClosingEventHandler(this.nxCellsEditor_FormClosing);
            this.Shown += new EventHandler(this.nxCellsEditor_Shown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
