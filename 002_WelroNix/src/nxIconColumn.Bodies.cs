using System;
using System.Windows.Forms;
using System.Xml;
namespace WelroNix {
	/// <summary>
	/// The member bodies that nxIconColumn reaches through Module.Invoke. A cell's value is the
	/// index of its image in ImageList; with an OnCellData handler the column asks it for each
	/// cell's index instead of reading the cell (it is virtual then).
	/// </summary>
	public partial class nxIconColumn {
		static nxIconColumn() {
			Module.Invoke.Register(1732, new ButtonGetter(self => self.FButton));
			Module.Invoke.Register(1733, new ButtonSetter((self, value) => {
				if (self.FButton != value) { self.FButton = value; self.Refresh(); }
			}));
			Module.Invoke.Register(1734, new CycleImagesGetter(self => self.FCycleImages));
			Module.Invoke.Register(1735, new CycleImagesSetter((self, value) => self.FCycleImages = value));
			Module.Invoke.Register(1736, new ImageListGetter(self => self.FImageList));
			Module.Invoke.Register(1737, new ImageListSetter((self, value) => {
				if (self.FImageList != value) { self.FImageList = value; self.Refresh(); }
			}));
			Module.Invoke.Register(1738, new VirtualGetter(self => self.FOnCellData != null));
			Module.Invoke.Register(1739, new CellDataAdder((self, value) => self.FOnCellData += value));
			Module.Invoke.Register(1740, new CellDataRemover((self, value) => self.FOnCellData -= value));
			Module.Invoke.Register(1741, new DoCellDataHandler(DoCellDataBody));
			Module.Invoke.Register(1742, new CreateViewHandler(self => new nxIconColumnView()));
			Module.Invoke.Register(1743, new ColumnValueGetter(GetColumnValueBody));
			Module.Invoke.Register(1744, new ReadXmlAsAttributeHandler(ReadXmlAsAttributeBody));
			Module.Invoke.Register(1745, new ReadXmlAsElementHandler(ReadXmlAsElementBody));
			Module.Invoke.Register(1746, new WriteXmlAsAttributeHandler(WriteXmlAsAttributeBody));
			Module.Invoke.Register(1747, new WriteXmlAsElementHandler(WriteXmlAsElementBody));
		}

		/// <summary>
		/// With no handler the cell has no data from outside: null.
		/// </summary>
		private static object DoCellDataBody(nxIconColumn self, InxCell cell) {
			nxCellDataEvent handler = self.FOnCellData;
			if (handler != null)
				return handler(self, cell);
			return null;
		}

		private static object GetColumnValueBody(nxIconColumn self, InxCell cell) {
			if (self.Virtual)
				return self.DoCellData(cell);
			return cell == null ? null : cell.Value;
		}

		private void UserReadXmlAsAttribute(XmlReader reader) {
			base.ReadXmlAsAttribute(reader);
		}

		private void UserReadXmlAsElement(XmlReader reader) {
			base.ReadXmlAsElement(reader);
		}

		private void UserWriteXmlAsAttribute(XmlWriter writer) {
			base.WriteXmlAsAttribute(writer);
		}

		private void UserWriteXmlAsElement(XmlWriter writer) {
			base.WriteXmlAsElement(writer);
		}

		/// <summary>
		/// A missing or empty attribute keeps the current value, as in nxTextColumn.
		/// </summary>
		private static void ReadSettings(nxIconColumn self, XmlReader reader) {
			string s = reader.GetAttribute("Button");
			if (!string.IsNullOrEmpty(s))
				self.Button = bool.Parse(s);
			s = reader.GetAttribute("CycleImages");
			if (!string.IsNullOrEmpty(s))
				self.CycleImages = bool.Parse(s);
		}

		/// <summary>
		/// Only values that differ from the defaults are written.
		/// </summary>
		private static void WriteSettings(nxIconColumn self, XmlWriter writer) {
			if (self.FButton)
				writer.WriteAttributeString("Button", true.ToString());
			if (self.FCycleImages)
				writer.WriteAttributeString("CycleImages", true.ToString());
		}

		private static void ReadXmlAsAttributeBody(nxIconColumn self, XmlReader reader) {
			self.UserReadXmlAsAttribute(reader);
			ReadSettings(self, reader);
		}

		private static void ReadXmlAsElementBody(nxIconColumn self, XmlReader reader) {
			self.UserReadXmlAsElement(reader);
			ReadSettings(self, reader);
			// The image list is a child of the element, as the tree column writes it.
			if (reader.ReadToDescendant("ImageList"))
				self.Grid.ReadImageList(reader, ref self.FImageList);
		}

		private static void WriteXmlAsAttributeBody(nxIconColumn self, XmlWriter writer) {
			self.UserWriteXmlAsAttribute(writer);
			WriteSettings(self, writer);
		}

		private static void WriteXmlAsElementBody(nxIconColumn self, XmlWriter writer) {
			self.UserWriteXmlAsElement(writer);
			WriteSettings(self, writer);
			if (self.FImageList != null)
				self.Grid.WriteImageList(writer, "ImageList", self.FImageList, false);
		}
	}
}
