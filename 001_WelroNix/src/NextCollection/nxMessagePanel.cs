/*
 * A panel that paints a glyph on the left, a bold caption at the top and single-line text below
 * it, with an optional 2-pixel separator at the bottom. VertSpacing sets the inset around each
 * part. When Caption is set, VertSpacing and the caption's measured height also set the panel's
 * height. Most setters call Invalidate, and OnPaint recomputes the whole layout from the current
 * size on every paint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace WelroNix.NextCollection
{
	[ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxMessagePanel.bmp")]
	public class nxMessagePanel : UserControl
	{
		private string _Caption;
		private Font _CaptionFont;
		private Bitmap _Glyph;
		private bool _Separator = false;
		private Color _SeparatorColor = Color.Gray;		
		private int _VertSpacing = 4;

		public nxMessagePanel()
		{
			// The caption font is the control's font made bold at construction. Later changes to
			// Font do not alter it.
			_CaptionFont = new Font(this.Font, FontStyle.Bold);

			SetStyle(ControlStyles.Opaque, true);
			SetStyle(ControlStyles.Selectable, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
		}

		[Category("Caption")]
		public string Caption
		{
			get
			{
				return _Caption;
			}
			set
			{
				if(value != null)
				{
					Size size;
					
					_Caption = value;
					
					// A null caption is ignored. A blank one is stored but leaves Height
					// unchanged.
					if(_Caption.Trim() != "")
					{
						// Reading Handle creates the window handle if it does not exist yet.
						// Example: a caption 13 pixels high with VertSpacing 4 sets Height to 13 +
						// 8 = 21.
						using(Graphics graphics = Graphics.FromHwnd(this.Handle))
						{
							size = graphics.MeasureString(_Caption, _CaptionFont, this.Width, StringFormat.GenericTypographic).ToSize();
							this.Height = size.Height + (_VertSpacing * 2);
						}
					}
					Invalidate();
				}
			}
		}
		
		[Category("Caption")]
		public Font CaptionFont
		{
			get
			{
				return _CaptionFont;
			}
			set
			{
				if(value != null)
				{
					_CaptionFont = value;
					Invalidate();
				}
			}
		}

		[Editor(typeof(System.Drawing.Design.BitmapEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Category("Glyph")]
		public Bitmap Glyph
		{
			get
			{
				return _Glyph;
			}
			set
			{
				// Null is ignored, so once a glyph is set this setter cannot clear it back to the
				// fallback image.
				if(value != null)
				{
					_Glyph = value;
					Invalidate();
				}
			}
		}

		[DefaultValue(false)]
		[Category("Separator")]
		public bool Separator
		{
			get
			{
				return _Separator;
			}
			set
			{
				_Separator = value;
			}
		}
		
		[Category("Separator")]
		public Color SeparatorColor
		{
			get
			{
				return _SeparatorColor;
			}
			set
			{
				_SeparatorColor = value;
			}
		}
				
		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(true)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				Invalidate();
			}
		}
		
		[DefaultValue(4)]
		public int VertSpacing
		{
			get
			{
				return _VertSpacing;
			}
			set
			{
				_VertSpacing = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Color color;
			int left;
			Rectangle rect;
			Size size;
			Bitmap bitmap;
			
			color = (this.Enabled == true) ? this.ForeColor : SystemColors.GrayText;
			left = 0;
			bitmap = (_Glyph != null) ? _Glyph : Defaults.Images.Internet256;
			// The height available to the image is Height minus the separator's 2 pixels and twice
			// VertSpacing. Example: Height 48, no separator, VertSpacing 4 and a 32x32 glyph leave
			// 40 pixels, so the glyph is centered at y = (48 - 40) / 2 = 4.
			rect = (bitmap.Height > (this.Height - ((_Separator == true) ? 2 : 0)) - (_VertSpacing * 2)) ? 
				new Rectangle(0, 0, bitmap.Width, (this.Height - ((_Separator == true) ? 2 : 0)) - (_VertSpacing * 2)) : 
				new Rectangle(new Point(0, ((this.Height - ((_Separator == true) ? 2 : 0)) - (bitmap.Height + (_VertSpacing * 2))) / 2), bitmap.Size);
			
			e.Graphics.FillRectangle(new SolidBrush(this.BackColor), ClientRectangle);
			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				
			// Whichever branch ran, width and height are reset to the bitmap's size, then shrunk
			// by VertSpacing on each side. The 32x32 example becomes (4, 8, 24, 24).
			rect.Width = bitmap.Width;
			rect.Height = bitmap.Height;
			rect.Inflate(-_VertSpacing, -_VertSpacing);
			e.Graphics.DrawImage(bitmap, rect);
			size = e.Graphics.MeasureString(this.Text, this.Font).ToSize();
			
			// Text taller than the height left above the separator is clipped by the rectangle it is drawn in.
			
			rect.X = Math.Max(left, bitmap.Width);
			// With a caption, the text sits below a band as tall as the caption font plus twice
			// VertSpacing.
			rect.Y = (_Caption != null) ? (_VertSpacing * 2) + (int)_CaptionFont.GetHeight() : 0;
			// Text is drawn on a single line right of the glyph, across the panel, under the
			// caption, inset by VertSpacing.
			rect.Size = new Size(this.Width - rect.X, Math.Abs(this.Height - ((_Separator == true) ? 2 : 0) - rect.Y));
			rect.Inflate(-_VertSpacing, -_VertSpacing);
			e.Graphics.DrawString(this.Text, this.Font, new SolidBrush(color), rect, new StringFormat(StringFormatFlags.LineLimit | StringFormatFlags.NoWrap));
					
			if(_Caption != null)
			{ 
				rect.X = Math.Max(left, bitmap.Width);
				rect.Y = 0;
				rect.Size = new Size(this.Width, (_VertSpacing * 2) + (int)_CaptionFont.GetHeight());
				size = e.Graphics.MeasureString(_Caption, _CaptionFont, rect.Width, StringFormat.GenericTypographic).ToSize();
				rect.Inflate(-_VertSpacing, -_VertSpacing);
				e.Graphics.DrawString(_Caption, _CaptionFont, new SolidBrush(color), rect, new StringFormat(StringFormatFlags.NoWrap));
			}
			
			if(_Separator == true)
			{
				// The separator fills the bottom 2 pixels, the same band left out of the glyph and
				// text heights above.
				rect.Location = new Point(0, this.Height - 2);
				rect.Size = new Size(this.Width, 2);
				e.Graphics.FillRectangle(new SolidBrush(_SeparatorColor), rect);
			}
		}
	}
}
