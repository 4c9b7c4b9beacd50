using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// Implements the base class for column views.
    /// </summary>
    public class nxColumnView : nxControlView, InxColumnView
    {
        /// <summary>
        /// Protected so subclass views can paint with the same font.
        /// </summary>
        protected Font FFont;

        /// <summary>
        /// No row is attached until one is assigned.
        /// </summary>
        private nxGridRow FRow = null;

        private bool FActive;

        private InxCell FCell;

        private nxCellPaintState FCellState;

        private InxColumn FColumn;

        private nxButtonState FState;

        private object _Value;

        private bool _SkipContent = false;

        /// <summary>
        /// Specifies whether this column content is active (editable).
        /// </summary>
        public bool Active 
        { 
            get => default(bool);
            set
            {
            }
        }

        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        public InxCell Cell 
        { 
            get => default(InxCell);
            set
            {
            }
        }

        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        public nxCellPaintState CellState 
        { 
            get => default(nxCellPaintState);
            set
            {
            }
        }

        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        public InxColumn Column 
        { 
            get => default(InxColumn);
            set
            {
            }
        }

        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        public Rectangle ContentRectangle 
        {
            // Unlike EditRectangle and InteractiveRectangle, this rectangle is not virtual, so
            // subclasses cannot redefine it.
            get => default(Rectangle);
        }


        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        public virtual Rectangle EditRectangle 
        {
            // Virtual, so a subclass view may report an edit area that differs from the content
            // area.
            get => default(Rectangle);
        }

        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        public virtual Rectangle InteractiveRectangle 
        {
            get => default(Rectangle);
        }

        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        public nxGridRow Row 
        { 
            get => default(nxGridRow);
            set
            {
            }
        }

        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        public object Value 
        { 
            // Typed as object, so a view must handle a value of any type, including null.
            get => default(object);
            set
            {
            }
        }

        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        public bool SkipContent 
        { 
            get => default(bool);
            set
            {
            }
        }

        /// <summary>
        /// Protected, so only the view itself and its subclasses read or change the button state.
        /// </summary>
        protected nxButtonState State 
        { 
            get => default(nxButtonState);
            set
            {
            }
        }

        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        public virtual Size GetBestSize (System.Drawing.Graphics g) 
        { 
            // nxVirtualColumnView overrides this with its own measurement.
            return default(Size);
        }

        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        public virtual Point GetHintOffset (System.Drawing.Graphics g) 
        { 
            return default(Point);
        }

        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        public bool IsFirst () { return default(bool); }

        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        public bool IsHot () { return default(bool); }

        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        public bool IsPressed () { return default(bool); }

        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        public virtual void OnDoubleClick (EventArgs e)
        {
        }

        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        public virtual void OnKeyUp (System.Windows.Forms.KeyEventArgs e)
        {
        }

        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        public virtual void OnMouseDown (System.Windows.Forms.MouseEventArgs e)
        {
        }

        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        public virtual void OnMouseLeave (EventArgs e)
        {
        }

        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        public virtual void OnMouseUp (System.Windows.Forms.MouseEventArgs e)
        {
        }

        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        protected virtual void OnNCPaint (PaintEventArgs e)
        {
        }

        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        public override void OnPaint(PaintEventArgs e, Color backColor, Color foreColor, object value)
        {
        }

        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        public void OnSetCell(object value)
        {
        }

        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        public virtual void Reset ()
        {
        }

        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        protected virtual void OnPaintContent
            (System.Windows.Forms.PaintEventArgs e, Color foreColor)
        {
        }

        /// <summary>
        /// Inherited from InxColumnView.
        /// </summary>
        protected void OnPaintEmptyContent (PaintEventArgs e)
        {
        }


    }
}
