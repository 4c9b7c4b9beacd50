using System;
using System.Runtime.InteropServices;
using System.Windows.Forms.VisualStyles;

namespace WelroNix
{
    /// <summary>
    /// Win32 calls used by the drawing helpers.
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateRectRgn(int left, int top, int right, int bottom);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        [DllImport("gdi32.dll")]
        public static extern int SelectClipRgn(IntPtr hdc, IntPtr hrgn);

        /// <summary>
        /// Whether visual styles are on for the application's windows.
        /// </summary>
        public static bool IsAppThemed()
        {
            return VisualStyleInformation.IsEnabledByUser && VisualStyleInformation.IsSupportedByOS;
        }
    }
}
