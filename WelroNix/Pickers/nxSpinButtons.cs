/*
 * Draws two scroll-bar arrow buttons stacked in one narrow control and turns a left press on
 * either half into a click event. OnMouseDown picks the half under the mouse, skips a disabled
 * one, marks it pressed and raises the event at once, so the click comes on press, not on release;
 * OnMouseUp clears the mark. The pressed mark and each button's Enabled flag feed StateOf, which
 * OnPaint uses to choose how each arrow is drawn, and changing either one repaints the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// The up and down buttons of an nxNumericUpDown, docked at the right of their parent. A
    /// click on an enabled button raises SpinButtonClickEvent with SpinButton.Up or Down.
    /// </summary>
    [ToolboxItem(false)]
    public class nxSpinButtons : Control
    {
        /// <summary>
        /// One of the two buttons: the upper or the lower half of the control.
        /// </summary>
        public class nxSpinButton
        {
            private readonly nxSpinButtons FOwner;
            /// <summary>
            /// Changing it invalidates the owning control, so the arrow redraws greyed out or
            /// normal.
            /// </summary>
            private bool FEnabled = true;

            internal nxSpinButton(nxSpinButtons owner)
            {
                this.FOwner = owner;
            }

            public bool Enabled
            {
                get { return this.FEnabled; }
                set
                {
                    if (this.FEnabled != value)
                    {
                        this.FEnabled = value;
                        this.FOwner.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Which half is drawn pushed; null when none is. It is set only by a left press on an
        /// enabled half.
        /// </summary>
        private SpinButton? FPressed;

        public nxSpinButtons()
        {
            this.Up = new nxSpinButton(this);
            this.Down = new nxSpinButton(this);
            // Not selectable, so pressing the buttons leaves the focus where it was.
            this.SetStyle(ControlStyles.Selectable, false);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.Width = SystemInformation.VerticalScrollBarWidth;
            this.Dock = DockStyle.Right;
            this.Cursor = Cursors.Default;
        }

        public event SpinButtonClickDelegate SpinButtonClickEvent;

        public nxSpinButton Up { get; private set; }

        public nxSpinButton Down { get; private set; }

        private Rectangle UpRectangle
        {
            get { return new Rectangle(0, 0, this.Width, this.Height / 2); }
        }

        private Rectangle DownRectangle
        {
            // The lower half takes the odd pixel: with Height 21 the upper half covers rows 0 to 9
            // and the lower half rows 10 to 20.
            get { return new Rectangle(0, this.Height / 2, this.Width, this.Height - this.Height / 2); }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            // Any point outside the upper rectangle counts as Down.
            SpinButton b = this.UpRectangle.Contains(e.Location) ? SpinButton.Up : SpinButton.Down;
            if (!(b == SpinButton.Up ? this.Up : this.Down).Enabled)
                return;
            this.FPressed = b;
            this.Invalidate();
            if (this.SpinButtonClickEvent != null)
                this.SpinButtonClickEvent(this, b);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Cleared when any mouse button is released, not only the left one.
            this.FPressed = null;
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            ControlPaint.DrawScrollButton(e.Graphics, this.UpRectangle, ScrollButton.Up, this.StateOf(SpinButton.Up, this.Up));
            ControlPaint.DrawScrollButton(e.Graphics, this.DownRectangle, ScrollButton.Down, this.StateOf(SpinButton.Down, this.Down));
        }

        private ButtonState StateOf(SpinButton b, nxSpinButton button)
        {
            if (!button.Enabled)
                return ButtonState.Inactive;
            // While nothing is pressed the nullable comparison is false, so both enabled arrows
            // draw Normal.
            return this.FPressed == b ? ButtonState.Pushed : ButtonState.Normal;
        }
    }
}
