using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.IO;

namespace WelroNix
{
    /// <summary>
    /// Drops down a list box for file picking.
    /// </summary>
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxFilePicker.bmp")]
    public class nxFilePickerControl : nxBasePickerControl, InxFilePickerProperties, IContainerControl
    {
        #region Win32
        /// <summary>
        /// Fixed buffer lengths for the shell structure below; they must match the native layout or
        /// the marshalled strings are cut short or misaligned.
        /// </summary>
        private const int MAX_PATH = 260;
        private const int MAX_TYPE = 80;

        /// <summary>
        /// Field order and CharSet.Auto must match the shell's native structure for SHGetFileInfo
        /// to fill it correctly.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        internal struct SHFILEINFO
        {
            internal IntPtr hIcon;
            internal int iIcon;
            internal uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
            internal string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_TYPE)]
            internal string szTypeName;

            /// <summary>
            /// A struct cannot declare a parameterless constructor here, so a dummy argument gives
            /// a way to start every field empty.
            /// </summary>
            internal SHFILEINFO(bool dummy=true)
            {
                hIcon = IntPtr.Zero;
                iIcon = 0;
                dwAttributes = 0;
                szDisplayName = "";
                szTypeName = "";
            }
        }

        [Flags]
        internal enum SHGFI : int
        {
            Icon = 0x000000100,
            DisplayName = 0x000000200,
            TypeName = 0x000000400,
            Attributes = 0x000000800,
            IconLocation = 0x000001000,
            ExeType = 0x000002000,
            SysIconIndex = 0x000004000,
            LinkOverlay = 0x000008000,
            Selected = 0x000010000,
            Attr_Specified = 0x000020000,
            /// <summary>
            /// LargeIcon is zero, the default when SmallIcon is not set, so it cannot be tested as
            /// a flag on its own.
            /// </summary>
            LargeIcon = 0x000000000,
            SmallIcon = 0x000000001,
            OpenIcon = 0x000000002,
            ShellIconSize = 0x000000004,
            PIDL = 0x000000008,
            UseFileAttributes = 0x000000010,
            AddOverlays = 0x000000020,
            OverlayIndex = 0x000000040,
        }

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        internal extern static IntPtr SHGetFileInfo(string pszPath,
                            uint dwFileAttributes,
                            out SHFILEINFO psfi,
                            uint cbFileInfo,
                            SHGFI uFlags);

        [DllImport("user32")]
        public static extern int DestroyIcon(IntPtr hIcon);
        #endregion

        #region Initialize
        /// <summary>
        /// Shared by all instances and keyed by file extension, so each extension's shell lookup is
        /// made once per process.
        /// </summary>
        private static Dictionary<string, SHFILEINFO> cacheInfo;
        #endregion

        #region Constructor
        static nxFilePickerControl()
        {
            cacheInfo = new Dictionary<string, SHFILEINFO>();
        }

        public nxFilePickerControl() : base()
        {
            InitializeComponent();
            // Value is set before baseDirectory and searchPattern, while the grid has no rows, so
            // the setter's search loop finds nothing.
            this.Value = ".";
            this.baseDirectory = System.IO.Directory.GetCurrentDirectory();
            this.searchPattern = "*";
            this.wildCard = "*.*";
            DoInitPickerControl();
        }

        public nxFilePickerControl(Control Owner, Control[] ExtraControls)
            : this()
        {
            this.DoInitBaseControl(Owner, ExtraControls);
            this.BringToFront();
            this.Refresh();
        }
        #endregion

        #region Component Designer
        private NextGrid nextGrid1;
        private nxReportGridView nxReportGridView1;
        private nxTextColumn nxTextColumn1;
        private nxTextColumn nxTextColumn2;
        private nxTreeColumn nxTreeColumn1;
        private nxTextColumn nxTextColumn3;
      
        private void InitializeComponent()
        {
            this.nextGrid1 = new WelroNix.NextGrid();
            this.nxReportGridView1 = new WelroNix.nxReportGridView();
            this.nxTreeColumn1 = new WelroNix.nxTreeColumn();
            this.nxTextColumn1 = new WelroNix.nxTextColumn();
            this.nxTextColumn2 = new WelroNix.nxTextColumn();
            this.nxTextColumn3 = new WelroNix.nxTextColumn();
            this.SuspendLayout();
           
            this.nxReportGridView1.GridLinesColor = System.Drawing.SystemColors.ActiveBorder;
            this.nxReportGridView1.ReadOnly = true;
            this.nxReportGridView1.ShowHeader = true;
            this.nextGrid1.Location = new System.Drawing.Point(16, 3);
            this.nextGrid1.Name = "nextGrid1";
            this.nextGrid1.View = this.nxReportGridView1;
            this.nxReportGridView1.HeaderHeight = 25;
            this.nextGrid1.SelectionChanged += new WelroNix.nxCellEvent(this.nextGrid1_SelectionChanged);
            this.nextGrid1.MouseDoubleClick += new MouseEventHandler(this.nextGrid1_MouseDoubleClick);
            this.nextGrid1.KeyDown += new KeyEventHandler(this.nextGrid1_KeyDown);
            this.nextGrid1.BackColor = System.Drawing.SystemColors.Control;
            this.nextGrid1.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.nextGrid1.SelectionColor = System.Drawing.SystemColors.GradientInactiveCaption;

            this.nxReportGridView1.Columns.Add(this.nxTreeColumn1);
            this.nxReportGridView1.Columns.Add(this.nxTextColumn1);
            this.nxReportGridView1.Columns.Add(this.nxTextColumn2);
            this.nxReportGridView1.Columns.Add(this.nxTextColumn3);

            nxTreeColumn1.Width = 250;
            nxTreeColumn1.Header.Text = "Name";

            nxTextColumn1.Header.Text = "Size";
            nxTextColumn2.Header.Text = "Type";
            nxTextColumn3.Header.Text = "Path";

            this.Controls.Add(this.nextGrid1);
            this.Size = new System.Drawing.Size(388, 294);
            this.ResumeLayout(false);
        }
        #endregion
        #region Protected

        #region Properties

        /// <summary>
        /// Gets or sets the base directory
        /// </summary>
        [Category("WelroNix"), DefaultValue(@".")]
        public string baseDirectory
        {
            get { return baseDir; }
            set { baseDir = value; Fill(); }
        }

        /// <summary>
        /// Gets or sets whether to search subdirectories.
        /// 
        /// </summary>
        [Category("WelroNix")]
        [DefaultValue(SearchOption.TopDirectoryOnly)]
        public SearchOption searchOption
        {
            get { return searchOpt; }
            set { searchOpt = value; }
        }

        /// <summary>
        /// Gets or sets the file search pattern.
        /// </summary>
        [Category("WelroNix"), DefaultValue("*")]
        public string searchPattern
        {
            get { return pathSearch; }
            set { pathSearch = value; }
        }

        /// <summary>
        /// Gets the SelectedIndex of the file in the list
        /// </summary>
        [Category("WelroNix")]
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set { selectedIndex = value; }
        }

        /// <summary>
        /// Show the File Size Column
        /// </summary>
        [Category("WelroNix")]
        [Description("Show File Size Column"), DefaultValue(true)]
        public bool showSize
        {
            get { return bshowSize; }
            set { bshowSize = value; }
        }

        /// <summary>
        /// Show the File Type Column
        /// </summary>
        [Category("WelroNix")]
        [Description("Show File Type Column"), DefaultValue(true)]
        public bool showType
        {
            get { return bshowType; }
            set { bshowType = value; }
        }

        /// <summary>
        /// Gets/sets the file value in the nxFilePicker
        /// </summary>
        [Category("WelroNix")]
        [DefaultValue("")]
        public string Value
        {
            get
            {
                // -1 means no selection; "." is then returned in place of a file name.
                if (selectedIndex != -1)
                {
                    var s = (string)nextGrid1.Cells[CurrentIndex,selectedIndex].Value;
                    return s;
                }
                else
                    return ".";
            }
            set
            {
                // Search for Subitem
                var found = false;
                // The grid selection is cleared first, so a value that matches no row leaves
                // nothing selected.
                nextGrid1.SelectedRow = -1;
                for (int j = 0; j < nextGrid1.Rows.Count; j++ )
                {
                    if (value.Trim() == nextGrid1.Rows[j].Value.Trim())
                    {
                        found = true;
                        // selectedIndex reads the grid's selection, cleared above, so j never equals
                        // it: the matching row is selected again and the event raised even when it
                        // was the selected one.
                        if (j != selectedIndex)
                        {
                            selectedIndex = j;
                            nextGrid1.SelectedRow = j;
                            onSelectionChanged(new EventArgs());
                            break;
                        }
                    }
                }
                // If not found Add it
                if (!found)
                {
                    // Add Item if needed
                    if (value.Length > Value.Length)
                    {
                        // A value not in the list is appended as a new row rather than rejected.
                        nxDataRow DataRow = new nxDataRow(nextGrid1.Columns.Count);
                        DataRow.Height = 10;
                        DataRow.Value = @"";
                        DataRow.ColorStyle.ForeColor = Color.Teal;
                        DataRow.ColorStyle.BackColor = Color.White;
                        nextGrid1.Rows.Add(DataRow);
                        DataRow.Cells["value"].Value = value;
                        // The value also stands as the row's path, which Value hands back when
                        // the row is picked.
                        DataRow.Cells[PathIndex].Value = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the name of the selected file, "" when none is selected; setting it selects the
        /// file of that name, as Value does.
        /// </summary>
        [Category("WelroNix")]
        [DefaultValue("")]
        public string FileName
        {
            get { return selectedIndex != -1 ? nextGrid1.Rows[selectedIndex].Value : ""; }
            set { Value = value; }
        }

        /// <summary>
        /// Gets or sets the number, from 1, of the pattern in searchPattern (patterns parted by
        /// ';') whose files the list shows; a number that names no pattern takes the first.
        /// </summary>
        [Category("WelroNix")]
        [DefaultValue(1)]
        public int FilterIndex
        {
            get { return filterIndex; }
            set { filterIndex = value; Fill(); }
        }

        /// <summary>
        /// Gets or sets the wildcard to represent *.* in Windows
        /// </summary>
        [Category("WelroNix"), DefaultValue("*.*")]
        public string wildCard
        {
            get { return wildcard; }
            set { wildcard = value; }
        }

        #endregion
        #region ToFileSize
        public static string ToFileSize(long filesize)
        {
            if (filesize >= 0)
            {
                // Thresholds use strict greater-than, so exactly 1024 bytes shows as "1024 bytes",
                // and 1536 bytes shows as "1.5 KB".
                if (filesize > 1073741824)
                    return String.Format("{0:##.##}", (filesize / 1073741824.0)) + " GB";
                else
                    if (filesize > 1048576)
                        return String.Format("{0:##.##}", (filesize / 1048576.0)) + " MB";
                    else
                        if (filesize > 1024)
                            return String.Format("{0:##.##}", (filesize / 1024.0)) + " KB";
                        else
                            return filesize + @" bytes";

            }
            // Negative sizes give an empty string.
            return "";
        }
        #endregion
        #region Events
        private void nextGrid1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A folder row opens its folder in the list instead of being picked.
            nxDataRow row = selectedIndex != -1 ? nextGrid1.Rows[selectedIndex] as nxDataRow : null;
            if (row != null && row.Group)
            {
                baseDirectory = (string)row.Cells[PathIndex].Value;
                return;
            }
            OnDropControlClosed(EventArgs.Empty);
        }

        /// <summary>
        /// Return in the list picks the selected row as a double click does; the grid does not
        /// go on to edit its cell.
        /// </summary>
        private void nextGrid1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                nextGrid1_MouseDoubleClick(sender, null);
            }
        }

        private void nextGrid1_SelectionChanged(object sender, nxCellEventArgs e)
        {
            // Only Windows has the shell that names a file's type and icon; elsewhere (Mono) the
            // row keeps its placeholder icon.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return;
            if (nextGrid1.SelectedRow != -1)
            {
                var ndx = nextGrid1.SelectedRow;
                // Only the extension is the cache key, so all files of one type share the first
                // file's type name and icon.
                if (!cacheInfo.ContainsKey(Path.GetExtension((string)nextGrid1.Cells[CurrentIndex,ndx].Value)))
                {
                    MethodInvoker del = delegate
                    {
                        var sfi = new SHFILEINFO(true);
                        IntPtr val = SHGetFileInfo((string)nextGrid1.Cells[CurrentIndex,ndx].Value, 0, out sfi,
                           (uint)Marshal.SizeOf(sfi), SHGFI.SmallIcon | SHGFI.Icon | SHGFI.TypeName | SHGFI.DisplayName);
                        nextGrid1.Rows[ndx].Tag = sfi.szTypeName;
                        nextGrid1.Rows[ndx].ImageIndex = IconIndex(Path.GetExtension((string)nextGrid1.Cells[CurrentIndex,ndx].Value), Icon.FromHandle(sfi.hIcon).ToBitmap());
                        cacheInfo.Add(Path.GetExtension((string)nextGrid1.Cells[CurrentIndex,ndx].Value), sfi);
                    };
                    // The shell lookup is marshalled to the UI thread when called from another
                    // thread.
                    if (InvokeRequired && nextGrid1.Columns.Count > 0)
                        Invoke(del);
                    else
                        del();
                }
                else
                {
                    var sfi = cacheInfo[Path.GetExtension((string)nextGrid1.Cells[CurrentIndex,ndx].Value)];
                    nextGrid1.Rows[ndx].Tag = sfi.szTypeName;
                    // The icon is applied from the cache only when the cached entry has a
                    // non-negative icon index.
                    if (sfi.iIcon >= 0)
                        nextGrid1.Rows[ndx].ImageIndex = IconIndex(Path.GetExtension((string)nextGrid1.Cells[CurrentIndex,ndx].Value), Icon.FromHandle(sfi.hIcon).ToBitmap());
                }
            }
        }
        #endregion
        #endregion

        #region Private

        #region Member Variables

        private string baseDir;
        private SearchOption searchOpt;
        private string pathSearch;
        private string wildcard;
        private int filterIndex = 1;
        private bool bshowSize = true;
        private bool bshowType = true;

        /// <summary>
        /// The columns of the list: the name (a tree column, with the row's icon), the size, the
        /// type and the full path, kept for lookup but never shown.
        /// </summary>
        private const int SizeIndex = 1;
        private const int TypeIndex = 2;
        private const int PathIndex = 3;

        /// <summary>
        /// The column of the value a row stands for, the one Value hands back: its full path.
        /// </summary>
        private const int CurrentIndex = PathIndex;

        /// <summary>
        /// The index of the selected row, -1 for none: the grid's selected row.
        /// </summary>
        private int selectedIndex
        {
            get { return nextGrid1.SelectedRow; }
            set { nextGrid1.SelectedRow = value; }
        }

        /// <summary>
        /// The pattern of searchPattern that FilterIndex names, or the first one.
        /// </summary>
        private string Filter
        {
            get
            {
                string[] patterns = pathSearch.Split(';');
                return filterIndex >= 1 && filterIndex <= patterns.Length ? patterns[filterIndex - 1] : patterns[0];
            }
        }
        #endregion
        #region Methods
        private void DoInitPickerControl()
        {
            nextGrid1.DefaultRow.ColorStyle.ForeColor = Color.Black;
            nextGrid1.DefaultRow.AlternateColor = Color.FromArgb(255, 255, 238);
            nextGrid1.DefaultRow.ColorStyle.BackColor = Color.FromArgb(255, 255, 238);
            nextGrid1.Dock = DockStyle.Fill;
            nxTreeColumn1.ImageList = new ImageList();
            Fill();
        }

        /// <summary>
        /// Lists baseDirectory again: a ".." row for its parent folder and a row for each of its
        /// folders, then its files (Traverse). Nothing is listed until both the directory and the
        /// search pattern are set.
        /// </summary>
        private void Fill()
        {
            if (baseDir == null || pathSearch == null)
                return;
            nextGrid1.Rows.Clear();
            var CurrentDirectory = new DirectoryInfo(baseDir);
            if (CurrentDirectory.Parent != null)
                AddFolderRow("..", CurrentDirectory.Parent.FullName);
            foreach (DirectoryInfo folder in CurrentDirectory.GetDirectories())
                AddFolderRow(folder.Name, folder.FullName);
            Traverse(baseDir, nextGrid1.Rows.Count);
        }

        private void AddFolderRow(string name, string path)
        {
            nxDataRow DataRow = new nxDataRow(nextGrid1.Columns.Count);
            DataRow.Value = name;
            DataRow.Group = true;
            nextGrid1.Rows.Add(DataRow);
            DataRow.Cells[PathIndex].Value = path;
        }

        /// <summary>
        /// The index in the name column's image list of the icon for a kind of file (its
        /// extension); the first icon given for a kind is the one kept.
        /// </summary>
        private int IconIndex(string kind, Image icon)
        {
            // The list takes no empty key, and a file may have no extension.
            string key = "icon" + kind;
            ImageList images = nxTreeColumn1.ImageList;
            if (!images.Images.ContainsKey(key))
                images.Images.Add(key, icon);
            return images.Images.IndexOfKey(key);
        }

        /// <summary>
        /// A file was selected in the list by Value: ValueChanged is raised.
        /// </summary>
        private void onSelectionChanged(EventArgs e)
        {
            DoValueChanged();
        }

        /// <summary>
        /// The selected file is picked: the result is OK, ValueChanged is raised and the drop-down
        /// closes, so that its picker takes the file.
        /// </summary>
        private void OnDropControlClosed(EventArgs e)
        {
            DialogResult = DialogResult.OK;
            DoValueChanged();
            DoClose();
        }
       
        private void Traverse(string dir, int ndx)
        {
            // The listing always starts from baseDir; the dir argument only prefixes the stored
            // paths.
            var CurrentDirectory = new DirectoryInfo(baseDir);
            var folders = CurrentDirectory.GetFiles(Filter, searchOpt);
            int i = 0;
            nextGrid1.BeginUpdate();
            foreach (FileInfo file in folders)
            {
                i ++;
                    nxDataRow DataRow = new nxDataRow(nextGrid1.Columns.Count);
                    DataRow.Height = 10;
                    DataRow.Value = file.Name;
                    DataRow.Group = false;
                    DataRow.ColorStyle.ForeColor = Color.Black;
                    DataRow.ColorStyle.BackColor = Color.White;
                    nextGrid1.Rows.Add(DataRow);
                    // Each row first gets a placeholder icon; the real one is filled in when the
                    // row is selected.
                    DataRow.ImageIndex = IconIndex("*", System.Drawing.SystemIcons.Application.ToBitmap());
                    DataRow.Cells[PathIndex].Value = Path.Combine(dir, DataRow.Value).Trim();
                    DataRow.Cells[SizeIndex].Value = ToFileSize(file.Length);
                    DataRow.Cells[TypeIndex].Value = "";
            }
            nextGrid1.EndUpdate();
            // The full path column is kept for lookup but never shown.
            nextGrid1.Columns[PathIndex].Visible = false;
            if (showSize)
                nextGrid1.Columns[SizeIndex].Visible = true;
            else
                nextGrid1.Columns[SizeIndex].Visible = false;
            if (showType)
                nextGrid1.Columns[TypeIndex].Visible = true;
            else
                nextGrid1.Columns[TypeIndex].Visible = false;
            // The first file is selected only when at least one was found, so an empty folder
            // leaves no selection.
            if (i!=0)
                nextGrid1.SelectedRow = ndx;	            
        }

        #endregion
        #endregion
    }
}
