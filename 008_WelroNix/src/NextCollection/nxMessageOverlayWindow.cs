namespace WelroNix.NextCollection
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using System.Drawing.Drawing2D;

    [DesignTimeVisibleAttribute(false)]
    public class nxMessageOverlayWindow : Form, IDisposable
    {
        private Bitmap fBackBuffer;
        private string fCaption;
        private Bitmap fGlyph;
        private Control fParent;

        [DllImport("user32.dll", EntryPoint = "SetParent")]
        protected static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        /// <summary>
        /// Used when no MessageFont is set. Setting MessageFont replaces this font and repaints.
        /// </summary>
        private Font fFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
        private Color fOverlayColor = SystemColors.Control;
        /// <summary>
        /// Alpha from 0, fully see-through, to 255, opaque. Not every constructor uses this
        /// default: the text-only constructor passes 192.
        /// </summary>
        private byte fOverlayTransparency = 64;
        private IContainer components = null;

        #region Class Constructors
        /// <summary>
        /// This constructor for this object creates an instance for Overlay with defaults
        /// that can be changed post-construction.
        /// </summary>
        public nxMessageOverlayWindow()
        {
            this.InitializeComponent();

            // Set default color for font based on color of overlay
            this.ForeColor = Color.White;
        }

        /// <summary>
        /// This constructor for this object creates an instance for Overlay with defaults
        /// and the specific text provided.
        /// </summary>
        /// <param name="text">A string for the text to be displayed on the Overlay.</param>
        public nxMessageOverlayWindow(string text) :
            this(null, "Message:", text, (byte)192, SystemColors.Control)
        { }

        /// <summary>
        /// This constructor for this object creates an instance for Overlay with defaults
        /// and the specific test provided.
        /// </summary>
        /// <param name="caption">Caption to be used in bold text above message text.</param>
        /// <param name="text">Text to be used as message.</param>
        public nxMessageOverlayWindow(string caption, string text) :
            this(null, caption, text, (byte)64, SystemColors.Control)
        { }

        /// <summary>
        /// This constructor for this object creates an instance for Overlay with defaults
        /// and the specific text, overlay transparency and overlay color provided.
        /// </summary>
        /// <param name="text">A string for the text to be displayed on the Overlay.</param>
        /// <param name="transparency">Alpha Channel (0 for 100% transparent - 255 for 100% opaque).</param>
        /// <param name="color">Color of the overlay.</param>
        public nxMessageOverlayWindow(string text, byte transparency, Color color) :
            this(null, "Message:", text, transparency, color)
        {
            // The chained constructor has already assigned these three values, so repeating them
            // changes nothing.
            this.fOverlayColor = color;
            this.fOverlayTransparency = transparency;
            this.Text = text;
        }

        /// <summary>
        /// This constructor for this object creates an instance for Overlay with defaults
        /// and the specific caption, text, overlay transparency and overlay color provided.
        /// </summary>
        /// <param name="caption">Caption to be used in bold text above message text.</param>
        /// <param name="text">A string for the text to be displayed on the Overlay.</param>
        /// <param name="transparency">Alpha Channel (0 for 100% transparent - 255 for 100% opaque).</param>
        /// <param name="color">Color of the overlay.</param>
        public nxMessageOverlayWindow(string caption, string text, byte transparency, Color color) :
            this(null, caption, text, transparency, color)
        { }

        /// <summary>
        /// This constructor for this object creates an instance for Overlay with defaults
        /// and the specific Windows.Forms.Parent, and text provided.  The Overlay is activated
        /// immediately with it's parent and text values.
        /// </summary>
        /// <param name="parent">Control object that will be covered by the Overlay.</param>
        /// <param name="text">A string for the text to be displayed on the Overlay.</param>
        public nxMessageOverlayWindow(Control parent, string text) :
            this(parent, text, (byte)64, SystemColors.Control)
        { }

        /// <summary>
        /// This constructor for this object creates an instance for Overlay with defaults
        /// and the specific Windows.Forms.Parent, caption, and text provided.  The Overlay is activated
        /// immediately with it's parent and text values.
        /// </summary>
        /// <param name="parent">Control object that will be covered by the Overlay.</param>
        /// <param name="caption">Caption to be used in bold text above message text.</param>
        /// <param name="text">A string for the text to be displayed on the Overlay.</param>
        public nxMessageOverlayWindow(Control parent, string caption, string text) :
            this(parent, caption, text, (byte)64, SystemColors.Control)
        { }


        /// <summary>
        /// This constructor for this object creates an instance for Overlay with defaults
        /// and the specific Windows.Forms.Parent, text, overlay transparency and overlay color
        /// provided.  Since the Windows.Forms parent is provided then the Overlay is activated
        /// immediately.
        /// </summary>
        /// <param name="parent">Control object that will be covered by the Overlay.</param>
        /// <param name="text">A string for the text to be displayed on the Overlay.</param>
        /// <param name="transparency">Alpha Channel (0 for 100% transparent - 255 for 100% opaque).</param>
        /// <param name="color">Color of the overlay.</param>
        public nxMessageOverlayWindow(Control parent, string text, byte transparency, Color color) :
            this(parent, "Message:", text, transparency, color)
        { }

        /// <summary>
        /// This constructor for this object creates an instance for Overlay with defaults
        /// and the specific Windows.Forms.Parent, text, overlay transparency and overlay color
        /// provided.  Since the Windows.Forms parent is provided then the Overlay is activated
        /// immediately.
        /// </summary>
        /// <param name="parent">Control object that will be covered by the Overlay.</param>
        /// <param name="caption">Caption to be used in bold text above message text.</param>
        /// <param name="text">A string for the text to be displayed on the Overlay.</param>
        /// <param name="transparency">Alpha Channel (0 for 100% transparent - 255 for 100% opaque).</param>
        /// <param name="color">Color of the overlay.</param>
        public nxMessageOverlayWindow(Control parent, string caption, string text, byte transparency, Color color) :
            this()
        {
            // The values are assigned after this() has run InitializeComponent, so they replace
            // the defaults. Text has to be in place before Execute, which may run the attach step
            // straight away.
            this.fOverlayTransparency = transparency;
            this.fOverlayColor = color;
            this.fCaption = caption;
            this.Text = text;
            this.fCaption = caption;

            // Without a parent the overlay is only configured; nothing is attached or shown.
            if (parent != null)
            {
                // only execute override if a non-null parent is provided
                this.Execute(parent);
            }
        }
        #endregion

        #region Class Properties
        /// <summary>
        /// Caption to be used in bold text above message text.
        /// </summary>
        [DefaultValue("Message:")]
        public string Caption
        {
            get
            {
                return this.fCaption;
            }
            set
            {
                this.fCaption = value;
            }
        }

        /// <summary>
        /// Bitmap to display as Glyph/Icon to left of text message.
        /// </summary>
        [Category("Glyph"), Editor(typeof(System.Drawing.Design.BitmapEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Bitmap Glyph
        {
            get
            {
                return this.fGlyph;
            }
            set
            {
                this.fGlyph = value;
            }
        }

        /// <summary>
        /// Substitute Message Overlay Font in lieu of ParentForm.Font
        /// </summary>
        public Font MessageFont
        {
            get
            {
                return this.fFont;
            }
            set
            {
                this.fFont = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Size of the overlay panel.
        /// </summary>
        [Browsable(false)]
        public Size PanelSize
        {
            get
            {
                return this.Size;
            }
        }

        /// <summary>
        /// Text to be displayed on the Overlay.
        /// </summary>
        [DefaultValue("[Message]")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Bindable(true)]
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
        #endregion

        #region Class Methods
        /// <summary>
        /// Attaches the overlay to the given parent control and follows its size.
        /// </summary>
        private void Execute(Control parent)
        {
            int index = 0;

            this.fParent = parent;
            // Focus is requested before the native parent is changed. The handle is created when
            // it is first read below.
            this.Focus();
            this.InitializeOverlay();
            // SetParent embeds the form's window in the parent's native window. The overlay then
            // moves with the parent and is clipped to it instead of floating as a top-level
            // window.
            nxMessageOverlayWindow.SetParent(this.Handle, parent.Handle);
            this.UpdateOverlayBounds(parent);

            // Finds the last position in the parent's Controls that holds an overlay. Position 0
            // counts as not found, so SetChildIndex runs only when that position is greater than
            // zero.
            for (int i = 0; i < parent.Controls.Count; i++)
            {
                if (parent.Controls[i] is nxMessageOverlayWindow)
                {
                    index = i;
                }
            }
            if (index > 0)
            {
                parent.Controls.SetChildIndex(this, index);
            }
            // Removing the handler before adding it keeps exactly one subscription when Execute
            // runs more than once for the same parent.
            parent.SizeChanged -= parent_SizeChanged;
            parent.SizeChanged += parent_SizeChanged;
        }

        /// <summary>
        /// Applies the overlay color and transparency.
        /// </summary>
        private void InitializeOverlay()
        {
            this.BackColor = this.fOverlayColor;
            this.Opacity = this.fOverlayTransparency / 255.0;
        }

        private void nxMessageOverlayWindow_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Keeps the overlay bounds in step with the parent's size.
        /// </summary>
        private void parent_SizeChanged(object sender, EventArgs e)
        {
            if (this.fParent != null)
            {
                // AutoSize is turned off while the bounds are set so the explicit size is not
                // overridden, then turned back on.
                this.AutoSize = false;
                this.UpdateOverlayBounds(this.fParent);
                this.AutoSize = true;
            }
            if (this.fParent != null)
            {
                Control parent = this.fParent;
                this.UpdateOverlayBounds(parent);
                // Resubscribing after removal keeps a single handler attached; it does not add
                // another on each resize.
                parent.SizeChanged -= this.parent_SizeChanged;
                parent.SizeChanged += this.parent_SizeChanged;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        public new void Dispose()
        {
            // Marks the form as aborted and detaches from the parent's SizeChanged, so the parent
            // no longer holds a reference to a disposed overlay.
            base.DialogResult = DialogResult.Abort;
            if (this.fParent != null)
            {
                this.fParent.SizeChanged -= this.parent_SizeChanged;
            }
            base.Dispose();
        }

        /// <summary>
        /// Routes the interface call to the hiding Dispose above. A using block therefore also sets
        /// the result and unhooks the parent.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.Dispose();
        }
        #endregion

        /// <summary>
        /// Paints the overlay.
        /// </summary>
        /// <param name="e">PaintEventArgs</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Suppresses the painting of the background.
        /// </summary>
        /// <param name="pevent">PaintEventArgs</param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        /// <summary>
        /// Sizes and positions the overlay over the parent control.
        /// </summary>
        /// <param name="parent">Control object that will be covered by the Overlay.</param>
        protected void UpdateOverlayBounds(Control parent)
        {
            ContainerControl ctlContainer;

            // Only a ContainerControl parent passes its height and width to the overlay. For any
            // other parent the current size is kept.
            if (parent is ContainerControl)
            {
                ctlContainer = (ContainerControl)parent;
                if (ctlContainer != null)
                {
                    this.Height = ctlContainer.Height;
                    this.Width = ctlContainer.Width;
                    this.Left = 10;
                }
            }

            // Final bounds, in the parent's client area the overlay is set into: the left edge is
            // 10 pixels in from the parent's, the top is left unchanged, and the size is whatever
            // was set above.
            this.Bounds = new Rectangle(new Point(10, this.Top), this.Size);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "nxMessageOverlayWindow";
            this.ShowInTaskbar = false;
            this.Shown += new EventHandler(this.nxMessageOverlayWindow_Shown);
            this.ResumeLayout(false);
        }
    }

    [ToolboxItem(false)]
    public class nxHeaderPanelContent : Panel
    {
        public nxHeaderPanelContent()
        {
        }

        /// <param name="e">PaintEventArgs</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
    }

}
