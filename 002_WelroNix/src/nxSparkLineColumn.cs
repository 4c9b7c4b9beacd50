using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Xml;
namespace WelroNix {
    /// <summary>
    /// Provides a SparkLine Column value
    /// </summary>
    [Description("SparkLine Column")]
    public class nxSparkLineColumn : nxUserColumn, InxSparkLineColumm {
        /// <summary>
        /// The empty array of SparkLine values
        /// </summary>
        public readonly double[] EmptySpark = new double[0];
        
        /// <summary>
        /// The initial values of these fields match the DefaultValue attributes on their
        /// properties. Change them together, or the designer will serialize the wrong values.
        /// </summary>
        private System.Drawing.Color fAverageColor = System.Drawing.Color.RoyalBlue;
        
        private System.Drawing.Color fLineColor = System.Drawing.SystemColors.GrayText;
        
        private System.Drawing.Color fLineEndColor = System.Drawing.Color.Blue;
        
        private byte fMargin = 2;
        
        private System.Drawing.Color fMaxColor = System.Drawing.Color.Green;
        
        private System.Drawing.Color fMinColor = System.Drawing.Color.Red;
        
        private bool fShowAverage = false;
        
        private bool fShowMaxValue = true;
        
        private bool fShowMinValue = true;
        
        private bool fShowXAxis = true;
        
        private System.Drawing.Color fXAxisColor = System.Drawing.Color.LightSalmon;
        
        private nxXAxisScalingValue XAxisScalingValue;
        
        private nxYAxisScalingValue YAxisScalingValue;

        private System.Collections.Generic.List<IComponent> fSparkLines = new System.Collections.Generic.List<IComponent>();

        /// <summary>
        /// The constructor for the column
        /// </summary>
        public nxSparkLineColumn() {
            // The scaling defaults are set explicitly here because the backing fields would
            // otherwise start at the first enum member. These values match the DefaultValue
            // attributes on the two properties.
            this.XAxisScaling = nxXAxisScalingValue.None;
            this.YAxisScaling = nxYAxisScalingValue.Always;
        }
        /// <summary>
        /// alternative constructor for the column
        /// </summary>
        /// <param name="headerText"></param>
        public nxSparkLineColumn(string headerText)
            : this() {
            this.Header.Text = headerText;
        }
        /// <summary>
        /// The color to show average in the SparkLine
        /// </summary>
        [Category("SparkLine"), DefaultValue(typeof(Color), "RoyalBlue")]
        public Color AverageColor {
            get { return fAverageColor; }
            set { fAverageColor = value; }
        }
        /// <summary>
        /// Overriden. Returns the column's default value
        /// </summary>
        /// <returns></returns>
        public override object DefaultValue {
            // One shared empty array serves as the default for every cell in this column instance,
            // so callers must not write into it.
            get { return EmptySpark; }
        }
        /// <summary>
        /// The line color to show in the SparkLine
        /// </summary>
        [Category("SparkLine"), DefaultValue(typeof(Color), "GrayText")]
        public Color LineColor {
            get { return fLineColor; }
            set { fLineColor = value; }
        }
        /// <summary>
        /// The end line color to show in the SparkLine
        /// </summary>
        [Category("SparkLine"), DefaultValue(typeof(Color), "Blue")]
        public Color LineEndColor {
            get { return fLineEndColor; }
            set { fLineEndColor = value; }
        }
        /// <summary>
        /// Provides a margin to show for the SparkLine
        /// </summary>
        [DefaultValue(2)]
        public byte Margin {
            // This setter does not repaint. Changes to it, and to the other spark-line settings,
            // show up on the next paint.
            get { return fMargin; }
            set { fMargin = value; }
        }
        /// <summary>
        /// The color to show maximum in the SparkLine
        /// </summary>
        [Category("SparkLine"), DefaultValue(typeof(Color), "Green")]
        public Color MaxColor {
            get { return fMaxColor; }
            set { fMaxColor = value; }
        }
        /// <summary>
        /// The Color to show mimimum value in the SparkLine
        /// </summary>
        [Category("SparkLine"), DefaultValue(typeof(Color), "Red")]
        public Color MinColor {
            get { return fMinColor; }
            set { fMinColor = value; }
        }
        /// <summary>
        /// Indicates if Average value should be shown in the SparkLine
        /// </summary>
        [Category("SparkLine"), DefaultValue("false")]
        public bool ShowAverage {
            get { return fShowAverage; }
            set { fShowAverage = value; }
        }
        /// <summary>
        /// Indicates if maximum value should be shown in the SparkLine
        /// </summary>
        [Category("SparkLine"), DefaultValue("true")]
        public bool ShowMaxValue {
            get { return fShowMaxValue; }
            set { fShowMaxValue = value; }
        }
        /// <summary>
        /// Indicates if mimimum value should be shown in the SparkLine
        /// </summary>
        [Category("SparkLine"), DefaultValue("true")]
        public bool ShowMinValue {
            get { return fShowMinValue; }
            set { fShowMinValue = value; }
        }
        /// <summary>
        /// Indicates if XAxis should be shown in the SparkLine
        /// </summary>
        [Category("SparkLine"), DefaultValue("true")]
        public bool ShowXAxis {
            get { return fShowXAxis; }
            set { fShowXAxis = value; }
        }
        /// <summary>
        /// Components that go with the column's spark lines, such as a slide or a histogram column
        /// over the same values. The column keeps them; its view draws the line itself.
        /// </summary>
        [Category("SparkLine"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public System.Collections.Generic.List<IComponent> SparkLines {
            get { return fSparkLines; }
        }
        /// <summary>
        /// The color for the XAxis in the SparkLine
        /// </summary>
        [Category("SparkLine"), DefaultValue(typeof(Color), "LightSalmon")]
        public Color XAxisColor {
            get { return fXAxisColor; }
            set { fXAxisColor = value; }
        }
        /// <summary>
        /// How the XAxis should be scaled
        /// </summary>
        [Category("SparkLine"), DefaultValue(nxXAxisScalingValue.None)]
        public nxXAxisScalingValue XAxisScaling {
            get { return XAxisScalingValue; }
            set { XAxisScalingValue = value; }
        }
        /// <summary>
        /// How the YAxis should be scaled
        /// </summary>
        [Category("SparkLine"), DefaultValue(nxYAxisScalingValue.Always)] 
        public nxYAxisScalingValue YAxisScaling {
            get { return YAxisScalingValue; }
            set { YAxisScalingValue = value; }
        }
        /// <summary>
        /// The value type that should be stored. This must be double[]. Type mismatch is not allowed, default properties will throw
        /// </summary>
        public override Type ValueType {
            // ValueType is always double[], because it comes from the type of EmptySpark. Stored
            // cell values are expected to be arrays of doubles.
            get { return EmptySpark.GetType(); }
        }
        /// <summary>
        /// Overriden. Needs to return a suitable view for this column
        /// </summary>
        /// <returns></returns>
        public override InxColumnView CreateView() {
            // Drawing of the spark line is done entirely by the view, which reads the color and
            // visibility settings below.
            return new nxSparkLineColumnView();
        }
        /// <summary>
        /// Overriden. Reads the view from an xml file
        /// </summary>
        /// <param name="reader"></param>
        public override void ReadXmlAsAttribute(XmlReader reader) {
            base.ReadXmlAsAttribute(reader);
            // These attribute names are the stored format. They must match the names used in
            // WriteXmlAsAttribute and WriteXmlAsElement exactly. Any attribute that is missing or
            // empty leaves the current property value untouched.
            string cls = reader.GetAttribute("koord");
            if (!string.IsNullOrEmpty(cls)) {
                // Colors are stored as the signed int from ToArgb, which round-trips through
                // FromArgb including alpha. For example, opaque Color.Red is 0xFFFF0000, which is
                // stored as -65536. A non-numeric value makes int.Parse throw.
                AverageColor = Color.FromArgb(int.Parse(cls, System.Globalization.NumberStyles.Integer));
            }
            cls = reader.GetAttribute("preispos");
            if (!string.IsNullOrEmpty(cls)) {
                LineColor = Color.FromArgb(int.Parse(cls, System.Globalization.NumberStyles.Integer));
            }
            cls = reader.GetAttribute("prelaender");
            if (!string.IsNullOrEmpty(cls)) {
                LineEndColor = Color.FromArgb(int.Parse(cls, System.Globalization.NumberStyles.Integer));
            }
            cls = reader.GetAttribute("intabstand");
            if (!string.IsNullOrEmpty(cls)) {
                // Margin is a byte, so a stored value outside 0 to 255 makes byte.Parse throw an
                // OverflowException.
                Margin = byte.Parse(cls);
            }
            cls = reader.GetAttribute("farbemax");
            if (!string.IsNullOrEmpty(cls)) {
                this.MaxColor = Color.FromArgb(int.Parse(cls, System.Globalization.NumberStyles.Integer));
            }
            cls = reader.GetAttribute("farbemin");
            if (!string.IsNullOrEmpty(cls)) {
                MinColor = Color.FromArgb(int.Parse(cls, System.Globalization.NumberStyles.Integer));
            }
            cls = reader.GetAttribute("durchschvisib");
            if (!string.IsNullOrEmpty(cls)) {
                // bool.Parse accepts "True" and "False" in any case, which matches what
                // bool.ToString writes. Any other text throws.
                ShowAverage = bool.Parse(cls);
            }
            cls = reader.GetAttribute("maxpreissichtsir");
            if (!string.IsNullOrEmpty(cls)) {
                ShowMaxValue = bool.Parse(cls);
            }
            cls = reader.GetAttribute("minpreissichtsir");
            if (!string.IsNullOrEmpty(cls)) {
                ShowMinValue = bool.Parse(cls);
            }
            cls = reader.GetAttribute("axeaufgesichtsir");
            if (!string.IsNullOrEmpty(cls)) {
                ShowXAxis = bool.Parse(cls);
            }
            cls = reader.GetAttribute("axefarbe");
            if (!string.IsNullOrEmpty(cls)) {
                XAxisColor = Color.FromArgb(int.Parse(cls, System.Globalization.NumberStyles.Integer));
            }
            cls = reader.GetAttribute("xaxeskala");
            if (!string.IsNullOrEmpty(cls)) {
                // Enum names are matched without regard to case, and they come from
                // XAxisScaling.ToString. Renaming an enum member breaks files saved earlier.
                XAxisScaling = (nxXAxisScalingValue)Enum.Parse(typeof(nxXAxisScalingValue), cls, true);
            }
            cls = reader.GetAttribute("yaxeskala");
            if (!string.IsNullOrEmpty(cls)) {
                YAxisScaling = (nxYAxisScalingValue)Enum.Parse(typeof(nxYAxisScalingValue), cls, true);
            }
        }
        /// <summary>
        /// Overriden. Reads the view from an xml file
        /// </summary>
        /// <param name="reader"></param>
        public override void ReadXmlAsElement(XmlReader reader) {
            // This mirrors ReadXmlAsAttribute attribute for attribute. A change in one of the two
            // readers must be made in the other.
            base.ReadXmlAsElement(reader);
            string cls = reader.GetAttribute("koord");
            if (!string.IsNullOrEmpty(cls)) {
                AverageColor = Color.FromArgb(int.Parse(cls, System.Globalization.NumberStyles.Integer));
            }
            cls = reader.GetAttribute("preispos");
            if (!string.IsNullOrEmpty(cls)) {
                LineColor = Color.FromArgb(int.Parse(cls, System.Globalization.NumberStyles.Integer));
            }
            cls = reader.GetAttribute("prelaender");
            if (!string.IsNullOrEmpty(cls)) {
                LineEndColor = Color.FromArgb(int.Parse(cls, System.Globalization.NumberStyles.Integer));
            }
            cls = reader.GetAttribute("intabstand");
            if (!string.IsNullOrEmpty(cls)) {
                Margin = byte.Parse(cls);
            }
            cls = reader.GetAttribute("farbemax");
            if (!string.IsNullOrEmpty(cls)) {
                MaxColor = Color.FromArgb(int.Parse(cls, System.Globalization.NumberStyles.Integer));
            }
            cls = reader.GetAttribute("farbemin");
            if (!string.IsNullOrEmpty(cls)) {
                MinColor = Color.FromArgb(int.Parse(cls, System.Globalization.NumberStyles.Integer));
            }
            cls = reader.GetAttribute("durchschvisib");
            if (!string.IsNullOrEmpty(cls)) {
                ShowAverage = bool.Parse(cls);
            }
            cls = reader.GetAttribute("maxpreissichtsir");
            if (!string.IsNullOrEmpty(cls)) {
                ShowMaxValue = bool.Parse(cls);
            }
            cls = reader.GetAttribute("minpreissichtsir");
            if (!string.IsNullOrEmpty(cls)) {
                ShowMinValue = bool.Parse(cls);
            }
            cls = reader.GetAttribute("axeaufgesichtsir");
            if (!string.IsNullOrEmpty(cls)) {
                ShowXAxis = bool.Parse(cls);
            }
            cls = reader.GetAttribute("axefarbe");
            if (!string.IsNullOrEmpty(cls)) {
                XAxisColor = Color.FromArgb(int.Parse(cls, System.Globalization.NumberStyles.Integer));
            }
            cls = reader.GetAttribute("xaxeskala");
            if (!string.IsNullOrEmpty(cls)) {
                XAxisScaling = (nxXAxisScalingValue)Enum.Parse(typeof(nxXAxisScalingValue), cls, true);
            }
            cls = reader.GetAttribute("yaxeskala");
            if (!string.IsNullOrEmpty(cls)) {
                YAxisScaling = (nxYAxisScalingValue)Enum.Parse(typeof(nxYAxisScalingValue), cls, true);
            }
        }
        /// <summary>
        /// Overriden. Writes the view to an xml source
        /// </summary>
        /// <param name="writer"></param>
        public override void WriteXmlAsAttribute(XmlWriter writer) {
            base.WriteXmlAsAttribute(writer);
            // Every setting is written unconditionally, so a saved file always contains the full
            // set and reloading never falls back to defaults.
            writer.WriteAttributeString("koord", this.AverageColor.ToArgb().ToString());
            writer.WriteAttributeString("preispos", this.LineColor.ToArgb().ToString());
            writer.WriteAttributeString("prelaender", this.LineEndColor.ToArgb().ToString());
            writer.WriteAttributeString("intabstand", this.Margin.ToString());
            writer.WriteAttributeString("farbemax", this.MaxColor.ToArgb().ToString());
            writer.WriteAttributeString("farbemin", this.MinColor.ToArgb().ToString());
            writer.WriteAttributeString("durchschvisib", this.ShowAverage.ToString());
            writer.WriteAttributeString("maxpreissichtsir", this.ShowMaxValue.ToString());
            writer.WriteAttributeString("minpreissichtsir", this.ShowMinValue.ToString());
            writer.WriteAttributeString("axeaufgesichtsir", this.ShowXAxis.ToString());
            writer.WriteAttributeString("axefarbe", this.XAxisColor.ToArgb().ToString());
            // The enum is written by name, not by number, to match the case-insensitive Enum.Parse
            // used when reading.
            writer.WriteAttributeString("xaxeskala", this.XAxisScaling.ToString());
            writer.WriteAttributeString("yaxeskala", this.YAxisScaling.ToString());
        }
        /// <summary>
        /// Overriden. Writes the view to an xml source
        /// </summary>
        /// <param name="writer"></param>
        public override void WriteXmlAsElement(XmlWriter writer) {
            base.WriteXmlAsElement(writer);
            // This must stay identical to WriteXmlAsAttribute so that files written by either
            // method load through either reader.
            writer.WriteAttributeString("koord", this.AverageColor.ToArgb().ToString());
            writer.WriteAttributeString("preispos", this.LineColor.ToArgb().ToString());
            writer.WriteAttributeString("prelaender", this.LineEndColor.ToArgb().ToString());
            writer.WriteAttributeString("intabstand", this.Margin.ToString());
            writer.WriteAttributeString("farbemax", this.MaxColor.ToArgb().ToString());
            writer.WriteAttributeString("farbemin", this.MinColor.ToArgb().ToString());
            writer.WriteAttributeString("durchschvisib", this.ShowAverage.ToString());
            writer.WriteAttributeString("maxpreissichtsir", this.ShowMaxValue.ToString());
            writer.WriteAttributeString("minpreissichtsir", this.ShowMinValue.ToString());
            writer.WriteAttributeString("axeaufgesichtsir", this.ShowXAxis.ToString());
            writer.WriteAttributeString("axefarbe", this.XAxisColor.ToArgb().ToString());
            writer.WriteAttributeString("xaxeskala", this.XAxisScaling.ToString());
            writer.WriteAttributeString("yaxeskala", this.YAxisScaling.ToString());
        }
    }
}
