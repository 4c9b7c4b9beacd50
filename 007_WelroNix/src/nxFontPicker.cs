using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix {
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxFontPicker.bmp")]
	public class nxFontPicker : nxBasePicker, InxFontPickerProperties, InxBasePickerproperties {

		#region Constructor
		public nxFontPicker()
			: base() {
			// Starts on an 8.25 pt regular font with charset 0.
			this.Value = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		}
		#endregion

		#region Public Properties
		[Category("WelroNix")]
		public bool AllowScriptChange {
			get {
				return ((nxFontPickerControl)this.DropDownControl).AllowScriptChange;
			}
			set {
				((nxFontPickerControl)this.DropDownControl).AllowScriptChange = value;
			}
		}

		[Category("WelroNix")]
		public Font Value {
			get {
				return ((nxFontPickerControl)this.DropDownControl).Value;
			}
			set {
				string text = this.TextBox.Text;
				((nxFontPickerControl)this.DropDownControl).Value = value;
				// The box shows the font picked, as Refresh writes it; a font the drop list does not
				// hold reads back as null and leaves the box as it is. A font the box did not show
				// before is a change, so a pick from the drop list raises ValueChanged too.
				if (Value != null)
					Refresh();
				if (this.TextBox.Text != text)
					DoValueChanged();
			}
		}
		#endregion

		#region Refresh
		/// <summary>
		/// The parts read apart: Arial, Bold, 10 pt, charset 0 gives "Arial, Bold, 10 pt, charset 0".
		/// </summary>
		public override void Refresh() {
			// Update the textbox
			this.TextBox.Font = this.Value;
			// Reset the textbox text (triggers the text changed event)
			this.TextBox.Text = string.Format("{0}, {1}, {2} pt, charset {3}", this.Value.Name, this.Value.Style.ToString(), this.Value.SizeInPoints, this.Value.GdiCharSet);
			// Now update the Drop List
			base.Refresh();
		}
		#endregion

		#region Factory Method
		/// <summary>
		/// The drop control closes through its Close event, which the base picker listens to.
		/// </summary>
		protected override InxPickerControl CreatePickerControl() {

			// Create an object of the drop down type
			InxPickerControl PC = new nxFontPickerControl(this, new Control[0]);
			// Return the object
			return PC;
		}
		#endregion

		/// <summary>
		/// Raised when the drop list closes with a font picked.
		/// </summary>
		[Category("WelroNix")]
		public event EventHandler<nxFontEventArgs> Exit;

		protected void RaiseExitEvent(nxFontEventArgs e) {
			if(Exit != null)
				Exit(this, e);
		}

		#region Pre Display tweaking
		protected override void BeforeDrop() {
			IInxPickerControl<Font> Ctrl = this.DropDownControl as IInxPickerControl<Font>;
			// Pushes the current value into the drop list so it opens showing it.
			Ctrl.Value = Value;
			// Force the drop to refresh
			Ctrl.Refresh();
		}
		#endregion

		#region DropList Behaviours
		/// <summary>
		/// VisibleChanged also fires on opening, so only a hidden container counts as a close. The
		/// base close always runs, even if copying the value or raising the exit event throws.
		/// </summary>
		protected override void DropDownControl_Close(object sender, EventArgs e) {
			if((Control)this.dropListContainer != null && this.dropListContainer.Visible == false) {
				Font tmpValue = ((nxFontPickerControl)this.DropDownControl).Value;
				try {
					if(tmpValue != null) {
						// Change dialog value
						Value = tmpValue;
						// Raise ExitEvent
						RaiseExitEvent(new nxFontEventArgs() { Value = ((nxFontPickerControl)this.DropDownControl).Value });
					}
				}
				finally {
					// Even if there is a trap below, it will not be propagated
					base.DropDownControl_Close(sender, e);
				}
			}
		}
		#endregion

	}
}
