/*
 * A plain side-button control that tracks a visual state (Normal, Selected while hovered, Pressed)
 * from mouse events and repaints whenever that state is set. The mouse overrides drive the state.
 * The explicit InxSideButton members forward the interface's events and properties to the matching
 * Control members, so the button can be driven through that interface.
 */
namespace WelroNix{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    
    [ToolboxItem( false )]
    public class nxUserSideButton : Control, InxSideButton
    {
        #region " Props "
        public nxButtonState State
        {
            get { return this.FState; }
            // Every assignment invalidates, even for an unchanged value. The mouse handlers
            // compare FState first, so an unchanged state causes no repaint.
            set { this.FState = value; this.Invalidate(); }
        }
        #endregion
        #region " Virtual Methods "
        #region " Mouse Handlers "

        protected override void OnMouseDown( MouseEventArgs e )
        {
            base.OnMouseDown( e );
            // A press is taken from Normal or from a hovered (Selected) button.
            if( FState != nxButtonState.Pressed )
            {
                this.State = nxButtonState.Pressed;
            }
        }

        protected override void OnMouseLeave( EventArgs e )
        {
            base.OnMouseLeave( e );
            if( FState != nxButtonState.Normal )
            {
                this.State = nxButtonState.Normal;
            }
        }

        protected override void OnMouseMove( MouseEventArgs e )
        {
            base.OnMouseMove( e );
            // While Pressed, moves are ignored, so dragging outside the bounds with the button
            // held keeps the Pressed state until release.
            if( FState != nxButtonState.Pressed )
            {
                if( this.ClientRectangle.Contains( e.X, e.Y ) )
                {
                    this.State = nxButtonState.Selected;
                }
            }
        }

        protected override void OnMouseUp( MouseEventArgs e )
        {
            base.OnMouseUp( e );
            // On release inside the bounds the state returns to Selected; outside it returns to Normal.
            if( FState != nxButtonState.Normal )
            {
                // For example, pressing, dragging outside and releasing ends at Normal, because
                // the release point fails this bounds test.
                if( this.ClientRectangle.Contains( e.X, e.Y ) )
                {
                    this.State = nxButtonState.Selected;
                }
                else
                {
                    this.State = nxButtonState.Normal;
                }
            }
        }
        #endregion
        
        #endregion

        #region " InxSideButton "
        /// <summary>
        /// Subscribing through the interface attaches the handler to the Control's own Click event,
        /// so both views raise the same handler.
        /// </summary>
        event System.EventHandler InxSideButton.Click
        {
            add { base.Click += value; }
            remove { base.Click -= value; }
        }

        event MouseEventHandler InxSideButton.MouseDown
        {
            add { base.MouseDown += value; }
            remove { base.MouseDown -= value; }
        }

        Control InxSideButton.Parent
        {
            get { return this.Parent; }
            set { this.Parent = value; }
        }

        bool InxSideButton.Visible
        {
            get { return this.Visible; }
            set { this.Visible = value; }
        }

        int InxSideButton.Width
        {
            get { return this.Width; }
            set { this.Width = value; }
        }

        /// <summary>
        /// Forwards the four values to Control.SetBounds as x, y, width and height.
        /// </summary>
        void InxSideButton.SetBounds( int f, int g, int h, int i )
        {
            this.SetBounds( f, g, h, i );
        }

        #endregion

        #region " Member Variables "
        private nxButtonState FState;
        public nxUserSideButton()
        {
        }
        #endregion
    }
}
