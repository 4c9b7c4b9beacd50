using System;

namespace WelroNix
{
    /// <summary>
    /// Tells a column which of its parts (header or footer) changed, and which area to redraw.
    /// </summary>
    public class ColumnPartEventArgs : EventArgs
    {
        private readonly nxColumnPart FPart;
        private readonly nxColumnArea FArea;

        public ColumnPartEventArgs(nxColumnPart part, nxColumnArea area)
        {
            FPart = part;
            FArea = area;
        }

        public nxColumnPart Part
        {
            get { return FPart; }
        }

        public nxColumnArea Area
        {
            get { return FArea; }
        }
    }
}
