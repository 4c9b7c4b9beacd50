using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static WelroNix.Tests.Ui;

namespace WelroNix.Tests
{
    public class SpreadSheetDemoTests
    {
        /// <summary>
        /// Hands a control one of its own protected input events, as Windows Forms does.
        /// </summary>
        static void Click(Control control, Point location)
        {
            Raise(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, location.X, location.Y, 0));
            Raise(control, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, location.X, location.Y, 0));
        }

        /// <summary>
        /// Types text into the grid's open editor and presses Enter.
        /// </summary>
        static void Type(NextGrid grid, string text)
        {
            Assert.True(grid.InplaceEdit.Visible);
            grid.InplaceEdit.Text = text;
            Raise((Control)grid.InplaceEdit, "OnKeyDown", new KeyEventArgs(Keys.Enter));
            Assert.False(grid.InplaceEdit.Visible);
        }

        static Point Centre(Rectangle r)
        {
            return new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
        }

        [Fact]
        public void NumbersTypedIntoTheNumberColumnAreSummedByTheFormulaColumn()
        {
            using (var form = new SpreadSheetDemo.Form1())
            {
                form.Show();
                NextGrid grid = form.Controls.OfType<NextGrid>().Single();
                var view = (nxRowGridView)grid.ActiveView;
                Assert.Equal(new[] { "Number", "Formula", "Text" }, grid.Columns.Cast<nxUserColumn>().Select(c => c.Header.Text));
                nxUserColumn formula = grid.Columns[1];

                // The insert row is the band above the header; a click in it over the number
                // column opens its editor, and Enter adds the typed number as a new row.
                Rectangle insertRow = view.InsertRowRectangle;
                Assert.Equal(view.HeaderRectangle.Top, insertRow.Bottom);
                Point insertNumber = new Point(view.GetCellRectangle(0, 0).Left + 10, insertRow.Top + insertRow.Height / 2);
                Click(grid, insertNumber);
                Type(grid, "5");
                Click(grid, insertNumber);
                Type(grid, "7.5");
                Assert.Equal(2, grid.RowCount);
                Assert.Equal(5.0, grid.Cells[0, 0].Value);
                Assert.Equal("12.5", formula.GetDisplayText(grid.AssignCellValue(1, 1)));

                // A second click on a selected number edits it, and the sum follows.
                Point first = Centre(view.GetCellRectangle(0, 0));
                Click(grid, first);
                Click(grid, first);
                Type(grid, "10");
                Assert.Equal(10.0, grid.Cells[0, 0].Value);
                Assert.Equal("17.5", formula.GetDisplayText(grid.AssignCellValue(1, 0)));
            }
        }
    }
}
