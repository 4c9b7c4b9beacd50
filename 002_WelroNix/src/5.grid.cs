namespace WelroNix
{
	using System;

	using System.Drawing;

	using System.ComponentModel;

	using System.Windows.Forms;

	public delegate void AfterEditEvent(object sender, nxCellEventArgs e, string value);

	/// <summary>
	/// value is passed by ref, so a handler can replace the text before it is applied.
	/// </summary>
	public delegate void ApplyEditTextEvent(object sender, nxCellEventArgs e, ref string value);

	/// <summary>
	/// Setting accept to false through the ref argument lets a handler refuse to start editing.
	/// </summary>
	public delegate void BeforeEditEvent(object sender, nxCellEventArgs e, ref bool accept);

	public delegate void CellChangedEvent(object sender, nxCellEventArgs e);

	/// <summary>
	/// Kind tells whether the column change was a sort or a resize, and Undefined is 0, the default
	/// value.
	/// </summary>
	public delegate void ColumnChangedEvent(object sender, EventArgs e, nxUserColumn Column, ColumnChangeKind Kind);

	public delegate void ColumnEvent(object sender, nxColumnEventArgs e);

	/// <summary>
	/// The old and new widths are both passed, so a handler can see how much the column changed.
	/// </summary>
	public delegate void ColumnWidthChangedEvent(object sender, EventArgs e, nxUserColumn Column, int oldWidth, int newWidth);

	public delegate void DrawCellEvent(object sender, PaintEventArgs e, nxCellPaintEventArgs ce);

	/// <summary>
	/// A handler can supply or override the footer value through the ref argument.
	/// </summary>
	public delegate void FooterCalculatingEvent(object sender, nxColumnEventArgs e, ref object value);

	/// <summary>
	/// Adds cell binding and input handling on top of the painting state.
	/// </summary>
	public interface InxCellAction : InxCellPaint
	{
		nxGridCell Cell { get; set; }

		object CellValue { get; set; }

		int RowIndex { get; set; }

		bool ForwardClicks { get; set; }

		event ActionChangedEvent ActionChanged;

		void OnKeyPress(KeyPressEventArgs e);

		void OnMouseDown(MouseEventArgs e);

		void OnMouseUp(MouseEventArgs e);
	}

	public interface InxCellPaint
	{
		bool IsFirst { get; set; }

		bool IsInsert { get; set; }

		bool IsEditing { get; set; }

		Rectangle CellRectangle { get; set; }

		Rectangle EditRectangle { get; }

		nxGridRow Row { get; set; }

		int PaintRowIndex { get; set; }

		bool AsBool { get; set; }
	}

	/// <summary>
	/// Columns are written to and read from XML through InxSerialize, so a new persisted property
	/// needs both its read and write paths.
	/// </summary>
	public interface InxColumn : InxSerialize
	{
		ContentAlignment Alignment { get; set; }

		Color BackColor { get; set; }

		nxDrawingOptions DrawingOptions { get; set; }

		string EmptyText { get; set; }

		object EmptyValue { get; set; }

		bool FilterButton { get; set; }

		bool FilterEnabled { get; set; }

		Font Font { get; set; }

		Color ForeColor { get; set; }

		bool HideSelection { get; set; }

		bool HideWhenEmpty { get; set; }

		bool IncrementalSearch { get; set; }

		int Index { get; set; }

		bool IsPaintInsert { get; }

		nxUserColumn LastSpanned { get; }

		int Left { get; set; }

		int MinWidth { get; set; }

		Padding Padding { get; set; }

		InxColumn ParentColumn { get; }

		int Position { get; set; }

		bool Resizeable { get; set; }

		bool Sortable { get; set; }

		bool Sorted { get; set; }

		/// <summary>
		/// Spanned, SpanWidth and LastSpanned describe a column that draws across the columns after
		/// it.
		/// </summary>
		bool Spanned { get; }

		int SpanWidth { get; }

		bool Visible { get; set; }

		int VisibleIndex { get; }

		int Width { get; set; }

		nxWrapKind WrapKind { get; set; }

		Type ValueType { get; }

		bool Virtual { get; }

		/// <summary>
		/// GetColumnValue gets a cell's value through its column; IsEmpty and GetDisplayText then
		/// decide how that value is shown.
		/// </summary>
		object GetColumnValue(InxCell cell);

		string GetDisplayText(object value);

		bool IsEmpty(object value);

		bool IsMatchFilter(object value);

		void ReverseSortKind();

		/// <summary>
		/// Reports whether the value fits ValueType, so callers can reject a value before it is
		/// stored.
		/// </summary>
		bool CheckValueType(object value);
    }

	public interface InxColumnInteractive : InxInteractive
	{
        InxCell Cell { get; set; }

        Rectangle InteractiveRectangle { get; }

		nxGridRow Row { get; set; }

		object Value { get; set; }

		void OnDoubleClick(EventArgs e);

		void OnKeyDown(KeyEventArgs e);

		void OnKeyPress(KeyPressEventArgs e);

		void OnKeyUp(KeyEventArgs e);

		void OnMouseDown(MouseEventArgs e);

		void OnMouseLeave(EventArgs e);

		void OnMouseMove(MouseEventArgs e);

		void OnMouseUp(MouseEventArgs e);
	}

	public interface InxColumnStylePaint : InxGridStylePaint, InxStylePaint
    {
		nxUserColumn Column { get; set; }

		bool GridLines { get; set; }

		Color GridLinesColor { get; set; }

		bool HeaderDown { get; set; }

		bool HeaderHover { get; set; }

		int HeaderIndent { get; set; }

		void OnPaintFilterButton(Rectangle rc, nxButtonState state);

		void OnPaintFooter(PaintEventArgs pe, Rectangle rc);

		void OnPaintHeader(int headerHeight, nxColumnLocation location, Rectangle rc);

		void OnPaintHeaderIndicator(Rectangle rc);

		void OnPaintInactiveHeader(Rectangle rc);

		void OnPaintRowIndicator(Rectangle rc, bool first, bool highlighted, bool selected);
	}

	/// <summary>
	/// Clone is available so the same view can be reused and reset for each cell it draws.
	/// </summary>
	public interface InxColumnView : InxControlView, InxView, ICloneable
    {
        bool Active { get; set; }

        InxCell Cell { get; set; }

        nxCellPaintState CellState { get; set; }

        InxColumn Column { get; set; }

        Rectangle ContentRectangle { get; }

        Rectangle EditRectangle { get; }

        nxGridRow Row { get; set; }

        bool SkipContent { get; set; }

        object Value { get; set; }

        Size GetBestSize(Graphics g);

        Point GetHintOffset(Graphics g);

        void OnSetCell(object Value);

        /// <summary>
        /// Clears the per-cell state set through Cell, Row and Value before the view is used again.
        /// </summary>
        void Reset();
	}

	public interface InxCsvSerializable
	{
		/// <summary>
		/// Returns an int, which reports how much was read.
		/// </summary>
		int ReadCsv(System.IO.TextReader reader, nxCsvSetup Setup);

		void WriteCsv(System.IO.TextWriter writer, nxCsvSetup Setup);
	}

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

	public interface InxGridStylePaint : InxStylePaint
    {
		InxGridStyleControl Control { get; set; }

		void DrawFrameRectangle(Rectangle rc);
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

	/// <summary>
	/// These are the designer-facing column properties shown under "Quick Edit". Owner is hidden
	/// from the property grid.
	/// </summary>
	public interface InxSimpleProperties
	{
		[Category("Quick Edit")]
		[DefaultValue(ContentAlignment.MiddleLeft)]
		[Description("Get or Set the Cell Alignment of a Column")]
		ContentAlignment Alignment { get; set; }

		[DefaultValue(false)]
		[Category("Quick Edit")]
		[Description("Enable or Disable Column Editing")]
		bool Editing { get; set; }

		[Category("Quick Edit")]
		[Description("Enable or Disable Column")]
		[DefaultValue(true)]
		bool Enabled { get; set; }

		[Description("Get or Set Column Formula")]
		[DefaultValue(nxFormulaKind.None)]
		[Category("Quick Edit")]
		nxFormulaKind FormulaKind { get; set; }

		[Description("Get or Set the Caption of a Column")]
		[DefaultValue("")]
		[Category("Quick Edit")]
		string HeaderText { get; set; }

		[Description("Enable or Disable the Insert Row of a Column")]
		[Category("Quick Edit")]
		[DefaultValue(true)]
		bool Inserting { get; set; }

		[Browsable(false)]
		InxColumn Owner { get; set; }

		[Description("Get or Set Column Display Position")]
		[DefaultValue(80)]
		[Category("Quick Edit")]
		int Position { get; set; }

		[Description("Show or Hide a Column")]
		[Category("Quick Edit")]
		[DefaultValue(true)]
		bool Visible { get; set; }

		[Category("Quick Edit")]
		[Description("Get or Set Column Width")]
		[DefaultValue(80)]
		int Width { get; set; }
	}
}
