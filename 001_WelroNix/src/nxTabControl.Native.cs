using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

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
        /// is drawn by the framework itself and no message reaches a native control: the tab
        /// messages are answered from the managed TabControl (GetTabRect for TCM_GETITEMRECT,
        /// DisplayRectangle for TCM_ADJUSTRECT), the others answer 0.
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
            if (!IsNative)
            {
                // TCM_ADJUSTRECT moves the rectangle by the page area's margins in the client
                // area: wParam 0 takes them off (window to display), any other value adds them
                // (display to window).
                TabControl tc = Control.FromHandle(hWnd) as TabControl;
                if (msg == TCM_ADJUSTRECT && tc != null)
                {
                    Rectangle c = tc.ClientRectangle, d = tc.DisplayRectangle;
                    int sign = wParam == 0 ? 1 : -1;
                    lParam.left += sign * (d.Left - c.Left);
                    lParam.top += sign * (d.Top - c.Top);
                    lParam.right -= sign * (c.Right - d.Right);
                    lParam.bottom -= sign * (c.Bottom - d.Bottom);
                }
                return IntPtr.Zero;
            }
            return SendMessageW(hWnd, msg, (IntPtr)wParam, ref lParam);
        }

        static IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam)
        {
            if (!IsNative)
            {
                // The block the caller reads back as a RECT takes the tab's rectangle for
                // TCM_GETITEMRECT, and is cleared for any other message.
                RECT rc = new RECT();
                TabControl tc = Control.FromHandle(hWnd) as TabControl;
                if (msg == TCM_GETITEMRECT && tc != null)
                {
                    Rectangle r = tc.GetTabRect(wParam);
                    rc.left = r.Left; rc.top = r.Top; rc.right = r.Right; rc.bottom = r.Bottom;
                }
                if (lParam != IntPtr.Zero)
                    Marshal.StructureToPtr(rc, lParam, false);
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
