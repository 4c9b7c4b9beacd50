/*
 * A side button for the pickers that takes its width from the system and paints itself by drawing
 * into a bitmap sized from the button, then copying that bitmap to the screen.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace WelroNix
{
    [ToolboxItem(false)]
    public class nxPickerSideButton : nxUserSideButton
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the nxPickerSideButton class
        /// </summary>
        public nxPickerSideButton()
            : base()
        {
            // The width is the system's vertical scroll bar width, read once when the button is
            // made.
            Width = SystemInformation.VerticalScrollBarWidth;
        }

        #endregion Constructor

        #region Environment Settings
        private const int DFC_SCROLL = 3;
        private const int DFCS_INACTIVE = 0x0100;
        private const int DFCS_PUSHED = 0x0200;
        private const int DFCS_ADJUSTRECT = 0x2000;
        private const int DFCS_SCROLLCOMBOBOX = 0x0005;
        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics myGraphics = e.Graphics;
            var x = e.ClipRectangle.X;
            var y = e.ClipRectangle.Y;
            // The bitmap is three pixels wider and two taller than the button: a 17 by 20 button
            // gets a 20 by 22 bitmap.
            var LBtmap = new Bitmap(Width+3, Bounds.Height + 2);
            var mGraphics = Graphics.FromImage(LBtmap);
            mGraphics.DrawLine(Pens.Red, 1, 1, 18, 20);
            var r = new Rectangle();
            var newr = new Rectangle();
            r.X=(int)x;
            r.Y=(int)y;
            r.Width=(Width - x);
            r.Height=(Height - y);
            mGraphics.DrawImage(LBtmap, r,0,0,LBtmap.Width,LBtmap.Height, GraphicsUnit.Pixel ); 
            newr.X = 0;
            newr.Y = 0;
            // The bitmap's visible clip covers the whole bitmap, so r takes its size and the
            // bitmap is drawn unscaled at the clip rectangle's top-left corner.
            newr.Width = (int)mGraphics.VisibleClipBounds.Width;
            newr.Height = (int)mGraphics.VisibleClipBounds.Height;
            r.Width = newr.Width;
            r.Height = newr.Height;
            e.Graphics.DrawImage(LBtmap, r,0,0,LBtmap.Width,LBtmap.Height, GraphicsUnit.Pixel ); 
            mGraphics.Dispose();
            LBtmap.Dispose();
        }
    }
}
