/*
 * Turns a text box with a side button into a drop-down picker whose value lives in a separate
 * picker control. The picker control is created lazily through the virtual CreatePickerControl,
 * and its Close event is routed to DropDownControl_Close. Pressing the side button toggles
 * DroppedDown, which either positions and shows the picker under or above the box or hides it
 * again. FDroppedDown is the shared open/closed flag: DropDown sets it and the close handler
 * clears it. Value and DialogResult have no storage here and read and write the picker control
 * directly.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace WelroNix
{
    [ToolboxItem(false)]
    public class nxBasePicker : nxUserButtonTextBox, InxBasePickerproperties
    {
        /// <summary>
        /// Filled on the first read of PickerControl, which already happens in the constructor.
        /// </summary>
        private InxPickerControl _PickerControl;
        /// <summary>
        /// Backing delegate for ValueChanged; it is raised only through DoValueChanged.
        /// </summary>
        private EventHandler FValueChanged;
        private NxDropDownAnchor FDropAnchor = NxDropDownAnchor.Left;
        /// <summary>
        /// True between DropDown and DropDownControl_Close; DroppedDown compares against it so that
        /// repeated assignments do nothing.
        /// </summary>
        private bool FDroppedDown = false;

        /// <summary>
        /// Runs after the nxUserButtonTextBox constructor, so the side button already exists for
        /// RealignButton. Reading PickerControl here makes the virtual CreatePickerControl run
        /// before any derived constructor body.
        /// </summary>
        public nxBasePicker()
        {
            RealignButton();
            PickerControl.Close += new EventHandler(DropDownControl_Close);
        }

        [Category("WelroNix")]
        public event EventHandler ValueChanged
        {
            add
            {
                FValueChanged += value;
            }
            remove 
            {
                FValueChanged -= value;
            }
        }

        [DefaultValue(NxDropDownAnchor.Left), Category("WelroNix")]
        public NxDropDownAnchor DropAnchor
        {
            get { return FDropAnchor; }
            set
            {
                FDropAnchor = value;
            }
        }

        [Browsable(true), Category("WelroNix")]
        public InxPickerControl PickerControl
        {
            get
            {
                if (_PickerControl == null)
                    _PickerControl = CreatePickerControl();
                return _PickerControl;
            }
            set
            {
                // A null value is rejected so that the getter never has to recreate the control.
                // Replacing the control first unhooks Close from the old one, so closing the old
                // control no longer hides or refocuses through this box.
                if (value == null)
                    throw new ArgumentNullException ("PickerControl");
                if (_PickerControl != null)
                    _PickerControl.Close -= new EventHandler(DropDownControl_Close);
                _PickerControl = value;
                _PickerControl.Close += new EventHandler(DropDownControl_Close);
            }
        }

        [DefaultValue(false), Category("WelroNix")]
        public bool DroppedDown
        {
            get { return FDroppedDown; }
            set
            {
                // Acts only on a real change: true opens through DropDown and false goes through
                // Close, and each of these updates FDroppedDown.
                if (value != FDroppedDown)
                    if (value )
                        DropDown();
                    else
                        Close();
            }
        }

        [Category("WelroNix")]
        public bool IsDesignTime
        {
            get { return DesignMode; }
        }



        [DefaultValue(typeof(DialogResult), "None"), Category("WelroNix")]
        public DialogResult DialogResult
        {
            get
            {
                // The result is stored on the picker control, so it reflects however that control
                // was last closed.
                return PickerControl.DialogResult;
            }
            private set
            {
                PickerControl.DialogResult = value;
            }
        }

        [Category("WelroNix")] 
        public object Value
        {
            get
            {
                return PickerControl.ControlValue;
            }
            set
            {
                PickerControl.ControlValue = value;
            }
        }

        /// <summary>
        /// Hook for derived pickers. It runs after the open flag is set and before the picker is
        /// positioned and shown.
        /// </summary>
        protected virtual void BeforeDrop()
        { }

        protected virtual void Close()
        {
            DropDownControl_Close(this, EventArgs.Empty);
        }

        protected override InxSideButton CreateButton()
        {
            return new nxSideButton();
        }

        /// <summary>
        /// The base returns null. A derived picker must return a control, because the constructor
        /// subscribes to its Close event.
        /// </summary>
        protected virtual InxPickerControl CreatePickerControl()
        { return null; }

        protected void DoValueChanged()
        {
            if (FValueChanged != null)
                FValueChanged(this, new EventArgs ());
    }

        /// <summary>
        /// Positions the picker in screen coordinates, taken from this box's on-screen top-left
        /// corner and the working area of its screen.
        /// </summary>
        protected void DropDown()
        {
            FDroppedDown = true;
            BeforeDrop();
            PickerControl.ControlValue = Value;
            Rectangle ScreenBounds = Screen.GetWorkingArea(this);
            Point topLeft = PointToScreen(Point.Empty);
            // Moves the anchor point to the box's bottom edge. Example: a box with its top at 980
            // and height 20 gives 1000. If 1000 + 95 (picker height) is past a working-area bottom
            // of 1040, Top becomes 1000 - 20 - 95 = 885, so the picker ends at the box's top.
            topLeft.Y += Bounds.Height;
            // Keeps the picker inside the right edge. Example: X 1800 and width 237 on a 1920-wide
            // area gives X = 1683. The anchor offset below is added after this clamp.
            if ((topLeft.X + PickerControl.Width) > ScreenBounds.Right)
                topLeft.X = ScreenBounds.Right - PickerControl.Width;
            // The picker is placed below when it fits; otherwise it is placed above the text box.
            if (!((topLeft.Y + PickerControl.Height) > ScreenBounds.Bottom))
            PickerControl.Top = topLeft.Y + 1;
            else
                PickerControl.Top = topLeft.Y - Bounds.Height - PickerControl.Height;
            // Left anchoring lines up the left edges. Otherwise the right edges line up: a
            // 150-wide box with a 237-wide picker puts Left 87 pixels left of the box.
            if (DropAnchor == NxDropDownAnchor.Left)
                PickerControl.Left = topLeft.X + 1;
            else
                PickerControl.Left = topLeft.X + Width - PickerControl.Width ;
            PickerControl.Show();
        }

        /// <summary>
        /// Clears the open flag, hides the picker and gives focus back to the text box. Derived
        /// pickers override this to commit the chosen value after calling the base.
        /// </summary>
        protected virtual void DropDownControl_Close(object sender, EventArgs e)
        {
            FDroppedDown = false;
            PickerControl.Visible = false;
            Focus();
        }

        /// <summary>
        /// Toggles first, then the base call focuses the box.
        /// </summary>
        protected override void OnButtonMouseDown(object sender, MouseEventArgs e)
        {
            DroppedDown = !DroppedDown;
            base.OnButtonMouseDown(sender, e);
        }

        /// <summary>
        /// Clears the flag and focuses the box, but unlike DropDownControl_Close it leaves the
        /// picker's visibility unchanged.
        /// </summary>
        private void OnClose(object sender, EventArgs e)
        {
            FDroppedDown = false;
            Focus();
        }

    }
}
