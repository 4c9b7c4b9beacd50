using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
namespace WelroNix
{
  // Represents a grid row.
  public class nxGridRow : nxTreeNode<nxGridCells>, IComparable, IComparer, InxCsvSerializable, IEnumerable<nxGridCell>, IEnumerable, InxCustomRow
  {
    object fTag;
    bool fExpanded = true;
    bool FFiltered = false;
    int fHeight = 16;
    int fImageIndex = -1;
    bool fSelected = false;
    bool FVisible = true;
    // Represents the nxGridRow.Changed event handler.
    public delegate void RowChangedEvent(object sender, EventArgs e, nxRowChangeKind kind);
    // Represents the nxGridRow.Selected event handler.
    public delegate void SelectedEvent(object sender, EventArgs e, bool selected);
    // Public ====
    public nxGridRow()
    {
      Payload = new nxGridCells();
      Payload.Row = this;
    }
    public nxGridRow(object[] cells)
    {
      Payload = new nxGridCells();
      Payload.Row = this;
      foreach (object Cell in cells)
        Payload.Add((Cell == null) ? new nxGridCell(Payload, Cell) : new nxGridCell(Payload, Cell));
    }
    // Occurs when the row changes.
    public event RowChangedEvent Changed;
    // Occurs when the row is selected.
    public event SelectedEvent OnSelected
      ;
    // Gets the position of the row when all rows of the tree are counted in order.
    public int AbsoluteIndex {
      get {
        // Climbs to the topmost node, then walks the whole tree depth-first in pre-order; children
        // are pushed in reverse so the first child is popped first.
        nxTreeNode<nxGridCells> Root = this; while (Root.Parent != null) Root = Root.Parent;
        int Result = -1; var Nodes = new Stack<nxTreeNode<nxGridCells>>(); Nodes.Push(Root);
        while (Nodes.Count > 0) {
          var Node = Nodes.Pop();
          // The root itself is counted as -1, so its first child gets 0. A row that is not in the
          // root's tree yields -1.
          if (Node == this) return Result;
          Result++;
          if (Node.HasChildren == true) for (int i = Node.Children.Count - 1; i >= 0; i--) Nodes.Push(Node.Children[i]);
        }
        return -1;
      }
    }
    // Gets the nxGridCells collection.
    public nxGridCells Cells {
      get { return Payload; }
      set { Payload = value; }
    }
    // Gets or sets whether this row is expanded or not.
    public bool Expanded {
      get { return fExpanded; }
      set {
        if (fExpanded != value) {
          fExpanded = value;
          // The row's ShownChanged recurses into its subtree, so every descendant re-raises rckShow
          // or rckHide, and the grid is updated once for them all.
          if (HasChildren == true) ShownChanged();
        }
      }
    }
    // Gets or sets whether the row is filtered.
    public bool Filtered {
      get { return FFiltered; }
      set { if (FFiltered != value) { FFiltered = value; ShownChanged(); } }
    }
    // Gets or sets the row height.
    public int Height {
      get { return fHeight; }
      set { if (fHeight != value) { fHeight = value; OnChanged(nxRowChangeKind.rckStyle); } }
    }
    // Gets or sets the row image index.
    public int ImageIndex {
      get { return fImageIndex; }
      set { if (fImageIndex != value) { fImageIndex = value; OnChanged(nxRowChangeKind.rckStyle); } }
    }
    // Gets whether the row is shown in the grid.
    public bool IsShowing {
      // A row with no parent never counts as showing, even when Shown is true.
      get { return Parent != null && Shown; }
    }
    // Gets the next visible sibling.
    public nxGridRow NextVisibleSibling {
      get {
        var Owner = Parent; if (Owner == null) return null;
        for (int i = Owner.Children.IndexOf(this) + 1; i < Owner.Children.Count; i++) {
          var Row = (nxGridRow) Owner.Children[i];
          // Skips hidden and filtered siblings but not collapsed ones; expansion state is not
          // checked here.
          if (Row.Visible == true && Row.Filtered == false) return Row;
        }
        return null;
      }
    }
    // Gets a value indicating whether the parent node is expanded and shown.
    public bool ParentShown {
      // A top-level row, or one whose parent is not an nxGridRow, has nothing above it to hide it.
      get { var Owner = Parent as nxGridRow; return Owner == null || (Owner.Expanded && Owner.Shown); }
    }
    // Gets or sets whether the row is selected.
    public bool Selected {
      get { return fSelected; }
      set { if (fSelected != value) { fSelected = value; DoSelected(EventArgs.Empty, value); } }
    }
    // Gets whether the row is shown.
    public bool Shown {
      // Recursive up the parent chain, so cost grows with depth; a collapsed or hidden ancestor
      // hides the row.
      get { return FVisible && !FFiltered && ParentShown; }
    }
    // Gets or set the row Tag.
    public object Tag {
      get { return fTag; }
      set { fTag = value; }
    }
    // Gets or sets if the row is visible.
    public bool Visible {
      get { return FVisible; }
      set { if (FVisible != value) { FVisible = value; ShownChanged(); } }
    }
    // Gets the number of visible children.
    public int VisibleChildCount {
      get {
        int Result = 0; if (Expanded == false || HasChildren == false) return Result;
        // Each shown child adds itself plus its own shown descendants. Example: two visible
        // children, one expanded with three visible children, gives 2 + 3 = 5.
        foreach (nxGridRow Row in Children) if (Row.Visible == true && Row.Filtered == false) Result += 1 + Row.VisibleChildCount;
        return Result;
      }
    }
    // Gets the cell at the specified index.
    public nxGridCell this[int column] {
      get { return Payload[column]; }
    }
    // Adds a child row; under a row of a grid, the child goes in through the grid's buffer, as a
    // top-level row does: it and its own children get a cell for each column and the rows' default
    // height, and the buffer hears their events.
    public void AddChild(nxGridRow child) { var Grid = this.Grid; if (Grid != null) Grid.Data.AddRow(this, child); else base.AddChild(child); }
    public nxGridRow BackColor(Color color) { foreach (nxGridCell c in Cells) c.BackColor = color; return this; }
    /// <summary>
    /// Compares the string forms through Convert.ToString, so rows order by their ToString text,
    /// which is their cells joined by tabs.
    /// </summary>
    public int Compare(object x, object y) { return Convert.ToString(x).CompareTo(Convert.ToString(y)); }
    public int CompareTo(object obj) { if (obj is nxGridRow) return Compare(this, obj); else return 0; } 
    public nxGridRow Fill(params object[] parms) { foreach (object o in parms) Cells.Add(new nxGridCell(Cells, o)); return this; }
    /// <summary>
    /// cols and values are paired by position; values must be at least as long as cols, and each
    /// column index must already exist in Cells.
    /// </summary>
    public nxGridRow Fill(int[] cols, object[] values) { for (int i = 0; i < cols.Length; i++) Cells[cols[i]].Value = values[i]; return this; }
    public IEnumerator<nxGridCell> GetEnumerator() { return Cells.GetEnumerator(); }
    public void Hide() { Visible = false; }
    // Inserts a child row at index; under a row of a grid, the child goes in as AddChild's does.
    public void InsertChild(int index, nxGridRow child) { var Grid = this.Grid; if (Grid != null) Grid.Data.InsertRow(this, index, child); else base.InsertChild(index, child); }
    public virtual int ReadCsv(TextReader reader, nxCsvSetup Setup)
    {
      Cells.Clear(); Int32 Count = 0; Int32 Depth = 0; nxCsvState State = nxCsvState.rValue;
      // Parents holds the chain of rows opened so far by detail lines, from the row's parent (the
      // buffer, for a row the buffer reads); its count is the current depth.
      Stack<nxGridRow> Parents = new Stack<nxGridRow>(); if (Parent != null) Parents.Push((nxGridRow) this.Parent);
      // anything but a linefeed, when not in quotes, adds the content to the cell
      Char[] Buffer = new Char[1]; var SB = new StringBuilder();
      while (reader.Read(Buffer, 0, 1) == 1) {
        if (State == nxCsvState.rValue) {
          // A detail delimiter in an unquoted value gives the row's level. The text read before it
          // must be indentation, and its length divided by Setup.Indentation gives the depth, the
          // Level WriteCsv wrote. Example: 4 spaces with indentation 2 gives depth 2, a child of a
          // top-level row: the row goes under the last row before it one level up.
          if (Buffer[0] == Setup.DetailDelimiter) {
            Int32 Value = SB.ToString().Length;
            if (Value > 0) {
              Depth = Value / Setup.Indentation;
              for (var Row = PreviousSibling; Row != null && Parents.Count > 0 && Parents.Count < Depth; Row = Row.HasChildren ? Row.Children[Row.ChildCount - 1] : null)
                Parents.Push((nxGridRow) Row);
              // The tree's own AddChild moves the row: its cells are yet to be read, and the buffer
              // pads the row after the read.
              if (Parents.Count > 0 && Parents.Peek() != Parent) { Parent.RemoveChild(this); ((nxTreeNode<nxGridCells>) Parents.Peek()).AddChild(this); }
              SB.Length = 0;
              continue; }
            else continue;
          } }
        if (State == nxCsvState.rValue) if (Buffer[0] == Setup.Quote[0]) {
          // An opening quote starts a quoted value; the quote itself is not part of the value.
          State = nxCsvState.qValue; continue; }
        if (State == nxCsvState.qValue) if (Buffer[0] == Setup.Quote[0]) {
          if (Setup.DoubledQuoteInside == true) { State = nxCsvState.sPeekQuote; continue; } else { State = nxCsvState.rValue; continue; } }
        if (State == nxCsvState.sPeekQuote) {
          // After a quote, a second quote stays in the quoted value as a literal; any other
          // character ends the quoted value and is read as a plain one (a delimiter, a line break).
          if (Buffer[0] == Setup.Quote[0]) { SB.Append(Buffer[0]); State = nxCsvState.qValue; continue; } else State = nxCsvState.rValue; }
        if (State == nxCsvState.rValue) if (Buffer[0] == Setup.ValueSeparator[0]) State = nxCsvState.sDelimiter;
        if (State == nxCsvState.sDelimiter) { Cells.Add(SB.ToString(), SB.ToString()); SB.Length = 0; State = nxCsvState.rValue; Count++; continue; }
        else if (Buffer[0] == 10) {
          // A line feed outside quotes ends this record. Inside quotes, line breaks are kept in
          // the value.
          if (State == nxCsvState.rValue) { Cells.AddAt(Count, SB.ToString(), SB.ToString()); Count++; SB.Length = 0; State = nxCsvState.rValue; break; }
        } else if (Buffer[0] == 13) { if (State == nxCsvState.rValue && reader.Peek() == 10) continue; if (State == nxCsvState.rValue) { State = nxCsvState.sEOF; break; } }
        if (Setup.DoubledQuote && Buffer[0] == Setup.Quote[0]) { SB.Append(Buffer[0]); State = nxCsvState.sDblQuote; continue; }
        SB.Append(Buffer[0]);
      }
      if (State == nxCsvState.qValue) throw new nxGridException("Invalid file format");
      else if (State == nxCsvState.sEOF) {
        // A CR-terminated record with more than one cell is rejected; a single cell is discarded
        // as an empty line.
        if (Cells.Count > 1) throw new nxGridException("Invalid file format");
        else Cells.Clear();
      } else if (State != nxCsvState.rValue) throw new nxGridException("Invalid file format");
      // Text read without a final delimiter or line break still becomes the last cell.
      if (SB.ToString().Length > 0) Cells.AddAt(Count, SB.ToString(), SB.ToString());
      return Cells.Count;
    }
    // Removes a child row; under a row of a grid, it goes out through the buffer, as a top-level
    // row does: the grid repaints, and it and its own children stop being heard.
    public void RemoveChild(nxGridRow child) { var Grid = this.Grid; if (Grid != null) Grid.Data.RemoveRow(child); else base.RemoveChild(child); }
    public override String ToString() { StringBuilder Result = new StringBuilder(); foreach (nxGridCell Cell in Cells) { if (Result.Length > 0) Result.Append(Char.Parse("\t")); Result.Append(Cell); } return Result.ToString(); }
    public virtual void WriteCsv(TextWriter writer, nxCsvSetup Setup)
    {
      // SameText and the current cell are saved before the cells are written and restored after
      // the children are written.
      var Cells = this.Cells; String SameText = Cells.SameText; int CurrentIndex = Cells.CurrentIndex;
      StringBuilder SB = new StringBuilder();

      if (Setup.DetailDelimiter > 0) {
        // Indentation is Level × Indentation spaces, the inverse of the depth calculation in
        // ReadCsv.
        SB.Append(new String(' ', this.Level * Setup.Indentation)); if (SB.Length > 0) { writer.Write(SB.ToString()); SB.Length = 0; }
        writer.Write(Setup.DetailDelimiter);
      }

      // leaves out the empty cells at the end of the row; the row keeps them.
      Int32 Count = Cells.Count; while (Count > 0 && String.IsNullOrEmpty(Convert.ToString(Cells[Count - 1].Value))) Count--;
      // proceeds to export the row cells.
      foreach (nxGridCell Cell in Cells.GetRange(0, Count)) {
        var V = Convert.ToString(Cell.Value);

        // verifies if the value contains quote/delimiter/CR/LF, then wrap it with quotes.
        Boolean W = (V.IndexOf(Setup.ValueSeparator) >= 0 | V.IndexOf('\r') >= 0 | V.IndexOf('\n') >= 0) || (Setup.DoubledQuote ? V.IndexOf(Setup.Quote) >= 0 : V.IndexOf(Setup.Quote) >= 0);
        if (Setup.DoubledQuote && V.IndexOf(Setup.Quote) >= 0) V = V.Replace(Setup.Quote, Setup.Quote + Setup.Quote); if (W) SB.Append(Setup.Quote);
        // adds the cell content to the value.
        if (V.Length > 0) { 
          // Wrapping quotes are written only around non-empty values; an empty value with W set
          // gets an opening quote and no closing one.
          SB.Append(V); if (SB.Length > 0) { writer.Write(SB.ToString()); SB.Length = 0; } if (W) SB.Append(Setup.Quote); }
        SB.Append(Setup.ValueSeparator);
      }

      // writes the record.
      // - removes last delimiter, appends a line break, and writes it to the writer.
      if (SB.Length > 0) SB.Length = SB.Length - 1;
      SB.Append(Setup.LineSeparator);
      writer.Write(SB.ToString());

      // if required, write child nodes.
      foreach (nxGridRow Row in Children) Row.WriteCsv(writer, Setup);

      // restores cells.
      Cells.SameText = SameText; Cells.SetCurrent(CurrentIndex);
    }
    // Protected ==================
    protected virtual void DoSelected(EventArgs e, Boolean selected) { if (OnSelected != null) OnSelected(this, e, selected); }
    protected virtual void OnChanged(nxRowChangeKind kind) { if (Changed != null) Changed(this, EventArgs.Empty, kind); }
    protected void ShownChanged()
    {
      // Fires on every visibility-related change even if the shown state did not actually flip,
      // and always recurses into all children. The grid holds its updates until the whole subtree
      // has raised, then paints once.
      var Grid = this.Grid; if (Grid != null) Grid.BeginUpdate();
      if (Shown == true) OnChanged(nxRowChangeKind.rckShow); else OnChanged(nxRowChangeKind.rckHide);
      foreach (nxGridRow Row in Children) Row.ShownChanged();
      if (Grid != null) { Grid.EndUpdate(); if (Grid.IsUpdating == false) Grid.Update(); }
    }
    // IEnumerator support
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    bool FResizable = true;
    nxRowResizing FResizing = nxRowResizing.Default;
    // Gets or sets whether the row's height can be changed with the mouse.
    public bool Resizable {
      get { return FResizable; }
      set { FResizable = value; }
    }
    // Gets or sets whether resizing follows the view (Default) or is on or off for this row.
    public nxRowResizing Resizing {
      get { return FResizing; }
      set { FResizing = value; }
    }
    // Gets the distance, in pixels, that the resizing grip keeps from the row's smallest height.
    public int ResizingRange {
      get { return 3; }
    }
    // Gets the smallest height the row can be given: one line of the grid's font.
    public int GetMinHeight() { return Grid == null ? 8 : Grid.Font.Height; }
    // Sets the row to the height a resizing drag reached, never below its smallest height.
    void InxCustomRow.SetResizing(int height) { Height = Math.Max(height, GetMinHeight()); }
    // Marks each cell read-only when its column is, so the cells follow the columns.
    public void ApplyReadOnly() {
      var Grid = this.Grid; if (Grid == null) return;
      for (int i = 0; i < Cells.Count && i < Grid.Columns.Count; i++)
        if (Grid.Columns[i].ReadOnly) Cells[i].FState |= nxCellState.ReadOnly; else Cells[i].FState &= ~nxCellState.ReadOnly;
    }
    // Gets the position of the row among the rows of its parent: 2 for the third top-level row.
    public int Index {
      get { return Parent == null ? -1 : Parent.Children.IndexOf(this); }
    }
    // Gets the view the grid shows the row in: the grid's active view.
    public nxGridView View {
      get { var Grid = this.Grid; return Grid == null ? null : Grid.ActiveView; }
    }
    // Gets the grid that shows the row: the one of the nxGridData at the root of the row's tree.
    public NextGrid Grid {
      get { nxTreeNode<nxGridCells> Root = this; while (Root.Parent != null) Root = Root.Parent; var Data = Root as nxGridData; return Data == null ? null : Data.Grid; }
    }
    nxColorPair FColorStyle = new nxColorPair(Color.Empty, Color.Empty);
    Color FAlternateColor = Color.Empty;
    // Gets the row's own back and fore colours; an empty colour leaves the cell's, the column's or the view's.
    public nxColorPair ColorStyle {
      get { return FColorStyle; }
    }
    // Gets or sets the back colour of every second row, when this row is a grid's DefaultRow.
    public Color AlternateColor {
      get { return FAlternateColor; }
      set { FAlternateColor = value; }
    }
    // Gets or sets the row's value: the text of its first cell, the one a tree column shows.
    public string Value {
      get { return Cells.Count > 0 ? Convert.ToString(Cells[0].Value) : ""; }
      set { if (Cells.Count > 0) Cells[0].Value = value; else Cells.Add(new nxGridCell(Cells, value)); }
    }
  }
}
