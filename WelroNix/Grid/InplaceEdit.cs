using System;
using System.Globalization;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// The in-place editor of nxNumberColumn: a text box that takes only what makes a number
    /// (digits, one decimal separator, a sign, an exponent) and hands the grid a double.
    /// </summary>
    public class InplaceEdit : nxTextBox
    {
        private readonly object FEmptyValue;
        private bool FIsFloat = true;
        private int FDecimal = 2;
        private string FFilter = "";
        private string FFormat = "";
        private double FMaximum = 0;
        private double FMinimum = 0;
        private string FTextAfter = "";
        private string FTextBefore = "";
        private bool FSigns = true;
        private bool FHideTrailingZeros = true;

        /// <summary>
        /// emptyValue is what the editor gives back when its text is empty or no number.
        /// </summary>
        public InplaceEdit(object emptyValue)
        {
            FEmptyValue = emptyValue;
        }

        public bool IsFloat { get { return FIsFloat; } set { FIsFloat = value; } }

        public int Decimal { get { return FDecimal; } set { FDecimal = value; } }

        /// <summary>
        /// The column's filter expression, kept with the editor.
        /// </summary>
        public string Filter { get { return FFilter; } set { FFilter = value; } }

        /// <summary>
        /// A .NET number format for the text shown when editing starts; empty uses Decimal.
        /// </summary>
        public string Format { get { return FFormat; } set { FFormat = value; } }

        /// <summary>
        /// The range a value is kept in; no range while Maximum is not above Minimum.
        /// </summary>
        public double Maximum { get { return FMaximum; } set { FMaximum = value; } }

        public double Minimum { get { return FMinimum; } set { FMinimum = value; } }

        public string TextAfter { get { return FTextAfter; } set { FTextAfter = value; } }

        public string TextBefore { get { return FTextBefore; } set { FTextBefore = value; } }

        /// <summary>
        /// Whether a sign may be typed.
        /// </summary>
        public bool Signs { get { return FSigns; } set { FSigns = value; } }

        public bool HideTrailingZeros { get { return FHideTrailingZeros; } set { FHideTrailingZeros = value; } }

        /// <summary>
        /// The typed number, kept in range, or the empty value when the text holds none.
        /// </summary>
        public override object EditValue
        {
            get
            {
                double value;
                if (!double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                    return FEmptyValue;
                if (!FIsFloat)
                    value = Math.Round(value);
                if (FMaximum > FMinimum)
                    value = Math.Max(FMinimum, Math.Min(FMaximum, value));
                return value;
            }
            set
            {
                if (value == null)
                {
                    Text = "";
                    return;
                }
                double number = Convert.ToDouble(value, CultureInfo.CurrentCulture);
                string format = FFormat != "" ? FFormat : !FIsFloat ? "0"
                    : FHideTrailingZeros ? "0." + new string('#', FDecimal) : "F" + FDecimal;
                Text = number.ToString(format, CultureInfo.CurrentCulture);
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!IsNumberKey(e.KeyChar))
                e.Handled = true;
            base.OnKeyPress(e);
        }

        private bool IsNumberKey(char key)
        {
            if (char.IsControl(key) || char.IsDigit(key))
                return true;
            if (key == '-' || key == '+')
                return FSigns;
            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (separator.IndexOf(key) >= 0)
                return FIsFloat && Text.IndexOf(separator, StringComparison.Ordinal) < 0;
            return FIsFloat && (key == 'E' || key == 'e');
        }
    }
}
