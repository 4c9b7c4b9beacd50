/*
 * Lists a folder in a three-column grid of name with icon, type and size, and turns picks there
 * into a path for the owning picker. Both constructors build the grid, set the folder, pattern and
 * wildcard defaults, hook the grid's selection and double-click events and fill the list from the
 * working directory. The two-argument one also ties the control to its owner and extra controls.
 * The folder, option and pattern setters reload the base class's tree, and Traverse gives each
 * top-level row a shell icon, a type text and a size text. Moving the selection writes a path into
 * textValue; a double-click also loads a folder and closes the drop-down.
 */
namespace WelroNix
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    [ToolboxItem(true), ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxFilePicker.bmp")]
    public class nxFilePickerControl : nxBasePickerControl, IContainerControl, InxFilePickerProperties, InxBasePickerproperties
    {
        /// <summary>
        /// These match the SizeConst of the two fixed strings in SHFILEINFO, the Win32 buffer
        /// lengths for a display name and a type name.
        /// </summary>
        private const int MAX_PATH = 260;
        private const int MAX_TYPE = 80;
        private static Dictionary<string, SHFILEINFO> cacheInfo = new Dictionary<string, SHFILEINFO>();
        /// <summary>
        /// The grid filling the control; the handlers find each row's entry in the Tag of that
        /// row's first cell.
        /// </summary>
        private NextGrid nextGrid1;
        private nxReportGridView nxReportGridView1;
        /// <summary>
        /// Type column, shown or hidden by showType.
        /// </summary>
        private nxTextColumn nxTextColumn1;
        /// <summary>
        /// Size column, shown or hidden by showSize.
        /// </summary>
        private nxTextColumn nxTextColumn2;
        private nxTreeColumn nxTreeColumn1;
        private string rootDirectory = ".";
        private SearchOption rootOption = SearchOption.TopDirectoryOnly;
        private string rootPattern = "*";
        /// <summary>
        /// Backs both Value and wildCard.
        /// </summary>
        private string searchFile = "*.*";

        /// <summary>
        /// The last write to searchFile is wildCard's, so it ends as *.*. baseDirectory is set
        /// before searchPattern, so when the base's BasePickerControl exists the tree reloads once
        /// for each. Events are hooked only after InitializeComponent has made the grid.
        /// </summary>
        public nxFilePickerControl()
        {
            this.InitializeComponent();
            this.Value = ".";
            this.baseDirectory = Directory.GetCurrentDirectory();
            this.searchPattern = "*";
            this.wildCard = "*.*";
            this.DoInitPickerControl();
        }

        /// <summary>
        /// The parameterless constructor runs first, so the list is built before DoInitBaseControl
        /// links the owner and extra controls. Refresh then repaints with that link in place.
        /// </summary>
        public nxFilePickerControl(Control Owner, Control[] ExtraControls) : this()
        {
            try
            {
                base.DoInitBaseControl(Owner, ExtraControls);
                base.BringToFront();
                this.Refresh();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Frees an icon handle; Traverse calls it after Bitmap.GetHicon, which makes a new handle
        /// on each call.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int DestroyIcon(IntPtr hIcon);
        /// <summary>
        /// Win32 call that fills psfi with whatever uFlags asks for; cbFileInfo is the byte size of
        /// SHFILEINFO. CharSet Auto marshals the strings as Unicode on current Windows.
        /// </summary>
        [DllImport("shell32.dll", CharSet=CharSet.Auto)]
        internal static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, out SHFILEINFO psfi, uint cbFileInfo, SHGFI uFlags);
        /// <summary>
        /// Truncates to whole units in steps of 1024. For example, 5000 gives 5000 / 1024 = 4 KB,
        /// 1,500,000 gives 1 MB and 1023 stays 1023 B. Zero and negative sizes fall through to the
        /// byte case.
        /// </summary>
        public static string ToFileSize(long filesize)
        {
            try
            {
                if (filesize >= 0x40000000L)
                {
                    return ((filesize / 0x40000000L)).ToString() + " GB";
                }
                if (filesize >= 0x100000L)
                {
                    return (((filesize / 0x100000L)).ToString() + " MB");
                }
                if (filesize >= 0x400L)
                {
                    return ((filesize / 0x400L)).ToString() + " KB";
                }
                return filesize.ToString() + " B";
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Stores the folder. When the base's BasePickerControl is set, the tree loads from it with
        /// whatever option and pattern that tree already holds.
        /// </summary>
        [Category("WelroNix"), DefaultValue(".")]
        public string baseDirectory
        {
            get
            {
                try
                {
                    return this.rootDirectory;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this.rootDirectory = value;
                    if (base.BasePickerControl != null)
                    {
                        BasePickerControl.treeReport.Load(this.rootDirectory);
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// The option reaches the tree before Load, so the reload from rootDirectory already uses
        /// it.
        /// </summary>
        [Category("WelroNix"), DefaultValue(SearchOption.TopDirectoryOnly)]
        public SearchOption searchOption
        {
            get
            {
                try
                {
                    return this.rootOption;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this.rootOption = value;
                    if (base.BasePickerControl != null)
                    {
                        BasePickerControl.treeReport.searchOption = this.rootOption;
                        BasePickerControl.treeReport.Load(this.rootDirectory);
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// The pattern reaches the tree before Load, so the reload from rootDirectory filters by
        /// it.
        /// </summary>
        [Category("WelroNix"), DefaultValue("*")]
        public string searchPattern
        {
            get
            {
                try
                {
                    return this.rootPattern;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this.rootPattern = value;
                    if (base.BasePickerControl != null)
                    {
                        BasePickerControl.treeReport.searchPattern = this.rootPattern;
                        BasePickerControl.treeReport.Load(this.rootDirectory);
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        [Category("WelroNix")]
        public int SelectedIndex
        {
            get
            {
                try
                {
                    return this.nextGrid1.SelectedIndex;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this.nextGrid1.SelectedIndex = value;
                }
                catch
                {
                    throw;
                }
            }
        }

        [DefaultValue(true), Category("WelroNix"), Description("Show File Size Column")]
        public bool showSize
        {
            get
            {
                try
                {
                    return this.nxTextColumn2.Visible;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this.nxTextColumn2.Visible = value;
                }
                catch
                {
                    throw;
                }
            }
        }

        [DefaultValue(true), Category("WelroNix"), Description("Show File Type Column")]
        public bool showType
        {
            get
            {
                try
                {
                    return this.nxTextColumn1.Visible;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this.nxTextColumn1.Visible = value;
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Shares searchFile with wildCard, so setting either one changes what both return.
        /// </summary>
        [Category("WelroNix"), DefaultValue("")]
        public string Value
        {
            get
            {
                try
                {
                    return this.searchFile;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this.searchFile = value;
                }
                catch
                {
                    throw;
                }
            }
        }

        [DefaultValue("*.*"), Category("WelroNix")]
        public string wildCard
        {
            get
            {
                try
                {
                    return this.searchFile;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this.searchFile = value;
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Attaches the grid's double-click and selection handlers, then fills the list from the
        /// working directory and repaints.
        /// </summary>
        private void DoInitPickerControl()
        {
            try
            {
                this.nextGrid1.MouseDoubleClick += new MouseEventHandler(this.nextGrid1_MouseDoubleClick);
                this.nextGrid1.SelectionChanged += new GridCellEventHandler(this.nextGrid1_SelectionChanged);
                this.Traverse(Directory.GetCurrentDirectory(), 0);
                this.Refresh();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Designer layout: the grid fills the control, shows no header and selects whole rows. The
        /// report view holds the Name tree column followed by the Type and Size text columns, each
        /// 110 wide and read-only. Layout stays suspended until every setting is in, then resumes
        /// without forcing a layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.nextGrid1 = new NextGrid();
            this.nextGrid1.SuspendLayout();
            this.nxReportGridView1 = new nxReportGridView();
            this.nxReportGridView1.BeginInit();
            this.nxTreeColumn1 = new nxTreeColumn();
            this.nxTextColumn1 = new nxTextColumn();
            this.nxTextColumn2 = new nxTextColumn();
            base.SuspendLayout();
            this.nextGrid1.AllowRowResizing = false;
            this.nextGrid1.Dock = DockStyle.Fill;
            this.nextGrid1.EnableAlternatingColors = false;
            this.nextGrid1.FullRowSelect = true;
            this.nextGrid1.GridLines = GridLineType.Vertical;
            this.nextGrid1.HeaderAllowUserResize = false;
            this.nextGrid1.HeaderVisible = false;
            this.nextGrid1.ImageList = null;
            this.nextGrid1.Location = new Point(0, 0);
            this.nextGrid1.Name = "nextGrid1";
            this.nextGrid1.Size = new Size(0xb0, 120);
            this.nextGrid1.TabIndex = 1;
            this.nextGrid1.Views.AddRange(new nxGridView[] { this.nxReportGridView1 });
            this.nxReportGridView1.Columns.AddRange(new nxGridColumn[] { this.nxTreeColumn1, this.nxTextColumn1, this.nxTextColumn2 });
            this.nxReportGridView1.MinimumNonExpandedColumnWidth = 110;
            this.nxReportGridView1.Style = GridLineStyle.None;
            this.nxReportGridView1.ListViewEndInit();
            this.nxReportGridView1.RootTreeLineEnabled = false;
            this.nxTreeColumn1.BorderBottomStyle = CellBorderStyle.Solid;
            this.nxTreeColumn1.BorderLeftStyle = CellBorderStyle.Solid;
            this.nxTreeColumn1.BorderRightColor = Color.FromArgb(0xca, 0xca, 0xca);
            this.nxTreeColumn1.BorderRightStyle = CellBorderStyle.Solid;
            this.nxTreeColumn1.BorderTopStyle = CellBorderStyle.Solid;
            this.nxTreeColumn1.CellPadding = new Padding(0, 1, 0, 1);
            this.nxTreeColumn1.Editable = false;
            this.nxTreeColumn1.HeaderText = "Name";
            this.nxTreeColumn1.Image = null;
            this.nxTreeColumn1.Indentation = 20;
            this.nxTreeColumn1.ParentColumn = null;
            this.nxTreeColumn1.ReadOnly = true;
            this.nxTreeColumn1.Width = 110;
            this.nxTextColumn1.BorderBottomStyle = CellBorderStyle.Solid;
            this.nxTextColumn1.BorderLeftStyle = CellBorderStyle.Solid;
            this.nxTextColumn1.BorderRightColor = Color.FromArgb(0xca, 0xca, 0xca);
            this.nxTextColumn1.BorderRightStyle = CellBorderStyle.Solid;
            this.nxTextColumn1.BorderTopStyle = CellBorderStyle.Solid;
            this.nxTextColumn1.CellPadding = new Padding(0, 1, 0, 1);
            this.nxTextColumn1.Editable = false;
            this.nxTextColumn1.HeaderText = "Type";
            this.nxTextColumn1.Image = null;
            this.nxTextColumn1.ReadOnly = true;
            this.nxTextColumn1.Width = 110;
            this.nxTextColumn2.BorderBottomStyle = CellBorderStyle.Solid;
            this.nxTextColumn2.BorderLeftStyle = CellBorderStyle.Solid;
            this.nxTextColumn2.BorderRightColor = Color.FromArgb(0xca, 0xca, 0xca);
            this.nxTextColumn2.BorderRightStyle = CellBorderStyle.Solid;
            this.nxTextColumn2.BorderTopStyle = CellBorderStyle.Solid;
            this.nxTextColumn2.CellPadding = new Padding(0, 1, 0, 1);
            this.nxTextColumn2.Editable = false;
            this.nxTextColumn2.HeaderText = "Size";
            this.nxTextColumn2.Image = null;
            this.nxTextColumn2.ReadOnly = true;
            this.nxTextColumn2.Width = 110;
            base.Controls.Add(this.nextGrid1);
            base.Name = "nxFilePickerControl";
            base.Size = new Size(0xb0, 120);
            this.nextGrid1.ResumeLayout(false);
            this.nxReportGridView1.EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Acts on the first selected cell only and finds the row's entry in the Tag of its first
        /// column. A folder puts RootText, a separator and *.* into textValue and then loads that
        /// folder. A file, or any other entry, puts its full path there. The drop-down closes after
        /// every double-click that has a selection, including one on a folder.
        /// </summary>
        private void nextGrid1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (this.nextGrid1.SelectedCells.Count > 0)
                {
                    GridCell cell = this.nextGrid1.SelectedCells[0];
                    FileSystemInfo tag = cell.Row.Cells[cell.Row.Table.Columns[0]].Tag as FileSystemInfo;
                    if (tag is DirectoryInfo)
                    {
                        if (base.BasePickerControl != null)
                        {
                            // string.Format with no arguments returns *.* unchanged, so a RootText
                            // of C:\Data gives C:\Data\*.*.
                            BasePickerControl.textValue = cell.Row.Table.RootText + Path.DirectorySeparatorChar + string.Format("*.*", new object[0]);
                        }
                        this.Traverse(tag.FullName, cell.RowIndex);
                    }
                    else if (tag is FileInfo)
                    {
                        if (base.BasePickerControl != null)
                        {
                            BasePickerControl.textValue = tag.FullName;
                        }
                    }
                    else if (tag != null && base.BasePickerControl != null)
                    {
                        BasePickerControl.textValue = tag.FullName;
                    }
                    if (base.PickerControl != null)
                    {
                        base.PickerControl.Close();
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the same paths as a double-click but leaves the list as it is and keeps the
        /// drop-down open, so textValue follows the selected row. A row whose first cell has no
        /// FileSystemInfo in its Tag changes nothing.
        /// </summary>
        private void nextGrid1_SelectionChanged(object sender, nxCellEventArgs e)
        {
            try
            {
                if (this.nextGrid1.SelectedCells.Count > 0)
                {
                    GridCell cell = this.nextGrid1.SelectedCells[0];
                    FileSystemInfo tag = cell.Row.Cells[cell.Row.Table.Columns[0]].Tag as FileSystemInfo;
                    if (tag is DirectoryInfo)
                    {
                        if (base.BasePickerControl != null)
                        {
                            BasePickerControl.textValue = cell.Row.Table.RootText + Path.DirectorySeparatorChar + string.Format("*.*", new object[0]);
                        }
                    }
                    else if (tag != null && base.BasePickerControl != null)
                    {
                        BasePickerControl.textValue = tag.FullName;
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Loads dir into the tree, then walks only its level-0 rows. Folders get a shell icon and
        /// an empty size, and files get an icon, a type text and a size text. Rows with neither a
        /// file nor a folder in the Tag get an empty type and size. Only the size column is wrapped
        /// in BeginUpdate and EndUpdate.
        /// </summary>
        private void Traverse(string dir, int ndx)
        {
            try
            {
                if (base.BasePickerControl != null)
                {
                    BasePickerControl.treeReport.Load(dir);
                    // Column 2 holds the size and column 1 the type, in the tree's column order.
                    nxTextColumn column = (nxTextColumn) BasePickerControl.treeReport.Columns[2];
                    nxTextColumn column2 = (nxTextColumn) BasePickerControl.treeReport.Columns[1];
                    column.BeginUpdate();
                    foreach (GridRow row in BasePickerControl.treeReport.Table.Rows)
                    {
                        if (row.Level != 0)
                        {
                            continue;
                        }
                        GridCell cell = row.Cells[row.Table.Columns[0]];

                        DirectoryInfo info2 = cell.Tag as DirectoryInfo;
                        if (info2 != null)
                        {
                            Image image = GetFileImage(info2, 0, false, false);
                            if (image != null)
                            {
                                cell.Image = image;
                                // GetHicon makes a fresh icon handle from the bitmap and
                                // DestroyIcon frees it at once, so no handle is left behind.
                                DestroyIcon(((Bitmap) image).GetHicon());
                            }
                            // Folders show no size; their type cell is left as it was.
                            row.Cells[column].Data = null;
                        }
                        else
                        {
                            FileInfo info = cell.Tag as FileInfo;
                            if (info != null)
                            {
                                // Win32 attribute value for an ordinary file.
                                const int FILE_ATTRIBUTE_NORMAL = 0x80;
                                Image image2 = GetFileImage(info, FILE_ATTRIBUTE_NORMAL, true, false);
                                if (image2 != null)
                                {
                                    cell.Image = image2;
                                    DestroyIcon(((Bitmap) image2).GetHicon());
                                }
                                row.Cells[column2].Data = GetFileType(info);
                                // Length in bytes as a truncated unit text; for example, 2048
                                // becomes 2 KB.
                                row.Cells[column].Data = ToFileSize(info.Length);
                            }
                            else
                            {
                                row.Cells[column2].Data = "";
                                row.Cells[column].Data = "";
                            }
                        }
                    }
                    column.EndUpdate();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Sequential layout mirrors the Win32 struct that SHGetFileInfo fills; the two strings are
        /// fixed-length buffers marshalled in place.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
        internal struct SHFILEINFO
        {
            internal IntPtr hIcon;
            internal int iIcon;
            internal uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
            internal string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=80)]
            internal string szTypeName;
            /// <summary>
            /// Gives every field a zero or empty start.
            /// </summary>
            internal SHFILEINFO(bool dummy = true)
            {
                this.hIcon = IntPtr.Zero;
                this.iIcon = 0;
                this.dwAttributes = 0;
                this.szDisplayName = "";
                this.szTypeName = "";
            }
        }

        /// <summary>
        /// Flag values for the uFlags argument of SHGetFileInfo, combined with |. LargeIcon is 0,
        /// so an icon request gets the large icon unless SmallIcon is set.
        /// </summary>
        [Flags]
        internal enum SHGFI
        {
            Icon = 0x100,
            DisplayName = 0x200,
            TypeName = 0x400,
            Attributes = 0x800,
            IconLocation = 0x1000,
            ExeType = 0x2000,
            SysIconIndex = 0x4000,
            LinkOverlay = 0x8000,
            Selected = 0x10000,
            Attr_Specified = 0x20000,
            LargeIcon = 0,
            SmallIcon = 1,
            OpenIcon = 2,
            ShellIconSize = 4,
            PIDL = 8,
            UseFileAttributes = 0x10,
            AddOverlays = 0x20,
            OverlayIndex = 0x40
        }
    }
}
