/*
 * A drop-down panel for choosing a time of day as a TimeSpan, with the same four parts shown as
 * up-down fields on one tab and as track bars on another. The up-downs hold the value: Value is
 * built from them and written into them. When a track bar moves, its position is copied into its
 * paired up-down. When an up-down's text changes, the read-only summary box refreshes and the
 * matching track bar moves. ClockParts enables each part, ClockTabs enables each tab page, and the
 * OK button closes the panel through the base control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelroNix
{
    [ToolboxItem(true)]
    public class nxTimePickerControl : nxBasePickerControl, InxTimePickerProperties
    {
        #region Properties

        nxNumericUpDown edtSeconds;
        System.Windows.Forms.Button button1;
        nxNumericUpDown edtHours;
        nxNumericUpDown edtMilliseconds;
        nxNumericUpDown edtMinutes;
        nxPromptLabel nxPromptLabel1;
        nxPromptLabel nxPromptLabel2;
        nxPromptLabel nxPromptLabel3;
        nxPromptLabel nxPromptLabel4;
        TextBox textBox1;
        nxTabControl tabControl1;
        System.Windows.Forms.TabPage tabPage1;
        System.Windows.Forms.TabPage tabPage2;
        nxPromptLabel nxPromptLabel9;
        nxTrackBar trackMilliseconds;
        nxPromptLabel nxPromptLabel7;
        nxTrackBar trackSeconds;
        nxPromptLabel nxPromptLabel6;
        nxTrackBar trackMinutes;
        nxPromptLabel nxPromptLabel5;
        nxTrackBar trackHours;

        /// <summary>
        /// Milliseconds are off by default. Disabling a part only disables its controls; its
        /// up-down still feeds Value.
        /// </summary>
        ClockParts FClockParts = ClockParts.Hours | ClockParts.Minutes | ClockParts.Seconds;
        [Category("WelroNix")]
        [TypeConverter(typeof(NorsaLia.nxFlagsEnumTypeConverter))]
        [DefaultValue( ClockParts.Hours | ClockParts.Minutes | ClockParts.Seconds)]
        public ClockParts clockParts
        {
            get
            {
                return FClockParts;
            }
            set
            {
                if (value != FClockParts)
                {
                    FClockParts = value;
                    DoEnableParts();
                }
            }
        }

        /// <summary>
        /// Each flag enables one tab page; a disabled page's controls still keep their values in
        /// Value.
        /// </summary>
        ClockTabs FClockTabs = ClockTabs.Both;
        [DefaultValue(ClockTabs.Both)]
        [Category("WelroNix")]
        public ClockTabs clockTabs
        {
            get
            {
                return FClockTabs;
            }
            set
            {
                if (value != FClockTabs)
                {
                    FClockTabs = value;
                    DoEnableTabs();
                }
            }
        }

        /// <summary>
        /// The increments change only the track bars' LargeChange, the step for a page click or
        /// PageUp/PageDown. The up-downs are not affected.
        /// </summary>
        int FHourIncrement = 1;
        [DefaultValue(1)]
        [Category("WelroNix")]
        public int hourIncrement
        {
            get
            {
                return FHourIncrement;
            }
            set
            {
                if (FHourIncrement != value)
                {
                    FHourIncrement = value;
                    // DoSetIncrements also sets the slider maxima, and it runs at start and when
                    // an increment changes.
                    DoSetIncrements();
                }
            }
        }

        int FMinuteIncrement = 1;
        [DefaultValue(1)]
        [Category("WelroNix")]
        public int minuteIncrement
        {
            get
            {
                return FMinuteIncrement;
            }
            set
            {
                if (FMinuteIncrement != value)
                {
                    FMinuteIncrement = value;
                    DoSetIncrements();
                }
            }
        }
        int FSecondIncrement = 1;
        [DefaultValue(1)]
        [Category("WelroNix")]
        public int secondIncrement
        {
            get
            {
                return FSecondIncrement;
            }
            set
            {
                if (FSecondIncrement != value)
                {
                    FSecondIncrement = value;
                    DoSetIncrements();
                }
            }
        }

        int FMillisecondIncrement = 1;
        [DefaultValue(1)]
        [Category("WelroNix")]
        public int millisecondIncrement
        {
            get
            {
                return FMillisecondIncrement;
            }
            set
            {
                if (FMillisecondIncrement != value)
                {
                    FMillisecondIncrement = value;
                    DoSetIncrements();
                }
            }
        }

        /// <summary>
        /// Days are not represented. Reading always gives a zero-day span, and writing keeps only
        /// the Hours, Minutes, Seconds and Milliseconds components.
        /// </summary>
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

        #endregion Properties

        #region Construction


        public nxTimePickerControl() :
            base()
        {
            // The controls must exist before DoInitPickerControl wires their events and tags.
            InitializeComponent();
            DoInitPickerControl();
        }

        public nxTimePickerControl(Control Owner,Control[] ExtraControls) : this()
        {
            // After the base class's DoInitBaseControl, this overload raises the panel above its
            // siblings and repaints it.
            DoInitBaseControl(Owner, ExtraControls);
            BringToFront();
            Refresh();
        }

        #endregion Construction

        #region Implementation

        private void DoInitPickerControl()
        {
            // Each up-down's Tag holds its ClockParts flag, which edt_TextChanged reads to pick
            // the track bar to sync. Each track bar's Tag holds its up-down, which
            // track_ValueChanged reads.
            edtHours.TextChanged += new EventHandler(edt_TextChanged);
            edtHours.Tag = ClockParts.Hours;
            edtMinutes.TextChanged += new EventHandler(edt_TextChanged);
            edtMinutes.Tag = ClockParts.Minutes;
            edtSeconds.TextChanged += new EventHandler(edt_TextChanged);
            edtSeconds.Tag = ClockParts.Seconds;
            edtMilliseconds.TextChanged += new EventHandler(edt_TextChanged);
            edtMilliseconds.Tag = ClockParts.Milliseconds;

            trackHours.ValueChanged += new EventHandler(track_ValueChanged);
            trackHours.Tag = edtHours;
            trackMinutes.ValueChanged += new EventHandler(track_ValueChanged);
            trackMinutes.Tag = edtMinutes;
            trackSeconds.ValueChanged += new EventHandler(track_ValueChanged);
            trackSeconds.Tag = edtSeconds;
            trackMilliseconds.ValueChanged += new EventHandler(track_ValueChanged);
            trackMilliseconds.Tag = edtMilliseconds;
            // Ranges are set before Value, so the zero written to the fields, and any track bar
            // sync it triggers, meets track bars that already have their maxima. DoEnableParts
            // then applies the default parts.
            DoSetIncrements();
            Value = TimeSpan.Zero;
            DoEnableParts();

        }

        private void DoSetIncrements()
        {
            // Maxima follow a clock: 0–23 hours, 0–59 minutes and seconds, and 0–999 milliseconds.
            trackHours.Maximum = 23;
            trackHours.LargeChange = FHourIncrement;
            trackMinutes.Maximum = 59;
            trackMinutes.LargeChange = FMinuteIncrement;
            trackSeconds.Maximum = 59;
            trackSeconds.LargeChange = FSecondIncrement;
            trackMilliseconds.Maximum = 999;
            trackMilliseconds.LargeChange = FMillisecondIncrement;
        }

        

        private void DoEnableParts()
        {
            this.edtHours.Enabled = (FClockParts & ClockParts.Hours) == ClockParts.Hours;
            this.trackHours.Enabled = (FClockParts & ClockParts.Hours) == ClockParts.Hours;
            this.edtMinutes.Enabled = (FClockParts & ClockParts.Minutes) == ClockParts.Minutes;
            this.trackMinutes.Enabled = (FClockParts & ClockParts.Minutes) == ClockParts.Minutes;
            this.edtSeconds.Enabled = (FClockParts & ClockParts.Seconds) == ClockParts.Seconds;
            this.trackSeconds.Enabled = (FClockParts & ClockParts.Seconds) == ClockParts.Seconds;
            this.edtMilliseconds.Enabled = (FClockParts & ClockParts.Milliseconds) == ClockParts.Milliseconds;
            this.trackMilliseconds.Enabled = (FClockParts & ClockParts.Milliseconds) == ClockParts.Milliseconds;
            // Rewrites the fields from their own current value, which also refreshes the summary
            // box.
            TimeSpanToFields(Value);
        }

        private void DoEnableTabs()
        {
            this.tabPage1.Enabled = ((FClockTabs & ClockTabs.Fields) == ClockTabs.Fields);
            this.tabPage2.Enabled = ((FClockTabs & ClockTabs.Track) == ClockTabs.Track);
        }

        private TimeSpan FieldsToTimeSpan()
        {
            // The decimal up-down values are truncated to int, so 2.9 becomes 2. For example, 1 h,
            // 30 min, 5 s and 250 ms give 01:30:05.2500000.
            return new TimeSpan(0, (int)edtHours.Value, (int)edtMinutes.Value, (int)edtSeconds.Value, (int)edtMilliseconds.Value);
        }

        /// <summary>
        /// Builds the Fields tab with four labelled up-downs and the Track tab with four labelled
        /// track bars. Below the tabs it adds the read-only summary box, whose design-time text is
        /// replaced once a value is written. It also adds the OK button, which is the AcceptButton
        /// and carries DialogResult.OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.edtSeconds = new nxNumericUpDown();
            this.button1 = new System.Windows.Forms.Button();
            this.edtHours = new nxNumericUpDown();
            this.edtMilliseconds = new nxNumericUpDown();
            this.edtMinutes = new nxNumericUpDown();
            this.nxPromptLabel1 = new nxPromptLabel();
            this.nxPromptLabel2 = new nxPromptLabel();
            this.nxPromptLabel3 = new nxPromptLabel();
            this.nxPromptLabel4 = new nxPromptLabel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.tabControl1 = new nxTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.nxPromptLabel9 = new nxPromptLabel();
            this.trackMilliseconds = new nxTrackBar();
            this.nxPromptLabel7 = new nxPromptLabel();
            this.trackSeconds = new nxTrackBar();
            this.nxPromptLabel6 = new nxPromptLabel();
            this.trackMinutes = new nxTrackBar();
            this.nxPromptLabel5 = new nxPromptLabel();
            this.trackHours = new nxTrackBar();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            //// edtSeconds
            this.edtSeconds.Location = new System.Drawing.Point(144, 164);
            this.edtSeconds.MaximumDecimalPlaces = new byte[] {
            0,
            0};
            this.edtSeconds.MaximumWidth = -1;
            this.edtSeconds.Size = new System.Drawing.Size(48, 20);
            this.edtSeconds.TabIndex = 4;
            //// button1
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(112, 288);
            this.button1.Size = new System.Drawing.Size(72, 24);
            this.button1.TabIndex = 8;
            this.button1.Text = "OK";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            //// edtHours
            this.edtHours.Location = new System.Drawing.Point(144, 84);
            this.edtHours.MaximumDecimalPlaces = new byte[] {
            0,
            0};
            this.edtHours.MaximumWidth = -1;
            this.edtHours.Size = new System.Drawing.Size(48, 20);
            this.edtHours.TabIndex = 3;
            //// edtMilliseconds
            this.edtMilliseconds.Location = new System.Drawing.Point(144, 204);
            this.edtMilliseconds.MaximumDecimalPlaces = new byte[] {
            0,
            0};
            this.edtMilliseconds.MaximumWidth = -1;
            this.edtMilliseconds.Size = new System.Drawing.Size(59, 20);
            this.edtMilliseconds.TabIndex = 5;
            //// edtMinutes
            this.edtMinutes.Location = new System.Drawing.Point(144, 124);
            this.edtMinutes.MaximumDecimalPlaces = new byte[] {
            0,
            0};
            this.edtMinutes.MaximumWidth = -1;
            this.edtMinutes.Size = new System.Drawing.Size(48, 20);
            this.edtMinutes.TabIndex = 1;
            //// nxPromptLabel1
            this.nxPromptLabel1.Location = new System.Drawing.Point(16, 16);
            this.nxPromptLabel1.Size = new System.Drawing.Size(68, 20);
            this.nxPromptLabel1.TabIndex = 9;
            this.nxPromptLabel1.Text = "&Hours";
            this.nxPromptLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //// nxPromptLabel2
            this.nxPromptLabel2.Location = new System.Drawing.Point(16, 56);
            this.nxPromptLabel2.Size = new System.Drawing.Size(88, 20);
            this.nxPromptLabel2.TabIndex = 10;
            this.nxPromptLabel2.Text = "&Minutes";
            this.nxPromptLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //// nxPromptLabel3
            this.nxPromptLabel3.Location = new System.Drawing.Point(16, 96);
            this.nxPromptLabel3.Size = new System.Drawing.Size(88, 20);
            this.nxPromptLabel3.TabIndex = 11;
            this.nxPromptLabel3.Text = "&Seconds";
            this.nxPromptLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //// nxPromptLabel4
            this.nxPromptLabel4.Location = new System.Drawing.Point(16, 136);
            this.nxPromptLabel4.Size = new System.Drawing.Size(108, 20);
            this.nxPromptLabel4.TabIndex = 12;
            this.nxPromptLabel4.Text = "Milli&seconds";
            this.nxPromptLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //// textBox1
            this.textBox1.Location = new System.Drawing.Point(112, 248);
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(72, 20);
            this.textBox1.TabIndex = 14;
            this.textBox1.Text = "00:00:00.000";
            this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            //// tabControl1
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(8, 8);
            this.tabControl1.Padding = new System.Drawing.Point(6, 3);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(272, 232);
            this.tabControl1.TabIndex = 15;
            //// tabPage1
            this.tabPage1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                   this.nxPromptLabel1,
                                                                                   this.nxPromptLabel4,
                                                                                   this.nxPromptLabel3,
                                                                                   this.nxPromptLabel2,
                                                                                   this.edtHours,
                                                                                   this.edtMilliseconds,
                                                                                   this.edtSeconds,
                                                                                   this.edtMinutes});
            this.tabPage1.Size = new System.Drawing.Size(262, 202);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "&Fields";
            //// tabPage2
            this.tabPage2.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                   this.nxPromptLabel9,
                                                                                   this.trackMilliseconds,
                                                                                   this.nxPromptLabel7,
                                                                                   this.trackSeconds,
                                                                                   this.nxPromptLabel6,
                                                                                   this.trackMinutes,
                                                                                   this.nxPromptLabel5,
                                                                                   this.trackHours});
            this.tabPage2.Size = new System.Drawing.Size(256, 206);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "&Track";
            //// nxPromptLabel9
            this.nxPromptLabel9.Location = new System.Drawing.Point(16, 168);
            this.nxPromptLabel9.Size = new System.Drawing.Size(100, 23);
            this.nxPromptLabel9.TabIndex = 18;
            this.nxPromptLabel9.Text = "Mi&lliseconds";
            //// trackMilliseconds
            this.trackMilliseconds.LargeChange = 1;
            this.trackMilliseconds.Location = new System.Drawing.Point(8, 128);
            this.trackMilliseconds.Size = new System.Drawing.Size(192, 45);
            this.trackMilliseconds.TabIndex = 17;
            //// nxPromptLabel7
            this.nxPromptLabel7.Location = new System.Drawing.Point(16, 104);
            this.nxPromptLabel7.Size = new System.Drawing.Size(136, 23);
            this.nxPromptLabel7.TabIndex = 16;
            this.nxPromptLabel7.Text = "Seco&nds";
            //// trackSeconds
            this.trackSeconds.LargeChange = 1;
            this.trackSeconds.Location = new System.Drawing.Point(8, 64);
            this.trackSeconds.Size = new System.Drawing.Size(192, 45);
            this.trackSeconds.TabIndex = 15;
            //// nxPromptLabel6
            this.nxPromptLabel6.Location = new System.Drawing.Point(16, 16);
            this.nxPromptLabel6.Size = new System.Drawing.Size(96, 23);
            this.nxPromptLabel6.TabIndex = 14;
            this.nxPromptLabel6.Text = "&Hours";
            //// trackMinutes
            this.trackMinutes.LargeChange = 1;
            this.trackMinutes.Location = new System.Drawing.Point(8, 40);
            this.trackMinutes.Size = new System.Drawing.Size(192, 45);
            this.trackMinutes.TabIndex = 13;
            //// nxPromptLabel5
            this.nxPromptLabel5.Location = new System.Drawing.Point(16, 56);
            this.nxPromptLabel5.Size = new System.Drawing.Size(104, 23);
            this.nxPromptLabel5.TabIndex = 12;
            this.nxPromptLabel5.Text = "&Minutes";
            //// trackHours
            this.trackHours.LargeChange = 1;
            this.trackHours.Location = new System.Drawing.Point(8, 16);
            this.trackHours.Size = new System.Drawing.Size(192, 45);
            this.trackHours.TabIndex = 11;
            //// nxTimePickerControl
            this.AcceptButton = this.button1;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.button1,
                                                                          this.tabControl1,
                                                                          this.textBox1});
            this.Size = new System.Drawing.Size(288, 336);
            ((System.ComponentModel.ISupportInitialize)(this.edtSeconds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHours)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtMilliseconds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtMinutes)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackMilliseconds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackSeconds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackMinutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackHours)).EndInit();

        }



        private void TimeSpanToFields(TimeSpan timeSpan)
        {
            // TimeSpan components drop whole days: a span of 26 hours sets Hours to 2, while the
            // summary box shows the full 1.02:00:00.
            edtHours.Value = timeSpan.Hours;
            edtMinutes.Value = timeSpan.Minutes;
            edtSeconds.Value = timeSpan.Seconds;
            edtMilliseconds.Value = timeSpan.Milliseconds;
            textBox1.Text = timeSpan.ToString();
        }

        #endregion Implementation

        #region Event Handlers

        private void button1_Click(object sender, System.EventArgs e)
        {
            DevClose(true);
        }

        private void track_ValueChanged(object sender, EventArgs e)
        {
            // The cast requires the track bar's Tag to be its up-down, as set in
            // DoInitPickerControl.
            nxTrackBar t = (nxTrackBar)sender;
            ((nxNumericUpDown)t.Tag).Value = t.Value;
        }

        private void edt_TextChanged(object sender, EventArgs e)
        {
            // The summary uses TimeSpan.ToString, so zero shows as 00:00:00 and 250 ms as
            // 00:00:00.2500000.
            textBox1.Text = Value.ToString();
            // Unboxes the sender's Tag as ClockParts, so a sender without a ClockParts Tag throws
            // here. A Tag matching no case leaves every track bar as it is.
            switch ((ClockParts)((Control)sender).Tag)
            {
                case ClockParts.Hours:
                    // Constrain is applied to the up-down's value before it reaches the track bar,
                    // whose range DoSetIncrements sets.
                    trackHours.Value = trackHours.Constrain((int)edtHours.Value);
                    break;
                case ClockParts.Minutes:
                    trackMinutes.Value = trackMinutes.Constrain((int)edtMinutes.Value);
                    break;
                case ClockParts.Seconds:
                    trackSeconds.Value = trackSeconds.Constrain((int)edtSeconds.Value);
                    break;
                case ClockParts.Milliseconds:
                    trackMilliseconds.Value = trackMilliseconds.Constrain((int)edtMilliseconds.Value);
                    break;
            }
        }
        #endregion Event Handlers

    }
}
