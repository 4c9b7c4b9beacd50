using System;
using System.Windows.Forms;
using System.Drawing;
namespace WelroNix {
	/// <summary>
	/// The member bodies that nxIconColumnView reaches through Module.Invoke. The cell shows the
	/// image its value indexes in the column's image list, centred. When the column is a button or
	/// cycles its images, a click on the image (or the space bar) clicks the cell: with
	/// CycleImages the value moves on to the next image, and the column raises CellValueChanged.
	/// </summary>
	public partial class nxIconColumnView {
		static nxIconColumnView() {
			Module.Invoke.Register(1748, new CycleImagesGetter(self => IconColumn(self).CycleImages));
			Module.Invoke.Register(1749, new IconRectangleGetter(IconRectangleBody));
			Module.Invoke.Register(1750, new ImageListGetter(self => IconColumn(self).ImageList));
			Module.Invoke.Register(1751, new IsButtonGetter(self => IconColumn(self).Button));
			Module.Invoke.Register(1752, new BestSizeGetter(GetBestSizeBody));
			// The space bar acts when it is released (OnKeyUp), as in nxCheckBoxColumnView.
			Module.Invoke.Register(1753, new KeyDownHandler((self, e) => { }));
			Module.Invoke.Register(1754, new KeyPressHandler((self, e) => { }));
			Module.Invoke.Register(1755, new KeyUpHandler(KeyUpBody));
			Module.Invoke.Register(1756, new MouseDownHandler(MouseDownBody));
			Module.Invoke.Register(1757, new MouseMoveHandler(MouseMoveBody));
			Module.Invoke.Register(1758, new MouseUpHandler(MouseUpBody));
			Module.Invoke.Register(1759, new PaintContentHandler(PaintContentBody));
		}

		private static InxIconColumn IconColumn(nxIconColumnView self) {
			return (InxIconColumn)self.Column;
		}

		private static Size IconSize(nxIconColumnView self) {
			return self.ImageList != null ? self.ImageList.ImageSize : new Size(16, 16);
		}

		private static Rectangle IconRectangleBody(nxIconColumnView self) {
			Size size = IconSize(self);
			Rectangle cell = self.ClientRectangle;
			return new Rectangle(cell.X + (cell.Width - size.Width) / 2, cell.Y + (cell.Height - size.Height) / 2, size.Width, size.Height);
		}

		/// <summary>
		/// The image with 4 pixels to spare each way, 2 more for a button's frame.
		/// </summary>
		private static Size GetBestSizeBody(nxIconColumnView self, Graphics graphics) {
			Size size = IconSize(self);
			int spare = self.IsButton ? 12 : 8;
			return new Size(size.Width + spare, size.Height + spare);
		}

		/// <summary>
		/// A virtual column gives the cell's image index itself.
		/// </summary>
		private static object ValueOf(nxIconColumnView self) {
			return self.Column.Virtual ? self.Column.GetColumnValue(self.Cell) : self.Value;
		}

		private static bool IsClickable(nxIconColumnView self) {
			return self.IsButton || self.CycleImages;
		}

		private static void Click(nxIconColumnView self) {
			ImageList images = self.ImageList;
			if (self.CycleImages && images != null && images.Images.Count > 0 && self.Cell != null) {
				int index = self.Cell.Value == null ? -1 : Convert.ToInt32(self.Cell.Value);
				self.Cell.Value = (index + 1) % images.Images.Count;
			}
			((nxUserColumn)self.Column).DoCellValueChanged(new nxCellEventArgs(self.Column.Index, self.RowIndex));
		}

		private static void KeyUpBody(nxIconColumnView self, KeyEventArgs e) {
			if (IsClickable(self) && e.KeyCode == Keys.Space && !e.Alt && !e.Control && !e.Shift) {
				Click(self);
				e.Handled = true;
			}
		}

		private static void Invalidate(nxIconColumnView self) {
			if (self.Owner != null)
				self.Owner.Invalidate(self.ClientRectangle);
		}

		private static void MouseDownBody(nxIconColumnView self, MouseEventArgs e) {
			if (!IsClickable(self) || e.Button != MouseButtons.Left || !self.IconRectangle.Contains(e.Location))
				return;
			self.State = nxButtonState.Pressed;
			self.Captured = true;
			Invalidate(self);
		}

		private static void MouseMoveBody(nxIconColumnView self, MouseEventArgs e) {
			if (!IsClickable(self) || self.Captured)
				return;
			nxButtonState state = self.IconRectangle.Contains(e.Location) ? nxButtonState.Hot : nxButtonState.Normal;
			if (self.State != state) {
				self.State = state;
				Invalidate(self);
			}
		}

		/// <summary>
		/// A press released on the image is a click; released elsewhere it is dropped.
		/// </summary>
		private static void MouseUpBody(nxIconColumnView self, MouseEventArgs e) {
			if (!self.Captured)
				return;
			self.Captured = false;
			bool inside = self.IconRectangle.Contains(e.Location);
			self.State = inside ? nxButtonState.Hot : nxButtonState.Normal;
			Invalidate(self);
			if (inside)
				Click(self);
		}

		private static void PaintContentBody(nxIconColumnView self, PaintEventArgs e, Color foreColor) {
			Rectangle r = self.IconRectangle;
			if (self.IsButton)
				ControlPaint.DrawButton(e.Graphics, Rectangle.Inflate(r, 2, 2), self.IsPressed() ? ButtonState.Pushed : ButtonState.Normal);
			object value = ValueOf(self);
			ImageList images = self.ImageList;
			if (value == null || images == null)
				return;
			int index = Convert.ToInt32(value);
			if (index >= 0 && index < images.Images.Count)
				e.Graphics.DrawImage(images.Images[index], r);
		}
	}
}
