/*
 * Draws the drop-down arrow button at the side of a picker, based on the State it inherits from
 * nxUserSideButton. On Windows NT it calls user32 DrawFrameControl with the combo-box scroll
 * style. On other platforms it draws the same button with ControlPaint.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace WelroNix
{
	[ToolboxItem(false)]
	public class nxPickerSideButton : nxUserSideButton
	{
		[DllImport("user32.dll")]
		private extern static void DrawFrameControl(IntPtr hdc, ref RECT rect, uint type, uint state);

		/// <summary>
		/// Field order matches the Win32 RECT passed by reference to DrawFrameControl; Width and
		/// Height are absolute differences, so reversed edges still give positive sizes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
			public int Width
			{
				get
				{
					return Math.Abs(this.right - this.left);
				}
			}

			public int Height
			{
				get
				{
					return Math.Abs(this.bottom - this.top);
				}
			}

			/// <summary>
			/// Right and Bottom of a Rectangle are exclusive, which matches Win32 RECT.
			/// </summary>
			public RECT(Rectangle rect)
			{
				this.left = rect.Left;
				this.top = rect.Top;
				this.right = rect.Right;
				this.bottom = rect.Bottom;
			}
		}


		#region member variables

		/// <summary>
		/// A bunch of member variables needed to render the scrollbarbuttons correctly
		/// </summary>
		private const int DFCS_ADJUSTRECT = 0x2000;
		private const int DFCS_INACTIVE = 0x0100;
		private const int DFCS_PUSHED = 0x0200;
		private const int DFCS_SCROLLCOMBOBOX = 5;
		private const int DFC_SCROLL = 3;
		#endregion
		public nxPickerSideButton() : base()
		{
			// The button is as wide as the system's vertical scroll bar, so the arrow matches a
			// standard combo box.
			this.Width = SystemInformation.VerticalScrollBarWidth;
			// A click leaves the focus in the picker's box, whose keys (Escape, Enter) close the
			// drop-down; Mono would otherwise focus the button.
			this.SetStyle(ControlStyles.Selectable, false);

		}



		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle rc = this.ClientRectangle;
			// The arrow area is shifted right 2 and down 4, then shrunk by 2 each way; for
			// example, a 17x20 client area gives a 15x18 area at (2,4).
			rc.Offset(2, 4);
			rc.Width -= 2;
			rc.Height -= 2;
			// The background is cleared to the parent's color first, so anything outside the drawn
			// arrow blends with the picker.
			e.Graphics.Clear(this.Parent.BackColor);
			// Off Windows (Mono) user32's DrawFrameControl can't be called: ControlPaint draws
			// the same arrow for the same states.
			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
			{
				// Hot is drawn like Disabled, as an inactive arrow; this matches the Windows path.
				if (this.State == nxButtonState.Disabled || this.State == nxButtonState.Hot)
					ControlPaint.DrawComboButton(e.Graphics, rc, ButtonState.Inactive);
				else if (this.State == nxButtonState.Normal || this.State == nxButtonState.Pressed)
					ControlPaint.DrawComboButton(e.Graphics, rc, this.State == nxButtonState.Pressed ? ButtonState.Pushed : ButtonState.Normal);
				return;
			}
			// The device context is borrowed from Graphics and must be released before the
			// Graphics is used again. States other than the four cases draw nothing beyond the
			// cleared background.
			IntPtr hdc = e.Graphics.GetHdc();
			RECT rect = new RECT(rc);
			switch (this.State)
			{
				case nxButtonState.Disabled:
					DrawFrameControl(hdc, ref rect, DFC_SCROLL, DFCS_INACTIVE | DFCS_SCROLLCOMBOBOX | DFCS_ADJUSTRECT);
					break;

				case nxButtonState.Hot:
					DrawFrameControl(hdc, ref rect, DFC_SCROLL, DFCS_INACTIVE | DFCS_SCROLLCOMBOBOX | DFCS_ADJUSTRECT);
					break;

				case nxButtonState.Normal:
					DrawFrameControl(hdc, ref rect, DFC_SCROLL, DFCS_SCROLLCOMBOBOX | DFCS_ADJUSTRECT);
					break;

				case nxButtonState.Pressed:
					DrawFrameControl(hdc, ref rect, DFC_SCROLL, DFCS_SCROLLCOMBOBOX | DFCS_PUSHED | DFCS_ADJUSTRECT);
					break;
			}
			e.Graphics.ReleaseHdc(hdc);
		}
	}
}
