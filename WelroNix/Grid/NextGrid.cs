namespace WelroNix
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The grid control: it owns the columns, the rows (Data) and the views, paints through its
    /// active view and style painter, and scrolls with the two bars of nxScrollControl. Cells are
    /// addressed as X the column and Y the row, both counted from 0; -1 means none. Both bars
    /// count pixels: the vertical one the height of the rows above the first one shown.
    /// </summary>
    [ToolboxItem(true), DesignTimeVisible(true)]
    [DefaultEvent("SelectionChanged")]
    public partial class NextGrid : nxScrollControl, InxGridControl, InxGridStyleControl
    {
        private const int WM_SIZE = 0x0005;

        private nxGridView fActiveView;
        private int fBorderWidth = 1;
        private Color fClickedCellColor = SystemColors.Highlight;
        private nxColorPair fColorPair = new nxColorPair(SystemColors.Control, SystemColors.ControlText);
        private nxColumns fColumns;
        private nxGridData fData;
        private Point fEditingCell = new Point(-1, -1);
        private int fHeaderHeight = 0;
        private Image fHighlightedRowBitmap;
        private ImageList fImageList;
        private InxInplaceEdit fInplaceEdit;
        private Image fInsertRowBitmap;
        private bool fInserting = false;
        private bool fInsertRowSelected = false;
        private bool fInvertSelectedCell = false;
        private bool fAssigning = false;
        private bool fMultiSelect = false;
        private bool fOptimizeBigListing = false;
        private nxGridRows fRows;
        private bool fSecondClickEditing = true;
        private Image fSelectedRowBitmap;
        private Color fSelectionColor = SystemColors.Highlight;
        private Color fSelectionForeColor = SystemColors.HighlightText;
        private Color fSelectionUnfocusedColor = SystemColors.ControlDark;
        private Point fMouseCell = new Point(-1, -1);
        private InxColumnInteractive fMouseView;
        private InxColumnStylePaint fStylePaint;
        private Label fTextFitToolTip;
        private int fUpdateCount = 0;
        private nxGridViews fViews;

        public NextGrid()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.UserPaint, true);
            BackColor = SystemColors.Window;
            fColumns = new nxColumns(this);
            fData = new nxDataTable();
            fData.Grid = this;
            fData.Changed += new nxGridRow.RowChangedEvent(OnDataChanged);
            fRows = new nxGridRows(this);
            fViews = new nxGridViews(this);
            nxDefaultStylePaint painter = new nxDefaultStylePaint();
            painter.Control = this;
            fStylePaint = painter;
            fTextFitToolTip = new Label();
            fTextFitToolTip.AutoSize = true;
            fTextFitToolTip.BorderStyle = BorderStyle.FixedSingle;
            fTextFitToolTip.BackColor = SystemColors.Info;
            fTextFitToolTip.ForeColor = SystemColors.InfoText;
            fTextFitToolTip.Visible = false;
            Controls.Add(fTextFitToolTip);
            fSelectedRowBitmap = new Bitmap(8, 9);
            fInsertRowBitmap = new Bitmap(8, 9);
            fHighlightedRowBitmap = new Bitmap(8, 9);
            HorzScrollBar.PositionChanged += new EventHandler(OnScrollBarPositionChanged);
            VertScrollBar.PositionChanged += new EventHandler(OnScrollBarPositionChanged);
            View = new nxReportGridView();
        }

        #region Events
        public event AfterEditEvent AfterEdit;

        public event ApplyEditTextEvent ApplyEditText;

        public event BeforeEditEvent BeforeEdit;

        public event nxCellEvent CellDoubleClick;

        public event nxCellEvent CellStateChanged;

        public event ColumnChangedEvent ColumnChanged;

        public event ColumnsChangedEvent ColumnsChanged;

        public event ColumnWidthChangedEvent ColumnWidthChanged;

        public event CustomDrawCellEvent CustomDrawCell;

        public event DrawCellEvent DrawCellBackground;

        public event DrawCellEvent DrawCellContent;

        public event nxGetCellValueEvent GetCellValue;

        /// <summary>
        /// Occurs when the cells of a row have been changed through the grid.
        /// </summary>
        public event nxCellEvent NodeContentChanged;

        /// <summary>
        /// Decides for each row whether it is filtered out: a handler returns true to hide it.
        /// </summary>
        public event Predicate<nxGridRow> RowFiltering;

        public event nxCellEvent SelectionChanged;
        #endregion

        #region Properties
        [Browsable(false)]
        public nxGridView ActiveView
        {
            get { return fActiveView; }
        }

        [Browsable(false)]
        public int BodyHeight
        {
            get { return Math.Max(0, ClientSize.Height - fHeaderHeight); }
        }

        [Browsable(false)]
        public int BodyWidth
        {
            get { return ClientSize.Width; }
        }

        [DefaultValue(1)]
        public int BorderWidth
        {
            get { return fBorderWidth; }
            set
            {
                if (value >= 0 && fBorderWidth != value)
                {
                    fBorderWidth = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// The grid's data as rows and cells, indexed [row, column].
        /// </summary>
        [Browsable(false)]
        public nxGridData Cells
        {
            get { return fData; }
        }

        /// <summary>
        /// Colour of the brackets the painters draw around a sorted column header.
        /// </summary>
        public Color ClickedCellColor
        {
            get { return fClickedCellColor; }
            set { fClickedCellColor = value; Invalidate(); }
        }

        /// <summary>
        /// Back and fore colour of the parts around the cells: header background, indicator and
        /// the corner between them.
        /// </summary>
        [Browsable(false)]
        public nxColorPair ColorPair
        {
            get { return fColorPair; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public nxColumns Columns
        {
            get { return fColumns; }
        }

        [Browsable(false)]
        public nxGridData Data
        {
            get { return fData; }
        }

        [Browsable(false)]
        public Point EditingCell
        {
            get { return fEditingCell; }
            set { fEditingCell = value; }
        }

        [Browsable(false)]
        public int EditingCol
        {
            get { return fEditingCell.X; }
            set { fEditingCell.X = value; }
        }

        [Browsable(false)]
        public int EditingRow
        {
            get { return fEditingCell.Y; }
            set { fEditingCell.Y = value; }
        }

        [Browsable(false)]
        public int FirstVisibleRow
        {
            get { return fActiveView != null ? fActiveView.FirstRowInPage : 0; }
        }

        /// <summary>
        /// Colour of the lines between the cells of the active view.
        /// </summary>
        public Color GridLinesColor
        {
            get { return fActiveView != null ? fActiveView.GridLinesColor : SystemColors.ButtonFace; }
            set
            {
                if (fActiveView != null)
                    fActiveView.GridLinesColor = value;
            }
        }

        [DefaultValue(0)]
        public int HeaderHeight
        {
            get { return fHeaderHeight; }
            set
            {
                if (value >= 0 && fHeaderHeight != value)
                {
                    fHeaderHeight = value;
                    UpdateScrollBars();
                    Invalidate();
                }
            }
        }

        [Browsable(false)]
        public bool HeaderRowEnabled
        {
            get
            {
                nxRowGridView view = fActiveView as nxRowGridView;
                return view != null && view.ShowHeader;
            }
        }

        /// <summary>
        /// Indicator glyph of the row under the mouse.
        /// </summary>
        public Image HighlightedRowBitmap
        {
            get { return fHighlightedRowBitmap; }
            set { fHighlightedRowBitmap = value; Invalidate(); }
        }

        /// <summary>
        /// Images of the column headers, footers and icon views.
        /// </summary>
        [DefaultValue(null)]
        public ImageList ImageList
        {
            get { return fImageList; }
            set { fImageList = value; Invalidate(); }
        }

        /// <summary>
        /// True while the insert row is being edited.
        /// </summary>
        [Browsable(false)]
        public bool InAddNewRow
        {
            get { return fInserting; }
        }

        [Browsable(false)]
        public InxInplaceEdit InplaceEdit
        {
            get { return fInplaceEdit; }
        }

        [Browsable(false)]
        public bool Inserting
        {
            get { return fInserting; }
        }

        /// <summary>
        /// Indicator glyph of the insert row.
        /// </summary>
        public Image InsertRowBitmap
        {
            get { return fInsertRowBitmap; }
            set { fInsertRowBitmap = value; Invalidate(); }
        }

        [Browsable(false)]
        public bool InsertRowSelected
        {
            get { return fInsertRowSelected; }
            set
            {
                if (fInsertRowSelected != value)
                {
                    fInsertRowSelected = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Whether the selected cell is painted in the selection colour even in a selected full row.
        /// </summary>
        [DefaultValue(false)]
        public bool InvertSelectedCell
        {
            get { return fInvertSelectedCell; }
            set { fInvertSelectedCell = value; Invalidate(); }
        }

        [Browsable(false)]
        public bool IsUpdating
        {
            get { return fUpdateCount > 0; }
        }

        [Browsable(false)]
        public int LastVisibleRow
        {
            get { return fActiveView != null ? fActiveView.LastRowInPage : -1; }
        }

        [DefaultValue(false)]
        public bool MultiSelect
        {
            get { return fMultiSelect; }
            set { fMultiSelect = value; }
        }

        /// <summary>
        /// With big listings the rows are taken as a flat list that is all shown.
        /// </summary>
        [DefaultValue(false)]
        public bool OptimizeBigListing
        {
            get { return fOptimizeBigListing; }
            set
            {
                if (fOptimizeBigListing != value)
                {
                    fOptimizeBigListing = value;
                    InvalidateVirtualMode();
                }
            }
        }

        /// <summary>
        /// The top-level rows of the grid.
        /// </summary>
        [Browsable(false)]
        public nxGridRows Rows
        {
            get { return fRows; }
        }

        /// <summary>
        /// A click on the cell that is already selected starts editing it.
        /// </summary>
        [DefaultValue(true)]
        public bool SecondClickEditing
        {
            get { return fSecondClickEditing; }
            set { fSecondClickEditing = value; }
        }

        [Browsable(false)]
        public int SelectedColumn
        {
            get { return fData.SelectedColumn; }
            set { SelectCell(value, fData.SelectedRow, Keys.None); }
        }

        [Browsable(false)]
        public int SelectedRow
        {
            get { return fData.SelectedRow; }
            set { SelectCell(fData.SelectedColumn < 0 ? FirstVisibleColumn() : fData.SelectedColumn, value, Keys.None); }
        }

        /// <summary>
        /// Indicator glyph of the selected row.
        /// </summary>
        public Image SelectedRowBitmap
        {
            get { return fSelectedRowBitmap; }
            set { fSelectedRowBitmap = value; Invalidate(); }
        }

        /// <summary>
        /// The selected rows, the one of the selected cell first.
        /// </summary>
        [Browsable(false)]
        public System.Collections.Generic.List<nxGridRow> SelectedRows
        {
            get
            {
                System.Collections.Generic.List<nxGridRow> result = new System.Collections.Generic.List<nxGridRow>();
                if (fData.Exists(fData.SelectedRow))
                    result.Add(fData[fData.SelectedRow]);
                for (int i = 0; i < fData.NodeCount; i++)
                {
                    nxGridRow row = fData[i];
                    if (row.Selected && !result.Contains(row))
                        result.Add(row);
                }
                return result;
            }
        }

        public Color SelectionColor
        {
            get { return fSelectionColor; }
            set { fSelectionColor = value; Invalidate(); }
        }

        public Color SelectionForeColor
        {
            get { return fSelectionForeColor; }
            set { fSelectionForeColor = value; Invalidate(); }
        }

        /// <summary>
        /// Colour of the selection while the grid does not have the focus.
        /// </summary>
        public Color SelectionUnfocusedColor
        {
            get { return fSelectionUnfocusedColor; }
            set { fSelectionUnfocusedColor = value; Invalidate(); }
        }

        [Browsable(false)]
        public InxColumnStylePaint StylePaint
        {
            get { return fStylePaint; }
            set
            {
                if (value != null)
                {
                    fStylePaint = value;
                    fStylePaint.Control = this;
                    Invalidate();
                }
            }
        }

        [Browsable(false)]
        public Control TextFitToolTip
        {
            get { return fTextFitToolTip; }
        }

        /// <summary>
        /// The view the grid shows; a view not yet among Views is added to them.
        /// </summary>
        [Browsable(false)]
        public nxGridView View
        {
            get { return fActiveView; }
            set
            {
                if (value == null || value == fActiveView)
                    return;
                if (!fViews.Contains(value))
                    fViews.Add(value);
                fActiveView = value;
                UpdateScrollBars();
                Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public nxGridViews Views
        {
            get { return fViews; }
        }
        #endregion

        #region Updating and layout
        public void BeginUpdate()
        {
            fUpdateCount++;
        }

        public void EndUpdate()
        {
            if (fUpdateCount > 0 && --fUpdateCount == 0)
            {
                UpdateScrollBars();
                Invalidate();
            }
        }

        /// <summary>
        /// Called when row filtering or the big listing mode changes: the rows shown are counted
        /// again.
        /// </summary>
        public void InvalidateVirtualMode()
        {
            UpdateScrollBars();
            Invalidate();
        }

        public void MoveViewTo(int mode, Point location)
        {
            if (fActiveView == null)
                return;
            Point current = fActiveView.Location;
            if (mode != 1)
                current.X = location.X;
            if (mode != 0)
                current.Y = location.Y;
            fActiveView.Location = current;
            Invalidate();
        }

        public Rectangle NormalizeGridRectangle(Rectangle rect, bool clip)
        {
            Rectangle area = new Rectangle(0, fHeaderHeight, ClientSize.Width, BodyHeight);
            if (clip)
            {
                if (VertScrollBar.Visible)
                    area.Width -= VertScrollBar.Width;
                if (HorzScrollBar.Visible)
                    area.Height -= HorzScrollBar.Height;
            }
            rect.Intersect(area);
            return rect;
        }

        public void RefreshView(nxGridView view, Rectangle rc)
        {
            if (view == fActiveView)
                Invalidate(rc);
        }

        public void RefreshView(nxGridView view, Region region)
        {
            if (view == fActiveView)
                Invalidate(region);
        }

        /// <summary>
        /// Shows the bars the content needs and sets their ranges: the horizontal bar over the
        /// width of the columns, the vertical one over the height of the rows.
        /// </summary>
        public void UpdateScrollBars()
        {
            if (fActiveView == null || fUpdateCount > 0)
                return;
            int barWidth = SystemInformation.VerticalScrollBarWidth;
            int barHeight = SystemInformation.HorizontalScrollBarHeight;
            int contentWidth = ContentWidth();
            int contentHeight = fActiveView.RowsHeight;
            int fixedHeight = FixedHeight();
            int width = ClientSize.Width - 2 * fBorderWidth;
            int height = BodyHeight - 2 * fBorderWidth - fixedHeight;
            bool horz = contentWidth > width;
            bool vert = contentHeight > height - (horz ? barHeight : 0);
            if (vert && !horz)
                horz = contentWidth > width - barWidth;
            HorzScrollBar.Lock();
            VertScrollBar.Lock();
            try
            {
                HorzScrollBar.Visible = horz;
                VertScrollBar.Visible = vert;
                VertScrollBar.SetBounds(ClientSize.Width - barWidth, fHeaderHeight, vert ? barWidth : 0,
                    Math.Max(0, BodyHeight - (horz ? barHeight : 0)));
                HorzScrollBar.SetBounds(0, ClientSize.Height - barHeight, Math.Max(0, ClientSize.Width - (vert ? barWidth : 0)),
                    horz ? barHeight : 0);
                HorzScrollClipRect = horz ? HorzScrollBar.Bounds : Rectangle.Empty;
                VertScrollClipRect = vert ? VertScrollBar.Bounds : Rectangle.Empty;
                ScrollSize = new Size(contentWidth, contentHeight);
                HorzScrollBar.SetValues(contentWidth - 1, Math.Max(1, width - (vert ? barWidth : 0)));
                VertScrollBar.SetValues(contentHeight - 1, Math.Max(1, height - (horz ? barHeight : 0)));
                if (!horz)
                    HorzScrollBar.Position = 0;
                if (!vert)
                    VertScrollBar.Position = 0;
            }
            finally
            {
                VertScrollBar.Unlock();
                HorzScrollBar.Unlock();
            }
        }

        /// <summary>
        /// Width of the visible columns plus the indicator of a row view.
        /// </summary>
        private int ContentWidth()
        {
            int result = 0;
            foreach (nxUserColumn column in fColumns)
                if (column.Visible)
                    result += column.Width;
            nxRowGridView view = fActiveView as nxRowGridView;
            if (view != null && view.ShowIndicator)
                result += view.IndicatorWidth;
            return result;
        }

        /// <summary>
        /// Height of the bands of a row view that do not scroll: header, insert row and footer.
        /// </summary>
        private int FixedHeight()
        {
            nxRowGridView view = fActiveView as nxRowGridView;
            if (view == null)
                return 0;
            return (view.ShowHeader ? view.HeaderHeight : 0) + (view.ShowInsertRow ? view.InsertRowHeight : 0) +
                (view.ShowFooter ? view.FooterHeight : 0);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScrollBars();
        }

        /// <summary>
        /// The scroll control sizes its bars on every resize; the grid lays them out again from
        /// its content afterwards, here after a WM_SIZE as in OnResize.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_SIZE)
                UpdateScrollBars();
        }

        private void OnDataChanged(object sender, EventArgs e, nxRowChangeKind kind)
        {
            if (fData.SelectedRow >= RowCount)
                fData.SelectedRow = RowCount - 1;
            UpdateScrollBars();
            Invalidate();
        }

        private void OnScrollBarPositionChanged(object sender, EventArgs e)
        {
            nxDrawing.ScrollPos = new Point(HorzScrollBar.Position, VertScrollBar.Position);
            if (sender == HorzScrollBar)
                OnHorizontalScroll(new ScrollEventArgs(ScrollEventType.ThumbPosition, HorzScrollBar.Position, ScrollOrientation.HorizontalScroll));
            else
                OnVerticalScroll(new ScrollEventArgs(ScrollEventType.ThumbPosition, VertScrollBar.Position, ScrollOrientation.VerticalScroll));
            if (fInplaceEdit != null && fInplaceEdit.Visible)
                AssignEditing(true);
            Invalidate();
        }
        #endregion

        #region Painting
        protected override void OnPaint(PaintEventArgs e)
        {
            using (Brush brush = new SolidBrush(BackColor))
                e.Graphics.FillRectangle(brush, e.ClipRectangle);
            if (fActiveView != null && fUpdateCount == 0)
            {
                nxDrawing.ScrollPos = new Point(HorzScrollBar.Position, VertScrollBar.Position);
                fStylePaint.PaintArgs = e;
                if (fAntiAliasingText)
                    e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                fActiveView.OnPaint(e);
            }
            if (fBorderWidth > 0)
            {
                Rectangle frame = new Rectangle(0, fHeaderHeight, ClientSize.Width - 1, BodyHeight - 1);
                using (Pen pen = new Pen(GridLinesColor))
                    e.Graphics.DrawRectangle(pen, frame);
            }
            base.OnPaint(e);
        }

        public void Invalidate(InxColumn column, nxColumnArea area)
        {
            if (fActiveView != null)
                fActiveView.RefreshColumn(column, area);
            else
                Invalidate();
        }

        /// <summary>
        /// Moves the pixels of scroll by deltaX, deltaY and repaints what clip leaves uncovered.
        /// </summary>
        public void ScrollControl(int deltaX, int deltaY, Rectangle scroll, Rectangle clip)
        {
            Rectangle area = Rectangle.Intersect(scroll, clip);
            area.Offset(deltaX, deltaY);
            Invalidate(Rectangle.Union(Rectangle.Intersect(scroll, clip), Rectangle.Intersect(area, clip)));
        }

        public virtual void OnDrawCellBackground(PaintEventArgs e, nxCellPaintEventArgs ce)
        {
            if (DrawCellBackground != null)
                DrawCellBackground(this, e, ce);
        }

        public virtual void OnDrawCellContent(PaintEventArgs e, nxCellPaintEventArgs ce)
        {
            if (DrawCellContent != null)
                DrawCellContent(this, e, ce);
            if (CustomDrawCell != null)
                CustomDrawCell(this, e, ce.X, ce.Y, ce.Rectangle, ce.State);
        }

        Image InxGridStyleControl.GridGetHighlightedRowBitmap()
        {
            return fHighlightedRowBitmap;
        }

        Image InxGridStyleControl.GridGetInsertRowBitmap()
        {
            return fInsertRowBitmap;
        }

        Image InxGridStyleControl.GridGetSelectedRowBitmap()
        {
            return fSelectedRowBitmap;
        }

        ImageList InxGridStyleControl.GridHostImageList()
        {
            return fImageList;
        }

        /// <summary>
        /// The image list the painters draw header and footer images from.
        /// </summary>
        public ImageList GetImageList()
        {
            return fImageList;
        }
        #endregion

        #region Selection
        /// <summary>
        /// Makes cell (X, Y) the selected cell. Shift adds the rows between the old and the new
        /// selected row to the selected rows and Control adds the row to them, with the row selected
        /// before, or takes a selected row out, leaving no selected cell, when MultiSelect is on;
        /// otherwise the other rows lose their selection.
        /// </summary>
        public void SelectCell(int X, int Y, Keys modifierKeys)
        {
            int rowCount = RowCount;
            if (rowCount == 0)
                Y = -1;
            else
                Y = Math.Max(-1, Math.Min(Y, rowCount - 1));
            X = Math.Max(-1, Math.Min(X, fColumns.Count - 1));
            if (fInplaceEdit != null && fInplaceEdit.Visible && (X != EditingCol || Y != EditingRow))
                AssignEditing(true);
            int oldRow = fData.SelectedRow;
            if (fMultiSelect && (modifierKeys & Keys.Shift) == Keys.Shift && oldRow >= 0 && Y >= 0)
            {
                for (int i = Math.Min(oldRow, Y); i <= Math.Max(oldRow, Y); i++)
                    fData[i].Selected = true;
            }
            else if (fMultiSelect && (modifierKeys & Keys.Control) == Keys.Control && Y >= 0)
            {
                if (oldRow >= 0)
                    fData[oldRow].Selected = true;
                fData[Y].Selected = !fData[Y].Selected;
                if (!fData[Y].Selected)
                    Y = -1;
            }
            else
                RowsDeselectAll();
            if (X == fData.SelectedColumn && Y == fData.SelectedRow)
                return;
            fData.SelectedColumn = X;
            fData.SelectedRow = Y;
            if (fActiveView != null && X >= 0 && Y >= 0)
                fActiveView.ScrollToCell(X, Y);
            Invalidate();
            OnSelectionChanged(new nxCellEventArgs(X, Y));
        }

        /// <summary>
        /// Takes the selection off every row.
        /// </summary>
        public void RowsDeselectAll()
        {
            for (int i = 0; i < fData.NodeCount; i++)
            {
                nxGridRow row = fData[i];
                if (row.Selected)
                    row.Selected = false;
            }
        }

        /// <summary>
        /// Moves the selection to the next cell, or with shiftKey to the previous one, going on to
        /// the next or previous row at the end of a row.
        /// </summary>
        public void TabControl(bool shiftKey)
        {
            int column = fData.SelectedColumn, row = Math.Max(0, fData.SelectedRow);
            if (fColumns.Count == 0 || RowCount == 0)
                return;
            do
            {
                column += shiftKey ? -1 : 1;
                if (column >= fColumns.Count)
                {
                    column = 0;
                    row = row + 1 < RowCount ? row + 1 : 0;
                }
                else if (column < 0)
                {
                    column = fColumns.Count - 1;
                    row = row > 0 ? row - 1 : RowCount - 1;
                }
            }
            while (!fColumns[column].Visible && column != fData.SelectedColumn);
            SelectCell(column, row, Keys.None);
        }

        /// <summary>
        /// Scrolls the row into view.
        /// </summary>
        public void EnsureRowVisible(nxGridRow row)
        {
            int index = row.Grid == this ? row.AbsoluteIndex : -1;
            if (index >= 0 && fActiveView != null)
                fActiveView.ScrollToRow(index);
        }

        protected virtual void OnSelectionChanged(nxCellEventArgs e)
        {
            e.Grid = this;
            if (fActiveView != null && e.X >= 0 && e.Y >= 0)
                fActiveView.OnSelectionChanged(e.X, e.Y);
            if (SelectionChanged != null)
                SelectionChanged(this, e);
        }

        /// <summary>
        /// The cell of the active view under location, found through the view's own row and cell
        /// rectangles.
        /// </summary>
        public bool HitTestCell(Point location, out int column, out int row)
        {
            column = -1;
            row = fActiveView != null ? fActiveView.GetRowAt(location) : -1;
            if (row < 0 || row >= RowCount)
                return false;
            for (int x = 0; x < fColumns.Count; x++)
            {
                if (fColumns[x].Visible && fActiveView.GetCellRectangle(x, row).Contains(location))
                {
                    column = x;
                    return true;
                }
            }
            return false;
        }

        private int FirstVisibleColumn()
        {
            for (int i = 0; i < fColumns.Count; i++)
                if (fColumns[i].Visible)
                    return i;
            return -1;
        }
        #endregion

        #region Cells and rows
        /// <summary>
        /// Adds an empty row with one cell per column.
        /// </summary>
        public nxGridRow AddRow()
        {
            return fRows.Add(new object[0]);
        }

        /// <summary>
        /// Adds the row that the insert row edits and makes it the selected row.
        /// </summary>
        public nxGridRow AddInsertRow()
        {
            nxGridRow row = AddRow();
            fInsertRowSelected = false;
            SelectCell(Math.Max(0, fData.SelectedColumn), RowCount - 1, Keys.None);
            return row;
        }

        /// <summary>
        /// Commits the value being typed in the insert row as a new row.
        /// </summary>
        public void AssignInsertRow()
        {
            if (fInserting)
                AssignEditing(true);
        }

        /// <summary>
        /// The value cell (x, y) shows: its own value as handed through GetCellValue.
        /// </summary>
        public object AssignCellValue(int x, int y)
        {
            nxGridCell cell = fData[x, y];
            if (fColumns.Exists(x) && fColumns[x].Virtual)
                return OnGetCellValue(x, y, fColumns[x].GetColumnValue(cell));
            return OnGetCellValue(x, y, cell != null ? cell.Value : null);
        }

        public virtual object OnGetCellValue(int X, int Y, object value)
        {
            if (GetCellValue != null)
                return GetCellValue(this, new nxCellEventArgs(X, Y), value);
            return value;
        }

        /// <summary>
        /// Whether rows may be inserted through the insert row by method.
        /// </summary>
        public bool CanInsertRow(nxInsertMethod method)
        {
            nxRowGridView view = fActiveView as nxRowGridView;
            if (view == null || !view.ShowInsertRow)
                return false;
            for (int i = 0; i < fColumns.Count; i++)
                if (fColumns[i].Inserting)
                    return true;
            return false;
        }

        /// <summary>
        /// Applies the columns' filters and RowFiltering to every row.
        /// </summary>
        public void Filter()
        {
            BeginUpdate();
            fData.UnfilterAll();
            fData.Filter();
            // Ending the update recounts the scroll bars and repaints, as InvalidateVirtualMode does.
            EndUpdate();
        }

        /// <summary>
        /// Whether row is to be hidden: a row is filtered when one of the filtering columns does
        /// not match its cell, or when RowFiltering says so.
        /// </summary>
        public bool RowFilter(nxGridRow row)
        {
            for (int i = 0; i < fColumns.Count && i < row.Cells.Count; i++)
                if (fColumns[i].FilterEnabled && !fColumns[i].IsMatchFilter(row.Cells[i].Value))
                    return true;
            return RowFiltering != null && RowFiltering(row);
        }

        /// <summary>
        /// Gives column index the width that shows its header, its cells or both.
        /// </summary>
        public void BestFitColumn(int index, nxBestFitMode mode, bool visibleOnly)
        {
            if (!fColumns.Exists(index))
                return;
            nxUserColumn column = fColumns[index];
            Font font = column.Font != null ? column.Font : Font;
            int width = column.MinWidth;
            using (Graphics g = CreateGraphics())
            {
                if (mode != nxBestFitMode.Cells && column.Header != null)
                    width = Math.Max(width, (int)Math.Ceiling(g.MeasureString(column.Header.Text, font).Width) + 8);
                if (mode != nxBestFitMode.Header)
                {
                    int first = visibleOnly ? FirstVisibleRow : 0;
                    int last = visibleOnly ? LastVisibleRow : RowCount - 1;
                    for (int y = Math.Max(0, first); y <= last && y < RowCount; y++)
                    {
                        object value = AssignCellValue(index, y);
                        width = Math.Max(width, (int)Math.Ceiling(g.MeasureString(column.GetDisplayText(value), font).Width) + 6);
                    }
                }
            }
            column.Width = width;
            UpdateScrollBars();
            Invalidate();
        }

        /// <summary>
        /// Gives row index the height of its tallest cell text.
        /// </summary>
        public void BestFitRow(int index)
        {
            if (!fData.Exists(index))
                return;
            nxGridRow row = fData[index];
            int height = fActiveView != null ? fActiveView.RowHeight : row.Height;
            using (Graphics g = CreateGraphics())
            {
                for (int x = 0; x < fColumns.Count && x < row.Cells.Count; x++)
                {
                    Font font = fColumns[x].Font != null ? fColumns[x].Font : Font;
                    string text = fColumns[x].GetDisplayText(AssignCellValue(x, index));
                    SizeF size = g.MeasureString(text, font, Math.Max(1, fColumns[x].Width));
                    height = Math.Max(height, (int)Math.Ceiling(size.Height) + 2);
                }
            }
            row.Height = height;
            UpdateScrollBars();
            Invalidate();
        }
        #endregion

        #region Editing
        /// <summary>
        /// Starts editing cell (X, Y) with value in the column's in-place editor.
        /// </summary>
        public void EditCell(int X, int Y, object value)
        {
            if (!BeginCellEdit(X, Y))
                return;
            fInplaceEdit.EditValue = value;
            ShowInplaceEdit();
        }

        /// <summary>
        /// Starts editing cell (X, Y) with the key the user typed.
        /// </summary>
        public void EditCell(int X, int Y, char ch)
        {
            if (!BeginCellEdit(X, Y))
                return;
            fInplaceEdit.EditValue = fData[X, Y] != null ? fData[X, Y].Value : null;
            ShowInplaceEdit();
            fInplaceEdit.StartEdit(ch);
        }

        /// <summary>
        /// Starts editing the insert row's cell of column index.
        /// </summary>
        public void EditInsertCell(int index, object value)
        {
            if (!fColumns.Exists(index) || !CanInsertRow(nxInsertMethod.Enter))
                return;
            nxRowGridView view = (nxRowGridView)fActiveView;
            EndInplaceEdit();
            fInserting = true;
            fEditingCell = new Point(index, -1);
            fInplaceEdit = EditorOf(fColumns[index]);
            Rectangle rc = view.InsertRowRectangle;
            rc.Intersect(view.GetCellRectangle(index, 0));
            fInplaceEdit.Bounds = new Rectangle(view.GetCellRectangle(index, 0).Left, view.InsertRowRectangle.Top,
                fColumns[index].Width, view.InsertRowRectangle.Height);
            fInplaceEdit.EditValue = value;
            ShowInplaceEdit();
        }

        public void AssignEditing()
        {
            AssignEditing(true);
        }

        /// <summary>
        /// Writes the editor's value into the edited cell (a new row for the insert row) and, with
        /// endEditing, hides the editor.
        /// </summary>
        public void AssignEditing(bool endEditing)
        {
            // The row added for the insert row scrolls the grid, which commits the editor again:
            // that nested call is skipped.
            if (fInplaceEdit == null || fEditingCell.X < 0 || fAssigning)
                return;
            fAssigning = true;
            fInplaceEdit.AssignEditing();
            string text = fInplaceEdit.Text;
            nxCellEventArgs args = new nxCellEventArgs(fEditingCell.X, fEditingCell.Y);
            if (ApplyEditText != null)
                ApplyEditText(this, args, ref text);
            object value = fInplaceEdit.EditValue != null && ApplyEditText == null ? fInplaceEdit.EditValue : text;
            if (fInserting)
            {
                nxGridRow row = AddInsertRow();
                args = new nxCellEventArgs(fEditingCell.X, RowCount - 1);
                row.Cells[fEditingCell.X].Value = value;
            }
            else if (fData[fEditingCell.X, fEditingCell.Y] != null)
                fData[fEditingCell.X, fEditingCell.Y].Value = value;
            if (NodeContentChanged != null)
                NodeContentChanged(this, args);
            if (AfterEdit != null)
                AfterEdit(this, args, text);
            fAssigning = false;
            if (endEditing)
                EndInplaceEdit();
            Invalidate();
        }

        /// <summary>
        /// Hides the in-place editor without writing its value.
        /// </summary>
        public void CancelEditing()
        {
            EndInplaceEdit();
        }

        private bool BeginCellEdit(int X, int Y)
        {
            if (!fColumns.Exists(X) || !fData.Exists(Y) || !fColumns[X].IsEditable())
                return false;
            bool accept = true;
            if (BeforeEdit != null)
                BeforeEdit(this, new nxCellEventArgs(X, Y), ref accept);
            if (!accept)
                return false;
            EndInplaceEdit();
            SelectCell(X, Y, Keys.None);
            fInserting = false;
            fEditingCell = new Point(X, Y);
            fInplaceEdit = EditorOf(fColumns[X]);
            fInplaceEdit.Bounds = fActiveView.GetEditRectangle(X, Y);
            return true;
        }

        private InxInplaceEdit EditorOf(nxUserColumn column)
        {
            // A column makes its editor on first use; the grid joins it the first time it shows it.
            InxInplaceEdit edit = column.InplaceEdit;
            if (edit.Parent != this)
            {
                column.BeginEdit(edit);
                edit.KeyDown += new KeyEventHandler(OnInplaceEditKeyDown);
                Control control = edit as Control;
                if (control != null)
                    control.Leave += new EventHandler(OnInplaceEditLeave);
            }
            return edit;
        }

        private void ShowInplaceEdit()
        {
            fInplaceEdit.InplaceEdit = true;
            fInplaceEdit.Font = Font;
            fInplaceEdit.Parent = this;
            fInplaceEdit.Visible = true;
            fInplaceEdit.Focus();
            fInplaceEdit.SelectAll();
        }

        private void EndInplaceEdit()
        {
            if (fInplaceEdit != null && fInplaceEdit.Visible)
            {
                fInplaceEdit.Visible = false;
                if (ContainsFocus)
                    Focus();
            }
            fInserting = false;
            fEditingCell = new Point(-1, -1);
        }

        private void OnInplaceEditKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    AssignEditing(true);
                    e.Handled = true;
                    break;
                case Keys.Escape:
                    CancelEditing();
                    e.Handled = true;
                    break;
                case Keys.Tab:
                    AssignEditing(true);
                    TabControl(e.Shift);
                    e.Handled = true;
                    break;
            }
        }

        private void OnInplaceEditLeave(object sender, EventArgs e)
        {
            if (fInplaceEdit == sender && fInplaceEdit.Visible)
                AssignEditing(true);
        }
        #endregion

        #region Keyboard and mouse
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Tab:
                case Keys.Enter:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Enter and F2 edit the selected cell and Tab moves to the next one; every other key
        /// goes to the active view, which moves the selection with the arrow keys.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || fActiveView == null)
                return;
            switch (e.KeyCode)
            {
                case Keys.Enter:
                case Keys.F2:
                    if (fData.SelectedColumn >= 0 && fData.SelectedRow >= 0)
                        EditCell(fData.SelectedColumn, fData.SelectedRow, AssignCellValue(fData.SelectedColumn, fData.SelectedRow));
                    e.Handled = true;
                    return;
                case Keys.Tab:
                    TabControl(e.Shift);
                    e.Handled = true;
                    return;
            }
            if (fData.SelectedColumn < 0 && fColumns.Count > 0)
                fData.SelectedColumn = FirstVisibleColumn();
            InteractiveView(fData.SelectedColumn, fData.SelectedRow);
            fActiveView.OnKeyDown(e);
        }

        /// <summary>
        /// A printable key starts editing the selected cell with that key.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || fActiveView == null)
                return;
            if (!char.IsControl(e.KeyChar) && fData.SelectedColumn >= 0 && fData.SelectedRow >= 0)
            {
                EditCell(fData.SelectedColumn, fData.SelectedRow, e.KeyChar);
                e.Handled = true;
            }
            else
            {
                InteractiveView(fData.SelectedColumn, fData.SelectedRow);
                fActiveView.OnKeyPress(e);
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (fActiveView != null)
                fActiveView.OnKeyUp(e);
        }

        /// <summary>
        /// A left click selects the cell under the mouse; a second click (with MultiSelect, one
        /// without Shift or Control) on the selected cell edits it when SecondClickEditing is on
        /// and its column can be edited.
        /// The view then handles the press itself.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!Focused)
                Focus();
            if (fActiveView == null)
                return;
            int column, row;
            if (e.Button == MouseButtons.Left && HitTestCell(e.Location, out column, out row))
            {
                InxColumnInteractive view = InteractiveView(column, row);
                if (view != null && view.InteractiveRectangle.Contains(e.Location))
                {
                    SelectCell(column, row, ModifierKeys);
                    InteractiveView(column, row).OnMouseDown(e);
                    fMouseView = view;
                    fMouseCell = new Point(column, row);
                }
                else if (fSecondClickEditing && fColumns[column].IsEditable() && column == fData.SelectedColumn && row == fData.SelectedRow && (!fMultiSelect || ModifierKeys == Keys.None))
                    EditCell(column, row, AssignCellValue(column, row));
                else
                    SelectCell(column, row, ModifierKeys);
            }
            fActiveView.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (fActiveView == null)
                return;
            int column, row;
            InxColumnInteractive view = HitTestCell(e.Location, out column, out row) ? InteractiveView(column, row) : null;
            if (fMouseView != null && fMouseView != view && e.Button == MouseButtons.None)
                fMouseView.OnMouseLeave(EventArgs.Empty);
            if (view != null)
                view.OnMouseMove(e);
            if (e.Button == MouseButtons.None)
            {
                fMouseView = view;
                fMouseCell = new Point(column, row);
            }
            fActiveView.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (fActiveView == null)
                return;
            if (fMouseView != null && InteractiveView(fMouseCell.X, fMouseCell.Y) == fMouseView)
                fMouseView.OnMouseUp(e);
            fActiveView.OnMouseUp(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (fMouseView != null)
            {
                fMouseView.OnMouseLeave(e);
                fMouseView = null;
            }
            if (fActiveView != null)
                fActiveView.OnMouseLeave(e);
        }

        /// <summary>
        /// The view of column x when it reacts to mouse and keys itself, set up for cell (x, y):
        /// its column, cell, row, value and the cell's rectangle; null for other views.
        /// </summary>
        private InxColumnInteractive InteractiveView(int x, int y)
        {
            if (!fColumns.Exists(x) || !fData.Exists(y))
                return null;
            InxColumnInteractive view = fColumns[x].View as InxColumnInteractive;
            InxColumnView columnView = fColumns[x].View;
            if (view == null || columnView == null)
                return null;
            columnView.Owner = this;
            columnView.Column = fColumns[x];
            view.Cell = fData[x, y];
            view.Row = fData[y];
            view.Value = AssignCellValue(x, y);
            view.ClientRectangle = fActiveView.GetCellRectangle(x, y);
            return view;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (fActiveView != null)
                VertScrollBar.Position -= e.Delta / 120 * 3 * fActiveView.RowHeight;
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (fActiveView != null)
                fActiveView.OnDoubleClick(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        public virtual void OnCellDoubleClick(nxCellEventArgs e)
        {
            e.Grid = this;
            if (CellDoubleClick != null)
                CellDoubleClick(this, e);
        }

        public virtual void OnCellStateChanged(nxCellEventArgs e)
        {
            if (fData[e.X, e.Y] != null)
                Invalidate();
            if (CellStateChanged != null)
                CellStateChanged(this, e);
        }
        #endregion

        #region Column notifications
        public void DoColumnChanged(EventArgs e, nxUserColumn column, ColumnChangeKind kind)
        {
            if (ColumnChanged != null)
                ColumnChanged(this, e, column, kind);
            Invalidate();
        }

        public void DoColumnDataChanged(nxUserColumn column)
        {
            Filter();
        }

        public void DoColumnDrawLayoutsChanged()
        {
            UpdateScrollBars();
            Invalidate();
        }

        /// <summary>
        /// Keeps one cell per column in every row: an inserted column gets an empty cell at its
        /// index, a removed one loses its cell.
        /// </summary>
        public void DoColumnsChanged(ColumnsChangeKind kind, int value1, int value2)
        {
            switch (kind)
            {
                case ColumnsChangeKind.Add:
                case ColumnsChangeKind.Insert:
                    for (int index = 0; index < fData.NodeCount; index++)
                    {
                        nxGridRow row = fData[index];
                        if (row.Cells.Count < fColumns.Count)
                            row.Cells.Insert(Math.Min(value1, row.Cells.Count), new nxGridCell(row.Cells, null));
                    }
                    break;
                case ColumnsChangeKind.Delete:
                    for (int index = 0; index < fData.NodeCount; index++)
                    {
                        nxGridRow row = fData[index];
                        if (value1 >= 0 && value1 < row.Cells.Count && row.Cells.Count > fColumns.Count)
                            row.Cells.RemoveAt(value1);
                    }
                    break;
            }
            if (fData.SelectedColumn >= fColumns.Count)
                fData.SelectedColumn = fColumns.Count - 1;
            if (ColumnsChanged != null)
                ColumnsChanged(this, EventArgs.Empty, kind, value1, value2);
            UpdateScrollBars();
            Invalidate();
        }

        public void DoColumnWidthChanged(EventArgs e, nxUserColumn column, int oldWidth, int newWidth)
        {
            if (ColumnWidthChanged != null)
                ColumnWidthChanged(this, e, column, oldWidth, newWidth);
            UpdateScrollBars();
            Invalidate();
        }
        #endregion

    }
}
