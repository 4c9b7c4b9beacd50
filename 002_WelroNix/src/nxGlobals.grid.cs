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

		/// <summary>
		/// Width of the filter button in the header, 0 when the button fills the header cell.
		/// </summary>
		int FilterButtonWidth { get; }

		bool FilterEnabled { get; set; }

		Font Font { get; set; }

		Color ForeColor { get; set; }

		/// <summary>
		/// The grid the column belongs to, null while it is in no grid.
		/// </summary>
		NextGrid Grid { get; }

		bool HideSelection { get; set; }

		bool HideWhenEmpty { get; set; }

		/// <summary>
		/// The column's own number, and that of the column it hangs under (-1 for a top-level one).
		/// </summary>
		int ID { get; }

		int ParentID { get; }

		/// <summary>
		/// How the views draw a cell's text: alignment and wrapping.
		/// </summary>
		StringFormat Format { get; }

		/// <summary>
		/// The value of the cell the column's view is on, its text, and the grid's number of rows.
		/// </summary>
		object Value { get; }

		string DisplayText { get; }

		int RowCount { get; }

		/// <summary>
		/// Whether the cells of the column may be changed.
		/// </summary>
		bool AllowEdit { get; }

		/// <summary>
		/// The column's header.
		/// </summary>
		nxColumnHeader Header { get; }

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
		/// The header state and sizes as the views read them while they lay out and draw the
		/// header: sorting by a header click, the drop-down and filter buttons, and the width.
		/// </summary>
		bool ProtectedAutoSort { get; }

		bool ProtectedDropDownButton { get; }

		bool ProtectedFilterButtonVisible { get; }

		int ProtectedWidth { get; }

		/// <summary>
		/// The column's own painter, used when the grid has none.
		/// </summary>
		InxColumnStylePaint StylePaint { get; }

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

		/// <summary>
		/// Paints the hot and pressed marks of the data cells.
		/// </summary>
		nxDataStylePaint Data { get; }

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

		/// <summary>
		/// Draws the box that follows the mouse while column is dragged by its header: the header
		/// face with image and caption, text indented by textIndent, framed when frame is set;
		/// level of levelCount places a column of a multi-level header.
		/// </summary>
		void DrawColumnDragBox(Graphics g, nxColumnDragBox dragBox, InxColumn column, int level, int levelCount, Image image, int textIndent, bool frame, Rectangle rc);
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

        /// <summary>
        /// Whether key, typed on a cell of the column, starts editing it.
        /// </summary>
        bool IsValidKey(char key);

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

	public interface InxGridStylePaint : InxStylePaint
    {
		InxGridStyleControl Control { get; set; }

		void DrawFrameRectangle(Rectangle rc);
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
