namespace WelroNix {
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using WelroNix.NorsaLia;

    /// <summary>
    /// Wires a control's key, leave and validating events to shared validation and feedback logic;
    /// T is the control's value type.
    /// </summary>
    public class nxValidatingHelper<T> {
        private const char CTRL_C = '\u0003';
        private const char CTRL_H = '\b';
        private const char CTRL_I = '\t';
        private const char CTRL_V = '\u0016';
        private const char CTRL_X = '\u0018';
        internal InxValidating<T> Owner;
        private string allowedChars;
        private bool allowEmpty;
        private T emptyValue;
        
        // control with value to validate
        public nxValidatingHelper(InxValidating<T> Owner) {
            this.Owner = Owner;
            // Subscriptions are never removed, so the helper lives as long as the owner control.
            Owner.KeyPress += new KeyPressEventHandler( 
                    this.KeyPress);
            Owner.Leave += new System.EventHandler( 
                    this.Leave);
            Owner.KeyUp += new KeyEventHandler( 
                    this.KeyUp);
            Owner.Validating += new CancelEventHandler( 
                    this.Validating);
            // no msg here, only to update UI feedback feature
            Owner.OnValidatingMsg(new nxValidatingMsgArgs());
        }
        
        private string validText;

        // the owner's text and value ***************************************

        /// <summary>
        /// The type of the value the owner edits.
        /// </summary>
        [Browsable(false)]
        public Type Type {
            get {
                return typeof(T);
            }
        }

        /// <summary>
        /// The owner's text, as typed.
        /// </summary>
        [Browsable(false)]
        public string Value {
            get {
                return ((Control)this.Owner).Text;
            }
            set {
                ((Control)this.Owner).Text = value;
            }
        }

        /// <summary>
        /// Setting it shows the text through the owner, which may refuse text out of range.
        /// </summary>
        [Browsable(false)]
        public string DisplayValue {
            get {
                return this.Value;
            }
            set {
                this.Owner.SetDisplayValue(value);
            }
        }

        /// <summary>
        /// The last text that was valid when a key was released; before that, EmptyValue.
        /// </summary>
        [Browsable(false)]
        public virtual string ValidText {
            get {
                return this.validText ?? Convert.ToString(this.EmptyValue);
            }
        }

        /// <summary>
        /// The text read as a T; text that does not read gives EmptyValue.
        /// </summary>
        public virtual T ConvertToValue(string text) {
            try {
                return (T)Convert.ChangeType(text, typeof(T));
            }
            catch (Exception) {
                return this.EmptyValue;
            }
        }

        /// <summary>
        /// True when the text reads as a T and isInRange accepts it.
        /// </summary>
        public virtual bool InRange(string text) {
            try {
                return this.isInRange((T)Convert.ChangeType(text, typeof(T)));
            }
            catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// The range check of the owner; without bounds every value is in range.
        /// </summary>
        public virtual bool isInRange(T value) {
            return true;
        }

        /// <summary>
        /// The range in words, for the tooltip.
        /// </summary>
        public virtual string Range() {
            return String.Empty;
        }

        /// <summary>
        /// Shows value in the owner.
        /// </summary>
        public virtual void SetValue(T value) {
            this.DisplayValue = Convert.ToString(value);
        }

        // general validation settings ***************************************

        [Category("Validation")]
        [System.ComponentModel.DefaultValue("")]
        public virtual string AllowedChars {
            get {
                return this.allowedChars;
            }
            set {
                this.allowedChars = value;
            }
        }
        
        [Category("Validation")]
        [System.ComponentModel.DefaultValue(true)]
        public virtual bool AllowEmpty {
            get {
                return this.allowEmpty;
            }
            set {
                this.allowEmpty = value;
            }
        }
        
        [Category("Validation")]
        public virtual T EmptyValue {
            get {
                return this.emptyValue;
            }
            set {
                this.emptyValue = value;
            }
        }
        
        [Category("Validation")]
        public virtual string Format {
            get {
                return "{0}";
            }
        }
        
        // validation status ***************************************
        
        [Category("Validation")]
        public virtual bool inRange {
            get {
                return Owner.inRange;
            }
        }
        
        [Category("Validation")]
        public virtual bool isEmpty {
            // Empty means no text, or a value equal to EmptyValue that is out of range; an
            // in-range default value still counts as entered.
            get {
                return (String.IsNullOrEmpty(
                            ((Control)this.Owner).Text.ToString()) 
                            || (this.Owner.Value.Equals(this.EmptyValue) 
                            && !this.inRange));
            }
        }
        
        [Category("Validation")]
        public virtual bool isValid {
            // An empty box passes only when AllowEmpty is set; otherwise the value must be in
            // range.
            get {
                return (this.inRange 
                            || (this.isEmpty && this.AllowEmpty));
            }
        }
        
        /// <summary>
        /// Failed shows "Invalid Value"; success sends an empty message to clear earlier feedback.
        /// </summary>
        public virtual void UpdateFeedback(bool Failed) {
            Owner.OnValidatingMsg(new nxValidatingMsgArgs((Failed ? "Invalid Value" : String.Empty), Failed));
        }
        
        public virtual void UpdateToolTip() {
            Owner.UpdateToolTip();
        }

        internal virtual void KeyPress(object sender, KeyPressEventArgs e) {
            // Matching ignores case, so lower-case letters are accepted wherever upper-case ones
            // are listed. Copy, backspace, paste and cut always pass.
            if (((this.AllowedChars.IndexOf(e.KeyChar.ToString(), 
                        StringComparison.OrdinalIgnoreCase) != -1) 
                        || ((e.KeyChar == CTRL_C) 
                        || ((e.KeyChar == CTRL_H) 
                        || ((e.KeyChar == CTRL_V) 
                        || (e.KeyChar == CTRL_X)))))) {
                // allowed char or control character
                e.Handled = false;
            } 
            else {
                // default key is TAB - all others ignored
                e.Handled = (e.KeyChar != CTRL_I);
            }
        }
        
        internal void KeyUp(object sender, KeyEventArgs e) {
            // Runs after every key release, so feedback follows the text as it is typed.
            this.UpdateFeedback(!this.isValid);
            if (this.isValid)
                this.validText = this.Value;
        }
        
        internal virtual void Leave(object sender, EventArgs e) {
        }
        
        internal virtual void OnValidatingMsg(nxValidatingMsgArgs e) {
            this.UpdateDisplayValue();
        }
        
        internal virtual void UpdateDisplayValue() {
        }
        
        internal virtual void Validating(object sender, CancelEventArgs e) {
            // Feedback follows e.Cancel as set by handlers that ran before this one, or by isValid.
            e.Cancel = e.Cancel || !this.isValid;
            this.UpdateFeedback(e.Cancel);
        }
    }
}
