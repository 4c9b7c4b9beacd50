/*
 * Draws a focusable link-style label: an optional image clipped to the padded client area,
 * followed by the text in a colour, decoration and case taken from one of two nxPaintStyle
 * objects. The focus and mouse handlers set State to Hot or Normal and invalidate. OnPaint then
 * picks one of three branches from State and Focused. A Normal, unfocused label uses FocusedStyle
 * as is. A Normal, focused label uses FocusedStyle with the text also passed through
 * TextUtility.ToCapwords, and any other State uses HotStyle the same way. ContentLocation and
 * ContentSize give the image rectangle, and the text is placed just after it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace WelroNix.NextCollection
{
[ToolboxBitmap(typeof(nxTextBox),"Resources.Icons.nxLinkLabel.bmp")]
	public class nxLinkLabel : UserControl
	{
		/// <summary>
		/// Style used in both Normal branches of OnPaint, whether or not the control has focus.
		/// </summary>
		private nxPaintStyle _FocusedStyle;
		/// <summary>
		/// Style used for every State other than Normal.
		/// </summary>
		private nxPaintStyle _HotStyle;
		private Image _Image;
		private nxLinkArea _LinkArea = nxLinkArea.ImageAndText;
		/// <summary>
		/// Starts at Normal, so the first paint uses FocusedStyle.
		/// </summary>
		private nxButtonState _State = nxButtonState.Normal;

		public nxLinkLabel()
		{
			_FocusedStyle = new nxPaintStyle();
			_HotStyle = new nxPaintStyle();
            // Opaque makes the framework skip background painting, so OnPaint fills the client
            // area with BackColor itself before drawing.
            this.SetStyle(ControlStyles.Opaque, true); 
			// Selectable lets the label take focus, which is what makes the focused branch of
			// OnPaint reachable.
			this.SetStyle(ControlStyles.Selectable, true);
            // Double buffering hides flicker from the full repaint that every mouse move triggers.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true); 
			Height = 20;
			Width = 100;
		}

		/// <summary>
		/// Top-left corner of the image: the left edge of the rectangle from
		/// Border3DPaint.GetClientRectangle plus the left padding, with Y fixed at 1 whatever the
		/// top padding is. For a rectangle at X 2 and Padding.Left 3 this is (5, 1).
		/// </summary>
		protected Point ContentLocation 
        {
			get
            {
                int x;
                Rectangle r1 = Border3DPaint.GetClientRectangle(this);
                Padding a1 = this.Padding;
                x = (r1.X + a1.Left);
                return new Point(x, 1);
            }
		}

		/// <summary>
		/// Combines ContentLocation and ContentSize; OnPaint builds the same rectangle itself from
		/// those two properties.
		/// </summary>
		protected Rectangle ContentRectangle 
        { 
            get
            { 
                Size a = this.ContentSize;
                Point p = this.ContentLocation;
                return new Rectangle(p, a);
            }
        }

		protected Size ContentSize 
        { 
            get
            {
                int height;
                Rectangle r1 = Border3DPaint.GetClientRectangle(this);
                // The image is clipped to the padded client area; a 32x32 image in a 24x18 padded
                // area gives 24x18. Without an Image the content is empty and the text starts at
                // the left padding.
                Size image = (this.Image == null) ? Size.Empty : this.Image.Size;
                // If the horizontal padding is larger than the client width, the difference is
                // negative and wins the Min, giving a negative width.
                int num3 = Math.Min(r1.Width - this.Padding.Horizontal, image.Width);
                height = Math.Min(r1.Height - this.Padding.Vertical, image.Height);
                return new Size(num3, height);
            }
        }
		/// <summary>
		/// Must not be null, because OnPaint reads its Color and TextDecoration in both Normal
		/// branches without checking.
		/// </summary>
		[Category("State Styles"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public nxPaintStyle FocusedStyle
		{
			get
			{
				return _FocusedStyle;
			}
			set
			{
				_FocusedStyle = value;
			}
		}

		/// <summary>
		/// Must not be null, because OnPaint reads its Color and TextDecoration in the non-Normal
		/// branch without checking.
		/// </summary>
		[Category("State Styles"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public nxPaintStyle HotStyle
		{
			get
			{
				return _HotStyle;
			}
			set
			{
				_HotStyle = value;
			}
		}

		/// <summary>
		/// Assigning does not invalidate, so a new image shows only on the next repaint.
		/// </summary>
		[Category("Appearance")]
		public Image Image
		{
			get
			{
				return _Image;
			}
			set
			{
				_Image = value;
			}
		}

		[DefaultValue(nxLinkArea.ImageAndText)]
		public nxLinkArea LinkArea
		{
			get
			{
				return _LinkArea;
			}
			set
			{
				_LinkArea = value;
			}
		}

		/// <summary>
		/// Set only by the focus and mouse handlers below; OnPaint reads it together with Focused
		/// to choose a style.
		/// </summary>
		protected nxButtonState State
		{
			get
			{
				return _State;
			}
			set
			{
				_State = value;
			}
		}

		/// <summary>
		/// Re-exposes Text, which UserControl hides from the property grid and designer
		/// serialization, so the link text can be set and bound at design time.
		/// </summary>
		[Bindable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}

		/// <summary>
		/// Focus changes only repaint, because OnPaint checks Focused directly.
		/// </summary>
		protected override void OnEnter(EventArgs e)
		{
            base.OnEnter(e);
            // State is reset to Normal even if the pointer is over the control, so the focused
            // branch wins until the next mouse move sets Hot.
            this.State = nxButtonState.Normal;
            this.Invalidate();
		}

		protected override void OnLeave(EventArgs e)
		{
            base.OnLeave(e);
            // Losing focus resets the state and repaints, so the unfocused Normal branch draws the
            // text without ToCapwords.
            this.State = nxButtonState.Normal;
            this.Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			// Ends hover: back to Normal, so the next paint uses FocusedStyle instead of HotStyle.
			State = nxButtonState.Normal;
			Invalidate();
		}

		/// <summary>
		/// Each mouse move repaints in full.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
            base.OnMouseMove(e);
            this.State = nxButtonState.Hot;
            this.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{	
			// Background goes first, because the Opaque style leaves it unpainted; every branch
			// then draws over it.
			using (Brush back = new SolidBrush(this.BackColor)) e.Graphics.FillRectangle(back, ClientRectangle);
			Point r1 = this.ContentLocation;
			Size s = this.ContentSize;
			// Same rectangle as ContentRectangle; DrawImage scales the image to fit it.
			Rectangle rectangle = new Rectangle(r1, s);
			// Branch order: Normal and unfocused, then Normal and focused, then every other state.
			if (State == nxButtonState.Normal && !Focused)
			{
				if (Image != null) e.Graphics.DrawImage(Image, rectangle);
				// An empty style colour falls back to ForeColor.
				Brush brush = new SolidBrush(_FocusedStyle.Color.IsEmpty ? ForeColor : _FocusedStyle.Color);
				// Inherit derives the decoration from the control's Font. A plain font gets
				// underlined, and a font that is exactly Underline is drawn as is.
				if (_FocusedStyle.TextDecoration == nxTextDecoration.Inherit)
				{
					switch (Font.Style)
					{
						case FontStyle.Regular:
						// Text X is ContentLocation.X plus the image width plus Padding.Left
						// again. With client X 0, Padding.Left 3 and a 16-pixel image, this is 3 +
						// 16 + 3 = 22. Y is fixed at 2.
						using (Font font = new Font(Font, FontStyle.Underline)) e.Graphics.DrawString(_FocusedStyle.TransformString(Text), font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
						break;
                        case FontStyle.Bold:
                        case FontStyle.Italic:
                        case FontStyle.Strikeout:
                        default:
                        {
                            // Bold, italic, strikeout or a combination is drawn as bold underlined,
                            // whatever the base style.
                            using (Font font = new Font(Font, FontStyle.Bold | FontStyle.Underline)) e.Graphics.DrawString(_FocusedStyle.TransformString(Text), font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
                            break;
                        }
						// Only a style of exactly Underline lands here; Bold|Underline is a
						// combination and goes to default.
						case FontStyle.Underline:
						e.Graphics.DrawString(_FocusedStyle.TransformString(Text), Font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
						break;
					}
				}
				else
				{
					switch (_FocusedStyle.TextDecoration)
					{
						// An explicit Underline in the unfocused branch maps fonts the same way as
						// Inherit does.
						case nxTextDecoration.Underline:
                            {
                                switch (Font.Style)
                                {
                                    case FontStyle.Regular:
                                        using (Font font = new Font(Font, FontStyle.Underline)) e.Graphics.DrawString(_FocusedStyle.TransformString(Text), font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
                                        break;
                                    case FontStyle.Bold:
                                    case FontStyle.Italic:
                                    case FontStyle.Strikeout:
                                    default:
                                        using (Font font = new Font(Font, FontStyle.Bold | FontStyle.Underline)) e.Graphics.DrawString(_FocusedStyle.TransformString(Text), font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
                                        break;
                                    case FontStyle.Underline:
                                        e.Graphics.DrawString(_FocusedStyle.TransformString(Text), Font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
                                        break;
                                }
                                break;
                            }
						// None strips underline. Regular, Bold and Italic are drawn unchanged, and
						// any other style keeps its bits minus Underline. So Bold|Italic|Underline
						// becomes Bold|Italic, and Strikeout stays Strikeout.
						case nxTextDecoration.None:
						switch (Font.Style)
						{
							case FontStyle.Regular:
								using (Font font = new Font(Font, FontStyle.Regular)) e.Graphics.DrawString(_FocusedStyle.TransformString(Text), font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
								break;
                            case FontStyle.Bold:
							using (Font font = new Font(Font, FontStyle.Bold)) e.Graphics.DrawString(_FocusedStyle.TransformString(Text), font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
							break;
                            case FontStyle.Italic:
							using (Font font = new Font(Font, FontStyle.Italic)) e.Graphics.DrawString(_FocusedStyle.TransformString(Text), font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
							break;
                            case FontStyle.Underline:
                            default:
							using (Font font = new Font(Font, Font.Style & ~FontStyle.Underline)) e.Graphics.DrawString(_FocusedStyle.TransformString(Text), font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
							break;
						}
						break;
					}
				}
				// The brush is created without using, so it is released here after all drawing in
				// this branch.
				brush.Dispose();
			}
			else if (State == nxButtonState.Normal && Focused)
			{
				if (Image != null) e.Graphics.DrawImage(Image, rectangle);
				// Focused Normal uses the same FocusedStyle colour, but the transformed text also
				// goes through TextUtility.ToCapwords.
				Brush brush = new SolidBrush(_FocusedStyle.Color.IsEmpty ? ForeColor : _FocusedStyle.Color);
				if (_FocusedStyle.TextDecoration == nxTextDecoration.Inherit)
				{
					switch (Font.Style)
					{
                        case FontStyle.Regular:
						using (Font font = new Font(Font, FontStyle.Underline)) e.Graphics.DrawString(TextUtility.ToCapwords(_FocusedStyle.TransformString(Text)), font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
						break;
                        case FontStyle.Bold:
                        case FontStyle.Italic:
                        case FontStyle.Strikeout:
                        default:
                        using (Font font = new Font(Font, FontStyle.Bold | FontStyle.Underline)) e.Graphics.DrawString(TextUtility.ToCapwords(_FocusedStyle.TransformString(Text)), font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
				        break;
						case FontStyle.Underline:
						e.Graphics.DrawString(TextUtility.ToCapwords(_FocusedStyle.TransformString(Text)), Font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
						break;
					}
				}
				else
					switch (_FocusedStyle.TextDecoration)
					{
						case nxTextDecoration.Underline:
						// Unlike the unfocused branch, an explicit Underline here replaces the
						// whole font style with Underline, so a bold font is drawn without bold.
						using (Font font = new Font(Font, FontStyle.Underline)) e.Graphics.DrawString(TextUtility.ToCapwords(_FocusedStyle.TransformString(Text)), font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
						break;
						case nxTextDecoration.None:
						switch (Font.Style)
						{
                            case FontStyle.Regular:
							using (Font font = new Font(Font, FontStyle.Regular)) e.Graphics.DrawString(TextUtility.ToCapwords(_FocusedStyle.TransformString(Text)), font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
							break;
                            case FontStyle.Bold:
							using (Font font = new Font(Font, FontStyle.Bold)) e.Graphics.DrawString(TextUtility.ToCapwords(_FocusedStyle.TransformString(Text)), font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
							break;
                            case FontStyle.Italic:
							using (Font font = new Font(Font, FontStyle.Italic)) e.Graphics.DrawString(TextUtility.ToCapwords(_FocusedStyle.TransformString(Text)), font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
							break;
                            case FontStyle.Underline:
                            default:
							using (Font font = new Font(Font, Font.Style & ~FontStyle.Underline)) e.Graphics.DrawString(TextUtility.ToCapwords(_FocusedStyle.TransformString(Text)), font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
							break;
						}
						break;
					}
				brush.Dispose();
			}
			else
			{
				// Every state but Normal (hot, pressed, checked, disabled), focused or not, is drawn in
				// the hot style.
				if (Image != null) e.Graphics.DrawImage(Image, rectangle);
				// Hot text takes HotStyle's colour, falling back to ForeColor. Its decoration
				// rules mirror the focused branch, including the Underline-only font for an
				// explicit Underline.
				Brush brush = new SolidBrush(_HotStyle.Color.IsEmpty ? ForeColor : _HotStyle.Color);
				if (_HotStyle.TextDecoration == nxTextDecoration.Inherit)
				{
					switch (Font.Style)
					{
                        case FontStyle.Regular:
						// HotStyle.TransformString runs first and ToCapwords second.
						using (Font font = new Font(Font, FontStyle.Underline)) e.Graphics.DrawString(TextUtility.ToCapwords(_HotStyle.TransformString(Text)), font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
						break;
                        case FontStyle.Bold:
                        case FontStyle.Italic:
                        case FontStyle.Strikeout:
                        default:
                        using (Font font = new Font(Font, FontStyle.Bold | FontStyle.Underline)) e.Graphics.DrawString(TextUtility.ToCapwords(_HotStyle.TransformString(Text)), font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
						break;
						case FontStyle.Underline:
						e.Graphics.DrawString(TextUtility.ToCapwords(_HotStyle.TransformString(Text)), Font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
						break;
					}
				}
				else
				{
					switch (_HotStyle.TextDecoration)
					{
						case nxTextDecoration.Underline:
						using (Font font = new Font(Font, FontStyle.Underline)) e.Graphics.DrawString(TextUtility.ToCapwords(_HotStyle.TransformString(Text)), font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
						break;
						case nxTextDecoration.None:
						switch (Font.Style)
						{
                            case FontStyle.Regular:
							using (Font font = new Font(Font, FontStyle.Regular)) e.Graphics.DrawString(TextUtility.ToCapwords(_HotStyle.TransformString(Text)), font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
							break;
                            case FontStyle.Bold:
							using (Font font = new Font(Font, FontStyle.Bold)) e.Graphics.DrawString(TextUtility.ToCapwords(_HotStyle.TransformString(Text)), font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
							break;
                            case FontStyle.Italic:
							using (Font font = new Font(Font, FontStyle.Italic)) e.Graphics.DrawString(TextUtility.ToCapwords(_HotStyle.TransformString(Text)), font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
							break;
                            case FontStyle.Underline:
                            default:
							using (Font font = new Font(Font, Font.Style & ~FontStyle.Underline)) e.Graphics.DrawString(TextUtility.ToCapwords(_HotStyle.TransformString(Text)), font, brush, r1.X + rectangle.Width + Padding.Left, 2f);
							break;
						}
						break;
					}
				}
				brush.Dispose();
			}
		}
	}

}
