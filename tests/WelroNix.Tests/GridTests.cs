using System.Drawing;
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
            public void Press(Keys key)
            {
                OnKeyDown(new KeyEventArgs(key));
            }

            public void Click(Point location)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, location.X, location.Y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, location.X, location.Y, 0));
            }
        }

        static TestGrid MakeGrid(int rows)
        {
            TestGrid grid = new TestGrid();
            grid.Size = new Size(300, 200);
            grid.Columns.Add(new nxTextColumn("Name"));
            nxNumberColumn amount = new nxNumberColumn();
            amount.Header.Text = "Amount";
            grid.Columns.Add(amount);
            for (int i = 0; i < rows; i++)
                grid.Rows.Add("Item " + i, i * 1.5);
            return grid;
        }

        static Point Centre(Rectangle r)
        {
            return new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
        }

        [Fact]
        public void GridHandsBackItsCellValuesAndMovesTheSelectionWithTheArrowKeys()
        {
            using (TestGrid grid = MakeGrid(3))
            {
                Assert.Equal("Item 1", grid.Cells[0, 1].Value);
                Assert.Equal(3.0, grid.Cells[1, 2].Value);
                grid.SelectCell(0, 0, Keys.None);
                grid.Press(Keys.Down);
                Assert.Equal(1, grid.SelectedRow);
                grid.Press(Keys.Right);
                Assert.Equal(1, grid.SelectedColumn);
                grid.Press(Keys.Up);
                grid.Press(Keys.Up);
                Assert.Equal(0, grid.SelectedRow);
                grid.Press(Keys.Left);
                Assert.Equal(0, grid.SelectedColumn);
                Assert.Equal("Item 0", grid.Cells[grid.SelectedColumn, grid.SelectedRow].Value);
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
            using (TestGrid grid = MakeGrid(40))
            {
                nxRowGridView view = (nxRowGridView)grid.ActiveView;
                Assert.True(view.LastRowInPage < 39);
                grid.SelectCell(0, 39, Keys.None);
                Assert.Equal(39, view.LastRowInPage);
                Assert.True(view.GetCellRectangle(0, 39).Bottom <= view.CellsRectangle.Bottom);
                grid.SelectCell(0, 2, Keys.None);
                Assert.Equal(2, grid.FirstVisibleRow);
                grid.SelectCell(0, 0, Keys.None);
                Assert.Equal(0, grid.FirstVisibleRow);
                Assert.Equal(0, grid.VertScrollBar.Position);
            }
        }

        [Fact]
        public void ScrollBarPositionStaysWithinTheRangeThatShowsAWholePage()
        {
            using (TestGrid grid = MakeGrid(40))
            {
                nxScrollBar bar = grid.VertScrollBar;
                Assert.True(bar.Visible);
                bar.Position = int.MaxValue;
                Assert.Equal(bar.Max - bar.PageSize + 1, bar.Position);
                bar.Position = -5;
                Assert.Equal(0, bar.Position);
                bar.SetValues(99, 50);
                bar.Position = 50;
                bar.SetValues(59, 50);
                Assert.Equal(10, bar.Position);
            }
        }

        [Fact]
        public void AClickOnAHeaderSortsTheRowsByThatColumnTheOtherWayEachTime()
        {
            using (TestGrid grid = MakeGrid(3))
            {
                nxRowGridView view = (nxRowGridView)grid.ActiveView;
                grid.SelectCell(0, 1, Keys.None);
                Rectangle amount = view.GetCellRectangle(1, 0);
                Point header = new Point(amount.Left + amount.Width / 2, view.HeaderRectangle.Top + view.HeaderRectangle.Height / 2);
                grid.Click(header);
                Assert.Equal(3.0, grid.Cells[1, 0].Value);
                Assert.Equal(0.0, grid.Cells[1, 2].Value);
                Assert.Equal("Item 1", grid.Cells[0, grid.SelectedRow].Value);
                grid.Click(header);
                Assert.Equal(0.0, grid.Cells[1, 0].Value);
                Assert.Equal("Item 2", grid.Cells[0, 2].Value);
            }
        }

        [Fact]
        public void FilteredOutRowsLeaveThePageAndTheArrowKeysPassOverThem()
        {
            using (TestGrid grid = MakeGrid(5))
            {
                nxRowGridView view = (nxRowGridView)grid.ActiveView;
                grid.RowFiltering += row => (double)row.Cells[1].Value > 1.0 && (double)row.Cells[1].Value < 5.0;
                grid.Filter();
                Assert.Equal(view.HeaderRectangle.Bottom, view.GetCellRectangle(0, 0).Top);
                Assert.Equal(view.GetCellRectangle(0, 0).Bottom, view.GetCellRectangle(0, 4).Top);
                Assert.Equal(4, view.GetRowAt(new Point(5, view.GetCellRectangle(0, 4).Top + 2)));
                grid.SelectCell(0, 0, Keys.None);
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
                Assert.Equal(3, grid.Rows[0].Cells.Count);
                Assert.Null(grid.Cells[2, 1].Value);
                grid.EditCell(2, 1, "first");
                Assert.True(grid.InplaceEdit.Visible);
                grid.InplaceEdit.Text = "second";
                grid.AssignEditing(true);
                Assert.False(grid.InplaceEdit.Visible);
                Assert.Equal("second", grid.Cells[2, 1].Value);
                grid.EditCell(2, 1, "third");
                grid.CancelEditing();
                Assert.Equal("second", grid.Cells[2, 1].Value);
            }
        }
    }
}
