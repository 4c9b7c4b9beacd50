/*
 * These are xUnit tests for a Windows Forms grid control. They cover selection, scrolling, layout,
 * sorting, filtering, editing, header drags, row and column resizing, child rows and paint counts.
 * Each test builds its own grid with MakeGrid inside a using block and drives it through TestGrid,
 * which calls the protected key, mouse and paint handlers directly. The other helpers render the
 * grid into bitmaps and count pixels, and reflection reads private fields such as the drag box and
 * the filter popup. Tests that need screen points, the cursor position or invalidation events
 * first put the grid on a Form that is shown.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace WelroNix.Tests
{
    public class GridTests
    {
        /// <summary>
        /// A grid whose keys and mouse can be driven the way Windows Forms hands them on.
        /// </summary>
        class TestGrid : NextGrid
        {
            /// <summary>
            /// Only OnKeyDown runs, with no key-up or key-press, so the tests see just the grid's
            /// key-down handling.
            /// </summary>
            public void Press(Keys key)
            {
                OnKeyDown(new KeyEventArgs(key));
            }

            /// <summary>
            /// Sends a left button down and then up at the same client point, with a click count of
            /// 1. OnClick and OnMouseClick are not raised, so the tests rely on the down/up
            /// handlers alone.
            /// </summary>
            public void Click(Point location)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, location.X, location.Y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, location.X, location.Y, 0));
            }

            /// <summary>
            /// Counts OnPaint calls on this grid. Tests reset it to 0 just before the step they
            /// measure, after Application.DoEvents has flushed the paints still pending.
            /// </summary>
            public int Paints;

            protected override void OnPaint(PaintEventArgs e)
            {
                // The count goes up before base.OnPaint runs, so a paint that throws is still
                // counted.
                Paints++;
                base.OnPaint(e);
            }
        }

        /// <summary>
        /// Builds a 300x200 grid with a text column Name and a number column Amount, then fills the
        /// rows as Item i with the amount i * 1.5. Row 2, for example, holds "Item 2" and 3.0, and
        /// 40 rows reach 58.5. No cell is selected afterwards, which is why a fresh grid reports
        /// SelectedRow -1.
        /// </summary>
        static TestGrid MakeGrid(int rows)
        {
            TestGrid grid = new TestGrid();
            grid.Size = new Size(300, 200);
            grid.Columns.Add(new nxTextColumn("Name"));
            nxNumberColumn amount = new nxNumberColumn();
            // The number column is built without a name, so its header text is set here. The drag
            // tests later check for "Amount".
            amount.Header.Text = "Amount";
            grid.Columns.Add(amount);
            for (int i = 0; i < rows; i++)
                grid.Rows.Add("Item " + i, i * 1.5);
            return grid;
        }

        /// <summary>
        /// Note, Extra (120 wide) and More after Name and Amount, so a 300-pixel grid scrolls sideways.
        /// </summary>
        static void AddWideColumns(TestGrid grid)
        {
            // Adds three text columns at indexes 2, 3 and 4.
            foreach (string name in new[] { "Note", "Extra", "More" })
                grid.Columns.Add(new nxTextColumn(name));
            // Index 3 is Extra. It is widened to 120, so the five columns together run past the
            // 300-pixel grid.
            grid.Columns[3].Width = 120;
        }

        static Point Centre(Rectangle r)
        {
            // Halves are integer divisions, so a rectangle 15 wide at Left 10 gives X 17.
            return new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
        }

        /// <summary>
        /// Creates a bitmap the size of the grid and passes OnPaint, with a Graphics on that bitmap
        /// and a clip of the whole grid, to Ui.Raise. The caller owns the returned bitmap and must
        /// dispose it, as the Paint(grid).Dispose() calls do.
        /// </summary>
        static Bitmap Paint(NextGrid grid)
        {
            Bitmap bitmap = new Bitmap(grid.Width, grid.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
                Ui.Raise(grid, "OnPaint", new PaintEventArgs(g, new Rectangle(Point.Empty, grid.Size)));
            return bitmap;
        }

        static int CountPixels(Bitmap bitmap, Rectangle area, Func<Color, bool> match)
        {
            int count = 0;
            // The area is clamped to the bitmap on every side, so a cell rectangle partly outside
            // the grid does not make GetPixel throw. An area wholly outside the bitmap gives 0.
            for (int x = Math.Max(0, area.Left); x < Math.Min(bitmap.Width, area.Right); x++)
                for (int y = Math.Max(0, area.Top); y < Math.Min(bitmap.Height, area.Bottom); y++)
                    if (match(bitmap.GetPixel(x, y)))
                        count++;
            return count;
        }

        static bool Dark(Color c)
        {
            // GetBrightness is the HSL lightness from 0 to 1. Black text at 0 counts as dark,
            // while white or light selection colours near 1 do not.
            return c.GetBrightness() < 0.5f;
        }

        static MouseEventArgs Mouse(MouseButtons button, int x, int y)
        {
            // Builds a single-click MouseEventArgs with no wheel delta. The button may be None,
            // for the hover moves, or a combination such as Left | Right.
            return new MouseEventArgs(button, 1, x, y, 0);
        }

        /// <summary>
        /// Presses the header of the column (Amount is 1) and moves left: the drag box of the header drag.
        /// </summary>
        static nxColumnDragBox DragColumnHeader(TestGrid grid, int column, out Point header)
        {
            // The cast needs a view derived from nxRowGridView to be active.
            nxRowGridView view = (nxRowGridView)grid.ActiveView;
            // The press lands 20 pixels inside the left edge of the chosen column's header and 5
            // pixels below the header's top. The 10-pixel move to the left with the button held is
            // what starts the header drag.
            header = new Point(view.GetCellRectangle(column, 0).Left + 20, view.HeaderRectangle.Top + 5);
            Ui.Raise(grid, "OnMouseDown", Mouse(MouseButtons.Left, header.X, header.Y));
            Ui.Raise(grid, "OnMouseMove", Mouse(MouseButtons.Left, header.X - 10, header.Y));
            // The drag box is kept in a private instance field of the view, so it is read by
            // reflection. If the field is renamed, this cast fails for every drag test.
            return (nxColumnDragBox)typeof(nxRowGridView).GetField("FColumnDragBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
        }

        [Fact]
        public void GridHandsBackItsCellValuesAndMovesTheSelectionWithTheArrowKeys()
        {
            using (TestGrid grid = MakeGrid(3))
            {
                // Cells is indexed [column, row]. Row 2's amount is 2 * 1.5 = 3.0.
                Assert.Equal("Item 1", grid.Cells[0, 1].Value);
                Assert.Equal(3.0, grid.Cells[1, 2].Value);
                grid.SelectCell(0, 0, Keys.None);
                grid.Press(Keys.Down);
                Assert.Equal(1, grid.SelectedRow);
                grid.Press(Keys.Right);
                Assert.Equal(1, grid.SelectedColumn);
                // The first Up goes from row 1 to row 0. The second finds no row above and leaves
                // the selection at 0.
                grid.Press(Keys.Up);
                grid.Press(Keys.Up);
                Assert.Equal(0, grid.SelectedRow);
                grid.Press(Keys.Left);
                Assert.Equal(0, grid.SelectedColumn);
                Assert.Equal("Item 0", grid.Cells[grid.SelectedColumn, grid.SelectedRow].Value);
            }
        }

        [Fact]
        public void ACtrlClickAddsARowToTheSelectedOneAndTakesASelectedRowOut()
        {
            using (TestGrid grid = MakeGrid(10))
            {
                // Without MultiSelect the Control modifier would not add rows to the selection.
                grid.MultiSelect = true;
                grid.SelectCell(0, 9, Keys.None);
                grid.SelectCell(0, 6, Keys.Control);
                // Assert.Equal compares the sequences in order. Row 9 was picked first and row 6
                // second, yet SelectedRows lists 6 before 9.
                Assert.Equal(new[] { grid.Rows[6], grid.Rows[9] }, grid.SelectedRows);
                // A second Ctrl-select of a row that is already selected takes that row out.
                grid.SelectCell(0, 6, Keys.Control);
                Assert.Equal(new[] { grid.Rows[9] }, grid.SelectedRows);
            }
        }

        [Fact]
        public void TheFixedColumnsStayInPlaceHeaderAndCellsWhileTheOthersScroll()
        {
            using (TestGrid grid = MakeGrid(3))
            {
                nxRowGridView view = (nxRowGridView)grid.ActiveView;
                // At 100 pixels wide the two columns no longer fit, so a horizontal scroll becomes
                // possible.
                grid.Width = 100;
                view.FixedCols = 1;
                // The rectangles are taken before scrolling: Name in row 2, the last row, and
                // Amount in row 0.
                Rectangle name = view.GetCellRectangle(0, 2), amount = view.GetCellRectangle(1, 0);
                using (Bitmap before = Paint(grid))
                {
                    // A scroll of 20 moves Amount's cell 20 pixels to the left. The fixed Name
                    // column is expected to stay put.
                    grid.HorzScrollBar.Position = 20;
                    Assert.Equal(amount.Left - 20, view.GetCellRectangle(1, 0).Left);
                    // Every pixel of the fixed column, from the header top down to the bottom of
                    // row 2, must match the paint made before scrolling. The rightmost pixel
                    // column at the edge is left out of the comparison.
                    using (Bitmap after = Paint(grid))
                        for (int x = name.Left; x < name.Right - 1; x++)
                            for (int y = view.HeaderRectangle.Top; y < name.Bottom; y++)
                                Assert.Equal(before.GetPixel(x, y), after.GetPixel(x, y));
                }
                // A click 5 pixels inside Name's right edge still selects column 0, because Name
                // covers the same screen area after the scroll.
                grid.Click(new Point(name.Right - 5, name.Top + 5));
                Assert.Equal(0, grid.SelectedColumn);
                // A press on a scrolled header leaves the scroll where it is.
                grid.Click(new Point(name.Right + 8, view.HeaderRectangle.Top + 5));
                Assert.Equal(20, grid.HorzScrollBar.Position);
            }
        }

        [Fact]
        public void RowsAreLaidOutBelowTheHeaderOneUnderTheOtherAndAClickSelectsTheCellUnderIt()
        {
            using (TestGrid grid = MakeGrid(3))
            {
                nxRowGridView view = (nxRowGridView)grid.ActiveView;
                Rectangle first = view.GetCellRectangle(0, 0);
                Rectangle second = view.GetCellRectangle(1, 1);
                // Row 0 starts where the header ends. Row 1 starts where row 0 ends, and column 1
                // starts at column 0's right edge.
                Assert.Equal(view.HeaderRectangle.Bottom, first.Top);
                Assert.Equal(first.Bottom, second.Top);
                Assert.Equal(view.RowHeight, second.Height);
                Assert.Equal(first.Right, second.Left);
                grid.Click(Centre(second));
                Assert.Equal(1, grid.SelectedColumn);
                Assert.Equal(1, grid.SelectedRow);
            }
        }

        [Fact]
        public void SelectingARowOutOfThePageScrollsItIntoViewBothWays()
        {
            // 40 rows do not fit in 200 pixels, as the first assertion checks.
            using (TestGrid grid = MakeGrid(40))
            {
                nxRowGridView view = (nxRowGridView)grid.ActiveView;
                Assert.True(view.LastRowInPage < 39);
                // Going down to row 39 scrolls just far enough to make it the last row of the
                // page, with its bottom inside the cells area.
                grid.SelectCell(0, 39, Keys.None);
                Assert.Equal(39, view.LastRowInPage);
                Assert.True(view.GetCellRectangle(0, 39).Bottom <= view.CellsRectangle.Bottom);
                // Going up, the selected row becomes the first visible row. Row 2 is at the top
                // rather than at some other place on the page.
                grid.SelectCell(0, 2, Keys.None);
                Assert.Equal(2, grid.FirstVisibleRow);
                grid.SelectCell(0, 0, Keys.None);
                Assert.Equal(0, grid.FirstVisibleRow);
                // Back at row 0, the scroll bar is at its minimum.
                Assert.Equal(0, grid.VertScrollBar.Position);
            }
        }

        [Fact]
        public void TheFirstColumnIsFirstTheLastIsLastAndANewSearchColumnTakesSearchFromTheOld()
        {
            using (TestGrid grid = MakeGrid(1))
            {
                // There are five columns after this call. Index 0 is reported Left, index 1 Middle
                // and index 4, the last, Right.
                AddWideColumns(grid);
                Assert.Equal(nxColumnLocation.Left, grid.Columns.LocationOf(grid.Columns[0]));
                Assert.Equal(nxColumnLocation.Middle, grid.Columns.LocationOf(grid.Columns[1]));
                Assert.Equal(nxColumnLocation.Right, grid.Columns.LocationOf(grid.Columns[4]));
                // Naming a new search column clears Search on the old one. Only one column keeps
                // the flag.
                grid.Columns.SearchColumn = grid.Columns[0];
                grid.Columns.SearchColumn = grid.Columns[1];
                Assert.Same(grid.Columns[1], grid.Columns.SearchColumn);
                Assert.False(grid.Columns[0].Search);
            }
        }

        [Fact]
        public void ARefreshedSlideRepaintsTheWholeSlideWhereItStandsAfterAScroll()
        {
            // The grid must sit in a shown form. Invalidated events are only seen once the control
            // has a window handle.
            using (Form form = new Form { ClientSize = new Size(300, 200) })
            using (TestGrid grid = MakeGrid(10))
            {
                grid.Slides.Add(new nxSlide());
                nxSlidesGridView slides = new nxSlidesGridView();
                grid.View = slides;
                form.Controls.Add(grid);
                form.Show();
                // Selecting row 6 scrolls the slides, so the row is no longer at its unscrolled
                // place. The first assertion checks that scroll.
                grid.SelectCell(0, 6, Keys.None);
                Assert.True(slides.FirstRowInPage > 0);
                var invalidated = new System.Collections.Generic.List<Rectangle>();
                grid.Invalidated += (sender, e) => invalidated.Add(e.InvalidRect);
                // Both overloads of RefreshRow must invalidate an area that holds the row as it
                // now stands after the scroll.
                slides.RefreshRow(6);
                slides.RefreshRow(6, false);
                Rectangle slide = slides.GetRowRectangle(6);
                // The row's rectangle is narrowed by the cells area's left offset before it is
                // matched.
                slide.Width -= slides.CellsRectangle.Left;
                // Exactly two of the invalidated rectangles may contain the slide, one for each
                // RefreshRow call.
                Assert.Equal(2, invalidated.Count(r => r.Contains(slide)));
            }
        }

        [Fact]
        public void ScrollBarPositionStaysWithinTheRangeThatShowsAWholePage()
        {
            using (TestGrid grid = MakeGrid(40))
            {
                nxScrollBar bar = grid.VertScrollBar;
                Assert.True(bar.Visible);
                // int.MaxValue is clamped to the last position that still shows a whole page: Max
                // - PageSize + 1.
                bar.Position = int.MaxValue;
                Assert.Equal(bar.Max - bar.PageSize + 1, bar.Position);
                // A negative position is clamped to 0.
                bar.Position = -5;
                Assert.Equal(0, bar.Position);
                // If SetValues takes Max and PageSize, the top position goes from 99 - 50 + 1 = 50
                // down to 59 - 50 + 1 = 10 here. A position of 50 set before is then pulled back
                // to 10.
                bar.SetValues(99, 50);
                bar.Position = 50;
                bar.SetValues(59, 50);
                Assert.Equal(10, bar.Position);
            }
        }

        [Fact]
        public void AClickOnAHeaderSortsTheRowsByThatColumnAscendingFirstThenTheOtherWay()
        {
            using (TestGrid grid = MakeGrid(3))
            {
                nxRowGridView view = (nxRowGridView)grid.ActiveView;
                // Row 1, Item 1 with 1.5, is selected before the sorts. This lets the last
                // assertion check that the selection stays with that row.
                grid.SelectCell(0, 1, Keys.None);
                Rectangle amount = view.GetCellRectangle(1, 0);
                Point header = new Point(amount.Left + amount.Width / 2, view.HeaderRectangle.Top + view.HeaderRectangle.Height / 2);
                // The first click sorts Amount ascending: 0.0, 1.5, 3.0.
                grid.Click(header);
                Assert.Equal(0.0, grid.Cells[1, 0].Value);
                Assert.Equal(3.0, grid.Cells[1, 2].Value);
                // The second click reverses the order to 3.0, 1.5, 0.0, so Item 0 moves to row 2.
                // Item 1 stays in the middle and is still the selected row.
                grid.Click(header);
                Assert.Equal(3.0, grid.Cells[1, 0].Value);
                Assert.Equal("Item 0", grid.Cells[0, 2].Value);
                Assert.Equal("Item 1", grid.Cells[0, grid.SelectedRow].Value);
            }
        }

        [Fact]
        public void FilteredOutRowsLeaveThePageAndTheArrowKeysPassOverThem()
        {
            using (TestGrid grid = MakeGrid(5))
            {
                nxRowGridView view = (nxRowGridView)grid.ActiveView;
                // The amounts are 0, 1.5, 3.0, 4.5 and 6.0. The predicate is true for 1.5, 3.0 and
                // 4.5, and the assertions show that those rows 1 to 3 leave the page. A true
                // return hides a row.
                grid.RowFiltering += row => (double)row.Cells[1].Value > 1.0 && (double)row.Cells[1].Value < 5.0;
                grid.Filter();
                Assert.Equal(view.HeaderRectangle.Bottom, view.GetCellRectangle(0, 0).Top);
                // Row 4 is drawn straight under row 0, with no gap where the hidden rows were.
                Assert.Equal(view.GetCellRectangle(0, 0).Bottom, view.GetCellRectangle(0, 4).Top);
                // Hit-testing 2 pixels into row 4's drawn place finds row index 4, not the visible
                // position 1.
                Assert.Equal(4, view.GetRowAt(new Point(5, view.GetCellRectangle(0, 4).Top + 2)));
                grid.SelectCell(0, 0, Keys.None);
                // Down from row 0 skips the hidden rows and lands on row 4. A second Down stays on
                // row 4, and Up returns to row 0.
                grid.Press(Keys.Down);
                Assert.Equal(4, grid.SelectedRow);
                grid.Press(Keys.Down);
                Assert.Equal(4, grid.SelectedRow);
                grid.Press(Keys.Up);
                Assert.Equal(0, grid.SelectedRow);
            }
        }

        [Fact]
        public void AColumnAddedAfterTheRowsGivesEveryRowACellAndEditingWritesTheCell()
        {
            using (TestGrid grid = MakeGrid(2))
            {
                nxTextColumn note = new nxTextColumn("Note");
                note.Editing = true;
                grid.Columns.Add(note);
                // Both existing rows get a third cell, with a null value, when the column is
                // added.
                Assert.Equal(3, grid.Rows[0].Cells.Count);
                Assert.Null(grid.Cells[2, 1].Value);
                // EditCell opens the inplace editor on column 2, row 1, with "first" as its text.
                grid.EditCell(2, 1, "first");
                Assert.True(grid.InplaceEdit.Visible);
                grid.InplaceEdit.Text = "second";
                // Assigning takes the editor's current text, "second", into the cell and hides the
                // editor.
                grid.AssignEditing(true);
                Assert.False(grid.InplaceEdit.Visible);
                Assert.Equal("second", grid.Cells[2, 1].Value);
                grid.EditCell(2, 1, "third");
                // Cancelling drops "third" and keeps the value assigned before.
                grid.CancelEditing();
                Assert.Equal("second", grid.Cells[2, 1].Value);
            }
        }

        [Fact]
        public void AClickWhereNoColumnStandsThrowsNothingAndSelectsNothingNewInTheReportListAndSlidesViews()
        {
            // null keeps the grid's own view. The other two views are set in turn, each on a fresh
            // grid.
            foreach (nxGridView view in new nxGridView[] { null, new nxListGridView(), new nxSlidesGridView() })
                using (TestGrid grid = MakeGrid(3))
                {
                    if (view != null)
                        grid.View = view;
                    grid.SelectCell(0, 1, Keys.None);
                    // The point lies 40 pixels past Amount's right edge, where no column stands.
                    // The click must not throw or change the selection from row 1.
                    grid.Click(new Point(grid.Columns[1].Left + grid.Columns[1].Width + 40, 30));
                    Assert.Equal(1, grid.SelectedRow);
                }
        }

        [Fact]
        public void EveryRowOfAMultiSelectionIsPaintedSelected()
        {
            using (TestGrid grid = MakeGrid(8))
            {
                grid.MultiSelect = true;
                grid.SelectCell(0, 2, Keys.None);
                // Shift extends from row 2 to row 4, and Control adds row 6: four rows in all.
                grid.SelectCell(0, 4, Keys.Shift);
                grid.SelectCell(0, 6, Keys.Control);
                Assert.Equal(4, grid.SelectedRows.Count);
                nxGridView view = grid.ActiveView;
                using (Bitmap bitmap = Paint(grid))
                {
                    // The left of the Amount cells, where the right-aligned numbers leave blank.
                    Func<int, Color> left = row => bitmap.GetPixel(view.GetCellRectangle(1, row).Left + 4, view.GetCellRectangle(1, row).Top + 4);
                    // Row 5 is not selected, so its colour is the plain background the others are
                    // compared with.
                    Color plain = left(5);
                    foreach (int row in new[] { 2, 3, 4, 6 })
                        Assert.NotEqual(plain.ToArgb(), left(row).ToArgb());
                    // Row 1, also unselected, must match the plain colour. This confirms that the
                    // difference comes from selection and not from the row.
                    Assert.Equal(plain.ToArgb(), left(1).ToArgb());
                }
            }
        }

        [Fact]
        public void TheListViewPaintsARowAsAnItemOfItsListColumnAndAClickSelectsTheItemUnderIt()
        {
            using (TestGrid grid = MakeGrid(8))
            {
                nxListGridView list = new nxListGridView();
                // With items 50 wide, item 5 sits right under item 4 at the data area's left edge,
                // with the same height.
                list.ColumnWidth = 50;
                grid.View = list;
                Rectangle item = list.GetCellRectangle(0, 5);
                Assert.Equal(new Rectangle(list.DataRectangle.Left, list.GetCellRectangle(0, 4).Bottom, 50, list.GetCellRectangle(0, 4).Height), item);
                // 10 pixels right of the item column, at item 1's height, nothing is hit. The
                // selection stays at -1.
                grid.Click(new Point(item.Right + 10, list.GetCellRectangle(0, 1).Top + 2));
                Assert.Equal(-1, grid.SelectedRow);
                grid.Click(Centre(item));
                Assert.Equal(5, grid.SelectedRow);
                using (Bitmap bitmap = Paint(grid))
                {
                    // Item 7 must show dark text pixels.
                    Assert.True(CountPixels(bitmap, list.GetCellRectangle(0, 7), Dark) > 10);
                    // The grid never gets focus here, so the selected item is filled with
                    // SelectionUnfocusedColor. More than four lines' worth of the item's width
                    // must have that colour.
                    Assert.True(CountPixels(bitmap, item, c => c.ToArgb() == grid.SelectionUnfocusedColor.ToArgb()) > item.Width * 4);
                }
            }
        }

        [Fact]
        public void TheSlidesViewPaintsEachSlideAtItsHeightWithItsCellsValues()
        {
            using (TestGrid grid = MakeGrid(3))
            {
                grid.Slides.Add(new nxSlide());
                nxSlidesGridView slides = new nxSlidesGridView();
                grid.View = slides;
                Rectangle amount = slides.GetCellRectangle(1, 2);
                // Each slide is SlidesHeight tall. Row 2 starts two slide heights below the cells
                // area's top, and a cell keeps its column's left offset and width within the
                // slide.
                Assert.Equal(new Rectangle(grid.Columns[1].Left + slides.CellsRectangle.Left, slides.CellsRectangle.Top + 2 * slides.SlidesHeight, grid.Columns[1].Width, slides.SlidesHeight), amount);
                using (Bitmap bitmap = Paint(grid))
                    Assert.True(CountPixels(bitmap, amount, Dark) > 10);
                grid.Click(Centre(amount));
                Assert.Equal(new Point(1, 2), new Point(grid.SelectedColumn, grid.SelectedRow));
            }
        }

        [Fact]
        public void AHeaderClickShowsTheSortArrowOfTheColumnAndTheGridLinesSizeFollowsTheViewsStyle()
        {
            using (TestGrid grid = MakeGrid(3))
            {
                nxRowGridView view = (nxRowGridView)grid.ActiveView;
                Rectangle amount = view.GetCellRectangle(1, 0);
                // A click 10 pixels into Amount's header sorts by Amount, which shows that
                // column's sort arrow.
                grid.Click(new Point(amount.Left + 10, view.HeaderRectangle.Top + 5));
                // The arrow is looked for in the header's right end: from 14 to 4 pixels inside
                // Amount's right edge, and 4 pixels in from the header's top and bottom.
                Rectangle arrow = Rectangle.FromLTRB(amount.Right - 14, view.HeaderRectangle.Top + 4, amount.Right - 4, view.HeaderRectangle.Bottom - 4);
                using (Bitmap bitmap = Paint(grid))
                    Assert.True(CountPixels(bitmap, arrow, c => c.ToArgb() == SystemColors.ControlDark.ToArgb()) > 5);
                // With horizontal lines only, the top line takes the full GridLinesThickness and
                // the left line takes none.
                view.GridLinesStyle = nxGridLinesStyle.HorizontalOnly;
                Assert.Equal(view.GridLinesThickness, view.GetGridSize(nxGridLinePosition.Top));
                Assert.Equal(0, view.GetGridSize(nxGridLinePosition.Left));
            }
        }

        [Fact]
        public void AHeaderDraggedOntoAnotherTakesItsValuesThereTellsTheGridAndTheKeysWorkAfter()
        {
            // The form is shown because the drag depends on screen points and the cursor position.
            using (Form form = new Form())
            using (TestGrid grid = MakeGrid(3))
            {
                form.Controls.Add(grid);
                form.Show();
                grid.SelectCell(0, 0, Keys.None);
                // The child shows under row 0. From here on, cell row 1 is the child, with 9.0,
                // and row 2 is Item 1.
                grid.Rows[0].AddChild(new nxGridRow().Fill("Child", 9.0));
                int moves = 0;
                // Only Move changes are counted. The count must be exactly 1 after the drop.
                grid.ColumnsChanged += (sender, e, kind, from, to) => moves += kind == ColumnsChangeKind.Move ? 1 : 0;
                Point header;
                nxColumnDragBox box = DragColumnHeader(grid, 1, out header);
                // The cursor is put over the Name header, 10 pixels inside its left edge. The
                // box's handlers get (0, 0), so the cursor position is where the drop place is
                // taken from.
                Cursor.Position = grid.PointToScreen(new Point(grid.ActiveView.GetCellRectangle(0, 0).Left + 10, header.Y));
                Ui.Raise(box, "OnMouseMove", Mouse(MouseButtons.Left, 0, 0));
                Assert.True(box.Visible);
                // The visible box spans the cursor horizontally.
                Assert.InRange(Cursor.Position.X, box.Left, box.Right);
                // The arrow over the drop place points down at it, the one under it up.
                Func<string, int, int> red = (field, y) =>
                {
                    var arrow = (Control)typeof(nxColumnDragBox).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                    using (var shot = new Bitmap(arrow.Width, arrow.Height))
                    {
                        using (Graphics g = Graphics.FromImage(shot))
                            Ui.Raise(arrow, "OnPaint", new PaintEventArgs(g, arrow.ClientRectangle));
                        // Counts the strongly red pixels, with R above 200 and G below 60, across
                        // one pixel row of an arrow control held in a private static field.
                        return Enumerable.Range(0, shot.Width).Count(x => shot.GetPixel(x, y).R > 200 && shot.GetPixel(x, y).G < 60);
                    }
                };
                // The down arrow has more red at row 1 than at row 6, so it is wide at the top and
                // narrows downward. The up arrow is the reverse, with more at row 7 than at row 2.
                Assert.True(red("fDownArrow", 1) > red("fDownArrow", 6));
                Assert.True(red("fUpArrow", 7) > red("fUpArrow", 2));
                Ui.Raise(box, "OnMouseUp", Mouse(MouseButtons.Left, 0, 0));
                // After the drop, Amount is column 0. Its values follow it: 0.0 for Item 0, 9.0
                // for the child and 1.5 for Item 1.
                Assert.Equal("Amount", grid.Columns[0].Header.Text);
                Assert.Equal(9.0, grid.Cells[0, 1].Value);
                Assert.Equal(1.5, grid.Cells[0, 2].Value);
                Assert.Equal(1, moves);
                // The keys still reach the grid after the drag: Down moves the selection from row
                // 0 to row 1.
                grid.Press(Keys.Down);
                Assert.Equal(1, grid.SelectedRow);
                // Name, now second, dragged back onto Amount: each column keeps a place of its own.
                box = DragColumnHeader(grid, 1, out header);
                // The cursor has not moved and still lies over the first header, now Amount's.
                // Dropping Name there puts it back at index 0.
                Ui.Raise(box, "OnMouseMove", Mouse(MouseButtons.Left, 0, 0));
                Ui.Raise(box, "OnMouseUp", Mouse(MouseButtons.Left, 0, 0));
                Assert.Equal("Name", grid.Columns[0].Header.Text);
                // Amount begins exactly where Name ends. The two columns neither overlap nor leave
                // a gap.
                Assert.Equal(grid.Columns[0].Width, grid.Columns[1].Left);
            }
        }

        [Fact]
        public void AHeaderDroppedWhileScrolledSidewaysLandsWhereItIsDroppedAndTheViewStays()
        {
            using (Form form = new Form())
            using (TestGrid grid = MakeGrid(3))
            {
                AddWideColumns(grid);
                form.Controls.Add(grid);
                form.Show();
                // A scroll of 100 moves every column 100 pixels left. The drag and drop points are
                // taken from the scrolled cell rectangles.
                grid.HorzScrollBar.Position = 100;
                nxRowGridView view = (nxRowGridView)grid.ActiveView;
                Point header;
                // Index 3 is Extra. It is dropped on Note, at index 2, 10 pixels inside Note's
                // left edge.
                nxColumnDragBox box = DragColumnHeader(grid, 3, out header);
                Cursor.Position = grid.PointToScreen(new Point(view.GetCellRectangle(2, 0).Left + 10, header.Y));
                Ui.Raise(box, "OnMouseMove", Mouse(MouseButtons.Left, 0, 0));
                Ui.Raise(box, "OnMouseUp", Mouse(MouseButtons.Left, 0, 0));
                Assert.Equal("Extra", grid.Columns[2].Header.Text);
                // The drop leaves the scroll position unchanged at 100.
                Assert.Equal(100, grid.HorzScrollBar.Position);
            }
        }

        [Fact]
        public void AClickOnTheFixedHeaderOverAScrolledColumnsButtonSortsTheFixedColumn()
        {
            using (Form form = new Form())
            using (TestGrid grid = MakeGrid(3))
            {
                AddWideColumns(grid);
                foreach (nxUserColumn column in grid.Columns)
                {
                    column.FilterButton = true;
                    column.FilterButtonWidth = 16;
                }
                // "Apple" sorts before every "Item n" by Name. By Amount ascending, Item 0 with
                // 0.0 would come first instead.
                grid.Rows.Add("Apple", 9.0);
                nxRowGridView view = (nxRowGridView)grid.ActiveView;
                view.FixedCols = 1;
                form.Controls.Add(grid);
                form.Show();
                // Amount's button now lies at 44..60, under the fixed Name header.
                grid.HorzScrollBar.Position = 100;
                // The point, 50 pixels into the header, lies over the fixed Name header. The first
                // row being "Apple" shows that Name was sorted, not the Amount button under it.
                grid.Click(new Point(view.HeaderRectangle.Left + 50, view.HeaderRectangle.Top + 5));
                Assert.Equal("Apple", grid.Cells[0, 0].Value);
            }
        }

        [Fact]
        public void ARowSizeGripDragFollowsTheMouseBothWays()
        {
            using (TestGrid grid = MakeGrid(3))
            {
                nxReportGridView view = (nxReportGridView)grid.ActiveView;
                view.RowResizing = true;
                view.ShowIndicator = true;
                // Row 0's two children, once collapsed, still take cell rows 1 and 2. Row 3 is
                // therefore Item 1, the row shown right under Item 0.
                grid.Rows[0].AddChild(new nxGridRow().Fill("c0", 1.0));
                grid.Rows[0].AddChild(new nxGridRow().Fill("c1", 2.0));
                grid.Rows[0].Expanded = false;
                // The indicator's strip left of the cells, drawn there, at the bottom edge of
                // Item 1, the row shown under the collapsed Item 0.
                Rectangle first = view.GetCellRectangle(0, 3);
                // The grip is at the middle of the indicator strip and on the bottom edge of row
                // 3.
                Point grip = new Point(first.Left - view.IndicatorWidth / 2, first.Bottom);
                using (Bitmap bitmap = Paint(grid))
                    Assert.Equal(grid.ColorPair.BackColor.ToArgb(), bitmap.GetPixel(grip.X, first.Top + 4).ToArgb());
                // A hover inside the row, away from its edge, must not show the resize cursor. A
                // hover on the edge must show HSplit.
                Ui.Raise(grid, "OnMouseMove", Mouse(MouseButtons.None, grip.X, first.Top + 4));
                Assert.NotEqual(Cursors.HSplit, grid.Cursor);
                Ui.Raise(grid, "OnMouseMove", Mouse(MouseButtons.None, grip.X, grip.Y));
                Assert.Equal(Cursors.HSplit, grid.Cursor);
                Ui.Raise(grid, "OnMouseDown", Mouse(MouseButtons.Left, grip.X, grip.Y));
                // The moves go 10, then 20, then back to 15. The final height follows the last
                // position, not the farthest: 16 + 15 = 31.
                foreach (int dy in new[] { 10, 20, 15 })
                    Ui.Raise(grid, "OnMouseMove", Mouse(MouseButtons.Left, grip.X, grip.Y + dy));
                Ui.Raise(grid, "OnMouseUp", Mouse(MouseButtons.Left, grip.X, grip.Y + 15));
                Assert.Equal(16 + 15, grid.Rows[1].Height);
                // The hidden child under the collapsed row keeps its height of 16. The resize
                // reached Item 1, not a child at the same cell row.
                Assert.Equal(16, ((nxGridRow)grid.Rows[0].Children[0]).Height);
            }
        }

        [Fact]
        public void AHeaderGripDragSetsTheColumnsWidthAndTheKeysScrollToAColumnOutOfView()
        {
            using (TestGrid grid = MakeGrid(3))
            {
                nxRowGridView view = (nxRowGridView)grid.ActiveView;
                // Name's right edge, 5 pixels into the header, is the column's size grip.
                Point grip = new Point(view.GetCellRectangle(0, 0).Right, view.HeaderRectangle.Top + 5);
                Ui.Raise(grid, "OnMouseDown", Mouse(MouseButtons.Left, grip.X, grip.Y));
                Ui.Raise(grid, "OnMouseMove", Mouse(MouseButtons.Left, grip.X + 60, grip.Y));
                Ui.Raise(grid, "OnMouseUp", Mouse(MouseButtons.Left, grip.X + 60, grip.Y));
                // Dragging 60 pixels moves Name's right edge and Amount's left edge together to
                // the release point.
                Assert.Equal(grip.X + 60, view.GetCellRectangle(0, 0).Right);
                Assert.Equal(grip.X + 60, view.GetCellRectangle(1, 0).Left);
                // Columns wider than half the view: Right and Left bring each into view.
                grid.Columns[0].Width = grid.Columns[1].Width = 200;
                grid.SelectCell(0, 0, Keys.None);
                grid.Press(Keys.Right);
                // With both columns 200 wide, Right scrolls just far enough for Amount's right
                // edge to meet the clipping area's right side.
                Assert.Equal(grid.Columns[1].Right - view.ClippingRectanlge.Width, grid.HorzScrollBar.Position);
                grid.Press(Keys.Left);
                Assert.Equal(0, grid.HorzScrollBar.Position);
                // Scrolled sideways: the grip stands at the painted edge.
                grid.HorzScrollBar.Position = 60;
                grip = new Point(view.GetCellRectangle(0, 0).Right, grip.Y);
                Ui.Raise(grid, "OnMouseDown", Mouse(MouseButtons.Left, grip.X, grip.Y));
                Ui.Raise(grid, "OnMouseMove", Mouse(MouseButtons.Left, grip.X + 30, grip.Y));
                Ui.Raise(grid, "OnMouseUp", Mouse(MouseButtons.Left, grip.X + 30, grip.Y));
                Assert.Equal(230, grid.Columns[0].Width);
                // Name hidden: Amount's grip stands at its painted edge.
                grid.HorzScrollBar.Position = 0;
                // With Name hidden, Amount starts at the left edge. Its grip is taken from its
                // painted rectangle, and a 30-pixel drag takes it to 230.
                grid.Columns[0].Visible = false;
                grip = new Point(view.GetCellRectangle(1, 0).Right, grip.Y);
                Ui.Raise(grid, "OnMouseDown", Mouse(MouseButtons.Left, grip.X, grip.Y));
                Ui.Raise(grid, "OnMouseMove", Mouse(MouseButtons.Left, grip.X + 30, grip.Y));
                Ui.Raise(grid, "OnMouseUp", Mouse(MouseButtons.Left, grip.X + 30, grip.Y));
                Assert.Equal(230, grid.Columns[1].Width);
            }
        }

        [Fact]
        public void RightAndLeftBringAColumnWiderThanTheViewOrOneUnderTheFixedOnesIntoSight()
        {
            using (TestGrid grid = MakeGrid(3))
            {
                nxRowGridView view = (nxRowGridView)grid.ActiveView;
                grid.Columns.Add(new nxTextColumn("Note"));
                // Amount, at 400, is wider than the 300-pixel grid, so column 0 through column 2
                // cannot all show.
                grid.Columns[1].Width = 400;
                grid.SelectCell(0, 0, Keys.None);
                grid.Press(Keys.Right);
                grid.Press(Keys.Right);
                // Two Right presses reach Note. The scroll then puts Note's right edge at the
                // clipping area's right side, and two Left presses go back to 0.
                Assert.Equal(grid.Columns[2].Right - view.ClippingRectanlge.Width, grid.HorzScrollBar.Position);
                grid.Press(Keys.Left);
                grid.Press(Keys.Left);
                Assert.Equal(0, grid.HorzScrollBar.Position);
                // Name fixed: Amount, reached by Left from Note, shows right of it.
                grid.Columns[1].Width = 80;
                grid.Columns[2].Width = 200;
                // With Name fixed, the sequence Right, Right, Left ends on Amount. Amount must
                // then be scrolled to start right at Name's edge, not left hidden under it.
                view.FixedCols = 1;
                grid.Press(Keys.Right);
                grid.Press(Keys.Right);
                grid.Press(Keys.Left);
                Assert.Equal(view.GetCellRectangle(0, 0).Right, view.GetCellRectangle(1, 0).Left);
            }
        }

        [Fact]
        public void ADoubleClickOnTheCornerAboveTheIndicatorScrollsBackToTheLeft()
        {
            using (Form form = new Form())
            using (TestGrid grid = MakeGrid(3))
            {
                form.Controls.Add(grid);
                form.Show();
                nxReportGridView view = (nxReportGridView)grid.ActiveView;
                view.ShowIndicator = true;
                grid.Columns[1].Width = 400;
                // 150 fits within the range that the 400-wide Amount column gives the scroll bar.
                grid.HorzScrollBar.Position = 150;
                // The corner is in the header row, at the middle of the indicator strip.
                // OnDoubleClick carries no location, so the cursor is placed there first.
                Cursor.Position = grid.PointToScreen(new Point(view.HeaderRectangle.Left - view.IndicatorWidth / 2, view.HeaderRectangle.Top + 5));
                Ui.Raise(grid, "OnDoubleClick", EventArgs.Empty);
                Assert.Equal(0, grid.HorzScrollBar.Position);
            }
        }

        [Fact]
        public void TheLastColumnsFilterButtonOpensItsDropDown()
        {
            using (Form form = new Form())
            using (TestGrid grid = MakeGrid(3))
            {
                nxRowGridView view = (nxRowGridView)grid.ActiveView;
                nxUserColumn amount = grid.Columns[1];
                amount.Width = 150;
                amount.FilterButton = true;
                amount.FilterButtonWidth = 16;
                form.Controls.Add(grid);
                form.Show();
                Control popup = null;
                try
                {
                    // Without the horizontal scroll bar, then with it, scrolled fully right.
                    foreach (int nameWidth in new[] { 80, 250 })
                    {
                        grid.Columns[0].Width = nameWidth;
                        // Setting Max is clamped to the last whole-page position, which scrolls
                        // fully right when the bar can scroll.
                        grid.HorzScrollBar.Position = grid.HorzScrollBar.Max;
                        // The click goes to the centre of Amount's header button, taken from the
                        // view as it stands after each scroll.
                        grid.Click(Centre(view.GetHeaderButtonRect(amount)));
                        // The popup is held in a private field of the view, so it is read by
                        // reflection after each click.
                        popup = (Control)typeof(nxRowGridView).GetField("FFilterPopup", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
                        Assert.True(popup.Visible);
                        popup.Hide();
                    }
                }
                finally
                {
                    // The popup is disposed even when an assertion fails. The form only disposes
                    // the controls it holds.
                    popup.Dispose();
                }
            }
        }

        [Fact]
        public void AClickFindsTheRowAtItsOwnHeight()
        {
            using (TestGrid grid = MakeGrid(3))
            {
                nxRowGridView view = (nxRowGridView)grid.ActiveView;
                // Rows 0 and 1 get their own heights of 40 and 8, so row 2 starts 48 pixels below
                // the data area's top.
                grid.Rows[0].Height = 40;
                grid.Rows[1].Height = 8;
                int top = view.DataRectangle.Top;
                // At 30 pixels down the click is still inside the 40-pixel row 0. At 40 + 8 + 2 =
                // 50 it is 2 pixels into row 2.
                grid.Click(new Point(5, top + 30));
                Assert.Equal(0, grid.SelectedRow);
                grid.Click(new Point(5, top + 40 + 8 + 2));
                Assert.Equal(2, grid.SelectedRow);
            }
        }

        [Fact]
        public void FixedColsTakesAValueUpToTheColumnCountWithoutRows()
        {
            using (TestGrid grid = MakeGrid(0))
            {
                nxRowGridView view = (nxRowGridView)grid.ActiveView;
                // The value may reach the column count, here 2, even with no rows. 3 is out of
                // range.
                view.FixedCols = 1;
                view.FixedCols = 2;
                Assert.Equal(2, view.FixedCols);
                Assert.Throws<ArgumentOutOfRangeException>(() => view.FixedCols = 3);
            }
        }

        [Fact]
        public void CellsOfARowMadeFromValuesKnowTheirRow()
        {
            using (TestGrid grid = MakeGrid(2))
            {
                grid.Rows.Add(new nxGridRow(new object[] { "Item 2", 3.0 }));
                // Location is (column, row). The value row added third holds its Amount cell at
                // (1, 2).
                Assert.Equal(new Point(1, 2), grid.Rows[2].Cells[1].Location);
            }
        }

        [Fact]
        public void EscapeOrARightClickCancelsAHeaderDragPutsTheBoxAwayAndTheKeysWorkAfter()
        {
            using (Form form = new Form())
            using (TestGrid grid = MakeGrid(3))
            {
                form.Controls.Add(grid);
                form.Show();
                grid.SelectCell(0, 0, Keys.None);
                Point header;
                nxColumnDragBox box = DragColumnHeader(grid, 1, out header);
                // Escape hides the box. Down then still moves the selection, from row 0 to row 1.
                grid.Press(Keys.Escape);
                Assert.False(box.Visible);
                grid.Press(Keys.Down);
                Assert.Equal(1, grid.SelectedRow);
                box = DragColumnHeader(grid, 1, out header);
                Assert.True(box.Visible);
                // Over the Name header, where a drop would move the column.
                Cursor.Position = grid.PointToScreen(new Point(grid.ActiveView.GetCellRectangle(0, 0).Left + 10, header.Y));
                // Mono names the left button, held for the drag, with the right one.
                Ui.Raise(box, "OnMouseDown", Mouse(MouseButtons.Left | MouseButtons.Right, 0, 0));
                Ui.Raise(box, "OnMouseUp", Mouse(MouseButtons.Left | MouseButtons.Right, 0, 0));
                Ui.Raise(grid, "OnMouseUp", Mouse(MouseButtons.Left, header.X, header.Y));
                Assert.False(box.Visible);
                // The cancelled drag leaves Amount at index 1 with its values, so row 0 still
                // reads 0.0. Down then goes from row 1 to row 2.
                Assert.Equal("Amount", grid.Columns[1].Header.Text);
                Assert.Equal(0.0, grid.Cells[1, 0].Value);
                grid.Press(Keys.Down);
                Assert.Equal(2, grid.SelectedRow);
            }
        }

        [Fact]
        public void AMiddleClickOnACellShowsTheRollShadowUntilReleaseAndSelectsNothing()
        {
            using (Form form = new Form())
            using (TestGrid grid = MakeGrid(3))
            {
                form.Controls.Add(grid);
                form.Show();
                // The roll shadow is a private field of nxScrollControl, read on the grid by
                // reflection.
                Control shadow = (Control)typeof(nxScrollControl).GetField("fRollShadow", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(grid);
                Point cell = Centre(grid.ActiveView.GetCellRectangle(1, 1));
                Ui.Raise(grid, "OnMouseDown", Mouse(MouseButtons.Middle, cell.X, cell.Y));
                Assert.True(shadow.Visible);
                Ui.Raise(grid, "OnMouseUp", Mouse(MouseButtons.Middle, cell.X, cell.Y));
                Assert.False(shadow.Visible);
                // No cell was selected before, and the middle press and release leave the
                // selection at -1.
                Assert.Equal(-1, grid.SelectedRow);
            }
        }

        [Fact]
        public void AChildRowShortOfCellsPaintsAndTakesTheCellsOfColumnsAddedOrRemoved()
        {
            using (TestGrid grid = MakeGrid(2))
            {
                grid.Columns.Add(new nxTextColumn("Note"));
                // The child has two values, 10 as an int, while the grid has three columns after
                // Note was added.
                nxGridRow child = new nxGridRow().Fill("a1", 10);
                grid.Rows[0].AddChild(child);
                // A row added with a child of its own: the child is padded too.
                nxGridRow top = new nxGridRow().Fill("b");
                top.AddChild(new nxGridRow().Fill("b1"));
                grid.Rows.Add(top);
                // After this paint the assertions find the child padded with a null third cell.
                // The child that came with row "b" has three cells too.
                Paint(grid).Dispose();
                Assert.Equal(new object[] { "a1", 10, null }, child.Cells.ConvertAll(cell => cell.Value));
                Assert.Equal(3, ((nxGridRow)top.Children[0]).Cells.Count);
                // A column inserted at index 1 puts a null cell at index 1 of the child. Removing
                // column 0 drops the child's first cell, "a1".
                grid.Columns.Insert(1, new nxTextColumn("Inserted"));
                Assert.Equal(new object[] { "a1", null, 10, null }, child.Cells.ConvertAll(cell => cell.Value));
                grid.Columns.Remove(grid.Columns[0]);
                Assert.Equal(new object[] { null, 10, null }, child.Cells.ConvertAll(cell => cell.Value));
                Assert.Equal(3, ((nxGridRow)top.Children[0]).Cells.Count);
                // The second paint runs with the rearranged cells and must not throw.
                Paint(grid).Dispose();
            }
        }

        [Fact]
        public void AChildAddedOrInsertedUnderARowOfTheGridGetsItsCellsAndTheGridHearsItsChangesUntilRemoved()
        {
            using (TestGrid grid = MakeGrid(2))
            {
                grid.Columns.Add(new nxTextColumn("Note"));
                nxGridRow apple = grid.Rows[0], a1 = new nxGridRow().Fill("a1", 10), i1 = new nxGridRow().Fill("i1", 5);
                apple.AddChild(a1);
                // i1 is inserted before a1, at child index 0. After the paint it has a cell for
                // each of the three columns.
                apple.InsertChild(0, i1);
                Paint(grid).Dispose();
                Assert.Equal(3, i1.Cells.Count);
                int changes = 0;
                grid.Data.Changed += (sender, e, kind) => changes++;
                // Hiding a1 and resizing i1 each raise Data.Changed once, for 2 in all.
                a1.Visible = false;
                i1.Height = 40;
                Assert.Equal(2, changes);
                // Once apple has left the grid, changes to its child a1 raise nothing.
                grid.Rows.Remove(apple);
                changes = 0;
                a1.Visible = true;
                Assert.Equal(0, changes);
            }
        }

        [Fact]
        public void AChildTakenOutWithRemoveChildOrRowsClearLeavesTheGridAndIsHeardOnceWhereItGoesBack()
        {
            using (TestGrid grid = MakeGrid(3))
            {
                nxGridRow apple = grid.Rows[0], banana = grid.Rows[1], a1 = new nxGridRow().Fill("a1", 1), a2 = new nxGridRow().Fill("a2", 2);
                apple.AddChild(a1);
                apple.AddChild(a2);
                apple.RemoveChild(a1);
                // The three rows plus a2 make 4 nodes. a2 moves up to data index 1, right under
                // apple.
                Assert.Equal(4, grid.Data.NodeCount);
                Assert.Same(a2, grid.Data[1]);
                // a1, moved under banana, is heard once for a height change, not once through each
                // parent.
                banana.AddChild(a1);
                int changes = 0;
                grid.Data.Changed += (sender, e, kind) => changes++;
                a1.Height = 40;
                Assert.Equal(1, changes);
                a1.Selected = true;
                Assert.False(grid.Data.MultiSelected);
                a1.Selected = false;
                // Clear leaves apple with no parent. A child added to apple afterwards does not
                // enter the grid, whose node count stays 0.
                grid.Rows.Clear();
                Assert.Null(apple.Parent);
                apple.AddChild(new nxGridRow().Fill("a3", 3));
                Assert.Equal(0, grid.Data.NodeCount);
                changes = 0;
                // banana was cleared from the grid, so its height change is not heard.
                banana.Height = 30;
                Assert.Equal(0, changes);
                // apple comes back with its two children a2 and a3, for 3 nodes.
                grid.Rows.Add(apple);
                Assert.Equal(3, grid.Data.NodeCount);
                apple.Selected = true;
                Assert.False(grid.Data.MultiSelected);
                Paint(grid).Dispose();
            }
        }

        [Fact]
        public void CollapsingOrHidingARowWithManyChildrenPaintsTheGridOnceAndAtOnce()
        {
            using (Form form = new Form())
            using (TestGrid grid = MakeGrid(30))
            {
                nxGridRow apple = grid.Rows[0];
                // 500 children under row 0 make each collapse or hide touch many rows at once.
                for (int i = 0; i < 500; i++)
                    apple.AddChild(new nxGridRow().Fill("c" + i, i));
                form.Controls.Add(grid);
                form.Show();
                // The DoEvents call lets the first paints of the shown form run before the counter
                // is reset.
                Application.DoEvents();
                grid.Paints = 0;
                apple.Expanded = false;
                // No DoEvents call comes between the collapse and this assertion, so the single
                // paint must already have run during the setter.
                Assert.Equal(1, grid.Paints);
                apple.Expanded = true;
                apple.Visible = false;
                // Expanding and hiding add two more paints, 3 in all. Hiding apple takes its
                // children off the page too, leaving 30 - 1 = 29 rows.
                Assert.Equal(3, grid.Paints);
                Assert.Equal(29, grid.Data.VisibleRowCount);
            }
        }

        [Fact]
        public void APlainClickDeselectsChildRowsTooAndMultiSelectedCountsOnlyTheRowsInTheGrid()
        {
            using (TestGrid grid = MakeGrid(3))
            {
                nxGridRow apple = grid.Rows[0], banana = grid.Rows[1], a1 = new nxGridRow().Fill("a1", 1), a2 = new nxGridRow().Fill("a2", 2);
                apple.AddChild(a1);
                apple.AddChild(a2);
                grid.MultiSelect = true;
                // The data rows are apple 0, a1 1, a2 2, banana 3 and Item 2 at 4. Picking 3, then
                // 1, then 4 lists them as Item 2, a1, banana: the reverse of the picking order, as
                // in the Ctrl-click test.
                grid.SelectCell(0, 3, Keys.None);
                grid.SelectCell(0, 1, Keys.Control);
                grid.SelectCell(0, 4, Keys.Control);
                Assert.Equal(new[] { grid.Rows[2], a1, banana }, grid.SelectedRows);
                // A plain select clears the selected child a1 as well, leaving only apple.
                grid.SelectCell(0, 0, Keys.None);
                Assert.False(a1.Selected);
                Assert.Equal(new[] { apple }, grid.SelectedRows);
                // a1, selected and then taken out, no longer counts toward MultiSelected. Added
                // back under apple, it counts again.
                a1.Selected = true;
                apple.RemoveChild(a1);
                banana.Selected = true;
                Assert.False(grid.Data.MultiSelected);
                apple.AddChild(a1);
                Assert.True(grid.Data.MultiSelected);
            }
        }

        [Fact]
        public void FilteringManyRowsPaintsTheGridOnce()
        {
            using (Form form = new Form())
            using (TestGrid grid = MakeGrid(200))
            {
                form.Controls.Add(grid);
                form.Show();
                Application.DoEvents();
                // The amounts run from 0 to 298.5. The predicate is true for i * 1.5 < 150, that
                // is for rows 0 to 99, so those 100 rows are hidden and 100 stay visible.
                grid.RowFiltering += row => (double)row.Cells[1].Value < 150;
                grid.Paints = 0;
                grid.Filter();
                Application.DoEvents();
                // The filter may paint at most once, counting the paints flushed by the following
                // DoEvents.
                Assert.True(grid.Paints <= 1);
                Assert.Equal(100, grid.Data.VisibleRowCount);
            }
        }

        [Fact]
        public void TheScrollBarSpansOnlyTheRowsShownAfterAFilterOrUnderACollapsedRow()
        {
            using (TestGrid grid = MakeGrid(200))
            {
                // i * 1.5 < 294 holds for rows 0 to 195, so only rows 196 to 199 stay. Four rows
                // fit without a vertical scroll bar.
                double below = 294;
                grid.RowFiltering += row => (double)row.Cells[1].Value < below;
                grid.Filter();
                Assert.False(grid.VertScrollBar.Visible);
                nxGridRow last = grid.Rows[199];
                // Expanded is set before the children are added. The 20 children, with 300.0 not
                // below 294, make 24 rows shown and bring the scroll bar.
                last.Expanded = true;
                for (int i = 0; i < 20; i++)
                    last.AddChild(new nxGridRow().Fill("c" + i, 300.0));
                Assert.True(grid.VertScrollBar.Visible);
                // Collapsing takes the 20 children off the page again, and the bar goes away.
                last.Expanded = false;
                Assert.False(grid.VertScrollBar.Visible);
                // No amount is below 0, so refiltering hides nothing and all 200 rows need the
                // bar.
                below = 0;
                grid.Filter();
                Assert.True(grid.VertScrollBar.Visible);
            }
        }

        [Fact]
        public void APlainClickOnTheSelectedCellSelectsOnlyItsRowUnlessItsColumnEdits()
        {
            using (TestGrid grid = MakeGrid(3))
            {
                grid.MultiSelect = true;
                Point cell = Centre(grid.ActiveView.GetCellRectangle(0, 2));
                grid.SelectCell(0, 1, Keys.None);
                // Rows 1 and 2 are selected. A plain click on row 2's cell, already the selected
                // cell, narrows the selection to row 2 alone.
                grid.SelectCell(0, 2, Keys.Control);
                grid.Click(cell);
                Assert.Equal(new[] { grid.Rows[2] }, grid.SelectedRows);
                // Once Name's column edits, the same click opens an editor on row 2 instead.
                grid.Columns[0].Editing = true;
                grid.Click(cell);
                Assert.Equal(2, grid.EditingRow);
            }
        }

        [Fact]
        public void ASelectionChangedFromCodeRepaintsTheGridOnce()
        {
            using (Form form = new Form())
            using (TestGrid grid = MakeGrid(5))
            {
                form.Controls.Add(grid);
                form.Show();
                grid.MultiSelect = true;
                grid.SelectCell(0, 0, Keys.None);
                Application.DoEvents();
                grid.Paints = 0;
                // Two selections set from code in a row make a single paint once the messages are
                // processed.
                grid.Rows[1].Selected = true;
                grid.Rows[3].Selected = true;
                Application.DoEvents();
                Assert.Equal(1, grid.Paints);
                // A plain select from row 0 back to row 0 brings exactly one paint more.
                grid.SelectCell(0, 0, Keys.None);
                Application.DoEvents();
                Assert.Equal(2, grid.Paints);
            }
        }

        [Fact]
        public void ReadingACsvWithAFilterOnPaintsOnceAndShowsTheMatchingRows()
        {
            using (Form form = new Form())
            using (TestGrid grid = MakeGrid(20))
            {
                form.Controls.Add(grid);
                form.Show();
                nxNumberColumn amount = (nxNumberColumn)grid.Columns[1];
                // The filter ">100" on Amount is switched on before the read, so the rows are
                // filtered as they arrive.
                amount.Filter = ">100";
                amount.FilterEnabled = true;
                Application.DoEvents();
                StringBuilder csv = new StringBuilder();
                // The 200 lines carry values 1 to 200. ">100" lets 101 to 200 through, which is
                // 100 rows. The grid's own 20 amounts, at most 28.5, would not pass.
                for (int i = 1; i <= 200; i++)
                    csv.Append("r" + i + ";" + i + "\r\n");
                grid.Paints = 0;
                // The whole read, with its filtering, must make exactly one paint.
                grid.Data.ReadCsv(new StringReader(csv.ToString()), new nxCsvSetup());
                Application.DoEvents();
                Assert.Equal(1, grid.Paints);
                Assert.Equal(100, grid.Data.VisibleRowCount);
            }
        }

        [Fact]
        public void RowsTallerThanTheViewsRowHeightArePaintedAtTheEndOfTheBar()
        {
            using (TestGrid grid = MakeGrid(40))
            {
                nxRowGridView view = (nxRowGridView)grid.ActiveView;
                for (int i = 0; i < 40; i++)
                    grid.Rows[i].Height = 30;
                grid.SelectCell(0, 4, Keys.None);
                // End must scroll far enough that row 39, despite the taller rows, is the last one
                // in the page.
                grid.Press(Keys.End);
                Assert.Equal(39, view.LastRowInPage);
                using (Bitmap bitmap = Paint(grid))
                    foreach (int row in new[] { view.FirstRowInPage, 39 })
                        Assert.True(CountPixels(bitmap, view.GetCellRectangle(0, row), Dark) > 0, "row " + row);
            }
        }
    }
}
