/*
 * Evaluates spreadsheet-style cell references in formula text against a NextGrid and gives an
 * nxFormulaParser aggregate functions over them; it also defines a button text box and a dropdown
 * string picker. nxGridBridge is static, and Init must store the parser and grid first. After
 * that, PrepareForEvaluation rewrites formula text, ParseCellsReferences turns range text into
 * zero-based points, and Cell, Sum, Avg, Std and Count read grid values through nxSheetMethods.
 * Cell and the aggregates leave codes in shared static fields, and the parser's error handler
 * compares against these to pick a message before raising OnEvaluationError. nxStringsPicker keeps
 * the chosen value and builds an nxStringsPickerControl popup that shares its Items list, passing
 * the selected index to the popup when it is created, on arrow keys and when it closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WelroNix;

namespace WelroNix
{
	/// <summary>
	/// nxGridBridge glue class, used by the WelroNix components
	/// to provide spreadsheet calculations on nxSheet and NextGrid components, 
	/// intended for internal use only.
	/// </summary>
	public static class nxGridBridge
	{

	
		/// <summary>
		/// Matches a rectangular range written as rTcL:rBcR with one-based row and column numbers,
		/// such as r2c3:r5c4; either letter may be upper or lower case, and the match may sit
		/// anywhere in the text.
		/// </summary>
		static System.Text.RegularExpressions.Regex fCellRangePattern = 
			new System.Text.RegularExpressions.Regex(@"[rR](?<Top>\d+)[cC](?<Left>\d+)\:[rR](?<Bottom>\d+)[cC](?<Right>\d+)");

		/// <summary>
		/// Built from the fCellMethodReference property, so it matches Cell(X,Y) calls with X the
		/// column and Y the row.
		/// </summary>
		static System.Text.RegularExpressions.Regex fCellMethodReferencePattern = 
			new System.Text.RegularExpressions.Regex(fCellMethodReference);

		/// <summary>
		/// These fields hold the codes that the error handler compares with the parser's error
		/// number. Cell writes fixed values into some of them, and Avg, Std and Count reset and
		/// step others on each call, so their meaning depends on which of those ran last.
		/// </summary>
		static int errAvgCount;
		static int errCellCount;
		static int errColIndex;
		static int errInvalidCell;
		static int errInvalidValue;
		static int errNoValue;
		static int errNullValue;
		static int errRowIndex;
		static int errStdCount;
		/// <summary>
		/// Both are set only by Init; every member that reads the grid or evaluates through the
		/// parser fails while they are still null.
		/// </summary>
		static NextGrid nextgrid;
		static nxFormulaParser parser;
		static System.Text.RegularExpressions.Regex SingleCellPattern = 
			new System.Text.RegularExpressions.Regex(@"[rR](?<Row>\d+)[cC](?<Col>\d+)");
		/// <summary>
		/// Backing delegate for the public OnEvaluationError event; when it is null the handler
		/// below clears the parser's LastError for recognised codes instead of reporting them.
		/// </summary>
		static nxFormulaParser.nxEvaluationError fEvaluationError;

		/// <summary>
		/// True when the point lies inside the grid, with X as the zero-based column and Y as the
		/// zero-based row.
		/// </summary>
		static bool CheckPoint(Point p)
		{
			return p.Y >= 0 && p.Y < RowCount && p.X >= 0 && p.X < ColCount;
		}

		static bool CheckPoint(int x, int y)
		{
			return y >= 0 && y < RowCount && x >= 0 && x < ColCount;
		}

		/// <summary>
		/// Averages the in-grid cells of the range and skips the rest, counting each skipped point
		/// in errAvgCount. With a two-column grid, "r1c1:r1c3" yields points (0,0), (1,0) and
		/// (2,0), so (2,0) is skipped and the result is the mean of two cells with errAvgCount 1.
		/// It returns 0 when no point is valid.
		/// </summary>
		public static double Avg(string celrefs)
		{
			errAvgCount = 0;
			double num1 = 0;
			int num2 = 0;
			foreach (Point p in ParseCellsReferences(celrefs))
				if (CheckPoint(p))
				{
					num2++;
					num1 += Cell(p.X, p.Y);
				}
				else
					errAvgCount++;
			if (num2 > 0)
				return num1/num2;
			else
				return 0;
		}

		/// <summary>
		/// Checks the incoming code against the err fields in a fixed order, and the first equal
		/// field chooses the message. Matched cases pass parser.LastError as the code to
		/// subscribers, not the incoming number. Unmatched codes go to subscribers unchanged with
		/// the parser's own message, and are dropped when nobody subscribes.
		/// </summary>
		static void parser_OnEvaluationError(object sender, string formula, int error, string errormsg, object errcontext)
		{
			if (error == errAvgCount)
			{
				if (fEvaluationError != null)
					fEvaluationError(sender, formula, parser.LastError, "Attempt to calculate Avg from cells range with no valid cells.", errcontext);
				else
					parser.LastError = 0;
			}
			else
				if (error == errCellCount)
				{
					if (fEvaluationError != null)
						fEvaluationError(sender, formula, parser.LastError, "Attempt to count cells in range with all wrong cells addresses.", errcontext);
					else
						parser.LastError = 0;
				}
				else
					if (error == errColIndex)
					{
						if (fEvaluationError != null)
							fEvaluationError(sender, formula, parser.LastError, "Attempt to get value from a cell with wrong column index.", errcontext);
						else
							parser.LastError = 0;
					}
					else
						if (error == errInvalidCell)
						{
							if (fEvaluationError != null)
								fEvaluationError(sender, formula, parser.LastError, "Attempt to get value from unknown cell.", errcontext);
							else
								parser.LastError = 0;
						}
						else
							if (error == errInvalidValue)
							{
								if (fEvaluationError != null)
									fEvaluationError(sender, formula, parser.LastError, "Attempt to calculate Std from invalid cells range.", errcontext);
								else
									parser.LastError = 0;
							}
							else
								if (error == errNoValue)
								{
									if (fEvaluationError != null)
										fEvaluationError(sender, formula, parser.LastError, "Attempt to get value from non numerical cell.", errcontext);
									else
										parser.LastError = 0;
								}
								else
									if (error == errNullValue)
									{
										if (fEvaluationError != null)
											fEvaluationError(sender, formula, parser.LastError, "Attempt to get value from empty cell.", errcontext);
										else
											parser.LastError = 0;
									}
									else
										if (error == errRowIndex)
										{
											if (fEvaluationError != null)
												fEvaluationError(sender, formula, parser.LastError, "Attempt to get value from a cell with wrong row index.", errcontext);
											else
												parser.LastError = 0;
										}
										else
											if (error == errStdCount)
											{
												if (fEvaluationError != null)
													fEvaluationError(sender, formula, parser.LastError, "Attempt to calculate Std from cells range with no valid cells.", errcontext);
												else
													parser.LastError = 0;
											}
											else
												if (fEvaluationError != null)
													fEvaluationError(sender, formula, error, errormsg, errcontext);
		}

		/// <summary>
		/// Custom accessors route subscriptions into the static fEvaluationError delegate, so
		/// handlers stay attached across Init calls until removed.
		/// </summary>
		public static event nxFormulaParser.nxEvaluationError OnEvaluationError
		{
			add { fEvaluationError += value; }
			remove { fEvaluationError -= value; }
		}

		/// <summary>
		/// Computes the sample standard deviation around Avg over the same points, dividing the
		/// squared deviations by the valid count minus one. For cells 2 and 4 the mean is 3, the
		/// squared deviations sum to 2, and the result is the square root of 2, about 1.414.
		/// errStdCount starts at -10 and rises by one for each out-of-grid point.
		/// </summary>
		public static double Std(string celrefs)
		{
			double num = 0;
			double avrg = Avg(celrefs);
			int num2 = 0;
			errStdCount = -10;
			foreach (Point p in ParseCellsReferences(celrefs))
				if (CheckPoint(p))
				{
					double e = Cell(p.X, p.Y);
					num += (e - avrg)*(e - avrg);
					num2++;
				}
				else
					errStdCount++;
			if (num2 > 0)
				return Math.Sqrt(num/(num2 - 1));
			else
				return 0;
		}

		/// <summary>
		/// Adds only the in-grid cells; out-of-grid points are ignored without touching any error
		/// field.
		/// </summary>
		public static double Sum(string celrefs)
		{
			double num = 0;
			foreach (Point p in ParseCellsReferences(celrefs))
				if (CheckPoint(p))
					num += Cell(p.X, p.Y);
			return num;
		}

		/// <summary>
		/// Prepares formula text in three ordered steps: remove double quotes, replace each
		/// Cell(X,Y) with that cell's value, then wrap each remaining range in quotes so the parser
		/// receives it as a string argument for Sum, Avg and the others. For example,
		/// "Sum(r1c1:r2c2)" becomes Sum("r1c1:r2c2"). Stripping quotes first keeps earlier quoting
		/// from doubling up.
		/// </summary>
		public static string PrepareForEvaluation(string value)
		{
			value = value.Replace("\"", "");
			value = fCellMethodReferencePattern.Replace(value, RegexCellMatchEvaluator);
			return fCellRangePattern.Replace(value, RegexCellRangeEnquoteMatchEvaluator);
		}

		/// <summary>
		/// The pattern's numbers are one-based, so Cell(2,3) reads zero-based column 1, row 2 and
		/// is replaced by that value as text.
		/// </summary>
		internal static string RegexCellMatchEvaluator(Match match)
		{
			int intRow = Convert.ToInt32(match.Groups["Y"].Value);
			int intCol = Convert.ToInt32(match.Groups["X"].Value);
			return Convert.ToString(Cell(intCol - 1, intRow - 1));
		}

		internal static string RegexCellRangeEnquoteMatchEvaluator(Match match)
		{
			return "\"" + match.Value + "\"";
		}

		internal static string RegexRemovalMatchEvaluator(Match match)
		{
			return match.Groups["Content"].Value;
		}

		/// <summary>
		/// Recalculates only the cells in view, starting at the grid's scroll offset. With a height
		/// of 200 and a row height of 20, ten rows are processed. Nothing happens when the default
		/// column width or row height is not positive, which also keeps the divisions below away
		/// from zero.
		/// </summary>
		public static void RecalcSheet()
		{
			double num2 = nextgrid.DefaultColWidth;
			float num3 = nextgrid.DefaultRowHeight;
			if (num2 > 0 && num3 > 0)
			{
				Point offsetXY = nextgrid.OffsetXY;
				// OffsetXY is a cell index: the cells that fit in the grid's size follow it, and one
				// column more, as the first may be scrolled partly out of view.
				int num4 = offsetXY.Y + (int) Math.Floor(nextgrid.Height/num3);
				int num5 = offsetXY.X + (int) Math.Floor(nextgrid.Width/num2) + 1;
				for (int i = offsetXY.Y; i < num4; i++)
				{
					for (int j = offsetXY.X; j < num5; j++)
						nxSheetMethods.RecalcValue(nextgrid, j, i, parser);
				}
			}
		}

		private static Dictionary<nxSheetCellType, List<Point>> RecalcCellTypes()
		{
			Dictionary<nxSheetCellType, List<Point>> list1 = new Dictionary<nxSheetCellType, List<Point>>();
			int num7 = RowCount - 1;
			for (int num1 = 0; num1 <= num7; num1++)
			{
				int num8 = ColCount - 1;
				for (int num2 = 0; num2 <= num8; num2++)
				{
					nxSheetCellType sheetType = nxSheetMethods.GetSheetType(nextgrid, Cell(num2, num1));
					if (!list1.ContainsKey(sheetType))
						list1.Add(sheetType, new List<Point>());
					List<Point> sheets = list1[sheetType];
					sheets.Add(new Point(num2, num1));
					list1[sheetType] = sheets;
				}
			}
			return list1;
		}

		/// <summary>
		/// Returns zero-based points with X as the column, or an empty list when the text holds
		/// neither a range nor a Cell reference. Only the first range match is used. Points are not
		/// all checked against the grid here, so callers filter them with CheckPoint.
		/// </summary>
		public static List<Point> ParseCellsReferences(string references)
		{
			List<Point> plist = new List<Point>();
			System.Text.RegularExpressions.Match match = fCellRangePattern.Match(references);
			if (match.Success)
			{
				// Each one-based number is reduced by one; r1c1 becomes row 0, column 0.
				int top = Convert.ToInt32(match.Groups["Top"].Value) - 1;
				int bottom = Convert.ToInt32(match.Groups["Bottom"].Value) - 1;
				int left = Convert.ToInt32(match.Groups["Left"].Value) - 1;
				int right = Convert.ToInt32(match.Groups["Right"].Value) - 1;
				int num9 = top;
				int num10;
				// When the bottom row lies past the grid, the loop end is set to RowCount, so the
				// points produced can reach one row beyond the last valid index.
				if (bottom < RowCount)
				{
					num9 = top;
					num10 = bottom;
				}
				else
				{
					num10 = RowCount;
				}
				for (int i = num9; i <= num10; i++)
				{
					int num11 = left;
					int num12;
					// The same limit applies to columns: past the grid, the end becomes ColCount.
					if (right < ColCount)
					{
						num11 = left;
						num12 = right;
					}
					else
					{
						num12 = ColCount;
					}
					for (int j = num11; j <= num12; j++)
						plist.Add(new Point(System.Convert.ToInt32(j), System.Convert.ToInt32(i)));
				}
			}
			else
			{
				// When the text is a Cell(X,Y) call, it is evaluated through the parser wrapped in
				// braces. If the resulting text holds a range, that range is expanded recursively
				// and only points inside the grid are kept.
				if (fCellMethodReferencePattern.IsMatch(references))
				{
					object formula = Convert.ToString(parser["{" + Convert.ToString(references) + "}"]);
					if (formula != null)
					{
						match = fCellRangePattern.Match(Convert.ToString(formula));
						if (match.Success)
						{
							foreach (Point p in ParseCellsReferences(match.Value))
							{
								bool flag;
								if (p.Y < 0 || p.Y >= RowCount)
									flag = false;
								else
									flag = p.X >= 0 && p.X < ColCount;
								if (flag)
									plist.Add(p);
							}
						}
					}
				}
			}
			return plist;
		}

		/// <summary>
		/// Accepts the general grid interface but works only when the object is a NextGrid, then
		/// hands off to the NextGrid overload.
		/// </summary>
		public static void Init(nxFormulaParser fp, InxGridControl ng)
		{
			if (fp == null)
				throw new Exception("nxFormulaParser parameter cannot be null.");
			if (ng == null)
				throw new Exception("InxGridControl parameter cannot be null.");
			NextGrid grid = ng as NextGrid;
			if (grid == null)
				throw new Exception("Bridge requires NextGrid compoment to work.");
			Init(fp, grid);
		}

		/// <summary>
		/// This must run before any other member is used, because RowCount, ColCount and Cell read
		/// the stored grid. Calling it again with the same parser leaves one error handler on it.
		/// </summary>
		public static void Init(nxFormulaParser fp, NextGrid ng)
		{
			if (fp == null)
				throw new Exception("nxFormulaParser parameter cannot be null.");
			if (ng == null)
				throw new Exception("NextGrid parameter cannot be null.");
			parser = fp;
			nextgrid = ng;
			parser.OnEvaluationError -= parser_OnEvaluationError;
			parser.OnEvaluationError += parser_OnEvaluationError;
		}

		public static double Cell(double X, double Y)
		{
			int gridC = System.Convert.ToInt32(X);
			int gridR = System.Convert.ToInt32(Y);
			if (gridC >= 0 && gridC < ColCount && (gridR >= 0 && gridR < RowCount))
			{
				if (nxSheetMethods.IsNull(nextgrid, System.Convert.ToInt32(X), System.Convert.ToInt32(Y)))
				{
					errNullValue = 5;
					return 0;
				}
				else
				{
					object val = nxSheetMethods.ValueInSheet(nextgrid, System.Convert.ToInt32(X), System.Convert.ToInt32(Y));
					try
					{
						return Convert.ToDouble(val);
					}
					catch
					{
						errNoValue = 3;
						return 0;
					}
				}
			}
			else
			{
				// The row is checked before the column, so a cell past both ends records only the
				// row code.
				if (gridR >= RowCount)
				{
					errRowIndex = 1;
					return 0;
				}
				else
				{
					if (gridC >= ColCount)
					{
						errColIndex = 2;
						return 0;
					}
				}
				errInvalidCell = 4;
				return 0;
			}
		}

		public static double Count(string celrefs)
		{
			errCellCount = -20;
			double num1 = 0;
			foreach (Point p in ParseCellsReferences(celrefs))
				if (CheckPoint(p))
					num1++;
				else
					errCellCount--;
			return num1;
		}

		public static int RowCount
		{
			get { return nextgrid.RowCount; }
		}

		public static int ColCount
		{
			get { return nextgrid.ColCount; }
		}

		/// <summary>
		/// Digits only, with optional whitespace after the comma; X is the column and Y the row, as
		/// RegexCellMatchEvaluator reads them.
		/// </summary>
		private static string fCellMethodReference
		{
			get { return @"Cell\((?<X>\d+),\s*(?<Y>\d+)\)"; }
		}
	}



	/// <summary>
	/// nxButtonTextBox component.
	/// TextBox extension with customizable button attached to right edge of control control.
	/// </summary>
	[ToolboxBitmap(typeof(nxButtonTextBox), "Resources.Icons.nxButtonTextBox.bmp")]
	[System.ComponentModel.ToolboxItem(true)]
	public class nxButtonTextBox : nxUserButtonTextBox
	{
		/// <summary>
		/// Text that the box shows when AutoText is set or when its button is clicked; while it is
		/// empty, the button leaves Text alone.
		/// </summary>
		string _AutoText = "";


		/// <summary>
		/// Initializes a new instance of nxButtonTextBox.
		/// </summary>
		public nxButtonTextBox()
			: base()
		{
			RealignButton();
		}

		/// <summary>
		/// Selected string.
		/// </summary>
		public string AutoText
		{
			get
			{
				return _AutoText;
			}
			// Storing happens for any value, but Text is replaced only by a non-empty one, so
			// assigning "" keeps whatever the box currently shows.
			set
			{
				if (value != _AutoText)
					_AutoText = value;
				if (value.Length > 0)
					this.Text = _AutoText;
			}
		}

		/// <summary>
		/// The base class calls this to create its side button, so every nxButtonTextBox gets an
		/// nxPushSideButton.
		/// </summary>
		protected override InxSideButton CreateButton()
		{
			return new nxPushSideButton();
		}

		/// <summary>
		/// Runs the base click handling first, then puts AutoText back into the box when it has
		/// any.
		/// </summary>
		protected override void OnButtonClick(object sender, EventArgs e)
		{
			base.OnButtonClick(sender, e);
			if (_AutoText.Length > 0)
				this.Text = _AutoText;
		}
	}

	/// <summary>
	/// nxPushSideButton class, extends nxUserSideButton
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	public class nxPushSideButton : nxUserSideButton
	{
		const int DFCS_ADJUSTRECT = 0x2000;   // Bounding rectangle is adjusted to exclude the surrounding edge of the push button. 
		const int DFCS_BUTTONPUSH = 0x0010;   // Standard push button. 
		const int DFCS_INACTIVE = 0x0100; // Button is inactive (grayed). 
		const int DFCS_PUSHED = 0x0200;   // Button is pushed. 

		const int DFC_BUTTON = 4; // Command button. 

		/// <summary>
		/// Initializes a new instance of nxPushSideButton.
		/// </summary>
		public nxPushSideButton()
			: base()
		{
			// Matches the painted face: a 20-pixel area plus one pixel for its left border line.
			this.Width = 21;
		}

		/// <summary>
		/// Fills a 20-pixel face against the right edge and draws a border on its left, top and
		/// bottom. It then centres a single glyph from the Wingdings 3 font, black when enabled and
		/// gray when disabled.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.FillRectangle(Brushes.WhiteSmoke, nxCommon.Combine(this.Bounds.Width - 20, 1, 20, this.Bounds.Height - 3));
			Pen p0 = new Pen(Color.FromArgb(199, 202, 184));
			e.Graphics.DrawLine(p0, this.Bounds.Width - 21, 1, this.Bounds.Width - 21, this.Bounds.Height - 2);
			e.Graphics.DrawLine(p0, this.Bounds.Width - 21, 1, this.Bounds.Width - 2, 1);
			e.Graphics.DrawLine(p0, this.Bounds.Width - 21, this.Bounds.Height - 2, this.Bounds.Width - 2, this.Bounds.Height - 2);
			nxCommon.DrawCentered(e.Graphics, new string((char) 6, 1), new Font("Wingdings 3", 8, FontStyle.Regular), this.Enabled ? Brushes.Black : Brushes.Gray, new Point(this.Bounds.Width - 11, this.Bounds.Height/2));
		}
	}

	/// <summary>
	/// nxStringsPickerControl class, extends nxBasePickerControl and implements InxScrollControl, InxStringsPickerProperties, InxBasePickerProperties
	/// internal use only.
	/// </summary>
	[System.ComponentModel.ToolboxItem(true)]
	public class nxStringsPickerControl : nxBasePickerControl, InxScrollControl, InxStringsPickerProperties, InxBasePickerproperties
	{
		/// <summary>
		/// The vertical bar created in the constructor; its Position is the index of the first
		/// visible row and drives painting, hit testing and RefreshItem.
		/// </summary>
		InxScrollBar FScrollBar;
		int FDropDownCount;
		int FItemHeight;
		/// <summary>
		/// Both indexes use -1 for no row.
		/// </summary>
		int FHoverIndex = -1;
		List<object> FItems = new List<object>();
		int FSelectedIndex = -1;

		/// <summary>
		/// Initializes a new instance of nxStringsPickerControl.
		/// </summary>
		public nxStringsPickerControl()
			: base()
		{
			InitializeComponent();
			this.BackColor = SystemColors.Window;
			this.MinimumSize = new Size(0, 0);
			ItemHeight = 13;
			DropDownCount = 8;
			FScrollBar = new nxScrollBar(this);
			FScrollBar.Orientation = nxScrollBarOrientation.Vertical;
			// The rows follow the bar: a new position repaints them.
			((nxScrollBar) FScrollBar).PositionChanged += delegate { Invalidate(); };
		}


		/// <summary>
		/// Initializes a new instance of nxStringsPickerControl.
		/// Creator is base class for nxComboBoxControl and nxDropdownStringControl.
		/// </summary>
		public nxStringsPickerControl(Control Owner, Control[] ExtraControls)
			: this()
		{
			DoInitBaseControl(Owner, ExtraControls);
			this.BringToFront();
			this.Refresh();
		}

		/// <summary>
		/// Items to display in dropdown
		/// </summary>
		[Category("WelroNix")]
		[Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof (System.Drawing.Design.UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public List<object> Items
		{
			get { return FItems; }
			set { FItems = value; }
		}

		/// <summary>
		/// Height of one dropdown item (in pixeles)
		/// </summary>
		[Category("WelroNix")]
		[DefaultValue(13)]
		public int ItemHeight
		{
			get { return FItemHeight; }
			set { FItemHeight = value; }
		}

		/// <summary>
		/// Count of items to be shown in dropdown.
		/// </summary>
		[Category("WelroNix")]
		[DefaultValue(8)]
		public int DropDownCount
		{
			get { return FDropDownCount; }
			set { FDropDownCount = value; }
		}

		/// <summary>
		/// Number of items in dropdown.
		/// </summary>
		protected int Count
		{
			get { return Items.Count; }
		}

		/// <summary>
		/// Index of selected row.
		/// </summary>
		[Category("WelroNix")]
		[RefreshProperties(RefreshProperties.All)]
		public int SelectedIndex
		{
			get
			{
				// The stored index can outlive items removed from the shared list, so an index at
				// or past Count reads as -1.
				if (FSelectedIndex < Count)
					return FSelectedIndex;
				else
					return -1;
			}
			set
			{
				// Any index outside the items, including -1, clears the selection.
				if (ItemExist(value))
					FSelectedIndex = value;
				else
					FSelectedIndex = -1;
			}
		}

		/// <summary>
		/// Selected value.
		/// </summary>
		[Category("WelroNix")]
		[RefreshProperties(RefreshProperties.All)]
		public object Value
		{
			get
			{
				if (ItemExist(FSelectedIndex))
					return Items[FSelectedIndex];
				else
					return null;
			}
			set
			{
				// Selects the first item equal to the value, or none (-1) when the value is
				// missing from the list.
				FSelectedIndex = Items.IndexOf(value);
			}
		}

		protected int HoverIndex
		{
			get { return FHoverIndex; }
			// Repaints only the row losing the hover and the row gaining it; RefreshItem ignores
			// -1.
			set
			{
				if (value != FHoverIndex)
				{
					int fOldIndex = FHoverIndex;
					FHoverIndex = value;
					RefreshItem(fOldIndex);
					RefreshItem(FHoverIndex);
				}
			}
		}

		protected object this[int index]
		{
			get { return Items[index]; }
		}

		/// <summary>
		/// Sizes the popup as wide as the widest item text plus the borders and two pixels, and
		/// tall enough for DropDownCount rows. Outside XP one extra pixel is added at the top.
		/// </summary>
		protected Size BestSize
		{
			get
			{
				int intInitY = BorderOffset.Top;
				int intX = 0;
				if (!IsWinXP)
					intInitY = intInitY + 1;
				int num4 = Count - 1;
				for (int i = 0; i <= num4; i++)
				{
					string s = Convert.ToString(Items[i]);
					Size size = nxTextMeasurer.MeasureText(s, this.Font);
					if (size.Width > intX)
						intX = size.Width;
				}
				return new Size(intX + BorderOffset.Horizontal + 2, intInitY + BorderOffset.Bottom + ItemHeight * DropDownCount);
			}
		}

		protected override System.Windows.Forms.CreateParams CreateParams
		{
			get
			{
				// Adds the drop-shadow window class style so the popup casts a shadow.
				const int CS_DROPSHADOW = 0x00020000;
				CreateParams cp = base.CreateParams;
				cp.ClassStyle |= (CS_DROPSHADOW);
				return cp;
			}
		}

		/// <summary>
		/// Returns how far a span sticks out of the client width: the negative start when it begins
		/// left of 0, the overshoot when it ends past the right edge, otherwise 0.
		/// </summary>
		public int GetHorzScrollOffset(int FromPos, int ToPos)
		{
			Size S = ClientRectangle.Size;
			if (FromPos < 0)
				return FromPos;
			else
				if (ToPos > S.Width)
					return ToPos - S.Width;
			return 0;
		}

		public int GetVertScrollOffset(int delta)
		{
			return delta;
		}

		public void ScrollContent(nxScrollBarOrientation Orientation, int DeltaX, int DeltaY)
		{
			Invalidate();
		}

		protected bool ItemExist(int index)
		{
			return ((index >= 0) && (index < Items.Count));
		}

		protected override void OnBeforePopup()
		{
			// Measures every item with TextRenderer to find the widest text, and repaints the
			// selected row while it is at it.
			int intInitY = BorderOffset.Top;
			int intX = 0;
			if (!IsWinXP)
				intInitY = intInitY + 1;
			int num6 = Count - 1;
			for (int i = 0; i <= num6; i++)
			{
				int AIndex = i;
				string s = Convert.ToString(Items[i]);
				Size S = TextRenderer.MeasureText(s, this.Font);
				if ((S.Width > intX))
					intX = S.Width;
				if (AIndex == FSelectedIndex)
					RefreshItem(AIndex);
			}
			// A popup that already has a width is made at least as wide as its owning picker.
			if (this.Width > 0)
				this.Width = Math.Max(intX + BorderOffset.Horizontal + 2, (OwningPicker as Control).Width);
			else
				this.Width = (intX + BorderOffset.Horizontal + 2);
			this.Height = (intInitY + BorderOffset.Bottom + ItemHeight * DropDownCount);
			// The bar stands inside the right border and shows when there are more items than
			// rows; it scrolls a page of DropDownCount rows over them all, and the list opens with
			// the selection near its middle.
			FScrollBar.SetValues(Count - 1, DropDownCount);
			((Control) FScrollBar).SetBounds(ClientSize.Width - BorderOffset.Right - SystemInformation.VerticalScrollBarWidth, BorderOffset.Top, SystemInformation.VerticalScrollBarWidth, ClientSize.Height - BorderOffset.Vertical);
			((Control) FScrollBar).Visible = Count > DropDownCount;
			// Places the selection about half a page down. With selection 10 and eight rows, the
			// first visible row is 6.
			FScrollBar.Position = FSelectedIndex < 0 ? 0 : FSelectedIndex - DropDownCount / 2;
		}

		/// <summary>
		/// Finds the row under the pointer from its offset below the top border plus the scroll
		/// position. With a top border of 1, rows of 13 and position 4, Y = 30 gives floor(29/13) +
		/// 4 = 6. Points above the list clamp to the first item, and points at or past the last
		/// item clear the hover.
		/// </summary>
		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			int AIndex = Convert.ToInt32(Math.Floor((e.Y - BorderOffset.Top) / (double) ItemHeight)) + FScrollBar.Position;
			if (AIndex < 0)
				AIndex = 0;
			if (AIndex > Count)
				AIndex = Count;
			if (AIndex == Count)
				AIndex = -1;
			if (AIndex <= -1)
				HoverIndex = -1;
			else
				HoverIndex = AIndex;
		}


		/// <summary>
		/// Uses the same row calculation as OnMouseMove. A release on an item selects it; any
		/// release closes the popup with OK and then passes the selected Value up to the base
		/// picker.
		/// </summary>
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			int AIndex = Convert.ToInt32(Math.Floor((e.Y - BorderOffset.Top) / (double) ItemHeight)) + FScrollBar.Position;
			if (AIndex < 0)
				AIndex = 0;
			if (AIndex > Count)
				AIndex = Count;
			if (AIndex == Count)
				AIndex = -1;
			if (AIndex > -1)
				FSelectedIndex = AIndex;
			this.DialogResult = DialogResult.OK; this.DoClose();
			base.Value = this.Value;
		}


		/// <summary>
		/// With three lines per notch, a delta of -120 moves the position down by 3.
		/// </summary>
		protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
		{
			// Each notch (a delta of 120) moves the rows by the system's wheel scroll lines.
			FScrollBar.Position = FScrollBar.Position - (e.Delta / 120 * SystemInformation.MouseWheelScrollLines);
		}

		/// <summary>
		/// Paints rows from the scroll position down and stops at the last item or at the first row
		/// that would cross the bottom border, so no partial row is drawn.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.Clear(this.BackColor);
			e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, IsWinXP ? this.Bounds.Combine(0, 0, 1, 1) : this.Bounds.Combine(0, 0, 0, 0));
			int AIndex = FScrollBar.Position;
			bool igCtl = false;
			while (!igCtl)
			{
				Rectangle R = new Rectangle(ClientRectangle.Left, ClientRectangle.Top + ((AIndex - FScrollBar.Position) * ItemHeight) + BorderOffset.Top, ClientRectangle.Width - BorderOffset.Horizontal, ItemHeight);
				if (AIndex < Count && R.Bottom <= ClientRectangle.Bottom - BorderOffset.Bottom)
				{
					PaintItem(e, R, Convert.ToString(this.Items[AIndex]), AIndex == FSelectedIndex);
					AIndex++;
				}
				else
					igCtl = true;
			}
		}


		/// <summary>
		/// A selected row uses the system highlight colours; text is left-aligned, vertically
		/// centred and ends in an ellipsis when too long.
		/// </summary>
		protected void PaintItem(System.Windows.Forms.PaintEventArgs e, Rectangle rc, string s, bool selected)
		{
			if (selected)
			{
				e.Graphics.FillRectangle(SystemBrushes.Highlight, rc);
				TextRenderer.DrawText(e.Graphics, s, this.Font, rc, SystemColors.HighlightText, TextFormatFlags.EndEllipsis | TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
			}
			else
			{
				e.Graphics.FillRectangle(SystemBrushes.Window, rc);
				TextRenderer.DrawText(e.Graphics, s, this.Font, rc, SystemColors.WindowText, TextFormatFlags.EndEllipsis | TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
			}
		}


		/// <summary>
		/// Invalidates only that row's rectangle, and only when the index is an item the bar
		/// reports as in view.
		/// </summary>
		protected void RefreshItem(int index)
		{
			if (ItemExist(index) && FScrollBar.ItemIsInView(index))
			{
				Rectangle R = new Rectangle(ClientRectangle.Left, ClientRectangle.Top + ((index - FScrollBar.Position) * ItemHeight) + BorderOffset.Top, ClientRectangle.Width - BorderOffset.Horizontal, ItemHeight);
				this.Invalidate(R);
			}
		}

		/// <summary>
		/// Focus gain and loss repaint the selected row after base handling.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message msg)
		{
			base.WndProc(ref msg);
			switch (msg.Msg)
			{
				case (int) WinAPI.WM_MOUSEACTIVATE:
					{
						break;
					}

				case (int) WinAPI.WM_SETFOCUS:
					{
						RefreshItem(FSelectedIndex);
						break;
					}

				case (int) WinAPI.WM_KILLFOCUS:
					{
						RefreshItem(FSelectedIndex);
						break;
					}
			}
		}


		void InitializeComponent()
		{
			// 
			// nxStringsPickerControl
			// 
			this.Name = "nxStringsPickerControl";
			this.ResumeLayout(false);
		}
	}

	/// <summary>
	/// nxStringsPicker component, extends base class nxBasePicker and implements interface InxStringsPickerProperties and InxBasePickerProperties
	/// nxBasePicker - extends nxButtonTextBox component and allows to display arbitrary information in a dropdown.
	/// nxStringsPicker - implements nxBasePicker to display a collection  of strings in dropdown.
	/// </summary>
	[System.ComponentModel.ToolboxItem(true)]
	public class nxStringsPicker : nxBasePicker, InxStringsPickerProperties, InxBasePickerproperties
	{
		/// <summary>
		/// Backs Value; SelectedIndex is always derived from it, not stored.
		/// </summary>
		object FValue;

		/// <summary>
		/// Initializes a new instance of nxStringsPicker.
		/// </summary>
		public nxStringsPicker()
			: base()
		{
			// Value is assigned before the other defaults, so Text starts empty.
			Value = string.Empty;
			DropDownCount = 8;
			ItemHeight = 13;
			SelectedIndex = -1;
		}

		/// <summary>
		/// Items to display in nxStringsPicker dropdown.
		/// </summary>
		[Category("WelroNix")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof (System.Drawing.Design.UITypeEditor))]
		public List<object> Items { get; set; } = new List<object>();

		/// <summary>
		/// Count of items to be shown in dropdown.
		/// </summary>
		[Category("WelroNix")]
		[DefaultValue(8)]
		public int DropDownCount { get; set; }

		/// <summary>
		/// Height of one dropdown item (in pixeles)
		/// </summary>
		[Category("WelroNix")]
		[DefaultValue(13)]
		public int ItemHeight { get; set; }

		/// <summary>
		/// Index of selected row.
		/// </summary>
		[Category("WelroNix")]
		[RefreshProperties(RefreshProperties.All)]
		[DefaultValue(-1)]
		public int SelectedIndex
		{
			// The index is recomputed from Value, so duplicates resolve to the first match. With
			// Items {"a","b","a"} and Value "a", the result is 0 even when the third row was
			// picked, and a value missing from Items gives -1.
			get { return Items.IndexOf(Value); }
			// Set from code, the item is the Value: the box shows it and the list selects it.
			set { Value = value > -1 && value < Items.Count ? Items[value] : null; }
		}

		/// <summary>
		/// Selected value.
		/// </summary>
		[Category("WelroNix")]
		[RefreshProperties(RefreshProperties.All)]
		[Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof (System.Drawing.Design.UITypeEditor))]
		public object Value
		{
			get { return FValue; }
			// The box shows the value and the list selects it.
			set
			{
				FValue = value;
				Text = Convert.ToString(value);
				(PickerControl as InxStringsPickerProperties).SelectedIndex = SelectedIndex;
			}
		}

		protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
		{
			InxStringsPickerProperties list = PickerControl as InxStringsPickerProperties;
			// With the list open, Up and Down in the box move its selection, which Return then
			// picks; Escape puts the picker's own back.
			if (DroppedDown && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down))
			{
				// Steps by one and clamps to the item range. With five items, Down at index 4
				// stays at 4, and with no items the result is -1.
				list.SelectedIndex = Math.Min(Items.Count - 1, Math.Max(0, list.SelectedIndex + (e.KeyCode == Keys.Down ? 1 : -1)));
				DropDownControl.Invalidate();
			}
			if (DroppedDown && e.KeyCode == Keys.Escape)
				list.SelectedIndex = SelectedIndex;
			base.OnPreviewKeyDown(e);
		}

		/// <summary>
		/// Saves the index before the base close runs, then takes the list's selection, or resets
		/// the text when nothing is selected. Value and Text are then derived again from
		/// SelectedIndex.
		/// </summary>
		protected override void DropDownControl_Close(object sender, EventArgs e)
		{
			int oldIndex = SelectedIndex;
			base.DropDownControl_Close(sender, e);
			if ((PickerControl as InxStringsPickerProperties).SelectedIndex > -1)
				SelectedIndex = (PickerControl as InxStringsPickerProperties).SelectedIndex;
			else
				this.ResetText();
			Value = SelectedIndex > -1 ? Items[SelectedIndex] : null;
			if (SelectedIndex < 0)
				this.Text = "";
			else
				this.Text = Items[SelectedIndex].ToString();
			// A pick of another item raises ValueChanged.
			if (SelectedIndex != oldIndex)
				DoValueChanged();
			// When the text is drawn in GrayText, the colour returns to ControlText and the Text
			// data binding writes the shown text to its source.
			if (this.ForeColor == SystemColors.GrayText)
			{
				this.ForeColor = SystemColors.ControlText;
				(this.DataBindings["Text"] as Binding).WriteValue();
			}
		}

		public override void Refresh()
		{
			base.Refresh();
		}

		/// <summary>
		/// The popup receives the same Items list object, so items added to either are seen by
		/// both; the font and current selection are copied.
		/// </summary>
		protected override InxPickerControl CreatePickerControl()
		{
			nxStringsPickerControl fC = new nxStringsPickerControl(this, null);
			fC.Items = this.Items;
			fC.Font = this.Font;
			fC.SelectedIndex = SelectedIndex;
			return fC;
		}

		/// <summary>
		/// Keeps the dropdown at least as wide as the box itself.
		/// </summary>
		protected override void BeforeDrop()
		{
			this.DropDownControl.Width = Math.Max(this.DropDownControl.Width, this.Width);
		}
	}

	/// <summary>
	/// nxComboBox component.
	/// </summary>
	[ToolboxBitmap(typeof(nxComboBox), "Resources.Icons.nxComboBox.bmp")]
	public class nxComboBox : nxStringsPicker
	{
		/// <summary>
		/// Initializes a new instance of nxComboBox.
		/// </summary>
		public nxComboBox()
			: base()
		{
		}
	}
}
