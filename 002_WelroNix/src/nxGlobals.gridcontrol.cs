namespace WelroNix
{
	using System;

	using System.Drawing;

	using System.ComponentModel;

	using System.Windows.Forms;

	/// <summary>
	/// Cell coordinates are given as X for the column and Y for the row, and EditingCell joins
	/// EditingCol and EditingRow.
	/// </summary>
	public interface InxGridControl
	{
		nxGridView ActiveView { get; }

		Rectangle ClientRectangle { get; }

		nxColumns Columns { get; }

		Cursor Cursor { get; set; }

		nxGridData Data { get; }

		Point EditingCell { get; set; }

		int EditingCol { get; set; }

		int EditingRow { get; set; }

		int FirstVisibleRow { get; }

		bool Focused { get; }

		Font Font { get; set; }

		nxScrollBar HorzScrollBar { get; }

		bool Inserting { get; }

		InxInplaceEdit InplaceEdit { get; }

		bool InsertRowSelected { get; set; }

		bool InvertSelectedCell { get; }

		int LastVisibleRow { get; }

		bool MultiSelect { get; }

		bool SecondClickEditing { get; }

		int SelectedColumn { get; set; }

		int SelectedRow { get; set; }

		Color SelectionColor { get; }

		Color SelectionForeColor { get; }

		InxColumnStylePaint StylePaint { get; }

		nxScrollBar VertScrollBar { get; }

		/// <summary>
		/// The room the views have: the client width, and the client height below HeaderHeight.
		/// </summary>
		int BodyHeight { get; }

		int BodyWidth { get; }

		/// <summary>
		/// Width of the frame the views keep around their content, on each side.
		/// </summary>
		int BorderWidth { get; }

		/// <summary>
		/// Height of the band the grid keeps above its views; the views draw their own column
		/// headers below it.
		/// </summary>
		int HeaderHeight { get; }

		/// <summary>
		/// Whether the active view shows its row of column headers.
		/// </summary>
		bool HeaderRowEnabled { get; }

		/// <summary>
		/// True between BeginUpdate and the matching EndUpdate; views drop their invalidations then.
		/// </summary>
		bool IsUpdating { get; }

		Control Parent { get; set; }

		Color SelectionUnfocusedColor { get; }

		/// <summary>
		/// The window that shows the whole text of a cell too narrow for it; hidden while the
		/// mouse moves.
		/// </summary>
		Control TextFitToolTip { get; }

		nxGridViews Views { get; }

		void DoColumnChanged(EventArgs e, nxUserColumn column, ColumnChangeKind kind);

		void DoColumnDataChanged(nxUserColumn column);

		void DoColumnDrawLayoutsChanged();

		void DoColumnsChanged(ColumnsChangeKind kind, int value1, int value2);

		void DoColumnWidthChanged(EventArgs e, nxUserColumn column, int oldWidth, int newWidth);

		/// <summary>
		/// Moves the active view to location; mode 0 moves it across, 1 down, 2 both ways.
		/// </summary>
		void MoveViewTo(int mode, Point location);

		/// <summary>
		/// Limits rect to the client area; with clip set, also keeps it off the scroll bars.
		/// </summary>
		Rectangle NormalizeGridRectangle(Rectangle rect, bool clip);

		void RefreshView(nxGridView view, Rectangle rc);

		void RefreshView(nxGridView view, Region region);

		void UpdateScrollBars();

		nxGridRow AddInsertRow();

		void AssignInsertRow();

		void AssignEditing();

		/// <summary>
		/// The endEditing argument controls whether editing ends after the value is committed.
		/// </summary>
		void AssignEditing(bool endEditing);

		object AssignCellValue(int x, int y);

		Graphics CreateGraphics();

		void EditCell(int X, int Y, object value);

		void EditCell(int X, int Y, char ch);

		void EditInsertCell(int index, object value);

		void Filter();

		void SelectCell(int X, int Y, Keys modifierKeys);

		void TabControl(bool shiftKey);

		void Invalidate();

		void Invalidate(Rectangle rc);

		void Invalidate(Region region);

		void Invalidate(InxColumn column, nxColumnArea area);

		void BestFitColumn(int index, nxBestFitMode mode, bool visibleOnly);

		void BestFitRow(int index);

		bool CanInsertRow(nxInsertMethod method);

		void OnCellDoubleClick(nxCellEventArgs e);

		void OnDrawCellBackground(PaintEventArgs e, nxCellPaintEventArgs ce);

		void OnDrawCellContent(PaintEventArgs e, nxCellPaintEventArgs ce);

		void OnCellStateChanged(nxCellEventArgs e);

		object OnGetCellValue(int X, int Y, object value);

		Point PointToClient(Point p);

		Point PointToScreen(Point p);

		/// <summary>
		/// scroll is the area that moves and clip limits what is redrawn.
		/// </summary>
		void ScrollControl(int deltaX, int deltaY, Rectangle scroll, Rectangle clip);
	}

	/// <summary>
	/// The indexers take either a column and row pair or a Point. The single-int indexer returns a
	/// whole row.
	/// </summary>
	public interface InxGridView : InxInteractive
	{
		nxGridCell this[int x, int y] { get; }

		nxGridCell this[Point location] { get; }

		nxGridRow this[int index] { get; }

		Rectangle BodyRectangle { get; }

		Rectangle ClientRectangle { get; }

		Rectangle ClippingRectanlge { get; }

		nxColumns Columns { get; }

		Size ContentIndent { get; }

		InxGridControl GridControl { get; }

		nxGridData Data { get; }

		Rectangle DataRectangle { get; }

		int FirstRowInPage { get; }

		Color GridLinesColor { get; set; }

		nxGridLinesStyle GridLinesStyle { get; set; }

		Rectangle HorzClippingRectangle { get; }

		int HeaderIndent { get; set; }

		bool InsertRowSelected { get; set; }

		int LastRowInPage { get; }

		int LastRowInView { get; }

		Size PageSize { get; }

		int RowCount { get; }

		int RowHeight { get; set; }

		int RowsHeight { get; }

		Size ScrollMax { get; }

		Point SelectedCell { get; }

		int SelectedColumn { get; set; }

		int SelectedRow { get; set; }

		bool SelectFullRow { get; set; }

		InxScrollBar HorzScrollBar { get; }

		Rectangle VertClippingRectangle { get; }

		InxScrollBar VertScrollBar { get; }

		nxGridViews Views { get; }

		int Width { get; }

		void Changed();

		string GetCellDisplayText(int x, int y);

		int GetGridSize(nxGridLinePosition position);

		/// <summary>
		/// Counts how many rows fit in a page starting at row from, and is used for paging.
		/// </summary>
		int GetRowCountInPage(int from);

		Rectangle GetCellRectangle(int X, int Y);

		Rectangle GetCellRectangle(int index);

		nxUserColumn GetColumnAt(Point location);

		Rectangle GetEditRectangle(int x, int y);

		int GetRowAt(Point location);

		Rectangle GetRowRectangle(int index);

		int GetRowTop(int index);

		bool IsCellClipped(int x, int y);

		bool IsColumnClipped(int index);

		Color GetActualCellBackColor(int x, int y);

		Color GetActualCellForeColor(int x, int y);

		bool IsCellHighlighted(int x, int y);

		void Invalidate();

		void Invalidate(Rectangle rc);

		void RefreshCell(int X, int Y);

		void RefreshCell(int index);

		void RefreshColumn(InxColumn column, nxColumnArea area);

		void RefreshRow();

		void RefreshRow(int index);

		void RefreshRow(int index, bool includeGrid);

		/// <summary>
		/// Refreshes the rows from fromPos to toPos.
		/// </summary>
		void RefreshRow(int fromPos, int toPos);

		/// <summary>
		/// permanent chooses whether a hidden row stays hidden after the view is refreshed.
		/// </summary>
		void ShowRow(int index, bool show, bool permanent);

		int GetHorzScrollOffset(int fromPos, int toPos);

		int GetVertScrollOffset(int delta);

		void ScrollToCell(int X, int Y);

		void ScrollToColumn(int index);

		void ScrollToSelected();

		void ScrollToRow(int index);

		void ResizeBy(int deltaX, int deltaY);

		void OnPaint(PaintEventArgs e);

		void OnScroll();

		void OnSelectionChanged(int X, int Y);
	}
}
