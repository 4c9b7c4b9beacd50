/*
 * Shows the grid's rows as a column of icons, one per row, each drawn from the image list at the
 * image index that column 0 gives for that row. It builds on nxRowGridView and overrides cell
 * geometry, item height, and the painting of data, header and footer. It reports the header and
 * footer as shown, and the row indicator and insert row as hidden. Row height follows IconsHeight
 * or the image height, whichever is larger. Painting walks the visible rows from FirstRowInPage to
 * LastRowInPage.
 */
namespace WelroNix
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class nxIconsGridView : nxRowGridView
    {
        private int FIconsHeight = 32;
        private int FIconsWidth = 32;

        public nxIconsGridView()
        {

        }

        /// <summary>
        /// Changing either icon size only repaints; the new height reaches the layout through
        /// GetItemHeight.
        /// </summary>
        public int IconsHeight
        { //Returns the Icons Height
          get => FIconsHeight;
            set
            {
                FIconsHeight = value;
                Invalidate();
            }
        }

        public int IconsWidth
        { //Returns the Icons Width
          get => FIconsWidth;
            set
            {
                FIconsWidth = value;
                Invalidate();
            }
        }

        public override bool ShowFooter => true;
        public override bool ShowHeader => true;
        public override bool ShowIndicator => false;
        public override bool ShowInsertRow => false;
        /// <summary>
        /// Keeps the column that the base grid finds and sets the row to -1 in every case.
        /// </summary>
        public override Point GetCellAt(Point location)
        {
            int xPos = base.GetCellAt(location).X;
            return new Point(xPos, -1);
        }
        public override Rectangle GetCellRectangle(int X, int Y)
        {
            // Every cell rectangle is moved to the origin and keeps the base cell's size; painting
            // and refreshing both start from it.
            Rectangle item = base.GetCellRectangle(X, Y);
            item.Location = Point.Empty;
            return item;
        }
        public virtual void RefreshIcon(int index, bool includeGrid)
        {
            Rectangle itemRect = GetCellRectangle(0, index);
            // Inflating by 2 adds two pixels on each side, so a 32 by 32 cell gives a 36 by 36
            // area. With includeGrid false only that client area repaints; otherwise RefreshView
            // also receives the header state from MouseTimer.
            itemRect.Inflate(2, 2);
            if (!includeGrid)
                RefreshClient(itemRect);
            else
                RefreshView(itemRect, MouseTimer.MouseOnHeader);
        }
        /// <summary>
        /// One repaint covers the whole span of rows from fromPos to toPos, as GetRowsRectangle
        /// reports it.
        /// </summary>
        public override void RefreshRow(int fromPos, int toPos)
        {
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
        protected override int GetItemHeight(int index)
        {
            // The row is at least the icon height, plus the grid line; icons 32 high, images 48
            // high and a grid line of 1 give 49.
            if (Images == null)
                return FIconsHeight + GridLinesThickness;
            return Math.Max(FIconsHeight, Images.ImageSize.Height) + GridLinesThickness;
        }
        protected override void OnPaintData(PaintEventArgs e)
        {
            if (Columns.Count < 1)
                return;
            // The first cell grows by one pixel on each side, so its height is the cell height
            // plus 2; the step at the end of the loop takes those 2 off again.
            Rectangle itemRec = GetCellRectangle(0, FirstRowInPage);
            itemRec.Inflate(1, 1);
            for (int i = FirstRowInPage; i <= LastRowInPage; i++)
            {
                int imageIndex = -1;
                // The icon box is offset by half the difference of the two icon sizes. With the
                // default 32 by 32, both offsets are 0 apart from one pixel down, and the box is
                // 31 by 31.
                Rectangle cellRect1 = new Rectangle(new Point(itemRec.Left + ((FIconsWidth - FIconsHeight) / 2) ,itemRec.Top + 1 + ((FIconsHeight - FIconsWidth) / 2)), new Size(FIconsHeight -1, FIconsWidth - 1));
                // The image index is read only while events may fire; otherwise it stays -1 and
                // the row gets no image.
                if (CanFireEvents)
                {
                    imageIndex = Columns[0].GetImageIndex(i);
                    OnDrawingCell(e.Graphics, cellRect1, i, 0,
                        MouseTimer.MouseDown, MouseTimer.MouseOver);
                };
                if (imageIndex >= 0)
                {
                    Rectangle imageRect = cellRect1;
                    if (Images != null)
                        imageRect.Width = Images.ImageSize.Width;
                    if (Images != null)
                        imageRect.Height = Images.ImageSize.Height;
                    // Centers the image in the icon box: a 16 pixel image in a 31 pixel box sits
                    // (31 - 16) / 2 = 7 pixels in from each side.
                    imageRect.Location = new Point(cellRect1.X + (cellRect1.Width - imageRect.Width) / 2,
                        cellRect1.Y + (cellRect1.Height - imageRect.Height) / 2);
                    if (Images != null)
                        Images.Draw(e.Graphics, imageRect.X, imageRect.Y, imageRect.Width, imageRect.Height, imageIndex);
                };
                // The step is the height of the first row's cell, so every row advances by
                // that same height.
                itemRec.Y = itemRec.Y + itemRec.Height - 2;
            }
        }
        /// <summary>
        /// The footer band spans from the client bottom down to the border bottom. It is skipped
        /// when it is under 4 pixels high or ColorGrid is off.
        /// </summary>
        public override void OnPaintFooter(PaintEventArgs e)
        {
            Rectangle footer = ClientRectangle;
            footer.Y = footer.Bottom;
            footer.Height = BorderRectangle.Bottom - footer.Top;
            if (((!ShowFooter) || (footer.Height < 4)) || (!ColorGrid))
                return;
            // The line is lightened by -20 when the header and back colors compare as more than 80
            // apart, and by 60 otherwise. The fixed blue fill is swapped for the header color
            // lightened by 50 when it compares within 100 of that header color. A caption color
            // set on the grid overrides the fill.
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
            // The line runs across the band one pixel below its middle; a 10 pixel band at y 200
            // gets its line at y 206.
            Point p1 = new Point(footer.X, footer.Y + (footer.Height / 2) + 1);
            Point p2 = new Point(footer.Right - 1, footer.Y + (footer.Height / 2) + 1);
            e.Graphics.DrawLine(new Pen(color3), p1, p2);
        }
        public override void OnPaintHeader(PaintEventArgs e)
        {
            Rectangle header = ClientRectangle;
            header.Height = header.Top - BorderRectangle.Top;
            header.Y = BorderRectangle.Y;
            if ((!(ShowHeader)) || (header.Height < 4))
                return;
            Color col = Color.FromArgb(0xa8, 0xc6, 0xee);
            int colorcomp;
            Color color3;
            // With ColorGrid, the fill and line colors come from the scheme and from column 0's
            // value color; without it nothing is filled and only the line is drawn, in a fixed
            // color.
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
            // The header band spans from the border top to the client top and is shifted left by
            // the horizontal scroll, so it moves with the data.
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
