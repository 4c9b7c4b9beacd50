using System.ComponentModel;
using System.Xml;
using WelroNix.NorsaLia;

namespace WelroNix
{
    /// <summary>
    /// Implements custom (virtual) column.
    /// </summary>
    /// <remark>
    /// A virtual column provides an empty column. The content of the cells is created from a Cell Data event.
    /// </remark>
    [Description("Virtual Column")]
    public class nxVirtualColumn : nxTextColumn
    {
        /// <summary>
        /// Defines the event delegate for the CellData event.
        /// </summary>
        public delegate object nxCellDataEvent(object sender, InxCell cell);

        /// <summary>
        /// nxCellDataEvent returns a value, so invoking it with several handlers attached yields
        /// only the last handler's result. Results from the earlier handlers are discarded.
        /// </summary>
        private nxCellDataEvent FCellData;

        /// <summary>
        /// Constructor.
        /// </summary>
        public nxVirtualColumn() : base()
        {
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="header">Header text for this column.</param>
        public nxVirtualColumn(string header) 
        {
            // There is no explicit chain here, yet the parameterless nxTextColumn() constructor
            // still runs first. The empty value is therefore set before the header text.
            Header.Text = header;
        }

        /// <summary>
        /// Used to identify the type of the virtual column.
        /// </summary>
        public override nxColumnStyle ColumnStyle { get => default(nxColumnStyle); }

        /// <summary>
        /// Internal to identify the column type.
        /// </summary>
        [Browsable(false)]
        public override bool Virtual { get => default(bool); }

        /// <summary>
        /// The CellData event handles the content of the cells.
        /// </summary>
        [Category("WelroNix")]
        public event nxCellDataEvent OnCellData { add { } remove { } }


        /// <summary>
        /// Method used by the drawing mechanism to acquire the virtual column content.
        /// </summary>
        /// <param name="cell">The cell to be handled in the CellData event.</param>
        /// <returns></returns>
        public object DoCellData(InxCell cell) { return default(object); }

        public override InxColumnView CreateView () { return default(InxColumnView); }

        public override object GetColumnValue (InxCell cell) { return default(object); }

        public override string GetDisplayText (object value) { return default(string); }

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
