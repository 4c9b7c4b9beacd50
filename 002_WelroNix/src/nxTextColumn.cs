/*
 * Column of plain text cells. It starts with empty empty and default values, creates a
 * nxTextInplaceEdit editor and a nxTextColumnView, and wraps displayed values in TextBefore and
 * TextAfter. Filtering passes the value's text, the Filter pattern and FilterOptions to
 * nxUtils.StringMatch. Settings are saved and loaded through XMLFile helpers in either attribute
 * or element form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace WelroNix
{
    using WelroNix.NorsaLia;

    [Description("Text Column")]
    public class nxTextColumn : nxUserColumn
    {
        /// <summary>
        /// Both the empty value and the default value start as empty strings rather than null.
        /// </summary>
        public nxTextColumn()
        {
            // init defaults
            this.EmptyValue = string.Empty;
            this.FDefaultValue = string.Empty;
        }

        public nxTextColumn(string headerText)
            : this()
        {
            this.Header.Text = headerText;
        }

        #region Private
        /// <summary>
        /// An empty pattern by default; its meaning is decided by nxUtils.StringMatch together with
        /// FilterOptions.
        /// </summary>
        private string FFilter = "";
        private nxStringFilterOptions FFilterOptions = nxStringFilterOptions.None;
        private bool FMultiLine;
        private string FTextAfter = "";
        private string FTextBefore = "";
        #endregion

        #region Public properties

        [DefaultValue("")]
        [Category("Filtering")]
        public string Filter
        {
            get { return FFilter; }
            set { FFilter = value; }
        }

        [Category("Filtering")]
        [DefaultValue((int)0)]
        [TypeConverter(typeof(nxFlagsEnumTypeConverter))]

        public nxStringFilterOptions FilterOptions
        {
            get { return FFilterOptions; }
            set { FFilterOptions = value; }
        }

        [Category("Specific")]
        [DefaultValue(false)]
        [Description("Enable multi-line text in cells")]
        public bool MultiLine
        {
            get { return FMultiLine; }
            set
            {
                FMultiLine = value;
            }
        }

        [DefaultValue("")]
        public string TextAfter
        {
            get { return FTextAfter; }
            set { FTextAfter = value; }
        }

        [DefaultValue("")]
        public string TextBefore
        {
            get { return FTextBefore; }
            set { FTextBefore = value; }
        }

        #endregion

        #region Public methods

        public override InxInplaceEdit CreateInplaceEdit()
        {
            return new nxTextInplaceEdit();
        }

        public override InxColumnView CreateView()
        {
            return new nxTextColumnView();
        }

        /// <summary>
        /// With TextBefore "$" and TextAfter " kg", the value 5 shows as "$5 kg", and null or
        /// DBNull shows as "$ kg".
        /// </summary>
        public override string GetDisplayText(object value)
        {
            if ((value == null) || (value == DBNull.Value))
                return FTextBefore + FTextAfter;
            else
                return FTextBefore + value.ToString() + FTextAfter;
        }

        /// <summary>
        /// A null value is matched as an empty string.
        /// </summary>
        public override bool IsMatchFilter(object value)
        {
            string text = (value == null) ? string.Empty : value.ToString();
            return nxUtils.StringMatch(text, FFilter, FilterOptions);
        }

        /// <summary>
        /// Filter, DefaultValue, Width and Visible pass their current values as fallbacks, while
        /// Header, TextBefore and TextAfter are read without one.
        /// </summary>
        public override void ReadXmlAsAttribute(XmlReader reader)
        {
            FFilter = XMLFile.GetString("Filter", FFilter);
            FDefaultValue = XMLFile.GetString("DefaultValue", FDefaultValue);
            Width = XMLFile.GetInteger("Width", Width);
            Visible = XMLFile.GetBoolean("Visible", Visible);
            Header.Text = XMLFile.GetString("Header");
            TextBefore = XMLFile.GetString("TextBefore");
            TextAfter = XMLFile.GetString("TextAfter");
        }

        public override void ReadXmlAsElement(XmlReader reader)
        {
            FFilter = XMLFile.GetValueS("Filter", FFilter);
            FDefaultValue = XMLFile.GetValueS("DefaultValue", FDefaultValue);
            Width = XMLFile.GetValueI("Width", Width);
            Visible = XMLFile.GetValueB("Visible", Visible);
            Header.Text = XMLFile.GetString("Header");
            TextBefore = XMLFile.GetValueS("TextBefore");
            TextAfter = XMLFile.GetValueS("TextAfter");
        }

        /// <summary>
        /// Writes the same seven names that ReadXmlAsAttribute reads, so the attribute form
        /// round-trips.
        /// </summary>
        public override void WriteXmlAsAttribute(XmlWriter writer)
        {
            XMLFile.AddAttrS(writer, "Filter", FFilter);
            XMLFile.AddAttrS(writer, "DefaultValue", FDefaultValue);
            XMLFile.AddAttrI(writer, "Width", Width);
            XMLFile.AddAttrB(writer, "Visible", Visible);
            XMLFile.AddAttrS(writer, "Header", Header.Text);
            XMLFile.AddAttrS(writer, "TextBefore", TextBefore);
            XMLFile.AddAttrS(writer, "TextAfter", TextAfter);
        }

        /// <summary>
        /// Element form of the same seven settings that ReadXmlAsElement reads.
        /// </summary>
        public override void WriteXmlAsElement(XmlWriter writer)
        {
            XMLFile.AddElemS(writer, "Filter", FFilter);
            XMLFile.AddElemS(writer, "DefaultValue", FDefaultValue);
            XMLFile.AddElemI(writer, "Width", Width);
            XMLFile.AddElemB(writer, "Visible", Visible);
            XMLFile.AddAttrS(writer, "Header", Header.Text);
            XMLFile.AddElemS(writer, "TextBefore", TextBefore);
            XMLFile.AddElemS(writer, "TextAfter", TextAfter);
        }
        #endregion
    }
}
