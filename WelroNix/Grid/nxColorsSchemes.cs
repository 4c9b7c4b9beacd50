using System.Drawing;

namespace WelroNix
{
    /// <summary>
    /// The views' colours read from the active nxColorScheme; an unset scheme colour falls back to
    /// the system colour of the same element.
    /// </summary>
    public static class nxColorsSchemes
    {
        public static Color GetBackColor(nxColorElement element)
        {
            return Read(nxColorSchemeComponents.BackColor, SystemColors.Window);
        }

        public static Color GetForeColor(nxColorElement element)
        {
            return Read(nxColorSchemeComponents.ForeColor, SystemColors.WindowText);
        }

        public static Color GetHeaderColor(nxColorElement element)
        {
            return Read(nxColorSchemeComponents.ButtonFace, SystemColors.Control);
        }

        private static Color Read(nxColorSchemeComponents component, Color fallback)
        {
            Color color = nxColorScheme.GetSchemeComponent<Color>(component, fallback);
            return color.IsEmpty ? fallback : color;
        }
    }
}
