/*
 * A plain control that serves as a picker side button: it stores its state, passes mouse handling
 * to Control, and maps the side-button events and members onto the control's own.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace WelroNix
{
    [ToolboxItem(false)]
    public class nxUserSideButton : Control, InxSideButton
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the nxUserSideButton class.
        /// </summary>
        public nxUserSideButton()
            : base() { }

        #endregion Constructor

        #region Interface Members        

        /// <summary>
        /// Gets or Sets the State of the nxUserSideButton
        /// </summary>
        public nxButtonState State
        {
            get { return FState; }
            set { FState = value; }
        }
        #endregion

        #region Protected Members
        /// <summary>
        /// Each mouse override only calls the base, so Control still raises the matching events.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }

        #endregion

        private nxButtonState FState;

        /// <summary>
        /// Handlers added through the interface are attached to the control's own Click and
        /// MouseDown events.
        /// </summary>
        event EventHandler InxSideButton.Click
        {
            add { Click += value; }
            remove { Click -= value; }
        }

        event MouseEventHandler InxSideButton.MouseDown
        {
            add { MouseDown += value; }
            remove { MouseDown -= value; }
        }

        /// <summary>
        /// Through the interface these members only read; a value given to a setter, or to
        /// SetBounds, is dropped, so size and placement must be set on the control itself.
        /// </summary>
        Control InxSideButton.Parent { get { return Parent; } set { } }
        bool InxSideButton.Visible { get { return Visible; } set { } }
        int InxSideButton.Width { get { return Width; } set { } }
        void InxSideButton.SetBounds(int f, int g, int h, int i) { }
    }
}
