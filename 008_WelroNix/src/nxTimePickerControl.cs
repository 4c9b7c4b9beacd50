/*
 * A drop-down editor for a time of day. One tab page holds a read-only text box with the time
 * written out; the other holds a track bar and a spin field for each of hours, minutes, seconds
 * and milliseconds, with an OK button beside them. Writing Value splits a TimeSpan into the spin
 * fields; each field's TextChanged copies all four fields into the bars, and moving a bar copies
 * the shown bars into the fields and raises ValueChanged. Reading Value rebuilds the TimeSpan from
 * the fields, dropping any part not in clockParts. The OK button marks the result OK, raises
 * ValueChanged and closes the drop-down.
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
        private System.Windows.Forms.Button button1;
        private nxNumericUpDown edtHours;
        private nxNumericUpDown edtMilliseconds;
        private nxNumericUpDown edtMinutes;
        private nxNumericUpDown edtSeconds;
        private nxPromptLabel nxPromptLabel1;
        private nxPromptLabel nxPromptLabel2;
        private nxPromptLabel nxPromptLabel3;
        private nxPromptLabel nxPromptLabel4;
        private System.Windows.Forms.TextBox textBox1;
        private nxTabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private nxPromptLabel nxPromptLabel9;
        private nxTrackBar trackMilliseconds;
        private nxPromptLabel nxPromptLabel7;
        private nxTrackBar trackSeconds;
        private nxPromptLabel nxPromptLabel6;
        private nxTrackBar trackMinutes;
        private nxPromptLabel nxPromptLabel5;
        private nxTrackBar trackHours;

        /// <summary>
        /// Milliseconds are left out by default, so Value drops them: fields holding 10:25:30.500
        /// read back as 10:25:30.
        /// </summary>
        ClockParts FClockParts = ClockParts.Hours | ClockParts.Minutes | ClockParts.Seconds;
        ClockTabs FClockTabs = ClockTabs.Both;

        /// <summary>
        /// Hours, minutes, seconds and milliseconds together.
        /// </summary>
        const ClockParts AllParts = ClockParts.Hours | ClockParts.Minutes | ClockParts.Seconds | ClockParts.Milliseconds;

        /// <summary>
        /// Step sizes for the four parts; DoSetIncrements throws for any below 1.
        /// </summary>
        int FHourIncrement = 1;
        int FMinuteIncrement = 1;
        int FSecondIncrement = 1;
        int FMillisecondIncrement = 1;

		#region Public Constructor
		/// <summary>
		/// InitializeComponent must run first, because DoInitPickerControl sets ranges and a value
		/// on the controls it creates. Neither calls DoEnableParts, DoEnableTabs or
		/// DoSetIncrements, so part visibility and step sizes are not applied until a property is
		/// set.
		/// </summary>
		public nxTimePickerControl()
		{
			InitializeComponent();
			DoInitPickerControl();
		}
		#endregion

		#region Public Constructor with args
		/// <summary>
		/// this() builds and initialises the controls before the owner and extra controls are
		/// handed to the base setup.
		/// </summary>
		public nxTimePickerControl(System.Windows.Forms.Control Owner, System.Windows.Forms.Control[] ExtraControls) : this()
		{
			DoInitBaseControl(Owner, ExtraControls);
			this.BringToFront();
			this.Refresh();
		}
		#endregion
        #region Public ClockParts clockParts
        /// <summary>
        /// The flags converter lets the designer combine the parts; every write reapplies
        /// visibility through DoEnableParts.
        /// </summary>
        [Category("WelroNix"),
        DefaultValue(ClockParts.Hours | ClockParts.Minutes | ClockParts.Seconds),
        TypeConverter(typeof(WelroNix.NorsaLia.nxFlagsEnumTypeConverter))]
        public ClockParts clockParts
        {
            get { return FClockParts; }
            set { FClockParts = value; DoEnableParts(); }
        }
        #endregion
        #region Public ClockTabs clockTabs
        [Category("WelroNix"),
        DefaultValue(ClockTabs.Both)]
        public ClockTabs clockTabs
        {
            get { return FClockTabs; }
            set { FClockTabs = value; DoEnableTabs(); }
        }
        #endregion
        #region Public int hourIncrement
        [Category("WelroNix"),
        DefaultValue(1)]
        public int hourIncrement
        {
            get { return FHourIncrement; }
            // The field is stored before DoSetIncrements checks all four, so a rejected value
            // stays stored. For example, after hourIncrement = 0 throws, setting minuteIncrement
            // to 5 throws too until hourIncrement is valid again.
            set { FHourIncrement = value; DoSetIncrements(); }
        }
        #endregion
        #region Public int minuteIncrement
        [Category("WelroNix"),
        DefaultValue(1)]
        public int minuteIncrement
        {
            get { return FMinuteIncrement; }
            set { FMinuteIncrement = value; DoSetIncrements(); }
        }
        #endregion
        #region Public int secondIncrement
        [Category("WelroNix"),
        DefaultValue(1)]
        public int secondIncrement
        {
            get { return FSecondIncrement; }
            set { FSecondIncrement = value; DoSetIncrements(); }
        }
        #endregion
        #region Public int millisecondIncrement
        [Category("WelroNix"),
        DefaultValue(1)]
        public int millisecondIncrement
        {
            get { return FMillisecondIncrement; }
            set { FMillisecondIncrement = value; DoSetIncrements(); }
        }
        #endregion
        #region Public TimeSpan Value
        [Category("WelroNix")]
        public TimeSpan Value
        {
            get { return FieldsToTimeSpan(); }
            // The fields and sliders take the time; each slider that moves raises ValueChanged, as
            // track_ValueChanged tells.
            set { TimeSpanToFields(value); }
        }
        #endregion

        /// <summary>
        /// The time as the drop-down shows it, for the picker's box.
        /// </summary>
        internal string timeText
        {
            get { return textBox1.Text; }
        }

        /// <summary>
        /// The OK button accepts the time shown.
        /// </summary>
        void DoOK()
        {
            // DialogResult is set before ValueChanged is raised, so handlers already see OK.
            DialogResult = DialogResult.OK;
            DoValueChanged();
        }

        #region private void button1_Click
        private void button1_Click(object sender, EventArgs e)
        {
            // The finally block closes the drop-down even when a ValueChanged handler throws; the
            // exception still propagates.
            try
            {
                DoOK();
            }
            catch
            {
                throw;
            }
            finally
            {
                DoClose();
            }
        }
        #endregion

        #region private void DoInitPickerControl()
        void DoInitPickerControl()
        {
            Refresh();
            this.BringToFront();

            // These ranges match what TimeSpan's Hours, Minutes, Seconds and Milliseconds return
            // for a non-negative span, so any such Value fits the fields and bars.
            edtHours.Minimum = 0;
            edtHours.Maximum = 23;
            trackHours.Minimum = 0;
            trackHours.Maximum = 23;

            edtMinutes.Minimum = 0;
            edtMinutes.Maximum = 59;
            trackMinutes.Minimum = 0;
            trackMinutes.Maximum = 59;

            edtSeconds.Minimum = 0;
            edtSeconds.Maximum = 59;
            trackSeconds.Minimum = 0;
            trackSeconds.Maximum = 59;

            edtMilliseconds.Minimum = 0;
            edtMilliseconds.Maximum = 999;
            trackMilliseconds.Minimum = 0;
            trackMilliseconds.Maximum = 999;

            // This runs after the ranges are set.
            Value = System.TimeSpan.Zero;
        }
        #endregion
        #region private void DoSetIncrements
        void DoSetIncrements()
        {
            // All four are checked on every call, and nothing is assigned to a control unless all
            // pass.
            if (FHourIncrement <= 0)
                throw new Exception("The value of hourIncrement must be >= 1.");
            if (FMinuteIncrement <= 0)
                throw new Exception("The value of minuteIncrement must be >= 1.");
            if (FSecondIncrement <= 0)
                throw new Exception("The value of secondIncrement must be >= 1.");
            if (FMillisecondIncrement <= 0)
                throw new Exception("The value of millisecondIncrement must be >= 1.");

            // Spin step, SmallChange and LargeChange all take one increment: with minuteIncrement
            // 15 the spin field and the bar's small and large changes all move by 15.
            edtHours.Step = FHourIncrement;
            trackHours.SmallChange = FHourIncrement;
            trackHours.LargeChange = FHourIncrement;

            edtMinutes.Step = FMinuteIncrement;
            trackMinutes.SmallChange = FMinuteIncrement;
            trackMinutes.LargeChange = FMinuteIncrement;

            edtSeconds.Step = FSecondIncrement;
            trackSeconds.SmallChange = FSecondIncrement;
            trackSeconds.LargeChange = FSecondIncrement;

            edtMilliseconds.Step = FMillisecondIncrement;
            trackMilliseconds.SmallChange = FMillisecondIncrement;
            trackMilliseconds.LargeChange = FMillisecondIncrement;
        }
        #endregion

        #region  void DoEnableParts()
        void DoEnableParts()
        {
            // True only when every flag in AllParts is set. The separators and the text page
            // depend on it.
            Boolean AllTrue = ((FClockParts & AllParts) == AllParts);
            nxPromptLabel1.Visible = AllTrue;
            nxPromptLabel2.Visible = AllTrue;
            nxPromptLabel3.Visible = AllTrue;
            nxPromptLabel4.Visible = AllTrue;
            nxPromptLabel9.Visible = AllTrue;

            // Visible reads false while the drop-down is not on a shown form, so each part's
            // field, bar and label follow its flag, not the field read back.
            Boolean Hours = ((FClockParts & ClockParts.Hours) == ClockParts.Hours);
            edtHours.Visible = Hours;
            trackHours.Visible = Hours;
            nxPromptLabel5.Visible = Hours;

            Boolean Minutes = ((FClockParts & ClockParts.Minutes) == ClockParts.Minutes);
            edtMinutes.Visible = Minutes;
            trackMinutes.Visible = Minutes;
            nxPromptLabel6.Visible = Minutes;

            Boolean Seconds = ((FClockParts & ClockParts.Seconds) == ClockParts.Seconds);
            edtSeconds.Visible = Seconds;
            trackSeconds.Visible = Seconds;
            nxPromptLabel7.Visible = Seconds;

            Boolean Milliseconds = ((FClockParts & ClockParts.Milliseconds) == ClockParts.Milliseconds);
            edtMilliseconds.Visible = Milliseconds;
            trackMilliseconds.Visible = Milliseconds;
            // This overrides the AllTrue assignment above, so the Milliseconds label follows only
            // its own flag.
            nxPromptLabel9.Visible = Milliseconds;

            Boolean AnyVisible = Hours || Minutes || Seconds || Milliseconds;

            // tabPage2, the page with the bars and spin fields, stays visible while at least one
            // part is chosen; with none chosen it is hidden.
            tabPage1.Visible = false;
            tabPage2.Visible = AnyVisible;

            // The built tab control takes every page out with its strip, so only the text page
            // goes, and the bars' page stays, while not every part shows.
            if (AllTrue)
                tabControl1.ShowPage(tabPage1);
            else
                tabControl1.HidePage(tabPage1);

        }
        #endregion

        #region  void DoEnableTabs()
        void DoEnableTabs()
        {
            // Numeric shows only tabPage1, the page with the read-only time text; Sliders shows
            // only tabPage2, with the bars and spin fields. Both and any other value show both
            // pages.
            switch (FClockTabs)
            {
                case ClockTabs.Numeric:
                    tabPage1.Visible = true;
                    tabPage2.Visible = false;
                    break;
                case ClockTabs.Sliders:
                    tabPage1.Visible = false;
                    tabPage2.Visible = true;
                    break;
                default:
                    tabPage1.Visible = true;
                    tabPage2.Visible = true;
                    break;
            }
        }
        #endregion
        #region private System.TimeSpan FieldsToTimeSpan
        TimeSpan FieldsToTimeSpan()
        {

            // Days are always 0 here, as the fields hold only the parts of one day.
            System.TimeSpan Result = new System.TimeSpan(0, edtHours.IntValue, edtMinutes.IntValue, edtSeconds.IntValue, edtMilliseconds.IntValue);

            // Each missing part is subtracted by its own value: with Hours and Minutes only,
            // 10:25:30.500 loses 30 seconds and 500 milliseconds and returns 10:25:00.
            if (clockParts != AllParts)
            {
                if ((clockParts & ClockParts.Hours) != ClockParts.Hours)
                    Result = Result.Add(-new System.TimeSpan(Result.Hours, 0, 0));

                if ((clockParts & ClockParts.Minutes) != ClockParts.Minutes)
                    Result = Result.Add(-new System.TimeSpan(0, Result.Minutes, 0));

                if ((clockParts & ClockParts.Seconds) != ClockParts.Seconds)
                    Result = Result.Add(-new System.TimeSpan(0, 0, Result.Seconds));

                if ((clockParts & ClockParts.Milliseconds) != ClockParts.Milliseconds)
                    Result = Result.Add(-new System.TimeSpan(0, 0, 0, 0, Result.Milliseconds));
            }

            return Result;
        }
        #endregion
        #region private void InitializeComponent()
        /// <summary>
        /// Builds the layout: the bars, spin fields and separator labels go on tabPage2, the text
        /// box on tabPage1, and the OK button on the control itself, outside the tab control. Each
        /// bar's ValueChanged is wired to track_ValueChanged and each spin field's TextChanged to
        /// edt_TextChanged.
        /// </summary>
        void InitializeComponent()
        {
            this.textBox1 = new TextBox();
            this.tabControl1 = new nxTabControl();
			this.tabPage2 = new TabPage();
			this.trackMilliseconds = new nxTrackBar();
			this.trackSeconds = new nxTrackBar();
			this.trackMinutes = new nxTrackBar();
			this.trackHours = new nxTrackBar();
			this.nxPromptLabel9 = new nxPromptLabel();
			this.nxPromptLabel7 = new nxPromptLabel();
			this.nxPromptLabel6 = new nxPromptLabel();
			this.nxPromptLabel5 = new nxPromptLabel();
			this.edtMilliseconds = new nxNumericUpDown();
			this.edtSeconds = new nxNumericUpDown();
			this.edtMinutes = new nxNumericUpDown();
			this.edtHours = new nxNumericUpDown();
			this.nxPromptLabel3 = new nxPromptLabel();
			this.nxPromptLabel1 = new nxPromptLabel();
			this.nxPromptLabel4 = new nxPromptLabel();
			this.nxPromptLabel2 = new nxPromptLabel();
			this.button1 = new Button();
			this.tabPage1 = new TabPage();
			this.tabControl1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackMilliseconds)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackSeconds)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackMinutes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackHours)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtMilliseconds)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtSeconds)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtMinutes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtHours)).BeginInit();
			this.tabPage1.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBox1
			// 
			this.textBox1.Anchor = AnchorStyles.Top;
			this.textBox1.BackColor = System.Drawing.Color.White;
			this.textBox1.BorderStyle = BorderStyle.None;
			this.textBox1.Location = new System.Drawing.Point(1, 1);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new System.Drawing.Size(168, 13);
			this.textBox1.TabIndex = 2;
			this.textBox1.Text = "Click to drag this picker";
			this.textBox1.TextAlign = HorizontalAlignment.Center;
			// 
			// tabControl1
			// 
			this.tabControl1.Alignment = TabAlignment.Left;
			this.tabControl1.Appearance = TabAppearance.FlatButtons;
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Location = new System.Drawing.Point(1, 5);
			this.tabControl1.Multiline = true;
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(172, 143);
			this.tabControl1.TabIndex = 6;
			// 
			// tabPage2
			// 
			this.tabPage2.BackColor = System.Drawing.Color.Transparent;
			this.tabPage2.Controls.Add(this.trackMilliseconds);
			this.tabPage2.Controls.Add(this.trackSeconds);
			this.tabPage2.Controls.Add(this.trackMinutes);
			this.tabPage2.Controls.Add(this.trackHours);
			this.tabPage2.Controls.Add(this.nxPromptLabel9);
			this.tabPage2.Controls.Add(this.nxPromptLabel7);
			this.tabPage2.Controls.Add(this.nxPromptLabel6);
			this.tabPage2.Controls.Add(this.nxPromptLabel5);
			this.tabPage2.Controls.Add(this.edtMilliseconds);
			this.tabPage2.Controls.Add(this.edtSeconds);
			this.tabPage2.Controls.Add(this.edtMinutes);
			this.tabPage2.Controls.Add(this.edtHours);
			this.tabPage2.Controls.Add(this.nxPromptLabel3);
			this.tabPage2.Controls.Add(this.nxPromptLabel1);
			this.tabPage2.Controls.Add(this.nxPromptLabel4);
			this.tabPage2.Controls.Add(this.nxPromptLabel2);
			this.Controls.Add(this.button1);
			this.tabPage2.Location = new System.Drawing.Point(4, 4);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(164, 135);
			this.tabPage2.TabIndex = 2;
			this.tabPage2.Text = "123";
			// 
			// trackMilliseconds
			// 
			this.trackMilliseconds.HandleColors.BackColor = System.Drawing.Color.White;
			this.trackMilliseconds.HandleColors.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
			this.trackMilliseconds.HandleColors.FocusedColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this.trackMilliseconds.HandleColors.ForeColor = System.Drawing.Color.Black;
			this.trackMilliseconds.HandleColors.MouseOverColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(235)))), ((int)(((byte)(255)))));
			this.trackMilliseconds.HandleColors.PressedColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(193)))), ((int)(((byte)(249)))));
			this.trackMilliseconds.HandleColors.SelectedColor = System.Drawing.Color.White;
			this.trackMilliseconds.Location = new System.Drawing.Point(8, 88);
			this.trackMilliseconds.Name = "trackMilliseconds";
			// 128 pixels at x = 8, as the other three bars, so that the bar and its thumb fit the
			// page that the tab strip at its left leaves about 143 pixels wide.
			this.trackMilliseconds.Size = new System.Drawing.Size(128, 16);
			this.trackMilliseconds.Style = nxTrackBarStyle.Thin;
			this.trackMilliseconds.SubHandleColors.BackColor = System.Drawing.Color.White;
			this.trackMilliseconds.SubHandleColors.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
			this.trackMilliseconds.SubHandleColors.FocusedColor = System.Drawing.Color.White;
			this.trackMilliseconds.SubHandleColors.ForeColor = System.Drawing.Color.Black;
			this.trackMilliseconds.SubHandleColors.MouseOverColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(235)))), ((int)(((byte)(255)))));
			this.trackMilliseconds.SubHandleColors.PressedColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(193)))), ((int)(((byte)(249)))));
			this.trackMilliseconds.SubHandleColors.SelectedColor = System.Drawing.Color.White;
			this.trackMilliseconds.TabIndex = 7;
			this.trackMilliseconds.TextSubHandle = "tkthumbrubber";
			this.trackMilliseconds.ValueChanged += new EventHandler(this.track_ValueChanged);
			// 
			// trackSeconds
			// 
			this.trackSeconds.HandleColors.BackColor = System.Drawing.Color.White;
			this.trackSeconds.HandleColors.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
			this.trackSeconds.HandleColors.FocusedColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this.trackSeconds.HandleColors.ForeColor = System.Drawing.Color.Black;
			this.trackSeconds.HandleColors.MouseOverColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(235)))), ((int)(((byte)(255)))));
			this.trackSeconds.HandleColors.PressedColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(193)))), ((int)(((byte)(249)))));
			this.trackSeconds.HandleColors.SelectedColor = System.Drawing.Color.White;
			this.trackSeconds.Location = new System.Drawing.Point(8, 64);
			this.trackSeconds.Name = "trackSeconds";
			this.trackSeconds.Size = new System.Drawing.Size(128, 16);
			this.trackSeconds.Style = nxTrackBarStyle.Thin;
			this.trackSeconds.SubHandleColors.BackColor = System.Drawing.Color.White;
			this.trackSeconds.SubHandleColors.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
			this.trackSeconds.SubHandleColors.FocusedColor = System.Drawing.Color.White;
			this.trackSeconds.SubHandleColors.ForeColor = System.Drawing.Color.Black;
			this.trackSeconds.SubHandleColors.MouseOverColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(235)))), ((int)(((byte)(255)))));
			this.trackSeconds.SubHandleColors.PressedColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(193)))), ((int)(((byte)(249)))));
			this.trackSeconds.SubHandleColors.SelectedColor = System.Drawing.Color.White;
			this.trackSeconds.TabIndex = 6;
			this.trackSeconds.TextSubHandle = "tkthumbrubber";
			this.trackSeconds.ValueChanged += new EventHandler(this.track_ValueChanged);
			// 
			// trackMinutes
			// 
			this.trackMinutes.HandleColors.BackColor = System.Drawing.Color.White;
			this.trackMinutes.HandleColors.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
			this.trackMinutes.HandleColors.FocusedColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this.trackMinutes.HandleColors.ForeColor = System.Drawing.Color.Black;
			this.trackMinutes.HandleColors.MouseOverColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(235)))), ((int)(((byte)(255)))));
			this.trackMinutes.HandleColors.PressedColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(193)))), ((int)(((byte)(249)))));
			this.trackMinutes.HandleColors.SelectedColor = System.Drawing.Color.White;
			this.trackMinutes.Location = new System.Drawing.Point(8, 40);
			this.trackMinutes.Name = "trackMinutes";
			this.trackMinutes.Size = new System.Drawing.Size(128, 16);
			this.trackMinutes.Style = nxTrackBarStyle.Thin;
			this.trackMinutes.SubHandleColors.BackColor = System.Drawing.Color.White;
			this.trackMinutes.SubHandleColors.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
			this.trackMinutes.SubHandleColors.FocusedColor = System.Drawing.Color.White;
			this.trackMinutes.SubHandleColors.ForeColor = System.Drawing.Color.Black;
			this.trackMinutes.SubHandleColors.MouseOverColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(235)))), ((int)(((byte)(255)))));
			this.trackMinutes.SubHandleColors.PressedColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(193)))), ((int)(((byte)(249)))));
			this.trackMinutes.SubHandleColors.SelectedColor = System.Drawing.Color.White;
			this.trackMinutes.TabIndex = 5;
			this.trackMinutes.TextSubHandle = "tkthumbrubber";
			this.trackMinutes.ValueChanged += new EventHandler(this.track_ValueChanged);
			// 
			// trackHours
			// 
			this.trackHours.HandleColors.BackColor = System.Drawing.Color.White;
			this.trackHours.HandleColors.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
			this.trackHours.HandleColors.FocusedColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this.trackHours.HandleColors.ForeColor = System.Drawing.Color.Black;
			this.trackHours.HandleColors.MouseOverColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(235)))), ((int)(((byte)(255)))));
			this.trackHours.HandleColors.PressedColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(193)))), ((int)(((byte)(249)))));
			this.trackHours.HandleColors.SelectedColor = System.Drawing.Color.White;
			this.trackHours.Location = new System.Drawing.Point(8, 16);
			this.trackHours.Name = "trackHours";
			this.trackHours.Size = new System.Drawing.Size(128, 16);
			this.trackHours.Style = nxTrackBarStyle.Thin;
			this.trackHours.SubHandleColors.BackColor = System.Drawing.Color.White;
			this.trackHours.SubHandleColors.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
			this.trackHours.SubHandleColors.FocusedColor = System.Drawing.Color.White;
			this.trackHours.SubHandleColors.ForeColor = System.Drawing.Color.Black;
			this.trackHours.SubHandleColors.MouseOverColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(235)))), ((int)(((byte)(255)))));
			this.trackHours.SubHandleColors.PressedColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(193)))), ((int)(((byte)(249)))));
			this.trackHours.SubHandleColors.SelectedColor = System.Drawing.Color.White;
			this.trackHours.TabIndex = 4;
			this.trackHours.TextSubHandle = "tkthumbrubber";
			this.trackHours.ValueChanged += new EventHandler(this.track_ValueChanged);
			// 
			// nxPromptLabel9
			// 
			this.nxPromptLabel9.Location = new System.Drawing.Point(112, 56);
			this.nxPromptLabel9.Name = "nxPromptLabel9";
			this.nxPromptLabel9.Padding = new System.Windows.Forms.Padding(2, 12, 2, 2);
			this.nxPromptLabel9.Prompt = "Milliseconds";
			this.nxPromptLabel9.Size = new System.Drawing.Size(56, 24);
			this.nxPromptLabel9.TabIndex = 15;
			this.nxPromptLabel9.Text = "Milliseconds";
			// 
			// nxPromptLabel7
			// 
			this.nxPromptLabel7.Location = new System.Drawing.Point(64, 56);
			this.nxPromptLabel7.Name = "nxPromptLabel7";
			this.nxPromptLabel7.Padding = new System.Windows.Forms.Padding(2, 12, 2, 2);
			this.nxPromptLabel7.Prompt = "Seconds";
			this.nxPromptLabel7.Size = new System.Drawing.Size(48, 24);
			this.nxPromptLabel7.TabIndex = 13;
			this.nxPromptLabel7.Text = "Seconds";
			// 
			// nxPromptLabel6
			// 
			this.nxPromptLabel6.Location = new System.Drawing.Point(32, 56);
			this.nxPromptLabel6.Name = "nxPromptLabel6";
			this.nxPromptLabel6.Padding = new System.Windows.Forms.Padding(2, 12, 2, 2);
			this.nxPromptLabel6.Prompt = "Minutes";
			this.nxPromptLabel6.Size = new System.Drawing.Size(40, 24);
			this.nxPromptLabel6.TabIndex = 11;
			this.nxPromptLabel6.Text = "Minutes";
			// 
			// nxPromptLabel5
			// 
			this.nxPromptLabel5.Location = new System.Drawing.Point(8, 56);
			this.nxPromptLabel5.Name = "nxPromptLabel5";
			this.nxPromptLabel5.Padding = new System.Windows.Forms.Padding(2, 12, 2, 2);
			this.nxPromptLabel5.Prompt = "Hours";
			this.nxPromptLabel5.Size = new System.Drawing.Size(40, 24);
			this.nxPromptLabel5.TabIndex = 9;
			this.nxPromptLabel5.Text = "Hours";
			// 
			// edtMilliseconds
			// 
			this.edtMilliseconds.Location = new System.Drawing.Point(120, 104);
			this.edtMilliseconds.Name = "edtMilliseconds";
			this.edtMilliseconds.Size = new System.Drawing.Size(40, 20);
			this.edtMilliseconds.TabIndex = 14;
			this.edtMilliseconds.TextChanged += new EventHandler(this.edt_TextChanged);
			// 
			// edtSeconds
			// 
			this.edtSeconds.Location = new System.Drawing.Point(72, 104);
			this.edtSeconds.Name = "edtSeconds";
			this.edtSeconds.Size = new System.Drawing.Size(40, 20);
			this.edtSeconds.TabIndex = 12;
			this.edtSeconds.TextChanged += new EventHandler(this.edt_TextChanged);
			// 
			// edtMinutes
			// 
			this.edtMinutes.Location = new System.Drawing.Point(40, 104);
			this.edtMinutes.Name = "edtMinutes";
			this.edtMinutes.Size = new System.Drawing.Size(40, 20);
			this.edtMinutes.TabIndex = 10;
			this.edtMinutes.TextChanged += new EventHandler(this.edt_TextChanged);
			// 
			// edtHours
			// 
			this.edtHours.Location = new System.Drawing.Point(8, 104);
			this.edtHours.Name = "edtHours";
			this.edtHours.Size = new System.Drawing.Size(40, 20);
			this.edtHours.TabIndex = 8;
			this.edtHours.TextChanged += new EventHandler(this.edt_TextChanged);
			// 
			// nxPromptLabel3
			// 
			this.nxPromptLabel3.Location = new System.Drawing.Point(32, 96);
			this.nxPromptLabel3.Name = "nxPromptLabel3";
			this.nxPromptLabel3.Padding = new System.Windows.Forms.Padding(2, 12, 2, 2);
			this.nxPromptLabel3.Size = new System.Drawing.Size(16, 24);
			this.nxPromptLabel3.TabIndex = 19;
			this.nxPromptLabel3.Text = ":";
			// 
			// nxPromptLabel1
			// 
			this.nxPromptLabel1.Location = new System.Drawing.Point(56, 96);
			this.nxPromptLabel1.Name = "nxPromptLabel1";
			this.nxPromptLabel1.Padding = new System.Windows.Forms.Padding(2, 12, 2, 2);
			this.nxPromptLabel1.Size = new System.Drawing.Size(16, 24);
			this.nxPromptLabel1.TabIndex = 17;
			this.nxPromptLabel1.Text = ":";
			// 
			// nxPromptLabel4
			// 
			this.nxPromptLabel4.Location = new System.Drawing.Point(112, 96);
			this.nxPromptLabel4.Name = "nxPromptLabel4";
			this.nxPromptLabel4.Padding = new System.Windows.Forms.Padding(2, 12, 2, 2);
			this.nxPromptLabel4.Prompt = ".";
			this.nxPromptLabel4.Size = new System.Drawing.Size(12, 24);
			this.nxPromptLabel4.TabIndex = 16;
			this.nxPromptLabel4.Text = ".";
			// 
			// nxPromptLabel2
			// 
			this.nxPromptLabel2.Location = new System.Drawing.Point(80, 96);
			this.nxPromptLabel2.Name = "nxPromptLabel2";
			this.nxPromptLabel2.Padding = new System.Windows.Forms.Padding(2, 12, 2, 2);
			this.nxPromptLabel2.Size = new System.Drawing.Size(16, 24);
			this.nxPromptLabel2.TabIndex = 18;
			this.nxPromptLabel2.Text = ":";
			// 
			// button1
			// 
			// The OK button stands in the bottom right corner, beside the pages, where no spin field
			// hides it and the drop-down's 127 pixels keep it in sight.
			this.button1.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
			this.button1.Location = new System.Drawing.Point(132, 128);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(40, 23);
			this.button1.TabIndex = 20;
			this.button1.Text = "OK";
			this.button1.Click += new EventHandler(this.button1_Click);
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.Color.Transparent;
			this.tabPage1.Controls.Add(this.textBox1);
			this.tabPage1.Location = new System.Drawing.Point(4, 4);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(164, 135);
			this.tabPage1.TabIndex = 5;
			this.tabPage1.Text = "ABC";
			// 
			// TimePickerControl
			// 
			this.Controls.Add(this.tabControl1);
			this.Size = new System.Drawing.Size(172, 152);
			this.tabControl1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackMilliseconds)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackSeconds)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackMinutes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackHours)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtMilliseconds)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtSeconds)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtMinutes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtHours)).EndInit();
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

        #region private void TimeSpanToFields(System.TimeSpan timeSpan)
        void TimeSpanToFields(System.TimeSpan timeSpan)
        {
            // The hour is taken after whole days are removed: 1.02:03:04.005 puts 2, 3, 4 and 5
            // into the four fields.
            if (timeSpan.Days > 0)
                edtHours.IntValue = (timeSpan - new TimeSpan(timeSpan.Days, 0, 0, 0)).Hours;
            else
                edtHours.IntValue = timeSpan.Hours;
			
			edtMinutes.IntValue = timeSpan.Minutes;
			edtSeconds.IntValue = timeSpan.Seconds;
			edtMilliseconds.IntValue = timeSpan.Milliseconds;

			// The hh format carries no days, so they are put in front below.
			textBox1.Text = timeSpan.ToString("hh\\:mm\\:ss\\.fff");

			if (timeSpan.Days > 0)
			{
				String day = "day";
				if (timeSpan.Days > 1)
					day = day + "s";

				// The count is grouped by the current culture and a backslash joins it to the
				// time, so 1.02:03:04.005 shows as 1 day\02:03:04.005 and 2.00:00:00 as 2
				// days\00:00:00.000.
				textBox1.Text = timeSpan.Days.ToString("#,##0") + " " + day + String.Format("\\{0:d}", textBox1.Text);
			}	
		}
		#endregion

		#region private void track_ValueChanged
		private void track_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				// Only shown bars are copied, so a hidden part keeps the value its spin field
				// holds.
				if (trackHours.Visible)
					edtHours.IntValue = trackHours.Value;

				if (trackMinutes.Visible)
					edtMinutes.IntValue = trackMinutes.Value;

				if (trackSeconds.Visible)
					edtSeconds.IntValue = trackSeconds.Value;

				if (trackMilliseconds.Visible)
					edtMilliseconds.IntValue = trackMilliseconds.Value;

				// The fields hold the slider's part now: a step raises ValueChanged once, with the
				// new time.
				DoValueChanged();
			}
			catch
			{
				throw;
			}
			finally
			{
				// The text comes from FieldsToTimeSpan without a day count, and finally rewrites
				// it even if a ValueChanged handler throws.
				textBox1.Text = FieldsToTimeSpan().ToString("hh\\:mm\\:ss\\.fff");
			}
		}
		#endregion
		#region private void edt_TextChanged
		/// <summary>
		/// The mirror of track_ValueChanged: each spin field is copied into its track bar, shown or
		/// not, so a drop-down given its time while hidden shows it on its bars.
		/// </summary>
		private void edt_TextChanged(object sender, EventArgs e)
		{
			try
			{
				trackHours.Value = edtHours.IntValue;

				trackMinutes.Value = edtMinutes.IntValue;

				trackSeconds.Value = edtSeconds.IntValue;

				trackMilliseconds.Value = edtMilliseconds.IntValue;
			}
			catch
			{
				throw;
			}
			finally
			{
				// Rebuilt through FieldsToTimeSpan, so parts left out of clockParts show as zero:
				// with the default parts, fields at 10:25:30.500 show 10:25:30.000.
				textBox1.Text = FieldsToTimeSpan().ToString("hh\\:mm\\:ss\\.fff");
			}
		}
		#endregion
	}
}
