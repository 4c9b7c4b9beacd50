using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
	/// <summary>
	/// The members of the row view that tie it to its grid control: the selection as a record
	/// cursor, the mouse, the header buttons, sorting by a header click and the painting helpers
	/// of the views derived from it. Row indexes count the rows the view shows, from 0.
	/// </summary>
	public partial class nxRowGridView
	{
		private bool fColorGrid = true;
		private nxGridDataset fDataset = null;
		private int fLastSelected = -1;
		private nxViewMouseState fMouseTimer = null;
		private bool fReadOnly = false;

		#region nxSlidesEventArgs
		/// <summary>
		/// Data of the slide paint events: where the slide is drawn and which row it shows.
		/// </summary>
		public class nxSlidesEventArgs : EventArgs
		{
			private int fColumn;
			private PaintEventArgs fPaintArgs;
			private Point fLocation;
			private Rectangle fRectangle;
			private int fRow;

			public nxSlidesEventArgs(Point location, PaintEventArgs paintArgs, Rectangle rectangle, int row, int column)
			{
				fLocation = location;
				fPaintArgs = paintArgs;
				fRectangle = rectangle;
				fRow = row;
				fColumn = column;
			}

			public int Column
			{
				get { return fColumn; }
			}

			public Point Location
			{
				get { return fLocation; }
			}

			public PaintEventArgs PaintArgs
			{
				get { return fPaintArgs; }
			}

			public Rectangle Rectangle
			{
				get { return fRectangle; }
			}

			public int Row
			{
				get { return fRow; }
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Whether the view paints its header and footer bands in the colour scheme's colours.
		/// </summary>
		[DefaultValue(true)]
		public bool ColorGrid
		{
			get { return fColorGrid; }
			set
			{
				if (fColorGrid != value)
				{
					fColorGrid = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// The selected row as a record cursor.
		/// </summary>
		[Browsable(false)]
		public nxGridDataset Dataset
		{
			get
			{
				if (fDataset == null)
					fDataset = new nxGridDataset(this);
				return fDataset;
			}
		}

		/// <summary>
		/// A read-only view selects and scrolls but does not edit, resize or drag columns.
		/// </summary>
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get { return fReadOnly; }
			set { fReadOnly = value; }
		}

		protected bool AllowMultiSelect
		{
			get { return GridControl.MultiSelect; }
		}

		/// <summary>
		/// The view's area with the frame around it.
		/// </summary>
		protected Rectangle BorderRectangle
		{
			get { return new Rectangle(Location.X, Location.Y + GridControl.HeaderHeight, GridControl.BodyWidth, GridControl.BodyHeight); }
		}

		/// <summary>
		/// Whether the view may raise its paint and cell events: not while the grid is updating.
		/// </summary>
		protected bool CanFireEvents
		{
			get { return (GridControl != null) && !GridControl.IsUpdating; }
		}

		protected bool Capture
		{
			get { return ((Control)GridControl).Capture; }
			set { ((Control)GridControl).Capture = value; }
		}

		/// <summary>
		/// Width of a fixed column: the width of the first column.
		/// </summary>
		protected int ColHeaderWidth
		{
			get { return Columns.Count > 0 ? Columns[0].Width : 0; }
		}

		/// <summary>
		/// The number of rows the view shows.
		/// </summary>
		protected int Count
		{
			get { return RowCount; }
		}

		protected Cursor Cursor
		{
			get { return GridControl.Cursor; }
			set { GridControl.Cursor = value; }
		}

		/// <summary>
		/// True while the grid is being designed in a form designer.
		/// </summary>
		protected bool Design
		{
			get
			{
				Control control = GridControl as Control;
				return (control != null) && (control.Site != null) && control.Site.DesignMode;
			}
		}

		/// <summary>
		/// The column drag box while a column is being dragged.
		/// </summary>
		protected nxColumnDragBox fDB
		{
			get { return FColumnDragBox; }
		}

		protected NextGrid Grid
		{
			get { return GridControl as NextGrid; }
		}

		protected ImageList Images
		{
			get { return Grid == null ? null : Grid.ImageList; }
		}

		/// <summary>
		/// The column selected before a Shift-click on the indicator, -1 for none.
		/// </summary>
		protected int LastSelected
		{
			get { return fLastSelected; }
			set { fLastSelected = value; }
		}

		/// <summary>
		/// Left edge of the view on the screen.
		/// </summary>
		protected int Left
		{
			get { return GridControl.PointToScreen(Location).X; }
		}

		protected static Keys ModifierKeys
		{
			get { return Control.ModifierKeys; }
		}

		protected static Point MousePosition
		{
			get { return Control.MousePosition; }
		}

		/// <summary>
		/// Where the mouse is over the view: the header column, and the row it is over or pressed.
		/// </summary>
		protected nxViewMouseState MouseTimer
		{
			get
			{
				if (fMouseTimer == null)
					fMouseTimer = new nxViewMouseState(this);
				return fMouseTimer;
			}
		}

		/// <summary>
		/// How far the columns are scrolled to the left, in pixels.
		/// </summary>
		protected int OffsetX
		{
			get { return HorzScrollBar.Position; }
			set { HorzScrollBar.Position = value; }
		}

		protected int ProtectedFixedCols
		{
			get { return FFixedCols; }
		}

		protected InxScrollBar ProtectedVertScrollBar
		{
			get { return GridControl.VertScrollBar; }
		}

		/// <summary>
		/// The column whose right edge is being dragged.
		/// </summary>
		protected nxUserColumn ResizingColumn
		{
			get { return FResizingColumn as nxUserColumn; }
			set { FResizingColumn = value; }
		}

		/// <summary>
		/// The current row counted from 1, with 0 for the insert row.
		/// </summary>
		protected int RowId
		{
			get { return GridControl.InsertRowSelected ? 0 : SelectedRow; }
			set
			{
				GridControl.InsertRowSelected = value == 0;
				if (value > 0)
					SelectedRow = value;
				RefreshRow();
			}
		}

		/// <summary>
		/// The grid's top-level rows; the view shows them with their children, indexed as Data.
		/// </summary>
		[Browsable(false)]
		public nxGridRows Rows
		{
			get { return Grid.Rows; }
		}

		/// <summary>
		/// The editor of the selected cell; setting null puts it away without keeping its text.
		/// </summary>
		protected InxInplaceEdit SelectedCellEditor
		{
			get { return GridControl.InplaceEdit; }
			set
			{
				if ((value == null) && (Grid != null))
					Grid.CancelEditing();
			}
		}

		/// <summary>
		/// Top edge of the view on the screen.
		/// </summary>
		protected int Top
		{
			get { return GridControl.PointToScreen(Location).Y; }
		}
		#endregion

		#region Rows and layout
		/// <summary>
		/// The cell area, taken from the top of the body when withHeader is set.
		/// </summary>
		public Rectangle GetCellsRectangle(bool withHeader)
		{
			if (ShowHeader && !withHeader)
				return new Rectangle(DataRectangle.Left, HeaderRectangle.Bottom, DataRectangle.Width, BodyRectangle.Bottom - HeaderRectangle.Bottom);
			return new Rectangle(DataRectangle.Left, BodyRectangle.Top, DataRectangle.Width, BodyRectangle.Height);
		}

		/// <summary>
		/// Height of row index; the insert row (-1) takes the view's row height.
		/// </summary>
		protected int GetMinHeight(int index)
		{
			if ((index >= 0) && (index < Count))
				return Data[index].Height;
			return RowHeight;
		}

		/// <summary>
		/// The area of the rows fromPos to toPos, across the whole width of the data.
		/// </summary>
		public Rectangle GetRowsRectangle(int fromPos, int toPos)
		{
			Rectangle first = GetCellRectangle(0, Math.Min(fromPos, toPos));
			Rectangle last = GetCellRectangle(0, Math.Max(fromPos, toPos));
			return Rectangle.FromLTRB(DataRectangle.Left, first.Top, DataRectangle.Right, last.Bottom);
		}

		protected override bool ShowRow(int index)
		{
			return (index >= 0) && (index < Count) && Data[index].Shown;
		}

		/// <summary>
		/// The first row whose top lies at or below a pixel offset from the top of the first row:
		/// the row the view starts with at that scroll position, so that the last row can be
		/// scrolled wholly into view.
		/// </summary>
		protected int RowAtOffset(int offset)
		{
			int top = 0;
			int last = 0;
			for (int i = 0; i < Count; i++)
			{
				if (!ShowRow(i))
					continue;
				if (top >= offset)
					return i;
				top += GetItemHeight(i);
				last = i;
			}
			return last;
		}

		/// <summary>
		/// The pixel offset of row index from the top of the first row, rows as high as the view
		/// draws them.
		/// </summary>
		protected int RowOffset(int index)
		{
			int result = 0;
			for (int i = 0; (i < index) && (i < Count); i++)
				if (ShowRow(i))
					result += GetItemHeight(i);
			return result;
		}

		/// <summary>
		/// Puts the view back into its state before any mouse or keyboard action.
		/// </summary>
		protected void GridInitialize()
		{
			fHoverColumn = null;
			FDownColumn = null;
			FHotHeaderButton = null;
			FPressedHeaderButton = null;
			FResizingColumn = null;
			FResizingReadyColumn = null;
			FMouseDownLocation = new Point(-1, -1);
			fLastSelected = -1;
			Invalidate();
		}

		/// <summary>
		/// Puts the in-place editor over the selected cell of column when the grid is editing.
		/// </summary>
		protected void LayoutEditor(InxColumn column)
		{
			InxInplaceEdit edit = GridControl.InplaceEdit;
			if ((edit != null) && edit.Visible && (GridControl.EditingRow >= 0) && (column.Index == GridControl.EditingCol))
				edit.Bounds = GetEditRectangle(column.Index, GridControl.EditingRow);
		}

		protected void BeginUpdate()
		{
			if (Grid != null)
				Grid.BeginUpdate();
		}

		protected void EndUpdate()
		{
			if (Grid != null)
				Grid.EndUpdate();
		}

		protected void RefreshClient(Rectangle rc)
		{
			Invalidate(rc);
		}

		/// <summary>
		/// Repaints rc, and the header as well when the mouse is over a header column.
		/// </summary>
		protected void RefreshView(Rectangle rc, int headerColumn)
		{
			Invalidate(rc);
			if (headerColumn > -1)
				Invalidate(HeaderRectangle);
		}

		/// <summary>
		/// Writes a value being edited into its cell and leaves the editor open.
		/// </summary>
		protected void TryUpdateData()
		{
			InxInplaceEdit edit = GridControl.InplaceEdit;
			if ((edit != null) && edit.Visible)
				GridControl.AssignEditing(false);
		}
		#endregion

		#region Screen and mouse
		/// <summary>
		/// The column drag box reports its moves and its drop here.
		/// </summary>
		internal void DragBoxMoved(object sender, MouseEventArgs e, Point location)
		{
			FMovingPoint = PointToClient(location);
			OnDragBoxMove(sender, e, location);
		}

		internal void DragBoxDropped(object sender, MouseEventArgs e, Point location)
		{
			FMovingPoint = PointToClient(location);
			EndColumnDragging(false);
			OnDragBoxDrop(sender, e, location);
		}

		internal void DragBoxCancelled(object sender)
		{
			// The columns stay as they were; the box is put away as after a drop.
			EndColumnDragging(true);
			OnDragBoxDrop(sender, null, Point.Empty);
		}

		/// <summary>
		/// A press in the data area goes to the cell under the mouse.
		/// </summary>
		protected void OnDataMouseDown(MouseEventArgs e)
		{
			if ((GetColumnAt(e.Location) != null) && (GetRowAt(e.Location) >= 0))
				OnCellsMouseDown(e);
		}

		protected Point mousePoint()
		{
			return PointToClient(MousePosition);
		}

		protected Point PointToClient(Point p)
		{
			return GridControl.PointToClient(p);
		}

		protected Point PointToScreen(Point p)
		{
			return GridControl.PointToScreen(p);
		}

		protected Rectangle RectangleToScreen(Rectangle r)
		{
			return ((Control)GridControl).RectangleToScreen(r);
		}
		#endregion

		#region Selection
		protected void ClearSelections()
		{
			if (Grid != null)
				Grid.RowsDeselectAll();
		}

		/// <summary>
		/// Starts editing the selected row's cell of column index.
		/// </summary>
		protected void EditColumn(int index)
		{
			if (ReadOnly || (SelectedCell.Y < 0))
				return;
			GridControl.EditCell(index, SelectedCell.Y, GridControl.AssignCellValue(index, SelectedCell.Y));
		}

		/// <summary>
		/// The double click of the current cell: edits the insert row's cell when the insert row
		/// is current, otherwise reports the double click of the cell.
		/// </summary>
		protected void Event_DblClick(EventArgs e)
		{
			if ((RowId == 0) && !ReadOnly)
				GridControl.EditInsertCell(Math.Max(0, Columns.SelectedIndex), null);
			else
				OnCellDoubleClick(e);
		}

		/// <summary>
		/// Moves the selection one column to the right (forward) or left, over hidden columns,
		/// staying in the row.
		/// </summary>
		protected void MoveByColumn(bool forward, Keys modifiers)
		{
			int column = SelectedCell.X;
			int step = forward ? 1 : -1;
			for (int i = column + step; (i >= 0) && (i < Columns.Count); i += step)
			{
				if (Columns[i].Visible)
				{
					GridControl.SelectCell(i, Math.Max(0, SelectedCell.Y), modifiers);
					return;
				}
			}
		}

		/// <summary>
		/// Moves the selection one row down (forward) or up, in the same column.
		/// </summary>
		protected void MoveByRow(bool forward, Keys modifiers)
		{
			if (Count == 0)
				return;
			int step = forward ? 1 : -1;
			int row = SelectedCell.Y < 0 ? 0 : SelectedCell.Y + step;
			// Hidden and filtered rows are passed over; at either end the selection stays.
			while ((row >= 0) && (row < Count) && !ShowRow(row))
				row += step;
			if ((row >= 0) && (row < Count))
				GridControl.SelectCell(Math.Max(0, SelectedCell.X), row, modifiers);
		}

		protected void SelectRows(int row, int column)
		{
			GridControl.SelectCell(column, row, ModifierKeys);
		}
		#endregion

		#region Header
		/// <summary>
		/// The header cell of column.
		/// </summary>
		protected Rectangle GetHeaderRect(InxColumn column)
		{
			Rectangle rc = HeaderRectangle;
			foreach (nxUserColumn item in Columns)
			{
				// The first FixedCols columns do not scroll.
				if (item.Index == FixedCols)
					rc.X -= OffsetX;
				if (!item.Visible)
					continue;
				rc.Width = item.ProtectedWidth;
				if (item == column)
					return rc;
				rc.X += rc.Width;
			}
			return Rectangle.Empty;
		}

		protected int GetHeaderHeight(InxColumn column)
		{
			return HeaderHeight;
		}

		/// <summary>
		/// The column whose header button is at location, or null. Only the column under the mouse
		/// counts: a scrolled button under the fixed columns is not painted there.
		/// </summary>
		protected InxColumn GetColumnButtonHitTest(Point location)
		{
			foreach (nxUserColumn column in Columns)
			{
				if (column.Visible && column.ProtectedFilterButtonVisible && GetHeaderButtonRect(column).Contains(location) && (GetColumnAt(location) == column))
					return column;
			}
			return null;
		}

		/// <summary>
		/// Shows column's header button as hot, the one shown before as normal again; null clears
		/// it.
		/// </summary>
		protected void DrawHottrackedItem(InxColumn column)
		{
			if (HotHeaderButton == column)
				return;
			InxColumn old = HotHeaderButton;
			HotHeaderButton = column;
			RefreshHeaderButton(old);
			RefreshHeaderButton(column);
		}

		protected void OnColumnHoverChanged(nxUserColumn column)
		{
			Invalidate(HeaderRectangle);
		}

		/// <summary>
		/// A click on a header: its button opens the filter, the header itself sorts its column.
		/// </summary>
		protected void OnHeaderMouseUp(MouseEventArgs e)
		{
			InxColumn down = PressedHeader;
			PressedHeader = null;
			if ((down == null) || ReadOnly)
				return;
			if ((PressedHeaderButton != null) && (GetColumnButtonHitTest(e.Location) == PressedHeaderButton))
				ShowFilterPopup(PressedHeaderButton);
			else if (GetColumnAt(e.Location) == down)
				DoOnColumnHeaderClick((nxUserColumn)down);
			PressedHeaderButton = null;
			Invalidate(HeaderRectangle);
		}

		/// <summary>
		/// Sorts the rows by a sortable column, the other way at each click.
		/// </summary>
		protected void DoOnColumnHeaderClick(nxUserColumn column)
		{
			if ((column == null) || !column.Sortable)
				return;
			// The column becomes the sorted one (and shows its arrow), ascending; a further click reverses it.
			if (!column.Sorted)
				Columns.SetSorted(column);
			else
				column.ReverseSortKind();
			SortRows(column.Index, column.SortKind == nxSortKind.Descending);
		}

		/// <summary>
		/// Orders the grid's rows by their cells in column, the selection staying on its row.
		/// </summary>
		protected void SortRows(int column, bool descending)
		{
			List<nxTreeNode<nxGridCells>> children = Data.Children;
			if ((children == null) || (children.Count < 2))
				return;
			nxGridRow selected = Data.Exists(SelectedCell.Y) ? Data[SelectedCell.Y] : null;
			for (int i = 0; i < children.Count - 1; i++)
			{
				int best = i;
				for (int j = i + 1; j < children.Count; j++)
				{
					int order = CompareValues(CellValue((nxGridRow)children[j], column), CellValue((nxGridRow)children[best], column));
					if (descending ? order > 0 : order < 0)
						best = j;
				}
				if (best != i)
					Data.ExchangeRows(i, best);
			}
			if (selected != null)
				Data.SelectedRow = selected.AbsoluteIndex;
			Invalidate();
		}

		private static object CellValue(nxGridRow row, int column)
		{
			return (column >= 0) && (column < row.Cells.Count) ? row.Cells[column].Value : null;
		}

		/// <summary>
		/// Orders null first, values of one comparable type by their order, others by their text.
		/// </summary>
		private static int CompareValues(object a, object b)
		{
			if (a == null || b == null)
				return (a == null ? 0 : 1) - (b == null ? 0 : 1);
			if ((a.GetType() == b.GetType()) && (a is IComparable))
				return Comparer.Default.Compare(a, b);
			return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCulture);
		}

		/// <summary>
		/// After a column's width has been changed by dragging, the grid lays out its scroll bars
		/// and repaints.
		/// </summary>
		protected void DoAfterResizeColumn(nxUserColumn column)
		{
			GridControl.UpdateScrollBars();
			Invalidate();
		}

		/// <summary>
		/// Shows the lines where the dragged column edges would go, removing the ones shown
		/// before.
		/// </summary>
		protected void DoResizing(Rectangle[] lines)
		{
			Control control = (Control)GridControl;
			foreach (Rectangle line in fResizingLines)
				ControlPaint.FillReversibleRectangle(control.RectangleToScreen(line), Color.Black);
			fResizingLines = lines;
			foreach (Rectangle line in fResizingLines)
				ControlPaint.FillReversibleRectangle(control.RectangleToScreen(line), Color.Black);
		}

		private Rectangle[] fResizingLines = new Rectangle[0];

		/// <summary>
		/// Ends a column drag; when it is not cancelled the column moves to where it was dropped.
		/// </summary>
		protected void EndColumnDragging(bool cancel)
		{
			if (FColumnDragBox == null)
				return;
			FColumnDragBox.EndTracking();
			nxColumnDragBox.Actived = false;
			if (!cancel && (PressedHeader != null))
			{
				int position = GetNearestPosition(PressedHeader, FMovingPoint);
				if ((position >= 0) && (position != PressedHeader.Index) && (position < Columns.Count))
				{
					// Each row's cell moves with its column (ChangeIndex moves it).
					Columns.ChangeIndex(PressedHeader.Index, position);
				}
			}
			PressedHeader = null;
			Invalidate();
		}
		#endregion

		#region Painting
		protected void drawBackground(Graphics g, Rectangle r)
		{
			using (SolidBrush brush = new SolidBrush(BackColor))
				g.FillRectangle(brush, r);
		}

		protected void DrawVertLine(Graphics g, int x, int top, int bottom, Color color)
		{
			using (Pen pen = new Pen(color))
				g.DrawLine(pen, x, top, x, bottom);
		}

		/// <summary>
		/// The difference of two colours: the mean of the differences of their red, green and blue
		/// parts, 0 to 255.
		/// </summary>
		protected int CompareColors(Color a, Color b)
		{
			return (Math.Abs(a.R - b.R) + Math.Abs(a.G - b.G) + Math.Abs(a.B - b.B)) / 3;
		}

		/// <summary>
		/// The background of a row item of the list, icon and slide views: the selection colour
		/// for the selected row, a hot frame for the row under the mouse.
		/// </summary>
		protected void OnDrawingCell(Graphics g, Rectangle r, int row, int column, int mouseDown, int mouseOver)
		{
			bool selected = SelectedCell.Y == row;
			Color back = selected ? (GridControl.Focused ? GridControl.SelectionColor : GridControl.SelectionUnfocusedColor) : BackColor;
			using (SolidBrush brush = new SolidBrush(back))
				g.FillRectangle(brush, r);
			if ((mouseOver == row) || (mouseDown == row))
			{
				using (Pen pen = new Pen(mouseDown == row ? SystemColors.ControlDark : SystemColors.HotTrack))
					g.DrawRectangle(pen, r.Left, r.Top, r.Width - 1, r.Height - 1);
			}
		}

		/// <summary>
		/// Draws the text of a row item as a link: underlined while the mouse is over it.
		/// </summary>
		protected void DisplayLinkLabel(nxPaintLinkLabelEventArgs e)
		{
			if (!Data.Exists(e.Row, e.Column))
				return;
			object value = GridControl.OnGetCellValue(e.Column, e.Row, Data[e.Column, e.Row].Value);
			string text = Columns[e.Column].GetDisplayText(value);
			bool selected = SelectedCell.Y == e.Row;
			Font font = Columns[e.Column].Font != null ? Columns[e.Column].Font : ((Control)GridControl).Font;
			using (Font link = new Font(font, e.MouseOver == e.Row ? font.Style | FontStyle.Underline : font.Style))
			{
				TextRenderer.DrawText(e.PaintArgs.Graphics, text, link, e.Rectangle,
					selected && GridControl.Focused ? GridControl.SelectionForeColor : ForeColor,
					TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
			}
		}

		/// <summary>
		/// The insert row: the band above the rows in which a new row is typed.
		/// </summary>
		protected void OnPaintInsertRow(PaintEventArgs e)
		{
			Rectangle rc = InsertRowRectangle;
			if (!e.ClipRectangle.IntersectsWith(rc))
				return;
			using (SolidBrush brush = new SolidBrush(GridControl.InsertRowSelected ? GridControl.SelectionUnfocusedColor : BackColor))
				e.Graphics.FillRectangle(brush, rc);
			using (Pen pen = new Pen(GridLinesColor))
				e.Graphics.DrawLine(pen, rc.Left, rc.Bottom - 1, rc.Right, rc.Bottom - 1);
		}
		#endregion
	}
}
