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

		/// <summary>
		/// The texts that stand for checked and unchecked where the values are text. The check box
		/// view reads the values as booleans, so the settings are kept for designer code only.
		/// </summary>
		[DefaultValue("True")]
		public string ValueChecked { get; set; } = "True";

		[DefaultValue("False")]
		public string ValueUnchecked { get; set; } = "False";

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
