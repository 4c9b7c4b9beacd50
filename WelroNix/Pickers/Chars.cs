namespace WelroNix
{
    /// <summary>
    /// The control characters that Ctrl+C, Ctrl+V and Ctrl+X type.
    /// </summary>
    public static class Chars
    {
        public const char CTRL_C = '\x3';
        public const char CTRL_V = '\x16';
        public const char CTRL_X = '\x18';
    }
}
