/*
 * A toolbox-visible picker that declares no members beyond nxBasePicker's.
 */
using System.ComponentModel;

namespace WelroNix {
	[ToolboxItem(true)]
	public class nxUserPicker : nxBasePicker {

		#region Constructor
		public nxUserPicker() : base() {
		}
		#endregion
		
	}
}
