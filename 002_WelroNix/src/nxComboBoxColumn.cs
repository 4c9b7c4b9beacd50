using System;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
namespace WelroNix {	
	[Description("ComboBox Column")]
	public class nxComboBoxColumn : nxTextColumn {
		ComboBox.ObjectCollection FItems;
		
		public nxComboBoxColumn() {
			// The list is kept by a ComboBox of its own, which is never shown; the editor gets a copy.
			FItems = new ComboBox.ObjectCollection(new ComboBox());
		}
		
		public nxComboBoxColumn(string headerText) : this() {
			Header.Text = headerText;
		}
		
		public ComboBox.ObjectCollection Items {
			get {
				return FItems;
			}
		}
		
		public override InxInplaceEdit CreateInplaceEdit() {
			return new nxInplaceComboBox();
		}

		/// <summary>
		/// The editor offers the column's items.
		/// </summary>
		public override void BeginEdit(InxInplaceEdit edit) {
			base.BeginEdit(edit);
			nxInplaceComboBox combo = edit as nxInplaceComboBox;
			if(combo != null) {
				combo.Items.Clear();
				foreach(object item in FItems)
					combo.Items.Add(item);
			}
		}
		
		public override void ReadXmlAsAttribute(XmlReader reader) {
			base.ReadXmlAsAttribute(reader);
			// Items are stored as a single string split on ';', so an item containing ';' becomes
			// several items when read back.
			if(reader.MoveToAttribute("Items")) {
				// Items read here replace the list; an empty attribute is a column with no items.
				FItems.Clear();
				if(reader.Value.Length > 0) FItems.AddRange(reader.Value.Split(new char[] {';'}));
			}
		}
		
		public override void ReadXmlAsElement(XmlReader reader) {
			base.ReadXmlAsElement(reader);
			// The attribute form wins; child Item elements are read only when the attribute is
			// absent.
			if(reader.MoveToAttribute("Items")) {
				FItems.AddRange(reader.Value.Split(new char[] {';'}));
			}else {
				reader.MoveToElement();
				// The Item elements replace what the attribute form read (it splits items on ';').
				FItems.Clear();
				if(!reader.IsEmptyElement) {
					string name = reader.Name;					
					while(reader.Read()) {
						if(reader.Name == name && reader.NodeType == System.Xml.XmlNodeType.EndElement) break;
						
						if(reader.Name == "Item" && reader.NodeType == System.Xml.XmlNodeType.Element) {
							// Steps onto the text node; an empty Item adds an empty string.
							reader.Read();
							FItems.Add(reader.Value);
						}
					}
				}
			}
		}

		public override void WriteXmlAsAttribute(XmlWriter writer) {
			base.WriteXmlAsAttribute(writer);
			
			string[] strs = new string[FItems.Count];
			// Each item as its text, as the element form writes it.
			for(int i = 0; i < strs.Length; i++) strs[i] = Convert.ToString(FItems[i]);
			
			writer.WriteAttributeString("Items", string.Join(";", strs));
		}
		
		public override void WriteXmlAsElement(XmlWriter writer) {
			base.WriteXmlAsElement(writer);
			foreach(object item in FItems) {
				writer.WriteStartElement("Item");
				// Item.ToString() is written, so items come back as strings.
				writer.WriteString(item.ToString());
				writer.WriteFullEndElement();
			}
		}
	}
}
