using System;
using System.Drawing;

namespace WelroNix
{
    /// <summary>
    /// The font a font picker handed back.
    /// </summary>
    public class nxFontEventArgs : EventArgs
    {
        public Font Value { get; set; }
    }
}
