using System;

namespace WelroNix
{
    /// <summary>
    /// Facts about the process that the bar views lay out by.
    /// </summary>
    public static class nxBarGrid
    {
        /// <summary>
        /// Whether the process runs as 64-bit.
        /// </summary>
        public static bool Is64Bit
        {
            get { return Environment.Is64BitProcess; }
        }
    }
}
