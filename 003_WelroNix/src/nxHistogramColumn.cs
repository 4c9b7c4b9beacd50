/*
 * Defines a grid column whose cell values are double arrays drawn as histograms, holding the
 * colors, margin, spacing and show flags that nxHistogramColumnView reads when it paints.
 * CreateView pairs the column with that view, and ValueType and DefaultValue declare double[] data
 * with an empty array as default. The XML read and write overrides have empty bodies. The static
 * Populate overloads turn raw int or double samples into per-bin counts in the double[] form the
 * column takes.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Drawing;

namespace WelroNix
{
    [Description("Histogram Column")]
    public class nxHistogramColumn : nxUserColumn, InxHistogramColumm
    {
        /// <summary>
        /// A zero-length array per instance, returned as the column's DefaultValue; the view draws
        /// nothing for an array of length zero.
        /// </summary>
        public readonly double[] EmptyHistogram = new double[] { };

        #region Private Variables

        /// <summary>
        /// No initializer, so the average line uses Color.Empty until a color is set.
        /// </summary>
        private Color FAverageColor;
        private nxXAxisScalingValue FEnableXAxisScaling;
        private nxYAxisScalingValue FEnableYAxisScaling;
        private Color FEndColor = Color.Black;
        private Color FLineColor = Color.Black;
        /// <summary>
        /// Pixels the view removes from each side of the content rectangle before drawing; as a
        /// byte it ranges from 0 to 255.
        /// </summary>
        private byte FMargin = 2;
        private bool FShowAverage = false;
        private bool FShowMaxLine = true;
        private bool FShowXAxis = true;
        /// <summary>
        /// Pixels taken from each bar's width; the view still keeps bars at least 1 pixel wide.
        /// </summary>
        private int FSpacing = 1;
        private Color FStartColor = Color.Black;
        private Color FXAxisColor = Color.Black;
        #endregion

        /// <summary>
        /// Both scalings start at None; their setters are private, so only this class can change
        /// them.
        /// </summary>
        public nxHistogramColumn()
        {
            this.XAxisScaling = nxXAxisScalingValue.None;
            this.YAxisScaling = nxYAxisScalingValue.None;
        }

        public nxHistogramColumn(string headerText)
            : this()
        {
            this.Header.Text = headerText;
        }

        #region Public Properties

        [Category("Histogram")]
        public Color AverageColor
        {
            get { return this.FAverageColor; }
            set { this.FAverageColor = value; }
        }


        [Description("Default Empty value.")]
        [Category("Histogram")]
        public override object DefaultValue
        {
            get { return this.EmptyHistogram; }
        }


        [Category("Histogram")]
        [Description("End Color of the Histogram Bars.")]
        public Color EndColor
        {
            get { return this.FEndColor; }
            set { this.FEndColor = value; }
        }


        [Category("Histogram")]
        [Description("Color of Line through the Maxima of the Histogram Bars.")]
        public Color LineColor
        {
            get { return this.FLineColor; }
            set { this.FLineColor = value; }
        }


        [DefaultValue(2)]
        public byte Margin
        {
            get { return this.FMargin; }
            set { this.FMargin = value; }
        }


        [Category("Histogram")]
        [DefaultValue("false")]
        public bool ShowAverage
        {
            get { return this.FShowAverage; }
            set { this.FShowAverage = value; }
        }


        [Description("Show the Line through the Maxima of the Histogram Bars.")]
        [Category("Histogram")]
        [DefaultValue("true")]
        public bool ShowMaxLine
        {
            get { return this.FShowMaxLine; }
            set { this.FShowMaxLine = value; }
        }


        [Category("Histogram")]
        [DefaultValue("true")]
        public bool ShowXAxis
        {
            get { return this.FShowXAxis; }
            set { this.FShowXAxis = value; }
        }


        [Description("Spacing between two Histogram Bars.")]
        [Category("Histogram")]
        public int Spacing
        {
            get { return this.FSpacing; }
            set { this.FSpacing = value; }
        }


        [Description("Start Color of the Histogram Bars.")]
        [Category("Histogram")]
        public Color StartColor
        {
            get { return this.FStartColor; }
            set { this.FStartColor = value; }
        }


        [Description("Type of Data allowed for this Column.")]
        [Category("Histogram")]
        public override Type ValueType
        {
            get { return typeof(double[]); }
        }


        [Category("Histogram")]
        public Color XAxisColor
        {
            get { return this.FXAxisColor; }
            set { this.FXAxisColor = value; }
        }


        [Category("Histogram")]
        [DefaultValue(nxXAxisScalingValue.None)]
        public nxXAxisScalingValue XAxisScaling
        {
            get { return this.FEnableXAxisScaling; }
            private set { this.FEnableXAxisScaling = value; }
        }


        [Category("Histogram")]
        [DefaultValue(nxYAxisScalingValue.None)]
        public nxYAxisScalingValue YAxisScaling
        {
            get { return this.FEnableYAxisScaling; }
            private set { this.FEnableYAxisScaling = value; }
        }


        #endregion

        #region Public Methods

        /// <summary>
        /// Each call makes a new view, which reads this column's settings when it paints.
        /// </summary>
        public override InxColumnView CreateView()
        {
            return new nxHistogramColumnView();
        }


        public override void ReadXmlAsAttribute(XmlReader reader)
        {
        }

        public override void ReadXmlAsElement(XmlReader reader)
        {
        }

        public override void WriteXmlAsAttribute(XmlWriter writer)
        {
        }

        public override void WriteXmlAsElement(XmlWriter writer)
        {
        }
        /// <summary>
        /// Counts how many values fall into each of noofbins equal-width bins over min to max.
        /// Example: values {0, 5, 9}, min 0, max 10 and 5 bins give 5*0/10 = 0, 5*5/10 = 2.5 cut to
        /// 2, and 5*9/10 = 4.5 cut to 4, so the result is {1, 0, 1, 0, 1}.
        /// </summary>
        static public double[] Populate(int[] values, double min, double max, int noofbins)
        {
            // Summary:
            //     Provides the Histogram value from an array of values.
            // Parameters:
            //   values:
            //     Array of values from which the Histogram is populated.
            //   min:
            //     Minimum value for which the Histogram is populated.
            //   max:
            //     Maximum value for which the Histogram is populated.
            //   noofbins:
            //     Number of Histogram Bars.
            //prevent division with Zero
            if (noofbins == 0)
                noofbins = 1;
            // Keeps the divisor nonzero: min 3 and max 3 become the range 3 to 4.
            if (max == min)
                max = min + 1;
            Double[] newarray = new Double[noofbins];
            foreach (int i in values)
            {
                // The arithmetic is done in double, so int input cannot overflow here; the cast
                // truncates toward zero, so -0.5 gives 0 and -1.5 gives -1.
                int bin = (int)((noofbins * (i - min)) / (max - min));
                if (bin < 0)
                    bin = 0;
                // Values outside the range go to the end bins: with 5 bins over 0 to 10, a value
                // of 10 gives 5 and 12 gives 6, and both are counted in bin 4.
                if (bin >= noofbins)
                    bin = noofbins - 1;
                ++newarray[bin];
            }

            return newarray;
        }

        /// <summary>
        /// Same binning for double input. An empty values array returns all zeros, and a negative
        /// bin count makes the array allocation throw.
        /// </summary>
        static public double[] Populate(double[] values, double min, double max, int noofbins)
        {
            // Summary:
            //     Provides the Histogram value from an array of values.
            // Parameters:
            //   values:
            //     Array of values from which the Histogram is populated.
            //   min:
            //     Minimum value for which the Histogram is populated.
            //   max:
            //     Maximum value for which the Histogram is populated.
            //   noofbins:
            //     Number of Histogram Bars.
            //prevent division with Zero
            if (noofbins == 0)
                noofbins = 1;
            if (max == min)
                max = min + 1;
            Double[] newarray = new Double[noofbins];
            foreach (double i in values)
            {
                // Example: 9.99 over 0 to 10 with 5 bins gives 4.995, which is cut to bin 4.
                int bin = (int)((noofbins * (i - min)) / (max - min));
                if (bin < 0)
                    bin = 0;
                if (bin >= noofbins)
                    bin = noofbins - 1;
                ++newarray[bin];
            }

            return newarray;
        }
        #endregion
    }
}
