/*
 * Paints one grid cell for a column inside the rectangle the owning control assigns, and tracks
 * whether the cell is pressed or hot. The owner sets Owner, ClientRectangle and Column before
 * calling OnPaint. OnPaint draws a flat button or checkbox for an nxBoolColumn, and formatted text
 * from Column.GetDisplayText for any other column. With SkipContent set, the content and edit
 * rectangles are empty, OnPaint returns at once, and activation marks the view hot instead of
 * pressed.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace WelroNix {

	public class nxColumnView : nxControlView,InxColumnView {

		#region Variables

		bool FActive;
		InxCell FCell = null;
		nxCellPaintState FCellState;
		InxColumn FColumn;
		/// <summary>
		/// Optional font override; when it is null, GetBestSize and text drawing fall back to
		/// Owner.Font.
		/// </summary>
		protected Font FFont;
		nxGridRow FRow = null;
		nxButtonState FState;
		bool _SkipContent = false;
		object _Value = null;

		#endregion
		#region Properties

		public bool Active {
			get { return FActive; }
			// Only a real change touches FState, and deactivating always returns it to Normal,
			// whatever State was set to in between.
			set {
				if ( value != FActive ) {
					FActive = value;
					if ( FActive ) {
						if ( _SkipContent )
							FState = nxButtonState.Hot;
						else
							FState = nxButtonState.Down;
					} else {
						FState = nxButtonState.Normal;
					}
				}
			}
		}

		public InxCell Cell {
			get { return FCell; }
			set { FCell = value; }
		}

		public nxCellPaintState CellState {
			get { return FCellState; }
			set { FCellState = value; }
		}

		public InxColumn Column {
			get { return FColumn; }
			set { FColumn = value; }
		}

		public Rectangle ContentRectangle {
			get {
				if ( _SkipContent )
					return Rectangle.Empty;
				return new Rectangle( ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, ClientRectangle.Height );
			}
		}

		public virtual Rectangle EditRectangle {
			get {
				if ( _SkipContent )
					return Rectangle.Empty;
				return ClientRectangle;
			}
		}

		public virtual Rectangle InteractiveRectangle {
			get {
				if ( _SkipContent )
					return Rectangle.Empty;
				return Rectangle.Empty;
			}
		}

		public nxGridRow Row {
			get { return FRow; }
			set { FRow = value; }
		}

		public bool SkipContent {
			get { return _SkipContent; }
			set { _SkipContent = value; }
		}

		protected nxButtonState State {
			get { return FState; }
			set { FState = value; }
		}

		public object Value {
			get { return _Value; }
			set { _Value = value; }

		}

		#endregion

		/// <summary>
		/// Measures the fixed sample "Default" rather than any cell value, so the result depends
		/// only on the font; Size.Ceiling rounds up, so 41.3 x 13.6 becomes 42 x 14.
		/// </summary>
		public virtual Size GetBestSize( Graphics g ) {
			Font f = Owner.Font;
			if ( FFont != null )
				f = FFont;
			return Size.Ceiling( g.MeasureString( "Default", f ) );
		}

		public virtual Point GetHintOffset( Graphics g ) {
			return new Point( 10, 10 );
		}

		/// <summary>
		/// True only for a collapsed row whose parent is itself a grid row and which is that
		/// parent's first visible child; FRow must be set before calling.
		/// </summary>
		public bool IsFirst() {
			return ( FRow.collapsed && FRow.parent != null && FRow.parent is nxGridRow && FRow.FirstVisibleChild == FRow );
		}

		public bool IsHot() {
			return FState == nxButtonState.Hot;
		}

		public bool IsPressed() {
			return FState == nxButtonState.Down;
		}

		public virtual void OnDoubleClick( EventArgs e ) {}

		public virtual void OnKeyUp( KeyEventArgs e ) {}

		public virtual void OnMouseDown( MouseEventArgs e ) {}

		public virtual void OnMouseLeave( EventArgs e ) {}

		public virtual void OnMouseUp( MouseEventArgs e ) {}

		protected virtual void OnNCPaint( PaintEventArgs e ) { }

		public override void OnPaint( PaintEventArgs e, Color backColor, Color foreColor, object value ) {
			if ( _SkipContent )
				return;

			Rectangle r = ContentRectangle;
			if ( Column is nxBoolColumn ) {
				nxBoolColumn bc = Column as nxBoolColumn;
				if ( bc.CheckBoxes ) {
					// Centres a 16-pixel box: a cell 80 pixels wide gives X += 32 and Width 16.
					// Without checkboxes the whole cell, shrunk one pixel top and bottom, acts as
					// the toggle button.
					r.X += ( r.Width - 16 ) / 2;
					r.Width = 16;
				} else {
					r.Inflate( 0, -1 );
				}
				// A pressed cell is drawn sunken and a hovered one flat; at rest a frame appears
				// only in checkbox mode.
				if ( CellState == nxCellPaintState.MouseDown ) {
					ControlPaint.DrawButton( e.Graphics, r, ButtonState.Checked | ButtonState.Flat );
				} else {
					if ( CellState == nxCellPaintState.MouseOver ) {
						ControlPaint.DrawButton( e.Graphics, r, ButtonState.Flat );
					} else {
						if ( bc.CheckBoxes )
							ControlPaint.DrawButton( e.Graphics, r, ButtonState.Flat );
					}
				}

				// The first else belongs to the inner checkbox test. A true value gets a checkmark
				// inset 2 pixels in checkbox mode, or a checked 16x16 box at the top-left
				// otherwise. A false or non-bool value gets an empty box only in checkbox mode.
				if ( value is bool && (bool)value == true )
					if ( bc.CheckBoxes )
						ControlPaint.DrawMenuGlyph( e.Graphics, new Rectangle( r.X + 2, r.Y + 2, r.Width - 4, r.Height - 4 ), MenuGlyph.Checkmark );
					else 
						ControlPaint.DrawCheckBox( e.Graphics, new Rectangle( r.X, r.Y, 16, 16 ), ButtonState.Checked | ButtonState.Flat );
				else if ( bc.CheckBoxes )
							ControlPaint.DrawCheckBox( e.Graphics, new Rectangle( r.X, r.Y, 16, 16 ), ButtonState.Flat );
			} else {
				string txt = Column.GetDisplayText( value );
				r.X += 2;
				r.Width -= 4;
				nxStringAlign alignment = Column.TextAlign;
				StringFormat format = new StringFormat();
				format.LineAlignment = StringAlignment.Center;
				format.FormatFlags = StringFormatFlags.NoWrap;
				format.HotkeyPrefix = HotkeyPrefix.None;
				// Text starts single-line and vertically centred; only a multi-line text column
				// lifts NoWrap, and it also loses a pixel top and bottom.
				if ( Column is nxTextColumn ) {
					nxTextColumn tc = Column as nxTextColumn;
					if ( tc.MultiLine ) {
						format.FormatFlags &= ~StringFormatFlags.NoWrap;
						r.Inflate( 0, -1 );
					}
				} else {
					format.FormatFlags |= StringFormatFlags.NoWrap;
				}
				// With neither Far nor Center set, the text is Near; if both are set, Center wins.
				if ( ( alignment & ( nxStringAlign.Far | nxStringAlign.Center ) ) == 0 )
					format.Alignment = StringAlignment.Near;
				else if ( ( alignment & nxStringAlign.Center ) != 0 )
					format.Alignment = StringAlignment.Center;
				else if ( ( alignment & nxStringAlign.Far ) != 0 )
					format.Alignment = StringAlignment.Far;
				// Vertical alignment stays centred unless Top or Bottom is set; Top wins if both
				// are.
				if ( ( alignment & ( nxStringAlign.Top | nxStringAlign.Bottom ) ) != 0 ) {
					if ( ( alignment & nxStringAlign.Top ) != 0 )
						format.LineAlignment = StringAlignment.Near;
					else
						format.LineAlignment = StringAlignment.Far;
				}
				using ( SolidBrush b = new SolidBrush( foreColor ) ) {
					e.Graphics.DrawString( txt, FFont != null ? FFont : Owner.Font, b, r, format );
				}
			}
		}

		protected virtual void OnPaintContent( PaintEventArgs e, Color foreColor ) {}

		protected void OnPaintEmptyContent( PaintEventArgs e ) {}

		public void OnSetCell ( object value ) {}

		public virtual void Reset() {}
	}

}
