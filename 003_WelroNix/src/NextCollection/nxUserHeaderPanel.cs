/*
 * Provides a base UserControl for panels with a header strip across the top and a content child,
 * FlipContent, below it. Header settings are kept in fields whose setters invalidate the control.
 * HeaderHeight also copies its value into the content's TopSize through UpdateContentBounds, which
 * OnResize runs again on every resize. OnPaint passes HeaderRectangle to the virtual
 * OnPaintHeader, empty here, which subclasses override to draw the header, while mouse movement
 * and leaving update HeaderState. nxContentPanelDesigner gives the panel parent-designer behaviour
 * with drag and drop turned off.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Security.Permissions;

	namespace WelroNix.NextCollection
{
	#region nxUserHeaderPanel
    [System.ComponentModel.ToolboxItem(false), Designer(typeof(nxContentPanelDesigner))]
    public partial class nxUserHeaderPanel : System.Windows.Forms.UserControl
	{
		#region Declarations
		/// <summary>
		/// Default header height in pixels, also used as the HeaderHeight DefaultValue.
		/// </summary>
		private const int		szHeaderHeight = 18;

		private nxHeaderPanelContent _Content;
		private bool				_HotTrack = false;
		private System.Drawing.Image _Image;

		private bool				FDividerLine = false;
		private Color				FDividerLineColor = SystemColors.GrayText;
		private nxImagePosition		FGlyphPosition = nxImagePosition.Before;

		private Font				FHeaderFont;
		private Color				FHeaderForeColor = SystemColors.ControlText;
		private int					FHeaderIndent = 4;
		private nxButtonState		FHeaderState = nxButtonState.Normal;
		private string				FHeaderText;
		private Color				FHeaderBackColor = SystemColors.ButtonFace;
		private int					FHeaderHeight = szHeaderHeight;
		private nxHeaderLayout FHeaderLayout = nxHeaderLayout.LeftToRight;
		private nxFlipHeaderStyle	FHeaderStyle = nxFlipHeaderStyle.Solid;
		#endregion



		public nxUserHeaderPanel()
		{
			// Must run first: _Content is dereferenced below, so it has to be assigned by this
			// point.
			this.InitializeComponent();

			// Opaque stops the framework from painting the background, leaving it to OnPaint;
			// OptimizedDoubleBuffer draws off-screen to avoid flicker.
			SetStyle(ControlStyles.Opaque, true);
			SetStyle(ControlStyles.Selectable, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

			UpdateContentBounds();
			// Any resize of the content repaints the whole panel.
			_Content.Resize += new EventHandler(OnContentResize);
			BackColor = SystemColors.Window;
			// A bold copy of the control's font at construction; later Font changes do not update
			// it.
			FHeaderFont = new Font(this.Font, FontStyle.Bold);
		}

		private void OnContentResize(object sender, EventArgs e)
		{
			Invalidate();
		}

		#region Properties
		[DefaultValue(false)]
		[Category("Divider")]
		public bool DividerLine
		{
			get { return FDividerLine; }
			set
			{
				FDividerLine =  value;
				Invalidate();
			}
		}
		[Category("Divider")]
		public Color DividerLineColor
		{
			get { return FDividerLineColor; }
			set
			{
				FDividerLineColor =  value;
				Invalidate();
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Container")]
		public nxHeaderPanelContent FlipContent 
		{
			get { return _Content; }
		}

		[Category("Glyph")]
		[DefaultValue(nxImagePosition.Before)]
		public nxImagePosition ImagePosition
		{
			get { return FGlyphPosition; }
			set
			{
				FGlyphPosition = value;
				Invalidate();
			}
		}
		[Category("Header")]
		public Color HeaderBackColor
		{
			get { return FHeaderBackColor; }
			set
			{
				FHeaderBackColor = value;
				Invalidate();
			}
		}
		[Category("Header")]
		public Font HeaderFont
		{
			get { return FHeaderFont; }
			set
			{
				FHeaderFont = value;
				Invalidate();
			}
		}
		[Category("Header")]
		public Color HeaderForeColor
		{
			get { return FHeaderForeColor; }
			set
			{
				FHeaderForeColor = value;
				Invalidate();
			}
		}
		[DefaultValue(szHeaderHeight)]
		[Category("Header")]
		public int HeaderHeight
		{
			get { return FHeaderHeight; }
			// Changing the height also updates the content's TopSize through UpdateContentBounds
			// before repainting.
			set
			{
				FHeaderHeight = value;
				UpdateContentBounds();
				Invalidate();
			}
		}
		[Category("Header")]
		[DefaultValue(4)]
		public int HeaderIndent
		{
			get { return FHeaderIndent; }
			set
			{
				FHeaderIndent = value;
				Invalidate();
			}
		}

		[DefaultValue(nxHeaderLayout.LeftToRight)]
		[Category("Header")]
		public nxHeaderLayout HeaderLayout
		{
			get { return FHeaderLayout; }
			set
			{
				FHeaderLayout = value;
				Invalidate();
			}
		}

		[Browsable(false)]
		public Rectangle HeaderRectangle
		{
			// One pixel shorter than HeaderHeight: with 18 the rectangle covers y 0 to 16, so a
			// point at y = 17 is outside for hit tests.
			get { return new Rectangle(0, 0, Width, FHeaderHeight - 1); }
		}
		protected nxButtonState HeaderState
		{
			get { return FHeaderState; }
			// Setting the state invalidates the whole control, not only the header.
			set { FHeaderState = value; Invalidate(); }
		}
		[Category("Header")]
		[DefaultValue(nxFlipHeaderStyle.Solid)]
		public nxFlipHeaderStyle HeaderStyle
		{
			get { return FHeaderStyle; }
			set
			{
				FHeaderStyle = value;
				Invalidate();
			}
		}
		[Category("Header")]
		public string HeaderText
		{
			get { return FHeaderText; }
			set
			{
				FHeaderText = value;
				Invalidate();
			}
		}
		[Category("Header")]
		[DefaultValue(false)]
		public bool HotTrack
		{
			get { return _HotTrack; }
			set
			{
				_HotTrack = value;
				Invalidate();
			}
		}
		[Category("Header")]
		public Image Image
		{
			get { return _Image; }
			set
			{
				_Image = value;
				Invalidate();
			}
		}
		#endregion

		public void InvalidateHeader()
		{
			Invalidate(HeaderRectangle);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			HeaderState = nxButtonState.Normal;
			base.OnMouseLeave (e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Inside the header, HotTrack sets Highlight and a held left button then overrides it
			// with Pressed; if neither applies the state stays as it was. Outside the header it
			// goes back to Normal.
			if (HeaderRectangle.Contains(e.X, e.Y))
			{
				if (_HotTrack)
					HeaderState = nxButtonState.Highlight;

				if (e.Button == MouseButtons.Left)
					HeaderState = nxButtonState.Pressed;
			}
			else
				HeaderState = nxButtonState.Normal;

			base.OnMouseMove (e);
		}
		#region On Paint

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			// Header drawing runs after the base paint, so a subclass's header output lands over
			// whatever the base drew.
			OnPaintHeader(e, HeaderRectangle);
		}
		protected virtual void OnPaintHeader(PaintEventArgs e, Rectangle r)
		{

		}
		#endregion
		protected override void OnResize(EventArgs e)
		{
			UpdateContentBounds();
			base.OnResize (e);
		}
		protected void UpdateContentBounds()
		{
			// Copies the header height into the content's TopSize; nothing happens while no
			// content is assigned.
			if (_Content != null)
			{
				_Content.TopSize	= FHeaderHeight;
			}
		}
	}
	#endregion

	#region nxContentPanelDesigner
	public class nxContentPanelDesigner :  ParentControlDesigner
	{
		public override void Initialize(System.ComponentModel.IComponent component)
		{
			// Turns off designer drag and drop before the base designer initializes the component.
			base.EnableDragDrop(false);

			base.Initialize(component);
		}
	}
	#endregion
}
