/*
 * Supplies the small side button used by the pickers as a plain Control that satisfies
 * InxSideButton. Every interface member is implemented explicitly and forwards straight to the
 * matching Control member. As a result, code that holds only the interface still drives the real
 * control's click and mouse events, parent, visibility, width and bounds. nxPickerSideButton adds
 * only a default width taken from system metrics.
 */
namespace WelroNix
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    [ToolboxItem(false)]
    public class nxUserSideButton : Control, InxSideButton
    {
        /// <summary>
        /// Plain storage for State; setting it raises no event and triggers no repaint.
        /// </summary>
        private nxButtonState FState;

        public nxButtonState State
        {
            get
            {
                return this.FState;
            }
            set
            {
                this.FState = value;
            }
        }

        /// <summary>
        /// The mouse overrides only call the base handlers, so the standard MouseDown, MouseMove,
        /// MouseUp and MouseLeave events still fire for subscribers.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }

        protected override void OnMouseLeave(EventArgs e) => 
            base.OnMouseLeave(e);

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Adding or removing through the interface edits Control's own Click handler list, so the
        /// control's normal click raising reaches these handlers.
        /// </summary>
        event EventHandler InxSideButton.Click
        {
            add
            {
                base.Click += value;
            }
            remove
            {
                base.Click -= value;
            }
        }

        event MouseEventHandler InxSideButton.MouseDown
        {
            add
            {
                base.MouseDown += value;
            }
            remove
            {
                base.MouseDown -= value;
            }
        }

        Control InxSideButton.Parent
        {
            get
            {
                return this.Parent;
            }
            set
            {
                this.Parent = value;
            }
        }

        bool InxSideButton.Visible
        {
            get
            {
                return this.Visible;
            }
            set
            {
                this.Visible = value;
            }
        }

        int InxSideButton.Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
            }
        }

        /// <summary>
        /// Arguments are x, y, width and height in that order, as Control.SetBounds expects.
        /// </summary>
        void InxSideButton.SetBounds(int f, int g, int h, int i)
        {
            base.SetBounds(f, g, h, i);
        }
    }

    [ToolboxItem(false)]
    public class nxPickerSideButton : nxUserSideButton
    {
        private const int DFC_SCROLL = 3;
        private const int DFCS_INACTIVE = 0x100;
        private const int DFCS_PUSHED = 0x200;
        private const int DFCS_SCROLLCOMBOBOX = 5;
        private const int DFCS_ADJUSTRECT = 0x2000;

        public nxPickerSideButton()
        {
            // Width follows the system's vertical scroll bar width, so it scales with the user's
            // display settings; height is left to whoever lays the button out.
            base.Width = SystemInformation.VerticalScrollBarWidth;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
    }
}
