/*
 * A text column whose values starting with "=" are formulas. GetDisplayText evaluates them with
 * the column's parser and shows the result, while other values appear as plain text. ValueType is
 * fixed to string, and the XML methods hand straight to nxTextColumn.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace WelroNix
{
    ///<summary>a Column to reprensent a Sheet section in the DataGrid</summary>
    [Description("NextSheet Column")]
    public class nxSheetColumn : nxTextColumn, InxSheetColumm
    {
        /// <summary>Constructor</summary>
        public nxSheetColumn()
        {
            // init defaults
            this.EmptyValue = string.Empty;
            this.FDefaultValue = string.Empty;
        }

        /// <summary>Constructor with header assignment</summary>
        public nxSheetColumn(string headerText)
            : this()
        {
            this.Header.Text = headerText;
        }

        #region Private
        private nxFormulaParser FParser = new nxFormulaParser();
        #endregion

        #region Public properties
        /// <summary>Return parser instance</summary>
        public nxFormulaParser Parser
        {
            // Points the parser at the column's current grid on every access, so evaluation
            // follows the grid the column belongs to at that moment.
            get { FParser.Grid = Grid; return FParser; }
        }

        [Category("Histogram"), Description("Type of Data allowed for this Column.")]
        public override Type ValueType
        {
            get { return typeof(string); }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Null and DBNull show as an empty string, and text such as "abc" is returned unchanged.
        /// Unlike the base class, TextBefore and TextAfter are not added here.
        /// </summary>
        public override string GetDisplayText(object value)
        {
            // convert to supported class
            string s;
            if ((value == null) || (value == DBNull.Value))
                s = string.Empty;
            else
                s = value.ToString();

            // no formula?
            if (!s.StartsWith("="))
                return s;

            // return formula result
            object o = Parser.EvaluateRPN(s);
            // A formula that evaluates to null is shown as an empty cell.
            if (o != null)
                s = o.ToString();
            else
                s = string.Empty;
            return s;
        }

        public override void ReadXmlAsAttribute(XmlReader reader)
        {
            base.ReadXmlAsAttribute(reader);
        }

        public override void ReadXmlAsElement(XmlReader reader)
        {
            base.ReadXmlAsElement(reader);
        }

        public override void WriteXmlAsAttribute(XmlWriter writer)
        {
            base.WriteXmlAsAttribute(writer);
        }

        public override void WriteXmlAsElement(XmlWriter writer)
        {
            base.WriteXmlAsElement(writer);
        }
        #endregion
    }
}
