using System;
using System.Windows.Forms;
using System.Drawing;


namespace WelroNix {
	/// <summary>
	/// The member bodies that nxTextColumnView reaches through Module.Invoke. The view shows the
	/// text the column makes of the cell's value (TextBefore, TextAfter, one line or several),
	/// not the raw value.
	/// </summary>
	public partial class nxTextColumnView {
		static nxTextColumnView() {
			Module.Invoke.Register(1772, new BestSizeGetter(GetBestSizeBody));
			Module.Invoke.Register(1773, new PaintContentHandler(PaintContentBody));
		}

		private static string TextOf(nxTextColumnView self) {
			return self.Column == null ? Convert.ToString(self.Value) : self.Column.GetDisplayText(self.Value);
		}

		/// <summary>
		/// The measured text with 4 pixels to spare each way, as nxColumnView sizes its cells.
		/// </summary>
		private static Size GetBestSizeBody(nxTextColumnView self, Graphics graphics) {
			Size size = graphics.MeasureString(TextOf(self), self.Font).ToSize();
			return new Size(size.Width + 4, size.Height + 4);
		}

		private static void PaintContentBody(nxTextColumnView self, PaintEventArgs e, Color foreColor) {
			string text = TextOf(self);
			if (string.IsNullOrEmpty(text))
				return;
			using (SolidBrush brush = new SolidBrush(foreColor))
			using (StringFormat format = self.Column.Format)
				e.Graphics.DrawString(text, self.Font, brush, self.ContentRectangle, format);
		}
	}
}
