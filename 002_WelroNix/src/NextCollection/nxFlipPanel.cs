using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WelroNix.NextCollection
{
	#region nxFlipPanel

	[ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxFlipPanel.bmp")]
	[ToolboxItem(true)]
	[Designer(typeof(nxFlipPanelDesigner))]
	public partial class nxFlipPanel : nxUserHeaderPanel 
	{
		/// <summary>
		/// _FullHeight is the height recorded when the panel collapses, by the button or by
		/// Expanded, and given back when it expands.
		/// </summary>
		private nxFlipButtonStyle _ButtonStyle = nxFlipButtonStyle.Triangle;
		private bool _Expanded = true;
		private bool _Flipping = false;
		private int _FullHeight = 0;
		private nxToggleArea _ToggleArea = nxToggleArea.Button;
		#region Properties

		[Browsable(false)]
		public Rectangle ButtonRectangle { get { return GetButtonRect(); } }

		[Browsable(false)]
		public Size ButtonSize { 
			// The width comes from DockPadding.Right and the height from the header.
			get { return new Size(DockPadding.Right, HeaderHeight); } 
		}

		[DefaultValue(nxFlipButtonStyle.Triangle)]
		public nxFlipButtonStyle ButtonStyle {
			get { return _ButtonStyle; }
			set {
				if ( _ButtonStyle != value ) {
					_ButtonStyle = value;
					// Reassigning the same size forces a resize and layout pass so the new style
					// is painted.
					Size = Size;
					PerformLayout();
				}
			}
		}

		[DefaultValue(true)]
		public bool Expanded { 
			get { return this._Expanded; }
			set {
				if (this._Expanded != value) {
					if (!_Flipping) {
						// Expanding restores the recorded height before showing the content.
						// Collapsing records the height, hides the content, then shrinks to the
						// header (once collapsed, OnResize records nothing).
						if (value)
							Height = _FullHeight;
						else
							_FullHeight = Height;
						Flip();
						if (!value)
							Height = HeaderHeight;
					}

					else
						_Expanded = value;
				}
			}
		}

		[DefaultValue(nxToggleArea.Button)]
		public nxToggleArea ToggleArea { 
			get { return _ToggleArea; }
			set { _ToggleArea = value; }
		}

		#endregion
		#region Methods

		/// <summary>
		/// Toggles content visibility and the flag only. Height is handled by the callers.
		/// </summary>
		public void Flip() {
			if (_Expanded)
				FlipContent.Hide();
			else
				FlipContent.Show();
			_Expanded = !_Expanded;
		}

		#endregion

		#region Events

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Only left clicks are considered. Those inside the area chosen by ToggleArea toggle
			// the panel. Only left clicks outside it reach the base handler.
			if ( e.Button == MouseButtons.Left )
				if (!_Flipping)
					if (_ToggleArea == nxToggleArea.Header && (GetHeaderRect().Contains(e.X,e.Y))
						|| this.ToggleArea == nxToggleArea.Button && ((GetButtonRect().Contains(e.X,e.Y)))
						||  this.ToggleArea == nxToggleArea.Both && ((GetButtonRect().Contains(e.X,e.Y)) || GetHeaderRect().Contains(e.X,e.Y))) {
						HeaderState = nxButtonState.Pressed;
						// _Flipping holds until the mouse is released, so OnMouseUp and OnResize
						// leave this toggle alone.
						_Flipping = true;
						// Records the height to restore later. An expanded panel first shrinks to
						// the header height, then Flip hides the content again and clears the
						// flag.
						// A collapsed panel gets its recorded height back.
						if (_Expanded) _FullHeight = Height;
						if (_Expanded) {
							FlipContent.Hide();
							Height = HeaderHeight;
						}
						else
							Height = _FullHeight;
						Flip();
					}
					else {
						base.OnMouseDown (e);
					}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if ( e.Button == MouseButtons.Left ) {
				HeaderState = nxButtonState.Normal;
				if ( !_Flipping &&
					((_ToggleArea == nxToggleArea.Header && (GetHeaderRect().Contains(e.X,e.Y))
					|| this.ToggleArea == nxToggleArea.Button && ((GetButtonRect().Contains(e.X,e.Y)))
					||  this.ToggleArea == nxToggleArea.Both && ((GetButtonRect().Contains(e.X,e.Y)) 
					|| GetHeaderRect().Contains(e.X,e.Y))))) {

					if ( !Expanded ) {
						if ( Height == HeaderHeight )
							Height = _FullHeight;
					} else {
						FlipContent.Hide();
						Expanded = false;
					}
				}
				_Flipping = false;
			}
		}

		protected virtual void OnPaintButton(PaintEventArgs e, Rectangle r) {
			ControlPaint.DrawButton(e.Graphics, r, ButtonState.Flat);

			GraphicsPath path = new GraphicsPath();

			Rectangle r2 = r;

			r2.Inflate(-1, -1);

			switch( ButtonStyle )
			{
				case nxFlipButtonStyle.Square:
					path.AddRectangle(r2);
					break;
				case nxFlipButtonStyle.Circle:
					path.AddEllipse(r2);
					break;

				case nxFlipButtonStyle.Triangle:
					// Together with the Inflate above, the triangle gets 4 px of margin on each
					// side.
					r2.Inflate(-3, -3);

					const int nShadow = 1;

					int cx = r2.Width;
					int cy = r2.Height;

					// Grows both sides until they are multiples of 4, so the half and quarter
					// points land on whole pixels. For example, 10x10 becomes 12x12, giving points
					// at 3, 6 and 9.
					while( cx % 4 != 0 || cy % 4 != 0 ) {
						cx++; cy++;
					}

					int nClientWidth = cx;
					int nClientHeight = cy;

					Size size = new Size(nClientWidth, nClientHeight);

					Point[] points;

					Point ptTop, ptLeft, ptRight;

					// The triangle points up when expanded and down when collapsed. nShadow shifts
					// it one pixel.
					if ( Expanded ) {
						ptTop = new Point(size.Width/2 + nShadow, size.Height/4);
						ptLeft = new Point(size.Width/4 + nShadow, (size.Height*3)/4);
						ptRight = new Point((size.Width*3)/4 + nShadow, (size.Height*3)/4);
					} else {
						ptTop = new Point(size.Width/2 + nShadow, (size.Height*3)/4 + nShadow);
						ptLeft = new Point(size.Width/4+nShadow, size.Height/4+nShadow);
						ptRight = new Point((size.Width*3)/4 + nShadow, size.Height/4 + nShadow);
					}

					points = new Point[] { ptTop, ptLeft, ptRight };

					// The offset that centres the padded square in r2 can be negative. For
					// example, r2 10 wide padded to 12 gives -1.
					size = new Size((r2.Width - size.Width)/2, (r2.Height - size.Height)/2);

					for( int i = 0; i < 3; i++ ) {
						points[i].X += r2.Left + size.Width;
						points[i].Y += r2.Top + size.Height;
					}

					path.AddPolygon(points);
					break;
				default:
					Debug.Assert(false, "Unknown Expander Button style");
					break;
			}

			// The default branch leaves the path empty, so nothing is filled.
			if( ! path.GetBounds().IsEmpty ) {
				Region region = new Region(path);
				r.Intersect(new Rectangle(Point.Empty, ButtonSize));

				Color Shadow = SystemColors.ControlDark;
				Color Hilight = SystemColors.ControlLightLight;

				using( System.Drawing.Drawing2D.Matrix mx = new System.Drawing.Drawing2D.Matrix() )
				{
					mx.Translate(1, 1);

					path.Transform(mx);

					// Let the button rectangle determine the size of the brush.
					// This must be done because the size of the graphics path will change
					// and it is based off the size of the button anyway.  This will produce
					// some interesting gradient effects.
					r.Inflate(1, 1);

					bool bSmooth = e.Graphics.SmoothingMode == SmoothingMode.AntiAlias;
					e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

					// Fill this whole path brush
					System.Drawing.Drawing2D.PathGradientBrush pgb = 
						new System.Drawing.Drawing2D.PathGradientBrush(path);
					pgb.CenterColor = Hilight;
					// For a 20x16 rectangle at the origin, the centre is (5, 5) when expanded and
					// (5, 12) when collapsed.
					pgb.CenterPoint = new PointF(Math.Max(r.Width, r.Height) * 
						0.25f + r.Left, ( Expanded ? Math.Max(r.Width, r.Height) * 
						0.25f + r.Top : Math.Min(r.Width, r.Height) * 
						0.75f + r.Top));
					pgb.SurroundColors = new Color[] { Shadow };

					// Restrict the fill of the brush by the same path
					e.Graphics.FillPath(pgb, path);
					e.Graphics.SmoothingMode = bSmooth ? SmoothingMode.AntiAlias : SmoothingMode.None;
					pgb.Dispose();
				}
			}
		}
		
		
		protected override void OnPaintHeader(PaintEventArgs e, Rectangle r) {
			base.OnPaintHeader(e, r);
			// The flip button goes on top of the header, right of its text.
			OnPaintButton(e, GetButtonRect());
		}

		protected override void OnResize(EventArgs e)
		{
			// Only resizes made while expanded update the height to restore, not those of a
			// toggle. Nothing is tracked before the first toggle.
			if ( _FullHeight != 0 ) {
				if ( Expanded && !_Flipping )
					_FullHeight = Height;
			}
			base.OnResize(e);
		}

		#endregion
	}

	#endregion
}
