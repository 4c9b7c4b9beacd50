/*
 * Paints grid parts such as headers, footers, row indicators, filter buttons and column drag boxes
 * in the standard Windows Forms control look. Callers first set the shared state, chiefly Column,
 * Control and PaintArgs, plus HeaderDown, HeaderHover and the colour and grid line settings. They
 * then call an OnPaint or Paint method, which draws onto PaintArgs.Graphics or onto the Graphics
 * it is given. Text placement follows one chain: a ContentAlignment is split into horizontal and
 * vertical parts, and each part becomes a StringAlignment for DrawString. A static cache hands out
 * one shared painter per KnownColor back colour.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace WelroNix
{
    public class nxDefaultStylePaint : InxColumnStylePaint, InxGridStylePaint, InxStylePaint
    {
        /// <summary>
        /// Layout in pixels: a 2-pixel inset and image-to-text gap, 19 pixels kept free at the
        /// right of a header for the sort arrow, and an arrow 8 wide and 7 high.
        /// </summary>
        public const int spFooterPadding = 2;
        public const int spImageToText = 2;
        protected const int spPadding = 2;
        protected const int spSortingArrow = 19;
        protected const int szSortingArrowHeight = 7;
        protected const int szSortingArrowWidth = 8;
        private Color fBackColor;
        private nxUserColumn fColumn;
        /// <summary>
        /// Host grid that supplies the image list and the row indicator bitmaps; it has to be set
        /// before any method reads them.
        /// </summary>
        private InxGridStyleControl fControl;
        private Color fForeColor;
        private bool fGridLines;
        private Color fGridLinesColor;
        private bool fHeaderDown;
        private bool fHeaderHover;

        private int _HeaderIndent;
        /// <summary>
        /// Paint event of the current pass. Five of the six OnPaint methods draw on its Graphics
        /// and throw if it is null, while DrawFrameRectangle skips drawing instead.
        /// </summary>
        private PaintEventArgs fPaintArgs;
        /// <summary>
        /// Created along with the painter and never replaced, since Data has no setter.
        /// </summary>
        private nxDataStylePaint fData = new nxDataStylePaint();

        public Color BackColor
        {
            get { return fBackColor; }
            set { fBackColor = value; }
        }

        public nxUserColumn Column
        {
            get { return fColumn; }
            set { fColumn = value; }
        }

        public InxGridStyleControl Control
        {
            get { return fControl; }
            set { fControl = value; }
        }

        public Font Font { get; }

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

        public int HeaderIndent
        {
            get { return _HeaderIndent; }
            set { _HeaderIndent = value; }
        }

        public nxDataStylePaint Data
        {
            get { return fData; }
        }

        public PaintEventArgs PaintArgs
        {
            get { return fPaintArgs; }
            set { fPaintArgs = value; }
        }

        protected virtual int DividerIndent { get; }

        /// <summary>
        /// Reduces a ContentAlignment to its column: the three Center values give Center and the
        /// three Right values give Right. Anything else, including the Left values and any value
        /// outside the nine, gives Left.
        /// </summary>
        public static HorizontalAlignment GetHorizontalAlignment(ContentAlignment a)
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
        /// Bottom row gives Bottom, middle row gives Middle, and everything else gives Top.
        /// </summary>
        public static VerticalAlignment GetVerticalAlignment(ContentAlignment a)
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
        /// Left maps to Near and Right to Far. After both conversions, MiddleRight for example
        /// becomes Far across and Center down.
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
        /// One painter per back colour, shared by every caller. Changing a property on a painter
        /// returned by GetDefaultStylePaint changes it for everyone using that colour.
        /// </summary>
        private static System.Collections.Generic.Dictionary<KnownColor, nxDefaultStylePaint> fDefaultStylePaints =
            new System.Collections.Generic.Dictionary<KnownColor, nxDefaultStylePaint>();

        /// <summary>
        /// A shared painter with the given back colour, grid lines in the dark control colour and
        /// control text; made on first use for each colour.
        /// </summary>
        public static nxDefaultStylePaint GetDefaultStylePaint(KnownColor backColor)
        {
            nxDefaultStylePaint result;
            // Example: the first request for KnownColor.Window builds and stores a painter, and
            // every later request for Window returns that same instance.
            if (!fDefaultStylePaints.TryGetValue(backColor, out result))
            {
                result = new nxDefaultStylePaint();
                result.BackColor = Color.FromKnownColor(backColor);
                result.ForeColor = SystemColors.ControlText;
                result.GridLines = true;
                result.GridLinesColor = SystemColors.ControlDark;
                fDefaultStylePaints.Add(backColor, result);
            }
            return result;
        }

        /// <summary>
        /// The drag box looks like the column's header button: raised, with the image and the
        /// caption, the caption of a lower header level indented further.
        /// </summary>
        public virtual void DrawColumnDragBox(Graphics g, nxColumnDragBox dragBox, InxColumn column, int level, int levelCount, Image image, int textIndent, bool frame, Rectangle rc)
        {
            // An unset BackColor falls back to the system control colour, so the box is still
            // filled.
            using (SolidBrush br = new SolidBrush(fBackColor.IsEmpty ? SystemColors.Control : fBackColor))
            {
                g.FillRectangle(br, rc);
            }
            if (frame)
                ControlPaint.DrawBorder3D(g, rc, Border3DStyle.Raised);
            // The content box is rc shrunk by 2 on each side, then pushed right by textIndent per
            // level. Example: rc 100 by 20, textIndent 10 and level 2 give a box 22 pixels in, 76
            // wide and 16 high; a negative level counts as 0.
            Rectangle rcd = Rectangle.Inflate(rc, -spPadding, -spPadding);
            rcd.X += textIndent * Math.Max(0, level);
            rcd.Width -= textIndent * Math.Max(0, level);
            if (image != null)
            {
                // The image is centred vertically in the content box, and the text area then
                // starts after it plus the 2-pixel gap.
                g.DrawImage(image, rcd.Left, rcd.Top + (rcd.Height - image.Height) / 2);
                rcd.X += image.Width + spImageToText;
                rcd.Width -= image.Width + spImageToText;
            }
            // Only an nxUserColumn has a header caption to draw; any other column leaves the box
            // with just its background, frame and image.
            nxUserColumn userColumn = column as nxUserColumn;
            if (userColumn == null)
                return;
            StringFormat s = new StringFormat();
            s.LineAlignment = StringAlignment.Center;
            s.FormatFlags = StringFormatFlags.NoWrap;
            s.Trimming = StringTrimming.EllipsisCharacter;
            using (Brush br = new SolidBrush(userColumn.Header.ForeColor))
            {
                // Uses the header's own font when it has one, otherwise the drag box's font.
                g.DrawString(userColumn.Header.Text, userColumn.Header.Font != null ? userColumn.Header.Font : dragBox.Font, br, rcd, s);
            }
            s.Dispose();
        }

        /// <summary>
        /// Outlines rc in the grid line colour, but only when grid lines are on and a paint pass is
        /// set; otherwise it draws nothing.
        /// </summary>
        public virtual void DrawFrameRectangle(Rectangle rc)
        {
            if (GridLines)
            {
                if (fPaintArgs != null)
                {
                    Pen p = new Pen(GridLinesColor);
                    fPaintArgs.Graphics.DrawRectangle(p, rc);
                    p.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns each of the nine named values unchanged; only a value outside them is replaced
        /// by TopLeft.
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
        /// Draws a raised button with a small X made of two diagonals 4 pixels across, centred on
        /// rc. Example: rc at 0,0 sized 16 by 16 centres at 8,8, so the strokes run 6,6 to 10,10
        /// and 10,6 to 6,10. The centre is computed in integers before conversion to PointF, so odd
        /// sizes round down.
        /// </summary>
        public virtual void OnPaintFilterButton(Rectangle rc, nxButtonState state)
        {
            ControlPaint.DrawBorder3D(fPaintArgs.Graphics, rc, Border3DStyle.Raised);
            PointF pp = new PointF(rc.Left + rc.Width / 2, rc.Top + rc.Height / 2);
            int s = 2;
            fPaintArgs.Graphics.DrawLine(Pens.Black, pp.X - s, pp.Y - s, pp.X + s, pp.Y + s);
            fPaintArgs.Graphics.DrawLine(Pens.Black, pp.X + s, pp.Y - s, pp.X - s, pp.Y + s);
        }

        /// <summary>
        /// Draws on the Graphics of pe, not on PaintArgs, so it works even when PaintArgs is unset.
        /// </summary>
        public virtual void OnPaintFooter(PaintEventArgs pe, Rectangle rc)
        {
            ControlPaint.DrawButton(pe.Graphics, rc, ButtonState.Flat);
        }

        /// <summary>
        /// Draws only the header's frame and background, never its caption. Pressed takes priority
        /// over hover; hover draws a flat button and then a normal one over the same rectangle.
        /// </summary>
        public virtual void OnPaintHeader(int headerHeight, nxColumnLocation location, Rectangle rc)
        {
            Graphics g = fPaintArgs.Graphics;
            if (fHeaderDown)
            {
                ControlPaint.DrawButton(g, rc, ButtonState.Pushed);                
            }
            else
            {
                if (fHeaderHover)
                {
                    ControlPaint.DrawButton(g, rc, ButtonState.Flat);
                    ControlPaint.DrawButton(g, rc, ButtonState.Normal);
                }
                else
                {
                    using (SolidBrush br = new SolidBrush(fBackColor))
                    {
                        g.FillRectangle(br, rc);
                    }
                    // Shrinking the local copy raises the flat border's bottom edge by one pixel.
                    // The caller's rectangle is unaffected because Rectangle is a value type.
                    rc.Height--;
                    ControlPaint.DrawBorder3D(g, rc, Border3DStyle.Flat);                
                }
            }
        }

        public virtual void OnPaintHeaderIndicator(Rectangle rc)
        {
            ControlPaint.DrawButton(fPaintArgs.Graphics, rc, ButtonState.Flat);
        }

        public virtual void OnPaintInactiveHeader(Rectangle rc)
        {
            using (Brush br = new SolidBrush(BackColor))
            {
                fPaintArgs.Graphics.FillRectangle(br, rc);
            }
        }

        /// <summary>
        /// Fills with BackColor, then draws at most one glyph, chosen in the order highlighted,
        /// selected, then the insert row bitmap for the first row. Glyphs sit at x 4 of the
        /// Graphics, not offset by rc.Left, and 4 pixels below rc.Top.
        /// </summary>
        public void OnPaintRowIndicator(Rectangle rc, bool first, bool highlighted, bool selected)
        {
            using (Brush br = new SolidBrush(BackColor))
            {
                fPaintArgs.Graphics.FillRectangle(br, rc);
            }
            if (highlighted) 
            {
                fPaintArgs.Graphics.DrawImage(Control.GridGetHighlightedRowBitmap(), new Point(4, rc.Top + 4));
            } else if (selected)
            {
                fPaintArgs.Graphics.DrawImage(Control.GridGetSelectedRowBitmap(), new Point(4, rc.Top + 4));
            } else if (first)
            {
                fPaintArgs.Graphics.DrawImage(Control.GridGetInsertRowBitmap(), new Point(4, rc.Top + 4));
            }
        }

        public void PaintFooterContent(Graphics g, Rectangle r)
        {
            // An image is drawn only for an index inside the host image list. The text then starts
            // 2 plus the image width further right, which is the image's right edge, since the
            // image sits 2 pixels in. r is a local copy, so the caller's rectangle stays as it
            // was.
            if (Column.Footer.ImageIndex >= 0 && Control.GridHostImageList() != null && Column.Footer.ImageIndex < Control.GridHostImageList().Images.Count)
            {
                Image img = Control.GridHostImageList().Images[Column.Footer.ImageIndex];
                g.DrawImage(img, r.Left + spFooterPadding, r.Top + (r.Height - img.Height) / 2);
                r.X += 2 + img.Width;
                r.Width -= 2 + img.Width;
            }
            // An empty footer text skips creating the format and brush altogether. The text is
            // the footer's formula result, or its Text when it has no formula.
            if (Column.Footer.FormulaText != string.Empty)
            {
                ContentAlignment LAlign = Column.Footer.Alignment;
                StringFormat st = new StringFormat();
                st.Trimming = StringTrimming.EllipsisCharacter;
                st.Alignment = ToStringAlignment(GetHorizontalAlignment(LAlign));
                // Both parts of the footer alignment are applied; BottomRight, for example, gives
                // Far and Far and puts the text in the bottom-right corner.
                st.LineAlignment = ToStringAlignment(GetVerticalAlignment(LAlign));                
                Brush br = new SolidBrush(fForeColor);
                // Uses the footer's font first and falls back to the column's font.
                g.DrawString(Column.Footer.FormulaText, Column.Footer.Font != null ? Column.Footer.Font : Column.Font, br, r, st);
                br.Dispose();
            }
        }

        /// <summary>
        /// Draws an 8 by 7 triangle outline in two shades of ForeColor. Two edges get the very
        /// light shade and the third gets the dark one: the base when ascending, the right side
        /// when descending. Example: x 80 and y 10 ascending give the apex at 84,10 and a dark base
        /// from 80,17 to 88,17.
        /// </summary>
        protected virtual void DrawSortArrow(Graphics g, int x, int y, bool Ascending)
        {
            Pen p = new Pen(fForeColor);
            if (Ascending)
            {
                PointF[] pts = new PointF[]{new PointF(x, y + szSortingArrowHeight), new PointF(x + szSortingArrowWidth, y + szSortingArrowHeight), new PointF(x + szSortingArrowWidth / 2, y)};
                p.Color = ControlPaint.LightLight(fForeColor);
                g.DrawLine(p, pts[2], pts[0]);
                g.DrawLine(p, pts[1], pts[2]);
                p.Color = ControlPaint.Dark(fForeColor);
                g.DrawLine(p, pts[0], pts[1]);
            } else
            {
                PointF[] pts = new PointF[]{new PointF(x, y), new PointF(x + szSortingArrowWidth, y), new PointF(x + szSortingArrowWidth / 2, y + szSortingArrowHeight)};
                p.Color = ControlPaint.LightLight(fForeColor);
                g.DrawLine(p, pts[0], pts[1]);
                g.DrawLine(p, pts[0], pts[2]);
                p.Color = ControlPaint.Dark(fForeColor);
                g.DrawLine(p, pts[1], pts[2]);
            }
            p.Dispose();
        }

        /// <summary>
        /// TopLeft alignment narrows rc by 2 on each side. The drawing box rcd moves 2 pixels right
        /// and down but keeps rc's size. It then gives up space on the left for an image and on the
        /// right for the sort arrow, so the caption stops before both.
        /// </summary>
        protected virtual void PaintHeaderContent(Rectangle rc)
        {
            if (Column.Alignment == ContentAlignment.TopLeft)
            {
                rc.Inflate(-2, 0);
            }
            Rectangle rcd = new Rectangle(rc.Left + spPadding, rc.Top + spPadding, rc.Width, rc.Height);
            Graphics g = fPaintArgs.Graphics;
            // The image is shown only when the column bar is not Off and the index is inside the
            // host image list.
            if (Column.ImageIndex >= 0 && Column.ColumnBar > nxColumnBar.Off && Control.GridHostImageList() != null && Column.ImageIndex < Control.GridHostImageList().Images.Count)
            {
                Size ImageSize = Control.GridHostImageList().Images[Column.ImageIndex].Size;
                g.DrawImage(Control.GridHostImageList().Images[Column.ImageIndex], rcd.Left, rcd.Top + (rcd.Height - ImageSize.Height) / 2, ImageSize.Width, ImageSize.Height);

                rcd.X += ImageSize.Width + spImageToText;
                rcd.Width -= ImageSize.Width + spImageToText;
            }
            if (Column.Sorting != nxSortStyle.None)
            {
                if (Column.Sorting == nxSortStyle.Ascending)
                {
                    // The arrow's left edge is 19 pixels in from rcd's right edge, and the arrow
                    // is centred vertically in rc. With Height 24 it starts 8 pixels below rc.Top,
                    // since (24 - 7) / 2 is 8 in integer arithmetic.
                    DrawSortArrow(g, rcd.Right - spSortingArrow, rc.Top + (rc.Height - szSortingArrowHeight) / 2, true);
                } else
                {
                    DrawSortArrow(g, rcd.Right - spSortingArrow, rc.Top + (rc.Height - szSortingArrowHeight) / 2, false);
                }
                // The width is cut only after the arrow's x has been taken from rcd.Right; cutting
                // it first would draw the arrow 19 pixels further left.
                rcd.Width  -= spSortingArrow;
            }
            Brush br = new SolidBrush(Column.Header.ForeColor);
            StringFormat s = new StringFormat();
            s.Alignment = ToStringAlignment(GetHorizontalAlignment(Column.Alignment));
            s.LineAlignment = ToStringAlignment(GetVerticalAlignment(Column.Alignment));
            s.FormatFlags = StringFormatFlags.NoWrap;
            s.Trimming = StringTrimming.EllipsisCharacter;
            g.DrawString(Column.Header.Text, Column.Header.Font, br, rcd, s);
            br.Dispose();
        }

        /// <summary>
        /// Short divider at rc.Right, drawn only with grid lines on. Its ends are Height / 3 and
        /// Bottom minus Height / 3, so a header at Top 0 with Height 24 gets a line from 8 to 16,
        /// the middle third.
        /// </summary>
        protected virtual void PaintHeaderVisualStyle(Rectangle rc)
        {
            if (GridLines)
            {
                Graphics g = fPaintArgs.Graphics;
                Pen p = new Pen(fGridLinesColor);
                int i = rc.Right;
                g.DrawLine(p, i, rc.Height / 3, i, rc.Bottom - rc.Height / 3);
                p.Dispose();
            }
        }
    }
}
