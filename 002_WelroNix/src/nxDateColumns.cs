using System.Xml;
using System.ComponentModel;
using System;
namespace WelroNix {
	/// <summary>
	/// Filter options enumrator
	/// </summary>
	public enum nxDateFilterOptions {
		/// <summary>
		/// Today
		/// </summary>
		Today,
		
		/// <summary>
		/// Yeaterday
		/// </summary>
		Yesterday,
		
		/// <summary>
		/// This month
		/// </summary>
		ThisMonth,
		
		/// <summary>
		/// This week
		/// </summary>
		ThisWeek,
		
		/// <summary>
		/// Next week
		/// </summary>
		NextWeek,
		
		/// <summary>
		/// Day before yesterday
		/// </summary>
		DayBeforeYesterday,
		
		/// <summary>
		/// Last week
		/// </summary>
		LastWeek,
		
		/// <summary>
		/// Last month
		/// </summary>
		LastMonth,
		
		/// <summary>
		/// None selected
		/// </summary>
		None,
		
		/// <summary>
		/// A user defined value
		/// </summary>
		UserDefined
	}
	
	[Description("Date Column")]
	public class nxDateColumn : nxUserColumn {		
		string FTextAfter;
		string FTextBefore;
		string FFilter = string.Empty;
		nxDateFilterOptions FFilterOptions = nxDateFilterOptions.UserDefined;
		
		public nxDateColumn() {
			// An empty or new cell holds the offset 0.
			EmptyValue = 0;
			DefaultValue = 0;
		}
		
		/// <summary>
		/// Use FilterOptions to specify given date range or use UserDefined filter to specify your own Filter property
		/// </summary>
		[DefaultValue(nxDateFilterOptions.UserDefined)]
		public nxDateFilterOptions FilterOptions {
			get {
				return FFilterOptions;
			}
			set {
				FFilterOptions = value;
			}
		}
		
		/// <summary>
		/// Text that will be showed after cell value
		/// </summary>
		[Category("Presentation")]
		public string TextAfter {
			get {
				return FTextAfter;
			}
			set {
				FTextAfter = value;
			}
		}
		
		/// <summary>
		/// Texst that will be showed before cell value
		/// </summary>
		[Category("Presentation")]
		public string TextBefore {
			get {
				return FTextBefore;
			}
			set {
				FTextBefore = value;
			}
		}
		
		public override InxInplaceEdit CreateInplaceEdit() {
			return new nxInplaceDatePicker();
		}
		
		public override InxColumnView CreateView() {
			return new nxDateColumnView();
		}
		
		public override string GetDisplayText(object value) {
			if(value != null) {				
				if(value is int) {
					// An int is read as days from now, so 3 shows the date three days ahead.
					DateTime date = DateTime.Now.AddDays((int)value);
					string s = string.Format("{0}{1}{2}", FTextBefore, date.ToShortDateString(), FTextAfter);
					return s;
				}else if(value is DateTime) {
					DateTime date = (DateTime)value;
					string s = string.Format("{0}{1}{2}", FTextBefore, date.ToShortDateString(), FTextAfter);
					return s;
				}
			}
			// Null or other types are shown unchanged between the before and after text.
			return string.Format("{0}{1}{2}", FTextBefore, value, FTextAfter);
		}
		
		/// <summary>
		/// UserDefined and None fall through and match every row. The other cases read an int as
		/// the day offset the column shows as a date, and an empty cell, or a value that is no
		/// date (a text), matches none of them.
		/// </summary>
		public override bool IsMatchFilter(object value) {			
			if(value is int)
				value = DateTime.Now.AddDays((int)value);
			else if(!(value is DateTime))
				return FFilterOptions == nxDateFilterOptions.UserDefined || FFilterOptions == nxDateFilterOptions.None;
			switch(FFilterOptions) {
				case nxDateFilterOptions.Today : {
					return ((DateTime)value).Date == DateTime.Today;
				}
				case nxDateFilterOptions.Yesterday : {
					return ((DateTime)value).Date == DateTime.Today.AddDays(-1);
				}
				case nxDateFilterOptions.ThisWeek : {
					// Weeks run Sunday to Saturday: on a Wednesday, start is the Sunday 3 days
					// earlier and end is the next Sunday.
					DateTime start = DateTime.Today.AddDays(-(int)DateTime.Today.DayOfWeek);
					DateTime end = start.AddDays(7);
					return (DateTime)value >= start && (DateTime)value < end;
				}
				case nxDateFilterOptions.NextWeek : {
					// end is this Saturday; the following week runs from Sunday to Saturday.
					DateTime end = DateTime.Today.AddDays(6 - (int)DateTime.Today.DayOfWeek);
					DateTime start = end.Date.AddDays(1);
					return (DateTime)value >= start && (DateTime)value < start.AddDays(7);
				}
				case nxDateFilterOptions.DayBeforeYesterday : {
					return ((DateTime)value).Date == DateTime.Today.AddDays(-2);
				}
				case nxDateFilterOptions.LastWeek : {
					DateTime end = DateTime.Today.AddDays(-(int)DateTime.Today.DayOfWeek);
					DateTime start = end.Date.AddDays(-7);
					return (DateTime)value >= start && (DateTime)value < end;
				}
				case nxDateFilterOptions.ThisMonth : {
					// The first day of the current month; end is the first day of the next month.
					DateTime start = DateTime.Today.AddDays(-(DateTime.Today.Day - 1));
					DateTime end = start.AddMonths(1);
					return (DateTime)value >= start && (DateTime)value < end;
				}
				case nxDateFilterOptions.LastMonth : {
					DateTime start = DateTime.Today.AddDays(-(DateTime.Today.Day - 1)).AddMonths(-1);
					DateTime end = DateTime.Today.AddDays(-(DateTime.Today.Day - 1));
					return (DateTime)value >= start && (DateTime)value < end;
				}
			}
			return true;
		}				
		
		public override void ReadXmlAsAttribute(XmlReader reader) {
			base.ReadXmlAsAttribute(reader);
			if(reader.MoveToAttribute("FilterOptions")) {
				// The filter is stored as its numeric enum value, so reordering the enum changes
				// the meaning of saved files.
				FFilterOptions = (nxDateFilterOptions)int.Parse(reader.Value);
			}
			if(reader.MoveToAttribute("TextAfter")) {
				FTextAfter = reader.Value;
			}
			if(reader.MoveToAttribute("TextBefore")) {
				FTextBefore = reader.Value;
			}
		}
		
		public override void ReadXmlAsElement(XmlReader reader) {
			base.ReadXmlAsElement(reader);
			// An empty element keeps its settings in attributes; otherwise each setting is a child
			// element.
			if(reader.IsEmptyElement) {
				if(reader.MoveToAttribute("FilterOptions")) {
					FFilterOptions = (nxDateFilterOptions)int.Parse(reader.Value);
				}
				if(reader.MoveToAttribute("TextAfter")) {
					FTextAfter = reader.Value;
				}
				if(reader.MoveToAttribute("TextBefore")) {
					FTextBefore = reader.Value;
				}
			}else {
				reader.MoveToElement();
				string name = reader.Name;
				while(reader.Read()) {
					// Stops at this column's own end tag.
					if(reader.NodeType == XmlNodeType.EndElement && reader.Name == name) break;
					// The text of the element named after the setting; ReadString stops on its end tag.
					switch(reader.Name) {
						case "FilterOptions": {
							FFilterOptions = (nxDateFilterOptions)int.Parse(reader.ReadString());
							break; 
						}
						case "TextAfter": {
							FTextAfter = reader.ReadString();
							break;
						}
						case "TextBefore": {
							FTextBefore = reader.ReadString();
							break;
						}
					}
				}
			}
		}
		
		public override void WriteXmlAsAttribute(XmlWriter writer) {
			base.WriteXmlAsAttribute(writer);
			writer.WriteAttributeString("FilterOptions", ((int)FFilterOptions).ToString());
			// A null TextAfter or TextBefore makes the attribute empty, so it reads back as ""
			// rather than null.
			writer.WriteAttributeString("TextAfter", FTextAfter);
			writer.WriteAttributeString("TextBefore", FTextBefore);
		}
		
		public override void WriteXmlAsElement(XmlWriter writer) {
			base.WriteXmlAsElement(writer);
			writer.WriteStartElement("FilterOptions");
			writer.WriteString(((int)FFilterOptions).ToString());
			writer.WriteFullEndElement();
			writer.WriteStartElement("TextAfter");
			writer.WriteString(FTextAfter);
			writer.WriteFullEndElement();
			writer.WriteStartElement("TextBefore");
			writer.WriteString(FTextBefore);
			writer.WriteFullEndElement();
		}
	}
}
