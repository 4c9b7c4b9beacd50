using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelroNix {
	[ToolboxItem(true)]
	public class nxGuidPicker : nxBasePicker, InxGuidPickerProperties, InxBasePickerproperties {

		#region Constructor
		/// <summary>
		/// The value lives in the drop control, so this setter writes straight into it.
		/// </summary>
		public nxGuidPicker():base() {
			this.Value = new Guid();
		}
		#endregion

		#region Public Properties
		[Category("WelroNix")]
		public Guid Value {
			get {
				return ((nxGuidPickerControl)this.DropDownControl).Value;
			}
			set {
				((nxGuidPickerControl)this.DropDownControl).Value = value;
			}
		}
		#endregion

		#region DropList Behaviours
		/// <summary>
		/// Guid is a value type, so the null test always passes. Every close copies the value back
		/// and raises the exit event.
		/// </summary>
		protected override void DropDownControl_Close(object sender, EventArgs e) {
			if((Control)this.dropListContainer != null && this.dropListContainer.Visible == false) {
				Guid tmpValue = ((nxGuidPickerControl)this.DropDownControl).Value;
				try {
					if(tmpValue != null) {
						// Change dialog value
						Value = tmpValue;
						// Raise ExitEvent
						RaiseExitEvent(new nxGuidEventArgs() { Value = ((nxGuidPickerControl)this.DropDownControl).Value });
					}
				}
				finally {
					// Even if there is a trap below, it will not be propagated
					base.DropDownControl_Close(sender, e);
				}
			}
		}
		#endregion

		#region Refresh
		/// <summary>
		/// TextBox must be an nxTextBox, or the cast throws InvalidCastException.
		/// </summary>
		public override void Refresh() {
			// Update the textbox
			((nxTextBox)this.TextBox).Property = Value.ToString();
			// Reset the textbox text (triggers the text changed event)
			this.TextBox.Text = this.Value.ToString();
			// Call Base Handler
			base.Refresh();
		}
		#endregion

		#region Pre Display tweaking
		/// <summary>
		/// Nothing to push here, because Value reads and writes the drop control directly.
		/// </summary>
		protected override void BeforeDrop() {
		}
		#endregion

		#region Factory Method
		/// <summary>
		/// Hiding the drop control's parent is what raises DropDownControl_Close.
		/// </summary>
		protected override InxPickerControl CreatePickerControl() {

			// Create an object of the drop down type
			InxPickerControl PC = new nxGuidPickerControl(this, new System.Windows.Forms.Control[0]);
			// Here is where I dynamically add a handler for when the drop list is closed
			((nxGuidPickerControl)PC as System.Windows.Forms.Control).Parent.VisibleChanged += new EventHandler(DropDownControl_Close);
			// Return the object
			return PC;
		}
		#endregion
	}
}
