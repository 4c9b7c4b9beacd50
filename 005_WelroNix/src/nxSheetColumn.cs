/*
 * A text column with a formula parser field that starts with empty strings as both its empty and
 * default value. Its property, display-text and XML overrides replace the nxTextColumn versions
 * without calling base.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace WelroNix
{
    /// <summary>
    /// Implements the NextSheet column.
    /// </summary>
    [Description("NextSheet Column")]
    public class nxSheetColumn : nxTextColumn, InxSheetColumm
    {
        private nxFormulaParser FParser = null;

        public nxSheetColumn()
        {
            // Repeats the values the nxTextColumn constructor has already set, so both stay empty
            // strings.
            EmptyValue = string.Empty;

            // This prevents edit inplace for break.
            FDefaultValue = string.Empty;
        }

        /// <summary>
        /// Chaining to this() sets the empty values before the header text is assigned.
        /// </summary>
        public nxSheetColumn(string headerText): this()
        {
            Header.Text = headerText;
        }

        /// <summary>
        /// Inhernited from InxSheetColumn
        /// </summary>
        public nxFormulaParser Parser 
        {
            // Returns null; FParser is not assigned anywhere in this class.
            get => default(nxFormulaParser);
        }

        /// <summary>
        /// Specifies the type of data.
        /// </summary>
        [Category("Histogram"), Description("Type of Data allowed for this Column.")]
        public override System.Type ValueType 
        {
            get => default(System.Type);
        }

        public override string GetDisplayText (object value) { return default(string); }

        /// <summary>
        /// None of the four XML overrides call base, so the inherited read and write logic is
        /// skipped.
        /// </summary>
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
