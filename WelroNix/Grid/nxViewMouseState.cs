using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// Where the mouse is over a row view, read when asked: the header column under it and the
    /// row it is over or pressed on; -1 stands for none.
    /// </summary>
    public class nxViewMouseState
    {
        private readonly nxRowGridView fView;

        public nxViewMouseState(nxRowGridView view)
        {
            fView = view;
        }

        /// <summary>
        /// The row the left button is held down on.
        /// </summary>
        public int MouseDown
        {
            get { return (Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left ? MouseOver : -1; }
        }

        /// <summary>
        /// The column whose header the mouse is over.
        /// </summary>
        public int MouseOnHeader
        {
            get
            {
                Point location = Location;
                if (!fView.HeaderRectangle.Contains(location))
                    return -1;
                nxUserColumn column = fView.GetColumnAt(location);
                return column != null ? column.Index : -1;
            }
        }

        /// <summary>
        /// The row the mouse is over.
        /// </summary>
        public int MouseOver
        {
            get { return fView.GetRowAt(Location); }
        }

        private Point Location
        {
            get { return fView.GridControl.PointToClient(Control.MousePosition); }
        }
    }
}
