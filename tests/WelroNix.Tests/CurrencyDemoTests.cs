/*
 * Tests the currency demo window and its strings picker through what a user does: ticking a box,
 * pressing a button, painting and pressing keys. The form keeps its controls private, so Field
 * pulls each one out by name through reflection. Paint renders a grid's view into a bitmap, and
 * CountPixels measures how much of a cell is a given colour; together they check the row colours.
 * The conversion test compares amounts as formatted text, so it runs under the invariant culture.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CurrencyDemo;
using Xunit;

namespace WelroNix.Tests
{
    public class CurrencyDemoTests
    {
        /// <summary>
        /// The form's control named name, as its designer code declares it.
        /// </summary>
        static T Field<T>(Form1 form, string name)
        {
            // GetField returns null for an unknown name, so a misspelt control name ends the test
            // with a NullReferenceException, and a wrong T ends it with an InvalidCastException.
            return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Runs test with "." as the decimal separator, as the dollar amounts are written.
        /// </summary>
        static void InvariantCulture(Action test)
        {
            // The old culture is kept and put back in finally, so a failing assertion still leaves
            // the thread's culture as it was for the next test.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                test();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Paints grid's active view into a bitmap of the grid's size, as the grid paints it.
        /// </summary>
        static Bitmap Paint(NextGrid grid)
        {
            // The view's OnPaint is called directly, with a clip covering the whole grid, so every
            // visible cell is drawn; the caller owns and disposes the bitmap.
            var bitmap = new Bitmap(grid.Width, grid.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
                grid.ActiveView.OnPaint(new PaintEventArgs(g, new Rectangle(Point.Empty, grid.Size)));
            return bitmap;
        }

        static int CountPixels(Bitmap bitmap, Rectangle area, Color color)
        {
            int count = 0;
            // The area is clipped to the bitmap, so a cell rectangle reaching past the grid's edge
            // can't make GetPixel throw. Colours are compared by ToArgb because Color equality
            // also compares names, and a pixel read back is not a named colour.
            for (int x = Math.Max(area.Left, 0); x < Math.Min(area.Right, bitmap.Width); x++)
                for (int y = Math.Max(area.Top, 0); y < Math.Min(area.Bottom, bitmap.Height); y++)
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                        count++;
            return count;
        }

        [Fact]
        public void TickingConvertToUsdShowsTheFirstColumnInDollarsAndUntickingShowsTheAmountAgain()
        {
            InvariantCulture(() =>
            {
                using (Form1 form = new Form1())
                {
                    NextGrid grid = Field<NextGrid>(form, "nextGrid1");
                    CheckBox convert = Field<CheckBox>(form, "checkBox1");
                    Assert.Equal(100.0, grid.AssignCellValue(0, 0));

                    convert.Checked = true;
                    // Ticking replaces the first column with formatted markup: 100.0 reads back as
                    // $125.00 in bold Arial, while the other columns keep their values.
                    Assert.Equal("<font name=arial size=\"10\"><b>$125.00</b></font>", grid.AssignCellValue(0, 0));
                    Assert.Equal("<font name=arial size=\"10\"><b>$250.00</b></font>", grid.AssignCellValue(0, 1));
                    Assert.Equal("Item 1", grid.AssignCellValue(1, 0));
                    Assert.Equal(12.5, grid.AssignCellValue(2, 0));

                    // Unticking repaints the grid at once, so the amounts show again.
                    form.Show();
                    // The counter is hooked only after Show, so it counts just the repaints caused
                    // by unticking; 100.0 coming back shows the conversion was undone.
                    int repaints = 0;
                    grid.Invalidated += delegate { repaints++; };
                    convert.Checked = false;
                    Assert.Equal(100.0, grid.AssignCellValue(0, 0));
                    Assert.True(repaints > 0);
                }
            });
        }

        /// <summary>
        /// Refresh Sheets, pressed twice: a formula in the first row of each grid is evaluated
        /// against the grid it stands in, and again after the cell it reads has changed.
        /// </summary>
        [Fact]
        public void RefreshSheetsRecomputesTheFirstCellsOfBothSheetsEachTime()
        {
            using (Form1 form = new Form1())
            {
                NextGrid grid = Field<NextGrid>(form, "nextGrid1");
                NextGrid report = Field<NextGrid>(form, "nxReportGridView1");
                Button refresh = Field<Button>(form, "button1");
                form.Show();
                // The formula is written through grid.Cells and its result read from Sheet.Cells
                // with the two indices swapped, so grid.Cells[1, 0] is read back as Sheet.Cells[0,
                // 1].
                grid.Cells[1, 0].Value = "=Cell(1, 1) * 2";
                report.Cells[0, 0].Value = "=Cell(1, 2) + 1";
                report.Cells[0, 1].Value = 7.0;

                // Worked numbers: the first amount, 100, doubled gives 200, and the report's 7
                // plus 1 gives 8.
                refresh.PerformClick();
                Assert.Equal(200.0, grid.Sheet.Cells[0, 1].Result);
                Assert.Equal(8.0, report.Sheet.Cells[0, 0].Result);
                Assert.True(report.Sheet.Cells[0, 2].Evaluated);

                // Changing the cells that are read and pressing again must give 600 and 10, so
                // each press recomputes the results instead of keeping those of the first.
                grid.Cells[0, 0].Value = 300.0;
                report.Cells[0, 1].Value = 9.0;
                refresh.PerformClick();
                Assert.Equal(600.0, grid.Sheet.Cells[0, 1].Result);
                Assert.Equal(10.0, report.Sheet.Cells[0, 0].Result);
            }
        }

        [Fact]
        public void OddReportRowsAreYellowOnBlueAndOddRowsOfTheFirstGridHoneydew()
        {
            using (Form1 form = new Form1())
            {
                NextGrid grid = Field<NextGrid>(form, "nextGrid1");
                NextGrid report = Field<NextGrid>(form, "nxReportGridView1");
                using (Bitmap bitmap = Paint(report))
                {
                    // Row 2 is even and row 3 odd. An odd report row must be mostly yellow
                    // background with some blue text, and an even row carries neither colour.
                    Rectangle even = report.ActiveView.GetCellRectangle(0, 2);
                    Rectangle odd = report.ActiveView.GetCellRectangle(0, 3);
                    Assert.True(CountPixels(bitmap, odd, Color.Yellow) > odd.Width * odd.Height / 2);
                    Assert.True(CountPixels(bitmap, odd, Color.Blue) > 0);
                    Assert.Equal(0, CountPixels(bitmap, even, Color.Yellow));
                    Assert.Equal(0, CountPixels(bitmap, even, Color.Blue));
                }
                using (Bitmap bitmap = Paint(grid))
                {
                    // In the first grid, row 1 is odd and must be mostly honeydew, while row 2 has
                    // none; "more than half" leaves room for text and lines drawn over the
                    // background.
                    Rectangle odd = grid.ActiveView.GetCellRectangle(1, 1);
                    Rectangle even = grid.ActiveView.GetCellRectangle(1, 2);
                    Assert.True(CountPixels(bitmap, odd, Color.Honeydew) > odd.Width * odd.Height / 2);
                    Assert.Equal(0, CountPixels(bitmap, even, Color.Honeydew));
                }
            }
        }

        [Fact]
        public void StringsPickerShowsAValueSetFromCodeAndPicksWithTheKeys()
        {
            var picker = new nxStringsPicker { Width = 120 };
            picker.Items.AddRange(new object[] { "red", "green", "blue" });
            using (Form form = new Form { ShowInTaskbar = false })
            {
                form.Controls.Add(picker);
                form.Show();
                int changes = 0;
                // The handler is attached before the index and value are set from code, yet the
                // final count is 1, so only the key pick raises ValueChanged.
                picker.ValueChanged += (s, e) => changes++;
                picker.SelectedIndex = 2;
                Assert.Equal("blue", picker.Text);
                // Setting Value by text selects the matching item, and the drop-down control shows
                // the same selection.
                picker.Value = "red";
                Assert.Equal("red", picker.Text);
                Assert.Equal(0, picker.SelectedIndex);
                Assert.Equal(0, ((nxStringsPickerControl)picker.PickerControl).SelectedIndex);

                picker.DroppedDown = true;
                // With the list open, Down moves from "red" to "green", and Return takes it and
                // closes the list.
                Ui.Raise(picker, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Down));
                Ui.Raise(picker, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Return));
                Assert.False(picker.DroppedDown);
                Assert.Equal("green", picker.Value);
                Assert.Equal("green", picker.Text);
                Assert.Equal(1, changes);
            }
        }
    }
}
