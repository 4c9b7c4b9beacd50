/*
 * Holds a time of day as the picker's Value. Its settings choose which clock parts and tabs appear
 * and the step for each unit. The drop-down is an nxTimePickerControl created on demand and sized
 * to its columns just before each drop. When the drop-down closes, the edited time from its inner
 * time control becomes the new Value if it differs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;

namespace WelroNix
{
	[ToolboxItem(true)]
	public class nxTimePicker : nxBasePicker, InxTimePickerProperties, InxBasePickerproperties
	{
		
		public nxTimePicker() : base()
		{
			// A new picker starts at the current time of day, not at DefaultTimeStamp.
			this.Value = DateTime.Now.TimeOfDay;
		}

		[System.ComponentModel.Category("WelroNix")]
		[System.ComponentModel.DefaultValue(WelroNix.ClockParts.Hours | WelroNix.ClockParts.Minutes | WelroNix.ClockParts.Seconds)]
		[TypeConverter(typeof(WelroNix.NorsaLia.nxFlagsEnumTypeConverter))]
		public ClockParts clockParts
		{
			get { return Me_clockParts; }
			set { Me_clockParts = value; }
		}
		[System.ComponentModel.Category("WelroNix")]
		[System.ComponentModel.DefaultValue(WelroNix.ClockTabs.Both)]
		public ClockTabs clockTabs
		{
			get { return Me_clockTabs; }
			set { Me_clockTabs = value; }
		}
		[System.ComponentModel.Category("WelroNix")]
		[System.ComponentModel.DefaultValue(1)]
		public int hourIncrement
		{
			get { return Me_hourIncrement; }
			set { Me_hourIncrement = value; }
		}
		[System.ComponentModel.Category("WelroNix")]
		[System.ComponentModel.DefaultValue(1)]
		public int minuteIncrement
		{
			get { return Me_minuteIncrement; }
			set { Me_minuteIncrement = value; }
		}
		[System.ComponentModel.Category("WelroNix")]
		[System.ComponentModel.DefaultValue(1)]
		public int secondIncrement
		{
			get { return Me_secondIncrement; }
			set { Me_secondIncrement = value; }
		}
		[System.ComponentModel.Category("WelroNix")]
		[System.ComponentModel.DefaultValue(1)]
		public int millisecondIncrement
		{
			get { return Me_millisecondIncrement; }
			set { Me_millisecondIncrement = value; }
		}
		[System.ComponentModel.Category("WelroNix")]
		public TimeSpan Value
		{
			// DefaultTimeStamp is returned while no value has been stored in the style property.
			get { return this.getValueStyleProperty<TimeSpan>(strValueProp, this.DefaultTimeStamp); }
			set
			{
				if (setValueStyleProperty(strValueProp, value)) this.Invalidate();
			}
		}



		public override void Refresh() { if (this.pickerControl != null) pickerControl.Refresh(); }


		protected override InxPickerControl CreatePickerControl()
		{
			nxTimePickerControl tp = new nxTimePickerControl(this);
			return tp;
		}

    /// <summary>
    /// The drop-down is resized to the current column layout each time before it opens.
    /// </summary>
    protected override void BeforeDrop()
    {
		  (pickerControl as nxTimePickerControl).AdjustSizeForColumns();
    }
		protected override void DropDownControl_Close(object sender, EventArgs e)
		{
			base.DropDownControl_Close(sender, e);
			IInputState theTimePart = this.DropDownControl.GetTimePickerControl.nxTimeControl1.EditDateTime;
			if (theTimePart != null)
			{
				// Each part is wrapped into range and milliseconds are dropped; for example, hour
				// 25, minute 61, second 5 gives 01:01:05.
				TimeSpan tp = new TimeSpan(theTimePart.Hour % 24, theTimePart.Minute % 60, theTimePart.Second % 60);
				if (tp != Value) Value = tp;
			}
			else
			{
				// With no edited time, a closing list box that has no selected item resets Value
				// to the current time.
				if ((sender as nxListBox).SelectedIndex < 0) Value = System.DateTime.Now.TimeOfDay;
			}
		}
	}
}
