/*
 * Paints a histogram column's double[] cell value as vertical gradient bars inside the content
 * rectangle, shrunk by the column's Margin. An optional x axis, a line through the bar tops and an
 * average line are drawn too, all styled from the nxHistogramColumn in Column. OnPaintContent
 * fetches the value and hands it to DrawHistogram, which scales the bars so the largest value
 * fills the height. A mouse down inside the content shows a tooltip with the bin value under the
 * pointer, found by GetValueAtPos with the same geometry. Leaving the view disposes that tooltip.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace WelroNix
{
    public class nxHistogramColumnView : nxColumnView, InxColumnInteractive, InxInteractive
    {

        public nxHistogramColumnView()
        {
        }
        /// <summary>
        /// Hard cast of Column, so a column of another type throws here, while the drawing code
        /// uses an as-cast and skips drawing instead.
        /// </summary>
        InxHistogramColumm HistogramColumn
        {
            get
            {
                return (InxHistogramColumm)this.Column;
            }
        }

        /// <summary>
        /// Made on the first mouse down that finds a positive value, then disposed and cleared when
        /// the mouse leaves.
        /// </summary>
        ToolTip FHistogramToolTip;


        #region Methods

        private void DrawHistogram(Graphics Graphics, object value, Color TextColor)
        {
            nxHistogramColumn column = this.Column as nxHistogramColumn;
            double[] DrawingValues = value as double[];
            // Only draw if data is there
            if (column == null || DrawingValues == null || DrawingValues.Length == 0)
                return;

            Rectangle Bounds = this.ContentRectangle;
            // Example: a 100 by 20 rectangle at (0,0) with Margin 2 becomes 96 by 16 at (2,2).
            Bounds.Inflate(-column.Margin, -column.Margin);
            if (Bounds.Width <= 0 || Bounds.Height <= 0)
                return;

            double Maximum = this.MaxValue(DrawingValues);
            // The negated test also stops on NaN, so all-zero, all-negative or NaN data draws
            // nothing and YStep never divides by zero.
            if (!(Maximum > 0))
                return;

            // Calculate Points
            double XStep = (double)Bounds.Width / DrawingValues.Length;
            // Example: width 96 and 8 bins give an XStep of 12; height 16 and a maximum of 4 give
            // 4 pixels per unit.
            double YStep = Bounds.Height / Maximum;
            // With Spacing 1 that is 11 pixels; Convert.ToInt32 rounds halves to even, so a step
            // of 12.5 counts as 12.
            int barWidth = Math.Max(1, Convert.ToInt32(XStep) - column.Spacing);
            Point[] maxima = new Point[DrawingValues.Length];
            double XTemp = Bounds.Left;

            // Draw Bars
            for (int xindex = 0; xindex < DrawingValues.Length; xindex++)
            {
                // Negative values draw with height 0; a value of 3 at 4 pixels per unit gives a
                // 12-pixel bar standing on Bounds.Bottom.
                int barHeight = (int)(Math.Max(0, DrawingValues[xindex]) * YStep);
                Rectangle barRect = new Rectangle(Convert.ToInt32(XTemp), Bounds.Bottom - barHeight, barWidth, barHeight);
                // LinearGradientBrush rejects a rectangle of zero height, so empty bars are not
                // filled, though their maxima still sit on the bottom edge.
                if (barHeight > 0)
                {
                    using (LinearGradientBrush brush = new LinearGradientBrush(barRect, column.StartColor, column.EndColor, LinearGradientMode.Vertical))
                    {
                        Graphics.FillRectangle(brush, barRect);
                    }
                }
                maxima[xindex] = new Point(barRect.Left + barWidth / 2, barRect.Top);
                // X is carried as a double and rounded per bar, so rounding does not build up
                // across the bars.
                XTemp += XStep;
            }

            if (column.ShowXAxis)
            {
                using (Pen pen = new Pen(column.XAxisColor))
                {
                    Graphics.DrawLine(pen, Bounds.Left, Bounds.Bottom, Bounds.Right, Bounds.Bottom);
                }
            }

            // The caller's smoothing mode is restored at the end; the axis above is drawn in that
            // mode.
            SmoothingMode oldMode = Graphics.SmoothingMode;
            Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // DrawLines needs at least two points, hence the length check.
            if (column.ShowMaxLine && maxima.Length > 1)
            {
                // Draw through maxima
                using (Pen LongPen = new Pen(column.LineColor, 2))
                {
                    LongPen.StartCap = LineCap.Triangle;
                    LongPen.EndCap = LineCap.Triangle;
                    Graphics.DrawLines(LongPen, maxima);
                }
            }
            if (column.ShowAverage)
            {
                // Draw Average Line
                double MeanValue = 0;
                foreach (double histdata in DrawingValues)
                    MeanValue += histdata;
                // Example: {1, 0, 3, 0} gives a mean of 1, drawn 4 pixels above the bottom at 4
                // pixels per unit.
                MeanValue /= DrawingValues.Length;

                int barHeight = (int)(Math.Max(0, MeanValue) * YStep);
                using (Pen LongPen = new Pen(column.AverageColor, 1))
                {
                    Graphics.DrawLine(LongPen, Bounds.Left, Bounds.Bottom - barHeight, Bounds.Right, Bounds.Bottom - barHeight);
                }
            }
            Graphics.SmoothingMode = oldMode;
        }


        /// <summary>
        /// Starts at double.MinValue, which an empty array returns unchanged.
        /// </summary>
        private double FindMaxValue(double[] histogram)
        {
            double maxValue = double.MinValue;
            foreach (double currentValue in histogram)
                if (currentValue > maxValue)
                    maxValue = currentValue;
            return maxValue;
        }

        /// <summary>
        /// Starts from the first element, so the array must not be empty; DrawHistogram checks the
        /// length before calling.
        /// </summary>
        private double MaxValue(double[] histogram)
        {
            double maxVal = histogram[0];
            foreach (object currentValue in histogram)
                if (((double)currentValue) > ((double)maxVal))
                    maxVal = (double)currentValue;
            return maxVal;
        }

        protected override void OnPaintContent(PaintEventArgs e, Color foreColor)
        {
            // The base content is painted first and the histogram is drawn over it.
            base.OnPaintContent(e, foreColor);

            //draw the value
            object value;
            value = this.GetDrawingValue();
            this.DrawHistogram(e.Graphics, value, foreColor);
        }

        public void OnKeyDown(KeyEventArgs e)
        {
        }

        public void OnKeyPress(KeyPressEventArgs e)
        {
        }


        public override void OnMouseDown(MouseEventArgs e)
        {
            if (this.ContentRectangle.Contains(e.Location))
            {
                // Only a bin value above zero opens the tooltip, which is created on first use.
                double MeanValue = this.GetValueAtPos(e.Location);
                if (MeanValue > 0)
                {
                    int currentpos = (int)MeanValue;
                    if (FHistogramToolTip == null)
                        FHistogramToolTip = new ToolTip();
                    FHistogramToolTip.Show(MeanValue.ToString(), this.RealView, e.Location, currentpos);
                }
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Maps the pointer's x to a bin through the same margin-shrunk rectangle the drawing uses.
        /// Example: width 96, 8 bins and x 50 inside the margin give 50*8/96 = 4. Points outside
        /// the rectangle, or a rectangle of width 0, return 0 before the division.
        /// </summary>
        protected double GetValueAtPos(Point location)
        {
            nxHistogramColumn column = this.Column as nxHistogramColumn;
            double[] histogram = this.GetDrawingValue() as double[];
            if (histogram == null || histogram.Length == 0)
                return 0;
            Rectangle Bounds = this.ContentRectangle;
            if (column != null)
                Bounds.Inflate(-column.Margin, -column.Margin);
            location.X -= Bounds.X;
            location.Y -= Bounds.Y;
            if (location.X < 0 || location.X >= Bounds.Width || location.Y < 0 || location.Y > Bounds.Height)
                return 0;
            return histogram[location.X * histogram.Length / Bounds.Width];
        }

        public virtual void OnMouseMove(MouseEventArgs e)
        {
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }

        public override void OnMouseLeave(EventArgs e)
        {
            // Disposing hides the tooltip; the next mouse down creates a new one.
            if (FHistogramToolTip != null)
                FHistogramToolTip.Dispose();
            FHistogramToolTip = null;
        }

        #endregion
    }
}
