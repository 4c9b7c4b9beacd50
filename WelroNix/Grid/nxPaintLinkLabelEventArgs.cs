using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// What a view needs to draw the text of a row item as a link: where, which cell, and the
    /// rows the mouse is pressed on and over (-1 for none).
    /// </summary>
    public class nxPaintLinkLabelEventArgs : EventArgs
    {
        private int fColumn;
        private int fMouseDown;
        private int fMouseOver;
        private PaintEventArgs fPaintArgs;
        private Rectangle fRectangle;
        private int fRow;

        public nxPaintLinkLabelEventArgs(PaintEventArgs paintArgs, Rectangle rectangle, int row, int column, int mouseDown, int mouseOver)
        {
            fPaintArgs = paintArgs;
            fRectangle = rectangle;
            fRow = row;
            fColumn = column;
            fMouseDown = mouseDown;
            fMouseOver = mouseOver;
        }

        public int Column
        {
            get { return fColumn; }
        }

        public int MouseDown
        {
            get { return fMouseDown; }
        }

        public int MouseOver
        {
            get { return fMouseOver; }
        }

        public PaintEventArgs PaintArgs
        {
            get { return fPaintArgs; }
        }

        public Rectangle Rectangle
        {
            get { return fRectangle; }
        }

        public int Row
        {
            get { return fRow; }
        }
    }
}
