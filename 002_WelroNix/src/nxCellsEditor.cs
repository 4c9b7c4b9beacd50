/*
 * Edits the cell rows of a NextGrid taken from a designer context. The edited grid's Xml is
 * snapshotted, and a second NextGrid, CellsGrid, holds rows with Name, View, Import and Export
 * cells, with a PropertyGrid beside it showing the selected cell's column. The constructor fills
 * the other-columns menu and the toolbar. The Shown handler then normalises the existing rows
 * through UpdateRow, swaps the first column for a header column with three sub-columns, and
 * appends a starter row. Row zero and the last row are custom drawn and skipped by RenderRows and
 * by closing validation. The last row is a blank placeholder that can't be deleted or have a row
 * moved into it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.IO;

namespace WelroNix
{
    public class nxCellsEditor : Form
    {
        /// <summary>
        /// Quick Mode check box: while it is checked, AddRow leaves new rows blank and the property
        /// panel is hidden. It is disabled in the constructor, so the user cannot toggle it.
        /// </summary>
        CheckBox fCheckBox;
        IDesignerHost fDesignerHost;
        /// <summary>
        /// The grid being edited, taken from context.Instance. FillNxOther reads its columns, while
        /// all editing happens on CellsGrid.
        /// </summary>
        NextGrid fGrid;
        /// <summary>
        /// fXml holds the edited grid's Xml as it was at construction. saveCellsBtn_Click writes it
        /// back into CellsGrid when only one row exists.
        /// </summary>
        string fGridname, fXml;
        private IContainer components = null;

        public nxCellsEditor(IDesignerHost designerHost, ITypeDescriptorContext context)
        {
            // Must run first, because FillNxOther and UpdateStatusBar use AddNxOther, CellsGrid
            // and the status label that it creates.
            InitializeComponent();

            fDesignerHost = designerHost;
            // Throws InvalidCastException unless the context's instance is a NextGrid.
            fGrid = (NextGrid)context.Instance;
            fGridname = fGrid.Name; fXml = fGrid.Xml;

            // Fill NxOther button
            FillNxOther();

            // Custom Mode buton
            fCheckBox = new CheckBox();
            fCheckBox.Text = "Quick Mode";
            fCheckBox.Checked = false;
            fCheckBox.Enabled = false;
            fCheckBox.BackColor = Color.Transparent;
            fCheckBox.CheckedChanged += ModeButton_Click;
            // The check box is hosted after the items InitializeComponent put on the toolbar. It
            // must exist before the Shown handler calls UpdateButtons, which passes it to
            // ModeButton_Click.
            toolStrip1.Items.Add(new ToolStripControlHost(fCheckBox));
            toolStrip1.Items.Add(new ToolStripSeparator());

            // Show current cell
            UpdateStatusBar();
        }

        public IDesignerHost DesignerHost { 
            get { return fDesignerHost; }
            set { fDesignerHost = value; }
        }

        /// <summary>
        /// Returns the constructor-time snapshot, not CellsGrid's current Xml.
        /// </summary>
        public string Xml { get { return fXml; } }

        /// <summary>
        /// Appends a row to CellsGrid. In quick mode the row only gets blank values and a Text Box
        /// view, with no layout refresh or selection change. Otherwise the row goes through
        /// UpdateRow, the grid is resized and refreshed, and the last row is selected.
        /// </summary>
        protected void AddRow()
        {
            // Add a row to the table
            nxGridRow Row = CellsGrid.AddRow();

            // Zero the new row is required 
            if (fCheckBox.Checked) {
                Row.CellByName("Name").Value = "";
                Row.CellByName("View").ViewName = "Text Box";
                Row.CellByName("Import").Value = "";
                Row.CellByName("Export").Value = "";
                return;
            }

            // Prepare the new row
            if (CellsGrid.SelectedRow != null) {
                // The rowIndex is not the new row's position: it is the selected row's index or,
                // with nothing selected, Rows.Count - 2 (3 when the add made 5 rows). UpdateRow
                // uses it only to decide the column-width fit (index 1) and whether an empty
                // Export is filled from Name.
                UpdateRow(Row, CellsGrid.SelectedRow.Index);
            }
            else
                UpdateRow(Row, CellsGrid.Rows.Count - 2);

            // Pass changing to the Grid
            CellsGrid.ResizeCells();
            CellsGrid.Refresh();
            UpdateButtons();

            // Select the row just added
            Row = CellsGrid.Rows[CellsGrid.RowCount - 1];
            CellsGrid.SelectedRow = Row;
            CellsGrid.SelectedCell = Row.Cells[0];
            CellsGrid.Focus();
        }
        /// <summary>
        /// Maps a column's runtime type to an image index through ordered is-tests, so the first
        /// matching test wins for a type that derives from a listed one. Several types share an
        /// index, and any other type gives -1, which FillNxOther stores as the menu item's
        /// ImageIndex.
        /// </summary>
        protected int GetIndexOfColumnImage(nxUserColumn Column)
        {
            if (Column is nxTextColumn) return 6;
            if (Column is nxCurrencyColumn) return 13;
            if (Column is nxCalendarColumn) return 17;
            if (Column is nxDateColumn) return 15;
            if (Column is nxDateTimeColumn) return 16;
            if (Column is nxBooleanColumn) return 14;
            if (Column is nxProgressBarColumn) return 18;
            if (Column is nxHistogramColumn) return 19;
            if (Column is nxButtonColumn) return 20;
            if (Column is nxButtonMenuColumn) return 21;
            if (Column is nxLinkLabelColumn) return 22;
            if (Column is nxCheckBoxColumn) return 23;
            if (Column is nxColorColumn) return 24;
            if (Column is nxImageColumn) return 25;
            if (Column is nxImageListColumn) return 26;
            if (Column is nxImageTextColumn) return 28;
            if (Column is nxImageButtonColumn) return 30;
            if (Column is nxNumberColumn) return 31;
            if (Column is nxTimeSpanColumn) return 32;
            if (Column is nxFlagEditTextColumn) return 34;
            if (Column is nxChartColumn) return 19;
            if (Column is nxResourcePercentageColumn) return 18;
            if (Column is nxSignColumn) return 18;
            if (Column is nxBinaryColumn) return 6;

            return -1;
        }

        /// <summary>
        /// Maps a view name to a glyph index by exact, case-sensitive comparison; several names
        /// share an index, and an unknown name gives -1. UpdateRow stores the result in the View
        /// cell's Glyph.
        /// </summary>
        protected int GetIndexOfViewImage(string RowName)
        {
            if (RowName == "Text Box") return 3;
            if (RowName == "Currency") return 11;
            if (RowName == "Text") return 1;
            if (RowName == "Calendar") return 13;
            if (RowName == "Date Picker") return 12;
            if (RowName == "Date Time Picker") return 14;
            if (RowName == "Image List") return 22;
            if (RowName == "Image + Text") return 23;
            if (RowName == "Combo Box") return 7;
            if (RowName == "Button") return 9;
            if (RowName == "Button Menu") return 10;
            if (RowName == "Link Label") return 16;
            if (RowName == "Check Box") return 5;
            if (RowName == "Color Picker") return 0;
            if (RowName == "Image") return 21;
            if (RowName == "Image Picker") return 21;
            if (RowName == "Image Button") return 24;
            if (RowName == "Number Box") return 19;
            if (RowName == "Time Span Picker") return 20;
            if (RowName == "Boolean Combo Box") return 7;
            if (RowName == "Flag Edit") return 25;
            if (RowName == "Histogram") return 18;
            if (RowName == "Progress Bar") return 17;
            if (RowName == "Image Slider") return 17;
            if (RowName == "Image Rotator") return 17;
            if (RowName == "Chart") return 18;
            if (RowName == "Resource Percentage") return 17;
            if (RowName == "Sign") return 17;

            return -1;
        }

        protected void pgrCellProperties_SelectedObjectChanged(object sender, EventArgs e)
        {
            UpdatePropertyGridSite();
        }

        /// <summary>
        /// Points the property grid's Site at the selected cell's column, looked up in the cell's
        /// owning grid by column index. With no selected cell, nothing changes.
        /// </summary>
        protected void UpdatePropertyGridSite()
        {
            if (CellsGrid.SelectedCell == null) return;

            nxUserColumn Column = CellsGrid.SelectedCell.Row.Owner.Columns[CellsGrid.SelectedCell.Column.Index] as nxUserColumn;

            // The as cast gives null for a column that is not an nxUserColumn, which clears the
            // Site. A non-null column must implement ISite, or the explicit cast throws.
            pgrCellProperties.Site = (ISite)Column;
        }

        /// <summary>
        /// Every entry of the other-columns menu uses this handler, and it does not look at which
        /// entry was clicked, so each adds the same row as the Add button.
        /// </summary>
        private void AddNxOtherRow_Click(object sender, EventArgs e)
        {
            AddRow();
        }

        private void AddNxRowBtn_Click(object sender, EventArgs e)
        {
            AddRow();
        }

        /// <summary>
        /// DelRowBtn_Click reads neither argument, so nulls suffice. A double click goes through
        /// the same checks and confirmation as the Delete button.
        /// </summary>
        private void CellsGrid_CellDoubleClick(object sender, nxCellEventArgs e)
        {
            DelRowBtn_Click(null, null);
        }

        /// <summary>
        /// Paints only the first row and the last row. It fills each cell with a vertical gradient,
        /// outlines it, centres column 0's header text, and writes the headers of columns 1 to 3
        /// below it. Every other row returns at once.
        /// </summary>
        private void CellsGrid_CustomDrawCell(object sender, PaintEventArgs e,
            int x, int y, Rectangle cellRectangle, bool selected, bool focused)
        {

            if (y != 0 && y != CellsGrid.Rows.Count - 1) return;

            // The clip keeps the gradient, borders and labels inside the cell; ResetClip at the
            // end restores the surface for later drawing.
            e.Graphics.Clip = new Region(cellRectangle);

            using (var gb = new LinearGradientBrush(cellRectangle,
                    ColorTranslator.FromHtml("#D4DFF3"),
                    ColorTranslator.FromHtml("#A4BFE8"),
                    LinearGradientMode.Vertical
                ))
                e.Graphics.FillRectangle(gb, cellRectangle);

            StringFormat SF = new StringFormat();
            SF.Alignment = StringAlignment.Center;
            SF.LineAlignment = StringAlignment.Center;
            SF.Trimming = StringTrimming.EllipsisCharacter;
            SF.FormatFlags = StringFormatFlags.NoWrap;

            // Start Grid
            var LeftTop = new Point(cellRectangle.Location.X, cellRectangle.Location.Y);
            var RightTop= new Point(cellRectangle.Location.X + cellRectangle.Width - 1, cellRectangle.Location.Y);
            var LeftDown= new Point(cellRectangle.Location.X, cellRectangle.Location.Y + cellRectangle.Height - 2);
            var RightDown = new Point(cellRectangle.Location.X + cellRectangle.Width - 1, cellRectangle.Location.Y + cellRectangle.Height - 2);
            var R_Line = new Point(cellRectangle.Location.X + cellRectangle.Width, cellRectangle.Location.Y + cellRectangle.Height);

            using (var P = new Pen(ColorTranslator.FromHtml("#A4BFE8"), 1.0F)) {
                // The extra lines are drawn only for a cell whose top sits at y = 0 of the drawing
                // surface.
                if (LeftTop.Y == 0) {
                    e.Graphics.DrawLine(P, LeftTop, RightTop);
                    e.Graphics.DrawLine(P, R_Line, LeftTop);
                }

                e.Graphics.DrawLine(P, R_Line, RightTop);
                e.Graphics.DrawLine(P, LeftDown, RightDown);
                e.Graphics.DrawLine(P, LeftDown, LeftTop);
                e.Graphics.DrawLine(P, RightDown, R_Line);
            }
            // End  Grid

            float MovedUp = 1.0F;

            Font F;
            Brush TitleBrush = new SolidBrush(ColorTranslator.FromHtml("#09213F"));
            // Cells 50 pixels high or less get the form's font in bold, with the text box raised
            // by 1 pixel, and the labels start 2 pixels down. Taller cells use a 12-point bold
            // title, and the labels start at 15% of the height.
            if (cellRectangle.Height <= 50) {
                Rectangle P = new Rectangle(new Point(cellRectangle.Location.X,
                cellRectangle.Location.Y-1), new Size(cellRectangle.Width,cellRectangle.Height-1));

                e.Graphics.DrawString(CellsGrid.Columns[0].Header.Text, new Font(Font, FontStyle.Bold),
                    TitleBrush, P, SF);
                MovedUp = 2.0F;
            }
            else {
                F = new Font(this.Font.FontFamily, 12.0F, FontStyle.Bold, this.Font.Unit);
                e.Graphics.DrawString(CellsGrid.Columns[0].Header.Text, F,
                    TitleBrush,cellRectangle, SF);
                 // For the default 80-pixel row height this gives 12, so the three labels below
                 // start at y + 25, y + 40 and y + 55.
                 MovedUp = cellRectangle.Height * 0.15F;
            }
            TitleBrush.Dispose();

            F = new Font(this.Font.FontFamily, 12.0F, FontStyle.Italic, this.Font.Unit);

                // In the 20-pixel placeholder row the labels start at y + 15, y + 30 and y + 45,
                // so the clip region cuts them off.
                e.Graphics.DrawString(CellsGrid.Columns[1].Header.Text, F,
                    Brushes.Black, new PointF(cellRectangle.X,
                    cellRectangle.Y + MovedUp + 13.0F));

                e.Graphics.DrawString(CellsGrid.Columns[2].Header.Text, F,
                    Brushes.Black, new PointF(cellRectangle.X,
                    cellRectangle.Y + MovedUp + 28.0F));

                e.Graphics.DrawString(CellsGrid.Columns[3].Header.Text, F,
                    Brushes.Black, new PointF(cellRectangle.X,
                    cellRectangle.Y + MovedUp + 43.0F));

            e.Graphics.ResetClip();
        }

        private void CellsGrid_SelectionChanged(object sender, nxCellEventArgs e)
        {
            UpdateStatusBar();
        }

        /// <summary>
        /// Leaves exactly one row, which FormClosing and saveCellsBtn_Click treat as nothing having
        /// been edited.
        /// </summary>
        private void ClrRowBtn_Click(object sender, EventArgs e)
        {
            CellsGrid.Rows.Clear();
            CellsGrid.Rows.Add();
        }

        /// <summary>
        /// Deletes the selected row after a confirmation that must return Yes. Message 0 is shown
        /// when no row is selected, and message 2 when the selected row is the last one.
        /// </summary>
        private void DelRowBtn_Click(object sender, EventArgs e)
        {
            // Remove the currently selected row
            if (CellsGrid.SelectedRow == null)
            {
                CellsGrid.ShowMessageBox(0); return;
            }

            // The last row is the placeholder used for adding rows, so it is never removed here.
            if (CellsGrid.SelectedRow.Index == CellsGrid.Rows.Count - 1)
            {
                CellsGrid.ShowMessageBox(2); return;
            }

            if (CellsGrid.ShowMessageBox(1) != DialogResult.Yes) return;

            int RC = CellsGrid.SelectedCell.Row.Index;
            int CC = CellsGrid.SelectedCell.Column.Index;

            CellsGrid.Rows.Remove(CellsGrid.SelectedRow);

            // The same row index is selected again, so it now holds the following row: deleting
            // row 3 of 6 selects the former row 4. Since the last row can't be deleted, RC is at
            // most Count - 2 beforehand and stays a valid index after the removal.
            CellsGrid.SelectedCell = CellsGrid.HasRows ?
                CellsGrid.Rows[RC].Cells[CC]:null;

            CellsGrid.ResizeCells();
            CellsGrid.Refresh();
        }

        private void DownButton_Click(object sender, EventArgs e)
        {
            CellsGrid.SwapSelectedRowWithNext(true);
        }

        /// <summary>
        /// The typed foreach casts each column of the edited grid, so a column that is not an
        /// nxUserColumn throws InvalidCastException. Only columns whose InToolbox is false get a
        /// menu entry, named after the column.
        /// </summary>
        private void FillNxOther() {
            // Fill the other-columns menu with custom columns which do not exist in this toolbox
            foreach (nxUserColumn Column in fGrid.Columns)
            {
                if (!Column.InToolbox) AddNxOther.DropDownItems.
                    Add(Column.Name, null, AddNxOtherRow_Click).ImageIndex = GetIndexOfColumnImage(Column);
            }
        }

        private void loadCellsBtn_Click(object sender, EventArgs e)
        {
            // Only FileNotFoundException is caught and shown in a message box; any other error
            // while opening or reading the file propagates.
            try
            {
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                using (var R = File.OpenText(openFileDialog1.FileName)) {
                    CellsGrid.Xml = R.ReadToEnd();
                    CellsGrid.Rows.Clear();
                    CellsGrid.ResetLayout();
                    UpdateButtons();
                }
            }
            catch (FileNotFoundException ex) { MessageBox.Show(ex.Message);}
        }

        /// <summary>
        /// Showing the panel first and then hiding it when checked leaves Panel2's visibility
        /// matching the check box. UpdateButtons calls this to resynchronise, so the sender must be
        /// a CheckBox.
        /// </summary>
        private void ModeButton_Click(object sender, EventArgs e)
        {
            // Hide PropertyGridSite of the cell editor
            splitContainer1.Panel2.Show();

            if ((sender as CheckBox).Checked)
                splitContainer1.Panel2.Hide(); 
        }

        private void nxCellsEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
            UpdatePropertyGridSite();

        }

        private void nxCellsEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling skips validation entirely. With a single row there is nothing to check,
            // since rows 0 and the last are excluded from the loop.
            if (DialogResult == DialogResult.Cancel) return;
            if (CellsGrid.RowCount == 1) return; // Keep last Empty row to allow
                                                 // to add new rows

            // Check that every row has its import value set
            for (int i = 1; i < CellsGrid.RowCount - 1; i++)
                if (Convert.ToString(CellsGrid.Rows[i].Cells[2].Value) == "")
                {
                    // Convert.ToString returns an empty string for null, so a missing value fails
                    // the same way as an empty one. The first offending row's third cell is
                    // selected and closing is cancelled.
                    CellsGrid.ShowMessageBox(3); e.Cancel = true;
                    CellsGrid.SelectedRow = CellsGrid.Rows[i];
                    CellsGrid.SelectedCell = CellsGrid.SelectedRow.Cells[2];
                    CellsGrid.Focus(); break;
                }
        }

        /// <summary>
        /// Builds the editing view once the form is visible. It normalises the rows, restructures
        /// the columns, and appends a starter row with Name, Text Box, Name, Name that becomes the
        /// selection.
        /// </summary>
        private void nxCellsEditor_Shown(object sender, EventArgs e)
        {
            // Rows are normalised while the grid still has its original first column;
            // RenderColumns replaces that column afterwards.
            RenderRows();
            RenderColumns();

            CellsGrid.Focus();
            var R = CellsGrid.AddRow();
            R.CellByName("Name").Value = "Name";
            R.CellByName("View").Value = "Text Box";
            R.CellByName("Import").Value = "Name";
            R.CellByName("Export").Value = "Name";
            CellsGrid.SelectedRow = R;
            CellsGrid.SelectedCell = R.Cells[0];
            CellsGrid.Refresh();

            UpdateButtons();
        }
        
        private void pgrCellProperties_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // The sender's ToString() is compared as text; for a type that does not override
            // ToString, that is its full type name.
            if (s.ToString() == "WelroNix.nxXmlColumn") CellsGrid.Refresh();
        }

        /// <summary>
        /// Replaces column 0 with an nxStringColumn of the same name and header text, 160 pixels
        /// wide. It then nests three read-only sub-columns (Name, View, and the import/export
        /// header) inside it.
        /// </summary>
        private void RenderColumns()
        {
            var SubCol = new List<nxStringColumn>(3);
            
            // Make Cells Column and its SubColumns (Report Builder like)
            var C = new nxStringColumn();
            C.Name = CellsGrid.Columns[0].Name;
            C.Width = 160;
            C.Header.Text = CellsGrid.Columns[0].Header.Text;
            C.CanDelete = true;
            // Inserting at 0 shifts the old first column to index 1, so RemoveAt(1) removes
            // exactly that column.
            CellsGrid.Columns.Insert(0, C);
            CellsGrid.Columns.RemoveAt(1);
            
            SubCol.Add(new nxStringColumn());
            SubCol[0].Header.Text = "Name";
            SubCol[0].ReadOnly = true;
            SubCol[0].Image = 29; C.Columns.Add(SubCol[0]);

            SubCol.Add(new nxStringColumn());
            SubCol[1].Header.Text = "View";
            SubCol[1].ReadOnly = true;
            SubCol[1].Image = 27; C.Columns.Add(SubCol[1]);
            
            SubCol.Add(new nxStringColumn());
            SubCol[2].Header.Text = "The Worksheet, Import, Export as";
            SubCol[2].ReadOnly = true;
            SubCol[2].Image = 27; C.Columns.Add(SubCol[2]);
        }

        /// <summary>
        /// Runs UpdateRow on rows 1 to RowCount - 2, skipping the custom-drawn first row and the
        /// placeholder. Since the last row is never passed in, UpdateRow never rebuilds it from
        /// here.
        /// </summary>
        private void RenderRows()
        {
            int i = 1;

            while (i < CellsGrid.RowCount-1)
            {
                UpdateRow(CellsGrid.Rows[i], i); i++;
            }
        }

        /// <summary>
        /// With one row, CellsGrid.Xml is replaced by the constructor-time snapshot before saving.
        /// Otherwise RefreshLayout runs, and the grid's Xml is written only if the dialog returns
        /// OK.
        /// </summary>
        private void saveCellsBtn_Click(object sender, EventArgs e)
        {
            if (CellsGrid.RowCount == 1)
                CellsGrid.Xml = Xml; // Restore columns
                                     // when nothing has been edited
            else
                CellsGrid.RefreshLayout();

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                File.WriteAllText(saveFileDialog1.FileName, CellsGrid.Xml);
            
        }

        private void UpButton_Click(object sender, EventArgs e)
        {
            CellsGrid.SwapSelectedRowWithPrevious(true);
        }

        /// <summary>
        /// Delete, Clear and Save follow HasRows, Add is always on, and the property panel is
        /// resynced with the check box.
        /// </summary>
        private void UpdateButtons()
        {
            DelRowBtn.Enabled = CellsGrid.HasRows;
            ClrRowBtn.Enabled = DelRowBtn.Enabled;
            AddNxRowBtn.Enabled = true;
            saveCellsBtn.Enabled = DelRowBtn.Enabled;
            ModeButton_Click(fCheckBox, null);

            // With no rows, Up and Down keep whatever state they had.
            if (!CellsGrid.HasRows) return;

            // Up is allowed from index 2 upward; Down only up to Count - 3, so a row is never
            // swapped into the placeholder position.
            if (CellsGrid.SelectedRow != null && CellsGrid.SelectedRow.Index > 1) UpButton.Enabled = true;
                else UpButton.Enabled = false;
            // With 6 rows (indexes 0 to 5), Up is on for indexes 2 to 5 and Down for 0 to 3; with
            // no selection both are off.
            if (CellsGrid.SelectedRow != null && CellsGrid.SelectedRow.Index < CellsGrid.Rows.Count - 2) DownButton.Enabled = true;
                else DownButton.Enabled = false;
        }

        /// <summary>
        /// Normalises one row. Expanded rows are skipped, and index 1 refits column 0's width.
        /// Name, View, Import and Export are each read only when the column's editor and its
        /// control have the expected types. An empty Export outside the last row is filled from
        /// Name, and a row that is the grid's last is replaced by a fresh placeholder.
        /// </summary>
        private void UpdateRow(nxGridRow Row, int rowIndex) {
            if (Row.Expanded) return;

            //===================================================
            // Make columns to fit content of a cell
            //===================================================
            if (rowIndex == 1) 
                CellsGrid.Columns[0].Width = CellsGrid.GetCellFitWidth();
            // String is used as default (the last row is new row, the first one has the header)
            string[] indexRow = new string[5] { "", "", "", "", "" };

            if(CellsGrid.ColumnByName("Name").Editor is nxTextBoxEditor)
              if (CellsGrid.ColumnByName("Name").Editor.Control is TextBox)
                  if (!String.IsNullOrEmpty(Row.CellByName("Name").Value as String))
                      indexRow[0] = (String)Row.CellByName("Name").Value;

            if (CellsGrid.ColumnByName("View").Editor is nxComboBoxEditor)
                if (CellsGrid.ColumnByName("View").Editor.Control is ComboBox)
                    if (!String.IsNullOrEmpty(Row.CellByName("View").Value as String)) {
                        indexRow[1] = (string)Row.CellByName("View").Value;
                        // The glyph comes from the cell's ViewName, not from its Value, through
                        // GetIndexOfViewImage.
                        Row.CellByName("View").Glyph = GetIndexOfViewImage(Row.CellByName("View").ViewName);
                    }
            if (CellsGrid.ColumnByName("Import").Editor is nxTextBoxEditor)
                if (CellsGrid.ColumnByName("Import").Editor.Control is TextBox)
                    if (!String.IsNullOrEmpty(Row.CellByName("Import").Value as String))
                        indexRow[2] = (String)Row.CellByName("Import").Value;
            // The else belongs to the IsNullOrEmpty test. For example, with Name "Total", an empty
            // Export and rowIndex 3 of 6 rows, Export becomes "Total"; an empty Name leaves it
            // empty.
            if (CellsGrid.ColumnByName("Export").Editor is nxTextBoxEditor)
                if (CellsGrid.ColumnByName("Export").Editor.Control is TextBox)
                    if (!string.IsNullOrEmpty(Row.CellByName("Export").Value as string))
                        indexRow[3] = Row.CellByName("Export").Value as string;
                    else
                        if (rowIndex != CellsGrid.RowCount - 1 && 
                            string.IsNullOrEmpty(indexRow[3]))
                    {
                        Row.CellByName("Export").Value = indexRow[0];
                        indexRow[3] = Row.CellByName("Export").Value as string;
                    }

            // Rebuild the last row, which is used to add new rows
            if (Row != CellsGrid.Rows[CellsGrid.RowCount - 1]) return;

            // The passed row object is removed, so callers must read the last row from the grid
            // again rather than keep Row.
            CellsGrid.Rows.Remove(Row);
            nxGridRow R = CellsGrid.AddRow();

            // Give the last row the default height
            R.Height = 20;
            R.Tag = "Last";
            R.CellByName("Name").Value = "";
            R.CellByName("View").ViewName = "Text Box";
            // Glyph 3 matches what GetIndexOfViewImage returns for "Text Box".
            R.CellByName("View").Glyph = 3;
            R.CellByName("Import").Value = "";
            R.CellByName("Export").Value = "";
        }

        /// <summary>
        /// Expects a selected cell, which UpdateStatusBar checks before calling. A cell without a
        /// view leaves the property grid's object unchanged.
        /// </summary>
        private void UpdateSelectedObject()
        {
            var SelCell = CellsGrid.SelectedCell;
            if (null == SelCell.Cell.View) return;
            pgrCellProperties.SelectedObject = SelCell.Cell.View.Column;
        }

        private void UpdateStatusBar()
        {
            var SelectedCell = CellsGrid.SelectedCell;
            if (SelectedCell == null)
                toolStripStatusLabel1.Text = "";
            else
            {
                // Builds text such as "nextGrid1 [Worksheet Grid].Columns[2].Column.View
                // (nxStringColumn)". When the cell has no view, the cell's Tag is shown instead,
                // so that Tag must not be null.
                toolStripStatusLabel1.Text = SelectedCell.Row.Owner.Name +
                    " [Worksheet Grid].Columns[" +
                    SelectedCell.Row.Index.ToString() + "]" +
                    ".Column." + SelectedCell.Cell.Column.Name +
                    " (" + (SelectedCell.Cell.View == null ?
                    SelectedCell.Cell.Tag.ToString() : SelectedCell.Cell.View.Column.GetType().Name) + ")";
                // The Site is set before the selected object changes.
                UpdatePropertyGridSite();
                UpdateSelectedObject();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the form: a split container with CellsGrid on the left (splitter at 430) and the
        /// property grid on the right, the toolbar on top, and a status strip below. It also wires
        /// every grid, toolbar, property-grid and form event to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            splitContainer1 = new System.Windows.Forms.SplitContainer();
            CellsGrid = new WelroNix.NextGrid();
            nxReportGridView1 = new WelroNix.nxReportGridView();
            toolStrip1 = new System.Windows.Forms.ToolStrip();
            pgrCellProperties = new System.Windows.Forms.PropertyGrid();
            AddNxRowBtn = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            AddNxOther = new System.Windows.Forms.ToolStripDropDownButton();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            UpButton = new System.Windows.Forms.ToolStripButton();
            DownButton = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            DelRowBtn = new System.Windows.Forms.ToolStripButton();
            ClrRowBtn = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            saveCellsBtn = new System.Windows.Forms.ToolStripButton();
            loadCellsBtn = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            statusStrip1 = new System.Windows.Forms.StatusStrip();
            toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(splitContainer1)).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.SuspendLayout();
            toolStrip1.SuspendLayout();
            statusStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainer1.Location = new System.Drawing.Point(0, 25);
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(CellsGrid);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(pgrCellProperties);
            splitContainer1.Size = new System.Drawing.Size(782, 464);
            splitContainer1.SplitterDistance = 430;
            splitContainer1.TabIndex = 3;
            // 
            // CellsGrid
            // 
            CellsGrid.DefaultRowHeight = 80;
            CellsGrid.DefaultView = nxReportGridView1;
            CellsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            CellsGrid.Location = new System.Drawing.Point(0, 0);
            CellsGrid.MultiSelect = false;
            CellsGrid.Name = "CellsGrid";
            CellsGrid.RowHeadWidth = 2;
            CellsGrid.Size = new System.Drawing.Size(430, 464);
            CellsGrid.TabIndex = 4;
            CellsGrid.Text = "nextGrid1";
            CellsGrid.CellDoubleClick += CellsGrid_CellDoubleClick;
            CellsGrid.SelectionChanged += CellsGrid_SelectionChanged;
            CellsGrid.CustomDrawCell += CellsGrid_CustomDrawCell;
            // 
            // nxReportGridView1
            // 
            nxReportGridView1.AlternatingRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(207)))), ((int)(((byte)(195)))));
            nxReportGridView1.DisposeEditorOnLostFocus = false;
            nxReportGridView1.DoubleBufferCells = false;
            nxReportGridView1.GridLineColor = System.Drawing.Color.Pink;
            nxReportGridView1.GridLineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            nxReportGridView1.GridLineWidth = 0.5F;
            nxReportGridView1.InEditMode = false;
            nxReportGridView1.ProcessSingleClick = false;
            nxReportGridView1.SelectedRowBackColor = System.Drawing.SystemColors.ActiveCaption;
            nxReportGridView1.SelectedRowForeColor = System.Drawing.Color.White;
            nxReportGridView1.ShowVerticalGridLines = true;
            nxReportGridView1.UnfocusedSelectedRowBackColor = System.Drawing.SystemColors.Window;
            nxReportGridView1.UnfocusedSelectedRowForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // toolStrip1
            // 
            toolStrip1.Dock = System.Windows.Forms.DockStyle.Top;
            toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { AddNxRowBtn, toolStripSeparator1, AddNxOther, toolStripSeparator2, UpButton, DownButton, toolStripSeparator3, DelRowBtn, ClrRowBtn, toolStripSeparator4, saveCellsBtn, loadCellsBtn, toolStripSeparator5 });
            toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            toolStrip1.Location = new System.Drawing.Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            toolStrip1.ShowItemToolTips = true;
            toolStrip1.Size = new System.Drawing.Size(782, 25);
            toolStrip1.TabIndex = 10;
            // 
            // pgrCellProperties
            // 
            pgrCellProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            pgrCellProperties.HelpVisible = false;
            pgrCellProperties.Location = new System.Drawing.Point(0, 0);
            pgrCellProperties.Name = "pgrCellProperties";
            pgrCellProperties.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
            pgrCellProperties.Size = new System.Drawing.Size(348, 464);
            pgrCellProperties.TabIndex = 13;
            pgrCellProperties.SelectedObjectsChanged += new EventHandler(pgrCellProperties_SelectedObjectChanged);
            pgrCellProperties.PropertyValueChanged += new PropertyValueChangedEventHandler(pgrCellProperties_PropertyValueChanged);
            // 
            // AddNxRowBtn
            // 
            AddNxRowBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            AddNxRowBtn.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            AddNxRowBtn.ForeColor = System.Drawing.Color.Blue;
            AddNxRowBtn.Image = WelroNix.Properties.Resources._1428430603_add;
            AddNxRowBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            AddNxRowBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            AddNxRowBtn.ImageTransparentColor = System.Drawing.Color.Silver;
            AddNxRowBtn.Name = "AddNxRowBtn";
            AddNxRowBtn.Size = new System.Drawing.Size(43, 22);
            AddNxRowBtn.Text = "Add";
            AddNxRowBtn.Click += new EventHandler(AddNxRowBtn_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // AddNxOther
            // 
            AddNxOther.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            AddNxOther.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            AddNxOther.ForeColor = System.Drawing.Color.Blue;
            AddNxOther.Image = WelroNix.Properties.Resources._1433452937_cabinet;
            AddNxOther.ImageTransparentColor = System.Drawing.Color.Transparent;
            AddNxOther.Name = "AddNxOther";
            AddNxOther.ShowDropDownArrow = false;
            AddNxOther.Size = new System.Drawing.Size(29, 22);
            AddNxOther.Text = "nxOther";
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // UpButton
            // 
            UpButton.AutoToolTip = false;
            UpButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            UpButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            UpButton.Image = WelroNix.Properties.Resources._1435573302_up4;
            UpButton.ImageTransparentColor = System.Drawing.Color.Silver;
            UpButton.Name = "UpButton";
            UpButton.Size = new System.Drawing.Size(23, 22);
            UpButton.Text = "Move Up";
            UpButton.Click += new EventHandler(UpButton_Click);
            // 
            // DownButton
            // 
            DownButton.AutoToolTip = false;
            DownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            DownButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            DownButton.Image = WelroNix.Properties.Resources._1435573315_actions_down;
            DownButton.ImageTransparentColor = System.Drawing.Color.Silver;
            DownButton.Name = "DownButton";
            DownButton.Size = new System.Drawing.Size(23, 22);
            DownButton.Text = "Move Down";
            DownButton.Click += new EventHandler(DownButton_Click);
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // DelRowBtn
            // 
            DelRowBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            DelRowBtn.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            DelRowBtn.ForeColor = System.Drawing.Color.Blue;
            DelRowBtn.Image = WelroNix.Properties.Resources._1434586705_stop;
            DelRowBtn.ImageTransparentColor = System.Drawing.Color.Silver;
            DelRowBtn.Name = "DelRowBtn";
            DelRowBtn.Size = new System.Drawing.Size(49, 22);
            DelRowBtn.Text = "Delete";
            DelRowBtn.Click += new EventHandler(DelRowBtn_Click);
            // 
            // ClrRowBtn
            // 
            ClrRowBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            ClrRowBtn.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            ClrRowBtn.ForeColor = System.Drawing.Color.Blue;
            ClrRowBtn.Image = WelroNix.Properties.Resources._1423329532_trash;
            ClrRowBtn.ImageTransparentColor = System.Drawing.Color.Silver;
            ClrRowBtn.Name = "ClrRowBtn";
            ClrRowBtn.Size = new System.Drawing.Size(49, 22);
            ClrRowBtn.Text = "Clear";
            ClrRowBtn.Click += new EventHandler(ClrRowBtn_Click);
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // saveCellsBtn
            // 
            saveCellsBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            saveCellsBtn.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            saveCellsBtn.ForeColor = System.Drawing.Color.Blue;
            saveCellsBtn.Image = WelroNix.Properties.Resources._1434586528_save;
            saveCellsBtn.ImageTransparentColor = System.Drawing.Color.Silver;
            saveCellsBtn.Name = "saveCellsBtn";
            saveCellsBtn.Size = new System.Drawing.Size(48, 22);
            saveCellsBtn.Text = "Save";
            saveCellsBtn.Click += new EventHandler(saveCellsBtn_Click);
            // 
            // loadCellsBtn
            // 
            loadCellsBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            loadCellsBtn.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            loadCellsBtn.ForeColor = System.Drawing.Color.Blue;
            loadCellsBtn.Image = WelroNix.Properties.Resources._1434586543_attachments_00;
            loadCellsBtn.ImageTransparentColor = System.Drawing.Color.Silver;
            loadCellsBtn.Name = "loadCellsBtn";
            loadCellsBtn.Size = new System.Drawing.Size(49, 22);
            loadCellsBtn.Text = "Open";
            loadCellsBtn.Click += new EventHandler(loadCellsBtn_Click);
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripStatusLabel1 });
            statusStrip1.Location = new System.Drawing.Point(0, 489);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            statusStrip1.Size = new System.Drawing.Size(782, 22);
            statusStrip1.TabIndex = 11;
            statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            toolStripStatusLabel1.Size = new System.Drawing.Size(41, 17);
            toolStripStatusLabel1.Text = "Cells1.0";
            // 
            // openFileDialog1
            // 
            openFileDialog1.Filter = "WelroNix Cells (*.xml)|*.xml";
            // 
            // saveFileDialog1
            // 
            saveFileDialog1.DefaultExt = "xml";
            saveFileDialog1.Filter = "WelroNix Cells (*.xml)|*.xml";
            // 
            // nxCellsEditor
            // 
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(782, 511);
            Controls.Add(splitContainer1);
            Controls.Add(toolStrip1);
            Controls.Add(statusStrip1);
            Icon = WelroNix.Properties.Resources.favicon;
            Name = "nxCellsEditor";
            Text = "Worksheet Grid Editor";
            FormClosing += new FormClosingEventHandler(nxCellsEditor_FormClosing);
            FormClosed += new FormClosedEventHandler(nxCellsEditor_FormClosed);
            Shown += new EventHandler(nxCellsEditor_Shown);
            splitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainer1)).EndInit();
            splitContainer1.ResumeLayout(false);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private SplitContainer splitContainer1;
        private NextGrid CellsGrid;
        private PropertyGrid pgrCellProperties;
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
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton saveCellsBtn;
        private ToolStripButton loadCellsBtn;
        private ToolStripSeparator toolStripSeparator5;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
    }
}
