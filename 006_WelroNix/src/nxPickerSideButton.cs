/*
 * A picker drop-down button, sized to the system vertical scroll-bar width, that draws a flat 3D
 * border over the base painting whenever its state is not Normal.
 */
namespace WelroNix
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	[ToolboxItem( false )]
	public class nxPickerSideButton : nxUserSideButton
	{
		#region Ctor's

		public nxPickerSideButton()
		{
			// Width follows the current system metric for vertical scroll bars.
			this.Width =  SystemInformation.VerticalScrollBarWidth;
		}

		#region "windows api structures and enumerations"

        private const int DFCS_ADJUSTRECT = 0x2000;
        /// <summary>
        /// Button appears disabled
        /// </summary>
        private const int DFCS_INACTIVE = 0x100;
        /// <summary>
        /// Button is down
        /// </summary>
        private const int DFCS_PUSHED = 0x200;
        /// <summary>
        /// Combo box drop-down button
        /// </summary>
        private const int DFCS_SCROLLCOMBOBOX = 0x5;
        /// <summary>
        /// Scroll Bar Flag
        /// </summary>
        private const int DFC_SCROLL = 3;

		#endregion

		#endregion

		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint(e);

			#region " Draw the border when selected and paint gradient "
			Rectangle Rect = e.ClipRectangle;
			// Selected and Pressed states get the border; a Normal button shows only what
			// base.OnPaint drew.
			if( State != nxButtonState.Normal )
			{
				ControlPaint.DrawBorder3D( e.Graphics, Rect, Border3DStyle.Flat, Border3DSide.All );
			}
			#endregion
		}
	}
}
