/*
 * A nxTextBox with a side button placed inside its right edge. The constructor creates the button
 * through the virtual CreateButton and routes its MouseDown and Click to virtual handlers that do
 * nothing unless overridden. RealignButton runs again after every resize.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using WelroNix.NextResources;

namespace WelroNix
{
    [ToolboxItem(false)]
    public class nxUserButtonTextBox : nxTextBox
    {
        private InxSideButton FButton;
  
        public nxUserButtonTextBox()
        {
            // CreateButton is virtual, so a derived override runs here, before the derived
            // constructor body.
            FButton = CreateButton();
            FButton.Parent = this;
            FButton.Visible = true;     
            FButton.MouseDown += OnButtonMouseDown;
            FButton.Click += OnButtonClick;
        }    

        internal InxSideButton Button
        {
            get { return FButton; }
        }

        protected virtual InxSideButton CreateButton()
        {
            return new nxButton(null);
        }

        protected virtual void OnButtonClick(object sender, EventArgs e)
        {
            
        }

        protected virtual void OnButtonMouseDown(object sender, MouseEventArgs e)
        {

        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            RealignButton();
        }

        protected void RealignButton()
        {
            // The button is 16 pixels wide, ends 3 pixels inside the right edge and leaves 3
            // pixels above and below. Example: a 100×20 client area gives Rectangle(81, 3, 16,
            // 14).
            FButton.Bounds = new Rectangle(ClientRectangle.Right - 19, 3, 16, ClientRectangle.Height - 6);
        }
    }
}
