using System.ComponentModel;
using System.Drawing;

namespace WelroNix.NextCollection
{
	// The layout half of nxFlipPanel: where the flip button and the header text lie, and what the
	// designer paints with.
	public partial class nxFlipPanel
	{
		private Color _HighlightColor = SystemColors.Highlight;

		public nxFlipPanel()
		{
			// ButtonSize takes its width from DockPadding.Right, so the button starts square.
			DockPadding.Right = HeaderHeight;
		}

		[Browsable(false)]
		public Rectangle DisplayRect {
			get { return FlipContent.Bounds; }
		}

		public Color HighlightColor {
			get { return _HighlightColor; }
			set { _HighlightColor = value; }
		}

		[Browsable(false)]
		public Brush PanelBackgroundBrush {
			get { return new SolidBrush(BackColor); }
		}

		/// <summary>
		/// The flip button closes the header on the right.
		/// </summary>
		protected Rectangle GetButtonRect()
		{
			return new Rectangle(HeaderRectangle.Right - ButtonSize.Width, 0, ButtonSize.Width, ButtonSize.Height);
		}

		/// <summary>
		/// The header left of the flip button.
		/// </summary>
		protected Rectangle GetHeaderRect()
		{
			return new Rectangle(0, 0, HeaderRectangle.Width - ButtonSize.Width, HeaderHeight);
		}
	}
}
