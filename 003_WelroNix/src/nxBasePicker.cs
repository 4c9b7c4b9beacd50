/*
 * Turns a text box with a side button into a drop-down picker. Pressing the button focuses the box
 * and calls DropDown, which marks the picker open, runs BeforeDrop, shows the button pressed and
 * asks the picker control to open with the current Text and the drop anchor. When the picker
 * control raises Close, DropDownControl_Close runs the Close hook, copies the control's dialog
 * result into DialogResult and clears both the open flag and the button state. Subclasses supply
 * the picker control through CreatePickerControl and move data between it and the text in the
 * hooks.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using WelroNix;
using WelroNix.NorsaLia;

namespace WelroNix
{
    [ToolboxItem(false)]
    public class nxBasePicker : nxUserButtonTextBox, InxBasePickerproperties
    {
        #region properties
        /// <summary>
        /// The PickerControl getter creates this lazily. The constructor already reads that getter,
        /// so a subclass override of CreatePickerControl runs during base construction, before the
        /// subclass constructor body.
        /// </summary>
        InxPickerControl _PickerControl;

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
            set
            {
                // Replacing the control unhooks and disposes the old one, so it can no longer
                // close this picker. At design time neither the unhook nor the new subscription is
                // done.
                if (_PickerControl != value)
                {
                    if (_PickerControl != null)
                        if (!DesignMode)
                        {
                            _PickerControl.Close -= new EventHandler(DropDownControl_Close);
                            _PickerControl.Dispose();
                        }
                    _PickerControl = value;
                    if (_PickerControl != null)
                    {
                        if (!DesignMode)
                            _PickerControl.Close += new EventHandler(DropDownControl_Close);

                    }
                }
            }
        }

        [Category("WelroNix")]
        public event EventHandler ValueChanged;

        /// <summary>
        /// DroppedDown = false also reaches this method, with this picker as sender. OnClose reads
        /// the dialog result before the flags are reset. Overrides should call this base method so
        /// the button's pressed state is cleared.
        /// </summary>
        protected virtual void DropDownControl_Close(object sender, EventArgs e)
        {
            Close();
            OnClose(sender, e);
            FDroppedDown = false;
            Button.DroppedDown = false;
        }

        NxDropDownAnchor FDropAnchor = NxDropDownAnchor.Left;

        [DefaultValue(NxDropDownAnchor.Left)]
        [Category("WelroNix")]
        public NxDropDownAnchor DropAnchor
        {
            get
            {
                return FDropAnchor;
            }
            set
            {
                FDropAnchor = value;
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

        bool FDroppedDown = false;
        [DefaultValue(false)]
        [Category("WelroNix")]
        public bool DroppedDown
        {
            get
            {
                return FDroppedDown;
            }
            set
            {
                // Only a real change acts, so setting true while open or false while closed does
                // nothing.
                if (value != FDroppedDown)
                {
                    if (value)
                        DropDown();
                    else
                        DropDownControl_Close(this, EventArgs.Empty);
                }
            }
        }

        [Category("WelroNix")]
        [DefaultValue( DialogResult.None)]
        public DialogResult DialogResult { get; private set; }

        /// <summary>
        /// Reads and writes go straight to the picker control, and this property raises no
        /// ValueChanged.
        /// </summary>
        [Category("WelroNix")]
        public object Value
        {
            get
            {
                return PickerControl.Value;
            }
            set
            {
                PickerControl.Value = value;
            }
        }

        #endregion properties

        public nxBasePicker()
            : base()
        {
            RealignButton();
            // Subscribes directly rather than through the PickerControl setter, because the getter
            // has just created the control.
            PickerControl.Close += new EventHandler(DropDownControl_Close);
        }

        #region virtuals
        protected virtual InxPickerControl CreatePickerControl()
        {
            return null;
        }

        protected virtual void BeforeDrop()
        {
        }

        protected virtual void Close()
        {
        }

        #endregion virtuals

        #region overrides
        protected override InxSideButton CreateButton()
        {
            return new nxBasePickerButton();
        }

        protected override void OnButtonMouseDown(object sender, MouseEventArgs e)
        {
            // A press while the picker is open is ignored, so the button neither reopens nor
            // toggles it.
            if (FDroppedDown)
                return;
            if (!Button.DroppedDown)
            {
                this.Select();
                DropDown();
            }
        }

        #endregion overrides

        protected void DoValueChanged()
        {
            // Copies the handler to a local, so a subscriber removed between the null check and
            // the call cannot cause a null invoke.
            EventHandler ev = ValueChanged;
            if (ev != null)
                ev(this, EventArgs.Empty);
        }

        protected void DropDown()
        {
            if (!FDroppedDown)
            {
                // The flag is set first, so anything BeforeDrop or OnOwnerDropDown triggers that
                // calls DropDown again returns at the guard.
                FDroppedDown = true;
                BeforeDrop();
                Button.DroppedDown = true;
                PickerControl.OnOwnerDropDown(this.Text, FDropAnchor);
            }
        }

        private void OnClose(object sender, EventArgs e)
        {
            FDroppedDown = false;
            DialogResult = PickerControl.GetDialogResult();
        }
    }
}
