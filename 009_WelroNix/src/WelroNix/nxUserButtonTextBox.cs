/*
 * A text box with a side button inside its right edge. The constructor gets the button from the
 * overridable CreateButton, parents it to the box, and sends its MouseDown and Click to virtual
 * handlers that subclasses override. RealignButton keeps the button flush right after every
 * resize.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace WelroNix
{
	/// <summary>
	/// Summary description for nxUserButtonTextBox.
	/// </summary>
	[ToolboxItem(false)]
	public class nxUserButtonTextBox : nxTextBox
	{

		public	nxUserButtonTextBox()
		{
			// CreateButton is virtual and runs from the base constructor, so a subclass override
			// executes before the subclass's own constructor body and field setup.
			FButton = CreateButton();
			FButton.Parent = this;
			FButton.Visible = true;
			FButton.MouseDown += new MouseEventHandler(this.OnButtonMouseDown);
			FButton.Click += new EventHandler(this.OnButtonClick);
		}

		internal InxSideButton Button
		{
			get{return FButton;}
		}

		protected virtual InxSideButton CreateButton()
		{
			return new nxSideButton(this);
		}

		protected virtual void OnButtonClick(object sender, EventArgs e)
		{

		}
		protected virtual void OnButtonMouseDown(object sender, MouseEventArgs e)
		{
			FButton.OnMouseDown(e);
		}
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			RealignButton();
		}
		protected void RealignButton()
		{
			Rectangle R=ClientRectangle;
			// With a client width of 100 and a button width of 17, the button goes to X = 83 with
			// a width of 17 and the full client height.
			R.X = R.X + R.Width-FButton.Width;
			R.Width = FButton.Width;
			FButton.Bounds = R;
		}

		private InxSideButton FButton;
	}
}
