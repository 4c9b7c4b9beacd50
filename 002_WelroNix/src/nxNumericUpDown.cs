/*
 * A numeric text box, derived from nxTextBox, that keeps a double Value and shows it as text
 * formatted with Decimals. Keys go through OnKeyPress, which either feeds the masked editor or
 * filters the characters of the plain text itself. Spin buttons, the mouse wheel and
 * Increment/Decrement change Value by Step, but only when the result lies inside Minimum..Maximum.
 * On leaving, ValidatingMsg subscribers may return an error message; if none does, an out-of-range
 * Value is clamped. Every range check is made only while Minimum is below Maximum.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace WelroNix
{
    [ToolboxItem(true),
    DesignTimeVisible(true),
    ToolboxBitmap(typeof(WelroNix.nxNumericUpDown), "Resources.Icons.nxNumericUpDown.bmp")]
    public partial class nxNumericUpDown : nxTextBox
    {
        /// <summary>
        /// Child spin control parented to this box; fButtons_SpinButtonClick turns its clicks into
        /// Increment or Decrement.
        /// </summary>
        private nxSpinButtons FButtons;
        /// <summary>
        /// Label that DrawTextPrompt draws ending at the control's right edge; null or empty draws
        /// nothing.
        /// </summary>
        private string fTextAfter;
        /// <summary>
        /// Label that DrawTextPrompt draws inside the border rectangle, aligned to its far side;
        /// null or empty draws nothing.
        /// </summary>
        private string fTextBefore;
        /// <summary>
        /// Character codes that KeyPress reports for Ctrl+C, Ctrl+H (the same code as Backspace),
        /// Ctrl+V and Ctrl+X.
        /// </summary>
        private const char CTRL_C = '\x3';
        private const char CTRL_H = '\x8';
        private const char CTRL_V = '\x16';
        private const char CTRL_X = '\x18';


        /// <summary>
        /// When set and the plain text is empty, OnKeyPress raises OnPropertyValueChanged and skips
        /// its usual per-key rules.
        /// </summary>
        private bool fAllowEmpty = false;
        /// <summary>
        /// Ctrl+C and Ctrl+V reach the clipboard only when true; with it false, Ctrl+X still
        /// deletes the selection, just without copying it.
        /// </summary>
        private bool fClipboardEnabled = true;
        /// <summary>
        /// Digits after the separator when Value is turned into Text; zero also blocks typing a
        /// separator in OnKeyPress.
        /// </summary>
        private int fDecimals = 2;
        private string fEmptyText = "";
        private bool fFloat = true;
        private double fMaximum = 100;
        private double fMinimum = 0;
        /// <summary>
        /// When false, the '-' and '+' keys are never passed on to ProcessKey.
        /// </summary>
        private bool fSigns = true;
        /// <summary>
        /// Amount that Increment, Decrement and the wheel add or take away; it is an int, so a
        /// fractional step cannot be set.
        /// </summary>
        private int fStep = 1;
        /// <summary>
        /// When false, OnKeyPress acts on no key at all.
        /// </summary>
        private bool fTyping = true;
        /// <summary>
        /// Backing delegate for the ValidatingMsg event, invoked by OnValidatingMsg; null while
        /// nobody subscribes.
        /// </summary>
        private ValidatingFloatMsgHandler edi;

        #region "constructor and destructor"
        public nxNumericUpDown()            
        {
            // Set before the spin buttons exist; the Value setter does nothing if the stored value
            // already equals 0.
            this.Value = 0;
            FButtons = new nxSpinButtons();
            FButtons.Parent = this;
            FButtons.SpinButtonClickEvent += new SpinButtonClickDelegate(fButtons_SpinButtonClick);
        }
        /// <summary>
        /// Raised from OnLeave; a handler that writes a non-empty ValidatingMsg makes the control
        /// show that text and take focus back instead of clamping Value.
        /// </summary>
        [
        Category("Behavior"), Description("Event fired when a value is being Validating")        
        ]
        public event ValidatingFloatMsgHandler ValidatingMsg
        {
            add { edi = (ValidatingFloatMsgHandler)Delegate.Combine(edi, value); }
            remove { edi = (ValidatingFloatMsgHandler)Delegate.Remove(edi, value); }
        }
        #endregion

        #region "override methode and properties"
        [DefaultValue(false), Category("WelroNix")]
        public bool AllowEmpty
        {
            get { return fAllowEmpty; }
            set
            {
                if (fAllowEmpty != value)
                {
                    fAllowEmpty = value;
                }
            }
        }
      
        [DefaultValue(true), Category("Behavior"),
        Description("Specify that new value may be entered with using Clipboard")]
        public bool ClipboardEnabled
        {
            get { return this.fClipboardEnabled; }
            set { this.fClipboardEnabled = value; }
        }
        [DefaultValue(2), Category("WelroNix")]
        public int Decimals
        {
            get { return fDecimals; }
            // Repaints but does not reformat Text; the new count shows the next time Value
            // changes.
            set
            {
                if (fDecimals != value)
                {
                    fDecimals = value;
                    this.Invalidate();
                }
            }
        }
        [Browsable(false)]
        public override object EditValue
        {
            get { return this.Value; }
            // Only a boxed double is taken as is; any other object, null or a boxed int such as 5
            // included, sets Value to 0.
            set
            {
                if (value is double)                
                    this.Value = (double)value;
                else
                   this.Value = 0;            
            }
        }
        [Category("WelroNix")]
        public string EmptyText
        {
            get { return fEmptyText; }
            set
            {
                if (fEmptyText != value)
                {
                    fEmptyText = value;
                    this.Invalidate();
                }
            }
        }
        
        [DefaultValue(true), Category("Behavior"),
        Description("Specify that floating point numbers can be entered")]
        public bool Float
        {
            get { return fFloat; }
            set { fFloat = value; }
        }
        [Category("WelroNix")]
        public double Maximum
        {
            get { return fMaximum; }
            // Changing the bound neither moves nor checks the current Value; an out-of-range value
            // is clamped only in OnLeave.
            set
            {
                if (fMaximum != value)
                {
                    fMaximum = value;
                    this.Invalidate();
                }
            }
        }
        [Category("WelroNix")]
        public double Minimum
        {
            get { return fMinimum; }
            // As with Maximum, the current Value is left where it is.
            set
            {
                if (fMinimum != value)
                {
                    fMinimum = value;
                    this.Invalidate();
                }
            }
        }
       
        [DefaultValue(true), Category("Behavior"),
        Description("Specify that floating signs - and + can be entered")]
        public bool Signs
        {
            get { return fSigns; }
            set { fSigns = value; }
        }

        [Category("WelroNix")]
        public int Step
        {
            get { return this.fStep; }
            set { this.fStep = value; }
        }
        [Category("WelroNix")]
        public string TextAfter
        {
            get { return this.fTextAfter; }
            set
            {
                if (this.fTextAfter != value)
                {
                    this.fTextAfter = value;
                    this.Invalidate();
                }
            }
        }
        [Category("WelroNix")]
        public string TextBefore
        {
            get { return this.fTextBefore; }
            set
            {
                if (fTextBefore != value)
                {
                    fTextBefore = value;
                    Invalidate();
                }
            }
        }
        
        [DefaultValue(true), Category("Behavior"),
        Description("Specify that new characters may be typed.")]
        public bool Typing
        {
            get { return fTyping; }
            set { fTyping = value; }
        }
        [Category("WelroNix")]
        public double Value
        {
            get { return fEditValue; }
            // No range check here: 150 with a 0..100 range is stored as is. A new value rewrites
            // Text through GetFormatedText before both base notifications run, so handlers already
            // see the new text; the repaint is requested only once the window handle exists.
            set
            {
                if (fEditValue != value)
                {
                    fEditValue = value;
                    Text = GetFormatedText(fEditValue);                    
                    if (IsHandleCreated)
                    {
                        base.OnEditValueChanged(EventArgs.Empty);
                        base.OnValueChanged(EventArgs.Empty);
                        Invalidate();
                    }
                    else
                    {
                        base.OnEditValueChanged(EventArgs.Empty);
                        base.OnValueChanged(EventArgs.Empty);
                    }
                }
            }
        }
        /// <summary>
        /// The same Minimum-below-Maximum test is written out inline wherever the range is checked.
        /// </summary>
        private bool CheckRange
        {
            get { return fMinimum < fMaximum; }
        }
        /// <summary>
        /// Hands the current Value to the in-place editor as its EditValue.
        /// </summary>
        public override void AssignEditing()
        {
            this.nxInPlaceEdit.EditValue = Value;
        }
        /// <summary>
        /// Steps are all-or-nothing: with Minimum 0, Step 1 and Value 0.5, the result -0.5 lies
        /// below the range, so Value stays 0.5 rather than being clamped. Nothing changes when
        /// ReadOnly is set or Minimum is not below Maximum.
        /// </summary>
        public void Decrement()
        {
            if (!ReadOnly)
            {
                double v = fEditValue;
                v -= fStep;
                if (fMinimum < fMaximum)
                    if ((v >= fMinimum) && (v <= fMaximum))
                        Value = v;
            }
        }
        /// <summary>
        /// Keeps digits, '.' or ',' when AllowDecimal, and '+' or '-' when AllowSigns, dropping
        /// every separator after the first. i advances only when a character is kept, because a
        /// removal shifts the next one into place; "1a2.3.4" with AllowDecimal gives "12.34". Signs
        /// are not tied to a position, so "1-2" stays as it is when AllowSigns.
        /// </summary>
        public string GetValidText(string UnCheckedText, bool AllowDecimal, bool AllowSigns)
        {
            StringBuilder txt = new StringBuilder(UnCheckedText);
            bool hasDecimal = false;
            int i;
            i = 0;
            while (i < txt.Length)
            {
                char ch = txt[i];
                bool isDec = IsDecimalSeparator(ch);
                if (!((Char.IsDigit(ch) || (isDec && AllowDecimal) || ((ch == '-' || ch == '+') && AllowSigns
                    ))))
                    txt.Remove(i, 1);
                else
                {
                    if (isDec && hasDecimal)
                        txt.Remove(i, 1);
                    else
                    {
                        if (isDec)
                            hasDecimal = true;
                        i++;
                    }
                }
            }
            return txt.ToString();
        }
        /// <summary>
        /// Works like Decrement: Value 99.5 with Step 1 and Maximum 100 gives 100.5, outside the
        /// range, so nothing changes.
        /// </summary>
        public void Increment()
        {
            if (!ReadOnly)
            {
                double v = fEditValue;
                v = v + fStep;
                if (fMinimum < fMaximum)
                    if ((v >= fMinimum) && (v <= fMaximum))
                        Value = v;               
            }
        }
        #endregion

        #region "protected methode and properties"
        /// <summary>
        /// With BitmapAccelerated it draws straight onto the window through a short-lived Graphics,
        /// otherwise onto MemoryGraphics; OnPaint calls it before copying MemoryBitmap to the
        /// screen.
        /// </summary>
        protected virtual void DrawTextPrompt()
        {
            if (BitmapAccelerated)
            {
                using (Graphics g = CreateGraphics())
                {
                    DrawTextPrompt(g);
                }
            }
            else
                DrawTextPrompt(MemoryGraphics);
        }
        /// <summary>
        /// Both labels are centred vertically. TextBefore is right-aligned in the border rectangle
        /// narrowed by 4 pixels on each side; TextAfter is measured and its rectangle placed so it
        /// ends at the control's right edge, e.g. text 30 pixels wide on a 120-pixel control starts
        /// at x = 90.
        /// </summary>
        protected virtual void DrawTextPrompt(Graphics g)
        {
            if (!String.IsNullOrEmpty(fTextBefore) || !String.IsNullOrEmpty(fTextAfter))
            {
                StringFormat f = new StringFormat();
                f.Alignment = StringAlignment.Far;
                f.LineAlignment = StringAlignment.Center;
                if (!String.IsNullOrEmpty(fTextBefore))
                {
                    Rectangle r = BorderRectangle;
                    r.X += 4;
                    r.Width -= 8;
                    g.DrawString(fTextBefore, this.Font, new SolidBrush(this.ForeColor), r, f);
                }
                if (!String.IsNullOrEmpty(fTextAfter))
                {
                    StringFormat f1 = new StringFormat();
                    f1.Alignment = StringAlignment.Near;
                    f1.LineAlignment = StringAlignment.Center;
                    SizeF TextSize;
                    TextSize = g.MeasureString(fTextAfter, this.Font, BorderRectangle.Width, f1);
                    RectangleF r1 = BorderRectangle;
                    r1.X = this.Width - (int)TextSize.Width;
                    r1.Width = (int)TextSize.Width;
                    g.DrawString(fTextAfter, this.Font, new SolidBrush(this.ForeColor), r1, f1);
                }
            }
        }
        /// <summary>
        /// In masked mode the value with its literals becomes the selection; otherwise
        /// ResetSelection sets it.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (MaskedMode)
                this.MaskedProperties.SelectedText = this.MaskedProperties.ValueWithLiterals;
            else
                ResetSelection();
        }
        /// <summary>
        /// Nothing is done when ReadOnly or when Typing is off. In masked mode the key goes to the
        /// mask editor; otherwise control keys go through the switch and printable keys through the
        /// sign, digit and separator rules, and a key left unhandled raises OnPropertyValueChanged
        /// at the end.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {

            if (ReadOnly)
                return;
            if (fTyping)
            {
                if (MaskedMode)
                {                    
                    int sstart = this.MaskedProperties.SelectionStart;
                    // len is the last index of the mask.
                    int len = this.MaskedProperties.Mask.Length - 1;
                    if ((fAllowEmpty) && (this.MaskedProperties.ValueWithoutLiterals == ""))                    
                        OnPropertyValueChanged();
                    // An 'I' position takes the key through Add, any other position through
                    // TryInput; a refused key returns at once and the caret stays put.
                    if (this.MaskedProperties.Mask[sstart] == 'I')
                    {
                        if (!this.MaskedProperties.Add(e.KeyChar)) return;
                    }
                    else
                    {
                        if (!this.MaskedProperties.TryInput(e.KeyChar)) return;
                    }

                    // The caret moves on, skipping ',' and '.' mask positions. Only a key at the
                    // last index lets i pass len; it is pulled back to len and the value is
                    // published, e.g. mask length 6, len 5, key at 5 gives i = 6, then 5.
                    int i = sstart + 1;
                    bool update = false;
                    while ((i < len) && ((this.MaskedProperties.Mask[i] == ',') || (this.MaskedProperties.Mask[i] == '.')))
                        i++;
                    if (i > len)
                    {
                        i = len;
                        update = true;
                    }
                    this.MaskedProperties.SelectionStart = i;
                    if (update)
                        OnPropertyValueChanged();
                }
            else
                {
                    if (char.IsControl(e.KeyChar))
                    {
                        switch (e.KeyChar)
                        {
                            // Ctrl+C and Ctrl+V are swallowed either way; they act only when
                            // ClipboardEnabled.
                            case CTRL_C:
                                {
                                    if (fClipboardEnabled)
                                        this.Copy();
                                    e.Handled = true;
                                    break;
                                }
                            case CTRL_V:
                                {
                                    if (fClipboardEnabled)
                                        OnPaste();
                                    e.Handled = true;
                                    break;
                                }
                            case (char)VK_LEFT:
                                {                                    
                                    if ((SelectionLength == 1) && (SelectionStart > 0))
                                        if (".,".IndexOf(Text[SelectionStart - 1]) != -1)
                                            this.SelectionStart--;
                                    e.Handled = false;
                                    break;
                                }
                            case (char)VK_RIGHT:
                                {
                                    if ((SelectionLength == 1) && (SelectionStart < Text.Length - 1))
                                        if (".,".IndexOf(Text[SelectionStart + 1]) != -1)
                                            this.SelectionStart++;
                                    e.Handled = false;
                                    break;
                                }
                            case '\b':
                            case CTRL_X:
                                {
                                    if ((fAllowEmpty) && (Text == ""))
                                        OnPropertyValueChanged();
                                    else
                                    {
                                        e.Handled = false;
                                        // count keeps the old length, so AdjustSelectionStart
                                        // learns whether the removal changed the text. Example:
                                        // "12.5" with the caret at 4 and no selection selects the
                                        // '5', removes it and leaves "12." with the caret at the
                                        // end.
                                        int count = Text.Length;                                        
                                        // With no selection, the character before the caret
                                        // becomes the selection. A lone '-' before the caret is
                                        // left as is.
                                        if (SelectionLength > 1 || (SelectionStart > 0 && Text[SelectionStart - 1] != '-'))
                                        {
                                            if (SelectionLength == 0)
                                            {
                                                SelectionStart--;
                                                SelectionLength = 1;
                                            }
                                        }
                                        // Without ClipboardEnabled, Ctrl+X falls to the plain
                                        // removal, deleting the selection without copying it.
                                        if ((e.KeyChar == CTRL_X) && (fClipboardEnabled))
                                            this.Cut();
                                        else
                                            this.Text = this.Text.Remove(this.SelectionStart, this.SelectionLength);
                                        this.SelectionStart = Text.Length;                                        
                                        this.AdjustSelectionStart(count != Text.Length);
                                    }
                                    break;
                                }
                            // Every other control character is swallowed.
                            default:
                                {
                                    e.Handled = true;
                                    break;
                                }
                        }
                    }
                    else
                    {                                
                        // This branch leaves e.Handled false, so OnPropertyValueChanged also runs
                        // again at the end.
                        if ((fAllowEmpty) && (Text == ""))
                            OnPropertyValueChanged();
                        else
                        {
                            if (e.KeyChar == '-')
                            {
                                if (this.Signs)
                                {
                                    // '-' is passed on only at the start of the text, and only if
                                    // there is no '-' yet or a selection will be replaced.
                                    if (this.SelectionStart == 0 && (Text.IndexOf('-') < 0 || SelectionLength > 0))
                                        if (ProcessKey(e.KeyChar, true))
                                        {
                                            e.Handled = false;
                                            base.OnKeyPress(e);
                                            this.AdjustSelectionStart(false);
                                        }
                                }
                            }
                            else if (e.KeyChar == '+')
                            {
                                if (this.Signs)
                                {
                                    //allow replacing sign
                                    if (this.Text.IndexOf('-') == 0)
                                    {
                                        // Selecting the leading '-' makes the test below pass with
                                        // that sign as the text to replace, e.g. for "-5".
                                        this.SelectionStart = 0;
                                        this.SelectionLength = 1;
                                    }
                                    if (this.SelectionStart == 0 && (Text.IndexOf('+') < 0 || SelectionLength > 0))
                                        if (ProcessKey(e.KeyChar, true))
                                        {
                                            e.Handled = false;
                                            base.OnKeyPress(e);
                                            this.AdjustSelectionStart(false);
                                        }
                                }
                            }
                            else if (Char.IsDigit(e.KeyChar))
                            {
                                // Digits go to ProcessKey with false, separators and signs with
                                // true; base.OnKeyPress runs only when ProcessKey accepts the key.
                                if (ProcessKey(e.KeyChar, false))
                                {
                                    e.Handled = false;
                                    base.OnKeyPress(e);
                                }
                            }
                            else if (this.IsDecimalSeparator(e.KeyChar))
                            {
                                // A separator needs Decimals above 0 and a non-zero
                                // MaximumDecimals().
                                if (fDecimals > 0)
                                {
                                    if (this.MaximumDecimals() != 0)
                                    {
                                        if (ProcessKey(e.KeyChar, true))
                                        {
                                            
                                            e.Handled = false;
                                            base.OnKeyPress(e);                                            
                                        }                                            
                                    }                                        
                                }
                            }
                            else
                                e.Handled = true;
                        }
                    }
                    // Any key left unhandled, printable or control, is reported through
                    // OnPropertyValueChanged.
                    if (!e.Handled)
                        OnPropertyValueChanged();
                }
                
            }
        }
        /// <summary>
        /// Subscribers get a fresh message that starts empty. If it is still exactly "" afterwards
        /// and Minimum is below Maximum, an out-of-range Value is clamped, e.g. 150 with 0..100
        /// becomes 100; any other message goes to ShowMsgError and Select() puts the focus back on
        /// the box.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            ValidatingFloatMsgArgs ev = new ValidatingFloatMsgArgs();
            this.OnValidatingMsg(ev);
            if (ev.ValidatingMsg == "")
            {
                if (fMinimum < fMaximum)
                {
                    if (this.Value < fMinimum || this.Value > fMaximum)
                    {
                        double v = this.Value;
                        AdjustToRange(ref v);
                        this.Value = v;
                    }
                }
            }
            else
            {
                ShowMsgError(this, ev.ValidatingMsg);
                Select();
            }
        }
        /// <summary>
        /// Acts only while the pointer is over the control and it has the focus frame. The step is
        /// worked in integers: Delta 120 with 3 scroll lines gives 360 / 120 = 3, times Step 1 adds
        /// 3; Delta 60 with one line gives 60 / 120 = 0 and no change. A result outside the range
        /// is dropped, not clamped.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (this.MouseIsOver)
            {
                if (FrameFocused)
                {
                    if (!Enabled || ReadOnly)
                        return;
                    double d = this.Value;
                    d += (e.Delta * SystemInformation.MouseWheelScrollLines) / 120 * fStep;
                    if (fMinimum < fMaximum)
                    {
                        if (e.Delta > 0)
                        {
                            if ((d >= fMinimum) && (d <= fMaximum))
                                this.Value = d;
                        }
                        else
                            if ((d >= fMinimum) && (d <= fMaximum))
                            Value = d;
                    }
                }
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // A height change drops WallPaper before base.OnPaint, and lastHeight is stored
            // afterwards. DrawTextPrompt runs after base.OnPaint, so the labels land on top of the
            // content before MemoryBitmap is copied; the border style then depends on focus first,
            // then hover.
            if (Height != lastHeight)
                WallPaper = null;
            base.OnPaint(e);            
            DrawTextPrompt();
            lastHeight = Height;
            switch (this.BorderStyle)
            {
                case BorderStyle.None:
                    e.Graphics.DrawImage(MemoryBitmap, 0, 0);
                    break;
                case BorderStyle.FixedSingle:
                    e.Graphics.DrawImage(MemoryBitmap, 0, 0);
                    if (FrameFocused)
                        ControlPaint.DrawBorder3D(e.Graphics, new Rectangle(0, 0, ClientRectangle.Width, ClientRectangle.Height), Border3DStyle.Sunken);
                    else if (MouseIsOver)
                        ControlPaint.DrawBorder3D(e.Graphics, new Rectangle(0, 0, ClientRectangle.Width, ClientRectangle.Height), Border3DStyle.Raised);
                    else
                        ControlPaint.DrawBorder3D(e.Graphics, new Rectangle(0, 0, ClientRectangle.Width, ClientRectangle.Height), Border3DStyle.Flat);
                    break;
                case BorderStyle.Fixed3D:

                    // Fixed3D composes in a temporary bitmap: the content is scaled into a 2-pixel
                    // inset to leave room for the 3D border, and the bitmap is copied out and
                    // disposed.
                    Rectangle r = new Rectangle(0, 0, Width, Height);
                    Bitmap bmp = new Bitmap(r.Width, r.Height);
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.DrawImage(this.MemoryBitmap, new Rectangle(2, 2, r.Width - 4, r.Height - 4));
                        if (FrameFocused)
                            ControlPaint.DrawBorder3D(g, r, Border3DStyle.SunkenInner);
                        else if (MouseIsOver)
                            ControlPaint.DrawBorder3D(g, r, Border3DStyle.Raised);
                        else
                            ControlPaint.DrawBorder3D(g, r, Border3DStyle.Sunken);
                        r.Height = 16;
                        using (SolidBrush brsh = new SolidBrush(this.BackColor))
                        {
                            g.FillRectangle(brsh, r);
                        }
                    }
                    e.Graphics.DrawImage(bmp, 0, 0);
                    bmp.Dispose();
                    break;
            }
        }
        /// <summary>
        /// Masked mode replays Ctrl+V through OnKeyPress. Otherwise ReadOnly is lifted while
        /// SelectedText is set and restored afterwards. Both ',' and '.' become the decimal symbol,
        /// then a character is kept only if it is a sign, that symbol, a digit or a control
        /// character: "1a2,5" with ',' as the symbol gives "12,5".
        /// </summary>
        protected void OnPaste()
        {
            if (MaskedMode)
                OnKeyPress(new KeyPressEventArgs('\x16'));
            else
            {                                
                bool b = ReadOnly;
                ReadOnly = false;                
                IDataObject dataObject = Clipboard.GetDataObject();
                string val = (string)dataObject.GetData(DataFormats.Text);
                // No text on the clipboard leaves val null; it is taken as empty, so the selection
                // is replaced with nothing.
                if (val == null)
                    val = "";
                val = val.Replace(",", Utilities.GetDecimalSymbol(true));
                val = val.Replace(".", Utilities.GetDecimalSymbol(true));
                StringBuilder Pattern;
                // The pattern matches one whole character; each sign and the symbol is escaped
                // with a backslash so that characters such as '+' and '.' are taken literally.
                Pattern = new StringBuilder("^(");
                Pattern.Append("\\" + NumberFormatInfo.CurrentInfo.NegativeSign);
                Pattern.Append("|");
                Pattern.Append("\\" + NumberFormatInfo.CurrentInfo.PositiveSign);
                Pattern.Append("|");
                Pattern.Append("\\" + Utilities.GetDecimalSymbol(true));
                Pattern.Append("|");
                Pattern.Append(@"\d");
                Pattern.Append(")$");
                string s = "";
                for (int i = 0; i < val.Length; i++)
                {
                    if (System.Text.RegularExpressions.Regex.IsMatch(val[i].ToString(), Pattern.ToString()))
                    {
                        s = s + val[i];
                    }
                    else
                        if (Char.IsControl(val[i]))
                            s = s + val[i];

                }            
                this.SelectedText = s;
                ReadOnly = b;                
            }
        }
        protected override void OnResize(EventArgs e)
        {
            // The mask editor gets the new width before the base resize runs.
            if (MaskedMode)
                this.MaskedProperties.TextBoxWidthChanged(this.Width);
            base.OnResize(e);
        }
        protected virtual void OnValidatingMsg(ValidatingFloatMsgArgs e)
        {
            if (edi != null)
                edi(this, e);
        }
        protected virtual void UpdateButtons()
        {
            // Both spin buttons follow one rule: enabled only when the box is Enabled and not
            // ReadOnly.
            FButtons.Up.Enabled = this.Enabled && !this.ReadOnly;
            FButtons.Down.Enabled = FButtons.Up.Enabled;
        }
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // Answered without the base call: the control asks for character and arrow keys
                // and supports selection setting, so arrow keys reach the box instead of moving
                // the focus between dialog controls.
                case WM_GETDLGCODE:
                    {
                        m.Result = (IntPtr)((DLGC_WANTCHARS | DLGC_WANTARROWS | DLGC_HASSETSEL));
                        return;
                    }
            }
            base.WndProc(ref m);
        }
        #endregion
        private void AdjustToRange(ref double Value)
        {
            // Clamps in place, e.g. -5 with 0..100 becomes 0; nothing happens for NaN or when
            // Minimum is not below Maximum.
            if ((fMinimum < fMaximum) && !double.IsNaN(Value))
            {

                if (Value > fMaximum)
                    Value = fMaximum;
                else if (Value < fMinimum)
                    Value = fMinimum;
            }
        }
        private void fButtons_SpinButtonClick(object sender, SpinButton b)
        {
            if (b == SpinButton.Up)
                Increment();
            else
                Decrement();
        }
        private string GetFormatedText(double Value)
        {
            // Formatting is left to Utilities.FloatToStr with Decimals and the base's
            // trailing-zero setting.
            return Utilities.FloatToStr(Value, Decimals, fTrailingDecimalZeroes);
        }
        private bool IsDecimalSeparator(char KeyChar)
        {
            // Both '.' and ',' count as separators, whatever the current culture.
            return (KeyChar == '.') || KeyChar == ',';
        }
    }
}
