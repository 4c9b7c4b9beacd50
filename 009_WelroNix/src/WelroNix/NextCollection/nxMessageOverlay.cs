/*
 * Shows a semi-transparent message box, made of an optional glyph, a bold caption and the message
 * text, centred over another control. Every constructor with arguments chains to the five-argument
 * one, which stores colour, transparency, text and caption and calls Execute at once when a parent
 * is given. The shorter overloads use alpha 128 without a parent and 192 with one, and the caption
 * "Message:" when none is passed. Execute sizes the overlay from PanelSize and adds it to the
 * parent; OnPaint draws the same parts, and both Dispose methods detach it and invalidate the area
 * it covered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace WelroNix.NextCollection
{
    [ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxMessageOverlay.bmp")]
    [DesignTimeVisible(false)]  // don't show as component in toolbox
    public partial class nxMessageOverlay : UserControl, IDisposable
    {
        private Bitmap fGlyph;
        private string fCaption = String.Empty;
        private Font fFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
        private Padding fMargin = Padding.Empty;
        private Color fOverlayColor = SystemColors.Control;
        /// <summary>
        /// Alpha from 0 to 255 used in Color.FromArgb for both BackColor and the painted fill; 128
        /// is about half opaque.
        /// </summary>
        private byte fOverlayTransparency = 128;
        private Control fParent = null;
        private System.ComponentModel.IContainer components = null;

        #region .ctors
        /// <summary>
        /// ForeColor is white by default and is the colour of the border pen in OnPaint.
        /// </summary>
        public nxMessageOverlay()
            : base()
        {
            InitializeComponent();
            ForeColor = Color.White;
        }

        public nxMessageOverlay(string text)
            : this(null, "Message:", text, 128, SystemColors.Control)
        {

        }

        public nxMessageOverlay(string caption, string text)
            : this(null, caption, text, 128, SystemColors.Control)
        {

        }

        public nxMessageOverlay(string text, byte transparency, Color color)
            : this(null, "Message:", text, transparency, color)
        {

        }

        public nxMessageOverlay(string caption, string text, byte transparency, Color color)
            : this(null, caption, text, transparency, color)
        {

        }

        public nxMessageOverlay(Control parent, string text)
            : this(parent, "Message:", text, 192, SystemColors.Control)
        {

        }

        public nxMessageOverlay(Control parent, string caption, string text)
            : this(parent, caption, text, 192, SystemColors.Control)
        {
        }

        public nxMessageOverlay(Control parent, string text, byte transparency, Color color)
            : this(parent, "Message:", text, transparency, color)
        {

        }

        public nxMessageOverlay(Control parent, string caption, string text, byte transparency, Color color)
            : this()
        {
            fOverlayColor = color;
            fOverlayTransparency = transparency;
            Text = text;
            Caption = caption;

            // With a null parent the overlay is only configured, and Execute can be called later.
            if (parent != null)
                Execute(parent);
        }
        #endregion

        [DefaultValue("Message:")]
        public string Caption
        {
            get { return fCaption; }
            set { fCaption = value; Refresh();}
        }

        [Category("Glyph"), Editor(typeof(System.Drawing.Design.BitmapEditor),
        typeof(System.Drawing.Design.UITypeEditor))]
        public Bitmap Glyph
        {
            get { return fGlyph; }
            set { fGlyph = value; Refresh(); }
        }

        public Font MessageFont
        {
            get { return fFont; }
            set { fFont = value; Refresh(); }
        }

        /// <summary>
        /// Builds the size from a base of four spacings wide by three tall, adds the glyph width,
        /// then the widest of caption (bold 12-point) and message text and the sum of their heights
        /// with one spacing between. Example: no glyph, caption 100x20, text 80x14 gives
        /// 4*fSpacing+100 wide by 3*fSpacing+20+fSpacing+14 tall. A new Graphics is created on each
        /// read.
        /// </summary>
        [Browsable(false)]
        public Size PanelSize
        {
            get
            {
                Size s = new Size(fSpacing * 4, fSpacing * 3);
                Graphics g = CreateGraphics();
                SizeF f = SizeF.Empty;

                if (Glyph != null)
                    s.Width += Glyph.Size.Width;

                if (Caption != String.Empty || Caption != null)
                {
                    SizeF g1 = g.MeasureString(Caption, new Font("Verdana", 12, FontStyle.Bold));

                    if (g1.Width > f.Width)
                        f.Width = g1.Width;
                    f.Height += g1.Height + fSpacing;
                }

                if (Text != String.Empty || Text != null)
                {
                    SizeF g2 = g.MeasureString(Text, MessageFont);

                    if (g2.Width > f.Width)
                        f.Width = g2.Width;
                    f.Height += g2.Height;
                }

                // ToSize truncates the fractional measured width and height.
                return s + f.ToSize();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue("[Message]")]
        [Browsable(true)]
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Refresh(); }
        }

        /// <summary>
        /// Returns without disposing when already disposed, when RunTime() reports design mode, or
        /// when there is no parent. Bounds is read for the parent invalidation before
        /// Dispose(true), so the area the overlay covered, including child controls, repaints.
        /// </summary>
        public void Dispose()
        {
            if (IsDisposed || RunTime() || Parent == null)
                return;

            if (Container != null)
                Container.Remove(this);

            Parent.Invalidate(Bounds, true);
            Dispose(true);
        }

        /// <summary>
        /// Forms are refused. The overlay is centred in the parent: a 400x300 parent and a 200x100
        /// panel give bounds (100, 100, 200, 100). PanelSize is measured again on each of its four
        /// reads.
        /// </summary>
        public void Execute(Control parent)
        {
            if (parent == null || parent is Form)
                return;

            Parent = parent;
            fParent = parent;

            Bounds = new Rectangle(((parent.Width / 2) - (PanelSize.Width / 2)), ((parent.Height / 2) - (PanelSize.Height / 2)), PanelSize.Width, PanelSize.Height);
            Visible = true;
            DoubleBuffered = true;
            // The back colour carries the same alpha as the painted fill.
            BackColor = Color.FromArgb(fOverlayTransparency, fOverlayColor);
            Parent.Controls.Add(this);
            Parent.Invalidate(this.Bounds, true);
        }

        /// <summary>
        /// The explicit interface method takes the same path as the public Dispose, so a using
        /// block on the overlay behaves the same way.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (IsDisposed || RunTime() || Parent == null)
                return;

            if (Container != null)
                Container.Remove(this);

            Parent.Invalidate(Bounds, true);
            Dispose(true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Shrinking by 2 keeps the one-pixel border inside the client area, since
            // DrawRectangle covers width+1 pixels; a 200x100 client gives a 198x98 frame.
            Rectangle r = ClientRectangle;
            r.Width -= 2;
            r.Height -= 2;

            using (SolidBrush b = new SolidBrush(Color.FromArgb(fOverlayTransparency, fOverlayColor)))
                e.Graphics.FillRectangle(b, r);

            using (Pen p = new Pen(ForeColor))
                e.Graphics.DrawRectangle(p, r);

            // Content area inset by one spacing on each side of the frame.
            Rectangle s = new Rectangle(fSpacing, fSpacing, r.Width - (2 * fSpacing), r.Height - (2 * fSpacing));

            // The glyph sits at the top-left at its own size, and the content start moves right
            // past it plus one spacing.
            if (Glyph != null)
            {
                Rectangle sGlyph = new Rectangle(fSpacing, fSpacing, Glyph.Width, Glyph.Height);
                e.Graphics.DrawImage(Glyph, sGlyph);
                s.X = sGlyph.X + sGlyph.Width + fSpacing;
                s.Width |= Glyph.Width;
            }

            // The caption is drawn in bold blue and the following text starts below its box, which
            // is the measured height plus one spacing.
            if (Caption != String.Empty && Caption != null)
            {
                Font cFont = new Font("Verdana", 12, FontStyle.Bold);
                SizeF sText = e.Graphics.MeasureString(Caption, cFont);
                Rectangle tr = new Rectangle(s.Location, new Size((int)sText.Width + fSpacing, (int)sText.Height + fSpacing));
                e.Graphics.DrawString(Caption, cFont, Brushes.DeepSkyBlue, tr);
                cFont.Dispose();
                s.Y = tr.Y + tr.Height;
            }

            if (true)
            {
                // The message rectangle starts one spacing right of the content edge, and its
                // height is the frame height minus four spacings without a caption or six with
                // one.
                SizeF sText = e.Graphics.MeasureString(Text, MessageFont);
                Rectangle tr = new Rectangle(s.Left + fSpacing, s.Y, (int)sText.Width + fSpacing,
                           (int)(r.Height - (string.IsNullOrEmpty(Caption) ? 4 * fSpacing : 6 * fSpacing)));
                e.Graphics.DrawString(Text, MessageFont, Brushes.Blue, tr);
            }
        }

        /// <summary>
        /// True only when the control is sited and the site reports design mode; an unsited control
        /// gives false.
        /// </summary>
        protected bool RunTime()
        {
            return
                Site != null ? Site.DesignMode : false;
        }

        protected void UpdateOverlayBounds(Control parent) {}

        private void InitializeOverlay()
        {
            IsAccessible = true;
            DoubleBuffered = true;
            BackColor = Color.Transparent;
        }

        private void nxMessageOverlay_SizeChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Disposes the components container created in InitializeComponent before the base control
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
