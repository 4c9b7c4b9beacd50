namespace WelroNix
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The capture, message and trace helpers the scroll control calls, done through the control
    /// itself so they work wherever Windows Forms runs.
    /// </summary>
    public partial class nxScrollControl
    {
        /// <summary>
        /// Sends the mouse input of the window to the control that owns it.
        /// </summary>
        protected static void SetCapture(IntPtr hWnd)
        {
            Control control = Control.FromHandle(hWnd);
            if (control != null)
                control.Capture = true;
        }

        protected void ReleaseCapture()
        {
            Capture = false;
        }

        /// <summary>
        /// Delivers the message straight to this control's window procedure when it is addressed
        /// to this control.
        /// </summary>
        protected void SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            if (hWnd == Handle)
            {
                Message message = Message.Create(hWnd, msg, wParam, lParam);
                WndProc(ref message);
            }
        }

        /// <summary>
        /// Trace output of the scroll control, written to the debug listeners.
        /// </summary>
        private static class Debug
        {
            public static void Trace(string message)
            {
                System.Diagnostics.Debug.WriteLine(message);
            }
        }
    }
}
