namespace WelroNix
{
	using System;

	using System.ComponentModel;

	/// <summary>
	/// The designer half of nxPropertyEditor: its components and what it does when the selection
	/// changes.
	/// </summary>
	public partial class nxPropertyEditor
	{
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.Name = "nxPropertyEditor";
		}

		/// <summary>
		/// A selected component that is sited lends its site to the grid, so the type editors of its
		/// properties reach the services of its designer.
		/// </summary>
		private void OnPropertyGridSelectedObjectChanged(object sender, EventArgs e)
		{
			IComponent component = SelectedObject as IComponent;
			if (component != null && component.Site != null)
				Site = component.Site;
		}
	}
}
