using System.Drawing;

namespace WelroNix.NextCollection {
  // The text half of nxMessageOverlay.
  public partial class nxMessageOverlay {
    /// <summary>
    /// Draws the caption in bold on the first line of r and the text wrapped below it, both in
    /// ForeColor. An empty caption leaves the whole of r to the text.
    /// </summary>
    protected void DrawText(Graphics g, Rectangle r, Font font, string caption, string text) {
      using (SolidBrush brush = new SolidBrush(this.ForeColor)) {
        if (!string.IsNullOrEmpty(caption)) {
          using (Font captionFont = new Font(font, FontStyle.Bold)) {
            int height = (int)g.MeasureString(caption, captionFont, r.Width).Height;
            g.DrawString(caption, captionFont, brush, new RectangleF(r.Left, r.Top, r.Width, height));
            r = new Rectangle(r.Left, r.Top + height, r.Width, r.Height - height);
          }
        }
        g.DrawString(text, font, brush, r);
      }
    }
  }
}
