using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;
using System.ComponentModel.Design.Serialization;
using System.Xml;
using WelroNix.NorsaLia;
namespace WelroNix {
    /// <summary>
    /// nxBindableColumn, implements a column which is bound to an IBindableComponent Value
    /// </summary>
    [HelpKeyword(typeof(nxBindableColumn)), Description("Bindable Column"), DefaultBindingProperty("BindableValue")]
    public class nxBindableColumn : nxTextColumn, IBindableComponent {
        /// <summary>
        /// These property names are passed as strings, so renaming any of the message properties
        /// means updating these calls as well.
        /// </summary>
        public nxBindableColumn() {
            nxDefaultValues.UpdateDefaultValue(this, "BofMsg");
            nxDefaultValues.UpdateDefaultValue(this, "EofMsg");
            nxDefaultValues.UpdateDefaultValue(this, "NullMsg");
            nxDefaultValues.UpdateDefaultValue(this, "UnboundMsg");
        }
        public nxBindableColumn(string headerText)
            : this() {
            this.Header.Text = headerText;
        }
        /// <summary>
        /// A user defined value which is bound to the external source
        /// </summary>
        [Bindable(true)]
        public object BindableValue {
            // This passes a null cell because the value belongs to the column, not to a row.
            get { return GetColumnValue(null); }
            set {
                // Only the first binding is used, and only while it is active. With no bindings,
                // or with an inactive first binding, the assigned value is dropped without a trace
                // and unboundValue stays as it was.
                if (dataBindings != null && dataBindings.Count > 0) {
                    Binding bd = dataBindings[0];
                    if (bd.IsBinding) {
                        object bindableComponent = bd.BindingManagerBase.Current;
                        string property = bd.BindingMemberInfo.BindingField;
                        // The bound property is the binding field among the binding manager's item
                        // properties, set on its current item, so a list source or a nested path
                        // is written the same way as a plain object.
                        PropertyDescriptor pi = bd.BindingManagerBase.GetItemProperties().Find(property, true);
                        pi.SetValue(bindableComponent, value);
                    }
                }
            }
        }
        BindingContext bindingContext;
        BindingManagerBase bindingManagerBase;
        object unboundValue;
        /// <summary>
        /// Provides a string to use when the current column is on the First Row
        /// </summary>
        [DefaultValue("{bof}")]
        public string BofMsg {
            get { return bofMsg; }
            set { bofMsg = value; Refresh(); }
        }
        string bofMsg;
        /// <summary>
        /// Provides the BindingContext used to access the Bound Component
        /// </summary>
        [Category("Data"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public BindingContext BindingContext {
            get { return bindingContext; }
            set { bindingContext = value; }
        }
        /// <summary>
        /// Provides the DataBindings associated with the Bound Component
        /// </summary>
        [Category("Data"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ControlBindingsCollection DataBindings {
            get { if (dataBindings == null) dataBindings = new ControlBindingsCollection(this); return dataBindings; }
            set { dataBindings = value; }
        }
        ControlBindingsCollection dataBindings;
        /// <summary>
        /// Provides a string to use when the current column is on the Last Row
        /// </summary>
        [DefaultValue("{eof}")]
        public string EofMsg {
            get { return eofMsg; }
            set { eofMsg = value; Refresh(); }
        }
        string eofMsg;
        /// <summary>
        /// Provides a string to use when the current value is null
        /// </summary>
        [DefaultValue("{Null}")]
        public string NullMsg {
            get { return nullMsg; }
            set { nullMsg = value; Refresh(); }
        }
        string nullMsg;
        /// <summary>
        /// Provides a string to use when the current column is Unbound
        /// </summary>
        [DefaultValue("{unbound}")]
        public string UnboundMsg {
            get { return unboundMsg; }
            set { unboundMsg = value; Refresh(); }
        }
        string unboundMsg;
        string displayText;
        /// <summary>
        /// Override to disable Virtual support, binding to Virtual data sources does not make sense
        /// </summary>
        [Browsable(false)]
        public override bool Virtual {
            // The getter always reports false, because a bound column holds a single external
            // value and not per-row virtual data.
            get { return false; }
        }
        /// <summary>
        /// Overriden. Creates the view used by the column
        /// </summary>
        /// <returns></returns>
        public override InxColumnView CreateView() {
            // The view paints the bound value rather than per-cell text.
            return new nxBindableColumnView();
        }
        /// <summary>
        /// Overriden. Obtains the current column value
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        public override object GetColumnValue(InxCell cell) {
            // This reads through the same first binding that the BindableValue setter writes to,
            // so reads and writes stay paired. When there is no active binding, the stored
            // unboundValue is returned. The cell argument is not used, so every row gets the same
            // column-wide value.
            if (dataBindings != null && dataBindings.Count > 0) {
                Binding bd = dataBindings[0];
                if (bd.IsBinding) {
                    return bd.BindingManagerBase.GetItemProperties().Find(bd.BindingMemberInfo.BindingField, true).GetValue(bd.BindingManagerBase.Current);
                }
            }
            return unboundValue;
        }
        /// <summary>
        /// Overriden. Returns the display text
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override string GetDisplayText(object value) {
            // A non-empty displayText is returned first. Otherwise the value argument is ignored,
            // and the text is built from unboundValue.
            if (!string.IsNullOrEmpty(displayText))
                return displayText;
            if (nxUnicode.IsOfType(this.unboundValue, this.nullMsg)) return nxModule.GetResString("nxCol_NullMsg");
            if (nxUnicode.IsOfType(this.unboundValue, this.unboundMsg)) return nxModule.GetResString("nxCol_UnboundMsg");
            return base.GetDisplayText(this.unboundValue);
        }
        /// <summary>
        /// Overriden. Reads the view from an xml file
        /// </summary>
        /// <param name="reader"></param>
        public override void ReadXmlAsAttribute(XmlReader reader) {
            // The base attributes are read first, then this column's own. GetAttribute returns
            // null for a missing attribute, and that null is assigned to the property as is, with
            // no fallback to the default.
            base.ReadXmlAsAttribute(reader);

            BofMsg = reader.GetAttribute("bofmsg");
            EofMsg = reader.GetAttribute("eofmsg");
            NullMsg = reader.GetAttribute("nullmsg");
            UnboundMsg = reader.GetAttribute("unboundmsg");
        }
        /// <summary>
        /// Overriden. Reads the view from a source
        /// </summary>
        /// <param name="reader"></param>
        public override void ReadXmlAsElement(XmlReader reader) {
            base.ReadXmlAsElement(reader);

            // These use the same attribute names as the attribute form, so both XML layouts carry
            // these four messages the same way.
            BofMsg = reader.GetAttribute("bofmsg");
            EofMsg = reader.GetAttribute("eofmsg");
            NullMsg = reader.GetAttribute("nullmsg");
            UnboundMsg = reader.GetAttribute("unboundmsg");
        }
        /// <summary>
        /// Overriden. Writes the view to an xml source
        /// </summary>
        /// <param name="writer"></param>
        public override void WriteXmlAsAttribute(XmlWriter writer) {
            base.WriteXmlAsAttribute(writer);

            // These names must match the ones read in ReadXmlAsAttribute and ReadXmlAsElement, or
            // saved settings will not load back.
            writer.WriteAttributeString("bofmsg", BofMsg);
            writer.WriteAttributeString("eofmsg", EofMsg);
            writer.WriteAttributeString("nullmsg", NullMsg);
            writer.WriteAttributeString("unboundmsg", UnboundMsg);
        }
        /// <summary>
        /// Overriden. Writes the view to an xml source
        /// </summary>
        /// <param name="writer"></param>
        public override void WriteXmlAsElement(XmlWriter writer) {
            base.WriteXmlAsElement(writer);

            writer.WriteAttributeString("bofmsg", BofMsg);
            writer.WriteAttributeString("eofmsg", EofMsg);
            writer.WriteAttributeString("nullmsg", NullMsg);
            writer.WriteAttributeString("unboundmsg", UnboundMsg);
        }
    }
    /// <summary>
    /// This view draws the column-wide bound value in every cell of the column.
    /// </summary>
    public class nxBindableColumnView : nxColumnView {
        /// <summary>
        /// Provides support for the GetBestSize of the View
        /// </summary>
        /// <returns></returns>
        public override Size GetBestSize(Graphics graphics) {
            // This returns the base size unchanged. It is kept as a place to adjust sizing for
            // this view.
            Size size = base.GetBestSize(graphics);
            return size;
        }
        /// <summary>
        /// Provides support for the PaintContent of the View
        /// </summary>
        /// <param name="e"></param>
        /// <param name="foreColor"></param>
        protected override void OnPaintContent(PaintEventArgs e, Color foreColor) {
            // The content is inset horizontally on both sides, as in nxColumnView: with a width of
            // 100, the text gets 96 pixels.
            Rectangle rect = ClientRectangle;
            rect.Inflate(-2, 0);
            // A null value paints as empty text, not as any of the message strings.
            object value = Column.GetColumnValue(null);
            string text;
            if (value == null) text = string.Empty; else text = value.ToString();
            using (SolidBrush brush = new SolidBrush(foreColor)) e.Graphics.DrawString(text, Font, brush, rect, Column.Format);
        }
    }
}
