// Divider control, split nicely controls with only one line between them, content is yeild to siblings
// 
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace WelroNix.NextCollection
{
	//
	public class nxDivider : System.Windows.Forms.UserControl
	{
		public nxDivider():base()
		{
			// nxLineStyle defaults to a black line 1 pixel wide.
			_LineStyle = new nxLineStyle();
		}
		private nxLineStyle _LineStyle;
		/// <summary>
		/// Gets or sets the line style used by the rule
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Appearance")]
		public nxLineStyle LineStyle
		{
			get { return _LineStyle; }
			set
			{
				if (_LineStyle != value)
				{
					// Unhook the old style first so its later changes stop repainting this
					// control.
					if (_LineStyle != null)
						_LineStyle.Change -= OnLineStyleChange;
					_LineStyle = value;
					if (_LineStyle != null)
						_LineStyle.Change += OnLineStyleChange;
					// true also invalidates child controls.
					this.Invalidate(true);
				}
			}
		}
		protected void OnLineStyleChange(object sender, EventArgs e)
		{
			this.Invalidate(true);
		}
		//
		private nxOrientation _Orientation = nxOrientation.Horizontal;
		[Category("Appearance")]
		[DefaultValue(nxOrientation.Horizontal)]
		public nxOrientation Orientation
		{
			get { return _Orientation; }
			set
			{
				if (_Orientation != value)
				{
					_Orientation = value;
					this.Invalidate(true);
				}
			}
		}
		// draw control graphics, reposition if necessary
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics gd = e.Graphics;
			//
			gd.FillRectangles(new SolidBrush(_LineStyle.Color), new Rectangle[] {
				new Rectangle(this.ClientRectangle.Left,
				this.ClientRectangle.Top,
				_Orientation == nxOrientation.Vertical ? _LineStyle.Width : this.ClientRectangle.Width,
				_Orientation == nxOrientation.Horizontal ? _LineStyle.Width : this.ClientRectangle.Height)});
			//
			base.OnPaint(e);
		}
	}
}
