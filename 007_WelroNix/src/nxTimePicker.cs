/*
 * Hosts the time drop-down and holds the chosen TimeSpan between openings. BeforeDrop copies Value
 * into the nxTimePickerControl only when the two differ, then reloads it. DropDownControl_Close
 * copies the control's Value back and repaints.
 */
using WelroNix.NorsaLia;
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace WelroNix
{
    [ToolboxItem(true)]
    public class nxTimePicker : nxBasePicker, InxTimePickerProperties, InxBasePickerproperties
    {
        #region Construction
        public nxTimePicker()
        {
            clockParts = ClockParts.Hours | ClockParts.Minutes | ClockParts.Seconds;
            hourIncrement = 1;
            minuteIncrement = 1;
            secondIncrement = 1;
            millisecondIncrement = 1;
            // Defaults to the time of day at the moment the picker is constructed.
            Value = DateTime.Now.TimeOfDay;
        }
        #endregion

        #region Properties
        /// <summary>
        /// clockParts is a flags value edited through nxFlagsEnumTypeConverter; the default shows
        /// hours, minutes and seconds.
        /// </summary>
        [Category("WelroNix"), DefaultValue(ClockParts.Hours | ClockParts.Minutes | ClockParts.Seconds), TypeConverter(typeof(nxFlagsEnumTypeConverter))]
        public ClockParts clockParts { get; set; }

        [Category("WelroNix"), DefaultValue(ClockTabs.Both)]
        public ClockTabs clockTabs { get; set; }

        [Category("WelroNix"), DefaultValue(1)]
        public int hourIncrement { get; set; }

        [Category("WelroNix"), DefaultValue(1)]
        public int minuteIncrement { get; set; }

        [Category("WelroNix"), DefaultValue(1)]
        public int secondIncrement { get; set; }

        [Category("WelroNix"), DefaultValue(1)]
        public int millisecondIncrement { get; set; }

        [Category("WelroNix")]
        public TimeSpan Value { get; set; }

        #endregion

        #region Methods

        public override void Refresh()
        {
            ((InxTimePicker)pickerControl).Clear();
            // Load and EndLoad are each wrapped in the object Invoker returns, which is disposed
            // right after its call. Clear comes first so loading starts from an empty control.
            using(pickerControl.Invoker("Load"))
            {
                pickerControl.Load();
            }
            using (pickerControl.Invoker("EndLoad"))
            {
                pickerControl.EndLoad();
            }
            base.Refresh();
        }

        protected override InxPickerControl CreatePickerControl()
        {
            var picker = new nxTimePickerControl(BackControl, ExtraControls);
            toDropDownControl(picker);
            return picker;
        }

        protected override void BeforeDrop()
        {
            // Skipping the reload when the values match avoids a Clear and Load on every opening.
            if (((InxTimePicker)ipickerControl).Value != Value)
            {
                ((InxTimePicker)ipickerControl).Value = Value;
                Refresh();
            }
        }

        protected override void DropDownControl_Close(object sender, EventArgs e)
        {
            Value = ((InxTimePicker)ipickerControl).Value;
            Invalidate(false);
        }
        #endregion
    }
}
