using System.Drawing;

namespace WelroNix.NextCollection
{
    /// <summary>
    /// Default art of the NextCollection controls.
    /// </summary>
    public static class Defaults
    {
        public static class Images
        {
            private static Bitmap _Internet256;

            /// <summary>
            /// The glyph nxMessagePanel shows while none is set, loaded once from the embedded
            /// resources.
            /// </summary>
            public static Bitmap Internet256
            {
                get
                {
                    if (_Internet256 == null)
                        _Internet256 = new Bitmap(typeof(Defaults).Assembly.GetManifestResourceStream("WelroNix.Resources.Images.Internet256.bmp"));
                    return _Internet256;
                }
            }
        }
    }
}
