using System.Windows.Forms;
using System.Xml;


namespace WelroNix {
	/// <summary>
	/// The member bodies that nxIncrementColumn reaches through Module.Invoke. The column stores
	/// nothing: each cell shows the number of its row, counted from 1.
	/// </summary>
	public partial class nxIncrementColumn {
		static nxIncrementColumn() {
			Module.Invoke.Register(1760, new ColumnStyleGetter(self => nxColumnStyle.Virtual | nxColumnStyle.NonEditable));
			// The insert row is not a row yet, so it has no number.
			Module.Invoke.Register(1761, new IsPaintInsertGetter(self => false));
			Module.Invoke.Register(1762, new VirtualGetter(self => true));
			Module.Invoke.Register(1763, new CreateViewHandler(self => new nxIncrementColumnView()));
			Module.Invoke.Register(1764, new ColumnValueGetter(GetColumnValueBody));
			Module.Invoke.Register(1765, new DisplayTextGetter((self, value) => value == null ? "" : self.TextDisplayText(value)));
			// The column has no settings of its own: the text column's are read and written.
			Module.Invoke.Register(1766, new ReadXmlAsAttributeHandler((self, reader) => self.TextReadXmlAsAttribute(reader)));
			Module.Invoke.Register(1767, new ReadXmlAsElementHandler((self, reader) => self.TextReadXmlAsElement(reader)));
			Module.Invoke.Register(1768, new WriteXmlAsAttributeHandler((self, writer) => self.TextWriteXmlAsAttribute(writer)));
			Module.Invoke.Register(1769, new WriteXmlAsElementHandler((self, writer) => self.TextWriteXmlAsElement(writer)));
		}

		/// <summary>
		/// The number of the cell's row: the row's place among all rows of the grid, plus one.
		/// </summary>
		private static object GetColumnValueBody(nxIncrementColumn self, InxCell cell) {
			if (cell == null)
				return null;
			return cell.Location.Y + 1;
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
	}
}
