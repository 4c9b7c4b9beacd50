/*
 * Draws one straight line through the middle of a user control, either horizontally or vertically,
 * using the colour and width held in an nxLineStyle. The constructor subscribes to the Change
 * event of the style it creates, so setting that style's Color or Width repaints the divider.
 * Setting Orientation also repaints it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing.Design;

namespace WelroNix.NextCollection
{
    public class nxDivider : UserControl
    {
        #region Fields (2) 

        nxLineStyle _LineStyle;
        nxOrientation _Orientation = nxOrientation.Horizontal;

        #endregion Fields 

        #region Constructors (1) 

        public nxDivider()
            : base()
        {
            _LineStyle = new nxLineStyle();
            // nxLineStyle raises Change from both its Color and Width setters, so either edit
            // leads to a repaint.
            _LineStyle.Change += new EventHandler(OnLineStyleChange);
        }

        #endregion Constructors 

        #region Public Properties (2) 

        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public nxLineStyle LineStyle
        {
            get { return _LineStyle; }
            set { _LineStyle = value; }
        }

        [DefaultValue(nxOrientation.Horizontal)]
        [Category("Appearance")]
        public nxOrientation Orientation
        {
            get { return _Orientation; }
            set
            {
                _Orientation = value;
                // Without this call the line keeps its old direction until something else causes a
                // repaint.
                Invalidate();
            }
        }

        #endregion Public Properties 

        #region Protected Methods (2) 

        protected void OnLineStyleChange(object sender, EventArgs e)
        {
            Invalidate();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_Orientation == nxOrientation.Horizontal)
            {
                // For a 100x20 client area the line runs from (0,10) to (100,10). Odd heights
                // round down, so a height of 21 also gives y = 10.
                Point pt1 = new Point(0, ClientRectangle.Height / 2);
                Point pt2 = new Point(ClientRectangle.Right, ClientRectangle.Height / 2);
                Pen pen = new Pen(_LineStyle.Color, _LineStyle.Width);
                e.Graphics.DrawLine(pen, pt1, pt2);
                // The pen wraps a GDI+ handle, so it is released once the line is drawn.
                pen.Dispose();
            }
            else
            {
                Point pt1 = new Point(ClientRectangle.Width / 2, 0);
                Point pt2 = new Point(ClientRectangle.Width / 2, ClientRectangle.Bottom);
                Pen pen = new Pen(_LineStyle.Color, _LineStyle.Width);
                e.Graphics.DrawLine(pen, pt1, pt2);
                pen.Dispose();
            }
        }

        #endregion Protected Methods 
    }
}
