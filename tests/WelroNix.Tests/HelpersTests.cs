/*
 * Exercises several WelroNix controls on a live Windows Forms host: how a button paints its
 * normal, hover and pressed faces, a focus indicator that frames the control under the cursor, a
 * flyout shown as its own window, the shared colour scheme, a scroll control's bars, and
 * validation in the time and edit boxes. ShownForm gives the tests that need a host a shown form
 * at a fixed place and size, so handles exist and screen points are predictable. Paint renders a
 * control into a bitmap whose pixels the tests then sample. Handlers are raised by name through
 * Ui.Raise instead of real input. The colour scheme test changes static, process-wide state, so it
 * undoes its registrations in a finally block.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace WelroNix.Tests
{
    public class HelpersTests
    {
        /// <summary>
        /// Manual start position at (200, 150) with a 400x300 size keeps later screen coordinates
        /// fixed; DoEvents lets the show be processed before the caller asks for handles or
        /// positions.
        /// </summary>
        static Form ShownForm()
        {
            Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(200, 150), Size = new Size(400, 300) };
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// The bitmap is cleared to magenta before OnPaint runs, so pixels the control leaves alone
        /// stay magenta and can be told from those it draws; the Graphics is disposed here, and the
        /// caller owns the bitmap that is returned.
        /// </summary>
        static Bitmap Paint(Control control)
        {
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.Magenta);
                Ui.Raise(control, "OnPaint", new PaintEventArgs(g, control.ClientRectangle));
            }
            return bitmap;
        }

        [Fact]
        public void ButtonDrawsItsFaceTextAndState()
        {
            using (Form form = ShownForm())
            {
                nxButton button = new nxButton { Text = "OK", Bounds = new Rectangle(10, 10, 80, 28) };
                form.Controls.Add(button);
                int painted = 0;
                button.Paint += delegate { painted++; };

                // Point (8, 14) lies inside the 80x28 button, clear of its border, where the
                // normal face is expected to be plain BackColor.
                Bitmap normal = Paint(button);
                Color face = normal.GetPixel(8, 14);
                Assert.Equal(button.BackColor.ToArgb(), face.ToArgb());
                // Counts dark pixels (brightness under 0.3) in the band x 20..59, y 5..22 where
                // "OK" is drawn; more than ten means text was painted.
                int text = 0;
                for (int x = 20; x < 60; x++)
                    for (int y = 5; y < 23; y++)
                        if (normal.GetPixel(x, y).GetBrightness() < 0.3f)
                            text++;
                Assert.True(text > 10, "the text is drawn");
                // The single OnPaint call made by Paint must raise the Paint event exactly once.
                Assert.Equal(1, painted);

                // A move with no button held puts the button in its hover state, whose face is
                // expected to be ControlPaint.Light of BackColor at the same sample point.
                Ui.Raise(button, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 5, 5, 0));
                Assert.Equal(ControlPaint.Light(button.BackColor).ToArgb(), Paint(button).GetPixel(8, 14).ToArgb());

                // Pressing the left button must change at least the corner pixel (0, 0) compared
                // with the normal drawing.
                Ui.Raise(button, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Bitmap pressed = Paint(button);
                Assert.NotEqual(normal.GetPixel(0, 0).ToArgb(), pressed.GetPixel(0, 0).ToArgb());
            }
        }

        [Fact]
        public void FocusIndicatorFramesTheControlUnderTheMouse()
        {
            using (Form form = ShownForm())
            {
                TextBox first = new TextBox { Bounds = new Rectangle(40, 40, 150, 20) };
                TextBox second = new TextBox { Bounds = new Rectangle(40, 120, 150, 20) };
                form.Controls.Add(first);
                form.Controls.Add(second);
                nxFocusIndicator indicator = new nxFocusIndicator();
                // FollowFocus before Container: the indicator follows all the same.
                indicator.FollowFocus = true;
                indicator.Container = form;
                form.Controls.Add(indicator);
                try
                {
                    // The message carries no coordinates; the test places the cursor itself before
                    // each pass, so which control gets framed depends on where the cursor stands.
                    Message move = Message.Create(form.Handle, 0x0200, IntPtr.Zero, IntPtr.Zero); // WM_MOUSEMOVE
                    Cursor.Position = first.PointToScreen(new Point(20, 5));
                    // Passing the message through the application's registered filters is what
                    // should link the indicator to the control under the cursor.
                    Application.FilterMessage(ref move);
                    Assert.Same(first, indicator.Linkedto);

                    // Standing in front of the control it frames, it is under the mouse itself.
                    indicator.BringToFront();
                    Application.FilterMessage(ref move);
                    Assert.Same(first, indicator.Linkedto);

                    Cursor.Position = second.PointToScreen(new Point(20, 5));
                    Application.FilterMessage(ref move);
                    Assert.Same(second, indicator.Linkedto);
                    // After following the mouse, the indicator's bounds must enclose the framed
                    // control.
                    Assert.True(indicator.Bounds.Contains(second.Bounds));

                    // The control's place already holds the container's padding.
                    form.Padding = new Padding(20);
                    // With the form padded by 20, the expected place is still the control's own
                    // place less 5 on each axis: second at (40, 120) gives (35, 115), with no
                    // padding added a second time.
                    indicator.DoUpdatePosition();
                    Assert.Equal(new Point(second.Left - 5, second.Top - 5), indicator.Location);
                }
                finally
                {
                    // Cleared in finally so the state set here is undone even when an assertion
                    // throws.
                    indicator.FollowFocus = false;
                }
            }
        }

        [Fact]
        public void FlyoutOpensWhereItIsPlacedAndShowsItsContent()
        {
            // The flyout is shown as a window of its own at screen (300, 200); the asserts check
            // that showing neither moves nor resizes it, that its client origin is that screen
            // point, and that the child label gets a handle and is visible.
            using (nxFlyoutControl flyout = new nxFlyoutControl { Bounds = new Rectangle(300, 200, 120, 40) })
            {
                Label content = new Label { Text = "content", Location = new Point(4, 4) };
                flyout.Controls.Add(content);

                flyout.Show();
                Application.DoEvents();

                Assert.True(flyout.IsHandleCreated);
                Assert.Equal(new Rectangle(300, 200, 120, 40), flyout.Bounds);
                Assert.Equal(new Point(300, 200), flyout.PointToScreen(Point.Empty));
                Assert.True(content.IsHandleCreated && content.Visible);
            }
        }

        [Fact]
        public void ColorSchemeAppliesItsMappingsToTheRegisteredControls()
        {
            // nxColorScheme works through static methods and a shared Instance, so everything
            // registered here outlives the test unless the finally block removes it.
            Button button = new Button();
            int changes = 0;
            nxColorScheme.nxColorSchemeChangedDelegate changed = delegate { changes++; };
            nxColorScheme.AddControl(button);
            nxColorScheme.AddMapping(nxColorSchemeComponents.BackColor, typeof(Button), "BackColor");
            nxColorScheme.Instance.nxColorSchemeChanged += changed;
            try
            {
                // With the BackColor mapping for Button in place, Excel is expected to give Beige
                // and Outlook Aquamarine; each switch raises the change event once, two in all.
                nxColorScheme.Instance.ActiveScheme = nxColorScheme.nxColorSchemes.Excel;
                Assert.Equal(Color.Beige, button.BackColor);
                nxColorScheme.Instance.ActiveScheme = nxColorScheme.nxColorSchemes.Outlook;
                Assert.Equal(Color.Aquamarine, button.BackColor);
                Assert.Equal(2, changes);
                // A handler is taken off by a new delegate for the same method.
                nxColorScheme.Instance.nxColorSchemeChanged -= (nxColorScheme.nxColorSchemeChangedDelegate)Delegate.CreateDelegate(typeof(nxColorScheme.nxColorSchemeChangedDelegate), changed.Target, changed.Method);
                // The handler was removed above, so this switch must leave the count at 2.
                nxColorScheme.Instance.ActiveScheme = nxColorScheme.nxColorSchemes.Excel;
                Assert.Equal(2, changes);
            }
            finally
            {
                // Removing a handler that is no longer attached does nothing, so this line only
                // matters when an assertion threw before the removal above.
                nxColorScheme.Instance.nxColorSchemeChanged -= changed;
                nxColorScheme.RemMapping(nxColorSchemeComponents.BackColor, typeof(Button), "BackColor");
                nxColorScheme.RemControl(button);
                nxColorScheme.Instance.ActiveScheme = nxColorScheme.nxColorSchemes.Access;
            }
        }

        /// <summary>
        /// Sets the content size the scroll control scrolls over, through ScrollSize, from a
        /// subclass.
        /// </summary>
        class Scrolled : nxScrollControl
        {
            public Scrolled(Size content) { ScrollSize = content; }
        }

        [Fact]
        public void ScrollControlShowsItsBarsAlongTheEdgesAndScrolls()
        {
            using (Form form = ShownForm())
            {
                // Content of 600x500 is larger than the control in both directions, so both bars
                // are expected to show.
                Scrolled control = new Scrolled(new Size(600, 500)) { Bounds = new Rectangle(10, 10, 200, 150) };
                form.Controls.Add(control);
                // Resizing after the control is on the form checks that the bars are laid out
                // again for the new size.
                control.Size = new Size(250, 180);
                Application.DoEvents();

                nxScrollBar horz = control.HorzScrollBar, vert = control.VertScrollBar;
                Size client = control.ClientSize;
                Assert.True(horz.Visible && vert.Visible);
                // The horizontal bar runs along the bottom from the left edge and stops short by
                // the vertical bar's width; the vertical bar runs down the right edge from the top
                // and ends at or above the horizontal bar.
                Assert.Equal(new Rectangle(0, client.Height - horz.Height, client.Width - vert.Width, horz.Height), horz.Bounds);
                Assert.Equal(client.Width, vert.Right);
                Assert.Equal(0, vert.Top);
                Assert.True(vert.Bottom <= horz.Top && vert.Height > client.Height / 2);

                // ScrollTo's first argument is expected to move the horizontal bar and its second
                // the vertical one.
                control.ScrollTo(100, 200);
                Assert.Equal(100, horz.Position);
                Assert.Equal(200, vert.Position);
            }
        }

        [Fact]
        public void TimeBoxTextThatReadsAsNoTimeFailsItsCheck()
        {
            using (Form form = ShownForm())
            {
                // last stays null until ValidatingMsg fires, so if the key-up raises no check the
                // assertion below fails with a NullReferenceException.
                nxTimeBox box = new nxTimeBox();
                form.Controls.Add(box);
                nxValidatingMsgArgs last = null;
                box.ValidatingMsg += (s, e) => last = e;
                string sep = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator;
                // The culture's own separator is used so the text fails only because 27 hours and
                // 99 minutes are no time, not because of its format.
                box.Text = "27" + sep + "99";
                Ui.Raise(box, "OnKeyUp", new KeyEventArgs(Keys.D9));
                Assert.True(last.ValidatingFailed);
                Assert.False(box.Validation.isValid);
            }
        }

        [Fact]
        public void EditBoxTakesAnEmptyMessageAsAcceptedAndLetsTheFocusGo()
        {
            using (Form form = ShownForm())
            using (Timer closer = new Timer { Interval = 50, Enabled = true })
            {
                // A message box left open would be closed, so a failure does not hang the run.
                closer.Tick += delegate { foreach (Form open in new System.Collections.ArrayList(Application.OpenForms)) if (open.GetType().Name == "MessageBoxForm") open.Close(); };
                nxEditBox box = new nxEditBox { Text = "x" };
                form.Controls.Add(box);
                // The handler clears the message; leaving the box is then expected to go through,
                // with Cancel left false.
                box.ValidatingMsg += (s, e) => e.Message = "";
                var leaving = new System.ComponentModel.CancelEventArgs();
                Ui.Raise(box, "OnValidating", leaving);
                Assert.False(leaving.Cancel);
            }
        }
    }
}
