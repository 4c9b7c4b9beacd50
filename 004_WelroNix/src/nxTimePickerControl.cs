/*
 * A drop-down for picking a time of day, with a numeric up-down and a track bar for each of hours,
 * minutes, seconds and milliseconds, spread over two tabs. Value is never stored: the getter
 * builds a TimeSpan from the up-downs, and the setter writes the components into both sets of
 * controls. A track bar change is copied to its up-down. An up-down text change copies all
 * up-downs to the track bars and pushes the time text to ParentControl.Text when it differs from
 * the last one written.
 */
using System;
 using System.Windows.Forms;
 using System.Drawing;
 using System.Drawing.Design;
 using System.ComponentModel;
 using System.ComponentModel.Design;
 using System.Drawing.Drawing2D;
 using System.Drawing.Imaging;
 using System.Windows.Forms.VisualStyles;
 
namespace WelroNix
{
  [ToolboxItem(true)]
  public class nxTimePickerControl : nxBasePickerControl,  InxTimePickerProperties, InxBasePickerproperties
  {
  #region Local Fields (TimeSpanPicker) 
  
  
    /// <summary>
    /// Only the clockParts and clockTabs setters apply these flags, so the controls keep their
    /// designer state until those properties are assigned.
    /// </summary>
    ClockParts FClockParts = (ClockParts.Hours | ClockParts.Minutes | ClockParts.Seconds);
    ClockTabs  FClockTabs = ClockTabs.Both;
  
    int FHourIncrement = 1;
    int FMinuteIncrement = 1;
    int FSecondIncrement = 1;
    int FMillisecondIncrement = 1;
  
  
    private nxPromptLabel nxPromptLabel1;
    private nxPromptLabel nxPromptLabel2;
    private nxPromptLabel nxPromptLabel3;
    private nxPromptLabel nxPromptLabel4;
    private System.Windows.Forms.Button button1;
    private nxNumericUpDown edtHours;
    private nxNumericUpDown edtMilliseconds;
    private nxNumericUpDown edtMinutes;
    private nxNumericUpDown edtSeconds;
    private System.Windows.Forms.TextBox textBox1;
  #endregion
    private nxTrackBar trackHours;
    private nxPromptLabel nxPromptLabel5;
    private nxTrackBar trackMinutes;
    private nxPromptLabel nxPromptLabel6;
    private nxTrackBar trackSeconds;
    private nxPromptLabel nxPromptLabel7;
    private nxTrackBar trackMilliseconds;
    private nxPromptLabel nxPromptLabel9;
    private nxTabControl tabControl1;
    private TabPage tabPage1;
    private TabPage tabPage2;
 #region Constructors (TimeSpanPicker)
   /// <summary>
   /// InitializeComponent must run first so the field controls exist.
   /// </summary>
   public nxTimePickerControl() : base()
   {
     InitializeComponent();
     DoInitPickerControl();
   }
   
   public nxTimePickerControl(Control Owner, Control[] ExtraControls) : this()
   {
     DoInitBaseControl(Owner, ExtraControls);
     BringToFront();
     Refresh();
   }
 #endregion
 #region Private Methods (TimeSpanPicker)
   /// <summary>
   /// Closing hands back to the picker, which copies Value in its close handler.
   /// </summary>
   private void button1_Click(object sender, EventArgs e)
   {
     Close();
   }
   
   
    private void DoInitPickerControl()
    {
    }
   
    private void DoSetIncrements()
    {
		edtHours.Increment = FHourIncrement;
		edtMinutes.Increment  = FMinuteIncrement;
		edtSeconds.Increment   = FSecondIncrement;
		edtMilliseconds.Increment =  FMillisecondIncrement;
    }
   
    private void DoEnableParts()
    {
      // With no parent, or a disabled one, every control is disabled. Otherwise a part's up-down
      // and track bar are enabled only if its flag is in clockParts; Hours|Minutes, for example,
      // disables the seconds and milliseconds controls.
      bool FEE = ParentControl != null && ParentControl.Enabled;
      bool FHE = FEE && (((ClockParts.Hours & (ClockParts)FClockParts) == ClockParts.Hours));
      bool FME = FEE && (((ClockParts.Minutes & (ClockParts)FClockParts) == ClockParts.Minutes));
      bool FSE = FEE && (((ClockParts.Seconds & (ClockParts)FClockParts) == ClockParts.Seconds));
      bool FIE = FEE && (((ClockParts.Milliseconds & (ClockParts)FClockParts) == ClockParts.Milliseconds));
		trackHours.Enabled = FHE;
		trackMinutes.Enabled = FME;
		trackSeconds.Enabled = FSE;
		trackMilliseconds.Enabled = FIE;
		edtHours.Enabled = FHE;
		edtMinutes.Enabled = FME;
		edtSeconds.Enabled = FSE;
		edtMilliseconds.Enabled = FIE;
    }
   
    /// <summary>
    /// Page 0 holds the up-downs and follows the Bubbles flag; page 1 holds the track bars and
    /// follows TrackBars.
    /// </summary>
    private void DoEnableTabs()
    {
		tabControl1.TabPages[0].Enabled = (ClockTabs.Bubbles & FClockTabs) == ClockTabs.Bubbles;
		tabControl1.TabPages[0].Visible = (ClockTabs.Bubbles & FClockTabs) == ClockTabs.Bubbles;
		tabControl1.TabPages[1].Enabled = (ClockTabs.TrackBars & FClockTabs) == ClockTabs.TrackBars;
		tabControl1.TabPages[1].Visible = (ClockTabs.TrackBars & FClockTabs) == ClockTabs.TrackBars;
    }
   
    /// <summary>
    /// Days are always 0, and the designer maxima (23, 59, 59, 999) keep the result under one day;
    /// 9, 5, 30 and 250 give 09:05:30.2500000.
    /// </summary>
    private  TimeSpan FieldsToTimeSpan()
    {
      return new TimeSpan(0, (int)edtHours.Value, (int)edtMinutes.Value, (int)edtSeconds.Value, (int)edtMilliseconds.Value);
    }
    
    
   /// <summary>
   /// The OK button closes the drop-down; textBox1 is hidden and only remembers the last text sent
   /// to the parent.
   /// </summary>
   private void InitializeComponent()
   {
     this.button1 = new System.Windows.Forms.Button();
     this.edtHours = new WelroNix.nxNumericUpDown();
     this.edtMilliseconds = new WelroNix.nxNumericUpDown();
     this.edtMinutes = new WelroNix.nxNumericUpDown();
     this.edtSeconds = new WelroNix.nxNumericUpDown();
     this.nxPromptLabel1 = new WelroNix.nxPromptLabel();
     this.nxPromptLabel2 = new WelroNix.nxPromptLabel();
     this.nxPromptLabel3 = new WelroNix.nxPromptLabel();
     this.nxPromptLabel4 = new WelroNix.nxPromptLabel();
     this.textBox1 = new System.Windows.Forms.TextBox();
     this.trackHours = new WelroNix.nxTrackBar();
     this.trackMilliseconds = new WelroNix.nxTrackBar();
     this.trackMinutes = new WelroNix.nxTrackBar();
     this.trackSeconds = new WelroNix.nxTrackBar();
     this.nxPromptLabel5 = new WelroNix.nxPromptLabel();
     this.nxPromptLabel6 = new WelroNix.nxPromptLabel();
     this.nxPromptLabel7 = new WelroNix.nxPromptLabel();
     this.nxPromptLabel9 = new WelroNix.nxPromptLabel();
     this.tabControl1 = new WelroNix.nxTabControl();
     this.tabPage1 = new System.Windows.Forms.TabPage();
     this.tabPage2 = new System.Windows.Forms.TabPage();
     ((System.ComponentModel.ISupportInitialize)(this.trackHours)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(this.trackMilliseconds)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(this.trackMinutes)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(this.trackSeconds)).BeginInit();
     this.tabControl1.SuspendLayout();
     this.tabPage1.SuspendLayout();
     this.tabPage2.SuspendLayout();
     this.SuspendLayout();
     // 
     // button1
     // 
     this.button1.BackColor = System.Drawing.Color.Transparent;
     this.button1.Enabled = true;
     this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
     this.button1.Location = new System.Drawing.Point(37, 107);
     this.button1.Name = "button1";
     this.button1.Size = new System.Drawing.Size(66, 30);
     this.button1.TabIndex = 0;
     this.button1.TabStop = false;
     this.button1.Text = "OK";
     this.button1.UseVisualStyleBackColor = false;
     this.button1.Visible = true;
     this.button1.Click += new System.EventHandler(this.button1_Click);
     // 
     // edtHours
     // 
     this.edtHours.Location = new System.Drawing.Point(118, 12);
     this.edtHours.Maximum = new decimal(new int[] {
     23,
     0,
     0,
     0});
     this.edtHours.Name = "edtHours";
     this.edtHours.Size = new System.Drawing.Size(44, 20);
     this.edtHours.TabIndex = 8;
     this.edtHours.Value = new decimal(new int[] {
     0,
     0,
     0,
     0});
     this.edtHours.TextChanged += new System.EventHandler(this.edt_TextChanged);
     // 
     // edtMilliseconds
     // 
     this.edtMilliseconds.Location = new System.Drawing.Point(118, 90);
     this.edtMilliseconds.Maximum = new decimal(new int[] {
     999,
     0,
     0,
     0});
     this.edtMilliseconds.Name = "edtMilliseconds";
     this.edtMilliseconds.Size = new System.Drawing.Size(44, 20);
     this.edtMilliseconds.TabIndex = 11;
     this.edtMilliseconds.TextChanged += new System.EventHandler(this.edt_TextChanged);
     // 
     // edtMinutes
     // 
     this.edtMinutes.Location = new System.Drawing.Point(118, 40);
     this.edtMinutes.Maximum = new decimal(new int[] {
     59,
     0,
     0,
     0});
     this.edtMinutes.Name = "edtMinutes";
     this.edtMinutes.Size = new System.Drawing.Size(44, 20);
     this.edtMinutes.TabIndex = 9;
     this.edtMinutes.TextChanged += new System.EventHandler(this.edt_TextChanged);
     // 
     // edtSeconds
     // 
     this.edtSeconds.Location = new System.Drawing.Point(118, 65);
     this.edtSeconds.Maximum = new decimal(new int[] {
     59,
     0,
     0,
     0});
     this.edtSeconds.Name = "edtSeconds";
     this.edtSeconds.Size = new System.Drawing.Size(44, 20);
     this.edtSeconds.TabIndex = 10;
     this.edtSeconds.TextChanged += new System.EventHandler(this.edt_TextChanged);
     // 
     // nxPromptLabel1
     // 
     this.nxPromptLabel1.AutoSize = true;
     this.nxPromptLabel1.BackColor = System.Drawing.Color.Transparent;
     this.nxPromptLabel1.Location = new System.Drawing.Point(32, 15);
     this.nxPromptLabel1.Name = "nxPromptLabel1";
     this.nxPromptLabel1.ReadOnly = true;
     this.nxPromptLabel1.Size = new System.Drawing.Size(52, 25);
     this.nxPromptLabel1.TabIndex = 4;
     this.nxPromptLabel1.TabStop = false;
     this.nxPromptLabel1.Text = "Hours:";
     // 
     // nxPromptLabel2
     // 
     this.nxPromptLabel2.AutoSize = true;
     this.nxPromptLabel2.BackColor = System.Drawing.Color.Transparent;
     this.nxPromptLabel2.Location = new System.Drawing.Point(32, 65);
     this.nxPromptLabel2.Name = "nxPromptLabel2";
     this.nxPromptLabel2.ReadOnly = true;
     this.nxPromptLabel2.Size = new System.Drawing.Size(66, 25);
     this.nxPromptLabel2.TabIndex = 6;
     this.nxPromptLabel2.TabStop = false;
     this.nxPromptLabel2.Text = "Seconds:";
     // 
     // nxPromptLabel3
     // 
     this.nxPromptLabel3.AutoSize = true;
     this.nxPromptLabel3.BackColor = System.Drawing.Color.Transparent;
     this.nxPromptLabel3.Location = new System.Drawing.Point(32, 43);
     this.nxPromptLabel3.Name = "nxPromptLabel3";
     this.nxPromptLabel3.ReadOnly = true;
     this.nxPromptLabel3.Size = new System.Drawing.Size(81, 25);
     this.nxPromptLabel3.TabIndex = 5;
     this.nxPromptLabel3.TabStop = false;
     this.nxPromptLabel3.Text = "Minutes:";
     // 
     // nxPromptLabel4
     // 
     this.nxPromptLabel4.AutoSize = true;
     this.nxPromptLabel4.BackColor = System.Drawing.Color.Transparent;
     this.nxPromptLabel4.Location = new System.Drawing.Point(32, 93);
     this.nxPromptLabel4.Name = "nxPromptLabel4";
     this.nxPromptLabel4.ReadOnly = true;
     this.nxPromptLabel4.Size = new System.Drawing.Size(94, 25);
     this.nxPromptLabel4.TabIndex = 12;
     this.nxPromptLabel4.TabStop = false;
     this.nxPromptLabel4.Text = "Milliseconds:";
     // 
     // textBox1
     // 
     this.textBox1.Location = new System.Drawing.Point(53, 284);
     this.textBox1.Name = "textBox1";
     this.textBox1.Size = new System.Drawing.Size(59, 20);
     this.textBox1.TabIndex = 12;
     this.textBox1.TabStop = false;
     this.textBox1.Visible = false;
     // 
     // trackHours
     // 
     this.trackHours.Location = new System.Drawing.Point(29, 27);
     this.trackHours.Maximum = 23;
     this.trackHours.Name = "trackHours";
     this.trackHours.Size = new System.Drawing.Size(150, 45);
     this.trackHours.SmallChange = 1;
     this.trackHours.TabIndex = 13;
     this.trackHours.TickFrequency = 1;
     this.trackHours.ValueChanged += new System.EventHandler(this.track_ValueChanged);
     // 
     // trackMilliseconds
     // 
     this.trackMilliseconds.Location = new System.Drawing.Point(25, 126);
     this.trackMilliseconds.Maximum = 999;
     this.trackMilliseconds.Name = "trackMilliseconds";
     this.trackMilliseconds.Size = new System.Drawing.Size(150, 45);
     this.trackMilliseconds.SmallChange = 10;
     this.trackMilliseconds.TabIndex = 16;
     this.trackMilliseconds.TickFrequency = 1;
     this.trackMilliseconds.ValueChanged += new System.EventHandler(this.track_ValueChanged);
     // 
     // trackMinutes
     // 
     this.trackMinutes.Location = new System.Drawing.Point(25, 50);
     this.trackMinutes.Maximum = 59;
     this.trackMinutes.Name = "trackMinutes";
     this.trackMinutes.Size = new System.Drawing.Size(150, 45);
     this.trackMinutes.SmallChange = 1;
     this.trackMinutes.TabIndex = 14;
     this.trackMinutes.TickFrequency = 1;
     this.trackMinutes.ValueChanged += new System.EventHandler(this.track_ValueChanged);
     // 
     // trackSeconds
     // 
     this.trackSeconds.Location = new System.Drawing.Point(25, 75);
     this.trackSeconds.Maximum = 59;
     this.trackSeconds.Name = "trackSeconds";
     this.trackSeconds.Size = new System.Drawing.Size(150, 45);
     this.trackSeconds.SmallChange = 1;
     this.trackSeconds.TabIndex = 15;
     this.trackSeconds.TickFrequency = 1;
     this.trackSeconds.ValueChanged += new System.EventHandler(this.track_ValueChanged);
     // 
     // nxPromptLabel5
     // 
     this.nxPromptLabel5.AutoSize = true;
     this.nxPromptLabel5.BackColor = System.Drawing.Color.Transparent;
     this.nxPromptLabel5.Location = new System.Drawing.Point(8, 31);
     this.nxPromptLabel5.Name = "nxPromptLabel5";
     this.nxPromptLabel5.ReadOnly = false;
     this.nxPromptLabel5.Size = new System.Drawing.Size(15, 25);
     this.nxPromptLabel5.TabIndex = 5;
     this.nxPromptLabel5.TabStop = false;
     this.nxPromptLabel5.Text = "H";
     // 
     // nxPromptLabel6
     // 
     this.nxPromptLabel6.AutoSize = true;
     this.nxPromptLabel6.BackColor = System.Drawing.Color.Transparent;
     this.nxPromptLabel6.Location = new System.Drawing.Point(8, 75);
     this.nxPromptLabel6.Name = "nxPromptLabel6";
     this.nxPromptLabel6.ReadOnly = false;
     this.nxPromptLabel6.Size = new System.Drawing.Size(15, 25);
     this.nxPromptLabel6.TabIndex = 6;
     this.nxPromptLabel6.TabStop = false;
     this.nxPromptLabel6.Text = "S";
     // 
     // nxPromptLabel7
     // 
     this.nxPromptLabel7.AutoSize = true;
     this.nxPromptLabel7.BackColor = System.Drawing.Color.Transparent;
     this.nxPromptLabel7.Location = new System.Drawing.Point(8, 50);
     this.nxPromptLabel7.Name = "nxPromptLabel7";
     this.nxPromptLabel7.ReadOnly = false;
     this.nxPromptLabel7.Size = new System.Drawing.Size(18, 25);
     this.nxPromptLabel7.TabIndex = 7;
     this.nxPromptLabel7.TabStop = false;
     this.nxPromptLabel7.Text = "M";
     // 
     // nxPromptLabel9
     // 
     this.nxPromptLabel9.AutoSize = true;
     this.nxPromptLabel9.BackColor = System.Drawing.Color.Transparent;
     this.nxPromptLabel9.Location = new System.Drawing.Point(8, 127);
     this.nxPromptLabel9.Name = "nxPromptLabel9";
     this.nxPromptLabel9.ReadOnly = false;
     this.nxPromptLabel9.Size = new System.Drawing.Size(15, 25);
     this.nxPromptLabel9.TabIndex = 8;
     this.nxPromptLabel9.TabStop = false;
     this.nxPromptLabel9.Text = "H";
     // 
     // tabControl1
     // 
     this.tabControl1.Controls.Add(this.tabPage1);
     this.tabControl1.Controls.Add(this.tabPage2);
     this.tabControl1.Location = new System.Drawing.Point(11, 4);
     this.tabControl1.Name = "tabControl1";
     this.tabControl1.SelectedIndex = 0;
     this.tabControl1.Size = new System.Drawing.Size(203, 183);
     this.tabControl1.TabIndex = 17;
     // 
     // tabPage1
     // 
     this.tabPage1.Controls.Add(this.edtHours);
     this.tabPage1.Controls.Add(this.nxPromptLabel4);
     this.tabPage1.Controls.Add(this.nxPromptLabel3);
     this.tabPage1.Controls.Add(this.nxPromptLabel2);
     this.tabPage1.Controls.Add(this.nxPromptLabel1);
     this.tabPage1.Controls.Add(this.edtSeconds);
     this.tabPage1.Controls.Add(this.edtMinutes);
     this.tabPage1.Controls.Add(this.edtMilliseconds);
     this.tabPage1.Location = new System.Drawing.Point(4, 22);
     this.tabPage1.Name = "tabPage1";
     this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
     this.tabPage1.Size = new System.Drawing.Size(195, 157);
     this.tabPage1.TabIndex = 0;
     this.tabPage1.Text = "Numeric Entry";
     this.tabPage1.UseVisualStyleBackColor = true;
     // 
     // tabPage2
     // 
     this.tabPage2.Controls.Add(this.trackHours);
     this.tabPage2.Controls.Add(this.nxPromptLabel9);
     this.tabPage2.Controls.Add(this.trackMilliseconds);
     this.tabPage2.Controls.Add(this.nxPromptLabel7);
     this.tabPage2.Controls.Add(this.trackMinutes);
     this.tabPage2.Controls.Add(this.nxPromptLabel6);
     this.tabPage2.Controls.Add(this.trackSeconds);
     this.tabPage2.Controls.Add(this.nxPromptLabel5);
     this.tabPage2.Location = new System.Drawing.Point(4, 22);
     this.tabPage2.Name = "tabPage2";
     this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
     this.tabPage2.Size = new System.Drawing.Size(195, 157);
     this.tabPage2.TabIndex = 1;
     this.tabPage2.Text = "Track Bar Entry";
     this.tabPage2.UseVisualStyleBackColor = true;
     // 
     // nxTimePickerControl
     // 
     this.BackColor = System.Drawing.SystemColors.Control;
     this.ClientSize = new System.Drawing.Size(224, 190);
     this.Controls.Add(this.tabControl1);
     this.Controls.Add(this.textBox1);
     this.Controls.Add(this.button1);
     this.Name = "nxTimePickerControl";
     ((System.ComponentModel.ISupportInitialize)(this.trackHours)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(this.trackMilliseconds)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(this.trackMinutes)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(this.trackSeconds)).EndInit();
     this.tabControl1.ResumeLayout(false);
     this.tabPage1.ResumeLayout(false);
     this.tabPage1.PerformLayout();
     this.tabPage2.ResumeLayout(false);
     this.tabPage2.PerformLayout();
     this.ResumeLayout(false);
     this.PerformLayout();
   }
    
    /// <summary>
    /// Only the Hours to Milliseconds components are written, so days and sub-millisecond ticks are
    /// dropped: 1.02:00:00 becomes 2 hours.
    /// </summary>
    private void TimeSpanToFields(TimeSpan timeSpan)
    {
      edtHours.Value = timeSpan.Hours;
      edtMinutes.Value = timeSpan.Minutes;
      edtSeconds.Value = timeSpan.Seconds;
      edtMilliseconds.Value = timeSpan.Milliseconds;
      trackHours.Value = timeSpan.Hours;
      trackMinutes.Value = timeSpan.Minutes;
      trackSeconds.Value = timeSpan.Seconds;
      trackMilliseconds.Value = timeSpan.Milliseconds;
    }
    
   /// <summary>
   /// Copies the moved track bar's value to the matching up-down.
   /// </summary>
   private void track_ValueChanged(object sender, EventArgs e)
   {
     WelroNix.nxTrackBar track = (WelroNix.nxTrackBar)sender;
     if(track == trackHours)
       edtHours.Value = track.Value;
     else if(track == trackMinutes)
       edtMinutes.Value = track.Value;
     else if(track == trackSeconds)
       edtSeconds.Value = track.Value;
     else if(track == trackMilliseconds)
       edtMilliseconds.Value = track.Value;
   }
   
   
   /// <summary>
   /// Resyncs all four track bars from the up-downs on any change. textBox1 holds the last text
   /// sent, so ParentControl.Text is rewritten only when the formatted Value differs.
   /// </summary>
   private void edt_TextChanged(object sender, EventArgs e)
   {
    trackHours.Value = (int)edtHours.Value;
    trackMinutes.Value = (int)edtMinutes.Value;
    trackSeconds.Value = (int)edtSeconds.Value;
    trackMilliseconds.Value = (int)edtMilliseconds.Value;
    if(ParentControl != null && textBox1.Text != this.Value.ToString()) 
    {
     ParentControl.Text = this.Value.ToString();
     textBox1.Text = ParentControl.Text;
    }
   }
   
   
 #endregion
 #region Public Methods (TimeSpanPicker)
  
  	[Category("WelroNix")]
	[TypeConverter(typeof(WelroNix.NorsaLia.nxFlagsEnumTypeConverter))]
	[DefaultValue(ClockParts.Hours | ClockParts.Minutes | ClockParts.Seconds)]
    public ClockParts clockParts 
    {
      get
      {
        return FClockParts;
      }
  
      set
      {
        FClockParts = value;
        DoEnableParts();
      }
  
    }

  	[Category("WelroNix")]
	[DefaultValue(ClockTabs.Both)]
    public ClockTabs clockTabs 
    {
      get
      {
        return FClockTabs;
      }

      set
      {
        FClockTabs = value;
        DoEnableTabs();
      }
    }

  	[Category("WelroNix")]
	[DefaultValue(1)]
    public int hourIncrement 
    {
      get
      {
        return FHourIncrement;
      }
        
      // The up-down step and the track bar's small step both become the increment, and the large
      // step is five times it; 15 gives steps of 15 and 75.
      set
      {
        FHourIncrement = value;
        edtHours.Increment = value;
        trackHours.SmallChange = value;
        trackHours.LargeChange = value * 5;
      }

    }

  	[Category("WelroNix")]
	[DefaultValue(1)]
    public int minuteIncrement                                   
    {
      get
      {
        return FMinuteIncrement;
      }

      set
      {
        FMinuteIncrement = value;
        edtMinutes.Increment = value;
        trackMinutes.SmallChange = value;
        trackMinutes.LargeChange = value * 5;
      }
    }

  	[Category("WelroNix")]
	[DefaultValue(1)]
    public int secondIncrement                                   
    {
      get
      {
        return FSecondIncrement;
      }

      set
      {
        FSecondIncrement = value;
        edtSeconds.Increment = value;
        trackSeconds.SmallChange = value;
        trackSeconds.LargeChange = value * 5;
      }
    }

  	[Category("WelroNix")]
	[DefaultValue(1)]
    public int millisecondIncrement 
    {
      get
      {
        return FMillisecondIncrement;
      }

      set
      {
        FMillisecondIncrement = value;
        edtMilliseconds.Increment = FMillisecondIncrement;
        trackMilliseconds.SmallChange = FMillisecondIncrement;
        trackMilliseconds.LargeChange = FMillisecondIncrement * 5;
      }
    }

  	[Category("WelroNix")]
    public TimeSpan Value 
    {
      get
      {
        return FieldsToTimeSpan();
      }

      set
      {
        TimeSpanToFields(value);
      }
    }
   #endregion
  }
}
