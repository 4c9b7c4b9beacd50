/*
 * Paints one progress cell: a background, then a bar as long as the value's share of the column's
 * Minimum..Maximum, coloured by LowBound and HighBound. Then comes a box or frame outline by
 * ProgressStyle and last the column's display text. All settings come from the column through
 * InxProgressColumn, and OnPaintContent calls DrawProgressBar only when the grid has rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
namespace WelroNix {
	/// <summary>
	/// Represents the view of a column.
	/// </summary>
	public class nxProgressColumnView : nxSideEditColumnView {
		private InxProgressColumn ProgressColumn {
			get {
				// The cast throws if the column does not implement InxProgressColumn.
				return (InxProgressColumn)Column;
			}
		}
		
		protected void DrawBoxes(Graphics g, Rectangle rc, Color boxColor) {
			int widthBox = 5;
			int margin = ProgressColumn.Margin;
			// The main box starts a margin in and leaves 5 pixels on the right for a small box,
			// whose centre is crossed by lines two pixels wide.
			Rectangle rect = new Rectangle(rc.X + margin, rc.Y + margin, rc.Width - widthBox, rc.Height - margin * 2);
			Rectangle rectBox = new Rectangle(rect.X + rect.Width + margin, rc.Y + margin, widthBox, rc.Height - margin * 2);
			g.DrawRectangle(new Pen(boxColor), rect);
			g.DrawRectangle(new Pen(boxColor), rectBox);

			g.DrawLine(new Pen(boxColor), new Point(rectBox.X + (rectBox.Width / 2), rectBox.Y), new Point(rectBox.X + (rectBox.Width / 2), rectBox.Bottom));
			g.DrawLine(new Pen(boxColor), new Point((rectBox.X + (rectBox.Width / 2)) - 1, rectBox.Y), new Point((rectBox.X + (rectBox.Width / 2)) - 1, rectBox.Bottom));

			g.DrawLine(new Pen(boxColor), new Point(rectBox.X, rectBox.Y + Math.Abs(rectBox.Height) / 2), new Point(rectBox.X + rectBox.Width, rectBox.Y + Math.Abs(rectBox.Height) / 2));
			g.DrawLine(new Pen(boxColor), new Point(rectBox.X, (rectBox.Y + Math.Abs(rectBox.Height) / 2) - 1), new Point(rectBox.X + rectBox.Width, (rectBox.Y + Math.Abs(rectBox.Height) / 2) - 1));

			using(Brush brush = new SolidBrush(ProgressColumn.ProgressColor)) {
				// Only the selected cell, by the grid's selected column and row, gets both boxes
				// filled with a blend of ProgressColor and ActiveCaption.
				if(Column.Grid.SelectedColumn == Column.Index && Column.Grid.SelectedRow == RowIndex) {
					Color color = ColorHelper.Blend(ProgressColumn.ProgressColor, SystemColors.ActiveCaption, 0.4);
					using(Brush brush2 = new SolidBrush(color)) {
						g.FillRectangle(brush2, rectBox);
						g.FillRectangle(brush2, rect);
					}
				}
			}
		}

		protected void DrawProgressBar(Graphics g, object value, Color backColor, Color foreColor) {
			string display = ProgressColumn.GetDisplayText(value);
			// As in the column's text, only double, float and int move the bar; other types draw
			// the bar for 0.
			double progress = 0;
			if(value is double) {
				progress = (double)value;
			}else if(value is float) {
				progress = (float)value;
			}else if(value is int) {
				progress = (int)value;
			}
			// The bar is as long as the value's share of Minimum..Maximum.
			double share = (progress - ProgressColumn.Minimum) / (ProgressColumn.Maximum - ProgressColumn.Minimum);
			Rectangle innerRect = this.ClientRectangle;
			
			// One pixel in at the left and top; the width loses 2 plus the margin and the height
			// loses 3.
			innerRect.X += 1;
			innerRect.Y += 1;
			innerRect.Width -= 2 + ProgressColumn.Margin;
			innerRect.Height -= 3;
			if(ProgressColumn.Transparent == true) {
				backColor = Color.Transparent;
			}
			// With no margin the background isn't filled; when Transparent is on, the fill colour
			// is transparent and leaves what is beneath it.
			if(ProgressColumn.Margin > 0){
				using(Brush brush = new SolidBrush(backColor)) {
					g.FillRectangle(brush, innerRect);
				}
			}
			// The band is chosen by comparing the value with LowBound and HighBound.
			// Only the fill colour differs between the three branches.
			if(progress < ProgressColumn.LowBound){
				innerRect.X += ProgressColumn.Margin;
				// Example: a 100 by 24 cell at (0, 0), margin 2, value 50 on 0..100: innerRect is
				// 96 by 21 at (1, 1), so the bar is 47 wide and 17 high at (3, 3); with
				// ProgressHeight 8 it is 8 high at y 5.
				innerRect.Width = (int)((innerRect.Width - ProgressColumn.Margin) * share);
				innerRect.Height -= 2 * ProgressColumn.Margin;
				if(ProgressColumn.ProgressHeight > 0) {
					innerRect.Y += (innerRect.Height - ProgressColumn.ProgressHeight) / 2;
					innerRect.Height = ProgressColumn.ProgressHeight;
				}else{
					innerRect.Y += ProgressColumn.Margin;
				}
				using(Brush brush = new SolidBrush(ProgressColumn.LowValueColor)) {
					g.FillRectangle(brush, innerRect);
				}
			}else if(progress > ProgressColumn.HighBound){
				innerRect.X += ProgressColumn.Margin;
				innerRect.Width = (int)((innerRect.Width - ProgressColumn.Margin) * share);
				innerRect.Height -= 2 * ProgressColumn.Margin;
				if(ProgressColumn.ProgressHeight > 0) {
					innerRect.Y += (innerRect.Height - ProgressColumn.ProgressHeight) / 2;
					innerRect.Height = ProgressColumn.ProgressHeight;
				}else{
					innerRect.Y += ProgressColumn.Margin;
				}
				using(Brush brush = new SolidBrush(ProgressColumn.HighValueColor)) {
					g.FillRectangle(brush, innerRect);
				}
			}else{
				innerRect.X += ProgressColumn.Margin;
				innerRect.Width = (int)((innerRect.Width - ProgressColumn.Margin) * share);
				innerRect.Height -= 2 * ProgressColumn.Margin;
				if(ProgressColumn.ProgressHeight > 0) {
					innerRect.Y += (innerRect.Height - ProgressColumn.ProgressHeight) / 2;
					innerRect.Height = ProgressColumn.ProgressHeight;
				}else{
					innerRect.Y += ProgressColumn.Margin;
				}
				using(Brush brush = new SolidBrush(ProgressColumn.ProgressColor)) {
					g.FillRectangle(brush, innerRect);
				}
			}
			switch(ProgressColumn.ProgressStyle) {
				case nxProgressBarStyle.Boxes : {
					// Boxes and Contour draw over the whole cell, one pixel smaller so the right
					// and bottom lines stay inside; any other style adds no outline.
					innerRect.X = this.ClientRectangle.X;
					innerRect.Y = this.ClientRectangle.Y;
					innerRect.Width = this.ClientRectangle.Width - 1;
					innerRect.Height = this.ClientRectangle.Height - 1;					
					DrawBoxes(g, innerRect, ProgressColumn.BorderColor);
					break;
				}
				case nxProgressBarStyle.Contour : {
					innerRect.X = this.ClientRectangle.X;
					innerRect.Y = this.ClientRectangle.Y;
					innerRect.Width = this.ClientRectangle.Width - 1;
					innerRect.Height = this.ClientRectangle.Height - 1;
					using(Pen pen = new Pen(ProgressColumn.BorderColor)) {
						g.DrawRectangle(pen, innerRect);
					}
					break;
				}
				default : {
					break;
				}
			}
			
			if(ProgressColumn.ShowText == true) {
				using(Brush brush = new SolidBrush(foreColor)) {
					if(ProgressColumn.Transparent == true) {
						using(StringFormat format = new StringFormat()) {
							format.Alignment = StringAlignment.Center;
							format.LineAlignment = StringAlignment.Center;
							// Centred in the cell, less 4 pixels on the left and the margin plus 4
							// on the right.
							g.DrawString(display, Font, brush, new Rectangle(this.ClientRectangle.X + 4, this.ClientRectangle.Y, this.ClientRectangle.Width - ProgressColumn.Margin - 8, this.ClientRectangle.Height), format);
						}
					}else{
						using(StringFormat format = new StringFormat()) {
							format.LineAlignment = StringAlignment.Center;
							// Otherwise the whole text ends near the right edge.
							int x = this.ClientRectangle.Right - 2 - ProgressColumn.Margin - (int)Math.Ceiling(g.MeasureString(display, Font).Width);
							// Example: right edge 100, margin 2 and text 30.4 wide give x = 100 -
							// 2 - 2 - 31 = 65.
							g.DrawString(display, Font, brush, new Rectangle(x, this.ClientRectangle.Y, this.ClientRectangle.Width - ProgressColumn.Margin, this.ClientRectangle.Height), format);
						}
					}
				}
			}
		}
		
		protected override void OnPaintContent(PaintEventArgs e, Color foreColor) {
			if(Column.RowCount > 0) {
				// The view's BackColor is the background; the bar's colours come from the column.
				DrawProgressBar(e.Graphics, Column.Value, BackColor, foreColor);
			}
		}
	}
}
