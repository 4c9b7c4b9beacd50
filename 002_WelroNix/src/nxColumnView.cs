/*
 * Paints one grid cell and tracks its hover and press state. OnPaint stores the value and
 * background colour, fills the client rectangle, and calls the OnNCPaint hook. It then calls
 * OnPaintContent unless SkipContent is set. The mouse handlers move State between Normal, Pressed
 * and Hot and invalidate the owner's copy of the cell area so it repaints. Reset clears the
 * per-cell interaction state so one view object can serve another cell. Subclasses change the look
 * by overriding OnNCPaint, OnPaintContent, GetBestSize and the edit and interactive rectangles.
 */
using System;
using System.Windows.Forms;

namespace WelroNix
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>Default view that paints the content of a grid cell</summary>
    public class nxColumnView : nxControlView, InxColumnView
    {
        #region Private
        /// <summary>
        /// When set, this font overrides the grid's font in Font, GetBestSize and OnPaintContent.
        /// </summary>
        protected Font FFont;
        private bool FActive;
        private InxCell FCell;
        private nxCellPaintState FCellState;
        private InxColumn FColumn;
        private nxGridRow FRow = null;
        private nxButtonState FState;
        /// <summary>
        /// The last value passed to OnPaint or OnSetCell, which GetBestSize and OnPaintContent
        /// read.
        /// </summary>
        private object _Value;
        /// <summary>
        /// When true, OnPaint fills the background and runs OnNCPaint but draws no content; Reset
        /// sets it back to false.
        /// </summary>
        private bool _SkipContent = false;
        #endregion

        #region Public properties
        public bool Active
        {
            get { return FActive; }
            set { FActive = value; }
        }

        public InxCell Cell
        {
            get { return FCell; }
            set { FCell = value; }
        }

        public nxCellPaintState CellState
        {
            get { return FCellState; }
            set { FCellState = value; }
        }

        public InxColumn Column
        {
            get { return FColumn; }
            set { FColumn = value; }
        }

        /// <summary>
        /// The client rectangle shrunk by 2 pixels on the left and right with the height unchanged,
        /// so {10,5,100,20} becomes {12,5,96,20}.
        /// </summary>
        public Rectangle ContentRectangle
        {
            get { return Rectangle.Inflate(ClientRectangle, -2, 0); }
        }

        public virtual Rectangle EditRectangle
        {
            get { return ContentRectangle; }
        }

        /// <summary>
        /// The area the mouse handlers test for presses and releases; by default it is the whole
        /// cell.
        /// </summary>
        public virtual Rectangle InteractiveRectangle
        {
            get { return ClientRectangle; }
        }

        public nxGridRow Row
        {
            get { return FRow; }
            set { FRow = value; }
        }

        public object Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        public bool SkipContent
        {
            get { return _SkipContent; }
            set { _SkipContent = value; }
        }

        /// <summary>
        /// The font the view draws with: its own, else the grid's, else the column's.
        /// </summary>
        protected Font Font
        {
            get
            {
                // Fallback order: the view's own font first, then the grid's font reached through
                // the row, then the column's font, and null when none of these is set.
                if (FFont != null) return FFont;
                if (FRow != null && FRow.Grid != null) return FRow.Grid.Font;
                return FColumn == null ? null : FColumn.Font;
            }
        }

        private Color FBackColor;

        /// <summary>
        /// The grid of the view's column, null while the column is in no grid.
        /// </summary>
        protected NextGrid Grid
        {
            get { return FColumn == null ? null : FColumn.Grid; }
        }

        /// <summary>
        /// The background of the cell being painted.
        /// </summary>
        protected Color BackColor
        {
            get { return FBackColor; }
        }

        /// <summary>
        /// The index of the row of the cell the view is on, -1 for none.
        /// </summary>
        public int RowIndex
        {
            // Taken from the Y of the cell's location, so it follows whatever cell was last
            // assigned.
            get { return FCell != null ? FCell.Location.Y : -1; }
        }

        protected nxButtonState State
        {
            get { return FState; }
            set { FState = value; }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Measures the value's text, or an empty string for null, with FFont or else the grid
        /// font. It then adds 4 pixels to each side; ToSize truncates, so a measured 40.7 x 15.2
        /// gives 44 x 19.
        /// </summary>
        public virtual Size GetBestSize(Graphics g)
        {
            string text = (_Value == null) ? string.Empty : _Value.ToString();
            Font font = (FFont != null) ? FFont : FRow.Grid.Font;
            Size size = g.MeasureString(text, font).ToSize();
            return new Size(size.Width + 4, size.Height + 4);
        }

        public virtual Point GetHintOffset(Graphics g)
        {
            return Point.Empty;
        }

        /// <summary>
        /// Any printable key starts editing; control keys (Enter, Tab, Escape ...) do not.
        /// </summary>
        public virtual bool IsValidKey(char key)
        {
            return !char.IsControl(key);
        }

        /// <summary>
        /// True when the cell starts at or left of x = 0 in the owner.
        /// </summary>
        public bool IsFirst()
        {
            return ClientRectangle.Left <= 0;
        }

        public bool IsHot()
        {
            return FState == nxButtonState.Hot;
        }

        public bool IsPressed()
        {
            return FState == nxButtonState.Pressed;
        }

        public virtual void OnDoubleClick(EventArgs e)
        {
        }

        public virtual void OnKeyUp(KeyEventArgs e)
        {
        }

        /// <summary>
        /// A press counts only inside InteractiveRectangle; setting Captured lets OnMouseUp handle
        /// the release even if the pointer has moved off the cell.
        /// </summary>
        public virtual void OnMouseDown(MouseEventArgs e)
        {
            if (InteractiveRectangle.Contains(e.Location))
            {
                State = nxButtonState.Pressed;
                Captured = true;
                if (Owner != null)
                    Owner.Invalidate(ClientRectangle);
            }
        }

        /// <summary>
        /// Drops any hot or pressed look, but Captured is left as it is.
        /// </summary>
        public virtual void OnMouseLeave(EventArgs e)
        {
            State = nxButtonState.Normal;
            if (Owner != null)
                Owner.Invalidate(ClientRectangle);
        }

        /// <summary>
        /// Acts only after a captured press: releasing inside InteractiveRectangle leaves the cell
        /// Hot, releasing outside returns it to Normal.
        /// </summary>
        public virtual void OnMouseUp(MouseEventArgs e)
        {
            if (Captured)
            {
                Captured = false;
                State = InteractiveRectangle.Contains(e.Location) ? nxButtonState.Hot : nxButtonState.Normal;
                if (Owner != null)
                    Owner.Invalidate(ClientRectangle);
            }
        }

        /// <summary>
        /// Order matters: background, then non-client hook, then content, so each later layer draws
        /// over the one before.
        /// </summary>
        public override void OnPaint(PaintEventArgs e, Color backColor, Color foreColor, object value)
        {
            _Value = value;
            FBackColor = backColor;
            using (SolidBrush sb = new SolidBrush(backColor))
            {
                e.Graphics.FillRectangle(sb, ClientRectangle);
            }
            OnNCPaint(e);
            if (!_SkipContent)
                OnPaintContent(e, foreColor);
        }

        /// <summary>
        /// Stores the value without repainting; the next OnPaint overwrites it with the value it is
        /// given.
        /// </summary>
        public void OnSetCell(object value)
        {
            _Value = value;
        }

        /// <summary>
        /// Clears active, hover, press, capture and skip state, but keeps the cell, row, column and
        /// value.
        /// </summary>
        public virtual void Reset()
        {
            FActive = false;
            FState = nxButtonState.Normal;
            _SkipContent = false;
            Captured = false;
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Empty hook that runs after the background fill and before the content.
        /// </summary>
        protected virtual void OnNCPaint(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Draws nothing for a null value; otherwise draws its text in ContentRectangle with the
        /// column's string format and the grid font unless FFont is set.
        /// </summary>
        protected virtual void OnPaintContent(PaintEventArgs e, Color foreColor)
        {
            if (_Value == null)
                return;

            Font font = (FFont != null) ? FFont : Row.Grid.Font;
            using (SolidBrush sb = new SolidBrush(foreColor))
            {
                e.Graphics.DrawString(_Value.ToString(), font, sb, ContentRectangle, Column.Format);
            }
        }

        /// <summary>
        /// Fills the content area with a sparse dark hatch on a transparent background;
        /// nxVirtualColumnView paints it under its label.
        /// </summary>
        protected void OnPaintEmptyContent(PaintEventArgs e)
        {
            using (HatchBrush hb = new HatchBrush(HatchStyle.Percent10, SystemColors.ControlDark, Color.Transparent))
            {
                e.Graphics.FillRectangle(hb, ContentRectangle);
            }
        }
        #endregion
    }
}
