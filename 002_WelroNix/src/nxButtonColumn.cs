using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
namespace WelroNix { 
    /// <summary>
    /// Provide a button as the column editor
    /// </summary>
    [Description("Button Column")]
    public class nxButtonColumn : nxTextColumn {
        /// <summary>
        /// No extra state is set up here; the defaults come from nxTextColumn.
        /// </summary>
        public nxButtonColumn() {
        }
        /// <summary>
        /// Overriden. Creates an inplaceEdit for the current column
        /// </summary>
        /// <returns></returns>
        public override InxInplaceEdit CreateInplaceEdit() {
            // Editing goes through a button instead of a text box. Everything else, including
            // persistence, is inherited from the text column.
            return new nxInplaceButton();
        }
        /// <summary>
        /// Overriden. Reads the view from an xml file
        /// </summary>
        /// <param name="reader"></param>
        public override void ReadXmlAsAttribute(XmlReader reader) {
            // This column adds no settings of its own, so each XML override only forwards to the
            // base.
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
