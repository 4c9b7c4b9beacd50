/*
 * A drop-down panel for choosing a time of day. It has numeric up-down boxes on a "Numeric" tab
 * and track bars on a "Track" tab, one each for hours, minutes, seconds and milliseconds. The
 * Value getter builds a TimeSpan from the four boxes, and the setter writes its parts back into
 * them. Moving a track bar copies its value into the matching box and then reports the new time
 * through DoValueChange. clockParts shows or hides each box-and-bar pair, clockTabs enables the
 * tabs, the increment properties set step sizes, and the "Now" button loads the current time into
 * the boxes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WelroNix.NorsaLia;

namespace WelroNix
{
	/// <summary>
	/// Summary description for nxTimePickerControl.
	/// </summary>
	[ToolboxItem(true)]
	public class nxTimePickerControl : nxBasePickerControl, InxTimePickerProperties
	{
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TextBox textBox1;
		private WelroNix.nxNumericUpDown edtHours;
		private WelroNix.nxNumericUpDown edtMilliseconds;
		private WelroNix.nxNumericUpDown edtMinutes;
		private WelroNix.nxNumericUpDown edtSeconds;
		private WelroNix.nxPromptLabel nxPromptLabel1;
		private WelroNix.nxPromptLabel nxPromptLabel2;
		private WelroNix.nxPromptLabel nxPromptLabel3;
		private WelroNix.nxPromptLabel nxPromptLabel4;
		private WelroNix.nxTabControl tabControl1;
        private WelroNix.nxPromptLabel nxPromptLabel9;
        private WelroNix.nxTrackBar trackMilliseconds;
        private WelroNix.nxPromptLabel nxPromptLabel7;
        private WelroNix.nxTrackBar trackSeconds;
        private WelroNix.nxPromptLabel nxPromptLabel6;
        private WelroNix.nxTrackBar trackMinutes;
        private WelroNix.nxPromptLabel nxPromptLabel5;
        private WelroNix.nxTrackBar trackHours;

		public nxTimePickerControl()
		{
			InitializeComponent();
			// Applies the default clockParts and clockTabs once InitializeComponent has made the
			// controls; without this call the milliseconds box and bar would stay visible.
			DoInitPickerControl();
		}

		public nxTimePickerControl(System.Windows.Forms.Control Owner, System.Windows.Forms.Control[] ExtraControls):this()
		{
			DoInitBaseControl(Owner, ExtraControls);
			BringToFront();
			this.Refresh();
		}

		[Category("WelroNix"), DefaultValue(ClockParts.Hours | ClockParts.Minutes | 
			 ClockParts.Seconds),TypeConverter(typeof(WelroNix.NorsaLia.nxFlagsEnumTypeConverter))]
		public ClockParts	clockParts
		{
			get{return FClockParts;}
			set
			{
				// This setter and the others below act only when the value differs.
				if (FClockParts != value)
				{
					FClockParts = value;
					DoEnableParts();
				}
			}
		}

		[Category("WelroNix"), DefaultValue(ClockTabs.Both)]
		public ClockTabs clockTabs
		{
			get{return FClockTabs;}
			set{if (FClockTabs != value)
				{
					FClockTabs = value;
					DoEnableTabs();
				}}
		}

        [Category("WelroNix"), DefaultValue(1)]
		public int hourIncrement
		{
			get{return FHourIncrement;}
			// Zero or negative increments are ignored, so hourIncrement = 0 leaves the previous
			// step in place.
			set{if ((FHourIncrement != value)&&
					value> 0)
				{
					FHourIncrement = value;
					DoSetIncrements();
				}}
		}

		[Category("WelroNix"), DefaultValue(1)]
		public int minuteIncrement
		{
			get{return FMinuteIncrement;}
			set{if ((FMinuteIncrement != value)&&(value > 0))
				{
					FMinuteIncrement = value;
					DoSetIncrements();
				}}
		}

        [Category("WelroNix"), DefaultValue(1)]
		public int secondIncrement
		{
			get{return FSecondIncrement;}
			set{if((FSecondIncrement != value)&&(value>0))
				{
					FSecondIncrement = value;
					DoSetIncrements();
				}}
		}

		[Category("WelroNix"), DefaultValue(1)]
		public int millisecondIncrement
		{
			get{return FMillisecondIncrement;}
			set{if ((FMillisecondIncrement != value)&&(value>0))
				{
					FMillisecondIncrement = value;
					DoSetIncrements();
				}}
		}
		
        [Category("WelroNix")]
        public TimeSpan Value
		{
			get{return FieldsToTimeSpan();} 
			set{ if (Value != value)
				 {
					 TimeSpanToFields(value);
                     FValue = value;
				 }}
		}
		
     #region E/Vs
     private void button1_Click(object sender, EventArgs e)
		{
			// Builds a TimeSpan with zero days from the current clock time, so the date part is
			// dropped; 14:07:09.320 gives 14 h, 7 min, 9 s and 320 ms in the boxes.
			TimeSpan LTime = new System.TimeSpan(0, System.DateTime.Now.Hour, System.DateTime.Now.Minute, System.DateTime.Now.Second, System.DateTime.Now.Millisecond);
			TimeSpanToFields (LTime);
		}

	
		private void track_ValueChanged(object sender, System.EventArgs e)
		{
			if (sender is nxTrackBar)
			{
				nxNumericUpDown edt=null;
				// Finds the box paired with the bar that moved. Any other sender leaves edt null,
				// and the time is only recomputed.
				if (sender == trackHours) edt=edtHours;
				else if (sender == trackMinutes) edt=edtMinutes;
				else if (sender == trackSeconds) edt=edtSeconds;
				else if (sender == trackMilliseconds) edt=edtMilliseconds;
				if (edt != null)
					edt.Value = ((nxTrackBar)sender).Value;
			}
			// This runs for every sender, so each bar move reports the time built from all four
			// boxes.
			DoValueChange(FieldsToTimeSpan());
		}
		#endregion

		private void edt_TextChanged(object sender, System.EventArgs e)
		{

		}

		#region Private
		private void DoInitPickerControl()
		{
			DoEnableParts();
			DoEnableTabs();
		}

        void DoSetIncrements()
        {
            // Bars take the step as LargeChange and boxes take it as Increment. With
            // minuteIncrement 15, a page click moves the minute bar by 15 and the up/down arrows
            // step the box by 15.
            trackHours.LargeChange = hourIncrement;
            trackMinutes.LargeChange = minuteIncrement;
            trackMilliseconds.LargeChange = millisecondIncrement;
            trackSeconds.LargeChange = secondIncrement;

            edtHours.Increment = hourIncrement;
            edtMinutes.Increment = minuteIncrement;
            edtMilliseconds.Increment = millisecondIncrement;
            edtSeconds.Increment = secondIncrement;
        }
        private void DoEnableParts()
		{
            // Each part's box and bar are shown only when its flag bit is set in clockParts. With
            // the default flags, the milliseconds pair is hidden.
            edtHours.Visible = (clockParts & ClockParts.Hours) != 0;
            edtMinutes.Visible = (clockParts & ClockParts.Minutes) != 0;
            edtSeconds.Visible = (clockParts & ClockParts.Seconds) != 0;
            edtMilliseconds.Visible = (clockParts & ClockParts.Milliseconds) != 0;
            trackHours.Visible = (clockParts & ClockParts.Hours) != 0;
            trackMinutes.Visible = (clockParts & ClockParts.Minutes) != 0;
            trackSeconds.Visible = (clockParts & ClockParts.Seconds) != 0;
            trackMilliseconds.Visible = (clockParts & ClockParts.Milliseconds) != 0;
        }


		void DoEnableTabs()
		{
			// A tab whose flag is clear stays visible but is disabled.
			tabPage1.Enabled = (clockTabs & ClockTabs.Numeric) != 0;
			tabPage2.Enabled = (clockTabs & ClockTabs.Track) != 0;
		}

		private TimeSpan FieldsToTimeSpan()
		{
			TimeSpan Result = new System.TimeSpan(0);
		
			// The TimeSpan(long) constructor counts 100 ns ticks, so one millisecond is 10,000
			// ticks and 250 ms is 2,500,000. Adding 30 s, 5 min and 13 h then gives 13:05:30.250.
			Result = Result.Add(new System.TimeSpan((int)edtMilliseconds.Value*10000));
			Result = Result.Add(new System.TimeSpan(0, 0, (int)edtSeconds.Value));
			Result = Result.Add(new System.TimeSpan( 0,(int)edtMinutes.Value, 0));
			Result= Result.Add(new System.TimeSpan((int)edtHours.Value, 0, 0));

			return Result;
		}

		/// <summary>
		/// Lays out both tabs. Every track bar's ValueChanged goes to track_ValueChanged and every
		/// box's TextChanged goes to edt_TextChanged. The box maxima are 23 for hours, 59 for
		/// minutes and seconds, and 999 for milliseconds.
		/// </summary>
		private void InitializeComponent()
		{
			this.trackMilliseconds = new WelroNix.nxTrackBar();
			this.nxPromptLabel9 = new WelroNix.nxPromptLabel();
			this.trackSeconds = new WelroNix.nxTrackBar();
			this.nxPromptLabel7 = new WelroNix.nxPromptLabel();
			this.trackMinutes = new WelroNix.nxTrackBar();
			this.nxPromptLabel6 = new WelroNix.nxPromptLabel();
			this.trackHours = new WelroNix.nxTrackBar();
			this.nxPromptLabel5 = new WelroNix.nxPromptLabel();
			this.button1 = new System.Windows.Forms.Button();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.nxPromptLabel1 = new WelroNix.nxPromptLabel();
			this.nxPromptLabel2 = new WelroNix.nxPromptLabel();
			this.nxPromptLabel3 = new WelroNix.nxPromptLabel();
			this.nxPromptLabel4 = new WelroNix.nxPromptLabel();
			this.edtSeconds = new WelroNix.nxNumericUpDown();
			this.edtHours = new WelroNix.nxNumericUpDown();
			this.edtMilliseconds = new WelroNix.nxNumericUpDown();
			this.edtMinutes = new WelroNix.nxNumericUpDown();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.tabControl1 = new WelroNix.nxTabControl();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// trackMilliseconds
			// 
			this.trackMilliseconds.ChangedInterval = 1;
			this.trackMilliseconds.LargeChange = 1;
			this.trackMilliseconds.Location = new System.Drawing.Point(16, 94);
			this.trackMilliseconds.Name = "trackMilliseconds";
			this.trackMilliseconds.Size = new System.Drawing.Size(115, 23);
			this.trackMilliseconds.SmallChange = 1;
			this.trackMilliseconds.TabIndex = 15;
			this.trackMilliseconds.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackMilliseconds.ValueChanged += new System.EventHandler(this.track_ValueChanged);
			// 
			// nxPromptLabel9
			// 
			this.nxPromptLabel9.AutoSize = true;
			this.nxPromptLabel9.Location = new System.Drawing.Point(13, 74);
			this.nxPromptLabel9.Name = "nxPromptLabel9";
			this.nxPromptLabel9.Size = new System.Drawing.Size(81, 13);
			this.nxPromptLabel9.TabIndex = 10;
			this.nxPromptLabel9.Text = "Milliseconds (/n)";
			// 
			// trackSeconds
			// 
			this.trackSeconds.ChangedInterval = 1;
			this.trackSeconds.LargeChange = 1;
			this.trackSeconds.Location = new System.Drawing.Point(16, 46);
			this.trackSeconds.Name = "trackSeconds";
			this.trackSeconds.Size = new System.Drawing.Size(115, 23);
			this.trackSeconds.SmallChange = 1;
			this.trackSeconds.TabIndex = 2;
			this.trackSeconds.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackSeconds.ValueChanged += new System.EventHandler(this.track_ValueChanged);
			// 
			// nxPromptLabel7
			// 
			this.nxPromptLabel7.AutoSize = true;
			this.nxPromptLabel7.Location = new System.Drawing.Point(13, 26);
			this.nxPromptLabel7.Name = "nxPromptLabel7";
			this.nxPromptLabel7.Size = new System.Drawing.Size(50, 13);
			this.nxPromptLabel7.TabIndex = 5;
			this.nxPromptLabel7.Text = "Seconds";
			// 
			// trackMinutes
			// 
			this.trackMinutes.ChangedInterval = 1;
			this.trackMinutes.LargeChange = 1;
			this.trackMinutes.Location = new System.Drawing.Point(152, 94);
			this.trackMinutes.Name = "trackMinutes";
			this.trackMinutes.Size = new System.Drawing.Size(115, 23);
			this.trackMinutes.SmallChange = 1;
			this.trackMinutes.TabIndex = 14;
			this.trackMinutes.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackMinutes.ValueChanged += new System.EventHandler(this.track_ValueChanged);
			// 
			// nxPromptLabel6
			// 
			this.nxPromptLabel6.AutoSize = true;
			this.nxPromptLabel6.Location = new System.Drawing.Point(156, 26);
			this.nxPromptLabel6.Name = "nxPromptLabel6";
			this.nxPromptLabel6.Size = new System.Drawing.Size(44, 13);
			this.nxPromptLabel6.TabIndex = 10;
			this.nxPromptLabel6.Text = "Hour(s)";
			// 
			// trackHours
			// 
			this.trackHours.ChangedInterval = 1;
			this.trackHours.LargeChange = 1;
			this.trackHours.Location = new System.Drawing.Point(152, 46);
			this.trackHours.Name = "trackHours";
			this.trackHours.Size = new System.Drawing.Size(115, 23);
			this.trackHours.SmallChange = 1;
			this.trackHours.TabIndex = 12;
			this.trackHours.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackHours.ValueChanged += new System.EventHandler(this.track_ValueChanged);
			// 
			// nxPromptLabel5
			// 
			this.nxPromptLabel5.AutoSize = true;
			this.nxPromptLabel5.Location = new System.Drawing.Point(153, 74);
			this.nxPromptLabel5.Name = "nxPromptLabel5";
			this.nxPromptLabel5.Size = new System.Drawing.Size(46, 13);
			this.nxPromptLabel5.TabIndex = 8;
			this.nxPromptLabel5.Text = "Minute(s)";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(23, 2);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(246, 26);
			this.button1.TabIndex = 5;
			this.button1.Text = "Now";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.nxPromptLabel1);
			this.tabPage1.Controls.Add(this.nxPromptLabel2);
			this.tabPage1.Controls.Add(this.nxPromptLabel3);
			this.tabPage1.Controls.Add(this.nxPromptLabel4);
			this.tabPage1.Controls.Add(this.edtSeconds);
			this.tabPage1.Controls.Add(this.edtHours);
			this.tabPage1.Controls.Add(this.edtMilliseconds);
			this.tabPage1.Controls.Add(this.edtMinutes);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(262, 160);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Numeric";
			// 
			// nxPromptLabel1
			// 
			this.nxPromptLabel1.AutoSize = true;
			this.nxPromptLabel1.Location = new System.Drawing.Point(16, 16);
			this.nxPromptLabel1.Name = "nxPromptLabel1";
			this.nxPromptLabel1.Size = new System.Drawing.Size(50, 13);
			this.nxPromptLabel1.TabIndex = 0;
			this.nxPromptLabel1.Text = "Seconds";
			// 
			// nxPromptLabel2
			// 
			this.nxPromptLabel2.AutoSize = true;
			this.nxPromptLabel2.Location = new System.Drawing.Point(17, 72);
			this.nxPromptLabel2.Name = "nxPromptLabel2";
			this.nxPromptLabel2.Size = new System.Drawing.Size(81, 13);
			this.nxPromptLabel2.TabIndex = 1;
			this.nxPromptLabel2.Text = "Milliseconds (/n)";
			// 
			// nxPromptLabel3
			// 
			this.nxPromptLabel3.AutoSize = true;
			this.nxPromptLabel3.Location = new System.Drawing.Point(156, 16);
			this.nxPromptLabel3.Name = "nxPromptLabel3";
			this.nxPromptLabel3.Size = new System.Drawing.Size(46, 13);
			this.nxPromptLabel3.TabIndex = 2;
			this.nxPromptLabel3.Text = "Minute(s)";
			// 
			// nxPromptLabel4
			// 
			this.nxPromptLabel4.AutoSize = true;
			this.nxPromptLabel4.Location = new System.Drawing.Point(156, 72);
			this.nxPromptLabel4.Name = "nxPromptLabel4";
			this.nxPromptLabel4.Size = new System.Drawing.Size(44, 13);
			this.nxPromptLabel4.TabIndex = 3;
			this.nxPromptLabel4.Text = "Hour(s)";
			// 
			// edtSeconds
			// 
			this.edtSeconds.Increment = new System.Decimal(new int[] {
																		 1,
																		 0,
																		 0,
																		 0});
			this.edtSeconds.Location = new System.Drawing.Point(19, 40);
			this.edtSeconds.Maximum = new System.Decimal(new int[] {
																	   59,
																	   0,
																	   0,
																	   0});
			this.edtSeconds.Name = "edtSeconds";
			this.edtSeconds.Size = new System.Drawing.Size(81, 20);
			this.edtSeconds.TabIndex = 0;
			this.edtSeconds.TextChanged += new System.EventHandler(this.edt_TextChanged);
			// 
			// edtHours
			// 
			this.edtHours.Location = new System.Drawing.Point(159, 96);
			this.edtHours.Maximum = new System.Decimal(new int[] {
																	 23,
																	 0,
																	 0,
																	 0});
			this.edtHours.Name = "edtHours";
			this.edtHours.Size = new System.Drawing.Size(81, 20);
			this.edtHours.TabIndex = 3;
			this.tooltips.SetToolTip(this.edtHours, "value between 0 and 23");
			this.edtHours.TextChanged += new System.EventHandler(this.edt_TextChanged);
			// 
			// edtMilliseconds
			// 
			this.edtMilliseconds.Increment = new System.Decimal(new int[] {
																			  1,
																			  0,
																			  0,
																			  0});
			this.edtMilliseconds.Location = new System.Drawing.Point(20, 96);
			this.edtMilliseconds.Maximum = new System.Decimal(new int[] {
																			999,
																			0,
																			0,
																			0});
			this.edtMilliseconds.Name = "edtMilliseconds";
			this.edtMilliseconds.Size = new System.Drawing.Size(81, 20);
			this.edtMilliseconds.TabIndex = 2;
			this.tooltips.SetToolTip(this.edtMilliseconds, "value between 0 and 999");
			this.edtMilliseconds.TextChanged += new System.EventHandler(this.edt_TextChanged);
			// 
			// edtMinutes
			// 
			this.edtMinutes.Location = new System.Drawing.Point(160, 40);
			this.edtMinutes.Maximum = new System.Decimal(new int[] {
																	   59,
																	   0,
																	   0,
																	   0});
			this.edtMinutes.Name = "edtMinutes";
			this.edtMinutes.Size = new System.Drawing.Size(81, 20);
			this.edtMinutes.TabIndex = 1;
			this.tooltips.SetToolTip(this.edtMinutes, "value between 0 and 59");
			this.edtMinutes.TextChanged += new System.EventHandler(this.edt_TextChanged);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.textBox1);
			this.tabPage2.Controls.Add(this.trackMilliseconds);
			this.tabPage2.Controls.Add(this.nxPromptLabel9);
			this.tabPage2.Controls.Add(this.trackSeconds);
			this.tabPage2.Controls.Add(this.nxPromptLabel7);
			this.tabPage2.Controls.Add(this.trackMinutes);
			this.tabPage2.Controls.Add(this.nxPromptLabel6);
			this.tabPage2.Controls.Add(this.trackHours);
			this.tabPage2.Controls.Add(this.nxPromptLabel5);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(262, 160);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Track";
			// 
			// textBox1
			// 
			this.textBox1.BackColor = System.Drawing.SystemColors.Window;
			this.textBox1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.textBox1.Location = new System.Drawing.Point(11, 12);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(235, 20);
			this.textBox1.TabIndex = 0;
			this.textBox1.Text = "Edit Values";
			// 
			// tabControl1
			// 
			this.tabControl1.ItemSize = new System.Drawing.Size(42, 18);
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.tabControl1.Location = new System.Drawing.Point(0, 28);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(270, 186);
			this.tabControl1.TabIndex = 7;
			// 
			// nxTimePickerControl
			// 
			this.Controls.Add(this.button1);
			this.Controls.Add(this.tabControl1);
			this.Name = "nxTimePickerControl";
			this.Size = new System.Drawing.Size(270, 215);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Private
		/// <summary>
		/// Hours, minutes and seconds come from the TimeSpan's components, so any days are dropped;
		/// Milliseconds is at most 999 and fills the millisecond box one unit per millisecond.
		/// </summary>
		private void TimeSpanToFields(TimeSpan timeSpan)
		{
			// Only the boxes are set here, and the bars are not moved; a span of 1.02:03:04.5
			// fills them with 2, 3, 4 and 500.
			edtHours.Value =timeSpan.Hours;
			edtMinutes.Value = timeSpan.Minutes;
			edtSeconds.Value = timeSpan.Seconds;
			edtMilliseconds.Value= timeSpan.Milliseconds;
		}
		#endregion

		#region Locals
		/// <summary>
		/// These defaults match the DefaultValue attributes: hours, minutes and seconds are on,
		/// milliseconds are off, both tabs are enabled, and every step is 1.
		/// </summary>
		private ClockParts FClockParts = ClockParts.Hours | ClockParts.Minutes | ClockParts.Seconds;
		private ClockTabs FClockTabs = ClockTabs.Both;
		private int FHourIncrement = 1;
		private int FMinuteIncrement =1;
		private int FSecondIncrement = 1;
		private int FMillisecondIncrement = 1;
		#endregion
		
	}
}
