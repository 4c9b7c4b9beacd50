/*
 * Implements the drop-down grid of the file picker, which lists one directory at a time. Traverse
 * rebuilds the grid's rows in this order: a placeholder row, a ".." row for the parent, non-hidden
 * non-reparse subdirectories, then the files matching wildCard with their size and shell type
 * name. Traverse runs when Value changes, listing baseDirectory, and when the grid selection
 * changes, listing the selected row's path. Type names come from SHGetFileInfo and are cached in a
 * static dictionary shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using WelroNix;
using WelroNix.NorsaLia;

namespace WelroNix
{
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(nxTextBox),"Resources.Icons.nxFilePicker.bmp")]
	public class nxFilePickerControl : nxBasePickerControl, IContainerControl, InxFilePickerProperties, InxBasePickerproperties
	{
    [DllImport("user32.dll")]
    public static extern int DestroyIcon(IntPtr hIcon);

    /// <summary>
    /// Sequential layout with fixed-size string buffers, MAX_PATH and MAX_TYPE characters, mirrors
    /// the shell's SHFILEINFO so SHGetFileInfo can fill it in place.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct SHFILEINFO
    {
      internal SHFILEINFO(bool dummy = true)
      {
        this.hIcon = IntPtr.Zero;
        this.iIcon = 0;
        this.dwAttributes = 0;
        this.szDisplayName = "";
        this.szTypeName = "";
      }
      internal IntPtr hIcon;
      internal int iIcon;
      internal uint dwAttributes;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
      internal string szDisplayName;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_TYPE)]
      internal string szTypeName;


    };

    /// <summary>
    /// Bit flags for SHGetFileInfo's uFlags; GetFileTypeName passes only TypeName.
    /// </summary>
    [Flags]
    internal enum SHGFI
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
    [DllImport("shell32.dll", CharSet = CharSet.Auto)]
    internal static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, out SHFILEINFO psfi, uint cbFileInfo, SHGFI uFlags);

    /// <summary>
    /// Keyed by the full path passed in, so each distinct file is queried from the shell once per
    /// process; entries are never removed in this code.
    /// </summary>
    static Dictionary<string, SHFILEINFO> cacheInfo;
    static nxFilePickerControl()
    {
      cacheInfo = new Dictionary<string, SHFILEINFO>();
    }



		/// <summary>
		/// InitializeComponent must run first because the Value setter can call Traverse, which
		/// writes to nextGrid1. At the Value = "." line baseDirectory is still null, so that
		/// Traverse call returns at its empty check.
		/// </summary>
		public nxFilePickerControl() : base()
		{

			InitializeComponent();
			this.Value = ".";
			this.baseDirectory = System.IO.Directory.GetCurrentDirectory();  
			this.searchPattern = "*";
			this.wildCard = "*.*";
			DoInitPickerControl();
		}

		void DoInitPickerControl()
		{
		}
		/// <summary>
		/// Chains to the parameterless constructor for the grid and defaults, then binds to the
		/// owning picker and its extra controls.
		/// </summary>
		public nxFilePickerControl(Control Owner, Control[] ExtraControls) : this()
		{
			this.DoInitBaseControl(Owner, ExtraControls);
			this.BringToFront();
			this.Refresh();
		}

		/// <summary>
		/// Column order is tree column (name), then Size, then Type; the values array built for
		/// each file row in Traverse supplies size then type in that order.
		/// </summary>
		void InitializeComponent()
		{
      this.nextGrid1 = new NextGrid();
      this.nxReportGridView1 = new nxReportGridView();
      this.nxTextColumn1 = new nxTextColumn();
      this.nxTextColumn2 = new nxTextColumn();
      this.nxTreeColumn1 = new nxTreeColumn();
      this.SuspendLayout();
      // 
      // nextGrid1
      // 
      this.nextGrid1.Columns.AddRange(new NextColumn[] {
			this.nxTreeColumn1,
			this.nxTextColumn1,
			this.nxTextColumn2});
      this.nextGrid1.Dock = DockStyle.Fill;
      this.nextGrid1.Location = new Point(0, 0);
      this.nextGrid1.Multiselect = false;
      this.nextGrid1.Name = "nextGrid1";
      this.nextGrid1.SelectionMode = eGridSelectionMode.FullRow;
      this.nextGrid1.Size = new System.Drawing.Size(283, 150);
      this.nextGrid1.TabIndex = 0;
      this.nextGrid1.View = this.nxReportGridView1;
      this.nextGrid1.MouseDoubleClick += new MouseEventHandler(this.nextGrid1_MouseDoubleClick);
      this.nextGrid1.SelectionChanged += new EventHandler<nxCellEventArgs>(this.nextGrid1_SelectionChanged);
      // 
      // nxReportGridView1
      // 
      this.nxReportGridView1.BorderColor = System.Drawing.Color.Black;
      this.nxReportGridView1.ColumnHeaderHeight = 25;
      this.nxReportGridView1.GridLines = true;
      this.nxReportGridView1.GridLineStyle = ColumnLineStyle.Both;
      this.nxReportGridView1.GridLineColor = Color.Silver;
      this.nxReportGridView1.GridLineStyle = ColumnLineStyle.Solid;
      this.nxReportGridView1.RowHeight = 20;
      this.nxReportGridView1.RowSelectionColor = System.Drawing.Color.DarkBlue;
      this.nxReportGridView1.RowSelectionTextColor = System.Drawing.Color.White;
      this.nxReportGridView1.ShowCheckBox = false;
      this.nxReportGridView1.ShowIcon = false;
      this.nxReportGridView1.SupportMultilineHitTest = true;
      // 
      // nxTextColumn1
      // 
      this.nxTextColumn1.DataField = "text";
      this.nxTextColumn1.DataPropertyName = "text";
      this.nxTextColumn1.HeaderText = "Size";
      this.nxTextColumn1.MinWidth = 10;
      this.nxTextColumn1.Visible = true;
      this.nxTextColumn1.Width = 82;
      // 
      // nxTextColumn2
      // 
      this.nxTextColumn2.DataField = "text";
      this.nxTextColumn2.DataPropertyName = "text";
      this.nxTextColumn2.HeaderText = "Type";
      this.nxTextColumn2.MinWidth = 10;
      this.nxTextColumn2.Visible = true;
      this.nxTextColumn2.Width = 115;
      // 
      // nxTreeColumn1
      // 
      this.nxTreeColumn1.Caption = "";
      this.nxTreeColumn1.CaptionStyle.CheckBoxAlign = nxAlignment.MiddleLeft;
      this.nxTreeColumn1.CaptionStyle.TextAlign = nxAlignment.MiddleLeft;
      this.nxTreeColumn1.CaptionStyle.VAlign = nxVAlignment.Top;
      this.nxTreeColumn1.DataField = "text";
      this.nxTreeColumn1.DataPropertyName = "text";
      this.nxTreeColumn1.HeaderText = "Title";
      this.nxTreeColumn1.IsSorting = true;
      this.nxTreeColumn1.MinWidth = 10;
      this.nxTreeColumn1.Summary.Caption = "";
      this.nxTreeColumn1.Visible = true;
      this.nxTreeColumn1.Width = 81;
      // 
      // nxFilePickerControl1
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.nextGrid1);
      this.Size = new System.Drawing.Size(287, 129);
      this.ResumeLayout(false);

    }

    private NextGrid nextGrid1;
    private nxTreeColumn nxTreeColumn1;
    private nxReportGridView nxReportGridView1;
    private nxTextColumn nxTextColumn1;
    private nxTextColumn nxTextColumn2;
    string _baseDirectory;
		System.IO.SearchOption _searchOption;
		string _searchPattern;
		string _wildCard;

    /// <summary>
    /// Divides by 1024 while the value is strictly above 1024 and picks the suffix by the number of
    /// divisions. For example, 1536 becomes "1.5K", 1024 stays "1024.0", and 500 gives "500.0". The
    /// number is formatted with the current culture's decimal separator.
    /// </summary>
    public static string ToFileSize(long filesize)
    {
      string[] tkns = { "", "K", "M", "G", "T" };
      double rv = filesize;
      int i = 0;
      while (rv > 1024)
      {
        rv = rv / 1024.0;
        ++i;
      }
      return (1.0 * rv).ToString("0.0") + tkns[i];
    }

		[Category("WelroNix"), DefaultValue(".")]
		public string baseDirectory
		{
			get { return this._baseDirectory; }
			set
			{
				if (value != this.baseDirectory)
				{
					this._baseDirectory = value;
				}
			}
		}

		[Category("WelroNix"), DefaultValue(System.IO.SearchOption.TopDirectoryOnly)]
		public System.IO.SearchOption searchOption
		{
			get { return _searchOption; }
			set { if (value != searchOption) this._searchOption = value; }
		}

		[Category("WelroNix"), DefaultValue("*")]
		public string searchPattern
		{
			get { return _searchPattern; }
			set { if (value != searchPattern) this._searchPattern = value; }
		}
		[Category("WelroNix")]
		public int SelectedIndex
		{
			// The selected index is the grid's focused row, counting the placeholder and ".."
			// rows.
			get { return nextGrid1.FocusRow; }
			set
			{
				if (value != this.SelectedIndex)
				{
					nextGrid1.FocusRow = value;
				}
			}
		}


    [Category("WelroNix"), DefaultValue(true),Description("Show File Size Column")]
    public bool showSize
    {
      // The column's visibility is the only storage for this flag; Invalidate followed by Update
      // repaints the grid at once.
      get { return this.nxTextColumn1.Visible; }
      set
      {
        if (value != showSize)
        {
          this.nxTextColumn1.Visible = value;
          this.nextGrid1.Invalidate();
          this.nextGrid1.Update();
        }
      }
    }

    [Category("WelroNix"), DefaultValue(true), Description("Show File Type Column")]
	 public bool showType
    {
      get { return this.nxTextColumn2.Visible; }
      set
      {
        if (value != showType)
        {
          this.nxTextColumn2.Visible = value;
          this.nextGrid1.Invalidate();
          this.nextGrid1.Update();
        }
      }
    }

		[Category("WelroNix"), DefaultValue("")]
		public string Value {
			// A changed Value relists baseDirectory, not the new path; nextGrid1_SelectionChanged
			// then lists the selected path itself.
			get { return this.getValueStyleProperty<string>(strValueProp, ""); }
			set
			{
				if (setValueStyleProperty(strValueProp, value))
				{
          this.Traverse(this.baseDirectory,0);
          this.Invalidate();
                     
				}
			}
		}

		[Category("WelroNix"), DefaultValue("*.*")]
		public string wildCard
		{
			get { return this._wildCard; }
			set { if (value != wildCard) this._wildCard = value; }
		}

		/// <summary>
		/// A double-click raises the value-changed notification with whatever the preceding
		/// selection put into Value, except when the placeholder row is selected.
		/// </summary>
		void nextGrid1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (this.Value != "Select File Path")
			{
				this.FireValueChanged(e);
			}
			this.Refresh();
		}

    /// <summary>
    /// The placeholder row has no Tag, so selecting it sets Value to null and Traverse returns
    /// early. For other rows the Value change first relists baseDirectory, then Traverse replaces
    /// that with the selected path's listing.
    /// </summary>
    void nextGrid1_SelectionChanged(object sender, nxCellEventArgs e)
		{
      string path = e.FocusRow.Tag as string;
      this.Value = path;
      this.Traverse(path,0);
    }

    /// <summary>
    /// Access denial counts as no subdirectories; other exceptions propagate to the caller, where
    /// Traverse's catch absorbs them.
    /// </summary>
    private static bool HasSubdirectories(string path)
    {
      try
      {
        return Directory.GetDirectories(path).Length > 0;
      }
      catch (UnauthorizedAccessException)
      {
        return false;
      }
    }

    /// <summary>
    /// Nothing changes if dir is null or empty, or if its attributes lack the Directory flag, so
    /// selecting a file row keeps the current listing. Any exception inside the rebuild leaves the
    /// previous data source in place, because the grid is only reassigned at the end.
    /// </summary>
    void Traverse(string dir, int ndx)
		{
			if (string.IsNullOrEmpty(dir)) return;
			DirectoryInfo sD = new DirectoryInfo(dir);
			if ((sD.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
			{
				try
				{
					List<nxTreeNode> li = new List<nxTreeNode>();
          nxTreeNode I = nxTreeNode.Create();
          I.Text = "Select File Path";
          li.Add(I);
          I = nxTreeNode.Create();
          I.Text = "..";
          DirectoryInfo parentDir = Directory.GetParent(dir);
          // At a root, Directory.GetParent returns null, so ".." points back to the same directory
          // and selecting it relists that root.
          I.Tag = parentDir != null ? parentDir.FullName : dir;
          li.Add(I);
          string[] ns = Directory.GetDirectories(dir);
          // The query is deferred and runs at AddRange; Expandable makes one extra directory
          // listing per subdirectory.
          IEnumerable<nxTreeNode> dirs = from eI in ns
                        let dI = new DirectoryInfo(eI)
                        where (dI.Attributes & FileAttributes.ReparsePoint) != FileAttributes.ReparsePoint
                        where (dI.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden
                        select new nxTreeNode("")
                        {
                          Tag = eI
                          ,Text = eI
                          ,nodeImage = null
                          ,Nodes = new List<nxTreeNode>()
                          ,Expandable = HasSubdirectories(eI)
                        };
          li.AddRange(dirs);
          // With SearchOption.AllDirectories, files from nested folders appear in this one flat
          // list. The System-attribute filter runs after each node is built, so filtered files
          // still get a size and a shell type lookup.
          IEnumerable<nxTreeNode> nI = from eI in Directory.GetFiles(dir, wildCard, searchOption)
                                       let dI = new DirectoryInfo(eI)
                                       where (dI.Attributes & FileAttributes.ReparsePoint) != FileAttributes.ReparsePoint
                                       where (dI.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden
                                       let nX = nxTreeNode.Create("", eI, null, new List<nxTreeNode>(),
                                                                  nxCaptionStyle.Default
                                                                  , null,
                               new object[] { ToFileSize(new FileInfo(eI).Length),GetFileTypeName(eI) })
                               where (new FileInfo(eI).Attributes & FileAttributes.System) != FileAttributes.System
                               select nX;
          li.AddRange(nI);
          // The rows are bound in one step and DataBindFinish completes the binding.
          this.nextGrid1.DataSource = li;
          this.nextGrid1.DataBindFinish();
        }
				catch(Exception e)
				{
				}
			}
		}

    /// <summary>
    /// Looks up the path in cacheInfo first and calls SHGetFileInfo with the TypeName flag only on
    /// a miss, storing the whole filled struct; the return value of the shell call is not checked.
    /// </summary>
    private string GetFileTypeName(string tkn)
    {
      SHFILEINFO shfi = new SHFILEINFO();
      uint shfiSize = (uint)Marshal.SizeOf(shfi);
      if (!cacheInfo.ContainsKey(tkn))
      { 
        SHGetFileInfo(tkn, 0, out shfi, shfiSize, SHGFI.TypeName );

        cacheInfo.Add(tkn, shfi);
      }
      else
        shfi = cacheInfo[tkn];

      return shfi.szTypeName;
    }
	}
}
