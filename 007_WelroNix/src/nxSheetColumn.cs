/*
 * Provides a text column for a sheet view whose value type is always string. It adds a formula
 * parser, built on first use, that is bound to the sheet of the view it belongs to. Display text
 * ignores the prefix, suffix and line handling of nxTextColumn. The XML methods only reject a null
 * reader or writer and then defer to nxTextColumn.
 */
using WelroNix.NorsaLia;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace WelroNix
{
	[Description("NextSheet Column")]
	public class nxSheetColumn : nxTextColumn, InxSheetColumm
	{
		private nxFormulaParser FParser = null;

		public nxSheetColumn()
		{
                        this.EmptyValue = string.Empty;
			this.FDefaultValue = string.Empty;
		}

		public nxSheetColumn(string headerText)
			: this()
		{
			this.Header.Text = headerText;
		}

		/// <summary>
		/// The parser is created on the first read, and only when BaseView is an nxSheetView.
		/// Otherwise this returns null and tries again on the next read.
		/// </summary>
		public nxFormulaParser Parser
		{
			get
			{
				if (this.FParser == null)
				{
					var s = this.BaseView as nxSheetView;
					if (s != null)
					{
						this.FParser = new nxFormulaParser(s.Sheet);
					}
				}
				return this.FParser;
			}
		}

		[Description("Type of Data allowed for this Column.")]
		[Category("Histogram")]
		public override Type ValueType
		{
			get
			{
				return typeof(string);
			}
		}

		/// <summary>
		/// Non-string values show as "" here, for example 5 gives "". A string such as "abc" shows
		/// unchanged, without TextBefore or TextAfter and without cutting at line breaks.
		/// </summary>
		public override string GetDisplayText(object value)
		{
			string text = value as string;
			if (string.IsNullOrEmpty(text) == true)
			{
				return "";
			}
			return text;
		}

		public override void ReadXmlAsAttribute(XmlReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			base.ReadXmlAsAttribute(reader);
		}

		public override void ReadXmlAsElement(XmlReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			base.ReadXmlAsElement(reader);
		}

		public override void WriteXmlAsAttribute(XmlWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			base.WriteXmlAsAttribute(writer);
		}

		public override void WriteXmlAsElement(XmlWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			base.WriteXmlAsElement(writer);
		}
	}
}
