/*
 * Implements a text column whose cell values are not stored but fetched on demand from the
 * OnCellData handler. GetColumnValue routes through DoCellData, which returns null when no handler
 * is attached and otherwise calls AutoSizeRows after each fetch. The column reports itself as
 * virtual with the Rows column style and paints through nxVirtualColumnView. The XML methods only
 * reject null and defer to nxTextColumn.
 */
using WelroNix.Languages;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace WelroNix
{
	[Description("Virtual Column")]
	public class nxVirtualColumn : nxTextColumn
	{
		public nxVirtualColumn()
		{
		}

		public nxVirtualColumn(string header)
		{
			this.Header.Text = header;
		}

		[Category("WelroNix")]
		public event nxCellDataEvent OnCellData;

		public override nxColumnStyle ColumnStyle
		{
			get
			{
				return nxColumnStyle.Rows;
			}
		}

		[Browsable(false)]
		public override bool Virtual
		{
			get
			{
				return true;
			}
		}

		public object DoCellData(InxCell cell)
		{
			// Without a handler every cell of this column reads as null.
			if (OnCellData != null)
			{
				// With several handlers attached to the delegate, only the last handler's return
				// value is used.
				var o = OnCellData(this, cell);
				// Rows are auto-sized after every value fetch, so each read can change row
				// heights.
				this.AutoSizeRows();
				return o;
			}
			return null;
		}

		public override InxColumnView CreateView()
		{
			return new nxVirtualColumnView();
		}

		public override object GetColumnValue(InxCell cell)
		{
			return this.DoCellData(cell);
		}

		/// <summary>
		/// As in nxSheetColumn, non-string values show as "", and strings show without prefix,
		/// suffix or line cutting.
		/// </summary>
		public override string GetDisplayText(object value)
		{
			string s = value as string;
			if (string.IsNullOrEmpty(s) == true)
			{
				return "";
			}
			return s;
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

		public delegate object nxCellDataEvent(object sender, InxCell cell);
	}
}
