/*
 * A Windows Forms dialog that lists the columns of an existing NextGrid, one row per column, next
 * to a property grid. The constructor takes the grid from the type-descriptor context and keeps
 * copies of its Name and Xml. When the form is shown, RenderColumns builds the editor's own grid
 * (CellsGrid) and RenderRows fills it, with UpdateRow copying one column's data into one editor
 * row. Toolbar handlers add, move, delete and clear editor rows, and save or load the edited
 * grid's rows as XML. On an OK or Yes close, the kept Name and Xml are written back to the edited
 * grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using WelroNix.Drawing;
using System.IO;

namespace WelroNix
{
    /// <summary>
    /// Built with a designer host and a type-descriptor context whose Instance must be a NextGrid.
    /// Everything shown in CellsGrid is read from that grid; the only writes back to it are on
    /// close, when adding an empty row in RenderRows, through UpdateRow setting column indexes, and
    /// on file load.
    /// </summary>
    public class nxCellsEditor : System.Windows.Forms.Form
    {
        /// <summary>
        /// Toolbar check box for switching between Quick and Advanced mode. The constructor creates
        /// it disabled. Each CheckedChanged updates its caption and re-renders the rows.
        /// </summary>
        private CheckBox fCheckBox;
        /// <summary>
        /// Handed to the DummyComponent behind the Content column's default editor in
        /// RenderColumns, so it must be set before the form is shown.
        /// </summary>
        private IDesignerHost fDesignerHost;
        /// <summary>
        /// The grid being edited. Column data for every editor row is read from its Columns
        /// collection, indexed by the editor row's position.
        /// </summary>
        private NextGrid fGrid;
        /// <summary>
        /// Captured on opening and assigned back on an OK/Yes close, so the grid keeps the name it
        /// had when the dialog opened.
        /// </summary>
        private string fGridname;
        /// <summary>
        /// Copy of the grid's Xml, taken on opening and taken again after a file load. The Xml
        /// property returns it and the close handler writes it back; it does not follow other edits
        /// made in between.
        /// </summary>
        private string fXml;
        /// <summary>
        /// The editor's own grid. Its column order (Widgets, Name, FullName, Column, Type, View,
        /// Cell) is fixed by RenderColumns, and UpdateRow depends on that order by index.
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

        // Constructors

        public nxCellsEditor(IDesignerHost designerHost, ITypeDescriptorContext context)
        {
            // Must run first: the lines below use AddNxOther, toolStrip1 and the status label that
            // it creates.
            InitializeComponent();
            fDesignerHost = designerHost;

            // A direct cast, so a context whose Instance is not a NextGrid throws
            // InvalidCastException here.
            fGrid = (NextGrid)context.Instance;
            fGridname = fGrid.Name;

            fXml = fGrid.Xml;

            // The drop-down items get AddNxOtherRow_Click as their handler, and that handler only
            // calls AddRow, so every drop-down choice adds the same kind of editor row.
            FillNxOther();

            fCheckBox = new CheckBox();
            fCheckBox.Text = "Quick Mode";
            fCheckBox.Checked = false;
            fCheckBox.Enabled = false;
            fCheckBox.BackColor = Color.Transparent;
            // The handler is attached to CheckedChanged, so both checking and unchecking re-render
            // the rows.
            fCheckBox.CheckedChanged += new EventHandler(ModeButton_Click);

            // add checkbox to the ToolStrip
            toolStrip1.Items.Add(new ToolStripControlHost(fCheckBox));
            toolStrip1.Items.Add(new ToolStripSeparator());

            // At this point only the status counts are shown. Columns and rows are built later, in
            // the Shown handler.
            UpdateStatusBar();
        }

        // Properties

        public IDesignerHost DesignerHost
        {
            get { return fDesignerHost; }

            set { fDesignerHost = value; }
        }

        /// <summary>
        /// Returns the copy taken on opening or after the last load, not the grid's current Xml.
        /// </summary>
        public string Xml
        {
            get { return fXml; }
        }

        // Methods
        protected void AddRow()
        {
            nxGridRow Row;
            nxGridRowCollection rows;
            rows = CellsGrid.Rows;
            // The new row is filled from fGrid.Columns at index Rows.Count - 1. The edited grid
            // therefore needs a column at that position, and that column must be an nxUserColumn,
            // or UpdateRow's cast throws.
            Row = rows.Add();
            CellsGrid.Columns["Name"].DefaultValue = Guid.NewGuid().ToString();
            UpdateRow(Row, rows.Count - 1);
            CellsGrid.Invalidate();
        }

        /// <summary>
        /// Matches the exact runtime type with ==, so a subclass of a listed column type gets -1.
        /// Several types share an index: nxDateTimeColumn and nxTimeColumn both give 2, and the
        /// button, drop-down and ellipsis columns all give 9.
        /// </summary>
        protected int GetIndexOfColumnImage(nxUserColumn Column)
        {
            int res = -1;
            Type colType = Column.GetType();

            if (colType == typeof(nxCheckBoxColumn)) return 0;
            if (colType == typeof(nxCalculatorColumn)) return 1;

            if (colType == typeof(nxDateTimeColumn) ||
                colType == typeof(nxTimeColumn))
                return 2;
            if (colType == typeof(nxImageColumn)) return 3;
            if (colType == typeof(nxPasswordColumn)) return 4;
            if (colType == typeof(nxRadioButtonColumn)) return 5;

            if (colType == typeof(nxTextColumn)) return 6;
            if (colType == typeof(nxComboBoxColumn)) return 8;
            if (colType == typeof(nxButtonColumn) ||
                colType == typeof(nxDropDownColumn) ||
                colType == typeof(nxEllipsisColumn)
                ) return 9;

            if (colType == typeof(nxLinkLabelColumn)) return 10;
            if (colType == typeof(nxHyperLinkColumn)) return 11;

            if (colType == typeof(nxNumericUpDownColumn)) return 12;
            if (colType == typeof(nxUpDownColumn)) return 13;
            if (colType == typeof(nxProgressBarColumn)) return 14;
            if (colType == typeof(nxBarColumn)) return 15;
            if (colType == typeof(nxBarCellViewColumn)) return 16;
            if (colType == typeof(nxCheckBoxColumn)) return 17;
            if (colType == typeof(nxCheckBoxTextBoxColumn)) return 18;

            return res;
        }

        /// <summary>
        /// Compares the exact view type name string. Any name that is not listed, including null,
        /// gives -1; for example "nxReportRowView" gives 23.
        /// </summary>
        protected int GetIndexOfViewImage(string RowName)
        {
            int res = -1;

            if (RowName == "nxRowView") return 19;
            if (RowName == "nxGridBandRowView") return 20;
            if (RowName == "nxTimelineRowView") return 21;
            if (RowName == "nxRowView") return 22;
            if (RowName == "nxReportRowView") return 23;

            return res;
        }

        protected void pgrCellProperties_SelectedObjectChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Uses reflection to set the selected object's Site to the Site of the grid that owns it.
        /// The cast requires the selected object to be an nxGridRow, and the object needs a
        /// settable Site property, or the reflection call throws.
        /// </summary>
        protected void UpdatePropertyGridSite()
        {
            if (pgrCellProperties.SelectedObject != null)
                pgrCellProperties.SelectedObject.GetType().InvokeMember("Site", BindingFlags.SetProperty, null, pgrCellProperties.SelectedObject, new object[] { ((nxGridRow)pgrCellProperties.SelectedObject).Grid.Site });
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
        /// Only boolean cell values are toggled, by reading the value and writing back its
        /// negation; a double-click on a cell holding any other type does nothing.
        /// </summary>
        private void CellsGrid_CellDoubleClick(object sender, nxCellEventArgs e)
        {
            if (CellsGrid.GetItemValue(e.X, e.Y) is bool)
            {
                CellsGrid.SetItemValue(e.X, e.Y, !(bool)CellsGrid.GetItemValue(e.X, e.Y));
            }
        }

        private void CellsGrid_CustomDrawCell(object sender, PaintEventArgs e, int x, int y, Rectangle cellRectangle, bool selected, bool focused)
        {
        }

        private void CellsGrid_SelectionChanged(object sender, nxCellEventArgs e)
        {
        }

        /// <summary>
        /// Only CellsGrid is cleared. RenderRows then rebuilds it from fGrid, so the fixed rows and
        /// one row per edited-grid row come back at once.
        /// </summary>
        private void ClrRowBtn_Click(object sender, EventArgs e)
        {
            if (CellsGrid.Rows.Count > 0)
            {
                CellsGrid.Rows.Clear();
                RenderRows();
            }
        }

        /// <summary>
        /// Removes only the editor row under the cursor; the edited grid's columns are not changed
        /// here.
        /// </summary>
        private void DelRowBtn_Click(object sender, EventArgs e)
        {
            if (CellsGrid.Cursor != null)
                CellsGrid.Rows.Remove(CellsGrid.Cursor.Row);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The guard stops at the last row: with 5 rows and the cursor at index 2, newindex is 3
        /// and the rows at 2 and 3 swap. Each swapped row is then refilled by UpdateRow from the
        /// edited grid's column at its new index.
        /// </summary>
        private void DownButton_Click(object sender, EventArgs e)
        {
            if (CellsGrid.Cursor != null && CellsGrid.Cursor.Row.Index < CellsGrid.Rows.Count - 1)
            {
                int newindex = CellsGrid.Cursor.Row.Index + 1;
                // The row below is saved before its slot is overwritten; without it, that row
                // would be lost after the assignment on the next line.
                nxGridRow oldrow = CellsGrid.Rows[newindex];
                CellsGrid.Rows[newindex] = CellsGrid.Cursor.Row;
                UpdateRow(CellsGrid.Rows[newindex], newindex);
                CellsGrid.Rows[newindex - 1] = oldrow;
                UpdateRow(CellsGrid.Rows[newindex - 1], newindex - 1);

                CellsGrid.Invalidate(CellsGrid.ClientRectangle);
            }
        }

        // ColumnsToolStrip

        private void FillNxOther()
        {
            ToolStripMenuItem AddNxOtherRow = null;
            // The AddNxOtherRow variable is passed by ref and starts as null.
            nxReportInitializer.PopulateColumnsMenuItem(AddNxOther,
                new nxReportInitializer.ColumnCreationEventHandler(AddNxOtherRow_Click), ref AddNxOtherRow);
        }

        /// <summary>
        /// Designer-built layout: the toolbar at the top, the status bar at the bottom, and between
        /// them a split container with CellsGrid on the left and the property grid on the right (at
        /// least 264 px wide). It also wires the form's Shown, FormClosing and FormClosed handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(nxCellsEditor));
            this.AddNxRowBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.AddNxOther = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.UpButton = new System.Windows.Forms.ToolStripButton();
            this.DownButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.DelRowBtn = new System.Windows.Forms.ToolStripButton();
            this.ClrRowBtn = new System.Windows.Forms.ToolStripButton();
            this.CellsGrid = new WelroNix.NextGrid();
            this.nxReportGridView1 = new WelroNix.nxReportGridView();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pgrCellProperties = new System.Windows.Forms.PropertyGrid();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.saveCellsBtn = new System.Windows.Forms.ToolStripButton();
            this.loadCellsBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // AddNxRowBtn
            // 
            this.AddNxRowBtn.Image = ((System.Drawing.Image)(resources.GetObject("AddNxRowBtn.Image")));
            this.AddNxRowBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.AddNxRowBtn.ImageTransparentColor = System.Drawing.Color.Red;
            this.AddNxRowBtn.Name = "AddNxRowBtn";
            this.AddNxRowBtn.Size = new System.Drawing.Size(76, 22);
            this.AddNxRowBtn.Text = "New Row";
            this.AddNxRowBtn.Click += new System.EventHandler(this.AddNxRowBtn_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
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
            this.toolStrip1.Size = new System.Drawing.Size(942, 25);
            this.toolStrip1.TabIndex = 4;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // AddNxOther
            // 
            this.AddNxOther.Image = ((System.Drawing.Image)(resources.GetObject("AddNxOther.Image")));
            this.AddNxOther.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.AddNxOther.ImageTransparentColor = System.Drawing.Color.Red;
            this.AddNxOther.Name = "AddNxOther";
            this.AddNxOther.Size = new System.Drawing.Size(139, 22);
            this.AddNxOther.Text = "New Column (nxOther)";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // UpButton
            // 
            this.UpButton.Image = ((System.Drawing.Image)(resources.GetObject("UpButton.Image")));
            this.UpButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.UpButton.ImageTransparentColor = System.Drawing.Color.Red;
            this.UpButton.Name = "UpButton";
            this.UpButton.Size = new System.Drawing.Size(51, 22);
            this.UpButton.Text = " Up";
            this.UpButton.Click += new System.EventHandler(this.UpButton_Click);
            // 
            // DownButton
            // 
            this.DownButton.Image = ((System.Drawing.Image)(resources.GetObject("DownButton.Image")));
            this.DownButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.DownButton.ImageTransparentColor = System.Drawing.Color.Red;
            this.DownButton.Name = "DownButton";
            this.DownButton.Size = new System.Drawing.Size(66, 22);
            this.DownButton.Text = " Down";
            this.DownButton.Click += new System.EventHandler(this.DownButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // DelRowBtn
            // 
            this.DelRowBtn.Image = ((System.Drawing.Image)(resources.GetObject("DelRowBtn.Image")));
            this.DelRowBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.DelRowBtn.ImageTransparentColor = System.Drawing.Color.Red;
            this.DelRowBtn.Name = "DelRowBtn";
            this.DelRowBtn.Size = new System.Drawing.Size(76, 22);
            this.DelRowBtn.Text = "Del Row";
            this.DelRowBtn.Click += new System.EventHandler(this.DelRowBtn_Click);
            // 
            // ClrRowBtn
            // 
            this.ClrRowBtn.Image = ((System.Drawing.Image)(resources.GetObject("ClrRowBtn.Image")));
            this.ClrRowBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ClrRowBtn.ImageTransparentColor = System.Drawing.Color.Red;
            this.ClrRowBtn.Name = "ClrRowBtn";
            this.ClrRowBtn.Size = new System.Drawing.Size(76, 22);
            this.ClrRowBtn.Text = "Clr Row";
            this.ClrRowBtn.Click += new System.EventHandler(this.ClrRowBtn_Click);
            // 
            // CellsGrid
            // 
            this.CellsGrid.BackColor = System.Drawing.Color.White;
            this.CellsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CellsGrid.HeaderHeight = 18;
            this.CellsGrid.ItemHeight = 20;
            this.CellsGrid.Location = new System.Drawing.Point(0, 0);
            this.CellsGrid.Name = "CellsGrid";
            this.CellsGrid.Size = new System.Drawing.Size(448, 315);
            this.CellsGrid.TabIndex = 13;
            this.CellsGrid.Text = "nextGrid1";
            this.CellsGrid.View = this.nxReportGridView1;
            this.CellsGrid.SelectionChanged += new WelroNix.nxCellEventHandler(this.CellsGrid_SelectionChanged);
            this.CellsGrid.CellDoubleClick += new WelroNix.nxCellEventHandler(this.CellsGrid_CellDoubleClick);
            this.CellsGrid.CustomDrawCell += new WelroNix.CustomDrawCellEvent(this.CellsGrid_CustomDrawCell);
            // 
            // nxReportGridView1
            // 
            this.nxReportGridView1.ContentRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 338);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(942, 22);
            this.statusStrip1.TabIndex = 14;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripStatusLabel1.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.None;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(118, 17);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(0, 30);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.CellsGrid);
            this.splitContainer1.Panel2MinSize = 264;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.pgrCellProperties);
            this.splitContainer1.Panel2.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer1.Size = new System.Drawing.Size(942, 315);
            this.splitContainer1.SplitterDistance = 448;
            this.splitContainer1.SplitterWidth = 3;
            this.splitContainer1.TabIndex = 15;
            // 
            // pgrCellProperties
            // 
            this.pgrCellProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgrCellProperties.HelpVisible = false;
            this.pgrCellProperties.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.pgrCellProperties.Location = new System.Drawing.Point(0, 0);
            this.pgrCellProperties.Margin = new System.Windows.Forms.Padding(1);
            this.pgrCellProperties.Name = "pgrCellProperties";
            this.pgrCellProperties.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
            this.pgrCellProperties.Size = new System.Drawing.Size(491, 315);
            this.pgrCellProperties.TabIndex = 7;
            this.pgrCellProperties.ToolbarVisible = false;
            this.pgrCellProperties.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgrCellProperties_PropertyValueChanged);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // saveCellsBtn
            // 
            this.saveCellsBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveCellsBtn.Image = ((System.Drawing.Image)(resources.GetObject("saveCellsBtn.Image")));
            this.saveCellsBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveCellsBtn.Name = "saveCellsBtn";
            this.saveCellsBtn.Size = new System.Drawing.Size(23, 22);
            this.saveCellsBtn.Text = "toolStripButton1";
            this.saveCellsBtn.ToolTipText = "Save Cells...";
            this.saveCellsBtn.Click += new System.EventHandler(this.saveCellsBtn_Click);
            // 
            // loadCellsBtn
            // 
            this.loadCellsBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.loadCellsBtn.Image = ((System.Drawing.Image)(resources.GetObject("loadCellsBtn.Image")));
            this.loadCellsBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.loadCellsBtn.Name = "loadCellsBtn";
            this.loadCellsBtn.Size = new System.Drawing.Size(23, 22);
            this.loadCellsBtn.Text = "toolStripButton2";
            this.loadCellsBtn.ToolTipText = "Load Cells...";
            this.loadCellsBtn.Click += new System.EventHandler(this.loadCellsBtn_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "xml";
            this.openFileDialog1.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
            this.openFileDialog1.FilterIndex = 0;
            this.openFileDialog1.InitialDirectory = System.Windows.Forms.Application.StartupPath;
            this.openFileDialog1.Title = "Load Cells";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "xml";
            this.saveFileDialog1.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
            this.saveFileDialog1.InitialDirectory = System.Windows.Forms.Application.StartupPath;
            this.saveFileDialog1.Title = "Save Cells";
            // 
            // nxCellsEditor
            // 
            this.ClientSize = new System.Drawing.Size(942, 360);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "nxCellsEditor";
            this.Text = "Cells Editor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.nxCellsEditor_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.nxCellsEditor_FormClosed);
            this.Shown += new System.EventHandler(this.nxCellsEditor_Shown);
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

        // Mode Button

        private void ModeButton_Click(object sender, EventArgs e)
        {
            // Checked means Advanced Mode. The caption is changed first, then the rows are
            // rebuilt.
            if (fCheckBox.Checked)
            {
                fCheckBox.Text = "Advanced Mode";
            }
            else
            {
                fCheckBox.Text = "Quick Mode";
            }

            RenderRows();
        }

        private void nxCellsEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        // Event handlers

        private void nxCellsEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only OK or Yes writes back; any other result leaves fGrid as it is. The Name is
            // restored first, then Xml is assigned between BeginUpdate and EndUpdate, and the grid
            // is repainted afterwards.
            if ((DialogResult == DialogResult.OK) || (DialogResult == DialogResult.Yes))
            {
                fGrid.Name = fGridname;
                fGrid.BeginUpdate();
                fGrid.Xml = Xml;
                fGrid.EndUpdate();
                fGrid.Invalidate();
            }

            // CellsGrid is disposed on every close, whatever the dialog result.
            CellsGrid.Dispose();
        }

        private void nxCellsEditor_Shown(object sender, EventArgs e)
        {
            // Columns must exist before rows: RenderRows and UpdateRow address cells by column
            // name ("Name", "Cell") and by index 1 to 6.
            RenderColumns();
            RenderRows();
        }

        private void pgrCellProperties_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Needs a cursor row, because UpdateSelectedObject reads CellsGrid.Cursor.Row. The
            // selected object must expose Site, Row and an InvalidateCellsView method for the
            // reflection calls. The cursor row's height is then reset to the grid's ItemHeight.
            if (CellsGrid.Cursor != null)
            {
                UpdatePropertyGridSite();
                UpdateSelectedObject();
                pgrCellProperties.SelectedObject.GetType().InvokeMember("InvalidateCellsView", BindingFlags.InvokeMethod, null, pgrCellProperties.SelectedObject, null);
                CellsGrid.Rows[CellsGrid.Cursor.Row.Index].Height = CellsGrid.ItemHeight;
                CellsGrid.Invalidate();
            }
        }

        /// <summary>
        /// All header columns are removed from the front until none are left, then the seven
        /// columns are added again. Only column 0 ("Widgets") has no nxReportTextColumn.
        /// </summary>
        private void RenderColumns()
        {
            ColumnHeader Column;

            CellsGrid.BeginUpdate();

            while (CellsGrid.Header.Columns.Count > 0)
                CellsGrid.Header.Columns.RemoveAt(0);

            Column = CellsGrid.Header.Columns.Add("", "Widgets", 70);
            Column.Appearance.TextAlign = ContentAlignment.MiddleLeft;

            Column = CellsGrid.Header.Columns.Add("Name", "Name", 100, new nxReportTextColumn());
            Column = CellsGrid.Header.Columns.Add("FullName", "Full Name", 150, new nxReportTextColumn());
            Column = CellsGrid.Header.Columns.Add("Column", "Column", 70, new nxReportTextColumn());

            Column = CellsGrid.Header.Columns.Add("Type", "Type", 100, new nxReportTextColumn());
            Column = CellsGrid.Header.Columns.Add("View", "View", 70, new nxReportTextColumn());

            Column = CellsGrid.Header.Columns.Add("Cell", "Content", 150, new nxReportTextColumn());
            ColumnPropertiesView uxPropertyColumnItems = new ColumnPropertiesView();
            uxPropertyColumnItems.Grid = this.CellsGrid;
            // Maps the ColumnPropertiesEditor value type to this view instance in CellsGrid's
            // registry of column types.
            this.CellsGrid.RegisteredColumnTypes.Add(typeof(ColumnPropertiesEditor), uxPropertyColumnItems);
            // Every Cell value starts as this ColumnPropertiesEditor. UpdateRow casts the "Cell"
            // value to ColumnPropertiesEditor, so this default must be set before any row is
            // rendered.
            Column.DefaultValue = new ColumnPropertiesEditor(new DummyComponent(this.DesignerHost, this.CellsGrid), new DummyContext(null, this.CellsGrid));
            // Overrides the width of 150 given on Add; the last column is the Content ("Cell")
            // column.
            CellsGrid.Columns[CellsGrid.Columns.Count-1].Width = 400;

            CellsGrid.Invalidate();

            CellsGrid.EndUpdate();
        }

        private void RenderRows()
        {
            nxGridRow Row;
            nxCellStyle XStyle1;
            nxGridRowCollection rows = CellsGrid.Rows;

            CellsGrid.BeginUpdate();

            while (rows.Count > 0)
                rows.RemoveAt(0);

            // The three fixed rows (grid properties, cell styles, columns) are added only when the
            // property grid's selection is neither CellsGrid nor an nxGridRow, for example when
            // nothing is selected (null).
            if (pgrCellProperties.SelectedObject != CellsGrid && !(pgrCellProperties.SelectedObject is nxGridRow))
            {
                // XStyle1 is taken from the grid's default cell style, given white backgrounds and
                // zero side margins, and CellsGrid.CellStyles[XStyle1] is then used for the
                // FullName cells of the fixed rows.
                XStyle1 = CellsGrid.CellStyles.DefaultCellStyle;
                XStyle1.BackColor1 = Color.White;
                XStyle1.BackColor2 = Color.White;
                XStyle1.MarginLeft = 0;
                XStyle1.MarginRight = 0;

                Row = rows.Add();
                nxGridRowView rowView = (nxGridRowView)Row.View;
                rowView.Value = null;
                Row.Cells["Name"].Value = "Grid properties";
                Row.Cells["Name"].Style = CellsGrid.CellStyles.DefaultCellStyle;
                Row.Cells["Column"].Style = CellsGrid.CellStyles.DefaultCellStyle;

                Row.Cells["FullName"].Value = "<<this>>";
                Row.Cells["FullName"].Style = CellsGrid.CellStyles[XStyle1];
                // A span of 2 makes the FullName text cover the Column cell next to it.
                Row.Cells["FullName"].Columnspan = 2;

                Row = rows.Add();
                rowView = (nxGridRowView)Row.View;
                rowView.Value = null;
                Row.Cells["Name"].Value = "CellStyles ";
                Row.Cells["Name"].Style = CellsGrid.CellStyles.DefaultCellStyle;
                Row.Cells["Column"].Style = CellsGrid.CellStyles.DefaultCellStyle;

                Row.Cells["FullName"].Value = "CellStyle";
                Row.Cells["FullName"].Style = CellsGrid.CellStyles[XStyle1];
                Row.Cells["FullName"].Columnspan = 2;

                Row = rows.Add();
                rowView = (nxGridRowView)Row.View;
                rowView.Value = null;
                Row.Cells["Name"].Value = "Columns ";
                Row.Cells["Name"].Style = CellsGrid.CellStyles.DefaultCellStyle;
                Row.Cells["Column"].Style = CellsGrid.CellStyles[XStyle1];

                Row.Cells["FullName"].Value = "Column";
                Row.Cells["FullName"].Style = CellsGrid.CellStyles[XStyle1];
                Row.Cells["FullName"].Columnspan = 2;
            }

            // This changes the edited grid itself: an empty grid gets one row, so the loop below
            // always adds at least one editor row.
            if (fGrid.Rows.Count == 0)
                fGrid.Rows.Add();

            // Each editor row uses CellsGrid's row count minus one as its column index. When the
            // three fixed rows are present, the first row added here reads fGrid.Columns[3], the
            // second reads Columns[4], and so on.
            foreach (nxGridRow iRow in fGrid.Rows)
            {
                Row = rows.Add();
                UpdateRow(Row, rows.Count - 1);
            }

            CellsGrid.EndUpdate();
        }

        /// <summary>
        /// Writes the edited grid's current rows XML, which may differ from fXml, followed by a
        /// line break. FileMode.Create replaces any existing file with that name.
        /// </summary>
        private void saveCellsBtn_Click(object sender, EventArgs e)
        {
            if(DialogResult.OK == saveFileDialog1.ShowDialog())
            {
                FileStream fs = new FileStream(saveFileDialog1.FileName, FileMode.Create);
                StreamWriter sw = new StreamWriter(fs);
                nxGridRowCollection rows = fGrid.Rows;

                sw.WriteLine(rows.Xml);
                
                sw.Close();
                fs.Close();
            }
        }

        // ToolStrip

        private void UpButton_Click(object sender, EventArgs e)
        {
            // Mirrors DownButton_Click: with the cursor at index 0 nothing happens; with the
            // cursor at 3, rows 2 and 3 swap and both are refilled by UpdateRow.
            if (CellsGrid.Cursor != null && CellsGrid.Cursor.Row.Index > 0)
            {
                int newindex = CellsGrid.Cursor.Row.Index - 1;
                nxGridRow oldrow = CellsGrid.Rows[newindex];
                CellsGrid.Rows[newindex] = CellsGrid.Cursor.Row;
                UpdateRow(CellsGrid.Rows[newindex], newindex);
                CellsGrid.Rows[newindex + 1] = oldrow;
                UpdateRow(CellsGrid.Rows[newindex + 1], newindex + 1);

                CellsGrid.Invalidate(CellsGrid.ClientRectangle);
            }
        }

        /// <summary>
        /// Uses the same limits as the Up and Down handlers: Up needs a cursor row above index 0,
        /// and Down needs a cursor row before the last row.
        /// </summary>
        private void UpdateButtons()
        {
            if (CellsGrid.Cursor != null && CellsGrid.Cursor.Row.Index > 0)
            {
                UpButton.Enabled = true;
            }
            else
            {
                UpButton.Enabled = false;
            }

            if (CellsGrid.Cursor != null && CellsGrid.Cursor.Row.Index < CellsGrid.Rows.Count - 1)
            {
                DownButton.Enabled = true;
            }
            else
            {
                DownButton.Enabled = false;
            }
        }

        /// <summary>
        /// Fills cells 1 to 6 by index in the order set by RenderColumns: Name, then the header
        /// text twice (FullName and Column), the column's type name, its view's type name, and a
        /// Content cell. Row.Tag and the Cell value's ColumnPropertiesEditor are linked back to the
        /// column, and the editor is linked to this form.
        /// </summary>
        private void UpdateRow(nxGridRow Row, int rowIndex)
        {
            nxUserColumn XColumn;
            InxColumnView XColumnView;
            nxCheckBoxTextBoxColumn XCheckBoxTextBoxColumn;

            // The cast throws if the column at rowIndex is not an nxUserColumn. The next line
            // writes rowIndex into the edited grid's column, so calling this method also changes
            // fGrid.
            XColumn = (nxUserColumn)fGrid.Columns[rowIndex];
            XColumn.Index = rowIndex;
            Row.Cells[1].Value = XColumn.Name;
            Row.Cells[2].Value = XColumn.Header.Text;
            Row.Cells[3].Value = Row.Cells[2].Value;
            Row.Tag = XColumn;

            Row.Cells[1].Value = XColumn.Name;
            Row.Cells[2].Value = XColumn.Header.Text;

            Row.Cells[4].Value = XColumn.GetType().Name;
            Row.Cells[4].Style.BackColor1 = Color.FromArgb(0xFF, 0xF9, 0xF9, 0xF9);
            Row.Cells[4].Style.BackColor2 = Color.FromArgb(0xFF, 0xF9, 0xF9, 0xF9);

            WelroNix.nxCellStyle XStyle1, XStyle2, XStyle3, XStyle4;

            // XStyle1 to XStyle4 all start from ItemCellStyle and each gets its own fore colour
            // with a filled inverse-horizontal gradient. They are then passed through the
            // CellStyles indexer and used for the Name, FullName, Column and Type cells.
            XStyle1 = CellsGrid.CellStyles.ItemCellStyle;
            XStyle2 = CellsGrid.CellStyles.ItemCellStyle;
            XStyle3 = CellsGrid.CellStyles.ItemCellStyle;

            XStyle1.ForeColor = Color.FromArgb(0xE9, 0xA6, 0xA0);
            XStyle1.IsFilled = true;
            XStyle1.Mode2D = nx2DGradientMode.InverseHorizontal;

            XStyle2.ForeColor = Color.FromArgb(0xB0, 0xD9, 0xA7);
            XStyle2.IsFilled = true;
            XStyle2.Mode2D = nx2DGradientMode.InverseHorizontal;

            XStyle3.ForeColor = Color.FromArgb(0x67, 0x83, 0xC4);
            XStyle3.IsFilled = true;
            XStyle3.Mode2D = nx2DGradientMode.InverseHorizontal;

            XStyle4 = CellsGrid.CellStyles.ItemCellStyle;
            XStyle4.ForeColor = Color.FromArgb(0xCC, 0xCC, 0xCC);
            XStyle4.IsFilled = true;
            XStyle4.Mode2D = nx2DGradientMode.InverseHorizontal;

            Row.Cells[1].Style = CellsGrid.CellStyles[XStyle1];
            Row.Cells[1].Style.SelectionForeColor = Color.Black;
            Row.Cells[1].Style.SelectionBackColor1 = Color.LightCyan;
            Row.Cells[1].Style.SelectionBackColor2 = Color.LightCyan;
            Row.Cells[1].Style.SelectionBorderWidth = -1;
            Row.Cells[1].Style.SelectionBorderColor = Color.DodgerBlue;
            Row.Cells[1].Style.SelectionBorderStyle = DashStyle.Normal;

            Row.Cells[2].Style = CellsGrid.CellStyles[XStyle2];
            Row.Cells[2].Style.SelectionForeColor = Color.Black;
            Row.Cells[2].Style.SelectionBackColor1 = Color.LightCyan;
            Row.Cells[2].Style.SelectionBackColor2 = Color.LightCyan;
            Row.Cells[2].Style.SelectionBorderWidth = -1;
            Row.Cells[2].Style.SelectionBorderColor = Color.DodgerBlue;
            Row.Cells[2].Style.SelectionBorderStyle = DashStyle.Normal;

            Row.Cells[3].Style = CellsGrid.CellStyles[XStyle3];
            Row.Cells[3].Style.SelectionForeColor = Color.Black;
            Row.Cells[3].Style.SelectionBackColor1 = Color.LightCyan;
            Row.Cells[3].Style.SelectionBackColor2 = Color.LightCyan;
            Row.Cells[3].Style.SelectionBorderWidth = -1;
            Row.Cells[3].Style.SelectionBorderColor = Color.DodgerBlue;
            Row.Cells[3].Style.SelectionBorderStyle = DashStyle.Normal;

            Row.Cells[4].Style = CellsGrid.CellStyles[XStyle4];
            Row.Cells[4].Style.ForeColor = Color.FromArgb(0x44, 0x44, 0x44);
            Row.Cells[4].Style.SelectionForeColor = Color.Black;
            Row.Cells[4].Style.SelectionBackColor1 = Color.LightCyan;
            Row.Cells[4].Style.SelectionBackColor2 = Color.LightCyan;
            Row.Cells[4].Style.SelectionBorderWidth = -1;
            Row.Cells[4].Style.SelectionBorderColor = Color.DodgerBlue;
            Row.Cells[4].Style.SelectionBorderStyle = DashStyle.Normal;

            // A new view is created only to show its type name in the View cell.
            XColumnView = XColumn.CreateView();

            Row.Cells[5].Value = XColumnView.GetType().Name;

            XStyle4 = CellsGrid.CellStyles[XStyle1];
            XStyle4.ForeColor = Color.FromArgb(0xF9, 0xE9, 0xC6);
            XStyle4.Mode2D = nx2DGradientMode.InverseHorizontal;

            Row.Cells[5].Style = XStyle4;
            Row.Cells[5].Style.BackColor1 = Color.Transparent;
            Row.Cells[5].Style.BackColor2 = Color.Transparent;
            Row.Cells[5].Style.IsFilled = false;

            Row.Cells[6].Columnspan = 100;

            XCheckBoxTextBoxColumn = XColumn as nxCheckBoxTextBoxColumn;

            // Columns that are checkbox-text columns without a text column show Content on a white
            // background.
            if (XColumn == null || (XCheckBoxTextBoxColumn != null && XCheckBoxTextBoxColumn.TextColumn == null))
            {
                XStyle1.BackColor1 = Color.White;
                XStyle1.BackColor2 = Color.White;
                XStyle1.ForeColor = Color.Black;
            }
            else
            {
                XStyle1.BackColor1 = Color.Transparent;
                XStyle1.BackColor2 = Color.Transparent;
                XStyle1.ForeColor = Color.FromArgb(25, 25, 100);
            }

            // The Content cell's style comes from the column's GetStyle applied to XStyle1, after
            // the branch above set XStyle1's background colours. The fore colour is then set to
            // black in both branches.
            Row.Cells[6].Style = XColumn.GetStyle(XStyle1);
            Row.Cells[6].Style.ForeColor = Color.Black;
            Row.Cells[6].Style.SelectionForeColor = Color.Black;
            Row.Cells[6].Style.SelectionBackColor1 = Color.LightCyan;
            Row.Cells[6].Style.SelectionBackColor2 = Color.LightCyan;
            Row.Cells[6].Style.SelectionBorderWidth = -1;
            Row.Cells[6].Style.SelectionBorderColor = Color.DodgerBlue;
            Row.Cells[6].Style.SelectionBorderStyle = DashStyle.Normal;
            ((ColumnPropertiesEditor)Row.Cells["Cell"].Value).Column = XColumn;
            ((ColumnPropertiesEditor)Row.Cells["Cell"].Value).nxRow = Row;
            ((ColumnPropertiesEditor)Row.Cells["Cell"].Value).templateEditor = this;
        }

        /// <summary>
        /// Callers must make sure a cursor row exists, because this method passes
        /// CellsGrid.Cursor.Row by reflection to the selected object's Row property.
        /// </summary>
        private void UpdateSelectedObject()
        {
            if (pgrCellProperties.SelectedObject != null)
            {
                pgrCellProperties.SelectedObject.GetType().InvokeMember("Row", BindingFlags.SetProperty, null, pgrCellProperties.SelectedObject, new object[] { CellsGrid.Cursor.Row });
                CellsGrid.Cursor.Row = CellsGrid.Cursor.Row;
                CellsGrid.Invalidate();
            }
        }

        /// <summary>
        /// Shows the counts of the edited grid, not of CellsGrid; for example, "Rows: 1  Columns:
        /// 4".
        /// </summary>
        private void UpdateStatusBar()
        {
            toolStripStatusLabel1.Text = "Rows: " + fGrid.Rows.Count.ToString()
                                       + "  Columns: " + fGrid.Columns.Count.ToString();
        }

        /// <summary>
        /// The loaded rows go straight into fGrid. fXml is then read again so that an OK close
        /// writes them back; a Cancel close does not undo the load, because only OK/Yes touches
        /// fGrid.
        /// </summary>
        private void loadCellsBtn_Click(object sender, EventArgs e)
        {
            if(DialogResult.OK == openFileDialog1.ShowDialog())
            {
                FileStream fs = new FileStream(openFileDialog1.FileName, FileMode.Open);
                StreamReader sr = new StreamReader(fs);
                
                // The whole file is read as one string and assigned to the rows' Xml.
                fGrid.Rows.Xml = sr.ReadToEnd();
                fXml = fGrid.Xml;
                fGrid.Refresh();
                RenderRows();

                sr.Close();
                fs.Close();
            }
        }

    } // nxCellsEditor
} // WelroNix
