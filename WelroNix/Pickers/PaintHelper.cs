using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// Painting of the non-client frame of the drop-downs.
    /// </summary>
    public static class PaintHelper
    {
        [DllImport("user32.dll")]
        private static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);

        /// <summary>
        /// Draws a one-pixel square frame round the window for WM_NCPAINT: dark while the window is
        /// active, light otherwise.
        /// </summary>
        public static void DrawSquareBorder(ref Message msg, IntPtr handle, bool active)
        {
            RECT rc;
            GetWindowRect(handle, out rc);
            IntPtr hdc = GetWindowDC(handle);
            try
            {
                using (Graphics g = Graphics.FromHdc(hdc))
                using (Pen pen = new Pen(active ? SystemColors.ControlDark : SystemColors.ControlLight))
                {
                    g.DrawRectangle(pen, 0, 0, rc.right - rc.left - 1, rc.bottom - rc.top - 1);
                }
            }
            finally
            {
                ReleaseDC(handle, hdc);
            }
            msg.Result = IntPtr.Zero;
        }
    }
}
