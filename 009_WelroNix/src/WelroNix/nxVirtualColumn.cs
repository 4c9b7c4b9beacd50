/*
 * Read-only column whose cell values are not stored but fetched on request by raising OnCellData
 * for a cell. nxVirtualColumnView draws those values. The column reports Virtual as true and Read
 * as its style, and after the base read its element reader skips ahead to the closing
 * nxVirtualColumn tag.
 */
namespace WelroNix
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Xml;

    [Description("Virtual Column")]
    public class nxVirtualColumn : nxTextColumn
    {
        public delegate object nxCellDataEvent( object sender, InxCell cell );

        public nxVirtualColumn()
        {
        }

        public nxVirtualColumn( string header )
        {
            Header.Text = header;
        }

        public override nxColumnStyle ColumnStyle
        {
            get { return nxColumnStyle.Read; }
        }

        [Browsable( false )]
        public override bool Virtual
        {
            get { return true; }
        }

        [Category( "WelroNix" )]
        public event nxCellDataEvent OnCellData;

        /// <summary>
        /// Returns the handler's result, or null when no handler is attached; with several handlers
        /// attached, the last one's return value is the one used.
        /// </summary>
        public object DoCellData( InxCell cell )
        {
            if( OnCellData != null )
                return OnCellData( this, cell );
            return null;
        }

        public override InxColumnView CreateView()
        {
            return new nxVirtualColumnView();
        }

        /// <summary>
        /// The event is raised on every call, so a value is recomputed each time it is asked for.
        /// </summary>
        public override object GetColumnValue( InxCell cell )
        {
            return DoCellData( cell );
        }

        /// <summary>
        /// Same rule as the text column: an empty string gives empty text, and anything else is
        /// wrapped in TextBefore and TextAfter.
        /// </summary>
        public override string GetDisplayText( object value )
        {
            if( ( value is string ) && ( ( string ) value ).Length == 0 )
                return string.Empty;
            return TextBefore + value + TextAfter;
        }

        public override void ReadXmlAsAttribute( XmlReader reader )
        {
            base.ReadXmlAsAttribute( reader );
        }

        public override void ReadXmlAsElement( XmlReader reader )
        {
            base.ReadXmlAsElement( reader );
            while( reader.Read() )
            {
                if( reader.NodeType == XmlNodeType.EndElement )
                    if( reader.Name == "nxVirtualColumn" )
                        break;
            }
        }

        public override void WriteXmlAsAttribute( XmlWriter writer )
        {
            base.WriteXmlAsAttribute( writer );
        }

        public override void WriteXmlAsElement( XmlWriter writer )
        {
            base.WriteXmlAsElement( writer );
        }
    }
}
