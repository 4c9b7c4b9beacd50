using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;

namespace WelroNix {
  // standard tree column
  [Description("Tree Column")]
  public class nxTreeColumn : nxTextColumn, InxTreeColumn {
    private ImageList FImageList;
    public nxTreeColumn() {
      InplaceEdit = new nxTextBox();
    }

    public nxTreeColumn(String headerText)
      : this() {
      Header.Text = headerText;
    }

    /// <summary>
    /// Whether every row is to get the tree's lines and buttons, not only the rows with children.
    /// The tree view draws by the rows' children, so the setting is kept for designer code only.
    /// </summary>
    [DefaultValue(false)]
    public bool AllRows { get; set; }

    /// <summary>
    /// Whether the tree cells are to show a check box. The tree view draws none, so the setting is
    /// kept for designer code only.
    /// </summary>
    [DefaultValue(false)]
    public bool ShowCheckBox { get; set; }

    public override nxColumnStyle ColumnStyle {
      get {
        return nxColumnStyle.Text;
      }
    }

    public ImageList ImageList {
      get {
        return FImageList;
      }

      set {
        FImageList = value;
      }
    }

    private bool FShowLines = true;
    [Description("Show/Hide tree lines in cells")]
    [Category("Specific")]
    [DefaultValue(true)]
    public bool ShowLines {
      get {
        return FShowLines;
      }

      set {
        FShowLines = value;
      }
    }

    public override InxColumnView CreateView() {
      return new nxTreeColumnView();
    }

    public override void ReadXmlAsAttribute(XmlReader reader) {
      base.ReadXmlAsAttribute(reader);
      // bool.Parse throws when the attribute is absent or is not "True"/"False", so files must be
      // written by WriteXmlAsAttribute.
      FShowLines = bool.Parse(reader.GetAttribute("ShowLines"));
    }

    public override void ReadXmlAsElement(XmlReader reader) {
      base.ReadXmlAsElement(reader);
      // The image list is a child of the element, read once the column is in its grid.
      if (reader.ReadToDescendant("ImageList")) {
        // Passed by ref so the grid can replace the column's image list with the one it reads.
        this.Grid.ReadImageList(reader, ref this.FImageList);
      }
    }

    public override void WriteXmlAsAttribute(XmlWriter writer) {
      base.WriteXmlAsAttribute(writer);
      writer.WriteAttributeString("ShowLines", FShowLines.ToString());
    }

    public override void WriteXmlAsElement(XmlWriter writer) {
      base.WriteXmlAsElement(writer);
      // Written only when an image list is set.
      if (FImageList != null)
        this.Grid.WriteImageList(writer, "ImageList", FImageList, false);
    }
  } // nxTreeColumn

  // standard tree column view
  public class nxTreeColumnView : nxColumnView, InxColumnInteractive, InxInteractive {
    public nxTreeColumnView()
      : base() {
    }

    public virtual void OnKeyDown(KeyEventArgs e) {
    } // OnKeyDown

    public virtual void OnKeyPress(KeyPressEventArgs e) {
    } // OnKeyPress

    /// <summary>
    /// A click on the row's button collapses or expands it; the grid then lays out its rows again.
    /// </summary>
    public override void OnMouseDown(MouseEventArgs e) {
      if (ButtonRectangle.Contains(e.Location)) {
        Row.Expanded = !Row.Expanded;
        if (Grid != null) {
          Grid.UpdateScrollBars();
          Grid.Invalidate();
        }
      }
    } // OnMouseDown

    public virtual void OnMouseMove(MouseEventArgs e) {
    } // OnMouseMove

    /// <summary>
    /// The tree part of the cell, left of the image and text: the lines, then the button of a row
    /// with children, a minus while it is expanded and a plus while collapsed.
    /// </summary>
    protected override void OnNCPaint(PaintEventArgs e) {
      if (IndentWidth == 0)
        return;
      if (ShowLines)
        PaintLines(e, ClientRectangle, Row);
      Rectangle button = ButtonRectangle;
      if (!button.IsEmpty) {
        e.Graphics.FillRectangle(SystemBrushes.Window, button);
        e.Graphics.DrawRectangle(SystemPens.GrayText, button);
        int middle = button.Top + button.Height / 2, centre = button.Left + button.Width / 2;
        e.Graphics.DrawLine(SystemPens.WindowText, button.Left + 2, middle, button.Right - 2, middle);
        if (!Row.Expanded)
          e.Graphics.DrawLine(SystemPens.WindowText, centre, button.Top + 2, centre, button.Bottom - 2);
      }
    } // OnNCPaint

    protected override void OnPaintContent(PaintEventArgs e, Color foreColor) {
      // The row's image from the column's image list, then the text beside it, both after the
      // row's indent.
      Rectangle text = ContentRectangle;
      text = new Rectangle(text.Left + IndentWidth, text.Top, text.Width - IndentWidth, text.Height);
      if (ImageList != null && Row != null && Row.ImageIndex >= 0 && Row.ImageIndex < ImageList.Images.Count) {
        Size size = ImageList.ImageSize;
        e.Graphics.DrawImage(ImageList.Images[Row.ImageIndex], text.Left, text.Top + (text.Height - size.Height) / 2, size.Width, size.Height);
        text = new Rectangle(text.Left + size.Width + 2, text.Top, text.Width - size.Width - 2, text.Height);
      }
      if (Value != null)
        using (SolidBrush sb = new SolidBrush(foreColor))
          e.Graphics.DrawString(Value.ToString(), Font, sb, text, Column.Format);
    } // OnPaintContent

    /// <summary>
    /// Dotted lines in the slots of cr: in the row's own slot from the top to the middle and on to
    /// the row's right (down to the bottom too when a sibling follows it), and down each parent's
    /// slot whose parent has a sibling still to come.
    /// </summary>
    protected virtual void PaintLines(PaintEventArgs e, Rectangle cr, nxGridRow paintingRow) {
      using (Pen pen = new Pen(SystemColors.GrayText) { DashStyle = DashStyle.Dot }) {
        int middle = cr.Top + cr.Height / 2;
        nxGridRow row = paintingRow;
        for (int level = row.Level; level >= 1; level--) {
          int x = cr.Left + (level - 1) * LevelIndent + LevelIndent / 2;
          bool next = row.NextVisibleSibling != null;
          if (row == paintingRow) {
            e.Graphics.DrawLine(pen, x, middle, x + LevelIndent / 2, middle);
            e.Graphics.DrawLine(pen, x, cr.Top, x, next ? cr.Bottom : middle);
          } else if (next)
            e.Graphics.DrawLine(pen, x, cr.Top, x, cr.Bottom);
          row = (nxGridRow)row.Parent;
        }
      }
    } // PaintLines

    public override Size GetBestSize(Graphics graphics) {
      return new Size(0, 0);
    }

    public override Point GetHintOffset(Graphics g) {
      return new Point(0, 0);
    }

    /// <summary>
    /// The row's button, 9 pixels square in the middle of the last slot of its indent; empty for a
    /// row without children.
    /// </summary>
    protected Rectangle ButtonRectangle {
      get {
        if (IndentWidth == 0 || !Row.HasChildren)
          return Rectangle.Empty;
        Rectangle r = ClientRectangle;
        return new Rectangle(r.Left + IndentWidth - LevelIndent + (LevelIndent - 9) / 2, r.Top + (r.Height - 9) / 2, 9, 9);
      }
    }

    /// <summary>
    /// Width of one level's slot of the indent.
    /// </summary>
    protected const int LevelIndent = 16;

    /// <summary>
    /// The row's indent: a slot per level (the top rows' level is 1), the last one for the row's
    /// button, while any row of the grid has children; a flat list has none.
    /// </summary>
    protected int IndentWidth {
      get {
        if (Row == null || Grid == null || Grid.Data.NodeCount == Grid.Data.ChildCount)
          return 0;
        return Row.Level * LevelIndent;
      }
    }

    public override Rectangle EditRectangle {
      get {
        return Rectangle.Empty;
      }
    }

    protected ImageList ImageList {
      get {
        // Column must implement InxTreeColumn or this cast throws.
        return ((InxTreeColumn)Column).ImageList;
      }
    }

    protected bool ShowLines {
      get {
        return ((InxTreeColumn)Column).ShowLines;
      }
    }

    /// <summary>
    /// The grid the painted cell belongs to.
    /// </summary>
    protected NextGrid Grid {
      get {
        return Owner as NextGrid;
      }
    }

    /// <summary>
    /// Index of the column the view paints.
    /// </summary>
    protected int Index {
      get {
        return Column.Index;
      }
    }

    protected int Left {
      get {
        return ClientRectangle.Left;
      }
    }

    protected int Top {
      get {
        return ClientRectangle.Top;
      }
    }

    protected int Width {
      get {
        return ClientRectangle.Width;
      }
    }

    protected int Height {
      get {
        return ClientRectangle.Height;
      }
    }

    protected Rectangle TextRectangle {
      get {
        // Text starts 26 pixels in when the column shows an image, either always or only while
        // this column holds the current cell and the grid is focused; otherwise a 2 pixel margin
        // is kept.
        if (Column is InxImageColumn && (((InxImageColumn)Column).ShowImage == nxShowImage.Always || this.Grid.SelectedColumn == this.Index && this.Grid.Focused)) {
          return new Rectangle(Left + 26, Top, Width - 26, Height);
        } else {
          return new Rectangle(Left + 2, Top, Width - 2, Height);
        }
      }
    }


  } // nxTreeColumnView

  public class nxReportGridView : nxRowGridView {
    private string fBands = string.Empty;

    public nxReportGridView()
      : base() {
    }

    /// <summary>
    /// The report's bands as the designer keeps them, as text. The view stores it only.
    /// </summary>
    [DefaultValue("")]
    public string Bands {
      get { return fBands; }
      set { fBands = value; }
    }

    public override Size PageSize {
      get {
        // With a visible horizontal scroll bar, the page loses the bar's height but never shrinks
        // below the clipping area.
        if (HorzScrollBar != null && HorzScrollBar.Visible)
          return new Size(Math.Max(ClientRectangle.Width, HorzClippingRectangle.Width), Math.Max(ClientRectangle.Height - HorzScrollBar.Height, VertClippingRectangle.Height));
        else
          return base.PageSize;
      }
    }

    /// <summary>
    /// Height of the last row, or the row height when there are no rows.
    /// </summary>
    protected int LastRowHeight {
      get {
        return RowCount > 0 ? GetItemHeight(RowCount - 1) : RowHeight;
      }
    }

    /// <summary>
    /// How many rows the page shows from the first row in it.
    /// </summary>
    protected int VisibleRowCount {
      get {
        return GetRowCountInPage(FirstRowInPage);
      }
    }

    public override Size ScrollMax {
      get {
        // With LastRowHeight 20 the range is (2, 40), growing to (2, 60) once rows outnumber the
        // visible ones.
        var Result = new Size(2, 2 * LastRowHeight);
        if (RowCount > VisibleRowCount)
          Result.Height += LastRowHeight;
        return Result;
      }
    }

    public override Rectangle HorzClippingRectangle {
      get {
        return base.HorzClippingRectangle;
      }
    }

    public override Rectangle GetCellRectangle(Int32 X, Int32 Y) {
      return base.GetCellRectangle(X, Y);
    } // GetCellRectangle

    public override nxUserColumn GetColumnAt(Point location) {
      return base.GetColumnAt(location);
    } // GetColumnAt

    public override int GetHorzScrollOffset(int fromPos, int toPos) {
      return base.GetHorzScrollOffset(fromPos, toPos);
    }

    public override Int32 GetRowAt(Point location) {
      return base.GetRowAt(location);
    }

    /// <summary>
    /// Returns the painted row whose bottom edge is within 2 pixels of location.Y and which may be
    /// resized, or null.
    /// </summary>
    protected nxGridRow GetRowSizeGripAtPos(Point location) {
      // no rows
      if (RowCount == 0)
        return null;

      // Scanning starts at the first painted row, passes over the rows not shown, and ends at the
      // bottom of the columns area or at the last row.
      var I = FirstRowInPage;
      var Row = Data[I];
      var Top = GetRowTop(I);

      while (Top < CellsRectangle.Bottom) {
        // Resizing Enable allows resizing even on rows that are not Resizable; Default defers to
        // the view's RowResizing flag.
        if (Math.Abs(location.Y - (Top + Row.Height)) <= 2 && (Row.Resizable && (Row.Resizing == nxRowResizing.Default && RowResizing || Row.Resizing == nxRowResizing.Enable)) || !Row.Resizable && (Row.Resizing == nxRowResizing.Enable))
          return Row;

        while ((++I < RowCount) && !ShowRow(I)) { }
        if (I >= RowCount)
          break;
        Top += Row.Height;
        Row = Data[I];
      }

      return null;
    }

    public override Int32 GetRowTop(Int32 index) {
      return base.GetRowTop(index);
    }

    public override Boolean IsCellClipped(Int32 x, Int32 y) {
      return base.IsCellClipped(x, y);
    } // IsCellClipped

    public override Boolean IsColumnClipped(Int32 index) {
      return base.IsColumnClipped(index);
    } // IsColumnClipped

    private Point FResizingLocation;
    private nxGridRow FResizingReadyRow = null;
    private nxGridRow FResizingRow = null;
    /// <summary>
    /// The drag anchor is taken from the row under the grip found during the last indicator mouse
    /// move.
    /// </summary>
    protected override void OnIndicatorMouseDown(MouseEventArgs e) {
      if (ResizingReadyRow != null) {
        ResizingRow = ResizingReadyRow;
        // The anchor is the press itself, so later moves measure the drag distance from it.
        FResizingLocation = new Point(e.X, e.Y);
      }
      base.OnIndicatorMouseDown(e);
    }

    protected override void OnIndicatorMouseLeave(EventArgs e) {
      base.OnIndicatorMouseLeave(e);
    } // OnIndicatorMouseLeave

    protected override void OnIndicatorMouseMove(MouseEventArgs e) {
      if (RowResizing) {
        // Only the vertical position matters when looking for a grip, so X is passed as 0.
        ResizingReadyRow = GetRowSizeGripAtPos(new Point(0, e.Y));
        // The split cursor marks a grip; leaving one restores the default cursor.
        this.Cursor = ResizingReadyRow != null ? System.Windows.Forms.Cursors.HSplit : System.Windows.Forms.Cursors.Default;
      }
      base.OnIndicatorMouseMove(e);
    }

    public override void OnMouseMove(MouseEventArgs e) {
      base.OnMouseMove(e);

      // Live feedback only; the height is committed on mouse up.
      if (ResizingRow != null) {
        OnResizingRow(e);
        this.Cursor = System.Windows.Forms.Cursors.HSplit;

      }
    } // OnMouseMove

    public override void OnMouseUp(MouseEventArgs e) {
      if (ResizingRow != null) {
        // The final height never drops below the row's minimum: height 20 dragged from Y 100 to
        // 115 gives 35; dragged to 80 with minimum 10 gives 10.
        ResizingRow.Height = Math.Max(ResizingRow.GetMinHeight(), ResizingRow.Height + e.Y - FResizingLocation.Y);
        // Clearing the row ends the drag so later moves stop resizing.
        ResizingRow = null;
      }
      base.OnMouseUp(e);
    }

    protected virtual void OnResizingRow(MouseEventArgs e) {
      // The row grows or shrinks by the distance from the anchor: height 20, anchor 100, mouse at
      // 105 gives 25, at 95 gives 15.
      var NewHeight = ResizingRow.Height + e.Y - FResizingLocation.Y;
      // The anchor is moved so the next move is measured from here; below the minimum height it
      // stays as far under the mouse as the height falls short, so the row follows again only
      // once the mouse is back at its edge.
      FResizingLocation = new Point(e.X, Math.Max(ResizingRow.GetMinHeight() - NewHeight, 0) + e.Y);
      ((InxCustomRow)ResizingRow).SetResizing(NewHeight);
    }

    public override void RefreshItem(Int32 index) {
      base.RefreshItem(index);
    }

    public override void RefreshRow(Int32 fromPos, Int32 toPos) {
      base.RefreshRow(fromPos, toPos);
    } // RefreshRow

    public override void RefreshRow(Int32 index, Boolean includeGrid) {
      base.RefreshRow(index, includeGrid);
    } // RefreshRow

    public override void RefreshRow(Int32 index) {
      base.RefreshRow(index);
    } // RefreshRow

    protected nxGridRow ResizingReadyRow {
      get {
        return FResizingReadyRow;
      }

      set {
        FResizingReadyRow = value;
      }
    }

    protected nxGridRow ResizingRow {
      get {
        return FResizingRow;
      }

      set {
        FResizingRow = value;
      }
    }

    private bool FRowResizing = false;
    /// <summary>
    /// RowResizing is off by default, so rows with Resizing Default cannot be dragged until it is
    /// turned on.
    /// </summary>
    [DefaultValue(false)]
    public bool RowResizing {
      get {
        return FRowResizing;
      }

      set {
        FRowResizing = value;
      }
    }

    public override void ScrollToColumn(Int32 index) {
      base.ScrollToColumn(index);
    } // ScrollToColumn

    /// <summary>
    /// The height of a row, as RowHeight.
    /// </summary>
    [Browsable(false)]
    public int DefaultRowSize {
      get { return RowHeight; }
      set { RowHeight = value; }
    }

    /// <summary>
    /// The colour of the lines between cells, as GridLinesColor.
    /// </summary>
    [Browsable(false)]
    public Color GridColor {
      get { return GridLinesColor; }
      set { GridLinesColor = value; }
    }

    /// <summary>
    /// The grid the view is in. Setting a grid adds the view to its views; null leaves the view
    /// where it is (a view leaves its grid through the grid's Views).
    /// </summary>
    [Browsable(false)]
    public new InxGridControl GridControl {
      get { return base.GridControl; }
      set {
        if (value != null && value != base.GridControl)
          value.Views.Add(this);
      }
    }

    private Font FHeaderFont;
    /// <summary>
    /// The font of the column headers of the view's grid; setting it sets the grid's HeaderFont.
    /// </summary>
    [DefaultValue(null)]
    public Font HeaderFont {
      get { return FHeaderFont; }
      set {
        FHeaderFont = value;
        NextGrid grid = GridControl as NextGrid;
        if (grid != null) grid.HeaderFont = value;
      }
    }

    private Color FHeaderForeColor = Color.Empty;
    /// <summary>
    /// The colour of the header texts; setting it gives it to the headers of every column of the
    /// view's grid.
    /// </summary>
    public Color HeaderForeColor {
      get { return FHeaderForeColor; }
      set {
        FHeaderForeColor = value;
        if (GridControl != null)
          for (int i = 0; i < GridControl.Columns.Count; i++)
            GridControl.Columns[i].Header.ForeColor = value;
      }
    }

    /// <summary>
    /// The column whose cells name the rows.
    /// </summary>
    [DefaultValue(null)]
    public nxUserColumn NameColumn { get; set; }

    /// <summary>
    /// Holds back the painting of the view's grid until ResumeLayout, as designer code brackets
    /// its settings.
    /// </summary>
    public void SuspendLayout() {
      if (GridControl is NextGrid) ((NextGrid)GridControl).BeginUpdate();
    }

    public void ResumeLayout(bool performLayout) {
      if (GridControl is NextGrid) ((NextGrid)GridControl).EndUpdate();
      if (performLayout) PerformLayout();
    }

    /// <summary>
    /// Lays the view's grid out again: its scroll bars and its painting.
    /// </summary>
    public void PerformLayout() {
      if (GridControl is NextGrid) {
        ((NextGrid)GridControl).UpdateScrollBars();
        ((NextGrid)GridControl).Invalidate();
      }
    }
  } // nxReportGridView

  public class nxColumnEventArgs : EventArgs {

    public nxColumnEventArgs(Int32 X) {
      this.X = X;
    }

    // public properties

    public Int32 X { get; private set; }
  }

  public class nxCellEventArgs : nxColumnEventArgs {

    public nxCellEventArgs(Int32 X, Int32 Y)
      : base(X) {
      this.Y = Y;
    }

    // public properties
    public Int32 Y { get; private set; }

    /// <summary>
    /// The grid that raised the event; NextGrid sets it before passing the event on.
    /// </summary>
    public NextGrid Grid { get; set; }

    /// <summary>
    /// The column of the cell, X.
    /// </summary>
    public Int32 ColumnIndex {
      get { return X; }
    }

    /// <summary>
    /// The cell at (X, Y) of Grid, or null without a grid.
    /// </summary>
    public nxGridCell Cell {
      get { return Grid == null ? null : Grid.Data[X, Y]; }
    }

    /// <summary>
    /// The row Y of Grid, or null without a grid.
    /// </summary>
    public nxGridRow Row {
      get { return Grid == null ? null : Grid.Data[Y]; }
    }
  }

  public class nxCellColorEventArgs : nxCellEventArgs {

    public nxCellColorEventArgs(Int32 X, Int32 Y, Color backColor, Color foreColor, nxCellPaintState state)
      : base(X, Y) {
      this.BackColor = backColor;
      this.ForeColor = foreColor;
      this.State = state;
    }

    public nxCellColorEventArgs(Int32 X, Int32 Y)
      : base(X, Y) {
    }

    public nxCellColorEventArgs(Int32 X, Int32 Y, Color backColor, Color foreColor)
      : this(X, Y, backColor, foreColor, 0) {
    }

    // public properties
    public Color BackColor { get; set; }
    public Color ForeColor { get; set; }
    public nxCellPaintState State { get; set; }
  }

  public class nxCellPaintEventArgs : nxCellEventArgs {

    public nxCellPaintEventArgs(Int32 X, Int32 Y, Rectangle r, nxCellPaintState state)
      : base(X, Y) {
      Rectangle = r;
      this.State = state;
    }

    // public methods
    public Boolean IsEditing() {
      // State is a flag set; each test checks one bit regardless of the others.
      return (State & nxCellPaintState.Editing) == nxCellPaintState.Editing;
    } // IsEditing

    public Boolean IsEmpty() {
      return (State & nxCellPaintState.Empty) == nxCellPaintState.Empty;
    } // IsEmpty

    public Boolean IsFirst() {
      return (State & nxCellPaintState.First) == nxCellPaintState.First;
    } // IsFirst

    public Boolean IsFocused() {
      return (State & nxCellPaintState.Focused) == nxCellPaintState.Focused;
    } // IsFocused

    public Boolean IsHot() {
      return (State & nxCellPaintState.Hot) == nxCellPaintState.Hot;
    } // IsHot

    public Boolean IsPressed() {
      return (State & nxCellPaintState.Pressed) == nxCellPaintState.Pressed;
    } // IsPressed

    public Boolean IsSelected() {
      return (State & nxCellPaintState.Selected) == nxCellPaintState.Selected;
    } // IsSelected

    // public properties
    public Rectangle Rectangle { get; set; }
    public nxCellPaintState State { get; set; }
  }

  public class nxCellValueEventArgs : nxCellEventArgs {

    public nxCellValueEventArgs(Int32 X, Int32 Y, Object Value)
      : base(X, Y) {
      this.Value = Value;
    }

    // public properties
    public Object Value { get; set; }
  }

  public class nxRowEventArgs : EventArgs {

    public nxRowEventArgs(Int32 Y) {
      this.Y = Y;
    }

    // public properties
    public Int32 Y { get; private set; }
  }
}
