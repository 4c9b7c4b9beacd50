/*
 * Animates a scroll bar of a Windows Forms control so that its value glides to a target and slows
 * down exponentially, as in kinetic scrolling. Each scroll call first finds the bar and its value
 * property by reflection from property names. It stores the bar, the value property, a signed
 * travel, the target position and the start time in shared fields, then starts a timer. Every tick
 * recomputes the position from the elapsed time, clamps it to the bar's range, writes it back and
 * stops the timer once the position reaches the target. All calls share these fields and one
 * timer, so an instance runs one animation at a time.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;

namespace WelroNix.NorsaLia
{
    public class nxKinetics
    {
        /// <summary>
        /// Sets the defaults. 30 Hz gives a tick interval of 1000 / 30 = 33 ms, and one scroll
        /// travels 0.5 * 400 = 200 value units. The timer field is initialized before this body
        /// runs, so the Hz setter can already write its interval.
        /// </summary>
        public nxKinetics()
        {
            Hz = 30;
            InitialVelocity = 0.5;
            ScaleFactor = 400;
            TimeConstant = 650;
            TargetControl = null;
            HorizontalScrollBarName = "HorzScrollBar";
            VerticalScrollBarName = "VertScrollBar";
            // The bar's maximum beside its Value, as a ScrollBar names them.
            MaxPropertyName = "Maximum";
            ValuePropertyName = "Value";
            kinetic.Tick += kinetic_Tick;
        }
        public nxKinetics(Control target)
            : this()
        {
            TargetControl = target;
        }
        /// <summary>
        /// Chains through this(target) to the parameterless constructor, so the defaults are set
        /// first and then replaced by the given names.
        /// </summary>
        public nxKinetics(Control target, string HorizontalScrollBarName, string VerticalScrollBarName, string MaxPropertyName, string ValuePropertyName)
            : this(target)
        {
            this.HorizontalScrollBarName = HorizontalScrollBarName;
            this.VerticalScrollBarName = VerticalScrollBarName;
            this.MaxPropertyName = MaxPropertyName;
            this.ValuePropertyName = ValuePropertyName;
        }
        /// <summary>
        /// LeftWards has the same value as UpWards, and RigthWards the same as DownWards, so a
        /// comparison cannot tell a horizontal direction from the vertical one with the same sign.
        /// </summary>
        public enum ScrollDirection
        {
            UpWards = -1,
            DownWards = +1,
            LeftWards = -1,
            RigthWards = +1
        }
        /// <summary>
        /// Resolves once the scroll bar object held by a property of the target control, and the
        /// reflection handles for that bar's maximum and value properties, so KineticScroll does no
        /// name lookups of its own.
        /// </summary>
        public class nxScrollBarData
        {
            public nxScrollBarData(Control target, string Name, string Max, string Value, ScrollDirection Direction)
                : this()
            {
                TargetControl = target;
                ScrollBarPropertyName = Name;
                MaxPropertyName = Max;
                ScrollBarPropertyInfo = Value;
                this.Direction = Direction;
                // Type.GetProperty returns null when no public instance property has that name, so
                // a wrong name ends in a NullReferenceException on the next line.
                NamePropInfo = TargetControl.GetType().GetProperty(ScrollBarPropertyName, BindingFlags.Instance | BindingFlags.Public);
                ScrollBar = NamePropInfo.GetValue(TargetControl, new object[] { });
                MaxPropertyInfo = ScrollBar.GetType().GetProperty(MaxPropertyName, BindingFlags.Instance | BindingFlags.Public);
                ValuePropertyInfo = ScrollBar.GetType().GetProperty(ScrollBarPropertyInfo, BindingFlags.Instance | BindingFlags.Public);
            }
            /// <summary>
            /// Reached only through this() from the public constructor, which leaves step at 0.
            /// </summary>
            private nxScrollBarData()
            {
                step = 0;
            }
            public ScrollDirection Direction { get; private set; }
            public PropertyInfo MaxPropertyInfo { get; private set; }
            public string MaxPropertyName { get; private set; }
            public PropertyInfo NamePropInfo { get; private set; }
            public object ScrollBar { get; private set; }
            public string ScrollBarPropertyInfo { get; private set; }
            public string ScrollBarPropertyName { get; private set; }
            public Control TargetControl { get; private set; }
            public PropertyInfo ValuePropertyInfo { get; private set; }
            /// <summary>
            /// Added to the sign of the direction in KineticScroll: a step of 1 upwards doubles the
            /// travel to (1 + 1) * 0.5 * 400 = 400.
            /// </summary>
            internal int step;
        }
        /// <summary>
        /// Offset of the current position from the target, recomputed on each tick.
        /// </summary>
        int amplitude = 0;
        // The bar being scrolled and its value property, which the tick writes.
        object kineticBar;
        PropertyInfo kineticValue;
        /// <summary>
        /// Start of the current animation; the tick measures the decay from here.
        /// </summary>
        System.DateTime timestamp;
        /// <summary>
        /// A Windows Forms timer, so Tick is raised on the UI thread and may set the bar's value
        /// directly. Its Enabled flag doubles as the sign that an animation is running.
        /// </summary>
        Timer kinetic = new Timer();
        /// <summary>
        /// Unlike the four directional methods, this does not return while the timer runs. A new
        /// call replaces travel, target and start time, so a running animation restarts from the
        /// bar's current value. LeftWards, being equal to UpWards, also counts as +1, while
        /// DownWards and RigthWards count as -1.
        /// </summary>
        public void KineticScroll(nxScrollBarData descr)
        {
            // Travel is (step + sign) * velocity * scale, truncated toward zero. With step 0,
            // UpWards and the defaults: (0 + 1) * 0.5 * 400 = 200, so targetpos = current value -
            // 200, as KineticScrollUp gives.
            kineticTravel = (int)((descr.step + (descr.Direction == ScrollDirection.UpWards ? 1 : -1)) * InitialVelocity * ScaleFactor);
            //Calculate the position
            kineticBar = descr.ScrollBar;
            kineticValue = descr.ValuePropertyInfo;
            // The cast unboxes, so the value property must return an int; any other type throws
            // InvalidCastException.
            targetpos = (int)descr.ValuePropertyInfo.GetValue(descr.ScrollBar, new object[] { }) - kineticTravel;
            timestamp = DateTime.Now;
            kinetic.Start();
        }
        public void KineticScrollDown()
        {
            double v;
            int q;
            // A call made while an animation runs is ignored, so repeated presses do not add up.
            if (kinetic.Enabled) return;
            if (VerticalScrollBarName == null) return;
            v = InitialVelocity;
            q = (int)ScaleFactor;
            // Reads the bar from the control's property named VerticalScrollBarName, then looks up
            // the value property on the bar's own type, so any object exposing an int property
            // with that name works.
            System.Reflection.PropertyInfo propMax = TargetControl.GetType().GetProperty(VerticalScrollBarName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            kineticBar = propMax.GetValue(TargetControl, new object[] { });
            kineticValue = kineticBar.GetType().GetProperty(ValuePropertyName, BindingFlags.Instance | BindingFlags.Public);
            // The cast truncates: 0.5 * 400 = 200, but 0.3 * 5 = 1.5 becomes 1. The travel is
            // taken from the position, so a travel down or right is negative.
            kineticTravel = -(int)(v * q);
            // Down raises the value: from 100 with travel -200, the target is 100 - (-200) = 300.
            targetpos = (int)kineticValue.GetValue(kineticBar, new object[] { }) - kineticTravel;
            timestamp = DateTime.Now;
            kinetic.Start();
            return;
        }
        public void KineticScrollLeft()
        {
            double v;
            int q;
            if (kinetic.Enabled) return;
            if (HorizontalScrollBarName == null) return;
            v = InitialVelocity;
            q = (int)ScaleFactor;
            System.Reflection.PropertyInfo propMax = TargetControl.GetType().GetProperty(HorizontalScrollBarName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            kineticBar = propMax.GetValue(TargetControl, new object[] { });
            kineticValue = kineticBar.GetType().GetProperty(ValuePropertyName, BindingFlags.Instance | BindingFlags.Public);
            // Left, like up, takes a positive travel, so the target lies below the current value:
            // 300 - 200 = 100.
            kineticTravel = (int)(v * q);
            targetpos = (int)kineticValue.GetValue(kineticBar, new object[] { }) - kineticTravel;
            timestamp = DateTime.Now;
            kinetic.Start();
            return;
        }
        public void KineticScrollRight()
        {
            double v;
            int q;
            if (kinetic.Enabled) return;
            if (HorizontalScrollBarName == null) return;
            v = InitialVelocity;
            q = (int)ScaleFactor;
            System.Reflection.PropertyInfo propMax = TargetControl.GetType().GetProperty(HorizontalScrollBarName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            kineticBar = propMax.GetValue(TargetControl, new object[] { });
            kineticValue = kineticBar.GetType().GetProperty(ValuePropertyName, BindingFlags.Instance | BindingFlags.Public);
            // Right, like down, takes a negative travel, so the target lies above the current
            // value.
            kineticTravel = -(int)(v * q);
            targetpos = (int)kineticValue.GetValue(kineticBar, new object[] { }) - kineticTravel;
            timestamp = DateTime.Now;
            kinetic.Start();
            return;
        }
        public void KineticScrollUp()
        {
            double v;
            int q;
            if (kinetic.Enabled) return;
            if (VerticalScrollBarName == null) return;
            v = InitialVelocity;
            q = (int)ScaleFactor;
            System.Reflection.PropertyInfo propMax = TargetControl.GetType().GetProperty(VerticalScrollBarName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            kineticBar = propMax.GetValue(TargetControl, new object[] { });
            kineticValue = kineticBar.GetType().GetProperty(ValuePropertyName, BindingFlags.Instance | BindingFlags.Public);
            kineticTravel = (int)(v * q);
            targetpos = (int)kineticValue.GetValue(kineticBar, new object[] { }) - kineticTravel;
            timestamp = DateTime.Now;
            kinetic.Start();
            return;
        }
        /// <summary>
        /// Signed distance from the target back to the start. At about zero elapsed time the tick
        /// gives targetpos + kineticTravel, which is the starting value.
        /// </summary>
        int kineticTravel = 0;
        public string HorizontalScrollBarName
        {
            get;
            set;
        }

        [DefaultValue(30)]
        [Description("Update Frequency in [Hz]")]
        public uint Hz
        {
            get { return hz; }
            // The interval comes from uint division and is truncated to whole milliseconds: 30 Hz
            // gives 33 ms, about 30.3 ticks a second, and 0 Hz throws DivideByZeroException.
            set
            {
                hz = value;
                // One tick per update.
                kinetic.Interval = (int)(1000 / value);
            }
        }
        uint hz;
        [DefaultValue(0.5)]
        [Description("Initial velocity in [increments/update interval]")]
        public double InitialVelocity
        {
            get;
            set;
        }

        public string MaxPropertyName
        {
            get;
            set;
        }

        [DefaultValue(400)]
        [Description("The scale factor")]
        public uint ScaleFactor
        {
            get;
            set;
        }
        /// <summary>
        /// Value the animation ends at. When the motion is clamped, the tick moves it onto the
        /// bar's edge.
        /// </summary>
        int targetpos = 0;
        public Control TargetControl
        {
            get;
            set;
        }

        /// <summary>
        /// The tick stops once the amplitude truncates to 0, that is when |travel| * e^(-t /
        /// TimeConstant) &lt; 1. With travel 200 and 650 ms, this happens after about 650 * ln 200
        /// ≈ 3444 ms.
        /// </summary>
        [Description("The time constant in [msec] decay time (so animation ends at last after 6*TimeConstant or 95% decay)")]
        [DefaultValue(650)]
        public uint TimeConstant
        {
            get;
            set;
        }
        public string ValuePropertyName
        {
            get;
            set;
        }

        public string VerticalScrollBarName
        {
            get;
            set;
        }

        /// <summary>
        /// Computes the position from the time since timestamp rather than from the previous tick,
        /// so a late or missed tick does not change the curve.
        /// </summary>
        private void kinetic_Tick(object sender, EventArgs e)
        {
            double _ms = (DateTime.Now - timestamp).TotalMilliseconds;

            //Calculate the position in an exponentially decaying fashion
            amplitude = (int)(kineticTravel * Math.Exp(-(double)_ms / (double)TimeConstant));
            // Example: a start of 100 with travel 200 gives target -100. After 33 ms the amplitude
            // is (int)(200 * 0.9505) = 190, so the bar goes to 90.
            int currpos = (int)(targetpos + amplitude);
            // The motion stops at the bar's ends: 0 and the maximum named by MaxPropertyName.
            int max = (int)kineticBar.GetType().GetProperty(MaxPropertyName, BindingFlags.Instance | BindingFlags.Public).GetValue(kineticBar, null);
            // Clamping also moves targetpos onto the clamped value, so the check below stops the
            // timer on the same tick. In the example, the position first drops below 0 once the
            // amplitude falls under 100, after about 450 ms, and it ends at 0.
            if (currpos < 0 || currpos > max)
                targetpos = currpos = Math.Max(0, Math.Min(max, currpos));
            // SetValue receives currpos boxed as an int, so the value property must accept an int.
            kineticValue.SetValue(kineticBar, currpos, null);

            //if currpos is the target position, timemer needs to stop
            if (currpos == targetpos)
            {
                kinetic.Stop();
            }
        }

    }
}
