/*
 * Paints a plain header strip on the inherited header panel: a solid or horizontal gradient fill,
 * an optional divider along its bottom row, an optional image before or after the text, and the
 * header text centred vertically. It matches the flip panel's header drawing but has no toggle
 * button and no collapse behaviour.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;

	namespace WelroNix.NextCollection
{
	#region nxHeaderPanel
	[ToolboxItem(true)]
	public class nxHeaderPanel : nxUserHeaderPanel
	{
		#region On Paint
		protected override void OnPaintHeader(PaintEventArgs e, Rectangle r)
		{
			base.OnPaintHeader(e, r);

			switch (HeaderStyle)
			{
				case nxFlipHeaderStyle.Solid:
					e.Graphics.FillRectangle(new SolidBrush(HeaderBackColor), r);
					break;
				case nxFlipHeaderStyle.Gradient:
					// An empty rectangle cannot back a LinearGradientBrush, so a header with no
					// area gets no gradient.
					if (r.Width > 0 && r.Height > 0)
						e.Graphics.FillRectangle(new LinearGradientBrush(r, HeaderBackColor, ControlPaint.Light(HeaderBackColor), LinearGradientMode.Horizontal), r);
					break;
			}

			if (DividerLine)
				e.Graphics.DrawLine(new Pen(DividerLineColor), r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);

			// An image placed Before shifts the text right by its own width plus one more
			// HeaderIndent.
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

			using (Brush textBrush = new SolidBrush(HeaderForeColor))
			{
				e.Graphics.DrawString(HeaderText, HeaderFont, textBrush, textIndent, HeaderHeight / 2 - HeaderFont.Height / 2);
			}
		}
		#endregion
	}
	#endregion
}
