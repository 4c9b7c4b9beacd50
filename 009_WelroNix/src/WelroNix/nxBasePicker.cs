/*
 * A text box with a side button that opens and closes a picker control below it. Pressing the
 * button toggles the drop-down. DropDown runs the BeforeDrop hook, asks CreatePickerControl for a
 * new control, subscribes to that control's Close event, shows it and calls Ready. Close hides the
 * control. When the control raises Close, ValueChanged is raised and the drop-down is closed.
 * Subclasses provide the control and their own value handling by overriding CreatePickerControl,
 * BeforeDrop and DropDownControl_Close.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WelroNix.Forms;
using WelroNix.NorsaLia;
namespace WelroNix
{
	/// <summary>
	/// Summary description for nxBasePicker.
	/// </summary>
	[ToolboxItem(false)]
	public class nxBasePicker : nxUserButtonTextBox, InxBasePickerproperties
	{
		private InxPickerControl _PickerControl;
		[Category("WelroNix")]
		public event EventHandler ValueChanged;
		private NxDropDownAnchor FDropAnchor = NxDropDownAnchor.Left;
		/// <summary>
		/// Whether the drop-down is showing. DropDown and Close check this flag, so a repeated call
		/// of either does nothing.
		/// </summary>
		private bool FDroppedDown = false;
		private DialogResult FDialogResult = DialogResult.None;
		private object FValue;
		
		public nxBasePicker()
		{
			// Places the side button at the right edge of the client area before any resize has
			// happened.
			RealignButton();
			if (PickerControl != null)
				PickerControl.Close += new EventHandler(this.DropDownControl_Close);
		}

		[Category("WelroNix"), DefaultValue(NxDropDownAnchor.Left)]
		public NxDropDownAnchor DropAnchor
		{
			get{return FDropAnchor;} 
			set{if (FDropAnchor != value)
			   {
				   FDropAnchor = value;
			   }}
		}

        [Browsable(true)]
        [Category("WelroNix")]
        public InxPickerControl PickerControl
		{
			get{return _PickerControl;} 
			set{}
		}
      
        [Category("WelroNix"), DefaultValue(false)]
        public bool DroppedDown
		{
            get { return FDroppedDown; } 
			set
            {
                // Setting the current state again does nothing; true opens the drop-down and false
                // closes it.
                if (FDroppedDown != value)
                {
                    if (value) DropDown();
                    else 
                        Close();
                }
            }
		}
		[Category("WelroNix")]		 
		public bool IsDesignTime
		{
			get{  return this.DesignMode;}
		}
		[Category("WelroNix"), DefaultValue(DialogResult.None)]
		public DialogResult DialogResult
		{
			get { return FDialogResult; }
			private set { FDialogResult = value;}
		}
		[Category("WelroNix")]
		public object Value
		{get{return FValue;} set{FValue=value;}}

		#region overrides
		protected override InxSideButton CreateButton()
		{
			return new nxSideButton(this);
		}
        
		protected virtual InxPickerControl CreatePickerControl()
		{
			return null;
		}
		protected virtual void BeforeDrop()
		{

		}
		protected virtual void Close()
		{
			if (FDroppedDown)
			{
				FDroppedDown = false;
                // This only hides the control. It stays in _PickerControl until the next DropDown
                // replaces it with a new one.
                PickerControl.DropDownVisible = false;
            }
        }

		protected void DoValueChanged()
		{
			if (ValueChanged != null)
				ValueChanged(this, EventArgs.Empty);
		}
        protected void DropDown()
        {
            if (FDroppedDown == false)
            {
                BeforeDrop();
                // A new control is made on every drop. The base CreatePickerControl returns null,
                // so a subclass must override it to return a control before the Close subscription
                // below can work.
                _PickerControl = CreatePickerControl();
                _PickerControl.Close += new EventHandler(this.DropDownControl_Close);
                _PickerControl.Visible = true;
                FDroppedDown = true;
                _PickerControl.Ready();
            }
        }

		protected virtual void DropDownControl_Close(object sender, System.EventArgs e)
		{
			// ValueChanged is raised before closing, so handlers run while the picker control is
			// still shown.
			DoValueChanged();
			Close();
		}
		#endregion

		protected override void OnButtonMouseDown(object sender, MouseEventArgs e)
		{
			// This replaces the base handler, which forwards the mouse down to the button, with a
			// toggle of the drop-down.
			if (FDroppedDown)
			{
				Close();
			}
			else 
			{
				DropDown();
			}
		}
		private void OnClose(object sender, EventArgs e)
		{
		}
    }
}
