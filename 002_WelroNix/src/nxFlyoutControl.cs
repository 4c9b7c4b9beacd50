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
		/// Showing the flyout makes its window and its children's: Mono does not make the window of
		/// a control without a parent when it is shown.
		/// </summary>
		protected override void SetVisibleCore(bool value)
		{
			base.SetVisibleCore(value);
			if (value)
				CreateControl();
		}

		/// <summary>
		/// Returns required parameters for creation of the control.
		/// </summary>
		/// <value>A CreateParams.</value>
		protected  override CreateParams CreateParams
		{
			get 
			{
				// The control's own parameters (Mono cannot create a window without their caption),
				// as a window of its own at its bounds on the screen rather than a child window.
				CreateParams cp = base.CreateParams;
				// A zero class style drops any window class styles the base control would ask for.
				cp.ClassStyle = 0;
				// Not WS_CHILD, and no parent window.
				cp.Style &= ~0x40000000;
				cp.Parent = System.IntPtr.Zero;
				return cp;
			}
		}
	}
}
