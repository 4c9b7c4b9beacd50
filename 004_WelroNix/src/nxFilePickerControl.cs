/*
 * Shows the files of baseDirectory in a grid as a drop-down list and reports the full path of the
 * chosen file as Value. Traverse fills the grid: it filters files by size, hidden attribute,
 * leading dot and wildcard extension, asks the shell for each entry's type name and tags each row
 * with its full path, then adds folder rows that carry a placeholder child. Setting baseDirectory
 * or Value clears and refills the grid, while searchPattern, searchOption and wildCard only take
 * effect on the next refill. Picking a file row copies its path to ParentControl.Text and Value,
 * and a double-click closes the drop-down.
 */
using System;
 using System.Collections.Generic;
 using System.ComponentModel;
 using System.ComponentModel.Design;
 using System.Drawing;
 using System.Drawing.Design;
 using System.Drawing.Drawing2D;
 using System.Drawing.Imaging;
 using System.IO;
 using System.Runtime.InteropServices;
 using System.Windows.Forms;
 using System.Windows.Forms.VisualStyles;
 
 namespace WelroNix
 {
  [ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxFilePicker.bmp")]
  [ToolboxItem(true)]
  public class nxFilePickerControl : nxBasePickerControl,  System.Windows.Forms.IContainerControl, InxFilePickerProperties, InxBasePickerproperties
  {
  #region Nested Types (FilePicker) 
  
  

      /// <summary>
      /// Character counts for the fixed-length strings in SHFILEINFO; they must match the native
      /// layout, or the struct size passed to SHGetFileInfo is wrong.
      /// </summary>
      const int MAX_PATH = 260;
      const int MAX_TYPE = 80;



      /// <summary>
      /// Managed mirror of the shell's file-info record; sequential layout and ByValTStr strings
      /// keep the field order and sizes the native call expects.
      /// </summary>
      [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
      internal struct SHFILEINFO
      {
          /// <summary>
          /// The parameter only gives the struct a callable constructor; new SHFILEINFO(true)
          /// yields a zero handle, zero numbers and empty strings.
          /// </summary>
          internal SHFILEINFO(bool dummy = true)
          {
              hIcon = System.IntPtr.Zero;
              iIcon = 0;
              dwAttributes = 0;
              szDisplayName = "";
              szTypeName = "";
          }
          internal IntPtr hIcon;
          internal int iIcon;
          internal uint dwAttributes;
          [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
          internal string szDisplayName;
          [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_TYPE)]
          internal string szTypeName;

      }

      /// <summary>
      /// Flags are OR-ed into uFlags; LargeIcon is zero, so it applies whenever SmallIcon is not
      /// set.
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
          OverlayIndex = 0x000000040, // Get the index of the overlay in the upper 8 bits.
      }

  #endregion
 
  #region Static Fields (FilePicker) 
  
  
    [DllImport("User32.dll", CharSet = CharSet.Auto)]
    public static extern int DestroyIcon(IntPtr hIcon);
  
    [DllImport("shell32.dll", CharSet = CharSet.Auto)]
    internal static extern IntPtr SHGetFileInfo(string pszPath,
          uint dwFileAttributes,
          out SHFILEINFO psfi,
          uint cbFileInfo,
          SHGFI uFlags
          );

    /// <summary>
    /// Created once in the static constructor and shared by every instance.
    /// </summary>
    static Dictionary<string, SHFILEINFO> cacheInfo;
  #endregion
  #region Local Fields (FilePicker) 
  
    string FBaseDirectory;
    SearchOption FSearchOption = SearchOption.TopDirectoryOnly;
  
    string FSearchPattern;
    string FWildCard;
  #endregion
    private NextGrid nextGrid1;
    private nxReportGridView nxReportGridView1;
    private nxTreeColumn nxTreeColumn1;
    private nxTextColumn nxTextColumn1;
    private nxTextColumn nxTextColumn2;
 #region Constructors (FilePicker)
   static nxFilePickerControl()
   {
     cacheInfo = new Dictionary<string,SHFILEINFO>();
   }
  
   /// <summary>
   /// InitializeComponent must run first because the properties touch nextGrid1. Traverse returns
   /// at once while baseDirectory or searchPattern is null, so the Value and baseDirectory
   /// assignments here reach only that guard. wildCard is also set before any traversal reads it.
   /// The grid is first filled by a later Value or baseDirectory assignment, such as those in
   /// nxFilePicker's constructor.
   /// </summary>
   public nxFilePickerControl() : base()
   {
     InitializeComponent();
     this.Value = ".";
     baseDirectory = Directory.GetCurrentDirectory();
     searchPattern = "*";
     wildCard = "*.*";
     DoInitPickerControl();
   }
   
   public nxFilePickerControl(Control Owner, Control[] ExtraControls) : this()
   {
     DoInitBaseControl(Owner, ExtraControls);
     BringToFront();
     Refresh();
   }
  #endregion
 #region Private Methods (FilePicker)
   
   private void DoInitPickerControl()
   {
   }
   
   
   /// <summary>
   /// Builds the grid with a tree column for names plus Size and Type text columns.
   /// NodeContentChanged drives nextGrid1_SelectionChanged, and a double-click closes the
   /// drop-down.
   /// </summary>
   private void InitializeComponent()
   {
     this.nextGrid1 = new WelroNix.NextGrid();
     this.nxReportGridView1 = new WelroNix.nxReportGridView();
     this.nxTreeColumn1 = new WelroNix.nxTreeColumn();
     this.nxTextColumn1 = new WelroNix.nxTextColumn();
     this.nxTextColumn2 = new WelroNix.nxTextColumn();
     this.nextGrid1.View = this.nxReportGridView1;
     this.SuspendLayout();
     this.nextGrid1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
     this.nextGrid1.Location = new Point(0, 1);
     this.nextGrid1.Name = "nextGrid1";
     this.nextGrid1.View = this.nxReportGridView1;
     this.nextGrid1.NodeContentChanged += new nxNodeEventHandler(this.nextGrid1_SelectionChanged);
     this.nxReportGridView1.AllowColumnReorder = false;
     this.nxReportGridView1.Columns.Add(this.nxTreeColumn1);
     this.nxReportGridView1.Columns.Add(this.nxTextColumn1);
	 this.nxReportGridView1.Columns.Add(this.nxTextColumn2);
     this.nxTreeColumn1.Width = 200;
     this.nxTextColumn1.HeaderText = "Size";
     this.nxTextColumn1.Width = 80;
     
     this.nxTextColumn2.HeaderText = "Type";
     this.nxTextColumn2.Width = 100;

     this.nextGrid1.MouseDoubleClick += new MouseEventHandler(nextGrid1_MouseDoubleClick);
     this.Controls.Add(this.nextGrid1);
     this.ResumeLayout(false);
   }
   
   
   /// <summary>
   /// Closing lets the owning picker read Value, the path set by the preceding selection change.
   /// </summary>
   void nextGrid1_MouseDoubleClick(object sender, MouseEventArgs e)
   {
     Close();
   }
   
   /// <summary>
   /// Only leaf rows with a Tag count as a pick. Folder rows carry a placeholder child, so their
   /// Nodes.Count is nonzero and clicking them changes nothing. For a file row the full path goes
   /// to the owner's text and through the Value setter, which refills the list and reselects that
   /// row.
   /// </summary>
   void nextGrid1_SelectionChanged(object sender, nxCellEventArgs e)
   {   
     if(e.row != null && e.row.Nodes.Count == 0 && e.row.Tag != null)
     {
       string path = e.row.Tag.ToString();
       if(ParentControl != null)
         ParentControl.Text = path;
       Value = path;
     }
   }
   
   /// <summary>
   /// Lists baseDirectory using searchPattern and FSearchOption. It adds rows without clearing the
   /// grid, so callers clear it first.
   /// </summary>
   private void Traverse(string dir, int ndx)
   {
       if(baseDirectory == null || searchPattern == null)
           return;

       foreach(string fname in Directory.GetFiles(baseDirectory, searchPattern, FSearchOption))
       {
		   if((new FileInfo(fname)).Length == 0 && this.hideEmpty)
				continue;
				
		   if(!this.showHidden && ((new FileInfo(fname)).Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
				continue;

		   // Names beginning with a dot are skipped whatever showHidden says.
		   if(System.IO.Path.GetFileName(fname)[0] == '.')
				continue;
				
		   // Only the first ';'-separated wildcard is used. For "*.txt;*.log" the parts are "*"
		   // and "txt", so with hideOtherFiles set only files whose extension is exactly ".txt"
		   // are kept; the comparison is case-sensitive. "*.*" or a wildcard without a dot filters
		   // nothing.
		   string[] wcParts = FWildCard.Split(';')[0].Split('.');
		   if(this.hideOtherFiles && wcParts.Length > 1 && wcParts[1] != "*" && ("." + wcParts[1]) != System.IO.Path.GetExtension(fname))
				continue;
				
           // A failure while reading one entry's information or adding its row is swallowed, so
           // that entry is simply left out.
           try 
           {
             SHFILEINFO shfi = new SHFILEINFO(true);
             // With UseFileAttributes the shell describes the name from the passed attributes
             // (here 0) instead of opening the file; only the type name is requested.
             IntPtr o = SHGetFileInfo(fname,
                  0,
                  out shfi,
                  (uint)Marshal.SizeOf(shfi),
                  SHGFI.TypeName | SHGFI.UseFileAttributes);  
             
             // The Tag keeps the full path; Value and the selection handler match rows by it.
             nxRow r = nextGrid1.Rows.Add(new object[] {Path.GetFileName(fname), ToFileSize(new FileInfo(fname).Length), shfi.szTypeName});
           
             r.Tag = fname;
			 r.Cells[1].Value = ToFileSize(new FileInfo(fname).Length);
             
             shfi.hIcon = System.IntPtr.Zero;
           
           } 
           catch 
           {
           }
       }
       
       // Folders are always taken from the top level of baseDirectory, whatever searchOption is,
       // and are not filtered by searchPattern or wildCard.
       foreach(string dname in Directory.GetDirectories(baseDirectory, "*.*"))
       {
           try 
           {
             DirectoryInfo di = new DirectoryInfo(dname);
             
             if(di.Name[0] == '.' && !this.showHidden)
                continue;
                
             SHFILEINFO shfi = new SHFILEINFO(true);
             IntPtr o = SHGetFileInfo(dname,
                  0,
                  out shfi,
                  (uint)Marshal.SizeOf(shfi),
                  SHGFI.TypeName | SHGFI.UseFileAttributes);  
             
             nxRow r = nextGrid1.Nodes.Insert(ndx, new object[] {Path.GetFileName(dname), "", shfi.szTypeName});
			 r.Cells[1].Value = "";
             r.Tag = dname;
             // The empty child gives the folder row a child node, which makes the selection
             // handler ignore it.
             r.Nodes.Add(new nxRow(""));

             shfi.hIcon = System.IntPtr.Zero;
           
           } 
           catch 
           {
           }
       }
   }
   
   #endregion
 #region Public Methods (FilePicker) 
  
  	[Category("WelroNix")]
	[DefaultValue(".")]
    public string baseDirectory 
    {
      get 
      { 
        return FBaseDirectory; 
      }

      // Changing the folder always clears the grid and refills it at once.
      set 
      {
        FBaseDirectory = value;
        nextGrid1.Rows.Clear();
        Traverse(value, 0);
      }

    }

  	[Category("WelroNix")]
	[DefaultValue(SearchOption.TopDirectoryOnly)]
    public SearchOption searchOption 
    {
      get 
      {
        return FSearchOption;
      }
      
      // Stored only; the grid is not refilled until baseDirectory or Value is next set.
      set 
      {
        FSearchOption = value;
      }
    }

  	[Category("WelroNix")]
	[DefaultValue("*")]
    public string searchPattern 
    {
      get 
      { 
        return FSearchPattern; 
      }

      set 
      {
        FSearchPattern = value;
      }

    }

  	[Category("WelroNix")]
    public int SelectedIndex 
    {
       get 
       { 
         NextGrid ng = nextGrid1;
         if(ng.SelectedRows.Count == 0)
           return -1;
         return ng.SelectedRows[0].Index; 
       }

       set 
       { 
		NextGrid ng = nextGrid1;
        ng.SelectedRows.Clear();
        // -1, what the getter gives for none, only clears the selection.
        if (value >= 0)
          ng.Rows[value].Selected = true;
       }
    }

  	[Category("WelroNix")]
	[DefaultValue(true)]
    [Description("Show File Size Column")]
    public bool showSize 
    {
      // The column counts as shown while Columns.Find("Size") returns it. Setting true adds one
      // only when missing, and false removes it only when present, so repeating a setting changes
      // nothing.
      get 
      { 
        return (nextGrid1.Columns.Find("Size") != null);
      }

      set 
      {
        if(value)
        {
          if(nextGrid1.Columns.Find("Size") == null)
              nextGrid1.Columns.Add(new nxTextColumn("Size"));
        } 
        else 
        {
          if(nextGrid1.Columns.Find("Size") != null)
             nextGrid1.Columns.Remove(nextGrid1.Columns.Find("Size"));
        }
      }

    }

  	[Category("WelroNix")]
	[DefaultValue(true)]
    [Description("Show File Type Column")]
    public bool showType 
    {
      // Same add-or-remove rule as showSize, keyed on "Type".
      get 
      { 
        return (nextGrid1.Columns.Find("Type") != null);
      }

      set 
      {
        if(value)
        {
          if(nextGrid1.Columns.Find("Type") == null)
              nextGrid1.Columns.Add(new nxTextColumn("Type"));
        } 
        else 
        {
          if(nextGrid1.Columns.Find("Type") != null)
             nextGrid1.Columns.Remove(nextGrid1.Columns.Find("Type"));
        }
      }

    }

  	[Category("WelroNix")]
	[DefaultValue("")]
    public string Value 
    {
      // Tag of the first selected row as a string, or "" when nothing is selected.
      get 
      {    
        NextGrid ng = nextGrid1;
        if(ng.SelectedRows.Count == 0)
          return "";
        return System.Convert.ToString(ng.SelectedRows[0].Tag);
      }

      set 
      {
        // "." and null both mean a plain refill from baseDirectory.
        if(value == "." || value == null)
        {
          nextGrid1.Rows.Clear();
          Traverse(baseDirectory, 0);
        }
        else 
        {
          // Other values are looked up case-insensitively among the rows already listed. On a
          // match the grid is refilled, and the matching row is selected and scrolled into view. A
          // path not in the list falls back to Value = ".", so a path from another folder ends
          // with the list of baseDirectory.
          bool found = false;
          foreach(nxRow r in nextGrid1.Rows)
          {
            if(String.Compare(r.Tag.ToString(), value, true) == 0)
            {
              nextGrid1.Rows.Clear();
              Traverse(value, 0);
              foreach(nxRow nr in nextGrid1.Rows)
              {
                if(String.Compare(nr.Tag.ToString(), value, true) == 0)
                {
                  nr.Selected = true;
                  nextGrid1.EnsureRowVisible(nr);
                  break;
                }
              }
              found = true;
              break;
            }
          }
          if(!found)
             Value = ".";
        }
      }
    }

  	[Category("WelroNix")]
	[DefaultValue("*.*")]
    public string wildCard 
    {
      get 
      { 
        return FWildCard;
      }

      // Read by Traverse at the next refill; only the part before the first ';' matters.
      set 
      {
        FWildCard = value;
      }
    }
   #endregion
 #region Public Methods (FilePicker) 
   
    /// <summary>
    /// Returns "" for 0 and prefixes "-" for negatives. Otherwise it divides by 1024 with integer
    /// division until the value is below 1024, counting the steps to choose the unit. 1536 takes 1
    /// step and gives "1 KB"; 5,000,000 becomes 4882, then 4, giving "4 MB"; 1023 stays "1023
    /// bytes". Remainders are dropped, not rounded.
    /// </summary>
    public static string ToFileSize(long filesize)
    {
        String[] abbrev = { "bytes", "KB", "MB", "GB", "TB" };
        
        if (filesize == 0)
          return "";

        if (filesize < 0)
            return "-" + ToFileSize(-filesize);


        int i = 0;
        while ((int)(filesize / 1024) > 0)
        {
            filesize = filesize / 1024;
            ++i;
        }

        return (string.Format("{0} {1}", filesize, abbrev[i]));
    }
   
  #endregion
 }
}
