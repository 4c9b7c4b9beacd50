using System;
using System.Runtime.InteropServices;

namespace WelroNix
{
    /// <summary>
    /// The messages nxTabControl sends to its native tab control.
    /// </summary>
    public partial class nxTabControl
    {
        enum WM
        {
            LBUTTONDOWN = 0x0201,
            LBUTTONUP = 0x0202,
            LBUTTONDBLCLK = 0x0203
        }

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        static extern IntPtr SendMessageW(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        static extern IntPtr SendMessageW(IntPtr hWnd, int msg, IntPtr wParam, ref RECT lParam);

        /// <summary>
        /// Only Windows has the native tab control behind TabControl; elsewhere (Mono) the control
        /// is drawn by the framework itself, no message reaches a native control and every send
        /// answers 0, with rectangles left empty.
        /// </summary>
        static bool IsNative
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        static IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            return IsNative ? SendMessageW(hWnd, msg, (IntPtr)wParam, (IntPtr)lParam) : IntPtr.Zero;
        }

        static IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, ref RECT lParam)
        {
            return IsNative ? SendMessageW(hWnd, msg, (IntPtr)wParam, ref lParam) : IntPtr.Zero;
        }

        static IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam)
        {
            if (!IsNative)
            {
                // The block the caller reads back as a RECT is cleared, so it reads an empty one.
                if (lParam != IntPtr.Zero)
                    Marshal.StructureToPtr(new RECT(), lParam, false);
                return IntPtr.Zero;
            }
            return SendMessageW(hWnd, msg, (IntPtr)wParam, lParam);
        }

        static IntPtr SendMessage(IntPtr hWnd, WM msg, int wParam, IntPtr lParam)
        {
            return SendMessage(hWnd, (int)msg, wParam, lParam);
        }
    }
}
