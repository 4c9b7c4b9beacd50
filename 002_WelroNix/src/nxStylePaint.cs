/*
 * Base painter for NextGrid columns: draws headers, footers, row indicators, the inactive header
 * area and the insert row, and measures header content. Before each call the caller sets Column
 * and NextGrid, and where needed HeaderDown, HeaderHover, GridLines, GridLinesColor and ForeColor;
 * the methods read these properties rather than taking them as arguments. PaintHeader picks a
 * button look for unsorted columns or a bracket style for sorted ones. It then hands off to
 * PaintHeaderContent for the image, sort arrow and caption. The virtual members are what a derived
 * style replaces.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace WelroNix
{
    public class nxStylePaint
    {
        /// <summary>
        /// Pixel layout: 19 pixels kept free at a header's right edge for the sort arrow, an arrow
        /// 8 wide and 7 high, and 2-pixel paddings and image-to-text gap.
        /// </summary>
        public const int SortingArrowDistance = 19;
        public const int SortingArrowHeight = 7;
        public const int SortingArrowWidth = 8;
        public const int spFooterPadding = 2;
        public const int spHeaderPadding = 2;
        public const int spImageToText = 2;

        private nxUserColumn fColumn;
        private Font fFont;
        private Color fForeColor;
        private bool fGridLines;
        private Color fGridLinesColor;
        private bool fHeaderDown;
        private bool fHeaderHover;

        /// <summary>
        /// Grid being painted. It supplies the image list, colours, row bitmaps and the add-new-row
        /// flag, so it has to be set before any method that reads them.
        /// </summary>
        private NextGrid fNextGrid;

        public nxStylePaint()
        {

        }

        public nxUserColumn Column
        {
            get { return fColumn; }
            set { fColumn = value; }
        }

        public Font Font
        {
            get { return fFont; }
            set { fFont = value; }
        }

        public Color ForeColor
        {
            get { return fForeColor; }
            set { fForeColor = value; }
        }

        public bool GridLines
        {
            get { return fGridLines; }
            set { fGridLines = value; }
        }

        public Color GridLinesColor
        {
            get { return fGridLinesColor; }
            set { fGridLinesColor = value; }
        }

        public bool HeaderDown
        {
            get { return fHeaderDown; }
            set { fHeaderDown = value; }
        }

        public bool HeaderHover
        {
            get { return fHeaderHover; }
            set { fHeaderHover = value; }
        }

        public NextGrid NextGrid
        {
            get { return fNextGrid; }
            set { fNextGrid = value; }
        }

        public virtual void Draw3DRectangle(System.Drawing.Graphics g, System.Drawing.Rectangle Rectangle, System.Drawing.Color BackColor)
        {
        }

        /// <summary>
        /// Measures the column passed in, not the Column property. The result is the image width
        /// plus the 2-pixel gap when the index is inside the image list, plus the caption's
        /// measured width, truncated to int. Example: a 16-pixel image and a caption measuring 53.7
        /// give 71. Unlike PaintHeaderContent, it neither checks ColumnBar nor adds padding or room
        /// for the sort arrow.
        /// </summary>
        public int GetHeaderContentWidth(nxUserColumn Column)
        {
            int res = 0;
            // A Graphics is created from the grid only for measuring and is disposed once the
            // caption has been measured.
            Graphics g = NextGrid.CreateGraphics();
            if (Column.ImageIndex >= 0 && NextGrid.GetImageList() != null && Column.ImageIndex < NextGrid.GetImageList().Images.Count)
            {
                res += NextGrid.GetImageList().Images[Column.ImageIndex].Size.Width + spImageToText;
            }
            SizeF szf = g.MeasureString(Column.Header.Text, Column.Header.Font);
            g.Dispose();
            return (int)(res + szf.Width);
        }

        /// <summary>
        /// Center values give Center and Right values give Right; everything else, including values
        /// outside the nine, gives Left.
        /// </summary>
        public HorizontalAlignment GetHorizontalAlignment(ContentAlignment a)
        {
            if (a == ContentAlignment.BottomCenter || a == ContentAlignment.MiddleCenter || a == ContentAlignment.TopCenter)
            {
                return HorizontalAlignment.Center;
            }
            else if (a == ContentAlignment.BottomRight || a == ContentAlignment.MiddleRight || a == ContentAlignment.TopRight)
            {
                return HorizontalAlignment.Right;
            }
            else
            {
                return HorizontalAlignment.Left;
            }
        }

        /// <summary>
        /// Bottom row gives Bottom, middle row gives Middle, and anything else gives Top.
        /// </summary>
        public VerticalAlignment GetVerticalAlignment(ContentAlignment a)
        {
            if (a == ContentAlignment.BottomCenter || a == ContentAlignment.BottomLeft || a == ContentAlignment.BottomRight)
            {
                return VerticalAlignment.Bottom;
            }
            else if (a == ContentAlignment.MiddleCenter || a == ContentAlignment.MiddleLeft || a == ContentAlignment.MiddleRight)
            {
                return VerticalAlignment.Middle;
            }
            else
            {
                return VerticalAlignment.Top;
            }
        }

        /// <summary>
        /// Left and Top map to Near, Center and Middle to Center, and Right and Bottom to Far.
        /// </summary>
        private static StringAlignment ToStringAlignment(HorizontalAlignment a)
        {
            if (a == HorizontalAlignment.Center)
            {
                return StringAlignment.Center;
            }
            else if (a == HorizontalAlignment.Right)
            {
                return StringAlignment.Far;
            }
            else
            {
                return StringAlignment.Near;
            }
        }

        private static StringAlignment ToStringAlignment(VerticalAlignment a)
        {
            if (a == VerticalAlignment.Middle)
            {
                return StringAlignment.Center;
            }
            else if (a == VerticalAlignment.Bottom)
            {
                return StringAlignment.Far;
            }
            else
            {
                return StringAlignment.Near;
            }
        }

        /// <summary>
        /// Returns each of the nine named values unchanged and TopLeft for anything else.
        /// </summary>
        public ContentAlignment IsolateHorizontalAlignment(ContentAlignment a)
        {
            if (a == ContentAlignment.BottomCenter)
            {
                return ContentAlignment.BottomCenter;
            }
            else if (a == ContentAlignment.BottomLeft)
            {
                return ContentAlignment.BottomLeft;
            }
            else if (a == ContentAlignment.BottomRight)
            {
                return ContentAlignment.BottomRight;
            }
            else if (a == ContentAlignment.MiddleCenter)
            {
                return ContentAlignment.MiddleCenter;
            }
            else if (a == ContentAlignment.MiddleLeft)
            {
                return ContentAlignment.MiddleLeft;
            }
            else if (a == ContentAlignment.MiddleRight)
            {
                return ContentAlignment.MiddleRight;
            }
            else if (a == ContentAlignment.TopCenter)
            {
                return ContentAlignment.TopCenter;
            }
            else if (a == ContentAlignment.TopLeft)
            {
                return ContentAlignment.TopLeft;
            }
            else if (a == ContentAlignment.TopRight)
            {
                return ContentAlignment.TopRight;
            }
            else
            {
                return ContentAlignment.TopLeft;
            }
        }

        /// <summary>
        /// Same mapping as IsolateHorizontalAlignment: named values pass through and any other
        /// value becomes TopLeft.
        /// </summary>
        public ContentAlignment IsolateVerticalAlignment(ContentAlignment a)
        {
            if (a == ContentAlignment.BottomCenter)
            {
                return ContentAlignment.BottomCenter;
            }
            else if (a == ContentAlignment.BottomLeft)
            {
                return ContentAlignment.BottomLeft;
            }
            else if (a == ContentAlignment.BottomRight)
            {
                return ContentAlignment.BottomRight;
            }
            else if (a == ContentAlignment.MiddleCenter)
            {
                return ContentAlignment.MiddleCenter;
            }
            else if (a == ContentAlignment.MiddleLeft)
            {
                return ContentAlignment.MiddleLeft;
            }
            else if (a == ContentAlignment.MiddleRight)
            {
                return ContentAlignment.MiddleRight;
            }
            else if (a == ContentAlignment.TopCenter)
            {
                return ContentAlignment.TopCenter;
            }
            else if (a == ContentAlignment.TopLeft)
            {
                return ContentAlignment.TopLeft;
            }
            else if (a == ContentAlignment.TopRight)
            {
                return ContentAlignment.TopRight;
            }
            else
            {
                return ContentAlignment.TopLeft;
            }
        }

        /// <summary>
        /// The default footer is a flat button over r; its content is drawn separately by
        /// PaintFooterContent.
        /// </summary>
        public virtual void PaintFooter(Graphics g, Rectangle r)
        {
            ControlPaint.DrawButton(g, r, ButtonState.Flat);
        }

        /// <summary>
        /// Places the image first, if its index is inside the grid's image list, then the text in
        /// the space left over. The footer's Text and Font are used directly, with no fallback
        /// font.
        /// </summary>
        public void PaintFooterContent(Graphics g, Rectangle r)
        {
            if (Column.Footer.ImageIndex >= 0 && NextGrid.GetImageList() != null && Column.Footer.ImageIndex < NextGrid.GetImageList().Images.Count)
            {
                Image img = NextGrid.GetImageList().Images[Column.Footer.ImageIndex];
                g.DrawImage(img, r.Left + spFooterPadding, r.Top + (r.Height - img.Height) / 2);
                r.X += 2 + img.Width;
                r.Width -= 2 + img.Width;
            }
            // An empty footer text ends the method here, so no format or brush is created.
            if (Column.Footer.Text != string.Empty)
            {
                ContentAlignment LAlign = Column.Footer.Alignment;
                StringFormat st = new StringFormat();
                st.Trimming = StringTrimming.EllipsisCharacter;
                st.Alignment = ToStringAlignment(GetHorizontalAlignment(LAlign));
                st.LineAlignment = ToStringAlignment(GetVerticalAlignment(LAlign));
                Brush br = new SolidBrush(ForeColor);
                g.DrawString(Column.Footer.Text, Column.Footer.Font, br, r, st);
                br.Dispose();
            }
        }

        /// <summary>
        /// Unsorted columns get a button look chosen by state: pressed, then hover, then idle.
        /// Sorted columns ignore HeaderDown and HeaderHover and get PaintHeaderVisualStyle instead.
        /// In every branch PaintHeaderContent runs last, so the content lies over the background.
        /// HeaderHeight is only passed on.
        /// </summary>
        public virtual void PaintHeader(Graphics g, int HeaderHeight, nxColumnLocation Location, Rectangle r)
        {
            if (Column.Sorting == nxSortStyle.None)
            {
                if (HeaderDown)
                {
                    ControlPaint.DrawButton(g, r, ButtonState.Pushed);
                    // Moving the content one pixel right and down makes the caption shift with the
                    // pushed button.
                    r.Offset(1, 1);
                    PaintHeaderContent(g, r);
                }
                else
                {
                    if (HeaderHover)
                    {
                        // Hover draws a flat button and then a normal one over the same rectangle.
                        ControlPaint.DrawButton(g, r, ButtonState.Flat);
                        ControlPaint.DrawButton(g, r, ButtonState.Normal);
                    }
                    else
                    {
                        using (SolidBrush br = new SolidBrush(Column.Header.BackColor))
                        {
                            g.FillRectangle(br, r);
                        }
                        // The idle header's border and content use a rectangle one pixel shorter.
                        // r is a local copy, so the caller keeps its size.
                        r.Height--;
                        ControlPaint.DrawBorder3D(g, r, Border3DStyle.Flat);
                    }
                    PaintHeaderContent(g, r);
                }
            }
            else
            {
                PaintHeaderVisualStyle(g, HeaderHeight, r);
                PaintHeaderContent(g, r);
            }
        }

        /// <summary>
        /// Lays out content in a box inset 2 pixels but as large as r. Example with non-TopLeft
        /// alignment, r at 0,0 sized 120 by 24, a 16-pixel image and an ascending sort: the image
        /// sits at 2 to 17, and the text box starts at 20 and is 102 wide. The arrow is drawn at
        /// 122 - 19 = 103, then the width drops to 83, so the caption ends where the arrow begins.
        /// </summary>
        public void PaintHeaderContent(Graphics g, Rectangle r)
        {
            // TopLeft captions lose an extra 2 pixels on each side.
            if (Column.Alignment == ContentAlignment.TopLeft)
            {
                r.Inflate(-2, 0);
            }
            Rectangle rcd = new Rectangle(r.Left + spHeaderPadding, r.Top + spHeaderPadding, r.Width, r.Height);
            // The image is drawn only when its index is inside the image list and the column bar
            // is not Off.
            if (Column.ImageIndex >= 0 && Column.ColumnBar > nxColumnBar.Off && NextGrid.GetImageList() != null && Column.ImageIndex < NextGrid.GetImageList().Images.Count)
            {
                Size ImageSize = NextGrid.GetImageList().Images[Column.ImageIndex].Size;
                g.DrawImage(NextGrid.GetImageList().Images[Column.ImageIndex], rcd.Left, rcd.Top + (rcd.Height - ImageSize.Height) / 2, ImageSize.Width, ImageSize.Height);

                rcd.X += ImageSize.Width + spImageToText;
                rcd.Width -= ImageSize.Width + spImageToText;
            }
            if (Column.Sorting != nxSortStyle.None)
            {

                if (Column.Sorting == nxSortStyle.Ascending)
                    DrawSortArrow(g, rcd.Right - SortingArrowDistance, r.Top + (r.Height - SortingArrowHeight) / 2, true);
                else
                    DrawSortArrow(g, rcd.Right - SortingArrowDistance, r.Top + (r.Height - SortingArrowHeight) / 2, false);
                // The width is cut only after the arrow's x was read from rcd.Right; cutting first
                // would draw the arrow 19 pixels further left.
                rcd.Width -= SortingArrowDistance;
            }
            Brush br = new SolidBrush(Column.Header.ForeColor);
            StringFormat s = new StringFormat();
            s.Alignment = ToStringAlignment(GetHorizontalAlignment(Column.Alignment));
            s.LineAlignment = ToStringAlignment(GetVerticalAlignment(Column.Alignment));
            s.FormatFlags = StringFormatFlags.NoWrap;
            s.Trimming = StringTrimming.EllipsisCharacter;
            // Draws the caption on one line in the column's alignment, cut with an ellipsis when
            // it does not fit.
            g.DrawString(Column.Header.Text, Column.Header.Font, br, rcd, s);
            br.Dispose();

        }

        /// <summary>
        /// Fills with the grid's back colour, then draws a dotted vertical line at r.Left in the
        /// grid line colour.
        /// </summary>
        public virtual void PaintInactiveHeader(Graphics g, Rectangle r)
        {
            using (SolidBrush br = new SolidBrush(NextGrid.BackColor))
            {
                g.FillRectangle(br, r);
            }
            using (Pen p = new Pen(NextGrid.GridLinesColor))
            {
                p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                int i = r.Left;
                g.DrawLine(p, i, r.Top, i, r.Bottom);
            }
        }

        public virtual void PaintIndicator(Graphics g, IndicatorLocations Location, Rectangle r)
        {
            Brush br = new SolidBrush(NextGrid.BackColor);
            g.FillRectangle(br, r);
            br.Dispose();
        }

        /// <summary>
        /// Highlighted takes priority over Selected, and the glyph sits 2 pixels right and 4 down
        /// from r's corner. The insert row glyph is drawn by PaintInsertRow, not here.
        /// </summary>
        public virtual void PaintRowIndicator(Graphics g, Rectangle r, bool isFirst, bool Highlighted, bool Selected)
        {
            using (Brush br = new SolidBrush(NextGrid.BackColor))
            {
                g.FillRectangle(br, r);
            }
            if (Highlighted)
            {
                g.DrawImage(NextGrid.HighlightedRowBitmap, new Point(r.Left + 2, r.Top + 4));
            }
            else if (Selected)
            {
                g.DrawImage(NextGrid.SelectedRowBitmap, new Point(r.Left + 2, r.Top + 4));
            }
        }

        /// <summary>
        /// Does nothing unless the grid is adding a new row. When it is, it fills r with the given
        /// colour and draws the insert row bitmap at the same offset as the row glyphs.
        /// </summary>
        internal void PaintInsertRow(Graphics g, Rectangle r, Color BackColor)
        {
            if(NextGrid.InAddNewRow == true)
            {
                using (Brush br = new SolidBrush(BackColor))
                {
                    g.FillRectangle(br, r);
                }
                g.DrawImage(NextGrid.InsertRowBitmap, new Point(r.Left + 2, r.Top + 4));
            }
        }

        /// <summary>
        /// Draws the 8 by 7 triangle with integer points. Ascending puts the apex at the top centre
        /// and the base at Y+7; descending puts the base at Y and the apex at Y+7. Two edges use
        /// the lightest shade of ForeColor and the third, the base when ascending and the right
        /// side when descending, uses a dark shade. Example: X 80 and Y 10 ascending give the apex
        /// at 84,10 and the base from 80,17 to 88,17.
        /// </summary>
        protected virtual void DrawSortArrow(Graphics g, int X, int Y, bool Ascending)
        {
            Pen p = new Pen(fForeColor);
            if (Ascending)
            {
                Point[] pts = new Point[] { new Point(X, Y + SortingArrowHeight), new Point(X + SortingArrowWidth, Y + SortingArrowHeight), new Point(X + SortingArrowWidth / 2, Y) };
                p.Color = ControlPaint.LightLight(fForeColor);
                g.DrawLine(p, pts[2], pts[0]);
                g.DrawLine(p, pts[1], pts[2]);
                p.Color = ControlPaint.Dark(fForeColor);
                g.DrawLine(p, pts[0], pts[1]);
            }
            else
            {
                Point[] pts = new Point[] { new Point(X, Y), new Point(X + SortingArrowWidth, Y), new Point(X + SortingArrowWidth / 2, Y + SortingArrowHeight) };
                p.Color = ControlPaint.LightLight(fForeColor);
                g.DrawLine(p, pts[0], pts[1]);
                g.DrawLine(p, pts[0], pts[2]);
                p.Color = ControlPaint.Dark(fForeColor);
                g.DrawLine(p, pts[1], pts[2]);
            }
            p.Dispose();
        }

        /// <summary>
        /// Divider indent of 7 pixels for this base style; Office2010Style returns 0.
        /// </summary>
        protected virtual int GetDividerIndent()
        {
            return 7;
        }

        /// <summary>
        /// Sorted-column header in three steps. It fills the back colour; with grid lines on, it
        /// adds a two-tone divider and an optional shaded left edge; with a sort set, it adds
        /// bracket lines chosen by ColumnBracket.
        /// </summary>
        protected void PaintHeaderVisualStyle(Graphics g, int HeaderHeight, Rectangle r)
        {
            Point[] points2 = null;
            using (SolidBrush br = new SolidBrush(Column.Header.BackColor))
            {
                g.FillRectangle(br, r);
            }
            if (GridLines)
            {
                using (Pen p = new Pen(GridLinesColor))
                {
                    // The divider at r.Right has two halves, the top in the grid line colour and
                    // the bottom in a darker shade. Example: Height 24 gives sz 12, so the lines
                    // run from Top to Top+12 and from Bottom-12 to Bottom.
                    int sz = r.Height / 2;
                    int i = r.Right;
                    g.DrawLine(p, i, r.Top, i, r.Top + sz);
                    p.Color = ControlPaint.Dark(GridLinesColor);
                    g.DrawLine(p, i, r.Bottom - sz, i, r.Bottom);

                    i = 4;
                    if (Column.ColumnBracket == nxColumnBracket.Left || Column.ColumnBracket == nxColumnBracket.Both)
                    {
                        // All four points get the same y on each row, so every pass draws a
                        // horizontal stroke from Left+4 to Left and back, covering 5 pixels.
                        points2 = new Point[]{
					new Point(r.Left + i, r.Top + 1),
					new Point(r.Left, r.Top + 1),
					new Point(r.Left, r.Bottom - 1),
					new Point(r.Left + i, r.Bottom - 1)
				};
                        p.Color = NextGrid.ClickedCellColor;
                        // Rows run from Top+1 to Bottom-2. The pen starts at ClickedCellColor and
                        // is lightened before every row, so even the first row is one step lighter
                        // and each later row lighter still, fading toward white down the header.
                        for (int y = r.Top + 1; y < r.Bottom - 1; y++)
                        {
                            points2[0].Y = y;
                            points2[1].Y = y;
                            points2[2].Y = y;
                            points2[3].Y = y;
                            p.Color = ControlPaint.LightLight(p.Color);
                            if (points2 != null)
                            {
                                g.DrawLines(p, points2);
                            }
                        }
                    }
                }
            }
            if (Column.Sorting != nxSortStyle.None)
            {
                Point[] pts2;
                using (Pen p = new Pen(ControlPaint.Dark(NextGrid.ClickedCellColor)))
                {
                    // Left bracket: an L-shape that runs up the left edge from near the bottom to
                    // y 4, then across almost to the right. Its y values are the fixed 4 and
                    // Height-5, not offsets from r.Top, so they line up with r only when r starts
                    // at y 0.
                    pts2 = new Point[]{
				new Point(r.Left + 1, r.Height - 5),
				new Point(r.Left + 1, 4),
				new Point(r.Right - 4, 4)
			};
                    if (Column.ColumnBracket == nxColumnBracket.Left || Column.ColumnBracket == nxColumnBracket.Both)
                    {
                        g.DrawLines(p, pts2);
                    }
                    p.Color = NextGrid.ClickedCellColor;
                    p.Width = 2;
                    // Right bracket, 2 pixels wide in ClickedCellColor: along the bottom at
                    // Height-2 from Left+3 to Right, then up the right edge to y 2. It uses the
                    // same fixed y values as the left bracket.
                    pts2 = new Point[]{
				new Point(r.Left + 3, r.Height - 2),
				new Point(r.Right, r.Height - 2),
				new Point(r.Right, 2)
			};
                    if (Column.ColumnBracket == nxColumnBracket.Right || Column.ColumnBracket == nxColumnBracket.Both)
                    {
                        g.DrawLines(p, pts2);
                    }
                }
            }

        }
    }
}
