using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// Extend to support drawing Track bar + text besides
    /// </summary>
    public partial class nxSideEditColumnView : nxColumnView
    {
        /// <summary>
        /// Pixels kept between the track bar and the text area; also used to size the text
        /// rectangle.
        /// </summary>
        protected const int TextToBarDistance = 30;

        /// <summary>
        /// The edit area is the same as the interactive area.
        /// </summary>
        public override Rectangle EditRectangle { get { return InteractiveRectangle; } }

        /// <summary>
        /// The InteractiveRectangle of the column view.
        /// This is the area of the column that can respond to Mouse or Key events.
        /// </summary>
        public override Rectangle InteractiveRectangle
        {
            get
            {
                // One pixel is taken off two sides of the cell first.
                Rectangle r = ColumnHelper.CutRectangle(Rectangle, 0, 1, 0, 1);
                // h is the vertical margin that centres the track; for example, a height of 20 and
                // a track of 4 give (20-4-2)/2 = 7.
                int h = (r.Height - TrackHeight - 2)/2;
                // When there is no room left, a fixed 3-pixel inset is used instead.
                if (h <= 0)
                    return ColumnHelper.CutRectangle(r, 3,3,3,3);
                if (h < 3)
                    return ColumnHelper.CutRectangle(r, 3, 3 - (h +1), 3, 3);
                
                return ColumnHelper.CutRectangle(r, 3, h, 3, h);
            }
        }

        /// <summary>
        /// Format text show on the right side of the column
        /// </summary>
        public Rectangle TextRectangle
        {
            get
            {
                Rectangle r = Rectangle;
                // The text is at most 30 pixels wide and at most a third of the cell.
                int Dx = Math.Min(TextToBarDistance, r.Width/3);
                return new Rectangle(1 + r.X + r.Width - Dx, r.Y,Dx, r.Height);
            }
        }

        /// <summary>
        /// The column of this view as side edit column
        /// </summary>
        protected nxSideEditColumn SideEditColumn
        {
            get { return (nxSideEditColumn)Column; }
        }

        /// <summary>
        /// Get best size of current tickbar
        /// </summary>
        /// <param name="graphics">
        /// Graphics to calculate
        /// </param>
        /// <returns>
        /// Best size
        /// </returns>
        public override Size GetBestSize(Graphics graphics)
        {
            // The width adds the gap plus the text width twice; the height has at least 3 pixels
            // above and below the track.
            Size bestSize = base.GetBestSize ( graphics );

            // best width adds the text distance and the text areas
            bestSize.Width += TextToBarDistance + 2 * SideEditColumn.TextWidth;

            // best track bar's height is track height + margins
            int h = TrackHeight + 2 * 3;
            if ( bestSize.Height < h )
                bestSize.Height = h;

            return bestSize;
        }

        /// <summary>
        /// Default drawing method for contents (collapsed/header)
        /// The column class provides a Numeric column
        /// </summary>
        /// <param name="e">
        /// Arguments passed by OnPaint.For more details.see
        /// http://msdn2.microsoft.com/en-us/library/system.windows.forms.control.onpaint(vs.80).aspx
        /// </param>
        /// <param name="foreColor">
        /// Fore color passed from Figure
        /// </param>
        protected override void OnPaintContent(PaintEventArgs e, Color foreColor)
        {
            // The text comes from the column, so a track-bar column shows it as a percentage.
            string strValue = Column.GetDisplayText ( CurrentValue.Value );

            if ( SideEditColumn.ShowText )
            {
                // text rect
                Rectangle r = TextRectangle;
                // the text stays within its own area
                Region clip = e.Graphics.Clip;
                e.Graphics.SetClip ( Rectangle.FromLTRB ( r.Left, Rectangle.Top, Rectangle.Right, Rectangle.Bottom ), CombineMode.Intersect );

                // view style not transparent

                if ( SideEditColumn.Alignment.ConvertAlign () != HorizontalAlignment.Left || ColumnViewOwner.Figure.RightAlignedColumnHeaders )
                {
                    // The text is drawn twice, by the renderer and by the theme, and the two layer
                    // over each other.
                    ColumnViewOwner.Renderer.PaintText ( e.Graphics, r, strValue, ColumnViewOwner.HeaderFont, foreColor, StringAlignment.Near, ColumnViewOwner.LeftMargins + ColumnViewOwner.RightMargins + 1, 0 );
                    ColumnViewOwner.Figure.Theme.PaintText ( ColumnViewOwner, e.Graphics, r, strValue, ColumnViewOwner.HeaderFont, foreColor, StringAlignment.Near, ColumnViewOwner.LeftMargins + ColumnViewOwner.RightMargins + 1, 0 );
                }
                else
                {
                    // The left-aligned case widens the rectangle one pixel to the left and uses a
                    // fixed margin of 2.
                    r.X --;
                    r.Width ++;
                    ColumnViewOwner.Renderer.PaintText ( e.Graphics, r, strValue, ColumnViewOwner.HeaderFont, foreColor, StringAlignment.Near, 2, 0 );
                    ColumnViewOwner.Figure.Theme.PaintText ( ColumnViewOwner, e.Graphics, r, strValue, ColumnViewOwner.HeaderFont, foreColor, StringAlignment.Near, 2, 0 );
                }

                e.Graphics.Clip = clip;
            }
        }
    }
}
