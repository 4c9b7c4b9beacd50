/*
 * Abstract base for cell views that holds the mouse-capture flag, the cell's client rectangle and
 * the owning control. Subclasses supply the painting through OnPaint.
 */
using System.Windows.Forms;

namespace WelroNix
{
    using System.Drawing;

    /// <summary>Base class that implements common methods and properties</summary>
    public abstract class nxControlView : InxControlView
    {
        #region Private
        private bool FCaptured;
        private Rectangle FClientRectangle;
        private Control FOwner;
        #endregion

        #region Public properties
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
        #endregion
        #region Public methods
        /// <summary>
        /// MemberwiseClone is a shallow copy, so the clone shares the same Owner control and any
        /// other referenced objects.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion
        /// <summary>Virtual. Override this to implement rendering</summary>
        public abstract void OnPaint(PaintEventArgs e, Color backColor, Color foreColor, object value);
    }
}
