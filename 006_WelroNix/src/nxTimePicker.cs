/*
 * A drop-down time picker whose Value holds a time of day. CreatePickerControl builds a
 * nxTimePickerControl, and BeforeDrop sizes it to the picker and refills its hour, minute, second
 * and AM/PM lists. On OK, DropDownControl_Close calls UpdateTime, copies the control's time back
 * and raises the value-changed event. The clock-part, tab and increment properties are only stored
 * here; nothing in this class passes them to the drop-down.
 */
namespace WelroNix
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	[ToolboxItem( true )]
	public class nxTimePicker : nxBasePicker, InxTimePickerProperties, InxBasePickerproperties
	{

		public nxTimePicker()
		{
			// The starting value is the local time of day when the picker is constructed.
			Value = System.DateTime.Now.TimeOfDay;
		}
		
		#region " Props "
		
		/// <summary>
		/// The flags converter lets the designer edit combinations of ClockParts; the default is
		/// hours, minutes and seconds together.
		/// </summary>
		[Category("WelroNix"), DefaultValue(typeof(ClockParts), "Hours,Minutes,Seconds"), TypeConverterAttribute(typeof(WelroNix.NorsaLia.nxFlagsEnumTypeConverter))]
		public ClockParts clockParts { get; set; }
		
		[Category("WelroNix"), DefaultValue( ClockTabs.Both )]
		public ClockTabs clockTabs { get; set; }
		
		[Category("WelroNix")]
		[DefaultValue(1)]
		public int hourIncrement { get; set; }
		
		[Category("WelroNix")]
		[DefaultValue(1)]
		public int minuteIncrement { get; set; }
		
		[Category("WelroNix")]
		[DefaultValue(1)]
		public int secondIncrement { get; set; }
		
		[Category("WelroNix")]
		[DefaultValue(1)]
		public int millisecondIncrement { get; set; }
		
		[Category( "WelroNix" )]
		public System.TimeSpan Value { get; set; }
		
				
		#endregion

		
		#region " Methods "
		public override void Refresh()
		{
			base.Refresh();
		}

		#endregion

		#region " Underlying Base Class Overrides "
		
		protected override InxPickerControl CreatePickerControl()
		{
		    return new nxTimePickerControl(this, new Control[] { this});
		}

		/// <summary>
		/// Runs before every drop. It matches the drop-down width to the picker, then clears and
		/// refills each list so repeated drops do not append duplicates. Hours run 0 to 23; minutes
		/// and seconds run 0 to 59.
		/// </summary>
		protected override void BeforeDrop()
		{
			this.DropDownControl.Width = this.Width;
			
			(this.DropDownControl as nxTimePickerControl ).hoursBox.Items.Clear();
			for( int index=0; index<=23; index++ )
			{
				( this.DropDownControl as nxTimePickerControl ).hoursBox.Items.Add( index.ToString() );
			}
			
			( this.DropDownControl as nxTimePickerControl ).minutesBox.Items.Clear();
			for( int index=0; index<=59; index++ )
			{
				( this.DropDownControl as nxTimePickerControl ).minutesBox.Items.Add( index.ToString() );
			}
			
			( this.DropDownControl as nxTimePickerControl ).secondsBox.Items.Clear();
			for( int index=0; index<=59; index++ )
			{
				( this.DropDownControl as nxTimePickerControl ).secondsBox.Items.Add( index.ToString() );
			}
			
			( this.DropDownControl as nxTimePickerControl ).merIndicatorBox.Items.Clear();
			( this.DropDownControl as nxTimePickerControl ).merIndicatorBox.Items.Add( "AM" );
			( this.DropDownControl as nxTimePickerControl ).merIndicatorBox.Items.Add( "PM" );
		}


		protected override void DropDownControl_Close(object sender, EventArgs e)
		{
			if ( this.DropDownControl.DialogResult == DialogResult.OK )
			{
				( this.DropDownControl as nxTimePickerControl ).UpdateTime();
				// UpdateTime runs before Value is read; swapping the two would read the control's
				// Value before that call has taken effect.
				this.Value = ( this.DropDownControl as nxTimePickerControl ).Value;
				OnValueChanged( EventArgs.Empty );
			}
		}

		#endregion
	}
}
