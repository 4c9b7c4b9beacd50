/*
 * Tests column filters, the header filter button, in-place editing and footer sums on a grid that
 * MakeGrid builds fresh for each test. Shown reads the result of filtering: it joins the chosen
 * column's values from the rows not marked Filtered, in row order and separated by spaces. Paint
 * raises the grid's own OnPaint into a bitmap, so the header and footer are drawn along with the
 * cells.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace WelroNix.Tests
{
    public class FilterTests
    {
        // A grid of seven rows: Name, Amount (the last one empty) and When (today in each row).
        static NextGrid MakeGrid(out nxNumberColumn amount, out nxDateColumn when)
        {
            NextGrid grid = new NextGrid();
            grid.Size = new Size(300, 200);
            grid.Columns.Add(new nxTextColumn("Name"));
            amount = new nxNumberColumn("Amount");
            amount.Minimum = 0;
            amount.Maximum = 1000;
            grid.Columns.Add(amount);
            when = new nxDateColumn();
            grid.Columns.Add(when);
            object[] amounts = { 12.0, 7.0, 5.0, 5.0, 2.5, 0.5, null };
            for (int i = 0; i < amounts.Length; i++)
                grid.Rows.Add("Item " + i, amounts[i], DateTime.Today);
            return grid;
        }

        static string Shown(NextGrid grid, int column)
        {
            // Convert.ToString turns an empty cell into "", so a shown empty cell would leave a
            // doubled or trailing space in the result.
            return string.Join(" ", Enumerable.Range(0, grid.Rows.Count).Where(i => !grid.Data[i].Filtered)
                .Select(i => Convert.ToString(grid.Cells[column, i].Value)));
        }

        static Bitmap Paint(NextGrid grid)
        {
            Bitmap bitmap = new Bitmap(grid.Width, grid.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
                Ui.Raise(grid, "OnPaint", new PaintEventArgs(g, grid.ClientRectangle));
            return bitmap;
        }

        /// <summary>
        /// Worked cases over 12, 7, 5, 5, 2.5, 0.5, the empty cell and -3. Commas join conditions
        /// that must all hold, "a-b" is an inclusive range, a range with an open end takes every
        /// number on that side, "!" inverts, "~" takes any number, "+" takes positives and "-"
        /// negatives. No case shows the empty cell, not even "!5" or "~".
        /// </summary>
        [Theory]
        [InlineData(">5", "12 7")]
        [InlineData("5", "5 5")]
        [InlineData("<3", "2.5 0.5 -3")]
        [InlineData(">=5,<=10", "7 5 5")]
        [InlineData("!5", "12 7 2.5 0.5 -3")]
        [InlineData("2-8", "7 5 5 2.5")]
        [InlineData("!2-8", "12 0.5 -3")]
        [InlineData("!-5", "12 7")]
        [InlineData("!5-", "2.5 0.5 -3")]
        [InlineData("~", "12 7 5 5 2.5 0.5 -3")]
        [InlineData("+", "12 7 5 5 2.5 0.5")]
        [InlineData("-", "-3")]
        public void NumberFilterShowsTheRowsItsExpressionMatchesAndNotTheEmptyCell(string filter, string shown)
        {
            nxNumberColumn amount;
            nxDateColumn when;
            using (NextGrid grid = MakeGrid(out amount, out when))
            {
                // -3 is added so the "<", "!" and sign cases have a negative number to keep or
                // drop.
                grid.Rows.Add("Item 7", -3.0, DateTime.Today);
                amount.Filter = filter;
                amount.FilterEnabled = true;
                grid.Filter();
                Assert.Equal(shown, Shown(grid, 1));
            }
        }

        [Fact]
        public void DateFilterReadsAnIntAsItsDayOffsetAndPassesOverAnEmptyCell()
        {
            nxNumberColumn amount;
            nxDateColumn when;
            using (NextGrid grid = MakeGrid(out amount, out when))
            {
                // In the When column, row 1 gets the int 0, today's offset, and stays. The -1
                // offset drops row 2, and the empty row 3 and the text in row 4 are dropped too.
                // Rows 0, 5 and 6 keep today's date.
                grid.Cells[2, 1].Value = 0;
                grid.Cells[2, 2].Value = -1;
                grid.Cells[2, 3].Value = null;
                grid.Cells[2, 4].Value = "today";
                when.FilterOptions = nxDateFilterOptions.Today;
                when.FilterEnabled = true;
                grid.Filter();
                Assert.Equal("Item 0 Item 1 Item 5 Item 6", Shown(grid, 0));
            }
        }

        [Fact]
        public void NumberFilterReadsIntAndTextCellsAndATextThatIsNoNumberMatchesNothing()
        {
            nxNumberColumn amount;
            nxDateColumn when;
            using (NextGrid grid = MakeGrid(out amount, out when))
            {
                // Cells of other types: the int 12 and the text "7" are read as numbers and pass
                // ">5", while "abc" fails it, like any number of 5 or below.
                grid.Cells[1, 0].Value = 12;
                grid.Cells[1, 1].Value = "7";
                grid.Cells[1, 2].Value = "abc";
                amount.Filter = ">5";
                amount.FilterEnabled = true;
                grid.Filter();
                Assert.Equal("12 7", Shown(grid, 1));
            }
        }

        [Fact]
        public void TheFilterButtonIsDrawnInTheHeaderAndItsDropDownFiltersTheRows()
        {
            nxNumberColumn amount;
            nxDateColumn when;
            using (Form form = new Form())
            using (NextGrid grid = MakeGrid(out amount, out when))
            {
                nxUserColumn name = grid.Columns[0];
                name.FilterButton = true;
                name.FilterButtonWidth = 16;
                form.Controls.Add(grid);
                form.Show();
                nxRowGridView view = (nxRowGridView)grid.ActiveView;
                // The centre of the header button must be painted black once FilterButton is on
                // with a width of 16.
                Rectangle button = view.GetHeaderButtonRect(name);
                Point centre = new Point(button.Left + button.Width / 2, button.Top + button.Height / 2);
                using (Bitmap bitmap = Paint(grid))
                    Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(centre.X, centre.Y).ToArgb());

                MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, centre.X, centre.Y, 0);
                Ui.Raise(grid, "OnMouseDown", click);
                Ui.Raise(grid, "OnMouseUp", click);
                // The popup is read from the view's private field and disposed in finally, so it
                // does not outlive a failing assertion.
                Control popup = (Control)typeof(nxRowGridView).GetField("FFilterPopup", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
                try
                {
                    Assert.True(popup.Visible);
                    TextBox box = popup.Controls.OfType<TextBox>().Single();
                    // Typing in the popup's single text box filters at once, with no grid.Filter()
                    // call.
                    box.Text = "Item 3";
                    Assert.Equal("Item 3", Shown(grid, 0));
                    box.Text = "";
                    amount.FilterButton = true;
                    amount.FilterButtonWidth = 16;
                    // The amount column's button opens the same popup with the same text box,
                    // which now filters that column: ">5" leaves 12 and 7.
                    button = view.GetHeaderButtonRect(amount);
                    click = new MouseEventArgs(MouseButtons.Left, 1, button.Left + button.Width / 2, button.Top + button.Height / 2, 0);
                    Ui.Raise(grid, "OnMouseDown", click);
                    Ui.Raise(grid, "OnMouseUp", click);
                    box.Text = ">5";
                    Assert.Equal("12 7", Shown(grid, 1));
                    when.FilterOptions = nxDateFilterOptions.Today;
                    when.FilterButton = true;
                    Ui.Raise(view, "ShowFilterPopup", when);
                    // For a date column whose filter is chosen by FilterOptions, typed text leaves
                    // FilterEnabled off.
                    box.Text = "2024";
                    Assert.False(when.FilterEnabled);
                    Ui.Raise(box, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Escape));
                    Assert.False(popup.Visible);
                }
                finally
                {
                    popup.Dispose();
                }
            }
        }

        [Fact]
        public void TypingIntoATextCellHoldingANumberOpensTheEditorOnItsText()
        {
            nxNumberColumn amount;
            nxDateColumn when;
            using (NextGrid grid = MakeGrid(out amount, out when))
            {
                grid.Columns[0].Editing = true;
                grid.Cells[0, 2].Value = 7;
                grid.SelectCell(0, 2, Keys.None);
                // The cell is in the text column but holds the int 7, and a key press on the
                // selected cell opens the editor showing "7" as text.
                Ui.Raise(grid, "OnKeyPress", new KeyPressEventArgs(' '));
                Assert.True(grid.InplaceEdit.Visible);
                Assert.Equal("7", ((Control)grid.InplaceEdit).Text);
            }
        }

        [Fact]
        public void AFooterSumIsWorkedOutAndDrawnInTheFooter()
        {
            nxNumberColumn amount;
            nxDateColumn when;
            using (NextGrid grid = MakeGrid(out amount, out when))
            {
                nxRowGridView view = (nxRowGridView)grid.ActiveView;
                view.ShowFooter = true;
                // Sum adds the six amounts, 12 + 7 + 5 + 5 + 2.5 + 0.5 = 32, and passes over the
                // empty cell.
                amount.Footer.FormulaKind = nxFormulaKind.Sum;
                Rectangle cell = view.GetCellRectangle(1, 0);
                // The footer area spans the amount column's width below CellsRectangle and is
                // FooterHeight tall, inset 3 pixels on each side so borders are left out.
                Rectangle footer = Rectangle.FromLTRB(cell.Left + 3, view.CellsRectangle.Bottom + 3, cell.Right - 3, view.CellsRectangle.Bottom + view.FooterHeight - 3);
                using (Bitmap bitmap = Paint(grid))
                {
                    Assert.Equal(32.0, amount.Footer.FormulaValue);
                    int dark = 0;
                    for (int x = footer.Left; x < footer.Right; x++)
                        for (int y = footer.Top; y < footer.Bottom; y++)
                            if (bitmap.GetPixel(x, y).GetBrightness() < 0.3f)
                                dark++;
                    // More than five dark pixels inside that area mean the sum's text was drawn.
                    Assert.True(dark > 5);
                }
            }
        }
    }
}
