using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace WelroNix {
	/// <summary>
	/// The member bodies that nxSparkLineColumnView reaches through Module.Invoke. A cell's value
	/// is a series (double[], or a NextGridEntry's Values); it is drawn as a line across the cell,
	/// inside the column's Margin, from its lowest value at the bottom to its highest at the top
	/// (an nxSparkLine's range instead), in the column's colours.
	/// Moving the mouse over the line shows the value under it, as nxHistogramColumnView does.
	/// </summary>
	public partial class nxSparkLineColumnView {
		static nxSparkLineColumnView() {
			Module.Invoke.Register(1712, new SparkLineColumnGetter(self => (InxSparkLineColumm)self.Column));
			Module.Invoke.Register(1713, new PaintContentHandler((self, e, foreColor) => self.DrawSparkLine(e.Graphics, self.Value, foreColor)));
			Module.Invoke.Register(1714, new ValueAtPosGetter(GetValueAtPosBody));
			Module.Invoke.Register(1715, new DrawDotHandler(DrawDotBody));
			Module.Invoke.Register(1716, new DrawSparkLineHandler(DrawSparkLineBody));
			// Keys and clicks do nothing on a spark line, as on a histogram.
			Module.Invoke.Register(1717, new KeyDownHandler((self, e) => { }));
			Module.Invoke.Register(1718, new KeyPressHandler((self, e) => { }));
			Module.Invoke.Register(1719, new MouseDownHandler((self, e) => { }));
			Module.Invoke.Register(1720, new MouseMoveHandler(MouseMoveBody));
			Module.Invoke.Register(1721, new MouseUpHandler((self, e) => { }));
			Module.Invoke.Register(1722, new MouseLeaveHandler(MouseLeaveBody));
		}

		/// <summary>
		/// The series of value, null when it holds no number.
		/// </summary>
		private static double[] SeriesOf(object value) {
			if (value is nxSparkLine)
				value = ((nxSparkLine)value).Entry;
			if (value is NextGridEntry)
				value = ((NextGridEntry)value).Values;
			double[] series = value as double[];
			return series == null || series.Length == 0 ? null : series;
		}

		/// <summary>
		/// The area the line is drawn in: the content less the column's margin on every side.
		/// </summary>
		private static Rectangle PlotRectangle(nxSparkLineColumnView self) {
			int margin = self.SparkLineColumn.Margin;
			return Rectangle.Inflate(self.ContentRectangle, -margin, -margin);
		}

		private static void Range(double[] series, out double min, out double max) {
			min = double.NaN;
			max = double.NaN;
			foreach (double d in series) {
				if (double.IsNaN(d)) continue;
				if (double.IsNaN(min) || d < min) min = d;
				if (double.IsNaN(max) || d > max) max = d;
			}
		}

		private static float XOf(Rectangle plot, int i, int count) {
			return count == 1 ? plot.Left + plot.Width / 2f : plot.Left + (float)i * plot.Width / (count - 1);
		}

		/// <summary>
		/// A series of equal values is drawn across the middle, a value outside min to max at the
		/// edge it passes.
		/// </summary>
		private static float YOf(Rectangle plot, double value, double min, double max) {
			if (max == min) return plot.Top + plot.Height / 2f;
			return (float)(plot.Bottom - (Math.Max(min, Math.Min(max, value)) - min) * plot.Height / (max - min));
		}

		/// <summary>
		/// The value of the point nearest to location across the line; NaN when the cell holds no
		/// series or location is outside the line's area.
		/// </summary>
		private static double GetValueAtPosBody(nxSparkLineColumnView self, Point location) {
			double[] series = SeriesOf(self.Value);
			Rectangle plot = PlotRectangle(self);
			if (series == null || location.X < plot.Left || location.X > plot.Right)
				return double.NaN;
			int index = series.Length == 1 ? 0 : (int)Math.Round((double)(location.X - plot.Left) * (series.Length - 1) / Math.Max(plot.Width, 1));
			return series[Math.Max(0, Math.Min(series.Length - 1, index))];
		}

		private static void DrawDotBody(nxSparkLineColumnView self, Graphics Graphics, Point point, int radius, Color color) {
			using (SolidBrush brush = new SolidBrush(color))
				Graphics.FillEllipse(brush, point.X - radius, point.Y - radius, 2 * radius, 2 * radius);
		}

		/// <summary>
		/// The zero line (or the bottom, when zero is out of range) in XAxisColor, the average as a
		/// dotted line in AverageColor, the line in LineColor, then dots on the highest value
		/// (MaxColor), the lowest (MinColor) and the last (LineEndColor). NaN values leave gaps.
		/// </summary>
		private static void DrawSparkLineBody(nxSparkLineColumnView self, Graphics Graphics, object value, Color TextColor) {
			double[] series = SeriesOf(value);
			if (series == null)
				return;
			double min, max;
			Range(series, out min, out max);
			if (double.IsNaN(min))
				return;
			if (value is nxSparkLine) {
				min = ((nxSparkLine)value).MinimumValue;
				max = ((nxSparkLine)value).MaximumValue;
			}
			InxSparkLineColumm column = self.SparkLineColumn;
			Rectangle plot = PlotRectangle(self);
			if (column.ShowXAxis) {
				float y = min <= 0 && max >= 0 ? YOf(plot, 0, min, max) : plot.Bottom;
				using (Pen pen = new Pen(column.XAxisColor))
					Graphics.DrawLine(pen, plot.Left, y, plot.Right, y);
			}
			if (column.ShowAverage) {
				double sum = 0;
				int count = 0;
				foreach (double d in series)
					if (!double.IsNaN(d)) { sum += d; count++; }
				float y = YOf(plot, sum / count, min, max);
				using (Pen pen = new Pen(column.AverageColor) { DashStyle = DashStyle.Dot })
					Graphics.DrawLine(pen, plot.Left, y, plot.Right, y);
			}
			int maxIndex = -1, minIndex = -1, last = -1;
			using (Pen pen = new Pen(column.LineColor)) {
				PointF previous = PointF.Empty;
				for (int i = 0; i < series.Length; i++) {
					if (double.IsNaN(series[i])) {
						last = -1;
						continue;
					}
					PointF point = new PointF(XOf(plot, i, series.Length), YOf(plot, series[i], min, max));
					if (last >= 0)
						Graphics.DrawLine(pen, previous, point);
					previous = point;
					last = i;
					if (maxIndex < 0 || series[i] > series[maxIndex]) maxIndex = i;
					if (minIndex < 0 || series[i] < series[minIndex]) minIndex = i;
				}
			}
			if (column.ShowMaxValue)
				self.DrawDot(Graphics, DotAt(plot, series, maxIndex, min, max), 2, column.MaxColor);
			if (column.ShowMinValue)
				self.DrawDot(Graphics, DotAt(plot, series, minIndex, min, max), 2, column.MinColor);
			if (last >= 0)
				self.DrawDot(Graphics, DotAt(plot, series, last, min, max), 2, column.LineEndColor);
		}

		private static Point DotAt(Rectangle plot, double[] series, int i, double min, double max) {
			return Point.Round(new PointF(XOf(plot, i, series.Length), YOf(plot, series[i], min, max)));
		}

		private static void MouseMoveBody(nxSparkLineColumnView self, MouseEventArgs e) {
			NextGrid grid = self.Column.Grid;
			if (grid == null)
				return;
			double value = self.GetValueAtPos(e.Location);
			if (self.FSparkLineToolTip == null)
				self.FSparkLineToolTip = new ToolTip();
			self.FSparkLineToolTip.SetToolTip(grid, double.IsNaN(value) ? null : "Value : " + value.ToString(System.Globalization.CultureInfo.CurrentCulture));
		}

		private static void MouseLeaveBody(nxSparkLineColumnView self, EventArgs e) {
			if (self.FSparkLineToolTip != null && self.Column.Grid != null)
				self.FSparkLineToolTip.SetToolTip(self.Column.Grid, null);
		}
	}
}
