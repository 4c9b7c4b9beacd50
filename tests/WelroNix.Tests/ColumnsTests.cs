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
            var bitmap = new Bitmap(200, 24);
            InxColumnView view = grid.Columns[column].View;
            view.Owner = grid;
            view.Column = grid.Columns[column];
            view.Cell = grid.Data[column, row];
            view.Row = grid.Data[row];
            view.ClientRectangle = new Rectangle(0, 0, 200, 24);
            using (Graphics g = Graphics.FromImage(bitmap))
                view.OnPaint(new PaintEventArgs(g, view.ClientRectangle), Color.White, Color.Black, value);
            return bitmap;
        }

        static int CountPixels(Bitmap bitmap, Func<Color, bool> match)
        {
            int count = 0;
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                    if (match(bitmap.GetPixel(x, y)))
                        count++;
            return count;
        }

        static bool Dark(Color c)
        {
            return c.R < 128 && c.G < 128 && c.B < 128;
        }

        static void InvariantCulture(Action test)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try { test(); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void TextColumnPaintsItsDisplayTextWithTheTextAround()
        {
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
                    column.View.Value = "x";
                    int withText = column.View.GetBestSize(g).Width;
                    column.TextBefore = column.TextAfter = "";
                    Assert.True(withText > column.View.GetBestSize(g).Width);
                }
            }
        }

        [Fact]
        public void IncrementColumnNumbersTheRowsFromOneAndFollowsAnInsertedRow()
        {
            var column = new nxIncrementColumn("No.");
            using (NextGrid grid = Grid(column, null, null, null))
            {
                Assert.True(column.Virtual);
                Assert.False(column.IsPaintInsert);
                for (int row = 0; row < 3; row++)
                    Assert.Equal(row + 1, column.GetColumnValue(grid.Data[0, row]));
                Assert.Equal("3", column.GetDisplayText(column.GetColumnValue(grid.Data[0, 2])));

                var first = new nxGridRow();
                first.Fill((object)null);
                grid.Rows.Insert(0, first);
                Assert.Equal(1, column.GetColumnValue(grid.Data[0, 0]));
                Assert.Equal(4, column.GetColumnValue(grid.Data[0, 3]));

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
                object first = column.DefaultValue, second = column.DefaultValue;
                Assert.IsType<Guid>(first);
                Assert.NotEqual(first, second);
                Assert.Equal("", column.GetDisplayText(Guid.Empty));
                Assert.Equal(first.ToString(), column.GetDisplayText(first));

                InxInplaceEdit edit = column.CreateInplaceEdit();
                edit.EditValue = first;
                Assert.Equal(first.ToString(), edit.Text);
                edit.Text = "not a guid";
                Assert.Equal(Guid.Empty, edit.EditValue);
            }
        }

        [Fact]
        public void IconColumnCyclesItsImagesOnAClickAndPaintsTheImage()
        {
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
                using (Bitmap bitmap = Paint(grid, 0, 0, 1))
                    Assert.True(CountPixels(bitmap, c => c.B > 200 && c.R < 50) > 100);

                var view = (nxIconColumnView)column.View;
                Point centre = new Point(view.IconRectangle.X + 8, view.IconRectangle.Y + 8);
                view.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, centre.X, centre.Y, 0));
                view.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, centre.X, centre.Y, 0));
                // From the last image the value wraps round to the first.
                Assert.Equal(0, grid.Data[0, 0].Value);
                Assert.Equal(1, changed);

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
            column.Buttons.Add(new nxToolButton { Text = "Edit" });
            column.Buttons.Add(new nxToolButton { Text = "Delete", Width = 60 });
            using (NextGrid grid = Grid(column, null, null))
            {
                nxCellEventArgs clicked = null;
                column.CellValueChanged += (sender, e) => clicked = e;
                using (Bitmap bitmap = Paint(grid, 0, 1, null))
                    Assert.True(CountPixels(bitmap, Dark) > 20);

                var view = (nxToolbarColumnView)column.View;
                // The second button starts after the first one and the spacing between them.
                int x = 2 + TextRenderer.MeasureText("Edit", view.Column.Font).Width + 6 + 2 + 30;
                view.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, 12, 0));
                view.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, 12, 0));

                Assert.NotNull(clicked);
                Assert.Equal(0, clicked.X);
                Assert.Equal(1, clicked.Y);
                Assert.Equal(1, grid.Data[0, 1].Value);
            }
        }

        [Fact]
        public void SparkLineColumnDrawsTheSeriesAndReadsTheValueUnderThePointer()
        {
            var column = new nxSparkLineColumn("Trend") { LineColor = Color.Lime, ShowXAxis = false };
            var series = new double[] { 1, 5, 3, 9, 4 };
            using (NextGrid grid = Grid(column, series))
            {
                using (Bitmap bitmap = Paint(grid, 0, 0, series))
                    Assert.True(CountPixels(bitmap, c => c.G > 200 && c.R < 80 && c.B < 80) > 20);

                var view = (nxSparkLineColumnView)column.View;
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
                var column = new nxNumberColumn("Price", 0, 100, 3) { TextBefore = "", TextAfter = " EUR" };
                using (NextGrid grid = Grid(column, 2.5))
                {
                    Assert.Equal("2.5 EUR", column.GetDisplayText(2.5));
                    Assert.Equal("3 EUR", column.GetDisplayText(3.0));
                    column.Format = "0.00";
                    Assert.Equal("2.50", column.GetDisplayText(2.5));

                    InxInplaceEdit edit = column.CreateInplaceEdit();
                    edit.EditValue = 12.25;
                    Assert.Equal("12.25", edit.Text);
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
                var setup = new nxCsvSetup();
                var writer = new StringWriter();
                grid.Data.WriteCsv(writer, setup);
                Assert.Equal("plain;\"semi;colon\"\r\n\"say \"\"hi\"\"\";x\r\n", writer.ToString());

                using (NextGrid copy = new NextGrid())
                {
                    copy.Columns.Add(new nxTextColumn("A"));
                    copy.Columns.Add(new nxTextColumn("B"));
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
            var setup = new nxCsvSetup { Header = true };
            using (NextGrid grid = new NextGrid())
            {
                grid.Data.ReadCsv(new StringReader("Name;Age\n\"Ann\";31\n"), setup);
                Assert.Equal(new[] { "Name", "Age" }, Texts(grid.Data));
                Assert.Equal(1, grid.Data.ChildCount);
                Assert.Equal(new[] { "Ann", "31" }, Texts(grid.Data[0]));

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
                var d = new nxGridRow();
                d.Fill(null, "D");
                grid.Rows.Insert(1, d);
                grid.Rows.Remove(grid.Rows[2]);
                grid.Rows.RemoveAt(0);

                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal("D", grid.Data[1, 0].Value);
                Assert.Equal("C", grid.Data[1, 1].Value);
                Assert.Equal(2, number.GetColumnValue(grid.Data[0, 1]));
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
                grid.Columns.AddRange(a, b, c);
                Assert.Equal(new[] { 0, 1, 2 }, new[] { a.Index, b.Index, c.Index });
                b.Position = 0;
                Assert.Equal(new[] { 1, 0, 2 }, new[] { a.Position, b.Position, c.Position });
                Assert.Equal(b, grid.Columns.GetColumnAt(0));
                Assert.Equal(a.Width, b.Right - b.Left);
                Assert.Equal(b.Width, a.Left);

                a.Visible = false;
                Assert.Equal(new[] { -1, 0, 1 }, new[] { a.VisibleIndex, b.VisibleIndex, c.VisibleIndex });
                Assert.Equal(c.Index, grid.Columns.NextVisibleColumn(b.Index));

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

                Assert.Equal(new RectangleF(0, 0, 200, 24), g.ClipBounds);
                Assert.Equal("30%", column.GetDisplayText(30.0));
                // The percent is drawn in the text area at the right of the cell.
                Assert.True(CountPixels(bitmap.Clone(new Rectangle(160, 0, 40, 24), bitmap.PixelFormat), Dark) > 10);
            }
        }
    }
}
