/*
 * Container-control designer that lets the control host children at design time and, after base
 * initialization, names its site "Content".
 */
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing.Design;

namespace WelroNix.NextCollection
{
	#region nxContentPanelDesigner

	public class nxContentPanelDesigner : ParentControlDesigner
	{
		public override void Initialize(IComponent component)
		{
			base.Initialize (component);
			component.Site.Name = "Content";
		}
	}

	#endregion
}
