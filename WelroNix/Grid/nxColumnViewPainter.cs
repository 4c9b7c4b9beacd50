using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// Draws the texts and track bars of the side-edit views. The renderer draws the plain bar;
    /// the theme draws the thumb over it in the system's visual style, when there is one.
    /// </summary>
    public class nxColumnViewPainter
    {
        private readonly bool FTheme;

        public nxColumnViewPainter(bool theme)
        {
            FTheme = theme;
        }

        /// <summary>
        /// Draws text in r, margin pixels in from its sides, centred top to bottom and offset by
        /// top pixels downwards.
        /// </summary>
        public void PaintText(Graphics g, Rectangle r, string text, Font font, Color color, StringAlignment alignment, int margin, int top)
        {
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis
                | (alignment == StringAlignment.Center ? TextFormatFlags.HorizontalCenter : alignment == StringAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left);
            Rectangle box = Rectangle.FromLTRB(r.Left + margin, r.Top + top, r.Right - margin, r.Bottom);
            TextRenderer.DrawText(g, text, font, box, color, flags);
        }

        /// <summary>
        /// The theme's text is the renderer's.
        /// </summary>
        public void PaintText(Control owner, Graphics g, Rectangle r, string text, Font font, Color color, StringAlignment alignment, int margin, int top)
        {
            PaintText(g, r, text, font, color, alignment, margin, top);
        }

        /// <summary>
        /// The track in backColor with its active part, from the start (the right end when
        /// rightAligned) to the thumb, in activeColor, and the thumb as a raised button.
        /// </summary>
        public void PaintTrackBar(Graphics g, Rectangle r, Color backColor, Color activeColor, bool rightAligned, ContentAlignment alignment, Rectangle thumb)
        {
            using (SolidBrush back = new SolidBrush(backColor))
                g.FillRectangle(back, r);
            int middle = thumb.Left + thumb.Width / 2;
            Rectangle active = rightAligned ? Rectangle.FromLTRB(middle, r.Top, r.Right, r.Bottom) : Rectangle.FromLTRB(r.Left, r.Top, middle, r.Bottom);
            using (SolidBrush brush = new SolidBrush(activeColor))
                g.FillRectangle(brush, active);
            ControlPaint.DrawBorder3D(g, r, Border3DStyle.SunkenOuter);
            if (thumb.Width > 0 && thumb.Height > 0)
                ControlPaint.DrawButton(g, thumb, ButtonState.Normal);
        }

        /// <summary>
        /// With visual styles on, the thumb is drawn again in the system's style; otherwise the
        /// renderer's drawing stays as it is.
        /// </summary>
        public void PaintTrackBar(Control owner, Graphics g, Rectangle r, Color backColor, Color activeColor, bool rightAligned, ContentAlignment alignment, Rectangle thumb)
        {
            if (FTheme && TrackBarRenderer.IsSupported && thumb.Width > 0 && thumb.Height > 0)
                TrackBarRenderer.DrawHorizontalThumb(g, thumb, System.Windows.Forms.VisualStyles.TrackBarThumbState.Normal);
        }
    }
}
