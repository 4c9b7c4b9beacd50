/*
 * Column whose cell values come from an OnCellData handler rather than from stored data. It always
 * reports the ViewOnly style and paints through nxVirtualColumnView. Only its width, visibility
 * and header text are saved to XML.
 */
using System.ComponentModel;
using System.Xml;

namespace WelroNix
{
    [Description("Virtual Column")]
    public class nxVirtualColumn : nxTextColumn
    {
        public nxVirtualColumn()
            : base()
        {
        }

        public nxVirtualColumn(string header)
            : this()
        {
            Header.Text = header;
        }

        /// <summary>
        /// Fixed to ViewOnly whatever the base class would report.
        /// </summary>
        public override nxColumnStyle ColumnStyle
        {
            get { return nxColumnStyle.ViewOnly; }
        }

        /// <summary>Returns false always</summary>
        [Browsable(false)]
        public override bool Virtual
        {
            get
            {
                return false;
            }
        }

        #region Events Declarations
        /// <summary>
        /// The handler receives the column and the cell and returns the value for that cell.
        /// </summary>
        public delegate object nxCellDataEvent(
          object sender,
          InxCell cell
          );

        [Category("WelroNix")]
        public event nxCellDataEvent OnCellData;
        #endregion

        /// <summary>
        /// Returns null when no handler is attached.
        /// </summary>
        public object DoCellData(InxCell cell)
        {
            if (OnCellData == null)
                return null;
            return OnCellData(this, cell);
        }

        public override InxColumnView CreateView()
        {
            return new nxVirtualColumnView();
        }

        /// <summary>
        /// Works the same as DoCellData: it returns the handler's value for the cell, or null when
        /// no handler is attached.
        /// </summary>
        public override object GetColumnValue(InxCell cell)
        {
            if (OnCellData == null)
                return null;
            return OnCellData(this, cell);
        }

        /// <summary>
        /// No TextBefore or TextAfter is added, and a null value gives null rather than an empty
        /// string.
        /// </summary>
        public override string GetDisplayText(object value)
        {
            if (value == null)
                return null;
            return value.ToString();
        }

        /// <summary>
        /// Filter, default value and surrounding text are not read here, only width, visibility and
        /// header.
        /// </summary>
        public override void ReadXmlAsAttribute(XmlReader reader)
        {
            Width = XMLFile.GetInteger("Width", Width);
            Visible = XMLFile.GetBoolean("Visible", Visible);
            Header.Text = XMLFile.GetString("Header");
        }

        public override void ReadXmlAsElement(XmlReader reader)
        {
            Width = XMLFile.GetValueI("Width", Width);
            Visible = XMLFile.GetValueB("Visible", Visible);
            Header.Text = XMLFile.GetString("Header");
        }

        public override void WriteXmlAsAttribute(XmlWriter writer)
        {
            XMLFile.AddAttrI(writer, "Width", Width);
            XMLFile.AddAttrB(writer, "Visible", Visible);
            XMLFile.AddAttrS(writer, "Header", Header.Text);
        }

        public override void WriteXmlAsElement(XmlWriter writer)
        {
            XMLFile.AddAttrS(writer, "Header", Header.Text);
            XMLFile.AddElemI(writer, "Width", Width);
            XMLFile.AddElemB(writer, "Visible", Visible);
        }
    }
}
