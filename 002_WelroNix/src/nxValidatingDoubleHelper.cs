using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// A helper extended from nxValidatingHelper
    /// </summary>
    public class nxValidatingDoubleHelper : nxValidatingHelper <double>
    {
        /// <summary>
        /// Backing field for EmptyValue; setting it refreshes the displayed text.
        /// </summary>
        double ecc = 0;

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="Owner">
        /// Column/Inplace Edit that hold the helper
        /// </param>
        public nxValidatingDoubleHelper ( InxValidating <double> Owner ) : base ( Owner )
        {
            EmptyValue = 0;
            // AllowedChars goes straight into a regex character class, so a decimal separator that
            // is special inside brackets would change the pattern.
            AllowedChars = "+-01234567890E" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator ;
            AllowEmpty = true;
            UpdateDisplayValue ();
        }

        /// <summary>
        /// The culture's decimal separator.
        /// </summary>
        [Browsable ( false )]
        public string NumberDecimalSeparator
        {
            get { return System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator; }
        }

        /// <summary>
        /// The separator the text uses for decimals: the culture's.
        /// </summary>
        [Browsable ( false )]
        public string DecimalSeparator
        {
            get { return NumberDecimalSeparator; }
        }

        /// <summary>
        /// A whole number with an optional sign, decimals and exponent: "-12", "3.5", "1E-03".
        /// </summary>
        [Browsable ( false )]
        public string NumberValidFormat
        {
            get { return "^[+-]?[0-9]*(" + Regex.Escape ( NumberDecimalSeparator ) + "[0-9]*)?(E[+-]?[0-9]+)?$"; }
        }

        /// <summary>
        /// The text as a number; text that does not read gives EmptyValue.
        /// </summary>
        [Browsable ( false )]
        public double DoubleValue
        {
            get
            {
                double d;
                return double.TryParse ( Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out d ) ? d : EmptyValue;
            }
        }

        /// <summary>
        /// Inside the float box's Minimum..Maximum, both included.
        /// </summary>
        public override bool isInRange ( double value )
        {
            nxFloatBox box = Owner as nxFloatBox;
            return box == null || ( value >= box.Minimum && value <= box.Maximum );
        }

        /// <summary>
        /// A digit or separator is let through unless a second separator would be typed.
        /// </summary>
        private void HandleNumeric ( KeyPressEventArgs e )
        {
            TextBox box = Owner as TextBox;
            if ( e.KeyChar.ToString () == NumberDecimalSeparator && box != null &&
                 box.Text.Remove ( box.SelectionStart, box.SelectionLength ).Contains ( NumberDecimalSeparator ) )
                e.Handled = true;
        }

        /// <summary>
        /// A sign is let through only at the start of the text; Backspace and Delete always.
        /// </summary>
        private void HandleSign ( KeyPressEventArgs e )
        {
            TextBox box = Owner as TextBox;
            if ( ( e.KeyChar == '+' || e.KeyChar == '-' ) && box != null && box.SelectionStart != 0 )
                e.Handled = true;
        }

        /// <summary>
        /// Empty Double Value
        /// </summary>
        [Category ( "Validation" )]
        public override double EmptyValue
        {
            get { return ecc; }
            set
            {
                if ( ecc != value )
                {
                    ecc = value;
                    UpdateDisplayValue ();
                }
            }
        }

        /// <summary>
        /// Double Format String
        /// </summary>
        [Category ( "Validation" )]
        public override string Format
        {
            get
            {
                return Owner.Format;
            }
        }

        /// <summary>
        /// Checked if the value equal to EmptyValue
        /// </summary>
        [Category ( "Validation" )]
        public override bool isEmpty
        {
            get
            {
                // Empty text is empty; other text is parsed, and throws when it is no number.
                return  Value.Length == 0 || Double.Parse ( Value, System.Globalization.NumberStyles.Float ) == EmptyValue ;
            }
        }

        /// <summary>
        /// Check if the value is ensures regular expression
        /// </summary>
        [Category ( "Validation" )]
        public override bool isValid
        {
            get
            {
                // for float with data Like  (1142052361004E-03 => 1142052361)
                if ( Type == typeof ( double ) &&
                        Value.IndexOf ( "E-" ) != -1
                   )
                {
                    // The exponent digits after "E-" set how many decimals to format with, plus
                    // one.
                    int D = int.Parse ( Regex.Match ( Value, "(?<=E-)[0-9]+$" ).ToString () ) ;
                    
                    // The getter rewrites Value, so reading isValid can change the text.
                    Value = double.Parse ( Value).ToString ( "F" + ( ++ D ).ToString () );
                }
                
                //Double requires following format:^([+])?(([\d]{1,x})?([.][\d]{0,y})?)?$
                return Value.Length > 0 &&  Regex.IsMatch ( Value, string.Format ( "^[{0}]*$", AllowedChars ) ) &&
                  Regex.IsMatch ( Value, NumberValidFormat ) ;
            }
        }
        
        /// <summary>
        /// KeyPress Event Handler ( Overwrite )
        /// </summary>
        /// <param name="sender">
        /// Sending KeyPress event
        /// </param>
        /// <param name="e">
        /// For more details, see:http://msdn.microsoft.com/en-us/library/system.windows.forms.keypresseventargs.aspx
        /// </param>
        internal override void KeyPress ( object sender, KeyPressEventArgs e )
        {
            bool invalidChar = false;
            // The key is upper-cased, so 'e' is routed like 'E'.
            char key = Char.ToUpper ( e.KeyChar );

            // Check if numeric # or decimal separator
            if ( key >= '0' && key <= '9' || key.ToString () == NumberDecimalSeparator )
            {
                HandleNumeric ( e );
            }
            // If Key is '+/-' key
            else if ( key == '+' || key == '-' || key == 0x08 || key == ( char ) Keys.Delete )
            {
                HandleSign ( e );
            }
            else
            {
                invalidChar = true;
            }

            // Send handled * left over key events back for default handling!
            e.Handled |= invalidChar;
        }

        /// <summary>
        /// Leave Event Handler ( Overwrite )
        /// </summary>
        /// <param name="sender">
        /// Control receive Leave event
        /// </param>
        /// <param name="e">
        /// Argument of Leave event, for more information please reference :
        /// http://msdn.microsoft.com/en-us/library/system.eventargs.aspx
        /// </param>
        internal override void Leave ( object sender, EventArgs e )
        {
            if ( Value.Length == 0 )
                DisplayValue = ValidText;

           	// A value without a separator that equals EmptyValue, or fails to parse, gets
           	// "<separator>0" appended, so "0" becomes "0.0".
           	if ( Value.Contains(DecimalSeparator) == false && Value.EndsWith (DecimalSeparator)   == false){
                string decimalSeperator =
                    System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

                try
                {
                    if ( double.Parse ( Value, System.Globalization.NumberStyles.Float ) == EmptyValue )
                        Value += decimalSeperator + "0";
                }
                catch ( Exception )
                {
                    Value += decimalSeperator + "0";
                }
                    }
        }
        
        /// <summary>
        /// UpdateDisplayValue ( Overwrite )
        /// </summary>
        internal override void UpdateDisplayValue ( )
        {
            DisplayValue = Value;
        }

        /// <summary>
        /// Validating Event Handler ( Overwrite )
        /// </summary>
        /// <param name="sender">
        /// Control receive Validating event
        /// </param>
        /// <param name="e">
        /// Details parameters of Validating event
        /// For more details:http://msdn.microsoft.com/en-us/library/system.componentmodel.canceleventargs.aspx
        /// </param>
        internal override void Validating ( object sender, System.ComponentModel.CancelEventArgs e )
        {
            if ( isValid )
            {
                // Valid text is shown again in the owner's Format; invalid text cancels the focus
                // change and goes back to ValidText.
                if ( Value.Length <= 0 )
                    DisplayValue = ValidText;
                else
                    DisplayValue = DoubleValue.ToString ( this.Format );
            }
            else
            {
                e.Cancel = true;

                DisplayValue = ValidText;
            }
        }
    }
}
