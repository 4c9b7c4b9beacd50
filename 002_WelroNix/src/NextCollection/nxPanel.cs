/*
 * A scrolling container that docks to fill its parent and repaints fully on resize. Anchor and
 * Dock are hidden from the property grid and IntelliSense. Their defaults are None and Fill, so
 * the designer serializes neither when left unchanged. The overridden bounds, location, parent and
 * size hooks only call the base.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
namespace WelroNix.NextCollection
{
	// A scrolling container control that fills its parent
	[Designer(typeof(nxPanelDesigner)), ToolboxItem(false)]
	public class nxPanel : ScrollableControl
	{
		// Ctor: NextCollection Panel
		public nxPanel()
		{
			// Matches the DefaultValue of Fill declared on Dock below.
			Dock = DockStyle.Fill;
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		/// <value>Bitwise combination of Anchor Style enum name, default Anchor.None</value>
		[DefaultValue(typeof(AnchorStyles), "None"), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override AnchorStyles Anchor
		{
			get { return base.Anchor; }
			set { base.Anchor = value; }
		}
		
		/// <value>nxPanel's Dock Style, default Dock.Fill</value>
		[DefaultValue(typeof(DockStyle), "Fill"), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override DockStyle Dock
		{ 
			get { return base.Dock; }
			set { base.Dock = value; }
		}

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{ base.SetBoundsCore(x, y, width, height, specified); }

		protected override void OnLocationChanged(EventArgs e)
		{ base.OnLocationChanged(e); }

		protected override void OnParentChanged(EventArgs e)
		{ base.OnParentChanged(e); }

		protected override void OnSizeChanged(EventArgs e)
		{ base.OnSizeChanged(e); }
	}
}
