/*
 * Offers a time-of-day value through the base drop-down picker, with an nxSimpleTimePicker as the
 * drop-down part. The picker holds Value as a TimeSpan. BeforeDrop copies it into the drop-down
 * control when it opens, and DropDownControl_Close copies the control's Value back when it closes.
 * The remaining properties store which clock parts, tab setup and step sizes are configured.
 */
namespace WelroNix
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using WelroNix.NorsaLia;

    /// <summary>
    /// The nxTimePicker provides a drop-down control for picking a time of day.
    /// </summary>
    [System.ComponentModel.ToolboxItem(true)]
    public class nxTimePicker:
        nxBasePicker,
        InxTimePickerProperties,
        InxBasePickerproperties
    {
        public nxTimePicker()
        {
             // Value starts as the clock time at construction, as a span since midnight, for
             // example 14:30:05. clockParts and the four increments are set to the values their
             // DefaultValue attributes declare.
             Value = DateTime.Now.TimeOfDay;
             clockParts = ClockParts.Hours | ClockParts.Minutes | ClockParts.Seconds;
             hourIncrement = 1;
             minuteIncrement = 1;
             secondIncrement = 1;
             millisecondIncrement = 1;
        }


        #region Properties
        /// <summary>
        /// The clockParts property determines which parts of the time are offered for picking.
        /// </summary>
        [DefaultValue(ClockParts.Hours| ClockParts.Minutes | ClockParts.Seconds)]
        [TypeConverter(typeof(nxFlagsEnumTypeConverter))]
        [Category("WelroNix")]
        public ClockParts clockParts
        {
            get; set;

        }


        /// <summary>
        /// The clockTabs property determines the setup of the selection tabs.
        /// </summary>
        [DefaultValue(ClockTabs.Both)]
        [Category("WelroNix")]
        public ClockTabs clockTabs
        {
            get;set;
        }

        [DefaultValue(1)]
        [Category("WelroNix")]
        public int hourIncrement
        {
            get; set ;

        }

        [Category("WelroNix")]
        [DefaultValue(1)]
        public int minuteIncrement
        {
            get; set ;

        }

        [DefaultValue(1)]
        [Category("WelroNix")]
        public int secondIncrement
        {
            get; set ;

        }

        [Category("WelroNix")]
        [DefaultValue(1)]
        public int millisecondIncrement
        {
            get; set;

        }

        [Category("WelroNix")]
        public TimeSpan Value
        {
            get; set;

        }
        #endregion

        public override void Refresh()
        {
            // Refreshes the drop-down control only when one exists, then the picker itself.
            if (this.pickerControl!=null ) this.pickerControl.Refresh();

            base.Refresh();
        }

        protected override InxPickerControl CreatePickerControl()
        {
            // Owner is this picker and no extra controls are passed. The casts in BeforeDrop and
            // DropDownControl_Close hold because this factory always builds an nxSimpleTimePicker.
            return new nxSimpleTimePicker(this, null);
        }

        protected  override void BeforeDrop()
        {
            ((nxSimpleTimePicker)pickerControl).Value = Value;
        }

        /// <summary>
        /// The sender is the drop-down control; its Value replaces the picker's Value on every
        /// close.
        /// </summary>
        protected override void DropDownControl_Close(object sender, EventArgs e)
        {
            Value =((nxSimpleTimePicker)sender).Value;
        }
    }
}
