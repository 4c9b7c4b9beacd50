/*
 * Tests the stock demo form against a local list server started on a free loopback port, with the
 * form's ListAddress setting pointed at it for one test and restored afterwards. Helpers reach the
 * form's private controls by reflection and count pixels of one colour inside a painted grid cell.
 */
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using StockDemo.Properties;
using StockListServer;
using Xunit;

namespace WelroNix.Tests
{
    public class StockDemoTests
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which is read back and released, so another
        /// process could still take it before the server binds.
        /// </summary>
        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Looks up a non-public instance field on the form's runtime type; a wrong name makes
        /// GetField return null, so GetValue throws.
        /// </summary>
        static T Field<T>(Form form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>
        /// Pixels of colour inside the cell (column, row) of the grid as it paints itself.
        /// </summary>
        static int CountInCell(NextGrid grid, int column, int row, Color colour)
        {
            // Cell coordinates are grid client coordinates, which match bitmap pixels because the
            // whole grid is drawn at the origin.
            Rectangle cell = grid.ActiveView.GetCellRectangle(column, row);
            int count = 0;
            using (var bitmap = new Bitmap(grid.Width, grid.Height))
            {
                grid.DrawToBitmap(bitmap, new Rectangle(Point.Empty, grid.Size));
                for (int x = cell.Left; x < cell.Right; x++)
                    for (int y = cell.Top; y < cell.Bottom; y++)
                        if (bitmap.GetPixel(x, y).ToArgb() == colour.ToArgb())
                            count++;
            }
            return count;
        }

        [Fact]
        public void Button1FillsOneRowPerSymbolOfTheListPageAndDrawsSparkLinesInTheFirstRows()
        {
            using (var server = new ListServer(FreePort(), "aapl", "msft", "ibm", "goog"))
            {
                server.Start();
                // The previous value is kept so the finally block restores it and later tests see
                // the original address.
                object address = Settings.Default["ListAddress"];
                Settings.Default["ListAddress"] = server.Address;
                try
                {
                    using (var form = new StockDemo.Form1())
                    {
                        form.Show();
                        NextGrid grid = Field<NextGrid>(form, "nextGrid1");
                        Field<Button>(form, "button1").PerformClick();
                        Assert.Equal(new[] { "aapl", "msft", "ibm", "goog" }, Enumerable.Range(0, grid.RowCount).Select(y => grid.Cells[0, y].Value));
                        var sparkLine = (nxSparkLineColumn)grid.Columns[1];
                        // Rows 0 to 2 must show the max colour in both columns 1 and 2, while row
                        // 3 shows none in column 1.
                        for (int y = 0; y < 3; y++)
                            Assert.True(CountInCell(grid, 1, y, sparkLine.MaxColor) > 0 && CountInCell(grid, 2, y, sparkLine.MaxColor) > 0);
                        Assert.Equal(0, CountInCell(grid, 1, 3, sparkLine.MaxColor));
                    }
                }
                finally
                {
                    Settings.Default["ListAddress"] = address;
                }
            }
        }

        [Fact]
        public void Button2GivesTheListViewItsGridLines()
        {
            using (var form = new StockDemo.Form1())
            {
                nxListGridView list = Field<nxListGridView>(form, "nxListGridView1");
                // Starting from None means the assertion only passes if button2 changed the style.
                list.GridLinesStyle = nxGridLinesStyle.None;
                form.Show();
                Field<Button>(form, "button2").PerformClick();
                Assert.Equal(nxGridLinesStyle.Normal, list.GridLinesStyle);
            }
        }
    }
}
