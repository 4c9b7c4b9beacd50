using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
	/// <summary>
	/// Measures text the way the controls draw it.
	/// </summary>
	public static class nxTextMeasurer
	{
		public static Size MeasureText(string text, Font font)
		{
			return TextRenderer.MeasureText(text, font);
		}
	}
}
