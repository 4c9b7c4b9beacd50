/*
 * Extends PropertyGrid: after InitializeComponent builds its parts, the constructor subscribes a
 * handler that runs whenever the set of selected objects changes.
 */
namespace WelroNix
{
	using System;

	using System.ComponentModel;

	using System.Windows.Forms;

	using WelroNix.NorsaLia;

	public partial class nxPropertyEditor : PropertyGrid
	{
		private IContainer components;

		public nxPropertyEditor()
		{
			InitializeComponent();
			SelectedObjectsChanged += new EventHandler(OnPropertyGridSelectedObjectChanged);
		}
	}
}
