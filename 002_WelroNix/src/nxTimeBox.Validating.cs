/*
 * Reads a time of day from the box's text, keeps it between a minimum and a maximum, and places a
 * prompt label and a units label beside the box in its parent. Every time is moved to 1 January of
 * year 1, by the Minimum and Maximum setters and by TryReadTime, so comparisons look at the time
 * of day alone. Value, inRange and SetDisplayValue all parse the text through TryReadTime. The
 * display format and range setters refresh the range tooltip, and the label settings call
 * UpdateLabels. The labels are created on the first layout that has a parent and dropped when the
 * box leaves its parent.
 */
namespace WelroNix {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    /// <summary>
    /// The InxValidating&lt;DateTime&gt; half of nxTimeBox: the time read from the text, its range,
    /// the prompt and units labels beside the box, as nxIntBox has them for whole numbers.
    /// </summary>
    public partial class nxTimeBox {

        [Description("Event fired when a value is being Validating"), Category("WelroNix")]
        public event nxValidatingMsgHandler ValidatingMsg {
            add { this.fValidatingMsg += value; }
            remove { this.fValidatingMsg -= value; }
        }

        [Category("WelroNix"), DefaultValue(nxTimeBox.TimeDisplayFormat.hours24)]
        public nxTimeBox.TimeDisplayFormat DisplayFormat {
            get { return this.fDisplayFormat; }
            set {
                this.fDisplayFormat = value;
                // The tip is refreshed because Range is written in Format, which changes between
                // 12 and 24 hours.
                this.UpdateToolTip();
            }
        }

        /// <summary>
        /// "HH:mm:ss" for 24 hours, "hh:mm:ss tt" for 12, with the culture's separator.
        /// </summary>
        [Browsable(false)]
        public string Format {
            get {
                string f = this.fDisplayFormat == nxTimeBox.TimeDisplayFormat.hours12 ? "hh:mm:ss tt" : "HH:mm:ss";
                // The separator is quoted so the format copies it literally; with a separator of
                // "." the 24-hour format becomes HH'.'mm'.'ss.
                return f.Replace(":", "'" + this.timesep + "'");
            }
        }

        /// <summary>
        /// The typed text reads as a time between Minimum and Maximum.
        /// </summary>
        [Category("WelroNix"), Browsable(false)]
        public bool inRange {
            get {
                DateTime t;
                // Unreadable text counts as out of range, and both bounds are inclusive.
                return this.TryReadTime(this.Text, out t) && t >= this.fMinimum && t <= this.fMaximum;
            }
        }

        [Category("WelroNix")]
        public DateTime Maximum {
            get { return this.fMaximum; }
            set {
                // Only the time of day is kept, on the same date TryReadTime uses, so a value
                // given with any date compares by its time alone.
                this.fMaximum = new DateTime(1, 1, 1) + value.TimeOfDay;
                this.UpdateToolTip();
            }
        }

        [Category("WelroNix")]
        public DateTime Minimum {
            get { return this.fMinimum; }
            set {
                this.fMinimum = new DateTime(1, 1, 1) + value.TimeOfDay;
                this.UpdateToolTip();
            }
        }

        [Category("WelroNix")]
        public nxTimeBox.LabelPos Position {
            get { return this.fPosition; }
            set {
                this.fPosition = value;
                this.UpdateLabels();
            }
        }

        [Category("WelroNix")]
        public string Prompt {
            get { return this.fPrompt; }
            set {
                this.fPrompt = value;
                this.UpdateLabels();
            }
        }

        [Category("WelroNix")]
        public string Range {
            // With the 24-hour format, a colon separator and bounds of 8 and 17 hours this gives
            // "Range: [08:00:00 .. 17:00:00]".
            get { return "Range: [" + this.fMinimum.ToString(this.Format) + " .. " + this.fMaximum.ToString(this.Format) + "]"; }
        }

        [Category("WelroNix")]
        public bool ShowUnits {
            get { return this.fShowUnits; }
            set {
                this.fShowUnits = value;
                this.UpdateLabels();
            }
        }

        [Category("WelroNix")]
        public string Units {
            get { return this.fUnits; }
            set {
                // A null or empty unit is stored as "-", so the prompt reads, for example, "Delay
                // (-): " rather than showing empty brackets.
                this.fUnits = string.IsNullOrEmpty(value) ? "-" : value;
                this.UpdateLabels();
            }
        }

        [Browsable(true), TypeConverter(typeof(ExpandableObjectConverter)), Category("WelroNix")]
        public nxValidatingHelper<DateTime> Validation {
            get { return this.fValidation; }
            set { this.fValidation = value; }
        }

        /// <summary>
        /// The time typed, on 1 January of year 1; text that reads as no time gives the helper's
        /// EmptyValue. Setting it clamps to Minimum..Maximum and shows it in Format.
        /// </summary>
        [Category("WelroNix")]
        public DateTime Value {
            get {
                DateTime t;
                // Text with no readable time yields the validation helper's EmptyValue instead of
                // a parsed time.
                return this.TryReadTime(this.Text, out t) ? t : this.fValidation.EmptyValue;
            }
            set {
                // The date is dropped and the time clamped, so with the 24-hour format and a
                // Maximum of 17:00, setting 18:30 shows 17:00:00. The text then goes through
                // SetDisplayValue, which parses it back.
                DateTime t = new DateTime(1, 1, 1) + value.TimeOfDay;
                if (t < this.fMinimum)
                    t = this.fMinimum;
                else if (t > this.fMaximum)
                    t = this.fMaximum;
                this.SetDisplayValue(t.ToString(this.Format));
            }
        }

        public void OnValidatingMsg(nxValidatingMsgArgs e) {
            if (this.fValidatingMsg != null)
                this.fValidatingMsg(this, e);
        }

        /// <summary>
        /// Text that is not a time in range is replaced by the current Value.
        /// </summary>
        public void SetDisplayValue(string displayValue) {
            DateTime t;
            // When the text is rejected, the box falls back to the time its current text holds, or
            // to EmptyValue when it holds none, and writes that again in Format.
            if (this.TryReadTime(displayValue, out t) && t >= this.fMinimum && t <= this.fMaximum)
                this.Text = displayValue;
            else
                this.Text = this.Value.ToString(this.Format);
        }

        public void UpdateToolTip() {
            // The prompt label gets the same range tip once it exists.
            this.fRangeTip.SetToolTip(this, this.Range);
            if (this.fPromptLabel != null)
                this.fRangeTip.SetToolTip(this.fPromptLabel, this.Range);
        }

        /// <summary>
        /// Reads "13:45", "13:45:30" or "1:45:30 PM" (the culture's separator) as a time of day.
        /// </summary>
        private bool TryReadTime(string text, out DateTime time) {
            time = DateTime.MinValue;
            // At least one separator is required, so text without one, such as "13", is refused
            // whatever TryParse would make of it.
            if (string.IsNullOrEmpty(text) || text.Split(this.timeseparr, StringSplitOptions.None).Length < 2)
                return false;
            DateTime t;
            // NoCurrentDateDefault puts text that has no date on 1 January of year 1 rather than
            // today, so "13:45" becomes 13:45:00 on that day.
            if (!DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.NoCurrentDateDefault, out t))
                return false;
            time = new DateTime(1, 1, 1) + t.TimeOfDay;
            return true;
        }

        /// <summary>
        /// UpdateFeedback receives true when the helper reports the text as invalid.
        /// </summary>
        private void nxTimeBox_TextChanged(object sender, EventArgs e) {
            // Typed or set, the feedback follows the text.
            if (this.fValidation != null)
                this.fValidation.UpdateFeedback(!this.fValidation.isValid);
        }

        private void nxTimeBox_LayoutChanged(object sender, EventArgs e) {
            this.UpdateLabels();
        }

        private void nxTimeBox_ParentChanged(object sender, EventArgs e) {
            // Leaving the parent removes both labels from the container they were added to and
            // forgets them, so a later parent gets new ones from UpdateLabels.
            if (this.Parent == null && this.fPromptLabel != null) {
                if (this.fPromptLabel.Parent != null)
                    this.fPromptLabel.Parent.Controls.Remove(this.fPromptLabel);
                this.fPromptLabel = null;
            }
            if (this.Parent == null && this.fUnitsLabel != null) {
                if (this.fUnitsLabel.Parent != null)
                    this.fUnitsLabel.Parent.Controls.Remove(this.fUnitsLabel);
                this.fUnitsLabel = null;
            }
            this.UpdateLabels();
        }

        /// <summary>
        /// The prompt goes left of or above the box, the units right of it. Without a parent there
        /// is nowhere to put them yet.
        /// </summary>
        private void UpdateLabels() {
            if (this.Parent == null)
                return;
            if (this.fPromptLabel == null) {
                this.fPromptLabel = new Label();
                this.Parent.Controls.Add(this.fPromptLabel);
            }
            // Any other Position leaves the prompt where it was.
            switch (this.fPosition) {
                case nxTimeBox.LabelPos.Left:
                    this.fPromptLabel.Top = this.Top + 3;
                    // The label is right-aligned and ends Margin.Left pixels before the box: a
                    // 60-pixel label beside a box at Left 100 with Margin.Left 3 sits at 37.
                    this.fPromptLabel.Left = this.Left - this.fPromptLabel.Width - this.Margin.Left;
                    this.fPromptLabel.TextAlign = ContentAlignment.MiddleRight;
                    break;
                case nxTimeBox.LabelPos.Top:
                    // The label sits above the box with its bottom Margin.Left pixels over the
                    // box's top, using the label's height before it is set below.
                    this.fPromptLabel.Top = this.Top - this.fPromptLabel.Height - this.Margin.Left;
                    this.fPromptLabel.Left = this.Left + this.Margin.Right;
                    this.fPromptLabel.TextAlign = ContentAlignment.MiddleLeft;
                    break;
            }
            this.fPromptLabel.Height = this.Height;
            // The prompt carries the units only when they are shown: prompt "Delay" with units "s"
            // reads "Delay (s): ", otherwise "Delay: ".
            this.fPromptLabel.Text = this.fShowUnits ? this.fPrompt + " (" + this.fUnits + "): " : this.fPrompt + ": ";
            if (this.fUnitsLabel == null) {
                this.fUnitsLabel = new Label();
                this.Parent.Controls.Add(this.fUnitsLabel);
            }
            this.fUnitsLabel.Top = this.Top + 3;
            this.fUnitsLabel.TextAlign = ContentAlignment.MiddleRight;
            // The units label sits Margin.Right pixels to the right of the box's right edge.
            this.fUnitsLabel.Left = this.Left + this.Width + this.Margin.Right;
            this.fUnitsLabel.Height = this.Height;
            // With ShowUnits off, the units label stays in the parent with empty text.
            this.fUnitsLabel.Text = this.fShowUnits ? "(" + this.fUnits + ")" : "";
        }
    }
}
