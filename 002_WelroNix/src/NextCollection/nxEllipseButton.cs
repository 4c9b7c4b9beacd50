/*
 * Keeps a small button a fixed gap to the right of a linked control as that control moves, resizes
 * or changes parent. Linkedto moves four event subscriptions from the old control to the new one.
 * Every callback from those, and every move of the button itself, ends in
 * EllipseButton_UpdatePosition. Text and AutoSizeMode are shadowed by private fields, and the
 * preferred size reported is always the current size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Collections;


namespace WelroNix.NextCollection
{
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(Form), "wfc.ico")]
    public class nxEllipseButton : System.Windows.Forms.Button
    {
        #region Fields (6)

        /// <summary>
        /// When true, the button is centered vertically on the linked control; when false, its top
        /// lines up with the control's top.
        /// </summary>
        private bool fAutoMargin = true; 
        /// <summary>
        /// Backs the shadowed AutoSizeMode; reads and writes never reach the base property.
        /// </summary>
        [NonSerialized]
        private AutoSizeMode fAutoSizeMode = AutoSizeMode.GrowAndShrink;
        private Control fControl = null; 
        /// <summary>
        /// Horizontal gap in pixels between the linked control's right edge and the button.
        /// </summary>
        private int fSpacing = 3; 
        [NonSerialized]
        private string fText = "···";

        private System.ComponentModel.IContainer components = null;
        #endregion Fields 

        #region Constructors (1)

        public nxEllipseButton()
        {
            InitializeComponent(); 

            // These values apply only until a linked control is set; then the position update owns
            // Location.
            this.AutoSize = true;
            this.Location = new System.Drawing.Point(3, 0);
            this.Name = "ellipsebutton1";
            this.Size = new System.Drawing.Size(26, 23);
            this.TabIndex = 0;
            // Only here does fText reach the drawn caption; the shadowing Text property later
            // writes fText alone.
            base.Text = fText;            
            // Moves of the button itself are routed to the position update, so a manual move is
            // pulled back beside the linked control.
            this.LocationChanged += new EventHandler(EllipseButton_LocationChanged);
        }

        #endregion Constructors 

        #region Properties (6)

        public bool AutoMargin
        {
            get { return fAutoMargin; }
            set { fAutoMargin = value; }
        }

        [Browsable(false)]
        public new AutoSizeMode AutoSizeMode
        {
            get { return fAutoSizeMode; }
            set { fAutoSizeMode = value; }
        }

        /// <summary>
        /// Each assignment moves the handlers from the old control to the new one.
        /// </summary>
        public Control Linkedto
        {
            get { return fControl; }
            set
            {                
                // Old subscriptions are removed with new delegates, which compare equal by target
                // and method, so the old control stops driving this button.
                if (fControl != null)
                {
                    fControl.ParentChanged -= new EventHandler(EllipseButton_ParentChanged);
                    fControl.LocationChanged -= new EventHandler(Control_LocationChanged);
                    fControl.Move -= new EventHandler(Control_Move);
                    fControl.SizeChanged -= new EventHandler(Control_SizeChanged);
                }
                fControl = value;
                if (fControl != null)
                {
                    // The linked control's ParentChanged goes to EllipseButton_ParentChanged,
                    // which acts on this button's parent, not the linked control's.
                    fControl.ParentChanged += new EventHandler(EllipseButton_ParentChanged);
                    fControl.LocationChanged += new EventHandler(Control_LocationChanged);
                    fControl.Move += new EventHandler(Control_Move);
                    fControl.SizeChanged += new EventHandler(Control_SizeChanged);                                        
                }
            }
        }

        public int Spacing
        {
            get { return fSpacing; }
            set { fSpacing = value; }
        }

        [Browsable(false)]
        public new string Text
        {
            get { return fText; }
            set { fText = value; }
        }

        #endregion Properties 

        #region Event Handling (7)

        private void Control_LocationChanged(object sender, EventArgs e)
        {
            EllipseButton_UpdatePosition(); 
        }

        private void Control_Move(object sender, EventArgs e)
        {
            EllipseButton_UpdatePosition(); 
        }

        /// <summary>
        /// Takes the button out of its parent's Controls when that parent differs from the linked
        /// control's. It reads fControl.Parent, so it needs Linkedto set whenever the button has a
        /// parent.
        /// </summary>
        public void Control_ParentChanged(object sender, EventArgs E)
        {
            if (Parent != null)
            {
                if (Parent != fControl.Parent)
                {
                    System.Reflection.PropertyInfo PI = Parent.GetType().GetProperty("Controls");
                    IList Coll = (IList)PI.GetValue(Parent, null);
                    Coll.Remove(this);
                }
            }

            EllipseButton_ParentChanged(sender, E);                          
        }

        private void Control_SizeChanged(object sender, EventArgs e)
        {
            EllipseButton_UpdatePosition(); 
        }

        private void EllipseButton_LocationChanged(object sender, EventArgs e)
        {
            EllipseButton_UpdatePosition(); 
        }

        /// <summary>
        /// Adds the button to its parent's Controls through reflection only if it is missing, which
        /// prevents a duplicate entry.
        /// </summary>
        private void EllipseButton_ParentChanged(object sender, EventArgs e)
        {
            if (Parent != null)
            {
                System.Reflection.PropertyInfo PI = Parent.GetType().GetProperty("Controls");
                IList Coll = (IList)PI.GetValue(Parent, null);

                if (!Coll.Contains(this))
                {
                    Coll.Add(this);
                }                                    
            }
        }

        /// <summary>
        /// Example: linked control at (10,20), size 100x21, Spacing 3, button 26x23 gives X = 113
        /// and Y = 20 + (21-23)/2 = 19 with AutoMargin, or Y = 20 without.
        /// </summary>
        private void EllipseButton_UpdatePosition()
        {
            if (fControl != null)
            {
                Point A = new Point(fControl.Location.X, fControl.Location.Y);
                A.X += fControl.Size.Width + fSpacing;
                if (fAutoMargin)
                {                    
                    A.Y += (fControl.Size.Height - this.Height) / 2;
                }
                else
                {
                    A.Y = fControl.Location.Y;
                }
                // This raises the button's LocationChanged, which recomputes the same point; an
                // unchanged Location raises nothing further.
                this.Location = A;
            }                       
           
        }

        #endregion Event Handling 

        #region Methods (5)

        // Protected Methods (2) 

        protected override void Dispose(bool disposing)
        {
            if (fControl != null)
            {
                fControl.Move -= new EventHandler(Control_Move);
                fControl.SizeChanged -= new EventHandler(Control_SizeChanged);                                
            }            
            base.Dispose(disposing); 
        }

        /// <summary>
        /// Reports the current client area as the default size, so the default follows whatever
        /// size the button already has.
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                return this.ClientSize;
            }
        }

        // Public Methods (1) 

        public override Size GetPreferredSize(Size proposedSize)
        {
            // Ignores the proposed size and returns the current one, so AutoSize leaves the button
            // at its set size.
            proposedSize.Width = this.Width;
            proposedSize.Height = this.Height;
            return proposedSize;
        }

        // Private Methods (1) 

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // nxEllipseButton
            // 
            this.Cursor = System.Windows.Forms.Cursors.SizeAll;            
            this.ResumeLayout(true);
        }

        #endregion Methods 
    }
}
