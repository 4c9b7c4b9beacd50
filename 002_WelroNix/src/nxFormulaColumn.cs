using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml;
namespace WelroNix {
    /// <summary>
    /// nxFormulaColumn, implements a column which is a parsed text
    /// </summary>
    [Description("Formula Column")]
    public class nxFormulaColumn : nxTextColumn {
        private bool FMultiLineEval;

        /// <summary>
        /// Empty strings are used for the empty and default values, so a cell with no stored data
        /// still gets a string.
        /// </summary>
        public nxFormulaColumn() {
            this.EmptyValue = string.Empty;
            this.FDefaultValue = string.Empty;
        }
        public nxFormulaColumn(string headerText)
            : this() {
            this.Header.Text = headerText;
        }
        /// <summary>
        /// Description for MultiLine property
        /// </summary>
        [Category("Formula"), Description("MultiLine Evaluation")]
        public bool MultiLineEval {
            get { return FMultiLineEval; }
            set { FMultiLineEval = value; }
        }
        /// <summary>
        /// Returns the parser object
        /// </summary>
        public nxFormulaParser Parser {
            get { this.FParser.Grid = Grid; return this.FParser; }
        }
        /// <summary>
        /// Whether an int result is taken as an image index
        /// </summary>
        [Category("Formula"), DefaultValue(false)]
        public bool ShowImages { get; set; }
        /// <summary>
        /// Image index of the column; below -1 an int result shows as its number
        /// </summary>
        [Category("Formula"), DefaultValue(-1)]
        public int ImageIndex { get; set; } = -1;
        /// <summary>
        /// Overriden. Returns the display text
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override string GetDisplayText(object value) {
            // The passed value is always replaced by the parser's result, so the displayed text
            // depends only on the formula and not on the cell's stored value.
            value = Parser.Evaluate();
            bool showImages = ShowImages;
            // Image handling applies only when ShowImages is on and the result is an int. Any
            // other result is formatted as plain text by the base class.
            if (!showImages || !(value is int)) {
                return base.GetDisplayText(value);
            }
            int index = (int)value;
            if (ImageIndex < -1) {
                return index.ToString();
            }
            return base.GetDisplayText(value);
        }
        /// <summary>
        /// Description for EvaluationError event
        /// </summary>
        [Category("WelroNix")]
        public event nxEvaluationError EvaluationError;

        public delegate void nxEvaluationError(object sender, string formula, int error, string errormsg);
        /// <summary>
        /// Raising the event with no subscribers does nothing. The handler receives the formula
        /// text, the error code and the message.
        /// </summary>
        public void DoEvaluationError(string formula, int error, string errormsg) {
            if (EvaluationError != null)
                EvaluationError(this, formula, error, errormsg);
        }

        /// <summary>
        /// Parser returns this field directly.
        /// </summary>
        private nxFormulaParser FParser = new nxFormulaParser();
        /// <summary>
        /// Overriden. Reads the view from an xml file
        /// </summary>
        /// <param name="reader"></param>
        public override void ReadXmlAsAttribute(XmlReader reader) {
            // The formula settings, including MultiLineEval, are not written by these overrides.
            // Only the base text-column settings are saved and loaded.
            base.ReadXmlAsAttribute(reader);
        }
        /// <summary>
        /// Overriden. Reads the view from a source
        /// </summary>
        /// <param name="reader"></param>
        public override void ReadXmlAsElement(XmlReader reader) {
            base.ReadXmlAsElement(reader);
        }
        /// <summary>
        /// Overriden. Writes the view to an xml source
        /// </summary>
        /// <param name="writer"></param>
        public override void WriteXmlAsAttribute(XmlWriter writer) {
            base.WriteXmlAsAttribute(writer);

        }
        /// <summary>
        /// Overriden. Writes the view to an xml source
        /// </summary>
        /// <param name="writer"></param>
        public override void WriteXmlAsElement(XmlWriter writer) {
            base.WriteXmlAsElement(writer);

        }
    }

}
