/*
 * A text box with a side button that opens a drop-down picker and copies the value between the
 * two. The picker comes from the virtual CreatePickerControl and is created on first access. The
 * base version returns null, so a subclass must supply the picker before any drop-down runs.
 * Setting DroppedDown to true calls DropDown, which pushes Value, the anchor and the draw
 * direction into the picker and then shows it. When the picker raises Close, DropDownControl_Close
 * copies its value back into EditValue and clears the dropped flag.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;


namespace WelroNix
{  
    [ToolboxItem(false)]
    public class nxBasePicker : nxUserButtonTextBox, InxBasePickerproperties
    {
        private InxPickerControl _PickerControl;
        private NxDropDownAnchor FDropAnchor = NxDropDownAnchor.Left;
        private bool FDroppedDown = false;

        /// <summary>
        /// Reading PickerControl here runs the virtual CreatePickerControl. A derived override
        /// therefore runs before the derived constructor body, and the Close handler is attached
        /// only if it returns a picker.
        /// </summary>
        public nxBasePicker()
        {     
            // Places the side button from the current ClientRectangle; OnResize repeats this after
            // every resize.
            RealignButton();
            if (PickerControl != null)
                PickerControl.Close += DropDownControl_Close;
        }

        [Category("WelroNix")]
        public event EventHandler ValueChanged;

        [DefaultValue(NxDropDownAnchor.Left)]
        [Category("WelroNix")]
        public NxDropDownAnchor DropAnchor
        {
            get { return FDropAnchor; }
            set { FDropAnchor = value; }
        }

        [Browsable(true)]
        [Category("WelroNix")]        
        public InxPickerControl PickerControl
        {
            get
            {
                if (_PickerControl == null)
                    _PickerControl = CreatePickerControl();
                return _PickerControl;
            }
            set { _PickerControl = value; }
        }

        [Category("WelroNix")]
        [DefaultValue(false)]
        public bool DroppedDown
        {
            get { return FDroppedDown; }
            // Setting true does nothing while the picker is already visible. Setting false does
            // nothing while it is hidden, and otherwise only hides it through Close. FDroppedDown
            // goes back to false only in DropDownControl_Close.
            set
            {
                if (value)
                {
                    if (PickerControl.Visible) return;
                    FDroppedDown = value;
                    DropDown();
                }
                else
                {
                    if (!PickerControl.Visible) return;
                    Close();
                }
            }
        }

        [Category("WelroNix")]
        public bool IsDesignTime
        {
            get
            {
                return DesignMode;
            }
        }

        [Category("WelroNix")]
        [DefaultValue(System.Windows.Forms.DialogResult.None)]
        public DialogResult DialogResult
        {
            get
            {
                return PickerControl.DialogResult;
            }
            // Both directions go straight through to the picker, so the result is whatever the
            // picker last recorded.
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
                return EditValue;
            }
            set
            {
                EditValue = value;
            }
        }

        protected virtual void BeforeDrop()
        {
        
        }

        protected virtual void Close()
        {
            PickerControl.Visible = false;
        }

        protected override InxSideButton CreateButton()
        {
            return new nxBasePickerButton(null);
        }

        protected virtual InxPickerControl CreatePickerControl()
        {          
            return null;
        }

        protected void DoValueChanged()
        {
            if (ValueChanged != null )
                ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The order matters: the picker gets its value and layout settings before
        /// RefreshPickerControl and ShowMe, and only then is it made visible. The draw direction
        /// mirrors the anchor: Left gives Left, and any other anchor gives Right.
        /// </summary>
        protected void DropDown()
        {
            PickerControl.Value = Value;
            PickerControl.DropAnchor = DropAnchor;

            PickerControl.DrawDirection = (DropAnchor == NxDropDownAnchor.Left) ?
            NxDrawDirection.Left :
            NxDrawDirection.Right;

            PickerControl.RefreshPickerControl();
            PickerControl.ShowMe(this);           

            PickerControl.Visible = true;
        }

        protected virtual void DropDownControl_Close(object sender, EventArgs e)
        {       
            // The picker's value is copied back whatever the dialog result is. Only an OK result,
            // on a box that has a handle and is visible, also focuses it and selects all of its
            // text.
            EditValue = PickerControl.Value;            
            FDroppedDown = false;

            if (PickerControl.DialogResult == System.Windows.Forms.DialogResult.OK && IsHandleCreated && Visible)
            {
                Focus();
                SelectAll();
            }
        }

        protected override void OnButtonMouseDown(object sender, MouseEventArgs e)
        {
            // A mouse-down while the picker is open is ignored, so a second press does not run
            // DropDown again.
            if (DroppedDown) return;
            DroppedDown = true;
        }

        private void OnClose(object sender, EventArgs e)
        {
            DroppedDown = false;
        }
    }
}
