using System.Runtime.InteropServices;

namespace WelroNix
{
    /// <summary>
    /// The scroll bar state in the layout of the Win32 SCROLLINFO structure.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ScrollInfo
    {
        public int cbSize;
        public int fMask;
        public int nMin;
        public int nMax;
        public int nPage;
        public int nPos;
        public int nTrackPos;
    }
}
