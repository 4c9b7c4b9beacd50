/*
 * An owner-drawn push button. It fills its face with BackColor, lightened while the mouse is over
 * it and not pressed, draws a raised or sunken 3D border, and lays out an optional glyph and text
 * as one block placed by Alignment. The mouse handlers keep two flags, hover and pressed. Every
 * flag change and property setter calls Invalidate, so OnPaint always redraws from the current
 * state. DisplayMode decides whether the glyph, the text or both take part in the layout.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing.Design;

namespace WelroNix
{
    [ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxButton.bmp")]
    public class nxButton : UserControl
    {
        /// <summary>
        /// TextAndImage is the default, so both the glyph and the text are drawn until DisplayMode
        /// is changed.
        /// </summary>
        private DisplayMode FDisplayMode = DisplayMode.TextAndImage;
        private ContentAlignment FAlignment = ContentAlignment.MiddleCenter;
        private Bitmap FGlyph;
        private Boolean FPressed = false;
        private Boolean FHover = false;

        public nxButton()
        {
        }

        public ContentAlignment Alignment
        {
            get { return FAlignment; }
            set
            {
                FAlignment = value;
                Invalidate();
            }
        }
        public DisplayMode DisplayMode
        {
            get { return FDisplayMode; }
            set
            {
                FDisplayMode = value;
                Invalidate();
            }
        }
        /// <summary>
        /// The property grid uses the bitmap editor to pick the image.
        /// </summary>
        [Editor(typeof(BitmapEditor), typeof(UITypeEditor))]
        public Bitmap Glyph
        {
            get { return FGlyph; }
            set
            {
                FGlyph = value;
                Invalidate();
            }
        }
        protected bool Hot
        {
            get { return FHover; }
            set
            {
                FHover = value;
                Invalidate();
            }
        }
        protected bool Pressed
        {
            get { return FPressed; }
            set
            {
                FPressed = value;
                Invalidate();
            }
        }
        /// <summary>
        /// UserControl hides Text from the property grid. Browsable(true) shows it again, and the
        /// setter repaints the control so the new caption appears.
        /// </summary>
        [Browsable(true)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Pressed = true;
            base.OnMouseDown(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            Hot = false;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // This is set on every mouse move. Each setter calls Invalidate, so each move causes a
            // repaint.
            Hot = true;
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // This clears the sunken look wherever the button is released. A press that leaves the
            // control keeps Hot until OnMouseLeave runs.
            Pressed = false;
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Draws the face (lighter while hot, sunken while pressed), then the glyph and the text
        /// as DisplayMode says, side by side, placed by Alignment; then the Paint handlers run.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rect = ClientRectangle;
            using (Brush face = new SolidBrush(FHover && !FPressed ? ControlPaint.Light(BackColor) : BackColor))
                e.Graphics.FillRectangle(face, rect);
            ControlPaint.DrawBorder3D(e.Graphics, rect, FPressed ? Border3DStyle.Sunken : Border3DStyle.Raised);
            Bitmap glyph = FDisplayMode != DisplayMode.TextOnly ? FGlyph : null;
            string text = FDisplayMode != DisplayMode.ImageOnly ? Text : string.Empty;
            Size textSize = string.IsNullOrEmpty(text) ? Size.Empty : TextRenderer.MeasureText(e.Graphics, text, Font);
            Size glyphSize = glyph == null ? Size.Empty : glyph.Size;
            // The 4-pixel gap is added only when both the glyph and the text are present.
            int gap = glyph != null && textSize.Width > 0 ? 4 : 0;
            int height = Math.Max(glyphSize.Height, textSize.Height);
            // The block's width is glyph + gap + text. For example, a 16x16 glyph and 40x15 text
            // give a block 60 wide and 16 high. Each part is then centred vertically inside that
            // height.
            Point at = DrawCommon.PosInRect(glyphSize.Width + gap + textSize.Width, height, new nxCellPadding(4), rect, FAlignment);
            // A pressed face moves its content one pixel down and right.
            if (FPressed)
                at.Offset(1, 1);
            if (glyph != null)
            {
                // When disabled, the glyph is drawn greyed at its native size, and the text is
                // drawn in GrayText below.
                if (Enabled)
                    e.Graphics.DrawImage(glyph, at.X, at.Y + (height - glyphSize.Height) / 2, glyphSize.Width, glyphSize.Height);
                else
                    ControlPaint.DrawImageDisabled(e.Graphics, glyph, at.X, at.Y + (height - glyphSize.Height) / 2, BackColor);
            }
            if (textSize.Width > 0)
                TextRenderer.DrawText(e.Graphics, text, Font, new Point(at.X + glyphSize.Width + gap, at.Y + (height - textSize.Height) / 2),
                    Enabled ? ForeColor : SystemColors.GrayText);
            base.OnPaint(e);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // nxButton
            // 
            this.Name = "nxButton";
            this.ResumeLayout(false);

        }
    }
}
