namespace WelroNix.NorsaLia
{
    /// <summary>
    /// Window message numbers of the Windows headers that nxMouseGestureRecognizer filters on.
    /// </summary>
    public static class Consts
    {
        public const int WM_MOUSEFIRST = 0x0200;
        public const int WM_LBUTTONDOWN = 0x0201;
        public const int WM_LBUTTONUP = 0x0202;
        public const int WM_RBUTTONDOWN = 0x0204;
        public const int WM_RBUTTONUP = 0x0205;
        public const int WM_MBUTTONDOWN = 0x0207;
        public const int WM_MBUTTONUP = 0x0208;
    }
}
