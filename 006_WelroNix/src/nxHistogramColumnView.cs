/*
 * Paints a histogram column's double[] cell value as a row of outlined bars inside the content
 * bounds, optionally with a smooth curve through the bar tops. It also shows the value under the
 * mouse as a tooltip on the grid. All sizes come from the column model reached through
 * HistogramColumn: Margin insets the drawing on every side, and Spacing narrows each bar.
 * OnPaintContent drives the drawing and OnMouseMove drives the tooltip.
 */
namespace WelroNix
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.Linq;
    using System.ComponentModel.Design;
    using System.Drawing.Design;

    public class nxHistogramColumnView : nxColumnView, InxColumnInteractive, InxInteractive
    {
        private ToolTip FHistogramToolTip;

        /// <summary>
        /// Casts Model on each access, so the model must implement InxHistogramColumm.
        /// </summary>
        private InxHistogramColumm HistogramColumn
        {
            get
            {
                return (InxHistogramColumm)this.Model;
            }
        }

        protected override void OnPaintContent(PaintEventArgs e, Color foreColor)
        {
            Graphics graphics = e.Graphics;
            // Antialiasing is set before drawing so the maxima curve comes out smooth.
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            DrawHistogram(graphics, this.Value, foreColor);
        }

        /// <summary>
        /// Maps an x position to a bin. Only points strictly inside the margins count, and the
        /// offset is scaled by the inner width. Example: width 104, margin 2 and 5 bins, with a
        /// point 50 pixels past the left margin, give index 50 * 5 / 100 = 2. Points in the
        /// margins, or an empty array, give NaN.
        /// </summary>
        protected double GetValueAtPos(Point location)
        {
            var bounds = GetContentBounds(false);

            if (bounds.X + HistogramColumn.Margin < location.X && location.X < (bounds.X + bounds.Width - HistogramColumn.Margin))
            {
                var histo = (double[])GridColumn.Worksheet[GridColumn.ColIndex, this.RowIndex];
                if (histo.Length == 0) return double.NaN;
                int p = (int)((location.X - bounds.X - HistogramColumn.Margin) * (histo.Length) / (bounds.Width - 2 * HistogramColumn.Margin));
                return histo[p];
            }

            return double.NaN;
        }

        /// <summary>
        /// Each bar's slot is the inner width divided by the bin count, rounded down, and each
        /// bar's height is the inner height scaled by the bin's share of the largest bin. Example:
        /// an inner area of 100 by 20 with 5 bins gives 20-pixel slots, and a bin holding half the
        /// maximum stands 10 pixels tall. A maximum of zero draws every bar flat.
        /// </summary>
        private void DrawHistogram(Graphics Graphics, object value, Color TextColor)
        {
            double[] histogram = value.AsHistogram();
            if (histogram.Length == 0) return;
            // Distinct is applied before ToDictionary so that repeated bin values do not collide
            // as keys. Every key maps to the maximum of the whole array, so the lookups in both
            // loops return that one maximum.
            var dictHisto = histogram.Distinct().ToDictionary(k => k, v => FindMaxValue(histogram));
            if (dictHisto == null) return;
            var bounds = GetContentBounds(false);
            var xscaling = (bounds.Width - (HistogramColumn.Margin * 2)) / histogram.Length;

            for (int i = 0; i < histogram.Length; i++)
            {
                var xPos = bounds.X + HistogramColumn.Margin + (xscaling * i);
                var maxHistoVal = dictHisto[histogram[i]];
                var yPos = (LayoutContent.Bottom - HistogramColumn.Margin - 1) - (int)(maxHistoVal == 0 ? 0 : (bounds.Height - 2 * HistogramColumn.Margin) * histogram[i] / maxHistoVal);
                var pen = new PenEx(HistogramColumn.StartColor, HistogramColumn.EndColor);
                // The height passed here runs from the bar top down to the inner bottom line.
                var rect = new Rectangle(xPos, yPos, xscaling - HistogramColumn.Spacing, (LayoutContent.Bottom - HistogramColumn.Margin - 1) - yPos);
                Graphics.DrawRectangle(pen, rect);
            }

            if (HistogramColumn.ShowMaxLine)
            {
                var penLine = new Pen(HistogramColumn.LineColor, 1);
                var points = new PointF[histogram.Length];
                for (int i = 0; i < histogram.Length; i++)
                {
                    var xPos = bounds.X + HistogramColumn.Margin + (xscaling * i) + (xscaling / 2);
                    var maxHistoVal = dictHisto[histogram[i]];
                    var yPos = (LayoutContent.Bottom - HistogramColumn.Margin - 1) - (int)(maxHistoVal == 0 ? 0 : (bounds.Height - 2 * HistogramColumn.Margin) * histogram[i] / maxHistoVal);
                    points[i] = new PointF(xPos, yPos);
                }
                // DrawCurve needs at least two points, so a one-bin histogram draws no curve.
                if (points.Length > 1)
                    Graphics.DrawCurve(penLine, points);
            }

        }

        private double FindMaxValue(double[] histogram)
        {
            return histogram.MaxValue();
        }

        private double MaxValue(double[] histogram)
        {
            double res = histogram[0];
            for (int i = 1; i < histogram.Length; i++)
            {
                if (res < histogram[i]) res = histogram[i];
            }
            return res;
        }

        public void OnKeyDown(KeyEventArgs e)
        {
        }

        public void OnKeyPress(KeyPressEventArgs e)
        {
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
        }

        /// <summary>
        /// The tooltip object is created on the first move and then reused. A NaN value clears all
        /// tooltips, so none lingers over the margins or over empty cells.
        /// </summary>
        public virtual void OnMouseMove(MouseEventArgs e)
        {
            var value = GetValueAtPos(e.Location);
            if (FHistogramToolTip == null) FHistogramToolTip = new ToolTip();
            if (!double.IsNaN(value))
                FHistogramToolTip.SetToolTip(GridColumn.Grid, value.AsString());
            else
                FHistogramToolTip.RemoveAll();
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
        }

        public override void OnMouseLeave(EventArgs e)
        {
        }

    }
}
