/*
 * Checks that a grid's columns, column settings, rows and child rows survive being written out as
 * XML or CSV and read into a second grid, along with a few smaller round trips: combo items
 * written as attributes, single CSV records and a self-closing footer element. Most tests build a
 * source grid, serialise it, load the result into another grid or column, and compare the two.
 * Texts flattens a row tree into one string, so a whole hierarchy can be compared in a single
 * assertion. One test switches the thread culture and restores it in a finally block.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace WelroNix.Tests
{
    public class XmlCsvTests
    {
        /// <summary>
        /// Builds the string recursively: the row's cell values joined by ';', then each child's
        /// own string in brackets. Convert.ToString turns a null value into an empty string. For
        /// example, a row ("apple", null) with a child ("seed", "x") gives "apple;" trimmed to
        /// "apple", then "[seed;x]", so "apple[seed;x]".
        /// </summary>
        static string Texts(nxGridRow row)
        {
            // TrimEnd drops the separators left by trailing null or empty cells, so such rows
            // compare equal however many empty cells they end with.
            string text = string.Join(";", row.Cells.ConvertAll(cell => Convert.ToString(cell.Value)).ToArray()).TrimEnd(';');
            foreach (nxGridRow child in row.Children)
                text += "[" + Texts(child) + "]";
            return text;
        }

        [Fact]
        public void AGridsXmlSetOnAnotherGridGivesTheSameColumnsInOrderWithTheirSettings()
        {
            // Runs the round trip under German culture, where the comma is the decimal separator,
            // so values such as 1.25 and 99.5 are checked outside the invariant format; the old
            // culture is kept for the finally block.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                using (Form form = new Form())
                using (NextGrid grid = new NextGrid { Dock = DockStyle.Fill })
                using (NextGrid other = new NextGrid { Dock = DockStyle.Fill })
                {
                    grid.Columns.Add(new nxTextColumn("Name") { Width = 120, Editing = true, TextBefore = "#", Filter = "a" });
                    nxNumberColumn price = new nxNumberColumn { Minimum = 0, Maximum = 99.5, Decimals = 2, TextAfter = " EUR" };
                    price.Header.Text = "Price";
                    grid.Columns.Add(price);
                    grid.Columns.Add(new nxCheckBoxColumn("OK"));
                    nxDateColumn when = new nxDateColumn { TextAfter = " d", DefaultValue = new DateTime(2026, 12, 9) };
                    when.Header.Text = "When";
                    grid.Columns.Add(when);
                    nxTreeColumn tree = new nxTreeColumn("Tree") { ShowLines = false, ImageList = new ImageList() };
                    tree.ImageList.Images.Add(new Bitmap(16, 16));
                    grid.Columns.Add(tree);
                    // Each of these columns is labelled with its type name, so the header check
                    // below can tell them apart.
                    foreach (nxUserColumn column in new nxUserColumn[] { new nxProgressColumn { ShowText = false }, new nxSparkLineColumn(), new nxTrackBarColumn() })
                    {
                        column.Header.Text = column.GetType().Name;
                        grid.Columns.Add(column);
                    }
                    nxComboBoxColumn combo = new nxComboBoxColumn("Combo");
                    combo.Items.AddRange(new object[] { "a;b", 7 });
                    grid.Columns.Add(combo);
                    // Index 7 is the track bar column; moving it to display position 0 makes the
                    // Position check below test display order separately from collection order.
                    grid.Columns[7].Position = 0;
                    // Only the first four columns get values; the rest stay empty.
                    grid.Rows.Add("apple", 1.25, true, new DateTime(2024, 3, 1));
                    form.Controls.Add(other);
                    form.Show();

                    string xml = grid.Xml;
                    other.Xml = xml;
                    // Lets the shown form handle its pending messages before the loaded grid is
                    // inspected.
                    Application.DoEvents();

                    // Serialising the loaded grid again must give identical XML, which shows
                    // nothing was dropped or changed on the way in.
                    Assert.Equal(xml, other.Xml);
                    Assert.Equal(grid.Columns.Count, other.Columns.Count);
                    for (int i = 0; i < grid.Columns.Count; i++)
                    {
                        Assert.IsType(grid.Columns[i].GetType(), other.Columns[i]);
                        Assert.Equal(grid.Columns[i].Header.Text, other.Columns[i].Header.Text);
                        Assert.Equal(grid.Columns[i].Width, other.Columns[i].Width);
                        Assert.Equal(grid.Columns[i].Position, other.Columns[i].Position);
                    }
                    Assert.Equal("#", ((nxTextColumn)other.Columns[0]).TextBefore);
                    Assert.Equal(99.5, ((nxNumberColumn)other.Columns[1]).Maximum);
                    Assert.Equal(0.0, other.Columns[1].DefaultValue);
                    // Compares how an empty cell renders, which brings in formatting settings such
                    // as TextAfter.
                    Assert.Equal(price.GetDisplayText(null), other.Columns[1].GetDisplayText(null));
                    Assert.Equal(" d", ((nxDateColumn)other.Columns[3]).TextAfter);
                    Assert.Equal(new DateTime(2026, 12, 9), other.Columns[3].DefaultValue);
                    Assert.False(((nxTreeColumn)other.Columns[4]).ShowLines);
                    Assert.Equal(1, ((nxTreeColumn)other.Columns[4]).ImageList.Images.Count);
                    Assert.False(((nxProgressColumn)other.Columns[5]).ShowText);
                    Assert.Equal(new object[] { "a;b", "7" }, ((nxComboBoxColumn)other.Columns[8]).Items.Cast<object>());
                    Assert.Equal(grid.Rows[0].Cells.ConvertAll(cell => cell.Value), other.Rows[0].Cells.ConvertAll(cell => cell.Value));
                }
            }
            finally
            {
                // Restored even when an assertion fails, so later code on this thread does not run
                // under de-DE.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AComboColumnWithNoItemsWrittenAsAttributesReadsBackWithNoItems()
        {
            // Writes a column with no items as attributes of a lone Column element; reading that
            // element into a fresh combo column must leave its item list empty.
            StringWriter text = new StringWriter();
            using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(text, new System.Xml.XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("Column");
                new nxComboBoxColumn("Combo").WriteXmlAsAttribute(writer);
                writer.WriteEndElement();
            }
            nxComboBoxColumn column = new nxComboBoxColumn("Combo");
            using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(new StringReader(text.ToString())))
            {
                // Moves the reader onto the Column element so that its attributes can be read.
                reader.MoveToContent();
                column.ReadXmlAsAttribute(reader);
            }
            Assert.Empty(column.Items);
        }

        [Fact]
        public void AGridsXmlGivesBackChildRowsArraysColoursToolbarButtonsImageListsAndUnselectableColumns()
        {
            using (NextGrid grid = new NextGrid())
            using (NextGrid other = new NextGrid())
            {
                grid.Columns.Add(new nxTextColumn("Name") { Selectable = false });
                grid.Columns.Add(new nxSparkLineColumn("Spark"));
                grid.Columns.Add(new nxColorColumn("Colour"));
                nxToolbarColumn toolbar = new nxToolbarColumn();
                toolbar.Buttons.Add(new nxToolButton { Text = "Save, close" });
                toolbar.Buttons.Add(new nxToolButton { Text = "A;B" });
                grid.Columns.Add(toolbar);
                nxImageColumn images = new nxImageColumn("Image") { ImageList = new ImageList() };
                images.ImageList.Images.Add(new Bitmap(16, 16));
                grid.Columns.Add(images);
                // Values for the five columns in order: text, a double array, a colour, null for
                // the toolbar and image index 0.
                nxGridRow top = grid.Rows.Add("top", new[] { 1.5, 0.1 }, Color.Red, null, 0);
                // The alpha of 9 checks that colour transparency round-trips, and the empty array
                // must come back as an empty array.
                top.AddChild(new nxGridRow().Fill("child", new double[0], Color.FromArgb(9, 1, 2, 3)));
                ((nxGridRow)top.Children[0]).AddChild(new nxGridRow().Fill("grandchild"));
                grid.Rows.Add("next");

                other.Xml = grid.Xml;
                // By these asserts, Data indexes rows with children straight after their parent: 0
                // is "top", 1 is "child" and 2 is "grandchild".
                Assert.Equal(Texts(grid.Data), Texts(other.Data));
                Assert.Equal(new[] { 1.5, 0.1 }, other.Data[0].Cells[1].Value);
                Assert.Equal(new double[0], other.Data[1].Cells[1].Value);
                Assert.Equal(new object[] { Color.Red, Color.FromArgb(9, 1, 2, 3) }, new[] { other.Data[0].Cells[2].Value, other.Data[1].Cells[2].Value });
                nxToolbarColumn otherToolbar = (nxToolbarColumn)other.Columns[3];
                Assert.Equal(2, otherToolbar.Buttons.Count);
                // The button texts hold a comma and a semicolon, which must not split them.
                Assert.Equal("Save, close A;B", otherToolbar.Buttons[0].Text + " " + otherToolbar.Buttons[1].Text);
                // The ?. makes a missing image list fail the assertion instead of throwing.
                Assert.Equal(1, ((nxImageColumn)other.Columns[4]).ImageList?.Images.Count);
                Assert.False(other.Columns[0].Selectable);
                Assert.Equal(grid.Xml, other.Xml);
                // Setting Selected directly on a cell of the unselectable column still adds that
                // cell to SelectedCells.
                other.Data[2].Cells[0].Selected = true;
                Assert.Contains(other.Data[2].Cells[0], other.SelectedCells);
            }
        }

        [Fact]
        public void ACsvWrittenWithHeaderLevelsAndLineBreaksReadsBackAsTheGridWasAndLeavesTheGridAsItWas()
        {
            using (NextGrid grid = new NextGrid())
            using (NextGrid copy = new NextGrid())
            {
                foreach (NextGrid g in new[] { grid, copy })
                {
                    g.Columns.Add(new nxTextColumn("Name"));
                    g.Columns.Add(new nxTextColumn("Note"));
                }
                nxGridRow apple = grid.Rows.Add("apple", null);
                // The values hold the separator, quotes, a bare line feed and, below, a CR LF
                // pair, so CSV quoting and escaping are exercised.
                nxGridRow child = new nxGridRow().Fill("pear; \"green\"", "a\nb");
                apple.AddChild(child);
                child.AddChild(new nxGridRow().Fill("seed", "x\r\ny"));
                grid.Rows.Add("plum", "z");
                // The same setup object is used for writing and reading, so both sides use the
                // same header and delimiter settings.
                var setup = new nxCsvSetup { Header = true, DetailDelimiter = '|' };
                var writer = new StringWriter();
                grid.Data.WriteCsv(writer, setup);

                Assert.StartsWith("\"Name\";\"Note\"\r\n", writer.ToString());
                // Apple's null Note cell is still null after writing, so writing did not alter the
                // grid.
                Assert.Null(grid.Cells[1, 0].Value);
                copy.Data.ReadCsv(new StringReader(writer.ToString()), setup);
                // The header line is read back as the values of copy.Data itself, which is why
                // "Name;Note" comes before the grid's own tree; the nesting below must match
                // exactly.
                Assert.Equal("Name;Note" + Texts(grid.Data), Texts(copy.Data));
            }
        }

        [Fact]
        public void HidingOrResizingARowReadFromACsvRepaintsTheGrid()
        {
            using (Form form = new Form())
            using (NextGrid grid = new NextGrid())
            {
                grid.Columns.Add(new nxTextColumn("Name"));
                form.Controls.Add(grid);
                form.Show();
                grid.Data.ReadCsv(new StringReader("a\r\nb\r\n"), new nxCsvSetup());
                int repaints = 0;
                // Subscribed after loading, so only the changes below are counted.
                grid.Invalidated += delegate { repaints++; };

                grid.Data[0].Visible = false;
                Assert.NotEqual(0, repaints);
                // Reset so that the height change must raise its own repaint.
                repaints = 0;
                grid.Data[1].Height = 40;
                Assert.NotEqual(0, repaints);
            }
        }

        [Fact]
        public void CsvRecordsAreDecodedOneAfterAnother()
        {
            var reader = new StringReader("a;b\r\nc;\"d\"\r\n");
            var setup = new nxCsvSetup();
            // Each call consumes exactly one record and leaves the reader at the start of the
            // next; the quotes around d are removed.
            Assert.Equal(new[] { "a", "b" }, setup.DecodeCsvRecord(reader));
            Assert.Equal(new[] { "c", "d" }, setup.DecodeCsvRecord(reader));
            // Values holding doubled quotes, as EscapeValue writes them, keep their separators.
            var values = new System.Collections.Generic.List<string> { "a\"b;c", "\"d\"", "e" };
            var writer = new StringWriter();
            setup.EncodeCsvRecord(writer, values);
            // Encoding and then decoding returns the original list, including embedded quotes and
            // separators.
            Assert.Equal(values, setup.DecodeCsvRecord(new StringReader(writer.ToString())));
        }

        [Fact]
        public void AnEmptyFooterElementIsReadWithoutTheElementAfterIt()
        {
            // A self-closing Footer followed by a sibling Next: ReadXml must consume only the
            // Footer and leave the reader on Next.
            var reader = System.Xml.XmlReader.Create(new StringReader("<c><Footer FormulaKind=\"1\"/><Next/></c>"));
            reader.ReadToDescendant("Footer");
            var footer = new nxColumnFooter();
            footer.ReadXml(reader);
            Assert.Equal(nxFormulaKind.Average, footer.FormulaKind);
            Assert.Equal("Next", reader.Name);
        }
    }
}
