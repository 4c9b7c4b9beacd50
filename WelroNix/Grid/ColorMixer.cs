using System;
using System.Drawing;

namespace WelroNix
{
    /// <summary>
    /// Colour arithmetic for the views.
    /// </summary>
    public static class ColorMixer
    {
        /// <summary>
        /// Adds amount to each of the red, green and blue parts, clamped to 0..255; a negative
        /// amount darkens.
        /// </summary>
        public static Color LightenColor(Color color, int amount)
        {
            return Color.FromArgb(color.A, Clamp(color.R + amount), Clamp(color.G + amount), Clamp(color.B + amount));
        }

        private static int Clamp(int value)
        {
            return Math.Max(0, Math.Min(255, value));
        }
    }
}
