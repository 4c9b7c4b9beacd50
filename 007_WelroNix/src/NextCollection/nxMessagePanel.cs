/*
 * Windows Forms controls for showing messages and links. nxPanel is a scrollable panel that fills
 * any parent it is placed in. nxMessageOverlay attaches itself on top of a parent control through
 * Execute, sizes and centers itself from its text, caption and glyph, and follows the parent's
 * SizeChanged to stay centered. nxPaintStyle holds a color, a decoration and a text case
 * transform, and nxPaintStyleConverter lets the property grid expand it. nxLinkLabel keeps one
 * nxPaintStyle each for its hot and focused states and switches state on focus and mouse events.
 * nxMessagePanel paints a bold caption, wrapped text below it, a glyph and an optional bottom
 * separator line.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;

namespace WelroNix.NextCollection
{
    /// <summary>
    /// Panel that stays docked to fill its parent. The constructor sets Dock to Fill,
    /// OnParentChanged sets it again for each new parent, and Anchor and Dock are hidden from the
    /// property grid and from code completion. ResizeRedraw makes every size change repaint the
    /// whole client area.
    /// </summary>
    [ToolboxItem(false), Designer(typeof(nxPanelDesigner))]
    public class nxPanel : ScrollableControl
    {
        public nxPanel() : base()
        {
            // Fill is set before any parent exists, and OnParentChanged applies it again once the
            // panel is added to a parent.
            base.Dock = DockStyle.Fill;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// DefaultValue marks None as the unchanged value for designer serialization, and the two
        /// Browsable and EditorBrowsable settings hide the property from users.
        /// </summary>
        [DefaultValue(typeof(System.Windows.Forms.AnchorStyles), "None")]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override AnchorStyles Anchor
        {
            get { return base.Anchor; }
            set { base.Anchor = value; }
        }

        /// <summary>
        /// Fill is declared as the default to match the constructor, so a Fill value counts as
        /// unchanged for the designer serializer.
        /// </summary>
        [DefaultValue(typeof(System.Windows.Forms.DockStyle), "Fill")]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override System.Windows.Forms.DockStyle Dock
        {
            get { return base.Dock; }
            set { base.Dock = value; }
        }

        /// <summary>
        /// The body is empty and the base is not called, so LocationChanged is never raised for
        /// this panel.
        /// </summary>
        protected override void OnLocationChanged(System.EventArgs e)
        {
        }

        protected override void OnParentChanged(System.EventArgs e)
        {
            base.OnParentChanged(e);

            // Docking follows parenting: Fill whenever the panel has a parent, None as soon as it
            // is detached.
            if (base.Parent != null)
                base.Dock = DockStyle.Fill;
            else
                base.Dock = DockStyle.None;
        }

        /// <summary>
        /// The base lays out the panel's own children again when its size changes.
        /// </summary>
        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Bounds requests, docking layout among them, go to the base, so the panel fills its
        /// parent.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, height, specified);
        }
    }

    [DesignTimeVisible(false), System.Drawing.ToolboxBitmap(typeof(WelroNix.nxTextBox), "Resources.Icons.nxMessageOverlay.bmp")]
    public partial class nxMessageOverlay : System.Windows.Forms.UserControl, System.IDisposable
    {
        /// <summary>
        /// Builds an empty overlay with white text. The other constructors chain to the
        /// five-argument one, which calls this one first, so InitializeComponent runs before any
        /// property is set.
        /// </summary>
        public nxMessageOverlay()
        {
            InitializeComponent();
            this.ForeColor = Color.White;
        }
        /// <summary>
        /// Overloads without a parent only configure the overlay: alpha 128 on the system Control
        /// color, with the caption "Message:" unless one is given. Execute must be called later to
        /// show it.
        /// </summary>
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

        /// <summary>
        /// Overloads that take a parent use a higher alpha of 192 and attach at once through the
        /// full constructor.
        /// </summary>
        public nxMessageOverlay(System.Windows.Forms.Control parent, string text)
            : this(parent, "Message:", text, 192, SystemColors.Control)
        {
        }
        public nxMessageOverlay(System.Windows.Forms.Control parent, string caption, string text)
            : this(parent, caption, text, 192, SystemColors.Control)
        {
        }
        public nxMessageOverlay(System.Windows.Forms.Control parent, string text, byte transparency, Color color)
            : this(parent, "Message:", text, transparency, color)
        {
        }
        /// <summary>
        /// Color and alpha go into fields that InitializeOverlay combines into BackColor. Text and
        /// Caption are set before Execute because Execute sizes the overlay from the text, caption
        /// and glyph already present. A null parent leaves the overlay detached.
        /// </summary>
        public nxMessageOverlay(System.Windows.Forms.Control parent, string caption, string text, byte transparency, Color color) : this()
        {

            fOverlayColor = color;
            fOverlayTransparency = transparency;
            Text = text;
            Caption = caption;
            if (parent != null)
                Execute(parent);
        }

        /// <summary>
        /// An empty caption turns off the caption line in both painting and sizing. A change
        /// repaints but does not resize an attached overlay until the parent's size changes or
        /// Execute runs again.
        /// </summary>
        [DefaultValue("Message:")]
        public string Caption
        {
            get { return fCaption; }
            set
            {
                if (fCaption != value)
                {
                    fCaption = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// When set, the glyph is drawn centered at the bottom, and UpdateOverlayBounds adds its
        /// height plus 8 px to the overlay height.
        /// </summary>
        [Editor(typeof(BitmapEditor), typeof(UITypeEditor)), Category("Glyph")]
        public Bitmap Glyph
        {
            get { return fGlyph; }
            set
            {
                if (fGlyph != value)
                {
                    fGlyph = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Font of the caption line. The getter builds an 8.25 pt regular font in the control's own
        /// family only when the field is null, for example after null was assigned.
        /// </summary>
        public System.Drawing.Font MessageFont
        {
            get
            {
                if (fFont == null)
                    fFont = new Font(this.Font.FontFamily, 8.25f, FontStyle.Regular);
                return fFont;
            }
            set
            {
                if (fFont != value)
                {
                    fFont = value;
                    Invalidate();
                }
            }
        }

        [Browsable(false)]
        public Size PanelSize
        {
            get { return this.Size; }
        }

        /// <summary>
        /// Every assignment repaints, even when the value is unchanged. The main text is drawn with
        /// Font, not MessageFont.
        /// </summary>
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Bindable(true), DefaultValue("[Message]")]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        #region Control Declarations (User)

        private Bitmap fGlyph;
        private string fCaption = string.Empty;
        private System.Drawing.Font fFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
        private System.Windows.Forms.Padding fMargin = System.Windows.Forms.Padding.Empty;

        /// <summary>
        /// The color and its alpha (0 is fully transparent, 255 opaque) are combined into BackColor
        /// by InitializeOverlay.
        /// </summary>
        private Color fOverlayColor = System.Drawing.SystemColors.Control;

        private byte fOverlayTransparency = 128;

        /// <summary>
        /// The control the overlay is attached to. Execute replaces it and keeps the SizeChanged
        /// subscription only on the current one.
        /// </summary>
        private System.Windows.Forms.Control fParent = null;

        private System.ComponentModel.IContainer components = null;

        #endregion // #Region Control Declarations (User)

        #region Control Methods (User)

        /// <summary>
        /// Removes the overlay from the parent's Controls first, so the parent no longer lists it,
        /// and then disposes it through Dispose(true).
        /// </summary>
        public void Dispose()
        {
            if (fParent != null && fParent.Controls.Contains(this))
                fParent.Controls.Remove(this);
            Dispose(true);
        }

        /// <summary>
        /// The explicit IDisposable implementation sends using blocks and interface calls to the
        /// public Dispose, so removal from the parent happens on either path.
        /// </summary>
        void System.IDisposable.Dispose()
        {
            Dispose();
        }

        /// <summary>
        /// Passing null, or the parent the overlay is already attached to, unhooks the current
        /// parent, clears it and throws ArgumentException. A second Execute with the same parent is
        /// therefore an error, not a no-op.
        /// </summary>
        public void Execute(System.Windows.Forms.Control parent)
        {
            if (parent == fParent || parent == null)
            {
                if (fParent != null)
                    fParent.SizeChanged -= new EventHandler(nxMessageOverlay_SizeChanged);
                fParent = null;
                throw new ArgumentException("Invalid parent control");
            }

            // When moving to a new parent, the overlay is removed from the old one, its bounds are
            // zeroed so the old placement is not carried over, and the old parent's SizeChanged is
            // unsubscribed.
            if (fParent != null)
            {
                if (fParent.Controls.Contains(this))
                {
                    fParent.Controls.Remove(this);
                    this.Bounds = Rectangle.Empty;
                }

                fParent.SizeChanged -= new EventHandler(nxMessageOverlay_SizeChanged);
            }

            fParent = parent;
            if (fParent != null)
            {
                fParent.SizeChanged += new EventHandler(nxMessageOverlay_SizeChanged);
                // Bounds are computed before Add so the overlay appears at its final size. Index 0
                // puts it at the top of the parent's z-order, over the other children.
                if (!fParent.Controls.Contains(this))
                {
                    UpdateOverlayBounds(parent);
                    fParent.Controls.Add(this);
                    fParent.Controls.SetChildIndex(this, 0);
                }
            }
        }

        #endregion // #Region Control Methods

        #region Control Overrides (User)

        /// <summary>
        /// Paints the glyph at the bottom, then the message text, then the caption at the top.
        /// Example: a 200x100 overlay with a 16x16 glyph insets rect to (4,4,192,92) and shortens
        /// it by 4+20 to height 68, and the glyph lands at x=(200-16)/2=92, y=100-18=82.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics gfx = e.Graphics;
            TextFormatFlags fmt = TextFormatFlags.WordBreak | TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
            Rectangle rect = this.ClientRectangle;

            int hasGlyph = fGlyph != null ? 1 : 0;

            if (hasGlyph == 1)
            {
                rect.Inflate(-4, -4);
                rect.Height -= 4 + (fGlyph.Height + 4);
                gfx.DrawImage(fGlyph, (this.Width - fGlyph.Width) / 2, this.Height - (2 + fGlyph.Height));
            }

            // With a caption, the main text sits below the caption line.
            Rectangle textRect = rect;
            if (fCaption != string.Empty)
            {
                // Example: with MessageFont.Height 13, the text box starts 17 px lower and loses
                // 17 px of height.
                textRect.Y += 4 + this.MessageFont.Height;
                textRect.Height -= 4 + this.MessageFont.Height;
            }

            // The main text is centered both ways inside textRect with word wrap, using Font and
            // ForeColor.
            TextRenderer.DrawText(gfx, Text, this.Font, textRect, this.ForeColor, fmt);
            // The caption is drawn at the top of a further inset rectangle, shortened by 4 px plus
            // one line of the caption font. It uses MessageFont, while the main text uses Font.
            if (fCaption != string.Empty)
            {
                rect.Inflate(-4, -4);
                rect.Height -= 4 + this.MessageFont.Height;
                // The format drops VerticalCenter and adds Top, so the caption sticks to the upper
                // edge and keeps horizontal centering and word wrap.
                TextRenderer.DrawText(e.Graphics, this.Caption, this.MessageFont, rect, this.ForeColor, (fmt & ~TextFormatFlags.VerticalCenter) | TextFormatFlags.Top);
            }
        }

        /// <summary>
        /// Walks up the parent chain from this control and returns true once it meets
        /// Form.ActiveForm, which means the overlay sits inside the active form. It returns false
        /// when the overlay is detached, when no form is active, or when the form is inactive.
        /// </summary>
        protected bool RunTime()
        {
            System.Windows.Forms.Control ctl = this, ctl1;
            while (ctl != null)
            {
                ctl1 = ctl;
                ctl = ctl.Parent;
                if (ctl1 == System.Windows.Forms.Form.ActiveForm)
                    return true;
            }

            return false;
        }
        /// <summary>
        /// Sizes and centers the overlay inside parent. Example: parent client 400x300, text
        /// measured 150x26, no glyph, caption measured 60x13. Height is 4+26+1=31, plus 8+13 gives
        /// 52. Width is max(154,64)=154. The location is then (floor(246/2), round(248/2)) =
        /// (123,124).
        /// </summary>
        protected void UpdateOverlayBounds(System.Windows.Forms.Control parent)
        {
            Rectangle rect = parent.ClientRectangle;
            int width = 0, height = 0;
            int hasGlyph = fGlyph != null ? 1 : 0;
            int hasCaption = fCaption != string.Empty ? 1 : 0;

            TextFormatFlags fmt = TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak | TextFormatFlags.VerticalCenter;
            // The width is capped at the parent's client width minus 8 and the height is
            // unbounded, so WordBreak wraps the lines and the measured height counts every line.
            System.Drawing.Size s = new System.Drawing.Size(rect.Width - 8, int.MaxValue);
            s = TextRenderer.MeasureText(this.Text, this.Font, s, fmt);
            // The glyph and caption flags each add 1 px to the 4 px base, on top of their own
            // larger additions below.
            height = 4 + s.Height + (1 * hasGlyph) + (1 * hasCaption);
            width = 4 + Math.Max(s.Width, hasGlyph == 1 ? fGlyph.Width : 0);
            if (hasCaption == 1)
            {
                s = new System.Drawing.Size(rect.Width - 8, int.MaxValue);
                // The caption is measured with the fFont field, the same font MessageFont returns
                // while that field is set.
                s = TextRenderer.MeasureText(fCaption, fFont, s, fmt);
                height += 8 + s.Height;
                width = Math.Max(width, s.Width + 4);
            }

            if (hasGlyph == 1)
                height += 8 + fGlyph.Height;

            // The size is clamped to the parent's client size. Then the overlay is centered, with
            // x rounded down and y rounded by Math.Round, which takes .5 to the even neighbour
            // (101/2 gives 50).
            s = new System.Drawing.Size(Math.Min(width, rect.Width), Math.Min(height, rect.Height));
            this.Location = new Point((int)Math.Floor((double)(rect.Width - s.Width) / 2), (int)Math.Round((double)(rect.Height - s.Height) / 2));
            this.Size = s;
        }

        #endregion // #Region Control Overrides

        #region Initialization and Disposal

        private void InitializeOverlay()
        {
            // Color.FromArgb keeps the RGB of fOverlayColor and swaps in fOverlayTransparency as
            // alpha, for example 128 for half transparency.
            Color scolor = Color.FromArgb(fOverlayTransparency, fOverlayColor);
            this.BackColor = scolor;

            // Only when RunTime is true, one shared MouseHandler delegate receives mouse down, up,
            // wheel, move and click, and the overlay leaves the tab order.
            if (RunTime())
            {
                MouseHandler = new MouseEventHandler(OverlayMouseEvent);

                this.MouseDown += MouseHandler;
                this.MouseUp += MouseHandler;
                this.MouseWheel += MouseHandler;
                this.MouseMove += MouseHandler;
                this.MouseClick += MouseHandler;
                this.TabStop = false;
            }
        }

        /// <summary>
        /// Re-centers and resizes the overlay whenever the attached parent resizes. It runs only
        /// while Execute keeps it subscribed.
        /// </summary>
        private void nxMessageOverlay_SizeChanged(object sender, EventArgs e)
        {
            UpdateOverlayBounds(fParent);
        }

        #endregion // #Region Initialization and Disposal

        #region Component Designer Generated Code
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }
        #endregion // #Region Component Designer Generated Code
    }

    /// <summary>
    /// Lets the property grid expand an nxPaintStyle value into its own properties. It reports
    /// support and returns the public properties of nxPaintStyle filtered by the given attributes,
    /// whatever instance is passed.
    /// </summary>
    public class nxPaintStyleConverter : TypeConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(typeof(nxPaintStyle), attributes);
        }
    }

    /// <summary>
    /// Holds a color, a text decoration and a case transform for one visual state. The setters only
    /// store values and raise no change notification, so a control using the style is not told when
    /// it changes.
    /// </summary>
    [TypeConverter(typeof(nxPaintStyleConverter))] 
    public class nxPaintStyle
    {
        /// <summary>
        /// With no initializer, the color starts as Color.Empty.
        /// </summary>
        private Color _Color;
        private nxTextDecoration _TextDecoration = nxTextDecoration.Inherit;
        private nxTextTransform _TextTransform = nxTextTransform.None;

        public Color Color
        {
            get { return _Color; }
            set
            {
                if (_Color != value)
                    _Color = value;
            }
        }

        [DefaultValue(nxTextDecoration.Inherit)]
        public nxTextDecoration TextDecoration
        {
            get { return _TextDecoration; }
            set
            {
                if (_TextDecoration != value)
                    _TextDecoration = value;
            }
        }

        [DefaultValue(nxTextTransform.None)]
        public nxTextTransform TextTransform
        {
            get { return _TextTransform; }
            set
            {
                if (_TextTransform != value)
                    _TextTransform = value;
            }
        }

        /// <summary>
        /// LowerCase and UpperCase use current-culture casing. SentanceCase upper-cases only the
        /// first character and leaves the rest as is, so "hello World" becomes "Hello World". None
        /// and any other value return s unchanged. A null s throws for lower, upper and title case,
        /// while SentanceCase returns it as is.
        /// </summary>
        public string TransformString(string s)
        {
            // return string after applying text transformation
            switch (this.TextTransform)
            {
                case nxTextTransform.LowerCase:
                    return s.ToLower();
                case nxTextTransform.UpperCase:
                    return s.ToUpper();
                case nxTextTransform.SentanceCase:
                    return string.IsNullOrEmpty(s) ? s : char.ToUpper(s[0]) + s.Substring(1);
                case nxTextTransform.TitleCase:
                    // Return a title in title case, ex: "Pet Adoption Tips!"
                    return System.Globalization.CultureInfo.CurrentCulture.
                        TextInfo.ToTitleCase(s);
                default:
                    // No changes
                    return s;
            }
        }
    }

    [ToolboxBitmap(typeof(WelroNix.nxTextBox), "Resources.Icons.nxLinkLabel.bmp")]
    public partial class nxLinkLabel : System.Windows.Forms.UserControl
    {
        private nxPaintStyle _FocusedStyle;
        private nxPaintStyle _HotStyle;
        private Image _Image;
        private nxLinkArea _LinkArea = nxLinkArea.ImageAndText;
        private nxButtonState _State = nxButtonState.Normal;

        /// <summary>
        /// Each instance gets its own focused and hot style objects. Opaque means OnPaint paints
        /// the background itself, OptimizedDoubleBuffer draws through a buffer, and Selectable lets
        /// the label take focus. The default size is 100x20.
        /// </summary>
        public nxLinkLabel()
        {
            this._FocusedStyle = new nxPaintStyle();
            this._HotStyle = new nxPaintStyle();
            this.SetStyle(ControlStyles.Opaque, true);
            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.Height = 20;
            this.Width = 100;
        }

        /// <summary>
        /// Places the image by ImageAlignment, with a 2 px margin on fixed edges and centering by
        /// halving the free space. Example: a 100x20 label with a 16x16 image at MiddleRight gives
        /// (100-18, (20-16)/2) = (82,2). Without an image, or for an unmatched alignment, the point
        /// stays (0,0).
        /// </summary>
        protected Point ContentLocation
        {
            get
            {
                Point pt = new Point(0, 0);
                if (this.Image != null)
                {
                    ContentAlignment contentAlign = this.ImageAlignment;
                    if (contentAlign == ContentAlignment.BottomCenter)
                        pt.Offset(Convert.ToInt32((this.Width - this.Image.Width) / 2), this.Height - (2 + this.Image.Height));
                    else if (contentAlign == ContentAlignment.BottomLeft)
                        pt.Offset(2, this.Height - (2 + this.Image.Height));
                    else if (contentAlign == ContentAlignment.BottomRight)
                        pt.Offset(this.Width - (2 + this.Image.Width), this.Height - (2 + this.Image.Height));
                    else if (contentAlign == ContentAlignment.MiddleCenter)
                        pt.Offset(Convert.ToInt32((this.Width - this.Image.Width) / 2), Convert.ToInt32((this.Height - this.Image.Height) / 2));
                    else if (contentAlign == ContentAlignment.MiddleLeft)
                        pt.Offset(2, Convert.ToInt32((this.Height - this.Image.Height) / 2));
                    else if (contentAlign == ContentAlignment.MiddleRight)
                        pt.Offset(this.Width - (2 + this.Image.Width), Convert.ToInt32((this.Height - this.Image.Height) / 2));
                    else if (contentAlign == ContentAlignment.TopCenter)
                        pt.Offset(Convert.ToInt32((this.Width - this.Image.Width) / 2), 2);
                    else if (contentAlign == ContentAlignment.TopLeft)
                        pt.Offset(2, 2);
                    else if (contentAlign == ContentAlignment.TopRight)
                        pt.Offset(this.Width - (2 + this.Image.Width), 2);
                }

                return pt;
            }
        }

        protected Rectangle ContentRectangle
        {
            // Combines ContentLocation with ContentSize, so the rectangle is image-sized only when
            // LinkArea is ImageOnly.
            get { return new Rectangle(this.ContentLocation, this.ContentSize); }
        }

        protected System.Drawing.Size ContentSize
        {
            // return size of request area
            get
            {
                // Only ImageOnly returns ImageSize. Every other LinkArea, including the default
                // ImageAndText, gets a fixed 2x2 size.
                switch (LinkArea)
                {
                    case nxLinkArea.ImageOnly:
                        return this.ImageSize;
                    default:
                        return new Size(2, 2);
                }
            }
        }

        /// <summary>
        /// The designer serializes it as a nested object expanded through nxPaintStyleConverter.
        /// Assigning a different instance replaces it without a repaint.
        /// </summary>
        [Category("State Styles"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public nxPaintStyle FocusedStyle
        {
            get { return this._FocusedStyle; }
            set
            {
                if (this._FocusedStyle != value)
                    this._FocusedStyle = value;
            }
        }

        [Category("State Styles"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public nxPaintStyle HotStyle
        {
            get { return this._HotStyle; }
            set
            {
                if (this._HotStyle != value)
                    this._HotStyle = value;
            }
        }

        [Category("Appearance")]
        public Image Image
        {
            get { return this._Image; }
            set
            {
                if (this._Image != value)
                {
                    this._Image = value;
                    this.Invalidate();
                }
            }
        }

        [DefaultValue(nxLinkArea.ImageAndText)]
        public nxLinkArea LinkArea
        {
            get { return this._LinkArea; }
            set
            {
                if (this._LinkArea != value)
                {
                    this._LinkArea = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// A change of state calls UpdateStyle, and setting the same state again does nothing.
        /// </summary>
        protected nxButtonState State
        {
            get { return this._State; }
            set
            {
                if (this._State != value)
                {
                    this._State = value;
                    this.UpdateStyle();
                }
            }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Bindable(true)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                if (base.Text != value)
                {
                    base.Text = value;
                    this.Invalidate();
                }
            }
        }

        protected override void OnEnter(System.EventArgs e)
        {
            // Keyboard focus shows the Focused state only while the mouse is not over the control,
            // so Hot takes precedence over Focused.
            if (mouseover == false)
                State = nxButtonState.Focused;
            base.OnEnter(e);
        }

        protected override void OnLeave(System.EventArgs e)
        {
            if (mouseover == false)
                State = nxButtonState.Normal;
            base.OnLeave(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            // Leaving with the mouse always returns to Normal, even if the control still has
            // focus.
            mouseover = false;
            State = nxButtonState.Normal;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            // MouseMove can arrive outside the bounds while a pressed button holds capture. That
            // case drops the state to Normal but leaves mouseover as it was.
            if (ClientRectangle.Contains(e.Location))
            {
                mouseover = true;
                State = nxButtonState.Hot;
            }
            else
            {
                State = nxButtonState.Normal;
            }

            base.OnMouseMove(e);
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // Because Opaque is set, the background is painted here. Then the text is centered and
            // wrapped over the whole client area, and the image is drawn on top, offset 4 px right
            // and 2 px down from the content rectangle.
            this.OnPaintBackground(e);
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, this.ClientRectangle, this.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak);
            if (this.Image != null)
                e.Graphics.DrawImage(Image, this.ContentLocation.X + 4, this.ContentRectangle.Top + 2);
        }
    }

    [ToolboxBitmap(typeof(WelroNix.nxTextBox), "Resources.Icons.nxMessagePanel.bmp")]
    public class nxMessagePanel : System.Windows.Forms.UserControl
    {
        private string _Caption;
        private System.Drawing.Font _CaptionFont;
        private System.Drawing.Bitmap _Glyph;
        private bool _Separator;
        private System.Drawing.Color _SeparatorColor = System.Drawing.Color.Gray;
        private int _VertSpacing = 4;

        /// <summary>
        /// The caption font is a bold copy of Font taken at construction, so later Font changes do
        /// not update it. Opaque and double buffering mean OnPaint paints every pixel itself.
        /// </summary>
        public nxMessagePanel()
        {
            this._CaptionFont = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.SetStyle(System.Windows.Forms.ControlStyles.Opaque, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.Selectable, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
        }

        [Category("Caption")]
        public string Caption
        {
            get { return this._Caption; }
            set
            {
                // string.Equals compares null and empty as distinct values, so switching between
                // them repaints.
                if (!string.Equals(value, this._Caption))
                {
                    this._Caption = value;
                    this.Invalidate();
                }
            }
        }

        [Category("Caption")]
        public System.Drawing.Font CaptionFont
        {
            get { return this._CaptionFont; }
            set
            {
                if (this._CaptionFont != value)
                {
                    this._CaptionFont = value;
                    this.Invalidate();
                }
            }
        }

        [Category("Glyph"), Editor(typeof(BitmapEditor), typeof(UITypeEditor))]
        public System.Drawing.Bitmap Glyph
        {
            get { return this._Glyph; }
            set
            {
                if (this._Glyph != value)
                {
                    this._Glyph = value;
                    this.Invalidate();
                }
            }
        }

        [DefaultValue(false), Category("Separator")]
        public bool Separator
        {
            get { return this._Separator; }
            set
            {
                if (this._Separator != value)
                {
                    this._Separator = value;
                    this.Invalidate();
                }
            }
        }

        [Category("Separator")]
        public System.Drawing.Color SeparatorColor
        {
            get { return this._SeparatorColor; }
            set
            {
                if (this._SeparatorColor != value)
                {
                    this._SeparatorColor = value;
                    // A repaint happens only while the separator is shown, because the color is
                    // otherwise not drawn.
                    if (this._Separator)
                        this.Invalidate();
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), Bindable(true)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                if (!string.Equals(value, base.Text))
                {
                    base.Text = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Pixels added below the caption height before the message text starts.
        /// </summary>
        [DefaultValue(4)]
        public int VertSpacing
        {
            get { return _VertSpacing; }
            set
            {
                if (_VertSpacing != value)
                {
                    _VertSpacing = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// The text area starts 4 px right of the glyph and 5 px down. Example: a 16 px wide glyph
        /// on a 200x60 panel gives Rect (4+16, 5, 200-21, 60) = (20,5,179,60).
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            this.OnPaintBackground(e);
            base.OnPaint(e);
            Graphics gfx = e.Graphics;

            // These flags serve only the caption's measure and draw calls; the message text below
            // uses WordBreak alone.
            TextFormatFlags fmt = TextFormatFlags.Top | TextFormatFlags.WordBreak | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine;

            System.Drawing.Rectangle Rect = new Rectangle(4 + (this.Glyph != null ? this.Glyph.Width : 0), 5, this.Width - (5 + (this.Glyph != null ? this.Glyph.Width : 0)), this.Height);
            if (this.Separator == true)
            {
                // Height - 1 is the last visible pixel row, since a row at Height would fall
                // outside the client area.
                int y = this.Height - 1;
                var separatorColor = this.SeparatorColor;
                Pen pen = new Pen(separatorColor);
                gfx.DrawLine(pen, 0, y, this.Width, y);
            }

            int textTop = Rect.Top;
            if (this.Caption != null && this.Caption != string.Empty)
            {
                System.Drawing.Size captionSize = TextRenderer.MeasureText(gfx, Caption, CaptionFont, Rect.Size, fmt);
                // The caption keeps to its own line at the top, so the text below never overlaps it.
                TextRenderer.DrawText(gfx, this.Caption, this.CaptionFont, new Rectangle(Rect.Left, Rect.Top, Rect.Width, captionSize.Height), this.ForeColor, fmt);
                // Example: caption 13 px tall with VertSpacing 4 gives textTop = 5+13+4 = 22, so
                // on a 60 px panel the text gets 38 px. Math.Max below clamps that height to 0
                // when the caption and spacing fill the panel.
                textTop += captionSize.Height + this.VertSpacing;
            }

            // The message text is drawn below the caption line, separated by VertSpacing.
            TextRenderer.DrawText(gfx, this.Text, this.Font, new Rectangle(Rect.Left, textTop, Rect.Width, Math.Max(0, this.Height - textTop)), this.ForeColor, TextFormatFlags.WordBreak);

            if (this.Glyph != null)
            {
                // The glyph is drawn last at the fixed point (2,2) and its own pixel size, over
                // anything already painted there.
                gfx.DrawImageUnscaled(this.Glyph, 2, 2);
            }
        }
    }
}
