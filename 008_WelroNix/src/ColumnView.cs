namespace WelroNix
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Default class for view a column
    /// </summary>
    public class nxColumnView : nxControlView, InxColumnView, InxControlView
    {

      protected Font FFont = null;
      nxGridRow FRow = null;

      /// <summary>
      /// Column is active.
      /// </summary>
      private bool FActive = false;

      /// <summary>
      /// Value of this column
      /// </summary>
      private InxCell FCell = null;

      /// <summary>
      /// Paint state row.
      /// </summary>
      private nxCellPaintState FCellState;

      /// <summary>
      /// Column owner.
      /// </summary>
      private InxColumn FColumn;

      bool _SkipContent = false;
      public bool SkipContent {
        get { return _SkipContent; }
        set { _SkipContent = value; }
      }

      /// <summary>
      /// Button state.
      /// </summary>
      private nxButtonState FState;

      /// <summary>
      /// Default constructor
      /// </summary>
      public nxColumnView()
      {
      }

      /// <summary>
      /// Returns the Best size to show a text.
      /// </summary>
      public virtual Size GetBestSize(Graphics g)
      {
        return Size.Empty;
      }

      public virtual Point GetHintOffset(Graphics g)
      {
        return new Point(4, 4);
      }

      /// <summary>
      /// Return if this column is the first.
      /// </summary>
      public bool IsFirst()
      {
        // False when there is no column or owner; the owner must have at least one column or the
        // index throws.
        return (Column != null) && (Column.Owner != null) && (Column.Owner.InternalColumns[0] == Column);
      }

      /// <summary>
      /// Return if mouse is over this columns.
      /// </summary>
      public bool IsHot()
      {
        return FState == nxButtonState.Hot;
      }

      /// <summary>
      /// Return if mouse is pressed this columns.
      /// </summary>
      public bool IsPressed()
      {
        return FState == nxButtonState.Pressed;
      }

      /// <summary>
      /// Event is Fired when has double click in column.
      /// </summary>
      public virtual void OnDoubleClick(System.EventArgs e)
      {
      }

      /// <summary>
      /// Event is Fired when press key up.
      /// </summary>
      public virtual void OnKeyUp(KeyEventArgs e)
      {
      }

      /// <summary>
      /// Event is Fired when mouse is down.
      /// </summary>
      public virtual void OnMouseDown(MouseEventArgs e)
      {
      }

      /// <summary>
      /// Event is Fired when mouse is left the column.
      /// </summary>
      public virtual void OnMouseLeave(EventArgs e)
      {
      }

      /// <summary>
      /// Event is Fired when mouse is up.
      /// </summary>
      public virtual void OnMouseUp(MouseEventArgs e)
      {
      }

      /// <summary>
      /// Event is Fired when need repaint non-clientarea
      /// </summary>
      protected virtual void OnNCPaint(PaintEventArgs e)
      {
        // The area starts at the view origin and spans the column width and the row minimum
        // height, not the clip rectangle; Row must be set before painting.
        Rectangle rect = new Rectangle(new Point(0, 0), new Size(Column.ActualWidth, Row.ActualMinHeight));
        PaintEventArgs e2 = new PaintEventArgs(e.Graphics, rect);
        // Column is read to build the rectangle before this check, so a null column has already
        // thrown by this point.
        if (FColumn != null )
          Column.DoNonClientPaint(e2);
      } 

      /// <summary>
      /// Event is Fired when need repaint
      /// </summary>
      /// <param name="backColor">Current back color</param>
      /// <param name="foreColor">Current fore color</param>
      /// <param name="value">Value text to show</param>
      public override void OnPaint(PaintEventArgs e, Color backColor, Color foreColor, object value)
      {
        // The clip rectangle becomes the client rectangle and is passed on, so the non-client and
        // content painters see the same bounds.
        Rectangle bounds = e.ClipRectangle;
        ClientRectangle = bounds;
        e = new PaintEventArgs(e.Graphics, bounds);
        // The non-client area is painted first so that content painted after it lands on top.
        OnNCPaint(e);
        OnPaintContent(e, foreColor);
      }

      /// <summary>
      /// The write goes through the grid that owns the column, so Column and its Owner must not be
      /// null.
      /// </summary>
      public void OnSetCell(object value) {
        Column.Owner.DoSetCell(Cell, value);
      }


      /// <summary>
      /// Event is Fired when content need repaint.
      /// </summary>
      /// <param name="foreColor">Current fore color</param>
      protected virtual void OnPaintContent(PaintEventArgs e, Color foreColor) {
      }

      protected void OnPaintEmptyContent(PaintEventArgs e) {
        Column.DoEmptyContentPaint(e); 
      }

      /// <summary>
      /// Reset attributes
      /// </summary>
      public virtual void Reset()
      {
        // Only the button state goes back to Normal; the cell, row, column and value stay as they
        // are.
        FState = nxButtonState.Normal;
      }

      /// <summary>
      /// Column is active
      /// </summary>
      public bool Active
      {
        get { return FActive; }
        set { this.FActive = value; }
      }

      /// <summary>
      /// Value of this column.
      /// </summary>
      public InxCell Cell
      {
        get { return this.FCell; }
        set { this.FCell = value; }
      }

      /// <summary>
      /// State row
      /// </summary>
      public nxCellPaintState CellState
      {
        get { return FCellState; }
        set { FCellState = value; }
      }

      /// <summary>
      /// Column owner.
      /// </summary>
      public InxColumn Column
      {
        get { return this.FColumn; }
        set { this.FColumn = value; }
      }

      /// <summary>
      /// Return the rectangle to content this column.
      /// </summary>
      public Rectangle ContentRectangle
      {
        get
        {
            // Centered text has no side margin; left or right aligned text gets 3 pixels on each
            // side, so a 100-pixel column leaves 94 pixels of content width.
            int x = (this.Column.Align == System.Windows.Forms.HorizontalAlignment.Center) ? 0 : 3;
            int y = 0;
            int width = this.FColumn.ActualWidth - (x * 2);
            int height = this.Row.ActualMinHeight - y;
            return new Rectangle(x, y, width, height);
        }
      }

      /// <summary>
      /// Rectangle to show in-place edit.
      /// </summary>
      public virtual Rectangle EditRectangle
      {
        get
        {
          int x = 0;
          int width = this.FColumn.ActualWidth;
          // Unlike ContentRectangle this covers the full column width with no margin.
          return new Rectangle(x, 0, width, this.Row.ActualMinHeight);
        }
      }

      /// <summary>
      /// Rectangle of click to edit 
      /// </summary>
      public virtual Rectangle InteractiveRectangle
      {
        get
        {
          // Clicks count anywhere in the edit rectangle unless a subclass overrides this.
          return this.EditRectangle;
        }
      }

      /// <summary>
      /// Row owner
      /// </summary>
      public nxGridRow Row {
        get {
          return FRow;
        }
        set {
          FRow = value;
        }
      }

      /// <summary>
      /// State column.
      /// </summary>
      protected nxButtonState State {
        get { return this.FState; }
        set { this.FState = value; }
      }

      /// <summary>
      /// Value of this column
      /// </summary>
      public object Value {
        get { return _Value; }
        set { _Value = value; }
      } object _Value;
    }

}

namespace WelroNix
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Default class for view a column
    /// </summary>
    public class nxVirtualColumnView : nxColumnView
    {

      /// <summary>
      /// Default constructor
      /// </summary>
      public nxVirtualColumnView() {
      }

      /// <summary>
      /// Returns the Best size to show a text.
      /// </summary>
      public override Size GetBestSize(Graphics graphics)
      {
        return Size.Empty;
      }

      /// <summary>
      /// Drawing is handed entirely to the column's cell paint handler, because the view itself
      /// holds no value to draw.
      /// </summary>
      protected override void OnPaintContent(PaintEventArgs e, Color foreColor) {
        Column.DoCellPaint(e);
      }

    }
}
