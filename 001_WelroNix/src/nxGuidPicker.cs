using System.ComponentModel;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// nxGuidPicker type
    /// </summary>
    /// <seealso cref="WelroNix.nxBasePicker" />
    /// <seealso cref="WelroNix.InxGuidPickerProperties" />
    [ToolboxItem(true)]
    public class nxGuidPicker : nxBasePicker, InxGuidPickerProperties
    {
        /// <summary>
        /// Initializes a new instance of the nxGuidPicker class.
        /// </summary>
        public nxGuidPicker() { Value = default(System.Guid); }

        #region InxGuidPickerProperties

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        [Category("WelroNix")]
        public System.Guid Value
            { get { return ((nxGuidPickerControl)PickerControl).Value; }
              // The box shows the Guid set, as Refresh writes it; another Guid raises ValueChanged.
              set { bool changed = Value != value; ((nxGuidPickerControl)PickerControl).Value = value; Text = value.ToString(); if (changed) DoValueChanged(); } }

        #endregion InxGuidPickerProperties

        #region Methods

        /// <summary>
        /// Drops the down control close. Any close, Escape's too, that leaves another Guid in the
        /// drop-down than the box showed sets Value and Text and raises ValueChanged once.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void DropDownControl_Close(object sender, System.EventArgs e) { string old = Text; Text = Value.ToString(); base.DropDownControl_Close(sender, e); if (Text != old) DoValueChanged(); }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            // Value is parsed from the drop-down's text and shown in the hyphenated 36-character
            // form, so other formats the text box accepted are normalised. Unparsable text shows
            // as default(Guid).
            this.Text = Value.ToString();
        }

        /// <summary>
        /// Befores the drop.
        /// </summary>
        protected override void BeforeDrop() { ((nxGuidPickerControl)PickerControl).Value = Value; }

        /// <summary>
        /// Creates the picker control.
        /// </summary>
        /// <returns></returns>
        protected override InxPickerControl CreatePickerControl()
        { return new nxGuidPickerControl(this, ExtraControls); }

        #endregion Methods
    }
}
