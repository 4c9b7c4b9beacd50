using System.Windows.Forms;
using System.Drawing;


namespace WelroNix {
	/// <summary>
	/// Text column view
	/// </summary>
	public partial class nxTextColumnView : nxColumnView {
		/// <summary>
		/// Get best size to hold all column content
		/// </summary>
		/// <param name="graphics">graphics object for formatting</param>
		public override Size GetBestSize(Graphics graphics) {
            // Measures the text content so the column can be widened to fit it.
            try {
                return((nxTextColumnView.BestSizeGetter)(object)WelroNix.Module.Invoke.Invoke(1772)).Invoke(this, graphics);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// Paints the cell text in foreColor, which the base view supplies.
		/// </summary>
		protected override void OnPaintContent(PaintEventArgs e, Color foreColor) {
            try {
                ((nxTextColumnView.PaintContentHandler)(object)WelroNix.Module.Invoke.Invoke(1773)).Invoke(this, e, foreColor);
            } catch {
                throw;
            }
        }

		private delegate Size BestSizeGetter(nxTextColumnView self, Graphics graphics);
		private delegate void PaintContentHandler(nxTextColumnView self, PaintEventArgs e, Color foreColor);
	}
}
