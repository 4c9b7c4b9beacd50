/*
 * Drop-down body of the file picker: a three-column grid for file, type and size, plus shell
 * interop for file icons and a recursive directory walker. The constructors build the grid, set
 * defaults and wire grid events. The owner-taking constructor then binds the control to its owner
 * through DoInitBaseControl. The properties only hold what the owning picker copies in before each
 * drop. Traverse fills FSysInfos folder by folder, and ToFileSize formats byte counts for display.
 */
namespace WelroNix
{
    using System.Runtime.InteropServices;
	using System.Collections.Generic;
	using System;
	using System.Diagnostics;
	using System.Windows.Forms;
	using System.Drawing;
	using System.ComponentModel;
	using System.IO;
	
    [ToolboxItem( true )]
    [ToolboxBitmap( typeof( WelroNix.nxTextBox ), "Resources.Icons.nxFilePicker.bmp" )]
	public partial class nxFilePickerControl : nxBasePickerControl, IContainerControl, InxFilePickerProperties, InxBasePickerproperties
	{
		#region " Win API Retrieval of Icons "

        /// <summary>
        /// Mirrors the Win32 SHFILEINFO layout for SHGetFileInfo. Field order and the fixed string
        /// lengths must match the native struct, since sequential layout maps fields by position.
        /// </summary>
        [StructLayout( LayoutKind.Sequential, CharSet = CharSet.Auto )]
        internal struct SHFILEINFO
        {
            /// <summary>
            /// The bool parameter only gives the struct a callable constructor, which zeroes the
            /// handle and attributes and empties both strings.
            /// </summary>
            internal SHFILEINFO( bool dummy = true )
            {
                this.hIcon = new IntPtr(0);
                this.iIcon = 0;
                this.dwAttributes = 0;
                this.szDisplayName = "";
                this.szTypeName = "";
            }
            
            internal IntPtr hIcon;
            internal int iIcon;
            internal uint dwAttributes;
            [MarshalAs( UnmanagedType.ByValTStr, SizeConst = MAX_PATH )]
            internal string szDisplayName;
            [MarshalAs( UnmanagedType.ByValTStr, SizeConst = MAX_TYPE )]
            internal string szTypeName;
        }

        [DllImport( "user32.dll", EntryPoint = "DestroyIcon" )]
        public static extern int DestroyIcon( IntPtr hIcon );

        [DllImport( "shell32.dll", EntryPoint = "SHGetFileInfo", CharSet = CharSet.Auto )]
        internal static extern IntPtr SHGetFileInfo( string pszPath, uint dwFileAttributes, out SHFILEINFO psfi, uint cbFileInfo, SHGFI uFlags );

        /// <summary>
        /// Values are combined with | for SHGetFileInfo's uFlags. LargeIcon is zero, so it is what
        /// you get whenever SmallIcon is not set.
        /// </summary>
        [Flags]
        internal enum SHGFI : int
        {
            Icon = 0x000000100,     // get icon
            DisplayName = 0x000000200,     // get display name
            TypeName = 0x000000400,     // get type name
            Attributes = 0x000000800,     // get attributes
            IconLocation = 0x000001000,     // get icon location
            ExeType = 0x000002000,     // return exe type
            SysIconIndex = 0x000004000,     // get system icon index
            LinkOverlay = 0x000008000,     // put a link overlay on icon
            Selected = 0x000010000,     // show icon in selected state
            Attr_Specified = 0x000020000,     // get only specified attributes
            LargeIcon = 0x000000000,     // get large icon
            SmallIcon = 0x000000001,     // get small icon
            OpenIcon = 0x000000002,     // get open icon
            ShellIconSize = 0x000000004,     // get shell size icon
            PIDL = 0x000000008,     // pszPath is a pidl
            UseFileAttributes = 0x000000010,     // use passed dwFileAttribute
            AddOverlays = 0x000000020,     // apply the appropriate overlays
            OverlayIndex = 0x000000040,     // Get the index of the overlay
        }

        private const int MAX_PATH = 260;
        private const int MAX_TYPE = 80;

        private static Dictionary<string, SHFILEINFO> cacheInfo = new Dictionary<string, SHFILEINFO>();

		#endregion

		#region " Member Variables "

		private NextGrid nextGrid1;
		private nxReportGridView nxReportGridView1;
		private nxTextColumn nxTextColumn1;
		private nxTextColumn nxTextColumn2;
		private nxTreeColumn nxTreeColumn1;
		private string FBaseDirectory;
		private SearchOption FSearchOption;
		private string FSearchPattern;
		private string FWildCard;

		#endregion

		#region Constructor

		public nxFilePickerControl()
		{
			InitializeComponent();
			
			// These defaults match nxFilePicker's constructor. DoInitPickerControl runs last
			// because it configures nextGrid1, which InitializeComponent creates.
			Value = ".";
			baseDirectory = System.IO.Directory.GetCurrentDirectory();
			searchPattern = "*";
			wildCard = "*.*";
			DoInitPickerControl();
		}
		
        public nxFilePickerControl( Control Owner, Control[] ExtraControls )
           : this()
		{
            // Runs after the chained default constructor, so the grid already exists when the
            // control is bound to its owner.
            DoInitBaseControl( Owner, ExtraControls );
			this.BringToFront();
			this.Refresh();
		}
		
		#endregion
		
		#region " InxFilePickerProperties "
		
        [Category( "WelroNix" )]
        [DefaultValue( "." )]
		public string baseDirectory
		{
			get { return this.FBaseDirectory; }
			set { this.FBaseDirectory = value; }
		}
		
		[Category( "WelroNix" )]
		[DefaultValue( SearchOption.TopDirectoryOnly  )]
		public SearchOption searchOption
		{
			get { return this.FSearchOption; }
			set { this.FSearchOption = value; }
		}
		
		[Category( "WelroNix" )]
		[DefaultValue( "*" )]
		public string searchPattern
		{
			get { return this.FSearchPattern; }
			set { this.FSearchPattern = value; }
		}
		
		[Category( "WelroNix" )]
		public int SelectedIndex { get; set; }
		
		[Category( "WelroNix" )]
		[DefaultValue( true )]
		[Description("Show File Size Column")]
		public bool showSize { get; set; }
		
		[Category( "WelroNix" )]
		[DefaultValue( true )]
		[Description("Show File Type Column")]
		public bool showType { get; set; }
		
		[Category( "WelroNix" )]
		[DefaultValue( "" )]
		public string Value { get; set; }
		
		[Category( "WelroNix" )]
		[DefaultValue( "*.*" )]
		public string wildCard
		{
			get { return this.FWildCard; }
			set { this.FWildCard = value; }
		}
		
		#endregion
		
		#region " Methods "
		
		/// <summary>
		/// Picks the unit by range and rounds with Math.Round's default to-even rule. For example,
		/// 2560 gives 2.5, which rounds to "2 KBytes", while 1572864 gives 150/100, or "1.5
		/// MBytes". Kilobytes come out whole; megabytes and gigabytes keep two decimals. A negative
		/// size returns " Invalid Size", and the decimal separator follows the current culture.
		/// </summary>
		public static string ToFileSize( long filesize )
		{
			if( ( 0 <= filesize ) && ( filesize < 1024 ) )
				// B
				return (Math.Round( (Double) filesize * 100 ) / 100).ToString() + " Bytes";
			else if( ( 1024 <= filesize ) && ( filesize < 1048576 ) )
				// KB
				return (Math.Round( (Double) filesize / 1024 )).ToString() + " KBytes";
			else if( ( 1048576 <= filesize ) && ( filesize < 1073741824 ) )
				// MB
				return ( Math.Round( (Double) filesize / 1048576 * 100 ) / 100 ).ToString() + " MBytes";
			else if( 1073741824 <= filesize )
				// GB
				return ( Math.Round( (Double) filesize / 1073741824 * 100 ) / 100 ).ToString() + " GBytes";
			else
				return " Invalid Size";
		}
		
		private void DoInitPickerControl()
		{
			Debug.WriteLine( "nxFilePicker.DoInitPicker" );
			#region "treeview draw logic"
			{
				this.nextGrid1.GridStyleInfo.RowHeight = 25;
				this.nextGrid1.RowVirtualizationEnabled = true; // needed if show more rows than fit on the screen
				this.nextGrid1.AutoInsertColumns = false;     // required for nxTreeColumn
				this.nextGrid1.SelectionChanged += new nxGridSelectionChangedEventHandler( nextGrid1_SelectionChanged );
				nextGrid1.MouseDoubleClick += new MouseEventHandler( nextGrid1_MouseDoubleClick );
				this.nextGrid1.ImageList = new ImageList();
			}
			#endregion
		}

		/// <summary>
		/// The InitializeComponent() method designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.nextGrid1 = new NextGrid();
			this.nxReportGridView1 = new WelroNix.nxReportGridView();
			this.nxTextColumn1 = new WelroNix.nxTextColumn();
			this.nxTextColumn2 = new WelroNix.nxTextColumn();
			this.nxTreeColumn1 = new WelroNix.nxTreeColumn();
			
			( (System.ComponentModel.ISupportInitialize) ( this.nextGrid1 ) )
		        .BeginInit();
			// 
			// nextGrid1
			// 
			this.nextGrid1.Cols = 3;
			this.nextGrid1.Columns.Add( this.nxTreeColumn1 );
			this.nextGrid1.Columns.Add( this.nxTextColumn2 );
			this.nextGrid1.Columns.Add( this.nxTextColumn1 );
			this.nextGrid1.DefaultColumnWidth = 100;
			this.nextGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.nextGrid1.GridModel =
			    new WelroNix.nxGridModel(
			        new WelroNix.nxGridViewBase [] {
			            this.nxReportGridView1});
			this.nextGrid1.GroupByBoxVisible = false;
			this.nextGrid1.Location = new System.Drawing.Point( 0, 0 );
			this.nextGrid1.Name = "nextGrid1";
			this.nextGrid1.RowVirtualizationEnabled = false;
			this.nextGrid1.Rows = 99;
			this.nextGrid1.Size = new System.Drawing.Size( 480, 255 );
			this.nextGrid1.TabIndex = 1;
			this.nextGrid1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler( this.nextGrid1_MouseDoubleClick );
			// 
			// nxReportGridView1
			// 
			this.nxReportGridView1.BorderStyle =
			    System.Windows.Forms.BorderStyle.FixedSingle;
			// 
			// nxTextColumn1
			// 
			this.nxTextColumn1.HeaderText = "Size";
			this.nxTextColumn1.MinimumWidth = 100;
			this.nxTextColumn1.Width = 100;
			// 
			// nxTextColumn2
			// 
			this.nxTextColumn2.HeaderText = "Type";
			this.nxTextColumn2.MinimumWidth = 150;
			// 
			// nxTreeColumn1
			// 
			this.nxTreeColumn1.DefaultColumnWidth = 100;
			this.nxTreeColumn1.HeaderText = "File";
			this.nxTreeColumn1.Width = 200;
			// 
			// nxFilePickerControl
			// 
			this.Controls.Add( this.nextGrid1 );
			this.Size = new System.Drawing.Size( 480, 280 );
			
			( (System.ComponentModel.ISupportInitialize) ( this.nextGrid1 ) )
		        .EndInit();
		}

		private void nextGrid1_MouseDoubleClick( object sender, MouseEventArgs e )
		{
		}

		private void nextGrid1_SelectionChanged( object sender, nxCellEventArgs e )
		{
		}
		/// <summary>
		/// Recursively adds the entries under dir to FSysInfos. It makes one GetFileSystemInfos
		/// call per folder with searchPattern and sorts the result with FileSystemInfoSorter. Files
		/// are added first, then each subfolder is added and descended into. searchPattern filters
		/// folders too, so a subfolder whose name does not match is never visited, and searchOption
		/// is not consulted. A folder that cannot be listed only logs and returns.
		/// </summary>
		private void Traverse( string dir, int ndx )
		{
			// check all files
			DirectoryInfo sub = new System.IO.DirectoryInfo( dir );
			FileSystemInfo[] files = null;
			try
			{
				files = sub.GetFileSystemInfos( searchPattern, SearchOption.TopDirectoryOnly );
			}
			catch( Exception x )
			{
				Debug.WriteLine( x.ToString() );
				return;
			}
			if( null == files )
			{
				return;
			}
			Array.Sort( files, FileSystemInfoSorter.Static );
			Debug.Print( "Traverse(string {0},{1}", dir, ndx );
			int idx;
			// files first
			{
				// ndx restarts at 0 for a folder with no parent, such as a drive root; otherwise
				// it grows before being passed to deeper calls.
				ndx = ( sub.Parent == null ? 0 : ndx + 1 );
				for( idx = 0; idx < files.Length; ++idx )
				{
					FileSystemInfo info = files[idx];
					// Directories are skipped in this pass so every file of this folder is listed
					// before any subfolder.
					if( ( info.Attributes & FileAttributes.Directory ) == FileAttributes.Directory )
					{
						continue;
					}
					try
					{
					    FSysInfos.Add( info );
					}
					catch( Exception xx )
					{
						Debug.Write( xx.ToString() );
					}
				}
			}
			// check subdirs
			for( idx = 0; idx < files.Length; ++idx )
			{
				// At idx 0, 1000, 2000 and so on, pending window messages are pumped so the UI
				// keeps responding during a long walk. This can run other event handlers in the
				// middle of the traversal.
				if( 0 == idx % 1000 )
					Application.DoEvents();
				FileSystemInfo info = files[idx];
				DirectoryInfo sd = info as DirectoryInfo;
				if( null == sd )
				{
					continue;
				}
				try
				{
					FSysInfos.Add( sd );
				}
				catch( Exception xx )
				{
				}
				
				// A failure anywhere in one subfolder's walk is swallowed, so the remaining
				// siblings are still visited.
				try
				{
					// recurse
					Traverse( sd.FullName, ndx + 1 );
				}
				catch
				{
				}
			}
		}

		#endregion
	}
}
