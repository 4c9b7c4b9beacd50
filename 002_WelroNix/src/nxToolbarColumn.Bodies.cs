/*
 * Registers the toolbar column's member bodies by number and gives the column two XML forms for
 * its buttons: one attribute holding every button, or one child element per button. Each read or
 * write body first runs the base class's version through an instance wrapper and then handles the
 * buttons. NewButton turns the text fields of either form into a button.
 */
using System;
using System.Windows.Forms;
using System.Xml;


namespace WelroNix {
	/// <summary>
	/// The member bodies that nxToolbarColumn reaches through Module.Invoke. The buttons are
	/// stored the way nxComboBoxColumn stores its items: in one attribute (Text,ImageIndex,Width
	/// per button, ';' between buttons) or as one Button element each.
	/// </summary>
	public partial class nxToolbarColumn {
		static nxToolbarColumn() {
			Module.Invoke.Register(1774, new ButtonsGetter(self => self.FButtons));
			Module.Invoke.Register(1775, new ImageListGetter(self => self.FImageList));
			Module.Invoke.Register(1776, new ImageListSetter((self, value) => {
				if (self.FImageList != value) { self.FImageList = value; self.Refresh(); }
			}));
			Module.Invoke.Register(1777, new CreateViewHandler(self => new nxToolbarColumnView()));
			Module.Invoke.Register(1778, new ReadXmlAsAttributeHandler(ReadXmlAsAttributeBody));
			Module.Invoke.Register(1779, new ReadXmlAsElementHandler(ReadXmlAsElementBody));
			Module.Invoke.Register(1780, new WriteXmlAsAttributeHandler(WriteXmlAsAttributeBody));
			Module.Invoke.Register(1781, new WriteXmlAsElementHandler(WriteXmlAsElementBody));
		}

		/// <summary>
		/// These instance wrappers are needed because a static body cannot call base; each forwards
		/// to the base class's serialization.
		/// </summary>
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

		private static nxToolButton NewButton(string text, string imageIndex, string width) {
			nxToolButton button = new nxToolButton();
			button.Text = text;
			// An empty or missing field keeps the button's default, and text that is not a whole
			// number makes int.Parse throw.
			if (!string.IsNullOrEmpty(imageIndex))
				button.ImageIndex = int.Parse(imageIndex);
			if (!string.IsNullOrEmpty(width))
				button.Width = int.Parse(width);
			return button;
		}

		/// <summary>
		/// Buttons read are added after the ones the column has.
		/// </summary>
		private static void ReadXmlAsAttributeBody(nxToolbarColumn self, XmlReader reader) {
			self.UserReadXmlAsAttribute(reader);
			if (reader.MoveToAttribute("Buttons")) {
				// Empty entries between semicolons are skipped. "Save%2C%20all,2,60;Open" gives a
				// button "Save, all" with image 2 and width 60, then a button "Open" with
				// defaults.
				foreach (string item in reader.Value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)) {
					string[] parts = item.Split(',');
					self.FButtons.Add(NewButton(Uri.UnescapeDataString(parts[0]), parts.Length > 1 ? parts[1] : null, parts.Length > 2 ? parts[2] : null));
				}
				// Returns the reader from the attribute to its element, so reading continues from
				// the element rather than from the attribute.
				reader.MoveToElement();
			}
		}

		private static void ReadXmlAsElementBody(nxToolbarColumn self, XmlReader reader) {
			self.UserReadXmlAsElement(reader);
			reader.MoveToElement();
			// An empty element has no Button children, so the buttons already held are kept.
			if (reader.IsEmptyElement)
				return;
			// The Button elements replace what the attribute form read, as nxComboBoxColumn's items do.
			self.FButtons.Clear();
			string name = reader.Name;
			// Reads up to the end tag of the column's own element, taking the attributes of each
			// Button start tag and ignoring every other node.
			while (reader.Read()) {
				if (reader.Name == name && reader.NodeType == XmlNodeType.EndElement)
					break;
				if (reader.Name == "Button" && reader.NodeType == XmlNodeType.Element)
					self.FButtons.Add(NewButton(reader.GetAttribute("Text"), reader.GetAttribute("ImageIndex"), reader.GetAttribute("Width")));
			}
		}

		private static void WriteXmlAsAttributeBody(nxToolbarColumn self, XmlWriter writer) {
			self.UserWriteXmlAsAttribute(writer);
			// Each button becomes Text,ImageIndex,Width, with a null caption written as empty. A
			// caption "A;B" with image 1 and width 40 becomes "A%3BB,1,40".
			string[] items = new string[self.FButtons.Count];
			for (int i = 0; i < items.Length; i++) {
				nxToolButton button = self.FButtons[i];
				// The caption is escaped, so a "," or ";" in it does not split the list.
				items[i] = Uri.EscapeDataString(button.Text ?? "") + "," + button.ImageIndex + "," + button.Width;
			}
			writer.WriteAttributeString("Buttons", string.Join(";", items));
		}

		private static void WriteXmlAsElementBody(nxToolbarColumn self, XmlWriter writer) {
			self.UserWriteXmlAsElement(writer);
			foreach (nxToolButton button in self.FButtons) {
				writer.WriteStartElement("Button");
				// A null caption leaves the attribute out, and GetAttribute then reads it back as
				// null. XmlConvert writes the numbers in invariant form.
				if (button.Text != null)
					writer.WriteAttributeString("Text", button.Text);
				writer.WriteAttributeString("ImageIndex", XmlConvert.ToString(button.ImageIndex));
				writer.WriteAttributeString("Width", XmlConvert.ToString(button.Width));
				writer.WriteEndElement();
			}
		}
	}
}
