/*
 * Draws the arrow button beside a picker's box. Its width follows the system's scroll-bar width.
 * Each paint renders the frame for the button's state and a small blue down-pointing triangle into
 * an off-screen bitmap, then copies that bitmap onto the control in one call.
 */
namespace WelroNix
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    [ToolboxItem(false)]
    public class nxPickerSideButton : nxUserSideButton
    {
        private const int DFCS_ADJUSTRECT = 0x2000;
        private const int DFCS_INACTIVE = 0x100;
        private const int DFCS_PUSHED = 0x200;
        private const int DFCS_SCROLLCOMBOBOX = 5;
        private const int DFC_SCROLL = 3;

        public nxPickerSideButton()
        {
            // Same width as a vertical scroll bar.
            base.Width = SystemInformation.VerticalScrollBarWidth;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                // A Bitmap cannot be made with a zero or negative size, so a collapsed button
                // draws nothing.
                if ((base.Width > 0) && (base.Height > 0))
                {
                    using (Bitmap image = new Bitmap(base.Width, base.Height))
                    {
                        using (Graphics graphics = Graphics.FromImage(image))
                        {
                            Rectangle rectangle;
                            // Two pixels smaller than the control. The normal, hot and disabled
                            // frames shrink by one more, while the pressed look shifts 2 right and
                            // 1 down.
                            rectangle = new Rectangle(0, 0, base.Width - 2, base.Height - 2);
                            switch (base.State)
                            {
                                case nxButtonState.Normal:
                                    rectangle.Width--;
                                    rectangle.Height--;
                                    graphics.FillRectangle(SystemBrushes.Control, rectangle);
                                    ControlPaint.DrawBorder3D(graphics, rectangle, Border3DStyle.Raised);
                                    break;

                                case nxButtonState.Hot:
                                    rectangle.Width--;
                                    rectangle.Height--;
                                    graphics.FillRectangle(SystemBrushes.Control, rectangle);
                                    ControlPaint.DrawBorder3D(graphics, rectangle, Border3DStyle.Flat);
                                    break;

                                case nxButtonState.Down:
                                    rectangle.Y++;
                                    rectangle.X += 2;
                                    graphics.FillRectangle(SystemBrushes.Control, rectangle);
                                    ControlPaint.DrawComboButton(graphics, rectangle, ButtonState.Pushed);
                                    break;

                                case nxButtonState.Disabled:
                                    rectangle.Width--;
                                    rectangle.Height--;
                                    graphics.FillRectangle(SystemBrushes.Control, rectangle);
                                    ControlPaint.DrawBorder3D(graphics, rectangle, Border3DStyle.Flat);
                                    break;
                            }
                            // Centres a triangle 6 wide and 2 high. For a 17 by 21 button in the
                            // normal state the rectangle is 14 by 18, so x = (14 - 8) / 2 = 3 and
                            // y = 9, and the points are (3,7), (9,7) and (6,9).
                            int x = (rectangle.Width - 8) / 2;
                            int y = rectangle.Height / 2;
                            Brush blue = Brushes.Blue;
                            Point[] points = new Point[] { new Point(x, y - 2), new Point(x + 6, y - 2), new Point(x + 3, y) };
                            graphics.FillPolygon(blue, points);
                            graphics.Dispose();
                        }
                        // Copying the finished image in one call keeps a partly drawn button from
                        // showing.
                        e.Graphics.DrawImageUnscaled(image, 0, 0);
                    }
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
