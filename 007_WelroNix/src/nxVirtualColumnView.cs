/*
 * Measures and paints a virtual column's cell as a single line. The value's text is passed through
 * StringUtils.ReplaceCR with a space and drawn with the view's font and the column's format.
 */
using WelroNix.NorsaLia;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
	public class nxVirtualColumnView : nxColumnView
	{
		public override Size GetBestSize(Graphics graphics)
		{
			var c = this.Cell;
			var o = c.Value;
			// A null value measures 0 by 0 and is not painted, so empty cells do not enlarge their
			// row.
			if (o == null)
			{
				return new Size(0, 0);
			}
			o = StringUtils.ReplaceCR(o.ToString(), " ");
			return graphics.MeasureString((string)o, this.Font, 0, this.Column.Format).ToSize();
		}

		protected override void OnPaintContent(PaintEventArgs e, Color foreColor)
		{
			// The value the grid hands in: for a virtual column the one its OnCellData gives.
			var o = this.Value;
			if (o == null)
			{
				return;
			}
			var r = this.ContentRectangle;
			// Measuring and painting apply the same replacement so that the measured size matches
			// the drawn text.
			o = StringUtils.ReplaceCR(o.ToString(), " ");
			using (var brush = new SolidBrush(foreColor))
			{
				e.Graphics.DrawString(o.ToString(), this.Font, brush, r, this.Column.Format);
			}
		}
	}
}
