/*
 * Turns a text box with a side button into a drop-down picker. Pressing the button toggles between
 * DropDown and Close, which show the InxPickerControl against this box at DropAnchor. The picker
 * is built lazily through the virtual CreatePickerControl. Its Close event leads to
 * DropDownControl_Close, which closes the picker, copies its DialogResult, turns form mouse
 * watching back on and raises ValueChanged. FDroppedDown is the open/closed flag that DropDown,
 * Close and DroppedDown all share.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using WelroNix.NorsaLia;

namespace WelroNix
{
    [ToolboxItem(false)]
    public class nxBasePicker : nxUserButtonTextBox, InxBasePickerproperties
    {
        InxPickerControl _PickerControl;
        EventHandler FValueChanged;
        private NxDropDownAnchor FDropAnchor = NxDropDownAnchor.Left;
        private bool FDroppedDown = false;

        public nxBasePicker()
        {
            RealignButton(); 
            // Reading PickerControl here runs a derived class's CreatePickerControl before that
            // class's constructor body has run; the base version returns null, which HookPicker
            // ignores.
            HookPicker(PickerControl);
        }

        private void HookPicker(InxPickerControl picker)
        {
            if (picker == null)
                return;
            // Removing before adding keeps a single subscription when one picker is hooked twice,
            // as when the constructor re-hooks the instance the getter has just hooked.
            picker.Close -= new EventHandler(DropDownControl_Close);
            picker.Close += new EventHandler(DropDownControl_Close);
        }

        [Category("WelroNix")]
        public event EventHandler ValueChanged
        {
            add { FValueChanged += value; }
            remove { FValueChanged -= value; }
        }

        [DefaultValue(NxDropDownAnchor.Left), Category("WelroNix")]
        public NxDropDownAnchor DropAnchor
        {
            get { return FDropAnchor; }
            set { FDropAnchor = value; }
        }

        [Browsable(true), Category("WelroNix")]
        public InxPickerControl PickerControl
        {
            get
            {
                if (_PickerControl == null)
                {
                    _PickerControl = CreatePickerControl();
                    HookPicker(_PickerControl);
                }
                return _PickerControl;
            }
            set
            {
                if (_PickerControl != null)
                    _PickerControl.Close -= new EventHandler(DropDownControl_Close);
                _PickerControl = value;
                HookPicker(_PickerControl);
            }
        }

        [DefaultValue(false), Category("WelroNix")]
        public bool DroppedDown
        {
            get { return FDroppedDown; }
            set
            {
                // Only a real change calls DropDown or Close; assigning the current value again
                // just refreshes the button's pressed look.
                if (FDroppedDown != value)
                {
                    if(value==true)
                        DropDown();
                    else
                        Close();
                }
                // The cast below needs Button to be an nxButton, which CreateButton here returns.
                FDroppedDown = value;
                ((nxButton)this.Button).IsPressed = FDroppedDown;

            }
        }

        [Category("WelroNix")]
        public bool IsDesignTime
        {
            
            get { return LicenseManager.UsageMode == LicenseUsageMode.Designtime; }
        }

        [DefaultValue((DialogResult)DialogResult.None), Category("WelroNix")]
        public DialogResult DialogResult
        {
            get;
            private set;
        }


        [Category("WelroNix")]
        public object Value
        {
            get { return EditValue; }
            set { EditValue = value; }
        }

        protected virtual void BeforeDrop() { }

        protected virtual void Close()
        {
            // When the picker is not open, or at design time, nothing is hidden and only the flag
            // is cleared.
            if (!IsDesignTime && FDroppedDown)
            {
                FormManager.GetFormManager(this.FindForm()).WatchingForMouse = false;
                this.PickerControl.ShowWithParent(this, this.DropAnchor, false);
            }
            FDroppedDown = false;
             
        }

        protected override InxSideButton CreateButton()
        {
            return new nxButton();
        }

        protected virtual InxPickerControl CreatePickerControl()
        { return null; }

        protected void DoValueChanged()
        {
            this.OnTextChanged(EventArgs.Empty); 
            if (FValueChanged != null)
                FValueChanged(this, EventArgs.Empty);
        }

        protected void DropDown()
        {
            // BeforeDrop runs before Owner is set and the picker is shown, so overrides can seed
            // the picker from the current value.
            if (!IsDesignTime && !FDroppedDown)
            {
                BeforeDrop();
                
                this.PickerControl.Owner = this;
                this.PickerControl.ShowWithParent(this, this.DropAnchor, true);
            }
            FDroppedDown = true;
        }

        protected virtual void DropDownControl_Close(object sender, EventArgs e)
        {
            // Close runs while FDroppedDown is still true, so mouse watching is switched off there
            // before being switched back on below. The sender must implement IDialogOwner or the
            // cast throws. ValueChanged fires whatever result the picker reports.
            Close();
            DialogResult = ((IDialogOwner)sender).DialogResult;
            FormManager.GetFormManager(this.FindForm()).WatchingForMouse = true;
            DoValueChanged();
        }

        protected override void OnButtonMouseDown(object sender, MouseEventArgs e)
        {
            // Only presses for which Button.Bounds contains the event location toggle the picker.
            if (this.Button.Bounds.Contains(e.Location))
            {
                if (!FDroppedDown)
                    DropDown();
                else
                    Close();
            }
        }

        private void OnClose(object sender, EventArgs e)
        {
            Close();
        }
    }
}
