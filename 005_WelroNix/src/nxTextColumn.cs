using System.ComponentModel;
using System.Xml;
using WelroNix.NorsaLia;

namespace WelroNix
{
    /// <summary>
    /// Implements base class for text columns. 
    /// </summary>
    [Description("Text Column")]
    public class nxTextColumn : nxUserColumn
    {
        /// <summary>
        /// Starts false to match DefaultValue(false) on MultiLine, so the designer treats an
        /// untouched column as default and does not serialize it.
        /// </summary>
        private bool FMultiLine;

        /// <summary>
        /// These field initializers mirror the DefaultValue attributes on the matching properties.
        /// Change both together, or designer serialization and Reset will disagree with the real
        /// starting state.
        /// </summary>
        private string FFilter = "";

        private nxStringFilterOptions FFilterOptions = nxStringFilterOptions.None;

        private string FTextAfter = "";

        private string FTextBefore = "";

        public nxTextColumn()
        {
            // Cells with no value use an empty string rather than null.
            EmptyValue = string.Empty;

            // This prevents edit inplace for break.
            FDefaultValue = string.Empty;
        }

        /// <summary>
        /// Chaining to this() runs the parameterless setup before the header text is applied.
        /// </summary>
        public nxTextColumn(string headerText) : this()
        {
            Header.Text = headerText;
        }

        /// <summary>
        /// Specifies the text for filtering in this column.
        /// </summary>
        [Category("Filtering"), DefaultValue("")]
        public string Filter 
        {
            get => default(string);
            set
            {
            }
        }

        /// <summary>
        /// Specifies the filtering options used when FIlter is active.
        /// </summary>
        [Category("Filtering"), DefaultValue(nxStringFilterOptions.None), TypeConverter(typeof(nxFlagsEnumTypeConverter))]
        public nxStringFilterOptions FilterOptions 
        {
            get => default(nxStringFilterOptions);
            set
            {
            }
        }

        /// <summary>
        /// Enable/disable multi-line text in cells
        /// </summary>
        /// <remark>
        /// Multi-line text is break by Carrier Return and Line Feed chars.
        /// </remark>
        [Category("Specific"), Description("Enable multi-line text in cells"), DefaultValue(false)]
        public bool MultiLine 
        {
            get => default(bool);
            set
            {
            }
        }

        /// <summary>
        /// Specifies the text that appears after the cell text.
        /// </summary>
        [DefaultValue("")]
        public string TextAfter 
        {
            get => default(string);
            set
            {
            }
        }

        /// <summary>
        /// Specifies the text that appears before the cell text.
        /// </summary>
        [DefaultValue("")]
        public string TextBefore 
        {
            get => default(string);
            set
            {
            }
        }

        public override InxInplaceEdit CreateInplaceEdit () { return default(InxInplaceEdit); }

        public override InxColumnView CreateView () { return default(InxColumnView); }

        public override string GetDisplayText (object value) { return default(string); }

        public override bool IsMatchFilter (object value) { return default(bool); }

        public override void ReadXmlAsAttribute (XmlReader reader)
        {
        }

        public override void ReadXmlAsElement (XmlReader reader)
        {
        }

        public override void WriteXmlAsAttribute (XmlWriter writer)
        {
        }

        public override void WriteXmlAsElement (XmlWriter writer)
        {
        }
    }
}
