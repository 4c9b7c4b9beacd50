using System;
using System.Windows.Forms;
using System.ComponentModel;
using WelroNix.NorsaLia;

namespace WelroNix
{
    /// <summary>
    /// Allows the user to select a time.
    /// </summary>
    [ToolboxItem(true)]
    public class nxTimePicker : nxBasePicker, InxTimePickerProperties
    {
        #region Constructor
        /// <summary>
        /// The drop-down clock is created by the base constructor, so the property wrappers below
        /// can forward to it from here on.
        /// </summary>
        public nxTimePicker() : base() 
        {
            // Only the time-of-day part of the current moment is kept, so the value lies between
            // zero and just under 24 hours.
            this.Value = DateTime.Now.TimeOfDay;
        }
        #endregion Constructor

        #region InxTimePickerProperties Members

        /// <summary>
        /// Gets or sets which parts of time to show in the TimePickerControl.
        /// </summary>
        [Category("WelroNix")]
        [DefaultValue(ClockParts.Hours | ClockParts.Minutes | ClockParts.Seconds)]
        [TypeConverter(typeof(nxFlagsEnumTypeConverter))]
        public ClockParts clockParts
        {
            // Every property here holds no state of its own; it casts pickerControl to
            // nxTimePickerControl and forwards, so the cast fails if CreatePickerControl returns a
            // different type.
            get
            {
                var tp = (nxTimePickerControl)pickerControl;
                return tp.clockParts;
            }
            set
            {
                var tp = (nxTimePickerControl)pickerControl;
                tp.clockParts = value;
            }
        }

        /// <summary>
        /// Gets or sets which tabs to show in the TimePickerControl
        /// </summary>
        [Category("WelroNix")]
        [DefaultValue(ClockTabs.Both)]
        public ClockTabs clockTabs
        {
            get
            {
                var tp = (nxTimePickerControl)pickerControl;
                return tp.clockTabs;
            }
            set
            {
                var tp = (nxTimePickerControl)pickerControl;
                tp.clockTabs = value;
            }
        }

        /// <summary>
        /// Gets or sets the increment to use when adjusting the hours part of value
        /// </summary>
        [Category("WelroNix")]
        [DefaultValue(1)]
        public int hourIncrement
        {
            get
            {
                var tp = (nxTimePickerControl)pickerControl;
                return tp.hourIncrement;
            }
            set
            {
                var tp = (nxTimePickerControl)pickerControl;
                tp.hourIncrement = value;
            }
        }

        /// <summary>
        /// Gets or sets the increment to use when adjusting the minutes part of value
        /// </summary>
        [Category("WelroNix")]
        [DefaultValue(1)]
        public int minuteIncrement
        {
            get
            {
                var tp = (nxTimePickerControl)pickerControl;
                return tp.minuteIncrement;
            }
            set
            {
                var tp = (nxTimePickerControl)pickerControl;
                tp.minuteIncrement = value;
            }
        }

        /// <summary>
        /// Gets or sets the increment to use when adjusting the seconds part of value
        /// </summary>
        [Category("WelroNix")]
        [DefaultValue(1)]
        public int secondIncrement
        {
            get
            {
                var tp = (nxTimePickerControl)pickerControl;
                return tp.secondIncrement;
            }
            set
            {
                var tp = (nxTimePickerControl)pickerControl;
                tp.secondIncrement = value;
            }
        }

        /// <summary>
        /// Gets or sets the increment to use when adjusting the milliseconds part of value
        /// </summary>
        [Category("WelroNix")]
        [DefaultValue(1)]
        public int millisecondIncrement
        {
            get
            {
                var tp = (nxTimePickerControl)pickerControl;
                return tp.millisecondIncrement;
            }
            set
            {
                var tp = (nxTimePickerControl)pickerControl;
                tp.millisecondIncrement = value;
            }
        }

        /// <summary>
        /// Gets/sets the time value
        /// </summary>
        [Category("WelroNix")]
        public TimeSpan Value
        {
            get
            {
                var tp = (nxTimePickerControl)pickerControl;
                return tp.Value;
            }
            set
            {
                var tp = (nxTimePickerControl)pickerControl;
                tp.Value = value;
            }
        }

        /// <summary>
        /// Unlike the file picker, this also raises the value-changed event, so calling Refresh
        /// notifies listeners even when the time did not change.
        /// </summary>
        public override void Refresh()
        {
            SetSideButtonBounds();
            onValueChanged(new EventArgs());
        }

        #endregion

        #region Protected Members
       
        protected override InxPickerControl CreatePickerControl()
        {
            var clockControl = new nxTimePickerControl(this);
            return clockControl;
        }

        /// <summary>
        /// The drop-down is prepared on every drop, not once, so it reflects settings changed since
        /// the last opening.
        /// </summary>
        protected override void BeforeDrop()
        {
            PrepareDropDown();
        }

        /// <summary>
        /// Nothing is applied when no row is selected, so closing without a choice keeps the
        /// previous time.
        /// </summary>
        protected override void DropDownControl_Close(object sender, EventArgs e)
        {
            // DateTime.Parse throws on text it cannot read as a date or time; only its time-of-day
            // part is kept.
            if (SelectedRow != null)
                    this.Value = DateTime.Parse(this.EditorValue).TimeOfDay;
        }
        #endregion
    }
}
