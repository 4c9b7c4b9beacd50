/*
 * Implements a header panel that collapses to its header strip and expands back to a remembered
 * height. It toggles when the user clicks either a small drawn button or anywhere in the header,
 * depending on ToggleArea. Flip is where size and content visibility change; the Expanded setter
 * and the mouse handler both call it, and _Flipping keeps the setter from starting a second flip
 * during one. Painting fills the inherited header hook: background, divider, image and text come
 * first, then the button glyph on top, shaped by ButtonStyle and _Expanded.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;

	namespace WelroNix.NextCollection
{
	#region nxFlipPanel
	[ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxFlipPanel.bmp")]
    [ToolboxItem(true)]
    
    public class nxFlipPanel : nxUserHeaderPanel
	{
		#region Declarations
		private nxFlipButtonStyle	_ButtonStyle = nxFlipButtonStyle.Triangle;
		private bool				_Expanded = true;
		/// <summary>
		/// True only while Flip runs; the Expanded setter and button clicks check it before
		/// flipping.
		/// </summary>
		private bool				_Flipping = false;
		/// <summary>
		/// Height to restore on expand; it is captured only when collapsing, so it stays 0 until
		/// the first collapse.
		/// </summary>
		private int					_FullHeight = 0;
		private nxToggleArea		_ToggleArea = nxToggleArea.Button;
		#endregion

		#region Properties
		[Browsable(false)]
		public Rectangle ButtonRectangle
		{
			// Places the button one button-width in from the right edge, vertically centred in the
			// header: with Width 200 and HeaderHeight 18, X = 200 - 12 - 12 = 176 and Y = 9 - 6 =
			// 3, giving a 12x12 box.
			get { return new Rectangle(Width - ButtonSize.Width - ButtonSize.Width, HeaderHeight / 2 - ButtonSize.Width / 2, ButtonSize.Width, ButtonSize.Height); }
		}
		[Browsable(false)]
		public Size ButtonSize
		{
			get { return new Size(12, 12);}
		}
		[DefaultValue(nxFlipButtonStyle.Triangle)]
		public nxFlipButtonStyle ButtonStyle
		{
			get { return _ButtonStyle; }
			set
			{
				_ButtonStyle = value;
				Invalidate();
			}
		}
		[DefaultValue(true)]
		public bool Expanded
		{
			get { return _Expanded; }
			set
			{
				// Assigning the current state does nothing; otherwise Flip inverts the state,
				// which reaches the assigned value.
				if (_Expanded != value && !_Flipping)
				{
					Flip();
				}
			}
		}
		[DefaultValue(nxToggleArea.Button)]
		public nxToggleArea ToggleArea
		{
			get { return _ToggleArea; }
			set
			{
				_ToggleArea = value;
				Invalidate();
			}
		}
		#endregion
		#region Public
		public void Flip()
		{
			_Flipping = true;

			// Collapsing records the current height before shrinking so a later expand can restore
			// it; the content child is hidden, not removed.
			if (_Expanded)
			{
				_FullHeight = Height;
				Height = HeaderHeight;
				FlipContent.Visible = false;
			}
			else
			{
				Height = _FullHeight;
				FlipContent.Visible = true;
			}

			_Expanded = !_Expanded;
			_Flipping = false;
		}
		#endregion

		#region Overrides
		protected override void OnMouseDown(MouseEventArgs e)
		{
			this.Focus();
			base.OnMouseDown(e);
			if (_ToggleArea == nxToggleArea.Button)
			{
				if (ButtonRectangle.Contains(new Point(e.X, e.Y)) && !_Flipping)
				{
					Flip();
					// Re-runs the header hover logic after the size change so HeaderState matches
					// the press at the current pointer position.
					OnMouseMove(e);
				}
			}
			else
			{
				// In header mode the whole HeaderRectangle toggles, including the button area.
				if (HeaderRectangle.Contains(e.X, e.Y))
				{
					Flip();
					OnMouseMove(e);
				}
			}
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			this.Focus();
			base.OnMouseUp(e);
		}
		protected virtual void OnPaintButton(PaintEventArgs e, Rectangle r)
		{
			ControlPaint.DrawButton(e.Graphics, r, ButtonState.Normal);
			PointF[] points;
			if (_ButtonStyle == nxFlipButtonStyle.Triangle)
			{
				points = new PointF[3];
				// Expanded, with r at (176, 3), the vertices are (186, 9), (178, 9) and (182, 13),
				// so the tip is at the bottom; collapsed moves that tip to (182, 5).
				if (_Expanded)
				{
					points[2] = new PointF((float)r.X + ButtonSize.Width / 2, r.Bottom - 2);
					points[0] = new PointF(r.Right - 2, r.Top + ButtonSize.Height / 2);
				}
				else
				{
					points[2] = new PointF((float)r.X + ButtonSize.Width / 2, r.Top + 2);
					points[0] = new PointF(r.Right - 2, r.Bottom - ButtonSize.Height / 2);
				}

				// Third vertex sits at the left edge inset by 2. Point 2 moves between bottom and
				// top between states, so the triangle points the other way.
				points[1] = new PointF(r.X + 2, r.Bottom - ButtonSize.Height / 2);
				e.Graphics.FillPolygon(new SolidBrush(this.ForeColor), points);
				e.Graphics.DrawPolygon(new Pen(this.ForeColor), points);
			}

			else if (_ButtonStyle == nxFlipButtonStyle.Plus)
			{
				Pen pen = new Pen(this.ForeColor);
				int x = r.X + ButtonSize.Width / 2;
				int y = r.Y + ButtonSize.Height / 2;
				// Each arm is two fifths of the width: 12 / 5 = 2 in integer division, so each
				// line runs from x - 4 to x + 4. The vertical line is added only when collapsed,
				// so collapsed shows a plus and expanded a minus.
				int xx = r.Width / 5;
				e.Graphics.DrawLine(pen, x - (xx * 2), y, x + (xx * 2), y);
				if (!_Expanded)
					e.Graphics.DrawLine(pen, x, y - (xx * 2), x, y + (xx * 2));
			}

		}

		protected override void OnPaintHeader(PaintEventArgs e, Rectangle r)
		{
			base.OnPaintHeader(e, r);

			switch (HeaderStyle)
			{
				case nxFlipHeaderStyle.Solid:
					e.Graphics.FillRectangle(new SolidBrush(HeaderBackColor), r);
					break;
				case nxFlipHeaderStyle.Gradient:
					// A LinearGradientBrush cannot be built from a rectangle with zero width or
					// height, so an empty header skips the fill.
					if (r.Width > 0 && r.Height > 0)
						e.Graphics.FillRectangle(new LinearGradientBrush(r, HeaderBackColor, ControlPaint.Light(HeaderBackColor), LinearGradientMode.Horizontal), r);
					break;
			}

			if (DividerLine)
				e.Graphics.DrawLine(new Pen(DividerLineColor), r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);

			// Text starts at HeaderIndent. An image placed Before pushes it right by the image
			// width plus another indent, e.g. 4 + 16 + 4 = 24 for a 16-pixel image; an image
			// placed After leaves the text where it is.
			int textIndent = HeaderIndent;

			if (Image != null)
			{
				switch(ImagePosition)
				{
					case nxImagePosition.Before:
						e.Graphics.DrawImage(Image, HeaderIndent , HeaderHeight / 2 - Image.Height / 2, Image.Width, Image.Height);
						textIndent += Image.Width + HeaderIndent;
						break;
					case nxImagePosition.After:
						e.Graphics.DrawImage(Image, (Width + HeaderIndent) - Image.Width, HeaderHeight / 2 - Image.Height / 2, Image.Width, Image.Height);
						break;
				}
			}

			e.Graphics.DrawString(HeaderText, HeaderFont, new SolidBrush(HeaderForeColor), textIndent,  HeaderHeight / 2  - HeaderFont.Height / 2);

			// The button is painted last so it sits over the header fill and text.
			OnPaintButton(e, ButtonRectangle);
		}

		protected override void OnResize(EventArgs e)
		{
			// Widens the control to the header text width measured in HeaderFont, rounded up, so a
			// resize narrower than the text is undone before the base resize runs.
			SizeF textWidth = Graphics.FromHwnd(Handle).MeasureString(HeaderText, HeaderFont);
			if (textWidth.Width > Width) Width = (int)Math.Ceiling(textWidth.Width);

			base.OnResize (e);
		}
		#endregion
	}
	#endregion
}
