/*
 * Shows files and directories in a grid that serves as the drop-down part of the file picker. The
 * owning picker sets Value, baseDirectory, searchPattern and the other settings before each drop.
 * Selecting a row writes that row's first cell, a full path, into Value, and a double-click
 * reports the pick through OnPick. Traverse fills the grid depth-first with an explicit stack. It
 * asks the shell for each file's type name through SHGetFileInfo and caches the answer in a
 * dictionary shared by all instances.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;
using WelroNix.NorsaLia;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace WelroNix
{
    /// <summary>
    /// Small FilePicker control that can hook as an editor for a custom defined screen grid
    /// </summary>
    [ToolboxItem(true)]
    [global::System.Drawing.ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxFilePicker.bmp")]
    public class nxFilePickerControl : nxBasePickerControl, IContainerControl, InxFilePickerProperties, InxBasePickerproperties
    {


        #region DLL Interface for getting Icon Data

        /// <summary>
        /// Releases an icon handle; a handle is only filled in hIcon when a lookup requests
        /// SHGFI.Icon.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Mirrors the shell's file-info record. The two strings are marshalled inline at fixed
        /// lengths, so Marshal.SizeOf yields the byte count SHGetFileInfo expects in cbFileInfo.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        internal struct SHFILEINFO
        {
            /// <summary>
            /// The argument is ignored; the constructor only sets every field to zero or an empty
            /// string.
            /// </summary>
            internal SHFILEINFO(bool dummy = true)
            {
                hIcon = IntPtr.Zero;
                iIcon = 0;
                dwAttributes = 0;
                szDisplayName = "";
                szTypeName = "";
            }
            internal IntPtr hIcon;
            internal int iIcon;
            internal uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            internal string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            internal string szTypeName;
        };



        /// <summary>
        /// Bit flags combined into uFlags. LargeIcon is zero, so a large icon is what the shell
        /// returns whenever SmallIcon is not set.
        /// </summary>
        [Flags]
        internal enum SHGFI : int
        {
            /// <summary>get icon</summary>
            Icon = 0x000000100,
            /// <summary>get display name</summary>
            DisplayName = 0x000000200,
            /// <summary>get type name</summary>
            TypeName = 0x000000400,
            /// <summary>get attributes</summary>
            Attributes = 0x000000800,
            /// <summary>get icon location</summary>
            IconLocation = 0x000001000,
            /// <summary>return exe type</summary>
            ExeType = 0x000002000,
            /// <summary>get system icon index</summary>
            SysIconIndex = 0x000004000,
            /// <summary>put a link overlay on icon</summary>
            LinkOverlay = 0x000008000,
            /// <summary>show icon in selected state</summary>
            Selected = 0x000010000,
            /// <summary>get only specified attributes</summary>
            Attr_Specified = 0x000020000,
            /// <summary>get large icon</summary>
            LargeIcon = 0x000000000,
            /// <summary>get small icon</summary>
            SmallIcon = 0x000000001,
            /// <summary>get open icon</summary>
            OpenIcon = 0x000000002,
            /// <summary>get shell size icon</summary>
            ShellIconSize = 0x000000004,
            /// <summary>pszPath is a pidl</summary>
            PIDL = 0x000000008,
            /// <summary>use passed dwFileAttribute</summary>
            UseFileAttributes = 0x000000010,
            /// <summary>apply the appropriate overlays</summary>
            AddOverlays = 0x000000020,
            /// <summary>Get the index of the overlay</summary>
            OverlayIndex = 0x000000040,
        }


        /// <summary>
        /// Fills psfi with the parts chosen by uFlags and returns nonzero on success. cbFileInfo
        /// must be the marshalled size of SHFILEINFO.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr SHGetFileInfo(string pszPath,
                uint dwFileAttributes, out SHFILEINFO psfi,
                uint cbFileInfo,
                SHGFI uFlags);
        #endregion End of DLL interface


        #region Local

        /// <summary>
        /// Keyed by full file path and static, so every instance shares it and a file's type name
        /// is requested from the shell once per process. No shown code removes entries.
        /// </summary>
        private static Dictionary<string, SHFILEINFO> cacheInfo;

        /// <summary>
        /// Character lengths of the two fixed strings in SHFILEINFO.
        /// </summary>
        const int MAX_PATH = 260;
        const int MAX_TYPE = 80;

        NextGrid nextGrid1;
        nxReportGridView nxReportGridView1;
        nxTextColumn nxTextColumn1;
        nxTextColumn nxTextColumn2;
        nxTreeColumn nxTreeColumn1;

        string FBaseDirectory;
        SearchOption FSearchOption;
        string FSearchPattern;
        string sValue;
        #endregion Local



        #region Constructors

        static nxFilePickerControl()
        {
            cacheInfo = new Dictionary<string, SHFILEINFO>();
        }
        /// <summary>
        /// Sets the same defaults as nxFilePicker, so a control used on its own lists the working
        /// directory. The owner constructor runs this first.
        /// </summary>
        public nxFilePickerControl(): base()
        {
            InitializeComponent();



            Value = ".";
            baseDirectory = Directory.GetCurrentDirectory();
            searchPattern = "*";
            wildCard = "*.*";
            DoInitPickerControl();
        }
        /// <summary>
        /// After the base wiring it moves itself to the top of the z-order and repaints, so it is
        /// not hidden behind sibling controls.
        /// </summary>
        public nxFilePickerControl(Control Owner, Control[] ExtraControls): this()
        {
            DoInitBaseControl(Owner, ExtraControls);
            BringToFront();
            Refresh();
        }

      #endregion Constructors




        #region Properties
        [DefaultValue(".")]
        [Category("WelroNix")]
        public string baseDirectory
        {
            get
            {
                return FBaseDirectory;
            }
            set
            {

           
                FBaseDirectory = value;
            }
        }


        [DefaultValue(SearchOption.TopDirectoryOnly)]
        [Category("WelroNix")]
        public SearchOption searchOption
        {
            get { return FSearchOption; }
            set { FSearchOption = value; }
        }

        [DefaultValue("*")]
        [Category("WelroNix")]
        public string searchPattern
        {
            get { return FSearchPattern; }
            set {
            
              
                FSearchPattern =value;
     
            }
        }

       

        [Category("WelroNix")]
        public int SelectedIndex
        {
            get; set;
        }

        [Description("Show File Size Column")]
        [DefaultValue(true)]
        [Category("WelroNix")]
        public bool showSize
        {
            get; set;
        }

        [Category("WelroNix")]
        [Description("Show File Type Column")]
        [DefaultValue(true)]
        public bool showType
        {
            get; set;
        }

        [DefaultValue("")]
        [Category("WelroNix")]
        public string Value
        {
            get {return sValue;  }
            set {
                
                sValue =value;
  
            }
        }

        [DefaultValue("*.*")]
        [Category("WelroNix")]
        public string wildCard
        {
            get;set;

        }
        #endregion





        /// <summary>
        /// Converts the length of the file in a long integer to a Windows FileManager displayed file size (if below 1m, shows a fractional part to the nearest tenth)
        /// </summary> 
        /// <param name="filesize">
        /// Long integer containing file length in bytes</param>
        /// 
        /// <returns>
        /// A string containing the file size scaled to match the reported Window file size
        /// </returns>
        public static string ToFileSize(long filesize)
        {


            // Each unit is a power of 1024 computed in long arithmetic. The L on the first factor
            // keeps the products from overflowing int.
            const long EB = 1024L * 1024 * 1024 * 1024 * 1024 * 1024;
            const long PB = 1024L * 1024 * 1024 * 1024 * 1024;
            const long TB = 1024L * 1024 * 1024 * 1024;
            const long GB = 1024L * 1024 * 1024;
            const long MB = 1024L * 1024;
            const long KB = 1024L;

            string NuFileSize;
            // Below 1 MB the size is shown in kilobytes to one decimal place. For example, 1536
            // bytes gives 15360 / 1024 = 15, then / 10 = 1.5, so "1.5K". Likewise, 500 bytes gives
            // 4.88, which rounds to 5, so "0.5K". Larger sizes use long integer division before
            // rounding, so a whole number of units is shown: 3,145,728 bytes gives "3m".
            if (filesize < KB * KB )
            {
                NuFileSize =
                    Math.Round(((filesize * 10.0f) / 1024.0f), MidpointRounding.AwayFromZero) / 10.0f + "K";

            }

            else if (filesize < GB)
                NuFileSize = Math.Round((decimal)(filesize / MB), MidpointRounding.AwayFromZero) + "m";
            else if (filesize < TB)
                NuFileSize = Math.Round((decimal)(filesize / GB), MidpointRounding.AwayFromZero) + "g";
            else if (filesize < PB)
                NuFileSize = Math.Round((decimal)(filesize / TB), MidpointRounding.AwayFromZero) + "t";
            else if (filesize < EB)
                NuFileSize = Math.Round((decimal)(filesize / PB), MidpointRounding.AwayFromZero) + "p";
            else
                NuFileSize = Math.Round((decimal)(filesize / EB), MidpointRounding.AwayFromZero) + "e";

            return  NuFileSize;
        }

        private void DoInitPickerControl()
        {
            
        }

        /// <summary>
        /// Builds a grid that fills the control, with columns in the order Name (tree), SIZE, Type.
        /// Traverse relies on this order: it writes the path to cell 0, and writes size and type to
        /// cells 1 and 2 only when exactly three columns exist. Multi-select is off, so the focused
        /// row is the single selection.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(nxFilePickerControl));
            nxGridViewStyle nodeStyle1 = new nxGridViewStyle();
            this.nextGrid1 = new WelroNix.NextGrid();
            this.nxReportGridView1 = new WelroNix.nxReportGridView();
            this.nxTextColumn1 = new nxTextColumn();
            this.nxTextColumn2 = new nxTextColumn();
            this.nxTreeColumn1 = new nxTreeColumn();
            ((System.ComponentModel.ISupportInitialize)(this.nextGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // nextGrid1
            // 
            this.nextGrid1.AccessibleName = "NextGrid";
            this.nextGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nextGrid1.Indent = 20;
            this.nextGrid1.IncrementalSearchString = null;
            this.nextGrid1.Location = new System.Drawing.Point(0, 0);
            this.nextGrid1.LockColumns = false;
            this.nextGrid1.MergeColumnNames = ((System.Collections.Specialized.StringCollection)(resources.GetObject("nextGrid1.MergeColumnNames")));
            this.nextGrid1.Name = "nextGrid1";
            this.nextGrid1.PaintInvalidRows = false;
            nodeStyle1.Parent = null;
            nodeStyle1.Type = null;
            nodeStyle1.TypeName = "nxReportGridView";
            this.nextGrid1.Styles.AddRange(new nxGridViewStyle[] {
            nodeStyle1});
            this.nextGrid1.TabIndex = 2;
            this.nextGrid1.View = this.nxReportGridView1;
            this.nextGrid1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.nextGrid1_MouseDoubleClick);
            this.nextGrid1.SelectionChanged += new nxCellEventHandler(this.nextGrid1_SelectionChanged);
            // 
            // nxReportGridView1
            // 
            this.nxReportGridView1.AllowMultiSelect = false;
            this.nxReportGridView1.Columns.AddRange(new nxTreeColumn[] {
            this.nxTreeColumn1,
            this.nxTextColumn1,
            this.nxTextColumn2});
            // 
            // nxTextColumn1
            // 
            this.nxTextColumn1.Header.Text = "SIZE";
            this.nxTextColumn1.HeaderMinimumWidth = 20;
            this.nxTextColumn1.HorizontalAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.nxTextColumn1.Width = 96;
            // 
            // nxTextColumn2
            // 
            this.nxTextColumn2.Header.Text = "Type";
            this.nxTextColumn2.HeaderMinimumWidth = 20;
            this.nxTextColumn2.HorizontalAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.nxTextColumn2.Width = 118;
            // 
            // nxTreeColumn1
            // 
            this.nxTreeColumn1.Header.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nxTreeColumn1.Header.Text = "Name";
            this.nxTreeColumn1.HeaderMinimumWidth = 20;
            this.nxTreeColumn1.Width = 100;
            // 
            // nxFilePickerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.nextGrid1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "nxFilePickerControl";
            this.Size = new System.Drawing.Size(347, 220);
            ((System.ComponentModel.ISupportInitialize)(this.nextGrid1)).EndInit();
            this.ResumeLayout(false);

        }

        private void nextGrid1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Passes the grid as the source of the pick; the chosen path is whatever the last
            // selection change stored in Value.
            OnPick(this.nextGrid1, null);

        }

        private void nextGrid1_SelectionChanged(object sender, nxCellEventArgs e)
        {
           
            // Cell 0 holds the full path written by Traverse, so Value becomes a path rather than
            // a bare name. This needs a focused row whose first cell is non-null.
            this.Value = this.nextGrid1.Rows[this.nextGrid1.FocusedRow.Index].Cells[0].Value.ToString();

        }

        //Recursively traverse directories and populate treelist
        private void Traverse( string dir, int ndx)
        {
            // An explicit stack replaces recursion, so deep trees do not grow the call stack. Each
            // entry pairs a directory with the grid row index where that directory's own row is
            // inserted.
            Stack<KeyValuePair<string, int>> stack = new Stack<KeyValuePair<string, int>>();
            stack.Push(new KeyValuePair<string, int>(dir, ndx));

            while (stack.Count > 0)
            {
                KeyValuePair<string, int> kvp = stack.Pop();
                dir = kvp.Key;
                ndx = kvp.Value;

                if (dir.EndsWith("."))
                    continue;
                if (dir.EndsWith(".."))
                    continue;

                string dirsize;
                try
                {
                    // Size is the sum of the directory's immediate files only, not its subfolders,
                    // formatted by ToFileSize. A directory that refuses listing is dropped
                    // entirely: it gets no row and no descent.
                    dirsize = ToFileSize(new DirectoryInfo(dir).GetFiles().Sum(fi => fi.Length));
                }
                catch (UnauthorizedAccessException)
                {
                    continue;
                }

                string[] cols;
                string s;

                // With a report view, a row gets one cell per column; otherwise it holds only the
                // path.
                if (interior is nxReportGridView)
                    cols = new string[nxReportGridView1.Columns.Count];
                else
                    cols = new string[1];

                cols[0] = dir;

                if (nxReportGridView1.Columns.Count == 3)
                {
                    cols[1] = dirsize;
                    s = "Directory";
                    cols[2] = s;
                }
                // The post-increment moves the insert point below the row just added, so the
                // directory's files follow it in order.
                nextGrid1.Rows.Insert(ndx++, cols);


                string[] files = Directory.GetFiles(dir, this.searchPattern, SearchOption.TopDirectoryOnly);
                foreach (string file in files)
                {

                    if (interior is nxReportGridView)
                        cols = new string[nxReportGridView1.Columns.Count];
                    else
                        cols = new string[1];

                    cols[0] = file;

                    // On a cache miss the shell is asked only for the type name, with no file
                    // attributes. The whole record is then stored under the path.
                    bool found = cacheInfo.ContainsKey(file);
                    if (!found)
                    {
                        SHFILEINFO shfi = new SHFILEINFO();
                        SHGFI flags = SHGFI.TypeName;
                        SHGetFileInfo(file, 0x0000, out shfi, (uint)Marshal.SizeOf(shfi), flags);
                        cacheInfo[file] = shfi;
                    }

                    if (cols.Length ==3)
                    {
                        // Unlike the directory row, a file's size cell holds the raw byte count,
                        // for example "2048", not ToFileSize text.
                        cols[1] = new FileInfo(file).Length.ToString();
                        if (found)
                            cols[2] = (string)cacheInfo[file].szTypeName.Clone();
                        else
                            cols[2] = cacheInfo[file].szTypeName;
                    }


                    nextGrid1.Rows.Insert(ndx++, cols);
                }


                // see if some <Book Title>.LIBRARY-MS  Exists
                var files2 = Directory.GetFiles(dir, "*.library-ms");
                // Library description files get their own rows with a fixed type label, so no
                // shell lookup is made for them.
                foreach (string file2 in files2)
                {
                    string[] cols2 = new string[nxReportGridView1.Columns.Count];
                    cols2[0] = file2;

                    FileInfo fi = new FileInfo(file2);

                    if (nxReportGridView1.Columns.Count == 3)
                    {
                        cols2[1] = fi.Length.ToString();
                        cols2[2] = "Windows Book File";
                    }
                    nextGrid1.Rows.Insert(ndx++, cols2);
                }



                // Only immediate subdirectories are taken here; nested ones are reached when
                // their parents are popped from the stack.
                string[] s_dirs = Directory.GetDirectories(dir, "*", SearchOption.TopDirectoryOnly);

                // The following three lines of code were added because of a bug in the .NET implementation of Directory.GetDirectories: http://msdn2.microsoft.com/en-us/library/ms143316.aspx 
                int current = s_dirs.Length - 1;
                while (current >= 0 && s_dirs[current] == null) current--;
                // current is the last non-null index, so only real paths are pushed. Each child
                // gets the index just past this directory's files and library rows.
                for (int i = 0; i <= current; i++)
                {
                    // Every subdirectory is pushed with the same row index; since the stack pops
                    // in reverse order, later siblings are inserted first and earlier ones land above them.
                    stack.Push(new KeyValuePair<string, int>(s_dirs[i], ndx));
                }


            }
        }
    }
}
