/*
 * Shows a borderless, topmost form as a translucent box centered over a parent control. It draws a
 * caption turned on its side along the left edge, a centered message and an optional glyph. All
 * drawing goes through an off-screen bitmap, which OnPaintBackground rebuilds whenever it is
 * missing or no longer matches the form size; OnPaint only copies it. Changing Caption, Text,
 * Glyph or MessageFont drops the bitmap and invalidates. Given a parent, the constructors center,
 * reparent and show the window, and the Shown handler then applies the opacity.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Runtime.InteropServices;

namespace WelroNix.NextCollection
{
    /// <summary>
    /// Transparent Overlay Window shown on top of a parent control
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class nxMessageOverlayWindow : Form, IDisposable
    {
        private System.Drawing.Font fFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
        private Color fOverlayColor = SystemColors.Control;
        /// <summary>
        /// Becomes the form's Opacity as value/255 once shown: 0x40 = 64 gives about 0.25.
        /// </summary>
        private byte fOverlayTransparency = 0x40;

       
        /// <summary>
        /// Owned by this form; it is disposed and replaced on a size change, and disposed and
        /// cleared on any content change.
        /// </summary>
        private Bitmap fBackBuffer;
        private string fCaption;     
        private Bitmap fGlyph;
        private Control fParent; 

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The Win32 call that makes this window a child of another window handle.
        /// </summary>
        [DllImport("user32.dll")]
        protected static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        public nxMessageOverlayWindow()
        {
            InitializeComponent();
            // Text is drawn with a black brush, so this setting does not change the message's
            // color.
            ForeColor = Color.White;
        }

        /// <summary>
        /// Unlike the other shortcuts, this one passes 0xC0 = 192, giving an opacity of about 0.75.
        /// </summary>
        public nxMessageOverlayWindow(string text)
            : this(null, "Message:", text, 0xc0, SystemColors.Control)
        {
        }

        public nxMessageOverlayWindow(string caption, string text)
            : this(null, caption, text, 0x40, SystemColors.Control)
        {
        }

        /// <summary>
        /// Constructor with Message Text, Overlay Transparency and Overlay color as parameters
        /// </summary>
        /// <param name="text">Message Text</param>
        /// <param name="transparency">Overlay Transparency</param>
        /// <param name="color">Overlay Color</param>
        public nxMessageOverlayWindow(string text, byte transparency, Color color)
            : this(null, "Message:", text, transparency, color)
        {
            fOverlayColor = color;
            fOverlayTransparency = transparency;
            Text = text;            
        }

        public nxMessageOverlayWindow(string caption, string text, byte transparency, Color color)
            : this(null, caption, text, transparency, color)
        {
        }

        public nxMessageOverlayWindow(Control parent, string text)
            : this(parent, text, 0x40, SystemColors.Control)
        {
        }

        public nxMessageOverlayWindow(Control parent, string caption, string text)
            : this(parent, caption, text, 0x40, SystemColors.Control)
        {
        }

        public nxMessageOverlayWindow(Control parent, string text, byte transparency, Color color)
            : this(parent, "Message:", text, transparency, color)
        {
        }

        /// <summary>
        /// Every other constructor with a parent, and most without one, ends here. The colour and
        /// transparency are stored before Text is set, so they are in place for any later rebuild
        /// of the bitmap.
        /// </summary>
        public nxMessageOverlayWindow(Control parent, string caption, string text, byte transparency, Color color)
            : this()
        {

            fOverlayTransparency = transparency;
            fOverlayColor = color;

            fCaption = caption;
            Text = text;
            fCaption = caption;

            // With a null parent the window is neither positioned nor shown here; the caller has
            // to show it.
            if (parent != null)
            {
                Execute(parent);
            }
        }
              
        [DefaultValue("Message:")]
        public string Caption
        {
            get { return fCaption; }
            set
            {
                if (fCaption != value)
                {
                    fCaption = value;
                    ResetBackBuffer();
                    // Repaints at once through a fresh Graphics; the buffer is rebuilt on the
                    // next background paint.
                    OnPaint(new PaintEventArgs(CreateGraphics(), base.ClientRectangle));
                }
            }
        }

        [Category("Glyph"), Editor(typeof(System.Drawing.Design.BitmapEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Bitmap Glyph
        {
            get { return fGlyph; }
            set
            {
                if (fGlyph != value)
                {
                    fGlyph = value;
                    ResetBackBuffer();
                    OnPaint(new PaintEventArgs(CreateGraphics(), base.ClientRectangle));
                }
            }
        }

        public Font MessageFont
        {
            get { return fFont; }
            set
            {
                if (fFont != value)
                {
                    fFont = value;
                    ResetBackBuffer();
                    OnPaint(new PaintEventArgs(CreateGraphics(), base.ClientRectangle));
                }
            }
        }

        [Browsable(false)]
        public Size PanelSize
        {
            // Reports 0x0 until the first background paint has built the bitmap.
            get { return (fBackBuffer != null) ? fBackBuffer.Size : new Size(0, 0); }
        }
        
        /// <summary>
        /// The form's own Text doubles as the message drawn in the middle of the overlay.
        /// </summary>
        [DefaultValue("[Message]"), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), EditorBrowsable(EditorBrowsableState.Always), Browsable(true)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                if (base.Text != value)
                {
                    base.Text = value;
                    ResetBackBuffer();
                    OnPaint(new PaintEventArgs(CreateGraphics(), base.ClientRectangle));
                }
            }
        }

        #region Methods

        public void Dispose()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Right after a content change the bitmap is null and nothing is drawn; the pending
            // Invalidate redraws it later.
            if (fBackBuffer != null)
            {
                e.Graphics.DrawImage(fBackBuffer, 0, 0, AutoSize ? Size.Width : Width, AutoSize ? Size.Height : Height);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {            
            // Example: a 25x25 bitmap on a form resized to 200x100 fails the size check, so it is
            // disposed and rebuilt at 200x100.
            if ((fBackBuffer == null) || ((fBackBuffer.Width != base.Width) || (fBackBuffer.Height != base.Height)))
            {
                if (fBackBuffer != null)
                {
                    fBackBuffer.Dispose();
                }
                // A 24 bpp bitmap has no alpha channel; the see-through look comes from the form's
                // Opacity, not from the pixels.
                fBackBuffer = new Bitmap(base.Width, base.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);                
                using (Graphics graphics = Graphics.FromImage(fBackBuffer))
                {
                    // BackColor equals the TransparencyKey (both White), but the fill below covers
                    // the whole bitmap. Only pixels that end up pure white, including a white
                    // overlay colour, are keyed out.
                    graphics.Clear(base.BackColor);

                    using (SolidBrush brush = new SolidBrush(fOverlayColor))
                    {
                        Rectangle rect = new Rectangle(0, 0, fBackBuffer.Width, fBackBuffer.Height);
                        graphics.FillRectangle(brush, rect);
                    }
                    // The caption and glyph are drawn only when the message is non-empty; an empty
                    // Text leaves a plain colored box.
                    if (!string.IsNullOrEmpty(Text))
                    {                        
                        int margin = 1;

                        SizeF rtf = graphics.MeasureString(fCaption, fFont);
                        // Example: Height 100 and a caption 40 px wide give a translation of -70;
                        // after the 270° turn the caption runs upward from y=70 to y=30, one pixel
                        // in from the left edge.
                        graphics.RotateTransform(270f);
                        graphics.TranslateTransform(-((Height + rtf.Width) / 2f), margin, MatrixOrder.Prepend);
                        graphics.DrawString(fCaption, fFont, Brushes.Black, 0f, 0f);
                        graphics.ResetTransform();

                        #region [ Measure the message text ]

                        rtf = graphics.MeasureString(Text, fFont);

                        #endregion                        
                       

                        // Example: a 200x100 bitmap with a 60x13 message draws it at (70, 43.5),
                        // centered.
                        graphics.DrawString(Text, fFont, Brushes.Black, (fBackBuffer.Width - rtf.Width) / 2f, (fBackBuffer.Height - rtf.Height) / 2f);

                        if (fGlyph != null)
                        {                            
                            // Drawn last at (1,1) at its own size, so it covers anything beneath
                            // it there.
                            graphics.DrawImage(fGlyph, new Rectangle(margin, margin, fGlyph.Width, fGlyph.Height));
                        }
                    }

                }
            }

            // The bitmap is never null at this point, because the block above builds it when
            // missing.
            pevent.Graphics.DrawImage(fBackBuffer, 0, 0);
        }        

        /// <summary>
        /// Centers the overlay on the parent in the parent's client coordinates. Example: parent
        /// 200x100 with a 25x25 overlay gives (86,37); the -1 moves it one pixel left.
        /// </summary>
        protected void UpdateOverlayBounds(Control parent)
        {
            Point point = Point.Empty;
            point.Y += (parent.Size.Height - Size.Height) / 2;
            point.X += ((parent.Size.Width - Size.Width) / 2) - 1;
            Location = point;
        }

        /// <summary>
        /// Execute Method to Show the Overlay next to a parent control passed as parameter
        /// </summary>
        private void Execute(Control parent)
        {
            // Kept so parent_SizeChanged can center the window again later.
            fParent = parent;
            // Bounds are computed relative to the parent's client area; SetParent keeps these
            // coordinates.
            UpdateOverlayBounds(parent);

            // Reading Handle creates the window if it does not exist yet; the parent must already
            // have a handle of its own.
            SetParent(Handle, parent.Handle);

            #region [ Show the overlay ]
            Show();
            // Paints at once instead of waiting for the message loop.
            OnPaint(new PaintEventArgs(CreateGraphics(), base.ClientRectangle));
            #endregion
        }
        #endregion

        #region Private Methods
        private void InitializeOverlay()
        {
            // Maps the 0-255 byte onto the 0.0-1.0 range that Opacity uses.
            Opacity = fOverlayTransparency / 255.0;
            OnPaint(new PaintEventArgs(CreateGraphics(), base.ClientRectangle));
        }        

        /// <summary>
        /// Disposing and clearing the bitmap makes the next OnPaintBackground rebuild it with the
        /// new content; Invalidate queues that paint.
        /// </summary>
        private void ResetBackBuffer()
        {
            if (fBackBuffer != null)
            {
                fBackBuffer.Dispose();
                fBackBuffer = null;
            }
            Invalidate();
        }
        #endregion
        #region Event Handlers

        /// <summary>
        /// Opacity is applied only once the form has been shown, so changing fOverlayTransparency
        /// later has no effect.
        /// </summary>
        private void nxMessageOverlayWindow_Shown(object sender, EventArgs e)
        {
            InitializeOverlay();
        }
        /// <summary>
        /// Centers the window over the stored parent again; it does nothing before Execute has
        /// stored one.
        /// </summary>
        private void parent_SizeChanged(object sender, EventArgs e)
        {
            if (fParent != null)
            {
                UpdateOverlayBounds(fParent);
            }
        }
        #endregion

        #region Auto-generated Code
        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer container; the back-buffer bitmap is not released here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // nxMessageOverlayWindow
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(25, 25);
            this.ControlBox = false;
            this.DesktopLocation = new System.Drawing.Point(300, 300);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "nxMessageOverlayWindow";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "[Message]";
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.Color.White;
            this.Shown += new System.EventHandler(this.nxMessageOverlayWindow_Shown);
            this.ResumeLayout(false);

        }        
        #endregion
    }
}
