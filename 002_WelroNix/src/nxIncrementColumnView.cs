/*
 * Defines the view for the increment column: GetBestSize and OnPaintContent override nxColumnView,
 * and each passes the view as self, with its arguments unchanged, to a numbered handler.
 */
using System.Drawing;


namespace WelroNix {
	/// <summary>
	/// Increment Column view
	/// </summary>
	public partial class nxIncrementColumnView : nxColumnView {
		public override Size GetBestSize(Graphics graphics) {
            try {
                return((nxIncrementColumnView.BestSizeGetter)(object)WelroNix.Module.Invoke.Invoke(1770)).Invoke(this, graphics);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// The fully qualified System.Windows.Forms.PaintEventArgs is needed because this file
		/// imports only System.Drawing.
		/// </summary>
		protected override void OnPaintContent(System.Windows.Forms.PaintEventArgs e, Color foreColor) {
            try{
                ((nxIncrementColumnView.PaintContentHandler)(object)WelroNix.Module.Invoke.Invoke(1771)).Invoke(this, e, foreColor);
            } catch {
                throw;
            }
        }

		private delegate Size BestSizeGetter(nxIncrementColumnView self, Graphics graphics);
		private delegate void PaintContentHandler(nxIncrementColumnView self, System.Windows.Forms.PaintEventArgs e, Color foreColor);
	}
}
