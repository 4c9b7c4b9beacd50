using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
namespace WelroNix
{
  // Represents a grid data-buffer.
  public class nxGridData : nxGridRow, InxCsvSerializable
  {
    NextGrid fGrid;
    Int32 FFirstVisible = 0;
    Int32 FLastVisible = 0;
    Int32 fSelCount = 0;
    Int32 FShownCount = 0;
    Boolean FUpdating = false;
    public nxGridData() : base() { }
    // Represents a wrapper for the owner NextGrid object.
    public NextGrid Grid {
      get { return fGrid; }
      set { fGrid = value; }
    }
    // Gets a value indicating whether the widget is being updated.
    public Boolean IsUpdating {
      get { return FUpdating; }
    }
    public Boolean MultiSelected {
      // Counts the selected rows added through AddRow or InsertRow, since those are the only ones
      // subscribed.
      get { return fSelCount > 1; }
    }
    // Gets the count of nodes: every row, children included, the number of row indexes.
    public Int32 NodeCount {
      // The tree's own count less the buffer itself.
      get { return base.NodeCount - 1; }
    }
    // Gets the number of visible rows.
    public Int32 VisibleRowCount {
      get { return VisibleChildCount; }
    }
    // Gets the row at the specified index.
    public new nxGridRow this[Int32 row] {
      // Rows are indexed in tree order, each row followed by its children, as a cell's Location
      // counts them; out-of-range indexes read as null. Writes reach top-level rows only and are
      // ignored out of range.
      get {
        if (row < 0 || row >= NodeCount) return null;
        if (NodeCount == Children.Count) return (nxGridRow) Children[row];
        // Steps over whole subtrees by their counts, and into the one that holds the row.
        nxTreeNode<nxGridCells> Node = this;
        for (int i = 0; Node.HasChildren && i < Node.Children.Count; i++) {
          var Child = Node.Children[i];
          if (row >= Child.NodeCount) { row -= Child.NodeCount; continue; }
          if (row == 0) return (nxGridRow) Child;
          row--; Node = Child; i = -1;
        }
        return null;
      }
      set { if (row > -1 && row < Children.Count) Children[row] = value; }
    }
    // Gets or sets the cell value at the specified location.
    public nxGridCell this[Int32 column, Int32 row] {
      get { if (Exists(row)) return this[row][column]; else return null; }
      set { if (Exists(row)) this[row].Cells[column] = value; }
    }
    // Gets or sets the cell value at the specified location.
    public nxGridCell this[Point location] {
      // X is the column and Y is the row, as everywhere in the grid.
      get { if (Exists(location.Y, location.X)) return this[location.Y][location.X]; else return null; }
      set { if (Exists(location.Y, location.X)) this[location.Y].Cells[location.X] = value; }
    }
    // Public =========
    // Removes all the rows of the object: each goes out as RemoveRow takes a row, unlinked and no
    // longer heard, so it can be added again.
    public void ClearRows() {
      for (Int32 i = Children.Count - 1; i >= 0; i--) { SubscribeRow((nxGridRow) Children[i], false); RemoveChild(Children[i]); }
      OnChanged(nxRowChangeKind.rckChildren);
    }
    // Checks whether the specified row exists.
    public Boolean Exists(Int32 index) { return (index > -1 && index < NodeCount); }
    // Checks whether the specified row and cell exist.
    public Boolean Exists(Int32 X, Int32 Y) { return Exists(X) && Y > -1 && Y < this[X].Cells.Count; }
    // Filter rows.
    public void Filter() { foreach (nxGridRow Row in Children) if (Row.Filtered == false) Row.Filtered = Grid.RowFilter(Row); }
    public new IEnumerator<nxGridRow> GetEnumerator() {
      if (HasChildren == true) foreach (var child in Children) yield return (nxGridRow) child;
    }
    // Gets the accumulated visible rows count between the specified rows.
    public Int32 GetVisibleRowsBetween(Int32 fromRow, Int32 toRow) { 
      // In big-listing mode, rows are treated as all visible and flat, so the count is just the
      // inclusive span.
      if (Grid.OptimizeBigListing == true) return toRow - fromRow + 1;
      // The bounds are swapped only when fromRow > toRow.
      if (fromRow + 1 > toRow) { Int32 FromRow = fromRow; fromRow = toRow; toRow = FromRow; }
      Int32 Result = -1; foreach (nxGridRow Row in this) {
        if (Row.Visible == true) if (++Result == toRow) break;
        // When a top-level row is expanded, the target index is pushed forward by its visible
        // descendants, so that toRow is counted in shown rows while the loop walks only top-level
        // rows.
        if (Row.HasChildren == true && Row.Level >= 0) toRow += Row.VisibleChildCount; }
      return Result - fromRow + 1;
    }
    public Boolean IsFiltered(nxGridRow row) { if (Grid.OptimizeBigListing == false) throw new nxGridException("Cannot check filtered rows until virtual mode is active."); return row.Filtered; }
    // Unselects all rows and cells.
    public void NoSelection()
    {
      foreach (nxGridRow Row in this) {
        // The current cell is deselected, and the current and selected indexes are reset, before
        // the remaining selected cells are cleared.
        if (Row.Cells.CurrentIndex > -1) Row.Cells[Row.Cells.CurrentIndex].Selected = false; Row.Cells.CurrentIndex = -1; Row.Cells.SelectedIndex = -1;
        foreach (nxGridCell Cell in Row.Cells) if (Cell.Selected == true) Cell.Selected = false;
      }
    }
    public new void ReadCsv(TextReader reader, nxCsvSetup Setup)
    {
      // The buffer's own cells hold the header line, that is, the column names, when the setup has
      // one.
      for (Int32 i = Cells.Count - 1; i >= 0; i--) { Cells.RemoveAt(i); }
      // anything but a linefeed, when not in quotes, adds the content to the column
      Char[] Buffer = new Char[1];
      Int32 Count = 0; var SB = new StringBuilder(); nxCsvState State = nxCsvState.rValue;
      while (Setup.Header && reader.Read(Buffer, 0, 1) == 1) {
        if (State == nxCsvState.rValue && Buffer[0] == Setup.Quote[0]) { State = nxCsvState.qValue; continue; }
        if (State == nxCsvState.qValue && Buffer[0] == Setup.Quote[0]) { if (Setup.DoubledQuoteInside == true) { State = nxCsvState.sPeekQuote; continue; } else { State = nxCsvState.rValue; continue; } }
        if (State == nxCsvState.sPeekQuote) if (Buffer[0] == Setup.Quote[0]) { SB.Append(Buffer[0]); State = nxCsvState.qValue; continue; } else State = nxCsvState.rValue;
        if (State == nxCsvState.rValue && Buffer[0] == Setup.ValueSeparator[0]) State = nxCsvState.sDelimiter;
        if (State == nxCsvState.sDelimiter) {
          nxGridCell Cell = new nxGridCell(Payload, SB.ToString());
          Cells.Add(Cell); SB.Length = 0; State = nxCsvState.rValue; Count++; continue; 
        } else if (Buffer[0] == 10) {
          if (State == nxCsvState.rValue) {
            nxGridCell Cell = new nxGridCell(Payload, SB.ToString());
            Cells.Add(Cell); Count++; SB.Length = 0; State = nxCsvState.rValue; break;
          } else continue;
        } else if (Buffer[0] == 13) { if (reader.Peek() == 10) continue; if (State == nxCsvState.rValue) { State = nxCsvState.sEOF; break; } else continue; }
        if (Setup.DoubledQuote && Buffer[0] == Setup.Quote[0]) { SB.Append(Buffer[0]); State = nxCsvState.sDblQuote; continue; }
        SB.Append(Buffer[0]);
      }
      if (State == nxCsvState.qValue) throw new nxGridException("Invalid file format");
      else if (State == nxCsvState.sEOF) { if (Cells.Count > 0) throw new nxGridException("Invalid file format"); }
      else if (State != nxCsvState.rValue) throw new nxGridException("Invalid file format");
      if (SB.ToString().Length > 0)
      {
        nxGridCell Cell = new nxGridCell(Payload, SB.ToString());
        Cells.Add(Cell);
      }
      OnChanged(nxRowChangeKind.rckReset);

      // Only line feeds are skipped here; a CR at this point is left for the first row's read,
      // which stops on it.
      while (true) { if (reader.Peek() == 10) reader.Read(Buffer, 0, 1); else break; } // swallows empty lines.
      // reads the grid's data.
      while (true) {
        if (reader.Peek() == -1) break;
        nxGridRow Row = new nxGridRow();
        // The row goes in through AddRow, so the buffer hears its changes, before it is read: a
        // row with a detail delimiter then finds its parent among the rows before it.
        AddRow(Row);
        Row.ReadCsv(reader, Setup);
        // Rows that come back with no cells, such as blank lines, are dropped; the others get a
        // cell for each column, as the grid's rows have (WriteCsv leaves out empty last cells).
        if (Row.Cells.Count == 0) RemoveRow(Row);
        else while (Row.Cells.Count < Grid.Columns.Count) Row.Cells.Add(new nxGridCell(Row.Cells, null));
      }
      // done: the grid's Filter holds its updates, recounts the scroll bars and invalidates once.
      Grid.Filter(); Grid.Update();
    }
    public void UnfilterAll() { foreach (nxGridRow Row in Children) Row.Filtered = false; }
    public override void WriteCsv(TextWriter writer, nxCsvSetup Setup)
    {
      StringBuilder SB = new StringBuilder();
      // writes column names if required: the header texts of the grid's columns
      if (Setup.Header == true) {
        for (Int32 i = 0; i < Grid.Columns.Count; i++) {
          if (i > 0) SB.Append(Setup.ValueSeparator);
          var Name = Grid.Columns[i].Header.Text;
          if (String.IsNullOrEmpty(Name) == false) {
            // Names are always quoted, and quotes inside them are not doubled, unlike cell values.
            SB.Append(Setup.Quote); SB.Append(Name); SB.Append(Setup.Quote);
          }
        }
        SB.Append(Setup.LineSeparator); writer.Write(SB.ToString()); SB.Length = 0;
      }

      // writes the grid's data.
      foreach (nxGridRow Row in Children) Row.WriteCsv(writer, Setup);
    }
    // Internal =========
    internal void AddColumn() { for (Int32 i = 0; i < NodeCount; i++) this[i].Cells.Add(new nxGridCell(this[i].Cells, null)); }
    /// <summary>
    /// Prepares the row through the grid's Rows (a cell for each column, the default height) and
    /// subscribes to its events and its children's before adding it, so their change and
    /// selection events update this buffer. RemoveRow unsubscribes. The tree's own AddChild adds
    /// it: Rows.Add and nxGridRow.AddChild come here.
    /// </summary>
    internal void AddRow(nxGridRow gridRow) { AddRow(this, gridRow); }
    internal void AddRow(nxGridRow parentRow, nxGridRow gridRow) { Grid.Rows.Prepare(gridRow); SubscribeRow(gridRow, true); ((nxTreeNode<nxGridCells>) parentRow).AddChild(gridRow); OnChanged(nxRowChangeKind.rckChildren); }
    internal void CellChange(nxGridCell Cell) { OnChanged(nxRowChangeKind.rckStyle); Grid.Invalidate(); }
    internal void ChangeShownRows(Int32 value) { if (value != FShownCount) { FShownCount = value; OnChanged(nxRowChangeKind.rckReset); } }
    internal void InsertColumn(Int32 index) {
      if ((index > -1) && (index < Cells.Count)) {
        for (Int32 i = 0; i < NodeCount; i++) {
          this[i].Cells.Insert(index, new nxGridCell(this[i].Cells, null));
          // Raised once per row, not once per column change.
          OnChanged(nxRowChangeKind.rckReset);
        }
      } else Grid.Invalidate();
    }
    internal void InsertRow(Int32 index, nxGridRow gridRow) { InsertRow(this, index, gridRow); }
    internal void InsertRow(nxGridRow parentRow, Int32 index, nxGridRow gridRow) { Grid.Rows.Prepare(gridRow); SubscribeRow(gridRow, true); ((nxTreeNode<nxGridCells>) parentRow).InsertChild(index, gridRow); OnChanged(nxRowChangeKind.rckChildren); }
    internal void RemoveColumn(Int32 index) {
      if ((index > -1) && (index < Cells.Count)) {
        for (Int32 i = 0; i < NodeCount; i++) {
          this[i].Cells.RemoveAt(index);
          OnChanged(nxRowChangeKind.rckReset);
        }
      } else Grid.Invalidate();
    }
    internal void RemoveRow(nxGridRow gridRow) {
      SubscribeRow(gridRow, false);
      // Removes the row from its actual parent, so nested rows can be removed as well as top-level
      // ones.
      if (gridRow.Parent != null) gridRow.Parent.RemoveChild(gridRow);
      OnChanged(nxRowChangeKind.rckChildren);
    }
    // Private ==========
    // Occurs when a row is changed.
    private void gridRow_OnRowChanged(Object sender, EventArgs e, nxRowChangeKind kind)
    {
      switch (kind) {
        // Resets coming from a row are swallowed rather than passed on.
        case nxRowChangeKind.rckReset: break;
        case nxRowChangeKind.rckFiltered: Filter(); OnChanged(kind); break;
        case nxRowChangeKind.rckChildren: OnChanged(kind); break;
        default: OnChanged(kind); if (Grid.IsUpdating == false) Grid.Update(); break;
      }
    }
    private void gridRow_OnSelected(Object sender, EventArgs e, Boolean selected)
    {
      // The count never goes below zero, even when more deselections arrive than selections.
      if (selected == true) fSelCount++; else if (fSelCount > 0) fSelCount--;
      Grid.Invalidate();
    }
    // Subscribes to the events of the row and of every row under it, or unsubscribes.
    private void SubscribeRow(nxGridRow gridRow, Boolean subscribe)
    {
      // A selected row is counted in as it comes and out as it goes.
      if (gridRow.Selected) gridRow_OnSelected(gridRow, EventArgs.Empty, subscribe);
      if (subscribe) { gridRow.Changed += gridRow_OnRowChanged; gridRow.OnSelected += gridRow_OnSelected; }
      else { gridRow.Changed -= gridRow_OnRowChanged; gridRow.OnSelected -= gridRow_OnSelected; }
      foreach (nxGridRow Row in gridRow.Children) SubscribeRow(Row, subscribe);
    }
    Int32 FSelectedColumn = -1;
    Int32 FSelectedRow = -1;
    // Adds an empty top-level row.
    public void Add() { AddRow(new nxGridRow()); }
    // Gets the selected cell: X is the column and Y the row, -1 for none.
    public Point SelectedCell {
      get { return new Point(FSelectedColumn, FSelectedRow); }
    }
    // Gets or sets the column of the selected cell, -1 for none.
    public Int32 SelectedColumn {
      get { return FSelectedColumn; }
      set { FSelectedColumn = value; }
    }
    // Gets or sets the selected row, -1 for none.
    public Int32 SelectedRow {
      get { return FSelectedRow; }
      set { FSelectedRow = value; }
    }
  }
}
