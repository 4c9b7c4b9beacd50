/*
 * Hosts a side button inside the text box, created by the overridable CreateButton, parented to
 * the box and kept at its right edge on every resize. Its mouse-down and click go to virtual
 * handlers for subclasses.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using WelroNix;
using WelroNix.NorsaLia;

namespace WelroNix
{

    [ToolboxItem(false)]
    public class nxUserButtonTextBox : nxTextBox
    {
        internal InxSideButton Button
        {
            get
            {
                return FButton;
            }
        }

        InxSideButton FButton;

        public nxUserButtonTextBox()
            : base()
        {
            // CreateButton is virtual and called from this constructor, so a subclass override
            // runs before the subclass's own constructor body.
            FButton = CreateButton();
            FButton.Parent = this;
            FButton.Visible = true;
            FButton.MouseDown += new MouseEventHandler(OnButtonMouseDown);
            FButton.Click += new EventHandler(OnButtonClick);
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
        }

        protected override void OnResize(EventArgs e)
        {
            RealignButton();
            base.OnResize(e);
        }

        protected void RealignButton()
        {
            if (FButton != null)
            {
                // Insets the client area 1 pixel on each side and keeps a ButtonWidth strip at its
                // right. A 100×20 client with ButtonWidth 16 gives bounds X=83, Y=1, 16×18.
                Rectangle r = this.ClientRectangle;
                InxSideButton b = FButton as InxSideButton;
                r.Inflate(-1, -1);
                r.X = r.Right - b.ButtonWidth;
                r.Width = b.ButtonWidth;
                FButton.Bounds = r;
            }
        }

    }
}
