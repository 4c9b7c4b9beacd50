/*
 * Paints NextGrid column headers and row indicators in a flat two-band look, with colours from one
 * of three schemes chosen by the ColorScheme property. GetSchemeColor is the only colour table.
 * Each painting method passes it the current scheme and a SchemeElement and gets back a fixed
 * colour, or Transparent for any pair the table lacks. PaintHeader and PaintRowIndicator draw
 * their backgrounds with gradient helpers and then reuse the base class's content drawing and row
 * bitmaps. The sort arrow goes through a Plot object, and the inactive header and indicator
 * overrides draw nothing.
 */
using System.Windows.Forms;
using System.Drawing;

namespace WelroNix
{
    public partial class Office2010Style : nxStylePaint
    {
        /// <summary>
        /// Scheme read by every painting call in this class, Blue until changed. Colours are looked
        /// up on each paint rather than cached, so a change shows on the next repaint.
        /// </summary>
        private ColorScheme fColorScheme = ColorScheme.Blue;

        public ColorScheme ColorScheme
        {
            get { return fColorScheme; }
            set { fColorScheme = value; }
        }

        /// <summary>
        /// Passes straight to the base implementation, so this style adds nothing of its own to 3D
        /// rectangles.
        /// </summary>
        public override void Draw3DRectangle(System.Drawing.Graphics g, System.Drawing.Rectangle Rectangle, System.Drawing.Color BackColor)
        {
            base.Draw3DRectangle(g, Rectangle, BackColor);
        }

        /// <summary>
        /// Looks up the scheme first, then the element. The method reads no instance state, so it
        /// can answer for any scheme, not only the active one. Example: (Silver, HeaderBorder2)
        /// gives RGB 87,87,87. A scheme with no case here falls out of the outer switch, and an
        /// element missing from a scheme leaves the inner switch by break; both reach the
        /// Transparent return.
        /// </summary>
        public Color GetSchemeColor(ColorScheme Scheme, SchemeElement Element)
        {
            switch (Scheme)
            {
                // Black maps the solid elements to black and every gradient pair to Gainsboro and
                // Honeydew, so header, indicator and row indicator gradients all look the same in
                // this scheme.
                case ColorScheme.Black:
                    switch (Element)
                    {
                        case SchemeElement.MainColor: return Color.Black;
                        case SchemeElement.AlternativeColor1: return Color.Black;
                        case SchemeElement.AlternativeColor2: return Color.Black;
                        case SchemeElement.HeaderGradientStart: return Color.Gainsboro;
                        case SchemeElement.HeaderGradientEnd: return Color.Honeydew;
                        case SchemeElement.HeaderBorder1: return Color.Black;
                        case SchemeElement.HeaderBorder2: return Color.Black;
                        case SchemeElement.IndicatorGradientColor1: return Color.Gainsboro;
                        case SchemeElement.IndicatorGradientColor2: return Color.Honeydew;
                        case SchemeElement.RowIndicatorGradientColor1: return Color.Gainsboro;
                        case SchemeElement.RowIndicatorGradientColor2: return Color.Honeydew;

                        case SchemeElement.RowIndicatorMoveStart: return Color.Gainsboro;
                        case SchemeElement.RowIndicatorMoveEnd: return Color.Honeydew;

                    }
                    break;
                case ColorScheme.Blue:
                    switch (Element)
                    {
                        case SchemeElement.MainColor: return Color.FromArgb(46, 94, 170);
                        case SchemeElement.AlternativeColor1: return Color.FromArgb(106, 151, 212);
                        case SchemeElement.AlternativeColor2: return Color.FromArgb(188, 207, 235);
                        case SchemeElement.HeaderGradientStart: return Color.FromArgb(180, 214, 254);
                        case SchemeElement.HeaderGradientEnd: return Color.FromArgb(106, 151, 212);
                        case SchemeElement.HeaderBorder1: return Color.FromArgb(176, 206, 237);
                        case SchemeElement.HeaderBorder2: return Color.FromArgb(64, 86, 119);
                        case SchemeElement.IndicatorGradientColor1: return Color.FromArgb(180, 214, 254);
                        case SchemeElement.IndicatorGradientColor2: return Color.FromArgb(106, 151, 212);
                        case SchemeElement.RowIndicatorGradientColor1: return Color.FromArgb(203, 218, 239);
                        case SchemeElement.RowIndicatorGradientColor2: return Color.FromArgb(124, 171, 231);

                        // In Blue, as in Black, the move colours repeat the row indicator gradient
                        // pair; only Silver gives them colours of their own.
                        case SchemeElement.RowIndicatorMoveStart: return Color.FromArgb(203, 218, 239);
                        case SchemeElement.RowIndicatorMoveEnd: return Color.FromArgb(124, 171, 231);
                    }
                    break;
                case ColorScheme.Silver:
                    switch (Element)
                    {
                        case SchemeElement.MainColor: return Color.FromArgb(150, 150, 150);
                        case SchemeElement.AlternativeColor1: return Color.FromArgb(183, 184, 184);
                        case SchemeElement.AlternativeColor2: return Color.FromArgb(219, 220, 220);
                        case SchemeElement.HeaderGradientStart: return Color.FromArgb(234, 234, 234);
                        case SchemeElement.HeaderGradientEnd: return Color.FromArgb(185, 185, 185);
                        case SchemeElement.HeaderBorder1: return Color.FromArgb(204, 204, 204);
                        case SchemeElement.HeaderBorder2: return Color.FromArgb(87, 87, 87);
                        case SchemeElement.IndicatorGradientColor1: return Color.FromArgb(234, 234, 234);
                        case SchemeElement.IndicatorGradientColor2: return Color.FromArgb(185, 185, 185);
                        case SchemeElement.RowIndicatorGradientColor1: return Color.FromArgb(235, 235, 235);
                        case SchemeElement.RowIndicatorGradientColor2: return Color.FromArgb(195, 195, 195);

                        case SchemeElement.RowIndicatorMoveStart: return Color.FromArgb(222, 233, 244);
                        case SchemeElement.RowIndicatorMoveEnd: return Color.FromArgb(162, 194, 237);
                    }
                    break;
            }
            // Fallback for any unmatched scheme or element; painting with Transparent leaves the
            // area visually unchanged instead of raising an error.
            return Color.Transparent;
        }

        /// <summary>
        /// Builds the header in layers, each drawn over the last: background, a 3-pixel band across
        /// the middle, the top-half gradient, then the image, sort arrow and caption from
        /// PaintHeaderContent, which end up on top. Heights come from HeaderHeight, not r.Height.
        /// Example with r.Top 0 and HeaderHeight 24: the band covers rows 12 to 14 with its
        /// MainColor line on row 13, and the top gradient covers rows 0 to 11, ending where the
        /// band starts.
        /// </summary>
        public override void PaintHeader(System.Drawing.Graphics g, int HeaderHeight, nxColumnLocation Location, System.Drawing.Rectangle r)
        {
            // Only an unsorted column shows the press and hover gradient; a sorted column always
            // gets the plain back colour fill here, whatever HeaderDown and HeaderHover say.
            if (Column.Sorting == nxSortStyle.None)
            {
                if ((HeaderDown) || (HeaderHover))
                {
                    DrawGradient(g, r);
                }
                else
                {
                    using (SolidBrush br = new SolidBrush(Column.Header.BackColor))
                    {
                        g.FillRectangle(br, r);
                    }
                }
            }
            else
            {
                using (SolidBrush br = new SolidBrush(Column.Header.BackColor))
                {
                    g.FillRectangle(br, r);
                }
            }
            // The band starts one pixel left of r and is two pixels wider, so it reaches one pixel
            // past each side.
            Rectangle hr = new Rectangle(r.Left - 1, r.Top + HeaderHeight / 2, r.Width + 2, 3);
            DrawGradient(g, GetSchemeColor(ColorScheme, SchemeElement.AlternativeColor2), GetSchemeColor(ColorScheme, SchemeElement.AlternativeColor1), hr, false);
            using (Brush br = new SolidBrush(GetSchemeColor(ColorScheme, SchemeElement.MainColor)))
            {
                g.FillRectangle(br, hr.Left, hr.Top + 1, hr.Width, 1);
            }
            // Top-half gradient with HeaderGradientEnd and HeaderGradientStart passed in the
            // reverse order of the hover gradient, over a rectangle one pixel wider than r.
            hr = new Rectangle(r.Left, r.Top, r.Width + 1, HeaderHeight / 2);
            DrawGradient(g, GetSchemeColor(ColorScheme, SchemeElement.HeaderGradientEnd), GetSchemeColor(ColorScheme, SchemeElement.HeaderGradientStart), hr, false);
            PaintHeaderContent(g, r);
        }

        /// <summary>
        /// Empty override: the base class's back colour fill and dotted divider are not drawn for
        /// this style.
        /// </summary>
        public override void PaintInactiveHeader(System.Drawing.Graphics g, System.Drawing.Rectangle r)
        {
        }

        /// <summary>
        /// Empty override: the base fill with the grid back colour does not happen for this style.
        /// </summary>
        public override void PaintIndicator(System.Drawing.Graphics g, IndicatorLocations Location, System.Drawing.Rectangle r)
        {
        }

        /// <summary>
        /// Draws the row indicator gradient over a rectangle one pixel wider on each side, then a
        /// divider in AlternativeColor1 at r.Right, then at most one status bitmap at 2,4 inside r.
        /// Highlighted wins over Selected when both are set.
        /// </summary>
        public override void PaintRowIndicator(System.Drawing.Graphics g, System.Drawing.Rectangle r, bool isFirst, bool Highlighted, bool Selected)
        {
            Rectangle hr = new Rectangle(r.Left - 1, r.Top, r.Width + 2, r.Height);
            DrawGradient(g, GetSchemeColor(ColorScheme, SchemeElement.RowIndicatorGradientColor1), GetSchemeColor(ColorScheme, SchemeElement.RowIndicatorGradientColor2), hr, false);
            DrawGradient(g, GetSchemeColor(ColorScheme, SchemeElement.RowIndicatorGradientColor2), GetSchemeColor(ColorScheme, SchemeElement.RowIndicatorGradientColor1), hr, false);
            using (Pen p = new Pen(GetSchemeColor(ColorScheme, SchemeElement.AlternativeColor1)))
            {
                int i = r.Right;
                g.DrawLine(p, i, r.Top, i, r.Bottom);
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
        /// Full-rectangle gradient from HeaderGradientStart to HeaderGradientEnd, used for pressed
        /// or hovered unsorted headers.
        /// </summary>
        protected void DrawGradient(Graphics g, Rectangle r)
        {
            DrawGradient(g, GetSchemeColor(ColorScheme, SchemeElement.HeaderGradientStart), GetSchemeColor(ColorScheme, SchemeElement.HeaderGradientEnd), r);
        }

        /// <summary>
        /// The Plot is built on this Graphics with top Y, bottom Y plus SortingArrowHeight (7),
        /// middle Y plus 3 (7 / 2 in integer arithmetic), start X, and AlternativeColor1. An
        /// ascending arrow uses the Plot as constructed, and a descending one also gets the eight
        /// Move calls that follow, in that order.
        /// </summary>
        protected override void DrawSortArrow(System.Drawing.Graphics g, int X, int Y, bool Ascending)
        {
            Plot p = new Plot(g, Y, Y + SortingArrowHeight, Y + SortingArrowHeight / 2, X, 1, 0.6f, GetSchemeColor(ColorScheme, SchemeElement.AlternativeColor1));
            if (!Ascending)
            {
                p.Move(0, 1, 0);
                p.Move(0, 2, 0.5f);
                p.Move(0, 3, 0.5f);
                p.Move(0, 4, 0.5f);
                p.Move(0, 5, 0.0f);
                p.Move(1, 2, 0f);
                p.Move(1, 4, 0f);
                p.Move(2, 3, 0f);
            }
        }

        /// <summary>
        /// No divider indent for this style; the base class gives 7.
        /// </summary>
        protected override int GetDividerIndent()
        {
            return 0;
        }
    }
}
