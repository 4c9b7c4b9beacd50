/*
 * Lays the grid out as a vertical list in which each row becomes one item. An item is drawn from
 * the cell of column ListColumn, with its image on the right and its link label beside it. Items
 * share the fixed width ColumnWidth and stand at the left edge of the data area; their height is
 * the row height plus the grid line, or the image height when that is taller. GetCellRectangle
 * gives the item geometry that painting, refreshing and hit testing all start from. Hit testing
 * maps the row under the mouse to a visible column of the grid rather than to a row.
 */
namespace WelroNix
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;

    /// <summary>
    /// List view over nxRowGridView: each row of the grid is one item, drawn as its cell in column
    /// ListColumn, ColumnWidth wide.
    /// </summary>
    public class nxListGridView : nxRowGridView
    {
        /// <summary>
        /// Index of the grid column whose cells, images and link labels make up the items; 0 by
        /// default.
        /// </summary>
        private int FListColumn = 0;
        private int FColumnWidth = 32;

        public nxListGridView()
        {

        }

        /// <summary>
        /// Setting this only repaints; the column is looked up in the list at paint time, so it has
        /// to be a valid column index by then.
        /// </summary>
        public int ListColumn
        { //Returns the List Column
          get => FListColumn;
            set
            {
                FListColumn = value;
                Invalidate();
            }
        }

        /// <summary>
        /// A new width takes effect through GetCellRectangle at the next paint, refresh or hit
        /// test.
        /// </summary>
        public int ColumnWidth
        { //Returns the Column Width
          get => FColumnWidth;
            set
            {
                FColumnWidth = value;
                Invalidate();
            }
        }

        public override bool ShowFooter => true;
        public override bool ShowHeader => true;
        public override bool ShowIndicator => false;
        public override bool ShowInsertRow => false;
        [Browsable(false)]
        public override Rectangle CellsRectangle => GetCellsRectangle(false);
        /// <summary>
        /// Keeps only the column found by the base grid; the row part is always -1.
        /// </summary>
        public override Point GetCellAt(Point location)
        {
            int xPos = base.GetCellAt(location).X;
            return new Point(xPos, -1);
        }
        public override nxUserColumn GetColumnAt(Point location)
        {
            int xPos = base.GetColumnAt(location) == null ? -1 : base.GetColumnAt(location).Index;
            int yPos = GetRowAt(location);

            // The row under the point, less the vertical scroll position, becomes an ordinal
            // counted among the visible columns, or among all of them in design mode.
            yPos -= nxDrawing.ScrollPos.Y;

            // With columns visible, hidden, visible and an ordinal of 1, pos reaches 1 at i 0,
            // stays 1 at i 1 and reaches 2 at i 2, where pos - 1 equals 1, so the third column is
            // chosen. An ordinal past the last counted column ends as -1.
            int pos = 0;
            //filtered set:
            for (int i = 0; i < Grid.Columns.Count; i++)
            {
                if ((Grid.Columns[i].Visible) ||
                    (Design))
                {
                    pos++;
                };
                if ((pos - 1) == yPos)
                {
                    yPos = i;
                    break;
                };
                if (i == Grid.Columns.Count - 1)
                    yPos = -1;
            };

            // A column is returned only for hits on an item.
            if ((yPos >= 0) && (yPos < Grid.Columns.Count) && (Grid.Columns[yPos].Visible) && GetCellRectangle(0, GetRowAt(location)).Contains(location))
                return Grid.Columns[yPos];
            return null;
        }

        /// <summary>
        /// Every item takes its width from ColumnWidth and stands at the left of the data, where
        /// its row is.
        /// </summary>
        public override Rectangle GetCellRectangle(int X, int Y)
        {
            // A base cell at x 120, 80 wide, with ColumnWidth 32 and a data area starting at x 2,
            // becomes a 32 wide cell at x 2 and keeps the row's top and height.
            Rectangle item = base.GetCellRectangle(X, Y);
            item.Size = new Size(ColumnWidth, item.Height);
            item.X = DataRectangle.Left;
            return item;
        }
        public virtual void RefreshItem(int index, bool includeGrid)
        {
            // The item grows by 2 pixels on each side before the repaint; includeGrid chooses
            // RefreshView, which also receives the header state, over a plain client repaint.
            Rectangle itemRect = GetCellRectangle(0, index);
            itemRect.Inflate(2, 2);
            if (!includeGrid)
                RefreshClient(itemRect);
            else
                RefreshView(itemRect, MouseTimer.MouseOnHeader);
        }
        public override void RefreshRow(int fromPos, int toPos)
        {
            // One repaint covers the span of rows from fromPos to toPos, as GetRowsRectangle
            // reports it.
            Rectangle itemRect = GetRowsRectangle(fromPos, toPos);
            RefreshView(itemRect, MouseTimer.MouseOnHeader);
        }
        public override void RefreshRow(int index, bool includeGrid)
        {
            Rectangle itemRect = GetCellRectangle(0, index);
            itemRect.Inflate(2, 2);
            if (!includeGrid)
                RefreshClient(itemRect);
            else
                RefreshView(itemRect, MouseTimer.MouseOnHeader);
        }
        public override void RefreshRow(int index)
        {
            Rectangle itemRect = GetCellRectangle(0, index);
            itemRect.Inflate(2, 2);
            RefreshView(itemRect, MouseTimer.MouseOnHeader);
        }
        /// <summary>
        /// Every item is a row high, with its grid line, or as high as the images when that is more.
        /// </summary>
        protected override int GetItemHeight(int index)
        {
            // RowHeight 20, images 24 high and a grid line of 1 give 25.
            if (Images == null)
                return RowHeight + GridLinesThickness;
            return Math.Max(RowHeight, Images.ImageSize.Height) + GridLinesThickness;
        }
        protected override void OnPaintData(PaintEventArgs e)
        {
            if (Columns.Count < 1)
                return;
            Rectangle itemRec = GetCellRectangle(0, FirstRowInPage);
            itemRec.Inflate(1, 1);
            for (int i = FirstRowInPage; i <= LastRowInPage; i++)
            {
                Rectangle nexItemRect = itemRec;
                // The drawn height ignores the image height that GetItemHeight uses; RowHeight 20
                // and a grid line of 1 give 21.
                nexItemRect.Size = new Size(nexItemRect.Width, RowHeight + GridLinesThickness);
                Rectangle imgRect = new Rectangle(nexItemRect.Left, nexItemRect.Top, nexItemRect.Width, nexItemRect.Height);
                Rectangle cellRect1 = new Rectangle(new Point(imgRect.X, imgRect.Y), new Size(imgRect.Width - 1, imgRect.Height));
                // One pixel has come off the width. Without visible grid lines (a transparent line
                // color or style None), the height grows by one to fill where the line would be.
                if ((GridLinesColor.A == 0) || (GridLinesStyle == nxGridLinesStyle.None))
                    cellRect1.Height = cellRect1.Height + 1;
                if ((CanFireEvents) && (Columns.Count > 0))
                {
                    // Cell drawing is raised for ListColumn, with the mouse state taken from
                    // MouseTimer.
                    OnDrawingCell(e.Graphics, cellRect1, i, this.FListColumn,
                        MouseTimer.MouseDown, MouseTimer.MouseOver);
                }
                int imageIndex = -1;
                if (this.CanFireEvents)
                {
                    // The image index comes from ListColumn for row i and is read only while
                    // events may fire; otherwise the row gets no image.
                    imageIndex = Columns[ListColumn].GetImageIndex(i);
                }
                if (imageIndex >= 0)
                {
                    Rectangle imageRect = cellRect1;
                    if (Images != null)
                        imageRect.Width =
                            Images.ImageSize.Width;
                    if (Images != null)
                        imageRect.Height =
                            Images.ImageSize.Height;
                    // The image is right aligned, one pixel past the cell's right edge, and
                    // centered vertically. A 16 pixel image in a 31 pixel cell at x 0 lands at x 0
                    // + (31 - 16) + 1 = 16.
                    imageRect.Location = new Point(cellRect1.X + (cellRect1.Width - imageRect.Width) + 1, cellRect1.Y + (cellRect1.Height - imageRect.Height) / 2);
                    if (Images != null)
                        Images.Draw(e.Graphics, imageRect.X, imageRect.Y, imageRect.Width, imageRect.Height, imageIndex);
                    // The label area loses the image width, so text stays clear of the image. With
                    // no image list, the image box keeps the cell's width and the label area drops
                    // to zero.
                    cellRect1.Width -= imageRect.Width;
                };
                if ((this.CanFireEvents) && (this.Columns.Count > 0))
                {
                    // The link label for ListColumn is drawn in whatever remains of the cell.
                    var argslel1 = new nxPaintLinkLabelEventArgs(e, cellRect1, i, this.FListColumn, MouseTimer.MouseDown, MouseTimer.MouseOver);
                    this.DisplayLinkLabel(argslel1);
                }
                // Items advance by a row height and its grid line.
                itemRec.Y = itemRec.Y + nexItemRect.Height;
            }
        }
        public override void OnPaintFooter(PaintEventArgs e)
        {
            // The footer band spans from the client bottom to the border bottom. It is skipped
            // when it is under 4 pixels high, when the footer is off, or when ColorGrid is off.
            Rectangle footer = ClientRectangle;
            footer.Y = footer.Bottom;
            footer.Height = BorderRectangle.Bottom - footer.Top;
            if (((!ShowFooter) || (footer.Height < 4)) || (!ColorGrid))
                return;

            // The line is lightened by -20 when the header and back colors compare as more than 80
            // apart, and by 60 otherwise. The fixed blue fill becomes the header color lightened
            // by 50 when the two compare within 100. A grid caption color takes precedence for the
            // fill.
            Color col = Color.FromArgb(0xa8, 0xc6, 0xee);
            int color = CompareColors(nxColorsSchemes.GetHeaderColor(nxColorElement.Normal), nxColorsSchemes.GetBackColor(nxColorElement.Normal)) > 80 ? -20 : 60;
            col = CompareColors(col, nxColorsSchemes.GetHeaderColor(nxColorElement.Normal)) < 100 ? ColorMixer.LightenColor(nxColorsSchemes.GetHeaderColor(nxColorElement.Normal), 50) : col;
            Color color3 = ColorMixer.LightenColor(Grid.Columns[0].ValueColor.IsEmpty ? nxColorsSchemes.GetForeColor(nxColorElement.Normal) :
                Grid.Columns[0].ValueColor, color);
            if ((ColorGrid))
                using (Brush backColor = new SolidBrush(Grid.CaptionColor.IsEmpty ? col : Grid.CaptionColor))
                {
                    Rectangle bHeader = footer;
                    bHeader.Inflate(0, 1);
                    e.Graphics.FillRectangle(backColor, bHeader);
                    DrawVertLine(e.Graphics, bHeader.Right - 1, bHeader.Top, bHeader.Bottom, color3);
                }
            // The line sits one pixel below the band's middle; a 10 pixel band at y 200 puts it at
            // y 206.
            Point p1 = new Point(footer.X, footer.Y + (footer.Height / 2) + 1);
            Point p2 = new Point(footer.Right - 1, footer.Y + (footer.Height / 2) + 1);
            e.Graphics.DrawLine(new Pen(color3), p1, p2);
        }
        public override void OnPaintHeader(PaintEventArgs e)
        {
            // The header band lies between the border top and the client top; a band under 4
            // pixels high is not painted.
            Rectangle header = ClientRectangle;
            header.Height = header.Top - BorderRectangle.Top;
            header.Y = BorderRectangle.Y;
            if ((!(ShowHeader)) || (header.Height < 4))
                return;
            Color col = Color.FromArgb(0xa8, 0xc6, 0xee);
            int colorcomp;
            Color color3;
            // ColorGrid takes the fill from the scheme's header color and the line from column 0's
            // value color or the scheme fore color; without it only a line in a fixed color is
            // drawn.
            if ((ColorGrid))
            {
                colorcomp = CompareColors(nxColorsSchemes.GetHeaderColor(nxColorElement.Normal), nxColorsSchemes.GetBackColor(nxColorElement.Normal)) > 120 ? -15 : 100;
                col = nxColorsSchemes.GetHeaderColor(nxColorElement.Normal);
                color3 = ColorMixer.LightenColor(Grid.Columns[0].ValueColor.IsEmpty ? nxColorsSchemes.GetForeColor(nxColorElement.Normal) : Grid.Columns[0].ValueColor, colorcomp);
            }
            else
            {
                colorcomp = 0x31;
                col = Color.FromArgb(0xf1, 0xf6, 0xff);
                color3 = Color.FromArgb(0x4b, 150, 0xa4);
            }
            // The band is shifted left by the horizontal scroll so it stays aligned with the
            // scrolled data.
            header.Offset(-nxDrawing.ScrollPos.X, 0);
            if ((ColorGrid))
                using (Brush backColor = new SolidBrush(Grid.CaptionColor.IsEmpty ? col : Grid.CaptionColor))
                {
                    Rectangle bHeader = header;
                    bHeader.Inflate(1, 1);
                    e.Graphics.FillRectangle(backColor, bHeader);
                    DrawVertLine(e.Graphics, bHeader.Right - 1, bHeader.Top + 2, bHeader.Bottom - 4, color3);
                }
            Point p1 = new Point(header.X, header.Y + (header.Height / 2) + 1);
            Point p2 = new Point(header.Right - 1, header.Y + (header.Height / 2) + 1);
            e.Graphics.DrawLine(new Pen(color3), p1, p2);
        }
    }
}
