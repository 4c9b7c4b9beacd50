/*
 * Implements a plain text column that formats values for display, filters rows by a pattern and
 * option flags, and saves its settings as XML attributes. Changing Filter or FilterOptions through
 * their properties re-runs DoFilterDataSorted, and changing MultiLine repaints the attached grid.
 * Loading from XML writes the filter and multiline fields directly, so a load triggers neither
 * refiltering nor repainting. Cells are edited with nxTextBox and drawn with nxTextColumnView.
 */
using WelroNix;
using WelroNix.NorsaLia;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace WelroNix
{
	[Description("Text Column")]
	public class nxTextColumn : nxUserColumn
	{
		private bool FMultiLine;
		private string FFilter = "";
		private nxStringFilterOptions FFilterOptions = nxStringFilterOptions.FilterNone;
		private string FTextAfter = "";
		private string FTextBefore = "";

		public nxTextColumn()
		{
                        this.EmptyValue = string.Empty;
			this.FDefaultValue = string.Empty;
		}

		public nxTextColumn(string headerText)
			: this()
		{
			this.Header.Text = headerText;
		}

		/// <summary>
		/// What the cells' text box takes; String takes any text, as the text box does.
		/// </summary>
		[DefaultValue(nxTextBoxMode.String)]
		public nxTextBoxMode Mode { get; set; }

		[Category("Filtering")]
		[DefaultValue("")]
		public string Filter
		{
			get
			{
				return this.FFilter;
			}
			set
			{
				// Assigning the same filter again does not refilter.
				if (this.FFilter != value)
				{
					this.FFilter = value;
					this.DoFilterDataSorted();
				}
			}
		}

		[TypeConverter(typeof(nxFlagsEnumTypeConverter))]
		[DefaultValue(0)]
		[Category("Filtering")]
		public nxStringFilterOptions FilterOptions
		{
			get
			{
				return this.FFilterOptions;
			}
			set
			{
				if (this.FFilterOptions != value)
				{
					this.FFilterOptions = value;
					this.DoFilterDataSorted();
				}
			}
		}

		[Description("Enable multi-line text in cells")]
		[Category("Specific")]
		[DefaultValue(false)]
		public bool MultiLine
		{
			get
			{
				return this.FMultiLine;
			}
			set
			{
				if (this.FMultiLine != value)
				{
					this.FMultiLine = value;
					// Grid is null while the column is not attached to a grid; the flag is still
					// stored.
					if (this.Grid != null)
					{
						this.Grid.Invalidate();
					}
				}
			}
		}

		[DefaultValue("")]
		public string TextAfter
		{
			get
			{
				return this.FTextAfter;
			}
			set
			{
				this.FTextAfter = value;
			}
		}

		[DefaultValue("")]
		public string TextBefore
		{
			get
			{
				return this.FTextBefore;
			}
			set
			{
				this.FTextBefore = value;
			}
		}

		public override InxInplaceEdit CreateInplaceEdit()
		{
			return new nxTextBox();
		}

		public override InxColumnView CreateView()
		{
			return new nxTextColumnView();
		}

		/// <summary>
		/// Null shows as EmptyValue's text, and an empty string shows as "". Any other value is
		/// wrapped in TextBefore and TextAfter, then cut to one line. For example, "ab\r\ncd" with
		/// TextBefore "&lt;" gives "&lt;ab" in single-line mode and "&lt;ab|cd" in multi-line mode.
		/// </summary>
		public override string GetDisplayText(object value)
		{
			if (value == null)
			{
				// The constructor sets EmptyValue to string.Empty so that this ToString has a
				// non-null target.
				return this.EmptyValue.ToString();
			}
			var s = value.ToString();
			if (string.IsNullOrEmpty(s) == true)
			{
				return "";
			}
			// The prefix and suffix are added before cutting. In single-line mode, a value with a
			// line break loses its suffix: "ab\ncd" with TextAfter "%" gives "ab".
			s = this.TextBefore + s + this.TextAfter;
			if (this.MultiLine == false)
			{
				string s1 = "";
				for (int i = 0; i < s.Length; i++)
				{
					if (s[i] == '\r' || s[i] == '\n')
					{
						break;
					}
					s1 += s[i];
				}
				// s1 is empty when the text starts with CR or LF.
				if (s1.Length == 0)
				{
					return "";
				}
				return s1;
			}
			// In multi-line mode, CR characters are dropped and each LF is shown as "|", so the
			// text still displays on one row.
			return s.Replace("\r", "").Replace("\n", "|");
		}

		public override bool IsMatchFilter(object value)
		{
			// Null and every non-string value fail the filter.
			string text = value as string;
			return ((text != null) && StringUtils.IsMatch(text, this.Filter, this.FilterOptions));
		}

		public override void ReadXmlAsAttribute(XmlReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			base.ReadXmlAsAttribute(reader);
			// A missing or empty attribute keeps the current value, while malformed text makes
			// bool.Parse or int.Parse throw. The name "Multiline" must match what the writers
			// emit.
			string s = reader.GetAttribute("Multiline");
			if (string.IsNullOrEmpty(s) == false)
			{
				// The backing field is set directly so loading does not invalidate the grid.
				// Filter and FilterOptions below do the same to avoid refiltering.
				this.FMultiLine = bool.Parse(s);
			}
			s = reader.GetAttribute("TextBefore");
			if (string.IsNullOrEmpty(s) == false)
			{
				this.TextBefore = s;
			}
			s = reader.GetAttribute("TextAfter");
			if (string.IsNullOrEmpty(s) == false)
			{
				this.TextAfter = s;
			}
			s = reader.GetAttribute("Filter");
			if (string.IsNullOrEmpty(s) == false)
			{
				this.FFilter = s;
			}
			s = reader.GetAttribute("FilterOptions");
			if (string.IsNullOrEmpty(s) == false)
			{
				// The options are stored as the integer value of the flags enum, matching how the
				// writers emit them.
				this.FFilterOptions = ((nxStringFilterOptions)(int.Parse(s)));
			}
		}

		public override void ReadXmlAsElement(XmlReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			base.ReadXmlAsElement(reader);
			// This reads the same attributes from the current node as ReadXmlAsAttribute.
			string s = reader.GetAttribute("Multiline");
			if (string.IsNullOrEmpty(s) == false)
			{
				this.FMultiLine = bool.Parse(s);
			}
			s = reader.GetAttribute("TextBefore");
			if (string.IsNullOrEmpty(s) == false)
			{
				this.TextBefore = s;
			}
			s = reader.GetAttribute("TextAfter");
			if (string.IsNullOrEmpty(s) == false)
			{
				this.TextAfter = s;
			}
			s = reader.GetAttribute("Filter");
			if (string.IsNullOrEmpty(s) == false)
			{
				this.FFilter = s;
			}
			s = reader.GetAttribute("FilterOptions");
			if (string.IsNullOrEmpty(s) == false)
			{
				this.FFilterOptions = ((nxStringFilterOptions)(int.Parse(s)));
			}
		}

		public override void WriteXmlAsAttribute(XmlWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			base.WriteXmlAsAttribute(writer);
			// Only non-default values are written. On reading, a missing attribute leaves the new
			// column's default, so a round trip keeps the settings.
			if (this.FMultiLine == true)
			{
				writer.WriteAttributeString("Multiline", true.ToString());
			}
			if (string.IsNullOrEmpty(this.Filter) == false)
			{
				writer.WriteAttributeString("Filter", this.Filter);
			}
			if (this.FFilterOptions != nxStringFilterOptions.FilterNone)
			{
				writer.WriteAttributeString("FilterOptions", ((int)this.FFilterOptions).ToString());
			}
			if (string.IsNullOrEmpty(this.TextBefore) == false)
			{
				writer.WriteAttributeString("TextBefore", this.TextBefore);
			}
			if (string.IsNullOrEmpty(this.TextAfter) == false)
			{
				writer.WriteAttributeString("TextAfter", this.TextAfter);
			}
		}

		public override void WriteXmlAsElement(XmlWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			base.WriteXmlAsElement(writer);
			// The element form writes the same attributes as the attribute form, after the base
			// class has written its own.
			if (this.FMultiLine == true)
			{
				writer.WriteAttributeString("Multiline", true.ToString());
			}
			if (string.IsNullOrEmpty(this.Filter) == false)
			{
				writer.WriteAttributeString("Filter", this.Filter);
			}
			if (this.FFilterOptions != nxStringFilterOptions.FilterNone)
			{
				writer.WriteAttributeString("FilterOptions", ((int)this.FFilterOptions).ToString());
			}
			if (string.IsNullOrEmpty(this.TextBefore) == false)
			{
				writer.WriteAttributeString("TextBefore", this.TextBefore);
			}
			if (string.IsNullOrEmpty(this.TextAfter) == false)
			{
				writer.WriteAttributeString("TextAfter", this.TextAfter);
			}
		}
	}
}
