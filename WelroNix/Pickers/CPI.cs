using System.Runtime.InteropServices;

namespace WelroNix
{
    /// <summary>
    /// Calls into the platform.
    /// </summary>
    public static class CPI
    {
        /// <summary>
        /// System metrics.
        /// </summary>
        public static class SM
        {
            [DllImport("user32.dll")]
            public static extern int GetSystemMetrics(int index);
        }
    }
}
