/*
 * Text column that adds a filter with options, a prefix and suffix for display text, and a
 * MultiLine flag, and creates a plain column view and an in-place text editor. IsMatchFilter turns
 * Filter into a regular expression according to FilterOptions. The XML methods store Filter and
 * FilterOptions, in attribute or element form, after the base class's data.
 */
namespace WelroNix
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Text.RegularExpressions;
    using WelroNix.NorsaLia;

    [Description("Text Column")]
    public class nxTextColumn : nxUserColumn
    {
        private bool FMultiLine;
        private string FFilter = "";
        private nxStringFilterOptions FFilterOptions = nxStringFilterOptions.None;
        private string FTextAfter = "";
        private string FTextBefore = "";

        public nxTextColumn()
        {
            EmptyValue = string.Empty;
            FDefaultValue = string.Empty;
        }

        public nxTextColumn( string headerText ) : this()
        {
            Header.Text = headerText;
        }

        [DefaultValue( "" )]
        [Category( "Filtering" )]
        public string Filter
        {
            get { return FFilter; }
            set { FFilter = value; }
        }

        /// <summary>
        /// These are combinable flags; in IsMatchFilter, MatchWholeWord takes precedence over
        /// UseWildcards.
        /// </summary>
        [TypeConverter( typeof( nxFlagsEnumTypeConverter ) )]
        [DefaultValue( nxStringFilterOptions.None )]
        [Category( "Filtering" )]
        public nxStringFilterOptions FilterOptions
        {
            get { return FFilterOptions; }
            set { FFilterOptions = value; }
        }

        [DefaultValue( false )]
        [Category( "Specific" )]
        [Description( "Enable multi-line text in cells" )]
        public bool MultiLine
        {
            get { return FMultiLine; }
            set { FMultiLine = value; }
        }

        [DefaultValue( "" )]
        public string TextAfter
        {
            get { return FTextAfter; }
            set { FTextAfter = value; }
        }

        [DefaultValue( "" )]
        public string TextBefore
        {
            get { return FTextBefore; }
            set { FTextBefore = value; }
        }

        /// <summary>
        /// The editor is initialised with this column's grid view and column before it is handed
        /// back.
        /// </summary>
        public override InxInplaceEdit CreateInplaceEdit()
        {
            InxInplaceEdit result = new nxInplaceText();
            result.OnInit( this.GridView, Column );
            return result;
        }

        public override InxColumnView CreateView()
        {
            return new nxColumnView();
        }

        /// <summary>
        /// An empty string gives empty text, with no prefix or suffix. Any other value, null
        /// included, is concatenated, so null shows just TextBefore followed by TextAfter.
        /// </summary>
        public override string GetDisplayText( object value )
        {
            if( ( value is string ) && ( ( string ) value ).Length == 0 )
                return string.Empty;
            return TextBefore + value + TextAfter;
        }

        /// <summary>
        /// An empty Filter matches every value. Filter text is escaped, so regex characters match
        /// literally, and the search finds it anywhere in the value because the pattern is not
        /// anchored.
        /// </summary>
        public override bool IsMatchFilter( object value )
        {
            if( Filter.Length > 0 )
            {
                string source = Convert.ToString( value );
                RegexOptions options = RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant;
                if( ( FilterOptions & nxStringFilterOptions.IgnoreCase ) == nxStringFilterOptions.IgnoreCase )
                    options = options | RegexOptions.IgnoreCase;
                // Whole-word matching wraps the escaped filter in \b boundaries; when it is set,
                // UseWildcards is not consulted.
                if( ( FilterOptions & nxStringFilterOptions.MatchWholeWord ) == nxStringFilterOptions.MatchWholeWord )
                    return Regex.IsMatch( source, @"\b" + Regex.Escape( Filter ) + @"\b", options );
                else if( ( FilterOptions & nxStringFilterOptions.UseWildcards ) == nxStringFilterOptions.UseWildcards )
                {
                    // Each '*' becomes ".*" between escaped pieces; for example "ab*c" becomes
                    // "ab.*c", found anywhere in the source.
                    string[] wildCardList = Filter.Split( '*' );
                    string filter = "";
                    for( int index = 0; index < wildCardList.Length; index++ )
                    {
                        if( index > 0 )
                            filter += ".*";
                        filter += Regex.Escape( wildCardList[index] );
                    }
                    return Regex.IsMatch( source, filter, options );
                }
                else
                    return Regex.IsMatch( source, Regex.Escape( Filter ), options );
            }
            return true;
        }

        public override void ReadXmlAsAttribute( System.Xml.XmlReader reader )
        {
            base.ReadXmlAsAttribute( reader );
            // Reads the Filter and FilterOptions attributes by name; an options value that does
            // not parse falls back to None.
            reader.MoveToAttribute( "Filter" );
            FFilter = reader.Value;
            reader.MoveToAttribute( "FilterOptions" );
            try
            {
                FFilterOptions = ( nxStringFilterOptions ) Enum.Parse( typeof( nxStringFilterOptions ), reader.Value );
            }
            catch
            {
                FFilterOptions = nxStringFilterOptions.None;
            }
        }

        public override void ReadXmlAsElement( System.Xml.XmlReader reader )
        {
            base.ReadXmlAsElement( reader );
            // Consumes nodes up to the closing nxTextColumn tag; for each recognised element, the
            // extra Read steps onto its text node.
            while( reader.Read() )
            {
                if( reader.NodeType == System.Xml.XmlNodeType.Element )
                {
                    if( reader.Name == "Filter" )
                    {
                        reader.Read();
                        FFilter = reader.Value;
                    }
                    else if( reader.Name == "FilterOptions" )
                    {
                        reader.Read();
                        try
                        {
                            FFilterOptions = ( nxStringFilterOptions ) Enum.Parse( typeof( nxStringFilterOptions ), reader.Value );
                        }
                        catch
                        {
                            FFilterOptions = nxStringFilterOptions.None;
                        }
                    }
                }
                if( reader.NodeType == System.Xml.XmlNodeType.EndElement )
                    if( reader.Name == "nxTextColumn" )
                        break;
            }
        }

        public override void WriteXmlAsAttribute( System.Xml.XmlWriter writer )
        {
            base.WriteXmlAsAttribute( writer );
            writer.WriteAttributeString( "Filter", FFilter );
            // Options are saved with the enum's ToString, which Enum.Parse reads back on load.
            writer.WriteAttributeString( "FilterOptions", FFilterOptions.ToString() );
        }

        public override void WriteXmlAsElement( System.Xml.XmlWriter writer )
        {
            base.WriteXmlAsElement( writer );
            writer.WriteElementString( "Filter", FFilter );
            writer.WriteElementString( "FilterOptions", FFilterOptions.ToString() );
        }
    }
}
