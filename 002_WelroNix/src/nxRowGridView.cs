/*
 * Lays out and drives a row grid: a header band, an optional indicator strip on the left, an
 * optional insert row, the cells, and an optional footer, all cut out of the base body and data
 * rectangles. The geometry properties feed one another (BodyRectangle and DataRectangle give
 * HeaderRectangle, which gives CellsRectangle), and the hit tests, scrolling and painting all read
 * them. The mouse handlers share state through fields. A header press records FMouseDownLocation
 * and PressedHeader, and a move past half the system drag size then starts the column drag box. A
 * press on a size grip sets ResizingColumn, which the move and up handlers route to
 * OnColumnResizing and OnColumnResized. Rows that ShowRow hides take no height in any row walk,
 * and FirstRowInPage maps the vertical scroll position through RowAtOffset.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WelroNix.NorsaLia;

namespace WelroNix
{
	public partial class nxRowGridView : nxGridView
	{
		/// <summary>
		/// Set while a column drag box exists. Arrow keys do nothing while it is set, and Escape
		/// cancels it. OnDragBoxDrop disposes it and sets it back to null.
		/// </summary>
		protected nxColumnDragBox FColumnDragBox = null;
		protected nxDragArrow FDownDragArrow = null;
		protected Point FMovingPoint;
		/// <summary>
		/// Backing field of PressedHeader. OnHeaderMouseDown sets it to the column under the press,
		/// and a drop clears it.
		/// </summary>
		protected InxColumn FDownColumn;
		protected nxDragArrow FUpDragArrow = null;
		protected nxUserColumn fHoverColumn;
		/// <summary>
		/// (-1, -1) means no header press is pending. OnMouseMove starts a drag only while X is not
		/// -1, and both the start of a drag and every mouse up reset it.
		/// </summary>
		protected Point FMouseDownLocation;
		/// <summary>
		/// Where the size grip was pressed. The resize amount is the pointer's X minus this X.
		/// </summary>
		private Point FResizingLocation;
		protected int fFirstRowInPage = 0;
		/// <summary>
		/// OnPaint reads this row's height for the indicator corner fill. Reset sets it and
		/// fFirstRowInPage back to 0.
		/// </summary>
		protected int fFirstVisibleRow = 0;
		/// <summary>
		/// The count of leftmost columns that stay in place when the grid scrolls sideways. Header,
		/// footer, cell painting and the hit tests all switch to scrolled positions at the column
		/// whose Index equals this value.
		/// </summary>
		protected int FFixedCols = 0;
		protected const int DefaultFooterHeight = 18;
		protected const int DefaultHeaderHeight = 18;
		protected const int FilterButtonWidth = 17;
		protected const int FooterDividerHeight = 4;
		protected int fHeaderHeight = DefaultHeaderHeight;
		/// <summary>
		/// Created by the constructor. Reset disposes it and leaves it null.
		/// </summary>
		protected nxGridRow FInsertRow = null;
		protected bool fShowFooter = false;
		protected bool fShowHeader = true;
		protected bool fShowIndicator = false;
		protected bool fShowInsertRow = false;
		protected const int szIndicatorWidth = 12;
		protected const int szInsertRowHeight = 16;
		protected const int szInsertRowSplitter = 6;
		/// <summary>
		/// Created on first use by ShowFilterPopup and then reused for every column.
		/// </summary>
		private nxFilterDropControl FFilterPopup = null;
		private int FFooterHeight = DefaultFooterHeight;
		/// <summary>
		/// Painted in the Hot state by OnPaintHeader.
		/// </summary>
		private InxColumn FHotHeaderButton = null;
		private int fIndicatorWidth = szIndicatorWidth;
		private int fInsertRowHeight = szInsertRowHeight;
		/// <summary>
		/// The filter button under the current press. While it is set, OnMouseMove does not start a
		/// column drag. Header painting shows it as Pressed.
		/// </summary>
		private InxColumn FPressedHeaderButton = null;
		/// <summary>
		/// OnMouseMove sends every move to OnColumnResizing while this field is non-null.
		/// </summary>
		private InxColumn FResizingColumn = null;
		private InxColumn FResizingReadyColumn = null;
		/// <summary>
		/// With Line, a 2-pixel preview follows the pointer and the width is applied on release.
		/// With Update, OnColumnResized keeps the current width and calls DoAfterResizeColumn when
		/// that width is not zero.
		/// </summary>
		private nxResizingStyle FResizingStyle = nxResizingStyle.Line;

		#region Constructors

		/// <summary>
		/// Builds the insert row and the two drop arrows (only the first is given the Down kind)
		/// and marks that no press is pending. It then passes each listed property name to
		/// nxDefaultValues.UpdateDefaultValue.
		/// </summary>
		public nxRowGridView()
		{
			FInsertRow = new nxGridRow();
			FDownDragArrow = new nxDragArrow();
			FDownDragArrow.Kind = nxArrowKind.Down;
			FUpDragArrow = new nxDragArrow();
			FMouseDownLocation = new Point(-1, -1);
			nxDefaultValues.UpdateDefaultValue(this, "ShowFooter");
			nxDefaultValues.UpdateDefaultValue(this, "ShowIndicator");
			nxDefaultValues.UpdateDefaultValue(this, "ShowInsertRow");
			nxDefaultValues.UpdateDefaultValue(this, "ShowHeader");
			nxDefaultValues.UpdateDefaultValue(this, "HeaderHeight");
			nxDefaultValues.UpdateDefaultValue(this, "FixedCols");
		}

		#endregion

		#region Properties

		[Browsable(false)]
		public override Rectangle BodyRectangle
		{
			get
			{
                // Start from the base body area and shrink it for each optional band. The
                // indicator takes IndicatorWidth off the left, the insert row takes
                // InsertRowHeight off the top, and the horizontal scroll bar and footer take their
                // height off the bottom (the base area already leaves out the vertical scroll bar).
                Rectangle rc = base.BodyRectangle;
                // Indicator
                if (ShowIndicator)
                {
                    // Example: a base body of (0, 0, 300, 200) with indicator 12, insert row 16, a
                    // 17-pixel scroll bar and footer 18 becomes (12, 16, 288, 149).
                    rc.X = rc.X + IndicatorWidth;
                    rc.Width = rc.Width - IndicatorWidth;
                }
                if (ShowInsertRow)
                {
                    rc.Y = rc.Y + InsertRowHeight;
                    rc.Height = rc.Height - InsertRowHeight;
                }
				if (HorzScrollBar.Visible)
					rc.Height = rc.Height - HorzScrollBar.Height;
				if (ShowFooter)
					rc.Height = rc.Height - FooterHeight;
				return rc;
			}
		}

		public override Rectangle CellsRectangle
		{
			get
			{
				// With the header shown, the cells start at the header's bottom, which is
				// DataRectangle.Top. Either way they run down to BodyRectangle.Bottom, above the
				// footer and the horizontal scroll bar.
				Rectangle rect;
                if (ShowHeader)
				    rect = new Rectangle(DataRectangle.Left, HeaderRectangle.Bottom, DataRectangle.Width, BodyRectangle.Bottom - HeaderRectangle.Bottom);
                else
                    rect = new Rectangle(DataRectangle.Left, BodyRectangle.Top, DataRectangle.Width, BodyRectangle.Height);
				return rect;
			}
		}

		[Browsable(false)]
		public override Rectangle DataRectangle
		{
			get
			{
				Rectangle rc = base.DataRectangle;
				// The data lies below the header and the insert row, and right of the indicator.
				int bands = (ShowHeader ? HeaderHeight : 0) + (ShowInsertRow ? InsertRowHeight : 0);
				rc.Y = rc.Y + bands;
				rc.Height = rc.Height - bands;
				if (ShowIndicator)
				{
					rc.X = rc.X + IndicatorWidth;
					rc.Width = rc.Width - IndicatorWidth;
				}
				return rc;
			}
		}

		[Browsable(false)]
		public override int FirstRowInPage
		{
			// Converts the scroll position to a row with RowAtOffset, so the result follows the
			// scroll bar and not a stored field.
			get { return RowAtOffset(VertScrollBar.Position); }
		}

		[DefaultValue(0)]
		public int FixedCols
		{
			get { return FFixedCols; }
			set
			{
				// A value from 0 to the column count is taken.
				if ((value < 0) || (value > Columns.Count))
                    throw new ArgumentOutOfRangeException("FixedCols");
                // Only a real change repaints.
                if (FFixedCols != value)
                {
                    FFixedCols = value;
                    Invalidate();
                }
			}
		}

        [DefaultValue(DefaultFooterHeight)]
        public int FooterHeight
        {
            get { return FFooterHeight; }
            set
            {
                if (FFooterHeight != value)
                {
                    FFooterHeight = value;
                    Invalidate();
                }
            }
        }

        [DefaultValue(DefaultHeaderHeight)]
        public int HeaderHeight
        {
            get { return fHeaderHeight; }
            set 
            {
                if (fHeaderHeight != value)
                {
                    fHeaderHeight = value;
                    Invalidate();
                }
            }
        }

        [Browsable(false)]
        public virtual Rectangle HeaderRectangle
        {
            get 
            { 
                // From body top down to data top. If the base body and data rectangles share their
                // top, this band is HeaderHeight tall and sits below the insert row. With
                // ShowHeader false it has zero height, so Contains fails and no header hit test
                // succeeds.
                return Rectangle.FromLTRB(DataRectangle.Left, BodyRectangle.Top, DataRectangle.Right, DataRectangle.Top); 
            }
        }

		[Browsable(false)]
		public override Rectangle HorzClippingRectangle
		{
			// The base data area, before the header, insert row and indicator are taken out.
			get { return base.DataRectangle; }
		}

		[Browsable(false)]
		public Rectangle IndicatorRectangle
		{
			get
			{
				// Left IndicatorWidth pixels of the base data area. It runs the full height,
				// header and insert row bands included, in the strip DataRectangle leaves out when
				// the indicator is shown.
				Rectangle rc = base.DataRectangle;
				rc.Width = IndicatorWidth;
				return rc;
			}
		}

		[DefaultValue(szIndicatorWidth)]
		public int IndicatorWidth
		{
			get { return fIndicatorWidth; }
			set
			{
                if (fIndicatorWidth != value)
                {
                    fIndicatorWidth = value;
                    Invalidate();
                }
			}
		}

		[DefaultValue(szInsertRowHeight)]
		public int InsertRowHeight
		{
			get { return fInsertRowHeight; }
			set
			{
                if (fInsertRowHeight != value)
                {
                    fInsertRowHeight = value;
                    Invalidate();
                }
			}
		}

		[Browsable(false)]
		public Rectangle InsertRowRectangle
		{
			get
			{
				// The band just above BodyRectangle, which ShowInsertRow has already moved down by
				// this height. It is computed even when the insert row is hidden, so the mouse
				// handlers test ShowInsertRow first.
				Rectangle rc = BodyRectangle;
				rc.Y = rc.Y - InsertRowHeight;
				rc.Height = InsertRowHeight;
				return rc;
			}
		}

		[Browsable(false)]
		public override int LastRowInPage
		{
			get
			{
                int bottom = CellsRectangle.Top, s = FirstRowInPage;
				// Example: the cell area runs from 20 to 100 and every row is 20 high. Row bottoms
				// fall at 40, 60, 80 and 100, and the next one at 120 passes 102, so the result is
				// the fourth row counted.
				for (int i = FirstRowInPage; i < Count; i++)
				{
					if (!ShowRow(i))
						continue;
					bottom = bottom + GetItemHeight(i);
					if (bottom > CellsRectangle.Bottom + 2)
						break;
					s = i;
				}
				// s holds the last row that fits. If FirstRowInPage >= Count, or not even the
				// first row fits, it is FirstRowInPage.
				return s;
			}
		}

		[Browsable(false)]
		public override int LastRowInView
		{
			get
			{
                Rectangle rc = CellsRectangle;
				// The rows are added from the top of the cell area down.
				rc.Height = 0;
				// Unlike LastRowInPage, this stops at the first shown row whose bottom reaches the
				// cell bottom and then steps one row further unless that row is the last one. With
				// 20-pixel rows in an 80-pixel area it returns the fifth row. If the walk runs
				// past the end, the result is pulled back to Count - 1, or to 0 when Count is 0.
				int result = FirstRowInPage;
				while (result < Count)
				{
					if (ShowRow(result))
					{
						rc.Offset(0, GetItemHeight(result));
						if (rc.Bottom >= CellsRectangle.Bottom)
						{
							if (result < Count - 1)
								result++;
							break;
						}
					}
					result++;
				}
				if (result == Count)
					if (result > 0)
						result--;
				return result;
			}
		}

		[DefaultValue(nxResizingStyle.Line)]
		public nxResizingStyle ResizingStyle
		{
			get { return FResizingStyle; }
			set { FResizingStyle = value; }
		}

		public override int RowsHeight
		{
			get
			{
				// This sums the heights of the rows shown, as RowAtOffset counts them.
				int result = 0;
				for (int i = 0; i < Count; i++)
					if (ShowRow(i))
						result = result + GetItemHeight(i);
				return result;
			}
		}

		[DefaultValue(false)]
		public virtual bool ShowFooter
		{
			get { return fShowFooter; }
			set
			{
				if (fShowFooter != value)
				{
					fShowFooter = value;
					Invalidate();
				}
			}
		}

		[DefaultValue(true)]
		public virtual bool ShowHeader
		{
			get { return fShowHeader; }
			set
			{
				if (fShowHeader != value)
				{
					fShowHeader = value;
					Invalidate();
				}
			}
		}

		[DefaultValue(false)]
		public virtual bool ShowIndicator
		{
			get { return fShowIndicator; }
			set
			{
				if (fShowIndicator != value)
				{
					fShowIndicator = value;
					Invalidate();
				}
			}
		}

		[DefaultValue(false)]
		public virtual bool ShowInsertRow
		{
			get { return fShowInsertRow; }
			set
			{
				if (fShowInsertRow != value)
				{
					fShowInsertRow = value;
					Invalidate();
				}
			}
		}

		[Browsable(false)]
		public override Rectangle VertClippingRectangle
		{
			get { return CellsRectangle; }
		}

		[Browsable(false)]
		public override InxScrollBar VertScrollBar
		{
			// The vertical scroll bar is the base's protected one.
			get { return ProtectedVertScrollBar; }
		}
		#endregion

		#region Protected Properties
		[Browsable(false)]
		protected Rectangle ClientInsertRowRectangle
		{
			get
			{
				// Non-empty only when the insert row is shown and at least 16 high. It is inset 1
				// pixel at top and bottom and starts at the base data's left edge. The empty
				// rectangle makes every Contains test fail.
				Rectangle rc = base.DataRectangle;
				if ((fInsertRowHeight >= 16) && ShowInsertRow)
					return new Rectangle(rc.Left, rc.Top + 1, BodyRectangle.Width, fInsertRowHeight - 2);
				else
					return Rectangle.Empty;
			}
		}

		[Browsable(false)]
		protected int DataHeight
		{
			// An inclusive count from Position to LastRowInPage, for example 5 to 12 gives 8. It
			// is 0 with no scroll bar or an empty one.
			get { return ((VertScrollBar == null) || (VertScrollBar.Count == 0)) ? 0 : LastRowInPage - VertScrollBar.Position + 1; }
		}

		[Browsable(false)]
		protected override int FixedColsWidth
		{
			// Fixed columns are measured as ProtectedFixedCols × ColHeaderWidth, for example 2 ×
			// 64 = 128. GetColumnAt and the painters add up the real widths instead.
			get { return ProtectedFixedCols * ColHeaderWidth; }
		}

		[Browsable(false)]
		protected Rectangle FixedRect
		{
			// The Rectangle constructor takes width before height, so this rectangle is DataHeight
			// wide and IndicatorWidth tall.
			get { return new Rectangle(0, 0, DataHeight, IndicatorWidth); }
		}

		protected virtual Rectangle FooterRectangle
		{
			// Starts at BodyRectangle.Bottom, which the footer and scroll bar heights have raised,
			// so the footer fills the strip right above the space kept for the horizontal scroll
			// bar.
			get { return new Rectangle(BodyRectangle.Left, BodyRectangle.Bottom, BodyRectangle.Width, FooterHeight); }
		}

		protected virtual Rectangle HeaderDropRectangle
		{
			get
			{
				Rectangle rc = HeaderRectangle;
				// Same left, top and width as the header, and one quarter of the data height tall.
				rc.Height = DataRectangle.Height / 4;
				return rc;
			}
		}

		protected InxColumn HotHeaderButton
		{
			get { return FHotHeaderButton; }
			set { FHotHeaderButton = value; }
		}

		[Browsable(false)]
		protected nxUserColumn HoverColumn
		{
			get { return fHoverColumn; }
			set { fHoverColumn = value; }
		}

		[Browsable(false)]
		protected InxColumn PressedHeader
		{
			get { return FDownColumn; }
			set { FDownColumn = value; }
		}

		protected InxColumn PressedHeaderButton
		{
			get { return FPressedHeaderButton; }
			set { FPressedHeaderButton = value; }
		}

		[Browsable(false)]
		protected InxColumn ResizingReadyColumn
		{
			get { return FResizingReadyColumn; }
			set { FResizingReadyColumn = value; }
		}
		#endregion

		#region Public Methods

		public override Rectangle GetCellRectangle(int X, int Y)
		{
			Rectangle rect = DataRectangle;
			// Start at the data top and move down by each visible row's height up to row Y, so the
			// result begins at row Y's top and is as high as the row.
			for (int i = FirstRowInPage; i < Y; i++)
			{
				if (ShowRow(i))
					rect.Offset(0, GetItemHeight(i));
			}
			// For a Y above FirstRowInPage the loop does not run, so that row is placed at the
			// data top.
			rect.Height = GetItemHeight(Y);
			Columns.GetColumnRectangle(ref rect, X);
			// Column positions count from the left of the data, before horizontal scrolling, which
			// leaves the first FixedCols columns in place.
			rect.Offset(DataRectangle.Left - (X < FixedCols ? 0 : OffsetX), 0);
			return rect;
		}

		public override Rectangle GetCellRectangle(int index)
		{
			// The index is a row. The column is the one currently selected.
			return GetCellRectangle(Columns.SelectedIndex, index);
		}

		public override nxUserColumn GetColumnAt(Point location)
		{
			Rectangle rc = HeaderRectangle;
			// Visible columns are laid out left to right from the header's left edge, scrolled
			// with the cells but for the first FixedCols, which are found first, over the ones
			// scrolled under them; a column owns its whole width, header and cells. Hidden
			// columns take up no width.
			int temp = rc.Left;
			foreach (nxUserColumn Column in Columns)
			{
				if (Column.Index == FixedCols)
					temp = temp - OffsetX;
				if (!Column.Visible)
					continue;
				rc.X = temp;
				rc.Width = Column.ProtectedWidth;
				// Example: header left 12, one fixed column, widths 50, 60 and 70, and OffsetX 30.
				// The spans are 12–62, 32–92 and 92–162, so x = 40 returns the fixed column and x
				// = 70 returns the second. A point past all of them returns null.
				if ((location.X >= rc.Left) && (location.X < rc.Right))
					return Column;
				temp = temp + Column.ProtectedWidth;
			}
			return null;
		}

		protected nxUserColumn GetColumnSizeGripAtPos(int x)
		{
			// A read-only grid offers no grips, so its columns cannot be resized.
			if (ReadOnly)
				return null;
			// x is made relative to the header. A grip is hit when x is within 4 pixels of a
			// visible column's right edge as painted: scrolled but for the first FixedCols.
			x = x - HeaderRectangle.Left;
			int FCValue = 0;
			int LCValue = 0;
			nxUserColumn result = null;
			foreach (nxUserColumn column in Columns)
			{
				if (column.Index == FixedCols)
					LCValue = LCValue - OffsetX;
				LCValue = LCValue + (column.Visible ? column.ProtectedWidth : 0);
				// A hidden column adds no width, so it is tested only when its edge matches the
				// last edge already tried. A hidden first column, whose edge is 0, is returned for
				// an x within 4 pixels of the header's left.
				if (column.Visible || (FCValue == LCValue))
				{
					if (Math.Abs(x - LCValue) <= 4)
					{
						// Example: widths 50 and 60 and no scrolling. At x = 108 the edge at 50
						// misses by 58, and the edge at 110 is within 2 pixels, so the second
						// column is returned.
						result = column;
						break;
					}
					// Once x lies left of the current edge, no later edge is tried.
					if (x < LCValue)
						break;
					FCValue = LCValue;
				}
			}
			return result;
		}

		public InxColumn GetHeaderButtonAtPos(Point location)
		{
			// Columns are placed from the header's left by their widths with no OffsetX. The whole
			// header cell counts, not only the button, and only columns with a visible filter
			// button are returned.
			Rectangle rc = HeaderRectangle;
			int temp = rc.Left;
			foreach (nxUserColumn Column in Columns)
			{
				if (!Column.Visible)
					continue;
				rc.X = temp;
				rc.Width = Column.ProtectedWidth;
				if (rc.Contains(location) && (Column.ProtectedFilterButtonVisible))
					return Column;
				temp = temp + Column.ProtectedWidth;
			}
			return null;
		}

		public Rectangle GetHeaderButtonRect(InxColumn column)
		{
			Rectangle rc = GetHeaderRect(column);
			// A FilterButtonWidth of 0 or less makes the button as wide as the whole header cell.
			int offset = (column.FilterButtonWidth > 0) ? column.FilterButtonWidth : rc.Width;
			// The button sits at the right end of the header cell, 4 pixels below its top.
			// Example: a cell at X 100 and 80 wide with a 17-pixel button gives X 163.
			rc.X = rc.X + rc.Width - offset;
			rc.Y = rc.Y + 4;
            int right = HeaderRectangle.Right;
            // A button scrolled wholly past the header's right edge is given zero width, which
            // turns its invalidate into a no-op. One the edge cuts keeps its width, so the last
            // column's, 1 pixel past the header when scrolled fully right, still opens.
            if (rc.X >= right)
                rc.Width = 0;
            else
                rc.Width = offset;
			// The button is 8 pixels shorter than the cell with auto sort, and 5 pixels shorter
			// without.
			if (column.ProtectedAutoSort)
				rc.Height = rc.Height - 8;
			else
				rc.Height = rc.Height - 5;
			return rc;
		}

		public int GetNearestPosition(InxColumn column, Point location)
		{
			if (column == null)
				return -1;
			// A null column gives -1. A fixed column keeps its own index, and only non-fixed ones
			// are placed by the pointer.
			int position = column.Index;
			if (column.Index >= ProtectedFixedCols)
			{
				Rectangle offsetRect = HeaderRectangle;
				// The scan starts at the first column that is not fixed, right of the fixed ones,
				// scrolled as the header paints it.
				position = ProtectedFixedCols;
				offsetRect.Offset(FixedColsWidth - OffsetX, 0);
				while (position < Columns.Count)
				{
					if (!Columns[position].Visible)
					{
						position++;
						continue;
					}
					int left = offsetRect.Left;
					// The midpoint is pushed 4 pixels right. Left of it means before the target
					// column, right of it means after. One is taken off when the dragged column
					// comes from the left, because its removal shifts later indexes down.
					int mid = left + (Columns[position].ProtectedWidth / 2) + 4;
					int right = left + Columns[position].ProtectedWidth;
					if ((location.X >= left) && (location.X <= right))
					{
						// Example: column 1 is dragged to a target at index 4 spanning 200–300,
						// with its mid at 254. x = 230 gives 3, and x = 280 gives 4.
						if (location.X <= mid)
						{
							if (column.Index > position)
								return position;
							else
								return position - 1;
						}
						else
						{
							if (column.Index > position)
								return position + 1;
							else
								return position;
						}
					}
					else
					{
						// A pointer that is in no column is placed after the last one by the time
						// the scan reaches it.
						if (position == Columns.Count - 1)
						{
							if (column.Index > position)
								return position + 1;
							else
								return position;
						}
						else
							offsetRect.Offset(Columns[position].ProtectedWidth, 0);
					}
					position++;
				}
			}
			return position;
		}

		protected int GetPositionIndicatorPos(int position, int newPosition, bool UseSelf)
		{
			Rectangle dataArea = HeaderRectangle;
			Rectangle offsetRect = HeaderRectangle;
			int left = FixedColsWidth;
			int right = FixedColsWidth;
			if (UseSelf || (Columns[position].Index >= FixedCols))
			{
				dataArea.X = dataArea.X + FixedColsWidth;
				if (position >= FixedCols &&
					(left + Columns[position].ProtectedWidth) / 2 + FixedColsWidth - OffsetX < 0)
					offsetRect.Offset(FixedColsWidth - OffsetX, 0);
			}
			else
				if (Columns[newPosition].Visible)
				{
					if (Columns[newPosition].Index >= FixedCols)
						dataArea.X = dataArea.X + FixedColsWidth;
					position = newPosition;
				}
			bool Found = false;
			int mid = 0, position2 = 0;
			while (position < Columns.Count)
			{
				if (!Columns[position].Visible)
				{
					position++;
					continue;
				}
				left = dataArea.Left + offsetRect.Left;
				mid = left + (Columns[position].ProtectedWidth / 2);
				right = left + Columns[position].ProtectedWidth;
				// While a column's midpoint lies within FixedColsWidth + OffsetX and the column is
				// narrower than half the data width, OffsetX is cut by that column's width and the
				// same column is tried again. The scan therefore changes the horizontal scroll as
				// a side effect.
				if (FixedColsWidth + OffsetX >= mid && (int)Columns[position].ProtectedWidth < (DataRectangle.Right - DataRectangle.Left) / 2)
				{
					OffsetX = OffsetX - Columns[position].ProtectedWidth;
					continue;
				}
				if ((FMouseDownLocation.X >= left) && (FMouseDownLocation.X <= right))
				{
					if (FMouseDownLocation.X <= mid)
						position2 = position - 1;
					else
						position2 = position + 1;
					Found = true;
				}
				else
				{
					if (position == Columns.Count - 1)
						position2 = position + 1;
					offsetRect.Offset(Columns[position].ProtectedWidth, 0);
				}
				// A hit whose target would be just after the pressed button's column does not end
				// the scan.
				if (Found && ((PressedHeaderButton == null) || (PressedHeaderButton.Index != position2 - 1)))
				{
					if (position2 == 0)
						mid = left;
					else if (position2 == Count)
						mid = right;
					else if (mid < FMouseDownLocation.X)
					{
						position = position2;
						break;
					}
					position = position2;
					break;
				}
				position++;
			}
			if (Found)
				return position;
			else
				return Columns.Count;
		}

		protected virtual int GetItemHeight(int index)
		{
			// Every row walk here goes through this virtual method, so an override changes layout,
			// hit tests and scrolling together.
			return GetMinHeight(index);
		}

		public override int GetRowAt(Point location)
		{
			// Points outside the data area and points below the last row both give -1.
			if (!DataRectangle.Contains(location))
				return -1;
			Rectangle rc = DataRectangle;
			// The hit box of each shown row is as tall as the row and moves down by its height.
			int i = FirstRowInPage;
			while (i < Count)
			{
				// Example: the data top is 34 and rows are 20 high. The hit boxes are 34–54, 54–74
				// and 74–94, so y = 80 gives FirstRowInPage + 2.
				if (ShowRow(i))
				{
					rc.Height = GetItemHeight(i);
					if (rc.Contains(location))
						return i;
					rc.Offset(0, GetItemHeight(i));
				}
				i = i + 1;
			}
			return -1;
		}

		public override int GetRowCountInPage(int start)
		{
			// A row counts while at least half of it still fits in DataRectangle's height.
			// Example: height 100 and 30-pixel rows leave 70, 40 and then 10. The fourth row needs
			// 15, so the result is 3.
			int FH = DataRectangle.Height;
			int FC = Count;
			for (int i = start; i < FC; i++)
			{
				int h;
				if (ShowRow(i))
					h = GetItemHeight(i);
				else
					continue;
				if (FH < h / 2)
					return i - start;
				FH = FH - h;
			}
			// If every row from start fits, the count runs to the end, hidden rows included.
			return Count - start;
		}

		public override int GetRowTop(int index)
		{
			Rectangle rc = DataRectangle;
			if (index >= FirstRowInPage)
			{
				for (int i = FirstRowInPage; i < index; i++)
						if (ShowRow(i))
							rc.Offset(0, GetItemHeight(i));
			}
			else
			{
				// For a row above the page, the walk goes upward and takes off the heights of the
				// rows between it and the first row of the page.
				for (int i = index; i < FirstRowInPage; i++)
				{
					if (ShowRow(i))
						rc.Offset(0, -GetItemHeight(i));
				}
			}
			// The offsets add the heights of the rows in between, so this is the row's top edge.
			// Anything above the data area is clamped to its top.
			return Math.Max(rc.Top, DataRectangle.Top);
		}

		public override int GetVertScrollOffset(int delta)
		{
			// Steps VertScrollBar.Position one row at a time toward a delta in pixels and returns
			// the pixels left over. Here Position is used as a row index.
			int D = delta;
			int Y = CellsRectangle.Top;
			int C = Y + delta;
			do
			{
				// Y is the bottom of the row at Position, counted from the cell top. C is the
				// target the delta asks for.
				Y += GetItemHeight(VertScrollBar.Position);
				// Hidden rows are stepped past. At the end of the rows D becomes 0 and the walk
				// stops.
				if (!ShowRow(VertScrollBar.Position))
				{
					if (VertScrollBar.Position < Count)
						VertScrollBar.Position = VertScrollBar.Position + 1;
					else
					{
						D = 0;
						break;
					}
				}
				else
				{
					// Example: delta 50 and 20-pixel rows. Y is 20 and then 40, both below 50, so
					// Position moves on twice and D becomes 10. Then Y reaches 60, D becomes -10,
					// and one step back adds 20 and stops at D = 10. The net move is one row, and
					// -10 is returned.
					if (Y < C)
					{
						// Position never moves past the start of the last full page.
						if (VertScrollBar.Position < Count - GetRowCountInPage(VertScrollBar.Position))
						{
							VertScrollBar.Position = VertScrollBar.Position + 1;
							D = delta - (Y - CellsRectangle.Top);
							continue;
						}
					}
					else
						if (Y > C)
						{
							D = delta - (Y - CellsRectangle.Top);
							do
							{
								// Stepping back stops at row 1, which drops straight to 0.
								if (VertScrollBar.Position > 1)
								{
									VertScrollBar.Position = VertScrollBar.Position - 1;
									if (ShowRow(VertScrollBar.Position))
										D = D + GetItemHeight(VertScrollBar.Position);
								}
								else
								{
									if (VertScrollBar.Position == 1)
										VertScrollBar.Position = 0;
									break;
								}
							}
							while (!(D >= 0));
						}
					break;
				}
			} while (true);
			// Ending at row 1 snaps to the top and returns only a leftover that is still to be
			// scrolled up.
			if (VertScrollBar.Position == 1)
			{
				if (D < 0)
				{
					VertScrollBar.Position = 0;
					return -D;
				}
				else
				{
					VertScrollBar.Position = 0;
					return 0;
				}
			}
			else
				if (VertScrollBar.Position == Count - GetRowCountInPage(VertScrollBar.Position) + 1)
				{
					// At the end of the list, Position moves on while more than one row fits and
					// the gap below the row's top is more than RowHeight. Then 0 is returned, so
					// no partial offset is left.
					while ((GetRowCountInPage(VertScrollBar.Position) != 1) && (CellsRectangle.Bottom - GetRowTop(VertScrollBar.Position) > RowHeight))
						VertScrollBar.Position = VertScrollBar.Position + 1;
					return 0;
				}
			return -D;
		}


		#endregion
		#region Events

		public override void OnDoubleClick(EventArgs e)
		{
			// The top-left corner is IndicatorWidth wide and HeaderHeight tall, left of the body.
			// A double-click there scrolls back to the first column and skips the base handler.
			if (fShowIndicator && HorzScrollBar.Visible)
			{
				Point point = PointToClient(MousePosition);
				Rectangle Indicator_rect = new Rectangle(BodyRectangle.Left - IndicatorWidth, BodyRectangle.Top,
					IndicatorWidth, HeaderHeight);
				if (Indicator_rect.Contains(point))
				{
					HorzScrollBar.Position = 0;
					Invalidate();
					return;
				}
			}

			// A double-click on the insert row moves to RowId 0 and the first column before the
			// base handler runs.
			if (fShowInsertRow && (!ReadOnly) && (Columns.SelectedIndex >= 0))
			{
				Rectangle rc = ClientInsertRowRectangle;
				if (rc.Contains(mousePoint()))
				{
					RowId = 0;
					Columns.SelectedIndex = 0;
					Invalidate();
				}
			}
			base.OnDoubleClick(e);
		}

		public override void OnKeyDown(KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Up:
					if (FColumnDragBox != null)
						break;
					MoveByRow(false, e.Modifiers);
					break;
				case Keys.Down:
					if (FColumnDragBox != null)
						break;
					MoveByRow(true, e.Modifiers);
					break;
				case Keys.Left:
					if (FColumnDragBox != null)
						break;
					MoveByColumn(false, e.Modifiers);
					break;
				case Keys.Right:
					if (FColumnDragBox != null)
						break;
					MoveByColumn(true, e.Modifiers);
					break;
				case Keys.Escape:
					if (FColumnDragBox == null)
						break;
					FColumnDragBox.Cancel();
					break;
			}
			// The base handler runs for every key, and the key is then marked handled, whichever
			// key it was.
			base.OnKeyDown(e);
			e.Handled = true;
		}

		public override void OnMouseDown(MouseEventArgs e)
		{
			Cursor = Cursors.Arrow;
			// If fDB is enabled and can cancel while dragging or on a right press, or can reset
			// but not cancel, the press only calls fDB.Cancel and does nothing else.
			if ((!ReadOnly) && (fDB != null) && (fDB.Enabled) &&
			((fDB.CanCancel && (fDB.DragState || (e.Button == MouseButtons.Right))) || (fDB.CanReset && !fDB.CanCancel)))
			{
				fDB.Cancel();
				return;
			}
			// A press on a header's resize grip starts resizing its column; the move and up handlers
			// go on from where it was pressed.
			if (HeaderRectangle.Contains(e.Location) && (ResizingColumn = GetColumnSizeGripAtPos(e.X)) != null)
			{
				FResizingLocation = e.Location;
				return;
			}
			// The insert row is tested before the header and the data. Read-only grids skip it.
			if (ShowInsertRow)
			{
				if (!ReadOnly && InsertRowRectangle.Contains(e.Location))
				{
					OnInsertRowMouseDown(e);
					return;
				}
			}
			// A press that falls in none of these areas, such as the footer, is ignored.
			if (HeaderRectangle.Contains(e.Location))
				OnHeaderMouseDown(e);
			else
				if (DataRectangle.Contains(e.Location))
					OnDataMouseDown(e);
				else
					if (ShowIndicator && IndicatorRectangle.Contains(e.Location))
						OnIndicatorMouseDown(e);
		}

		protected virtual void OnColumnResized(MouseEventArgs e)
		{
			nxUserColumn Column = ResizingColumn;
			if (Column != null)
			{
				ResizingColumn = null;
				int amount;
				if (ResizingStyle == nxResizingStyle.Line)
				{
					// The amount is kept so the width cannot fall under MinWidth. Example: pressed
					// at 200, released at 150, width 80, MinWidth 40. Max(-50, -40) gives -40, so
					// the width becomes 40.
					amount = Math.Max(e.X - FResizingLocation.X, Column.MinWidth - Column.ProtectedWidth);
					// With the horizontal scroll bar shown, the width is also capped at the
					// clipping width plus the scroll position.
					if (HorzScrollBar.Visible)
						amount = Math.Min(amount,
							(HorzClippingRectangle.Right - HorzClippingRectangle.Left + HorzScrollBar.Position) - Column.ProtectedWidth);
					// The preview line goes; the grid lays out and repaints once, at EndUpdate.
					DoResizing(new Rectangle[0]);
					BeginUpdate();
					try
					{
						Column.Width = Column.ProtectedWidth + amount;
					}
					finally
					{
						EndUpdate();
					}
				}
				else
					amount = Column.ProtectedWidth;
				Cursor = Cursors.Default;
				// For Line, DoAfterResizeColumn runs only when the dataset has pending updates.
				// Otherwise only this column's header is repainted.
				if (((ResizingStyle == nxResizingStyle.Line) && Dataset.UpdatesPending) || (
				(ResizingStyle == nxResizingStyle.Update) && (amount != 0)))
					DoAfterResizeColumn(Column);
				else
					Column.InvalidateHeader();
			}
		}

		protected virtual void OnColumnResizing(MouseEventArgs e)
		{
			nxUserColumn Column = ResizingColumn;
			Rectangle FR;
			int amount;
			if ((ResizingStyle == nxResizingStyle.Line) && (Column != null))
			{
				FR = DataRectangle;
				// The preview edge is kept between MinWidth and the data area's right edge.
				// Example: column right 180, data right 400, press at 200, pointer at 260. The
				// amount is 60 and the 2-pixel line starts at 239.
				amount = Math.Min(FR.Right - Column.ClientRect.Right, Math.Max(e.X - FResizingLocation.X, Column.MinWidth - Column.ProtectedWidth));
				Rectangle rc = Column.ClientRect;
				rc.X = rc.Right + amount - 1;
				rc.Width = 2;
				DoResizing(new Rectangle[] { rc });
			}
		}

		protected void OnDragBoxDrop(object sender, MouseEventArgs e, Point location)
		{
			// Only a drag box sender disposes the box and finishes through OnHeaderMouseUp. The
			// pressed header, the button, the cursor and the mouse capture are cleared in every
			// case.
			nxColumnDragBox dragBox = sender as nxColumnDragBox;
			if (dragBox != null)
			{
				FColumnDragBox.SendToBack();
				dragBox.Dispose();
				FColumnDragBox = null;
				OnHeaderMouseUp(e);
			}
			PressedHeader = null;
			PressedHeaderButton = null;
			Cursor = Cursors.Arrow;
			Capture = false;
		}

		protected void OnDragBoxMove(object sender, MouseEventArgs e, Point location)
		{
			if (PressedHeader == null)
				return;
			// The box follows the pointer (screen coordinates); while the pointer is over the
			// control, the drop arrows show where the column would go.
			nxColumnDragBox dragBox = sender as nxColumnDragBox;
			if (dragBox != null)
				dragBox.MoveToPointer(location);
			if (RectangleToScreen(ClientRectangle).Contains(location))
				ShowDragArrows(PointToClient(location));
		}

		protected virtual void OnHeaderDoubleClick(Point location)
		{
			if (!HeaderRectangle.Contains(location))
				return;
			// Columns are placed from the header's left by their widths with no scrolling. The
			// outer loop body returns on its first pass, with or without a hit.
			int itemWidth = 0;
			Rectangle rc = HeaderRectangle;
			do
			{
				rc.Width = itemWidth;
				foreach (nxUserColumn Column in Columns)
				{
					if (!Column.Visible)
						continue;
					rc.Width = Column.ProtectedWidth;
					if (rc.Contains(location))
					{
						DoOnColumnHeaderClick(Column);
						return;
					}
					rc.X = rc.X + rc.Width;
				}
				return;
			}
			while (true);
		}

		protected virtual void OnHeaderMouseDown(MouseEventArgs e)
		{
			// Buttons other than left are ignored unless the pressed header button is a drop-down.
			if (((FPressedHeaderButton == null) || !FPressedHeaderButton.ProtectedDropDownButton) && (e.Button != MouseButtons.Left))
				return;
			// A press on a size grip only marks the column ready to resize and records no drag
			// start.
			ResizingReadyColumn = GetColumnSizeGripAtPos(e.X);
			if (ResizingReadyColumn != null)
				return;
			PressedHeader = GetColumnAt(e.Location);
			if (PressedHeader == null)
                return;
			// The drop arrows are made with the view and hidden at each header press.
			FDownDragArrow.Visible = false;
			FUpDragArrow.Visible = false;
			PressedHeaderButton = GetColumnButtonHitTest(e.Location);
			if (PressedHeaderButton != null)
				RefreshHeaderButton(PressedHeaderButton);
			// OnMouseMove reads this point to start a column drag once the pointer moves far
			// enough.
			FMouseDownLocation = e.Location;
		}

		protected virtual void OnIndicatorMouseDown(MouseEventArgs e)
		{
			for (int i = FirstRowInPage; i <= LastRowInPage; i++)
			{
				if (!ShowRow(i))
					continue;
				// Each shown row's indicator cell is the IndicatorWidth strip just left of its
				// cell.
				Rectangle rc = GetCellRectangle(i);
				Rectangle rcIndicator = Rectangle.FromLTRB(rc.Left - IndicatorWidth, rc.Top, rc.Left, rc.Bottom);
				if (rcIndicator.Contains(e.Location))
				{
					Dataset.RecNo = i;
					// Ctrl with multi-select keeps the selections and restores the column to
					// LastSelected. Shift with multi-select keeps them. Any other click clears
					// them. LastSelected is then kept only for Shift, and is -1 otherwise.
					if (AllowMultiSelect && ((ModifierKeys & Keys.Control) != Keys.None))
						Columns.SelectedIndex = LastSelected;
					else if (!AllowMultiSelect || ((ModifierKeys & Keys.Shift) == Keys.None))
						ClearSelections();
					if (AllowMultiSelect && ((ModifierKeys & Keys.Shift) != Keys.None))
						LastSelected = Columns.SelectedIndex;
					else
						LastSelected = -1;
					SelectRows(i, Columns.SelectedIndex);
					break;
				}
			}
		}

		protected virtual void OnIndicatorMouseLeave(EventArgs e)
		{
			Cursor = Cursors.Arrow;
		}

		protected virtual void OnIndicatorMouseMove(MouseEventArgs e)
		{
			for (int i = FirstRowInPage; i <= LastRowInPage; i++)
			{
				if (!ShowRow(i))
					continue;
				Rectangle rc = GetCellRectangle(i);
				// Only the arrow cursor is set over a row's indicator cell. Elsewhere the cursor
				// is left as it is.
				Rectangle rcIndicator = Rectangle.FromLTRB(rc.Left - IndicatorWidth, rc.Top, rc.Left, rc.Bottom);
				if (rcIndicator.Contains(e.Location))
					Cursor = Cursors.Arrow;
			}
		}

		protected virtual void OnInsertRowMouseDown(MouseEventArgs e)
		{
            // The cells of the insert row are GetMinHeight(-1) tall. They start FixedColsWidth -
            // OffsetX right of its left edge and run left to right over the visible columns.
            Rectangle rc = InsertRowRectangle;
            rc.Height = GetMinHeight(-1);
			rc.Offset(FixedColsWidth - OffsetX, 0);
			nxUserColumn Column = null;
			foreach (nxUserColumn C in Columns)
			{
				if (!C.Visible)
					continue;
				if (rc.Contains(e.Location))
				{
					Column = C;
					Columns.SelectedIndex = Column.Index;
					break;
				}
				rc.Offset(C.ProtectedWidth, 0);
			}
			// A hit selects that column at RowId 0 and raises the double-click event. A miss does
			// nothing.
			if (Column != null)
			{
				RowId = 0;
				Columns.SelectedIndex = Column.Index;
				Event_DblClick(EventArgs.Empty);
			}
		}

		protected virtual void OnInsertRowMouseUp(MouseEventArgs e)
		{
			// Ends any column drag with true.
			EndColumnDragging(true);
		}

		public override void OnMouseLeave(EventArgs e)
		{
			// Leaving the control clears hot-tracking and, through the indicator handler, resets
			// the cursor.
			DrawHottrackedItem(null);
			OnIndicatorMouseLeave(e);
			base.OnMouseLeave(e);
		}

		public override void OnMouseMove(MouseEventArgs e)
		{
			if (FResizingColumn != null)
			{
				OnColumnResizing(e);
				return;
			}
			// Applies only while a header press is pending with the left button, in an editable
			// grid, with no drag box and no pressed filter button. Any move in that state returns
			// here, with or without starting a drag.
			if ((e.Button == MouseButtons.Left) && !ReadOnly && (FColumnDragBox == null) && (FMouseDownLocation.X != -1) && (FPressedHeaderButton == null))
			{
				// Example: a system drag size of 4 makes the threshold 2 pixels on either axis.
				int dragDistance = SystemInformation.DragSize.Width / 2;
				if ((Math.Abs(FMouseDownLocation.X - e.X) > dragDistance) ||
					(Math.Abs(FMouseDownLocation.Y - e.Y) > dragDistance))
				{
                    // The press point is cleared right after, so one press starts at most one
                    // drag.
                    StartColumnDragging(PointToScreen(FMouseDownLocation), PressedHeader);
                    FMouseDownLocation.X = -1;
                    FMouseDownLocation.Y = -1;
				}
				return;
			}
			// An active drag box takes over all mouse feedback.
			if (FColumnDragBox != null && FColumnDragBox.Enabled)
				return;
			if (!HeaderRectangle.Contains(e.Location))
			{
				DrawHottrackedItem(null);
				Cursor = Cursors.Arrow;
				// The indicator sets its own cursor, over a row's size grip.
				if (ShowIndicator && IndicatorRectangle.Contains(e.Location))
					OnIndicatorMouseMove(e);
				return;
			}
			// Inside the header, the checks run in order: a filter button is hot-tracked, then a
			// size grip shows the split cursor, and otherwise a change of hover column raises
			// OnColumnHoverChanged.
			InxColumn button = GetHeaderButtonAtPos(e.Location);
			if (button != null)
			{
				DrawHottrackedItem(button);
				return;
			}
			nxUserColumn column = GetColumnSizeGripAtPos(e.X);
			if (column != null)
			{
				Cursor = Cursors.VSplit;
				return;
			}
			Cursor = Cursors.Default;
			column = GetColumnAt(e.Location);
			if (HoverColumn != column)
			{
				HoverColumn = column;
				OnColumnHoverChanged(column);
			}
			DrawHottrackedItem(null);
			Cursor = Cursors.Default;
		}

		public override void OnMouseUp(MouseEventArgs e)
		{
			// Cleared first, so a later move cannot start a drag from this press.
			FMouseDownLocation.X = -1;
			FMouseDownLocation.Y = -1;
			// A column resize ends wherever the mouse is let go.
			if (ResizingColumn != null)
			{
				OnColumnResized(e);
				return;
			}
			// The insert row is tested before the header, and both return without calling the base
			// handler.
			if (fShowInsertRow)
			{
				if (InsertRowRectangle.Contains(e.Location))
				{
					OnInsertRowMouseUp(e);
					return;
				}
			}
			if (HeaderRectangle.Contains(e.Location))
			{
				OnHeaderMouseUp(e);
				return;
			}
			// The header's release reads the pressed button (to open its filter) and clears it.
			PressedHeaderButton = null;
			base.OnMouseUp(e);
		}
		#endregion

		#region Paint
		public override void OnPaint(PaintEventArgs e)
		{
			Rectangle rc;
			// Nothing is painted when the cell area is empty or has more pixels than the primary
			// screen's working area, for example 1920 × 1040.
			if ((CellsRectangle.Width <= 0) || (CellsRectangle.Height <= 0) ||
				(CellsRectangle.Width*CellsRectangle.Height > Screen.PrimaryScreen.WorkingArea.Width*Screen.PrimaryScreen.WorkingArea.Height))
				return;

			rc = e.ClipRectangle;
			// The clip rectangle is widened by 1 pixel before the test.
			rc.Width = rc.Width + 1;
			if (e.Graphics.ClipBounds.IntersectsWith(rc))
			{
				SolidBrush backBrush;
				SolidBrush fontBrush;
				// With no Grid, backBrush stays null.
				if (Grid != null)
				{
					backBrush = new SolidBrush(Grid.ColorPair.BackColor);
					fontBrush = new SolidBrush(Grid.ColorPair.ForeColor);
				}
				else
				{
					backBrush = null;
					fontBrush = new SolidBrush(Color.Black);
				}

				#region Draw Corners
				if (ShowIndicator)
				{
                    // The corner fill starts at the cell area's top left and is as tall as row
                    // fFirstVisibleRow. A fill that would overrun the cells has its height set to
                    // CellsRectangle.Bottom.
                    if ((fFirstVisibleRow <= Count - 1) || ShowInsertRow)
                        drawBackground(e.Graphics, ClientRectangle);
					rc = FixedRect;
					rc.Offset(CellsRectangle.Left, CellsRectangle.Top);
					rc.Height = GetItemHeight(fFirstVisibleRow);
					if (rc.Bottom > CellsRectangle.Bottom)
						rc.Height = CellsRectangle.Bottom;
					e.Graphics.FillRectangle(backBrush, rc);
           		}
				#endregion
				drawBackground(e.Graphics, BodyRectangle);
				#region Draw Header BackGround
                // Fills the strip above the cells, from the top of the control down to the cell
                // top.
                if (ShowHeader)
				e.Graphics.FillRectangle(backBrush, FixedRect.Left + CellsRectangle.Left, FixedRect.Top,
					FixedRect.Right, CellsRectangle.Top);
				#endregion
				#region Draw Indicator BackGround

                if (ShowIndicator)
                {
                    e.Graphics.FillRectangle(backBrush, IndicatorRectangle.Left, IndicatorRectangle.Top, 
                        IndicatorWidth, IndicatorRectangle.Bottom);
                }

				// The cells are painted clipped to the cell area. The clip is saved first so the
				// fixed-column pass can restore it.
				OnPaintData(new PaintEventArgs(e.Graphics, Rectangle.Intersect(e.ClipRectangle, CellsRectangle)));
				// The fixed columns' cells go again over the cells scrolled under them.
				Region clip = e.Graphics.Clip;
				e.Graphics.SetClip(Rectangle.Intersect(e.ClipRectangle, CellsRectangle));
				// For each fixed column, rows are painted from FirstRowInPage until one starts
				// below the cell bottom.
				for (int x = 0; x < FixedCols; x++)
					for (int y = FirstRowInPage; y < Count && GetCellRectangle(x, y).Top < CellsRectangle.Bottom; y++)
						if (ShowRow(y))
							PaintCell(e, GetCellRectangle(x, y), x, y);
				e.Graphics.Clip = clip;

				if (ShowInsertRow)
					OnPaintInsertRow(e);

				// The header goes over the backgrounds filled above.
				if (ShowHeader)
					OnPaintHeader(e);

                // Both brushes are disposed before the footer is painted, and the footer does not
                // use them.
                if (backBrush != null)
                    backBrush.Dispose();
                if (fontBrush != null)
                    fontBrush.Dispose();
				#endregion
			}

            // The footer is painted outside the clip test above, and only when it meets the paint
            // clip.
            if (ShowFooter)
			{
				rc = FooterRectangle;
				if (e.ClipRectangle.IntersectsWith(rc))
					OnPaintFooter(e);
			}
		}

		public virtual void OnPaintFooter(PaintEventArgs e)
		{
			Rectangle rc = FooterRectangle;
			Rectangle footerRect = rc;
			// Each column's footer is drawn by the grid's painter under its cells, with its
			// formula worked out first; the first FixedCols stay in place, and the others are kept
			// out of them and of the indicator.
			rc.X = HeaderRectangle.X;
			Region clip = e.Graphics.Clip;
			foreach (nxUserColumn Column in Columns)
			{
				if (Column.Index == FixedCols)
				{
					// Everything left of the first scrolled column is clipped out, so scrolled
					// footers cannot cover the fixed ones or the indicator.
					e.Graphics.ExcludeClip(Rectangle.FromLTRB(0, footerRect.Top, rc.Left, footerRect.Bottom));
					rc.X = rc.X - OffsetX;
				}
				if (!Column.Visible)
					continue;
				rc.Width = Column.ProtectedWidth;
				// Each footer's value is worked out before it is painted, at every paint.
				Column.Footer.CalculateFooter();
				StylePaint.Column = Column;
				StylePaint.ForeColor = Column.Footer.ForeColor;
				StylePaint.OnPaintFooter(e, rc);
				// The default style painter also draws the footer's content.
				if (StylePaint is nxDefaultStylePaint)
					((nxDefaultStylePaint)StylePaint).PaintFooterContent(e.Graphics, rc);
				rc.X = rc.X + rc.Width;
			}
			// The clip is restored, then one grid-line-colored line is drawn along the footer's
			// bottom.
			e.Graphics.Clip = clip;
			Pen footerLinePen;
			footerLinePen = new Pen(GridLinesColor);
            e.Graphics.DrawLine(footerLinePen, footerRect.Left, footerRect.Bottom - 1, footerRect.Left + footerRect.Width, footerRect.Bottom - 1);
		}

		public virtual void OnPaintHeader(PaintEventArgs e)
		{
			if (!ShowHeader)
				return;
			Rectangle rc = HeaderRectangle;
			Rectangle headerRect = rc;
			// The header scrolls sideways with the cells, but for the first FixedCols columns; the
			// scrolled ones are kept out of them and of the indicator.
			Region clip = e.Graphics.Clip;
            Pen gridLinePen = null;
			gridLinePen = new Pen(GridLinesColor);
			foreach (nxUserColumn Column in Columns)
			{
				if (Column.Index == FixedCols)
				{
					// Everything left of the first scrolled column is clipped out before OffsetX
					// is applied.
					e.Graphics.ExcludeClip(Rectangle.FromLTRB(0, headerRect.Top, rc.Left, headerRect.Bottom));
					rc.X = rc.X - OffsetX;
				}
				if (!Column.Visible)
					continue;
				rc.Width = Column.ProtectedWidth;
				// The sort arrow stands at the right end of the header, left of its filter button.
				Rectangle rcButton = new Rectangle(rc.Right - rc.Height - (Column.ProtectedFilterButtonVisible ? Column.FilterButtonWidth : 0), rc.Top, rc.Height, rc.Height);
				if (e.ClipRectangle.IntersectsWith(rc))
				{
					#region Draw Back Ground
					// Only headers that meet the paint clip get the button face, the caption and
					// the filter button, shown Pressed, Hot or Normal.
					ControlPaint.DrawButton(e.Graphics, rc, ButtonState.Normal);
					#endregion
					if (Column != null)
					{
						Column.DoDrawCaption(e.Graphics, rc);
						if (Column.ProtectedFilterButtonVisible)
							StylePaint.OnPaintFilterButton(GetHeaderButtonRect(Column), (Column == FPressedHeaderButton) ? nxButtonState.Pressed : ((Column == FHotHeaderButton) ? nxButtonState.Hot : nxButtonState.Normal));
					}
				}
				#region Draw SortColumn
				// The sort arrow is drawn only for a column that overlaps the header horizontally
				// and has a sort order and auto sort.
				if ((rc.Right > HeaderRectangle.Left) && (rc.Left < HeaderRectangle.Right))
				{
					if ((Column.ProtectedSortOrder != nxSortStyle.None) && (Column.ProtectedAutoSort))
						Column.DoDrawSortArrow(e.Graphics, rcButton);
				}
				#endregion
				#region Draw Split Lines
                // The split line at each column's right edge is drawn whether or not the header
                // met the clip.
                e.Graphics.DrawLine(gridLinePen, rc.Left + Column.ProtectedWidth, rc.Top,
                    rc.Left + Column.ProtectedWidth, rc.Bottom);
				#endregion
				rc.X = rc.X + rc.Width;
			}
			e.Graphics.Clip = clip;
			#region Draw Duplicate Header
			// A grid line is drawn under the header across the fixed columns' width.
			if (FixedColsWidth > 0)
			{
                e.Graphics.DrawLine(gridLinePen, headerRect.Left, headerRect.Top + headerRect.Height, headerRect.Left + FixedColsWidth, headerRect.Top + headerRect.Height);
			}
			#endregion
			#region 'Swap' Header
			// The drag box's Actived flag is static, so it is shared by every grid in the process:
			// a grid paints the swap header only for the header it has pressed.
			if (nxColumnDragBox.Actived && (PressedHeader != null))
			{
				String caption = PressedHeader.Header.Text;
				// rc.X is where the loop left it, just right of the last visible column, and is
				// moved right by FixedColsWidth when there are fixed columns.
				rc.Height = GetHeaderHeight(PressedHeader);
				if (FixedColsWidth > 0)
					rc.X = rc.X + FixedColsWidth;
				nxColumnDragBox.PaintBackground(e.Graphics, rc,
					new Font(PressedHeader.Font.Name, PressedHeader.Font.Size),
					caption);
			}
			#endregion
		}

		public override void OnSelectedColumnChanged(int index)
		{
			// The base runs first. Nothing more happens during a resize.
			base.OnSelectedColumnChanged(index);
			if (ResizingColumn != null)
				return;
			InxColumn ColumnObj = Columns.SelectedColumn;
			// With no column selected, the last visible column is selected. The editor is laid out
			// only for a column that was already selected when this call began.
			if ((ColumnObj == null) && (Columns.GetLastVisibleColumn() != null))
				Columns.SelectedIndex = Columns.GetLastVisibleColumn().Index;
			if (ColumnObj != null)
				LayoutEditor(ColumnObj);
		}

		public override void RefreshColumn(InxColumn column, nxColumnArea area)
		{
			base.RefreshColumn(column, area);
			switch (area)
			{
				case nxColumnArea.Header:
					// A header refresh also invalidates the column's filter button.
					RefreshHeaderButton(column);
					break;
			}
		}

		public virtual void RefreshIndicator(int index)
		{
            // The whole control is invalidated, not one row's indicator cell.
            if (ShowIndicator && IndicatorRectangle.Width > 0)
			{
				Invalidate();
			}
		}

		public override void RefreshItem(int index)
		{
			// The hovered column's header button is refreshed only while the hover is over a
			// header.
			if (HoverColumn != null && (HoverColumn.Area == nxColumnArea.Header) && ( HoverColumn is InxColumn))
				RefreshHeaderButton((InxColumn)HoverColumn);
			RefreshIndicator(index);
		}

        public override void RefreshRow()
        {
            // Refreshes the current record, but only while a column is selected.
            if (Columns.SelectedIndex >= 0)
                RefreshRow(Dataset.RecNo);
        }

		public override void RefreshRow(int index)
		{
			RefreshRow(index, true);
            if ((index >= 0) && (index < Count))
                Data[index].ApplyReadOnly();
		}

		public override void RefreshRow(int index, bool includeGrid)
		{
            // Rows outside 0 to Count - 1 are passed to the base but get no ApplyReadOnly.
            base.RefreshRow(index, includeGrid);
            if ((index >= 0) && (index < Count))
                Data[index].ApplyReadOnly();
		}

        public override void RefreshRow(int fromPos, int toPos)
        {
            // Rows fromPos to toPos, both included, have ApplyReadOnly applied before the base
            // refresh. toPos is included only when it is above 0.
            if (toPos > 0)
                Data[toPos].ApplyReadOnly();
            for (int i = fromPos; i < toPos; i++)
                Data[i].ApplyReadOnly();
            base.RefreshRow(fromPos, toPos);
        }

        protected void RefreshHeaderButton(InxColumn column)
        {
            // A button scrolled past the header's right edge has zero width, so nothing is
            // invalidated.
            if (column != null)
                Invalidate(GetHeaderButtonRect(column));
        }

		public override void ResizeBy(int deltaX, int deltaY)
		{
			if (HorzScrollBar.Visible)
				HorzScrollBar.SetValues(Columns.Width - 1, DataRectangle.Right - DataRectangle.Left);
            // A mouse move is replayed at the cursor's current place so hover and cursor follow
            // the new layout.
            OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, Cursor.Position.X - Left , Cursor.Position.Y - Top, 0));
		}

		public override void ScrollToRow(int index)
		{
			if ((index >= 0) && (index < Count))
			{
				// A row above the page comes to the top of the cell area, a row below it (or cut by
				// its bottom) to the bottom.
				int top = RowOffset(index);
				// Example: a row at offset 400 and 20 high, Position 100, and a cell area 250
				// high. 420 is past 350, so Position becomes 170.
				if (top < VertScrollBar.Position)
					VertScrollBar.Position = top;
				else if (top + GetItemHeight(index) > VertScrollBar.Position + CellsRectangle.Height)
					VertScrollBar.Position = top + GetItemHeight(index) - CellsRectangle.Height;
			}
		}

		public override void ShowRow(int index, bool show, bool permanent)
		{
			base.ShowRow(index, show, permanent);
			// After a row is shown or hidden, the current record is refreshed.
			RefreshRow();
		}

		public void TabByColumn(bool shiftKey)
		{
            // Tab from the last visible column goes to column 0 on the next row, and wraps to row
            // 0 after the last row. Going forward does not skip read-only columns.
            if (!shiftKey)
            {
                if (Columns.GetLastVisibleColumn().Index == Columns.SelectedIndex)
                {
                    Columns.SelectedIndex = 0;
                    int row = Dataset.RecNo + 1;
                    if (row >= Count)
                        row = 0;
                    Dataset.MoveBy(row - Dataset.RecNo);
                    ScrollToRow(Dataset.RecNo);
                }
                else
                    Columns.SelectedIndex = Columns.NextVisibleColumn(Columns.SelectedIndex);
            }
            else
            {
                // Shift+Tab from the first cell of the first row wraps to the last row's last
                // visible column.
                if ((Columns.SelectedIndex == 0) && (Dataset.RecNo == 0))
                {
                    Dataset.RecNo = Count - 1;
                    ScrollToRow(Dataset.RecNo);
                    Columns.SelectedIndex = Columns.GetLastVisibleColumn().Index;
                }
                else
                {
                    // Shift+Tab from column 0 goes up one row to its last visible column.
                    if (Columns.SelectedIndex == 0)
                    {
                        while (Dataset.RecNo == 0)
                            VertScrollBar.Position = VertScrollBar.Position - 1;
                        Dataset.RecNo = Dataset.RecNo - 1;
                        ScrollToRow(Dataset.RecNo);
                        Columns.SelectedIndex = Columns.GetLastVisibleColumn().Index;
                        return;
                    }
                    int col = Columns.SelectedIndex;
                    // Steps back over read-only columns. The first editable one is opened for
                    // editing. If none is editable, the move goes up one row to its last visible
                    // column.
                    do
                    {
                        Columns.GetPriorVisibleColumn(ref col);
                        Columns.SelectedIndex = col;
                    }
                    while (Columns.SelectedColumn.ReadOnly && (Columns.SelectedIndex >= 0));
                    if (!Columns.SelectedColumn.ReadOnly)
                    {
                        EditColumn(Columns.SelectedIndex);
                        return;
                    }
                    VertScrollBar.Position = VertScrollBar.Position - 1;
                    Dataset.RecNo = Dataset.RecNo - 1;
                    ScrollToRow(Dataset.RecNo);
                    Columns.SelectedIndex = Columns.GetLastVisibleColumn().Index;
                }
            }
		}

		public override void TryRefreshRow(int index)
		{
			// The range test admits only index equal to RecNo, and only while the dataset is
			// active. Pending data is written before the row is refreshed.
			if (Dataset.Active && (index >= Dataset.RecNo) && (index <= Dataset.RecNo))
			{
				TryUpdateData();
				RefreshRow(index);
			}
		}

		#endregion
		#region Internal

        internal override void Reset()
        {
            // Clears the editor and hover, disposes the insert row and leaves FInsertRow null,
            // restores the default insert row height, and resets the first-row fields before
            // GridInitialize.
            SelectedCellEditor = null;
            HoverColumn = null;

            if (FInsertRow != null)
                FInsertRow.Dispose();
            FInsertRow = null;
            fInsertRowHeight = szInsertRowHeight;
            fFirstVisibleRow = 0;
            fFirstRowInPage = 0;
            GridInitialize();
        }

		#endregion

		private void ShowFilterPopup(InxColumn column)
		{
			// Columns without a visible filter button never get the popup.
			if ((column == null) || !column.ProtectedFilterButtonVisible)
				return;
			if (FFilterPopup == null)
				FFilterPopup = new nxFilterDropControl(GridControl as Control);
			// A popup that is already showing for this column is left as it is, so a second click
			// does not reopen it; a click on another column's button binds it to that column.
			if (FFilterPopup.Visible && FFilterPopup.UserColumn == column)
				return;
			FFilterPopup.UserColumn = column;
			if (FFilterPopup.UserColumn != null)
			{
				// The popup opens just under the header, at the button's left edge, in screen
				// coordinates. It then takes focus.
				FFilterPopup.Location = PointToScreen(new Point(GetHeaderButtonRect(column).Left, HeaderRectangle.Bottom));
				FFilterPopup.Visible = true;
			}
			else
				FFilterPopup.Visible = false;
			FFilterPopup.Select();
		}

		private void StartColumnDragging(Point location, InxColumn column)
		{
			// The drag box is reused, but a drag already in progress is left alone.
			if (FColumnDragBox == null)
				FColumnDragBox = new nxColumnDragBox();
			else if (FColumnDragBox.Enabled)
				return;
			if (column != null)
			{
				// The shared Actived flag is set before tracking begins and cleared again if
				// BeginTracking does not start.
				nxColumnDragBox.Actived = true;
                if (!FColumnDragBox.BeginTracking(this, column, location, true))
                    nxColumnDragBox.Actived = false;
            }
		}
		#region DragArrow

		protected void ShowDragArrows(Point location)
		{
			// Draws the drop arrows at the pointer's X, from the header top to the header bottom.
			// PressedHeader must be set, which OnDragBoxMove checks.
			Rectangle hr = HeaderRectangle;
			Point screenLocation = PointToScreen(new Point(location.X, hr.Bottom));
			// For a pressed fixed column, the third point is FixedRect's bottom, IndicatorWidth
			// down from the top. For any other column it is 1 pixel above the header.
			if ((FixedColsWidth > 0) && (PressedHeader.Index < FixedCols))
			{
				Rectangle fr = FixedRect;
				Point screenLocation2 = PointToScreen(new Point(location.X, fr.Top + fr.Height));
				nxColumnDragBox.DrawDragArrow(PointToScreen(new Point(location.X, hr.Top)), screenLocation, screenLocation2);
			}
			else
			{
				Point screenLocation2 = PointToScreen(new Point(location.X, HeaderRectangle.Top - 1));
				nxColumnDragBox.DrawDragArrow(PointToScreen(new Point(location.X, hr.Top)), screenLocation, screenLocation2);
			}
		}

		#endregion
	}
}
