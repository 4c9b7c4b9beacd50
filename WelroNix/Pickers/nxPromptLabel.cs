using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// A label placed before a field. It shows Text, or Prompt in grey while Text is empty, and
    /// keeps Spacing pixels between itself and the control that follows it.
    /// </summary>
    [ToolboxItem(true)]
    public class nxPromptLabel : Label
    {
        private ContentAlignment FAlignment = ContentAlignment.TopLeft;
        private bool FAutoMargin = true;
        private string FPrompt = string.Empty;
        private int FSpacing = 3;
        private Control FFollowed;
        private TextRowCentered FTextRowCentered = TextRowCentered.Never;

        public nxPromptLabel()
        {
            this.UpdateMargin();
        }

        /// <summary>
        /// Alignment of the text in the label.
        /// </summary>
        [Category("WelroNix"), DefaultValue(ContentAlignment.TopLeft)]
        public ContentAlignment Alignment
        {
            get { return this.FAlignment; }
            set
            {
                this.FAlignment = value;
                this.UpdateTextAlign();
            }
        }

        /// <summary>
        /// When set, the right margin is Spacing, so layouts keep that gap to the next control.
        /// </summary>
        [Category("WelroNix"), DefaultValue(true)]
        public bool AutoMargin
        {
            get { return this.FAutoMargin; }
            set
            {
                this.FAutoMargin = value;
                this.UpdateMargin();
                this.UpdatePosition();
            }
        }

        [Category("Layout"), DefaultValue(AutoSizeMode.GrowOnly), Browsable(true)]
        public AutoSizeMode AutoSizeMode
        {
            get { return this.GetAutoSizeMode(); }
            set { this.SetAutoSizeMode(value); }
        }

        /// <summary>
        /// Colour options of the label, as bit flags set in the designer.
        /// </summary>
        [Category("WelroNix"), DefaultValue(0)]
        public int ColorFlags { get; set; }

        /// <summary>
        /// The characters of the field this label belongs to, for look-ups.
        /// </summary>
        [Category("WelroNix"), DefaultValue(null)]
        public string LookUp { get; set; }

        /// <summary>
        /// The prompt label that gets the focus indication after this one.
        /// </summary>
        [Category("WelroNix"), DefaultValue(null)]
        public nxPromptLabel NextNxFocusPromptLabel { get; set; }

        /// <summary>
        /// The text shown in grey while Text is empty.
        /// </summary>
        [Category("WelroNix"), DefaultValue("")]
        public string Prompt
        {
            get { return this.FPrompt; }
            set
            {
                this.FPrompt = value ?? string.Empty;
                this.Invalidate();
            }
        }

        /// <summary>
        /// A read-only label belongs to a field that cannot be edited.
        /// </summary>
        [Category("WelroNix"), DefaultValue(false)]
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Pixels kept between this label and the control that follows it.
        /// </summary>
        [Category("WelroNix"), DefaultValue(3)]
        public int Spacing
        {
            get { return this.FSpacing; }
            set
            {
                this.FSpacing = value;
                this.UpdateMargin();
                this.UpdatePosition();
            }
        }

        [Category("WelroNix"), DefaultValue(TextRowCentered.Never)]
        public TextRowCentered TextRowCentered
        {
            get { return this.FTextRowCentered; }
            set
            {
                this.FTextRowCentered = value;
                this.UpdateTextAlign();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (string.IsNullOrEmpty(this.Text) && this.FPrompt.Length > 0)
            {
                TextRenderer.DrawText(e.Graphics, this.FPrompt, this.Font, this.ClientRectangle, SystemColors.GrayText, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
        }

        /// <summary>
        /// Makes this the label of control (the control's PromptLabel); null lets it go.
        /// </summary>
        internal void Follow(Control control)
        {
            if (this.FFollowed != null)
            {
                this.FFollowed.LocationChanged -= this.Followed_Changed;
                this.FFollowed.SizeChanged -= this.Followed_Changed;
                this.FFollowed.ParentChanged -= this.Followed_Changed;
            }
            this.FFollowed = control;
            if (this.FFollowed != null)
            {
                this.FFollowed.LocationChanged += this.Followed_Changed;
                this.FFollowed.SizeChanged += this.Followed_Changed;
                this.FFollowed.ParentChanged += this.Followed_Changed;
            }
            this.UpdatePosition();
        }

        protected override void OnParentChanged(System.EventArgs e)
        {
            base.OnParentChanged(e);
            this.UpdatePosition();
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            this.UpdatePosition();
        }

        private void Followed_Changed(object sender, System.EventArgs e)
        {
            this.UpdatePosition();
        }

        /// <summary>
        /// With AutoMargin the label ends Spacing pixels before the control it prompts for, on the
        /// control's top line. A label on another parent than the control keeps its place.
        /// </summary>
        private void UpdatePosition()
        {
            if (!this.FAutoMargin || this.FFollowed == null || this.Parent == null || this.FFollowed.Parent != this.Parent)
                return;
            this.Location = new Point(this.FFollowed.Left - this.FSpacing - this.Width, this.FFollowed.Top);
        }

        private void UpdateMargin()
        {
            if (this.FAutoMargin)
                this.Margin = new Padding(this.Margin.Left, this.Margin.Top, this.FSpacing, this.Margin.Bottom);
        }

        private void UpdateTextAlign()
        {
            ContentAlignment a = this.FAlignment;
            if (this.FTextRowCentered == TextRowCentered.Always)
            {
                if (a == ContentAlignment.TopLeft || a == ContentAlignment.BottomLeft) a = ContentAlignment.MiddleLeft;
                else if (a == ContentAlignment.TopCenter || a == ContentAlignment.BottomCenter) a = ContentAlignment.MiddleCenter;
                else if (a == ContentAlignment.TopRight || a == ContentAlignment.BottomRight) a = ContentAlignment.MiddleRight;
            }
            this.TextAlign = a;
        }
    }
}
