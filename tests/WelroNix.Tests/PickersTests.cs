/*
 * Tests of the drop-down pickers and edit boxes. Host puts each control on a shown form; tests
 * open the drop-down through DroppedDown and make picks by raising mouse, key and validating
 * handlers through Raise, or by working the drop-down's inner controls read by field name through
 * Field. Assertions check the value taken, the text shown in the box, the number of ValueChanged
 * events, DialogResult, and that the drop-down is closed afterwards. PickerFaultsTests covers
 * boxes that put labels on their form being disposed, repeated drops of one list picker, and Enter
 * in the guid drop-down.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static WelroNix.Tests.Ui;

namespace WelroNix.Tests
{
    public class PickersTests
    {
        /// <summary>
        /// The form sits at the screen origin, kept off the taskbar, with the control at (10, 10);
        /// showing it and pumping once gives handles and layout before the test begins.
        /// </summary>
        static Form Host(Control control)
        {
            var form = new Form { ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) };
            control.Location = new Point(10, 10);
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void DatePickerHandsBackTheDayClickedInItsDropDown()
        {
            var picker = new nxDatePicker { Width = 120 };
            using (Form form = Host(picker))
            {
                picker.Value = new DateTime(2026, 3, 10);
                picker.DroppedDown = true;
                var control = (nxDatePickerControl)picker.PickerControl;
                Assert.True(control.Visible);

                // The click lands at the centre of the day's cell; a move to that point is raised
                // before the release, and the pick is expected on mouse-up.
                Rectangle day = control.GetDayRectangle(new DateTime(2026, 3, 18));
                Point p = new Point(day.X + day.Width / 2, day.Y + day.Height / 2);
                Raise(control, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
                Raise(control, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));

                // A pick must set Value, show the day as a short date, set DialogResult to OK and
                // close the drop-down.
                Assert.Equal(new DateTime(2026, 3, 18), picker.Value);
                Assert.Equal(new DateTime(2026, 3, 18).ToShortDateString(), picker.Text);
                Assert.Equal(DialogResult.OK, picker.DialogResult);
                Assert.False(picker.DroppedDown);
                Assert.False(control.Visible);
            }
        }

        [Fact]
        public void IntBoxRefusesALetterAndKeepsItsValueInRangeWithAMessage()
        {
            var box = new nxIntBox { Minimum = 0, Maximum = 100 };
            using (Form form = Host(box))
            {
                // A letter must be marked Handled, which refuses it, while a digit is let through.
                var letter = new KeyPressEventArgs('x');
                Raise(box, "OnKeyPress", letter);
                Assert.True(letter.Handled);
                var digit = new KeyPressEventArgs('7');
                Raise(box, "OnKeyPress", digit);
                Assert.False(digit.Handled);

                // A value set above the range is clamped: 150 becomes the Maximum of 100, shown as
                // "100".
                box.Value = 150;
                Assert.Equal(100, box.Value);
                Assert.Equal("100", box.Text);

                nxValidatingMsgArgs last = null;
                box.ValidatingMsg += (s, e) => last = e;
                // Setting Text goes around the clamp, so 150 stays in the box, and the key-up runs
                // the check that reports "Invalid Value".
                box.Text = "150";
                Raise(box, "OnKeyUp", new KeyEventArgs(Keys.D0));
                Assert.True(last.ValidatingFailed);
                Assert.Equal("Invalid Value", last.ValidatingMsg);
                // Leaving the box with the value out of range is refused.
                var leaving = new System.ComponentModel.CancelEventArgs();
                // While the text is still out of range, leaving the box must be cancelled.
                Raise(box, "OnValidating", leaving);
                Assert.True(leaving.Cancel);
                // 42 lies within 0..100, so the check passes and Value reads it.
                box.Text = "42";
                Raise(box, "OnKeyUp", new KeyEventArgs(Keys.D2));
                Assert.False(last.ValidatingFailed);
                Assert.Equal(42, box.Value);
            }
        }

        [Fact]
        public void TimeBoxReadsATypedTime()
        {
            var box = new nxTimeBox();
            using (Form form = Host(box))
            {
                string sep = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator;
                // The culture's separator keeps the test independent of regional settings;
                // 13:45:30 is expected as that time with the minimum date part.
                box.Text = "13" + sep + "45" + sep + "30";
                Assert.Equal(new DateTime(1, 1, 1, 13, 45, 30), box.Value);
                Assert.True(box.inRange);

                // Text that is no time reads as the empty value.
                box.Text = "25" + sep + "00";
                Assert.False(box.inRange);
                Assert.Equal(box.Validation.EmptyValue, box.Value);
            }
        }

        [Fact]
        public void ListPickerDropsDownAndClosesWithTheReason()
        {
            var picker = new nxListBoxPicker { Width = 120 };
            picker.Items.AddRange(new[] { "red", "green", "blue" });
            using (Form form = Host(picker))
            {
                picker.DroppedDown = true;
                var drop = (nxListBoxDropDown)picker.PickerControl;
                Assert.True(picker.DroppedDown);
                Assert.True(drop.Visible);
                Assert.Equal(3, drop.Items.Count);

                // The drop-down's value is set, then a double-click on its first child closes it
                // with reason Selected and OK, and the picker takes index 1, "green".
                drop.Value = "green";
                Raise(drop.Controls[0], "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 20, 0));

                Assert.Equal(nxClosingReason.Selected, drop.ReasonOfClosing);
                Assert.Equal(DialogResult.OK, drop.DialogResult);
                Assert.False(picker.DroppedDown);
                Assert.False(drop.Visible);
                Assert.Equal(1, picker.SelectedIndex);
                Assert.Equal("green", picker.Value);
            }
        }
        /// <summary>
        /// Presses the mouse on a row of a string list's drop-down (rows of 13 pixels under a
        /// 1-pixel border).
        /// </summary>
        static void ClickRow(Control drop, int row)
        {
            // Row r is pressed at y = 1 + 13 × r + 6, the middle of the row under the border: row
            // 1 gives 20, row 7 gives 98.
            Raise(drop, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 1 + 13 * row + 6, 0));
        }

        [Fact]
        public void ComboBoxIsCreatedEmptyAndItsPickShowsInTheBoxWithValueChanged()
        {
            var picker = new nxComboBox { Width = 120 };
            // A new combo box must start with no items.
            Assert.Empty(picker.Items);
            picker.Items.AddRange(new object[] { "red", "green", "blue" });
            int changes = 0;
            picker.ValueChanged += (s, e) => changes++;
            using (Form form = Host(picker))
            {
                picker.DroppedDown = true;
                // Row 1 is "green"; the pick shows in Text and Value and raises ValueChanged once.
                ClickRow((Control)picker.PickerControl, 1);
                Assert.Equal("green", picker.Text);
                Assert.Equal("green", picker.Value);
                Assert.Equal(1, changes);
            }
        }

        [Fact]
        public void LongStringListScrollsToItsLastItemAndOpensAtTheSelection()
        {
            var picker = new nxComboBox { Width = 120 };
            for (int i = 0; i < 12; i++)
                picker.Items.Add("item " + i);
            using (Form form = Host(picker))
            {
                picker.DroppedDown = true;
                var drop = (Control)picker.PickerControl;
                // A wheel delta of −480 is four notches of 120 downwards; with the top at item 4,
                // row 7 is item 11.
                Raise(drop, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 5, 5, -480));
                ClickRow(drop, 7);
                Assert.Equal("item 11", picker.Text);
                // Reopened with item 11 selected, row 0 is expected to be item 4.
                picker.DroppedDown = true;
                ClickRow(drop, 0);
                Assert.Equal("item 4", picker.Text);
                // Dropped again, the list opens with the selection near its middle.
                picker.DroppedDown = true;
                // With item 4 selected, the list opens from its start, so row 4 is item 4 again.
                ClickRow(drop, 4);
                Assert.Equal("item 4", picker.Text);
            }
        }

        [Fact]
        public void TabControlHidesItsTabsAndBringsEveryPageBackInItsPlaceAtItsSize()
        {
            var tabs = new nxTabControl { Size = new Size(213, 206) };
            var small = new nxTabControl { Size = new Size(213, 30), Top = 230 };
            foreach (nxTabControl t in new[] { tabs, small })
                for (int i = 0; i < 3; i++)
                    t.TabPages.Add("page " + i);
            using (Form form = Host(tabs))
            {
                form.Controls.Add(small);
                // Hiding the tabs takes every page out of TabPages; showing them must bring the
                // three back in their order with the control's size unchanged.
                tabs.ShowTabs = false;
                Assert.Equal(0, tabs.TabPages.Count);
                tabs.ShowTabs = true;
                Assert.Equal(new[] { "page 0", "page 1", "page 2" }, new[] { tabs.TabPages[0].Text, tabs.TabPages[1].Text, tabs.TabPages[2].Text });
                Assert.Equal(new Size(213, 206), tabs.Size);

                // A control lower than its tab strip and a line of text grows to that height.
                small.ShowTabs = false;
                small.ShowTabs = true;
                // The 30-pixel control must end with a display area at least one line of text
                // high, less one pixel.
                Assert.True(small.DisplayRectangle.Height >= small.Font.Height - 1);
            }
        }

        [Fact]
        public void TabControlSelectsTheTabClickedWhereverItStands()
        {
            var tabs = new nxTabControl { Size = new Size(213, 206) };
            for (int i = 0; i < 3; i++)
                tabs.TabPages.Add("page " + i);
            using (Form form = Host(tabs))
            {
                // Moving the control after it is shown checks that the hit test works in its own
                // client coordinates, not the form's.
                tabs.Left = 12;
                int downs = 0;
                tabs.MouseDown += (s, e) => downs++;
                Rectangle second = tabs.GetTabRect(1);
                Point p = new Point(second.Left + 3, second.Top + second.Height / 2);
                Cursor.Position = tabs.PointToScreen(p);
                // The point is packed with y in the high 16 bits and x in the low: (50, 10) would
                // give 0x000A0032. The tab must be selected while no MouseDown event is raised.
                Raise(tabs, "WndProc", Message.Create(tabs.Handle, 0x201, IntPtr.Zero, (IntPtr)((p.Y << 16) | p.X)));
                Assert.Equal(1, tabs.SelectedIndex);
                Assert.Equal(0, downs);
            }
        }

        [Fact]
        public void FontPickerShowsAndHandsBackTheFontItWasGiven()
        {
            var picker = new nxFontPicker { Width = 150 };
            using (Form form = Host(picker))
            {
                Font given = picker.Value;
                // The default font is 8.25 pt, and the box shows it as name, style, size and
                // charset.
                Assert.Equal(8.25f, given.SizeInPoints);
                Assert.Equal(given.Name + ", Regular, 8.25 pt, charset " + given.GdiCharSet, picker.Text);
                // Bold at 12 and then Italic at 10 must each read back with their style and size,
                // and the text follows the last one.
                picker.Value = new Font(given.FontFamily, 12, FontStyle.Bold);
                Assert.Equal(FontStyle.Bold, picker.Value.Style);
                Assert.Equal(12f, picker.Value.SizeInPoints);
                picker.Value = new Font(given.FontFamily, 10, FontStyle.Italic);
                Assert.Equal(FontStyle.Italic, picker.Value.Style);
                Assert.Equal(10f, picker.Value.SizeInPoints);
                Assert.Equal(given.Name + ", Italic, 10 pt, charset " + given.GdiCharSet, picker.Text);
            }
        }

        [Fact]
        public void ListPickerValueSetFromCodeRaisesValueChangedAndEscapeKeepsIt()
        {
            var picker = new nxListBoxPicker { Width = 120 };
            picker.Items.AddRange(new[] { "red", "green", "blue" });
            using (Form form = Host(picker))
            {
                int changes = 0;
                picker.ValueChanged += (s, e) => changes++;
                // A value set from code raises ValueChanged once and shows in the box; Escape
                // while dropped closes and keeps it.
                picker.Value = "green";
                Assert.Equal(1, changes);
                Assert.Equal("green", picker.Text);

                picker.DroppedDown = true;
                Raise(picker, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Escape));
                Assert.False(picker.DroppedDown);
                Assert.Equal("green", picker.Value);
            }
        }

        [Fact]
        public void EmptyFloatBoxIsEmpty()
        {
            var box = new nxFloatBox();
            using (Form form = Host(box))
            {
                // An empty text counts as empty; "12" does not.
                box.Text = "";
                Assert.True(box.Validation.isEmpty);
                box.Text = "12";
                Assert.False(box.Validation.isEmpty);
            }
        }

        [Fact]
        public void FloatBoxShowsItsValueScaledAndGivesItBack()
        {
            var box = new nxFloatBox();
            // With these units the value 3 must show as 7 and Value must still give 3, so the box
            // converts in both directions.
            box.ChangeUnits(2, 1, 2, "x");
            box.Value = 3;
            Assert.Equal(7.0, double.Parse(box.Text));
            Assert.Equal(3.0, box.Value);
        }

        [Fact]
        public void EditBoxGivesItsPromptAndUnitsBeforeItStandsOnAForm()
        {
            // Prompt and Units are held before the box has a parent; once on the form, the first
            // label found carries "Name (kg): ".
            var box = new nxEditBox { Prompt = "Name", Units = "kg", Left = 80 };
            Assert.Equal("Name", box.Prompt);
            Assert.Equal("kg", box.Units);
            using (Form form = Host(box))
            {
                Label prompt = null;
                foreach (Control c in form.Controls)
                    if (c is Label && prompt == null)
                        prompt = (Label)c;
                Assert.Equal("Name (kg): ", prompt.Text);
            }
        }

        [Fact]
        public void UpDownBackspaceAtTheEndTakesTheLastDigit()
        {
            var box = new nxNumericUpDown();
            using (Form form = Host(box))
            {
                // With the caret after "12", a backspace keypress must take the last digit off.
                box.Text = "12";
                box.SelectionStart = 2;
                Raise(box, "OnKeyPress", new KeyPressEventArgs('\b'));
                Assert.Equal("1", box.Text);
            }
        }

        [Fact]
        public void UpDownShowsTheMessageAValidatingMsgHandlerReportsAndKeepsTheFocus()
        {
            var box = new nxNumericUpDown { Name = "amount" };
            var other = new Button { Top = 40 };
            using (Form form = Host(box))
            {
                form.Controls.Add(other);
                form.ActiveControl = box;
                // The handler reports a message for every check, so the box is expected to refuse
                // to let the focus go.
                box.ValidatingMsg += (s, e) => e.ValidatingMsg = "Too high";
                string shown = null;
                var timer = new Timer { Interval = 200 };
                // Moving the focus shows a modal box and blocks; this timer ticks inside that
                // modal loop, records the modal form's title and closes it, so the test goes on.
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                        if (f.Modal)
                        {
                            shown = f.Text;
                            f.Close();
                            return;
                        }
                };
                timer.Start();
                form.ActiveControl = other;
                timer.Dispose();
                // The message box's title is expected to be the box's Name, and the focus must
                // stay on the box.
                Assert.Equal("amount", shown);
                Assert.Same(box, form.ActiveControl);
            }
        }

        [Fact]
        public void PickerButtonDrawsTheComboArrow()
        {
            var picker = new nxDatePicker { Width = 120 };
            using (Form form = Host(picker))
            using (var shot = new Bitmap(form.ClientSize.Width, form.ClientSize.Height))
            {
                // The first child is the arrow button; more than three dark pixels after drawing
                // means the arrow was drawn.
                Control button = picker.Controls[0];
                button.DrawToBitmap(shot, new Rectangle(Point.Empty, button.Size));
                int dark = 0;
                for (int x = 0; x < button.Width; x++)
                    for (int y = 0; y < button.Height; y++)
                        if (shot.GetPixel(x, y).GetBrightness() < 0.3f)
                            dark++;
                Assert.True(dark > 3);
            }
        }

        /// <summary>
        /// The time drop-down opens on the picker's time, shown on its bars, with its OK button in
        /// sight; a bar moved is no pick until OK or Return, and Escape or the arrow button keep the
        /// old time.
        /// </summary>
        [Fact]
        public void TimeDropDownShowsItsTimeAndOKAndOnlyAPickSetsTheValue()
        {
            var picker = new nxTimePicker { Width = 120 };
            using (Form form = Host(picker))
            {
                // ValueChanged is counted only from here on, so the value set above is not
                // counted.
                picker.Value = new TimeSpan(8, 0, 0);
                int changes = 0;
                picker.ValueChanged += (s, e) => changes++;
                picker.DroppedDown = true;
                var drop = (nxTimePickerControl)picker.PickerControl;
                var hours = Field<nxTrackBar>(drop, "trackHours");
                var ok = Field<Button>(drop, "button1");
                Assert.Equal(8, hours.Value);
                // The OK button's screen rectangle must lie wholly inside the drop-down's client
                // area.
                Assert.True(drop.ClientRectangle.Contains(drop.RectangleToClient(ok.RectangleToScreen(ok.ClientRectangle))));
                // Each bar stands within its page, so its thumb shows even at its right end (23:59:59).
                var page = Field<TabPage>(drop, "tabPage2");
                Assert.All(new[] { "trackHours", "trackMinutes", "trackSeconds", "trackMilliseconds" }, bar => Assert.True(page.ClientRectangle.Contains(Field<nxTrackBar>(drop, bar).Bounds), bar));
                // Moving a bar is no pick: Value stays at 8:00, and Escape closes with it
                // unchanged.
                hours.Value = 9;
                Assert.Equal(new TimeSpan(8, 0, 0), picker.Value);
                Raise(picker, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Escape));
                Assert.Equal(new TimeSpan(8, 0, 0), picker.Value);
                Assert.Equal("08:00:00.000", picker.Text);

                picker.DroppedDown = true;
                Assert.Equal(8, hours.Value);
                // Return takes the bar's 10:00, OK takes 11:00, and closing by DroppedDown = false
                // keeps 11:00, so only the two picks raise ValueChanged.
                hours.Value = 10;
                Raise(picker, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Return));
                Assert.Equal(new TimeSpan(10, 0, 0), picker.Value);
                Assert.Equal("10:00:00.000", picker.Text);
                picker.DroppedDown = true;
                hours.Value = 11;
                ok.PerformClick();
                Assert.Equal("11:00:00.000", picker.Text);
                // The arrow button closes without a pick.
                picker.DroppedDown = true;
                hours.Value = 12;
                picker.DroppedDown = false;
                Assert.Equal(new TimeSpan(11, 0, 0), picker.Value);
                Assert.Equal(2, changes);
            }
        }

        /// <summary>
        /// With clockParts set before the form shows, the drop-down keeps the bars' page with the
        /// bars of the parts chosen, and a pick reads them.
        /// </summary>
        [Fact]
        public void TimeDropDownWithClockPartsShowsTheirBarsAndAPickReadsThem()
        {
            // clockParts is set before the form shows, so the drop-down is built with those parts
            // from the start.
            var picker = new nxTimePicker { Width = 120, clockParts = ClockParts.Hours | ClockParts.Minutes };
            using (Form form = Host(picker))
            {
                picker.Value = new TimeSpan(10, 30, 0);
                picker.DroppedDown = true;
                var drop = (nxTimePickerControl)picker.PickerControl;
                var hours = Field<nxTrackBar>(drop, "trackHours");
                Assert.True(hours.Visible && Field<nxTrackBar>(drop, "trackMinutes").Visible);
                Assert.False(Field<nxTrackBar>(drop, "trackSeconds").Visible);
                // The hours bar's page must still be in the drop-down's tab control.
                Assert.True(Field<nxTabControl>(drop, "tabControl1").TabPages.Contains((TabPage)hours.Parent));
                hours.Value = 18;
                Field<Button>(drop, "button1").PerformClick();
                // The pick reads the hours bar as 18 and keeps the 30 minutes.
                Assert.Equal(new TimeSpan(18, 30, 0), picker.Value);
            }
        }

        /// <summary>
        /// A Guid taken in the guid drop-down raises ValueChanged once; its button gives a new Guid.
        /// </summary>
        [Fact]
        public void GuidDropDownPickRaisesValueChangedAndItsButtonGivesANewGuid()
        {
            var picker = new nxGuidPicker { Width = 260 };
            using (Form form = Host(picker))
            {
                int changes = 0;
                picker.ValueChanged += (s, e) => changes++;
                picker.DroppedDown = true;
                var drop = (nxGuidPickerControl)picker.PickerControl;
                // button1 makes a new Guid in the drop-down, and Enter through ProcessDialogKey
                // accepts it, raising ValueChanged once.
                Field<Button>(drop, "button1").PerformClick();
                Guid made = drop.Value;
                Assert.NotEqual(Guid.Empty, made);
                Raise(drop, "ProcessDialogKey", Keys.Enter);
                Assert.Equal(made, picker.Value);
                Assert.Equal(made.ToString(), picker.Text);
                Assert.Equal(1, changes);
            }
        }

        /// <summary>
        /// Bold, Italic reads back as such, and a family picked alone keeps the style and size.
        /// </summary>
        [Fact]
        public void FontPickerKeepsACombinedStyleAndAFamilyPickKeepsStyleAndSize()
        {
            var picker = new nxFontPicker { Width = 150 };
            using (Form form = Host(picker))
            {
                FontFamily family = picker.Value.FontFamily;
                // Bold and Italic together must read back as both.
                picker.Value = new Font(family, 12, FontStyle.Bold | FontStyle.Italic);
                Assert.Equal(FontStyle.Bold | FontStyle.Italic, picker.Value.Style);
                picker.Value = new Font(family, 14, FontStyle.Regular);
                picker.DroppedDown = true;
                var families = Field<ListBox>(picker.PickerControl, "listBox1");
                // Choosing whichever of the first two families is not selected makes the pick
                // differ from the current family; style and size must stay Regular at 14.
                families.SelectedIndex = families.SelectedIndex == 0 ? 1 : 0;
                Assert.Equal(FontStyle.Regular, picker.Value.Style);
                Assert.Equal(14f, picker.Value.SizeInPoints);
            }
        }

        /// <summary>
        /// Closed by its arrow button, the font picker's box shows the font picked, with
        /// ValueChanged.
        /// </summary>
        [Fact]
        public void ArrowButtonCloseShowsThePickWithValueChanged()
        {
            var picker = new nxFontPicker { Width = 150 };
            using (Form form = Host(picker))
            {
                int changes = 0;
                picker.ValueChanged += (s, e) => changes++;
                picker.DroppedDown = true;
                var families = Field<ListBox>(picker.PickerControl, "listBox1");
                families.SelectedIndex = families.SelectedIndex == 0 ? 1 : 0;
                // The picker's Button is passed as sender with the mouse-down; this closes the
                // drop-down, shows the family picked at the start of the text and raises
                // ValueChanged once.
                Raise(picker, "OnButtonMouseDown", picker.Button, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.False(picker.DroppedDown);
                Assert.StartsWith(families.SelectedItem + ",", picker.Text);
                Assert.Equal(1, changes);
            }
        }

        /// <summary>
        /// A date or time typed into the box is read on Return and on leaving it; a text that is
        /// none leaves the old value.
        /// </summary>
        [Fact]
        public void DateAndTimeTypedIntoTheBoxAreReadOnReturnAndOnLeaving()
        {
            var date = new nxDatePicker { Width = 120 };
            var time = new nxTimePicker { Width = 120 };
            using (Form form = Host(date))
            {
                form.Controls.Add(time);
                date.Value = new DateTime(2026, 3, 10);
                date.Text = new DateTime(2026, 5, 20).ToShortDateString();
                // The typed date is read on Return; a later text that is no date leaves it on
                // leaving the box.
                Raise(date, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Return));
                Assert.Equal(new DateTime(2026, 5, 20), date.Value);
                date.Text = "no date";
                Raise(date, "OnLeave", EventArgs.Empty);
                Assert.Equal(new DateTime(2026, 5, 20), date.Value);

                // A time typed in "11:22:33" form is read when the box is left.
                time.Text = "11:22:33";
                Raise(time, "OnLeave", EventArgs.Empty);
                Assert.Equal(new TimeSpan(11, 22, 33), time.Value);
                // A lone number or hours past 23 are no time of day, though TryParse reads days.
                foreach (string text in new[] { "13", "25:00:00" })
                {
                    time.Text = text;
                    Raise(time, "OnLeave", EventArgs.Empty);
                    Assert.Equal(new TimeSpan(11, 22, 33), time.Value);
                }
            }
        }
    }
}

namespace WelroNix.Tests
{
    using System;
    using System.Windows.Forms;
    using Xunit;

    public class PickerFaultsTests
    {
        /// <summary>
        /// A form disposes its controls with their Parent already cleared; the boxes that put
        /// prompt and units labels beside themselves must still close with it.
        /// </summary>
        [Fact]
        public void BoxesWithLabelsCloseWithTheirForm()
        {
            // The form is disposed without using so the test can dispose one box first and then
            // the whole form.
            var form = new Form { ShowInTaskbar = false };
            form.Controls.Add(new nxIntBox { Left = 80 });
            var edit = new nxEditBox { Left = 80, Top = 30 };
            form.Controls.Add(edit);
            form.Show();
            Application.DoEvents();
            // Each box puts two labels beside itself: two boxes plus four labels give 6.
            Assert.Equal(6, form.Controls.Count);
            // A box disposed by itself takes its labels off the form.
            edit.Dispose();
            // Disposing the edit box takes it and its two labels off the form, leaving 3.
            Assert.Equal(3, form.Controls.Count);
            form.Dispose();
        }

        /// <summary>
        /// The list picker keeps one drop-down; it must hand back a value on every drop, not only
        /// on the first.
        /// </summary>
        [Fact]
        public void ListPickerHandsBackAValueOnEveryDrop()
        {
            var picker = new nxListBoxPicker();
            picker.Items.AddRange(new[] { "red", "green", "blue" });
            using (var form = new Form { ShowInTaskbar = false })
            {
                form.Controls.Add(picker);
                form.Show();
                // The same picker is dropped twice, and each drop must hand back its own pick and
                // close.
                foreach (string pick in new[] { "green", "blue" })
                {
                    picker.DroppedDown = true;
                    var drop = (nxListBoxDropDown)picker.PickerControl;
                    drop.Value = pick;
                    // The double-click handler is invoked by reflection on the drop-down's first
                    // child, the same way Raise is used elsewhere.
                    typeof(Control).GetMethod("OnMouseDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(drop.Controls[0], new object[] { new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0) });
                    Assert.Equal(pick, picker.Value);
                    Assert.False(picker.DroppedDown);
                }
            }
        }

        /// <summary>
        /// Enter in the guid drop-down accepts the Guid typed; the picker shows it and is closed,
        /// so the next press on its button drops it down again.
        /// </summary>
        [Fact]
        public void GuidPickerClosesOnEnterAndShowsTheGuid()
        {
            var picker = new nxGuidPicker { Width = 260 };
            using (var form = new Form { ShowInTaskbar = false })
            {
                form.Controls.Add(picker);
                form.Show();
                picker.DroppedDown = true;
                var drop = (nxGuidPickerControl)picker.PickerControl;
                // The drop-down window keeps the size of its box and button.
                Assert.Equal(new System.Drawing.Size(304, 24), drop.ClientSize);
                // A fresh Guid set in the drop-down and accepted with Enter must show in the box,
                // set OK and close the picker.
                Guid g = Guid.NewGuid();
                drop.Value = g;
                typeof(Control).GetMethod("ProcessDialogKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(drop, new object[] { Keys.Enter });
                Assert.Equal(g.ToString(), picker.Text);
                Assert.Equal(DialogResult.OK, picker.DialogResult);
                Assert.False(picker.DroppedDown);
            }
        }
    }
}
