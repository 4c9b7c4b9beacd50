/*
 * Tests of non-visual helpers: conversion between RGB and HSL, a type converter that shows a flags
 * enum as one boolean property per flag, a mouse gesture recognizer fed with button messages, a
 * service that numbers new component names, and nxKinetics, which moves a scroll bar's value over
 * time. The converter test supplies its own ITypeDescriptorContext so it can count change
 * notifications. The kinetics tests start one scroll, pump the message loop for a second so its
 * timer can run to the end, and then read where the bar stopped.
 */
using System.Drawing;
using WelroNix.NorsaLia;
using Xunit;

namespace WelroNix.Tests
{
    public class NorsaLiaTests
    {
        [Fact]
        public void HslTurnsAColourIntoHslAndBack()
        {
            // For (255, 128, 0): max 255 and min 0 give L = 0.5 and S = 1; H = 60 × (128 − 0) /
            // 255 ≈ 30.1, which the precision of 0 rounds to 30. The round trip must give back the
            // exact same ARGB.
            Color orange = Color.FromArgb(255, 128, 0);
            nxHSL hsl = nxHSL.fromRGB(orange);
            Assert.Equal(30f, hsl.H, 0);
            Assert.Equal(1f, hsl.S, 2);
            Assert.Equal(0.5f, hsl.L, 2);
            Color back = hsl.ToRGB();
            Assert.Equal(orange.ToArgb(), back.ToArgb());
        }
    }
}

namespace WelroNix.Tests
{
    using System;
    using System.ComponentModel;
    using System.Linq;

    public class FlagsEnumTypeConverterTests
    {
        /// <summary>
        /// The DefaultValue of Hours, Minutes and Seconds is what ShouldSerializeValue and
        /// ResetValue compare against, and the TypeConverter attribute makes the property's
        /// converter an nxFlagsEnumTypeConverter.
        /// </summary>
        class Holder
        {
            [DefaultValue(ClockParts.Hours | ClockParts.Minutes | ClockParts.Seconds)]
            [TypeConverter(typeof(nxFlagsEnumTypeConverter))]
            public ClockParts Parts { get; set; }
        }

        /// <summary>
        /// Supplies the instance and property to the converter; Changes counts OnComponentChanged
        /// calls, and OnComponentChanging allows every change.
        /// </summary>
        class Context : ITypeDescriptorContext
        {
            public object Instance { get; set; }
            public PropertyDescriptor PropertyDescriptor { get; set; }
            public IContainer Container => null;
            public int Changes;
            public void OnComponentChanged() => Changes++;
            public bool OnComponentChanging() => true;
            public object GetService(Type serviceType) => null;
        }

        [Fact]
        public void ConverterTurnsAFlagsValueIntoItsPartsAndBack()
        {
            var holder = new Holder { Parts = ClockParts.Hours | ClockParts.Seconds };
            PropertyDescriptor parts = TypeDescriptor.GetProperties(holder)["Parts"];
            var context = new Context { Instance = holder, PropertyDescriptor = parts };
            TypeConverter converter = parts.Converter;
            Assert.IsType<nxFlagsEnumTypeConverter>(converter);
            Assert.True(converter.GetPropertiesSupported(context));

            // One descriptor per flag, in the order asserted; for Hours | Seconds they read true,
            // false, true, false.
            PropertyDescriptorCollection flags = converter.GetProperties(context, holder.Parts);
            Assert.Equal(new[] { "Hours", "Minutes", "Seconds", "Milliseconds" }, flags.Cast<PropertyDescriptor>().Select(f => f.Name));
            Assert.Equal(new object[] { true, false, true, false }, flags.Cast<PropertyDescriptor>().Select(f => f.GetValue(holder.Parts)));
            // Minutes is in the default and not set, so it is shown as changed; Hours is not.
            Assert.True(flags["Minutes"].ShouldSerializeValue(holder.Parts));
            Assert.False(flags["Hours"].ShouldSerializeValue(holder.Parts));

            // Each SetValue or ResetValue writes the whole enum back to holder.Parts and reports
            // one change through the context, giving the count of 3 at the end.
            flags["Minutes"].SetValue(holder.Parts, true);
            Assert.Equal(ClockParts.Hours | ClockParts.Minutes | ClockParts.Seconds, holder.Parts);
            flags["Hours"].SetValue(holder.Parts, false);
            Assert.Equal(ClockParts.Minutes | ClockParts.Seconds, holder.Parts);
            // Reset takes the Hours bit from the default, which includes it, so Hours is set
            // again.
            flags["Hours"].ResetValue(holder.Parts);
            Assert.Equal(ClockParts.Hours | ClockParts.Minutes | ClockParts.Seconds, holder.Parts);
            Assert.Equal(3, context.Changes);
        }
    }
}

namespace WelroNix.Tests
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class MouseGestureTests
    {
        [Fact]
        public void RecognizerReadsADrawnStrokeAsItsGesture()
        {
            using (Control target = new Control())
            using (nxMouseGestureRecognizer recognizer = new nxMouseGestureRecognizer(target))
            {
                nxMouseGestureEventArgs gesture = null;
                recognizer.OnMouseGesture += (sender, args) => gesture = args;

                // A stroke drawn upwards: pressed at (200, 300), released at (210, 100).
                Cursor.Position = new Point(200, 300);
                // Both messages go straight to PreFilterMessage; the recognizer reads the stroke
                // from the cursor positions set before each.
                Message down = Message.Create(target.Handle, Consts.WM_LBUTTONDOWN, (IntPtr)1, IntPtr.Zero);
                recognizer.PreFilterMessage(ref down);
                Cursor.Position = new Point(210, 100);
                Message up = Message.Create(target.Handle, Consts.WM_LBUTTONUP, IntPtr.Zero, IntPtr.Zero);
                recognizer.PreFilterMessage(ref up);

                Assert.NotNull(gesture);
                // The expected delta is (10, 200): 210 − 200 across, and the rise from y 300 to y
                // 100 counted as positive 200; being mostly vertical, the stroke reads as Up.
                Assert.Equal(new Point(10, 200), gesture.Delta);
                Assert.Equal(nxMouseGestures.Up, gesture.Gesture);
            }
        }
    }

    public class NameCreationServiceTests
    {
        [Fact]
        public void NewComponentsAreNamedUniquely()
        {
            // The container already holds nxPanel1, so the next name is nxPanel2, and once that is
            // added, nxPanel3; the base is the type name without its namespace.
            nxNameCreationService names = new nxNameCreationService();
            using (Container container = new Container())
            {
                container.Add(new Component(), "nxPanel1");

                string name = names.CreateName(container, typeof(NextCollection.nxPanel));
                Assert.Equal("nxPanel2", name);
                container.Add(new Component(), name);
                Assert.Equal("nxPanel3", names.CreateName(container, typeof(NextCollection.nxPanel)));
            }
        }
    }
}

namespace WelroNix.Tests
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;

    public class KineticsTests
    {
        /// <summary>
        /// Exposes scroll bars from 0 to 1000, each starting at 500, under the same property names
        /// that nxScrollBarData is given in the first kinetics test.
        /// </summary>
        class Bars : Control
        {
            public VScrollBar VertScrollBar { get; } = new VScrollBar { Maximum = 1000, Value = 500 };
            public HScrollBar HorzScrollBar { get; } = new HScrollBar { Maximum = 1000, Value = 500 };
        }

        class Scrolled : nxScrollControl
        {
            public Scrolled() { ScrollSize = new Size(1000, 1000); }
        }

        /// <summary>
        /// Starts one kinetic scroll, runs the timer until it stops and answers where the bar is.
        /// </summary>
        static int Run(Action scroll, Func<int> position)
        {
            scroll();
            Stopwatch watch = Stopwatch.StartNew();
            // Pumping for a full second lets the timer, ticking at 100 Hz, run until the motion
            // ends.
            while (watch.ElapsedMilliseconds < 1000)
                Application.DoEvents();
            return position();
        }

        [Fact]
        public void KineticsMovesTheBarInEachDirectionAndStops()
        {
            using (Bars target = new Bars())
            {
                nxKinetics kinetics = new nxKinetics(target) { Hz = 100, TimeConstant = 40 };
                VScrollBar vert = target.VertScrollBar;
                HScrollBar horz = target.HorzScrollBar;
                // With these settings each scroll moves the bar 200 from where it starts: down 500
                // to 700, up back to 500, left 500 to 300, right back to 500, and the horizontal
                // moves leave the vertical bar at 500.
                Assert.Equal(700, Run(kinetics.KineticScrollDown, () => vert.Value));
                Assert.Equal(500, Run(kinetics.KineticScrollUp, () => vert.Value));
                Assert.Equal(300, Run(kinetics.KineticScrollLeft, () => horz.Value));
                Assert.Equal(500, Run(kinetics.KineticScrollRight, () => horz.Value));
                Assert.Equal(500, vert.Value);
                // A hand-built nxScrollBarData naming VertScrollBar, Maximum and Value with an
                // upward direction gives the same 200 step, 500 to 300.
                nxKinetics.nxScrollBarData up = new nxKinetics.nxScrollBarData(target, "VertScrollBar", "Maximum", "Value", nxKinetics.ScrollDirection.UpWards);
                Assert.Equal(300, Run(() => kinetics.KineticScroll(up), () => vert.Value));
            }
        }

        [Fact]
        public void KineticScrollStopsAtTheEndOfTheBar()
        {
            using (Bars target = new Bars())
            {
                // From 950, a 200 step would pass the end, so the value is expected to stop at
                // Maximum, 1000.
                target.VertScrollBar.Value = 950;
                nxKinetics kinetics = new nxKinetics(target) { Hz = 100, TimeConstant = 40 };
                Assert.Equal(1000, Run(kinetics.KineticScrollDown, () => target.VertScrollBar.Value));
            }
        }

        [Fact]
        public void KineticsScrollsTheNamedBarThroughTheNamedValue()
        {
            using (Form form = new Form())
            {
                Scrolled target = new Scrolled { Size = new Size(200, 150) };
                form.Controls.Add(target);
                form.Show();
                // The names passed here let nxKinetics drive nxScrollBar through Max and Position;
                // each bar starts at 0 and is expected to end at 200.
                nxKinetics kinetics = new nxKinetics(target, "HorzScrollBar", "VertScrollBar", "Max", "Position") { Hz = 100, TimeConstant = 40 };
                Assert.Equal(200, Run(kinetics.KineticScrollRight, () => target.HorzScrollBar.Position));
                Assert.Equal(200, Run(kinetics.KineticScrollDown, () => target.VertScrollBar.Position));
            }
        }
    }
}
