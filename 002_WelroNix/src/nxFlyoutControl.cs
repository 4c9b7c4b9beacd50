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
				return cp;
			}
		}
	}
}
