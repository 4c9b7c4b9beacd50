using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using WelroNix.NorsaLia;
using Microsoft.Win32;
namespace WelroNix 
{
	/// <summary>
	/// Displays the rows of a grid control's data
	/// </summary>
	/// <include file='demo.xml.doc' path='welronix/inxgridview_nxgridview' /> 
	[DesignTimeVisible(false)]
	[ToolboxItem(false)]
	public class nxGridView : nxCollectionItem<nxGridView, InxGridControl>, InxGridView {
		protected const int DefaultRowHeight = 16;
		protected nxGridLinesStyle FGridLinesStyle;
		private Point FTextFitCell;
		#region Variables
		protected	bool FClickOnSelected = false;
		protected	int fPrevSelectedColumn = -1;
		protected	int fPrevSelectedRow = -1;
		#endregion

		#region GridView stuff
		/// <summary>
		/// Construct a objetc
		/// </summary>
		public nxGridView() : base() {
			nxDefaultValues.UpdateDefaultValue(this, "GridLinesStyle");
		}

		#region Private data
		InxColumnView FCapturedView = null;
		Color fGridLinesColor = SystemColors.ButtonFace;
		int fRowHeight = DefaultRowHeight;
		bool fSelectFullRow = false;
		int _HeaderIndent = 2;
		/// <summary>
		/// Private Member
		/// </summary>
		Point FHotCell = new Point(-1, -1);
		/// <summary>
		/// Private Member
		/// </summary>
		Point FPressedCell = new Point(-1, -1);
		#endregion
		#region Events
		/// <summary>
		/// Occurs when  a cell is focused
		/// </summary>
		[Category("Appearance")]
		public event nxGetCellColorEvent GetCellColor;
		#endregion

		#region public data
		/// <summary>
		/// Gets clientrectabngle not include scrollbar part
		/// </summary>
		[Browsable(false)]
		public virtual Rectangle BodyRectangle {
			get {return new Rectangle(Location.X + 1, Location.Y + GridControl.HeaderHeight + 1, Width - 2, GridControl.BodyHeight - 2);}
		}

		public InxColumnView CapturedView {
			get {return FCapturedView;}
		}

		/// <summary>
		/// Gets clientrectabngle not include scrollbar part
		/// </summary>
		[Browsable(false)]
		public virtual Rectangle CellsRectangle{
			get {return new Rectangle(0, 0, ClientRectangle.Width - 2, ClientRectangle.Height - 2);}
		}

		/// <summary>
		/// Gets where gridview has been placed
		/// </summary>
		[ Browsable(false)]
		public Rectangle ClientRectangle {
			// Body area below the header plus one pixel, normalized by the grid control. Setting
			// this moves the view by the inverse offset.
			get {return GridControl.NormalizeGridRectangle(
							new Rectangle(Location.X, Location.Y + GridControl.HeaderHeight + 1, 
								GridControl.BodyWidth, GridControl.BodyHeight - 1), true);}
			set {GridControl.MoveViewTo(2, new Point(value.X, value.Y - GridControl.HeaderHeight - 1));}
		}

		/// <summary>
		/// Gets clipping rectangle
		/// </summary>
		[Browsable(false)]
		public Rectangle ClippingRectanlge {
			get {return new Rectangle(0, 0, ClientRectangle.Width - ContentIndent.Width, 
							ClientRectangle.Height - ContentIndent.Height);}
		}
		/// <summary>
		/// Gets or sets collection of grid control columns
		/// </summary>
		[ Browsable(false)]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public nxColumns Columns {
			get {return GridControl.Columns;}
		}

		/// <summary>
		/// Gets ContentIndent
		/// </summary>
		[Browsable(false)]
		public Size ContentIndent{
			// A border on each side, so twice BorderWidth on each axis.
			get {return new Size(GridControl.BorderWidth * 2,  GridControl.BorderWidth * 2);}
		}

		/// <summary>
		/// Gets get raw nxGridData as DataTable if this GridView is bound nxColumns of that Data 
		/// </summary>
		[Browsable(false)]
		public nxGridData Data {
			get {return GridControl.Data;}
		}

				
		/// <summary>
		/// Gets clientrectabngle not include scrollbar part
		/// </summary>
		[Browsable(false)]
		public virtual Rectangle DataRectangle{
			get {return new Rectangle(1, 1, Width - 2, GridControl.BodyHeight -2);}
		}

		/// <summary>
		/// First Row Visible on Page
		/// </summary>
		[Browsable(false)]
		public virtual int FirstRowInPage {
			// Integer division: a scroll position of 40 with RowHeight 16 gives row 2, the row
			// that is partly visible at the top.
			get {return VertScrollBar.Position / RowHeight;}
		}
		/// <summary>
		/// Gets reference of the nxGridControl obejct,which contains this GridView 
		/// </summary>
		public InxGridControl GridControl {
			get {return ControlParent;}
		}

		/// <summary>
		/// The grid that holds this view, when it is a NextGrid.
		/// </summary>
		internal NextGrid fGrid {
			get {return GridControl as NextGrid;}
		}

		/// <summary>
		/// The object the editors of this view's columns are opened on: the grid holding the view.
		/// </summary>
		internal object gType {
			get {return fGrid;}
		}

		/// <summary>
		/// Gets or sets color which displayed Cell boarders Default ButtonFace Gray 
		/// </summary>
		[ DefaultValue(typeof(Color), "ButtonFace")]
		public Color GridLinesColor {
			get {return fGridLinesColor;}
			set {
					if (fGridLinesColor != value) {
						fGridLinesColor = value;
						Invalidate();
						if (!IsDesignerCreated) {
							IsDesignerCreated = true;
						}
					}
				}
		}

		/// <summary>
		/// Gets or sets GridLines Style  
		/// </summary>
		[ DefaultValue(nxGridLinesStyle.Normal)]
		public nxGridLinesStyle GridLinesStyle {
			get {return FGridLinesStyle;}
			set {
					if (FGridLinesStyle != value) {
						FGridLinesStyle = value;
						Invalidate();
						if (!IsDesignerCreated) {
							IsDesignerCreated = true;
						}
					}
				}
		}

		/// <summary>
		/// Gets or Sets difference between label start point and grid left extreme, Default value is 2
		/// </summary>
		public int HeaderIndent {
			get {return _HeaderIndent;}
			set {
					if (_HeaderIndent != value) { 
						_HeaderIndent = value;
						Invalidate();					
						if (!IsDesignerCreated) {
							IsDesignerCreated = true;
						}
					}
				}
		}

		[Browsable(false)]
		public virtual Rectangle HorzClippingRectangle {
			get {return new Rectangle(0, 0, ClientRectangle.Width - ContentIndent.Width - VertScrollBar.Width,
							ClientRectangle.Height - ContentIndent.Height);}
		}

		[Browsable(false)]
		public virtual InxScrollBar HorzScrollBar {
			get {return GridControl.HorzScrollBar;}
		}

		/// <summary>
		/// HotCell Point
		/// </summary>
		protected Point HotCell {
			get {return FHotCell;}
			set {
					if (FHotCell != value) {
						FHotCell = value;
						// The hot cell is reported to the host and repainted. Setting EmptyPoint
						// still indexes this[] with that point.
						OnCellActionChanged(FHotCell.X, FHotCell.Y, this[FHotCell.X, FHotCell.Y].HotValue);
						Invalidate(GetCellRectangle(FHotCell.X, FHotCell.Y));
					}
				}
		}

		/// <summary>
		/// Gets whether the insert row is selected; setting it to true adds a new row
		/// </summary>
		[ Browsable(false)]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool InsertRowSelected {
			// True only when this view is the selected view, SelectedRow is 1 and the data has no
			// rows.
			get {return (GridControl.ActiveView != null) && (GridControl.ActiveView == this) && (SelectedRow == 1) && (RowCount == 0);}
			// Setting false does nothing. Setting true always adds a data row, even when one was
			// already added.
			set {
					if (value) {
						Data.Add();
						SelectedRow = 1;
						RefreshRow();
					}
				}
		}

		[Browsable(false)]
		public virtual int LastRowInPage {
			// Capped at RowCount so an almost empty grid does not report rows past its data.
			get {return Math.Min(RowCount, (VertScrollBar.Position + VertClippingRectangle.Height) / RowHeight);}
		}

		[Browsable(false)]
		public virtual int LastRowInView {
			// Counts rows that fit in the vertical clipping height and rounds up for a partial
			// row. A height of 100 with RowHeight 16 gives 6 full rows plus 1 partial, so 7.
			get {return VertClippingRectangle.Height / RowHeight + (VertClippingRectangle.Height % RowHeight != 0 ? 1 : 0);}
		}

		[Browsable(false)]
		public virtual Size PageSize {
			get {return ClippingRectanlge.Size;}
		}

		/// <summary>
		/// PressedCell Point
		/// </summary>
		protected Point PressedCell {
			get {return FPressedCell;}
			set {
					if (FPressedCell != value) {
						FPressedCell = value;
						OnCellActionChanged(FPressedCell.X, FPressedCell.Y, this[FPressedCell.X, FPressedCell.Y].PressedValue);
						Invalidate(GetCellRectangle(FPressedCell.X, FPressedCell.Y));
					}
				}
		}

		/// <summary>
		/// Gets row count
		/// </summary>
		[ Browsable(false)]
		public int RowCount {
			get {return (Data == null ? 0 : Data.NodeCount);}
		}

		/// <summary>
		/// Gets or sets the height (in pixel) of single grid row 
		/// </summary>
		[ DefaultValue(DefaultRowHeight)]
		public int RowHeight {
			get {return fRowHeight;}
			set {
					// Values outside 1–199 are ignored silently. The lower bound also keeps the
					// divisions by RowHeight in this class from hitting zero.
					if ((value > 0) && (value < 200) && (fRowHeight != value)) {
						fRowHeight = value;
						if (!IsDesignerCreated) {
							IsDesignerCreated = true;
						}
					}
				}
		}

		/// <summary>
		/// Gets the total height (in pixel) of all rows
		/// </summary>
		[Browsable(false)]
		public virtual int RowsHeight {
			get {return RowHeight * RowCount;}
		}

		public virtual Size ScrollMax {
			// The largest useful scroll position on each axis: the maximum minus the page size,
			// plus one.
			get {return new Size(HorzScrollBar.Max - HorzScrollBar.PageSize + 1, VertScrollBar.Max - VertScrollBar.PageSize + 1);}
		}

		[ Browsable(false)]
		public Point SelectedCell {
			get {return Data.SelectedCell;}
		}

		/// <summary>
		/// Gets or sets selecting (selected) expecial column 
		/// </summary>
		[ Browsable(false)]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedColumn {
			get {return Data.SelectedColumn;}
			set {Data.SelectedColumn = value;}
		}

		/// <summary>
		/// Gets or sets selecting (selected) expecial row 
		/// </summary>
		[ Browsable(false)]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedRow {
			get {return Data.SelectedRow + 1;}
			set {Data.SelectedRow = value - 1;}
		}

		/// <summary>
		/// Gets or sets value which specifies weather select the whole row 
		/// </summary>
		[ DefaultValue(false)]
		public bool SelectFullRow {
			get {return fSelectFullRow;}
			set {
					if (fSelectFullRow != value) { 
						fSelectFullRow = value;
						Invalidate();
						if (!IsDesignerCreated) {
							IsDesignerCreated = true;
						}
					}
				}
		}

		[Browsable(false)]
		public virtual Rectangle VertClippingRectangle {
			get {return new Rectangle(0, 0, ClientRectangle.Width - ContentIndent.Width, 
							ClientRectangle.Height - ContentIndent.Height - HorzScrollBar.Height);}
		}

		[Browsable(false)]
		public virtual InxScrollBar VertScrollBar {
			get {return GridControl.VertScrollBar;}
		}

		[ Browsable(false)]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public nxGridViews Views {
			get {return GridControl.Views;}
		}

		/// <summary>
		/// Gets width of grid
		/// </summary>
		[ Browsable(false)]
		public int Width{
			// Body width minus the vertical scroll bar and one pixel for the border.
			get {return GridControl.BodyWidth - VertScrollBar.Width - 1;}
		}
		#endregion

		#region protected data
		[Browsable(false)]
		protected InxColumnStylePaint StylePaint {
			get {return GridControl.StylePaint;}
		}

		/// <summary>
		/// Stored cell position which text is (entirli) fittet
		/// </summary>
		[Browsable(false)]
		protected Point TextFitCell {
			get {return FTextFitCell;}
			set {
					if (FTextFitCell != value) {
						FTextFitCell = value;
						// Cell actions are raised only while no tooltip is attached to this view.
						if (FTextFitToolTip == null)
							if (FTextFitCell != nxGridCell.EmptyPoint) {
								OnCellActionChanged(FTextFitCell.X, FTextFitCell.Y, this[FTextFitCell.X, FTextFitCell.Y].TextFitValue);
								Invalidate(GetCellRectangle(FTextFitCell.X, FTextFitCell.Y));
							}
					}
				}
		}

		/// <summary>
		/// Tooltip which receve text fitted
		/// </summary>
		protected ToolTip FTextFitToolTip = null;
		#endregion

		#region public properties
		/// <summary>
		/// Gets a nxGridCell object which is located in the X-th column and Y-th row 
		/// </summary>
		public nxGridCell this[int x, int y] {
			get {return Data[x, y];}
		}

		/// <summary>
		/// Gets a nxGridCell object which is located at given location (in pixel)
		/// </summary>
		public nxGridCell this[Point location] {
			get{return this[GetCellAt(location).X, GetCellAt(location).Y];}
		}

		/// <summary>
		/// Gets a nxGridRow object which is located at given index
		/// </summary>
		public nxGridRow this[int index] {
			get {
					int lPos = index;
				return((nxDataTable)Data).Rows[lPos];
				}
		}
		#endregion

		#region public methods and function
		public virtual void Changed() {
			if (!IsDesignerCreated) {
				IsDesignerCreated = true;
			}
		}

		public bool Exists(int index) {
			return(index >= 0) && (index < RowCount);
		}

		public bool Exists(int X, int Y) {
			return(X >= 0) && (X < Columns.Count) && (Y >= 0) && (Y < RowCount);
		}

		/// <summary>
		/// Precedence is: the cell style, then the column style if the cell's colour is
		/// Color.Empty, then the view's BackColor for negative coordinates.
		/// </summary>
		public Color GetActualCellBackColor(int x, int y) {
			// A row's own colour comes first; then, for a row without one, the colours of the grid's
			// DefaultRow (its AlternateColor on every second row).
			Color rowColor = GetRowColor(x, y, true);
			if (!rowColor.IsEmpty)
				return rowColor;
			return((x >= 0) && (y >= 0) ? 
				this[x, y].BackColor != Color.Empty ?this[x, y].BackColor : 
					this.Columns[x].BackColor : BackColor);
		}

		public Color GetActualCellForeColor(int x, int y) {
			Color rowColor = GetRowColor(x, y, false);
			if (!rowColor.IsEmpty)
				return rowColor;
			return((x >= 0) && (y >= 0) ? 
				this.Columns[x].ForeColor != Color.Empty ? this.Columns[x].ForeColor : 
					ForeColor : ForeColor);
		}

		/// <summary>
		/// The back (or fore) colour row y sets for its cells: its own ColorStyle's, else the one of
		/// the grid's DefaultRow; empty when neither sets one.
		/// </summary>
		private Color GetRowColor(int x, int y, bool back) {
			NextGrid grid = GridControl as NextGrid;
			if ((x < 0) || (grid == null) || !Data.Exists(y))
				return Color.Empty;
			nxColorPair own = Data[y].ColorStyle, common = grid.DefaultRow.ColorStyle;
			if (!back)
				return own.ForeColor.IsEmpty ? common.ForeColor : own.ForeColor;
			if (!own.BackColor.IsEmpty)
				return own.BackColor;
			return (y % 2 == 1) && !grid.DefaultRow.AlternateColor.IsEmpty ? grid.DefaultRow.AlternateColor : common.BackColor;
		}

		public virtual Point GetCellAt(Point location) {
			return new Point(GetColumnAt(location).Index, GetRowAt(location));
		}

		public string GetCellDisplayText(int x, int y) {
			return Columns[x].GetDisplayText(GridControl.OnGetCellValue(x, y, Columns[x].Virtual ? Columns[x].GetColumnValue(this[x, y]) : this[x, y].Value));
		}

		public virtual Rectangle GetCellRectangle(int x, int y) {
			// Returns view coordinates: the column's virtual left and the row's virtual top minus
			// the current scroll positions. Cells that are scrolled away get negative or
			// out-of-page coordinates.
			return new Rectangle(Columns[x].Left - HorzScrollBar.Position, RowHeight * y - VertScrollBar.Position, Columns[x].Width, RowHeight);
		}

		public Rectangle GetCellRectangle(Point location) {
			return GetCellRectangle(GetCellAt(location).X, GetCellAt(location).Y);
		}

		/// <summary>
		/// Gets virtual left top corner location of the specified row (in pixel)
		/// </summary>
		public virtual Rectangle GetCellRectangle(int index) {
			return GetCellRectangle(FirstColumn(index, nxColumnArea.Body).Index, index);
		}

		public virtual nxUserColumn GetColumnAt(Point location) {
			return Columns.GetColumnAt(location.X + HorzScrollBar.Position);
		}

		public virtual Rectangle GetEditRectangle(int X, int Y) {
			return new Rectangle(GetCellRectangle(X, Y).Left + 0 * ContentIndent.Width / 2,
				GetCellRectangle(X, Y).Top + 0, Columns[X].Width - 0 * ContentIndent.Width / 2,
				GetCellRectangle(X, Y).Height - 0);
		}

		/// <summary>
		/// Gets grid line of a given position (range to line extreme) 
		/// </summary>
		public int GetGridSize(nxGridLinePosition position) {
			return GetGridSize(position, GridLinesStyle);
		}

		public virtual int GetHorzScrollOffset(int fromPos, int toPos) {
			return fromPos;
		}

		/// <summary>
		/// Gets row/record index specified by its Location 
		/// </summary>
		public virtual int GetRowAt(Point location) {
			// The location is in view coordinates, so the scroll position is added back before
			// dividing by RowHeight. No range check is done, so the result may be past RowCount or
			// negative.
			return (location.Y + VertScrollBar.Position) / RowHeight;
		}

		public virtual int GetRowCountInPage(int start) {
			int lPos = LastRowInView;
			return(RowCount - start < lPos ? RowCount - start : lPos);
		}

		public virtual Rectangle GetRowRectangle(int index) {
			return new Rectangle(0, RowHeight * index - VertScrollBar.Position, Width, RowHeight);
		}

		/// <summary>
		/// Gets virtual top y-coodinate of the specified row (in pixel)
		/// </summary>
		public virtual int GetRowTop(int index) {
			// Returns -1 for a row that does not exist. Callers that use the result as a top edge
			// or scroll position get -1 in that case.
			return(Exists(index) ? RowHeight * index : -1);
		}

		public virtual int GetVertScrollOffset(int delta) {
			return delta;
		}

		public void Invalidate() {
			// While the grid control is in an update, invalidation is dropped, not queued.
			if ((GridControl != null) && !GridControl.IsUpdating) {
				GridControl.RefreshView(this, GridControl.ClientRectangle);
			}
		}

		public void Invalidate(Rectangle rc) {
			if ((GridControl != null) && !GridControl.IsUpdating) {
				GridControl.RefreshView(this, rc);
			}
		}

		public void Invalidate(Region region) {
			if ((GridControl != null) && !GridControl.IsUpdating) {
				GridControl.RefreshView(this, region);
			}
		}

		public virtual bool IsCellClipped(int x, int y) {
			return ((GetCellRectangle(x, y).Left >= 0) &&
				(GetCellRectangle(x, y).Right <= ClippingRectanlge.Width) &&
				(GetCellRectangle(x, y).Top >= 0) &&
				(GetCellRectangle(x, y).Bottom <= ClippingRectanlge.Bottom)); 
		}

		/// <summary>
		/// Returns value which declares weather the specified cell is painted in hot style.
		/// </summary>
		public virtual bool IsCellHighlighted(int X, int Y) {
			return true;
		}

		public virtual bool IsColumnClipped(int index) {
			return ((GetCellRectangle(index, 0).Left >= 0) &&
				(GetCellRectangle(index, 0).Right <= ClippingRectanlge.Width));
		}

		public virtual void OnDoubleClick(EventArgs e) {
			OnCellDoubleClick(EventArgs.Empty);
			FClickOnSelected = false;
		}

		/// <summary>
		/// The first visible row is saved before the columns handle the key, so the Up and Down
		/// cases can tell whether scrolling already happened.
		/// </summary>
		public virtual void OnKeyDown(KeyEventArgs e) {
			int lFirstRow = FirstRowInPage;
			Columns.OnKeyDown(SelectedCell.X, SelectedCell.Y, e);
			switch(e.KeyCode) {
				// Scrolls by one row only when the key handling in Columns.OnKeyDown did not
				// already move the first visible row. Without this check the view would move
				// twice.
				case Keys.Down: if (FirstRowInPage == lFirstRow) VertScrollBar.Position += RowHeight; break;
				case Keys.End: VertScrollBar.Position = VertScrollBar.Max; break;
				case Keys.Home: VertScrollBar.Position = VertScrollBar.Min; break;
				case Keys.PageDown: VertScrollBar.Position += VertScrollBar.PageSize; break;
				case Keys.PageUp: VertScrollBar.Position -= VertScrollBar.PageSize; break;
				case Keys.Up: if (FirstRowInPage == lFirstRow) VertScrollBar.Position -= RowHeight; break;

				default:
					return;
			}
		}

		public virtual void OnKeyPress(KeyPressEventArgs e) {
			Columns.OnKeyPress(SelectedCell.X, SelectedCell.Y, e);
		}

		public virtual void OnKeyUp(KeyEventArgs e) {
		}


		public virtual void OnMouseDown(MouseEventArgs e) {
			switch(GetColumnAt(new Point(e.X, e.Y))?.Area ?? nxColumnArea.None) {
				case nxColumnArea.Indicator: break;
				case nxColumnArea.Header: break;
				case nxColumnArea.Body: OnCellsMouseDown(e);break;										 
				case nxColumnArea.None: OnEmptyCellsClick(e); break;
			}
		}

		/// <summary>
		/// Clears the hot cell so the last hovered cell is repainted without hot styling.
		/// </summary>
		public virtual void OnMouseLeave(EventArgs e) {
			HotCell = nxGridCell.EmptyPoint;
		}


		public virtual void OnMouseMove(MouseEventArgs e) {
			switch(GetColumnAt(new Point(e.X, e.Y))?.Area ?? nxColumnArea.None) {
				case nxColumnArea.Body: OnCellsMouseMove(e); break;
				case nxColumnArea.None: break;
			}
		
			// Any text-fit tooltip shown by the grid control is hidden on every mouse move.
			if (GridControl.TextFitToolTip != null)
				GridControl.TextFitToolTip.Hide();
		}

		public virtual void OnMouseUp(MouseEventArgs e) {
			switch(GetColumnAt(new Point(e.X, e.Y))?.Area ?? nxColumnArea.None) {
				case nxColumnArea.Body: OnCellsMouseUp(e); break;
			}
		}

		///   overwrite it to show row marker image
		public virtual void OnPaint(PaintEventArgs e) {
			int lFirstRowInPage = FirstRowInPage, lLastRowInPage = LastRowInPage;
			// Nothing is painted when the first visible row comes after the last.
			if (lFirstRowInPage <= lLastRowInPage) {
				OnPaintData(new PaintEventArgs(e.Graphics, ClippingRectanlge));
			}
		}

		public void OnScroll() {
			TextFitCell = nxGridCell.EmptyPoint;
			ScrollToSelected();
		}


		/// <summary>
		/// For an editable column, scrolls so that the selected row's one-based index minus one
		/// sits at the top, then makes sure the selected cell is shown.
		/// </summary>
		public virtual void OnSelectedColumnChanged(int index) {
			if (!Columns[index].ReadOnly)
				VertScrollBar.Position = (SelectedRow - 1) * RowHeight;
			ScrollToSelected();
		}

		public virtual void OnSelectionChanged(int X, int Y) {
			if (!Columns[X].ReadOnly) {
				int lEditCol = Columns.SelectedIndex;
				Columns.SelectedIndex = X;
				Columns.SelectedIndex = lEditCol;
			}
			ScrollToSelected();
		}

		public void RefreshCell(int X, int Y) {
			Invalidate(GetCellRectangle(X, Y));
				NotifyCursorRectChanged();
		}

		public void RefreshCell(int index) {
			RefreshCell(Columns.FirstColumnIndex(),index);
		}

		public virtual void RefreshColumn(InxColumn column, nxColumnArea area) {
			Invalidate();
		}

		public virtual void RefreshItem(int index) {
			RefreshRow(index, false);
		}

		public virtual void RefreshRow() {
			Invalidate();
		}

		public virtual void RefreshRow(int index) {
			RefreshRow(index, false);
		}

		public virtual void RefreshRow(int index, bool includeGrid) {
			if (RowCount > 0) {
				Invalidate(new Rectangle(0, GetRowTop(index),
					(includeGrid ? this.ContentIndent.Width : 0) + ClippingRectanlge.Width, RowHeight));
			}
		}

		public virtual void RefreshRow(int fromPos, int toPos) {
			if (RowCount > 0) {
				int lWidth = ContentIndent.Width + ClippingRectanlge.Width;
				int lFirstRow = FirstRowInPage;
				// The invalidated height covers the rows from lFirstRow to toPos, RowHeight each.
				if (lFirstRow <= toPos)  
					Invalidate(new Rectangle(fromPos, GetRowTop(lFirstRow), lWidth - fromPos, (toPos - lFirstRow + 1) * RowHeight));
			}
		}

		public virtual void ResizeBy(int deltaX, int deltaY) {
			HorzScrollBar.PageSize += deltaX;
			VertScrollBar.PageSize += deltaY;
		}

		public void ScrollToCell(int X, int Y) {
			ScrollToColumn(X);
			ScrollToRow(Y);
		}

		public virtual void ScrollToColumn(int index) {
			Point lMinMax = FirstAndLastInView(index, 0);
			// Scrolls only when the visible range is non-empty. A column left of the range is
			// aligned to the right edge of the fixed columns, which never scroll; a column right
			// of it is aligned to the right edge of the clipping area.
			if (lMinMax.X <= lMinMax.Y) {
				if ((index < lMinMax.X) && (Columns[index].Left >= FixedColsWidth)) HorzScrollBar.Position = Columns[index].Left - FixedColsWidth;
				else if (index > lMinMax.Y) HorzScrollBar.Position = Columns[index].Right - ClippingRectanlge.Width;
			}
		}

		public virtual void ScrollToRow(int index) {
			// When the row is at or below the first visible row, the view scrolls only if the row
			// is past the last full row. In that case the row is aligned to the bottom of the
			// vertical clipping area.
			if (index >= FirstRowInPage) {
				if (index < FirstRowInPage ) VertScrollBar.Position = GetRowTop(index);
				else if (index > LastRowInPage - 1) VertScrollBar.Position =
							GetRowTop(index) - VertClippingRectangle.Height + RowHeight;
	
			}
			else VertScrollBar.Position = GetRowTop(index);
		}

		public void ScrollToSelected() {
			ScrollToCell(SelectedCell.X, SelectedCell.Y);
		}

		public virtual void ShowRow(int index, bool show, bool permanent) {
		}

		public virtual void TryRefreshRow(int index) {
			if (Exists(index)) RefreshRow(index);
		}
		#endregion


		#region protected methods and function
		internal virtual void Reset() {}

		virtual protected void DrawGridLines(PaintEventArgs e, Rectangle r, Color bottom, Color right) {
			switch(GridLinesStyle) {
				default:
					// Left and bottom lines use the bottom colour, and right and top lines use the
					// right colour.
					Pen lPen = new Pen(bottom);
					e.Graphics.DrawLine(lPen, r.Left, r.Top, r.Left, r.Bottom);
					e.Graphics.DrawLine(lPen, r.Left, r.Bottom, r.Right, r.Bottom);
					lPen.Color = right;
					e.Graphics.DrawLine(lPen, r.Right, r.Top, r.Right, r.Bottom);
					e.Graphics.DrawLine(lPen, r.Left, r.Top, r.Right, r.Top);
					break;
			}
		}

		protected virtual void OnBodyMouseDown(MouseEventArgs e) {
			
		}

		protected virtual void OnBodyMouseMove(MouseEventArgs e) {
		}

		protected virtual void OnBodyMouseUp(MouseEventArgs e) {
		}

		protected void OnCellActionChanged(int X, int Y, object value) {
			switch(GetCellActionStyle(X, Y)) {
				// Only Cell and Row action styles forward the change to the host. Other styles
				// ignore it.
				case  nxCellActionStyle.Cell : case  nxCellActionStyle.Row :
					OnCellActionChanged(Data[X, Y], Y, value);
					break;
			}
		}

		protected virtual void OnCellsMouseDown(MouseEventArgs e) {
			Point lPoint = GetCellAt(new Point(e.X, e.Y));
			switch(Columns[lPoint.X].Area) {
				case nxColumnArea.Body:
					OnBodyMouseDown(e);
					// The grid selects the cell on a left press only; a middle one shows the roll shadow.
					if (e.Button == MouseButtons.Left)
						OnSelectionChanged(lPoint.X, lPoint.Y);
					break;
			}
		}

		protected virtual void OnCellsMouseMove(MouseEventArgs e) {
			Point lPoint = GetCellAt(new Point(e.X, e.Y)); 
			switch(Columns[lPoint.X].Area) {
				case nxColumnArea.Body: OnBodyMouseMove(e); break;
			}
		}

		protected virtual void OnCellsMouseUp(MouseEventArgs e) {
			Point lPoint = GetCellAt(new Point(e.X, e.Y));
			switch(Columns[lPoint.X].Area) {
				case nxColumnArea.Body: OnBodyMouseUp(e); break;
				default:
					break;
			}
		}

		protected virtual void OnEmptyCellsClick(MouseEventArgs e) {}

		protected void OnGetCellColor(nxCellColorEventArgs e) {
			if (GetCellColor != null) {
				this.GetCellColor(this, e);
			}
		}

		protected virtual void OnPaintData(PaintEventArgs e) {
			int i, j, lFirst, lLast;
			// The top row index is the view's first row in the page, which counts each row's own
			// height where the view has them. LastRowInView counts partial rows, so the bottom
			// index can pass the last row; the inner loop caps it at RowCount - 1.
			int lTopLineIndex = FirstRowInPage;
			int lBottomRowIndex = lTopLineIndex + LastRowInView;
			lFirst = FirstColumnIndex(); lLast = LastColumnIndex();
			e.Graphics.SetClip(e.ClipRectangle);
			for(i = lFirst; i <= lLast; i++) {
				if (Columns[i].Area == nxColumnArea.Body) {
					for(j = lTopLineIndex; j <= Math.Min(lBottomRowIndex, RowCount - 1); j++) {
						if (!ShowRow(j)) continue;
						PaintCell(e, GetCellRectangle(i, j), i, j);
					}
					// After the data rows of each body column, a strip half the content indent
					// wide and one row high is painted one row below the bottom row index, filling
					// the space past the last rendered row.
					PaintEmptyCell(e, new Rectangle((lLast == Columns.LastColumnIndex(nxColumnArea.Body) ?
						Columns.LastColumn(nxColumnArea.Body).Right : GetCellRectangle(lLast, 0).Right) - HorzScrollBar.Position,
					(lBottomRowIndex + 1) * RowHeight - VertScrollBar.Position, ContentIndent.Width / 2, RowHeight),
						i, j);
				}
			}
			// Restores the clip to ClientRectangle, which is not the area that was set before this
			// method ran.
			e.Graphics.SetClip(ClientRectangle);
		}

		protected void PaintCell(PaintEventArgs e, Rectangle cellRectangle, int X, int Y) {
			Color lBackColor = Color.Empty, lForeColor = Color.Empty;
			PaintCellBackground(e, cellRectangle, X, Y, ref lBackColor, ref lForeColor);
			PaintCellContent(e, cellRectangle, X, Y, lBackColor, lForeColor);
			// Cells that lie wholly left of zero or past the clipping width still get their
			// background, but the action style is not drawn for them.
			if ((cellRectangle.Right > 0) && (cellRectangle.Left < ClippingRectanlge.Width)) 
			switch(StylePaint.Data.CellActionStyle) {
				case nxCellActionStyle.Cell: 
					StylePaint.Data.Cell(e.Graphics, cellRectangle, X, Y, lBackColor, lForeColor, HotCell, PressedCell, Focused);
					break;
				case nxCellActionStyle.Row:
					// In row action style the selected row (SelectedRow - 1 in zero-based terms)
					// is left to the selection pattern drawn below and gets no row style.
					if (Y != SelectedRow - 1)
						StylePaint.Data.Row(e.Graphics, cellRectangle, X, Y, lBackColor, lForeColor, HotCell, PressedCell);
					break;
			}
			// SelectedRow is one-based, while Y is a zero-based data row index, so row Y is the
			// selected row when SelectedRow equals Y + 1. With SelectFullRow every cell in that
			// row gets the selection pattern; without it, only the cell in SelectedColumn does.
			// Every cell of a row among the selected rows (MultiSelect) gets it too.
			if  (((SelectedRow == Y + 1) && ((X == SelectedColumn) || (SelectFullRow))) || Data[Y].Selected) 
				DrawPattern(e.Graphics, cellRectangle, GridControl.SelectionColor,
					GridControl.SelectionColor, GridControl.SelectionUnfocusedColor,
					GridControl.Focused, false);

			// Grid lines are skipped on the selected row so they do not paint over the selection
			// pattern. The rectangle grows by one pixel up and left so neighbouring cells share
			// their border lines.
			if ( (GridLinesStyle != nxGridLinesStyle.None) && (SelectedRow != Y+1)) 
				DrawGridLines(e,
					new Rectangle(cellRectangle.Left - 1, cellRectangle.Top - 1, cellRectangle.Width + 1, cellRectangle.Height + 1),
					GridLinesColor, GridLinesColor);
		}

		/// <summary>
		/// Resolves both colours before painting (the grid's AlternatingRowColor for the odd rows),
		/// then passes them to OnGetCellColor for the host; the colours the handler leaves in the
		/// event args are the ones the cell is painted with.
		/// </summary>
		protected void PaintCellBackground(PaintEventArgs e, Rectangle cellRectangle, int x, int y, ref Color backColor, ref Color foreColor) {
			backColor = GetActualCellBackColor(x, y);
			foreColor = GetActualCellForeColor(x, y);
			NextGrid lGrid = GridControl as NextGrid;
			if ((y % 2 == 1) && (lGrid != null) && !lGrid.AlternatingRowColor.IsEmpty)
				backColor = lGrid.AlternatingRowColor;
			nxCellColorEventArgs lColorArgs = new nxCellColorEventArgs(x, y, backColor, foreColor);
			OnGetCellColor(lColorArgs);
			backColor = lColorArgs.BackColor;
			foreColor = lColorArgs.ForeColor;
			// Widens the rectangle by GridLinesThickness on each side and fills it with
			// BorderBrush, then shrinks it back by the same amount for the back colour. The border
			// brush therefore shows only in the strips at the left and right edges.
			Rectangle lRect = new Rectangle(cellRectangle.Left - GridLinesThickness, cellRectangle.Top, 
				cellRectangle.Width + 2 * GridLinesThickness, cellRectangle.Height);
			e.Graphics.FillRectangle(BorderBrush, lRect );
			lRect.Inflate(-GridLinesThickness, 0);
			e.Graphics.FillRectangle(new SolidBrush(backColor), lRect);
		}

		protected void PaintEmptyCell(PaintEventArgs e, Rectangle cellRectangle, int X, int Y) {
			if ((cellRectangle.Right > 0))
				e.Graphics.FillRectangle(new SolidBrush(BackColor), cellRectangle);
		}

		protected void SetCapturedView(int X, int Y){
			SetCapturedView(new Point(X, Y));
		}

		/// <summary>
		/// A point outside every column clears the captured view.
		/// </summary>
		protected void SetCapturedView(Point location) {
			nxUserColumn lColumn =  GetColumnAt(location);
			if (lColumn != null) { 
				FCapturedView = lColumn.View;
			}
			else
				FCapturedView = null;
		}

		protected void UnsetCapturedView() {
			FCapturedView = null;
		}
	
		protected void UpdateCapturedView() {
		}
		#endregion

		#region view state and helpers
		private Color FBackColor = Color.Empty;
		private SolidBrush FBorderBrush = null;
		private Color FForeColor = Color.Empty;
		private int FGridLinesThickness = 1;
		private bool FIsDesignerCreated = false;
		private Point FLocation = Point.Empty;
		private string FName = string.Empty;

		/// <summary>
		/// Background of the cells without a colour of their own; the grid's BackColor unless set.
		/// </summary>
		public Color BackColor {
			get {return FBackColor.IsEmpty && GridControl is Control ? ((Control)GridControl).BackColor : FBackColor;}
			set {
					if (FBackColor != value) {
						FBackColor = value;
						Invalidate();
					}
				}
		}

		/// <summary>
		/// Text colour of the cells without a colour of their own; the grid's ForeColor unless set.
		/// </summary>
		public Color ForeColor {
			get {return FForeColor.IsEmpty && GridControl is Control ? ((Control)GridControl).ForeColor : FForeColor;}
			set {
					if (FForeColor != value) {
						FForeColor = value;
						Invalidate();
					}
				}
		}

		/// <summary>
		/// Width in pixels of the lines between cells.
		/// </summary>
		[DefaultValue(1)]
		public int GridLinesThickness {
			get {return FGridLinesThickness;}
			set {
					if ((value >= 0) && (FGridLinesThickness != value)) {
						FGridLinesThickness = value;
						Invalidate();
					}
				}
		}

		/// <summary>
		/// Set once a property of the view has been changed from its default, so the view counts
		/// as made by its user rather than by the grid.
		/// </summary>
		[Browsable(false)]
		public bool IsDesignerCreated {
			get {return FIsDesignerCreated;}
			set {FIsDesignerCreated = value;}
		}

		/// <summary>
		/// Where the view is placed on the grid control.
		/// </summary>
		[Browsable(false)]
		public Point Location {
			get {return FLocation;}
			set {FLocation = value;}
		}

		public string Name {
			get {return FName;}
			set {FName = value == null ? string.Empty : value;}
		}

		/// <summary>
		/// Brush of the strips that edge the cells: the grid lines colour, or the background when
		/// the view shows no grid lines.
		/// </summary>
		protected Brush BorderBrush {
			get {
					Color lColor = GridLinesStyle == nxGridLinesStyle.None ? BackColor : GridLinesColor;
					if ((FBorderBrush == null) || (FBorderBrush.Color != lColor)) {
						if (FBorderBrush != null) FBorderBrush.Dispose();
						FBorderBrush = new SolidBrush(lColor);
					}
					return FBorderBrush;
				}
		}

		/// <summary>
		/// The grid control this view belongs to, through the views collection that holds it.
		/// </summary>
		protected InxGridControl ControlParent {
			get {return Collection == null ? null : Collection.Owner;}
		}

		protected bool Focused {
			get {return GridControl.Focused;}
		}

		/// <summary>
		/// Draws the selection mark over a cell: a translucent fill and a frame in the focused
		/// colours, or in the unfocused colour while the grid has no focus; dotted draws the frame
		/// dotted.
		/// </summary>
		protected void DrawPattern(Graphics g, Rectangle r, Color fillColor, Color frameColor, Color unfocusedColor, bool focused, bool dotted) {
			Color lFill = focused ? fillColor : unfocusedColor;
			using (SolidBrush lBrush = new SolidBrush(Color.FromArgb(96, lFill))) {
				g.FillRectangle(lBrush, r);
			}
			using (Pen lPen = new Pen(focused ? frameColor : unfocusedColor)) {
				if (dotted) lPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
				g.DrawRectangle(lPen, r.Left, r.Top, r.Width - 1, r.Height - 1);
			}
		}

		/// <summary>
		/// The first and last columns (X and Y) that lie wholly inside the clipping area right of
		/// the fixed columns, or, when none does, partly; X is greater than Y when none does.
		/// </summary>
		protected Point FirstAndLastInView(int index, int row) {
			int lFirst = -1, lLast = -2, lPartFirst = -1, lPartLast = -2;
			int lLeft = HorzScrollBar.Position + FixedColsWidth, lRight = HorzScrollBar.Position + ClippingRectanlge.Width;
			for (int i = 0; i < Columns.Count; i++) {
				if (!Columns[i].Visible) continue;
				// Measured as the scroll bar's page, where ScrollToColumn puts a column's edges.
				if ((Columns[i].Left >= lLeft) && (Columns[i].Right <= lRight)) {
					if (lFirst < 0) lFirst = i;
					lLast = i;
				}
				else if ((Columns[i].Right > lLeft) && (Columns[i].Left < lRight)) {
					if (lPartFirst < 0) lPartFirst = i;
					lPartLast = i;
				}
			}
			// Columns wider than the page: the ones that show in part count as in view.
			if (lFirst < 0) return new Point(lPartFirst, lPartLast);
			return new Point(lFirst, lLast);
		}

		/// <summary>
		/// Width of the columns that stay in place left of the scrolled ones: none here.
		/// </summary>
		protected virtual int FixedColsWidth {
			get { return 0; }
		}

		/// <summary>
		/// The first visible column of area, or null.
		/// </summary>
		protected nxUserColumn FirstColumn(int index, nxColumnArea area) {
			for (int i = 0; i < Columns.Count; i++)
				if (Columns[i].Visible && (Columns[i].Area == area)) return Columns[i];
			return null;
		}

		/// <summary>
		/// Whether the view shows row index: the rows that exist and are not hidden or filtered
		/// out.
		/// </summary>
		protected virtual bool ShowRow(int index) {
			return Exists(index) && Data[index].Shown;
		}

		protected int FirstColumnIndex() {
			for (int i = 0; i < Columns.Count; i++)
				if (Columns[i].Visible) return i;
			return 0;
		}

		protected int LastColumnIndex() {
			for (int i = Columns.Count - 1; i >= 0; i--)
				if (Columns[i].Visible) return i;
			return -1;
		}

		protected nxCellActionStyle GetCellActionStyle(int X, int Y) {
			return StylePaint.Data.CellActionStyle;
		}

		/// <summary>
		/// Size of the grid line at position: the line thickness when the style draws lines there,
		/// 0 otherwise.
		/// </summary>
		public int GetGridSize(nxGridLinePosition position, nxGridLinesStyle style) {
			switch (style) {
				case nxGridLinesStyle.None: return 0;
				case nxGridLinesStyle.HorizontalOnly:
					return (position == nxGridLinePosition.Top) || (position == nxGridLinePosition.Bottom) ||
						(position == nxGridLinePosition.TopBottom) ? GridLinesThickness : 0;
				case nxGridLinesStyle.VerticalOnly:
					return (position == nxGridLinePosition.Left) || (position == nxGridLinePosition.Right) ||
						(position == nxGridLinePosition.LeftRight) ? GridLinesThickness : 0;
				default: return GridLinesThickness;
			}
		}

		/// <summary>
		/// Keeps the in-place editor over the cell it edits after the cell has moved.
		/// </summary>
		protected void NotifyCursorRectChanged() {
			InxInplaceEdit lEdit = GridControl.InplaceEdit;
			if ((lEdit != null) && lEdit.Visible && (GridControl.EditingRow >= 0) && Exists(GridControl.EditingCol, GridControl.EditingRow))
				lEdit.Bounds = GetEditRectangle(GridControl.EditingCol, GridControl.EditingRow);
		}

		protected void OnCellActionChanged(nxGridCell cell, int Y, object value) {
			if (cell != null)
				GridControl.OnCellStateChanged(new nxCellEventArgs(cell.Location.X, Y));
		}

		protected void OnCellDoubleClick(EventArgs e) {
			if (Exists(SelectedCell.X, SelectedCell.Y))
				GridControl.OnCellDoubleClick(new nxCellEventArgs(SelectedCell.X, SelectedCell.Y));
		}

		/// <summary>
		/// Paints the cell's value through its column's view, then lets the grid's handlers draw
		/// over it.
		/// </summary>
		protected void PaintCellContent(PaintEventArgs e, Rectangle cellRectangle, int X, int Y, Color backColor, Color foreColor) {
			nxUserColumn lColumn = Columns[X];
			nxGridCell lCell = this[X, Y];
			InxColumnView lView = lColumn.View;
			object lValue = GridControl.OnGetCellValue(X, Y, lColumn.Virtual ? lColumn.GetColumnValue(lCell) : (lCell == null ? null : lCell.Value));
			nxCellPaintState lState = ((SelectedRow == Y + 1) && ((X == SelectedColumn) || SelectFullRow)) || Data[Y].Selected ? nxCellPaintState.Selected : 0;
			if (GridControl.Focused) lState |= nxCellPaintState.Focused;
			if (lView != null) {
				lView.Owner = GridControl as Control;
				lView.Column = lColumn;
				lView.Cell = lCell;
				lView.Row = Data[Y];
				lView.CellState = lState;
				lView.ClientRectangle = cellRectangle;
				// What the view draws stays inside its cell.
				System.Drawing.Drawing2D.GraphicsState lState2 = e.Graphics.Save();
				e.Graphics.SetClip(cellRectangle, System.Drawing.Drawing2D.CombineMode.Intersect);
				lView.OnPaint(e, backColor, foreColor, lValue);
				e.Graphics.Restore(lState2);
			}
			GridControl.OnDrawCellContent(e, new nxCellPaintEventArgs(X, Y, cellRectangle, lState));
		}
		#endregion
		#endregion
	}

}
