/*
 * Provides a design-time editor for a NextGrid's rows. The constructor takes the grid being edited
 * from the type descriptor context, copies its columns and rows into the local CellsGrid, and
 * fills the toolbar drop-down with one entry per registered column type. Toolbar handlers add,
 * delete, clear and reorder rows in CellsGrid, or save and load it as XML, and then call
 * UpdateButtons so the buttons follow the current row. Selecting a row puts it into the property
 * grid, and double-clicking a cell binds or opens a DoubleClick handler through the designer
 * host's event binding service. When the form closes, the edited grid's collections are cleared
 * and CellsGrid is serialized into fXml, which callers read back through Xml.
 */
namespace WelroNix
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Data;
    using System.Drawing;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;

    public partial class nxCellsEditor : System.Windows.Forms.Form
    {
        /// <summary>
        /// Quick Mode box hosted in the toolbar. The constructor builds it disabled and unchecked,
        /// and its CheckedChanged event is wired to ModeButton_Click.
        /// </summary>
        private CheckBox fCheckBox;
        /// <summary>
        /// Designer host that CellsGrid_CellDoubleClick asks for the event binding service.
        /// </summary>
        private IDesignerHost fDesignerHost;
        /// <summary>
        /// Grid being edited, taken from the context's Instance. Its columns and rows seed
        /// CellsGrid, and both collections are cleared when the form closes.
        /// </summary>
        private NextGrid fGrid;
        private string fGridname;
        /// <summary>
        /// Starts as the edited grid's XML and is replaced by CellsGrid's XML in
        /// nxCellsEditor_FormClosing.
        /// </summary>
        private string fXml;
        /// <summary>
        /// Working grid the user edits. Every row operation, the save and load buttons and the
        /// closing serialization act on it.
        /// </summary>
        private WelroNix.NextGrid CellsGrid;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton AddNxRowBtn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripDropDownButton AddNxOther;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton UpButton;
        private System.Windows.Forms.ToolStripButton DownButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton DelRowBtn;
        private System.Windows.Forms.ToolStripButton ClrRowBtn;
        private WelroNix.nxReportGridView nxReportGridView1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// Shows the row that was just added or selected. Edits made here trigger a repaint of
        /// CellsGrid through PropertyValueChanged.
        /// </summary>
        private System.Windows.Forms.PropertyGrid pgrCellProperties;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton saveCellsBtn;
        private System.Windows.Forms.ToolStripButton loadCellsBtn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first because the copy steps, FillNxOther and the toolbar
        /// additions use controls and the image list it creates. The cast of context.Instance
        /// throws unless the instance is a NextGrid.
        /// </summary>
        public nxCellsEditor(IDesignerHost designerHost, ITypeDescriptorContext context)
        {
            InitializeComponent();

            fDesignerHost = designerHost;
            fGrid = (NextGrid)context.Instance;
            fGridname = fGrid.Name;
            fXml = fGrid.Xml;
            // Columns go in before rows, and each collection is walked in fGrid's own order.
            RenderColumns();
            RenderRows();
            FillNxOther();

            // The Quick Mode box is appended after the designer-built toolbar items, followed by a
            // separator.
            fCheckBox = new CheckBox();
            fCheckBox.Text = "Quick Mode";
            fCheckBox.Checked = false;
            fCheckBox.Enabled = false;
            fCheckBox.BackColor = Color.Transparent;
            fCheckBox.CheckedChanged += new System.EventHandler(this.ModeButton_Click);
            this.toolStrip1.Items.Add(new ToolStripControlHost(fCheckBox));
            this.toolStrip1.Items.Add(new ToolStripSeparator());
            UpdateStatusBar();
        }

        public IDesignerHost DesignerHost
        {
            get
            {
                return fDesignerHost;
            }
            set
            {
                fDesignerHost = value;
            }
        }

        /// <summary>
        /// Holds the editor's result only once the form has started closing. Before that it is
        /// still the grid's original XML.
        /// </summary>
        public string Xml
        {
            get
            {
                return fXml;
            }
        }

        /// <summary>
        /// Adds a row to CellsGrid while fInternalCall is set, so a reentrant call to a guarded
        /// handler returns at once. It then refreshes the buttons, sets the new row's height to
        /// 10.0f / 10 = 1 point converted to pixels, and shows the row in the property grid.
        /// </summary>
        protected void AddRow()
        {
            if (!fInternalCall)
            {
                fInternalCall = true;

                nxGridRow lTargetRow = (nxGridRow)CellsGrid.AddRow();

                fInternalCall = false;
                UpdateButtons();
                lTargetRow.Height = nxUtils.PointsToPixels(10.0f / 10);
                pgrCellProperties.SelectedObject = lTargetRow;
            }
        }

        /// <summary>
        /// Maps a column's runtime type to an index in nxReportGridView1.imageList1 through a chain
        /// of is-tests tried in order, so the first matching type wins. Any type not listed falls
        /// back to index 9, the same index as nxGenericFontColumn. Example: an nxTextColumn yields
        /// 16.
        /// </summary>
        protected int GetIndexOfColumnImage(nxUserColumn Column)
        {
            if (Column is nxCheckBoxColumn)
            {
                return 0;
            }
            else if (Column is nxBooleanColumn)
            {
                return 1;
            }
            else if (Column is nxDateColumn)
            {
                return 2;
            }
            else if (Column is nxDateTimeColumn)
            {
                return 3;
            }
            else if (Column is nxDecimalColumn)
            {
                return 4;
            }
            else if (Column is nxDoubleColumn)
            {
                return 5;
            }
            else if (Column is nxFileSizeColumn)
            {
                return 6;
            }
            else if (Column is nxFloatColumn)
            {
                return 7;
            }
            else if (Column is nxGenericColumn)
            {
                return 8;
            }
            else if (Column is nxGenericFontColumn)
            {
                return 9;
            }
            else if (Column is nxImageListColumn)
            {
                return 10;
            }
            else if (Column is nxIndexColumn)
            {
                return 11;
            }
            else if (Column is nxIntegerColumn)
            {
                return 12;
            }
            else if (Column is nxLinkLabelColumn)
            {
                return 13;
            }
            else if (Column is nxLongColumn)
            {
                return 14;
            }
            else if (Column is nxTextColumn)
            {
                return 16;
            }
            else if (Column is nxTimeColumn)
            {
                return 17;
            }
            else if (Column is nxBarColumn)
            {
                return 18;
            }
            else if (Column is nxComboBoxColumn)
            {
                return 19;
            }
            else if (Column is nxProgressColumn)
            {
                return 20;
            }
            else if (Column is nxHistogramColumn)
            {
                return 21;
            }
            else if (Column is nxRankingColumn)
            {
                return 22;
            }
            else if (Column is nxFormattedTextColumn)
            {
                return 23;
            }
            else if (Column is nxLanguageColumn)
            {
                return 26;
            }
            else if (Column is nxButtonColumn)
            {
                return 27;
            }
            else if (Column is nxEditColumn)
            {
                return 28;
            }
            else if (Column is nxPercentColumn)
            {
                return 29;
            }
            else
            {
                return 9;
            }
        }

        /// <summary>
        /// Maps a row name, compared case-insensitively, to an image index by building a throwaway
        /// column of the matching type and passing it to GetIndexOfColumnImage. For example "TEXT"
        /// gives 16, while an unmatched or null name matches no branch and gives 9.
        /// </summary>
        protected int GetIndexOfViewImage(string RowName)
        {
            if (string.Compare(RowName, "checkbox", true) == 0)
            {
                return GetIndexOfColumnImage(new nxCheckBoxColumn());
            }
            else if (string.Compare(RowName, "boolean", true) == 0)
            {
                return GetIndexOfColumnImage(new nxBooleanColumn());
            }
            else if (string.Compare(RowName, "date", true) == 0)
            {
                return GetIndexOfColumnImage(new nxDateColumn());
            }
            else if (string.Compare(RowName, "datetime", true) == 0)
            {
                return GetIndexOfColumnImage(new nxDateTimeColumn());
            }
            else if (string.Compare(RowName, "decimal", true) == 0)
            {
                return GetIndexOfColumnImage(new nxDecimalColumn());
            }
            else if (string.Compare(RowName, "double", true) == 0)
            {
                return GetIndexOfColumnImage(new nxDoubleColumn());
            }
            else if (string.Compare(RowName, "filesize", true) == 0)
            {
                return GetIndexOfColumnImage(new nxFileSizeColumn());
            }
            else if (string.Compare(RowName, "float", true) == 0)
            {
                return GetIndexOfColumnImage(new nxFloatColumn());
            }
            else if (string.Compare(RowName, "generic", true) == 0)
            {
                return GetIndexOfColumnImage(new nxGenericColumn());
            }
            else if (string.Compare(RowName, "genericfont", true) == 0)
            {
                return GetIndexOfColumnImage(new nxGenericFontColumn());
            }
            else if (string.Compare(RowName, "imagelist", true) == 0)
            {
                return GetIndexOfColumnImage(new nxImageListColumn());
            }
            else if (string.Compare(RowName, "index", true) == 0)
            {
                return GetIndexOfColumnImage(new nxIndexColumn());
            }
            else if (string.Compare(RowName, "integer", true) == 0)
            {
                return GetIndexOfColumnImage(new nxIntegerColumn());
            }
            else if (string.Compare(RowName, "linklabel", true) == 0)
            {
                return GetIndexOfColumnImage(new nxLinkLabelColumn());
            }
            else if (string.Compare(RowName, "long", true) == 0)
            {
                return GetIndexOfColumnImage(new nxLongColumn());
            }
            else if (string.Compare(RowName, "text", true) == 0)
            {
                return GetIndexOfColumnImage(new nxTextColumn());
            }
            else if (string.Compare(RowName, "time", true) == 0)
            {
                return GetIndexOfColumnImage(new nxTimeColumn());
            }
            else if (string.Compare(RowName, "bar", true) == 0)
            {
                return GetIndexOfColumnImage(new nxBarColumn());
            }
            else if (string.Compare(RowName, "combobox", true) == 0)
            {
                return GetIndexOfColumnImage(new nxComboBoxColumn());
            }
            else if (string.Compare(RowName, "progress", true) == 0)
            {
                return GetIndexOfColumnImage(new nxProgressColumn());
            }
            else if (string.Compare(RowName, "histogram", true) == 0)
            {
                return GetIndexOfColumnImage(new nxHistogramColumn());
            }
            else if (string.Compare(RowName, "ranking", true) == 0)
            {
                return GetIndexOfColumnImage(new nxRankingColumn());
            }
            else if (string.Compare(RowName, "formattedText", true) == 0)
            {
                return GetIndexOfColumnImage(new nxFormattedTextColumn());
            }
            else if (string.Compare(RowName, "language", true) == 0)
            {
                return GetIndexOfColumnImage(new nxLanguageColumn());
            }
            else if (string.Compare(RowName, "button", true) == 0)
            {
                return GetIndexOfColumnImage(new nxButtonColumn());
            }
            else if (string.Compare(RowName, "editcolumn", true) == 0)
            {
                return GetIndexOfColumnImage(new nxEditColumn());
            }
            else if (string.Compare(RowName, "percent", true) == 0)
            {
                return GetIndexOfColumnImage(new nxPercentColumn());
            }
            else
            {
                return 9;
            }
        }

        protected void pgrCellProperties_SelectedObjectChanged(object sender, EventArgs e)
        {
            UpdatePropertyGridSite();
        }

        protected void UpdatePropertyGridSite()
        {
        }

        /// <summary>
        /// Handles every column-type item built in FillNxOther. It follows the same guarded
        /// sequence as AddRow but leaves the new row's height as CellsGrid set it.
        /// </summary>
        private void AddNxOtherRow_Click(object sender, EventArgs e)
        {
            if (!fInternalCall)
            {
                fInternalCall = true;
                ToolStripMenuItem lSender = (ToolStripMenuItem)sender;

                nxGridRow lTargetRow = (nxGridRow)CellsGrid.AddRow();
                fInternalCall = false;
                UpdateButtons();
                pgrCellProperties.SelectedObject = lTargetRow;
            }
        }

        private void AddNxRowBtn_Click(object sender, EventArgs e)
        {
            AddRow();
        }

        /// <summary>
        /// Looks up the browsable DoubleClick event of the selected cell object, which may be a row
        /// or a column. With no selection, or with any other kind of object, eventName stays null
        /// and nothing happens.
        /// </summary>
        private void CellsGrid_CellDoubleClick(object sender, nxCellEventArgs e)
        {
            nxGridRow lRow;
            nxUserColumn lColumn;
            EventDescriptor eventName = null;
            EventDescriptorCollection lEvents;

            if (CellsGrid.CellObjectSelected != null)
            {
                lRow = CellsGrid.CellObjectSelected as nxGridRow;

                if (lRow != null)
                {
                    lEvents = TypeDescriptor.GetEvents(lRow, new Attribute[] { new BrowsableAttribute(true) });
                    eventName = lEvents.Find("DoubleClick", true);
                }
                else
                {
                    lColumn = CellsGrid.CellObjectSelected as nxUserColumn;

                    if (lColumn != null)
                    {
                        lEvents = TypeDescriptor.GetEvents(lColumn, new Attribute[] { new BrowsableAttribute(true) });
                        eventName = lEvents.Find("DoubleClick", true);
                    }
                }

                if (eventName != null)
                {
                    // If the designer host offers no event binding service, the double-click is
                    // ignored.
                    IEventBindingService eventBindingService = (IEventBindingService)this.fDesignerHost.GetService(typeof(IEventBindingService));

                    if (eventBindingService != null)
                    {
                        EventDescriptor eventDescriptor = eventName;
                        // GetEventProperty exposes the event as a property whose value is the name
                        // of the bound handler method.
                        PropertyDescriptor prop = eventBindingService.GetEventProperty(eventDescriptor);

                        // A null value means no handler is bound yet, so a unique method name is
                        // generated and bound to the selected row or column.
                        string value = (string)prop.GetValue(CellsGrid.CellObjectSelected);

                        if (value == null)
                        {
                            // The unique name is generated with fGrid as the owning component
                            // rather than the row or column, and is then stored on the selected
                            // object.
                            value = eventBindingService.CreateUniqueMethodName(this.fGrid, eventDescriptor);
                            prop.SetValue(CellsGrid.CellObjectSelected, value);
                        }

                        // ShowCode opens the handler in the code editor. It is skipped when
                        // CellsGrid has no GridSite.
                        if (CellsGrid.GridSite != null)
                        {
                            CellsGrid.GridSite.ShowCode((IComponent)CellsGrid.CellObjectSelected, eventDescriptor);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Paints only cells in the tree column. For a row index inside 0..RowCount-1, it draws the
        /// icon chosen from the row's RowName, left-aligned and vertically centred in the cell.
        /// </summary>
        private void CellsGrid_CustomDrawCell(object sender, PaintEventArgs e, int x, int y, Rectangle cellRectangle, bool selected, bool focused)
        {
            nxGridRow lRow;

            if (x == this.CellsGrid.TreeColIndex)
            {
                if ((y >= 0) && (y < CellsGrid.RowCount))
                {
                    lRow = (nxGridRow)CellsGrid.RowObject(y);
                    DrawHelper.DrawImage(e.Graphics, cellRectangle, this.nxReportGridView1.imageList1.Images[GetIndexOfViewImage(lRow.RowName)], ContentAlignment.MiddleLeft);
                }
            }
        }

        /// <summary>
        /// The selection count and the range check on CurRowIndex must both pass before RowObject
        /// is called. For example, with 3 rows, indexes 0 to 2 update the property grid and -1
        /// leaves it unchanged.
        /// </summary>
        private void CellsGrid_SelectionChanged(object sender, nxCellEventArgs e)
        {
            if ((CellsGrid.SelectedRows.Count > 0) && (CellsGrid.CurRowIndex >= 0) && (CellsGrid.CurRowIndex <= (CellsGrid.RowCount - 1)))
            {
                pgrCellProperties.SelectedObject = (nxGridRow)CellsGrid.RowObject(CellsGrid.CurRowIndex);
                UpdateButtons();
            }
        }

        /// <summary>
        /// Deleting index 0 once per row empties the grid from the top. With 3 rows the loop runs
        /// for i = 2, 1, 0, and each pass removes whichever row is currently first.
        /// </summary>
        private void ClrRowBtn_Click(object sender, EventArgs e)
        {
            if (!fInternalCall)
            {
                if (CellsGrid.RowCount > 0)
                {
                    Int32 lRow;

                    fInternalCall = true;
                    lRow = 0;
                    for (int i = (CellsGrid.RowCount - 1); i >= 0; i--)
                    {
                        CellsGrid.DeleteRow(lRow);
                    }
                    fInternalCall = false;
                    UpdateButtons();
                    CellsGrid.Invalidate();
                    // UpdateSelectedObject runs only when the deletion left no current row.
                    if (CellsGrid.CurRowIndex == -1)
                    {
                        UpdateSelectedObject();
                    }
                }
            }
        }

        /// <summary>
        /// Deletes only the current row, and only when CurRowIndex is a valid index. The same guard
        /// flag and follow-up steps as the clear button apply.
        /// </summary>
        private void DelRowBtn_Click(object sender, EventArgs e)
        {
            if (!fInternalCall)
            {
                int lRow;

                lRow = CellsGrid.CurRowIndex;
                if ((lRow >= 0) && (lRow < CellsGrid.RowCount))
                {
                    fInternalCall = true;
                    CellsGrid.DeleteRow(lRow);
                    fInternalCall = false;
                    UpdateButtons();
                    CellsGrid.Invalidate();
                    if (CellsGrid.CurRowIndex == -1)
                    {
                        UpdateSelectedObject();
                    }
                }
            }
        }

        /// <summary>
        /// A row can move down only if it is not the last. With 3 rows, rows 0 and 1 move to the
        /// next index and row 2 stays. This handler and UpButton_Click set fInternalCall while
        /// moving but do not check it first.
        /// </summary>
        private void DownButton_Click(object sender, EventArgs e)
        {
            int lRow;

            lRow = CellsGrid.CurRowIndex;
            if ((lRow < (CellsGrid.RowCount - 1)) && (lRow >= 0) && (lRow < CellsGrid.RowCount))
            {
                fInternalCall = true;
                CellsGrid.MoveRowWithSelection(nxMoveRowMethod.FromTo, lRow, (lRow + 1));
                fInternalCall = false;
                UpdateButtons();
            }
        }

        /// <summary>
        /// Builds one drop-down item per type in nxUserColumn.RegisteredColumns. Each item is
        /// labelled with the short type name, tagged with the full name, and given an icon by
        /// creating an instance of the type. Each registered type therefore needs a public
        /// parameterless constructor and must derive from nxUserColumn, or the constructor throws.
        /// </summary>
        private void FillNxOther()
        {
            ToolStripMenuItem lNxOtherRowItem;

            foreach (Type lUserColumnType in nxUserColumn.RegisteredColumns)
            {
                lNxOtherRowItem = new ToolStripMenuItem();
                lNxOtherRowItem.Text = lUserColumnType.Name;
                lNxOtherRowItem.Tag = lUserColumnType.ToString();
                lNxOtherRowItem.Image = this.nxReportGridView1.imageList1.Images[GetIndexOfColumnImage((nxUserColumn)Activator.CreateInstance(lUserColumnType))];
                lNxOtherRowItem.Click += new EventHandler(AddNxOtherRow_Click);
                // The item for WelroNix.nxDrawableColumn, matched case-insensitively by full name,
                // is listed but disabled.
                if (string.Compare(lUserColumnType.FullName, "welronix.nxdrawablecolumn", true) == 0)
                {
                    lNxOtherRowItem.Enabled = false;
                }
                AddNxOther.DropDownItems.Add(lNxOtherRowItem);
            }
        }

        /// <summary>
        /// Clearing FileName first makes the dialog open with no preselected name. Loading needs
        /// both an OK result and a non-empty path; the serializer then fills CellsGrid and the
        /// buttons are refreshed.
        /// </summary>
        private void loadCellsBtn_Click(object sender, EventArgs e)
        {
            DialogResult lResult;

            openFileDialog1.FileName = String.Empty;
            lResult = openFileDialog1.ShowDialog();
            if ((lResult == System.Windows.Forms.DialogResult.OK)
                && (openFileDialog1.FileName.Length > 0))
            {
                nxXmlSerializer lSerializer = new nxXmlSerializer();

                lSerializer.Load(CellsGrid, openFileDialog1.FileName);
                UpdateButtons();
            }
        }

        private void ModeButton_Click(object sender, EventArgs e)
        {
        }

        private void nxCellsEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.Dispose(true);
        }

        /// <summary>
        /// fGrid's columns and rows are cleared before CellsGrid is serialized. The edited grid
        /// itself therefore ends up empty, and the result exists only as the XML in fXml.
        /// </summary>
        private void nxCellsEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            fGrid.Columns.Clear();
            fGrid.Rows.Clear();
            // Finally we save result
            fXml = CellsGrid.ToXml();
        }

        /// <summary>
        /// Raises CellsGrid above sibling controls once the form is visible.
        /// </summary>
        private void nxCellsEditor_Shown(object sender, EventArgs e)
        {
            CellsGrid.BringToFront();
        }

        /// <summary>
        /// Any change made in the property grid repaints CellsGrid so the edited row shows at once.
        /// </summary>
        private void pgrCellProperties_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            CellsGrid.Invalidate();
        }

        private void RenderColumns()
        {
            foreach (nxUserColumn lItem in fGrid.Columns)
            {
                CellsGrid.Columns.Add(lItem);
            }
        }

        private void RenderRows()
        {
            foreach (nxGridRow lItem in fGrid.Rows)
            {
                CellsGrid.Rows.Add(lItem);
            }
        }

        /// <summary>
        /// The default file name is the grid name plus .xml, so a grid named nextGrid1 proposes
        /// nextGrid1.xml. Unlike loading, only the dialog result is checked.
        /// </summary>
        private void saveCellsBtn_Click(object sender, EventArgs e)
        {
            DialogResult lResult;

            saveFileDialog1.FileName = fGrid.Name + ".xml";
            lResult = saveFileDialog1.ShowDialog();
            if (lResult == System.Windows.Forms.DialogResult.OK)
            {
                nxXmlSerializer lSerializer = new nxXmlSerializer();

                lSerializer.Save(CellsGrid, saveFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Moves the current row up one place. Row 0 cannot move, so with 3 rows only rows 1 and 2
        /// move.
        /// </summary>
        private void UpButton_Click(object sender, EventArgs e)
        {
            int lRow;

            lRow = CellsGrid.CurRowIndex;
            if ((lRow > 0) && (lRow < CellsGrid.RowCount))
            {
                fInternalCall = true;
                CellsGrid.MoveRowWithSelection(nxMoveRowMethod.FromTo, lRow, lRow - 1);
                fInternalCall = false;
                UpdateButtons();
            }
        }

        /// <summary>
        /// Recomputes the four row buttons from CurRowIndex and RowCount. For example, with 3 rows
        /// and row 0 current, Up is off while Down, Delete and Clear are on. With no rows and
        /// CurRowIndex -1, all four are off.
        /// </summary>
        private void UpdateButtons()
        {
            UpButton.Enabled = CellsGrid.CurRowIndex > 0;
            DownButton.Enabled = CellsGrid.CurRowIndex < (CellsGrid.RowCount - 1);
            DelRowBtn.Enabled = CellsGrid.CurRowIndex != -1;
            ClrRowBtn.Enabled = CellsGrid.RowCount > 0;
        }

        private void UpdateRow(nxGridRow Row, int rowIndex)
        {
        }

        private void UpdateSelectedObject()
        {
        }

        private void UpdateStatusBar()
        {
            StringBuilder sb;

            sb = new StringBuilder();
            toolStripStatusLabel1.Text = sb.ToString();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
