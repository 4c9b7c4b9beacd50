using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.PropertyGridInternal;

namespace WelroNix
{
	public partial class nxCellsEditor : Form
	{
		private CheckBox fCheckBox;
		private IDesignerHost fDesignerHost;
		private NextGrid fGrid;
		private string fGridname;
		private string fXml;
		private NextGrid CellsGrid;
		private ToolStrip toolStrip1;
		private ToolStripButton AddNxRowBtn;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripDropDownButton AddNxOther;
        private System.ComponentModel.IContainer components = null;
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

		public nxCellsEditor(IDesignerHost designerHost, ITypeDescriptorContext context)
		{
			InitializeComponent();
			fDesignerHost = designerHost;
			fGrid = (NextGrid) context.Instance;
			fGridname = fGrid.Name;
			fXml = fGrid.Xml;
			FillNxOther();

			//Add Quick Mode CheckBox
			fCheckBox = new CheckBox();
			fCheckBox.Text = "Quick Mode";
			fCheckBox.Checked = false;
			fCheckBox.Enabled = false;
			fCheckBox.BackColor = Color.Transparent;
			fCheckBox.CheckedChanged += ModeButton_Click;
			toolStrip1.Items.Add(new ToolStripControlHost(fCheckBox));
			toolStrip1.Items.Add(new ToolStripSeparator());

			UpdateStatusBar();
		}

		public IDesignerHost DesignerHost
		{
            get { return fDesignerHost; }
			set { fDesignerHost = value; }
		}

		public string Xml
		{
            get { return fXml; }
		}

		protected void AddRow()
		{
			var wRow = new nxGridRow();
			wRow.Column = new nxTextColumn();
			wRow.Column.Header.Text = wRow.Column.ToString();
			wRow.DesignModeName = "NxTextColumn";
			CellsGrid.Rows.Add(wRow);
			// Update the Cells Grid about the Row
			var wXml = "<Grid Version=1.2>";
			foreach (nxGridRow Row in CellsGrid.Rows)
			{
				if (Row.DesignModeName != "AddButton") wXml += Row.Xml;
			}
			wXml += "</Grid>";
			CellsGrid.Xml = wXml;

			// Update the Root Grid
			wXml = "";
			foreach (nxGridRow Row in fGrid.Rows)
			{
				wXml += Row.Xml;
			}
			CellsGrid.GridElement.Tag = wXml;

			UpdateSelectedObject();
			UpdateStatusBar();
		}

		protected int GetIndexOfColumnImage(nxUserColumn Column)
		{
			var Loop = 0;
			foreach (Image Image in CellsGrid.ViewImageList.Images)
			{
				if (Image.Tag == Column) return Loop;
				Loop++;
			}
			return -1;
		}

		protected int GetIndexOfViewImage(string RowName)
		{
			var Loop = 0;
			foreach (Image Image in CellsGrid.ViewImageList.Images)
			{
				if (Image.Tag.ToString() == RowName) return Loop;
				Loop++;
			}
			return -1;
		}

		protected void pgrCellProperties_SelectedObjectChanged(object sender, EventArgs e)
		{
			var wColumn = pgrCellProperties.SelectedObject as nxUserColumn;
			if (wColumn == null) return;
			var wRow = CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex];
			if (!wRow.Loaded) return;
			wRow.BeginUpdate();
			wRow.Column = wColumn;
			wRow.EndUpdate();
			// Update the Root Grid
			//Update the Cells Grid
			var wXml = "<Grid Version=1.2>";
			foreach (nxGridRow Row in CellsGrid.Rows)
			{
				if (Row.DesignModeName != "AddButton") wXml += Row.Xml;
			}
			wXml += "</Grid>";
			CellsGrid.Xml = wXml;
			nxReportGridView1.GridElement.Tag = FillRows();
			nxReportGridView1.Rows.Clear();
		}

		protected void UpdatePropertyGridSite()
		{
			pgrCellProperties.Site = null;
			if (CellsGrid.CurrentCell == null) return;
			if (CellsGrid.CurrentCell.RowIndex == -1 || CellsGrid.CurrentCell.RowIndex >= CellsGrid.Rows.Count) return;
			if ((CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].DesignModeName == "NxColumn") ||
			    (CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].DesignModeName == "NxListColumn") ||
			    (CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].DesignModeName == "NxTextColumn") ||
			    (CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].DesignModeName == "NxRatingColumn") ||
			    (CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].DesignModeName == "NxProgressColumn") ||
			    (CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].DesignModeName == "NxMemoColumn") ||
			    (CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].DesignModeName == "NxMaskedTextColumn") ||
			    (CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].DesignModeName == "NxImageColumn") ||
			    (CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].DesignModeName == "NxFolderGridColumn") ||
			    (CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].DesignModeName == "NxFileImageColumn") ||
			    (CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].DesignModeName == "NxFileGridColumn") ||
			    (CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].DesignModeName == "NxNumericUpDownColumn") ||
			    (CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].DesignModeName == "NxHistogramColumn") ||
			    (CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].DesignModeName == "NxDateTimeColumn") ||
			    (CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].DesignModeName == "NxDateColumn") ||
			    (CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].DesignModeName == "NxCheckBoxColumn") ||
			    (CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].DesignModeName == "nxCurrencyColumn") ||
			    (CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].DesignModeName == "NxDropDownColumn") ||
			    (CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].DesignModeName == "NxOwnerValueColumn") ||
			    (CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].DesignModeName == "NxButtonColumn") ||
			    (CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].DesignModeName == "NxHyperLinkColumn"))
			{
				fCheckBox.Enabled = true;
			}
			else
			{
				fCheckBox.Enabled = false;
			}
			// Cells Browser
			pgrCellProperties.SelectedObject = CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].Column;
			pgrCellProperties.PropertyTabs.AddTabType(typeof (PropertiesTab), PropertyTabScope.Component); //Properties
			pgrCellProperties.PropertyTabs.AddTabType(typeof (EventsTab), PropertyTabScope.Component);
			var wPropertySort = pgrCellProperties.PropertySort;
			pgrCellProperties.PropertySort = PropertySort.Alphabetical | PropertySort.Categorized;
			pgrCellProperties.PropertySort = wPropertySort;
		}

		private void AddNxOtherRow_Click(object sender, EventArgs e)
		{
			var wMenuItem = (ToolStripMenuItem) sender;
			var wRow = new nxGridRow();
			wRow.Column = (nxUserColumn) Activator.CreateInstance((Type) wMenuItem.Tag);
			wRow.Column.Header.Text = wRow.Column.ToString();
			wRow.DesignModeName = "NxColumn";
			CellsGrid.Rows.Add(wRow);
		    // Update the Cells Grid about the Row
		    var xmlBuilder = new System.Text.StringBuilder();
		    xmlBuilder.Append("<Grid Version=1.2>");
		    foreach (nxGridRow Row in CellsGrid.Rows)
		    {
		        if (Row.DesignModeName != "AddButton") xmlBuilder.Append(Row.Xml);
		    }
		    xmlBuilder.Append("</Grid>");
		    CellsGrid.Xml = xmlBuilder.ToString();

		    // Update the Root Grid
		    xmlBuilder.Clear();
		    foreach (nxGridRow Row in fGrid.Rows)
		    {
		        xmlBuilder.Append(Row.Xml);
		    }
		    CellsGrid.GridElement.Tag = xmlBuilder.ToString();

		    UpdateSelectedObject();
			UpdateStatusBar();
		}

		private void AddNxRowBtn_Click(object sender, EventArgs e)
		{
			var wRow = new nxGridRow();
			wRow.Column = new nxTextColumn();
			wRow.Column.Header.Text = wRow.Column.ToString();
			wRow.DesignModeName = "NxTextColumn";
			CellsGrid.Rows.Add(wRow);
		    // Update the Cells Grid about the Row
		    var xmlBuilder = new System.Text.StringBuilder();
		    xmlBuilder.Append("<Grid Version=1.2>");
		    foreach (nxGridRow Row in CellsGrid.Rows)
		    {
		        if (Row.DesignModeName != "AddButton") xmlBuilder.Append(Row.Xml);
		    }
		    xmlBuilder.Append("</Grid>");
		    CellsGrid.Xml = xmlBuilder.ToString();

		    // Update the Root Grid
		    xmlBuilder.Clear();
		    foreach (nxGridRow Row in fGrid.Rows)
		    {
		        xmlBuilder.Append(Row.Xml);
		    }
		    CellsGrid.GridElement.Tag = xmlBuilder.ToString();

		    UpdateSelectedObject();
			UpdateStatusBar();
		}

		private void CellsGrid_CellDoubleClick(object sender, nxCellEventArgs e)
		{
			if (CellsGrid.Rows[e.RowIndex].DesignModeName == "AddButton") AddRow();
		}

		private void CellsGrid_CustomDrawCell(object sender, PaintEventArgs e, int x, int y,
			Rectangle cellRectangle, bool selected, bool focused)
		{
		}

		private void CellsGrid_SelectionChanged(object sender, nxCellEventArgs e)
		{
            if (CellsGrid.CurrentCell == null) return;
            UpdateSelectedObject();
		}

		private void ClrRowBtn_Click(object sender, EventArgs e)
		{
            if (CellsGrid.CurrentCell == null) return;
            if ((CellsGrid.CurrentCell.RowIndex < CellsGrid.Rows.Count) && (CellsGrid.CurrentCell.RowIndex != -1))
				CellsGrid.ClearCell(CellsGrid.CurrentCell.RowIndex);
		}

		private void DelRowBtn_Click(object sender, EventArgs e)
		{
            if (CellsGrid.CurrentCell == null) return;
            if ((CellsGrid.CurrentCell.RowIndex < CellsGrid.Rows.Count) && (CellsGrid.CurrentCell.RowIndex != -1))
				CellsGrid.DeleteRow(CellsGrid.CurrentCell.RowIndex);
		}

		private void DownButton_Click(object sender, EventArgs e)
		{
            if (CellsGrid.CurrentCell == null) return;
			if ((CellsGrid.CurrentCell.RowIndex < CellsGrid.Rows.Count) && (CellsGrid.CurrentCell.RowIndex != -1))
			{
				MessageBox.Show(string.Format("{0} row selected!", CellsGrid.CurrentCell.RowIndex), "Down Button", MessageBoxButtons.OK, MessageBoxIcon.Information);
				CellsGrid.MoveRowDown(CellsGrid.CurrentCell.RowIndex);
			}
            UpdateButtons();

			// Update the Root Grid
			var wXml = "";
			foreach (nxGridRow Row in fGrid.Rows)
			{
				wXml += Row.Xml;
			}
			CellsGrid.GridElement.Tag = wXml;
		}

		private void FillNxOther()
		{
			AddNxOther.DropDownItems.Clear();
			var wValues = NextGridDesigner.NxColumns.GetValuesInt();
			for (var wLoop = 0; wLoop < (wValues.Length); wLoop++)
			{
                if (!(wValues[wLoop] is bool))
				{
					var wItem = new ToolStripMenuItem(((Type) wValues[wLoop]).Name, null, AddNxOtherRow_Click) {Tag = wValues[wLoop]};
                    AddNxOther.DropDownItems.Add(wItem);
				}
			}
		}

		private void ModeButton_Click(object sender, EventArgs e)
		{
			var wQuickMode = fCheckBox.Checked;
			var wRow = CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex];
			if (wQuickMode)
			{
				nxDropDownColumn wColumn;
				if (wRow.Column is nxDropDownColumn)
					wColumn = (nxDropDownColumn) wRow.Column;
				else
				{
					// If we create a new Column, we need to copy some Properties from the older one
					var wNewColumn = new nxDropDownColumn();
                    // Copy The Old Column
                    var wOldColumn = wRow.Column as nxListColumn ?? new nxListColumn();
					var wOldTextCompareColumn = wRow.Column as IInxTextPropertyUsingColumn;
					var wOldGalleryPath = "";
                    var wOldDefaultValue = wOldTextCompareColumn?.Text;
					wOldGalleryPath = wRow.ImageColumn.GalleryPath;
					wOldDefaultValue = wRow.Column is IInxTextPropertyUsingColumn
                        ? ((IInxTextPropertyUsingColumn)wRow.Column).Text : string.Empty;
					wNewColumn.SortType = nxSortScheme.CaseSensitive;
					foreach (var wString in wOldColumn.Items)
						wNewColumn.Items.Add(wString);
					wRow.Column = wNewColumn;
					wRow.ImageColumn.GalleryPath = wOldGalleryPath;
					((IInxTextPropertyUsingColumn) wRow.Column).Text = wOldDefaultValue;
					EditGridChanged();
				}
				CellsGrid.RepositionControls();
				CellsGrid.RepositionCurrentControl();
				CellsGrid.Refresh();
				// Update the Root Grid
                //Update the Cells Grid
			    var wXml = new System.Text.StringBuilder();
			    wXml.Append("<Grid Version=1.2>");
			    foreach (nxGridRow Row in CellsGrid.Rows)
			    {
			        if (Row.DesignModeName != "AddButton") wXml.Append(Row.Xml);
			    }
			    wXml.Append("</Grid>");
			    CellsGrid.Xml = wXml.ToString();
			    nxReportGridView1.GridElement.Tag = FillRows();
				nxReportGridView1.Rows.Clear();
			}
			else
			{
				var wColumn = wRow.Column as nxDropDownColumn;
				if (wColumn != null)
				{
                    if (wColumn.ButtonVisible)
                    {
                        fCheckBox.Checked = true;
                    }
                    else
                    {
					    //Copy New Column
					    var wOldColumn = new nxListColumn();
					    wOldColumn.Items.AddRange(wColumn.Items);
					    wOldColumn.SortType = wColumn.SortType;
					    var wOldGalleryPath = wRow.ImageColumn.GalleryPath;
					    var wOldDefaultValue = wRow.Column is IInxTextPropertyUsingColumn
						    ? ((IInxTextPropertyUsingColumn) wRow.Column).Text
						    : string.Empty;
					    wRow.Column = wOldColumn;
					    wRow.ImageColumn.GalleryPath = wOldGalleryPath;
					    ((IInxTextPropertyUsingColumn) wRow.Column).Text = wOldDefaultValue;
					    EditGridChanged();
                    }
                }
				CellsGrid.RepositionControls();
				CellsGrid.RepositionCurrentControl();
				CellsGrid.Refresh();

				// Update the Root Grid
                //Update the Cells Grid
			    var wXml = new System.Text.StringBuilder();
			    wXml.Append("<Grid Version=1.2>");
			    foreach (nxGridRow Row in CellsGrid.Rows)
			    {
			        if (Row.DesignModeName != "AddButton") wXml.Append(Row.Xml);
			    }
			    wXml.Append("</Grid>");
			    CellsGrid.Xml = wXml.ToString();
			    nxReportGridView1.GridElement.Tag = FillRows();
				nxReportGridView1.Rows.Clear();
			}
		}

		private void nxCellsEditor_FormClosed(object sender, FormClosedEventArgs e)
		{
			CellsGrid.PropertyGrid.SelectedObject = NextGridDesigner.GetParentGrids(CellsGrid.PropertyGrid);
		}

		private void nxCellsEditor_FormClosing(object sender, FormClosingEventArgs e)
		{
			if ((e.CloseReason == CloseReason.UserClosing) && (DialogResult == DialogResult.OK))
			{
				fGrid.BeginUpdate();
				fGrid.Xml = FillRows();
				fGrid.EndUpdate();
				var wChangeService = (IComponentChangeService) fDesignerHost.GetService(typeof (IComponentChangeService));
				wChangeService?.OnComponentChanged(fGrid, TypeDescriptor.GetProperties(fGrid)["Rows"], null,
					null);
			}
		}

		private void nxCellsEditor_Shown(object sender, EventArgs e)
		{
			CellsGrid.Click += ControlsGrid_Click;
			pgrCellProperties.SelectedObjectChanged += pgrCellProperties_SelectedObjectChanged;
			pgrCellProperties.PropertyValueChanged += pgrCellProperties_PropertyValueChanged;
		}

		private void pgrCellProperties_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			if (((nxUserColumn) pgrCellProperties.SelectedObject).Header.Text !=
			    CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].Cells[2].Value.ToString())
			{
				CellsGrid.Rows[CellsGrid.CurrentCell.RowIndex].Cells[2].Value = ((nxUserColumn) pgrCellProperties.SelectedObject).Header.Text;
			}
			// Update the Root Grid
            //Update the Cells Grid
			var wXml = new System.Text.StringBuilder();
			wXml.Append("<Grid Version=1.2>");
			foreach (nxGridRow Row in CellsGrid.Rows)
			{
				if (Row.DesignModeName != "AddButton") wXml.Append(Row.Xml);
			}
			wXml.Append("</Grid>");
			CellsGrid.Xml = wXml.ToString();
			nxReportGridView1.GridElement.Tag = FillRows();
			nxReportGridView1.Rows.Clear();
		}

		private void RenderColumns()
		{
			CellsGrid.Columns.Add("Index", "Index","Views", "",
				NextGridDesigner.NxColumns.Int32Column, DataGridViewContentAlignment.MiddleCenter);
			CellsGrid.Columns.Add("Column", "Column","Type", "",
				NextGridDesigner.NxColumns.ComboboxColumn, DataGridViewContentAlignment.MiddleLeft,120);
			CellsGrid.Columns.Add("Text", "Text","Header", "", 
				NextGridDesigner.NxColumns.TextBoxColumn, DataGridViewContentAlignment.MiddleLeft, 246);
            CellsGrid.Columns.Add("Width", "Width", "Header", "",
                NextGridDesigner.NxColumns.Int32Column, DataGridViewContentAlignment.MiddleRight, 0);
            CellsGrid.Columns["Width"].Visible = false;
        }

		private void RenderRows()
		{
			//Render Rows
			Cursor.Current = Cursors.WaitCursor;
			CellsGrid.RealColumnsSpace = CellsGrid.ViewBounds.Width - CellsGrid.GetFixedWidth() - 
				vScrollBar1.Width;
			var x = 0;
			nxGridRow wRow;
			var wButtonRow = new nxGridRow();
			wButtonRow.Column = new nxTextColumn();
			wButtonRow.Column.Header.Text = "Add Row";
			wButtonRow.DesignModeName = "AddButton";
			wButtonRow.ButtonRow = true;
			while (x < CellsGrid.Rows.Count)
			{
				wRow = CellsGrid.Rows[x];
				wRow.Loaded = false;
				var wOldDesignedColumn = (InxDesignColumn) wRow.Column;
                if (wOldDesignedColumn == null)
                {
                    ++x;
                    continue;
                }
                var wNewColumn = wOldDesignedColumn.DesignedColumn; //xml Is copied
                UpdateRow(wRow, x);
                ++x;
			}
			CellsGrid.Rows.Add(wButtonRow);
            CellsGrid.CurrentCell = CellsGrid.Rows[0].Cells[2];
			CellsGrid.Refresh();
			Cursor.Current = Cursors.Default;
		}

		private void saveCellsBtn_Click(object sender, EventArgs e)
		{
			saveFileDialog1.Filter = "Xml|*.xml";
			saveFileDialog1.FilterIndex = 1;
			if (DialogResult.OK != saveFileDialog1.ShowDialog()) return;
            var wPath = saveFileDialog1.FileName;
			CellsGrid.SaveToXml(wPath);
		}

		private void loadCellsBtn_Click(object sender, EventArgs e)
		{
			openFileDialog1.RestoreDirectory = true;
			openFileDialog1.Filter = "Xml|*.xml";
			openFileDialog1.FilterIndex = 1;
			if (DialogResult.OK != openFileDialog1.ShowDialog()) return;
            var wPath = openFileDialog1.FileName;
			CellsGrid.LoadFromXml(wPath);
		}

		private void UpButton_Click(object sender, EventArgs e)
		{
            if (CellsGrid.CurrentCell == null) return;
			if ((CellsGrid.CurrentCell.RowIndex < CellsGrid.Rows.Count) && (CellsGrid.CurrentCell.RowIndex != -1))
			{
				MessageBox.Show(string.Format("{0} row selected!", CellsGrid.CurrentCell.RowIndex), "Up Button", MessageBoxButtons.OK, MessageBoxIcon.Information);
				CellsGrid.MoveRowUp(CellsGrid.CurrentCell.RowIndex);

			}
            UpdateButtons();

            // Update the Root Grid
			var wXml = "";
			foreach (nxGridRow Row in fGrid.Rows)
			{
				wXml += Row.Xml;
			}
			CellsGrid.GridElement.Tag = wXml;
		}

		private void UpdateButtons()
		{
			DownButton.Enabled = false;
			UpButton.Enabled = false;
			if (CellsGrid.CurrentCell.RowIndex < CellsGrid.Rows.Count)
			{
				for (var y = CellsGrid.CurrentCell.RowIndex + 1; y < CellsGrid.Rows.Count; y++)
				{
					if (CellsGrid.Rows[y].DesignModeName != "AddButton")
					{
						DownButton.Enabled = true;
						break;
					}
				}
			}
			for (var y = 0; y < CellsGrid.CurrentCell.RowIndex; y++)
			{
				if (CellsGrid.Rows[y].DesignModeName != "AddButton")
				{
					UpButton.Enabled = true;
					break;
				}
			}
		}

		private void UpdateRow(nxGridRow Row, int rowIndex)
		{
			//Update Row in the Cells Grid
			var Column = (InxDesignColumn) Row.Column;
			string wColumnDescription;
			Image wViewImage;
			const Int32 wViewWidth = 30;
			const Int32 wViewHeight = 15;
			string wViewname;
            if (Row.DesignModeName== "NxColumn")
            {
                wColumnDescription = "NxColumn";
                wViewname = Row.Column.ToString() + "-" + wColumnDescription;
                wViewImage = new Bitmap(wViewWidth, wViewHeight);
                Graphics.FromImage(wViewImage).DrawString(wViewname.Replace("WelroNix.", ""), 
                    new Font("Arial", 5, FontStyle.Regular), new SolidBrush(Color.White), new PointF(0, 0));
                wViewImage.Tag = wViewname;
                CellsGrid.ViewImageList.Images.Add(wViewImage);
            }
            else if (Column.DesignColumnType != Common.DesignColumnType.ListColumn) //we don't want remember of view if it's ListColumn
			{
                var wIndex = GetIndexOfColumnImage(Row.ImageColumn.Column);
				if (wIndex != -1)
				{
					CellsGrid.ViewImageList.Images.RemoveAt(wIndex);
				}
				switch (Column.DesignColumnType)
				{
					case Common.DesignColumnType.Normal:
						wColumnDescription = "NxColumn";
						break;
					case Common.DesignColumnType.Histogram:
						wColumnDescription = "Histogram";
						break;
					case Common.DesignColumnType.Text:
						wColumnDescription = "Text:" + ((nxTextColumn) Column).Text;
						break;
					case Common.DesignColumnType.CheckBox:
						wColumnDescription = "Check:" +
						                     (((nxCheckBoxColumn) Column).Checked
							                     ? "True"
							                     : "False");
						break;
					case Common.DesignColumnType.List:
						wColumnDescription = "List:" + ((nxDropDownColumn) Column).Items.Count.ToString();
						break;
					case Common.DesignColumnType.Date:
						wColumnDescription = "Date:" +
						                     ((nxDateColumn) Column).Value.DateTime.ToString("dd-MM-yyyy");
						break;
					case Common.DesignColumnType.DateTime:
						wColumnDescription = "DateTime:" +
						                     ((nxDateTimeColumn) Column).Value.DateTime.ToString() +
						                     "," +
						                     ((nxDateTimeColumn) Column).Value.DateTime.Millisecond.ToString();
						break;
					case Common.DesignColumnType.Image:
						wColumnDescription = "Image";
						break;
					case Common.DesignColumnType.MaskedText:
						wColumnDescription = "MaskedText";
						break;
					case Common.DesignColumnType.Memo:
						wColumnDescription = "Memo";
						break;
					case Common.DesignColumnType.Numeric:
						wColumnDescription = "Numeric:" +
						                     ((nxNumericUpDownColumn) Column).Value.ToString("f2");
						break;
					case Common.DesignColumnType.Progress:
						wColumnDescription = "Progress";
						break;
					case Common.DesignColumnType.Rating:
						wColumnDescription = "Rating:" + ((nxRatingColumn) Column).Value.ToString();
						break;
					default:
						wColumnDescription = "NextGridColumn";
						break;
				}
				wViewname = Row.Column.ToString() + "-" + wColumnDescription;
				wViewImage = new Bitmap(wViewWidth, wViewHeight);
				Graphics.FromImage(wViewImage).DrawString(wViewname.Replace("WelroNix.", ""), 
                    new Font("Arial", 5, FontStyle.Regular), new SolidBrush(Color.White), 
					new PointF(0, 0));
				wViewImage.Tag = Row.ImageColumn.Column;
				CellsGrid.ViewImageList.Images.Add(wViewImage);
                CellsGrid[rowIndex, 0].Value = CellsGrid.ViewImageList.Images.Count-1; // Image index
            }
			CellsGrid[rowIndex,3].Value = Row.Column.Header.Width;
		}

		private void UpdateSelectedObject()
		{
			NextGridDesigner.SetGrid(CellsGrid.PropertyGrid, CellsGrid);
			NextGridDesigner.SetColumn(CellsGrid.PropertyGrid, null);
			CellsGrid.Refresh();
		}

		private void UpdateStatusBar()
		{
			toolStripStatusLabel1.Text = "Control Rows = " + (CellsGrid.Rows.Count - 1);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				components?.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
