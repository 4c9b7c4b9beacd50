using System;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
namespace WelroNix
{
    /// <summary>
    /// Column type that can display values as histograms
    /// </summary>
    [Description("Histogram Column")]
    public class nxHistogramColumn : nxUserColumn, InxHistogramColumm
    {
        #region Fields (9) 

        /// <summary>
        /// Shared zero-length array handed out as DefaultValue, so every new cell of this column
        /// starts with this same empty instance rather than with null.
        /// </summary>
        public readonly double[] EmptyHistogram = new double[0];
        private Color FAverageColor;
        private Color FEndColor = Color.Black;
        private Color FLineColor = Color.Black;
        private byte FMargin = 2;
        private bool FShowAverage = false;
        private bool FShowMaxLine = true;
        private bool FShowXAxis = true;
        private int FSpacing = 1;
        private Color FStartColor = Color.Black;
        private Color FXAxisColor = Color.Black;
        private nxXAxisScalingValue XAxisScalingAttribute;
        private nxYAxisScalingValue YAxisScalingAttribute;
        #endregion Fields 

        #region Constructors (2) 

        /// <summary>
        /// Constructor.
        /// </summary>
        public nxHistogramColumn()
        {
            // Both scalings start at None. With None, the view's FindMaxValue takes the largest
            // value as the top of the value range.
            this.XAxisScaling = nxXAxisScalingValue.None;
            this.YAxisScaling = nxYAxisScalingValue.None;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="headerText">the title of the column</param>
        public nxHistogramColumn(string headerText)
            : this()
        {
            this.Header.Text = headerText;
        }
        #endregion Constructors 

        #region Properties (17) 

        /// <summary>
        /// Gets or sets the average color.
        /// </summary>
        /// <value>The average color.</value>
        [Category("Histogram")]
        public Color AverageColor
        {
            get { return FAverageColor; }
            set { FAverageColor = value; }
        }

        /// <summary>
        /// Gets the default value.
        /// </summary>
        /// <value>The default value.</value>
        [Description("Default Empty value.")]
        [Category("Histogram")]
        public override object DefaultValue
        {
            get { return this.EmptyHistogram; }
        }

        /// <summary>
        /// Color of the end of the Histogram Bars.
        /// </summary>
        [Description("End Color of the Histogram Bars.")]
        [Category("Histogram")]
        public Color EndColor
        {
            get { return this.FEndColor; }
            set { this.FEndColor = value; }
        }
        /// <summary>
        /// Color of the Line for the Maxima.
        /// </summary>
        [Description("Color of Line through the Maxima of the Histogram Bars.")]
        [Category("Histogram")]
        public Color LineColor
        {
            get { return this.FLineColor; }
            set { this.FLineColor = value; }
        }
        /// <summary>
        /// Margin of Histogram Bars.
        /// </summary>
        [DefaultValue(2)]
        public byte Margin
        {
            get { return this.FMargin; }
            set { this.FMargin = value; }
        }
        /// <summary>
        /// Flag to show the average for the values.
        /// </summary>
        [DefaultValue("false"), Category("Histogram")]
        public bool ShowAverage
        {
            get { return this.FShowAverage; }
            set { this.FShowAverage = value; }
        }
        /// <summary>
        /// Flag to show the Line for the Maxima.
        /// </summary>
        [DefaultValue("true"), Description("Show the Line through the Maxima of the Histogram Bars.")]
        [Category("Histogram")]
        public bool ShowMaxLine
        {
            get { return this.FShowMaxLine; }
            set { this.FShowMaxLine = value; }
        }
        /// <summary>
        /// Flag to show Scaling on x-Axis.
        /// </summary>
        [DefaultValue("true"), Category("Histogram")]
        public bool ShowXAxis
        {
            get { return this.FShowXAxis; }
            set { this.FShowXAxis = value; }
        }
        /// <summary>
        /// Spacing of Histogram Bars.
        /// </summary>
        [Description("Spacing between two Histogram Bars.")]
        [Category("Histogram")]
        public int Spacing
        {
            get { return this.FSpacing; }
            set { this.FSpacing = value; }
        }

        /// <summary>
        /// Gets or sets the color of the start.
        /// </summary>
        /// <value>The color of the start.</value>
        [Description("Start Color of the Histogram Bars."), Category("Histogram")]
        public Color StartColor
        {
            get { return FStartColor; }
            set { FStartColor = value; }
        }

        /// <summary>
        /// Gets the type of the value expected.
        /// </summary>
        /// <value>The type of the value.</value>
        [Description("Type of Data allowed for this Column."), Category("Histogram")]
        public override Type ValueType
        {
            get { return typeof(double[]); }
        }
        /// <summary>
        /// Color of the XAxis.
        /// </summary>
        [Category("Histogram")]
        public Color XAxisColor
        {
            get { return this.FXAxisColor; }
            set { this.FXAxisColor = value; }
        }
        /// <summary>
        /// Gets or sets the type of scaling that should be displayed on the X-Axis.
        /// </summary>
        /// <value>The type of scaling.</value>
        [Category("Histogram"), DefaultValue(nxXAxisScalingValue.None)]
        public nxXAxisScalingValue XAxisScaling
        {
            get { return this.XAxisScalingAttribute; }
            private set { this.XAxisScalingAttribute = value; }
        }
        /// <summary>
        /// Gets or sets the type of scaling that should be displayed on the Y-Axis.
        /// </summary>
        /// <value>The type of scaling.</value>
        [Category("Histogram"), DefaultValue(nxYAxisScalingValue.None)]
        public nxYAxisScalingValue YAxisScaling
        {
            get { return this.YAxisScalingAttribute; }
            private set { this.YAxisScalingAttribute = value; }
        }
        #endregion Properties 

        #region Methods (7) 

        // Public Methods (6) 

        /// <summary>
        /// Creates the column view.
        /// </summary>
        /// <returns></returns>
        public override InxColumnView CreateView()
        {
            return new nxHistogramColumnView();
        }

        /// <summary>
        /// Reads the XML as attribute.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public override void ReadXmlAsAttribute(XmlReader reader)
        {
            // Base attributes are read first, then the names WriteXmlAsAttribute writes. Colors
            // come back from the signed ARGB integers written there.
            base.ReadXmlAsAttribute(reader);
            this.FAverageColor = GetAttrAsColor(reader, "AverageColor");
            this.FEndColor = GetAttrAsColor(reader, "EndColor");
            this.FLineColor = GetAttrAsColor(reader, "LineColor");
            // The int is narrowed to byte by a cast, which wraps in the default unchecked context.
            // For example, 300 becomes 44.
            this.FMargin = (byte)reader.GetAttribute("Margin").GetSafeInt32Value();
            this.FShowAverage = reader.GetAttribute("ShowAverage").GetSafeBooleanValue();
            this.FShowMaxLine = reader.GetAttribute("ShowMaxLine").GetSafeBooleanValue();
            this.FSpacing = reader.GetAttribute("Spacing").GetSafeInt32Value();
            this.FStartColor = GetAttrAsColor(reader, "StartColor");
            this.FXAxisColor = GetAttrAsColor(reader, "XAxisColor");
            this.FShowXAxis = reader.GetAttribute("ShowXAxis").GetSafeBooleanValue();
            // XAxisScaling travels as its integer enum value. YAxisScaling is not part of the
            // attribute form.
            this.XAxisScaling = (nxXAxisScalingValue)reader.GetAttribute("XAxisScaling").GetSafeInt32Value();
        }

        /// <summary>
        /// Reads the XML as element.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public override void ReadXmlAsElement(XmlReader reader)
        {
            // The element form carries only the five colors, as children of the element. Margin,
            // spacing, flags and scaling keep whatever values they already have.
            base.ReadXmlAsElement(reader);
            reader.ReadStartElement();
            this.FAverageColor = GetElementDataAsColor(reader, "AverageColor");
            this.FEndColor = GetElementDataAsColor(reader, "EndColor");
            this.FLineColor = GetElementDataAsColor(reader, "LineColor");
            this.FStartColor = GetElementDataAsColor(reader, "StartColor");
            this.FXAxisColor = GetElementDataAsColor(reader, "XAxisColor");
        }

        /// <summary>
        /// Writes the XML as attribute.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public override void WriteXmlAsAttribute(XmlWriter writer)
        {
            base.WriteXmlAsAttribute(writer);
            // ToArgb packs alpha, red, green and blue into one signed int, so opaque colors write
            // negative numbers. For example, opaque black writes -16777216.
            writer.WriteAttributeString("AverageColor", this.FAverageColor.ToArgb().ToString());
            writer.WriteAttributeString("EndColor", this.FEndColor.ToArgb().ToString());
            writer.WriteAttributeString("LineColor", this.FLineColor.ToArgb().ToString());
            // Margin and Spacing are formatted with the current culture, matching how they are
            // read back.
            writer.WriteAttributeString("Margin", this.FMargin.ToString(System.Globalization.CultureInfo.CurrentCulture));
            writer.WriteAttributeString("ShowAverage", this.FShowAverage.ToString());
            writer.WriteAttributeString("ShowMaxLine", this.FShowMaxLine.ToString());
            writer.WriteAttributeString("Spacing", this.FSpacing.ToString(System.Globalization.CultureInfo.CurrentCulture));
            writer.WriteAttributeString("StartColor", this.FStartColor.ToArgb().ToString());
            writer.WriteAttributeString("XAxisColor", this.FXAxisColor.ToArgb().ToString());
            writer.WriteAttributeString("ShowXAxis", this.FShowXAxis.ToString());
            writer.WriteAttributeString("XAxisScaling", ((int)this.XAxisScaling).ToString());
        }

        /// <summary>
        /// Writes the XML as element.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public override void WriteXmlAsElement(XmlWriter writer)
        {
            base.WriteXmlAsElement(writer);
            writer.WriteElementString("AverageColor", this.FAverageColor.ToArgb().ToString());
            writer.WriteElementString("EndColor", this.FEndColor.ToArgb().ToString());
            writer.WriteElementString("LineColor", this.FLineColor.ToArgb().ToString());
            writer.WriteElementString("StartColor", this.FStartColor.ToArgb().ToString());
            writer.WriteElementString("XAxisColor", this.FXAxisColor.ToArgb().ToString());
        }
        /// <summary>
        /// The colour stored in attribute name as its ARGB value; Color.Empty when there is none.
        /// </summary>
        private static Color GetAttrAsColor(XmlReader reader, string name)
        {
            string s = reader.GetAttribute(name);
            return string.IsNullOrEmpty(s) ? Color.Empty : Color.FromArgb(int.Parse(s, System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The colour stored as the ARGB value in the element name that the reader stands on, which
        /// it then reads past; Color.Empty when the reader is on another element.
        /// </summary>
        private static Color GetElementDataAsColor(XmlReader reader, string name)
        {
            if (!reader.IsStartElement(name))
                return Color.Empty;
            return Color.FromArgb(reader.ReadElementContentAsInt());
        }

        /// <summary>
        /// Populates a histogram from a series of values (int[]).
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="min">The minimum.</param>
        /// <param name="max">The max.</param>
        /// <param name="noofbins">The noofbins.</param>
        /// <returns></returns>
        public static double[] Populate(int[] values, double min, double max, int noofbins)
        {
            // Null or empty input returns null, not a zero-filled array.
            if (values == null || values.Length == 0) return null;
            double[] result = new double[noofbins];
            double span = max - min;

            foreach (int Value in values)
            {
                // Bin index is noofbins*(v-min)/span, truncated toward zero. Example: min 0, max
                // 10, 5 bins, v 7 gives 3.5, so bin 3. v equal to max counts in the last bin, 4.
                // Truncation toward zero puts values less than one bin width below min (v -1 gives
                // -0.5, so 0) into bin 0.
                int index = Value == max ? noofbins - 1 : (int)((noofbins * ((double)(Value) - min)) / (span));
                // Out-of-range indexes are skipped silently, so the counts can total less than
                // values.Length.
                if ((index >= 0) && index < noofbins)
                    result[index]++;
            }
            return result;
        }

        /// <summary>
        /// Populates a histogram from a series of values (double[]).
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="min">The minimum.</param>
        /// <param name="max">The max.</param>
        /// <param name="noofbins">The noofbins.</param>
        /// <returns></returns>
        public static double[] Populate(double[] values, double min, double max, int noofbins)
        {
            // Same rules as the int[] overload: null or empty input returns null.
            if (values == null || values.Length == 0) return null;
            double[] result = new double[noofbins];
            double span = max - min;

            foreach (double Value in values)
            {
                // Same binning as the int[] overload: min 0, max 10, 5 bins maps 7.0 to bin 3 and
                // 10.0 to bin 4.
                int index = Value == max ? noofbins - 1 : (int)((noofbins * (Value - min)) / (span));
                if ((index >= 0) && index < noofbins)
                    result[index]++;
            }
            return result;
        }
        #endregion Methods 
    }
}
