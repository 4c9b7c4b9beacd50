/*
 * Abstract base for lightweight views that draw inside a host control. It holds the owner control,
 * the view's rectangle and a mouse-capture flag, and leaves OnPaint to subclasses. Clone makes a
 * memberwise shallow copy, so reference fields such as Owner are shared with the original.
 */
namespace WelroNix
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public abstract class nxControlView : InxControlView, InxView, ICloneable
    {
        private bool FCaptured;
        private Rectangle FClientRectangle;
        private Control FOwner;

        public abstract void OnPaint( PaintEventArgs e, Color backColor, Color foreColor, object value );

        public bool Captured
        {
            get { return FCaptured; }
            set { FCaptured = value; }
        }

        public Rectangle ClientRectangle
        {
            get { return FClientRectangle; }
            set { FClientRectangle = value; }
        }

        public Control Owner
        {
            get { return FOwner; }
            set { FOwner = value; }
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
