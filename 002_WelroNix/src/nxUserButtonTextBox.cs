/*
 * Text box that hosts a square side button against its right edge. The button comes from the
 * virtual CreateButton, and its MouseDown and Click go to virtual handlers that subclasses
 * override. RealignButton places it again on every resize.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelroNix
{
    [ToolboxItem(false)]
    public class nxUserButtonTextBox : nxTextBox
    {
        private InxSideButton FButton;

        public nxUserButtonTextBox() : base()
        {
            FButton = CreateButton();
            FButton.Parent = this;
            FButton.Visible = true;
            FButton.MouseDown +=new MouseEventHandler(OnButtonMouseDown);
            FButton.Click +=new EventHandler(OnButtonClick);
            RealignButton();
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
            
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            RealignButton();
        }

        protected void RealignButton()
        {
            // Skips while FButton is still unassigned during construction, or while Height is
            // zero.
            if (FButton != null && Height>0)
            {
                // The button is Height - 4 square and its right edge meets the client width:
                // Height 20 and ClientSize.Width 100 give Left 84 and Width 16.
                FButton.Left = ClientSize.Width - Height + 4;
                FButton.Top = 0;
                FButton.Width = Height - 4;
                FButton.Height = Height - 4;
                FButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                FButton.Visible = true;
            }
        }
    }
}
