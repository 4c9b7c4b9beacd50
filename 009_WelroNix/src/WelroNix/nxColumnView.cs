/*
 * Provides the per-cell view that measures and paints one grid cell's content. Before GetBestSize
 * or OnPaint is called, Column, Cell, Row, Owner and ClientRectangle must be set. OnPaint hands
 * off to OnPaintContent. That method draws the column's display text for Value inside a temporary
 * clip and then restores the caller's clip. Hot and pressed state are worked out on each read from
 * the cursor position and the base view's Captured flag. Subclasses override the virtual sizing,
 * painting and input hooks; the input hooks here do nothing.
 */
namespace WelroNix
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public class nxColumnView : nxControlView, InxColumnView
    {
        /// <summary>
        /// This is the font used for measuring and drawing. It is not assigned anywhere in this
        /// class, so a subclass or caller must set it before GetBestSize or painting, because both
        /// pass it straight to MeasureString and DrawString.
        /// </summary>
        protected Font FFont;
        private bool FActive;
        private InxCell FCell;
        private nxCellPaintState FCellState;
        private InxColumn FColumn;
        private nxButtonState FState;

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
        /// This is the client rectangle shifted one pixel right and narrowed by one, so the left
        /// pixel column is kept out of the content. For example (10,5,80,20) becomes (11,5,79,20);
        /// the height is unchanged.
        /// </summary>
        public Rectangle ContentRectangle
        {
            get
            {
                int x = ClientRectangle.Left + 1;
                int y = ClientRectangle.Top;
                int width = ClientRectangle.Width - 1;
                int height = ClientRectangle.Height;
                Rectangle result = new Rectangle( x, y, width, height );
                return result;
            }
        }

        /// <summary>
        /// By default the edit area equals ContentRectangle; subclasses may narrow it.
        /// </summary>
        public virtual Rectangle EditRectangle
        {
            get { return ContentRectangle; }
        }

        /// <summary>
        /// Empty by default, meaning the view has no interactive sub-area.
        /// </summary>
        public virtual Rectangle InteractiveRectangle
        {
            get { return Rectangle.Empty; }
        }

        private nxGridRow FRow = null;

        public nxGridRow Row
        {
            get { return FRow; }
            set { FRow = value; }
        }

        private object _Value;

        public object Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        private bool _SkipContent = false;

        public bool SkipContent
        {
            get { return _SkipContent; }
            set { _SkipContent = value; }
        }

        /// <summary>
        /// Disabled takes precedence. Only when the stored state lacks the Disabled flag can a
        /// captured mouse turn it into Pressed, and failing that a hovering cursor into Active;
        /// otherwise the stored value comes back unchanged.
        /// </summary>
        protected nxButtonState State
        {
            get
            {
                if( ( FState & nxButtonState.Disabled ) != nxButtonState.Disabled )
                {
                    if( IsPressed() )
                        return nxButtonState.Pressed;
                    else if( IsHot() )
                        return nxButtonState.Active;
                }
                return FState;
            }
            set { FState = value; }
        }

        /// <summary>
        /// Only the height carries information; the width is always 0. Heights are built from the
        /// measured height of a single space in FFont.
        /// </summary>
        public virtual Size GetBestSize( Graphics g )
        {
            SizeF sizeF = g.MeasureString( " ", FFont );
            // In size-style rows the height follows RowSpan: a span of 0 asks for no height, and a
            // span of 1 asks for one line plus a pixel.
            if( Row.RowStyle == nxRowStyle.Size )
            {
                if( Row.RowSpan == 0 )
                    return new Size( 0, 0 );
                else if( Row.RowSpan == 1 )
                    return new Size( 0, ( int ) sizeF.Height + 1 );
                else
                {
                    // For larger spans, empty text gets RowSpan lines. The cast truncates before
                    // multiplying, so a 13.6 px line with span 3 gives 13*3+1 = 40.
                    string cellText = Convert.ToString( Cell.Value );
                    if( string.IsNullOrEmpty( cellText ) )
                        return new Size( 0, ( int ) sizeF.Height * Row.RowSpan + 1 );
                    nxColumn column = ( nxColumn ) Column;
                    // A cell with no view of its own is treated as hosting an embedded control, so
                    // the wrap width also loses a vertical scrollbar's width and the grid's column
                    // offset.
                    bool embeddedControl = ( Cell.View == null );
                    Rectangle rect = new Rectangle( 0, 0, column.Width - 1, ( int )( sizeF.Height * Row.RowSpan ) );
                    if( embeddedControl )
                    {
                        rect.Width -= SystemInformation.VerticalScrollBarWidth;
                        rect.Width -= column.GridView.ColumnOffset;
                    }
                    // Measuring with a width limit lets the text wrap, so the height returned is
                    // the wrapped text height plus one, whatever RowSpan says.
                    sizeF = g.MeasureString( cellText, FFont, rect.Width );
                    return new Size( 0, ( int ) sizeF.Height + 1 );
                }
            }
            // Outside size-style rows, Read-style columns ask for zero height.
            if( Column.ColumnStyle == nxColumnStyle.Read )
                return new Size( 0, 0 );
            return new Size( 0, ( int ) sizeF.Height + 1 );
        }

        public virtual Point GetHintOffset( Graphics g )
        {
            return new Point( 0, 0 );
        }

        public bool IsFirst()
        {
            // Compares only against the first row's cell list, so a cell counts as first only when
            // that same cell object sits at index 0 of row 0.
            return ( ( nxColumn ) Column ).GridView.Rows[0].Cells.IndexOf( Cell ) == 0;
        }

        public bool IsHot()
        {
            // Converts the cursor's screen position into Owner's client coordinates, so
            // ClientRectangle must be expressed in Owner's client space for this hit test to work.
            return ClientRectangle.Contains( Owner.PointToClient( Cursor.Position ) );
        } // IsHot

        public bool IsPressed()
        {
            // Pressed simply mirrors the capture flag held by the base view.
            return Captured;
        }

        public virtual void OnDoubleClick( EventArgs e )
        {
        } // OnDoubleClick

        /// <summary>
        /// Occurs when a key is released.
        /// </summary>
        /// <param name="e">A <see cref="System.Windows.Forms.KeyEventArgs" /> that contains the event data.</param>
        public virtual void OnKeyUp( KeyEventArgs e )
        {
        } // OnKeyUp

        public virtual void OnMouseDown( MouseEventArgs e )
        {
        } // OnMouseDown

        public virtual void OnMouseLeave( EventArgs e )
        {
        } // OnMouseLeave

        public virtual void OnMouseUp( MouseEventArgs e )
        {
        } // OnMouseUp

        protected virtual void OnNCPaint( PaintEventArgs e )
        {
        }

        /// <summary>
        /// The backColor and value arguments are ignored; the content comes from the Value
        /// property, which OnSetCell fills in.
        /// </summary>
        public override void OnPaint( PaintEventArgs e, Color backColor, Color foreColor, object value )
        {
            OnPaintContent( e, foreColor );
        }

        /// <param name="value">A <see cref="System.Object" /> that contains the cell value.</param>
        public void OnSetCell( object value )
        {
            Value = value;
        } // OnSetCell;

        public virtual void Reset()
        {
        } // Reset;

        /// <summary>
        /// Button-state values are never drawn as text.
        /// </summary>
        protected virtual void OnPaintContent( PaintEventArgs e, Color foreColor )
        {
            if( Value is nxButtonState )
                return;
            // The current clip is copied before narrowing to the cell, so the last step can
            // restore it; without the restore, later drawing would stay clipped to this cell.
            Region saveRegion = new Region( e.Graphics.Clip.GetRegionData() );
            e.Graphics.SetClip( ClientRectangle );
            Rectangle textRect = ( ( nxColumn ) Column ).GridView.TextRectFromCellRect( ClientRectangle );
            // The text is limited to the row's base height, so lines beyond it are cut off.
            textRect.Height = Row.BaseHeight;
            StringFormat formater = ( ( nxColumn ) Column ).GridView.GetCellStringFormat( Cell );
            // Size-style rows allow wrapping by clearing NoWrap; other rows keep whatever flags
            // the grid's format carries.
            if( Row.RowStyle == nxRowStyle.Size )
                formater.FormatFlags &= ~StringFormatFlags.NoWrap;
            e.Graphics.DrawString( Column.GetDisplayText( Value ), FFont, new SolidBrush( foreColor ), textRect, formater );
            e.Graphics.SetClip( saveRegion, CombineMode.Replace );
        } // OnPaintContent;

        /// <summary>
        /// Draws a placeholder only for virtual-column views: the Column.Virtual flag converted to
        /// text, in gold. Unlike OnPaintContent, it sets or clears NoWrap explicitly according to
        /// the row style.
        /// </summary>
        protected void OnPaintEmptyContent( PaintEventArgs e )
        {
            if( !( Cell.View is nxVirtualColumnView ) )
                return;
            Region saveRegion = new Region( e.Graphics.Clip.GetRegionData() );
            e.Graphics.SetClip( ClientRectangle );
            Rectangle textRect = ( ( nxColumn ) Column ).GridView.TextRectFromCellRect( ClientRectangle );
            textRect.Height = Row.BaseHeight;
            StringFormat formater = ( ( nxColumn ) Column ).GridView.GetCellStringFormat( Cell );
            if( Row.RowStyle == nxRowStyle.Size )
                formater.FormatFlags &= ~StringFormatFlags.NoWrap;
            else
                formater.FormatFlags |= StringFormatFlags.NoWrap;
            e.Graphics.DrawString( Convert.ToString( Column.Virtual ), FFont, Brushes.Gold, textRect, formater );
            e.Graphics.SetClip( saveRegion, CombineMode.Replace );
        } // OnPaintEmptyContent;
    }
}
