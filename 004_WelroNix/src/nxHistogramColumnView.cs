/*
 * Draws a histogram inside a grid cell and handles keyboard and mouse input there, as the view for
 * a histogram column. Like the column, every member forwards to a delegate fetched from
 * Module.Invoke by integer index and passes this first. Painting, turning a point into a bin
 * value, finding maxima and input handling all run behind those delegates. The view also holds a
 * ToolTip field.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace WelroNix {
    /// <summary>
    /// Column View to display a Histogram in a Cell
    /// </summary>
    public class nxHistogramColumnView : nxColumnView, InxColumnInteractive, InxInteractive
    {
        /// <summary>
        /// Holds a ToolTip; none of the code here assigns or reads it directly.
        /// </summary>
        private ToolTip FHistogramToolTip;
        /// <summary>
        /// Private and read-only; it gives the column as the InxHistogramColumm interface, obtained
        /// from delegate 829.
        /// </summary>
        private InxHistogramColumm HistogramColumn {
            get {
                return ((HistogramColumnGetter)(object)Module.Invoke.Invoke(829)).Invoke(this);
            }
        }
        /// <summary>
        /// Draw the Content of the View when enough room is available
        /// </summary>
        /// <param name="e">Paint Arguments to draw the Content with</param>
        /// <param name="foreColor">Color to draw the Text if not in Design mode</param>
        protected override void OnPaintContent(PaintEventArgs e, Color foreColor) {
            ((OnPaintContentHandler)(object)Module.Invoke.Invoke(830)).Invoke(this, e, foreColor);
        }

        /// <summary>
        /// Get the Value of the HistogramColumn at a Point
        /// </summary>
        /// <param name="location">Point at which to get the Value</param>
        /// <returns>Value of the Histogram Bin</returns>
        protected double GetValueAtPos(Point location) {
            // Maps a point in the cell to the value of the histogram bin under it, returned as a
            // double from delegate 831.
            return ((GetValueAtPosHandler)(object)Module.Invoke.Invoke(831)).Invoke(this, location);
        }

        /// <summary>
        /// Receives the cell value untyped as object, together with the graphics surface and text
        /// color.
        /// </summary>
        private void DrawHistogram(System.Drawing.Graphics Graphics, object value, System.Drawing.Color TextColor) {
            ((DrawHistogramHandler)(object)Module.Invoke.Invoke(832)).Invoke(this, Graphics, value, TextColor);
        }

        /// <summary>
        /// FindMaxValue and MaxValue share the signature double[] to double but use separate
        /// indices, 833 and 834.
        /// </summary>
        private double FindMaxValue(double[] histogram) {
            return ((FindMaxValueHandler)(object)Module.Invoke.Invoke(833)).Invoke(this, histogram);
        }

        private double MaxValue(double[] histogram) {
            return ((MaxValueHandler)(object)Module.Invoke.Invoke(834)).Invoke(this, histogram);
        }

        #region InxColumnInteractive Members

        /// <summary>
        /// OnKeyDown and OnKeyPress are public and not virtual, so a subclass cannot override them.
        /// </summary>
        public void OnKeyDown(KeyEventArgs e) {
            ((OnKeyDownHandler)(object)Module.Invoke.Invoke(835)).Invoke(this, e);
        }

        public void OnKeyPress(KeyPressEventArgs e) {
            ((OnKeyPressHandler)(object)Module.Invoke.Invoke(836)).Invoke(this, e);
        }

        public override void OnMouseDown(MouseEventArgs e) {
            ((OnMouseDownHandler)(object)Module.Invoke.Invoke(837)).Invoke(this, e);
        }

        /// <summary>
        /// OnMouseMove is declared virtual here, while the mouse down, up and leave handlers
        /// override the base view.
        /// </summary>
        public virtual void OnMouseMove(MouseEventArgs e) {
            ((OnMouseMoveHandler)(object)Module.Invoke.Invoke(838)).Invoke(this, e);
        }

        public override void OnMouseUp(MouseEventArgs e) {
            ((OnMouseUpHandler)(object)Module.Invoke.Invoke(839)).Invoke(this, e);
        }

        #endregion

        #region InxInteractive Members

        /// <summary>
        /// Mouse-leave handler for InxInteractive, forwarded through index 840.
        /// </summary>
        public override void OnMouseLeave(EventArgs e) {
            ((OnMouseLeaveHandler)(object)Module.Invoke.Invoke(840)).Invoke(this, e);
        }

        #endregion

        /// <summary>
        /// Each delegate type takes the view as p0 ahead of the handler's own arguments.
        /// </summary>
        private delegate void DrawHistogramHandler(nxHistogramColumnView p0, System.Drawing.Graphics Graphics, object value, System.Drawing.Color TextColor);
        private delegate double FindMaxValueHandler(nxHistogramColumnView p0, double[] histogram);
        private delegate double GetValueAtPosHandler(nxHistogramColumnView p0, System.Drawing.Point location);
        private delegate double MaxValueHandler(nxHistogramColumnView p0, double[] histogram);
        private delegate void OnKeyDownHandler(nxHistogramColumnView p0, System.Windows.Forms.KeyEventArgs e);
        private delegate void OnKeyPressHandler(nxHistogramColumnView p0, System.Windows.Forms.KeyPressEventArgs e);
        private delegate void OnMouseDownHandler(nxHistogramColumnView p0, System.Windows.Forms.MouseEventArgs e);
        private delegate void OnMouseLeaveHandler(nxHistogramColumnView p0, System.EventArgs e);
        private delegate void OnMouseMoveHandler(nxHistogramColumnView p0, System.Windows.Forms.MouseEventArgs e);
        private delegate void OnMouseUpHandler(nxHistogramColumnView p0, System.Windows.Forms.MouseEventArgs e);
        private delegate void OnPaintContentHandler(nxHistogramColumnView p0, System.Windows.Forms.PaintEventArgs e, System.Drawing.Color foreColor);
        private delegate InxHistogramColumm HistogramColumnGetter(nxHistogramColumnView p0);
    }
}
