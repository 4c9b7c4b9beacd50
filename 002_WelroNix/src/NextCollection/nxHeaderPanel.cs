/*
 * Toolbox-visible header panel whose header painting defers wholly to nxUserHeaderPanel; it adds
 * no behavior.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix.NextCollection
{
	#region nxHeaderPanel

	[ToolboxItem(true)]
	public class nxHeaderPanel :  nxUserHeaderPanel
	{
		protected override void OnPaintHeader(PaintEventArgs e, Rectangle r)
		{
			base.OnPaintHeader (e, r);
		}
	}

	#endregion
}
