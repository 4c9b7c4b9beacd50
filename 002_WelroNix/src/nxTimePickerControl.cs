/*
 * Drop-down panel for picking a time of day. An Edit tab of numeric boxes and a Track tab of track
 * bars show the same hours, minutes, seconds and milliseconds, and each side copies all four
 * values to the other when it changes. clockParts enables rows, clockTabs chooses which tabs
 * exist, and the increment properties set the numeric boxes' step. Value reads a TimeSpan from the
 * numeric boxes and writes one to both sides. The OK button reports DialogResult.OK through
 * DoResultChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelroNix
{
    [ToolboxItem(true)]
    public class nxTimePickerControl : nxBasePickerControl, InxTimePickerProperties
    {
        private Button button1;
        private nxNumericUpDown edtHours;
        private nxNumericUpDown edtMilliseconds;
        private nxNumericUpDown edtMinutes;
        private nxNumericUpDown edtSeconds;
        private nxPromptLabel nxPromptLabel1;
        private nxPromptLabel nxPromptLabel2;
        private nxPromptLabel nxPromptLabel3;
        private nxPromptLabel nxPromptLabel4;
        private TextBox textBox1;
        private nxTabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;

        private ClockParts FClockParts = ClockParts.Hours | ClockParts.Minutes | ClockParts.Seconds;
        private ClockTabs FClockTabs = ClockTabs.Both;
        private int FHourIncrement = 1;
        private int FMinuteIncrement = 1;
        int FSecondIncrement = 1;
        private int FMillisecondIncrement = 1;
        private nxPromptLabel nxPromptLabel9;
        private WelroNix.nxTrackBar trackMilliseconds;
        private nxPromptLabel nxPromptLabel7;
        private WelroNix.nxTrackBar trackSeconds;
        private nxPromptLabel nxPromptLabel6;
        private WelroNix.nxTrackBar trackMinutes;
        private nxPromptLabel nxPromptLabel5;
        private WelroNix.nxTrackBar trackHours;

        public nxTimePickerControl()
        {
            InitializeComponent();
            // The designer controls must exist before tabs, rows and increments are applied to
            // them.
            DoInitPickerControl();
        }

        public nxTimePickerControl(Control Owner, Control[] ExtraControls) : this()
        {
            base.DoInitBaseControl(Owner, ExtraControls);
            this.BringToFront();
            this.Refresh();
        }

        [Category("WelroNix"), TypeConverter(typeof(WelroNix.NorsaLia.nxFlagsEnumTypeConverter)), DefaultValue(ClockParts.Hours | ClockParts.Minutes | ClockParts.Seconds)]
        public ClockParts clockParts
        {
            get { return FClockParts; }
            set
            {
                // Only a real change rebuilds the tab pages, which also resets the selected tab.
                if (FClockParts != value)
                {
                    FClockParts = value;
                    DoEnableTabs();
                    DoEnableParts();
                }
            }
        }

        [Category("WelroNix"), DefaultValue(ClockTabs.Both)]
        public ClockTabs clockTabs
        {
            get { return FClockTabs; }
            set
            {
                if (FClockTabs != value)
                {
                    FClockTabs = value;
                    DoEnableTabs();
                    DoEnableParts();
                }
            }
        }

        [DefaultValue(1), Category("WelroNix")]
        public int hourIncrement
        {
            get
            {
                return FHourIncrement;
            }
            set
            {
                // Each increment setter pushes all four increments into the numeric boxes; the
                // track bars take none.
                FHourIncrement = value;
                DoSetIncrements();
            }
        }

        [Category("WelroNix"), DefaultValue(1)]
        public int minuteIncrement
        {
            get
            {
                return FMinuteIncrement;
            }
            set
            {
                FMinuteIncrement = value;
                DoSetIncrements();
            }
        }

        [Category("WelroNix"), DefaultValue(1)]
        public int secondIncrement
        {
            get
            {
                return FSecondIncrement;
            }
            set
            {
                FSecondIncrement = value;
                DoSetIncrements();
            }
        }

        [Category("WelroNix"), DefaultValue(1)]
        public int millisecondIncrement
        {
            get
            {
                return FMillisecondIncrement;
            }
            set
            {
                FMillisecondIncrement = value;
                DoSetIncrements();
            }
        }

        [Category("WelroNix")]
        public TimeSpan Value
        {
            // Value comes from the numeric boxes alone and relies on the track bars having copied
            // their values into them.
            get { return FieldsToTimeSpan(); }
            set { TimeSpanToFields(value); }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            DoResultChanged(DialogResult.OK);
        }

        private void DoInitPickerControl()
        {
            DoEnableTabs();
            DoEnableParts();
            DoSetIncrements();
        }

        private void DoSetIncrements()
        {
            edtHours.Increment=this.hourIncrement;
            edtMinutes.Increment=this.minuteIncrement;
            edtSeconds.Increment=this.secondIncrement;
            edtMilliseconds.Increment = this.millisecondIncrement; 
        }

        private void DoEnableParts()
        {
            // Each numeric box, track bar and their labels are enabled exactly when the row's flag
            // is in clockParts, so with the default flags the millisecond rows stay disabled.
            this.edtHours.Enabled = (this.clockParts & ClockParts.Hours) == ClockParts.Hours;
            this.nxPromptLabel1.Enabled = this.edtHours.Enabled;
            this.edtMinutes.Enabled = (this.clockParts & ClockParts.Minutes) == ClockParts.Minutes;
            this.nxPromptLabel2.Enabled = this.edtMinutes.Enabled;
            this.edtSeconds.Enabled = (this.clockParts & ClockParts.Seconds) == ClockParts.Seconds;
            this.nxPromptLabel3.Enabled = this.edtSeconds.Enabled;
            this.edtMilliseconds.Enabled = (this.clockParts & ClockParts.Milliseconds) == ClockParts.Milliseconds;
            this.nxPromptLabel4.Enabled = this.edtMilliseconds.Enabled;
            this.trackHours.Enabled = (this.clockParts & ClockParts.Hours) == ClockParts.Hours;
            this.nxPromptLabel5.Enabled = this.trackHours.Enabled;
            this.trackMinutes.Enabled = (this.clockParts & ClockParts.Minutes) == ClockParts.Minutes;
            this.nxPromptLabel6.Enabled = this.trackMinutes.Enabled;
            this.trackSeconds.Enabled = (this.clockParts & ClockParts.Seconds) == ClockParts.Seconds;
            this.nxPromptLabel7.Enabled = this.trackSeconds.Enabled;
            this.trackMilliseconds.Enabled = (this.clockParts & ClockParts.Milliseconds) == ClockParts.Milliseconds;
            this.nxPromptLabel9.Enabled = this.trackMilliseconds.Enabled;

            
        }

        private void DoEnableTabs()
        {
            // Pages are re-added in Edit, Track order and the last one added ends up selected, so
            // with both flags the Track page opens first; with neither flag the tab control is
            // left empty.
            this.tabControl1.TabPages.Clear();
            if ((clockTabs & ClockTabs.Edit) == ClockTabs.Edit)
            {
                this.tabControl1.TabPages.Add(this.tabPage1);
                this.tabControl1.SelectedTabPage = this.tabPage1;
            }
            if ((clockTabs & ClockTabs.Track) == ClockTabs.Track)
            {
                this.tabControl1.TabPages.Add(this.tabPage2);
                this.tabControl1.SelectedTabPage = this.tabPage2;
            }
            // The caption from NxStrings replaces the "OK" set in InitializeComponent.
            this.button1.Text = NxStrings.SNx_OK;
        }


        private System.TimeSpan FieldsToTimeSpan()
        {
            // The TimeSpan constructor carries overflow into the next unit, and the boxes allow 60
            // in hours, minutes and seconds. So 1 h 59 min 60 s gives 02:00:00 and 60 hours gives
            // 2 days 12 hours. The int casts truncate decimals.
            return new TimeSpan(0, (int)this.edtHours.Value, (int)this.edtMinutes.Value, (int)this.edtSeconds.Value, (int)this.edtMilliseconds.Value); ;
        }

        /// <summary>
        /// Builds both tab pages and wires each numeric box's TextChanged to edt_TextChanged and
        /// each track bar's ValueChanged to track_ValueChanged. It also makes the panel a 168 by
        /// 189 window that is not top-level and has no taskbar entry.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new nxTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.button1 = new System.Windows.Forms.Button();
            this.nxPromptLabel4 = new nxPromptLabel();
            this.edtMilliseconds = new nxNumericUpDown();
            this.nxPromptLabel3 = new nxPromptLabel();
            this.edtSeconds = new nxNumericUpDown();
            this.nxPromptLabel2 = new nxPromptLabel();
            this.edtMinutes = new nxNumericUpDown();
            this.nxPromptLabel1 = new nxPromptLabel();
            this.edtHours = new nxNumericUpDown();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.nxPromptLabel9 = new nxPromptLabel();
            this.trackMilliseconds = new nxTrackBar();
            this.nxPromptLabel7 = new nxPromptLabel();
            this.trackSeconds = new nxTrackBar();
            this.nxPromptLabel6 = new nxPromptLabel();
            this.trackMinutes = new nxTrackBar();
            this.nxPromptLabel5 = new nxPromptLabel();
            this.trackHours = new nxTrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtMilliseconds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSeconds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtMinutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHours)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackMilliseconds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackSeconds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackMinutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackHours)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(1, 1);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedTabPage = this.tabPage1;
            this.tabControl1.TabPages.AddRange(new System.Windows.Forms.TabPage[] {
            this.tabPage1,
            this.tabPage2});
            this.tabControl1.Size = new System.Drawing.Size(166, 187);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.button1);
            this.tabPage1.Controls.Add(this.nxPromptLabel4);
            this.tabPage1.Controls.Add(this.edtMilliseconds);
            this.tabPage1.Controls.Add(this.nxPromptLabel3);
            this.tabPage1.Controls.Add(this.edtSeconds);
            this.tabPage1.Controls.Add(this.nxPromptLabel2);
            this.tabPage1.Controls.Add(this.edtMinutes);
            this.tabPage1.Controls.Add(this.nxPromptLabel1);
            this.tabPage1.Controls.Add(this.edtHours);
            this.tabPage1.Controls.Add(this.textBox1);
            this.tabPage1.Location = new System.Drawing.Point(0, 0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(166, 187);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Edit";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(54, 156);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(60, 24);
            this.button1.TabIndex = 1;
            this.button1.Text = "OK";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // nxPromptLabel4
            // 
            this.nxPromptLabel4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.nxPromptLabel4.Location = new System.Drawing.Point(89, 108);
            this.nxPromptLabel4.Name = "nxPromptLabel4";
            this.nxPromptLabel4.Size = new System.Drawing.Size(57, 20);
            this.nxPromptLabel4.TabIndex = 9;
            this.nxPromptLabel4.Text = "Milliseconds";
            // 
            // edtMilliseconds
            // 
            this.edtMilliseconds.Location = new System.Drawing.Point(28, 108);
            this.edtMilliseconds.Name = "edtMilliseconds";
            this.edtMilliseconds.Size = new System.Drawing.Size(58, 20);
            this.edtMilliseconds.TabIndex = 0;
            this.edtMilliseconds.Maximum = 1000;
            this.edtMilliseconds.TextChanged += new System.EventHandler(this.edt_TextChanged);
            // 
            // nxPromptLabel3
            // 
            this.nxPromptLabel3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.nxPromptLabel3.Location = new System.Drawing.Point(91, 74);
            this.nxPromptLabel3.Name = "nxPromptLabel3";
            this.nxPromptLabel3.Size = new System.Drawing.Size(57, 20);
            this.nxPromptLabel3.TabIndex = 7;
            this.nxPromptLabel3.Text = "Seconds";
            // 
            // edtSeconds
            // 
            this.edtSeconds.Location = new System.Drawing.Point(29, 74);
            this.edtSeconds.Name = "edtSeconds";
            this.edtSeconds.Size = new System.Drawing.Size(58, 20);
            this.edtSeconds.TabIndex = 6;
            this.edtSeconds.Maximum = 60;
            this.edtSeconds.TextChanged += new System.EventHandler(this.edt_TextChanged);
            // 
            // nxPromptLabel2
            // 
            this.nxPromptLabel2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.nxPromptLabel2.Location = new System.Drawing.Point(89, 40);
            this.nxPromptLabel2.Name = "nxPromptLabel2";
            this.nxPromptLabel2.Size = new System.Drawing.Size(57, 20);
            this.nxPromptLabel2.TabIndex = 5;
            this.nxPromptLabel2.Text = "Minutes";
            // 
            // edtMinutes
            // 
            this.edtMinutes.Location = new System.Drawing.Point(28, 40);
            this.edtMinutes.Name = "edtMinutes";
            this.edtMinutes.Size = new System.Drawing.Size(58, 20);
            this.edtMinutes.TabIndex = 4;
            this.edtMinutes.Maximum = 60;
            this.edtMinutes.TextChanged += new System.EventHandler(this.edt_TextChanged);
            // 
            // nxPromptLabel1
            // 
            this.nxPromptLabel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.nxPromptLabel1.Location = new System.Drawing.Point(86, 12);
            this.nxPromptLabel1.Name = "nxPromptLabel1";
            this.nxPromptLabel1.Size = new System.Drawing.Size(57, 20);
            this.nxPromptLabel1.TabIndex = 3;
            this.nxPromptLabel1.Text = "Hours";
            // 
            // edtHours
            // 
            this.edtHours.Location = new System.Drawing.Point(28, 12);
            this.edtHours.Name = "edtHours";
            this.edtHours.Size = new System.Drawing.Size(58, 20);
            this.edtHours.TabIndex = 2;
            this.edtHours.Maximum = 60;
            this.edtHours.TextChanged += new System.EventHandler(this.edt_TextChanged);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(138, 38);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 20);
            this.textBox1.TabIndex = 8;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.nxPromptLabel9);
            this.tabPage2.Controls.Add(this.trackMilliseconds);
            this.tabPage2.Controls.Add(this.nxPromptLabel7);
            this.tabPage2.Controls.Add(this.trackSeconds);
            this.tabPage2.Controls.Add(this.nxPromptLabel6);
            this.tabPage2.Controls.Add(this.trackMinutes);
            this.tabPage2.Controls.Add(this.nxPromptLabel5);
            this.tabPage2.Controls.Add(this.trackHours);
            this.tabPage2.Location = new System.Drawing.Point(0, 0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(166, 187);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Track";
            // 
            // nxPromptLabel9
            // 
            this.nxPromptLabel9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.nxPromptLabel9.Location = new System.Drawing.Point(12, 142);
            this.nxPromptLabel9.Name = "nxPromptLabel9";
            this.nxPromptLabel9.Size = new System.Drawing.Size(76, 20);
            this.nxPromptLabel9.TabIndex = 15;
            this.nxPromptLabel9.Text = "Milliseconds";
            // 
            // trackMilliseconds
            // 
            this.trackMilliseconds.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.trackMilliseconds.OutScale = 1;
            this.trackMilliseconds.TickLines = 4;
            this.trackMilliseconds.InScale = 0.3F;
            this.trackMilliseconds.Color = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(159)))), ((int)(((byte)(247)))));
            this.trackMilliseconds.ColorLight = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(225)))), ((int)(((byte)(255)))));
            this.trackMilliseconds.ColorDark = System.Drawing.Color.FromArgb(((int)(((byte)(86)))), ((int)(((byte)(145)))), ((int)(((byte)(160)))));
            this.trackMilliseconds.LightBorder = true;
            this.trackMilliseconds.Location = new System.Drawing.Point(12, 160);
            this.trackMilliseconds.Maximum = 1000;
            this.trackMilliseconds.Name = "trackMilliseconds";
            this.trackMilliseconds.Size = new System.Drawing.Size(121, 20);
            this.trackMilliseconds.TabIndex = 16;
            this.trackMilliseconds.ValueChanged += new System.EventHandler(this.track_ValueChanged);
            // 
            // nxPromptLabel7
            // 
            this.nxPromptLabel7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.nxPromptLabel7.Location = new System.Drawing.Point(11, 103);
            this.nxPromptLabel7.Name = "nxPromptLabel7";
            this.nxPromptLabel7.Size = new System.Drawing.Size(76, 20);
            this.nxPromptLabel7.TabIndex = 13;
            this.nxPromptLabel7.Text = "Seconds";
            // 
            // trackSeconds
            // 
            this.trackSeconds.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.trackSeconds.OutScale = 1;
            this.trackSeconds.TickLines = 4;
            this.trackSeconds.InScale = 0.3F;
            this.trackSeconds.Color = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(159)))), ((int)(((byte)(247)))));
            this.trackSeconds.ColorLight = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(225)))), ((int)(((byte)(255)))));
            this.trackSeconds.ColorDark = System.Drawing.Color.FromArgb(((int)(((byte)(86)))), ((int)(((byte)(145)))), ((int)(((byte)(160)))));
            this.trackSeconds.LightBorder = true;
            this.trackSeconds.Location = new System.Drawing.Point(12, 121);
            this.trackSeconds.Maximum = 60;
            this.trackSeconds.Name = "trackSeconds";
            this.trackSeconds.Size = new System.Drawing.Size(121, 20);
            this.trackSeconds.TabIndex = 14;
            this.trackSeconds.ValueChanged += new System.EventHandler(this.track_ValueChanged);
            // 
            // nxPromptLabel6
            // 
            this.nxPromptLabel6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.nxPromptLabel6.Location = new System.Drawing.Point(12, 64);
            this.nxPromptLabel6.Name = "nxPromptLabel6";
            this.nxPromptLabel6.Size = new System.Drawing.Size(76, 20);
            this.nxPromptLabel6.TabIndex = 11;
            this.nxPromptLabel6.Text = "Minutes";
            // 
            // trackMinutes
            // 
            this.trackMinutes.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.trackMinutes.OutScale = 1;
            this.trackMinutes.TickLines = 4;
            this.trackMinutes.InScale = 0.3F;
            this.trackMinutes.Color = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(159)))), ((int)(((byte)(247)))));
            this.trackMinutes.ColorLight = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(225)))), ((int)(((byte)(255)))));
            this.trackMinutes.ColorDark = System.Drawing.Color.FromArgb(((int)(((byte)(86)))), ((int)(((byte)(145)))), ((int)(((byte)(160)))));
            this.trackMinutes.LightBorder = true;
            this.trackMinutes.Location = new System.Drawing.Point(12, 82);
            this.trackMinutes.Maximum = 60;
            this.trackMinutes.Name = "trackMinutes";
            this.trackMinutes.Size = new System.Drawing.Size(121, 20);
            this.trackMinutes.TabIndex = 12;
            this.trackMinutes.ValueChanged += new System.EventHandler(this.track_ValueChanged);
            // 
            // nxPromptLabel5
            // 
            this.nxPromptLabel5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.nxPromptLabel5.Location = new System.Drawing.Point(12, 25);
            this.nxPromptLabel5.Name = "nxPromptLabel5";
            this.nxPromptLabel5.Size = new System.Drawing.Size(76, 20);
            this.nxPromptLabel5.TabIndex = 9;
            this.nxPromptLabel5.Text = "Hours";
            // 
            // trackHours
            // 
            this.trackHours.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.trackHours.OutScale = 1;
            this.trackHours.TickLines = 4;
            this.trackHours.InScale = 0.3F;
            this.trackHours.Color = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(159)))), ((int)(((byte)(247)))));
            this.trackHours.ColorLight = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(225)))), ((int)(((byte)(255)))));
            this.trackHours.ColorDark = System.Drawing.Color.FromArgb(((int)(((byte)(86)))), ((int)(((byte)(145)))), ((int)(((byte)(160)))));
            this.trackHours.LightBorder = true;
            this.trackHours.Location = new System.Drawing.Point(12, 43);
            this.trackHours.Name = "trackHours";
            this.trackHours.Size = new System.Drawing.Size(121, 20);
            this.trackHours.TabIndex = 10;
            this.trackHours.ValueChanged += new System.EventHandler(this.track_ValueChanged);
            // 
            // nxTimePickerControl
            // 
            this.Controls.Add(this.tabControl1);
            this.Name = "nxTimePickerControl";
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.TopLevel = false;
            this.Size = new System.Drawing.Size(168, 189);
            this.MinimumSize = new System.Drawing.Size(168, 189);
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edtMilliseconds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSeconds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtMinutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHours)).EndInit();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackMilliseconds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackSeconds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackMinutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackHours)).EndInit();
            this.ResumeLayout(false);
        }

        private void TimeSpanToFields(TimeSpan timeSpan)
        {
            // Only the components below a day are written, so a span of 1 day 3 hours shows as 3
            // hours.
            this.edtHours.Value = timeSpan.Hours;
            this.edtMinutes.Value = timeSpan.Minutes;
            this.edtSeconds.Value = timeSpan.Seconds;
            this.edtMilliseconds.Value = timeSpan.Milliseconds;
            this.trackHours.Value = timeSpan.Hours;
            this.trackMinutes.Value = timeSpan.Minutes;
            this.trackSeconds.Value = timeSpan.Seconds;
            this.trackMilliseconds.Value = timeSpan.Milliseconds;
        }

        private void track_ValueChanged(object sender, EventArgs e)
        {
            // All four track bars are copied, not just the one that moved.
            this.edtHours.Value = this.trackHours.Value;
            this.edtMinutes.Value = this.trackMinutes.Value;
            this.edtSeconds.Value = this.trackSeconds.Value;
            this.edtMilliseconds.Value = this.trackMilliseconds.Value;
        }

        private void edt_TextChanged(object sender, EventArgs e)
        {
            // Any text change in one box copies all four boxes into the track bars, truncating
            // decimals.
            this.trackHours.Value = (int)this.edtHours.Value;
            this.trackMinutes.Value = (int)this.edtMinutes.Value;
            this.trackSeconds.Value = (int)this.edtSeconds.Value;
            this.trackMilliseconds.Value = (int)this.edtMilliseconds.Value;
        }


    }
}
