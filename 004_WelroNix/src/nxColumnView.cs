/*
 * Holds the per-cell state that a grid column uses to paint and handle input for one cell: its
 * column, row, cell, value and a set of paint-state flags. OnPaint fills the background.
 * OnPaintContent then draws the column's display text for Value inside ContentRectangle, or calls
 * OnPaintEmptyContent when there is nothing to show, and OnNCPaint draws borders last. The mouse
 * handlers clear the Hot and Pressed flags. Reset clears those flags along with Value and Cell, so
 * the view can be reused for another cell. Most input handlers are empty virtual hooks for derived
 * views.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    public class nxColumnView : WelroNix.nxControlView, WelroNix.InxColumnView
    {
        private bool FActive;
        private InxCell FCell;
        /// <summary>
        /// Bit flags: IsHot, IsPressed and OnPaintEmptyContent each test a single bit, and the
        /// mouse handlers and Reset clear bits without touching the others, such as Selected.
        /// </summary>
        private nxCellPaintState FCellState;
        private InxColumn FColumn;
        private nxGridRow FRow = null;
        private bool _SkipContent = false;
        private nxButtonState FState;
        protected Font FFont;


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
        /// Built from the column's own Left, Top, Width and Height rather than from
        /// ClientRectangle, and empty when no column is set; OnPaintContent treats an empty
        /// rectangle as nothing to draw.
        /// </summary>
        public Rectangle ContentRectangle
        {
            get
            {
                if (Column == null)
                    return Rectangle.Empty;
                return new Rectangle(Column.Left, Column.Top, Column.Width, Column.Height);
            }
        }

        public virtual Rectangle EditRectangle
        {
            get { return ClientRectangle; }
        }

        public virtual Rectangle InteractiveRectangle
        {
            get { return Rectangle.Empty; }
        }

        public nxGridRow Row
        {
            get { return FRow; }
            set { FRow = value; }
        }

        private object _Value = null;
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

        protected nxButtonState State
        {
            get { return FState; }
            set { FState = value; }
        }

        public virtual Size GetBestSize(Graphics g)
        {
            return Size.Empty;
        }

        public virtual Point GetHintOffset(Graphics g)
        {
            return Point.Empty;
        }

        /// <summary>
        /// True only when the view has a row, that row belongs to a grid view, and the row is the
        /// same object as that grid's FirstRow.
        /// </summary>
        public bool IsFirst()
        {
            return Row != null && Row.GridView != null && Row.GridView.FirstRow == Row;
        }

        public bool IsHot()
        {
            return (CellState & nxCellPaintState.Hot) != 0;
        }

        public bool IsPressed()
        {
            return (CellState & nxCellPaintState.Pressed) != 0;
        }

        public nxColumnView()
            : base()
        {
        }

        public virtual void OnDoubleClick(EventArgs e)
        {
        }

        public virtual void OnKeyUp(KeyEventArgs e)
        {
        }

        public virtual void OnMouseDown(MouseEventArgs e)
        {
        }

        /// <summary>
        /// Clears both Pressed and Hot before notifying the column, so the column's handler sees
        /// the cell already in its resting state.
        /// </summary>
        public virtual void OnMouseLeave(EventArgs e)
        {
            CellState &= ~nxCellPaintState.Pressed;

            CellState &= ~nxCellPaintState.Hot;

            if (Column != null)
                Column.OnCellMouseLeave(this, e);
        }

        public virtual void OnMouseUp(MouseEventArgs e)
        {
            CellState &= ~nxCellPaintState.Pressed;
        }

        protected virtual void OnNCPaint(PaintEventArgs e)
        {
            if (Column != null) {
                // Returns without drawing only when both the cell border style and the header
                // border style are None; if either one is set, borders are drawn on both the
                // client rectangle and the header bounds converted to window coordinates.
                if (Column.CellBorderStyle == nxCellBorderStyle.None && Column.Header.Borders.Style == nxBorderStyle.None)
                    return;

                Rectangle bounds = Column.Header.Borders.ConvertToWindow(Column.Header.Bounds);
                Column.Header.Borders.Draw(e.Graphics, ClientRectangle);

                Column.Header.Borders.Draw(e.Graphics, bounds);
            }
        }

        public override void OnPaint(PaintEventArgs e, Color backColor, Color foreColor, object value)
        {

            // The background is filled before the null check, so a view with no column still
            // clears its area; content is painted before OnNCPaint so that borders land on top of
            // the text.
            nxPaintUtils.FillBackground(e.Graphics, ClientRectangle, backColor);

            if (Column == null)
                return;

            OnPaintContent(e, foreColor);

            OnNCPaint(e);
        }

        public void OnSetCell(object value)
        {
        }

        public virtual void Reset()
        {
            // Only Hot and Pressed are cleared, so Selected and any other flags survive a reset.
            CellState &= ~(nxCellPaintState.Hot | nxCellPaintState.Pressed);

            Value = null;

            Cell = null;
        }
        protected virtual void OnPaintContent(PaintEventArgs e, Color foreColor)
        {
            // Falls back to the empty look when there is no value, no content area, or when the
            // content area lies outside the region being repainted.
            if (Value == null || ContentRectangle == Rectangle.Empty || e.ClipRectangle.IntersectsWith(ContentRectangle) == false) {
                OnPaintEmptyContent(e);
                return;
            }
            string s = Column.GetDisplayText(Value);
            if (Value == null || string.Empty.Equals(s)) {
                OnPaintEmptyContent(e);
                return;
            }
            // Insets the text: for a column at Left 10 with Width 100 the rect is X 11, width 98;
            // on the first row it shifts to X 13, width 96, and a column with children moves it
            // further to X 15, width 94.
            Rectangle rect = new Rectangle(ContentRectangle.Left + 1, ContentRectangle.Top + 0, ContentRectangle.Width - 2, ContentRectangle.Height);
            if (IsFirst()) {
                rect.X += 2;
                rect.Width -= 2;
            }
            if (Column.HasChildren()) {
                rect.X += 2;
                rect.Width -= 2;
            }
            Rectangle bounds = rect;
            if (bounds.IntersectsWith(e.ClipRectangle)) {
                using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap))
                {
                    // Splits one ContentAlignment into horizontal and vertical parts: BottomRight
                    // gives Alignment Far and LineAlignment Far, while TopLeft falls through both
                    // else branches to Near and Near.
                    ContentAlignment textAlign = Column.TextAlignment;
                    if (textAlign == ContentAlignment.TopCenter || textAlign == ContentAlignment.MiddleCenter || textAlign == ContentAlignment.BottomCenter)
                        sf.Alignment = StringAlignment.Center;
                    else if (textAlign == ContentAlignment.TopRight || textAlign == ContentAlignment.MiddleRight || textAlign == ContentAlignment.BottomRight)
                        sf.Alignment = StringAlignment.Far;
                    else
                        sf.Alignment = StringAlignment.Near;
                    if (textAlign == ContentAlignment.MiddleLeft || textAlign == ContentAlignment.MiddleCenter || textAlign == ContentAlignment.MiddleRight)
                        sf.LineAlignment = StringAlignment.Center;
                    else if (textAlign == ContentAlignment.BottomLeft || textAlign == ContentAlignment.BottomCenter || textAlign == ContentAlignment.BottomRight)
                        sf.LineAlignment = StringAlignment.Far;
                    else
                        sf.LineAlignment = StringAlignment.Near;
                    // Draws with the grid view's font, and the NoWrap format keeps the text on one
                    // line inside bounds.
                    e.Graphics.DrawString(s, Column.GridView.Font, nxPaintUtils.GetBrush(foreColor), bounds, sf);
                }
            }
        }

        protected void OnPaintEmptyContent(PaintEventArgs e)
        {
            // The theme comes from the grid view, so nothing is drawn when there is none.
            if (Column == null || Column.GridView == null)
                return;
            // The Selected flag chooses between the selected and the normal painting of the same
            // contour piece, and both are themed from the grid view.
            PieceDescriptor contour = new PieceDescriptor(Color.FromArgb(200, 200, 200), 1, new Rectangle(38, 112, 11, 3), Rectangle.Empty, new Rectangle(1, 1, 1, 1), true, false, false, false);
            if ((CellState & nxCellPaintState.Selected) == nxCellPaintState.Selected)
                contour.PaintOthersSelected(e.Graphics, ContentRectangle, ResStock.GetImageAttributes(Column.GridView.Theme), true, true);
            else
                contour.PaintNormal(e.Graphics, ContentRectangle, ResStock.GetImageAttributes(Column.GridView.Theme), true, true);
        }
    }
}
