/*
 * Draws a caption beside an optional glyph, the message text underneath and, when enabled, a
 * separator line under the caption, all laid out from the single VertSpacing value. Every
 * appearance property invalidates the control on set, so the next OnPaint reflects it. The caption
 * font is a bold copy of the control's Font taken at construction, so later changes to Font do not
 * carry over to it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace WelroNix.NextCollection
{
    [ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxMessagePanel.bmp")]
    public class nxMessagePanel : UserControl
    {
        private string _Caption;
        private Font _CaptionFont;
        private Bitmap _Glyph;
        private bool _Separator;
        private Color _SeparatorColor = Color.Gray;
        private int _VertSpacing = 4;

        public nxMessagePanel()
        {
            _CaptionFont = new Font(Font, FontStyle.Bold);

            // Opaque is off, so the framework paints the background first and OnPaint only draws
            // content.
            SetStyle(ControlStyles.Opaque, false);
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        [Category("Caption")]
        public string Caption
        {
            get { return _Caption; }
            set { _Caption = value; Invalidate(); }
        }

        [Category("Caption")]
        public Font CaptionFont
        {
            get { return _CaptionFont; }
            set { _CaptionFont = value; Invalidate(); }
        }

        [Category("Glyph"), Editor(typeof(System.Drawing.Design.BitmapEditor),
        typeof(System.Drawing.Design.UITypeEditor))]
        public Bitmap Glyph
        {
            get { return _Glyph; }
            set { _Glyph = value; Invalidate(); }
        }

        [Category("Separator")]
        [DefaultValue(false)]
        public bool Separator
        {
            get { return _Separator; }
            set { _Separator = value; Invalidate(); }
        }

        [Category("Separator")]
        public Color SeparatorColor
        {
            get { return _SeparatorColor; }
            set { _SeparatorColor = value; Invalidate(); }
        }

        [EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true)]
        [Bindable(true)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        [DefaultValue(4)]
        public int VertSpacing
        {
            get { return _VertSpacing; }
            set { _VertSpacing = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            SizeF f = e.Graphics.MeasureString(Caption, CaptionFont);
            // The caption box starts one spacing in, moved right by the glyph width plus a
            // spacing, and loses that offset plus two spacings from the width. Example:
            // VertSpacing 4, glyph 16 wide, client 200 wide gives x 24 and width 200-(20+8)=172;
            // height is the measured caption height.
            Rectangle r = new Rectangle(VertSpacing + ((Glyph != null) ? Glyph.Width + VertSpacing : 0), VertSpacing, ClientRectangle.Width - (((Glyph != null) ? Glyph.Width + VertSpacing : 0) + (VertSpacing * 2)), (int)f.Height);
            e.Graphics.DrawString(Caption, CaptionFont, new SolidBrush(ForeColor), r);
            // The message text goes under the caption box and its separator line.
            e.Graphics.DrawString(Text, Font, new SolidBrush(ForeColor), new Rectangle(r.X, r.Bottom + VertSpacing, r.Width, ClientRectangle.Height - (r.Bottom + (VertSpacing * 2))));

            if (Glyph != null)
            {
                Bitmap b = Glyph;
                ImageAttributes a = new ImageAttributes();
                // The glyph's top-left pixel colour becomes the colour key, so every pixel of that
                // colour is drawn transparent.
                a.SetColorKey(b.GetPixel(0,0), b.GetPixel(0,0));
                // The glyph is drawn at its own size at (VertSpacing, VertSpacing), left of the
                // caption box.
                Rectangle rg = new Rectangle(VertSpacing, VertSpacing, Glyph.Width, Glyph.Height);
                e.Graphics.DrawImage(b, rg, 0, 0, Glyph.Width, Glyph.Height, GraphicsUnit.Pixel, a);
            }

            if (Separator)
            {
                // The line lies on the caption box's bottom edge, VertSpacing above where the
                // message text starts.
                e.Graphics.DrawLines(new Pen(SeparatorColor), new Point[] { new Point(r.X, r.Y + r.Height), new Point(r.Width, r.Y + r.Height) });
            }
        }
    }
}
