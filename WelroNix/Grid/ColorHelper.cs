using System.Drawing;

namespace WelroNix
{
    /// <summary>
    /// Colour arithmetic for the column views.
    /// </summary>
    public static class ColorHelper
    {
        /// <summary>
        /// Mixes two colours: amount 0 gives color, 1 gives with, 0.4 takes 40% of with.
        /// </summary>
        public static Color Blend(Color color, Color with, double amount)
        {
            return Color.FromArgb(
                (int)(color.A + (with.A - color.A) * amount),
                (int)(color.R + (with.R - color.R) * amount),
                (int)(color.G + (with.G - color.G) * amount),
                (int)(color.B + (with.B - color.B) * amount));
        }
    }
}
