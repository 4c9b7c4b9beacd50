/*
 * Shows the grid's rows as slides: fixed-height bands stacked from the top of the cells area. Each
 * slide holds every visible column's value as a link label, with an optional image on its right.
 * GetRowRectangle places slide i relative to FirstRowInPage, and GetRowAt reverses that mapping
 * for hit testing. After a slide's contents are painted, DrawSlide or DrawSlideHeader lets
 * handlers draw over it, and a plain frame is drawn when nobody handles it. The active slide is an
 * index into Grid.Slides that only SetOffset changes; SetOffset clamps the index, scrolls to it
 * and repaints.
 */
namespace WelroNix
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;

    public class nxSlidesGridView : nxRowGridView
    {
        /// <summary>
        /// -1 means no slide is active; SetOffset is the only writer and keeps the value within the
        /// slide count it sees.
        /// </summary>
        private int FActiveSlideIndex = -1;
        /// <summary>
        /// Nothing in this class writes this field after its initializer, so slides stay 50 pixels
        /// high.
        /// </summary>
        private int FSlidesHeight = 50;

        public nxSlidesGridView()
        {
        }

        public nxSlide ActiveSlide
        { //Gets the Active Slide
          get
            {
                // Returns null while no slide is active; otherwise returns the slide at the stored
                // index, which SetOffset last checked against the slide count.
                if (ActiveSlideIndex > -1)
                {
                    return (Slides[ActiveSlideIndex]);
                };
                return (null);
            }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        public int ActiveSlideIndex
        { //Gets the Active Slide Index
          get => FActiveSlideIndex;
            // Setting goes through SetOffset in mode 2, so the value is clamped, scrolled into
            // view and repainted; setting the current index again does nothing.
            set => SetOffset(value, 2);
        }

        public override bool ShowFooter => true;
        public override bool ShowHeader => true;
        public override bool ShowIndicator => false;
        public override bool ShowInsertRow => false;
        /// <summary>
        /// Read only, so GetRowAt, GetRowRectangle and painting all share one fixed height.
        /// </summary>
        public int SlidesHeight
        { // Gets the SlidesHeight
          get => FSlidesHeight;
        }
        // Item Rectangle
        [Browsable(false)]
        public override Rectangle CellsRectangle => GetCellsRectangle(false);
        public override Point GetCellAt(Point location)
        {
            // The row comes from this view's own GetRowAt, so it counts whole slides below the
            // header.
            return new Point(base.GetCellAt(location).X, GetRowAt(location));
        }
        /// <summary>
        /// Returns -1 when the slide height is not positive, which also avoids dividing by zero.
        /// Otherwise it counts from the first visible row, below the header. For example, 120
        /// pixels below the header with height 50 and first visible row 3, the row is 5.
        /// </summary>
        public override int GetRowAt(Point location)
        {
            if ((FSlidesHeight <= 0) || (location.Y < CellsRectangle.Top))
                return -1;
            return ((location.Y - CellsRectangle.Top) / FSlidesHeight) + FirstRowInPage;
        }
        /// <summary>
        /// The cell of column X in slide Y: the column's place across the slide, the slide's height.
        /// </summary>
        public override Rectangle GetCellRectangle(int X, int Y)
        {
            Rectangle cell = GetRowRectangle(Y);
            // cell is passed by reference, so GetColumnRectangle changes the slide rectangle in
            // place before it is moved right by the cells area's left edge.
            Columns.GetColumnRectangle(ref cell, X);
            cell.X += CellsRectangle.Left;
            return cell;
        }
        public override nxUserColumn GetColumnAt(Point location)
        {
            int xPos = base.GetColumnAt(location) == null ? -1 : base.GetColumnAt(location).Index;
            int yPos = GetRowAt(location);

            // The row under the point, less the vertical scroll, is counted as an ordinal among
            // the visible columns, or among all columns in design mode.
            yPos -= nxDrawing.ScrollPos.Y;

            // With columns visible, hidden, visible and an ordinal of 1, the loop stops at i 2, so
            // the third column is chosen; a column is returned only when the base lookup puts the
            // point in the first column.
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
            };

            if ((yPos >= 0) && (yPos < Grid.Columns.Count) && (Grid.Columns[yPos].Visible) && (xPos == 0))
                return Grid.Columns[yPos];
            return null;
        }
        /// <summary>
        /// Reports a horizontal offset of 0 for any range of rows.
        /// </summary>
        public override int GetHorzScrollOffset(int fromPos, int toPos)
        {
            return 0;
        }
        public override void OnPaintFooter(PaintEventArgs e)
        {
            // The footer spans from the client bottom to the border bottom and is painted only
            // when it is at least 4 pixels high and ColorGrid is on.
            Rectangle footer = ClientRectangle;
            footer.Y = footer.Bottom;
            footer.Height = BorderRectangle.Bottom - footer.Top;
            if (((!ShowFooter) || (footer.Height < 4)) || (!ColorGrid))
                return;
            Color col = Color.FromArgb(0xa8, 0xc6, 0xee);
            // The line is lightened by -20 or 60 depending on how far apart the header and back
            // colors compare. The fill becomes the header color lightened by 50 when the fixed
            // blue compares within 100 of it.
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
            Point p1 = new Point(footer.X, footer.Y + (footer.Height / 2) + 1);
            Point p2 = new Point(footer.Right - 1, footer.Y + (footer.Height / 2) + 1);
            e.Graphics.DrawLine(new Pen(color3), p1, p2);
        }
        public override void OnPaintHeader(PaintEventArgs e)
        {
            Rectangle header = ClientRectangle;
            header.Y = BorderRectangle.Y;
            header.Height = header.Top - BorderRectangle.Top;
            if ((!(ShowHeader)) || (header.Height < 4))
                return;
            Color col = Color.FromArgb(0xa8, 0xc6, 0xee);
            int colorcomp;
            Color color3;
            // ColorGrid picks the scheme header color for the fill and a lightened column 0 value
            // color for the line; otherwise only a fixed colored line is drawn.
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
            // The band follows the horizontal scroll so it moves with the slides.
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
        public override void RefreshRow(int index, bool includeGrid)
        {
            // Delegates to RefreshSlide, so the repainted area is the whole slide grown by 2
            // pixels rather than a single cell.
            RefreshSlide(index, includeGrid);
        }
        public override void RefreshRow(int index)
        {
            // The rectangle spans the view's width at the slide's place, as GetRowRectangle
            // places it from FirstRowInPage.
            Rectangle itemRect = new Rectangle(0, GetRowRectangle(index).Y, Width, SlidesHeight);
            RefreshView(itemRect, MouseTimer.MouseOnHeader);
        }
        public virtual void RefreshSlide(int index, bool includeGrid)
        {
            // A 50 pixel slide grows to 54 high and 4 pixels wider; includeGrid picks RefreshView
            // with the header state over a client-only repaint.
            Rectangle itemRect = GetRowRectangle(index);
            itemRect.Inflate(2, 2);
            if (!includeGrid)
                RefreshClient(itemRect);
            else
                RefreshView(itemRect, MouseTimer.MouseOnHeader);
        }
        protected override int GetItemHeight(int index)
        {
            // The item height is the bare slide height, with no grid line added; this matches the
            // step that GetRowRectangle and the paint loop use.
            return FSlidesHeight;
        }
        public override Rectangle GetRowRectangle(int index)
        {
            // The slide is the control width less 4, never negative, below the header at the
            // position relative to the first visible row.
            Rectangle slide = new Rectangle(CellsRectangle.Left, 0, Math.Max(Width - 4, 0),
            FSlidesHeight);
            // With the cells area top at 20 and FirstRowInPage 2, slide 4 is at y 20 + 2 × 50 =
            // 120, and slide 1 is at -30, above the area.
            slide.Y = CellsRectangle.Top + (index - FirstRowInPage) * FSlidesHeight;
            return slide;
        }
        protected override void OnPaintData(PaintEventArgs e)
        {
            if (Columns.Count < 1)
                return;
            // Painting starts from the first visible slide grown by one pixel on each side, then
            // moves down SlidesHeight for each slide.
            Rectangle itemRec = GetRowRectangle(FirstRowInPage);
            itemRec.Inflate(1, 1);
            for (int i = FirstRowInPage; i <= LastRowInPage; i++)
            {
                Rectangle nexItemRect = itemRec;
                // Each slide is drawn SlidesHeight high plus the grid line width, which it shares
                // with the next slide.
                nexItemRect.Size = new Size(nexItemRect.Width, FSlidesHeight + GridLinesThickness);
                Rectangle imgRect = new Rectangle(nexItemRect.Left, nexItemRect.Top, nexItemRect.Width, nexItemRect.Height);
                Rectangle cellRect1 = new Rectangle(new Point(imgRect.X, imgRect.Y), new Size(imgRect.Width - 1, imgRect.Height));
                // Without visible grid lines, the drawn height grows by one pixel to fill where
                // the line would be; one pixel has already come off the width.
                if ((GridLinesColor.A == 0) || (GridLinesStyle == nxGridLinesStyle.None))
                    cellRect1.Height = cellRect1.Height + 1;
                if ((CanFireEvents) && (Grid.Columns.Count > 0))
                {
                    OnDrawingCell(e.Graphics, cellRect1, i, 0, MouseTimer.MouseDown, MouseTimer.MouseOver);
                }
                int imageIndex = -1;
                // The image index is read from column 0 only when an image list exists and events
                // may fire, so a slide without either gets no image and keeps its full width.
                if (CanFireEvents)
                    imageIndex = Images != null ? Columns[0].GetImageIndex(i) : -1;
                if (imageIndex >= 0)
                {
                    Rectangle imageRect = cellRect1;
                    if (Images != null)
                        imageRect.Width = Images.ImageSize.Width;
                    if (Images != null)
                        imageRect.Height = Images.ImageSize.Height;
                    // The image hugs the right side, one pixel past the edge, and is centered
                    // vertically; the label area then loses the image width.
                    imageRect.Location = new Point(cellRect1.X + (cellRect1.Width - imageRect.Width) + 1, cellRect1.Y + (cellRect1.Height -
                        imageRect.Height) / 2);
                    if (Images != null)
                        Images.Draw(e.Graphics, imageRect.X, imageRect.Y, imageRect.Width, imageRect.Height, imageIndex);
                    cellRect1.Width -= imageRect.Width;
                };
                // Each cell's value is drawn at its column's place in the slide.
                for (int c = 0; (CanFireEvents) && (c < Grid.Columns.Count); c++)
                {
                    if (!Columns[c].Visible)
                        continue;
                    // Rectangle.Intersect clips each column's cell to the slide area left of the
                    // image, and a cell wholly outside that area gives an empty rectangle.
                    var slexp3 = new nxPaintLinkLabelEventArgs(e, Rectangle.Intersect(GetCellRectangle(c, i), cellRect1), i, c, MouseTimer.MouseDown, MouseTimer.MouseOver);
                    DisplayLinkLabel(slexp3);
                }
                // The args carry the slide's area after the image width was taken off, together
                // with column 0.
                nxRowGridView.nxSlidesEventArgs slexp2 = new nxSlidesEventArgs(cellRect1.Location, e, cellRect1, i, 0);
                // While MouseTimer reports the mouse on a header, DrawSlideHeader is raised
                // instead of DrawSlide.
                if (MouseTimer.MouseOnHeader > -1)
                    OnDrawSlideHeader(slexp2);
                else
                    OnDrawSlide(slexp2);

                itemRec.Y += FSlidesHeight;
            }
        }

        /// <summary>
        /// Occurs when a slide is painted; without a handler the slide gets a frame.
        /// </summary>
        public event EventHandler<nxSlidesEventArgs> DrawSlide;

        /// <summary>
        /// Occurs instead of DrawSlide while the mouse is over the header.
        /// </summary>
        public event EventHandler<nxSlidesEventArgs> DrawSlideHeader;

        /// <summary>
        /// The grid's slides, one for each row of this view.
        /// </summary>
        [Browsable(false)]
        public nxSlides Slides
        {
            // Null when no grid is attached; SetOffset then treats the slide count as 0.
            get { return Grid != null ? Grid.Slides : null; }
        }

        protected virtual void OnDrawSlide(nxSlidesEventArgs e)
        {
            // DrawRectangle covers one pixel past the width and height it is given, so the -1
            // keeps the default frame inside the slide's rectangle.
            if (DrawSlide != null)
                DrawSlide(this, e);
            else
                using (Pen pen = new Pen(GridLinesColor))
                    e.PaintArgs.Graphics.DrawRectangle(pen, e.Rectangle.Left, e.Rectangle.Top, e.Rectangle.Width - 1, e.Rectangle.Height - 1);
        }

        protected virtual void OnDrawSlideHeader(nxSlidesEventArgs e)
        {
            // Without a DrawSlideHeader handler, the slide is drawn as usual, through DrawSlide or
            // the default frame.
            if (DrawSlideHeader != null)
                DrawSlideHeader(this, e);
            else
                OnDrawSlide(e);
        }

        /// <summary>
        /// Makes slide index the active one, -1 for none, and repaints; mode 2 also scrolls the
        /// slide into view.
        /// </summary>
        protected void SetOffset(int index, int mode)
        {
            int count = Slides != null ? Slides.Count : 0;
            // With 3 slides, 7 becomes 2 and -5 becomes -1; with no slides every index becomes -1,
            // because Math.Min already gives -1.
            index = Math.Max(-1, Math.Min(index, count - 1));
            // An unchanged index returns early, so neither scrolling nor repainting happens.
            if (FActiveSlideIndex == index)
                return;
            FActiveSlideIndex = index;
            // Only mode 2 scrolls, and never for -1; every other change still repaints.
            if ((mode == 2) && (index >= 0))
                ScrollToRow(index);
            Invalidate();
        }
    }
}
