/*
 * Defines a grid column whose histogram settings (bar colours, line and axis colours, margin,
 * spacing, flags and axis scaling) live in plain fields exposed as designer properties. The column
 * creates an nxHistogramColumnView for display, and its XML read and write overrides pass straight
 * to the base class. Two static Populate overloads sort values into a fixed number of equal-width
 * bins between min and max. The int overload returns raw counts; the double overload returns
 * percentages and marks bins hit by NaN or infinite values.
 */
#region Using Directives


using System;

using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using Microsoft.Win32;
using System.Xml;

#endregion

namespace WelroNix
{
	[Description("Histogram Column")]
	public class nxHistogramColumn : nxUserColumn, InxHistogramColumm
	{
        #region Fields (13)

        private Color FAverageColor;
        /// <summary>
        /// A zero-length array that DefaultValue hands out; being empty, its contents cannot be
        /// altered through it.
        /// </summary>
        public readonly double[] EmptyHistogram = new double[0];
        private Color FEndColor = Color.Black;
        private Color FLineColor = Color.Black;
        private byte FMargin = 2;
        private bool FShowAverage = false;
        private bool FShowMaxLine = true;
        private bool FShowXAxis = true;
        private int FSpacing = 1;
        private Color FStartColor = Color.Black;
        private Color FXAxisColor = Color.Black;
        private nxXAxisScalingValue fxXAxisScalingvalue;
        private nxYAxisScalingValue fxYAxisScalingvalue;

        #endregion Fields

        #region Constructors (2)

        /// <summary>
        /// Both scaling values start as None and have private setters, so only this class can
        /// change them.
        /// </summary>
        public nxHistogramColumn()
        {
            XAxisScaling = nxXAxisScalingValue.None;
            YAxisScaling = nxYAxisScalingValue.None;
        }

        public nxHistogramColumn(string headerText)
            : this()
        {
			Header.Text = headerText;
		}

        #endregion Constructors

        #region Properties (14)
        [Category("Histogram")]
        public Color AverageColor
        {
            get { return FAverageColor; }
            set { FAverageColor = value; }
        }

		[Category("Histogram")]
        [Description("Default Empty value.")]
        public override object DefaultValue
        {
            // Returns the same array instance on every call.
            get { return EmptyHistogram; }
		}

		[Category("Histogram")]
        [Description("End Color of the Histogram Bars.")]
        public Color EndColor
		{
            get { return FEndColor; }
            set { FEndColor = value; }
		}

		[Category("Histogram")]
        [Description("Color of Line through the Maxima of the Histogram Bars.")]
        public Color LineColor
        {
			get { return FLineColor; }
            set { FLineColor = value; }
        }

        [DefaultValue(2)]
		public byte Margin
		{
			get { return FMargin; }
            set { FMargin = value; }
		}

        [Category("Histogram")]
        [DefaultValue("false")]
        public bool ShowAverage
        {
            get { return FShowAverage; }
            set { FShowAverage = value; }
        }

        [Category("Histogram")]
        [Description("Show the Line through the Maxima of the Histogram Bars.")]
        [DefaultValue("true")]
        public bool ShowMaxLine
		{
            get { return FShowMaxLine; }
            set { FShowMaxLine = value; }
		}

        [Category("Histogram")]
        [DefaultValue("true")]
        public bool ShowXAxis
		{
            get { return FShowXAxis; }
            set { FShowXAxis = value; }
		}

		[Category("Histogram")]
        [Description("Spacing between two Histogram Bars.")]
        public int Spacing
		{
            get { return FSpacing; }
            set { FSpacing = value; }
		}

		[Category("Histogram")]
        [Description("Start Color of the Histogram Bars.")]
        public Color StartColor
		{
            get { return FStartColor; }
            set { FStartColor = value; }
		}

		[Category("Histogram")]
        [Description("Type of Data allowed for this Column.")]
        public override Type ValueType
        {
			// Reports int[] as the cell value type.
			get { return typeof(int[]); }
		}
        [Category("Histogram")]
        public Color XAxisColor
        {
            get { return FXAxisColor; }
            set { FXAxisColor = value; }
        }

        [Category("Histogram")]
        [DefaultValue(nxXAxisScalingValue.None)]
        public nxXAxisScalingValue XAxisScaling
		{
            get { return fxXAxisScalingvalue; }
            private set { fxXAxisScalingvalue = value; }
		}

		[DefaultValue(nxYAxisScalingValue.None)]
        [Category("Histogram")]
        public nxYAxisScalingValue YAxisScaling
		{
            get { return fxYAxisScalingvalue; }
            private set { fxYAxisScalingvalue = value; }
        }

        #endregion Properties

        #region Methods (7)

        public override InxColumnView CreateView()
        {
            return new nxHistogramColumnView();
        }

		/// <summary>
		/// Each XML read and write override calls only the base implementation.
		/// </summary>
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
        /// Counts values per bin. The step is (max - min) / noofbins, and each value goes to
        /// (int)((v - min) / step), clamped to 0 to noofbins - 1. With min 0, max 10 and 5 bins the
        /// step is 2, so 7 lands in bin 3, 10 is clamped to 4, and -3 truncates to -1 and is
        /// clamped to 0. The value noofbins must be positive: with 0 the clamp produces -1 and
        /// indexing throws.
        /// </summary>
        public static double[] Populate(int[] values, double min, double max, int noofbins)
        {
            double[] bins = new double[noofbins];

            double fStepSize = (max - min) / noofbins;

            //first pass to collect the counts
            foreach (int iValue in values)
            {
                //move the value so the range of distribution starts from zero
                double itemp = iValue - min;

                //calculate the histogram bin
                int ibin = (int)(itemp / fStepSize);

                //check if the values are on edge of range
                if (ibin < 0) ibin = 0;
                // Values at or above max fall into the last bin.
                if (ibin >= noofbins) ibin = noofbins - 1 ;

                //finally raise the bin count
                bins[ibin] += 1;
            }

            return bins;
        }

        /// <summary>
        /// Same binning as the int overload, but counts become percentages of values.Length. A bin
        /// touched by a NaN or infinite value reports NaN instead of its percentage.
        /// </summary>
        public static double[] Populate(double[] values, double min, double max, int noofbins)
        {
            double[] bins = new double[noofbins];
            bool[] nanBins = new bool[noofbins];

            double totalWidth = max - min;
            double fStepSize = totalWidth / noofbins;

            //first pass to collect the counts
            foreach (double dValue in values)
            {
                //move the value so the range of distribution starts from zero
                double dtemp = dValue - min;

                //calculate the histogram bin
                int ibin = (int)(dtemp / fStepSize);

                //check if the value is NaN or infinite 
                if (Double.IsInfinity(dValue) || Double.IsNaN(dValue))
                {
                    // The int conversion of a NaN or infinite quotient is an unspecified value, so
                    // this range check decides whether any bin is marked. The value itself is
                    // never counted.
                    if (ibin >= 0 && ibin < noofbins) nanBins[ibin] = true;
                    continue;
                }

                //check if the values are on edge of range
                if (ibin < 0) ibin = 0;
                if (ibin >= noofbins) ibin = noofbins - 1;

                //finally raise the bin count
                bins[ibin] += 1;
            }

            //second pass to convert counts into number between 0 and 100
            double dScale = 100.0/(double)values.Length;
            // Divisor values.Length includes the skipped NaN and infinite values, so 2 of 4 values
            // in a bin gives 50. An empty array makes dScale infinite, turning every zero count
            // into NaN.
            for(int i=0;i<noofbins;i++)
            {
                bins[i] = (nanBins[i] ? Double.NaN : (double)bins[i] * dScale);
            }

            return bins;

        }

        #endregion Methods

    }
}
