/*
 * Column whose cell values are not stored but supplied on demand by OnCellData handlers, which
 * GetColumnValue calls for each cell; string results are displayed exactly as returned.
 */
using System.ComponentModel;
using System.Xml;

namespace WelroNix {

	[ Description( "Virtual Column" ) ]
	public class nxVirtualColumn : nxTextColumn {

		#region Constructors

		public nxVirtualColumn() {}

		/// <summary>
		/// Without an explicit this() call, the base nxTextColumn constructor still runs, so the
		/// empty-value defaults are set.
		/// </summary>
		public nxVirtualColumn( string header ) {
			Header.Text = header;
		}

		#endregion
		#region Events

		public delegate object nxCellDataEvent( object sender, InxCell cell );

		[ Category( "WelroNix" ) ]
		public event nxCellDataEvent OnCellData;

		#endregion
		#region Properties

		public override nxColumnStyle ColumnStyle { get { return nxColumnStyle.Virtual; } }

		[ Browsable( false ) ]
		public override bool Virtual { get { return true; } }

		#endregion

		public object DoCellData( InxCell cell ) {
			// The handler is copied to a local before the null test; with no handler, every cell's
			// value is null.
			nxCellDataEvent ev = OnCellData;
			return ev == null ? null : ev( this, cell );
		}

		public override InxColumnView CreateView() {
			return new nxVirtualColumnView();
		}

		public override object GetColumnValue( InxCell cell ) {
			return DoCellData( cell );
		}

		public override string GetDisplayText( object value ) {
			// String values skip TextBefore and TextAfter.
			if ( value is string )
				return value as string;
			return base.GetDisplayText( value );
		}

		public override void ReadXmlAsAttribute( XmlReader reader ) {
			base.ReadXmlAsAttribute( reader );
		}

		public override void ReadXmlAsElement( XmlReader reader ) {
			base.ReadXmlAsElement( reader );
		}

		public override void WriteXmlAsAttribute( XmlWriter writer ) {
			base.WriteXmlAsAttribute( writer );
		}

		public override void WriteXmlAsElement( XmlWriter writer ) {
			base.WriteXmlAsElement( writer );
		}
	}

}
