using System.Drawing;

namespace WelroNix
{
	/// <summary>
	/// Rectangle and text helpers for painting.
	/// </summary>
	public static class nxCommon
	{
		/// <summary>
		/// The rectangle of the given position and size.
		/// </summary>
		public static Rectangle Combine(int x, int y, int width, int height)
		{
			return new Rectangle(x, y, width, height);
		}

		/// <summary>
		/// The rectangle moved in by left and top and shrunk by right and bottom, so that
		/// Combine(0, 0, 1, 1) gives the outline that DrawRectangle draws inside the rectangle.
		/// </summary>
		public static Rectangle Combine(this Rectangle rect, int left, int top, int right, int bottom)
		{
			return new Rectangle(rect.X + left, rect.Y + top, rect.Width - left - right, rect.Height - top - bottom);
		}

		/// <summary>
		/// Draws text centred on a point.
		/// </summary>
		public static void DrawCentered(Graphics g, string text, Font font, Brush brush, Point center)
		{
			SizeF size = g.MeasureString(text, font);
			g.DrawString(text, font, brush, center.X - size.Width / 2, center.Y - size.Height / 2);
		}
	}
}
