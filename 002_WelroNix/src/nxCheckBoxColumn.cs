using System.ComponentModel;
using System.Xml;
namespace WelroNix
{
	[Description("Column with checkboxes")]
	public class nxCheckBoxColumn : nxUserColumn 
	{
		public nxCheckBoxColumn() 
		{
			// A check-box column starts unchecked, so new cells read as false rather than null
			// before the first toggle.
			FDefaultValue=false;
		}

		public nxCheckBoxColumn(string header) : this() 
		{
			Header.Text = header;
		}

		public override InxColumnView CreateView() 
		{
			nxCheckBoxColumnView view = new nxCheckBoxColumnView();
			view.Column = this;
			return view;
		}

		public override void ReadXmlAsAttribute(XmlReader reader) 
		{
			base.ReadXmlAsAttribute (reader);
		}

		public override void ReadXmlAsElement(XmlReader reader) 
		{
			base.ReadXmlAsElement (reader);
		}

		public override void WriteXmlAsAttribute(XmlWriter writer) 
		{
			base.WriteXmlAsAttribute (writer);
		}

		public override void WriteXmlAsElement(XmlWriter writer) 
		{
			base.WriteXmlAsElement (writer);
		}
	}
}
