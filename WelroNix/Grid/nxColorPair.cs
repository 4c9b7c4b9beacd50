using System.Drawing;

namespace WelroNix
{
    /// <summary>
    /// A back colour with the fore colour drawn on it.
    /// </summary>
    public class nxColorPair
    {
        private Color fBackColor;
        private Color fForeColor;

        public nxColorPair(Color backColor, Color foreColor)
        {
            fBackColor = backColor;
            fForeColor = foreColor;
        }

        public Color BackColor
        {
            get { return fBackColor; }
            set { fBackColor = value; }
        }

        public Color ForeColor
        {
            get { return fForeColor; }
            set { fForeColor = value; }
        }
    }
}
