/*
 * Column holding plain strings, with optional prefix and suffix text, a string filter and a
 * multi-line switch. Changing Filter or FilterOptions re-runs the owning sheet's filter, which
 * judges values through IsMatchFilter. Changing MultiLine raises a column-size event and, unless
 * it is cancelled, lays out the rows again. Settings round-trip through XML as attributes or
 * elements. Reading goes through the property setters, so loading a column that is attached to a
 * sheet triggers the same refiltering and relayout.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace WelroNix {
	[ Description( "Text Column" ) ]
	public class nxTextColumn : nxUserColumn {

		#region Variables

		private bool FMultiLine;
		private string FFilter = "";
		private nxStringFilterOptions FFilterOptions = nxStringFilterOptions.Default;
		private string FTextAfter = "";
		private string FTextBefore = "";

		#endregion

		#region Constructors

		public nxTextColumn() {
			EmptyValue = string.Empty;
			FDefaultValue = string.Empty;
		}

		public nxTextColumn( string headerText ) : this() {
			Header.Text = headerText;
		}

		#endregion

		#region Properties

		[ Category( "Filtering" ), DefaultValue( "" ) ]
		public string Filter {
			get { return FFilter; }
			set {
				// Null is stored as an empty string, which IsMatchFilter treats as no filter at
				// all.
				if ( value == null )
					value = "";
				if ( value != FFilter ) {
					FFilter = value;
					if ( Sheet != null ) {
						Sheet.DoFilter( true );
						Sheet.SuppressEvents = false;
					}
				}
			}
		}

		[ TypeConverter( typeof( NorsaLia.nxFlagsEnumTypeConverter ) ), Category( "Filtering" ), DefaultValue( nxStringFilterOptions.Default ) ]
		public nxStringFilterOptions FilterOptions {
			get { return FFilterOptions; }
			set {
				if ( value != FFilterOptions ) {
					FFilterOptions = value;
					if ( Sheet != null )
						Sheet.DoFilter( true );
				}
			}
		}

		[ Description( "Enable multi-line text in cells" ), DefaultValue( false ), Category( "Specific" ) ]
		public bool MultiLine {
			get { return FMultiLine; }
			set {
				if ( FMultiLine != value ) {
					FMultiLine = value;
					if ( Sheet == null )
						return;

					// The size change goes out as a cancellable ColumnSize event. Only if it is
					// not cancelled are the rows revalidated and the scroller reset, with the old
					// position put back, and only then does e.Restore run.
					nxEventArgs e = Sheet.events.Store( ExtColumns.SizeType, value );
					Sheet.DoEvent( nxEventType.ColumnSize, nxEventIndex.Core, this, e );
					if ( !e.Cancel ) {
						Sheet.ValidateRows();
						int ScrollPos = Sheet.Scroller.Value;
						Sheet.Scroller.Reset();
						Sheet.Scroller.Value = ScrollPos;
						Sheet.DoUpdate();
						e.Restore();
					}
				}
			}
		}

		[ DefaultValue( "" ) ]
		public string TextAfter {
			get { return FTextAfter; }
			set {
				// Null becomes an empty string, and OnDataChange fires on every assignment, even
				// when the value is unchanged.
				if ( value == null )
					value = "";
				FTextAfter = value;
				OnDataChange( Header.Text );
			}
		}

		[ DefaultValue( "" ) ]
		public string TextBefore {
			get { return FTextBefore; }
			set {
				if ( value == null )
					value = "";
				FTextBefore = value;
				OnDataChange( Header.Text );
			}
		}

		#endregion

		public override InxInplaceEdit CreateInplaceEdit() {
			return new nxTextBoxInplaceEdit();
		}

		public override InxColumnView CreateView() {
			return new nxColumnView();
		}

		/// <summary>
		/// Adds the prefix and suffix with single spaces: TextBefore "approx", value 5 and
		/// TextAfter "kg" give "approx 5 kg". Null gives an empty string, and an exception from
		/// ToString falls back to the base text.
		/// </summary>
		public override string GetDisplayText( object value ) {
			try {
				if ( value == null )
					return "";
				string s =  value.ToString();
				if ( FTextBefore != "" )
					s = String.Concat( FTextBefore, " ", s );
				if ( FTextAfter != "" )
					s = String.Concat( s, " ", FTextAfter );
				return s;
			} catch {
				return base.GetDisplayText( value );
			}
		}

		public override bool IsMatchFilter( object value ) {
			string encoded;

			// An empty filter lets every value through.
			if ( FFilter.Length == 0 )
				return true;

			try {
				if ( ValueTypeInstance is string )
					encoded = value as string;
				else
					encoded = ValueTypeInstance.EncodeText( value );
			} catch {
				return false;
			}

			// A value that encodes to nothing follows the sheet's EmptyCellMatchFilter setting; a
			// value whose encoding throws never matches.
			if ( encoded == null || encoded == "" )
				return Sheet.EmptyCellMatchFilter;

			if ( ( FilterOptions & ( nxStringFilterOptions.UseRegExp | nxStringFilterOptions.WildCard ) ) != 0 )
				return nxUtils.MatchPattern( encoded, FFilter, FilterOptions );
			else {
				// After CellRequired is masked off, the remaining options must equal exactly one
				// mode. Combinations such as StartsWith with EndsWith reach no case and return
				// false. All these comparisons are case-sensitive.
				nxStringFilterOptions fo = FilterOptions & (~nxStringFilterOptions.CellRequired);
				switch ( fo ) {
					case nxStringFilterOptions.StartsWith:
						return encoded.StartsWith( FFilter );
					case nxStringFilterOptions.EndsWith:
						return encoded.EndsWith( FFilter );
					case nxStringFilterOptions.Contains:
						return encoded.IndexOf( FFilter ) >= 0;
					case nxStringFilterOptions.Matches:
						return encoded == FFilter;
				}
			}
			return false;
		}

		public override void ReadXmlAsAttribute( XmlReader reader ) {
			base.ReadXmlAsAttribute( reader );
			// A missing MultiLine attribute gives false, while a missing Filter or FilterOptions
			// leaves the current value. Options are parsed ignoring case, including
			// comma-separated flag names as written by ToString.
			MultiLine = Convert.ToBoolean( reader.GetAttribute( "MultiLine" ) );
			string s = reader.GetAttribute( "Filter" );
			if ( s != null )
				Filter = s;
			s = reader.GetAttribute( "FilterOptions" );
			if ( s != null )
				FilterOptions = (nxStringFilterOptions) Enum.Parse( typeof( nxStringFilterOptions ), s, true );
		}

		public override void ReadXmlAsElement( XmlReader reader ) {
			base.ReadXmlAsElement( reader );
			if ( reader.LocalName == "MultiLine" ) {
				reader.Read();
				MultiLine = Convert.ToBoolean( reader.Value );
			} else if ( reader.LocalName == "Filter" ) {
				reader.Read();
				Filter = reader.Value;
			} else if ( reader.LocalName == "FilterOptions" ) {
				reader.Read();
				FilterOptions = (nxStringFilterOptions) Enum.Parse( typeof( nxStringFilterOptions ), reader.Value, true );
			}
		}

		public override void WriteXmlAsAttribute( XmlWriter writer ) {
			base.WriteXmlAsAttribute( writer );
			writer.WriteAttributeString( "MultiLine", XmlConvert.ToString( MultiLine ) );
			writer.WriteAttributeString( "Filter", Filter );
			writer.WriteAttributeString( "FilterOptions", FilterOptions.ToString() );
		}

		public override void WriteXmlAsElement( XmlWriter writer ) {
			base.WriteXmlAsElement( writer );
			writer.WriteElementString( "MultiLine", XmlConvert.ToString( MultiLine ) );
			writer.WriteElementString( "Filter", Filter );
			writer.WriteElementString( "FilterOptions", FilterOptions.ToString() );
		}
	}
}
