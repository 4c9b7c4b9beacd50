/*
 * A user control split into a header strip across the top and one content child, named "Content",
 * that fills the rest. Header height, text, image, colors and font are properties whose setters
 * store the value and repaint; HeaderHeight also moves the content. OnPaint fills the background,
 * calls the virtual OnPaintHeader for the strip, then draws an optional divider beneath it.
 * Subclasses such as nxFlipPanel override OnPaintHeader to draw more on top. Resizing the control
 * re-lays the content; resizing the content repaints.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix.NextCollection
{
	#region nxUserHeaderPanel

	[ToolboxItem(false)]
	public class nxUserHeaderPanel : UserControl
	{
		/// <summary>
		/// Must match the DefaultValue(18) on HeaderHeight, or the designer serializes a value that
		/// equals the real default.
		/// </summary>
		private const int szHeaderHeight = 18;
		private nxHeaderPanelContent _Content;
		private Image _Image;
		private Font FHeaderFont;
		private string FHeaderText;
		private bool _HotTrack = false;
		private bool FDividerLine = false;
		private Color FDividerLineColor = SystemColors.GrayText;
		private nxImagePosition FGlyphPosition = nxImagePosition.Before;
		private Color FHeaderForeColor = SystemColors.ControlText;
		private int FHeaderIndent = 4;
		/// <summary>
		/// Set by subclasses through HeaderState. Each change repaints the header strip.
		/// </summary>
		private nxButtonState FHeaderState = nxButtonState.Normal;
		private Color FHeaderBackColor = SystemColors.ButtonFace;
		private int FHeaderHeight = szHeaderHeight;
		private nxHeaderLayout FHeaderLayout = nxHeaderLayout.LeftToRight;
		private nxFlipHeaderStyle FHeaderStyle = nxFlipHeaderStyle.Solid;

		public nxUserHeaderPanel()
		{
			// Must come first: it creates _Content, which the Resize subscription below
			// dereferences.
			InitializeComponent();
			// With Opaque set, the framework skips the background, so OnPaint fills
			// ClientRectangle itself.
			this.SetStyle(ControlStyles.Opaque, true);
			this.SetStyle(ControlStyles.Selectable, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			UpdateContentBounds();
			_Content.Resize += new EventHandler(OnContentResize);
			this.BackColor = SystemColors.Window;
			// Bold copy of the font at construction time. Later changes to Font do not reach it.
			FHeaderFont = new Font(this.Font, FontStyle.Bold);
		}

		private void OnContentResize(object sender, EventArgs e)
		{
			Invalidate();
		}

		#region Properties

		[Category("Divider")]
		[DefaultValue(false)]
		public bool DividerLine {
			get { return FDividerLine; }
			set {
				FDividerLine = value;
				Invalidate();
			}
		}

		[Category("Divider")]
		public Color DividerLineColor {
			get { return FDividerLineColor; }
			set {
				FDividerLineColor = value;
				Invalidate();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Container")]
		public nxHeaderPanelContent FlipContent {
			// Read-only. Content serialization makes the designer write the child's own properties
			// and controls rather than assign this property.
			get { return _Content; }
		}

		[DefaultValue(nxImagePosition.Before)]
		[Category("Glyph")]
		public nxImagePosition ImagePosition {
			get { return FGlyphPosition; }
			set {
				FGlyphPosition = value;
				InvalidateHeader();
			}
		}

		[Category("Header")]
		public Color HeaderBackColor {
			get { return FHeaderBackColor; }
			set {
				FHeaderBackColor = value;
				InvalidateHeader();
			}
		}

		[Category("Header")]
		public Font HeaderFont {
			get { return FHeaderFont; }
			set {
				FHeaderFont = value;
				InvalidateHeader();
			}
		}

		[Category("Header")]
		public Color HeaderForeColor {
			get { return FHeaderForeColor; }
			set {
				FHeaderForeColor = value;
				InvalidateHeader();
			}
		}

		[Category("Header")]
		[DefaultValue(18)]
		public int HeaderHeight {
			get { return FHeaderHeight; }
			// There is no range check. A height above the client height leaves the content at
			// height zero, through Math.Max in UpdateContentBounds.
			set {
				FHeaderHeight = value;
				UpdateContentBounds();
				Invalidate();
			}
		}

		[Category("Header")]
		[DefaultValue(4)]
		public int HeaderIndent {
			get { return FHeaderIndent; }
			set {
				FHeaderIndent = value;
				InvalidateHeader();
			}
		}

		[DefaultValue(nxHeaderLayout.LeftToRight)]
		[Category("Header")]
		public nxHeaderLayout HeaderLayout {
			get { return FHeaderLayout; }
			set {
				FHeaderLayout = value;
				InvalidateHeader();
			}
		}

		[Browsable(false)]
		public Rectangle HeaderRectangle {
			// Spans the client width. For a 200x100 client and height 18, this gives (0,0,200,18).
			get { return new Rectangle(0, 0, ClientSize.Width, FHeaderHeight); }
		}

		protected nxButtonState HeaderState {
			get { return FHeaderState; }
			set {
				FHeaderState = value;
				InvalidateHeader();
			}
		}

		[DefaultValue(nxFlipHeaderStyle.Solid)]
		[Category("Header")]
		public nxFlipHeaderStyle HeaderStyle {
			get { return FHeaderStyle; }
			set {
				FHeaderStyle = value;
				InvalidateHeader();
			}
		}

		[Category("Header")]
		public string HeaderText {
			get { return FHeaderText; }
			set {
				FHeaderText = value;
				InvalidateHeader();
			}
		}

		[Category("Header")]
		[DefaultValue(false)]
		public bool HotTrack {
			get { return _HotTrack; }
			set {
				_HotTrack = value;
				InvalidateHeader();
			}
		}

		[Category("Header")]
		public Image Image {
			get { return _Image; }
			set {
				_Image = value;
				InvalidateHeader();
			}
		}

		#endregion

		#region Methods

		public void InvalidateHeader()
		{
			// Repaints only the header strip, not the content area.
			Invalidate(HeaderRectangle);
		}

		protected void UpdateContentBounds()
		{
			// Guards against calls made before InitializeComponent has created the content. For a
			// 200x100 client and header 18, bounds become (0,18,200,82); for a client height of
			// 10, the height clamps to 0.
			if (_Content != null)
				_Content.Bounds = new Rectangle(0, FHeaderHeight, ClientSize.Width, Math.Max(0, ClientSize.Height - FHeaderHeight));
		}

		/// <summary>
		/// Layout is suspended while the child is added, and ResumeLayout(false) skips the
		/// immediate layout pass.
		/// </summary>
		private void InitializeComponent()
		{
			this._Content = new nxHeaderPanelContent();
			this.SuspendLayout();
			// 
			// _Content
			// 
			this._Content.Name = "Content";
			// 
			// nxUserHeaderPanel
			// 
			this.Controls.Add(this._Content);
			this.Name = "nxUserHeaderPanel";
			this.ResumeLayout(false);
		}

		#endregion

		#region Events

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (_HotTrack)
				InvalidateHeader();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// Any move repaints the strip, because OnPaintHeader reads the live cursor position to
			// decide the highlight.
			if (_HotTrack)
				InvalidateHeader();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			using (SolidBrush brush = new SolidBrush(BackColor))
				e.Graphics.FillRectangle(brush, ClientRectangle);

			Rectangle header = HeaderRectangle;
			OnPaintHeader(e, header);

			// Drawn after the header, on its last pixel row: for a height of 18, that is y = 17.
			if (FDividerLine)
			{
				using (Pen pen = new Pen(FDividerLineColor))
					e.Graphics.DrawLine(pen, header.Left, header.Bottom - 1, header.Right - 1, header.Bottom - 1);
			}
			base.OnPaint(e);
		}

		protected virtual void OnPaintHeader(PaintEventArgs e, Rectangle r)
		{
			Color back = FHeaderBackColor;
			// Uses the current cursor position, not event data, and lightens the back color only
			// while the cursor is inside r.
			if (_HotTrack && r.Contains(PointToClient(Control.MousePosition)))
				back = ControlPaint.Light(back);

			using (SolidBrush brush = new SolidBrush(back))
				e.Graphics.FillRectangle(brush, r);

			// Text starts after the indent. For r width 200 and indent 4: x = 4, width 196.
			Rectangle textRect = new Rectangle(r.Left + FHeaderIndent, r.Top, Math.Max(0, r.Width - FHeaderIndent), r.Height);

			if (_Image != null)
			{
				// Centers the image vertically. For an 18-pixel strip and a 16-pixel image, top =
				// r.Top + 1.
				int top = r.Top + (r.Height - _Image.Height) / 2;
				if (FGlyphPosition == nxImagePosition.Before)
				{
					e.Graphics.DrawImage(_Image, textRect.Left, top, _Image.Width, _Image.Height);
					// Before: text moves right by image width plus indent, so a 16-pixel image
					// with indent 4 moves x from 4 to 24.
					textRect.X += _Image.Width + FHeaderIndent;
				}
				else
				{
					e.Graphics.DrawImage(_Image, textRect.Right - _Image.Width, top, _Image.Width, _Image.Height);
				}
				// In either position, the text width shrinks by image plus indent, 196 to 176 in
				// that example. After places the image at textRect.Right minus its width.
				textRect.Width = Math.Max(0, textRect.Width - _Image.Width - FHeaderIndent);
			}

			if (!string.IsNullOrEmpty(FHeaderText))
			{
				TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
				// Any layout other than LeftToRight right-aligns the text and renders it right to
				// left.
				if (FHeaderLayout != nxHeaderLayout.LeftToRight)
					flags |= TextFormatFlags.Right | TextFormatFlags.RightToLeft;
				TextRenderer.DrawText(e.Graphics, FHeaderText, FHeaderFont, textRect, FHeaderForeColor, flags);
			}
		}

		protected override void OnResize(EventArgs e)
		{
			// The content is re-laid after the base handler so it uses the new client size.
			base.OnResize(e);
			UpdateContentBounds();
			Invalidate();
		}

		#endregion
	}

	#endregion
}
