namespace WelroNix
{
	using System.Windows.Forms;
	using System.ComponentModel;

	/// <summary>
	/// Flyout control is a base class for all flyout controls. Create your own control based on this class.. 
	/// </summary>
	[ ToolboxItem( false )]
	public class nxFlyoutControl :  Control
	{
		/// <summary>
		/// A flyout starts hidden (a control without a parent counts as visible), so that showing
		/// it makes its window appear.
		/// </summary>
		public nxFlyoutControl()
		{
			Visible = false;
		}

		/// <summary>
		/// Showing the flyout makes its window first: Mono does not make the window of a control
		/// without a parent when it is shown.
		/// </summary>
		protected override void SetVisibleCore(bool value)
		{
			if (value && !IsHandleCreated)
				CreateHandle();
			base.SetVisibleCore(value);
		}

		/// <summary>
		/// Returns required parameters for creation of the control.
		/// </summary>
		/// <value>A CreateParams.</value>
		protected  override CreateParams CreateParams
		{
			get 
			{
				CreateParams cp = new CreateParams();
				// A zero class style drops any window class styles the base control would ask for.
				cp.ClassStyle = 0;
				// The window is made where the control stands and at its size, titled with its text
				// (Mono's X11 window creation fails on a null title).
				cp.X = Left;
				cp.Y = Top;
				cp.Width = Width;
				cp.Height = Height;
				cp.Caption = Text;
				return cp;
			}
		}
	}
}
