/*
 * Draws a double[] cell value as gradient-filled bars in the cell's content rectangle, with
 * optional dotted axis lines and labels, an average line and a line through the bar tops, all
 * styled by the column's InxHistogramColumm settings. OnPaintContent translates to the content
 * rectangle and calls DrawHistogram, which takes the top of its value range from FindMaxValue.
 * GetValueAtPos repeats DrawHistogram's bar layout to map a pointer position to a bar. OnMouseMove
 * shows that bar's value in a tooltip while the grid has mouse capture, and OnMouseLeave clears
 * it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
namespace WelroNix
{
    /// <summary>
    /// Class that displays values as Histograms.
    /// </summary>
    public class nxHistogramColumnView : nxColumnView, InxColumnInteractive, InxInteractive
    {
        #region Fields (1)
        /// <summary>
        /// Created on the first pointer move over a bar and reused afterwards.
        /// </summary>
        private ToolTip FHistogramToolTip;
        #endregion Fields

        #region Properties (1)

        private InxHistogramColumm HistogramColumn
        {
            // The column must implement InxHistogramColumm, or the cast throws.
            get { return (InxHistogramColumm)this.Column; }
        }
        #endregion Properties
        #region Methods (13)

        /// <summary>
        /// Paints the cell's content.
        /// </summary>
        /// <param name="e">The <see cref="PaintEventArgs"/> that specifies the cell's graphical indicators</param>
        /// <param name="foreColor">The text color of the cell.</param>
        protected override void OnPaintContent(PaintEventArgs e, Color foreColor)
        {
            // The bars are laid out from the content's top left corner.
            System.Drawing.Drawing2D.GraphicsState state = e.Graphics.Save();
            e.Graphics.TranslateTransform(this.ContentRectangle.X, this.ContentRectangle.Y);
            this.DrawHistogram(e.Graphics, this.Value, foreColor);
            // Restoring the saved state keeps the translation out of later painting with the same
            // Graphics.
            e.Graphics.Restore(state);
        }
        /// <summary>
        /// Gets values at pos.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <returns></returns>
        protected double GetValueAtPos(Point location)
        {
            // PointToClient treats the argument as screen coordinates and gives grid client
            // coordinates.
            location = this.Grid.PointToClient(location);
            // A value that is not a double[], or an empty one, gives NaN, which OnMouseMove takes
            // as no tooltip.
            if (this.Value == null || !(this.Value is double[]))
                return double.NaN;

            double[] doubleArr = (double[])this.Value;
            if (doubleArr == null || doubleArr.Length == 0)
                return double.NaN;

            // The axis strip reserves 20 scaled units of height, and a sort icon on the left,
            // right or both sides takes 32 scaled units of width per side. Example: width 200 with
            // icons on both sides gives histWt 136 if ScaleElement yields 32.
            int scaleWidth = this.HistogramColumn.ShowXAxis ? nxCommonUtilities.ScaleElement(this.Column.Grid, 20) : 0;
            int LeftIndent = ((this.Column.Header.SortIconPosition == nxSortIconPosition.Left || this.Column.Header.SortIconPosition == nxSortIconPosition.Both) ? nxCommonUtilities.ScaleElement(this.Column.Grid, 32) : 0);
            int histHeight = this.ContentRectangle.Height - scaleWidth, histWt = this.ContentRectangle.Width - LeftIndent;
            if (this.Column.Header.SortIconPosition == nxSortIconPosition.Right || this.Column.Header.SortIconPosition == nxSortIconPosition.Both)
                histWt -= nxCommonUtilities.ScaleElement(this.Column.Grid, 32);
            // Shifts the point so that x is measured from the bar area's left edge.
            location = new Point(location.X - this.ClientRectangle.Left - LeftIndent, location.Y - this.ClientRectangle.Top);
            float start = 0, finish;
            // Same layout as DrawHistogram: histWt minus one spacing per bar minus both margins.
            // Example: histWt 136, 4 bars, spacing 1, margin 2 give 136 - 4 - 4 = 128 and a step
            // of 32, so bar i spans 2 + 33i to 34 + 33i.
            float histLeft = this.HistogramColumn.Margin, histWidth = histWt - this.HistogramColumn.Spacing * doubleArr.Length - 2 * histLeft;

            float step = histWidth / ((float)(doubleArr.Length));
            finish = start + step;
            int itemSelected = -1;

            for (int i = 0; i < doubleArr.Length; i++)
            {
                // Both edges count as inside, and a later bar wins where two ranges touch.
                if ((location.X >= histLeft + start) && (location.X <= histLeft + finish))
                    itemSelected = i;
                start = finish + HistogramColumn.Spacing;
                finish = start + step;
            }
            if (itemSelected == -1)
                return double.NaN;
            return doubleArr[itemSelected];
        }

        private void DrawHistogram(Graphics Graphics, object value, Color TextColor)
        {
            // Any value other than a double[] draws nothing.
            if ((value == null) || !(value is double[]))
                return;
            double[] ValueArray = ((double[])value);
            int MaxOnAxis = ValueArray.Length;
            // max depends on YAxisScaling: the sum for Percentage, otherwise the largest value.
            // min is the smallest non-NaN value.
            double max = this.FindMaxValue(ValueArray), min = double.NaN, spread;
            min = double.NaN;
            foreach (double d in ValueArray)
                if ((!double.IsNaN(d)) && ((double.IsNaN(min) || d < min)))
                    min = d;
            // Equal bounds, such as all values 5, move min to 0, so spread is 5 and the bars are
            // full height.
            if (min == max)
                min = 0;
            spread = max - min;
            int scaleWidth = this.HistogramColumn.ShowXAxis ? nxCommonUtilities.ScaleElement(this.Column.Grid, 20) : 0;
            int LeftIndent = ((this.Column.Header.SortIconPosition == nxSortIconPosition.Left || this.Column.Header.SortIconPosition == nxSortIconPosition.Both) ? nxCommonUtilities.ScaleElement(this.Column.Grid, 32) : 0);
            int histHeight = this.ContentRectangle.Height - scaleWidth, histWt = this.ContentRectangle.Width-LeftIndent;
            if (this.Column.Header.SortIconPosition == nxSortIconPosition.Right || this.Column.Header.SortIconPosition == nxSortIconPosition.Both)
                histWt -= nxCommonUtilities.ScaleElement(this.Column.Grid, 32);
            float start = 0, finish;
            float histLeft = this.HistogramColumn.Margin, histWidth = histWt - HistogramColumn.Spacing * ValueArray.Length - 2 * histLeft;
            float step = histWidth / ((float)ValueArray.Length);
            finish = start + step;
            for (int i = 0; i < ValueArray.Length; i++)
            {
                double val = ValueArray[i];
                if (double.IsNaN(val))
                {
                    // A NaN value still uses its slot, leaving a gap where its bar would be.
                    start = finish + HistogramColumn.Spacing;
                    finish = start + step;
                    continue;
                }
                // The gradient runs from StartColor at the client rectangle's bottom left to
                // EndColor at the bar's left edge on the top line.
                using (Brush brush = new LinearGradientBrush(new PointF(0, this.ClientRectangle.Bottom), new PointF(start + histLeft, 0), this.HistogramColumn.StartColor, this.HistogramColumn.EndColor))
                {
                    // Bar height is histHeight * (val - min) / spread, and its top sits that far
                    // above histHeight. Example: histHeight 40, min 0, max 10, val 5 give height
                    // 20 and top 20.
                    Graphics.FillRectangle(brush, new RectangleF(LeftIndent + histLeft + start, histHeight - (float)(histHeight * (val - min) / spread), (float)(step), (float)((histHeight) * (val - min) / spread)));
                }
                start = finish + HistogramColumn.Spacing;
                finish = start + step;
                // NaN values are left out of both the sum and the divisor. An array without any
                // non-NaN value gives 0. Values beyond decimal range make the decimal cast
                // throw OverflowException.
                double avgValue = ValueArray.Any(x => !double.IsNaN(x)) ? (double)(Decimal.Divide((Decimal)ValueArray.Where(x => !double.IsNaN(x)).Sum(x => (Decimal)x), ValueArray.Count(x => !double.IsNaN(x)))) : 0;
                // Drawn once, when the last index is reached; a NaN last value is skipped by the
                // continue above, so no average line is drawn then.
                if (this.HistogramColumn.ShowAverage && i == MaxOnAxis - 1)
                {
                    using (Pen PeakLinePen = new Pen(new SolidBrush(this.HistogramColumn.AverageColor)) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot, })
                    {
                        Graphics.DrawLine(PeakLinePen,LeftIndent + 0, (int)(histHeight - histHeight * (avgValue - min) / spread), LeftIndent + histWidth, (int)(histHeight - histHeight * (avgValue - min) / spread));
                    }
                }
            }

            if ((this.HistogramColumn.ShowXAxis) && MaxOnAxis > 0)
                using (Pen XAxisPen = new Pen(new SolidBrush(this.HistogramColumn.XAxisColor)) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot, })
                {
                    double y_ = 0;
                    double min1 = min, max1 = max, val_y;
                    double j = 1;
                    // The ascending pass steps by (max - min) / (n + 1) and stops after n / 2
                    // lines (integer division). Example: min 0, max 10, 4 values give a step of 2
                    // and lines at 2 and 4.
                    while ((min1 += (max - min) / (MaxOnAxis + 1)) <= max && j <= MaxOnAxis / 2)
                    {
                        j++;
                        y_ = (histHeight - histHeight * (min1 - min) / spread);
                        Graphics.DrawLine(XAxisPen, LeftIndent + 0, (int)y_, LeftIndent + histWidth, (int)y_);
                        if (this.HistogramColumn.XAxisScaling != nxXAxisScalingValue.None)
                        {
                            // This equals min1 because spread is max - min; Percentage scaling
                            // adds a "%" to the label, which is drawn 8 scaled units above the
                            // line.
                            val_y = ((min1 - min) / spread) * (max - min) + min;
                            using (Font labelFont = new Font(this.Column.Grid.Font.FontFamily, nxCommonUtilities.ScaleElement(this.Column.Grid, 8), FontStyle.Regular))
                            using (Brush labelBrush = new SolidBrush(XAxisPen.Color))
                                Graphics.DrawString(this.HistogramColumn.XAxisScaling == nxXAxisScalingValue.Percentage ? val_y.ToString(System.Globalization.CultureInfo.CurrentCulture) + "%" : val_y.ToString(System.Globalization.CultureInfo.CurrentCulture), labelFont, labelBrush, LeftIndent + 0, (int)y_ - nxCommonUtilities.ScaleElement(this.Column.Grid, 8));
                        }
                    }
                    j = 1;
                    // The descending pass has no count limit. In the same example it draws at 8,
                    // 6, 4, 2 and 0. The max > min test stops a zero step from looping forever.
                    while (max > min && (max1 -= (max - min) / (MaxOnAxis + 1)) >= min)
                    {
                        j++;
                        y_ = (histHeight - histHeight * (max1 - min) / spread);
                        Graphics.DrawLine(XAxisPen, LeftIndent + 0, (int)y_, LeftIndent + histWidth, (int)y_);
                        if (this.HistogramColumn.XAxisScaling != nxXAxisScalingValue.None)
                        {
                            val_y = ((max1 - min) / spread) * (max - min) + min;
                            using (Font labelFont = new Font(this.Column.Grid.Font.FontFamily, nxCommonUtilities.ScaleElement(this.Column.Grid, 8), FontStyle.Regular))
                            using (Brush labelBrush = new SolidBrush(XAxisPen.Color))
                                Graphics.DrawString(this.HistogramColumn.XAxisScaling == nxXAxisScalingValue.Percentage ? val_y.ToString(System.Globalization.CultureInfo.CurrentCulture) + "%" : val_y.ToString(System.Globalization.CultureInfo.CurrentCulture), labelFont, labelBrush, LeftIndent + 0, (int)y_ - nxCommonUtilities.ScaleElement(this.Column.Grid, 8));
                        }
                    }
                }
            // Joins each non-NaN bar's top to the next bar's top, from bar i's left edge to bar i
            // + 1's left edge.
            if (this.HistogramColumn.ShowMaxLine && MaxOnAxis > 0)
            {
                using (Pen PeakLinePen = new Pen(new SolidBrush(this.HistogramColumn.LineColor)) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot })
                {
                    start = 0;
                    finish = 0;
                    for (int i = 0; i < ValueArray.Length; i++)
                    {
                        double val = ValueArray[i];
                        if (double.IsNaN(val)) continue;
                        // Positions are recomputed from the index, because start and finish were
                        // advanced by the loops above.
                        start = i * (step + HistogramColumn.Spacing);
                        finish = start + step;
                        // The last bar has no successor, so no segment starts there.
                        if (i < MaxOnAxis - 1)
                        {
                            int start1 = LeftIndent + (int)(histLeft + start), start2 = LeftIndent + (int)(histLeft + finish + HistogramColumn.Spacing);
                            Graphics.DrawLine(PeakLinePen,
                                                                        start1,
                                                                        (int)(histHeight - histHeight * (val - min) / spread),
                                                                        start2,
                                                                        (int)(histHeight - histHeight * (ValueArray[i + 1] - min) / spread));
                        }
                    }
                }
            }
        }
        private double FindMaxValue(double[] histogram)
        {
            // Percentage uses the sum of the non-NaN values.
            if (this.HistogramColumn.YAxisScaling == nxYAxisScalingValue.Max)
                return this.MaxValue(histogram);
            else if (this.HistogramColumn.YAxisScaling == nxYAxisScalingValue.Percentage)
                return histogram.Where(x => !double.IsNaN(x)).Sum();
            // None (the column's default) and Always scale the bars to the largest value too.
            return this.MaxValue(histogram);
        }
        private double MaxValue(double[] histogram)
        {
            // Starting at 0 means the result is never below 0: all-negative or all-NaN input gives
            // 0.
            double max = 0;
            for (int i = 0; i < histogram.Length; i++)
            {
                double val = histogram[i];
                if (double.IsNaN(val)) continue;
                if (val > max)
                    max = val;
            }
            return max;
        }
        /// <summary>
        /// Raises the <see cref="Control.KeyDown"/> event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> that contains the event data.</param>
        public void OnKeyDown(KeyEventArgs e)
        {
            // Keys are ignored; this view takes no keyboard input.
            return;
        }
        /// <summary>
        /// Raises the <see cref="Control.KeyPress"/> event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> that contains the event data.</param>
        public void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            return;
        }
        /// <summary>
        /// Raises the <see cref="Control.MouseDown"/> event.
        /// </summary>
        /// <param name="e">The <see cref="MouseEventArgs"/> that contains the event data.</param>
        public override void OnMouseDown(MouseEventArgs e)
        {
            // Presses and releases do nothing here; only moving and leaving affect the tooltip.
            return;
        }
        /// <summary>
        /// Raises the <see cref="Control.MouseMove"/> event.
        /// </summary>
        /// <param name="e">The <see cref="MouseEventArgs"/> that contains the event data.</param>
        public virtual void OnMouseMove(MouseEventArgs e)
        {
            // No tooltip is shown in design mode.
            if (this.Column.Grid.Site != null && this.Column.Grid.Site.DesignMode)
                return;
            // NaN means the pointer is not over a bar, or the value is not a non-empty double[].
            double maxValue = GetValueAtPos(e.Location);
            if (double.IsNaN(maxValue))
                return;
            if (this.FHistogramToolTip == null)
                this.FHistogramToolTip = new ToolTip();
            // The value is shown only while the grid has mouse capture; otherwise the tooltip text
            // is cleared.
            if (!this.Column.Grid.Capture)
                this.FHistogramToolTip.SetToolTip(this.Column.Grid, null);
            else
                this.FHistogramToolTip.SetToolTip(this.Column.Grid, "Value : " + maxValue.ToString(System.Globalization.CultureInfo.CurrentCulture));
        }
        /// <summary>
        /// Raises the <see cref="Control.MouseUp"/> event.
        /// </summary>
        /// <param name="e">The <see cref="MouseEventArgs"/> that contains the event data.</param>
        public override void OnMouseUp(MouseEventArgs e)
        {
            return;
        }
        /// <summary>
        /// Raises the <see cref="Control.MouseLeave"/> event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> that contains the event data.</param>
        public override void OnMouseLeave(EventArgs e)
        {
            // Clears the tooltip before base handling, so no stale value stays after the pointer
            // leaves.
            if (this.FHistogramToolTip != null)
                this.FHistogramToolTip.SetToolTip(this.Column.Grid, null);
            base.OnMouseLeave(e);
        }
        #endregion Methods
    }
}
