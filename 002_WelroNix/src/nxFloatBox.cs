/*
 * A numeric text box that holds a double in scaled units and keeps two labels on its parent: a
 * prompt to its left or above, and a units caption to its right. Value converts between the scaled
 * text and the unscaled number through Scaling and Offset, reads a comma as the culture's decimal
 * separator, and gives 0 for text that does not parse. UpdateLabels rebuilds both labels when the
 * box moves, resizes, changes margin or parent, or a label property changes, sizing them with
 * strings of spaces measured against the font. While the box is empty, the prompt is also painted
 * inside it in grey.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace WelroNix
{
    [ToolboxBitmap(typeof(System.Windows.Forms.TextBox), "wfc.ico")]
    public class nxFloatBox : TextBox, InxValidating<double>
    {
        #region Enums
        public enum LabelPos
        {
            Left, Top
        }
        #endregion

        #region Event Declarations

        [Category("WelroNix"), Description("Event fired when a value is being Validating")]
        public event nxValidatingMsgHandler ValidatingMsg
        {
            add { fValidatingMsg += value; }
            remove { fValidatingMsg -= value; }
        }

        #endregion

        #region Fields
        private nxValidatingMsgHandler fValidatingMsg;
        private nxValidatingHelper<double> fValidation;
        private int fDecimals = 2;

        private bool fDrawPrompt = true;

        private double fMaximum = 100;
        private double fMinimum = 0;
        private double fOffset = 0;
        private nxFloatBox.LabelPos fPosition = LabelPos.Left;
        private string fPrompt = "Value";

        private Label fPromptLabel = null;

        private ToolTip fRangeTip = new ToolTip();

        private double fScaling = 1;
        private bool fShowUnits = true;
        private string fUnits = "-";

        private Label fUnitsLabel = null;
        #endregion

        #region Constructors

        public nxFloatBox()
        {
            InitializeComponent();

            AcceptsTab = true;
            // The helper is given this box; inRange asks it whether Value lies in range.
            Validation = new nxValidatingDoubleHelper(this);

            UpdateToolTip();

            fRangeTip.AutomaticDelay = 2000;
            fRangeTip.InitialDelay = 1000;
            fRangeTip.ReshowDelay = 500;
            // Inside the constructor Parent is still null, so no labels appear until the box is
            // placed on a parent and ParentChanged calls UpdateLabels again.
            UpdateLabels();
        }
        #endregion

        #region Properties

        [Category("WelroNix")]
        public int Decimals
        {
            get { return fDecimals; }
            set { fDecimals = value; UpdateToolTip(); }
        }

        /// <summary>
        /// The value is shown with Decimals decimals: "F2" for 2.
        /// </summary>
        [Browsable(false)]
        public string Format
        {
            get { return "F" + Decimals.ToString(); }
        }

        [Category("WelroNix")]
        public bool inRange
        {
            // Value is the unscaled number, so the check runs on the same figure the Value getter
            // returns, not on the text.
            get { return Validation.isInRange(Value); }
        }

        [Category("WelroNix")]
        public double Maximum
        {
            get { return fMaximum; }
            set { fMaximum = value; UpdateToolTip(); }
        }

        [Category("WelroNix")]
        public double Minimum
        {
            get { return fMinimum; }
            set { fMinimum = value; UpdateToolTip(); }
        }

        /// <summary>
        /// Offset and Scaling have no setters; only ChangeUnits alters them.
        /// </summary>
        [Category("WelroNix")]
        public double Offset
        {
            get { return fOffset; }
        }

        [Category("WelroNix")]
        public nxFloatBox.LabelPos Position
        {
            get { return fPosition; }
            set { fPosition = value; UpdateLabels(); }
        }

        [Category("WelroNix")]
        public string Prompt
        {
            get { return fPrompt; }
            set { fPrompt = value; UpdateLabels(); }
        }

        [Category("WelroNix")]
        public string Range
        {
            // Minimum and Maximum are formatted with Decimals as stored, unscaled: Minimum 0 with
            // Decimals 2 shows as 0.00 in a culture with a period separator.
            get { return "nxFloatBox: Range: [Minimum .. Maximum] Number of Decimals: [0..15].\r" + "Minimum: " + Minimum.ToString("F" + Decimals.ToString()) + "  Maximum: " + Maximum.ToString("F" + Decimals.ToString()); }
        }

        [Category("WelroNix")]
        public double Scaling
        {
            get { return fScaling; }
        }

        [Category("WelroNix")]
        public bool ShowUnits
        {
            get { return fShowUnits; }
            set { fShowUnits = value; UpdateLabels(); }
        }

        [Category("WelroNix")]
        public string Units
        {
            get { return fUnits; }
            set { fUnits = value; UpdateLabels(); }
        }

        [Category("WelroNix")]
        public double UnscaledValue
        {
            get { return Value; }
        }

        [Category("WelroNix")]
        [Browsable(true), TypeConverter(typeof(ExpandableObjectConverter))]
        public nxValidatingHelper<double> Validation { get { return fValidation; } set { fValidation = value; } }

        [Category("WelroNix")]
        public double Value
        {
            // The text is unscaled; text that does not parse reads as 0 before that.
            get { return UnScaleIt(FixParse(Fix(Text))); }
            // Scaling 2 and Offset 10 turn 3 into text 16.00 for Decimals 2; reading back gives
            // (16 - 10) / 2 = 3. The text is rounded to Decimals, so setting 1.004 with Decimals 2
            // stores 1.00 and reads back 1.
            set { Text = ScaleIt(value).ToString("F" + Decimals.ToString()); }
        }

        [Category("WelroNix")]
        public new bool Visible
        {
            get { return base.Visible; }
            set { base.Visible = value; }
        }
        #endregion

        #region Methods

        public void ChangeUnits(double newScaling, double newOffset, int newDecimals, string newUnits)
        {
            // The text is not rewritten, so text typed under the old units is now read through the
            // new Scaling and Offset: 16.00 that meant 3 under Scaling 2 and Offset 10 reads as 16
            // after a change to Scaling 1 and Offset 0.
            fScaling = newScaling; fOffset = newOffset; Decimals = newDecimals; fUnits = newUnits; UpdateToolTip(); UpdateLabels();
        }

        public bool Compare_Value(double aValue)
        {
            // Exact equality on the value read back from the rounded text, so after Value = 1.004
            // with Decimals 2, Compare_Value(1.004) is false.
            return (Value == aValue);
        }

        public void OnValidatingMsg(nxValidatingMsgArgs e)
        {
            // With no subscriber the event is skipped.
            if (fValidatingMsg != null) fValidatingMsg(this, e);
        }

        public double ScaleIt(double value)
        {
            // ScaleIt and UnScaleIt undo each other while Scaling is not 0; with Scaling 0,
            // UnScaleIt divides by zero and under IEEE rules gives an infinity or NaN.
            return value * fScaling + fOffset;
        }

        /// <summary>
        /// Writes the string as given, with no scaling or Decimals formatting.
        /// </summary>
        public void SetDisplayValue(string displayValue) { Text = displayValue; }

        public double UnScaleIt(double value) { return (value - fOffset) / fScaling; }

        public void UpdateToolTip() { fRangeTip.SetToolTip(this, Range); }

        protected override void Dispose(bool disposing)
        {
            // The tooltip's entries are removed after the base class has released the control.
            base.Dispose(disposing); fRangeTip.RemoveAll();
        }

        protected virtual void DrawTextPrompt()
        {
            // The Graphics comes from the box's window handle and is released by the using block,
            // so the control needs a handle before this runs.
            using (Graphics g = Graphics.FromHwnd(Handle)) DrawTextPrompt(g);
        }

        protected virtual void DrawTextPrompt(Graphics g)
        {
            // The prompt label's text is set before the early returns, so it follows Prompt and
            // Units even when nothing is drawn. The prompt stands in the box only while the box
            // is empty, as a cue. It is centred vertically: Height 20 with text 14 high gives y 3.
            Rectangle rc = new Rectangle(2, 1, Width, Height); string prompt = fPrompt; if (fShowUnits) prompt += " (" + fUnits + ")"; if (fPromptLabel != null) fPromptLabel.Text = prompt; if (!fDrawPrompt || Text != "") return; if ((g == null) | (fPrompt == "")) return; SizeF sf = g.MeasureString(prompt + " ", Font); Color color = Color.FromKnownColor(KnownColor.Window); using (Brush back = new SolidBrush(color)) g.FillRectangle(back, rc); color = Color.FromKnownColor(KnownColor.GrayText); using (Pen pen = new Pen(color)) g.DrawString(prompt, Font, pen.Brush, rc.X, (Height - sf.Height) / 2);
        }

        protected override void WndProc(ref Message m)
        {
            // The base handler runs first, so the prompt is drawn on top of what it did, and only
            // for that one message code.
            base.WndProc(ref m); if (m.Msg == 0x000F) { DrawTextPrompt(); return; }
        }

        private string ExpandPrompt()
        {
            // Turns the prompt's measured pixel width into padding: a width of 40 gives i =
            // ceil(40 / 7) = 6, and the loop then joins eight runs of seven spaces, 56 in all.
            Graphics g = Graphics.FromHwnd(Handle); SizeF sf = g.MeasureString(fPrompt, Font); string s = "       "; int i = (int) Math.Ceiling(sf.Width / s.Length); string result = ""; for (int j = 1; j <= i + 2; j++) { result += s; } return result;
        }

        private string ExpandUnits()
        {
            // Measures Units plus a space, and raises i to at least 2, so even a short unit gets
            // four runs, 28 spaces.
            Graphics g = Graphics.FromHwnd(Handle); SizeF sf = g.MeasureString(fUnits + " ", Font); string s = "       "; int i = (int) Math.Ceiling(sf.Width / s.Length); if (i < 2) i = 2; string result = ""; for (int j = 1; j <= i + 2; j++) { result += s; } return result;
        }

        /// <summary>
        /// The second character of 0.1 as text is the culture's decimal separator, so a comma
        /// always becomes that separator: under a period culture 1,5 reads as 1.5, and under a
        /// comma culture the text is unchanged.
        /// </summary>
        private string Fix(string number) { string sep = (0.1).ToString().Substring(1, 1); number = number.Replace(",", sep); return number; }

        /// <summary>
        /// double.TryParse sets the result to 0 when parsing fails, so empty or bad text yields 0.
        /// </summary>
        private double FixParse(string number) { double d; FixTryParse(number, out d); return d; }

        private bool FixTryParse(string number, out double Result)
        {
            number = Fix(number); return double.TryParse(number, out Result);
        }

        private void nxFloatBox_MarginChanged(object sender, EventArgs e) { UpdateLabels(); }

        private void nxFloatBox_Move(object sender, EventArgs e) { UpdateLabels(); }

        private void nxFloatBox_ParentChanged(object sender, EventArgs e) { UpdateLabels(); }

        private void nxFloatBox_Resize(object sender, EventArgs e) { UpdateLabels(); }

        private void UpdateLabels()
        {
            // The labels live in the parent's Controls, so with no parent there is nowhere to
            // place them.
            if (Parent == null) return;

            // first remove previous labels
            if (fPromptLabel != null) { Parent.Controls.Remove(fPromptLabel); }

            // create prompt label
            fPromptLabel = new Label();
            fPromptLabel.Name = "PromptLabel";
            Parent.Controls.Add(fPromptLabel);
            fPromptLabel.BringToFront();

            fPromptLabel.BackColor = Color.Transparent;
            if (fPosition == LabelPos.Top)
            {
                // Above the box, one box-height up, left-aligned with it.
                fPromptLabel.Location = new Point(this.Location.X, this.Location.Y - this.Height);
            }
            else
            {
                Graphics g = Graphics.FromHwnd(Handle);
                SizeF s = g.MeasureString(fPrompt, Font);
                // To the left by the prompt's measured width plus 6 pixels; the vertical offset
                // uses the label's height before its Size is set below.
                fPromptLabel.Location = new Point(this.Bounds.Location.X - (int)s.Width - 6, this.Bounds.Location.Y + ((int)s.Height - fPromptLabel.Height) / 2 + 2);
            }
            fPromptLabel.Text = ExpandPrompt();

            // apply gui font and size to the prompt
            fPromptLabel.Font = Font;
            // One pixel per padding character, about the width ExpandPrompt measured, so the label
            // ends about where the box begins instead of covering it: 56 spaces give 52 pixels.
            fPromptLabel.Size = new Size(fPromptLabel.Text.Length - 4, Height);

            // show prompt
            fPromptLabel.Visible = true;

            // get rid of underline for label controls
            if (Application.MessageLoop) { fPromptLabel.UseMnemonic = false; }

            // remove previous units label
            if (fUnitsLabel != null) Parent.Controls.Remove(fUnitsLabel);

            // create units label
            fUnitsLabel = new Label();
            fUnitsLabel.Name = "UnitsLabel";
            Parent.Controls.Add(fUnitsLabel);
            fUnitsLabel.BringToFront();

            fUnitsLabel.BackColor = Color.Transparent;
            // One pixel past the box's right edge and 4 pixels down.
            fUnitsLabel.Location = new Point(this.Location.X + this.Width + 1, this.Location.Y + 4);
            fUnitsLabel.Text = ExpandUnits();

            // apply gui font and size to the units
            fUnitsLabel.Font = Font;
            // As with the prompt, one pixel per padding space: 28 spaces give a label 28 pixels
            // wide.
            fUnitsLabel.Size = new Size(fUnitsLabel.Text.Length, Height);

            // show units
            fUnitsLabel.Visible = fShowUnits;

            // get rid of underline for label controls
            if (Application.MessageLoop) { fUnitsLabel.UseMnemonic = false; }

            // The box stands over the edge of its prompt label, so its text is seen whole.
            BringToFront();
        }

        /// <summary>
        /// Moving, resizing, changing margin or reparenting all call UpdateLabels, so both labels
        /// are recreated on each such event.
        /// </summary>
        private void InitializeComponent() { this.SuspendLayout(); this.MarginChanged += new System.EventHandler(this.nxFloatBox_MarginChanged); this.Move += new System.EventHandler(this.nxFloatBox_Move); this.ParentChanged += new System.EventHandler(this.nxFloatBox_ParentChanged); this.Resize += new System.EventHandler(this.nxFloatBox_Resize); this.ResumeLayout(false); }
        #endregion


        #region Explicit Interface Members

        /// <summary>
        /// These explicit events forward to the TextBox's own events, so a handler added through
        /// the interface is raised by the control itself.
        /// </summary>
        event KeyPressEventHandler InxValidating<double>.KeyPress { add { this.KeyPress += value; } remove { this.KeyPress -= value; } }

        event KeyEventHandler InxValidating<double>.KeyUp { add { this.KeyUp += value; } remove { this.KeyUp -= value; } }

        event EventHandler InxValidating<double>.Leave { add { this.Leave += value; } remove { this.Leave -= value; } }

        event CancelEventHandler InxValidating<double>.Validating { add { this.Validating += value; } remove { this.Validating -= value; } }
        #endregion
    }
}
