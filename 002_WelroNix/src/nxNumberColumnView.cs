/*
 * Paints a number column's current value right-aligned, 4 pixels from the right edge and centred
 * vertically. It chooses between the column's own scaled text and the grid's display text.
 */
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Drawing.Drawing2D;
namespace WelroNix {
	public class nxNumberColumnView : nxColumnView {
		public override Size GetBestSize(Graphics graphics) {
			return new Size(60, 24);
		}

		protected override void OnPaintContent(PaintEventArgs e, Color foreColor) {
			if(Column.RowCount > 0) {
				nxNumberColumn col = Column as nxNumberColumn;
				// An empty cell counts as 0; a value that is no number counts as 0 too, and is shown
				// as the grid's display text.
				Decimal dec = 0m;
				try {
					dec = Convert.ToDecimal(Column.Value ?? 0m);
				} catch(Exception) {
				}
				string s;
				// A value at or over the kilo or mega multiple, with that scaling on, gets the
				// column's GetDisplayText; a smaller one uses DisplayText.
				if((col.KilosEnabled && dec >= col.KiloMultiple) ||
					(col.MegasEnabled && dec >= col.MegaMultiple))
				{
					s = col.GetDisplayText(Column.Value);
				}else{
					s = Column.DisplayText;
				}
				SizeF size = e.Graphics.MeasureString(s, Font);
				float x = this.ClientRectangle.Right - size.Width - 4;
				using(SolidBrush brush = new SolidBrush(foreColor)) {
					e.Graphics.DrawString(s, Font, brush, x, this.ClientRectangle.Y + (this.ClientRectangle.Height - size.Height) / 2);
				}
			}
		}
	}
}
