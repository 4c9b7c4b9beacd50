using System;
using System.Drawing;


namespace WelroNix {
	/// <summary>
	/// The member bodies that nxIncrementColumnView reaches through Module.Invoke. The number
	/// shown is the one the column hands out for the cell (nxIncrementColumn.GetColumnValue).
	/// </summary>
	public partial class nxIncrementColumnView {
		static nxIncrementColumnView() {
			Module.Invoke.Register(1770, new BestSizeGetter(GetBestSizeBody));
			Module.Invoke.Register(1771, new PaintContentHandler(PaintContentBody));
		}

		/// <summary>
		/// Wide enough for the last row's number, the widest one shown.
		/// </summary>
		private static Size GetBestSizeBody(nxIncrementColumnView self, Graphics graphics) {
			string text = self.Column.GetDisplayText(Math.Max(self.Column.RowCount, 1));
			Size size = graphics.MeasureString(text, self.Font).ToSize();
			return new Size(size.Width + 4, size.Height + 4);
		}

		private static void PaintContentBody(nxIncrementColumnView self, System.Windows.Forms.PaintEventArgs e, Color foreColor) {
			string text = self.Column.GetDisplayText(self.Column.GetColumnValue(self.Cell));
			if (string.IsNullOrEmpty(text))
				return;
			using (SolidBrush brush = new SolidBrush(foreColor))
			using (StringFormat format = self.Column.Format)
				e.Graphics.DrawString(text, self.Font, brush, self.ContentRectangle, format);
		}
	}
}
