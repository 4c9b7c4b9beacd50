using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;

namespace WelroNix
{
    /// <summary>
    /// The enumeration describes the reason of closing NxPickerControl
    /// succeeded. 
    /// </summary>
    internal enum nxClosingReason
    {
	    OK,
	    Unknown,
	    OnLeftClick,
	    OnRightClick,
	    OnDeactivateApplication,
	    OnKeyESC,
	    OnKeyENTER
    }

    [ToolboxItem(false)]
    public partial class nxBasePickerControl : UserControl, InxPickerControl, InxBasePickerproperties
    {
        #region Private Constants

	    private const UInt32 SWP_NOACTIVATE = 0x0010;
	    private const UInt32 SWP_HIDEWINDOW = 0x0080;
	    private const Int32 WM_PAINT = 0x000F;
	    private const Int32 WM_NCPAINT = 0x0085;
	    private const Int32 WM_NCACTIVATE = 0x0086;
        private const Int32 WS_EX_TOOLWINDOW = 0x00000080;
        private const Int32 WS_CLIPCHILDREN = 0x02000000;
        private const Int32 WS_CLIPSIBLINGS = 0x04000000;
        /// <summary>
        /// The unchecked cast is needed because 0x80000000 does not fit in a positive Int32.
        /// </summary>
        private const Int32 WS_POPUP = unchecked((int)0x80000000);

        #endregion

        #region Private Variables

        private EventHandler closingEvent, changedEvent;
	    private DialogResult FDialogResult = DialogResult.None;
	    private Object FValue = null;
	    private nxClosingReason closingReason;
	    private bool FMultiline = false;
	    /// <summary>
	    /// Gates the WM_NCACTIVATE handling in WndProc; while it is false, activation messages do
	    /// not raise Close.
	    /// </summary>
	    private bool bTrigger = false;

	    #endregion

	    #region Protected Variables

	    protected Control[] FExtraControls = null;
	    protected Control FOwningPicker = null;

	    #endregion

        #region Construction
        // The default constructor.
        public nxBasePickerControl()
            : base()
        {
            this.InitializeComponent();
        }//ctor

        // Extranded constructor. Initializes this control and sets the parent to Owner specifed. 
        // The extra controls intended for receiving a value selected, ie. valueto show it.
        public nxBasePickerControl(Control Owner, Control[] ExtraControls)
            : base()
        {
            DoInitBaseControl(Owner, ExtraControls);
        }//ctor
        #endregion

        #region Events
        /// <summary>
        /// The event is generated when the control is closed.
        /// </summary>
        [Category("WelroNix")]
        public event EventHandler Close
        {
            add { this.closingEvent += value; }
            remove { this.closingEvent -= value; }
        }//event Close

        /// <summary>
        /// The event is generated after the value has been changed.
        /// </summary>
        [Category("WelroNix")]
        public event EventHandler ValueChanged
        {
            add { this.changedEvent += value; }
            remove { this.changedEvent -= value; }
        }//event ValueChanged

        #endregion

        #region Properties
        /// <summary>
        /// Indicated the result of the control closing. The default value is None.
        /// </summary>
        [DefaultValue(DialogResult.None)]
        [Category("WelroNix")]
        public DialogResult DialogResult
        {
            get
            {
                return this.FDialogResult;
            }
            internal set
            {
                this.FDialogResult = value;
            }
        }//prop DialogResult

        /// <summary>
        /// Gets whether the control or one of its parents is hosted in a designer.
        /// </summary>
        [Category("WelroNix")]
        public bool IsDesignTime
        {
            get
            {
                Control control = this.Parent;
                while (control != null)
                {
                    // Stops at the first ancestor whose site is in design mode. The control's own
                    // Site is not checked.
                    if (control.Site != null && control.Site.DesignMode)
                        return true;
                    control = control.Parent;
                }
                return false;
            }
        }//prop IsDesignTime

	    /// <summary>
	    /// Gets or sets the multiline flag. 
        /// The default value is False.
	    /// </summary>
        [DefaultValue(false)]	
        [Category("WelroNix")]
	    public bool Multiline
	    {
		    get
		    {
                return this.FMultiline;
            }
		    set
		    {
                this.FMultiline = value;
            }
	    }//prop Multiline

	    /// <summary>
	    /// Gets or sets the value of the control as an Object.
	    /// </summary>
        [Category("WelroNix")]
        public virtual Object Value
	    {
		    get
		    {
                return this.FValue;
            }
		    set
		    {
                this.FValue = value;
            }
	    }//prop Value

        internal nxClosingReason ReasonOfClosing
	    {
		    get
		    {
                return this.closingReason;
            }
		    set
		    {
                this.closingReason = value;
            }
	    }//prop ReasonOfClosing

        internal bool Trigger
        {
            get
            {
                return this.bTrigger;
            }
            set
            {
                this.bTrigger = value;
            }
        }//prop Trigger

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Replaces the base style outright rather than adding to it, so the control is
                // created as a clipped top-level pop-up window.
                cp.Style = WS_CLIPCHILDREN | WS_CLIPSIBLINGS | WS_POPUP;
                // A tool window keeps the pop-up out of the taskbar and the Alt+Tab list.
                cp.ExStyle = WS_EX_TOOLWINDOW;
                return cp;
            }

        }//prop CreateParams

        protected Rectangle ScreenBounds
        {
            get
            {
                if (this.FOwningPicker == null)
                {
                    // With no owner, the primary screen's bounds are used.
                    return Screen.PrimaryScreen.Bounds;
                }
                else
                {
                    return Screen.FromControl(this.FOwningPicker).Bounds;
                }
            }
        }//prop ScreenBounds
        #endregion

        #region Public Methods
        // The method places the control at the given screen location within the working area.
	    public void Popup(Point location)
        {
            // Lets subclasses resize before placement, so the Width and Height used below are
            // already final.
            OnBeforePopup();

            // The work area is taken from the screen that contains the requested location.
            Rectangle rcWorkArea = Screen.FromPoint(location).WorkingArea;
            int nScreenTop = rcWorkArea.Top;
            int nScreenBottom = rcWorkArea.Bottom;
            int nScreenRight = rcWorkArea.Right;
            int nScreenLeft = rcWorkArea.Left;

            int x;
            // try to display to the right
            if (location.X + this.Width <= nScreenRight)
            {
                // display to the right
                x = location.X;
            }
            else
            {
                // display to the left
                x = location.X + 1 - this.Width;
            }
            // Clamps after the left flip. For example, with location.X = 50 and Width = 200 on a
            // screen whose right edge is 100, x would be -149, and it is raised to the
            // working-area left.
            if (x < nScreenLeft)
            {
                x = nScreenLeft;
            }

            int y;
            if (location.Y + this.Height <= nScreenBottom)
            {
                // display below
                y = location.Y;
            }
            else
            {
                //display above
                y = location.Y - this.Height;
            }
            // A pop-up taller than the space above is clamped to the top and can still run past
            // the bottom.
            if (y < nScreenTop)
            {
                y = nScreenTop;
            }

            this.Location = new Point(x, y);

            OnPopup();
        }//method Popup
	    #endregion

	    #region Internal Methods

        // The method initializes the control after creation with extranded constructor.
        internal void DoInitBaseControl(Control Owner, Control[] ExtraControls)
	    {
            this.FOwningPicker = Owner;
            this.FExtraControls = ExtraControls;
	    }//method doInitBaseControl

        #endregion

        #region Protected Methods
        // The method calculate the rectangluar of the client.
        protected void AdjustClientRect(ref RECT rcClient)
	    {
            // Shrinks the rectangle by one pixel on each side, for example (0,0,100,50) becomes
            // (1,1,99,49).
            rcClient.left += 1;
            rcClient.top += 1;
            rcClient.right -= 1;
            rcClient.bottom -= 1;
	    }//method AdjustClientRect

	    // The method generates (fires) the event Close. 
        protected void DoClose()
	    {
            OnClose(new EventArgs());
	    }//method DoClose

	    // The method generates (fires) the event ValueChanged. 
        protected void DoValueChanged()
        {
            if (this.FOwningPicker != null)
            {
                // Calls a private instance method on the owner by name. If the owner has no such
                // method, GetMethod returns null and Invoke throws NullReferenceException.
                MethodInfo method = this.FOwningPicker.GetType().GetMethod(
                "autoChange",
                BindingFlags.NonPublic | BindingFlags.Instance);
                method.Invoke(this.FOwningPicker, new object[] { });
            }

            // The owner's method is called before ValueChanged subscribers are notified.
            if (this.changedEvent != null)
	            this.changedEvent(this, new EventArgs());
        }//method DoValueChanged

        protected virtual void OnBeforePopup()
        {
        }

        // Generates event Close
        protected void OnClose(EventArgs e)
        {
           if (this.closingEvent != null)
           this.closingEvent(this, e);
        }//method OnClose

        protected void OnNCPaint(ref Message msg, bool active)
        {
	    }//method OnNCPaint

        protected virtual void OnPopup()
        {
        }

        // The method intercepts the messages sending to the control.
        protected override void WndProc(ref Message msg)
        {
            switch(msg.Msg)
            {
            case WM_NCACTIVATE:             // Activating or deactivating a nonclient area. 
		        // A nonzero wParam means the non-client area is becoming active.
		        if (msg.WParam.ToInt32() != 0 && Trigger)   // !0 indicates an active caption bar
		        {
			        Control c = this;
			        while (c != null)
                    {
				        if(c.Site!=null && c.Site.DesignMode)
					        break;
				        c = c.Parent;
                    }
                    // The reason is set only when no ancestor is in design mode, but Close is
                    // raised in both cases.
                    if (c == null)
				        this.ReasonOfClosing = nxClosingReason.OnDeactivateApplication;
                    OnClose(new EventArgs());
		        }
				// WM_NCACTIVATE never reaches the base handler, so the default activation handling
				// is skipped.
				break;

            case WM_NCPAINT:  //0x85
                // Non-client paint messages are swallowed, so the window has no drawn frame.
                break;

            case WM_PAINT:
	            base.WndProc(ref msg);
	            break;

            default:
		        base.WndProc(ref msg);
    	        break;
            }//switch
        }//method WndProc
        #endregion

        #region Private Methods

	    // The method add the event handler for the PreviewKeyDown.
        private void DoAttachPreviewKeyDown(Control c)
	    {
            // Attaches recursively, so keys pressed in nested controls also reach
            // DoPreviewKeyDown. Only ContainerControl instances are descended into.
            c.PreviewKeyDown += this.DoPreviewKeyDown;
            // check for ContainerControl.
            ContainerControl container = c as ContainerControl;
            if (container != null)
            {
                foreach (Control control in container.Controls)
                {
                    DoAttachPreviewKeyDown(control);
                }
            }
	    }//method DoAttachPreviewKeyDown

	    // The method detaches the event handler preview key down that was added before.
        private void DoDeAttachPreviewKeyDown(Control c)
	    {
            c.PreviewKeyDown -= this.DoPreviewKeyDown;
            // check for ContainerControl.
            ContainerControl container = c as ContainerControl;
            if (container != null)
            {
                foreach (Control control in container.Controls)
                {
                    DoDeAttachPreviewKeyDown(control);
                }
            }
	    }//method DoDeAttachPreviewKeyDown

        private void DoHide()
        {
       	    // Hides the window without activating it, so focus does not move. A zero size and
       	    // position are ignored because of the hide flag.
       	    SetWindowPos(this.Handle, IntPtr.Zero, 0,0,0,0, SWP_NOACTIVATE|SWP_HIDEWINDOW);
        	DoDeAttachPreviewKeyDown(this);
            this.Invalidate();
	    }//method DoHide

        // The method handles the PreviewKeyDown events.
        private void DoPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
	    {
	        switch (e.KeyData)
	        {
            case Keys.Escape:
	        case Keys.Left:
	        case Keys.Right:
	        case Keys.Up:
	        case Keys.Down:
	        case Keys.Enter:
	        case Keys.Back:
	        case (Keys.Up | Keys.Alt):
	        case (Keys.Down | Keys.Alt):
	        case Keys.Home:
	        case Keys.End:
	        case Keys.ShiftKey:
	        case (Keys.Right | Keys.Control):
	        case (Keys.Left | Keys.Control):
	        case (Keys.Up | Keys.Control):
	        case (Keys.Down | Keys.Control):
	        case (Keys.Home | Keys.Control):
	        case (Keys.End | Keys.Control):
	        case Keys.PageUp:
	        case Keys.PageDown:
	        case (Keys.PageUp | Keys.Control):
	        case (Keys.PageDown | Keys.Control):
                 // Marks these keys as input keys so the focused control receives them instead of
                 // dialog navigation.
                 e.IsInputKey = true;
                 break;
            }
	    }//method DoPreviewKeyDown

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // nxBasePickerControl
            // 
            this.Name = "nxBasePickerControl";
            this.ResumeLayout(false);

        }// InitializeComponent

        #endregion

        #region  InxPickerControl Members

        /// <summary>
        /// Explicit implementation so the interface's Parent maps straight onto the base
        /// Control.Parent.
        /// </summary>
        Control InxPickerControl.Parent
        {
            get
            {
                return base.Parent;
            }
            set
            {
                base.Parent = value;
            }
        }

        void InxPickerControl.Hide()
        {
            DoHide();
        }
        #endregion
    }//class nxBasePickerControl
}
