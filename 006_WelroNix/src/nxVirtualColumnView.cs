/*
 * Column view for virtual columns that reports an empty preferred size and paints no extra
 * content.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix {

	public class nxVirtualColumnView : nxColumnView {

		public override Size GetBestSize( Graphics graphics ) {
			return Size.Empty;
		}

		protected override void OnPaintContent( PaintEventArgs e, Color foreColor ) {}

	}
}
