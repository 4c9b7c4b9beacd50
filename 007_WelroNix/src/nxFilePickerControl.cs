/*
 * Fills and drives the grid shown inside the file drop-down. Construction builds the grid, sets
 * defaults and wires the double-click, quick-find and selection handlers; the owner constructor
 * then attaches the control to its host. Traverse inserts one row per file-system entry below a
 * given row, in two passes over a directory. It asks the shell for icons and type names and caches
 * that data per extension in a dictionary shared by every instance. Selecting a row sets
 * SelectedIndex and a path in Value and raises OnHighlightChanged, and the host reads these back
 * when the drop-down closes.
 */
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System;
using System.Collections.Generic;
using WelroNix.NorsaLia;
using System.Runtime.InteropServices;

namespace WelroNix
{
    [ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxFilePicker.bmp")]
	[ToolboxItem(true)]
	public class nxFilePickerControl : nxBasePickerControl, IContainerControl, InxFilePickerProperties, InxBasePickerproperties
	{
		/// <summary>
		/// Buffer sizes for the two fixed-length strings in SHFILEINFO; the marshaller needs them
		/// as constants to lay the strings out inline.
		/// </summary>
		const int MAX_PATH = 260;
		const int MAX_TYPE = 80;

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
			OverlayIndex = 0x000000040,     // Get the index of the overlay.
		}

		/// <summary>
		/// Mirrors the shell's SHFILEINFO record; sequential layout and CharSet.Auto on both this
		/// struct and SHGetFileInfo keep the string buffers and the function variant in step.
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
			/// Sets every field to an empty value; the parameter only gives the struct a callable
			/// constructor and is never read.
			/// </summary>
			internal SHFILEINFO(bool dummy = true)
			{
				hIcon = IntPtr.Zero;
				iIcon = 0;
				dwAttributes = 0;
				szDisplayName = "";
				szTypeName = "";
			}
		};
		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
		internal static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, out SHFILEINFO psfi, uint cbFileInfo, SHGFI uFlags);

		[DllImport("User32.dll")]
		public static extern int DestroyIcon(IntPtr hIcon);

		#region File Types

		/// <summary>
		/// Static, so all pickers share it; keyed by Path.GetExtension, so every file with the same
		/// extension reuses the first icon and type name fetched.
		/// </summary>
		static Dictionary<string, SHFILEINFO> cacheInfo = new Dictionary<string, SHFILEINFO>();
        #endregion

        private NextGrid nextGrid1;
        private nxReportGridView nxReportGridView1;
        private nxTextColumn nxTextColumn1;
        private nxTextColumn nxTextColumn2;
        private nxTreeColumn nxTreeColumn1;
        #region Construction
        public nxFilePickerControl()
		{
			InitializeComponent();
			Value = ".";
			baseDirectory = Directory.GetCurrentDirectory();
			searchPattern = "*";
			wildCard="*.*";
			DoInitPickerControl();
		}

		/// <summary>
		/// Chains to the parameterless constructor so the grid is built and wired before the
		/// control is attached to its owner, brought to the front and refreshed.
		/// </summary>
		public nxFilePickerControl(Control Owner, Control[] ExtraControls)
			: this()
		{
			DoInitBaseControl(Owner, ExtraControls);
			BringToFront();
			Refresh();
		}
		#endregion

		#region Fields
		private string directoryName;
		private SearchOption searchMode;
		private string pattern;
		private string filter;
		#endregion

		#region Properties
		[Category("WelroNix"), DefaultValue(".")]
		public string baseDirectory { get; set; }

		[Category("WelroNix"), DefaultValue(System.IO.SearchOption.TopDirectoryOnly)]
		public SearchOption searchOption { get; set; }

		[Category("WelroNix"), DefaultValue("*")]
		public string searchPattern { get; set; }

		[Category("WelroNix")]
		public int SelectedIndex { get; set; }

		[Category("WelroNix"), Description("Show File Size Column"), DefaultValue(true)]
		public bool showSize { get; set; }

		[Category("WelroNix"), Description("Show File Type Column"), DefaultValue(true)]
		public bool showType { get; set; }

		[Category("WelroNix"), DefaultValue("")]
		public string Value { get; set; }

        [Category("WelroNix"), DefaultValue("*.*")]
        public string wildCard { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Scales by powers of 1024 with strict comparisons and one decimal: 1,572,864 bytes is
        /// above 1,048,576 and gives "1.5 MB", 500 bytes gives "0.5 KB", and exactly 1,073,741,824
        /// bytes stays in the MB branch as "1024.0 MB". Anything up to one megabyte, zero included,
        /// is shown in KB.
        /// </summary>
        public static string ToFileSize(long filesize)
		{
			if (filesize > 1024 * 1024 * 1024 * (long)1024)
			{
				return String.Format("{0:F1} TB", (double)filesize / 1024 / 1024 / 1024 / 1024);
			}
			else if (filesize > 1024 * 1024 * 1024)
			{
				return String.Format("{0:F1} GB", (double)filesize / 1024 / 1024 / 1024);
			}
			else if (filesize > 1024 * 1024)
			{
				return String.Format("{0:F1} MB", (double)filesize / 1024 / 1024);
			}
			else
			{
				return String.Format("{0:F1} KB", (double)filesize / 1024);
			}
		}

		private void DoInitPickerControl()
		{
			nextGrid1.BeginUpdate();
			nextGrid1.CellMouseDoubleClick += new CellMouseEventHandler(nextGrid1_MouseDoubleClick);
			// Keeps a row when its first-column name, without extension, starts with the typed
			// text minus its first character, using the entry's IgnoreCase setting; a name equal
			// to ".." is kept regardless.
			nextGrid1.FindParams.FindFilter += new FindFilterEvent((sender, input, entry) =>
			{
				string name = Path.GetFileNameWithoutExtension(entry.RowValues[0].ToString());
				return (name == "..") || name.StartsWith(input.Text.Remove(0,1), entry.IgnoreCase, null);
			});
			nextGrid1.FindParams.FindPrompt = "Quick Find : ";
			nextGrid1.SelectionChanged += new nxCellEventHandler(nextGrid1_SelectionChanged);
			// Scales the design size by the factors PickerForm.monitorScale returns for each axis,
			// width and height separately.
			Size = new Size(Convert.ToInt32(Width * PickerForm.monitorScale(false)), Convert.ToInt32(PickerHeight * PickerForm.monitorScale(true)));
			nextGrid1.ResumeUpdate();
		}

        private void InitializeComponent()
        {
            this.nextGrid1 = new WelroNix.NextGrid();
            this.nxTextColumn1 = new WelroNix.nxTextColumn();
            this.nxTextColumn2 = new WelroNix.nxTextColumn();
            this.nxReportGridView1 = new WelroNix.nxReportGridView();
            this.nxTreeColumn1 = new WelroNix.nxTreeColumn();
            this.SuspendLayout();
            // 
            // nextGrid1
            // 
            this.nextGrid1.BackColor = System.Drawing.Color.White;
            this.nextGrid1.Columns.AddRange(new WelroNix.nxColumn[] {
            this.nxTextColumn1,
            this.nxTextColumn2});
            this.nextGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nextGrid1.EmptyTextColor = System.Drawing.Color.Gray;
            this.nextGrid1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nextGrid1.ForeColor = System.Drawing.Color.Black;
            this.nextGrid1.FullRowSelection = true;
            this.nextGrid1.GridLinePen = System.Drawing.Color.LightGray;
            this.nextGrid1.GridLinePosition = null;
            this.nextGrid1.IntegralHeight = false;
            this.nextGrid1.Location = new System.Drawing.Point(0, 0);
            this.nextGrid1.Margin = new System.Windows.Forms.Padding(2);
            this.nextGrid1.MaxLockedRows = 0;
            this.nextGrid1.MaxPinnedRows = 0;
            this.nextGrid1.MinRowHeight = 18;
            this.nextGrid1.Name = "nextGrid1";
            this.nextGrid1.SelectionLineColor = System.Drawing.Color.Black;
            this.nextGrid1.SelectionType = WelroNix.nxSelectionMode.ExtendedSelection;
            this.nextGrid1.ShowColumns = false;
            this.nextGrid1.ShowExpandButtons = true;
            this.nextGrid1.ShowFindControl = false;
            this.nextGrid1.ShowLockedRowGridLine = false;
            this.nextGrid1.ShowLockedRowLine = false;
            this.nextGrid1.ShowLockedRows = true;
            this.nextGrid1.ShowPinnedRowGridLine = false;
            this.nextGrid1.ShowPinnedRowLine = false;
            this.nextGrid1.ShowPinnedRows = true;
            this.nextGrid1.ShowRowGridLine = true;
            this.nextGrid1.ShowRowLines = false;
            this.nextGrid1.Size = new System.Drawing.Size(200, 100);
            this.nextGrid1.TabIndex = 0;
            this.nextGrid1.TriggerFinderOnCharPress = false;
            this.nextGrid1.ViewStyle = this.nxReportGridView1;
            // 
            // nxTextColumn1
            // 
            this.nxTextColumn1.CellBorderColor = System.Drawing.Color.LightGray;
            this.nxTextColumn1.CellForeColor = System.Drawing.Color.Empty;
            this.nxTextColumn1.ColumnAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.nxTextColumn1.HeaderSubText = null;
            this.nxTextColumn1.HeaderText = "Name";
            this.nxTextColumn1.Width = 100;
            // 
            // nxTextColumn2
            // 
            this.nxTextColumn2.CellBorderColor = System.Drawing.Color.LightGray;
            this.nxTextColumn2.CellForeColor = System.Drawing.Color.Empty;
            this.nxTextColumn2.ColumnAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.nxTextColumn2.HeaderSubText = null;
            this.nxTextColumn2.HeaderText = "Type";
            // 
            // nxReportGridView1
            // 
            this.nxReportGridView1.AlternateRowColors = new System.Drawing.Color[] {
        System.Drawing.Color.LightGray};
            this.nxReportGridView1.BorderColor = System.Drawing.Color.Black;
            this.nxReportGridView1.BorderSize = new System.Windows.Forms.Padding(2);
            this.nxReportGridView1.FlareColor = System.Drawing.Color.White;
            this.nxReportGridView1.HeaderColor = System.Drawing.Color.Black;
            this.nxReportGridView1.HeaderForeColor = System.Drawing.Color.White;
            this.nxReportGridView1.HighlightSelectedRows = false;
            this.nxReportGridView1.IntegralHighlighting = true;
            this.nxReportGridView1.ModalPopup.BackBrush = System.Drawing.SystemBrushes.ButtonHighlight;
            this.nxReportGridView1.ModalPopup.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.nxReportGridView1.ModalPopup.DefaultButtonLayout.FooterImage = null;
            this.nxReportGridView1.ModalPopup.DefaultButtonLayout.FooterImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.nxReportGridView1.ModalPopup.DefaultButtonLayout.FooterImageHeight = 0;
            this.nxReportGridView1.ModalPopup.DefaultButtonLayout.FooterImageWidth = 0;
            this.nxReportGridView1.ModalPopup.DefaultButtonLayout.FooterSizingType = WelroNix.nxButtonSizingMode.ImageSize;
            this.nxReportGridView1.ModalPopup.DefaultButtonLayout.ForeColor = System.Drawing.Color.Empty;
            this.nxReportGridView1.ModalPopup.DefaultButtonLayout.HeaderImage = null;
            this.nxReportGridView1.ModalPopup.DefaultButtonLayout.HeaderImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.nxReportGridView1.ModalPopup.DefaultButtonLayout.HeaderImageHeight = 0;
            this.nxReportGridView1.ModalPopup.DefaultButtonLayout.HeaderImageWidth = 0;
            this.nxReportGridView1.ModalPopup.DefaultButtonLayout.HeaderSizingType = WelroNix.nxButtonSizingMode.ImageSize;
            this.nxReportGridView1.ModalPopup.DefaultScrollBarLayout.BackBrush = System.Drawing.SystemBrushes.Control;
            this.nxReportGridView1.ModalPopup.DefaultScrollBarLayout.BackColor = System.Drawing.SystemColors.Control;
            this.nxReportGridView1.ModalPopup.DefaultScrollBarLayout.Caption = null;
            this.nxReportGridView1.ModalPopup.DefaultScrollBarLayout.Font = null;
            this.nxReportGridView1.ModalPopup.ImageBorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.nxReportGridView1.ModalPopup.StatusButtons.FooterImage = null;
            this.nxReportGridView1.ModalPopup.StatusButtons.FooterImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.nxReportGridView1.ModalPopup.StatusButtons.FooterImageHeight = 0;
            this.nxReportGridView1.ModalPopup.StatusButtons.FooterImageWidth = 0;
            this.nxReportGridView1.ModalPopup.StatusButtons.FooterSizingType = WelroNix.nxButtonSizingMode.ImageSize;
            this.nxReportGridView1.ModalPopup.StatusButtons.ForeColor = System.Drawing.Color.Empty;
            this.nxReportGridView1.ModalPopup.StatusButtons.HeaderImage = null;
            this.nxReportGridView1.ModalPopup.StatusButtons.HeaderImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.nxReportGridView1.ModalPopup.StatusButtons.HeaderImageHeight = 0;
            this.nxReportGridView1.ModalPopup.StatusButtons.HeaderImageWidth = 0;
            this.nxReportGridView1.ModalPopup.StatusButtons.HeaderSizingType = WelroNix.nxButtonSizingMode.ImageSize;
            this.nxReportGridView1.RowColor = System.Drawing.Color.Empty;
            this.nxReportGridView1.RowColorScheme = WelroNix.nxRowColorScheme.Blank;
            this.nxReportGridView1.RowHeight = 18;
            this.nxReportGridView1.RowSelectColor = System.Drawing.Color.DodgerBlue;
            this.nxReportGridView1.SelectedRowColor = System.Drawing.Color.Yellow;
            this.nxReportGridView1.ShowBackgroundImage = false;
            this.nxReportGridView1.ShowGridLines = true;
            this.nxReportGridView1.ShowHeader = true;
            this.nxReportGridView1.ShowNewRowMarker = false;
            this.nxReportGridView1.ShowRowSelect = true;
            this.nxReportGridView1.ShowRowShadow = false;
            this.nxReportGridView1.ShowSorting = true;
            // 
            // nxTreeColumn1
            // 
            this.nxTreeColumn1.CellBorderColor = System.Drawing.Color.LightGray;
            this.nxTreeColumn1.CellForeColor = System.Drawing.Color.Empty;
            this.nxTreeColumn1.ColumnAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.nxTreeColumn1.HeaderSubText = null;
            this.nxTreeColumn1.HeaderText = "Name";
            this.nxTreeColumn1.Width = 100;
            // 
            // nxFilePickerControl
            // 
            this.Controls.Add(this.nextGrid1);
            this.Name = "nxFilePickerControl";
            this.Size = new System.Drawing.Size(200, 100);
            this.ResumeLayout(false);

        }
		#endregion

		#region Event Handling Methods

		private void nextGrid1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Only the left button counts: the selection is recomputed first so Value is current,
			// then OnEnter(null) is raised.
			if (e.Button == MouseButtons.Left)
			{
				nextGrid1_SelectionChanged(sender, null);
				OnEnter(null);
			}
		}
		private void nextGrid1_SelectionChanged(object sender, nxCellEventArgs e)
		{
			// Reads the grid's active row rather than the event arguments, which lets the
			// double-click handler call this with null.
			nxValueRow row1 = nextGrid1.Rows[nextGrid1.CurrentActiveRowIndex] as nxValueRow;
			if (row1 != null)
			{
				SelectedIndex = row1.RowIndex;
				Value = Path.Combine(baseDirectory, row1.RowValues[0].ToString());
				OnHighlightChanged(this, EventArgs.Empty);
			}
		}
		/// <summary>
		/// Inserts the entries of dir as rows directly after row ndx, or for ".." removes the row
		/// after ndx; ndx advances with each insert so entries keep their listing order.
		/// </summary>
		private void Traverse(string dir, int ndx)
		{
			// The Size column is only touched when sizes are shown, and is hidden for the ".."
			// case.
			if (showSize)
			{
				foreach (nxColumn cp in nextGrid1.Columns)
				{
					if (cp.HeaderText == "Size")
					{
						if (dir == "..")
							cp.Visible = false;
						else
							cp.Visible = true;
					}
				}
			}
			string currentDir = null;
			if (dir == "..")
			{
				// ".." removes the single row following ndx. From the top row (ndx 0) it then
				// lists the parent of baseDirectory from row 0, and does nothing more at a root,
				// where GetParent returns null.
				nextGrid1.Rows.RemoveAt(ndx + 1);
				if (ndx == 0)
				{
					DirectoryInfo dii = Directory.GetParent(baseDirectory);
					if (dii != null)
					{
						currentDir = Directory.GetParent(baseDirectory).FullName;
						Traverse(currentDir, 0);
					}
				}
			}
			else
			{
				// attr holds the directory's own attributes. The first pass below only adds rows
				// when attr has no bit but Directory, and it takes entries whose attributes are a
				// subset of attr. For example, a file marked Archive gives Directory|Archive,
				// which differs from attr, so it is left to the second pass.
				FileAttributes attr = File.GetAttributes(dir);
				foreach (string name in Directory.GetFileSystemEntries(dir, searchPattern))
				{
					FileAttributes attr1 = File.GetAttributes(name);
					if (((attr & FileAttributes.Directory) == attr) && (attr == (attr | attr1)))
					{
						SHFILEINFO shinfo = new SHFILEINFO();
						if (File.Exists(name))
						{
							try
							{
								// A missing extension makes the indexer throw; the empty catch
								// leaves shinfo zeroed, so the shell is asked below and the result
								// is stored.
								shinfo = cacheInfo[Path.GetExtension(name)];
							}
							catch { }
							if (shinfo.hIcon == IntPtr.Zero)
							{
								// UseFileAttributes lets the shell answer from the extension
								// without opening the file; folders are looked up by path each
								// time and never cached.
								SHGetFileInfo(name, 0, out shinfo, (uint)Marshal.SizeOf(shinfo), SHGFI.Icon | SHGFI.TypeName | SHGFI.UseFileAttributes);
								cacheInfo[Path.GetExtension(name)] = shinfo;
							}
						}
						else
							SHGetFileInfo(name, 0, out shinfo, (uint)Marshal.SizeOf(shinfo), SHGFI.Icon);
						if (showSize)
						{
							if (File.Exists(name))
							{
								FileInfo fi = new FileInfo(Path.Combine(dir, name));
								// With sizes shown, a file row holds the name, size text and
								// last-access time, while folder rows carry the icon with the
								// name, an empty size and DateTime(0).
								nextGrid1.Rows.Insert(++ndx, new nxTreeRow(new object[] { Path.GetFileName(name), ToFileSize(fi.Length), fi.LastAccessTime }));
							}
							else
								nextGrid1.Rows.Insert(++ndx, new nxTreeRow(new object[] { new nxLabelDisplay(new nxIconDisplay(new nxMultiImage(Icon.FromHandle(shinfo.hIcon)), WelroNix.NorsaLia.ContentAlignment.Left, WelroNix.NorsaLia.ContentAlignment.Right), Path.GetFileName(name)), "", new DateTime(0) }));
						}
						else
						{
							if (File.Exists(name))
							{
								if (showType)
									nextGrid1.Rows.Insert(++ndx, new nxTreeRow(new object[] { Path.GetFileName(name), shinfo.szTypeName }));
								else
									nextGrid1.Rows.Insert(++ndx, new nxTreeRow(Path.GetFileName(name)));
							}
							else
								nextGrid1.Rows.Insert(++ndx, new nxTreeRow(new object[] { new nxLabelDisplay(new nxIconDisplay(new nxMultiImage(Icon.FromHandle(shinfo.hIcon)), WelroNix.NorsaLia.ContentAlignment.Left, WelroNix.NorsaLia.ContentAlignment.Right), Path.GetFileName(name)) }));
						}
					}
				}
				// Second pass over the directory, this time using searchOption, for entries whose
				// attributes carry bits beyond attr.
				foreach (string name in Directory.GetFileSystemEntries(dir, searchPattern, searchOption))
				{
					FileAttributes attr1 = File.GetAttributes(name);
					if (((attr & FileAttributes.Directory) == attr) && (attr != (attr | attr1)))
					{
						bool exists = false;
						// An entry counts as present when any row's first-column text ends with
						// its path as returned by GetFileSystemEntries; present entries are not
						// added.
						for (int i = 0; i < nextGrid1.Rows.Count; i++)
						{
							nxValueRow row1 = nextGrid1.Rows[i] as nxValueRow;
							if (row1 != null)
							{
								if (row1.RowValues[0].ToString().EndsWith(name))
									exists = true;
							}
						}
						if (!exists)
						{
							SHFILEINFO shinfo = new SHFILEINFO();
							if (File.Exists(name))
							{
								try
								{
									shinfo = cacheInfo[Path.GetExtension(name)];
								}
								catch { }
								if (shinfo.hIcon == IntPtr.Zero)
								{
									SHGetFileInfo(name, 0, out shinfo, (uint)Marshal.SizeOf(shinfo), SHGFI.Icon | SHGFI.TypeName | SHGFI.UseFileAttributes);
									cacheInfo[Path.GetExtension(name)] = shinfo;
								}
							}
							else
								SHGetFileInfo(name, 0, out shinfo, (uint)Marshal.SizeOf(shinfo), SHGFI.Icon);
							if (showSize)
							{
								if (File.Exists(name))
								{
									FileInfo fi = new FileInfo(Path.Combine(dir, name));
									// In this pass file rows get an empty string in the third
									// column instead of the access time, and folder rows show the
									// full path rather than just the name.
									nextGrid1.Rows.Insert(++ndx, new nxTreeRow(new object[] { Path.GetFileName(name), ToFileSize(fi.Length), "" }));
								}
								else
									nextGrid1.Rows.Insert(++ndx, new nxTreeRow(new object[] { new nxLabelDisplay(new nxIconDisplay(new nxMultiImage(Icon.FromHandle(shinfo.hIcon)), WelroNix.NorsaLia.ContentAlignment.Left, WelroNix.NorsaLia.ContentAlignment.Right), name), "", new DateTime(0) }));
							}
							else
							{
								if (File.Exists(name))
								{
									if (showType)
										nextGrid1.Rows.Insert(++ndx, new nxTreeRow(new object[] { Path.GetFileName(name), shinfo.szTypeName }));
									else
										nextGrid1.Rows.Insert(++ndx, new nxTreeRow(new object[] { Path.GetFileName(name) }));
								}
								else
									nextGrid1.Rows.Insert(++ndx, new nxTreeRow(new object[] { new nxLabelDisplay(new nxIconDisplay(new nxMultiImage(Icon.FromHandle(shinfo.hIcon)), WelroNix.NorsaLia.ContentAlignment.Left, WelroNix.NorsaLia.ContentAlignment.Right), Path.GetFileName(name)) }));
							}
						}
					}
				}
			}
		}
		#endregion



	}
}
