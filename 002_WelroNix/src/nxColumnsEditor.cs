/*
 * Dialog for editing the columns of a NextGrid at design time. The constructor takes the grid from
 * the type descriptor context and caches the grid, its column collection and its name. It then
 * adds a "Quick Mode" check box to the toolbar and tags each add-column button with the column
 * type it stands for. Each button's image is loaded from the grid library's assembly, and the
 * constructor ends by refreshing the status bar.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    public partial class nxColumnsEditor : Form
    {
        /// <summary>
        /// -1 means no column is selected.
        /// </summary>
        private int fSelectedColumn = -1;
        private System.ComponentModel.IContainer components = null;

        public nxColumnsEditor(IDesignerHost designerHost, ITypeDescriptorContext context)
        {
            // Runs first, since the event hookup and toolbar work below use the form's controls.
            InitializeComponent();
            // Selection changes in the property grid are routed to
            // OnPropertyGridSelectedObjectChanged.
            pgrColumnProperties.SelectedObjectsChanged +=
                new EventHandler(OnPropertyGridSelectedObjectChanged);
            fDesignerHost = designerHost;
            // Instance must be a NextGrid: any other object throws InvalidCastException, and a
            // null context throws NullReferenceException.
            fGrid = (NextGrid)context.Instance;
            fColumns = fGrid.Columns;
            fGridname = fGrid.Name;
            // Set again after InitializeComponent and the event hookup, so the editor starts with
            // no selection whatever those steps did.
            fSelectedColumn = -1;
            fAppDomain = AppDomain.CurrentDomain;
            FillNxOther();
            // configure the mode switcher...
            fCheckBox = new CheckBox();
            fCheckBox.Text = "Quick Mode";
            fCheckBox.Checked = false;
            fCheckBox.Enabled = true;
            fCheckBox.BackColor = Color.Transparent;
            // CheckedChanged fires on both checking and unchecking, so ModeButton_Click runs for
            // every toggle.
            fCheckBox.CheckedChanged += new EventHandler(ModeButton_Click);
            // ToolStrip.Items takes only ToolStripItem objects, so the check box is wrapped in a
            // ToolStripControlHost. It goes after the designer's items, followed by a separator.
            toolStrip1.Items.Add(new ToolStripControlHost(fCheckBox));
            toolStrip1.Items.Add(new ToolStripSeparator());

            // Install standard columns callback functions...
            AddNxTextColumnBtn.Tag = typeof(nxTextColumn);
            // Each Tag holds the Type of column the button stands for; for example, the image
            // button carries nxIconColumn.
            AddNxNumberColumnBtn.Tag = typeof(nxNumberColumn);
            AddNxIncrementColumnBtn.Tag = typeof(nxIncrementColumn);
            AddNxCheckBoxColumnBtn.Tag = typeof(nxCheckBoxColumn);
            AddNxImageColumnBtn.Tag = typeof(nxIconColumn);
            AddNxTreeColumnBtn.Tag = typeof(nxTreeColumn);
            AddNxProgressColumnBtn.Tag = typeof(nxProgressColumn);
            // The NextGrid assembly is passed so that button images come from the grid library's
            // resources.
            LoadResourceBitmap(typeof(NextGrid).Assembly, AddNxTextColumnBtn);
            LoadResourceBitmap(typeof(NextGrid).Assembly, AddNxNumberColumnBtn);
            LoadResourceBitmap(typeof(NextGrid).Assembly, AddNxIncrementColumnBtn);
            LoadResourceBitmap(typeof(NextGrid).Assembly, AddNxCheckBoxColumnBtn);
            LoadResourceBitmap(typeof(NextGrid).Assembly, AddNxImageColumnBtn);
            LoadResourceBitmap(typeof(NextGrid).Assembly, AddNxTreeColumnBtn);
            LoadResourceBitmap(typeof(NextGrid).Assembly, AddNxProgressColumnBtn);
            // Update the column info...
            UpdateStatusBar();
        }

        #region Implementation
        /// <summary>
        /// Captured once in the constructor.
        /// </summary>
        private System.AppDomain fAppDomain;
        private CheckBox fCheckBox;
        private nxColumns fColumns;
        private IDesignerHost fDesignerHost;
        /// <summary>
        /// The grid being edited; ColumnsGrid is a separate grid inside this dialog.
        /// </summary>
        private NextGrid fGrid;
        private String fGridname;
        private ImageList columnIcons;
        private ImageList iconsImageList;
        private ToolStrip toolStrip1;
        private ToolStripButton AddNxTextColumnBtn;
        private ToolStripButton AddNxIncrementColumnBtn;
        private ToolStripButton AddNxNumberColumnBtn;
        private ToolStripButton AddNxImageColumnBtn;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton UpButton;
        private ToolStripButton DownButton;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton DelColumnBtn;
        private NextGrid ColumnsGrid;
        private ToolStripButton AddNxCheckBoxColumnBtn;
        private ToolStripButton AddNxTreeColumnBtn;
        private nxPropertyEditor pgrColumnProperties;
        private ToolStripButton ClrColumnBtn;
        private nxIconColumn iconColumn;
        private nxIconColumn resizeColumn;
        private nxTextColumn colorColumn;
        private nxIconColumn editColumn;
        private nxIconColumn visibleColumn;
        private nxTextColumn headerColumn;
        private nxTextColumn nameColumn;
        private nxTextColumn typeColumn;
        private ToolStripButton AddNxProgressColumnBtn;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripDropDownButton AddNxOther;
        private nxReportGridView nxReportGridView1;
        private SplitContainer splitContainer1;
        private ToolStripSeparator toolStripSeparator4;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private nxSlide nxSlide1;
        private nxSlide nxSlide2;
        private ToolStripButton saveColumnsBtn;
        private ToolStripButton loadColumnsBtn;
        private SaveFileDialog saveFileDialog1;
        private OpenFileDialog openFileDialog1;
        private ToolStripSeparator toolStripSeparator5;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem changeColumnTypeToolStripMenuItem;
        #endregion Implementation
    }
}
