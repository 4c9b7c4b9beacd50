/*
 * Each test gets its own temporary directory holding notes.txt (five bytes) and inner/deep.log.
 * The constructor creates the directory, and Dispose deletes it with everything in it. xUnit
 * builds a new instance for every test, so no test sees another's files. The tests drive the
 * picker and its drop-down control the way a user would, through mouse and key events on the
 * control's private grid, which is reached by reflection, and read the listing back as each row's
 * name. The last tests check NextGrid on its own: row colours and tree column painting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static WelroNix.Tests.Ui;

namespace WelroNix.Tests
{
    /// <summary>
    /// The file picker: its drop-down lists a directory in a grid, opens folders and hands a
    /// file back to the picker.
    /// </summary>
    public class FilePickerTests : IDisposable
    {
        readonly string dir;

        public FilePickerTests()
        {
            // A GUID in the name keeps concurrent runs from sharing a directory.
            dir = Path.Combine(Path.GetTempPath(), "FilePickerTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "inner"));
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "notes");
            File.WriteAllText(Path.Combine(dir, "inner", "deep.log"), "deep");
        }

        public void Dispose()
        {
            // The recursive delete also removes files that some tests add, such as other.log and
            // other.txt.
            Directory.Delete(dir, true);
        }

        static NextGrid GridOf(nxFilePickerControl control)
        {
            return (NextGrid)typeof(nxFilePickerControl).GetField("nextGrid1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
        }

        static List<string> Names(NextGrid grid)
        {
            var names = new List<string>();
            // A row's Value is the name shown in the list, ".." included.
            foreach (nxGridRow row in grid.Rows)
                names.Add(row.Value);
            return names;
        }

        /// <summary>
        /// Presses the mouse on the named row's first cell, then double-clicks there.
        /// </summary>
        static void DoubleClick(NextGrid grid, string name)
        {
            // The row is found by its listed name, and the click goes to the centre of that row's
            // first cell.
            int y = Names(grid).IndexOf(name);
            Rectangle r = grid.ActiveView.GetCellRectangle(0, y);
            var e = new MouseEventArgs(MouseButtons.Left, 1, r.Left + r.Width / 2, r.Top + r.Height / 2, 0);
            // The press and release come first, as with a real click, then the double-click event
            // with a click count of 2 at the same point.
            Raise(grid, "OnMouseDown", e);
            Raise(grid, "OnMouseUp", e);
            Raise(grid, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, e.X, e.Y, 0));
        }

        static Form Host(Control control)
        {
            // A manual position and fixed size keep the layout the same on every run.
            var form = new Form { ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), Size = new Size(500, 400) };
            control.Location = new Point(10, 10);
            form.Controls.Add(control);
            form.Show();
            // DoEvents lets the messages queued by Show run before the test goes on.
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void PickerDropsDownTheDirectoryOpensASubfolderAndTakesTheFileDoubleClicked()
        {
            var picker = new nxFilePicker { Width = 200 };
            using (Form form = Host(picker))
            {
                // baseDirectory is set before dropping down, so the list that opens shows this
                // test's directory.
                picker.baseDirectory = dir;
                int changes = 0;
                picker.ValueChanged += (s, e) => changes++;
                picker.DroppedDown = true;
                var control = (nxFilePickerControl)picker.PickerControl;
                NextGrid grid = GridOf(control);
                Application.DoEvents();
                Assert.True(control.Visible);
                // The list holds "..", then the folder and the file, and the file starts out
                // selected.
                Assert.Equal(new[] { "..", "inner", "notes.txt" }, Names(grid));
                Assert.Equal("notes.txt", control.FileName);

                // Double-clicking a folder lists its contents in the same open drop-down and
                // changes no value.
                DoubleClick(grid, "inner");
                Assert.Equal(new[] { "..", "deep.log" }, Names(grid));
                Assert.True(control.Visible);
                Assert.Equal(0, changes);

                // Double-clicking a file hands its full path to the picker as Text and Value,
                // reports OK, raises ValueChanged once and closes the list.
                DoubleClick(grid, "deep.log");
                string picked = Path.Combine(dir, "inner", "deep.log");
                Assert.Equal(picked, picker.Text);
                Assert.Equal(picked, picker.Value);
                Assert.Equal(DialogResult.OK, picker.DialogResult);
                Assert.Equal(1, changes);
                Assert.False(picker.DroppedDown);
                Assert.False(control.Visible);
            }
        }

        [Fact]
        public void ValueSelectsAListedNameAndAppendsAnUnlistedOneThatHandsItselfBack()
        {
            var control = new nxFilePickerControl { Size = new Size(300, 200) };
            using (Form form = Host(control))
            {
                control.baseDirectory = Path.Combine(dir, "inner");
                NextGrid grid = GridOf(control);
                int changes = 0;
                control.ValueChanged += (s, e) => changes++;

                // Setting Value to a listed name selects its row and raises one change. FileName
                // is then the bare name, while Value reads it joined to baseDirectory.
                control.Value = "deep.log";
                Assert.Equal(1, changes);
                Assert.Equal("deep.log", control.FileName);
                Assert.Equal(Path.Combine(dir, "inner", "deep.log"), control.Value);

                // "." names no row: nothing stays selected, Value reads "." and no row is added.
                control.Value = ".";
                Assert.Equal(".", control.Value);
                Assert.Equal("", control.FileName);
                Assert.Equal(2, grid.Rows.Count);

                // A name that is not listed is added as a new row, so 2 rows become 3.
                control.Value = "elsewhere.dat";
                Assert.Equal(3, grid.Rows.Count);
                // Selecting that appended row by FileName gives back the name exactly as it was
                // set, not joined to the directory.
                control.FileName = "elsewhere.dat";
                Assert.Equal("elsewhere.dat", control.Value);
            }
        }

        [Fact]
        public void FilterIndexPicksThePatternListedAndOneOutOfRangeTakesTheFirst()
        {
            File.WriteAllText(Path.Combine(dir, "other.log"), "log");
            var control = new nxFilePickerControl { Size = new Size(300, 200) };
            using (Form form = Host(control))
            {
                control.baseDirectory = dir;
                // Patterns are separated by semicolons and FilterIndex counts from 1, so 2 means
                // "*.log".
                control.searchPattern = "*.txt;*.log";
                NextGrid grid = GridOf(control);

                control.FilterIndex = 2;
                // The folder and ".." stay listed whatever the pattern; only files are filtered.
                Assert.Equal(new[] { "..", "inner", "other.log" }, Names(grid));
                // An index with no pattern, such as 5 when there are 2, falls back to the first
                // pattern, "*.txt".
                control.FilterIndex = 5;
                Assert.Equal(new[] { "..", "inner", "notes.txt" }, Names(grid));
            }
        }

        [Fact]
        public void TheListHidesThePathColumnAndTheSizeColumnWhenAsked()
        {
            var control = new nxFilePickerControl { Size = new Size(300, 200) };
            using (Form form = Host(control))
            {
                control.showSize = false;
                control.baseDirectory = dir;
                NextGrid grid = GridOf(control);
                // Column 1 holds the size and column 3 the full path. Both are hidden yet still
                // filled, so row 2, notes.txt, reads "5 bytes", one for each character of "notes".
                Assert.False(grid.Columns[1].Visible);
                Assert.True(grid.Columns[2].Visible);
                Assert.False(grid.Columns[3].Visible);
                Assert.Equal("5 bytes", grid.Cells[1, 2].Value);
                Assert.Equal(Path.Combine(dir, "notes.txt"), grid.Cells[3, 2].Value);
            }
        }

        [Fact]
        public void RowColoursComeBeforeTheCellsAndTheDefaultRowsAlternateOnEverySecondRow()
        {
            using (var grid = new NextGrid { Size = new Size(300, 200) })
            {
                grid.Columns.Add(new nxTextColumn("Name"));
                for (int i = 0; i < 4; i++)
                    grid.Rows.Add("row " + i);
                nxGridView view = grid.ActiveView;
                // The plain colour is read before any style is set, as the baseline that row 0
                // must keep.
                Color plain = view.GetActualCellBackColor(0, 0);

                grid.DefaultRow.AlternateColor = Color.Gold;
                grid.Rows[2].ColorStyle.BackColor = Color.Teal;
                grid.Rows[2].ColorStyle.ForeColor = Color.White;
                Assert.Equal(plain, view.GetActualCellBackColor(0, 0));
                // AlternateColor paints the odd rows, 1 and 3. Row 2's own BackColor wins over the
                // default, and row 0 keeps the plain colour.
                Assert.Equal(Color.Gold, view.GetActualCellBackColor(0, 1));
                Assert.Equal(Color.Teal, view.GetActualCellBackColor(0, 2));
                Assert.Equal(Color.Gold, view.GetActualCellBackColor(0, 3));
                Assert.Equal(Color.White, view.GetActualCellForeColor(0, 2));

                // A default ForeColor reaches rows without their own, so row 0 turns navy while
                // row 2 keeps its white.
                grid.DefaultRow.ColorStyle.ForeColor = Color.Navy;
                Assert.Equal(Color.Navy, view.GetActualCellForeColor(0, 0));
                Assert.Equal(Color.White, view.GetActualCellForeColor(0, 2));
            }
        }

        [Fact]
        public void TreeColumnPaintsTheRowsImageAndItsTextBesideIt()
        {
            using (var grid = new NextGrid { Size = new Size(300, 120) })
            using (var red = new Bitmap(16, 16))
            {
                using (Graphics g = Graphics.FromImage(red))
                    g.Clear(Color.Red);
                var tree = new nxTreeColumn("Name");
                tree.ImageList = new ImageList();
                // The row image is 16 pixels and all red, so red 8 pixels into the cell means the
                // image is drawn at the cell's left edge.
                tree.ImageList.Images.Add(red);
                grid.Columns.Add(tree);
                tree.Width = 200;
                // Wide W characters make sure the text leaves dark pixels to find.
                grid.Rows.Add("WWWWWWWW").ImageIndex = 0;
                grid.Rows.Add("WWWWWWWW");

                Rectangle first = grid.ActiveView.GetCellRectangle(0, 0);
                Rectangle second = grid.ActiveView.GetCellRectangle(0, 1);
                using (var shot = new Bitmap(grid.Width, grid.Height))
                {
                    grid.DrawToBitmap(shot, new Rectangle(Point.Empty, grid.Size));
                    int middle = first.Top + first.Height / 2;
                    Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(first.Left + 8, middle).ToArgb());
                    // Dark pixels from 20 pixels in show that the text is drawn after the 16-pixel
                    // image.
                    Assert.True(DarkPixels(shot, new Rectangle(first.Left + 20, first.Top, 60, first.Height)) > 0);
                    // A row without an image shows its text from the cell's left edge.
                    Assert.NotEqual(Color.Red.ToArgb(), shot.GetPixel(second.Left + 8, second.Top + second.Height / 2).ToArgb());
                    Assert.True(DarkPixels(shot, new Rectangle(second.Left, second.Top, 20, second.Height)) > 0);
                }
            }
        }

        /// <summary>
        /// Counts pixels darker than a brightness of 0.3, which is where text is drawn. The
        /// rectangle must lie inside the bitmap, since GetPixel throws on points outside it.
        /// </summary>
        static int DarkPixels(Bitmap shot, Rectangle r)
        {
            int dark = 0;
            for (int x = r.Left; x < r.Right; x++)
                for (int y = r.Top; y < r.Bottom; y++)
                    if (shot.GetPixel(x, y).GetBrightness() < 0.3f)
                        dark++;
            return dark;
        }

        [Fact]
        public void MovingInTheOpenListChangesNothingUntilReturnPicksTheFile()
        {
            // A second text file gives Down a row to move to, so the list reads "..", "inner",
            // "notes.txt", "other.txt".
            File.WriteAllText(Path.Combine(dir, "other.txt"), "other");
            var picker = new nxFilePicker { Width = 200 };
            using (Form form = Host(picker))
            {
                picker.baseDirectory = dir;
                int changes = 0;
                picker.ValueChanged += (s, e) => changes++;
                picker.DroppedDown = true;
                NextGrid grid = GridOf((nxFilePickerControl)picker.PickerControl);
                Application.DoEvents();
                // Down moves the selection from notes.txt to row 3, but the picker's Value stays
                // "." and its Text empty: moving alone picks nothing.
                Raise(grid, "OnKeyDown", new KeyEventArgs(Keys.Down));
                Assert.Equal(3, grid.SelectedRow);
                Assert.Equal(".", picker.Value);
                Assert.Equal("", picker.Text);

                // Return takes the selected row, joined to the directory, as Value and Text,
                // raises one change and closes the list.
                Raise(grid, "OnKeyDown", new KeyEventArgs(Keys.Return));
                string picked = Path.Combine(dir, grid.Rows[3].Value);
                Assert.Equal(picked, picker.Value);
                Assert.Equal(picked, picker.Text);
                Assert.Equal(1, changes);
                Assert.False(picker.DroppedDown);
            }
        }
    }
}
