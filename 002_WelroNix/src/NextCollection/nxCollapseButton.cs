/*
 * Keeps a small plus/minus picture button pinned to a linked control. A click shrinks that control
 * to a collapsed width, height or both, and the next click gives back the size it had. Clicks on
 * the inner PictureBox reach CollapseButton_Click, which flips fCollapsed between a before and an
 * after event. Every move or resize of the linked control, and every move of the button itself,
 * ends in CollapseButton_UpdatePosition, which snaps the button to the chosen spot plus Offset
 * while Auto is on. The parent-change handlers reach the parent's Controls collection through
 * reflection and take the button out when its parent differs from the linked control's.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

namespace WelroNix.NextCollection
{
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(Form), "wfc.ico")]
    public class nxCollapseButton : UserControl
    {
        #region Fields (6)
        
        /// <summary>
        /// Each On* method calls its private delegate field directly, so a subclass can override it
        /// to run code around the event or to suppress it; a null field means no subscribers, and
        /// nothing happens.
        /// </summary>
        virtual protected void OnCollapsing(EventArgs e)
        {
            if (collapsingHandler != null) collapsingHandler(this, e);
        }
        virtual protected void OnCollapsed(EventArgs e)
        {
            if (collapsedHandler != null) collapsedHandler(this, e);
        }
        virtual protected void OnExpanding(EventArgs e)
        {
            if (expandingHandler != null) expandingHandler(this, e);
        }
        virtual protected void OnExpanded(EventArgs e)
        {
            if (expandedHandler != null) expandedHandler(this, e);
        }
        
        /// <summary>
        /// The four events use explicit accessors over private delegate fields; a remove while the
        /// field is null is skipped, and removing a handler that was never added leaves the field
        /// as it was.
        /// </summary>
        [Category("Misc"), Description("Occurs just before the linked Control is being Collapsed.")]        
        public event EventHandler Collapsing
        {
            add { this.collapsingHandler += value; }
            remove { if (collapsingHandler != null) this.collapsingHandler -= value; }
        }

        [Category("Misc"), Description("Occurs just after the linked Control is Collapsed.")]
        public event EventHandler Collapsed
        {
            add { collapsedHandler += value; }
            remove { if (collapsedHandler != null) collapsedHandler -= value; }
        }

        [Category("Misc"), Description("Occurs just before the linked Control is being Expanded.")]
        public event EventHandler Expanding
        {
            add { expandingHandler += value; }
            remove { if (expandingHandler != null) expandingHandler -= value; }
        }

        [Category("Misc"), Description("Occurs just after the linked Control is Expanded.")]
        public event EventHandler Expanded
        {
            add { expandedHandler += value; }
            remove { if (expandedHandler != null) expandedHandler -= value; }
        }
        
        /// <summary>
        /// These initial values match the DefaultValue attributes on the properties, so the
        /// designer writes out only values that were changed.
        /// </summary>
        private ContentAlignment fAlignment = ContentAlignment.TopLeft;
        private bool fAuto = true; 
        /// <summary>
        /// True from a collapse click until the next click; selects which branch
        /// CollapseButton_Click runs and which glyph is shown.
        /// </summary>
        private bool fCollapsed = false;
        private Control fControl = null;
        /// <summary>
        /// fHeight and fWidth back CollapsedHeight and CollapsedWidth: the size the linked control
        /// is shrunk to, not the button's own size.
        /// </summary>
        private int fHeight = 32;
        /// <summary>
        /// Added to the computed spot in CollapseButton_UpdatePosition, so (2,-3) moves the button
        /// 2 px right and 3 px up from the aligned position.
        /// </summary>
        private Point fOffset = new Point(0, 0);
        private int fWidth = 32;        
        
        private System.Windows.Forms.PictureBox pictureBox1;

        private System.EventHandler collapsingHandler;
        private System.EventHandler collapsedHandler;
        private System.EventHandler expandingHandler;
        private System.EventHandler expandedHandler;
        /// <summary>
        /// The linked control's size, recorded only when it collapses with a linked control
        /// present; expanding reads these back.
        /// </summary>
        private int fExpandedHeight;
        private CollapseDirections fCollapseDirection;
        private int fExpandedWidth;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Loaded once in the constructor: minus is shown while expanded, plus while collapsed.
        /// </summary>
        private readonly Image plus;
        private readonly Image minus; 
        #endregion Fields 

        #region Constructors (1)

        public nxCollapseButton()
        {
            InitializeComponent(); 

            string minusResource = String.Format("WelroNix.Resources.Bitmaps.minus.bmp");
            string plusResource = String.Format("WelroNix.Resources.Bitmaps.plus.bmp");

            // GetManifestResourceStream gives null for a name that is not embedded, and the Bitmap
            // constructor rejects that with an exception, so both bitmaps must be in the assembly.
            minus = new Bitmap(this.GetType().Assembly.GetManifestResourceStream(minusResource));
            plus = new Bitmap(this.GetType().Assembly.GetManifestResourceStream(plusResource));                        
            
            // The control starts in the expanded state, matching fCollapsed = false.
            pictureBox1.Image = minus;
            // Moves of the button itself are routed to the position update, so while Auto is on, a
            // manual move is snapped back to the linked control.
            this.LocationChanged += new EventHandler(CollapseButton_LocationChanged); 

            pictureBox1.Width = minus.Width;
            pictureBox1.Height = minus.Height;
            // Pinning the maximum and minimum size to the minus glyph's size fixes the control's
            // size to the glyph.
            MaximumSize = pictureBox1.Size;
            MinimumSize = pictureBox1.Size;
            AutoSize = true; 
            // Without this the enum field would default to Horizontal, its first member, and
            // disagree with DefaultValue(Vertical).
            CollapseDirection = CollapseDirections.Vertical;
            CollapsedHeight = 32;
            CollapsedWidth = 32;
        }

        #endregion Constructors 

        #region Properties (7)
        
        /// <summary>
        /// Changing Alignment does not move the button by itself; the new value takes effect at the
        /// next position update. Offset works the same way.
        /// </summary>
        [Category("Misc"), DefaultValue(ContentAlignment.TopLeft), Description("Alignment of the PrompLabel.")]
        public ContentAlignment Alignment
        {
            get { return this.fAlignment; }
            set { this.fAlignment = value; }
        }

        [Category("Misc"), DefaultValue(true), Description("If true, perform automatic positioning for (Group)Controls.")]
        public bool Auto
        {
            get { return this.fAuto; }
            set
            {
                this.fAuto = value;
                // PerformLayout does not move the button; CollapseButton_UpdatePosition reads
                // fAuto and skips all placement while it is false.
                this.PerformLayout();
            }
        }

        [Category("Misc"), DefaultValue(32), Description("Collapsed Height of Linked Control.")]
        public int CollapsedHeight
        {
            get { return this.fHeight; }
            set { this.fHeight = value; }
        }

        [Category("Misc"), DefaultValue(CollapseDirections.Vertical), Description("Collapse Direction.")]
        public CollapseDirections CollapseDirection
        {
            get { return this.fCollapseDirection; }
            set { this.fCollapseDirection = value; }
        }

        [Category("Misc"), DefaultValue(32), Description("Collapsed Width of Linked Control.")]
        public int CollapsedWidth
        {
            get { return this.fWidth; }
            set { this.fWidth = value; }
        }

        [Category("Misc"), DefaultValue(null), Description("The Control to Follow.")]
        public Control Linkedto
        {
            get { return this.fControl; }
            set
            {                
                // LocationChanged, Move and SizeChanged on the new control all reposition the
                // button, and its BindingContextChanged runs Control_ParentChanged.
                this.fControl = value;
                if (this.fControl != null)
                {
                    this.fControl.LocationChanged += new EventHandler(this.Control_LocationChanged);
                    this.fControl.BindingContextChanged += new EventHandler(Control_ParentChanged);                    
                    this.fControl.Move += new EventHandler(Control_Move);
                    this.fControl.SizeChanged += new EventHandler(Control_SizeChanged);
                    
                }
            }
        }

        [Category("Misc"), Description("Offset to Top Left Corner of LinkedTo Control. Used to fine-tune alignment.")]
        public Point Offset
        {
            get { return this.fOffset; }
            set { this.fOffset = value; }
        }

        #endregion Properties 

        #region Event Handling (6)

        private void Control_LocationChanged(object sender, EventArgs e)
        {
            CollapseButton_UpdatePosition(); 
        }
        private void Control_Move(object sender, EventArgs e)
        {
            CollapseButton_UpdatePosition(); 
        }
        private void Control_SizeChanged(object sender, EventArgs e)
        {
            CollapseButton_UpdatePosition(); 
        }

        /// <summary>
        /// Toggles the linked control between its collapsed and recorded sizes. Collapsing handlers
        /// see fCollapsed still false, and Collapsed handlers see it true. Resizing the linked
        /// control also raises its SizeChanged, which repositions the button; the explicit calls
        /// below also cover a null Linkedto.
        /// </summary>
        private void CollapseButton_Click(object sender, EventArgs e)
        {
            if (fCollapsed == false)
            {
                OnCollapsing(EventArgs.Empty); 

                if (Linkedto != null)
                {
                    // The size to give back on expanding.
                    fExpandedWidth = Linkedto.Width;
                    fExpandedHeight = Linkedto.Height;
                    // Example: Vertical with a 200x150 control and CollapsedHeight 32 gives
                    // 200x32; Diagonal with both collapsed values at 32 gives 32x32.
                    switch (fCollapseDirection)
                    {
                        case CollapseDirections.Diagonal:
                            Linkedto.Size = new Size(CollapsedWidth, CollapsedHeight);
                            break;
                        case CollapseDirections.Horizontal:
                            // Horizontal keeps the current height and changes only the width.
                            Linkedto.Size = new Size(CollapsedWidth, Linkedto.Size.Height);
                            break;
                        case CollapseDirections.Vertical:
                            Linkedto.Size = new Size(Linkedto.Size.Width, CollapsedHeight);
                            break; 
                    }                    
                    CollapseButton_UpdatePosition(); 
                }

                pictureBox1.Image = plus;
                CollapseButton_UpdatePosition(); 
                
                // Set only after the resize and the glyph swap, just before Collapsed is raised.
                fCollapsed = true; 

                OnCollapsed(EventArgs.Empty); 
            }
            else
            {
                // Expanding gives the linked control back the size it had before collapsing,
                // swaps the glyph and clears the flag between the two events.
                OnExpanding(EventArgs.Empty);
                if (Linkedto != null)
                {
                    // Continuing the example, Vertical gives 200x32 back as 200x150; only the
                    // dimension that was collapsed is restored.
                    switch (fCollapseDirection)
                    {
                        case CollapseDirections.Diagonal:
                            Linkedto.Size = new Size(fExpandedWidth, fExpandedHeight);
                            break;
                        case CollapseDirections.Horizontal:
                            // The height stays as it is now, which allows for any change made to
                            // it while the control was collapsed.
                            Linkedto.Size = new Size(fExpandedWidth, Linkedto.Size.Height);
                            break;
                        case CollapseDirections.Vertical:
                            Linkedto.Size = new Size(Linkedto.Size.Width, fExpandedHeight);
                            break;
                    }
                }
                pictureBox1.Image = minus;
                fCollapsed = false;
                CollapseButton_UpdatePosition(); 
                OnExpanded(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Setting Location inside the update raises this event again, but the second pass computes
        /// the same point; an unchanged Location raises no further event, so the loop ends.
        /// </summary>
        private void CollapseButton_LocationChanged(object sender, EventArgs e)
        {
            CollapseButton_UpdatePosition();            
        }

        /// <summary>
        /// Adds the button to its new parent's Controls only if it is not already there, which
        /// prevents a duplicate entry.
        /// </summary>
        private void CollapseButton_ParentChanged(object sender, EventArgs e)
        {
            if (this.Parent != null)
            {
                // Every Control has a Controls property, whose collection implements IList, so the
                // cast succeeds for any parent.
                System.Reflection.PropertyInfo PI = this.Parent.GetType().GetProperty("Controls");
                IList Coll = (IList)PI.GetValue(this.Parent, null);                                          
                if (!Coll.Contains(this))
                {
                    Coll.Add(this);
                }                                    
            }
        }

        /// <summary>
        /// Runs on the linked control's BindingContextChanged, and dereferences fControl, so it
        /// relies on Linkedto being set.
        /// </summary>
        private void Control_ParentChanged(object sender, EventArgs e)
        {
            if (this.Parent != null)
            {
                // Removing the button from a parent other than the linked control's clears
                // this.Parent, so the call below then finds no parent and adds nothing.
                if (this.Parent != this.fControl.Parent)
                {
                    System.Reflection.PropertyInfo PI = this.Parent.GetType().GetProperty("Controls");
                    IList Coll = (IList)PI.GetValue(this.Parent, null);
                    Coll.Remove(this);
                }
            }

            this.CollapseButton_ParentChanged(sender, e);
        }        
        #endregion Event Handling 

        #region Methods (5)

        // Private Methods (1) 

        /// <summary>
        /// Places the button at its Alignment on the linked control while Auto is on; with Auto
        /// off it stays where it is put.
        /// </summary>
        private void CollapseButton_UpdatePosition()
        {
            if (this.fControl != null && this.fAuto)
            {
                // The linked control's Location is in its parent's client coordinates and the
                // button's Location is set in its own parent's, so the placement lines up only
                // when both share a parent.
                Point A = new Point(this.fControl.Location.X, this.fControl.Location.Y);
                float newx = 0;
                float newy = 0; 

                // Example: linked control at (10,20), size 200x100, button 16x16. BottomRight
                // gives (10+200-16, 20+100-16) = (194,104) before Offset.
                switch (fAlignment)
                {
                    case System.Drawing.ContentAlignment.BottomCenter:
                        // Integer division truncates before the value becomes float: a width of
                        // 201 with a 16 px button gives 100-8 = 92, so odd sizes lean left or up
                        // by a pixel.
                        newx = A.X + ((this.fControl.Width / 2) - (this.Width / 2));
                        newy = (A.Y + this.fControl.Height - this.Height);
                        break;
                    case System.Drawing.ContentAlignment.BottomLeft:
                        newx = A.X; 
                        newy = (A.Y + this.fControl.Height - this.Height);
                        break;
                    case System.Drawing.ContentAlignment.BottomRight:                    
                        newx = (A.X + this.fControl.Width - this.Width);
                        newy = (A.Y + this.fControl.Height - this.Height);                    
                        break;
                    case System.Drawing.ContentAlignment.MiddleCenter:
                        newx = A.X + ((this.fControl.Width / 2) - (this.Width / 2));
                        newy = A.Y + ((this.fControl.Height / 2) - (this.Height / 2));
                        break;
                    case System.Drawing.ContentAlignment.MiddleLeft:
                        newx = A.X;
                        newy = A.Y + ((this.fControl.Height / 2) - (this.Height / 2));
                        break;
                    case System.Drawing.ContentAlignment.MiddleRight:
                        newx = (A.X + this.fControl.Width - this.Width);
                        newy = A.Y + ((this.fControl.Height / 2) - (this.Height / 2));
                        break;
                    case System.Drawing.ContentAlignment.TopCenter:
                        newx = A.X + ((this.fControl.Width / 2) - (this.Width / 2));
                        newy = A.Y;
                        break;
                    case System.Drawing.ContentAlignment.TopLeft:
                        newx = A.X;
                        newy = A.Y;
                        break;
                    case System.Drawing.ContentAlignment.TopRight:
                        newx = (A.X + this.fControl.Width - this.Width);
                        newy = A.Y;
                        break;
                }

                newx += this.fOffset.X;
                newy += this.fOffset.Y;                
                
                // The floats hold whole numbers here, so the cast loses nothing.
                this.Location = new Point((int)newx, (int)newy);

            }                       
        }

        // Protected Methods (1) 

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing with a new delegate works because delegates compare equal when their
            // target and method match.
            if (fControl != null)
            {
                fControl.Move -= new EventHandler(Control_Move);
                fControl.SizeChanged -= new EventHandler(Control_SizeChanged);                                
            }            
            base.Dispose(disposing); 
        }

        // Private Methods (1) 

        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.CollapseButton_Click);
            // 
            // nxCollapseButton
            // 
            this.AutoSize = true;
            this.Controls.Add(this.pictureBox1);
            this.Name = "nxCollapseButton";
            this.Size = new System.Drawing.Size(32, 32);
            this.ParentChanged += new System.EventHandler(this.CollapseButton_ParentChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Methods 

        /// <summary>
        /// Selects which dimension of the linked control the click changes: Horizontal the width,
        /// Vertical the height, Diagonal both.
        /// </summary>
        public enum CollapseDirections
        {
            Horizontal, Vertical, Diagonal
        }
    }
}
