/*
 * Validates integer text for an nxIntBox owner. Typed keys are limited to sign, digit and E
 * characters, the range comes from the box's Minimum and Maximum, and an empty box is accepted.
 */
namespace WelroNix {
    using System;
    using System.Windows.Forms;
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using WelroNix.NorsaLia;

    public class nxValidatingInt32Helper : nxValidatingHelper<int> {
        private int emptyValue;

        public nxValidatingInt32Helper(InxValidating<int> Owner) : 
                base(Owner) {
            this.EmptyValue = 0;
            this.AllowedChars = "+-01234567890E";
            this.AllowEmpty = true;
            this.UpdateDisplayValue();
        }

        /// <summary>
        /// Null when the owner is not an nxIntBox; then every value counts as in range and Range
        /// gives an empty text.
        /// </summary>
        private nxIntBox Box {
            get {
                return this.Owner as nxIntBox;
            }
        }

        /// <summary>
        /// Inside the box's Minimum..Maximum, both included.
        /// </summary>
        public override bool isInRange(int value) {
            return this.Box == null || (value >= this.Box.Minimum && value <= this.Box.Maximum);
        }

        public override string Range() {
            if (this.Box == null)
                return String.Empty;
            return "Range: [" + this.Box.Minimum + " .. " + this.Box.Maximum + "]";
        }
    }
}
