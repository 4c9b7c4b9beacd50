/*
 * Draws a grid cell whose value is a double[] of bin fractions as a row of gradient bars, with an
 * optional x axis, a line through the bar tops and an average marker. The column class keeps the
 * drawing settings in fields, and each property setter calls Invalidate after storing its value.
 * The settings are saved to XML and read back in two forms: as attributes next to the base
 * column's own attributes, or as child elements. The static Populate methods turn raw samples into
 * the normalized bins the view expects. The view class paints these bins and turns a mouse press
 * into a bar index for the grid's mouse state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace WelroNix
{
	/// <summary>
	/// The settings the view reads while painting; the view gets them by casting its Column to this
	/// interface.
	/// </summary>
	public interface InxHistogramColumm
	{
		byte Margin { get; set; }

		int Spacing { get; set; }

		bool ShowAverage { get; set; }

		bool ShowXAxis { get; set; }

		bool ShowMaxLine { get; set; }

		Color XAxisColor { get; set; }

		Color AverageColor { get; set; }

		Color LineColor { get; set; }

		Color StartColor { get; set; }

		Color EndColor { get; set; }
	}

	[Description("Histogram Column")]
	public class nxHistogramColumn : nxUserColumn, InxHistogramColumm
	{
		/// <summary>
		/// Both scaling properties have private setters, so in the code shown they are only ever
		/// set here.
		/// </summary>
		public nxHistogramColumn()
		{
			XAxisScaling = nxXAxisScalingValue.None;
			YAxisScaling = nxYAxisScalingValue.None;
		}

		public nxHistogramColumn(string headerText) : this()
		{
			Header.Text = headerText;
		}

		/// <summary>
		/// This field has no initializer, so it starts as default(Color), while every other color
		/// starts as Black.
		/// </summary>
		private Color FAverageColor;
		private byte FMargin = 2;
		private bool FShowAverage = false;
		private bool FShowMaxLine = true;
		private bool FShowXAxis = true;
		private int FSpacing = 1;
		private Color FStartColor = Color.Black;
		private Color FEndColor = Color.Black;
		private Color FLineColor = Color.Black;
		private Color FXAxisColor = Color.Black;

		[Category("Histogram")]
		public Color AverageColor
		{
            get { return FAverageColor; }
			set
			{
				FAverageColor = value;
				Invalidate();
			}
		}

		[Category("Histogram")]
		[Description("Default Empty value.")]
		public override object DefaultValue
		{
			get { return EmptyHistogram; }
		}

		[Category("Histogram")]
		[Description("End Color of the Histogram Bars.")]
		public Color EndColor
		{
			get { return FEndColor; }
			set
			{
				FEndColor = value;
				Invalidate();
			}
		}

		[Description("Color of Line through the Maxima of the Histogram Bars.")]
		[Category("Histogram")]
		public Color LineColor
		{
            get { return FLineColor; }
			set
			{
				FLineColor = value;
				Invalidate();
			}
		}

		/// <summary>
		/// A byte, so the margin is 0–255 pixels. DrawHistogram removes it from each side, which
		/// makes the bar area 2*Margin smaller than the cell.
		/// </summary>
		[DefaultValue(2)]
		public byte Margin
		{
			get { return FMargin; }
			set
			{
				FMargin = value;
				Invalidate();
			}
		}

		[Category("Histogram")]
		[DefaultValue("false")]
		public bool ShowAverage
		{
			get { return FShowAverage; }
			set
			{
				FShowAverage = value;
				Invalidate();
			}
		}

		[Description("Show the Line through the Maxima of the Histogram Bars.")]
		[Category("Histogram")]
		[DefaultValue("true")]
		public bool ShowMaxLine
		{
			get { return FShowMaxLine; }
			set
			{
				FShowMaxLine = value;
				Invalidate();
			}
		}

		[Category("Histogram")]
		[DefaultValue("true")]
		public bool ShowXAxis
		{
			get { return FShowXAxis; }
			set
			{
				FShowXAxis = value;
				Invalidate();
			}
		}

		[Description("Spacing between two Histogram Bars.")]
		[Category("Histogram")]
		public int Spacing
		{
			get { return FSpacing; }
			set
			{
                // Zero is allowed and makes neighbouring bars touch. A negative value is rejected
                // before anything is stored.
                if (value < 0) throw (new ArgumentOutOfRangeException());
				FSpacing = value;
				Invalidate();
			}
		}

		[Description("Start Color of the Histogram Bars.")]
		[Category("Histogram")]
		public Color StartColor
		{
			get { return FStartColor; }
			set
			{
				FStartColor = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Cell values are read as double[] by the view. OnPaintContent, DrawHistogram and
		/// GetValueAtPos all depend on this type.
		/// </summary>
		[Category("Histogram")]
		[Description("Type of Data allowed for this Column.")]
		public override Type ValueType
		{
			get { return typeof (double[]); }
		}

		[Category("Histogram")]
		public Color XAxisColor
		{
            get { return FXAxisColor; }
			set
			{
				FXAxisColor = value;
				Invalidate();
			}
		}

		[Category("Histogram")]
        [DefaultValue(nxXAxisScalingValue.None)]
		public nxXAxisScalingValue XAxisScaling { get; private set; }

        [Category("Histogram")]
        [DefaultValue(nxYAxisScalingValue.None)]
		public nxYAxisScalingValue YAxisScaling { get; private set; }

		/// <summary>
		/// A shared zero-length array. DrawHistogram returns early on it, and the average marker is
		/// skipped for it, so an empty cell shows only background, selection and focus.
		/// </summary>
		public readonly double[] EmptyHistogram = new double[0];

		public override InxColumnView CreateView()
		{
			return new nxHistogramColumnView();
		}

		/// <summary>
		/// The base attributes are read first. The attribute names are lowercase and must match the
		/// ones WriteXmlAsAttribute writes. Each conversion gets the field's current value as its
		/// second argument.
		/// </summary>
		public override void ReadXmlAsAttribute(XmlReader reader)
		{
			base.ReadXmlAsAttribute(reader);

			FAverageColor = XmlConvert.ToColor(reader.GetAttribute("averagecolor"), FAverageColor);
			FEndColor = XmlConvert.ToColor(reader.GetAttribute("endcolor"), FEndColor);
			FLineColor = XmlConvert.ToColor(reader.GetAttribute("linecolor"), FLineColor);
			FMargin = XmlConvert.ToByte(reader.GetAttribute("margin"), FMargin);
			FShowAverage = XmlConvert.ToBoolean(reader.GetAttribute("showaverage"), FShowAverage);
			FShowMaxLine = XmlConvert.ToBoolean(reader.GetAttribute("showmaxline"), FShowMaxLine);
			FShowXAxis = XmlConvert.ToBoolean(reader.GetAttribute("showxaxis"), FShowXAxis);
			FSpacing = XmlConvert.ToInt32(reader.GetAttribute("spacing"), FSpacing);
			FStartColor = XmlConvert.ToColor(reader.GetAttribute("startcolor"), FStartColor);
			FXAxisColor = XmlConvert.ToColor(reader.GetAttribute("xaxiscolor"), FXAxisColor);
		}

		/// <summary>
		/// Reads the text at the reader's position as the average color, then walks the sibling
		/// elements that follow. Each element is matched by its element name and its "name"
		/// attribute, and unknown names are ignored. The loop stops at the first non-element node
		/// or at another AverageColor element.
		/// </summary>
		public override void ReadXmlAsElement(XmlReader reader)
		{
			FAverageColor = XmlConvert.ToColor(reader.ReadString(), SystemColors.ControlText);

			while ((reader.MoveToContent() == XmlNodeType.Element) && (reader.Name != "AverageColor"))
			{
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
						switch (reader.Name)
						{
							case "ColorDefinition":
								switch (reader.GetAttribute("name"))
								{
									case "EndColor":
										// The color entries fall back to SystemColors.ControlText.
										// The Long and Show entries below fall back to the field's
										// current value instead.
										FEndColor = XmlConvert.ToColor(reader.GetAttribute("value"), SystemColors.ControlText);
										break;
									case "LineColor":
										FLineColor = XmlConvert.ToColor(reader.GetAttribute("value"), SystemColors.ControlText);
										break;
									case "StartColor":
										FStartColor = XmlConvert.ToColor(reader.GetAttribute("value"), SystemColors.ControlText);
										break;
									case "XAxisColor":
										FXAxisColor = XmlConvert.ToColor(reader.GetAttribute("value"), SystemColors.ControlText);
										break;
								}
								break;
							case "LongDefinition":
								switch (reader.GetAttribute("name"))
								{
									case "Margin":
										FMargin = XmlConvert.ToByte(reader.GetAttribute("value"), FMargin);
										break;
									case "Spacing":
										FSpacing = XmlConvert.ToInt32(reader.GetAttribute("value"), FSpacing);
										break;
								}
								break;
							case "ShowDefinition":
								switch (reader.GetAttribute("name"))
								{
									case "ShowAverage":
										FShowAverage = XmlConvert.ToBoolean(reader.GetAttribute("value"), FShowAverage);
										break;
									case "ShowMaxLine":
										FShowMaxLine = XmlConvert.ToBoolean(reader.GetAttribute("value"), FShowMaxLine);
										break;
									case "ShowXAxis":
										FShowXAxis = XmlConvert.ToBoolean(reader.GetAttribute("value"), FShowXAxis);
										break;
								}
								break;
						}
						break;
				}
				// Skip moves past the whole current element, including any children, so each
				// definition is handled once.
				reader.Skip();
			}
		}

		/// <summary>
		/// Writes the base attributes and then ten histogram attributes. The names must stay in
		/// step with ReadXmlAsAttribute.
		/// </summary>
		public override void WriteXmlAsAttribute(XmlWriter writer)
		{
			base.WriteXmlAsAttribute(writer);

			writer.WriteAttributeString("averagecolor", XmlConvert.ToString(FAverageColor));
			writer.WriteAttributeString("endcolor", XmlConvert.ToString(FEndColor));
			writer.WriteAttributeString("linecolor", XmlConvert.ToString(FLineColor));
			writer.WriteAttributeString("margin", XmlConvert.ToString(FMargin));
			writer.WriteAttributeString("showaverage", XmlConvert.ToString(FShowAverage));
			writer.WriteAttributeString("showmaxline", XmlConvert.ToString(FShowMaxLine));
			writer.WriteAttributeString("showxaxis", XmlConvert.ToString(FShowXAxis));
			writer.WriteAttributeString("spacing", XmlConvert.ToString(FSpacing));
			writer.WriteAttributeString("startcolor", XmlConvert.ToString(FStartColor));
			writer.WriteAttributeString("xaxiscolor", XmlConvert.ToString(FXAxisColor));
		}

		/// <summary>
		/// AverageColor is written first as a plain text element, because ReadXmlAsElement reads it
		/// before its loop. The remaining entries carry name/value pairs, and the reader dispatches
		/// on them by name, so their order among themselves does not matter.
		/// </summary>
		public override void WriteXmlAsElement(XmlWriter writer)
		{
			writer.WriteElementString("AverageColor", XmlConvert.ToString(FAverageColor));

			writer.WriteStartElement("ColorDefinition");
			writer.WriteAttributeString("name", "EndColor");
			writer.WriteAttributeString("value", XmlConvert.ToString(FEndColor));
			writer.WriteEndElement();
			writer.WriteStartElement("ColorDefinition");
			writer.WriteAttributeString("name", "LineColor");
			writer.WriteAttributeString("value", XmlConvert.ToString(FLineColor));
			writer.WriteEndElement();
			writer.WriteStartElement("LongDefinition");
			writer.WriteAttributeString("name", "Margin");
			writer.WriteAttributeString("value", XmlConvert.ToString(FMargin));
			writer.WriteEndElement();
			writer.WriteStartElement("LongDefinition");
			writer.WriteAttributeString("name", "Spacing");
			writer.WriteAttributeString("value", XmlConvert.ToString(FSpacing));
			writer.WriteEndElement();
			writer.WriteStartElement("ColorDefinition");
			writer.WriteAttributeString("name", "StartColor");
			writer.WriteAttributeString("value", XmlConvert.ToString(FStartColor));
			writer.WriteEndElement();
			writer.WriteStartElement("ColorDefinition");
			writer.WriteAttributeString("name", "XAxisColor");
			writer.WriteAttributeString("value", XmlConvert.ToString(FXAxisColor));
			writer.WriteEndElement();
			writer.WriteStartElement("ShowDefinition");
			writer.WriteAttributeString("name", "ShowAverage");
			writer.WriteAttributeString("value", XmlConvert.ToString(FShowAverage));
			writer.WriteEndElement();
			writer.WriteStartElement("ShowDefinition");
			writer.WriteAttributeString("name", "ShowMaxLine");
			writer.WriteAttributeString("value", XmlConvert.ToString(FShowMaxLine));
			writer.WriteEndElement();
			writer.WriteStartElement("ShowDefinition");
			writer.WriteAttributeString("name", "ShowXAxis");
			writer.WriteAttributeString("value", XmlConvert.ToString(FShowXAxis));
			writer.WriteEndElement();
		}

		/// <summary>
		/// Each value is counted into a bin of width (max-min)/noofbins. Each count is then divided
		/// by the number of values, so the bins sum to 1. Example: values {0,5,10}, min 0, max 10,
		/// 2 bins give w=5. Then 0 goes to bin 0, 5 to bin 1, and 10 to floor(2)=2, which is
		/// clamped to 1. The counts [1,2] become [0.333, 0.667].
		/// </summary>
		public static double[] Populate(int[] values, double min, double max, int noofbins)
		{
		    var noofvalues = values.Length;
            // No values, or a zero-width range, gives noofbins zeros. This also avoids dividing by
            // a zero bin width.
            if ((noofvalues == 0) || (min == max)) return (new double[noofbins]);

            var w = (max - min) / noofbins;
			var mSize = (double) noofvalues;
			var wHistogram = new double[noofbins];
			for (var Loop = 0; Loop < values.Length; Loop++)
			{
				// Clamping sends values below min to the first bin and values at or above max to
				// the last.
				var wDivision = Math.Min(Math.Max((int) Math.Floor((values[Loop] - min)/w), 0), noofbins - 1);
				wHistogram[wDivision] = wHistogram[wDivision] + 1;
			}
			for (var Loop = 0; Loop < noofbins; Loop++)
			{
				wHistogram[Loop] = wHistogram[Loop]/mSize;
			}
			return wHistogram;
		}
		
        public static double[] Populate(double[] values, double min, double max, int noofbins)
		{
		    var noofvalues = values.Length;
            if ((noofvalues == 0) || (min == max)) return (new double[noofbins]);

            var w = (max - min) / noofbins;
			// mSize is an int here, but the division below is still floating point because the bin
			// counts are doubles.
			var mSize = noofvalues;
			var wHistogram = new double[noofbins];
			for (var Loop = 0; Loop < values.Length; Loop++)
			{
				var wDivision = Math.Min(Math.Max((int) Math.Floor((values[Loop] - min)/w), 0), noofbins - 1);
				wHistogram[wDivision] = wHistogram[wDivision] + 1;
			}
			for (var Loop = 0; Loop < noofbins; Loop++)
			{
				wHistogram[Loop] = wHistogram[Loop]/mSize;
			}
			return wHistogram;
		}
	}

	public class nxHistogramColumnView : nxColumnView, InxColumnInteractive, InxInteractive
	{
		private ToolTip FHistogramToolTip;

		/// <summary>
		/// Uses "as", so this gives null for a column that lacks the interface. GetValueAtPos and
		/// DrawHistogram cast directly instead.
		/// </summary>
		private InxHistogramColumm HistogramColumn
		{
            get { return Column as InxHistogramColumm; }
		}

		/// <summary>
		/// Paints in a fixed order: background, selection, bars and max line, average marker, then
		/// focus frame. Each step draws over the ones before it.
		/// </summary>
		protected override void OnPaintContent(PaintEventArgs e, Color foreColor)
		{
			var rectangle = ContentRectangle;
			e.Graphics.FillRectangle(new SolidBrush(Grid.BackColor), rectangle);
			if (IsCut) SetBrightness(1f);
			if (Selected) DrawSelection(e.Graphics, rectangle);
			DrawHistogram(e.Graphics, Value, foreColor);
			if ((Value is double[]) && (((double[])Value).Length != 0) && HistogramColumn.ShowAverage)
			{
				double mMin;
				double mMax;
				var wList = (double[]) Value;
                Column.Decimals = 6;
                // Gets the start pixel and the total width (wSize) from the column for the range
                // between the smallest and largest bin value. wdSize is the width given to one
                // bar.
                var wPos = (int)(rectangle.X + Column.ValueBasedPositionAndSize(wList.Min(), wList.Max(), out var wSize, out mMin, out mMax));
				var wdSize = wSize/wList.Length;
				var wAverage = 0.0;
				for (var Loop = 0; Loop < wList.Length; Loop++)
				{
					// Weights each bar index by its fraction, giving the average bar index; it is
					// kept as a double and converted to a pixel offset once after the loop.
					wAverage = wAverage + Loop*wList[Loop];
				}
				// Example: fractions [0.25, 0.5, 0.25] give an average index of 0*0.25 + 1*0.5 +
				// 2*0.25 = 1.0. With wSize 90 and three bars, wdSize is 30, so the line is drawn
				// 30 pixels right of wPos.
				wPos = (int) (wPos + wdSize*wAverage);
				using (var wPen = new Pen(HistogramColumn.AverageColor, 1))
				{
					e.Graphics.DrawLine(wPen, wPos, rectangle.Top + 4, wPos, rectangle.Bottom - 4);
				}
			}
			// FocusedState 0 draws no frame, 1 draws a dashed frame, and any other value draws a
			// solid one.
			if (FocusedState == 0) return;
			using (var wPen = new Pen(HighlightLightXPColor, 1))
			{
				wPen.DashStyle = FocusedState == 1 ? System.Drawing.Drawing2D.DashStyle.Dash : System.Drawing.Drawing2D.DashStyle.Solid;
				e.Graphics.DrawRectangle(wPen, rectangle.X, rectangle.Y, rectangle.Width - 1, rectangle.Height - 1);
			}
		}

		/// <summary>
		/// Returns a fractional bar index under the pointer, clamped to [0, count-1]. Example: base
		/// 10, wSize 100 and 5 bars give 20 pixels per bar, so X=55 gives (55-10)/20 = 2.25. Value
		/// must be a double[] for the cast.
		/// </summary>
		protected double GetValueAtPos(Point location)
		{
			var HistogramColumn = (InxHistogramColumm) Column;
			var DisplayRectangle = ContentRectangle;
			var wMargin = HistogramColumn.Margin;
			var YPos = Math.Min(location.Y, DisplayRectangle.Bottom - wMargin);
			YPos = Math.Max(YPos, DisplayRectangle.Top + wMargin + 2);
			var x = Math.Min(location.X, DisplayRectangle.Right - wMargin - 2);
			x = Math.Max(x, DisplayRectangle.Left + wMargin + 2);
			double mMin;
			double mMax;
			double wSize;
			var XPos = Column.GetValueAtPosition(x);
			Column.Decimals = 6;
			var Valuebaseposition = (int)(DisplayRectangle.X + Column.ValueBasedPositionAndSize(XPos, XPos, out wSize, out mMin, out mMax));
			double wColumns = ((double[]) Value).Length;
			return Math.Min(Math.Max((location.X - Valuebaseposition) / (wSize/wColumns), 0), wColumns - 1);
		}

		/// <summary>
		/// Divides the inner width evenly among the bars. Example: width 104 and margin 2 leave
		/// 100; with 5 bars and spacing 1 the gaps take 4, so each bar is (100-4)/5 = 19 pixels
		/// wide (integer division). A bar's height is its fraction times the inner height, so 1.0
		/// reaches the top margin.
		/// </summary>
		private void DrawHistogram(Graphics Graphics, object value, Color TextColor)
		{
            var wHistogram = (double[]) value;
			
            if (wHistogram.Length == 0) return;

            var HistogramColumn = (InxHistogramColumm)Column;

            var ClientRectangle = ContentRectangle;
			var wMargin = HistogramColumn.Margin;
			var availablewidth = ClientRectangle.Width - 2 * wMargin;
			var wLength = wHistogram.GetLength(0);
			var totalspacing = (wLength - 1) * HistogramColumn.Spacing;
			var eachcolumnwidth = (availablewidth - totalspacing) / wLength;

			if (HistogramColumn.ShowXAxis)
			{
				using (var wPen = new Pen(HistogramColumn.XAxisColor, 1))
				{
					Graphics.DrawLine(wPen, ClientRectangle.Left + wMargin, ClientRectangle.Bottom - wMargin, ClientRectangle.Right - wMargin, ClientRectangle.Bottom - wMargin);
				}
			}
			var wLineposition = ClientRectangle.Left + wMargin;
			var wBaseline = ClientRectangle.Bottom - wMargin;
			var wAvailableheight = ClientRectangle.Height - 2 * wMargin;

			// The gradient runs horizontally from EndColor at the first bar's left edge to
			// StartColor at x = availablewidth. The bars share one brush, so the color depends on
			// x position, not on bar index.
			using (var wBrush = new LinearGradientBrush(new Point(wLineposition, 0), new Point(availablewidth, 0), HistogramColumn.EndColor, HistogramColumn.StartColor))
			{
				for (var Loop = 0; Loop < wLength; Loop++)
				{
					var Vleft = Math.Max(wLineposition, ClientRectangle.Left + wMargin);
					var Vtop = wBaseline - (int) (wAvailableheight * wHistogram[Loop]);
					Graphics.FillRectangle(wBrush, Vleft, Vtop, eachcolumnwidth, wBaseline - Vtop);

					// The last bar does not advance the position. Every other bar moves it by one
					// bar width plus the spacing.
					wLineposition = wLineposition + (Loop == wLength - 1 ? 0 : eachcolumnwidth + HistogramColumn.Spacing);
				}
			}
			if (!HistogramColumn.ShowMaxLine) return;
			using (var wPen = new Pen(HistogramColumn.LineColor, 1))
			{
				// The points sit at bar centres, half the bar width in (19 >> 1 = 9), at the same
				// top y the bars use.
				var wTotalPoints = new Point[wLength];
				wLineposition = ClientRectangle.Left + wMargin;
				for (var Loop = 0; Loop < wLength; Loop++)
				{
					wTotalPoints[Loop].X = wLineposition + (eachcolumnwidth >> 1);
					wTotalPoints[Loop].Y = wBaseline - (int) (wAvailableheight * wHistogram[Loop]);
					wLineposition = wLineposition + (Loop == wLength - 1 ? 0 : eachcolumnwidth + HistogramColumn.Spacing);
				}
				// DrawLines needs at least two points, so a single bar draws no line.
				if (wTotalPoints.Length > 1)
				{
					Graphics.DrawLines(wPen, wTotalPoints);
				}
			}
		}

		/// <summary>
		/// Steps up in 0.01 increments until it reaches the maximum bin, so 0.234 becomes 0.24. An
		/// empty array gives 0.
		/// </summary>
		private double FindMaxValue(double[] histogram)
		{
            if (histogram.Length == 0) return 0;
            var maxval = histogram.Max();
            var maxvalApprox = 0.01;
            while (maxvalApprox < maxval) maxvalApprox += 0.01;
            return maxvalApprox;
		}

		/// <summary>
		/// Reduces the maximum to 100 or less, dividing by 10, then 100, and so on, and rounds what
		/// remains up to a whole number. Example: 5000 becomes 500 and then 5, giving 5. A fraction
		/// such as 0.3 rounds up to 1.
		/// </summary>
		private double MaxValue(double[] histogram)
		{
			var mMax = histogram.Length == 0 ? 0 : histogram.Max();
			const ushort cMaxNoofDecimalPlaces = 100;
			var mExponent = 1;

			while (mMax > cMaxNoofDecimalPlaces) mMax = mMax/(double) (mExponent *= 10);
            double wTemp = (int)mMax;

            string WExponentString;

			try
			{
				WExponentString = (mExponent >= 10000) ? mExponent.ToString() : null;
			}
			catch (Exception)
			{
				WExponentString = null;
			}
			if (mMax - wTemp != 0 && (mExponent == 1)) wTemp += 1;
			while (wTemp < mMax) wTemp += 1;
			if (WExponentString != null)
				while (wTemp/mExponent > 0.9f) wTemp /= 10;
			var wResult = WExponentString == null ? wTemp : (int) wTemp/double.Parse(WExponentString);
			return wResult;
		}

		/// <summary>
		/// These key handlers have empty bodies, so key presses in this view change nothing.
		/// </summary>
		public void OnKeyDown(KeyEventArgs e)
		{
		}

		public void OnKeyPress(KeyPressEventArgs e)
		{
		}

		public override void OnMouseDown(MouseEventArgs e)
		{
			var DisplayRectangle = ContentRectangle;
			var wMargin = HistogramColumn.Margin + 2;
			var YPos = Math.Min(e.Y, DisplayRectangle.Bottom - wMargin);
                 
			YPos = Math.Max(YPos, DisplayRectangle.Top + wMargin + 2);
			var wValue = GetValueAtPos(new Point(e.X, YPos));
			// With Dates scaling the index is scaled by the inner width and a factor of 7 before
			// flooring. Otherwise it is simply floored, so 2.25 becomes 2.
			wValue = ((nxHistogramColumn) Column).XAxisScaling == nxXAxisScalingValue.Dates ? 
				Math.Floor(wValue/(DisplayRectangle.Right - DisplayRectangle.Left - wMargin*2)*7) : Math.Floor(wValue);
			// The index is only recorded when the grid is in its normal mouse state. Once it is
			// recorded, the state switches to VaryingByte, so a second press does not overwrite it
			// until the state changes again.
			if (Grid.MouseState != nxMouseState.Normal) return;
			Grid.MouseState = nxMouseState.VaryingByte;
			Grid.MouseStateData = (byte) wValue;
		}

		public virtual void OnMouseMove(MouseEventArgs e)
		{
		}

		public override void OnMouseUp(MouseEventArgs e)
		{
		}

		public override void OnMouseLeave(EventArgs e)
		{
            if (FHistogramToolTip != null)
            {
                FHistogramToolTip.Dispose();
                // Nulling the field after Dispose stops a later mouse leave from disposing the
                // same tooltip a second time.
                FHistogramToolTip = null;
            }
		}
	}
}
