using System.Collections.Generic;
using System.Drawing;

namespace WelroNix.NextCollection
{
    /// <summary>
    /// A border for GDIOUtils.DrawBorderStyle: the pen, the rectangle it frames and extra lines
    /// drawn with the same pen. Inside WelroNix.NextCollection this name hides the WinForms
    /// BorderStyle enum.
    /// </summary>
    public class BorderStyle
    {
        private List<LineStyle> _LineStyles = new List<LineStyle>();

        public Pen Color { get; set; }

        public Rectangle ModifyRectangle { get; set; }

        public List<LineStyle> LineStyles
        {
            get { return _LineStyles; }
        }
    }
}
