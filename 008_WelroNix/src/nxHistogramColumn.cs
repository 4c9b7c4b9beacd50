/*
 * A grid column type whose cell values are double[] histograms. It holds the drawing options that
 * nxHistogramColumnView reads: colours, spacing, axis, line and average flags, and the two scaling
 * modes. WriteXmlAsElement nests these options as attributes in a child element, and
 * ReadXmlAsElement finds that element and reads them back; flags left at their defaults are not
 * written and come back from the reader's default arguments. The static Populate methods count raw
 * values into equal-width bins to build such an array.
 */
using System;
using System.Drawing;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// Cell values must be double[]: ValueType says so, and DefaultValue is an empty array.
    /// </summary>
    [Description("Histogram Column")]
    public class nxHistogramColumn : nxUserColumn, InxHistogramColumm
    {
        /// <summary>
        /// Has no initializer, so it starts as Color.Empty, unlike the other colours, which start
        /// as black.
        /// </summary>
        Color FAverageColor;
        /// <summary>
        /// A zero-length array held by each column instance and returned by DefaultValue, so every
        /// default cell of one column refers to the same array.
        /// </summary>
        public readonly double[] EmptyHistogram = new double[0];
        Color FEndColor = Color.Black;
        Color FLineColor = Color.Black;
        /// <summary>
        /// The writer leaves Margin out when it is 0 and the reader treats a missing Margin as 0.
        /// Both 0 and the initial 2 therefore survive a save and reload.
        /// </summary>
        byte FMargin = 2;
        bool FShowAverage = false;
        bool FShowMaxLine = true;
        bool FShowXAxis = true;
        /// <summary>
        /// The view uses Spacing as a left and right inset for each bar.
        /// </summary>
        int FSpacing = 1;
        Color FStartColor = Color.Black;
        Color FXAxisColor = Color.Black;
        /// <summary>
        /// Only the constructor assigns this (through the private setter), and the view uses it to
        /// choose its maximum.
        /// </summary>
        nxXAxisScalingValue FXAxisScaling;
        nxYAxisScalingValue FYAxisScaling;

        // Constructors
        public nxHistogramColumn()
            : base()
        {
            // The setters are private and nothing else in this class assigns them, so both scaling
            // modes stay None after construction.
            XAxisScaling = nxXAxisScalingValue.None;
            YAxisScaling = nxYAxisScalingValue.None;
        }

        public nxHistogramColumn(string headerText)
            : this()
        {
            Header.Text = headerText;
        }

        // Properties
        [Category("Histogram")]
        public Color AverageColor
        {
            get
            {
                return FAverageColor;
            }
            set
            {
                FAverageColor = value;
            }
        }

        /// <summary>
        /// Returns the column's shared EmptyHistogram instance, not a new array.
        /// </summary>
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
            get
            {
                return FEndColor;
            }
            set
            {
                FEndColor = value;
            }
        }

        [Category("Histogram")]
        [Description("Color of Line through the Maxima of the Histogram Bars.")]
        public Color LineColor
        {
            get
            {
                return FLineColor;
            }
            set
            {
                FLineColor = value;
            }
        }

        [DefaultValue(2)]
        public byte Margin
        {
            get
            {
                return FMargin;
            }
            set
            {
                FMargin = value;
            }
        }

        [Category("Histogram")]
        [DefaultValue("false")]
        public bool ShowAverage
        {
            get
            {
                return FShowAverage;
            }
            set
            {
                FShowAverage = value;
            }
        }

        [Category("Histogram")]
        [DefaultValue("true")]
        [Description("Show the Line through the Maxima of the Histogram Bars.")]
        public bool ShowMaxLine
        {
            get
            {
                return FShowMaxLine;
            }
            set
            {
                FShowMaxLine = value;
            }
        }

        [Category("Histogram")]
        [DefaultValue("true")]
        public bool ShowXAxis
        {
            get
            {
                return FShowXAxis;
            }
            set
            {
                FShowXAxis = value;
            }
        }

        /// <summary>
        /// The view starts each bar Spacing pixels into its bin and makes it 2*Spacing narrower.
        /// For example, a bin width of 10 and a Spacing of 1 give a bar 8 px wide. A Spacing of
        /// half the bin width or more leaves a bar with zero or negative width.
        /// </summary>
        [Category("Histogram")]
        [Description("Spacing between two Histogram Bars.")]
        public int Spacing
        {
            get
            {
                return FSpacing;
            }
            set
            {
                FSpacing = value;
            }
        }

        [Category("Histogram")]
        [Description("Start Color of the Histogram Bars.")]
        public Color StartColor
        {
            get
            {
                return FStartColor;
            }
            set
            {
                FStartColor = value;
            }
        }

        /// <summary>
        /// Fixed to double[]; the view draws nothing for a value of any other type.
        /// </summary>
        [Category("Histogram")]
        [Description("Type of Data allowed for this Column.")]
        public override Type ValueType
        {
            get { return typeof(double[]); }
        }

        [Category("Histogram")]
        public Color XAxisColor
        {
            get
            {
                return FXAxisColor;
            }
            set
            {
                FXAxisColor = value;
            }
        }

        /// <summary>
        /// The view tests for LargestBar and LargeBar; any other value makes it use a span computed
        /// from a one-unit date step.
        /// </summary>
        [Category("Histogram")]
        [DefaultValue(nxXAxisScalingValue.None)]
        public nxXAxisScalingValue XAxisScaling
        {
            get
            {
                return FXAxisScaling;
            }
            private set
            {
                FXAxisScaling = value;
            }
        }

        /// <summary>
        /// The view tests this value as a bit mask against EachSameAndLargestBar to decide whether
        /// bars use the full content height.
        /// </summary>
        [Category("Histogram")]
        [DefaultValue(nxYAxisScalingValue.None)]
        public nxYAxisScalingValue YAxisScaling
        {
            get
            {
                return FYAxisScaling;
            }
            private set
            {
                FYAxisScaling = value;
            }
        }

        // Methods
        public override InxColumnView CreateView()
        {
            // Each call returns a new view; the cells editor calls it only to show the view's type
            // name.
            return new nxHistogramColumnView();
        }

        /// <summary>
        /// Reads the base attributes first. Missing attributes fall back to these defaults: Margin
        /// 0, ShowMaxLine true, ShowXAxis true, Spacing 0 and ShowAverage false. The colours are
        /// converted with no default argument.
        /// </summary>
        public override void ReadXmlAsAttribute(XmlReader reader)
        {
            base.ReadXmlAsAttribute(reader);
            Margin = convert_StrToByte(reader.GetAttribute("Margin"), 0);
            ShowMaxLine = convert_StrToBool(reader.GetAttribute("ShowMaxLine"), true);
            ShowXAxis = convert_StrToBool(reader.GetAttribute("ShowXAxis"), true);
            Spacing = convert_StrToInt32(reader.GetAttribute("Spacing"), 0);
            LineColor = convert_StrToColor(reader.GetAttribute("LineColor"));
            StartColor = convert_StrToColor(reader.GetAttribute("StartColor"));
            EndColor = convert_StrToColor(reader.GetAttribute("EndColor"));
            AverageColor = convert_StrToColor(reader.GetAttribute("AverageColor"));
            ShowAverage = convert_StrToBool(reader.GetAttribute("ShowAverage"), false);
            XAxisColor = convert_StrToColor(reader.GetAttribute("XAxisColor"));
        }

        /// <summary>
        /// After the base element is read, the reader moves ahead, skipping non-element nodes, to
        /// the first element named nxUserColumn.XmlElementName, reads its attributes and stops. If
        /// no such element follows, the loop reads through the rest of the input.
        /// </summary>
        public override void ReadXmlAsElement(XmlReader reader)
        {
            base.ReadXmlAsElement(reader);
            if (!reader.IsEmptyElement)
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element: break;
                        default: continue;
                    }

                    if (reader.Name == nxUserColumn.XmlElementName)
                    {
                        ReadXmlAsAttribute(reader);
                        return;
                    }
                }
        }

        /// <summary>
        /// All colours are always written, resolved against the grid's known colours when the
        /// column belongs to a grid. The numeric and boolean options are written only when they
        /// differ from the defaults used by ReadXmlAsAttribute.
        /// </summary>
        public override void WriteXmlAsAttribute(XmlWriter writer)
        {
            base.WriteXmlAsAttribute(writer);
            writer.WriteAttributeString("AverageColor", nxControlParser.ColorToString(ref FAverageColor, Grid == null ? null : Grid.KnownColors));
            writer.WriteAttributeString("EndColor", nxControlParser.ColorToString(ref FEndColor, Grid == null ? null : Grid.KnownColors));
            writer.WriteAttributeString("LineColor", nxControlParser.ColorToString(ref FLineColor, Grid == null ? null : Grid.KnownColors));

            writer.WriteAttributeString("StartColor", nxControlParser.ColorToString(ref FStartColor, Grid == null ? null : Grid.KnownColors));
            writer.WriteAttributeString("XAxisColor", nxControlParser.ColorToString(ref FXAxisColor, Grid == null ? null : Grid.KnownColors));
            if (Margin != 0) writer.WriteAttributeString("Margin", nxControlParser.ByteToString(Margin));
            if (ShowAverage != false) writer.WriteAttributeString("ShowAverage", nxControlParser.BoolToString(ShowAverage));
            if (ShowMaxLine != true) writer.WriteAttributeString("ShowMaxLine", nxControlParser.BoolToString(ShowMaxLine));
            if (ShowXAxis != true) writer.WriteAttributeString("ShowXAxis", nxControlParser.BoolToString(ShowXAxis));
            if (Spacing != 0) writer.WriteAttributeString("Spacing", nxControlParser.Int32ToString(Spacing));
        }

        /// <summary>
        /// Pairs with ReadXmlAsElement: first the base content, then a child element named
        /// XmlElementName that holds this column's attributes.
        /// </summary>
        public override void WriteXmlAsElement(XmlWriter writer)
        {
            base.WriteXmlAsElement(writer);
            writer.WriteStartElement(nxUserColumn.XmlElementName);
            WriteXmlAsAttribute(writer);
            writer.WriteEndElement();
        }

        // Class Methods
        public static double[] Populate(int[] values, double min, double max, int noofbins)
        {
            // Example: values {0,1,2,5,7}, min 0, max 4 and 2 bins give a bin size of 2, with bins
            // [0,2] and [2,4]. The values 0, 1 and 2 go to bin 0, while 5 and 7 fall outside both
            // bins, so the result is {3,0}. A noofbins of 0 returns an empty array; a negative
            // noofbins throws when the array is created.
            int i, j;
            int val;
            int max_i = values.Length - 1;
            int max_j = noofbins - 1;
            // A floating-point bin width, so the last bin's upper bound is min + binsize *
            // noofbins, which can differ from max by rounding.
            double binsize = (max - min) / noofbins;
            double[] result = new double[noofbins];

            for (i = 0; i <= max_i; i++)
            {
                val = values[i];
                for (j = 0; j <= max_j; j++)
                {
                    double lowerBounds = min + binsize * j;
                    double upperBounds = min + binsize * (j + 1);

                    // Both bounds are inclusive, but a value lying exactly on a shared edge (such
                    // as 2 above) is counted only in the lower of the two bins. Values outside [min, max]
                    // are not counted at all.
                    if (val >= lowerBounds && val <= upperBounds)
                    {
                        result[j] += 1;
                        break;
                    }
                }
            }

            return result;
        }

        public static double[] Populate(double[] values, double min, double max, int noofbins)
        {
            int i, j;
            double val;
            int max_i = values.Length - 1;
            int max_j = noofbins - 1;
            double binsize = (max - min) / noofbins;
            double[] result = new double[noofbins];

            for (i = 0; i <= max_i; i++)
            {
                val = values[i];
                for (j = 0; j <= max_j; j++)
                {
                    double lowerBounds = min + binsize * j;
                    double upperBounds = min + binsize * (j + 1);

                    // Uses the same bin search as the int overload. A NaN value fails both
                    // comparisons in every bin and is never counted.
                    if (val >= lowerBounds && val <= upperBounds)
                    {
                        result[j] += 1;
                        break;
                    }
                }
            }

            return result;
        }
    }
}
