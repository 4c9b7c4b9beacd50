/*
 * Checks the pickers and edit boxes the showcase relies on, each placed on its own small form made
 * by Host. Drop-downs are opened with DroppedDown, driven by raising their key and mouse handlers,
 * and read back through the picker's Value, Text and DroppedDown. The layout tests work out the
 * expected positions from the sizes and spacing they set. Private parts are reached by field name
 * through Field or reflection.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static WelroNix.Tests.Ui;

namespace WelroNix.Tests
{
    /// <summary>
    /// The rules the nxControls showcase rests on: drop-downs that close from the keyboard, a
    /// drop-down control used in place, the time drop-down's pages, the font drop-down's lists,
    /// prompt labels that follow their control, the float box's key checks and labels, and the
    /// masked box's growing number.
    /// </summary>
    public class ShowcasePickersTests
    {
        static Form Host(params Control[] controls)
        {
            // The controls are added before Show, so they are laid out and have handles when the
            // test starts, and DoEvents processes what showing queued.
            var form = new Form { ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, Location = new Point(0, 100) };
            form.Controls.AddRange(controls);
            form.Show();
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void EnterClosesADropDownAndThePickerTakesItsValue()
        {
            var picker = new nxDatePicker { Width = 120 };
            using (Form form = Host(picker))
            {
                // The picker starts on 10 March and the drop-down is moved to 12 March, so the
                // picker changes only when the drop-down hands its value back.
                picker.Value = new DateTime(2026, 3, 10);
                picker.DroppedDown = true;
                var drop = (nxDatePickerControl)picker.PickerControl;
                drop.Value = new DateTime(2026, 3, 12);

                // Enter as a preview key closes the drop-down with reason Enter and gives its
                // value to the picker.
                Raise(picker, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Enter));

                Assert.Equal(nxClosingReason.Enter, drop.ReasonOfClosing);
                Assert.False(drop.Visible);
                Assert.False(picker.DroppedDown);
                Assert.Equal(new DateTime(2026, 3, 12), picker.Value);
            }
        }

        [Fact]
        public void ListPickerRaisesValueChangedOncePerPickAndNotOnOpeningOrEscape()
        {
            var picker = new nxListBoxPicker { Width = 120 };
            picker.Items.AddRange(new object[] { "dawn", "noon", "dusk" });
            using (Form form = Host(picker))
            {
                int raised = 0;
                picker.ValueChanged += delegate { raised++; };
                picker.DroppedDown = true;
                // Opening the drop-down alone raises nothing.
                Assert.Equal(0, raised);
                var drop = (nxListBoxDropDown)picker.PickerControl;
                drop.Value = "noon";
                // With noon set as the drop-down's value, a double-click on the list picks it and
                // raises ValueChanged once.
                Raise(drop.Controls[0], "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                Assert.Equal(1, raised);

                picker.DroppedDown = true;
                // Escape closes the drop-down without taking a value, so noon stays and the count
                // stays at 1.
                Raise(picker, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Escape));
                Assert.False(picker.DroppedDown);
                Assert.Equal("noon", picker.Value);
                Assert.Equal(1, raised);
            }
        }

        [Fact]
        public void DropDownControlPlacedOnAFormStaysAfterADayIsPicked()
        {
            // Used as a plain child of the form, not as a drop-down.
            var calendar = new nxDatePickerControl();
            using (Form form = Host(calendar))
            {
                DateTime day = DateTime.Today;
                Rectangle r = calendar.GetDayRectangle(day);
                var p = new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
                Raise(calendar, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
                Raise(calendar, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));

                // The picked day becomes the value, and the control stays visible on its form
                // instead of closing as a drop-down would.
                Assert.Equal(day, calendar.Value);
                Assert.Same(form, calendar.Parent);
                Assert.True(calendar.Visible);
            }
        }

        [Fact]
        public void TimeDropDownKeepsItsPagesAndHandsBackTheTime()
        {
            var picker = new nxTimePicker();
            using (Form form = Host(picker))
            {
                picker.DroppedDown = true;
                var drop = (nxTimePickerControl)picker.PickerControl;
                var pages = (nxTabControl)typeof(nxTimePickerControl).GetField("tabControl1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(drop);
                // The time drop-down has two tab pages, and the page area is over 100 pixels high.
                Assert.Equal(2, pages.TabPages.Count);
                Assert.True(pages.Height > 100);
                // The thin sliders keep their designed height and leave the spin fields below them
                // in sight.
                var hours = (nxTrackBar)typeof(nxTimePickerControl).GetField("trackHours", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(drop);
                Assert.Equal(16, hours.Height);

                // The time is set on the drop-down and handed back by its button1. The picker's
                // text shows hours, minutes, seconds and three digits of milliseconds.
                drop.Value = new TimeSpan(7, 45, 30);
                ((Button)typeof(nxTimePickerControl).GetField("button1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(drop)).PerformClick();

                Assert.Equal(new TimeSpan(7, 45, 30), picker.Value);
                Assert.Equal("07:45:30.000", picker.Text);
                Assert.False(picker.DroppedDown);
            }
        }

        [Fact]
        public void PromptLabelStandsSpacingBeforeItsPickerAndFollowsIt()
        {
            var label = new nxPromptLabel { AutoSize = false, Size = new Size(50, 20), Spacing = 4 };
            var picker = new nxTimePicker { Location = new Point(100, 30) };
            using (Form form = Host(label, picker))
            {
                picker.PromptLabel = label;
                // The label's right edge sits Spacing before the picker: x = 100 - 4 - 50 = 46, at
                // the picker's y of 30.
                Assert.Equal(new Point(46, 30), label.Location);

                // Moving the picker moves the label with it: 150 - 54 = 96, at y 60.
                picker.Location = new Point(150, 60);
                Assert.Equal(new Point(96, 60), label.Location);

                // Without AutoMargin the label stays where it is put.
                label.AutoMargin = false;
                picker.Location = new Point(200, 60);
                Assert.Equal(new Point(96, 60), label.Location);
            }
        }

        [Fact]
        public void FloatBoxRefusesASecondSeparatorAndASignInsideTheNumber()
        {
            var box = new nxFloatBox { Left = 80 };
            using (Form form = Host(box))
            {
                // The separator comes from the current culture, so the text and key match whatever
                // culture the test runs under.
                string sep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                box.Text = "1" + sep + "5";
                box.SelectionStart = box.Text.Length;
                var second = new KeyPressEventArgs(sep[0]);
                Raise(box, "OnKeyPress", second);
                // Handled set to true means the key was refused; here it is a second separator.
                Assert.True(second.Handled);

                var minus = new KeyPressEventArgs('-');
                Raise(box, "OnKeyPress", minus);
                // A minus at the end, inside the number, is refused too.
                Assert.True(minus.Handled);

                box.SelectionStart = 0;
                var leading = new KeyPressEventArgs('-');
                Raise(box, "OnKeyPress", leading);
                // At position 0, a leading minus is let through.
                Assert.False(leading.Handled);
            }
        }

        [Fact]
        public void FontDropDownOpensAtItsSizeWithItsListsInSightAndThePickShowsInTheBox()
        {
            var picker = new nxFontPicker { Width = 150 };
            using (Form form = Host(picker))
            {
                picker.DroppedDown = true;
                var drop = (nxFontPickerControl)picker.PickerControl;
                // The drop-down opens at 264 by 328, not at the picker's width of 150.
                Assert.Equal(new Size(264, 328), drop.Size);
                var families = Field<ListBox>(drop, "listBox1");
                var sizes = Field<ListBox>(drop, "listBox2");
                Assert.Same(Field<GroupBox>(drop, "groupBox1"), families.Parent);
                Assert.Same(Field<GroupBox>(drop, "groupBox1"), sizes.Parent);

                families.SelectedIndex = 0;
                sizes.SelectedItem = "12";
                // Enter closes the drop-down with the picked family at 12 points, and the picker's
                // text begins with the family name and a comma.
                Raise(picker, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Enter));

                Assert.False(picker.DroppedDown);
                Assert.Equal((string)families.SelectedItem, picker.Value.Name);
                Assert.Equal(12f, picker.Value.SizeInPoints);
                Assert.StartsWith(families.SelectedItem + ",", picker.Text);
            }
        }

        [Fact]
        public void FloatBoxStandsInFrontOfItsPromptAndItsUnitsLeaveTheNextControlInSight()
        {
            var box = new nxFloatBox { Location = new Point(80, 10), Width = 80 };
            var next = new Button { Location = new Point(200, 10) };
            using (Form form = Host(box, next))
            {
                box.Value = 12.5;
                var prompt = Field<Label>(box, "fPromptLabel");
                var units = Field<Label>(box, "fUnitsLabel");

                // The prompt starts left of the box and ends within the box's first quarter, which
                // with Left 80 and Width 80 means before x 100. The box's lower child index puts
                // it in front of any part of the prompt it covers.
                Assert.True(prompt.Left < box.Left);
                Assert.True(form.Controls.GetChildIndex(box) < form.Controls.GetChildIndex(prompt));
                Assert.True(prompt.Right < box.Left + box.Width / 4);
                // The units label starts one pixel past the box, at 80 + 80 + 1 = 161, so it stays
                // clear of the button at 200.
                Assert.Equal(box.Right + 1, units.Left);
                Assert.False(units.Bounds.IntersectsWith(next.Bounds));
            }
        }

        [Fact]
        public void MaskedNumberGrowsAsItIsTypedAndRefusesLetters()
        {
            var box = new nxTextBox { Mask = "n", Width = 80 };
            using (Form form = Host(box))
            {
                // Each character goes through OnKeyPress as if typed; the letter a is refused, and
                // the rest build -2.57.
                foreach (char c in "-2.5a7")
                {
                    Raise(box, "OnKeyPress", new KeyPressEventArgs(c));
                }

                Assert.Equal("-2.57", box.Text);
            }
        }

        [Fact]
        public void ListControlButtonDropsItsControlDownBelowIt()
        {
            var list = new nxListBoxPickerControl { Size = new Size(200, 140) };
            var calendar = new nxDatePickerControl { Image = new Bitmap(16, 16) };
            using (Form form = Host(list))
            {
                // Adding the calendar to Buttons puts a button 18 pixels wide at Controls[1].
                list.Buttons.Add(calendar);
                var button = (Button)list.Controls[1];
                Assert.Equal(18, button.Width);

                // Clicking the button shows the calendar with no parent, its top-left at the
                // button's bottom-left in screen coordinates; a second click hides it.
                button.PerformClick();
                Application.DoEvents();
                Assert.True(calendar.Visible);
                Assert.Null(calendar.Parent);
                Assert.Equal(button.PointToScreen(new Point(0, button.Height)), calendar.Location);

                button.PerformClick();
                Assert.False(calendar.Visible);
            }
        }

        [Fact]
        public void ListPickerFollowsItsValueAndPicksWithKeysInADropDownAsWideAsItself()
        {
            var picker = new nxListBoxPicker { Width = 200 };
            picker.Items.AddRange(new object[] { "a", "b", "c" });
            using (Form form = Host(picker))
            {
                int raised = 0;
                picker.ValueChanged += delegate { raised++; };
                // Setting Value selects the matching item, b at index 1, and raises ValueChanged
                // once.
                picker.Value = "b";
                Assert.Equal(1, picker.SelectedIndex);
                picker.DroppedDown = true;
                // The open drop-down is as wide as the picker, 200 pixels.
                Assert.Equal(200, picker.DropDownControl.Width);

                // Down moves from b to c, and Return picks c and closes the drop-down: index 2,
                // text and value c, and a second ValueChanged.
                Raise(picker, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Down));
                Raise(picker, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Return));
                Assert.False(picker.DroppedDown);
                Assert.Equal("c", picker.Value);
                Assert.Equal("c", picker.Text);
                Assert.Equal(2, picker.SelectedIndex);
                Assert.Equal(2, raised);
            }
        }
    }
}
