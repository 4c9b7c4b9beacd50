/*
 * Text column whose value type is picked from its Histogram settings, and from the raw value's
 * content when those leave it open. When Histogram alignment is Decimal, its display text
 * reformats dates and numbers. It adds the MultiLine flag to the attribute and element XML forms
 * that the text-column base reads and writes.
 */
namespace WelroNix
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Xml;

    [Description("NextSheet Column")]
    public class nxSheetColumn : nxTextColumn, InxSheetColumm
    {
        private nxFormulaParser FParser = null;

        public nxSheetColumn()
        {
            EmptyValue = string.Empty;
            FDefaultValue = string.Empty;
        }

        public nxSheetColumn( string headerText ) : this()
        {
            Header.Text = headerText;
        }

        public nxFormulaParser Parser
        {
            get { return FParser; }
        }

        /// <summary>
        /// Specific mode returns the configured type, and Value mode always returns string.
        /// Otherwise a computed string type is refined by testing RawValue for a date first, so a
        /// value that passes both tests reports DateTime.
        /// </summary>
        [Category( "Histogram" )]
        [Description( "Type of Data allowed for this Column." )]
        public override Type ValueType
        {
            get
            {
                if( Histogram.Mode == nxHistogramMode.Specific )
                    return Histogram.SpecificMode;
                else if( Histogram.Mode == nxHistogramMode.Value )
                    return typeof( string );
                else
                {
                    Type type = CalculateValueType();
                    if( type == typeof( string ) )
                    {
                        if( IsDate( RawValue ) )
                            return typeof( DateTime );
                        else if( IsNumeric( RawValue ) )
                            return typeof( double );
                    }
                    return type;
                }
            }
        }

        /// <summary>
        /// Null or empty values give empty text, with no TextBefore or TextAfter.
        /// </summary>
        public override string GetDisplayText( object value )
        {
            if( value == null || Convert.ToString( value ) == string.Empty ) return string.Empty;
            switch( Histogram.Align )
            {
                case nxHistogramAlign.Decimal:
                    // Dates and numbers are parsed from the string with invariant culture. Dates
                    // are shown in the current culture's short date form, and numbers through
                    // Histogram.Format, both wrapped in TextBefore and TextAfter.
                    if( IsDate( value ) )
                    {
                        DateTime time = DateTime.ParseExact( ( string ) value,
                            CultureInfo.InvariantCulture.DateTimeFormat.ShortDatePattern,
                            DateTimeFormatInfo.InvariantInfo, DateTimeStyles.AssumeLocal );
                        return TextBefore + time.ToShortDateString() + TextAfter;
                    }
                    else if( IsNumeric( value ) )
                    {
                        double d = double.Parse( ( string ) value, NumberFormatInfo.InvariantInfo );
                        return TextBefore + d.ToString( Column.Histogram.Format ) + TextAfter;
                    }
                    // Values that are neither a date nor a number get plain ToString, without the
                    // prefix or suffix.
                    return value.ToString();
                default:
                    return base.GetDisplayText( value );
            }
        }

        public override void ReadXmlAsAttribute( System.Xml.XmlReader reader )
        {
            base.ReadXmlAsAttribute( reader );
            // After the base read, scans the remaining attributes and stops at the first
            // MultiLine; if that attribute is absent, MultiLine keeps its current value.
            while( reader.MoveToNextAttribute() )
                if( reader.Name == "MultiLine" )
                {
                    MultiLine = XmlConvert.ToBoolean( reader.Value );
                    break;
                }
        }

        public override void ReadXmlAsElement( System.Xml.XmlReader reader )
        {
            base.ReadXmlAsElement( reader );
            // Consumes nodes until the closing nxSheetColumn tag. The extra Read after a MultiLine
            // start tag moves onto its text node, whose Value is then parsed.
            while( reader.Read() )
            {
                if( reader.NodeType == System.Xml.XmlNodeType.Element )
                    if( reader.Name == "MultiLine" )
                    {
                        reader.Read();
                        MultiLine = XmlConvert.ToBoolean( reader.Value );
                    }
                if( reader.NodeType == System.Xml.XmlNodeType.EndElement )
                    if( reader.Name == "nxSheetColumn" )
                        break;
            }
        }

        public override void WriteXmlAsAttribute( System.Xml.XmlWriter writer )
        {
            base.WriteXmlAsAttribute( writer );
            // MultiLine is written after the base class's items, matching the order the readers
            // expect.
            writer.WriteAttributeString( "MultiLine", XmlConvert.ToString( MultiLine ) );
        }

        public override void WriteXmlAsElement( System.Xml.XmlWriter writer )
        {
            base.WriteXmlAsElement( writer );
            writer.WriteElementString( "MultiLine", XmlConvert.ToString( MultiLine ) );
        }
    }
}
