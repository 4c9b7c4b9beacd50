using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// The editing state of nxNumericUpDown: the value behind the text, the key checks, the mouse
    /// and focus state and the memory bitmap the prompt is drawn into.
    /// </summary>
    public partial class nxNumericUpDown : ISupportInitialize
    {
        private const int WM_GETDLGCODE = 0x0087;
        private const int DLGC_WANTARROWS = 0x0001;
        private const int DLGC_HASSETSEL = 0x0008;
        private const int DLGC_WANTCHARS = 0x0080;
        private const int VK_LEFT = 0x25;
        private const int VK_RIGHT = 0x27;

        /// <summary>
        /// The value behind the text. It starts as NaN so the constructor's Value = 0 formats the
        /// text.
        /// </summary>
        private double fEditValue = double.NaN;
        private bool fTrailingDecimalZeroes = true;
        private bool fMouseIsOver;
        private int lastHeight;
        private Bitmap fMemoryBitmap;
        private Graphics fMemoryGraphics;
        private Image WallPaper;

        /// <summary>
        /// The value as a whole number, as the time picker's fields use it.
        /// </summary>
        [Browsable(false)]
        public int IntValue
        {
            get { return double.IsNaN(Value) ? 0 : (int)Math.Round(Value); }
            set { Value = value; }
        }

        /// <summary>
        /// When false, 2.50 shows as 2.5.
        /// </summary>
        [DefaultValue(true), Category("WelroNix")]
        public bool TrailingDecimalZeroes
        {
            get { return fTrailingDecimalZeroes; }
            set { fTrailingDecimalZeroes = value; }
        }

        /// <summary>
        /// True draws the prompt straight on the control; false draws it into MemoryBitmap, which
        /// OnPaint copies.
        /// </summary>
        [Browsable(false)]
        public bool BitmapAccelerated { get; set; } = true;

        /// <summary>
        /// The area inside the border, left of the spin buttons.
        /// </summary>
        protected Rectangle BorderRectangle
        {
            get
            {
                Rectangle r = ClientRectangle;
                if (FButtons != null)
                    r.Width -= FButtons.Width;
                return r;
            }
        }

        protected bool FrameFocused
        {
            get { return Focused; }
        }

        [Browsable(false)]
        public bool MouseIsOver
        {
            get { return fMouseIsOver; }
        }

        /// <summary>
        /// A bitmap of the control's size, made again when the size changed.
        /// </summary>
        [Browsable(false)]
        public Bitmap MemoryBitmap
        {
            get
            {
                int w = Math.Max(1, Width), h = Math.Max(1, Height);
                if (fMemoryBitmap == null || fMemoryBitmap.Width != w || fMemoryBitmap.Height != h)
                {
                    if (fMemoryGraphics != null)
                        fMemoryGraphics.Dispose();
                    if (fMemoryBitmap != null)
                        fMemoryBitmap.Dispose();
                    fMemoryBitmap = new Bitmap(w, h);
                    fMemoryGraphics = Graphics.FromImage(fMemoryBitmap);
                    fMemoryGraphics.Clear(BackColor);
                }
                return fMemoryBitmap;
            }
        }

        protected Graphics MemoryGraphics
        {
            get
            {
                Bitmap b = MemoryBitmap;
                return fMemoryGraphics;
            }
        }

        /// <summary>
        /// This box as the grid's in-place editor sees it.
        /// </summary>
        private InxInplaceEdit nxInPlaceEdit
        {
            get { return this; }
        }

        /// <summary>
        /// The typed text becomes the value as soon as it reads as a number; the text itself is
        /// left as typed.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            double v;
            if (double.TryParse(Text.Replace(",", Utilities.GetDecimalSymbol(true)).Replace(".", Utilities.GetDecimalSymbol(true)), NumberStyles.Float, CultureInfo.CurrentCulture, out v))
                fEditValue = v;
            base.OnTextChanged(e);
        }

        /// <summary>
        /// The typed text changed the value: the change events are raised.
        /// </summary>
        protected void OnPropertyValueChanged()
        {
            OnEditValueChanged(EventArgs.Empty);
            OnValueChanged(EventArgs.Empty);
        }

        /// <summary>
        /// True when key may go in at the caret: the text it gives is still a number being typed,
        /// with at most Decimals decimals. isSign marks a sign or a decimal separator.
        /// </summary>
        protected bool ProcessKey(char key, bool isSign)
        {
            string text = Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, key.ToString());
            int sep = text.IndexOfAny(new char[] { '.', ',' });
            if (sep >= 0)
            {
                if (!fFloat || text.IndexOfAny(new char[] { '.', ',' }, sep + 1) >= 0)
                    return false;
                if (text.Length - sep - 1 > fDecimals)
                    return false;
            }
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if ((c == '-' || c == '+') && i != 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// How many decimals may still be typed: none for whole numbers, else Decimals.
        /// </summary>
        public int MaximumDecimals()
        {
            return fFloat ? fDecimals : 0;
        }

        /// <summary>
        /// Keeps the caret inside the text after an edit.
        /// </summary>
        protected void AdjustSelectionStart(bool lengthChanged)
        {
            if (SelectionStart > Text.Length)
                SelectionStart = Text.Length;
            if (lengthChanged)
                SelectionLength = 0;
        }

        /// <summary>
        /// Selects the whole text, so typing replaces it.
        /// </summary>
        protected void ResetSelection()
        {
            SelectionStart = 0;
            SelectionLength = Text.Length;
        }

        protected static void ShowMsgError(Control control, string message)
        {
            MessageBox.Show(control, message, control.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            fMouseIsOver = true;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            fMouseIsOver = false;
            base.OnMouseLeave(e);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        /// <summary>
        /// Once the designer has set ReadOnly and Enabled, the spin buttons follow them.
        /// </summary>
        void ISupportInitialize.EndInit()
        {
            UpdateButtons();
        }
    }
}
