/*
 * Defines a grid column whose cell values are arrays of doubles, drawn as histograms by the
 * nxHistogramColumnView that CreateView returns. The column stores only drawing settings (colors,
 * margin, spacing, axis and line flags), which the view reads through InxHistogramColumm. Its XML
 * overrides pass straight through to the base class. The two static Populate overloads count
 * values into bins and produce the double[] a cell can hold.
 */
namespace WelroNix
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Xml;

    [Description("Histogram Column")]
    public class nxHistogramColumn : nxUserColumn, InxHistogramColumm
    {
        /// <summary>
        /// Shared zero-length array. DefaultValue does not use it and returns a fresh empty array
        /// on each call, so callers never share one instance.
        /// </summary>
        public readonly double[] EmptyHistogram = new double[0];
        private Color FAverageColor;
        private Color FEndColor = Color.Black;
        private Color FLineColor = Color.Black;
        /// <summary>
        /// Gap in pixels kept inside every side of the cell; as a byte it ranges from 0 to 255.
        /// </summary>
        private byte FMargin = 2;
        private bool FShowAverage = false;
        private bool FShowMaxLine = true;
        private bool FShowXAxis = true;
        /// <summary>
        /// Pixels taken off each bar's width, leaving that gap before the next bar.
        /// </summary>
        private int FSpacing = 1;
        private Color FStartColor = Color.Black;
        private Color FXAxisColor = Color.Black;

        /// <summary>
        /// Both axis scalings start as None and, having private setters, can only change inside
        /// this class.
        /// </summary>
        public nxHistogramColumn()
        {
            XAxisScaling = nxXAxisScalingValue.None;
            YAxisScaling = nxYAxisScalingValue.None;
        }

        /// <summary>
        /// Sets the header text after the default constructor has set the scalings.
        /// </summary>
        public nxHistogramColumn(string headerText)
            : this()
        {
            this.Header.Text = headerText;
        }

        [Category("Histogram")]
        public Color AverageColor
        {
            get
            {
                return this.FAverageColor;
            }
            set
            {
                this.FAverageColor = value;
            }
        }

        [Category("Histogram"), Description("Default Empty value.")]
        public override object DefaultValue
        {
            get
            {
                return new double[0];
            }
        }

        [Description("End Color of the Histogram Bars."), Category("Histogram")]
        public Color EndColor
        {
            get
            {
                return this.FEndColor;
            }
            set
            {
                this.FEndColor = value;
            }
        }

        [Description("Color of Line through the Maxima of the Histogram Bars."), Category("Histogram")]
        public Color LineColor
        {
            get
            {
                return this.FLineColor;
            }
            set
            {
                this.FLineColor = value;
            }
        }

        [DefaultValue(2)]
        public byte Margin
        {
            get
            {
                return this.FMargin;
            }
            set
            {
                this.FMargin = value;
            }
        }

        [DefaultValue("false"), Category("Histogram")]
        public bool ShowAverage
        {
            get
            {
                return this.FShowAverage;
            }
            set
            {
                this.FShowAverage = value;
            }
        }

        [Description("Show the Line through the Maxima of the Histogram Bars."), Category("Histogram"), DefaultValue("true")]
        public bool ShowMaxLine
        {
            get
            {
                return this.FShowMaxLine;
            }
            set
            {
                this.FShowMaxLine = value;
            }
        }

        [Category("Histogram"), DefaultValue("true")]
        public bool ShowXAxis
        {
            get
            {
                return this.FShowXAxis;
            }
            set
            {
                this.FShowXAxis = value;
            }
        }

        [Category("Histogram"), Description("Spacing between two Histogram Bars.")]
        public int Spacing
        {
            get
            {
                return this.FSpacing;
            }
            set
            {
                this.FSpacing = value;
            }
        }

        [Description("Start Color of the Histogram Bars."), Category("Histogram")]
        public Color StartColor
        {
            get
            {
                return this.FStartColor;
            }
            set
            {
                this.FStartColor = value;
            }
        }

        /// <summary>
        /// The view casts cell values to this array type when it looks up the value under the
        /// mouse.
        /// </summary>
        [Description("Type of Data allowed for this Column."), Category("Histogram")]
        public override Type ValueType
        {
            get
            {
                return typeof(double[]);
            }
        }

        [Category("Histogram")]
        public Color XAxisColor
        {
            get
            {
                return this.FXAxisColor;
            }
            set
            {
                this.FXAxisColor = value;
            }
        }

        [Category("Histogram"), DefaultValue(nxXAxisScalingValue.None)]
        public nxXAxisScalingValue XAxisScaling { get; private set; }

        [DefaultValue(nxYAxisScalingValue.None), Category("Histogram")]
        public nxYAxisScalingValue YAxisScaling { get; private set; }

        /// <summary>
        /// The view receives this column as its Model and reads every drawing setting back through
        /// it.
        /// </summary>
        public override InxColumnView CreateView()
        {
            return new nxHistogramColumnView { Model = this };
        }

        public override void ReadXmlAsAttribute(XmlReader reader)
        {
            base.ReadXmlAsAttribute(reader);
        }

        public override void ReadXmlAsElement(XmlReader reader)
        {
            base.ReadXmlAsElement(reader);
        }

        public override void WriteXmlAsAttribute(XmlWriter writer)
        {
            base.WriteXmlAsAttribute(writer);
        }

        public override void WriteXmlAsElement(XmlWriter writer)
        {
            base.WriteXmlAsElement(writer);
        }

        /// <summary>
        /// Counts each value within [min, max] into one of noofbins + 1 slots, each (max - min) /
        /// noofbins wide, so max itself fills the extra last slot. Example: min 0, max 10 and
        /// noofbins 5 give width 2; then 3 goes to slot 1, 10 goes to slot 5, and 11 is skipped.
        /// </summary>
        public static double[] Populate(int[] values, double min, double max, int noofbins)
        {
            double[] res = new double[Math.Abs(noofbins) + 1];
            // With noofbins zero binsize becomes infinity. With min equal to max every value
            // kept below goes to slot 0.
            var binsize = (max - min) / noofbins;
            foreach (int value in values)
            {
                if ((value < min) || (value > max)) continue;
                int id = max == min ? 0 : (int)((value - min) / binsize);
                // Keeps the index within the array, whose length is noofbins + 1 for a
                // non-negative count.
                if (id > noofbins) continue;
                res[id]++;
            }
            return res;
        }

        /// <summary>
        /// Unlike the int overload, this divides the range by noofbins + 1. Example: min 0, max 10,
        /// noofbins 4 gives binsize 2, so 9.9 goes to slot 4, and max itself, which would compute
        /// 5, counts in slot 4 too.
        /// </summary>
        public static double[] Populate(double[] values, double min, double max, int noofbins)
        {
            double[] res = new double[Math.Abs(noofbins) + 1];
            var binsize = (max - min) / (noofbins + 1);
            foreach (double value in values)
            {
                // Values outside [min, max] are skipped and counted nowhere.
                if ((value < min) || (value > max)) continue;
                int id = value == max ? noofbins : (int)((value - min) / binsize);
                if (id > noofbins) continue;
                res[id]++;
            }
            return res;
        }
    }
}
