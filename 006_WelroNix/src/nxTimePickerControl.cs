/*
 * A drop-down panel that edits a TimeSpan as hours, minutes, seconds and milliseconds, shown
 * either as sliders on one tab or as numeric fields on the other. The numeric fields hold the
 * value: Value is read from them by FieldsToTimeSpan and written to them by TimeSpanToFields. A
 * moved slider copies its value into the matching field. clockParts shows or hides each slider and
 * field pair, clockTabs enables the tab pages, and the increment properties set the step of both
 * controls. Each property setter returns early when the value is unchanged and otherwise reapplies
 * its settings.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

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
        private TabPage tabPage1;
        private TabPage tabPage2;
        private nxPromptLabel nxPromptLabel9;
        private nxTrackBar trackMilliseconds;
        private nxPromptLabel nxPromptLabel7;
        private nxTrackBar trackSeconds;
        private nxPromptLabel nxPromptLabel6;
        private nxTrackBar trackMinutes;
        private nxPromptLabel nxPromptLabel5;
        private nxTrackBar trackHours;

        /// <summary>
        /// Milliseconds are left out by default, so that slider and field start hidden.
        /// </summary>
        private ClockParts FClockParts = ClockParts.Hours | ClockParts.Minutes | ClockParts.Seconds;
        private ClockTabs FClockTabs = ClockTabs.Both;
        private int FHourIncrement = 1;
        private int FMinuteIncrement = 1;
        private int FSecondIncrement = 1;
        private int FMillisecondIncrement = 1;

        public nxTimePickerControl() 
        {            
            // InitializeComponent must come first, because DoInitPickerControl sets properties on
            // the controls it creates.
            InitializeComponent();
            DoInitPickerControl();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the controls exist and carry their initial
        /// settings before the owner and extra controls are passed on.
        /// </summary>
        public nxTimePickerControl(Control Owner, Control[] ExtraControls) : this()
        {
            DoInitBaseControl(Owner, ExtraControls);
            BringToFront();
            Refresh();
        }

        [TypeConverter(typeof(NorsaLia.nxFlagsEnumTypeConverter))]
        [DefaultValue(ClockParts.Hours | ClockParts.Minutes | ClockParts.Seconds)]
        [Category("WelroNix")]
        public ClockParts clockParts
        {
            get { return FClockParts; }
            set {
                if (FClockParts == value) return;
                FClockParts = value;
                DoEnableParts();
                Refresh();
            }            
        }

        [Category("WelroNix")]
        [DefaultValue(ClockTabs.Both)]
        public ClockTabs clockTabs
        {
            get { return FClockTabs; }
            set {
                if (FClockTabs == value) return;
                FClockTabs = value;
                DoEnableTabs();
                Refresh();
            }
        }

        [Category("WelroNix")]
        [DefaultValue(1)]
        public int hourIncrement
        {
            get { return FHourIncrement; }
            set {
                if (FHourIncrement == value) return;
                FHourIncrement = value;
                DoSetIncrements();
            }
        }

        [Category("WelroNix")]
        [DefaultValue(1)]
        public int minuteIncrement
        {
            get { return FMinuteIncrement; }
            set {
                if (FMinuteIncrement == value) return;
                FMinuteIncrement = value;
                DoSetIncrements();
            }
        }

        [Category("WelroNix")]
        [DefaultValue(1)]
        public int secondIncrement
        {
            get { return FSecondIncrement; }
            set {
                if (FSecondIncrement == value) return;
                FSecondIncrement = value;
                DoSetIncrements();
            }
        }

        [DefaultValue(1)]
        [Category("WelroNix")]
        public int millisecondIncrement
        {
            get { return FMillisecondIncrement; }
            set
            {
                if (FMillisecondIncrement == value) return;
                FMillisecondIncrement = value;
                DoSetIncrements();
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

        private void button1_Click(object sender, EventArgs e)
        {
            // Shows the current Value in TimeSpan text, e.g. 1 h 30 min 15 s 250 ms gives
            // "01:30:15.2500000".
            textBox1.Text = Value.ToString();
        }
        

        private void DoInitPickerControl()
        {
            DoSetIncrements();
            DoEnableParts();
            DoEnableTabs();
        }

        /// <summary>
        /// Each increment is copied unchanged to the field's ChangeStep and the slider's KeyStep;
        /// no range check is made here.
        /// </summary>
        private void DoSetIncrements()
        {
            edtHours.ChangeStep = hourIncrement;
            edtMinutes.ChangeStep = minuteIncrement;
            edtSeconds.ChangeStep = secondIncrement;
            edtMilliseconds.ChangeStep = millisecondIncrement;

            trackHours.KeyStep = hourIncrement;
            trackMinutes.KeyStep = minuteIncrement;
            trackSeconds.KeyStep = secondIncrement;
            trackMilliseconds.KeyStep = millisecondIncrement;
        }

        private void DoEnableParts()
        {
            // A pair is visible when its bit is set in clockParts; with the default
            // Hours|Minutes|Seconds the milliseconds pair is hidden. A hidden field still feeds
            // FieldsToTimeSpan.
            trackHours.Visible = edtHours.Visible = (ClockParts.Hours == (clockParts & ClockParts.Hours));
            trackMinutes.Visible = edtMinutes.Visible = (ClockParts.Minutes == (clockParts & ClockParts.Minutes));
            trackSeconds.Visible = edtSeconds.Visible = (ClockParts.Seconds == (clockParts & ClockParts.Seconds));
            trackMilliseconds.Visible = edtMilliseconds.Visible = (ClockParts.Milliseconds == (clockParts & ClockParts.Milliseconds));
        }

        private void DoEnableTabs()
        {
            // Each page is enabled when its own bit is set in clockTabs.
            tabPage1.Enabled = (ClockTabs.VerticalBars == (ClockTabs.VerticalBars & clockTabs));
            tabPage2.Enabled = (ClockTabs.VerticalNumbers == (ClockTabs.VerticalNumbers & clockTabs));
        }

        private TimeSpan FieldsToTimeSpan()
        {
            // The decimal field values are truncated to int. Example: fields 1, 30, 15 and 250
            // make none of the sums zero, so the last line builds 01:30:15.2500000. Days are
            // always 0, and the field maxima of 23, 59, 59 and 999 keep the result under one day.
            if ((int)edtHours.Value + (int)edtMinutes.Value + (int)edtSeconds.Value + (int)edtMilliseconds.Value == 0) return new TimeSpan(); 
            if ((int)edtMinutes.Value + (int)edtSeconds.Value + (int)edtMilliseconds.Value == 0) return new TimeSpan(0, (int)edtHours.Value, 0,0, 0);
            if ((int)edtHours.Value + (int)edtSeconds.Value + (int)edtMilliseconds.Value == 0) return new TimeSpan(0, 0, (int)edtMinutes.Value, 0, 0);
            if ((int)edtHours.Value + (int)edtMinutes.Value + (int)edtMilliseconds.Value == 0) return new TimeSpan(0,0,0,(int)edtSeconds.Value, 0);
            if ((int)edtHours.Value + (int)edtMinutes.Value + (int)edtSeconds.Value == 0)       return new TimeSpan(0, 0, 0, 0, (int)edtMilliseconds.Value);
                                   
            return new TimeSpan(0, (int)edtHours.Value, (int)edtMinutes.Value, (int)edtSeconds.Value, (int)edtMilliseconds.Value);
        }

        /// <summary>
        /// Builds the slider tab, the numeric tab, the test button and the test text box. The
        /// seconds slider is set to 12 and the seconds field to 34 before their change handlers are
        /// attached, so neither assignment copies or clears anything. AcceptButton and CancelButton
        /// use nxcBtnOk and nxcBtnCancel from the base class.
        /// </summary>
        private void InitializeComponent()
        {

            this.button1 = new System.Windows.Forms.Button();
            this.nxPromptLabel1 = new WelroNix.nxPromptLabel();
            this.tabControl1 = new WelroNix.nxTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.trackHours = new WelroNix.nxTrackBar();
            this.nxPromptLabel2 = new WelroNix.nxPromptLabel();
            this.trackMinutes = new WelroNix.nxTrackBar();
            this.nxPromptLabel3 = new WelroNix.nxPromptLabel();
            this.trackSeconds = new WelroNix.nxTrackBar();
            this.nxPromptLabel4 = new WelroNix.nxPromptLabel();
            this.trackMilliseconds = new WelroNix.nxTrackBar();
            this.nxPromptLabel9 = new WelroNix.nxPromptLabel();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.edtHours = new WelroNix.nxNumericUpDown();
            this.edtMinutes = new WelroNix.nxNumericUpDown();
            this.edtSeconds = new WelroNix.nxNumericUpDown();
            this.edtMilliseconds = new WelroNix.nxNumericUpDown();
            this.nxPromptLabel5 = new WelroNix.nxPromptLabel();
            this.nxPromptLabel6 = new WelroNix.nxPromptLabel();
            this.nxPromptLabel7 = new WelroNix.nxPromptLabel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtHours)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtMinutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSeconds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtMilliseconds)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(307, 157);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 8;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // nxPromptLabel1
            // 
            this.nxPromptLabel1.BackColorStyle = WelroNix.BackColorStyles.Control;
            this.nxPromptLabel1.BorderStyleControl = WelroNix.BorderStyleControl.OneSmallPixel;
            this.nxPromptLabel1.Location = new System.Drawing.Point(101, 138);
            this.nxPromptLabel1.Name = "nxPromptLabel1";
            this.nxPromptLabel1.Size = new System.Drawing.Size(100, 12);
            this.nxPromptLabel1.TabIndex = 13;
            this.nxPromptLabel1.Text = "nxPromptLabel1";
            this.nxPromptLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.nxPromptLabel1.TextClipped = false;
            this.nxPromptLabel1.TextGradientMode = WelroNix.TextGradientMode.None;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(12, 2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(272, 172);
            this.tabControl1.TabIndex = 14;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.trackHours);
            this.tabPage1.Controls.Add(this.nxPromptLabel2);
            this.tabPage1.Controls.Add(this.trackMinutes);
            this.tabPage1.Controls.Add(this.nxPromptLabel3);
            this.tabPage1.Controls.Add(this.trackSeconds);
            this.tabPage1.Controls.Add(this.nxPromptLabel4);
            this.tabPage1.Controls.Add(this.trackMilliseconds);
            this.tabPage1.Controls.Add(this.nxPromptLabel9);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(264, 146);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // trackHours
            // 
            this.trackHours.LargeChange = 10;
            this.trackHours.Location = new System.Drawing.Point(11, 23);
            this.trackHours.Name = "trackHours";
            this.trackHours.Size = new System.Drawing.Size(37, 104);
            this.trackHours.TabIndex = 8;
            this.trackHours.TabStop = false;
            this.trackHours.ValueChanged += new System.EventHandler(this.track_ValueChanged);
            // 
            // nxPromptLabel2
            // 
            this.nxPromptLabel2.BackColorStyle = WelroNix.BackColorStyles.Control;
            this.nxPromptLabel2.BorderStyleControl = WelroNix.BorderStyleControl.OneSmallPixel;
            this.nxPromptLabel2.Location = new System.Drawing.Point(11, 7);
            this.nxPromptLabel2.Name = "nxPromptLabel2";
            this.nxPromptLabel2.Size = new System.Drawing.Size(37, 12);
            this.nxPromptLabel2.TabIndex = 1;
            this.nxPromptLabel2.Text = "Hours";
            this.nxPromptLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.nxPromptLabel2.TextClipped = false;
            this.nxPromptLabel2.TextGradientMode = WelroNix.TextGradientMode.None;
            // 
            // trackMinutes
            // 
            this.trackMinutes.Location = new System.Drawing.Point(74, 23);
            this.trackMinutes.Name = "trackMinutes";
            this.trackMinutes.Size = new System.Drawing.Size(37, 104);
            this.trackMinutes.TabIndex = 8;
            this.trackMinutes.TabStop = false;
            this.trackMinutes.ValueChanged += new System.EventHandler(this.track_ValueChanged);
            // 
            // nxPromptLabel3
            // 
            this.nxPromptLabel3.BackColorStyle = WelroNix.BackColorStyles.Control;
            this.nxPromptLabel3.BorderStyleControl = WelroNix.BorderStyleControl.OneSmallPixel;
            this.nxPromptLabel3.Location = new System.Drawing.Point(71, 7);
            this.nxPromptLabel3.Name = "nxPromptLabel3";
            this.nxPromptLabel3.Size = new System.Drawing.Size(37, 12);
            this.nxPromptLabel3.TabIndex = 11;
            this.nxPromptLabel3.Text = "Minutes";
            this.nxPromptLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.nxPromptLabel3.TextClipped = false;
            this.nxPromptLabel3.TextGradientMode = WelroNix.TextGradientMode.None;
            // 
            // trackSeconds
            // 
            this.trackSeconds.Location = new System.Drawing.Point(147, 23);
            this.trackSeconds.Name = "trackSeconds";
            this.trackSeconds.Size = new System.Drawing.Size(37, 104);
            this.trackSeconds.TabIndex = 8;
            this.trackSeconds.TabStop = false;
            this.trackSeconds.Value = 12;
            this.trackSeconds.ValueChanged += new System.EventHandler(this.track_ValueChanged);
            // 
            // nxPromptLabel4
            // 
            this.nxPromptLabel4.BackColorStyle = WelroNix.BackColorStyles.Control;
            this.nxPromptLabel4.BorderStyleControl = WelroNix.BorderStyleControl.OneSmallPixel;
            this.nxPromptLabel4.Location = new System.Drawing.Point(147, 7);
            this.nxPromptLabel4.Name = "nxPromptLabel4";
            this.nxPromptLabel4.Size = new System.Drawing.Size(37, 12);
            this.nxPromptLabel4.TabIndex = 12;
            this.nxPromptLabel4.Text = "Seconds";
            this.nxPromptLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.nxPromptLabel4.TextClipped = false;
            this.nxPromptLabel4.TextGradientMode = WelroNix.TextGradientMode.None;
            // 
            // trackMilliseconds
            // 
            this.trackMilliseconds.Location = new System.Drawing.Point(216, 23);
            this.trackMilliseconds.Name = "trackMilliseconds";
            this.trackMilliseconds.Size = new System.Drawing.Size(37, 104);
            this.trackMilliseconds.TabIndex = 8;
            this.trackMilliseconds.TabStop = false;
            this.trackMilliseconds.ValueChanged += new System.EventHandler(this.track_ValueChanged);
            // 
            // nxPromptLabel9
            // 
            this.nxPromptLabel9.BackColorStyle = WelroNix.BackColorStyles.Control;
            this.nxPromptLabel9.BorderStyleControl = WelroNix.BorderStyleControl.OneSmallPixel;
            this.nxPromptLabel9.Location = new System.Drawing.Point(215, 7);
            this.nxPromptLabel9.Name = "nxPromptLabel9";
            this.nxPromptLabel9.Size = new System.Drawing.Size(37, 12);
            this.nxPromptLabel9.TabIndex = 16;
            this.nxPromptLabel9.Text = "Milliseconds";
            this.nxPromptLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.nxPromptLabel9.TextClipped = false;
            this.nxPromptLabel9.TextGradientMode = WelroNix.TextGradientMode.None;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.edtHours);
            this.tabPage2.Controls.Add(this.edtMinutes);
            this.tabPage2.Controls.Add(this.edtSeconds);
            this.tabPage2.Controls.Add(this.edtMilliseconds);
            this.tabPage2.Controls.Add(this.nxPromptLabel5);
            this.tabPage2.Controls.Add(this.nxPromptLabel6);
            this.tabPage2.Controls.Add(this.nxPromptLabel7);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(264, 146);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // edtHours
            // 
            this.edtHours.BorderStyleControl = WelroNix.BorderStyleControl.OneSmallPixel;
            this.edtHours.Location = new System.Drawing.Point(19, 48);
            this.edtHours.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.edtHours.MillisecondsSeparator = '\0';
            this.edtHours.Name = "edtHours";
            this.edtHours.SecondsSeparator = '\0';
            this.edtHours.Size = new System.Drawing.Size(40, 20);
            this.edtHours.TabIndex = 18;
            this.edtHours.TextChanged += new System.EventHandler(this.edt_TextChanged);
            // 
            // edtMinutes
            // 
            this.edtMinutes.BorderStyleControl = WelroNix.BorderStyleControl.OneSmallPixel;
            this.edtMinutes.Location = new System.Drawing.Point(88, 48);
            this.edtMinutes.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.edtMinutes.MillisecondsSeparator = '\0';
            this.edtMinutes.Name = "edtMinutes";
            this.edtMinutes.SecondsSeparator = '\0';
            this.edtMinutes.Size = new System.Drawing.Size(40, 20);
            this.edtMinutes.TabIndex = 18;
            this.edtMinutes.TextChanged += new System.EventHandler(this.edt_TextChanged);
            // 
            // edtSeconds
            // 
            this.edtSeconds.BorderStyleControl = WelroNix.BorderStyleControl.OneSmallPixel;
            this.edtSeconds.Location = new System.Drawing.Point(157, 48);
            this.edtSeconds.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.edtSeconds.MillisecondsSeparator = '\0';
            this.edtSeconds.Name = "edtSeconds";
            this.edtSeconds.SecondsSeparator = '\0';
            this.edtSeconds.Size = new System.Drawing.Size(40, 20);
            this.edtSeconds.TabIndex = 18;
            this.edtSeconds.Value = new decimal(new int[] {
            34,
            0,
            0,
            0});
            this.edtSeconds.TextChanged += new System.EventHandler(this.edt_TextChanged);
            // 
            // edtMilliseconds
            // 
            this.edtMilliseconds.BorderStyleControl = WelroNix.BorderStyleControl.OneSmallPixel;
            this.edtMilliseconds.Location = new System.Drawing.Point(226, 48);
            this.edtMilliseconds.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.edtMilliseconds.MillisecondsSeparator = '\0';
            this.edtMilliseconds.Name = "edtMilliseconds";
            this.edtMilliseconds.SecondsSeparator = '\0';
            this.edtMilliseconds.Size = new System.Drawing.Size(38, 20);
            this.edtMilliseconds.TabIndex = 18;
            this.edtMilliseconds.TextChanged += new System.EventHandler(this.edt_TextChanged);
            // 
            // nxPromptLabel5
            // 
            this.nxPromptLabel5.BackColorStyle = WelroNix.BackColorStyles.Control;
            this.nxPromptLabel5.BorderStyleControl = WelroNix.BorderStyleControl.OneSmallPixel;
            this.nxPromptLabel5.Location = new System.Drawing.Point(20, 25);
            this.nxPromptLabel5.Name = "nxPromptLabel5";
            this.nxPromptLabel5.Size = new System.Drawing.Size(37, 12);
            this.nxPromptLabel5.TabIndex = 14;
            this.nxPromptLabel5.Text = "Hours";
            this.nxPromptLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.nxPromptLabel5.TextClipped = false;
            this.nxPromptLabel5.TextGradientMode = WelroNix.TextGradientMode.None;
            // 
            // nxPromptLabel6
            // 
            this.nxPromptLabel6.BackColorStyle = WelroNix.BackColorStyles.Control;
            this.nxPromptLabel6.BorderStyleControl = WelroNix.BorderStyleControl.OneSmallPixel;
            this.nxPromptLabel6.Location = new System.Drawing.Point(89, 25);
            this.nxPromptLabel6.Name = "nxPromptLabel6";
            this.nxPromptLabel6.Size = new System.Drawing.Size(37, 12);
            this.nxPromptLabel6.TabIndex = 15;
            this.nxPromptLabel6.Text = "Minutes";
            this.nxPromptLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.nxPromptLabel6.TextClipped = false;
            this.nxPromptLabel6.TextGradientMode = WelroNix.TextGradientMode.None;
            // 
            // nxPromptLabel7
            // 
            this.nxPromptLabel7.BackColorStyle = WelroNix.BackColorStyles.Control;
            this.nxPromptLabel7.BorderStyleControl = WelroNix.BorderStyleControl.OneSmallPixel;
            this.nxPromptLabel7.Location = new System.Drawing.Point(158, 25);
            this.nxPromptLabel7.Name = "nxPromptLabel7";
            this.nxPromptLabel7.Size = new System.Drawing.Size(37, 12);
            this.nxPromptLabel7.TabIndex = 17;
            this.nxPromptLabel7.Text = "Seconds";
            this.nxPromptLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.nxPromptLabel7.TextClipped = false;
            this.nxPromptLabel7.TextGradientMode = WelroNix.TextGradientMode.None;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(190, 159);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 20);
            this.textBox1.TabIndex = 15;
            // 
            // nxTimePickerControl
            // 
            this.AcceptButton = this.nxcBtnOk;
            this.CancelButton = this.nxcBtnCancel;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.nxPromptLabel1);
            this.Controls.Add(this.button1);
            this.Name = "nxTimePickerControl";
            this.Size = new System.Drawing.Size(295, 197);
            this.Controls.SetChildIndex(this.button1, 0);
            this.Controls.SetChildIndex(this.nxPromptLabel1, 0);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.Controls.SetChildIndex(this.textBox1, 0);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edtHours)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtMinutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSeconds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtMilliseconds)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Only the Hours to Milliseconds components are used, so days are dropped: 1.02:03:04.005
        /// gives fields 2, 3, 4 and 5. The sliders are not moved here, because values flow only
        /// from slider to field.
        /// </summary>
        private void TimeSpanToFields(TimeSpan timeSpan)
        {
            edtHours.Value = timeSpan.Hours;
            edtMinutes.Value = timeSpan.Minutes;
            edtSeconds.Value = timeSpan.Seconds;
            edtMilliseconds.Value = timeSpan.Milliseconds;
        }

        /// <summary>
        /// Any slider or number-field change clears textBox1. A moved slider is copied into its
        /// number field, which Value reads.
        /// </summary>
        private void track_ValueChanged(object sender, EventArgs e)
        {
            if (sender == trackHours) edtHours.Value = trackHours.Value;
            else if (sender == trackMinutes) edtMinutes.Value = trackMinutes.Value;
            else if (sender == trackSeconds) edtSeconds.Value = trackSeconds.Value;
            else if (sender == trackMilliseconds) edtMilliseconds.Value = trackMilliseconds.Value;
            textBox1.Text = "";
        }

        private void edt_TextChanged(object sender, EventArgs e)
        {
            textBox1.Text = "";
        }        
    }
}
