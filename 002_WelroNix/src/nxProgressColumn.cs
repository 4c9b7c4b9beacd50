/*
 * Holds the settings of a grid column that shows numbers as progress bars: range, colour bands,
 * margin, bar height, style and text. It also builds the cell's text, the formatted value plus a
 * percentage. nxProgressColumnView reads all of these through InxProgressColumn when it paints.
 * Settings are saved and loaded in two XML forms, as attributes or as child elements, each after
 * the base side-edit column's own. Colours go as ToArgb integers, the style by enum name, and
 * numbers and flags with ToString.
 */
using System.ComponentModel;
using System;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
namespace WelroNix {
	[Description("Progress Column")]
	public class nxProgressColumn : nxSideEditColumn, InxProgressColumn {
		Color fBorderColor = Color.Gray;
		/// <summary>
		/// Values below fLowBound are painted in the low colour and values above fHighBound in the
		/// high colour; a value equal to either bound keeps ProgressColor.
		/// </summary>
		double fHighBound = 80;
		Color fHighValueColor = Color.ForestGreen;
		double fLowBound = 20;
		Color fLowValueColor = Color.OrangeRed;
		/// <summary>
		/// A byte, so 0 to 255 pixels; with 0 the view skips the background fill.
		/// </summary>
		byte fMargin = 2;
		Color fProgressColor = SystemColors.Highlight;
		/// <summary>
		/// 0 means the bar takes the cell's height less the margins; a positive value is the bar's
		/// height in pixels, centred.
		/// </summary>
		short fProgressHeight = 0;
		nxProgressBarStyle FProgressStyle = nxProgressBarStyle.Solid;
		bool FShowText = true;
		bool FTransparent = false;
		double fMaximum = 100;
		string fFormatString = "{0}";
		
		/// <summary>
		/// The composite format the value is shown with before its percentage, "{0}" by default.
		/// </summary>
		[DefaultValue("{0}")]
		public string FormatString {
			get {
				return fFormatString;
			}
			set {
				fFormatString = value;
			}
		}
		
		public nxProgressColumn() {
			// A range of 0 to 100, so by default the value is itself the percentage. Minimum is
			// inherited from the base column.
			Minimum = 0d;
			Maximum = 100d;
		}
		
		public nxProgressColumn(string headerText) : this() {
			Header.Text = headerText;
		}
		
		/// <summary>
		/// Progress column border color.
		/// </summary>
		public Color BorderColor {
			get {
				return fBorderColor;
			}
			set {
				fBorderColor = value;
			}
		}
		
		/// <summary>
		/// Higher value of the interval, this value can't be equal or higher than Maximum.
		/// </summary>
		[DefaultValue(80)]
		public double HighBound {
			get {
				return fHighBound;
			}
			set {
				fHighBound = value;
			}
		}
		
		/// <summary>
		/// Progress value color when reach selected higher bound.
		/// </summary>
		public Color HighValueColor {
			get {
				return fHighValueColor;
			}
			set {
				fHighValueColor = value;
			}
		}
		
		/// <summary>
		/// Lower value of the interval.
		/// </summary>
		[DefaultValue(20)]
		public double LowBound {
			get {
				return fLowBound;
			}
			set {
				fLowBound = value;
			}
		}
		
		/// <summary>
		/// Progress value color when its lower than selected low bound.
		/// </summary>
		public Color LowValueColor {
			get {
				return fLowValueColor;
			}
			set {
				fLowValueColor = value;
			}
		}
		
		/// <summary>
		/// Margin around the progress bar.
		/// </summary>
		[DefaultValue(2)]
		public byte Margin {
			get {
				return fMargin;
			}
			set {
				fMargin = value;
			}
		}
		
		/// <summary>
		/// Limit maximum value.
		/// </summary>
		[DefaultValue(100)]
		public double Maximum {
			get {
				return fMaximum;
			}
			set {
				fMaximum = value;
			}
		}
		
		/// <summary>
		/// Colar for progress bar.
		/// </summary>
		public Color ProgressColor {
			get {
				return fProgressColor;
			}
			set {
				fProgressColor = value;
			}
		}
		
		/// <summary>
		/// Sets progress bar height on grid.
		/// </summary>
		public short ProgressHeight {
			get {
				return fProgressHeight;
			}
			set {
				fProgressHeight = value;
			}
		}
		
		/// <summary>
		/// Specify apparance style of progress bar.
		/// </summary>
		[Description("Specify apparance style of progress bar")]
		[DefaultValue(nxProgressBarStyle.Solid)]
		public nxProgressBarStyle ProgressStyle {
			get {
				return FProgressStyle;
			}
			set {
				FProgressStyle = value;
			}
		}
		
		/// <summary>
		/// Show or Hide percent beside progress
		/// </summary>
		[DefaultValue(true)]
		[Description("Show/Hide percent beside progress bar")]
		public bool ShowText {
			get {
				return FShowText;
			}
			set {
				FShowText = value;
			}
		}
		
		/// <summary>
		/// Select if progress will be drawn transparent.
		/// </summary>
		public bool Transparent {
			get {
				return FTransparent;
			}
			set {
				FTransparent = value;
			}
		}
		
		public override InxColumnView CreateView() {
			return new nxProgressColumnView();
		}
		
		public override string GetDisplayText(object value) {
			// Only double, float and int set the bar value; any other type, decimal or string
			// among them, counts as 0 for the percentage, though FormatString still shows it.
			// Values outside Minimum..Maximum are not clamped: 150 on 0..100 gives "150 150%".
			if(value == null) return string.Empty;
			double progress = 0;
			// The value is argument 0: with "{0:F1}", 25.5 gives "25.5" and the whole text "25.5
			// 25%".
			string display = string.Format(FormatString, value);
			if(value is double) {
				progress = (double)value;
			}else if(value is float) {
				progress = (float)value;
			}else if(value is int) {
				progress = (int)value;
			}
			// The value's share of Minimum..Maximum in whole percent: 100 on 50..150 gives 50%.
			return display + " " + (int)(100 * (progress - Minimum) / (Maximum - Minimum)) + "%";
		}
		
		public override string GetHintText(object value) {
			// The hint repeats the cell text.
			return GetDisplayText(value);
		}
		
		public override void ReadXmlAsAttribute(XmlReader reader) {
			base.ReadXmlAsAttribute(reader);
			// A setting is read only when its attribute is there, so a missing one keeps its
			// current value. Colours are signed ToArgb integers: Color.Gray is -8355712, because
			// alpha 255 sets the sign bit.
			if(reader.MoveToAttribute("ProgressColor")) {
				fProgressColor = Color.FromArgb(int.Parse(reader.Value));
			}
			if(reader.MoveToAttribute("HighColor")) {
				fHighValueColor = Color.FromArgb(int.Parse(reader.Value));
			}
			if(reader.MoveToAttribute("LowColor")) {
				fLowValueColor = Color.FromArgb(int.Parse(reader.Value));
			}
			if(reader.MoveToAttribute("BorderColor")) {
				fBorderColor = Color.FromArgb(int.Parse(reader.Value));
			}
			if(reader.MoveToAttribute("HighBound")) {
				// double.Parse reads with the current culture, as ToString writes with it.
				fHighBound = double.Parse(reader.Value);
			}
			if(reader.MoveToAttribute("LowBound")) {
				fLowBound = double.Parse(reader.Value);
			}
			if(reader.MoveToAttribute("Transparent")) {
				FTransparent = bool.Parse(reader.Value);
			}
			if(reader.MoveToAttribute("ProgressStyle")) {
				// Enum.Parse takes the style name as ToString writes it.
				FProgressStyle = (nxProgressBarStyle)Enum.Parse(typeof(nxProgressBarStyle), reader.Value);
			}
			if(reader.MoveToAttribute("Margin")) {
				fMargin = byte.Parse(reader.Value);
			}
			// The side-edit column writes its own ShowText.
			if(reader.MoveToAttribute("ProgressShowText")) {
				FShowText = bool.Parse(reader.Value);
			}
		}

		public override void ReadXmlAsElement(XmlReader reader) {
			base.ReadXmlAsElement(reader);
			// A self-closing element has no children, so its settings can only be attributes, read
			// by the names the element form uses.
			if(reader.IsEmptyElement) {
				if(reader.MoveToAttribute("ProgressColor")) {
					fProgressColor = Color.FromArgb(int.Parse(reader.Value));
				}
				if(reader.MoveToAttribute("HighColor")) {
					fHighValueColor = Color.FromArgb(int.Parse(reader.Value));
				}
				if(reader.MoveToAttribute("LowColor")) {
					fLowValueColor = Color.FromArgb(int.Parse(reader.Value));
				}
				if(reader.MoveToAttribute("BorderColor")) {
					fBorderColor = Color.FromArgb(int.Parse(reader.Value));
				}
				if(reader.MoveToAttribute("HighBound")) {
					fHighBound = double.Parse(reader.Value);
				}
				if(reader.MoveToAttribute("LowBound")) {
					fLowBound = double.Parse(reader.Value);
				}
				if(reader.MoveToAttribute("Transparent")) {
					FTransparent = bool.Parse(reader.Value);
				}
				if(reader.MoveToAttribute("ProgressStyle")) {
					FProgressStyle = (nxProgressBarStyle)Enum.Parse(typeof(nxProgressBarStyle), reader.Value);
				}
				if(reader.MoveToAttribute("Margin")) {
					fMargin = byte.Parse(reader.Value);
				}
				if(reader.MoveToAttribute("ShowText")) {
					FShowText = bool.Parse(reader.Value);
				}
			}else {
				reader.MoveToElement();
				// The side-edit settings before these are read one after another, so the reader
				// stands on the first of these elements: each one's text is read up to its end tag.
				for(; reader.NodeType == XmlNodeType.Element; reader.Read()) {
					// ReadString leaves the reader on the element's end tag, and the loop's Read
					// moves past it. The loop ends at the first node that isn't an element, such
					// as the parent's end tag. An element with content whose name isn't listed
					// isn't read as text, so the next Read lands on its content and ends the loop.
					switch(reader.Name) {
						case "ProgressColor": {
							fProgressColor = Color.FromArgb(int.Parse(reader.ReadString()));
							break;
						}
						case "HighColor": {
							fHighValueColor = Color.FromArgb(int.Parse(reader.ReadString()));
							break;
						}
						case "LowColor": {
							fLowValueColor = Color.FromArgb(int.Parse(reader.ReadString()));
							break;
						}
						case "BorderColor": {
							fBorderColor = Color.FromArgb(int.Parse(reader.ReadString()));
							break;
						}
						case "HighBound": {
							fHighBound = double.Parse(reader.ReadString());
							break;
						}
						case "LowBound": {
							fLowBound = double.Parse(reader.ReadString());
							break;
						}
						case "Transparent": {
							FTransparent = bool.Parse(reader.ReadString());
							break;
						}
						case "ProgressStyle": {
							FProgressStyle = (nxProgressBarStyle)Enum.Parse(typeof(nxProgressBarStyle), reader.ReadString());
							break;
						}
						case "Margin": {
							fMargin = byte.Parse(reader.ReadString());
							break;
						}
						case "ShowText": {
							FShowText = bool.Parse(reader.ReadString());
							break;
						}
					}
				}
			}
		}

		public override void WriteXmlAsAttribute(XmlWriter writer) {
			base.WriteXmlAsAttribute(writer);
			// Every setting is written, defaults included; the reader finds each one by name, so
			// the order doesn't matter in this form.
			writer.WriteAttributeString("ProgressColor", fProgressColor.ToArgb().ToString());
			writer.WriteAttributeString("HighColor", fHighValueColor.ToArgb().ToString());
			writer.WriteAttributeString("LowColor", fLowValueColor.ToArgb().ToString());
			writer.WriteAttributeString("BorderColor", fBorderColor.ToArgb().ToString());
			writer.WriteAttributeString("HighBound", fHighBound.ToString());
			writer.WriteAttributeString("LowBound", fLowBound.ToString());
			writer.WriteAttributeString("Transparent", FTransparent.ToString());
			writer.WriteAttributeString("ProgressStyle", FProgressStyle.ToString());
			writer.WriteAttributeString("Margin", fMargin.ToString());
			writer.WriteAttributeString("ProgressShowText", FShowText.ToString());
		}
		
		public override void WriteXmlAsElement(XmlWriter writer) {
			base.WriteXmlAsElement(writer);
			
			// These child elements follow the base column's settings; the reader reads them only
			// as one unbroken run of elements. WriteFullEndElement gives each one an end tag, even
			// for empty text.
			writer.WriteStartElement("ProgressColor");
			writer.WriteString(fProgressColor.ToArgb().ToString());
			writer.WriteFullEndElement();

			writer.WriteStartElement("HighColor");
			writer.WriteString(fHighValueColor.ToArgb().ToString());
			writer.WriteFullEndElement();

			writer.WriteStartElement("LowColor");
			writer.WriteString(fLowValueColor.ToArgb().ToString());
			writer.WriteFullEndElement();

			writer.WriteStartElement("BorderColor");
			writer.WriteString(fBorderColor.ToArgb().ToString());
			writer.WriteFullEndElement();

			writer.WriteStartElement("HighBound");
			writer.WriteString(fHighBound.ToString());
			writer.WriteFullEndElement();

			writer.WriteStartElement("LowBound");
			writer.WriteString(fLowBound.ToString());
			writer.WriteFullEndElement();

			writer.WriteStartElement("Transparent");
			writer.WriteString(FTransparent.ToString());
			writer.WriteFullEndElement();

			writer.WriteStartElement("ProgressStyle");
			writer.WriteString(FProgressStyle.ToString());
			writer.WriteFullEndElement();
			
			writer.WriteStartElement("Margin");
			writer.WriteString(fMargin.ToString());
			writer.WriteFullEndElement();

			writer.WriteStartElement("ShowText");
			writer.WriteString(FShowText.ToString());
			writer.WriteFullEndElement();
		}
	}
}
