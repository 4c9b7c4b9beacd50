using System;
using System.Xml;


namespace WelroNix {
	/// <summary>
	/// The member bodies that nxGuidColumn reaches through Module.Invoke. Each new row gets a new
	/// Guid; an empty Guid shows as an empty cell.
	/// </summary>
	public partial class nxGuidColumn {
		static nxGuidColumn() {
			// An identifier is made, not typed, so the column is not one to edit freely.
			Module.Invoke.Register(1723, new ColumnStyleGetter(self => nxColumnStyle.NonEditable));
			Module.Invoke.Register(1724, new DefaultValueGetter(self => Guid.NewGuid()));
			Module.Invoke.Register(1725, new CreateInplaceEditHandler(self => new GuidInplaceEdit()));
			Module.Invoke.Register(1726, new CreateViewHandler(self => new nxTextColumnView()));
			Module.Invoke.Register(1727, new DisplayTextGetter(GetDisplayTextBody));
			// The column has no settings of its own: the text column's are read and written.
			Module.Invoke.Register(1728, new ReadXmlAsAttributeHandler((self, reader) => self.TextReadXmlAsAttribute(reader)));
			Module.Invoke.Register(1729, new ReadXmlAsElementHandler((self, reader) => self.TextReadXmlAsElement(reader)));
			Module.Invoke.Register(1730, new WriteXmlAsAttributeHandler((self, writer) => self.TextWriteXmlAsAttribute(writer)));
			Module.Invoke.Register(1731, new WriteXmlAsElementHandler((self, writer) => self.TextWriteXmlAsElement(writer)));
		}

		/// <summary>
		/// Null and Guid.Empty (the column's EmptyValue) show nothing; anything else is shown the
		/// way the text column shows it.
		/// </summary>
		private static string GetDisplayTextBody(nxGuidColumn self, object value) {
			if (value == null || Guid.Empty.Equals(value))
				return "";
			return self.TextDisplayText(value);
		}

		private string TextDisplayText(object value) {
			return base.GetDisplayText(value);
		}

		private void TextReadXmlAsAttribute(XmlReader reader) {
			base.ReadXmlAsAttribute(reader);
		}

		private void TextReadXmlAsElement(XmlReader reader) {
			base.ReadXmlAsElement(reader);
		}

		private void TextWriteXmlAsAttribute(XmlWriter writer) {
			base.WriteXmlAsAttribute(writer);
		}

		private void TextWriteXmlAsElement(XmlWriter writer) {
			base.WriteXmlAsElement(writer);
		}

		/// <summary>
		/// A text box that edits a Guid: it shows the Guid's text and gives back a Guid, or
		/// Guid.Empty when the text is none.
		/// </summary>
		private class GuidInplaceEdit : nxTextBox {
			public override object EditValue {
				get {
					Guid value;
					return Guid.TryParse(Text, out value) ? value : Guid.Empty;
				}
				set {
					Text = value == null || Guid.Empty.Equals(value) ? "" : value.ToString();
				}
			}
		}
	}
}
