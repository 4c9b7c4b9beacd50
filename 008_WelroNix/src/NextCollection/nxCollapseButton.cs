/*
 * A small image button collapses and expands another control it is linked to, and keeps itself
 * pinned at that control's top-left corner plus an offset. A click on the inner picture box
 * toggles the state. Collapsing saves the linked control's width and height, then hides it, zeroes
 * its height or zeroes its width, depending on the collapse direction, and disables it. Expanding
 * restores the saved size and enables the control again. While expanded, the button follows the
 * linked control's size and location changes, and each toggle raises a before-and-after event pair
 * around the change.
 */
namespace WelroNix.NextCollection
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;

    [ToolboxBitmap(typeof(System.Windows.Forms.Form), "wfc.ico")]
    [ToolboxItem(true)]
    public class nxCollapseButton : System.Windows.Forms.UserControl
    {
        [Category("Misc")]
        [Description("Occurs just before the linked Control is being Collapsed.")]
        public event EventHandler Collapsing;
        [Category("Misc")]
        [Description("Occurs just after the linked Control is Collapsed.")]
        public event EventHandler Collapsed;
        [Category("Misc")]
        [Description("Occurs just before the linked Control is being Expanded.")]
        public event EventHandler Expanding;
        [Category("Misc")]
        [Description("Occurs just after the linked Control is Expanded.")]
        public event EventHandler Expanded;
        System.Drawing.ContentAlignment fAlignment = System.Drawing.ContentAlignment.TopLeft;
        bool fAuto = true;
        /// <summary>
        /// True between a collapse and the next expand; it picks the branch CollapseButton_Click
        /// runs and whether Linkedto attaches its handlers at once.
        /// </summary>
        bool fCollapsed = false;
        Control fControl = null;
        /// <summary>
        /// fHeight and fWidth hold the linked control's size, written at collapse and read back at
        /// expand; the starting 32s are never read, since expand needs fCollapsed true, which is
        /// set only after collapse overwrites both.
        /// </summary>
        int fHeight = 32;
        /// <summary>
        /// Added to the linked control's Left and Top whenever the button is placed: a control at
        /// (100, 40) with offset (4, 2) puts the button at (104, 42).
        /// </summary>
        Point fOffset = new Point(0, 0);
        int fWidth = 32;
        private readonly Image plus;
        private readonly Image minus;
        /// <summary>
        /// The delegates are kept in fields so the same instances can be removed later; Linkedto
        /// rebuilds both for a new control and sets them to null when the link is cleared.
        /// </summary>
        EventHandler sizeChangedHandler;
        EventHandler expandSizeChangedHandler;
        EventHandler locationChangedHandler;
        EventHandler expandLocationChangedHandler;
        private PictureBox pictureBox1;
        int collapsedHeight;
        CollapseDirections collapseDirection;
        int collapsedWidth;
        private IContainer components = null;
        /// <summary>
        /// Decides what collapsing does to the linked control: Horizontal zeroes its width,
        /// Vertical zeroes its height, and Diagonal hides it.
        /// </summary>
        public enum CollapseDirections
        {
            Horizontal,
            Vertical,
            Diagonal
        }

        public nxCollapseButton()
        {
            this.InitializeComponent();
            string imagename = string.Format("WelroNix.Resources.Bitmaps.minus.bmp");
            string imagename2 = string.Format("WelroNix.Resources.Bitmaps.plus.bmp");
            // Both bitmaps are read from resources embedded in this assembly; a name that does not
            // match exactly yields a null stream, and the Bitmap cannot be built.
            minus = new Bitmap(GetType().Assembly.GetManifestResourceStream(imagename));
            plus = new Bitmap(GetType().Assembly.GetManifestResourceStream(imagename2));
            pictureBox1.Image = minus;
            // Any move of the button calls the stored handlers directly, so it snaps back to the
            // linked control's corner; this applies whenever a control is linked, even while
            // collapsed, because those handler fields stay set.
            this.LocationChanged += new EventHandler(CollapseButton_LocationChanged);

            pictureBox1.Width = minus.Width;
            pictureBox1.Height = minus.Height;
            // Minimum and maximum are both the image size, and that range also clamps the Size
            // assignments made later on expand.
            this.MaximumSize = pictureBox1.Size;
            this.MinimumSize = pictureBox1.Size;
            this.AutoSize = true;
            this.CollapseDirection = CollapseDirections.Vertical;
            this.CollapsedHeight = 32;
            this.CollapsedWidth = 32;
        }

        /// <summary>
        /// Alignment of the PrompLabel.
        /// </summary>
        [Category("Misc")]
        [DefaultValue(typeof(System.Drawing.ContentAlignment), "TopLeft")]
        [Description("Alignment of the PrompLabel.")]
        public ContentAlignment Alignment
        {
            get { return fAlignment; }
            set { fAlignment = value; }
        }

        /// <summary>
        /// If true, perform automatic positioning for (Group)Controls.
        /// </summary>
        [Category("Misc")]
        [DefaultValue(true)]
        [Description("If true, perform automatic positioning for (Group)Controls.")]
        public bool Auto
        {
            get { return fAuto; }
            set { fAuto = value; }
        }

        /// <summary>
        /// Collapsed Height.
        /// </summary>
        [Category("Misc")]
        [DefaultValue(32)]
        [Description("Collapsed Height of Linked Control.")]
        public int CollapsedHeight
        {
            get { return collapsedHeight; }
            set { collapsedHeight = value; }
        }
        /// <summary>
        /// Collapse Direction.
        /// </summary>
        [Category("Misc")]
        [DefaultValue(CollapseDirections.Vertical)]
        [Description("Collapse Direction.")]
        public CollapseDirections CollapseDirection
        {
            get { return collapseDirection; }
            set { collapseDirection = value; }
        }
        /// <summary>
        /// Collapsed Width
        /// </summary>
        [Category("Misc")]
        [DefaultValue(32)]
        [Description("Collapsed Width of Linked Control.")]
        public int CollapsedWidth
        {
            get { return collapsedWidth; }
            set { collapsedWidth = value; }
        }

        /// <summary>
        /// The Control to Follow.
        /// </summary>
        [Category("Misc")]
        [DefaultValue(null)]
        [Description("The Control to Follow.")]
        public Control Linkedto
        {
            get { return fControl; }
            set
            {
                // The old handlers are removed from the previous control before the field is
                // replaced, so relinking leaves no subscription behind on it.
                if (fControl != null)
                {
                    fControl.SizeChanged -= sizeChangedHandler;
                    fControl.LocationChanged -= locationChangedHandler;
                }
                fControl = value;
                sizeChangedHandler = value != null ? new EventHandler(Control_SizeChanged) : null;
                locationChangedHandler = value != null ? new EventHandler(Control_Move) : null;
                // New handlers are attached only while expanded; a control linked during the
                // collapsed state gets them from the next expand instead.
                if (fControl != null && !fCollapsed)
                {
                    fControl.SizeChanged += sizeChangedHandler;
                    fControl.LocationChanged += locationChangedHandler;
                }
            }
        }

        /// <summary>
        /// Offset to Top Left Corner of LinkedTo Control. Used to fine-tune alignment.
        /// </summary>
        [Category("Misc")]
        [Description("Offset to Top Left Corner of LinkedTo Control. Used to fine-tune alignment.")]
        public Point Offset
        {
            get { return fOffset; }
            set { fOffset = value; }
        }

        void CollapseButton_UpdatePosition()
        {
            Control ctl = this.Parent.GetChildAtPoint(new Point(this.Location.X - fOffset.X, this.Location.Y - fOffset.Y));
            if (ctl != null && ctl == this.fControl)
            {
                this.Location = new Point(0, 0);
                this.Location = new Point(this.fControl.Left + fOffset.X,
                    this.fControl.Top + fOffset.Y);
            }
            else
            {
                Point p = this.PointToScreen(this.Location);
                ctl = this.Parent.GetChildAtPoint(new Point(p.X - fOffset.X, p.Y - fOffset.Y));
                if (ctl != null && ctl == this.fControl)
                {
                    this.Location = new Point(0, 0);
                    this.Location = new Point(this.fControl.Left + fOffset.X,
                        this.fControl.Top + fOffset.Y);
                }
            }
        }
        private void Control_LocationChanged(object sender, EventArgs e)
        {
            if (this.fControl.Top - 60 < 0)
            {
                fOffset.Y += 60;
            }
            this.Location = new Point(
                this.fControl.Left + fOffset.X,
                this.fControl.Top + fOffset.Y);
        }
        /// <summary>
        /// Size and location changes both re-place the button at the linked control's Left and Top
        /// plus fOffset, so it stays on the corner when the control moves or is resized.
        /// </summary>
        private void Control_Move(object sender, EventArgs e)
        {
            this.Location = new Point(
                this.fControl.Left + fOffset.X,
                this.fControl.Top + fOffset.Y);

        }
        private void Control_SizeChanged(object sender, EventArgs e)
        {
            this.Location = new Point(
                this.fControl.Left + fOffset.X,
                this.fControl.Top + fOffset.Y);

        }
        private void CollapseButton_Click(object sender, EventArgs e)
        {
            // Clicks do nothing until a control is linked.
            if (fControl == null)
                return;
            if (fCollapsed)
            {
                this.OnExpanding(new EventArgs());
                fControl.SizeChanged += expandSizeChangedHandler;
                fControl.LocationChanged += expandLocationChangedHandler;
                // The button stays hidden while it and the linked control are resized, then is
                // shown again once both sizes are settled.
                this.Visible = false;
                switch (this.collapseDirection)
                {
                    // The button's new size is requested before the linked control is restored.
                    // For Vertical with a control 200 wide and CollapsedHeight 32, the request is
                    // 200x32, and MaximumSize clamps it to the image size.
                    case CollapseDirections.Diagonal:
                        this.AutoSize = false;
                        this.Size = new Size(collapsedWidth, collapsedHeight);
                        fControl.Size = new Size(fWidth, fHeight);
                        break;
                    case CollapseDirections.Horizontal:
                        this.AutoSize = false;
                        this.Size = new Size(collapsedWidth, fControl.Height);
                        fControl.Width = fWidth;
                        break;
                    case CollapseDirections.Vertical:
                        this.AutoSize = false;
                        this.Size = new Size(fControl.Width, collapsedHeight);
                        fControl.Height = fHeight;
                        break;
                }
                this.Visible = true;
                pictureBox1.Image = minus;
                fControl.Visible = true;
                fControl.Enabled = true;
                // The button is pinned first and the follow handlers are attached afterward, so
                // the restore itself does not go through them.
                this.Location = new Point(
                   this.fControl.Left + fOffset.X,
                   this.fControl.Top + fOffset.Y);
                fControl.SizeChanged += sizeChangedHandler;
                fControl.LocationChanged += locationChangedHandler;
                // The flag flips only after all restoring is done, so Expanded handlers see the
                // control fully expanded.
                fCollapsed = false;
                this.OnExpanded(new EventArgs());
            }
            else
            {
                this.OnCollapsing(new EventArgs());
                // The size handler is removed before the control is shrunk, so zeroing its height
                // or width does not trigger a re-placement.
                fControl.SizeChanged -= sizeChangedHandler;
                fControl.SizeChanged -= expandSizeChangedHandler;
                this.Visible = false;
                pictureBox1.Image = plus;
                // The size is saved before any zeroing: a 200x150 control collapsed vertically
                // becomes 200x0 and expands back to 200x150.
                fHeight = fControl.Height;
                fWidth = fControl.Width;
                switch (this.collapseDirection)
                {
                    case CollapseDirections.Diagonal:
                        this.fControl.Visible = false;
                        break;
                    case CollapseDirections.Vertical:
                        this.fControl.Height = 0;
                        break;
                    case CollapseDirections.Horizontal:
                        this.fControl.Width = 0;
                        break;
                }
                // The button is placed once more by hand here, because the size handler is already
                // detached by this point.
                this.Location = new Point(
                  this.fControl.Left + fOffset.X,
                    this.fControl.Top + fOffset.Y);
                // The linked control stays disabled until expand re-enables it, so a zero-sized or
                // hidden control takes no input.
                fControl.Enabled = false;
                this.Visible = true;
                // The location handler is removed last, so the linked control's later moves no
                // longer carry the button while collapsed.
                fControl.LocationChanged -= locationChangedHandler;
                fControl.LocationChanged -= expandLocationChangedHandler;
                fCollapsed = true;
                this.OnCollapsed(new EventArgs());
            }
        }

        /// <summary>
        /// Runs each stored handler that is set, with the button as sender; each one places the
        /// button at the linked control's corner again.
        /// </summary>
        private void CollapseButton_LocationChanged(object sender, EventArgs e)
        {
            if (this.sizeChangedHandler != null)
                this.sizeChangedHandler(sender, e);
            if (this.locationChangedHandler != null)
                this.locationChangedHandler(sender, e);
            if (this.expandSizeChangedHandler != null)
                this.expandSizeChangedHandler(sender, e);
            if (this.expandLocationChangedHandler != null)
                this.expandLocationChangedHandler(sender, e);

        }

        void CollapseButton_ParentChanged(object sender, EventArgs e)
        {
        }
        void Control_ParentChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Raises the <see cref="Collapsing"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected virtual void OnCollapsing(EventArgs e)
        {
            // With no subscriber nothing is called; derived classes can override these methods to
            // act before or instead of raising the event.
            if (Collapsing != null)
                Collapsing(this, e);
        }
        /// <summary>
        /// Raises the <see cref="Collapsed"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected virtual void OnCollapsed(EventArgs e)
        {
            if (Collapsed != null)
                Collapsed(this, e);
        }
        /// <summary>
        /// Raises the <see cref="Expanding"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected virtual void OnExpanding(EventArgs e)
        {
            if (Expanding != null)
                Expanding(this, e);
        }
        /// <summary>
        /// Raises the <see cref="Expanded"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected virtual void OnExpanded(EventArgs e)
        {
            if (Expanded != null)
                Expanded(this, e);
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is released here, and only on an explicit dispose; the
            // base call then releases the window and its child controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);

        }

        /// <summary>
        /// The picture box is the only child and the only click target; its Click drives every
        /// collapse and expand.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new PictureBox();
            this.SuspendLayout();
            this.pictureBox1.Location = new Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new EventHandler(this.CollapseButton_Click);
            this.Controls.Add(this.pictureBox1);
            this.Name = "nxCollapseButton";
            this.ParentChanged += new EventHandler(this.CollapseButton_ParentChanged);
            this.ResumeLayout(false);
        }
    }
}
