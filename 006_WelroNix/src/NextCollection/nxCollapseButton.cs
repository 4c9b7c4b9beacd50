/*
 * Provides a small plus/minus glyph button that sits just left of a linked control and collapses
 * or expands that control when clicked. Assigning Linkedto subscribes to the control's Move,
 * SizeChanged and ParentChanged events. It also records the control's height in Tag and its width
 * in fExpandedWidth as the size to restore later. Each of those events re-runs positioning, and
 * ParentChanged also moves the button into the control's new parent. A click raises Collapsing or
 * Expanding, resizes the control according to CollapseDirection, swaps the glyph, raises Collapsed
 * or Expanded and then flips fCollapsed.
 */
#region ================== Namespaces

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;

#endregion

namespace WelroNix.NextCollection
{
    [System.Drawing.ToolboxBitmap(typeof(System.Windows.Forms.Form), "wfc.ico")]
    [System.ComponentModel.ToolboxItem(true)]
    public class nxCollapseButton : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Glyph shown while the linked control is collapsed, so the next click expands it.
        /// </summary>
        System.Drawing.Image plus;

        /// <summary>
        /// Glyph shown while expanded; its pixel size also fixes the button's own minimum and
        /// maximum size.
        /// </summary>
        System.Drawing.Image minus;

        System.Drawing.ContentAlignment fAlignment = System.Drawing.ContentAlignment.TopLeft;

        /// <summary>
        /// When false, CollapseButton_LocationChanged does nothing and the button stays where it
        /// was put; the setter does not reposition at once.
        /// </summary>
        private bool fAuto = true;

        /// <summary>
        /// False means expanded; it selects which branch the next click runs and is flipped after
        /// each resize.
        /// </summary>
        private bool fCollapsed = false;

        /// <summary>
        /// The control being collapsed and followed; null until Linkedto is set.
        /// </summary>
        private System.Windows.Forms.Control fControl = null;

        private int fHeight = 32;

        private System.Drawing.Point fOffset = new Point(0, 0);

        private int fWidth = 32;

        private System.ComponentModel.IContainer components = null;

        #region ================== Code

        /// <summary>
        /// Occurs just before the linked Control is being Collapsed.
        /// </summary>
        [CategoryAttribute("Misc")]
        [DescriptionAttribute("Occurs just before the linked Control is being Collapsed.")]
        public event System.EventHandler Collapsing;

        /// <summary>
        /// Occurs just after the linked Control is Collapsed.
        /// </summary>
        [CategoryAttribute("Misc")]
        [DescriptionAttribute("Occurs just after the linked Control is Collapsed.")]
        public event System.EventHandler Collapsed;

        /// <summary>
        /// Occurs just before the linked Control is being Expanded.
        /// </summary>
        [CategoryAttribute("Misc")]
        [DescriptionAttribute("Occurs just before the linked Control is being Expanded.")]
        public event System.EventHandler Expanding;

        /// <summary>
        /// Occurs just after the linked Control is Expanded.
        /// </summary>
        [CategoryAttribute("Misc")]
        [DescriptionAttribute("Occurs just after the linked Control is Expanded.")]
        public event System.EventHandler Expanded;

        /// <summary>
        /// Fills the button with the current glyph and forwards its clicks, since it covers the
        /// whole user control.
        /// </summary>
        private PictureBox pictureBox1;
        private int fCollapsedWidth;
        private CollapseDirections fCollapseDirection;
        private int fCollapsedHeight;
        /// <summary>
        /// Width restored on expand; captured together with the height in Tag whenever a control is
        /// linked or changes parent.
        /// </summary>
        private int fExpandedWidth;

        public nxCollapseButton()
        {
            // Must run first, because pictureBox1 is created there and used right below.
            InitializeComponent();

            String minusBitmap = string.Format("WelroNix.Resources.Bitmaps.minus.bmp");
            String plusBitmap = string.Format("WelroNix.Resources.Bitmaps.plus.bmp");

            // Both bitmaps are embedded resources; if either name is not found the stream is null
            // and the Bitmap constructor throws.
            minus = new Bitmap(this.GetType().Assembly.GetManifestResourceStream(minusBitmap));
            plus = new Bitmap(this.GetType().Assembly.GetManifestResourceStream(plusBitmap));
            pictureBox1.Image = minus;

            // Every change of the button's own location reruns the alignment, so while Auto is on
            // and a control is linked, any move of the button snaps it back beside the control.
            this.LocationChanged += new System.EventHandler(this.CollapseButton_LocationChanged);

            // Set Size of CollapseButton
            pictureBox1.Width = minus.Width;
            pictureBox1.Height = minus.Height;
            // Minimum and maximum both equal the glyph size, so the button cannot be resized to
            // anything else.
            this.MaximumSize = pictureBox1.Size;
            this.MinimumSize = pictureBox1.Size;
            this.AutoSize = true;

            // Set Default Values
            CollapseDirection = CollapseDirections.Vertical;
            // Setting these through the properties makes the runtime values match the DefaultValue
            // attributes above.
            CollapsedHeight = 32;
            CollapsedWidth = 32;
        }

        [DefaultValue(System.Drawing.ContentAlignment.TopLeft)]
        [Category("Misc")]
        [Description("Alignment of the PrompLabel.")]
        public System.Drawing.ContentAlignment Alignment
        {
            get { return fAlignment; }
            // A new alignment is applied at once when a control is linked.
            set { fAlignment = value; CollapseButton_UpdatePosition(); }
        }

        [Category("Misc")]
        [DefaultValue(true)]
        [Description("If true, perform automatic positioning for (Group)Controls.")]
        public bool Auto
        {
            get { return fAuto; }
            set { fAuto = value; }
        }

        [DefaultValue(32)]
        [Category("Misc")]
        [Description("Collapsed Height of Linked Control.")]
        public int CollapsedHeight
        {
            get { return fCollapsedHeight; }
            set { fCollapsedHeight = value; }
        }

        [DefaultValue(CollapseDirections.Vertical)]
        [Category("Misc")]
        [Description("Collapse Direction.")]
        public CollapseDirections CollapseDirection
        {
            get { return fCollapseDirection; }
            set { fCollapseDirection = value; }
        }

        [DefaultValue(32)]
        [Category("Misc")]
        [Description("Collapsed Width of Linked Control.")]
        public int CollapsedWidth
        {
            get { return fCollapsedWidth; }
            set { fCollapsedWidth = value; }
        }

        [DefaultValue(null)]
        [Category("Misc")]
        [Description("The Control to Follow.")]
        public System.Windows.Forms.Control Linkedto
        {
            get { return fControl; }
            set
            {
                // Handlers come off the previous control first so it no longer drives this button;
                // -= with a new delegate works because delegates for the same method and target
                // compare equal.
                if (fControl != null)
                {
                    fControl.Move -= new System.EventHandler(this.Control_Move);
                    fControl.SizeChanged -= new System.EventHandler(this.Control_SizeChanged);
                    fControl.ParentChanged -= new System.EventHandler(this.Control_ParentChanged);
                }
                fControl = value;
                if (fControl != null)
                {
                    fControl.Move += new System.EventHandler(this.Control_Move);
                    fControl.SizeChanged += new System.EventHandler(this.Control_SizeChanged);
                    fControl.ParentChanged += new System.EventHandler(this.Control_ParentChanged);
                    // The size at link time is what expanding restores, so a control linked while
                    // already small records that small size.
                    this.Tag = fControl.Height;
                    fExpandedWidth = fControl.Width;
                    CollapseButton_UpdatePosition();
                }
            }
        }

        [Category("Misc")]
        [Description("Offset to Top Left Corner of LinkedTo Control. Used to fine-tune alignment.")]
        public System.Drawing.Point Offset
        {
            get { return fOffset; }
            set { fOffset = value; CollapseButton_UpdatePosition(); }
        }

        #endregion
        #region ================== Instance methods

        /// <summary>
        /// Acts only with a linked control; the location handler it calls also checks Auto.
        /// </summary>
        private void CollapseButton_UpdatePosition()
        {
            // Position CollapseButton
            if (fControl != null)
            {
                CollapseButton_LocationChanged(this, new System.EventArgs());
            }
        }

        private void Control_LocationChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Move and SizeChanged of the linked control both reposition the button, so it follows
        /// drags and resizes.
        /// </summary>
        private void Control_Move(object sender, System.EventArgs e)
        {
            CollapseButton_UpdatePosition();
        }

        private void Control_SizeChanged(object sender, System.EventArgs e)
        {
            CollapseButton_UpdatePosition();
        }

        /// <summary>
        /// Assumes Linkedto is set, since fControl is used without a check. Example with Vertical
        /// and CollapsedHeight 32: a 200-pixel-high panel drops to 32 while Tag keeps 200, and the
        /// next click sets it back to 200.
        /// </summary>
        private void CollapseButton_Click(object sender, System.EventArgs e)
        {

            if (fCollapsed == false)
            {
                // Raised before any size change, so handlers still see the expanded size.
                OnCollapsing(new System.EventArgs());
                //===========//

                switch (CollapseDirection)
                {
                    // Setting Height or Width raises the control's SizeChanged, which already
                    // repositions the button.
                    case CollapseDirections.Vertical: fControl.Height = CollapsedHeight; break;
                    case CollapseDirections.Horizontal: fControl.Width = CollapsedWidth; break;
                    case CollapseDirections.Diagonal: fControl.Height = CollapsedHeight; fControl.Width = CollapsedWidth; break;
                }
                pictureBox1.Image = plus;

                //===========//
                OnCollapsed(new System.EventArgs());
            }
            else
            {
                OnExpanding(new System.EventArgs());
                //===========//

                switch (CollapseDirection)
                {
                    // The expanded height comes from Tag and the expanded width from fExpandedWidth,
                    // both saved from the linked control when it is linked or reparented.
                    case CollapseDirections.Vertical: fControl.Height = System.Convert.ToInt32(Tag); break;
                    case CollapseDirections.Horizontal: fControl.Width = fExpandedWidth; break;
                    case CollapseDirections.Diagonal: fControl.Height = System.Convert.ToInt32(Tag); fControl.Width = fExpandedWidth; break;
                }

                pictureBox1.Image = minus;

                //===========//
                OnExpanded(new System.EventArgs());
            }


            // The flag flips last, so the next click runs the other branch.
            fCollapsed = !fCollapsed;
            CollapseButton_UpdatePosition();
        }

        private void CollapseButton_LocationChanged(object sender, System.EventArgs e)
        {
            // Runs both on this button's own LocationChanged and from
            // CollapseButton_UpdatePosition. Setting Left and Top below raises LocationChanged
            // again, but the second pass computes the same point. WinForms raises no event for an
            // unchanged location, so the recursion stops there.
            if (fControl != null && fAuto == true)
            {
                //===========//


                // Set Dimensions of Control
                pictureBox1.Width = minus.Width;
                pictureBox1.Height = minus.Height;

                // Set Maximum Size
                this.MaximumSize = pictureBox1.Size;
                this.MinimumSize = pictureBox1.Size;

                //===========//

                // Align Prompt
                System.Drawing.Point aligned = new System.Drawing.Point(0, 0);
                // Only TopLeft sets a position; for any other alignment, aligned stays (0, 0) and
                // the button goes to its parent's top-left corner.
                switch (fAlignment)
                {
                    case System.Drawing.ContentAlignment.TopLeft:
                        {
                            // The control's Left and Top are relative to its parent's client area,
                            // so the button lines up only when both share a parent, which
                            // Control_ParentChanged arranges.
                            aligned.X = fControl.Left;
                            aligned.Y = fControl.Top;
                            // Example: a control at Left 100, Top 50 and a 16-pixel-wide button
                            // put the button at Left 84, Top 50, touching the control's left edge.
                            aligned.X -= this.Width; // move left
                            break;
                        }
                }

                // Auto-position Control
                this.Left = aligned.X;
                this.Top = aligned.Y;
            }
        }

        private void CollapseButton_ParentChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reparenting re-records the current size as the one to restore, so both share one
        /// coordinate space.
        /// </summary>
        private void Control_ParentChanged(object sender, EventArgs e)
        {
            if (fControl != null)
            {
                // Remember the expanded height
                this.Tag = fControl.Height;
                fExpandedWidth = fControl.Width;
                // This adds the button to the linked control's parent collection, when it has one.
                if (fControl.Parent != null)
                {
                    fControl.Parent.Controls.Add(this);
                }
            }
        }

        /// <summary>
        /// All four On methods do nothing without subscribers and are virtual, so subclasses can
        /// act before or instead of raising the event.
        /// </summary>
        protected virtual void OnCollapsing(System.EventArgs e)
        {
            if (Collapsing != null)
            {
                Collapsing(this, e);
            }
        }

        protected virtual void OnCollapsed(System.EventArgs e)
        {
            if (Collapsed != null)
            {
                Collapsed(this, e);
            }
        }
        protected virtual void OnExpanding(System.EventArgs e)
        {
            if (Expanding != null)
            {
                Expanding(this, e);
            }
        }
        protected virtual void OnExpanded(System.EventArgs e)
        {
            if (Expanded != null)
            {
                Expanded(this, e);
            }
        }

        #endregion

        #region Visual Studio
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code


        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();

            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // Label
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "Label";
            // 
            // CollapseButton
            // 
            this.Name = "CollapseButton";

            this.pictureBox1.BorderStyle = BorderStyle.None;
            this.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox1.Click += new System.EventHandler(this.CollapseButton_Click);
            this.Controls.Add(this.pictureBox1);

            this.Click += new System.EventHandler(this.CollapseButton_Click);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion

        /// <summary>
        /// Horizontal changes only Width, Vertical only Height, and Diagonal both, on collapse and
        /// on expand alike.
        /// </summary>
        public enum CollapseDirections { Horizontal, Vertical, Diagonal }
    }
}
