/*
 * Text column for spreadsheet-style cells whose display text may be a typed value or a formula.
 * GetDisplayText decodes one-character codes through the column's data type and formats dates and
 * doubles. It then evaluates formulas against the sheet, the parent, or the parser's row and
 * column ranges. The Nullable flag is added to both XML forms on top of the base column data.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace WelroNix {

	[ Description( "NextSheet Column" ) ]
	public class nxSheetColumn : nxTextColumn, InxSheetColumm {
		
		#region Variables

		nxFormulaParser FParser = null;

		#endregion
		#region Constructors

		public nxSheetColumn() {
			EmptyValue = string.Empty;
			FDefaultValue = string.Empty;
		}

		public nxSheetColumn( string headerText ) : this() {
			Header.Text = headerText;
		}

		#endregion
		#region Properties

		public nxFormulaParser Parser { get { return FParser; } }

		[ Category( "Histogram" ), Description( "Type of Data allowed for this Column." ) ]
		public override Type ValueType {
			get {
				if ( EditStyle == nxEditStyle.AnyKey )	// display Operator-Mask as RowCells Text
					return typeof( string );
				if ( ( ValueTypeInstance is nxDoubleDataType ) || ( ValueTypeInstance is nxDateAsDoubleDataType ) )
					return typeof( double );
				return ValueTypeInstance.GetType();
			}
		}

		#endregion

		/// <summary>
		/// Returns null for null, unlike the base text column, which returns an empty string.
		/// </summary>
		public override string GetDisplayText( object value ) {
			if ( value == null )
				return null;
			if ( value is string ) {
				// Strings of two or more characters, and the empty string, go straight to the base
				// formatting; a one-character string is treated as an encoded value and decoded
				// first.
				if ( ( value as string ).Length > 1 || ( value as string == "" ) ) 
					return base.GetDisplayText( value ); // as string
				else
					value = ValueTypeInstance.DecodeText( value as string );
			}
			string s;
			if ( ValueTypeInstance is nxDateAsDoubleDataType ) {
				if ( value is string )
					s = base.GetDisplayText( value );
				else {
					nxDateTimeControl dtc = ValueTypeInstance as nxDateTimeControl;
					nxDateFormats df = nxDateTimeFilter.GetDateFormat( this );
					s = dtc.DateFormatter.FormatAsString( (double) value, df );
				}
			} else if ( ValueTypeInstance is nxDateTimeDataType ) {
				if ( value is string )
					s = base.GetDisplayText( value );
				else {
					nxDateTimeDataType dtdt = ValueTypeInstance as nxDateTimeDataType;
					string dts = dtdt.EncodeText( value, true );
					// An empty encoding is returned at once, before anything is stored or
					// formatted.
					if ( dts == "" )
						return dts;
					SetStringValue( dts );
					nxDateFormats df = nxDateTimeFilter.GetDateFormat( this );
					s = nxDateFormatter.DefaultFormatter.FormatAsString( this, df );
				}
			} else if ( ( value is double ) && !ValueTypeInstance.Validate( value, null ) ) {
				return "***";	// NaN || +-Inf ?
			} else {
				s = base.GetDisplayText( value );
			}
			if ( nxFormulaParser.ErrorValue( s ) ) // no calculation and no edit as "#E -1 !? , ..."
				return s;
			// Formula context is the column's sheet when there is no parent, otherwise the parent,
			// or the attached parser's rows, columns and position. Any exception during evaluation
			// is shown as "#?".
			if ( nxFormulaParser.IsFormula( s ) ) {
				try {
					if ( parent == null )
						s = nxFormulaParser.CalculateFormula( s, this.sheet, this );
					else if ( FParser == null )
						s = nxFormulaParser.CalculateFormula( s, parent, this );
					else 
						s = nxFormulaParser.CalculateFormula( s, FParser.rows, FParser.cols, FParser.row, FParser.col );
				} catch ( Exception ) {
					return "#?";
				}
			}
			return s;
		}

		public override void ReadXmlAsAttribute( XmlReader reader ) {
			base.ReadXmlAsAttribute( reader );
			// Convert.ToBoolean gives false for a missing attribute, so absent data reads as not
			// nullable.
			Nullable = Convert.ToBoolean( reader.GetAttribute( "Nullable" ) );
		}

		public override void ReadXmlAsElement( XmlReader reader ) {
			base.ReadXmlAsElement( reader );
			if ( reader.LocalName == "Nullable" ) {
				reader.Read();
				Nullable = Convert.ToBoolean( reader.Value );
			}
		}

		public override void WriteXmlAsAttribute( XmlWriter writer ) {
			base.WriteXmlAsAttribute( writer );
			writer.WriteAttributeString( "Nullable", XmlConvert.ToString( Nullable ) );
		}

		public override void WriteXmlAsElement( XmlWriter writer ) {
			base.WriteXmlAsElement( writer );
			writer.WriteElementString( "Nullable", XmlConvert.ToString( Nullable ) );
		}

	}

}
