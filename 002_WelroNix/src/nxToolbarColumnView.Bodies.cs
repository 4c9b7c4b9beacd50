using System;
using System.Drawing;
using System.Windows.Forms;


namespace WelroNix {
	/// <summary>
	/// The member bodies that nxToolbarColumnView reaches through Module.Invoke. The column's
	/// buttons stand side by side from the left of the cell; a button pressed and released with
	/// the mouse is clicked: its index becomes the cell's value and the column raises
	/// CellValueChanged for the cell.
	/// </summary>
	public partial class nxToolbarColumnView {
		/// <summary>
		/// Pixels between the buttons and around a button's image and text.
		/// </summary>
		private const int ButtonSpacing = 2;
		private const int ButtonPadding = 3;

		static nxToolbarColumnView() {
			Module.Invoke.Register(1782, new ToolBarColumnGetter(self => (nxToolbarColumn)self.Column));
			Module.Invoke.Register(1783, new InvalidateButtonHandler(InvalidateButtonBody));
			// The buttons are pressed with the mouse; keys have nothing to do in a toolbar cell.
			Module.Invoke.Register(1784, new KeyDownHandler((self, e) => { }));
			Module.Invoke.Register(1785, new KeyPressHandler((self, e) => { }));
			Module.Invoke.Register(1786, new MouseDownHandler(MouseDownBody));
			Module.Invoke.Register(1787, new MouseLeaveHandler((self, e) => SetHotButton(self, null)));
			Module.Invoke.Register(1788, new MouseMoveHandler((self, e) => SetHotButton(self, self.GetButtonAtPos(e.Location))));
			Module.Invoke.Register(1789, new MouseUpHandler(MouseUpBody));
			Module.Invoke.Register(1790, new ResetHandler(ResetBody));
			Module.Invoke.Register(1791, new ButtonAtPosGetter(GetButtonAtPosBody));
			Module.Invoke.Register(1792, new ButtonContentSizeGetter(GetButtonContentSizeBody));
			Module.Invoke.Register(1793, new ButtonRectangleGetter(GetButtonRectangleBody));
			Module.Invoke.Register(1794, new ButtonWidthGetter(GetButtonWidthBody));
			Module.Invoke.Register(1795, new PaintButtonHandler(PaintButtonBody));
			Module.Invoke.Register(1796, new PaintContentHandler(PaintContentBody));
		}

		private static void InvalidateButtonBody(nxToolbarColumnView self, nxToolButton button) {
			if (self.Owner != null && button != null)
				self.Owner.Invalidate(self.GetButtonRectangle(button));
		}

		private static void SetHotButton(nxToolbarColumnView self, nxToolButton button) {
			if (self.FHotButton == button)
				return;
			nxToolButton old = self.FHotButton;
			self.FHotButton = button;
			self.InvalidateButton(old);
			self.InvalidateButton(button);
		}

		private static void MouseDownBody(nxToolbarColumnView self, MouseEventArgs e) {
			nxToolButton button = self.GetButtonAtPos(e.Location);
			if (button == null || e.Button != MouseButtons.Left)
				return;
			self.FPressedButton = button;
			self.Captured = true;
			self.InvalidateButton(button);
		}

		private static void MouseUpBody(nxToolbarColumnView self, MouseEventArgs e) {
			nxToolButton pressed = self.FPressedButton;
			if (pressed == null)
				return;
			self.FPressedButton = null;
			self.Captured = false;
			self.InvalidateButton(pressed);
			// Released over another button or outside the buttons, the press is dropped.
			if (self.GetButtonAtPos(e.Location) != pressed)
				return;
			nxToolbarColumn column = self.ToolBarColumn;
			if (self.Cell != null)
				self.Cell.Value = column.Buttons.IndexOf(pressed);
			column.DoCellValueChanged(new nxCellEventArgs(column.Index, self.RowIndex));
		}

		private static void ResetBody(nxToolbarColumnView self) {
			self.ViewReset();
			self.FHotButton = null;
			self.FPressedButton = null;
		}

		private void ViewReset() {
			base.Reset();
		}

		private static nxToolButton GetButtonAtPosBody(nxToolbarColumnView self, Point Location) {
			foreach (nxToolButton button in self.ToolBarColumn.Buttons)
				if (self.GetButtonRectangle(button).Contains(Location))
					return button;
			return null;
		}

		/// <summary>
		/// The image of the column's image list (when the button has one) beside the text.
		/// </summary>
		private static Size GetButtonContentSizeBody(nxToolbarColumnView self, nxToolButton button) {
			Size size = Size.Empty;
			ImageList images = self.ToolBarColumn.ImageList;
			if (images != null && button.ImageIndex >= 0 && button.ImageIndex < images.Images.Count)
				size = images.ImageSize;
			if (!string.IsNullOrEmpty(button.Text)) {
				Size text = TextRenderer.MeasureText(button.Text, self.Font);
				size.Width += (size.Width > 0 ? ButtonSpacing : 0) + text.Width;
				size.Height = Math.Max(size.Height, text.Height);
			}
			return size;
		}

		private static int GetButtonWidthBody(nxToolbarColumnView self, nxToolButton button) {
			if (button.Width > 0)
				return button.Width;
			return self.GetButtonContentSize(button).Width + 2 * ButtonPadding;
		}

		/// <summary>
		/// The button's place in the cell: after the buttons before it, the cell's height less the
		/// spacing above and below.
		/// </summary>
		private static Rectangle GetButtonRectangleBody(nxToolbarColumnView self, nxToolButton button) {
			Rectangle cell = self.ClientRectangle;
			int left = cell.Left + ButtonSpacing;
			foreach (nxToolButton other in self.ToolBarColumn.Buttons) {
				if (other == button)
					return new Rectangle(left, cell.Top + ButtonSpacing, self.GetButtonWidth(button), cell.Height - 2 * ButtonSpacing);
				left += self.GetButtonWidth(other) + ButtonSpacing;
			}
			return Rectangle.Empty;
		}

		/// <summary>
		/// A pressed button is drawn pushed, the one under the mouse raised and the others flat;
		/// the image comes first, then the text.
		/// </summary>
		private static void PaintButtonBody(nxToolbarColumnView self, PaintEventArgs e, Rectangle r, nxToolButton button, Color foreColor) {
			ButtonState state = button == self.FPressedButton ? ButtonState.Pushed
				: button == self.FHotButton ? ButtonState.Normal : ButtonState.Flat;
			ControlPaint.DrawButton(e.Graphics, r, state);
			int left = r.Left + ButtonPadding;
			ImageList images = self.ToolBarColumn.ImageList;
			if (images != null && button.ImageIndex >= 0 && button.ImageIndex < images.Images.Count) {
				e.Graphics.DrawImage(images.Images[button.ImageIndex], left, r.Top + (r.Height - images.ImageSize.Height) / 2, images.ImageSize.Width, images.ImageSize.Height);
				left += images.ImageSize.Width + ButtonSpacing;
			}
			if (!string.IsNullOrEmpty(button.Text))
				TextRenderer.DrawText(e.Graphics, button.Text, self.Font, Rectangle.FromLTRB(left, r.Top, r.Right - ButtonPadding, r.Bottom), foreColor,
					TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
		}

		private static void PaintContentBody(nxToolbarColumnView self, PaintEventArgs e, Color foreColor) {
			foreach (nxToolButton button in self.ToolBarColumn.Buttons)
				self.OnPaintButton(e, self.GetButtonRectangle(button), button, foreColor);
		}
	}
}
