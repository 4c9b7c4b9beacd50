/*
 * Adds a button inside the right edge of a text box. The button is created through the virtual
 * CreateButton in the constructor and is realigned on every resize. Mouse-down on the button
 * focuses the box, and derived classes extend that and the click hook.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;

namespace WelroNix
{
    [ToolboxItem(false)]
    public class nxUserButtonTextBox : nxTextBox
    {
        private InxSideButton FButton;

        public nxUserButtonTextBox()
            : base()
        {
            // The virtual call runs a derived override before that class's constructor body, so
            // overrides must not rely on state set there.
            FButton = CreateButton();
            FButton.Parent = this;
            FButton.Visible = true;
            FButton.MouseDown += new MouseEventHandler(OnButtonMouseDown);
            FButton.Click +=new EventHandler(OnButtonClick);
        }

         internal InxSideButton Button
        {
            get { return FButton; }
        }

        protected virtual InxSideButton CreateButton()
        { 
            return new nxSideButton();
        }


        protected virtual void OnButtonClick(object sender, EventArgs e)
        {
        }

        protected virtual void OnButtonMouseDown(object sender, MouseEventArgs e)
        {
            Focus();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            RealignButton();
        }

        protected void RealignButton()
        {
            // The button sits against the right edge and is vertically centred. Example: a 150×20
            // client area with a 17×18 button gives Left 133 and Top (20 - 18) / 2 = 1.
            FButton.Left = ClientRectangle.Width - FButton.Width ;
            FButton.Top = (ClientRectangle.Height - FButton.Height) / 2 ;
        }
    }
}
