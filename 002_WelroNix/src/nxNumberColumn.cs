using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;

using Resources = WelroNix.Properties.Resources;

namespace WelroNix
{
    /// <summary>
    /// Numeric Column Definition
    /// </summary>
    [Description ( "Number Column" )]
    public class nxNumberColumn : nxUserColumn
    {
        /// <summary>
        /// TextAfter and TextBefore start as null, so GetDisplayText tests them against "" and a
        /// null value still passes that test.
        /// </summary>
        string FTextAfter;
        string FTextBefore;
        int FDecimals = 2;
        string FFilter = "";
        bool FFloat = true;
        bool FHideTrailingZeros = true;
        /// <summary>
        /// Minimum and Maximum both start at 0, which gives a zero-width range until one of them is
        /// set.
        /// </summary>
        double FMaximum = 0;
        double FMinimum = 0;
        bool FSigns = true;

        bool FKilosEnabled = false;
        decimal FKiloMultiple = 1000m;
        bool FMegasEnabled = false;
        decimal FMegaMultiple = 1000000m;
        string FFormat = "";

        /// <summary>
        /// The column's editor, a number editor, as the setters below keep it in step.
        /// </summary>
        [Browsable ( false )]
        new public InplaceEdit InplaceEdit
        {
            get { return ( InplaceEdit ) base.InplaceEdit; }
        }

        /// <summary>
        /// A .NET number format for the cells ("N2", "0.0%"); empty uses Decimals, TextBefore and
        /// TextAfter.
        /// </summary>
        [DefaultValue ( "" )]
        [Category ( "Presentation" )]
        new public string Format
        {
            get { return FFormat; }
            set { FFormat = value; InplaceEdit.Format = value; }
        }

        /// <summary>
        /// From KiloMultiple on, the view shows the column's own text for a value.
        /// </summary>
        [DefaultValue ( false )]
        [Category ( "Presentation" )]
        public bool KilosEnabled { get { return FKilosEnabled; } set { FKilosEnabled = value; } }

        [Category ( "Presentation" )]
        public decimal KiloMultiple { get { return FKiloMultiple; } set { FKiloMultiple = value; } }

        [DefaultValue ( false )]
        [Category ( "Presentation" )]
        public bool MegasEnabled { get { return FMegasEnabled; } set { FMegasEnabled = value; } }

        [Category ( "Presentation" )]
        public decimal MegaMultiple { get { return FMegaMultiple; } set { FMegaMultiple = value; } }

        /// <summary>
        /// The decimal separator of the current culture.
        /// </summary>
        protected string DecimalSeparator
        {
            get { return System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator; }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public nxNumberColumn ( )
          : base ( )
        {
            // EmptyValue and the default are boxed doubles, because GetDisplayText and
            // IsMatchFilter cast the value straight to double.
            EmptyValue = 0.0;
            FDefaultValue = 0.0;
        }

        /// <summary>
        /// Constructor with Header Text
        /// </summary>
        /// <param name="header">
        /// Column header's text
        /// </param>
        public nxNumberColumn ( string header )
          : this ( )
        {
            Header.Text = header;
        }

        /// <summary>
        /// Constructor with header test, min,max and decimals
        /// </summary>
        /// <param name="header">
        /// Column Header Text
        /// </param>
        /// <param name="min">
        /// Minimum for inplace editting
        /// </param>
        /// <param name="max">
        /// Maximum for inplace editting
        /// </param>
        /// <param name="decimals">
        /// Number of decimals
        /// </param>
        public nxNumberColumn ( string header, float min, float max, int decimals )
          : this ( header )
        {
            // Each setter also pushes its value into InplaceEdit, so the order here decides what
            // the editor holds at each step.
            Minimum  = min;
            Maximum = max;
            Decimals = decimals;
        }

        /// <summary>
        /// Number of decimal digits
        /// </summary>
        [DefaultValue ( 2 )]
        [Category ( "Presentation" )]
        public int Decimals
        {
            get { return FDecimals; }
            set
            {
            	// Zero is accepted, so the message's "positive" means not negative; the check runs
            	// before the equality test, so even an unchanged negative value throws.
            	if ( value< 0)
            	 	throw new ArgumentOutOfRangeException ("Decimals", "Decimals must be positive");
                if ( FDecimals != value )
                {
                    FDecimals = value;

                    // Keeps an open in-place editor in step with the column; every setter below
                    // follows the same pattern.
                    InplaceEdit.Decimal = FDecimals;
                }
            }
        }

        /// <summary>
        /// Text filter of the column, only contain digit values are allowed
        /// </summary>
        [Category ( "Filtering" )]
        public string Filter
        {
            get { return FFilter; }
            set
            {
                if ( FFilter != value )
                {
                    FFilter = value;

                    InplaceEdit.Filter = FFilter;
                }
            }
        }

        /// <summary>
        /// Hide trailing zero digits or not
        /// </summary>
        [DefaultValue ( true )]
        [Category ( "Presentation" )]
        public bool HideTrailingZeros
        {
            get { return FHideTrailingZeros; }
            set
            {
                if ( FHideTrailingZeros != value )
                {
                    FHideTrailingZeros = value;

                    InplaceEdit.HideTrailingZeros = FHideTrailingZeros;
                }
            }
        }

        /// <summary>
        /// Maximum value of the column for inplace editing
        /// </summary>
        [Description ( "Specify maximum number that can be entered in Inplace Edit" )]
        public double Maximum
        {
            get { return FMaximum; }
            set
            {
                if ( FMaximum != value )
                {
                    FMaximum = value;

                    InplaceEdit.Maximum = FMaximum;
                }
            }
        }

        /// <summary>
        /// Minium value of the column for inplace editing
        /// </summary>
        [Description ( "Specify minimum number that can be entered in Inplace Edit" )]
        public double Minimum
        {
            get { return FMinimum; }
            set
            {
                if ( FMinimum != value )
                {
                    FMinimum = value;

                    InplaceEdit.Minimum = FMinimum;
                }
            }
        }

        /// <summary>
        /// Number Column does/doesn't contains negative value
        /// </summary>
        [DefaultValue ( true )]
        [Category ( "Presentation" )]
        public bool Signs
        {
            get { return FSigns; }
            set
            {
                if ( FSigns != value )
                {
                    FSigns = value;

                    InplaceEdit.Signs = FSigns;
                }
            }
        }

        /// <summary>
        /// Text after of the numeric value
        /// </summary>
        [Category ( "Presentation" )]
        public string TextAfter
        {
            get { return FTextAfter; }
            set
            {
                if ( FTextAfter != value )
                {
                    FTextAfter = value;
                    InplaceEdit.TextAfter = value;
                }
            }
        }

        /// <summary>
        /// Text before of the numeric value
        /// </summary>
        [Category ( "Presentation" )]
        public string TextBefore
        {
            get { return FTextBefore; }
            set
            {
                if ( FTextBefore != value )
                {
                    FTextBefore = value;
                    InplaceEdit.TextBefore =  value ;
                }
            }
        }

        /// <summary>
        /// Begin inplace editing
        /// </summary>
        /// <param name="edit">
        /// Inplace editting control
        /// </param>
        public override void BeginEdit ( InxInplaceEdit edit )
        {
            // The base call runs first so that CurrentValue holds the cell's value before it is
            // converted.
            base.BeginEdit ( edit );

            // check & convert value
            if ( ! ( CurrentValue is double ) )
            {
                try
                {
                    // A value that cannot be converted stays as it is; the empty catch means the
                    // editor may start with a value that is not a double.
                    CurrentValue = Convert.ToDouble ( CurrentValue );
                }
                catch ( Exception )
                {}
            }
        }

        /// <summary>
        /// Create a new inplace editing control
        /// </summary>
        /// <returns>
        /// Inplace editing created
        /// </returns>
        public override InxInplaceEdit CreateInplaceEdit ( )
        {
            // The editor checks the typed text itself: digits, one decimal separator, a sign.
            InplaceEdit edit = new InplaceEdit ( EmptyValue );
            // FFloat is never changed in this class, so the editor is always created as floating
            // point.
            edit.IsFloat = FFloat;
            edit.Decimal = FDecimals;
            edit.Filter = FFilter;
            edit.Format = Format;
            edit.Maximum = FMaximum;
            edit.Minimum = FMinimum;
            edit.TextAlign = Alignment.ConvertAlign ();
            edit.TextAfter = TextAfter;
            edit.TextBefore = TextBefore;
            edit.Signs = FSigns;
            edit.HideTrailingZeros = HideTrailingZeros;
            return edit;
        }

        /// <summary>
        /// Create a View for the column
        /// </summary>
        /// <returns>
        /// Num Col View instance
        /// </returns>
        public override InxColumnView CreateView ( )
        {
            return new nxNumberColumnView ( );
        }

        /// <summary>
        /// Get text ro display for a value
        /// </summary>
        /// <param name="value">
        /// value to convert to text
        /// </param>
        /// <returns>
        /// string representation
        /// </returns>
        public override string GetDisplayText(object value)
        {
            // A null value is shown as EmptyValue, which the constructor sets to 0.0.
            if ( value == null )
                value = EmptyValue;
            
            double D;
            // A non-empty Format takes over the display, so TextBefore, TextAfter and
            // trailing-zero hiding are skipped; a number of any type, or its text, is formatted,
            // and a value that is no number is shown as its text.
            if ( Format != "" )
            {
                try
                {
                    return Convert.ToDouble ( value ).ToString ( Format );
                }
                catch ( Exception )
                {
                    return value.ToString ();
                }
            }
            else try
                {
                    string S = "";
                    if ( TextBefore != "" )
                        S = TextBefore;

                    // The cast throws for anything but a boxed double, and the catch below then
                    // falls back to value.ToString().
                    D = ( double ) value;

                    if ( FDecimals >= 0 )
                    {
                        // Example: 2.5 with FDecimals 3 gives "2.500", and hiding trailing zeros
                        // then turns it into "2.5".
                        S += D.ToString( "F" + FDecimals.ToString() );
                    	if (HideTrailingZeros == true){
	                        // The search starts after TextBefore, so a separator inside it is
	                        // not taken for the number's.
	                        int i = S.IndexOf(DecimalSeparator, (TextBefore ?? "").Length);
	                        // if no decimal separator then skip
	                        if ( i > 0) {
	                        	i ++;
	                            //Hide from the end that is '0'
	                            int hideCnt = 0;
	                            // The loop checks i < S.Length, but i never changes inside it, so
	                            // that check does not stop the count; only a character other than
	                            // '0' does.
	                            while (i < S.Length 
	                                   && S[S.Length - 1 - hideCnt] == '0') 
	                                hideCnt ++;
	                            
	                            // When every decimal was a zero (hideCnt == FDecimals) the
	                            // separator goes too, so "3.00" becomes "3".
	                            if ( hideCnt > 0)
	                            {
	                                // Replace Decimal separator
	                            	if (hideCnt == FDecimals)
	                            		// When no decimals were left, hide it!
	                                	S = S.Substring(0, S.Length-hideCnt-1); 
	                                else
	                                	// else, keep the remaining decimals
	                                	S = S.Substring(0, S.Length-hideCnt);
	                            }
	                        }
	                    }
                    }
                    else if ( D >= 0 )
                        S += D.ToString ();
                    else
                        S += (-D).ToString ();

                    // TextAfter is added only after the zeros are trimmed, so a trailing "0" in
                    // the suffix is never removed.
                    if ( TextAfter != "" )
                        S += TextAfter;

                    return S;
                }
                catch ( Exception )
                {
                    // This fallback also covers values that are not doubles.
                    return value.ToString ();
                }
        }
        
        /// <summary>
        /// Check if the value of the matched defined in Filter is matched
        /// </summary>
        /// <param name="value">
        /// Value to be checked
        /// </param>
        /// <returns>
        /// true if match, false otherwise
        /// </returns>
        public override bool IsMatchFilter ( object value )
        {
            // empty filter is accepted
            if ( FFilter == "" )
                return true;

            // an empty cell is not a match
            if ( value == null )
                return false;

            // evaluate expression on the cell's number, whatever its type, or its text's; a
            // value that is no number matches nothing
            double D;
            try
            {
                D = Convert.ToDouble ( value );
            }
            catch ( Exception )
            {
                return false;
            }

            // "()" in the filter is replaced with the current value, so a filter can refer to the
            // cell itself.
            string S = FFilter;

            //Current Value
            S = S.Replace ( "()", D.ToString () );

            // Grammar: an operator (!, <, <=, >, >=, =) and then a number or range; a number with
            // no operator is compared for equality. Several terms are separated by commas, and
            // the value must match every term.
            S = S.Trim ();

            // evaluate with AND ",",
            // S : ws + [!];[Relation]Vn; ...  

            bool result = true;
            int j;
            string eval = "";

            // Start parsing
            nxEvalKind kind = nxEvalKind.None;
            // Parser state: 0 reads an operator, 1 reads its operand, 2 reads a single token (~, a
            // digit, + or -), and 3 evaluates it.
            bool Negation = false;
            int state = 0;
            double v1 = 0, v2 = 0;
            int n = 0;
            // A comma clears EvalDone, so a term cut off at the end of the string is still
            // evaluated after the loop.
            bool EvalDone = true;
            while ( S.Length > 0 || state == 3 )
            {
                S = S.TrimStart ();
                switch ( state )
                {
                    case 0: //state 0 read next character
                        // Any character other than the listed operators and the comma starts an
                        // operand with no operator: it is put back for state 1 to read.
                        eval = S.Substring ( 0, 1 );
                        S = S.Remove ( 0, 1 );
                        switch ( eval )
                        {
                            case "!":
                                Negation = true;
                                // '!' reads its operand as a range; the range checks below turn it
                                // into More, Less or Interval.
                                kind = nxEvalKind.Range;
                                break;
                            case ",":
                                EvalDone = false;
                                break;
                            case "<":
                                kind = nxEvalKind.LessThan;
                                if ( S.StartsWith ( "=" ) )
                                {
                                    kind = nxEvalKind.LessEqual;
                                    S = S.Remove ( 0, 1 );
                                }
                                break;
                            case ">":
                                kind = nxEvalKind.MoreThan;
                                if ( S.StartsWith ( "=" ) )
                                {
                                    kind = nxEvalKind.MoreEqual;
                                    S = S.Remove ( 0, 1 );
                                }
                                break;
                            case "=":
                                kind = nxEvalKind.Equal;
                                break;
                        }
                        // An operator, or the first character of an operand with none, moves the
                        // parser on to reading the operand; a comma stays in state 0.
                        if ( eval == "!" || eval == "<" || eval == ">" || eval == "=" )
                        {
                            n = 0;
                            state = 1;
                        }
                        else if ( eval != "," )
                        {
                            S = eval + S;
                            state = 1;
                        }
                        break;

                    case 1:

                        // The operand, up to the next comma, is only looked at: it is read
                        // below.
                        eval = ( S + "," ).Split ( ',' ) [ 0 ].Trim ();

                        // "~", "+" or "-" alone is a single token, read in state 2.
                        if ( eval == "~" || eval == "+" || eval == "-" )
                            n = 0;
                        else
                        {
                            // eval requires an eval method
                            EvalDone = true;

                            // kind = !(2)
                            if ( Negation )
                            {
                                // Negation always forces the range branch (n = 2).
                                n = 2;
                                kind = nxEvalKind.Equal;
                            }
                            else
                            {
                                // An operator takes a single number, and so does a number with no
                                // operator (equality); any other operand with none is a range.
                                if ( kind == nxEvalKind.None )
                                    kind = ( StrUtils.StrIsInt ( eval ) || StrUtils.StrIsFloat ( eval ) ) ? nxEvalKind.Equal : nxEvalKind.Range;
                                n = 1 + Convert.ToInt32 ( kind == nxEvalKind.Range );
                            }
                        }

                        // n 0 reads a single token in state 2, n 1 a single number, and n 2 a
                        // "v1-v2" range.
                        switch ( n )
                        {
                            //use v2
                            case 0:
                                state = 2;
                                continue;

                                //v2
                            case 1:
                                // The operand runs to the next comma; a value that is not numeric
                                // fails the term.
                                j = S.IndexOf ( ',' );
                                if ( j > -1 )
                                    eval = S.Substring ( 0, j );
                                else
                                    eval = S;
                                if ( StrUtils.StrIsInt ( eval ) || StrUtils.StrIsFloat ( eval ) )
                                    v1 = double.Parse ( eval );
                                else
                                    result = false;
                                break;
                            //v1 - v2
                            case 2:
                                // j0 is the dash that splits the range, and j ends the operand (the
                                // next comma). Without '!', a dash at position 0 is a minus sign, so
                                // the search moves past it.
                                j = ( S + "," ).IndexOf ( ',' );
                                int j0 = S.IndexOf ( '-', Convert.ToInt32 ( ! Negation ) );
                                if ( j0 > j )
                                    j0 = -1;
                                if ( j0 > -1 )
                                    eval = ( j0 == 0 ) ? S.Substring ( 1, j - 1 ) : S.Substring ( 0, j0 );
                                else
                                    eval = S.Substring ( 0, j );
                                // r is the length of the bound read first: the lower one, or the one
                                // after a dash first ("-5"); 0 marks a missing bound.
                                int r = eval.Trim ().Length;

                                if ( r > 0 )
                                    if ( StrUtils.StrIsFloat ( eval ) || StrUtils.StrIsInt ( eval ) )
                                    {
                                        if ( j0 > -1 )
                                        {
                                            double V = double.Parse ( eval );

                                            // kind = !(2)
                                            if ( Negation )
                                            {
                                                // With '!', "-5" (dash first) reads as up to 5 and
                                                // "5-" (dash last) as from 5, which the negation
                                                // turns into greater than and less than 5.
                                                if ( j0 == 0 )
                                                    kind = nxEvalKind.LessEqual;
                                                else
                                                    if ( j0 == j - 1 )
                                                    kind = nxEvalKind.MoreEqual;
                                                else
                                                    kind = nxEvalKind.Range;
                                            }
                                            else
                                                if ( kind == nxEvalKind.None )
                                                kind = nxEvalKind.Range;

                                            v1 = V;
                                            eval = S.Substring ( j0 + 1, j - j0 - 1 );
                                            if ( StrUtils.StrIsInt ( eval ) || StrUtils.StrIsFloat ( eval ) )
                                                v2 = double.Parse ( eval );
                                            else if ( kind == nxEvalKind.Range )
                                                result = false;
                                            // The bounds are swapped when they are written high
                                            // first, so "10-2" becomes the interval 2..10.
                                            if ( kind == nxEvalKind.Range && v1 > v2 )
                                            {
                                                v1 = v2;
                                                v2 = V;
                                            }
                                        }
                                        else
                                        {
                                            // A number with no dash is used as v1 alone.
                                            v1 = double.Parse ( eval );
                                            v2 = 0;
                                        }
                                    }
                                    else
                                        result = false;
                                else
                                    result = false;
                                break;
                        }

                        // The operand is consumed up to the next comma.
                        j = S.IndexOf ( ',' );
                        S = ( j > -1 ) ? S.Substring ( j ) : "";

                        // Negation : Eval | !Eval
                        result = Evaluate ( kind, S, D, v1, v2, result, Negation ) && result;
                        state = 0;
                        n = 0;
                        j = 0;
                        kind = nxEvalKind.None;
                        Negation = false;
                        break;

                    case 2:
                        eval = S.Substring ( 0, 1 );
                        S = S.Remove ( 0, 1 );
                        n = 0;
                        if ( eval == "~" )
                        {
                            // '~' makes the term always true (Ignores).
                            kind = nxEvalKind.Ignores;
                            state = 3;
                        }
                        else
                            if ( StrUtils.StrIsInt ( eval ) || StrUtils.StrIsFloat ( eval ) )
                        {
                            try
                            {
                                // A one-character token is parsed, so only a single digit can be
                                // compared here.
                                v1 = double.Parse ( eval );
                            }
                            catch ( Exception )
                            {
                                result = false;
                                state = 3;
                            }
                            //D
                            kind = nxEvalKind.Equal;
                            state = 3;
                        }
                        else if ( eval == "+" )
                        {
                            kind = nxEvalKind.Positive;
                            state = 3;
                        }
                        else if ( eval == "-" )
                        {
                            kind = nxEvalKind.Negative;
                            state = 3;
                        }
                        else
                        {
                            result = false;
                            state = 3;
                        }
                        break;

                    case 3:
                        result = Evaluate ( kind, S, D, v1, v2, result, Negation ) && result;
                        state = 0;
                        kind = nxEvalKind.None;
                        Negation = false;
                        break;
                } //switch
            }

            // Evaluates a term that was left pending after a trailing comma.
            if ( ! EvalDone )
            {
                result = Evaluate ( kind, S, D, v1, v2, result, Negation ) && result;
                state = 0;
                kind = nxEvalKind.None;
                Negation = false;
            }

            return result;
        }
        
        /// <summary>
        /// Number column chars' validating method
        /// </summary>
        /// <param name="key">
        /// char to be checked
        /// </param>
        /// <returns>
        /// True if char is acceptable, false otherwise
        /// </returns>
        public override bool IsValidKey ( char key )
        {
            // Keys are matched against the current culture's decimal separator. '-' is allowed
            // only when Signs is on. 'E' is for exponent entry, and a lowercase 'e' is rejected.
            return ( char.IsDigit ( key ) || ( key == '+' )
                    // allow quick entry of negative numbers
                    || ( key == '-' && FSigns ) ||
                    System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0] == key
                    // allow quick entry of fractions
                    // quick entry of negative fractions
                    || ( key == '-' && ( FSigns && FDecimals > 0 ) )
                    || ( key == 'E' )
                   );
        }
        
        /// <summary>
        /// Read xml as attribute
        /// </summary>
        /// <param name="reader">
        /// Xml reader to read from
        /// </param>
        public override void ReadXmlAsAttribute(XmlReader reader)
        {
            base.ReadXmlAsAttribute ( reader);
            // Attributes are read in the order they are written. A missing attribute gives 0 or
            // false through Convert, and null for the strings.
            FDecimals = Convert.ToInt32 ( reader.GetAttribute ( "Decimals") ) ;
            FFilter = reader.GetAttribute ( "Filter") ;
            FHideTrailingZeros = Convert.ToBoolean ( reader.GetAttribute ( "HideTrailingZeros") ) ;
            FMaximum = Convert.ToDouble ( reader.GetAttribute ( "Maximum"), System.Globalization.CultureInfo.InvariantCulture );
            FMinimum = Convert.ToDouble ( reader.GetAttribute ( "Minimum"), System.Globalization.CultureInfo.InvariantCulture );
            FSigns = Convert.ToBoolean ( reader.GetAttribute ( "Signs") );
            FTextAfter = reader.GetAttribute ( "TextAfter") ;
            FTextBefore = reader.GetAttribute ( "TextBefore") ;
        }
        
        /// <summary>
        /// Read as Xml as element
        /// </summary>
        /// <param name="reader">
        /// Xml reader to read from
        /// </param>
        public override void ReadXmlAsElement(XmlReader reader)
        {
            base.ReadXmlAsElement ( reader);
            // Element reading relies on the exact order WriteXmlAsElement writes in; changing
            // either side breaks stored files. The settings are children of the element.
            reader.ReadStartElement ();
            FDecimals = reader.ReadElementContentAsInt ();
            FFilter = reader.ReadElementContentAsString ();
            FHideTrailingZeros = reader.ReadElementContentAsBoolean ();
            FMaximum = reader.ReadElementContentAsDouble ();
            FMinimum = reader.ReadElementContentAsDouble ();
            FSigns = reader.ReadElementContentAsBoolean ();
            FTextAfter = reader.ReadElementContentAsString ();
            FTextBefore = reader.ReadElementContentAsString ();
        }
        
        /// <summary>
        /// Write Xml as attribute
        /// </summary>
        /// <param name="writer">
        /// Xml writer to write to
        /// </param>
        public override void WriteXmlAsAttribute(XmlWriter writer)
        {
            base.WriteXmlAsAttribute ( writer);
            // Fields are written directly, so no InplaceEdit is updated here; the read methods
            // likewise skip the setters.
            writer.WriteAttributeString ( "Decimals", FDecimals.ToString ());
            writer.WriteAttributeString ( "Filter", FFilter);
            writer.WriteAttributeString ( "HideTrailingZeros", FHideTrailingZeros.ToString ());
            writer.WriteAttributeString ( "Maximum", FMaximum.ToString (System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString ( "Minimum", FMinimum.ToString (System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString ( "Signs", FSigns.ToString ());
            writer.WriteAttributeString ( "TextAfter", FTextAfter);
            writer.WriteAttributeString ( "TextBefore", FTextBefore);
        }
        
        /// <summary>
        /// Write Xml as element
        /// </summary>
        /// <param name="writer">
        /// Xml writer to write to
        /// </param>
        public override void WriteXmlAsElement(XmlWriter writer)
        {
            base.WriteXmlAsElement ( writer);
            writer.WriteElementString ( "Decimals", FDecimals.ToString ());
            writer.WriteElementString ( "Filter", FFilter);
            writer.WriteElementString ( "HideTrailingZeros", XmlConvert.ToString (FHideTrailingZeros));
            writer.WriteElementString ( "Maximum", XmlConvert.ToString (FMaximum));
            writer.WriteElementString ( "Minimum", XmlConvert.ToString (FMinimum));
            writer.WriteElementString ( "Signs", XmlConvert.ToString (FSigns));
            writer.WriteElementString ( "TextAfter", FTextAfter);
            writer.WriteElementString ( "TextBefore", FTextBefore);
        }

        /// <summary>
        /// The filter entry evaluation
        /// </summary>
        /// <param name="kind">
        /// nxEvalKind operation
        /// </param>
        /// <param name="MS">
        /// Added expreesion
        /// </param>
        /// <param name="v">
        /// Current value of the column
        /// </param>
        /// <param name="v1">
        /// minimum to compared
        /// </param>
        /// <param name="v2">
        /// maximum to compared
        /// </param>
        /// <param name="result">
        /// Result of previous check
        /// </param>
        /// <param name="negation">
        /// Negation flag
        /// </param>
        /// <returns>
        /// true if evaluation success otherwise false
        /// </returns>
        bool Evaluate ( nxEvalKind kind, String MS, double v, double v1, double v2, bool result, bool negation )
        {
            // MS is not used. A kind with no case returns the incoming result unchanged, and
            // negation ('!') turns the answer round.
            switch ( kind )
            {
                case nxEvalKind.Ignores:
                    result = true;
                    break;
                case nxEvalKind.Equal:
                    result = v == v1;
                    break;
                case nxEvalKind.Range:
                    // The interval is inclusive at both ends.
                    result = ( v >= v1 ) && ( v <= v2 );
                    break;
                case nxEvalKind.LessThan:
                    result = v < v1;
                    break;
                case nxEvalKind.LessEqual:
                    result = v <= v1;
                    break;
                case nxEvalKind.MoreThan:
                    result = v > v1;
                    break;
                case nxEvalKind.MoreEqual:
                    result = v >= v1;
                    break;
                case nxEvalKind.Negative:
                    result = v < 0;
                    break;
                case nxEvalKind.None:
                    result = true;
                    break;
                case nxEvalKind.Positive:
                    // Zero counts as positive.
                    result = v >= 0;
                    break;
            } //switch kind
            return result != negation;
        }
    }
}
