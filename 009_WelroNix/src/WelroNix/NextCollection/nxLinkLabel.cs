/*
 * Provides a focusable, double-buffered user control that keeps a small interaction state and
 * repaints whenever that state or an appearance property changes. Focus and mouse overrides move
 * the state among Normal, Focused and Hot, and every change goes through the State setter, which
 * invalidates the control. OnPaint picks FocusedStyle or HotStyle to match the state and draws the
 * Image at the top-left corner. Both style objects are created in the constructor, so they are
 * non-null unless a caller assigns null.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelroNix.NextCollection
{
    /// <summary>
    /// The bitmap resource name is resolved in the assembly and namespace of the type passed, here
    /// nxTextBox.
    /// </summary>
    [ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxLinkLabel.bmp")]
    public class nxLinkLabel : UserControl
    {
        private nxPaintStyle _FocusedStyle;
        private nxPaintStyle _HotStyle;
        private Image _Image;
        private nxLinkArea _LinkArea = nxLinkArea.ImageAndText;
        private nxButtonState _State = nxButtonState.Normal;

        public nxLinkLabel()
        {
            _FocusedStyle = new nxPaintStyle();
            _HotStyle = new nxPaintStyle();

            // With Opaque set, the framework skips painting the background, so OnPaint decides
            // every pixel.
            SetStyle(ControlStyles.Opaque, true);
            // Selectable lets the control take focus, which is what lets OnEnter and OnLeave reach
            // the Focused state.
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            Height = 20;
            Width = 100;
        }

        protected Point ContentLocation
        {
            get { return new Point(); }
        }

        protected Rectangle ContentRectangle
        {
            get { return new Rectangle(ContentLocation, ContentSize); }
        }

        protected Size ContentSize
        {
            get { return new Size(); }
        }

        [Category("State Styles"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public nxPaintStyle FocusedStyle
        {
            get { return _FocusedStyle; }
            set
            {
                _FocusedStyle = value;
                Invalidate();
            }
        }

        [Category("State Styles"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public nxPaintStyle HotStyle
        {
            get { return _HotStyle; }
            set
            {
                _HotStyle = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        public Image Image
        {
            get { return _Image; }
            set { _Image = value; Invalidate(); }
        }

        [DefaultValue(nxLinkArea.ImageAndText)]
        public nxLinkArea LinkArea
        {
            get { return _LinkArea; }
            set { _LinkArea = value; Invalidate(); }
        }

        /// <summary>
        /// Protected, and every assignment invalidates, so each state change is followed by a
        /// repaint with the matching style.
        /// </summary>
        protected nxButtonState State
        {
            get { return _State; }
            set { _State = value; Invalidate(); }
        }

        [Bindable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        /// <summary>
        /// Only Normal moves to Focused, so a control that is already Hot stays Hot when focus
        /// arrives.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (State == nxButtonState.Normal)
                State = nxButtonState.Focused;
        }

        /// <summary>
        /// Only Focused is cleared, so losing focus while Hot leaves the Hot state in place.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (State == nxButtonState.Focused)
                State = nxButtonState.Normal;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (State == nxButtonState.Hot)
                State = nxButtonState.Normal;
        }

        /// <summary>
        /// Only Normal becomes Hot, so Focused wins over hovering. For example, Tab in gives
        /// Focused, the mouse moving over it keeps Focused, and only OnLeave returns it to Normal.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (State == nxButtonState.Normal)
                State = nxButtonState.Hot;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            nxPaintStyle ps = null;
            // Normal has no case, so ps stays null and no paint style applies in that state.
            switch(State)
            {
                case nxButtonState.Focused:
                    ps = FocusedStyle;
                    break;
                case nxButtonState.Hot:
                    ps = HotStyle;
                    break;
            }

            // The image is drawn at its own pixel size at the origin and clipped to that
            // rectangle, never scaled to the control.
            if (Image != null)
                e.Graphics.DrawImageUnscaledAndClipped(Image, new Rectangle(0, 0, Image.Width, Image.Height));

            if (ps != null && ps.TextTransform == nxTextTransform.UpperCase)
            {
                string text = ps.TransformString(Text);
            }
        }
    }
}
