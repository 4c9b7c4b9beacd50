using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// nxFontPicker type
    /// </summary>
    /// <seealso cref="WelroNix.nxBasePicker" />
    /// <seealso cref="WelroNix.InxFontPickerProperties" />
    [ToolboxBitmapAttribute(typeof(nxTextBox), "Resources.Icons.nxFontPicker.bmp")]
    [ToolboxItem(true)]
    public class nxFontPicker : nxBasePicker, InxFontPickerProperties
    {
        /// <summary>
        /// Initializes a new instance of the nxFontPicker class.
        /// </summary>
        public nxFontPicker() { Value = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0); }

        #region InxFontPickerProperties

        /// <summary>
        /// Gets or sets a value indicating whether the user can change the font 
        /// to include other scripts (such as Cyrillic and Greek), the
        /// System.Windows.Forms.FontDialog.AllowScriptChange property
        /// is set to true.
        /// </summary>
        [Category("WelroNix")]
        public bool AllowScriptChange
            { get { return ((nxFontPickerControl)PickerControl).AllowScriptChange; } set { ((nxFontPickerControl)PickerControl).AllowScriptChange = value; } }

        /// <summary>
        /// The font to set on the PickerControl.
        /// </summary>
        [Category("WelroNix")]
        public Font Value
            { get { return ((nxFontPickerControl)PickerControl).Value; } set { ((nxFontPickerControl)PickerControl).Value = value; } }

        #endregion InxFontPickerProperties

        #region Methods

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public override void Refresh()
        {
            // FontToString turns a null Value into an empty string, so the text clears when the
            // selection is incomplete.
            this.Text = nxFontPickerControl.FontToString(Value);
            // Text is set before base.Refresh so that the repaint shows the current font.
            base.Refresh();
        }

        /// <summary>
        /// Creates the picker control.
        /// </summary>
        /// <returns></returns>
        protected override InxPickerControl CreatePickerControl() { return new nxFontPickerControl(this, ExtraControls); }

        /// <summary>
        /// Befores the drop.
        /// </summary>
        protected override void BeforeDrop() { Value = Value; }

        /// <summary>
        /// Drops the down control close.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected override void DropDownControl_Close(object sender, EventArgs e)
        {
            // Shows the same serialized text that Refresh produces, which is empty when no
            // complete font is selected.
            Text = nxFontPickerControl.FontToString(Value);
        }

        #endregion Methods
    }
}
