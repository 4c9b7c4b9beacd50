/*
 * Paints a date column's current value as a long date, 4 pixels from the left and centred
 * vertically. An int is read as a day offset from now, as nxDateColumn.GetDisplayText reads it.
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
	public class nxDateColumnView : nxColumnView {
		public override Size GetBestSize(Graphics graphics) {
			return new Size(150, 36);
		}
		
		protected override void OnPaintContent(PaintEventArgs e, Color foreColor) {
			if(Column.RowCount > 0) {
				// Any value that is neither int nor DateTime, null included, is shown as this
				// default, 1 January 0001.
				DateTime date = new DateTime();
				if(Column.Value is int) {
					date = DateTime.Now.AddDays((int)Column.Value);
				}else if(Column.Value is DateTime) {
					date = (DateTime)Column.Value;
				}
				
				string s = date.ToLongDateString();
				SizeF size = e.Graphics.MeasureString(s, Font);
				float x = this.ClientRectangle.X + 4;
				using(SolidBrush brush = new SolidBrush(foreColor)) {
					e.Graphics.DrawString(s, Font, brush, x, this.ClientRectangle.Y + (this.ClientRectangle.Height - size.Height) / 2);
				}
			}
		}
	}
}
