/*
 * Paints a double[] cell value as a bar histogram inside the content rectangle. DrawHistogram
 * scales bar heights to the largest bin and draws one gradient bar per bin, coloured along a
 * start-to-end colour range, with an optional step line through the bar tops, an x axis and an
 * average line. On a mouse down outside the first column, GetValueAtPos turns the pointer's x
 * position into a bin index that OnMouseDown uses to count date values for a percentage tooltip.
 * All options are read from the column through the HistogramColumn cast.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// Only OnMouseDown does any work; the other input handlers are empty.
    /// </summary>
    public class nxHistogramColumnView : nxColumnView, InxColumnInteractive, InxInteractive
    {
        /// <summary>
        /// A new ToolTip is created and stored here on each mouse down that passes all of
        /// OnMouseDown's checks.
        /// </summary>
        ToolTip FHistogramToolTip;

        /// <summary>
        /// A direct cast, so the view's column must implement InxHistogramColumm or every access
        /// throws InvalidCastException.
        /// </summary>
        private InxHistogramColumm HistogramColumn
        {
            get { return (InxHistogramColumm)Column; }
        }

        // Methods

        protected override void OnPaintContent(PaintEventArgs e, Color foreColor)
        {
            object cellValue = Value;

            // When the view is bound to a cell, the value is read by column name from that cell's
            // row instead of from Value.
            if (Cell != null)
                cellValue = nxGridRow.GetCell(Cell.Row, Column.Name);

            DrawHistogram(e.Graphics, cellValue, foreColor);
            // The base content is painted after the bars, so it appears on top of them.
            base.OnPaintContent(e, foreColor);
        }

        /// <summary>
        /// Gives -1 when Value is not a non-empty double[]; otherwise the result is the bucket
        /// index under the given position, limited to the last bucket.
        /// </summary>
        protected double GetValueAtPos(Point location)
        {
            int noofbins;
            double max, min, binsize;
            double val;

            val = -1;

            if (!(Value is double[]))
                return val;

            double[] histogram = (double[])Value;

            if (histogram.Length == 0)
                return val;

            noofbins = histogram.Length;

            int Xpos;

            DateTime dt1 = new DateTime();
            DateTime dt2 = nxDateTimeHelper.AddNumeric(dt1, 1);
            long pMax = nxDateTimeHelper.DateTimeDifference(dt1, dt2);

            if (HistogramColumn.XAxisScaling == nxXAxisScalingValue.LargestBar)
            {
                max = MaxValue(histogram);
            }
            else if (HistogramColumn.XAxisScaling == nxXAxisScalingValue.LargeBar)
            {
                max = (2 * MaxValue(histogram)) / 3;
            }
            else
            {
                max = pMax;
            }

            min = 0;

            double AvailableWidth = ContentRectangle.Width - 1;
            double UnitWidth = AvailableWidth / (max - min);

            binsize = AvailableWidth / (noofbins);
            // The bin width here is the content width minus one, divided by the number of bins.
            // For example, a width of 101 and 4 bins give 25 px bins: x = 60 gives bin 2, and x =
            // 110 gives 4, which is limited to 3. The cast truncates toward zero, so x = -10 gives
            // 0 but x = -30 gives -1, which is returned unchanged.
            Xpos = (Int32)(location.X / binsize);
            // The pixel position is turned into a bin index and limited to the last bin.
            Xpos = Math.Min(Xpos, noofbins - 1);

            if (Xpos >= 0)
            {
                val = Xpos;
            }

            return val;
        }

        private void DrawHistogram(Graphics Graphics, object value, Color TextColor)
        {
            if (value == null
                || !(value is double[])
                || !View.Grid.Visible)
                return;
            double[] histogram = (double[])value;

            int noofbins;
            double max, min, height, binsize;
            RectangleF rect;

            int width;
            double height1;

            string strValue;
            SizeF strSize;
            SizeF strMaxValueSize;

            SolidBrush TextBrush;

            Pen HeightPen;
            Pen XAxisPen1;

            LinearGradientBrush brush1;
            Color StartColor;
            Color EndColor;

            GraphicsState saveGraphicsState;

            // Nothing is drawn for an empty array or a hidden view. Further on, drawing also stops
            // if every bin is 0 or the content width is 0.
            if (histogram.Length == 0 || !Visible)
                return;

            noofbins = histogram.Length;

            int Xpos;
            int YPos1;

            if (HistogramColumn.XAxisScaling == nxXAxisScalingValue.LargestBar)
            {
                max = MaxValue(histogram);
            }
            else if (HistogramColumn.XAxisScaling == nxXAxisScalingValue.LargeBar)
            {
                max = (2 * MaxValue(histogram)) / 3;
            }
            else
            {
                DateTime dt1 = new DateTime();
                DateTime dt2 = nxDateTimeHelper.AddNumeric(dt1, 1);
                long pMax = nxDateTimeHelper.DateTimeDifference(dt1, dt2);
                max = pMax;
            }

            min = 0;

            // When the EachSameAndLargestBar bit is set, bars use the full content height with the
            // baseline at the bottom. Otherwise one text line (the height of "A") is kept free
            // below the baseline. For example, a height of 60, a text height of 13 and a largest
            // bin of 5 give 47 / 5 = 9.4 px per count, with the baseline at Y + 46.
            if ((((uint)HistogramColumn.YAxisScaling) & ((uint)nxYAxisScalingValue.EachSameAndLargestBar)) != 0)
            {
                width = (Int32)(ContentRectangle.Width);
                YPos1 = (Int32)(ContentRectangle.Y + ContentRectangle.Height);
                // The largest bin sets the vertical scale; a histogram with no positive bin
                // returns here before the division.
                height = FindMaxValue(histogram);
                if (height == 0)
                    return;
                height1 = ContentRectangle.Height / height;
            }
            else
            {
                height = FindMaxValue(histogram);
                if (height == 0)
                {
                    return;
                }
                int textHeight = TextRenderer.MeasureText("A", GetCellFont()).Height;

                // Bars are scaled to the content height less one text line.
                height1 = (double)(ContentRectangle.Height - textHeight) / height;
                width = (Int32)(ContentRectangle.Width);
                YPos1 = (Int32)(ContentRectangle.Y + ContentRectangle.Height - 1 - TextRenderer.MeasureText("A", GetCellFont()).Height);
            }

            if (width == 0)
                return;

            // The pixel width per bin, measured from the full content width; for example, a width
            // of 80 and 8 bins give 10 px per bar slot.
            binsize = (double)width / (noofbins);

            int startXAxis;
            int endXAxis;

            if (HistogramColumn.ShowXAxis || HistogramColumn.ShowAverage)
            {
                startXAxis = ContentRectangle.X + 0;
                endXAxis = ContentRectangle.X + (Int32)(width);
            }
            else
            {
                startXAxis = (int)(ContentRectangle.X);
                endXAxis = (int)(ContentRectangle.X + width);
            }

            // Places the average on the x axis using the grid's MinimumValue and MaximumValue. For
            // example, a minimum of 0, a maximum of 100, an average of 25 and a width of 80 give X
            // + 20.
            double averageXAxis = (double)(ContentRectangle.X + (int)(width * ((double)(AverageValue - View.Grid.MinimumValue)
                / (View.Grid.MaximumValue - View.Grid.MinimumValue))));
            StartColor = HistogramColumn.StartColor;
            EndColor = HistogramColumn.EndColor;

            rect = Graphics.ClipBounds;

            TextBrush = new SolidBrush(TextColor);
            XAxisPen1 = new Pen(HistogramColumn.XAxisColor);
            HeightPen = new Pen(HistogramColumn.LineColor);

            strValue = "A";
            strSize = Graphics.MeasureString(strValue, GetCellFont(), ContentRectangle.Width, StringFormat.GenericTypographic);
            strValue = Convert.ToString(String.Empty ?? TextValue);
            strMaxValueSize = Graphics.MeasureString(strValue, GetCellFont(), ContentRectangle.Width, StringFormat.GenericTypographic);

            // Starts at the baseline, so the first segment of the maximum line rises from the axis
            // to the first bar's top.
            double lastY = YPos1;

            for (Xpos = 0; Xpos <= (noofbins - 1); Xpos++)
            {
                Color CurrStartColor;
                saveGraphicsState = Graphics.Save();
                // The colour moves from StartColor to EndColor by bin position: with 5 bins, bin 2
                // uses t = 0.5. A lightened copy of the colour is used at the baseline, so each
                // bar fades from light at the bottom to the full colour at its top.
                Color HueColor = MathHelpers.Interpolation(StartColor, EndColor, (float)Xpos / (noofbins - 1));
                CurrStartColor = ControlPaint.Light(HueColor, 0.8f);
                brush1 = new LinearGradientBrush(
                    new PointF(ContentRectangle.X + (float)(Xpos * binsize),
                               (float)(YPos1)),
                    new PointF(ContentRectangle.X + (float)(Xpos * binsize),
                               (float)((YPos1 - height1 * histogram[Xpos]) - 1)),
                    CurrStartColor,
                    HueColor);

                // Bar rectangle: x = X + Xpos*binsize + Spacing, top = baseline - height1*count,
                // width binsize - 2*Spacing, height height1*count. For example, with Xpos 2, a bin
                // width of 10, Spacing 1, a count of 3 and 9.4 px per count, the bar is drawn at X
                // + 21, 8 px wide and 28.2 px tall.
                Graphics.FillRectangle(brush1, ContentRectangle.X + (float)(Xpos * binsize) + HistogramColumn.Spacing,
                                (float)(YPos1 - height1 * histogram[Xpos]),
                                (float)(binsize - (2 * HistogramColumn.Spacing)), (float)(height1 * histogram[Xpos]));
                brush1.Dispose();
                Graphics.Restore(saveGraphicsState);
                if (HistogramColumn.ShowMaxLine)
                {
                    saveGraphicsState = Graphics.Save();
                    // Draws only a vertical segment at each bin's left edge, from the previous top
                    // to this bar's top, so the line traces the bar tops as steps. lastY moves
                    // only while this option is on.
                    Graphics.DrawLine(HeightPen, ContentRectangle.X + (float)(Xpos * binsize), (float)lastY,
                                      ContentRectangle.X + (float)(Xpos * binsize), (float)(YPos1 - (height1 * histogram[Xpos])));
                    Graphics.Restore(saveGraphicsState);

                    lastY = YPos1 - (height1 * histogram[Xpos]);
                }
            }

            if (HistogramColumn.ShowXAxis)
            {
                Graphics.DrawLine(XAxisPen1,
                               new Point(startXAxis, YPos1),
                               new Point(endXAxis, YPos1));
            }

            saveGraphicsState = Graphics.Save();

            // The average line is clipped to the content rectangle; the saved state is restored
            // afterwards.
            Graphics.Clip = new Region(ContentRectangle);

            double averageYVal = 0;
            averageYVal = YPos1;
            int noOfPoints = 0;
            // Averages bar heights over the bins with a count of at least 1 only. For example,
            // counts {3,0,1} at 10 px per count use two bins totalling 40 px, so the average top
            // is 20 px above the baseline.
            for (Xpos = 0; Xpos <= (noofbins - 1); Xpos++)
            {
                if (histogram[Xpos] < 1)
                    continue;
                noOfPoints++;
                averageYVal = averageYVal - (height1 * histogram[Xpos]);
            }

            averageYVal = (averageYVal - YPos1) / noOfPoints + YPos1;

            // Drawn only when ShowAverage is on and the view has an AverageValue: a vertical line
            // at the average's x position, from the baseline up to the averaged bar height.
            if (HistogramColumn.ShowAverage && AverageValue != null)
            {
                Graphics.DrawLine(Pens.YellowGreen,
                    new PointF((Int32)averageXAxis, YPos1),
                    new PointF((Int32)averageXAxis, (Int32)averageYVal));
            }

            Graphics.Restore(saveGraphicsState);
            TextBrush.Dispose();
            XAxisPen1.Dispose();
            HeightPen.Dispose();
        }

        /// <summary>
        /// An empty array gives 1.0. Otherwise the search starts from 0, so a histogram with no
        /// positive value gives 0; for example, {2,5,3} gives 5.
        /// </summary>
        private double FindMaxValue(double[] histogram)
        {
            int xIndex;
            double maximumValue;

            if (histogram.Length == 0)
            {
                return 1.0;
            }
            else
            {
                maximumValue = 0;
                for (xIndex = 0; xIndex <= (histogram.Length - 1); xIndex++)
                {
                    if (histogram[xIndex] > maximumValue)
                    {
                        maximumValue = histogram[xIndex];
                    }
                }

                return maximumValue;
            }
        }

        /// <summary>
        /// Wraps FindMaxValue and is used by the LargestBar and LargeBar scaling choices.
        /// </summary>
        private double MaxValue(double[] histogram)
        {
            double maximumValue;

            maximumValue = FindMaxValue(histogram);
            return maximumValue;
        }

        #region InxInteractive Members

        public void OnKeyDown(KeyEventArgs e)
        {
        }

        public void OnKeyPress(KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Clicks in the grid's first column are ignored. The tooltip appears only when the grid's
        /// first column is an nxDateTimeColumn, the cursor row's first cell holds a DateTime, and
        /// the view contains at least one nxLineColumn.
        /// </summary>
        public override void OnMouseDown(MouseEventArgs e)
        {
            int noOfValues;
            if (Column.Index == 0)
                return;
            // Can be -1 when the value is not a non-empty double[] or the click is left of the
            // content; it is then truncated to -1 in the date offset below.
            double ValueAtPos = GetValueAtPos(e.Location);

            if (View.Grid != null
                && View.Grid.Cursor != null
                && View.Grid.Cursor.Row != null
                && View.Grid.Cursor.Row.Cells != null
                && View.Grid.Cursor.Row.Cells.Count > 0
                && View.Grid.Cursor.Row.Cells[0].Value != null)
            {
                // The reference date is the cursor row's first cell, shifted by the grid's
                // MinimumValue. dt2 is that date moved on by the clicked bin index.
                nxDateTimeColumn nxDTC
                    = View.Grid.Columns[0] as nxDateTimeColumn;

                if (nxDTC != null)
                {
                    DateTime dt1 = nxDateTimeHelper.AddNumeric(
                        (DateTime)View.Grid.Cursor.Row.Cells[0].Value,
                        View.Grid.MinimumValue);

                    DateTime dt2 = nxDateTimeHelper.AddNumeric(dt1, (int)ValueAtPos);

                    int noOfTypesPerRow = 0;
                    // Counts nxLineColumn columns in display order; that count is how many dates
                    // are checked below.
                    foreach (nxColumn nc in View.Grid.View.GetColumnsInOrder())
                    {
                        if (nc as nxLineColumn != null)
                        {
                            noOfTypesPerRow++;
                        }
                    }

                    if (noOfTypesPerRow > 0)
                    {
                        noOfValues = 0;

                        // For each i, the first-cell date shifted by AddColons(i) is counted when
                        // its difference to dt2 is between 0 and the clicked bin index, inclusive.
                        for (int i = 0; i < noOfTypesPerRow; i++)
                        {
                            dt1 = nxDateTimeHelper.AddColons(
                                (DateTime)View.Grid.Cursor.Row.Cells[0].Value,
                                i);

                            long val = nxDateTimeHelper.DateTimeDifference(dt1, dt2);

                            if (val >= 0 && ((double)val) <= ValueAtPos)
                            {
                                noOfValues++;
                            }
                        }

                        // The text reads "percent%(count/total)", where the total is the sum of
                        // the column's DefaultValue array. For example, 1 of 2 gives "50%(1/2)".
                        string strTooltip = String.Format("{0}%({1}/{2})",
                                (int)Math.Round(((double)noOfValues * 100) / nxMath.Sum(Column.DefaultValue as double[])),
                                noOfValues,
                                (int)nxMath.Sum(Column.DefaultValue as double[]));

                        // Shown at the mouse pointer's screen position converted to grid
                        // coordinates, for 3000 ms plus 50 ms per character; "50%(1/2)" stays for
                        // 3400 ms.
                        FHistogramToolTip = new ToolTip();
                        FHistogramToolTip.Show(strTooltip, View.Grid, View.Grid.PointToClient(Cursor.Position),
                                               3000 + (1 * strTooltip.Length) * 50);
                    }
                }
            }
        }

        public virtual void OnMouseMove(MouseEventArgs e)
        {
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
        }

        public override void OnMouseLeave(EventArgs e)
        {
        }

        #endregion

    } // nxHistogramColumnView

}  // WelroNix
