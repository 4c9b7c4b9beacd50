using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing.Design;

namespace WelroNix
{
    [ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxButton.bmp")]
    public class nxButton : UserControl
    {
        /// <summary>
        /// Every property setter below calls Invalidate so the control repaints with the new state.
        /// </summary>
        private DisplayMode FDisplayMode = DisplayMode.TextAndImage;
        private ContentAlignment FAlignment = ContentAlignment.MiddleCenter;
        private Bitmap FGlyph;
        private Boolean FPressed = false;
        private Boolean FHover = false;

        public nxButton()
        {
        }

        public ContentAlignment Alignment
        {
            get { return FAlignment; }
            set
            {
                FAlignment = value;
                Invalidate();
            }
        }
        public DisplayMode DisplayMode
        {
            get { return FDisplayMode; }
            set
            {
                FDisplayMode = value;
                Invalidate();
            }
        }
        [Editor(typeof(BitmapEditor), typeof(UITypeEditor))]
        public Bitmap Glyph
        {
            get { return FGlyph; }
            set
            {
                FGlyph = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Set true on any mouse move and false only when the mouse leaves.
        /// </summary>
        protected bool Hot
        {
            get { return FHover; }
            set
            {
                FHover = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Tracks the mouse button from down to up so painting can show a pressed face.
        /// </summary>
        protected bool Pressed
        {
            get { return FPressed; }
            set
            {
                FPressed = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Browsable makes the inherited Text show in the property grid, and setting it repaints.
        /// </summary>
        [Browsable(true)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Pressed = true;
            base.OnMouseDown(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            Hot = false;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            Hot = true;
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            Pressed = false;
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Nothing is drawn here and base.OnPaint is not called, so no Paint event handlers run.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // nxButton
            // 
            this.Name = "nxButton";
            this.ResumeLayout(false);

        }
    }
}
