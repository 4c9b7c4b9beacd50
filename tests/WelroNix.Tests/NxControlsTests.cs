/*
 * Drives the nxControls showcase form through its own controls. Each test creates Form1 with Show,
 * switches tabs with Select, reads private fields with Field and Part, and raises the handlers
 * that a mouse or keyboard would. The showcase's message boxes are modal, so Messages closes them
 * from a timer and returns their text, which lets a click that shows a box come back to the test.
 * The tests check the texts the showcase reports, the values its pickers pass along their chain,
 * and how its property grids change the controls on their tabs. Each test disposes its form at the
 * end.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using WelroNix;
using Xunit;
using static WelroNix.Tests.Ui;

namespace WelroNix.Tests
{
    /// <summary>
    /// The showcase's jobs through Form1 as Program.Main creates it.
    /// </summary>
    public class NxControlsTests
    {
        /// <summary>
        /// Reads a non-public instance field of the form by name through reflection. A wrong name
        /// makes GetField return null, so the call throws NullReferenceException; a field of
        /// another type throws InvalidCastException.
        /// </summary>
        static T Field<T>(Form form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>
        /// A part of a drop-down control, by its field's name.
        /// </summary>
        static Control Part(object control, string name)
        {
            // The lookup is made on the runtime type, so a private field declared on a base class
            // is not found this way.
            return (Control)control.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
        }

        static Form Show()
        {
            // The form is placed at the screen's origin and kept out of the taskbar. Show raises
            // Load, so whatever Form1_Load sets up is in place, and DoEvents then processes the
            // messages queued by showing before any test reads the form.
            var form = new nxControls.Form1 { ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) };
            form.Show();
            Application.DoEvents();
            return form;
        }

        static void Select(Form form, string tab)
        {
            TabControl tabs = Field<TabControl>(form, "tabControl1");
            // Tabs are matched by their Text. If none matches, the selection stays as it was; if
            // several match, the last one wins.
            foreach (TabPage page in tabs.TabPages)
            {
                if (page.Text == tab)
                    tabs.SelectedTab = page;
            }
            // Processes the messages queued by the tab switch before the caller reaches the page's
            // controls.
            Application.DoEvents();
        }

        /// <summary>
        /// Runs action and gives the texts of the message boxes it showed, each closed as it shows.
        /// </summary>
        static string Messages(Action action)
        {
            string texts = "";
            // A Forms timer ticks on this thread only while messages are pumped. A modal message
            // box runs its own loop, so the tick fires while action is still blocked inside the
            // box, closes the box, and lets action return.
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // Copied into a new list first, because closing a form removes it from OpenForms
                // while the loop runs. Message boxes are picked out by their form type's name, and
                // their text is read from a private field.
                foreach (Form open in new System.Collections.ArrayList(Application.OpenForms))
                {
                    if (open.GetType().Name != "MessageBoxForm")
                        continue;
                    // Texts are joined with no separator, so boxes showing "a" and then "b" give
                    // "ab"; if no box shows, the result stays empty.
                    texts += open.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(open);
                    open.Close();
                }
            };
            timer.Start();
            action();
            // Stops further ticks once action has returned.
            timer.Dispose();
            return texts;
        }

        [Fact]
        public void TheListTabsButtonsAndThePickerControlsShowTheirMessages()
        {
            using (Form form = Show())
            {
                Select(form, "nxListBoxPicker");
                var list = Field<nxListBoxPickerControl>(form, "nxListBoxPickerControl1");
                // Buttons 5 and 7 fill the list from a text table: a row per line, by its first column.
                Assert.Equal("Value sunrise", Messages(Field<Button>(form, "button5").PerformClick));
                // The text table gave the list four rows.
                Assert.Equal(4, list.BindingSource.Count);
                Assert.Equal("Value sunset", Messages(Field<Button>(form, "button6").PerformClick));
                Assert.Equal("sunset", list.Value);
                // Run through Messages even though its text is not checked, so any box it shows is
                // closed instead of blocking the test.
                Messages(Field<Button>(form, "button7").PerformClick);
                var row = (System.Data.DataRowView)list.BindingSource[3];
                // Index 3 is the fourth row. Both of its columns hold text, so 40 is the string
                // "40".
                Assert.Equal(new object[] { "night", "40" }, row.Row.ItemArray);
                Assert.Equal("dialogResult None Value " + Guid.Empty, Messages(Field<Button>(form, "button4").PerformClick));

                Select(form, "DatePickerControl");
                var calendar = Field<nxDatePickerControl>(form, "nxDatePickerControl1");
                DateTime day = DateTime.Today.AddDays(1);
                // The pointer aims at the middle of tomorrow's cell: X plus half the width, Y plus
                // half the height.
                Rectangle r = calendar.GetDayRectangle(day);
                var p = new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
                // The move comes before the release, as with a real pointer; only the release is
                // run inside Messages, and it produces the text checked.
                Raise(calendar, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
                Assert.Equal("DateTime " + day, Messages(() => Raise(calendar, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0))));

                // A family picked in the font control, a Guid typed and entered in the guid
                // control, a slider step in the time control: each shows the value picked.
                Select(form, "FontPickerControl");
                var font = Field<nxFontPickerControl>(form, "nxFontPickerControl1");
                ((ListBox)Part(font, "listBox2")).SelectedItem = "12";
                var families = (ListBox)Part(font, "listBox1");
                string shown = Messages(() => families.SelectedIndex = 1);
                // The picked font takes its family name from the list item at index 1.
                Assert.Equal((string)families.Items[1], font.Value.Name);
                Assert.Equal("Value " + font.Value, shown);
                Select(form, "GuidPicker");
                var guid = Field<nxGuidPickerControl>(form, "nxGuidPickerControl1");
                Guid typed = Guid.NewGuid();
                // The Guid is typed straight into the control's text box. Enter then goes through
                // ProcessDialogKey, the path a dialog key takes.
                Part(guid, "textBox1").Text = typed.ToString();
                Assert.Equal("Value " + typed, Messages(() => Raise(guid, "ProcessDialogKey", Keys.Enter)));
                Select(form, "TimePicker");
                var time = Field<nxTimePickerControl>(form, "nxTimePickerControl1");
                var hours = (nxTrackBar)Part(time, "trackHours");
                // Only the hours slider moves, and the reported time is 05:00:00, so minutes and
                // seconds read 0.
                Assert.Equal("TimeSpan " + new TimeSpan(5, 0, 0), Messages(() => hours.Value = 5));
            }
        }

        [Fact]
        public void AFontPickRunsTheChainToTheFilePickerEachStepOnce()
        {
            using (Form form = Show())
            {
                // These are the five pickers whose changes are recorded, in the chain's order from
                // font to guid.
                string[] pickers = { "nxFontPicker1", "nxDatePicker1", "nxTimePicker1", "nxListBoxPicker1", "nxGuidPicker1" };
                // The time picker starts on the time the form was made: another time is a change.
                Field<nxTimePicker>(form, "nxTimePicker1").Value = TimeSpan.Zero;
                string steps = "";
                foreach (string name in pickers)
                    Field<nxBasePicker>(form, name).ValueChanged += delegate { steps += name + " "; };

                Select(form, "FontPickerControl");
                var picker = Field<nxFontPicker>(form, "nxFontPicker1");
                // With the drop-down open, its picker control's family list is reached through
                // Part.
                picker.DroppedDown = true;
                var families = (ListBox)Part(picker.PickerControl, "listBox1");
                // Picks whichever of the first two families is not already selected, so the
                // selection changes.
                families.SelectedIndex = families.SelectedIndex == 0 ? 1 : 0;
                // Enter is raised as a preview key on the picker; this closes the drop-down and
                // starts the chain.
                Raise(picker, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Enter));

                // Each step runs inside the one before it, so the last is counted first.
                Assert.Equal("nxGuidPicker1 nxListBoxPicker1 nxTimePicker1 nxDatePicker1 nxFontPicker1 ", steps);
                // The guid picker's text is its value's string. The same string ends the chain in
                // column 3 of the last row of the file picker's grid.
                Guid guid = Field<nxGuidPicker>(form, "nxGuidPicker1").Value;
                Assert.Equal(guid.ToString(), Field<nxGuidPicker>(form, "nxGuidPicker1").Text);
                var files = (NextGrid)Part(Field<nxFilePicker>(form, "nxFilePicker1").PickerControl, "nextGrid1");
                Assert.Equal(guid.ToString(), files.Rows[files.Rows.Count - 1].Cells[3].Value);
            }
        }

        [Fact]
        public void TheFirstTabsButtonsHideFocusAndEnlargeTheTextBox()
        {
            using (Form form = Show())
            {
                var box = Field<TextBox>(form, "textBox1");
                float size = box.Font.Size;
                // button2 toggles the box's Visible: the first click hides it, and the second
                // shows it again.
                Field<Button>(form, "button2").PerformClick();
                Assert.False(box.Visible);
                Field<Button>(form, "button2").PerformClick();
                Assert.True(box.Visible);
                // button3 moves focus to the box; the form is shown, so the box can take focus.
                Field<Button>(form, "button3").PerformClick();
                Assert.True(box.Focused);
                // button1 grows the box's font by 2 points.
                Field<Button>(form, "button1").PerformClick();
                Assert.Equal(size + 2, box.Font.Size);
            }
        }

        [Fact]
        public void PickingADateShowsItInTheDatePickersBox()
        {
            using (Form form = Show())
            {
                Select(form, "DatePickerControl");
                var picker = Field<nxDatePicker>(form, "nxDatePicker1");
                picker.DroppedDown = true;
                var drop = (nxDatePickerControl)picker.PickerControl;
                // The day comes from DateTime.Today, so its TimeOfDay is 00:00:00, which is the
                // value the time picker is expected to get.
                DateTime day = DateTime.Today.AddDays(3);
                Rectangle r = drop.GetDayRectangle(day);
                var p = new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
                Raise(drop, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
                Raise(drop, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));

                // The box shows the day in the current culture's short date format, and the pick
                // has closed the drop-down.
                Assert.Equal(day.ToShortDateString(), picker.Text);
                Assert.False(picker.DroppedDown);
                // The picker chain hands the date's time of day on to the time picker.
                Assert.Equal(TimeSpan.Zero, Field<nxTimePicker>(form, "nxTimePicker1").Value);
            }
        }

        [Fact]
        public void TheListPickerTabListsTheKindsAndWritesThePickInItsBox()
        {
            using (Form form = Show())
            {
                Select(form, "nxListBoxPicker");
                var picker = Field<nxListBoxPicker>(form, "nxListBoxPicker1");
                picker.DroppedDown = true;
                var drop = (nxListBoxDropDown)picker.PickerControl;
                // The drop-down lists five items.
                Assert.Equal(5, drop.Items.Count);
                drop.Value = "noon";
                // The double-click goes to the drop-down's first child control, with drop.Value
                // already set to noon.
                Raise(drop.Controls[0], "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));

                Assert.Equal("noon", picker.Text);
                // The chain gives the guid picker a Guid for the kind picked.
                Assert.NotEqual(Guid.Empty, Field<nxGuidPicker>(form, "nxGuidPicker1").Value);
                // Form1_Load gave the list control the time, date and font pickers as buttons.
                Assert.Equal(3, Field<nxListBoxPickerControl>(form, "nxListBoxPickerControl1").Buttons.Count);
            }
        }

        [Fact]
        public void EachTabsGridEditsAControlOnThatTab()
        {
            using (Form form = Show())
            {
                TabControl tabs = Field<TabControl>(form, "tabControl1");
                foreach (TabPage page in tabs.TabPages)
                {
                    // Counted per page, because every page must hold at least one property grid.
                    int grids = 0;
                    foreach (Control c in page.Controls)
                    {
                        var grid = c as PropertyGrid;
                        if (grid == null)
                            continue;
                        grids++;
                        // Each grid's edited object exposes the control it edits as an nxControl
                        // property, which is read through TypeDescriptor.
                        var edited = (Control)TypeDescriptor.GetProperties(grid.SelectedObject)["nxControl"].GetValue(grid.SelectedObject);
                        // Walks up the parents until the page is reached or the chain ends; null
                        // means the control lies outside this page.
                        while (edited != null && edited != page)
                            edited = edited.Parent;
                        Assert.True(edited == page, grid.Name + " on " + page.Text);
                    }
                    Assert.True(grids > 0, page.Text);
                }
                // The focus indicator stands behind the label it frames.
                TabPage first = tabs.TabPages[0];
                // Child index 0 is the front of the z-order, so a larger index puts the indicator
                // behind the label.
                Assert.True(first.Controls.GetChildIndex(Field<nxFocusIndicator>(form, "nxFocusIndicator1")) > first.Controls.GetChildIndex(Field<nxPromptLabel>(form, "nxPromptLabel1")));
            }
        }

        [Fact]
        public void TheFilePickerTabsGridSetsTheFolderAndTheFilePickedShowsInThePicker()
        {
            // The N format gives 32 hex digits without hyphens, so each run gets a new folder
            // name.
            string dir = Path.Combine(Path.GetTempPath(), "NxControlsTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "notes");
            try
            {
                using (Form form = Show())
                {
                    Select(form, "FilePicker");
                    PropertyGrid grid = Field<PropertyGrid>(form, "filePickerGrid");
                    object picked = TypeDescriptor.GetProperties(grid.SelectedObject)["nxControl"].GetValue(grid.SelectedObject);
                    // Set through TypeDescriptor on the object that the FilePicker grid edits.
                    TypeDescriptor.GetProperties(picked)["baseDirectory"].SetValue(picked, dir);

                    var picker = Field<nxFilePicker>(form, "nxFilePicker1");
                    picker.DroppedDown = true;
                    var drop = (nxFilePickerControl)picker.PickerControl;
                    // Read through typeof(nxFilePickerControl) and not the runtime type, so the
                    // field is looked up on the class that names it.
                    var files = (NextGrid)typeof(nxFilePickerControl).GetField("nextGrid1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(drop);
                    Application.DoEvents();
                    Assert.Equal("notes.txt", files.Rows[1].Value);
                    // Cell (0, 1) is column 0 of row 1, the notes.txt row, and the click lands in
                    // its middle.
                    Rectangle r = files.ActiveView.GetCellRectangle(0, 1);
                    var e = new MouseEventArgs(MouseButtons.Left, 1, r.Left + r.Width / 2, r.Top + r.Height / 2, 0);
                    // A down and up pair, as in a real click, comes before the double-click.
                    Raise(files, "OnMouseDown", e);
                    Raise(files, "OnMouseUp", e);
                    // The pick shows the picker's message.
                    Assert.StartsWith("Value: " + Path.Combine(dir, "notes.txt"), Messages(() => Raise(files, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, e.X, e.Y, 0))));

                    // The pick reaches both the picker's text and the Value the grid shows, and it
                    // closes the drop-down.
                    Assert.Equal(Path.Combine(dir, "notes.txt"), picker.Text);
                    Assert.Equal(Path.Combine(dir, "notes.txt"), TypeDescriptor.GetProperties(grid.SelectedObject)["Value"].GetValue(grid.SelectedObject));
                    Assert.False(picker.DroppedDown);
                }
            }
            finally
            {
                // The recursive delete sits in finally, so the folder and its file are removed
                // even when an assertion fails.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void TheIntBoxGridKeepsTheBoxInsideItsRange()
        {
            using (Form form = Show())
            {
                Select(form, "Edit boxes");
                PropertyGrid grid = Field<PropertyGrid>(form, "propertyGrid10");
                var properties = System.ComponentModel.TypeDescriptor.GetProperties(grid.SelectedObject);
                // Maximum is set before Value, so the value 70 meets a maximum of 50 and the box
                // shows 50.
                properties["Maximum"].SetValue(grid.SelectedObject, 50);
                properties["Value"].SetValue(grid.SelectedObject, 70);

                var box = Field<nxIntBox>(form, "nxIntBox1");
                Assert.Equal("50", box.Text);

                // A key that leaves the text in range shows nothing; one that takes it out of range
                // shows the box's message.
                var key = new KeyEventArgs(Keys.D0);
                // The same D0 key is raised both times, so only the text differs: 40 is below the
                // maximum of 50, and 400 is above it.
                box.Text = "40";
                Assert.Equal("", Messages(() => Raise(box, "OnKeyUp", key)));
                box.Text = "400";
                Assert.Equal("ErrMsg Invalid Value", Messages(() => Raise(box, "OnKeyUp", key)));
            }
        }
    }
}
