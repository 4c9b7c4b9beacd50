namespace WelroNix {
    using System;
    using System.Windows.Forms;
    using System.Globalization;
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using WelroNix.NorsaLia;

    /// <summary>
    /// Time-of-day helper; EmptyValue is DateTime's default, so midnight in year 1 serves as the
    /// empty marker.
    /// </summary>
    public class nxValidatingDateTimeHelper : nxValidatingHelper<DateTime> {
        private DateTime emptyValue;
        
        public nxValidatingDateTimeHelper(InxValidating<DateTime> Owner) : 
                base(Owner) {
            this.EmptyValue = new DateTime();
            // Digits plus the current culture's time separator, read once here; a later culture
            // change is not seen.
            this.AllowedChars = ("01234567890" 
                        + CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator);
            this.AllowEmpty = true;
            this.UpdateDisplayValue();
        }

        /// <summary>
        /// Only a box without text is empty: text that reads as no time, as "27:99", gives
        /// EmptyValue but fails the check.
        /// </summary>
        public override bool isEmpty {
            get {
                return String.IsNullOrEmpty(((Control)this.Owner).Text);
            }
        }
    }
}
