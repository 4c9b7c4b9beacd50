/*
 * Base for the small buttons at a picker's side. It tracks a hover and press state from mouse
 * events and repaints whenever that state changes. It also exposes Click, MouseDown, Parent,
 * Visible, Width and SetBounds through InxSideButton by passing each one to the matching Control
 * member. Every mouse handler leaves a Disabled state alone, so only a direct State write changes
 * it. nxPickerSideButton's OnPaint reads State to choose its frame.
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
        /// Backing field for State; it starts at the enum's default value.
        /// </summary>
        private nxButtonState FState;

        public nxUserSideButton()
        {
        }

        /// <summary>
        /// Handlers added through the interface land on Control's own Click, so they fire like any
        /// other Click handler.
        /// </summary>
        event EventHandler InxSideButton.Click
        {
            add
            {
                try
                {
                    base.Click += value;
                }
                catch
                {
                    throw;
                }
            }
            remove
            {
                try
                {
                    base.Click -= value;
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Handlers added through the interface land on Control's own MouseDown.
        /// </summary>
        event MouseEventHandler InxSideButton.MouseDown
        {
            add
            {
                try
                {
                    base.MouseDown += value;
                }
                catch
                {
                    throw;
                }
            }
            remove
            {
                try
                {
                    base.MouseDown -= value;
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// A change invalidates the control; writing the same value does nothing, so no needless
        /// repaint happens.
        /// </summary>
        public nxButtonState State
        {
            get
            {
                try
                {
                    return this.FState;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    if (this.FState != value)
                    {
                        this.FState = value;
                        this.Invalidate();
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Lets callers place the button through the interface using Control's SetBounds.
        /// </summary>
        void InxSideButton.SetBounds(int left, int top, int width, int height)
        {
            try
            {
                base.SetBounds(left, top, width, height);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// State changes before base.OnMouseDown raises MouseDown, so handlers already see Pressed.
        /// The right and middle buttons leave the state as it is.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                if ((e.Button == MouseButtons.Left) && (this.State != nxButtonState.Disabled))
                {
                    this.State = nxButtonState.Pressed;
                }
                base.OnMouseDown(e);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Leaving the button drops it back to Normal, even in the middle of a press.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            try
            {
                base.OnMouseLeave(e);
                if (this.State != nxButtonState.Disabled)
                {
                    this.State = nxButtonState.Normal;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// While the pointer is over the button it turns Hot. Moved outside, as in a drag with the
        /// button held, it returns to Normal.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            try
            {
                base.OnMouseMove(e);
                if (base.ClientRectangle.Contains(e.Location) && (this.State != nxButtonState.Disabled))
                {
                    if (this.State != nxButtonState.Hot)
                    {
                        this.State = nxButtonState.Hot;
                    }
                }
                else
                {
                    if (this.State != nxButtonState.Disabled)
                    {
                        this.State = nxButtonState.Normal;
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The extra Invalidate repaints even when State was already Hot and the setter skipped its
        /// own repaint.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            try
            {
                base.OnMouseUp(e);
                if (this.State != nxButtonState.Disabled)
                {
                    this.State = nxButtonState.Hot;
                    this.Invalidate();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Explicit InxSideButton members that pass straight through to Control.
        /// </summary>
        Control InxSideButton.Parent
        {
            get
            {
                try
                {
                    return base.Parent;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    base.Parent = value;
                }
                catch
                {
                    throw;
                }
            }
        }

        bool InxSideButton.Visible
        {
            get
            {
                try
                {
                    return base.Visible;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    base.Visible = value;
                }
                catch
                {
                    throw;
                }
            }
        }

        int InxSideButton.Width
        {
            get
            {
                try
                {
                    return base.Width;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    base.Width = value;
                }
                catch
                {
                    throw;
                }
            }
        }
    }
}
