using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.VisualStyles;
using System.ComponentModel.Design;
using System.Xml.XPath;
using WelroNix;
using WelroNix.NextCollection;
using System.CodeDom;


namespace WelroNix
{
    // -----------------------------------------------------------------------------------------------------------------------
    //
    /// <summary>
    /// Internal representation of a calculated cell value
    /// </summary>
    public class nxSheetCell
    {
        /// <summary>
        /// create instance for the cell.
        /// </summary>
        public nxSheetCell()
            : base()
        {
            // Result starts as a boxed 0.0, not null, so an unevaluated cell reads as zero.
            Result = 0d;
            Evaluated = false;
            Value = null;
        }
        /// <summary>
        /// create instance for the cell with initial value.
        /// </summary>
        /// <param name="value">Initial cell value</param>
        public nxSheetCell(object value)
            : this()
        {
            // this() runs first, so Result and Evaluated are reset before Value is stored.
            Value = value;
        }
        private object fResult;
        /// <summary>
        /// whether the cell has been evaluated
        /// </summary>
        public bool Evaluated { get; set; }
        /// <summary>
        /// result of the cell calculation
        /// </summary>
        public object Result
        {
            get { return fResult; }
            set { fResult = value; }
        }
        /// <summary>
        /// cell value
        /// </summary>
        public object Value { get; set; }
    }
}
