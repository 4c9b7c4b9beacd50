using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// The designer half of nxColumnsEditor: a tool strip with the add buttons, the list of the
    /// grid's columns on the left, the chosen column's properties on the right, a status line.
    /// </summary>
    public partial class nxColumnsEditor
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolStrip1 = new ToolStrip();
            this.AddNxTextColumnBtn = new ToolStripButton();
            this.AddNxNumberColumnBtn = new ToolStripButton();
            this.AddNxIncrementColumnBtn = new ToolStripButton();
            this.AddNxCheckBoxColumnBtn = new ToolStripButton();
            this.AddNxImageColumnBtn = new ToolStripButton();
            this.AddNxTreeColumnBtn = new ToolStripButton();
            this.AddNxProgressColumnBtn = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.AddNxOther = new ToolStripDropDownButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.UpButton = new ToolStripButton();
            this.DownButton = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.DelColumnBtn = new ToolStripButton();
            this.ClrColumnBtn = new ToolStripButton();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.saveColumnsBtn = new ToolStripButton();
            this.loadColumnsBtn = new ToolStripButton();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.ColumnsGrid = new NextGrid();
            this.nxReportGridView1 = new nxReportGridView();
            this.nameColumn = new nxTextColumn();
            this.headerColumn = new nxTextColumn();
            this.typeColumn = new nxTextColumn();
            this.splitContainer1 = new SplitContainer();
            this.pgrColumnProperties = new nxPropertyEditor();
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
                this.AddNxTextColumnBtn,
                this.AddNxNumberColumnBtn,
                this.AddNxIncrementColumnBtn,
                this.AddNxCheckBoxColumnBtn,
                this.AddNxImageColumnBtn,
                this.AddNxTreeColumnBtn,
                this.AddNxProgressColumnBtn,
                this.toolStripSeparator1,
                this.AddNxOther,
                this.toolStripSeparator2,
                this.UpButton,
                this.DownButton,
                this.toolStripSeparator3,
                this.DelColumnBtn,
                this.ClrColumnBtn,
                this.toolStripSeparator4,
                this.saveColumnsBtn,
                this.loadColumnsBtn,
                this.toolStripSeparator5});
            // Its buttons wrap to a second row where the form is narrower than they are.
            this.toolStrip1.LayoutStyle = ToolStripLayoutStyle.Flow;
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.TabIndex = 0;
            // 
            // the add buttons
            // 
            this.AddNxTextColumnBtn.Name = "AddNxTextColumnBtn";
            this.AddNxTextColumnBtn.Text = "Text";
            this.AddNxTextColumnBtn.Click += new EventHandler(this.AddColumnBtn_Click);
            this.AddNxNumberColumnBtn.Name = "AddNxNumberColumnBtn";
            this.AddNxNumberColumnBtn.Text = "Number";
            this.AddNxNumberColumnBtn.Click += new EventHandler(this.AddColumnBtn_Click);
            this.AddNxIncrementColumnBtn.Name = "AddNxIncrementColumnBtn";
            this.AddNxIncrementColumnBtn.Text = "Increment";
            this.AddNxIncrementColumnBtn.Click += new EventHandler(this.AddColumnBtn_Click);
            this.AddNxCheckBoxColumnBtn.Name = "AddNxCheckBoxColumnBtn";
            this.AddNxCheckBoxColumnBtn.Text = "Check Box";
            this.AddNxCheckBoxColumnBtn.Click += new EventHandler(this.AddColumnBtn_Click);
            this.AddNxImageColumnBtn.Name = "AddNxImageColumnBtn";
            this.AddNxImageColumnBtn.Text = "Image";
            this.AddNxImageColumnBtn.Click += new EventHandler(this.AddColumnBtn_Click);
            this.AddNxTreeColumnBtn.Name = "AddNxTreeColumnBtn";
            this.AddNxTreeColumnBtn.Text = "Tree";
            this.AddNxTreeColumnBtn.Click += new EventHandler(this.AddColumnBtn_Click);
            this.AddNxProgressColumnBtn.Name = "AddNxProgressColumnBtn";
            this.AddNxProgressColumnBtn.Text = "Progress";
            this.AddNxProgressColumnBtn.Click += new EventHandler(this.AddColumnBtn_Click);
            this.AddNxOther.Name = "AddNxOther";
            this.AddNxOther.Text = "Other";
            // 
            // the list buttons
            // 
            this.UpButton.Name = "UpButton";
            this.UpButton.Text = "Up";
            this.UpButton.Click += new EventHandler(this.UpButton_Click);
            this.DownButton.Name = "DownButton";
            this.DownButton.Text = "Down";
            this.DownButton.Click += new EventHandler(this.DownButton_Click);
            this.DelColumnBtn.Name = "DelColumnBtn";
            this.DelColumnBtn.Text = "Delete";
            this.DelColumnBtn.Click += new EventHandler(this.DelColumnBtn_Click);
            this.ClrColumnBtn.Name = "ClrColumnBtn";
            this.ClrColumnBtn.Text = "Clear";
            this.ClrColumnBtn.Click += new EventHandler(this.ClrColumnBtn_Click);
            this.saveColumnsBtn.Name = "saveColumnsBtn";
            this.saveColumnsBtn.Text = "Save";
            this.saveColumnsBtn.Click += new EventHandler(this.saveColumnsBtn_Click);
            this.loadColumnsBtn.Name = "loadColumnsBtn";
            this.loadColumnsBtn.Text = "Load";
            this.loadColumnsBtn.Click += new EventHandler(this.loadColumnsBtn_Click);
            // 
            // ColumnsGrid
            // 
            this.ColumnsGrid.Dock = DockStyle.Fill;
            this.ColumnsGrid.Name = "ColumnsGrid";
            this.ColumnsGrid.TabIndex = 0;
            this.ColumnsGrid.Views.Add(this.nxReportGridView1);
            this.ColumnsGrid.Columns.Add(this.nameColumn);
            this.ColumnsGrid.Columns.Add(this.headerColumn);
            this.ColumnsGrid.Columns.Add(this.typeColumn);
            this.nameColumn.Header.Text = "Name";
            this.headerColumn.Header.Text = "Header";
            this.typeColumn.Header.Text = "Type";
            this.ColumnsGrid.SelectionChanged += this.ColumnsGrid_SelectionChanged;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.ColumnsGrid);
            this.splitContainer1.Panel2.Controls.Add(this.pgrColumnProperties);
            this.splitContainer1.SplitterDistance = 400;
            this.splitContainer1.TabIndex = 1;
            // 
            // pgrColumnProperties
            // 
            this.pgrColumnProperties.Dock = DockStyle.Fill;
            this.pgrColumnProperties.Name = "pgrColumnProperties";
            this.pgrColumnProperties.TabIndex = 0;
            this.pgrColumnProperties.PropertyValueChanged += new PropertyValueChangedEventHandler(this.pgrColumnProperties_PropertyValueChanged);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripStatusLabel1});
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.TabIndex = 2;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            // 
            // the file dialogs
            // 
            this.saveFileDialog1.Filter = "Xml file (*.xml)|*.xml";
            this.openFileDialog1.Filter = "Xml file (*.xml)|*.xml";
            // 
            // nxColumnsEditor
            // 
            this.ClientSize = new Size(900, 450);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "nxColumnsEditor";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Columns Editor";
            this.Shown += new EventHandler(this.ColumnsEditor_Shown);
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
