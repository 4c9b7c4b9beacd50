/*
 * Tests of the grid's columns, run against NextGrid. Most tests build a grid through Grid, paint
 * one cell through its column's view with Paint, and then count matching pixels with CountPixels,
 * using Dark or a colour test. This checks that something was drawn, and roughly where, without
 * comparing whole images. Tests that need real layout put the grid on a shown Form, capture it
 * with DrawToBitmap, and pass mouse events by handler name to Ui.Raise. Formatting that depends on
 * the culture runs inside InvariantCulture. Other tests cover CSV writing and reading, row and
 * column bookkeeping, footers, binding and sheet recalculation after scrolling.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace WelroNix.Tests
{
    public class ColumnsTests
    {
        /// <summary>
        /// A grid holding column with one cell per row, filled with values.
        /// </summary>
        static NextGrid Grid(nxUserColumn column, params object[] values)
        {
            // The size is set so that the grid has a client area for its views; each value passed
            // in becomes one row with a single cell.
            var grid = new NextGrid { Width = 300, Height = 200 };
            grid.Columns.Add(column);
            foreach (object value in values)
                grid.Rows.Add(value);
            return grid;
        }

        /// <summary>
        /// Paints the cell (column, row) of grid through its column's view into a white 200 x 24
        /// bitmap, the way the grid's view paints a cell, and returns it.
        /// </summary>
        static Bitmap Paint(NextGrid grid, int column, int row, object value)
        {
            // The view is shared by the column and holds no cell of its own, so every property it
            // reads while painting is set here first. A later call repoints it to another cell.
            var bitmap = new Bitmap(200, 24);
            InxColumnView view = grid.Columns[column].View;
            view.Owner = grid;
            view.Column = grid.Columns[column];
            view.Cell = grid.Data[column, row];
            view.Row = grid.Data[row];
            // The client rectangle matches the bitmap, so the whole cell is painted into the 200 x
            // 24 bitmap and the pixel counts refer to that area.
            view.ClientRectangle = new Rectangle(0, 0, 200, 24);
            using (Graphics g = Graphics.FromImage(bitmap))
                view.OnPaint(new PaintEventArgs(g, view.ClientRectangle), Color.White, Color.Black, value);
            return bitmap;
        }

        /// <summary>
        /// Visits every pixel through GetPixel, which is slow but enough for bitmaps of a few
        /// thousand pixels. The result is how many pixels the predicate accepts.
        /// </summary>
        static int CountPixels(Bitmap bitmap, Func<Color, bool> match)
        {
            int count = 0;
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                    if (match(bitmap.GetPixel(x, y)))
                        count++;
            return count;
        }

        /// <summary>
        /// A pixel counts as dark only when each of R, G and B is below 128. Black text passes,
        /// while a mid grey such as (128,128,128) does not; alpha is not looked at.
        /// </summary>
        static bool Dark(Color c)
        {
            return c.R < 128 && c.G < 128 && c.B < 128;
        }

        static void InvariantCulture(Action test)
        {
            // The thread's culture is saved and restored in finally, so a failing assert inside
            // test does not leave the invariant culture set for later tests on the same thread.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try { test(); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void TextColumnPaintsItsDisplayTextWithTheTextAround()
        {
            // Four characters on each side make the surrounding text wide enough to show up
            // clearly in both the pixel count and the best-size width.
            var column = new nxTextColumn("Name") { TextBefore = "<<<<", TextAfter = ">>>>" };
            using (NextGrid grid = Grid(column, "x", ""))
            {
                Assert.IsType<nxTextColumnView>(column.View);
                using (Bitmap plain = Paint(grid, 0, 0, "x"))
                using (Bitmap empty = Paint(grid, 0, 1, ""))
                {
                    // The text before and after is drawn with a value, not for an empty cell.
                    Assert.True(CountPixels(plain, Dark) > 20);
                    Assert.Equal(0, CountPixels(empty, Dark));
                }
                using (Graphics g = grid.CreateGraphics())
                {
                    // GetBestSize measures the view's current Value, so it is set before each
                    // measurement; both widths are taken with the same Graphics for comparison.
                    column.View.Value = "x";
                    int withText = column.View.GetBestSize(g).Width;
                    column.TextBefore = column.TextAfter = "";
                    Assert.True(withText > column.View.GetBestSize(g).Width);
                }
            }
        }

        [Fact]
        public void AFooterSumsTheRowsShownChildRowsIncludedAndNotThoseOfACollapsedRow()
        {
            // The footer is configured through the object initializer of the column's existing
            // Footer object, not by assigning a new footer.
            var amount = new nxNumberColumn { Footer = { FormulaKind = nxFormulaKind.Sum } };
            using (var grid = new NextGrid())
            {
                grid.Columns.Add(amount);
                // The parent row holds 1.0 and its child holds 10.0, so the expanded sum is 1 + 10
                // + 2 = 13. Once the parent is collapsed, only the top rows count: 1 + 2 = 3.
                nxGridRow parent = grid.Rows.Add(1.0);
                parent.AddChild(new nxGridRow().Fill(10.0));
                grid.Rows.Add(2.0);
                // CalculateFooter is called again after each change; the test reads FormulaValue
                // only after an explicit recalculation.
                amount.Footer.CalculateFooter();
                Assert.Equal(13.0, amount.Footer.FormulaValue);
                parent.Expanded = false;
                amount.Footer.CalculateFooter();
                Assert.Equal(3.0, amount.Footer.FormulaValue);
            }
        }

        [Fact]
        public void IncrementColumnNumbersTheRowsFromOneAndFollowsAnInsertedRow()
        {
            var column = new nxIncrementColumn("No.");
            using (NextGrid grid = Grid(column, null, null, null))
            {
                // The cells are filled with null because the column is virtual: it computes its
                // value from the row's place, not from what the cell stores.
                Assert.True(column.Virtual);
                Assert.False(column.IsPaintInsert);
                for (int row = 0; row < 3; row++)
                    Assert.Equal(row + 1, column.GetColumnValue(grid.Data[0, row]));
                Assert.Equal("3", column.GetDisplayText(column.GetColumnValue(grid.Data[0, 2])));

                // Inserting at index 0 shifts the three rows down, so the row that held 3 is now
                // at index 3 and reads 4, and the new first row reads 1.
                var first = new nxGridRow();
                first.Fill((object)null);
                grid.Rows.Insert(0, first);
                Assert.Equal(1, column.GetColumnValue(grid.Data[0, 0]));
                Assert.Equal(4, column.GetColumnValue(grid.Data[0, 3]));

                // Even with null passed as the value, the painted cell is expected to show its
                // number.
                using (Bitmap bitmap = Paint(grid, 0, 3, null))
                    Assert.True(CountPixels(bitmap, Dark) > 0);
            }
        }

        [Fact]
        public void GuidColumnGivesNewRowsANewGuidAndEditsGuids()
        {
            var column = new nxGuidColumn("Id");
            using (NextGrid grid = Grid(column))
            {
                // Reading DefaultValue twice gives two different Guids, so each read makes a new
                // one rather than handing back a stored value.
                object first = column.DefaultValue, second = column.DefaultValue;
                Assert.IsType<Guid>(first);
                Assert.NotEqual(first, second);
                // Guid.Empty is shown as an empty string; any other Guid is shown as its ToString
                // text.
                Assert.Equal("", column.GetDisplayText(Guid.Empty));
                Assert.Equal(first.ToString(), column.GetDisplayText(first));

                InxInplaceEdit edit = column.CreateInplaceEdit();
                edit.EditValue = first;
                Assert.Equal(first.ToString(), edit.Text);
                // Text that does not parse as a Guid gives Guid.Empty as the edit value, not an
                // exception.
                edit.Text = "not a guid";
                Assert.Equal(Guid.Empty, edit.EditValue);
            }
        }

        [Fact]
        public void IconColumnCyclesItsImagesOnAClickAndPaintsTheImage()
        {
            // Two plain 16 x 16 images: index 0 is red and index 1 is blue. This lets the painted
            // cell show which index it holds.
            var images = new ImageList { ImageSize = new Size(16, 16) };
            foreach (Color color in new[] { Color.Red, Color.Blue })
            {
                var bitmap = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(color);
                images.Images.Add(bitmap);
            }
            var column = new nxIconColumn("State") { ImageList = images, CycleImages = true };
            using (NextGrid grid = Grid(column, 1))
            {
                int changed = 0;
                column.CellValueChanged += (sender, e) => changed++;
                // The cell holds 1, the blue image. More than 100 of its 256 pixels must be
                // strongly blue and nearly free of red.
                using (Bitmap bitmap = Paint(grid, 0, 0, 1))
                    Assert.True(CountPixels(bitmap, c => c.B > 200 && c.R < 50) > 100);

                var view = (nxIconColumnView)column.View;
                // The press and release land on the centre of the icon, 8 pixels in from the
                // corner of its 16 x 16 rectangle.
                Point centre = new Point(view.IconRectangle.X + 8, view.IconRectangle.Y + 8);
                view.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, centre.X, centre.Y, 0));
                view.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, centre.X, centre.Y, 0));
                // From the last image the value wraps round to the first.
                Assert.Equal(0, grid.Data[0, 0].Value);
                Assert.Equal(1, changed);

                // This time the release happens at (199, 23), away from the icon. The value stays
                // 0 and no second change is raised, so a click counts only when the button goes up
                // over the icon.
                view.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, centre.X, centre.Y, 0));
                view.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 199, 23, 0));
                Assert.Equal(0, grid.Data[0, 0].Value);
                Assert.Equal(1, changed);
            }
        }

        [Fact]
        public void ToolbarColumnButtonClickReachesTheColumnsHandler()
        {
            var column = new nxToolbarColumn();
            // The first button takes its width from its text. The second has a fixed Width of 60,
            // and the final 30 in the x below is half of that, aiming at its middle.
            column.Buttons.Add(new nxToolButton { Text = "Edit" });
            column.Buttons.Add(new nxToolButton { Text = "Delete", Width = 60 });
            using (NextGrid grid = Grid(column, null, null))
            {
                nxCellEventArgs clicked = null;
                column.CellValueChanged += (sender, e) => clicked = e;
                // Row 1 is painted so that the button texts are known to be drawn.
                using (Bitmap bitmap = Paint(grid, 0, 1, null))
                    Assert.True(CountPixels(bitmap, Dark) > 20);

                var view = (nxToolbarColumnView)column.View;
                // The second button starts after the first one and the spacing between them.
                int x = 2 + TextRenderer.MeasureText("Edit", view.Column.Font).Width + 6 + 2 + 30;
                view.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, 12, 0));
                view.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, 12, 0));

                Assert.NotNull(clicked);
                // The event reports the column as X and the row as Y. The cell's value becomes the
                // index of the button clicked, 1 for the second one.
                Assert.Equal(0, clicked.X);
                Assert.Equal(1, clicked.Y);
                Assert.Equal(1, grid.Data[0, 1].Value);
            }
        }

        [Fact]
        public void SparkLineColumnDrawsTheSeriesAndReadsTheValueUnderThePointer()
        {
            // Lime on a white background is easy to tell apart from the text and the axis, which
            // is hidden here.
            var column = new nxSparkLineColumn("Trend") { LineColor = Color.Lime, ShowXAxis = false };
            var series = new double[] { 1, 5, 3, 9, 4 };
            using (NextGrid grid = Grid(column, series))
            {
                using (Bitmap bitmap = Paint(grid, 0, 0, series))
                    Assert.True(CountPixels(bitmap, c => c.G > 200 && c.R < 80 && c.B < 80) > 20);

                var view = (nxSparkLineColumnView)column.View;
                // GetValueAtPos is not public, so it is fetched and invoked through reflection.
                var getValue = typeof(nxSparkLineColumnView).GetMethod("GetValueAtPos", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                // The plot spans the content (cell less 2 pixels each side) less the margin of 2.
                Assert.Equal(1.0, getValue.Invoke(view, new object[] { new Point(4, 10) }));
                Assert.Equal(4.0, getValue.Invoke(view, new object[] { new Point(195, 10) }));
            }
        }

        [Fact]
        public void NumberColumnFormatsItsValuesAndItsEditorParsesTheTypedNumber()
        {
            InvariantCulture(() =>
            {
                // The culture is invariant here, so the decimal separator is "." in both the
                // display texts and the editor.
                var column = new nxNumberColumn("Price", 0, 100, 3) { TextBefore = "", TextAfter = " EUR" };
                using (NextGrid grid = Grid(column, 2.5))
                {
                    // 2.5 is shown as "2.5" and 3.0 as "3", so trailing zeroes are dropped from
                    // the display.
                    Assert.Equal("2.5 EUR", column.GetDisplayText(2.5));
                    Assert.Equal("3 EUR", column.GetDisplayText(3.0));
                    // With no decimals and both texts set, 100.0 reads "Rs. 100 EUR". Once Format
                    // is set, the expected "2.50" has neither text around it.
                    column.Decimals = 0;
                    column.TextBefore = "Rs. ";
                    Assert.Equal("Rs. 100 EUR", column.GetDisplayText(100.0));
                    column.Format = "0.00";
                    Assert.Equal("2.50", column.GetDisplayText(2.5));

                    InxInplaceEdit edit = column.CreateInplaceEdit();
                    // The editor shows 12.25 in full even though the column was set to no
                    // decimals.
                    edit.EditValue = 12.25;
                    Assert.Equal("12.25", edit.Text);
                    // 250 is above the column's upper limit, so the editor is expected to return
                    // 100.0.
                    edit.Text = "250";
                    // The editor keeps the value within Minimum..Maximum.
                    Assert.Equal(100.0, edit.EditValue);
                    edit.Text = "";
                    Assert.Equal(column.EmptyValue, edit.EditValue);
                }
            });
        }
        static string[] Texts(nxGridRow row)
        {
            // Convert.ToString turns a null cell value into "", so empty cells compare as empty
            // strings.
            var texts = new string[row.Cells.Count];
            for (int i = 0; i < texts.Length; i++)
                texts[i] = Convert.ToString(row.Cells[i].Value);
            return texts;
        }

        [Fact]
        public void GridDataWritesCsvThatItReadsBackWithQuotesAndDelimitersInTheValues()
        {
            using (NextGrid grid = new NextGrid())
            {
                grid.Columns.Add(new nxTextColumn("A"));
                grid.Columns.Add(new nxTextColumn("B"));
                grid.Rows.Add("plain", "semi;colon");
                grid.Rows.Add("say \"hi\"", "x");
                // The default setup, as the expected text shows, uses ";" between values and CRLF
                // at the end of each row. A value is quoted only when it contains the delimiter or
                // a quote, and quotes inside it are doubled.
                var setup = new nxCsvSetup();
                var writer = new StringWriter();
                grid.Data.WriteCsv(writer, setup);
                Assert.Equal("plain;\"semi;colon\"\r\n\"say \"\"hi\"\"\";x\r\n", writer.ToString());

                using (NextGrid copy = new NextGrid())
                {
                    copy.Columns.Add(new nxTextColumn("A"));
                    copy.Columns.Add(new nxTextColumn("B"));
                    // The text that was just written is read back into a grid with the same two
                    // columns, which checks that quoting and unquoting match.
                    copy.Data.ReadCsv(new StringReader(writer.ToString()), setup);
                    Assert.Equal(2, copy.Data.ChildCount);
                    Assert.Equal(new[] { "plain", "semi;colon" }, Texts(copy.Data[0]));
                    Assert.Equal(new[] { "say \"hi\"", "x" }, Texts(copy.Data[1]));
                }
            }
        }

        [Fact]
        public void GridDataReadsTheColumnNamesLineOnlyWhenTheSetupHasOne()
        {
            // With Header set, the first line supplies the column names and does not become a data
            // row.
            var setup = new nxCsvSetup { Header = true };
            using (NextGrid grid = new NextGrid())
            {
                // The names land in the cells of grid.Data itself, and only the second line
                // becomes a child row. The quotes around "Ann" are removed on reading.
                grid.Data.ReadCsv(new StringReader("Name;Age\n\"Ann\";31\n"), setup);
                Assert.Equal(new[] { "Name", "Age" }, Texts(grid.Data));
                Assert.Equal(1, grid.Data.ChildCount);
                Assert.Equal(new[] { "Ann", "31" }, Texts(grid.Data[0]));

                // The rows are cleared before the second read, so ChildCount counts only what this
                // read added.
                grid.Data.ClearRows();
                setup.Header = false;
                grid.Data.ReadCsv(new StringReader("Bob;40\n"), setup);
                Assert.Equal(1, grid.Data.ChildCount);
                Assert.Equal(new[] { "Bob", "40" }, Texts(grid.Data[0]));
            }
        }

        [Fact]
        public void RowsInsertedAndRemovedKeepTheirOrderAndNumbers()
        {
            var number = new nxIncrementColumn("No.");
            using (NextGrid grid = Grid(number))
            {
                grid.Columns.Add(new nxTextColumn("Name"));
                foreach (string name in new[] { "A", "B", "C" })
                    grid.Rows.Add(null, name);
                // Trace: A, B, C; inserting D at 1 gives A, D, B, C; removing the row at index 2
                // (B) gives A, D, C; RemoveAt(0) leaves D, C. C is then the second row, numbered
                // 2.
                var d = new nxGridRow();
                d.Fill(null, "D");
                grid.Rows.Insert(1, d);
                grid.Rows.Remove(grid.Rows[2]);
                grid.Rows.RemoveAt(0);

                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal("D", grid.Data[1, 0].Value);
                Assert.Equal("C", grid.Data[1, 1].Value);
                Assert.Equal(2, number.GetColumnValue(grid.Data[0, 1]));
                // An index past the last row gives null, not an exception.
                Assert.Null(grid.Data[5]);
            }
        }

        [Fact]
        public void ColumnsKeepDisplayPositionsAndVisibleIndexesAsTheyMoveHideAndLeave()
        {
            using (NextGrid grid = new NextGrid())
            {
                var a = new nxTextColumn("a");
                var b = new nxTextColumn("b");
                var c = new nxTextColumn("c");
                // Index follows the order the columns were added, while Position is the display
                // order that the next lines change.
                grid.Columns.AddRange(a, b, c);
                Assert.Equal(new[] { 0, 1, 2 }, new[] { a.Index, b.Index, c.Index });
                // Moving b to Position 0 shifts a to 1 and leaves c at 2. b is then first on
                // screen, so a starts where b ends, at b.Width.
                b.Position = 0;
                Assert.Equal(new[] { 1, 0, 2 }, new[] { a.Position, b.Position, c.Position });
                Assert.Equal(b, grid.Columns.GetColumnAt(0));
                Assert.Equal(a.Width, b.Right - b.Left);
                Assert.Equal(b.Width, a.Left);

                // A hidden column's VisibleIndex is -1, and the visible columns after it move down
                // by one.
                a.Visible = false;
                Assert.Equal(new[] { -1, 0, 1 }, new[] { a.VisibleIndex, b.VisibleIndex, c.VisibleIndex });
                Assert.Equal(c.Index, grid.Columns.NextVisibleColumn(b.Index));

                // Removing b closes the gap in both Index and Position for the columns left.
                grid.Columns.Remove(b);
                Assert.Equal(new[] { 0, 1 }, new[] { a.Position, c.Position });
                Assert.Equal(new[] { 0, 1 }, new[] { a.Index, c.Index });
                Assert.Equal(c, grid.Columns.GetLastVisibleColumn());
            }
        }
        [Fact]
        public void TrackBarCellShowsItsPercentAndLeavesTheGridsClipAsItFoundIt()
        {
            var column = new nxTrackBarColumn();
            // The cell holds 30.0. The view is set up by hand with a 20-pixel-high rectangle
            // inside a 24-pixel clip, to check that painting restores the clip it changed.
            using (NextGrid grid = Grid(column, 30.0))
            using (var bitmap = new Bitmap(200, 24))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                InxColumnView view = column.View;
                view.Owner = grid;
                view.Column = column;
                view.Cell = grid.Data[0, 0];
                view.Row = grid.Data[0];
                view.ClientRectangle = new Rectangle(0, 0, 200, 20);
                // The grid paints its cells with one clip, the area of all its cells.
                g.SetClip(new Rectangle(0, 0, 200, 24));
                view.OnPaint(new PaintEventArgs(g, view.ClientRectangle), Color.White, Color.Black, 30.0);

                // The clip must come back unchanged after the cell is painted.
                Assert.Equal(new RectangleF(0, 0, 200, 24), g.ClipBounds);
                Assert.Equal("30%", column.GetDisplayText(30.0));
                // The percent is drawn in the text area at the right of the cell.
                Assert.True(CountPixels(bitmap.Clone(new Rectangle(160, 0, 40, 24), bitmap.PixelFormat), Dark) > 10);
                column.Decimals = 0;
                column.TextBefore = "v. ";
                // With no decimals and a leading text, 100.0 reads "v. 100%"; this runs in the
                // invariant culture so the number format is fixed.
                InvariantCulture(() => Assert.Equal("v. 100%", column.GetDisplayText(100.0)));
            }
        }

        [Fact]
        public void ComboBoxColumnOffersItsItemsInItsEditorAndAPickSetsTheCell()
        {
            var column = new nxComboBoxColumn("Colour") { Editing = true };
            using (NextGrid grid = Grid(column, "red"))
            {
                column.Items.AddRange(new object[] { "red", "green", "blue" });
                // EditCell starts editing cell (0, 0) with "red", and the in-place editor is then
                // taken to be a ComboBox filled from the column's items.
                grid.EditCell(0, 0, (object)"red");
                var combo = (ComboBox)grid.InplaceEdit;
                Assert.Equal(3, combo.Items.Count);
                combo.SelectedIndex = 2;
                // Choosing index 2 selects "blue", and AssignEditing(true) writes the editor's
                // choice back into the cell.
                grid.AssignEditing(true);
                Assert.Equal("blue", grid.Cells[0, 0].Value);
            }
        }

        [Fact]
        public void HistogramColumnDrawsTheBarsOfARowWithItsOwnSettings()
        {
            // Red is used for both start and end colours, and the axis and max line are hidden, so
            // any strongly red pixel comes from the bars.
            var column = new nxHistogramColumn("Hist") { StartColor = Color.Red, EndColor = Color.Red, ShowXAxis = false, ShowMaxLine = false };
            var values = new double[] { 3, 7, 5, 9 };
            using (NextGrid grid = Grid(column, values))
            {
                using (Bitmap bitmap = Paint(grid, 0, 0, values))
                    Assert.True(CountPixels(bitmap, c => c.R > 200 && c.G < 60 && c.B < 60) > 100);
                // A row of zeros, with the axis shown, is painted and the paint returns.
                column.ShowXAxis = true;
                var paint = new System.Threading.Thread(() => Paint(grid, 0, 0, new double[] { 0, 0, 0 }).Dispose()) { IsBackground = true };
                paint.Start();
                Assert.True(paint.Join(5000));
            }
        }

        [Fact]
        public void HistogramPopulateCountsTheLargestValuesInTheLastBin()
        {
            // With range 0..10 and 5 bins, each bin is 2 wide. 0 goes to bin 0, 5 to bin 2 and 7
            // to bin 3. Both 10s, the top of the range, go to the last bin, giving {1, 0, 1, 1,
            // 2}.
            Assert.Equal(new double[] { 1, 0, 1, 1, 2 }, nxHistogramColumn.Populate(new double[] { 0, 5, 10, 10, 7 }, 0, 10, 5));
            // With range 0..9 and 3 bins, each bin is 3 wide. 0 goes to bin 0 and 9, the maximum,
            // to bin 2.
            Assert.Equal(new double[] { 1, 0, 1 }, nxHistogramColumn.Populate(new[] { 0, 9 }, 0, 9, 3));
        }

        [Fact]
        public void VirtualColumnPaintsTheValueItsHandlerGives()
        {
            var column = new nxVirtualColumn("Virt");
            // The handler builds the value from the cell's row, Location.Y, so row 1 gives
            // "virt-1"; nothing stored in the cell is used.
            column.OnCellData += (sender, cell) => "virt-" + cell.Location.Y;
            using (NextGrid grid = Grid(column, null, null))
            {
                object value = column.GetColumnValue(grid.Data[0, 1]);
                Assert.Equal("virt-1", value);
                using (Bitmap bitmap = Paint(grid, 0, 1, value))
                    Assert.True(CountPixels(bitmap, Dark) > 20);
            }
        }

        static int LeftmostDark(Bitmap shot, Rectangle r)
        {
            // Scans column by column from the left and returns the first x in r that has a pixel
            // darker than 0.3 brightness, or -1 if there is none.
            for (int x = r.Left; x < r.Right; x++)
                for (int y = r.Top; y < r.Bottom; y++)
                    if (shot.GetPixel(x, y).GetBrightness() < 0.3f)
                        return x;
            return -1;
        }

        [Fact]
        public void TreeColumnShowsTheChildrenOfAnExpandedRowIndentedAndItsButtonCollapsesThem()
        {
            using (var form = new Form { Size = new Size(400, 300) })
            {
                var grid = new NextGrid { Size = new Size(300, 200) };
                form.Controls.Add(grid);
                // The tree column is 200 wide, so its indentation and its expand button fall well
                // inside the captured grid.
                grid.Columns.Add(new nxTreeColumn("Tree") { Width = 200 });
                nxGridRow parent = grid.Rows.Add("Parent");
                var child = new nxGridRow();
                // Fill returns the row itself, so the filled child can be passed straight to
                // AddChild. As the next asserts show, the child then counts as grid row 1, between
                // Parent and Next.
                parent.AddChild(child.Fill("Child"));
                grid.Rows.Add("Next");
                form.Show();
                Assert.Equal(3, grid.RowCount);
                Assert.Same(child, grid.Data[1]);
                nxGridView view = grid.ActiveView;
                Rectangle first = view.GetCellRectangle(0, 0), second = view.GetCellRectangle(0, 1);
                using (var shot = new Bitmap(grid.Width, grid.Height))
                {
                    grid.DrawToBitmap(shot, new Rectangle(Point.Empty, grid.Size));
                    // The child's text stands a level further in than the next top row's.
                    Assert.True(LeftmostDark(shot, second) > LeftmostDark(shot, view.GetCellRectangle(0, 2)) + 10);
                }

                // The press is 7 pixels in from the first cell's left edge and halfway down it,
                // where the test expects the expand button to be.
                var press = new MouseEventArgs(MouseButtons.Left, 1, first.Left + 7, first.Top + first.Height / 2, 0);
                Ui.Raise(grid, "OnMouseDown", press);
                Ui.Raise(grid, "OnMouseUp", press);
                Assert.False(parent.Expanded);
                // After collapsing, the next row moves up to the top where the child's row used to
                // be.
                Assert.Equal(second.Top, view.GetCellRectangle(0, 2).Top);
                // A press alone, with no release, expands the row again, so the toggle happens
                // when the button goes down.
                Ui.Raise(grid, "OnMouseDown", press);
                Assert.True(parent.Expanded);
                Assert.True(view.GetCellRectangle(0, 2).Top > second.Top);
            }
        }

        [Fact]
        public void TrackBarThumbStandsAtItsValueAndAClickPutsValueThumbAndPointerTogether()
        {
            using (var form = new Form { Size = new Size(400, 300) })
            {
                // The active part of the track is drawn in pure Lime, so it can be found by an
                // exact ARGB match.
                var column = new nxTrackBarColumn { ActiveColor = Color.Lime };
                var grid = new NextGrid { Size = new Size(300, 200) };
                form.Controls.Add(grid);
                grid.Columns.Add(column);
                column.Width = 200;
                grid.Rows.Add(10.0);
                grid.Rows.Add(80.0);
                grid.Rows.Add(0.0);
                form.Show();
                // The right end of the active part of the track: the thumb's left, 5 pixels short
                // of its centre.
                Func<int, int> end = row =>
                {
                    Rectangle r = grid.ActiveView.GetCellRectangle(0, row);
                    using (var shot = new Bitmap(grid.Width, grid.Height))
                    {
                        grid.DrawToBitmap(shot, new Rectangle(Point.Empty, grid.Size));
                        // Scans from the right edge of the cell to the left, so the first Lime
                        // pixel found is the right end of the active part.
                        for (int x = r.Right - 1; x >= r.Left; x--)
                            for (int y = r.Top; y < r.Bottom; y++)
                                if (shot.GetPixel(x, y).ToArgb() == Color.Lime.ToArgb())
                                    return x;
                    }
                    return -1;
                };
                int low = end(0), high = end(1);
                // Row 0 holds 10 and row 1 holds 80, so their ends must lie more than 50 pixels
                // apart on a 200-pixel column.
                Assert.True(high - low > 50);

                Rectangle cell = grid.ActiveView.GetCellRectangle(0, 0);
                // Halfway between the two ends, plus the 5 pixels from the active end to the
                // thumb's centre, puts the pointer at the thumb centre for a value near (10 + 80)
                // / 2 = 45.
                var p = new Point((low + high) / 2 + 5, cell.Top + cell.Height / 2);
                var press = new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
                Ui.Raise(grid, "OnMouseDown", press);
                Ui.Raise(grid, "OnMouseUp", press);
                // Half way between 10 and 80, the thumb under the pointer and the pointer left there.
                Assert.InRange((double)grid.Cells[0, 0].Value, 43, 47);
                // The selection's colour, which the click gave the row, goes to another row.
                grid.SelectCell(0, 2, Keys.None);
                // With the thumb centred at the pointer, the active part ends about 5 pixels to
                // its left, between p.X - 7 and p.X - 3. The screen cursor must also stay within 2
                // pixels of the click.
                Assert.InRange(end(0), p.X - 7, p.X - 3);
                Assert.InRange(Cursor.Position.X, grid.PointToScreen(p).X - 2, grid.PointToScreen(p).X + 2);
            }
        }

        [Fact]
        public void DrawTextDrawsTextCutWithTheUserColumnsEllipsis()
        {
            var column = new nxTextColumn("Name");
            // The flags built for the column's wrap setting must include EndEllipsis.
            Assert.Equal(TextFormatFlags.EndEllipsis, DrawCommon.PrepareFlags(ContentAlignment.MiddleLeft, column.WrapKind, false) & TextFormatFlags.EndEllipsis);
            using (var bitmap = new Bitmap(100, 20))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                DrawCommon.DrawText(g, new Rectangle(0, 0, 100, 20), "A rather long text that does not fit", SystemFonts.DefaultFont, Color.Black, ContentAlignment.MiddleLeft, column.WrapKind, false);
                Assert.True(CountPixels(bitmap, Dark) > 20);
            }
        }

        [Fact]
        public void SheetRecalculatesTheRowsInViewOfAGridScrolledDown()
        {
            using (var form = new Form { Size = new Size(400, 300) })
            {
                var grid = new NextGrid { Size = new Size(300, 200) };
                form.Controls.Add(grid);
                grid.Columns.Add(new nxNumberColumn("N"));
                grid.Columns.Add(new nxSheetColumn("Sheet"));
                // Each of the 60 rows holds its index as a number and a formula string built from
                // that row's 1-based number.
                for (int i = 0; i < 60; i++)
                    grid.Rows.Add((double)i, "=Cell(1, " + (i + 1) + ") * 2");
                form.Show();
                // Scrolling to the bottom must leave the first visible row beyond 20. After
                // Refresh, every row from there to the end must be evaluated, not only the rows
                // shown at the start.
                grid.VertScrollBar.Position = grid.VertScrollBar.Max;
                int first = grid.FirstVisibleRow;
                Assert.True(first > 20);
                grid.Sheet.Refresh();
                for (int row = first; row < 60; row++)
                    Assert.True(grid.Sheet.Cells[row, 1].Evaluated, "row " + row);
            }
        }

        [Fact]
        public void ProgressColumnShowsTheValuesShareOfItsRangeInTextAndBar()
        {
            // Over the range 50..150, the value 100 is (100 - 50) / (150 - 50) = 50%, shown after
            // the value as "100 50%".
            var column = new nxProgressColumn("Done") { Minimum = 50, Maximum = 150 };
            using (NextGrid grid = Grid(column, 100.0))
            {
                Assert.Equal("100 50%", column.GetDisplayText(100.0));
                using (Bitmap bitmap = Paint(grid, 0, 0, 100.0))
                {
                    int bar = 0;
                    // Only row 12, the middle of the bitmap, is scanned. About half of its 200
                    // pixels, 90 to 105, should have the bar colour.
                    for (int x = 0; x < bitmap.Width; x++)
                        if (bitmap.GetPixel(x, 12).ToArgb() == column.HighValueColor.ToArgb())
                            bar++;
                    Assert.InRange(bar, 90, 105);
                }
                // Over 0..3, the value 1 is one third, shown rounded as 33%.
                column.Minimum = 0;
                column.Maximum = 3;
                Assert.Equal("1 33%", column.GetDisplayText(1.0));
                // A transparent cell is painted again; the left half must still show its text.
                column.Transparent = true;
                using (Bitmap bitmap = Paint(grid, 0, 0, 1.0))
                using (Bitmap left = bitmap.Clone(new Rectangle(0, 0, 100, 24), bitmap.PixelFormat))
                    Assert.True(CountPixels(left, Dark) > 10);
            }
        }

        [Fact]
        public void UnboundBindableColumnKeepsItsBofMessageApartFromItsValue()
        {
            var column = new nxBindableColumn("Bound");
            using (NextGrid grid = Grid(column, null, null))
            {
                // An unbound column keeps "{bof}" as its BofMsg, while its value stays null and is
                // displayed as "".
                Assert.Equal("{bof}", column.BofMsg);
                Assert.Null(column.GetColumnValue(grid.Data[0, 1]));
                Assert.Equal("", column.GetDisplayText(null));
            }
        }

        public class Named
        {
            public string Name { get; set; }
        }

        [Fact]
        public void ABindableColumnTakesABindingAndReadsAndWritesTheCurrentItemOfAList()
        {
            // BindingContext is set because the column has no form to supply one, and both the
            // binding and the Position change below go through it.
            var column = new nxBindableColumn("Bound") { BindingContext = new BindingContext() };
            var names = new System.Collections.Generic.List<Named> { new Named { Name = "first" }, new Named { Name = "second" } };
            column.DataBindings.Add("BindableValue", names, "Name");
            // Moving the list's position to 1 makes the second item current, so the column reads
            // "second". Writing BindableValue goes to that item's Name.
            column.BindingContext[names].Position = 1;
            Assert.Equal("second", column.GetColumnValue(null));
            column.BindableValue = "changed";
            Assert.Equal("changed", names[1].Name);
        }

        [Fact]
        public void CurrencyColumnShowsDecimalAndIntAmountsInTheCurrencyFormat()
        {
            var column = new nxCurrencyColumn("Price");
            // One decimal and one int amount are used. The int 3 must be shown exactly as 3.0
            // formatted with "C" in the current culture.
            using (NextGrid grid = Grid(column, 12.5m, 3))
            {
                using (Bitmap bitmap = Paint(grid, 0, 0, 12.5m))
                    Assert.True(CountPixels(bitmap, Dark) > 10);
                Assert.Equal(3.0.ToString("C"), column.GetDisplayText(3));
            }
        }

        [Fact]
        public void NumberAndCurrencyCellsThatHoldNoNumberArePaintedAsTheirText()
        {
            foreach (nxNumberColumn column in new[] { new nxNumberColumn(), new nxCurrencyColumn("Price") })
            {
                // The empty string is expected to paint nothing dark. The non-numeric text and the
                // date must each paint their text; the assert compares the pixel count with row >
                // 0.
                var values = new object[] { "", "n/a", new DateTime(2024, 1, 2) };
                using (NextGrid grid = Grid(column, values))
                    for (int row = 0; row < values.Length; row++)
                        using (Bitmap bitmap = Paint(grid, 0, row, values[row]))
                            Assert.Equal(row > 0, CountPixels(bitmap, Dark) > 10);
            }
        }

        [Fact]
        public void SheetRecalculatesTheColumnsInViewOfAGridScrolledRight()
        {
            using (var form = new Form { Size = new Size(400, 300) })
            {
                var grid = new NextGrid { Size = new Size(300, 200) };
                form.Controls.Add(grid);
                for (int c = 0; c < 12; c++)
                    grid.Columns.Add(new nxSheetColumn("S" + c));
                // One formula per sheet column: "=1" in the first up to "=12" in the twelfth,
                // wider than the 300-pixel grid.
                grid.Rows.Add("=1", "=2", "=3", "=4", "=5", "=6", "=7", "=8", "=9", "=10", "=11", "=12");
                form.Show();
                // Scrolling fully to the right and refreshing must evaluate the last column, index
                // 11, which was out of view at the start.
                grid.HorzScrollBar.Position = grid.HorzScrollBar.Max;
                grid.Sheet.Refresh();
                Assert.True(grid.Sheet.Cells[0, 11].Evaluated);
            }
        }
    }
}
