/*
 * Defines a grid column whose cells hold numeric data drawn as a histogram, with settings for bar
 * start and end colors, a line through the bar maxima, an average line, the x-axis, margin and
 * spacing. Every property accessor, the view factory, the four XML read/write overrides and both
 * static Populate overloads have no body of their own. Each fetches an object from Module.Invoke
 * by a fixed integer index, casts it through object to one of the private delegate types at the
 * end of the class, and calls it, passing this first for instance members. If the index yields a
 * different delegate type, the cast throws InvalidCastException at run time. Both constructors set
 * the two axis scalings to None before anything else.
 */
using System;
using System.Xml;
using System.ComponentModel;
using System.Drawing.Design;

namespace WelroNix {
    /// <summary>
    /// Column that Contains a Histogram Representation of Numerical Data
    /// </summary>
    [Description("Histogram Column")]
    public class nxHistogramColumn : nxUserColumn, InxHistogramColumm {
        /// <summary>
        /// Backing fields with their starting values; the accessors below never touch them directly
        /// and reach this instance's state only by passing this to the indexed delegates.
        /// </summary>
        private System.Drawing.Color FAverageColor;
        /// <summary>
        /// Zero-length array created once per column; readonly stops the reference being replaced,
        /// and an array of length 0 has no elements to change.
        /// </summary>
        public readonly double[] EmptyHistogram = new double[0];
        private System.Drawing.Color FEndColor = System.Drawing.Color.Black;
        private System.Drawing.Color FLineColor = System.Drawing.Color.Black;
        /// <summary>
        /// Starts at 2, the same value as the DefaultValue(2) on Margin, so a property grid treats
        /// 2 as unchanged and offers no reset.
        /// </summary>
        private byte FMargin = 2;
        private bool FShowAverage = false;
        private bool FShowMaxLine = true;
        private bool FShowXAxis = true;
        /// <summary>
        /// Starts at 1; Spacing carries no DefaultValue attribute, so a property grid has no
        /// default to compare it against.
        /// </summary>
        private int FSpacing = 1;
        private System.Drawing.Color FStartColor = System.Drawing.Color.Black;
        private System.Drawing.Color FXAxisColor = System.Drawing.Color.Black;
        /// <summary>
        /// The scaling fields have no initializer; the constructor assigns None through the
        /// properties instead.
        /// </summary>
        private nxXAxisScalingValue FXAxisScaling;
        private nxYAxisScalingValue FYAxisScaling;
        /// <summary>
        /// Create a New Instance of the HistogramColumn with default Settings
        /// </summary>
        public nxHistogramColumn() {
            // Assigned through the private setters, so the value goes to the indexed delegate like
            // any other set. Within this class the constructor is the only code that assigns
            // either scaling.
            XAxisScaling = nxXAxisScalingValue.None;
            YAxisScaling = nxYAxisScalingValue.None;
        }
        /// <summary>
        /// Create a New Instance of the HistogramColumn and sets the Header Text to the
        /// specified Text
        /// </summary>
        /// <param name="headerText">Text of the Column Header</param>
        public nxHistogramColumn(string headerText) :
            this() {
            // this() has already run, so both scalings are None before the header text inherited
            // from the base column is set.
            Header.Text = headerText;
        }

        /// <summary>
        /// Unlike most Histogram properties, AverageColor has no Description, so a property grid
        /// shows no help text for it.
        /// </summary>
        [Category("Histogram")]
        public System.Drawing.Color AverageColor {
            get {
                // Getter and setter use neighbouring indices (796 read, 797 write), a pairing that
                // repeats for every read/write property below.
                return ((AverageColorGetter)(object)Module.Invoke.Invoke(796)).Invoke(this);
            }
            set {
                ((AverageColorSetter)(object)Module.Invoke.Invoke(797)).Invoke(this, value);
            }
        }


        /// <summary>
        /// Default Value for empty Cells
        /// </summary>
        [Category("Histogram")]
        [Description("Default Empty value.")]
        public override object DefaultValue {
            get {
                // Read-only override of the base default; there is no setter, so the empty-cell
                // value comes only from delegate 798.
                return ((DefaultValueGetter)(object)Module.Invoke.Invoke(798)).Invoke(this);
            }
        }

        /// <summary>
        /// End Color of the Histogram Bars
        /// </summary>
        [Category("Histogram")]
        [Description("End Color of the Histogram Bars.")]
        public System.Drawing.Color EndColor {
            get {
                return ((EndColorGetter)(object)Module.Invoke.Invoke(799)).Invoke(this);
            }
            set {
                ((EndColorSetter)(object)Module.Invoke.Invoke(800)).Invoke(this, value);
            }
        }

        /// <summary>
        /// Color of the Line through the Maxima of the Histogram Bars
        /// </summary>

        [Category("Histogram")]
        [Description("Color of Line through the Maxima of the Histogram Bars.")]
        public System.Drawing.Color LineColor {
            get {
                // LineColor is read and written through indices 801 and 802 by the same
                // getter/setter pattern.
                return ((LineColorGetter)(object)Module.Invoke.Invoke(801)).Invoke(this);
            }
            set {
                ((LineColorSetter)(object)Module.Invoke.Invoke(802)).Invoke(this, value);
            }
        }

        /// <summary>
        /// Margin of the Histogram
        /// </summary>
        [DefaultValue(2)]
        public byte Margin {
            get {
                // Margin is a byte, so only 0 to 255 can be passed. It has no Category attribute,
                // so a property grid lists it outside the Histogram group.
                return ((MarginGetter)(object)Module.Invoke.Invoke(803)).Invoke(this);
            }
            set {
                ((MarginSetter)(object)Module.Invoke.Invoke(804)).Invoke(this, value);
            }
        }

        /// <summary>
        /// Show the Average Line
        /// </summary>
        [DefaultValue("false")]
        [Category("Histogram")]
        public bool ShowAverage {
            get {
                // ShowAverage reads and writes through indices 805 and 806.
                return ((ShowAverageGetter)(object)Module.Invoke.Invoke(805)).Invoke(this);
            }
            set {
                ((ShowAverageSetter)(object)Module.Invoke.Invoke(806)).Invoke(this, value);
            }
        }

        /// <summary>
        /// Show the Line through the Maxima of the Histogram Bars
        /// </summary>
        [Description("Show the Line through the Maxima of the Histogram Bars.")]
        [DefaultValue("true")]
        [Category("Histogram")]
        public bool ShowMaxLine {
            get {
                // ShowMaxLine reads and writes through indices 807 and 808.
                return ((ShowMaxLineGetter)(object)Module.Invoke.Invoke(807)).Invoke(this);
            }
            set {
                ((ShowMaxLineSetter)(object)Module.Invoke.Invoke(808)).Invoke(this, value);
            }
        }

        /// <summary>
        /// Show the X-Axis
        /// </summary>
        [DefaultValue("true")]
        [Category("Histogram")]
        public bool ShowXAxis {
            get {
                // ShowXAxis reads and writes through indices 809 and 810.
                return ((ShowXAxisGetter)(object)Module.Invoke.Invoke(809)).Invoke(this);
            }
            set {
                ((ShowXAxisSetter)(object)Module.Invoke.Invoke(810)).Invoke(this, value);
            }
        }


        /// <summary>
        /// Horizontal Space between two Histogram Bars
        /// </summary>
        [Description("Spacing between two Histogram Bars.")]
        [Category("Histogram")]
        public int Spacing {
            get {
                // Spacing is a plain int; this accessor passes any value, negative included,
                // straight to the delegate without checking it.
                return ((SpacingGetter)(object)Module.Invoke.Invoke(811)).Invoke(this);
            }
            set {
                ((SpacingSetter)(object)Module.Invoke.Invoke(812)).Invoke(this, value);
            }
        }

        /// <summary>
        /// Start Color of the Histogram Bars
        /// </summary>
        [Description("Start Color of the Histogram Bars.")]
        [Category("Histogram")]
        public System.Drawing.Color StartColor {
            get {
                return ((StartColorGetter)(object)Module.Invoke.Invoke(813)).Invoke(this);
            }
            set {
                ((StartColorSetter)(object)Module.Invoke.Invoke(814)).Invoke(this, value);
            }
        }

        /// <summary>
        /// ValueType of the allowed Data for this Column
        /// </summary>
        [Category("Histogram")]
        [Description("Type of Data allowed for this Column.")]
        public override Type ValueType {
            get {
                // Read-only override that returns the permitted cell data type from delegate 815;
                // there is no setter.
                return ((ValueTypeGetter)(object)Module.Invoke.Invoke(815)).Invoke(this);
            }
        }

        /// <summary>
        /// X-Axis Color
        /// </summary>
        [Category("Histogram")]
        public System.Drawing.Color XAxisColor {
            get {
                return ((XAxisColorGetter)(object)Module.Invoke.Invoke(816)).Invoke(this);
            }
            set {
                ((XAxisColorSetter)(object)Module.Invoke.Invoke(817)).Invoke(this, value);
            }
        }

        /// <summary>
        /// DefaultValue None matches what the constructor assigns. The private setter means outside
        /// code can read the scaling but cannot change it.
        /// </summary>
        [DefaultValue(nxXAxisScalingValue.None)]
        [Category("Histogram")]
        public nxXAxisScalingValue XAxisScaling {
            get {
                return ((XAxisScalingGetter)(object)Module.Invoke.Invoke(818)).Invoke(this);
            }
            private set {
                ((XAxisScalingSetter)(object)Module.Invoke.Invoke(819)).Invoke(this, value);
            }
        }

        /// <summary>
        /// Same arrangement as XAxisScaling: public read, private write, default None, through
        /// indices 820 and 821.
        /// </summary>
        [Category("Histogram")]
        [DefaultValue(nxYAxisScalingValue.None)]
        public nxYAxisScalingValue YAxisScaling {
            get {
                return ((YAxisScalingGetter)(object)Module.Invoke.Invoke(820)).Invoke(this);
            }
            private set {
                ((YAxisScalingSetter)(object)Module.Invoke.Invoke(821)).Invoke(this, value);
            }
        }
        /// <summary>
        /// Create a new Instance of the nxHistogramColumnView
        /// </summary>
        public override InxColumnView CreateView() {
            // Returns whatever InxColumnView delegate 822 builds for this column; callers see only
            // the interface type.
            return ((CreateViewHandler)(object)Module.Invoke.Invoke(822)).Invoke(this);
        }

        /// <summary>
        /// The four XML overrides forward the reader or writer together with this; the attribute
        /// and element forms are separate entry points at indices 823 to 826.
        /// </summary>
        public override void ReadXmlAsAttribute(XmlReader reader) {
            ((ReadXmlAsAttributeHandler)(object)Module.Invoke.Invoke(823)).Invoke(this, reader);
        }

        public override void ReadXmlAsElement(XmlReader reader) {
            ((ReadXmlAsElementHandler)(object)Module.Invoke.Invoke(824)).Invoke(this, reader);
        }

        public override void WriteXmlAsAttribute(XmlWriter writer) {
            ((WriteXmlAsAttributeHandler)(object)Module.Invoke.Invoke(825)).Invoke(this, writer);
        }

        /// <summary>
        /// Writing as element goes through index 826, the last of the four XML indices.
        /// </summary>
        public override void WriteXmlAsElement(XmlWriter writer) {
            ((WriteXmlAsElementHandler)(object)Module.Invoke.Invoke(826)).Invoke(this, writer);
        }

        /// <summary>
        /// Create a System.Double[] that represents the Histogram of the int[] Data
        /// </summary>
        /// <param name="values">Array for which to create Histogram</param>
        /// <param name="min">Minimum Value of Histogram</param>
        /// <param name="max">Maximum Value of Histogram</param>
        /// <param name="noofbins">Number of Bins of the Histogram</param>
        /// <returns>Double Array containing the Histogram Data</returns>
        public static double[] Populate(int[] values, double min, double max
            , int noofbins) {
            // Static, so no instance is passed; the four arguments go to delegate 827 unchanged,
            // and the returned array comes back as is.
            return ((PopulateIntHandler)(object)Module.Invoke.Invoke(827)).Invoke(values, min, max, noofbins);
        }

        /// <summary>
        /// Create a System.Double[] that represents the Histogram of the double[] Data
        /// </summary>
        /// <param name="values">Array for which to create Histogram</param>
        /// <param name="min">Minimum Value of Histogram</param>
        /// <param name="max">Maximum Value of Histogram</param>
        /// <param name="noofbins">Number of Bins of the Histogram</param>
        /// <returns>Double Array containing the Histogram Data</returns>
        public static double[] Populate(double[] values, double min, double max
            , int noofbins) {
            // Double overload of Populate; it uses index 828 and a delegate type with the same
            // parameter list except for values.
            return ((Populate2)(object)Module.Invoke.Invoke(828)).Invoke(values, min, max, noofbins);
        }

        /// <summary>
        /// These delegate types fix the signature each index must yield. Instance ones take the
        /// column as p0 ahead of the real arguments; the two Populate types take no instance.
        /// </summary>
        private delegate InxColumnView CreateViewHandler(nxHistogramColumn p0);
        private delegate double[] PopulateIntHandler(int[] values, double min, double max, int noofbins);
        private delegate double[] Populate2(double[] values, double min, double max, int noofbins);
        private delegate void ReadXmlAsAttributeHandler(nxHistogramColumn p0, System.Xml.XmlReader reader);
        private delegate void ReadXmlAsElementHandler(nxHistogramColumn p0, System.Xml.XmlReader reader);
        private delegate void WriteXmlAsAttributeHandler(nxHistogramColumn p0, System.Xml.XmlWriter writer);
        private delegate void WriteXmlAsElementHandler(nxHistogramColumn p0, System.Xml.XmlWriter writer);
        private delegate System.Drawing.Color AverageColorGetter(nxHistogramColumn p0);
        private delegate object DefaultValueGetter(nxHistogramColumn p0);
        private delegate System.Drawing.Color EndColorGetter(nxHistogramColumn p0);
        private delegate System.Drawing.Color LineColorGetter(nxHistogramColumn p0);
        private delegate byte MarginGetter(nxHistogramColumn p0);
        private delegate bool ShowAverageGetter(nxHistogramColumn p0);
        private delegate bool ShowMaxLineGetter(nxHistogramColumn p0);
        private delegate bool ShowXAxisGetter(nxHistogramColumn p0);
        private delegate int SpacingGetter(nxHistogramColumn p0);
        private delegate System.Drawing.Color StartColorGetter(nxHistogramColumn p0);
        private delegate System.Type ValueTypeGetter(nxHistogramColumn p0);
        private delegate System.Drawing.Color XAxisColorGetter(nxHistogramColumn p0);
        private delegate nxXAxisScalingValue XAxisScalingGetter(nxHistogramColumn p0);
        private delegate nxYAxisScalingValue YAxisScalingGetter(nxHistogramColumn p0);
        private delegate void AverageColorSetter(nxHistogramColumn p0, System.Drawing.Color value);
        private delegate void EndColorSetter(nxHistogramColumn p0, System.Drawing.Color value);
        private delegate void LineColorSetter(nxHistogramColumn p0, System.Drawing.Color value);
        private delegate void MarginSetter(nxHistogramColumn p0, byte value);
        private delegate void ShowAverageSetter(nxHistogramColumn p0, bool value);
        private delegate void ShowMaxLineSetter(nxHistogramColumn p0, bool value);
        private delegate void ShowXAxisSetter(nxHistogramColumn p0, bool value);
        private delegate void SpacingSetter(nxHistogramColumn p0, int value);
        private delegate void StartColorSetter(nxHistogramColumn p0, System.Drawing.Color value);
        private delegate void XAxisColorSetter(nxHistogramColumn p0, System.Drawing.Color value);
        private delegate void XAxisScalingSetter(nxHistogramColumn p0, nxXAxisScalingValue value);
        private delegate void YAxisScalingSetter(nxHistogramColumn p0, nxYAxisScalingValue value);
    }
}
