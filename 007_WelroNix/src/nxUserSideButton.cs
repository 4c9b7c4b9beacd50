/*
 * A small button inside a picker that reports its presses to its parent. Mouse events move State
 * between Normal, Down and Up. Each transition is forwarded through InxSideButtonOwner when the
 * parent implements it, and State only repaints on a real change. The explicit InxSideButton
 * members forward to the matching Control members, and nxPickerSideButton sizes itself like a
 * vertical scroll bar.
 */
using WelroNix.NorsaLia;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace WelroNix
{
    [ToolboxItem(false)]
    public class nxUserSideButton : Control, InxSideButton
    {
        #region Public Properties

        public nxButtonState State
        {
            get
            {
                return FState;
            }
            set
            {
                // Repaints only on a change, so repeated mouse moves that set the same state cost
                // nothing.
                if (FState != value)
                {
                    FState = value;
                    Invalidate(false);
                }
            }
        }

        #endregion Public Properties

        #region Event Handling Methods

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Without an owner parent nothing happens here, not even the Down state.
            InxSideButtonOwner parent = Parent as InxSideButtonOwner;
            if (parent != null)
            {
                State = nxButtonState.Down;
                parent.setSidebuttonState(this);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            InxSideButtonOwner parent = Parent as InxSideButtonOwner;
            if (parent != null)
            {
                State = nxButtonState.Normal;
                parent.SideButtonMouseLeave(this);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            InxSideButtonOwner parent = Parent as InxSideButtonOwner;
            if (parent != null)
            {
                // Windows Forms captures the mouse on press, so while the button is held, dragging
                // out shows Normal and dragging back in shows Down again.
                if (Capture)
                {
                    if (ClientRectangle.Contains(e.Location))
                    {
                        State = nxButtonState.Down;
                        parent.setSidebuttonState(this);
                    }
                    else
                    {
                        State = nxButtonState.Normal;
                        parent.SideButtonMouseLeave(this);
                    }
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            InxSideButtonOwner parent = Parent as InxSideButtonOwner;
            // The click is decided by where the button is released: inside gives Up and
            // SideButtonClick, outside gives Normal. Unlike the other handlers, State changes here
            // even when there is no owner parent.
            if (ClientRectangle.Contains(e.Location))
            {
                State = nxButtonState.Up;
                if (parent != null)
                    parent.SideButtonClick(this);
            }
            else
            {
                State = nxButtonState.Normal;
                if (parent != null)
                    parent.SideButtonMouseLeave(this);
            }
        }

        #endregion Event Handling Methods
        private nxButtonState FState;
        /// <summary>
        /// Explicit interface members route the InxSideButton view onto the inherited Control
        /// events and properties.
        /// </summary>
        event EventHandler InxSideButton.Click { add => Click += value; remove => Click -= value; }
        event MouseEventHandler InxSideButton.MouseDown { add => MouseDown += value; remove => MouseDown -= value; }
        Control InxSideButton.Parent { get => Parent; set => Parent = value; }
        bool InxSideButton.Visible { get => Visible; set => Visible = value; }
        int InxSideButton.Width { get => Width; set => Width = value; }
        void InxSideButton.SetBounds(int x, int y, int width, int height) => SetBounds(x, y, width, height);
    }

    [ToolboxItem(false)]
    public class nxPickerSideButton : nxUserSideButton
    {
        #region Construction
        public nxPickerSideButton()
        {
            // Matches the system's vertical scroll bar width.
            Width = SystemInformation.VerticalScrollBarWidth;
        }
        #endregion

        #region Fields

        private const int DFCS_ADJUSTRECT = 0x2000;

        private const int DFCS_INACTIVE = 0x0100;

        private const int DFCS_PUSHED = 0x0200;

        private const int DFCS_SCROLLCOMBOBOX = 0x0005;

        private const int DFC_SCROLL = 3;

        #endregion Fields

        #region Event Handling Methods

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
        #endregion Event Handling Methods
    }
}
