/*
 * Static drawing helpers for WinForms controls: they convert between Color and a packed 0x00BBGGRR
 * integer, place a box of a given size inside a rectangle by alignment and padding, clip a
 * Graphics through a GDI region, and draw and measure text with TextRenderer. DrawText gets its
 * flags from PrepareFlags, which maps a ContentAlignment and an nxWrapKind to TextFormatFlags.
 * Every method rethrows any exception unchanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace WelroNix
{
	public class DrawCommon
	{
		static public int ColorToInt(Color color)
		{
			try
			{
				// Alpha is dropped and blue goes in the high byte, so pure red (255,0,0) packs to
				// 255 and pure blue to 0xFF0000; any colour whose ARGB equals Color.Empty's maps
				// to -1.
				return (color.ToArgb() != Color.Empty.ToArgb()) ? (color.B << 16) | (color.G << 8) | (color.R) : -1;
			}
			catch
			{
				throw;
			}
		}
		
		static public Color IntToColor(int color)
		{
			try
			{
				// This reverses ColorToInt: the low byte is red, the next green and the third
				// blue, so 255 gives opaque red. Any negative value gives Color.Empty, and bits
				// above the third byte are ignored.
				return (color < 0) ? Color.Empty : Color.FromArgb(color & 0xFF, (color >> 8) & 0xFF, (color >> 16) & 0xFF);
			}
			catch
			{
				throw;
			}
		}

		static public void DrawFocusRectangle(Control Control, Rectangle Rectangle)
		{
			try
			{
				// The Graphics comes from CreateGraphics, so this draws straight onto the
				// control's surface and needs no paint event.
				ControlPaint.DrawFocusRectangle(Control.CreateGraphics(), Rectangle);
			}
			catch
			{
				throw;
			}
		}

		static public Rectangle GetViewableRect(Control control)
		{
			try
			{
				// The origin is 0,0, so the rectangle is in client coordinates, the ones a paint
				// handler draws in.
				return new Rectangle(0, 0, control.ClientRectangle.Width, control.ClientRectangle.Height);
			}
			catch
			{
				throw;
			}
		}

		static public int RandomNumber(int min, int max)
		{
			try
			{
				// The upper bound is exclusive, so the result lies in [min, max).
				return new Random().Next(min, max);
			}
			catch
			{
				throw;
			}
		}

		static public Point CenterPoint(Rectangle Rectangle)
		{
			try
			{
				// The centre is moved one pixel up and left and clamped at 0. For example,
				// (10,10,9,9) gives 10+4-1 = 13 on each axis, and (0,0,1,1) gives -1, which
				// becomes 0.
				int X = Rectangle.X + (Rectangle.Width / 2) - 1;
				int Y = Rectangle.Y + (Rectangle.Height / 2) - 1;
				if (X < 0) X = 0;
				if (Y < 0) Y = 0;
				return new Point(X, Y);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// The result is an offset from the rectangle's top, not an absolute Y. Rectangle.Y is
		/// never read. For example, Center with Height 20 and height 9 gives (20-9)/2 = 5.
		/// </summary>
		static public int PosInRect(int height, Rectangle Rectangle, VerticalAlignment Alignment)
		{
			try
			{
				switch (Alignment)
				{
					case VerticalAlignment.Top:
						return (nxCellPadding.DefaultPadding.Top);
					case VerticalAlignment.Center:
						return (Rectangle.Height - height) / 2;
					case VerticalAlignment.Below:
						return (Rectangle.Height - height - nxCellPadding.DefaultPadding.Bottom);
					default:
						return 0;
				}
			}
			catch
			{
				throw;
			}
		}

		static public Point PosInRect(int width, int height, nxCellPadding padding, Rectangle Rectangle, ContentAlignment Alignment)
		{
			try
			{
				int X, Y;
				switch(Alignment)
				{
					case ContentAlignment.BottomCenter:
					{
						// Integer halving, so a 100-wide rectangle and a 30-wide box give X = 35.
						X = (Rectangle.Width - width) / 2;
						Y = Rectangle.Height - height - padding.Bottom;
						break;
					}
					case ContentAlignment.BottomLeft:
					{
						X = padding.Left;
						Y = Rectangle.Height - height - padding.Bottom;
						break;
					}
					case ContentAlignment.BottomRight:
					{
						X = (Rectangle.Width - width - padding.Right);
						Y = Rectangle.Height - height - padding.Bottom;
            break;
					}
        case ContentAlignment.MiddleCenter:
        {
          X = (Rectangle.Width - width) / 2;
          Y = (Rectangle.Height - height) / 2;
          break;
        }
        case ContentAlignment.MiddleLeft:
        {
          X = padding.Left;
          Y = (Rectangle.Height - height) / 2;
          break;
        }
        case ContentAlignment.MiddleRight:
        {
          X = (Rectangle.Width - width - padding.Right);
          Y = (Rectangle.Height - height) / 2;
          break;
        }
        case ContentAlignment.TopCenter:
        {
          X = (Rectangle.Width - width) / 2;
          Y = padding.Top;
          break;
        }
        case ContentAlignment.TopLeft:
        {
          X = padding.Left;
          Y = padding.Top;
          break;
        }
        case ContentAlignment.TopRight:
        {
          X = (Rectangle.Width - width - padding.Right);
          Y = padding.Top;
          break;
          }
          default:
          {
            X = Rectangle.Left + padding.Left;
            Y = Rectangle.Top + padding.Top;
            break; 
          }
        }
				// The offsets from the switch are relative, and adding the rectangle's origin
				// makes them absolute. For example, (10,20,100,50) with TopLeft, left padding 2
				// and top padding 3 gives (12,23).
				return new Point(Rectangle.X + X, Rectangle.Y + Y);
			}
			catch
			{
				throw;
			}
		}
		
		static public void SetClippingRectangle(Graphics Graphics, Rectangle Rectangle)
		{
			try
			{
				// The region's right and bottom are Left+Width and Top+Height. SelectClipRgn
				// copies the region into the DC, so the handle can be deleted once it is selected.
				IntPtr hRgn = NativeMethods.CreateRectRgn(Rectangle.Left, Rectangle.Top, Rectangle.Left + Rectangle.Width, Rectangle.Top + Rectangle.Height);
				IntPtr hDC = Graphics.GetHdc();
				NativeMethods.SelectClipRgn(hDC, hRgn);
				Graphics.ReleaseHdc(hDC);
				NativeMethods.DeleteObject(hRgn);
			}
			catch
			{
				throw;
			}
		}

		static public UInt32 GetWin32Color(Color color)
		{
			try
			{
				// The packing matches ColorToInt but has no Empty check, so Color.Empty yields 0
				// instead of -1.
				return ColorToUInt(color);
			}
			catch
			{
				throw;
			}
		}

		static private UInt32 ColorToUInt(Color color)
		{
			try
			{
				return (UInt32)((color.B << 16) | (color.G << 8) | (color.R));
			}
			catch
			{
				throw;
			}
		}

		static public TextFormatFlags PrepareFlags(ContentAlignment Alignment, nxWrapKind WrapKind, bool WordWrap)
		{
			TextFormatFlags Result = TextFormatFlags.Default;
			try
			{
				// The first switch picks the horizontal flag and the second the vertical one. Any
				// alignment left over falls to Left and Top, so MiddleRight gives
				// Right|VerticalCenter and TopLeft gives Left|Top.
				switch (Alignment)
				{
					case ContentAlignment.TopRight :
					case ContentAlignment.MiddleRight :
					case ContentAlignment.BottomRight : Result |= TextFormatFlags.Right; break;
					case ContentAlignment.TopCenter :
					case ContentAlignment.MiddleCenter :
					case ContentAlignment.BottomCenter : Result |= TextFormatFlags.HorizontalCenter; break;
					default : Result |= TextFormatFlags.Left; break;
				}
				switch (Alignment)
				{
					case ContentAlignment.MiddleRight :
					case ContentAlignment.MiddleCenter :
					case ContentAlignment.MiddleLeft : Result |= TextFormatFlags.VerticalCenter; break;
					case ContentAlignment.BottomCenter :
					case ContentAlignment.BottomLeft :
					case ContentAlignment.BottomRight : Result |= TextFormatFlags.Bottom; break;
					default : Result |= TextFormatFlags.Top ; break;
				}
				// None adds no wrap flag, so the text stays on one line, and Ellipsis and
				// EndEllipsis both map to EndEllipsis.
				switch (WrapKind)
				{
					case nxWrapKind.WordWrap : Result |= TextFormatFlags.WordBreak; break;
					case nxWrapKind.WordEllipsis : Result |= TextFormatFlags.WordEllipsis; break;
					case nxWrapKind.PathEllipsis : Result |= TextFormatFlags.PathEllipsis; break;
          case nxWrapKind.Ellipsis :
          case nxWrapKind.EndEllipsis : Result |= TextFormatFlags.EndEllipsis; break;
				}
				return Result;
			}
			catch
			{
				throw;
			}
		}
		
		static public void DrawText(Graphics Graphics, Rectangle Rectangle, String Text, Font Font, Color TextColor, ContentAlignment Alignment, nxWrapKind WrapKind, bool WordWrap)
		{
			try
			{
				// Every listed kind makes the same call, and a value that matches no case draws
				// nothing.
				switch (WrapKind)
				{
					case nxWrapKind.None :
					{
						TextRenderer.DrawText(Graphics, Text, Font, Rectangle, TextColor, PrepareFlags(Alignment, WrapKind, WordWrap));
						break;
					}
					case nxWrapKind.WordWrap :
					{
						TextRenderer.DrawText(Graphics, Text, Font, Rectangle, TextColor, PrepareFlags(Alignment, WrapKind, WordWrap));
						break;
					}
					case nxWrapKind.PathEllipsis :
					{
						TextRenderer.DrawText(Graphics, Text, Font, Rectangle, TextColor, PrepareFlags(Alignment, WrapKind, WordWrap));
						break;
					}
					case nxWrapKind.Ellipsis :
					case nxWrapKind.EndEllipsis :
					{
						TextRenderer.DrawText(Graphics, Text, Font, Rectangle, TextColor, PrepareFlags(Alignment, WrapKind, WordWrap));
						break;
					}
					case nxWrapKind.WordEllipsis :
					{
						TextRenderer.DrawText(Graphics, Text, Font, Rectangle, TextColor, PrepareFlags(Alignment, WrapKind, WordWrap));
						break;
					}
				}
			}
			catch
			{
				throw;
			}
		}

		static public Size GetTextSize(Graphics Graphics, String text, Font font)
		{
			try
			{
				// The proposed size is zero and no flags are passed, so the text is measured on a
				// single line.
				return TextRenderer.MeasureText(Graphics, text, font, new Size(0, 0));
			}
			catch
			{
				throw;
			}
		}
		
		/// <summary>
		/// RGN_AND shares the value 1 with NULLREGION, so a stored 1 cannot tell the two apart.
		/// </summary>
		public enum RegionValue
		{
			ERROR = 0,
			NULLREGION = 1,
			SIMPLEREGION = 2,
			COMPLEXREGION = 3,
			RGN_AND = 1
		}
	}
}
