using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace WelroNix.NextCollection 
{
	/// <summary>Represents the borderless window that displays a message over a control.</summary>
	[
	DesignTimeVisible(false)
	]
	public class nxMessageOverlayWindow : System.Windows.Forms.Form, System.IDisposable 
	{
		[DllImport("user32.dll")]
		protected static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
			
		private Font fFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
		private Color fOverlayColor = System.Drawing.SystemColors.Control;
		/// <summary>
		/// A value below 100 becomes Opacity value / 100, for example 64 gives 0.64; from 100
		/// upward opacity is left unchanged.
		/// </summary>
		private Byte fOverlayTransparency = 64;
		private Bitmap fBackBuffer = null;
		private string fCaption = null;
		private Bitmap fGlyph = null;
		private Control fParent = null;
		private System.ComponentModel.IContainer components = null;

		/// <summary>Initializes a new instance of the nxMessageOverlayWindow class.</summary>
		public nxMessageOverlayWindow() 
		{
			InitializeComponent();
			ForeColor = Color.White;
		}

		///<summary>nxMessageOverlayWindow </summary>
		public nxMessageOverlayWindow(string text) : this(null, "Message:", text, 192, System.Drawing.SystemColors.Control) 
		{ 
		}

		/// <summary>nxMessageOverlayWindow</summary>
		public nxMessageOverlayWindow(string caption, string text) : this(null, caption, text, 64, System.Drawing.SystemColors.Control) 
		{
		}
		
		/// <summary>nxMessageOverlayWindow</summary>
		public nxMessageOverlayWindow(string text, byte transparency, Color color) : this(null, "Message:", text, transparency, color) 
		{
			// The chained constructor has already stored these values, so setting them again has
			// no further effect.
			fOverlayColor = color;
			fOverlayTransparency = transparency;
			Text = text;
		}

		/// <summary>nxMessageOverlayWindow</summary>
		public nxMessageOverlayWindow(string caption, string text, byte transparency, Color color) : this(null, caption, text, transparency, color) 
		{ 
		}

		/// <summary>nxMessageOverlayWindow</summary>
		public nxMessageOverlayWindow(Control parent, string text) : this(parent, text, 64, System.Drawing.SystemColors.Control) 
		{
		}

		/// <summary>nxMessageOverlayWindow</summary>
		public nxMessageOverlayWindow(Control parent, string caption, string text) : this(parent, caption, text, 64, System.Drawing.SystemColors.Control) 
		{
		}

		/// <summary>nxMessageOverlayWindow</summary>
		public nxMessageOverlayWindow(Control parent, string text, byte transparency, Color color) : this(parent, "Message:", text, transparency, color) 
		{
		}

		/// <summary>nxMessageOverlayWindow</summary>
		public nxMessageOverlayWindow(Control parent, string caption, string text, byte transparency, Color color) : this() 
		{
			fOverlayTransparency = transparency;
			fOverlayColor = color;
			fCaption = caption;
			Text = text;
			fCaption = caption;
			// Without a parent the overlay is not attached, and painting and bounds updates return
			// early until one is set.
			if (parent != null) 
			{ 
				Execute(parent); 
			}
		}

		/// <summary>Assists the application in releasing resources.</summary>
		/// <remarks>
		/// <para>
		/// This method supports the .NET Framework infrastructure and is not intended to be called directly in your application code.
		/// </para>
		/// </remarks>
		public new void Dispose() 
		{
		}

		#region Public Events and Properties

		/// <summary>Gets or sets the text to be displayed in the overlay's caption area.</summary>
		[DefaultValue("Message:")]
		public string Caption 
		{
			get => fCaption;

		    set
			{
				fCaption = value;
				UpdateOverlayBounds(fParent);
				Invalidate();
			}
		}
        
		/// <summary>Gets or sets the glyph to be displayed on the overlay.</summary>
		[Category("Glyph")]
		[Editor(typeof(System.Drawing.Design.BitmapEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Bitmap Glyph 
		{
			get => fGlyph;
		    set
			{
				fGlyph = value;
				UpdateOverlayBounds(fParent);
				Invalidate();
			}
		}

		/// <summary>Gets or sets the font of the text displayed by the control.</summary>
		public Font MessageFont 
		{
			get => fFont;
		    set
			{
				fFont = value;
				Invalidate();
			}
		}

		/// <summary>Gets the size of the overlay's client area.</summary>
		[Browsable(false)]
		public Size PanelSize => this.ClientRectangle.Size;

	    /// <summary>Gets or sets the message text of the overlay.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Bindable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[DefaultValue("[Message]")]
		public override string Text 
		{
			get => base.Text;

		    set
			{
				base.Text = value;
				Invalidate();
			}
		}
		#endregion


		#region Protected Events and Methods

		void System.IDisposable.Dispose() 
		{
		}

		/// <summary>Raises the Paint event.</summary>
		protected override void OnPaint(PaintEventArgs e) 
		{
			base.OnPaint (e);
			UpdateOverlayBounds(fParent);
		}

		/// <summary>Raises the PaintBackground event.</summary>
		protected override void OnPaintBackground(PaintEventArgs pevent) 
		{
			if (fParent == null) 
			{ 
				return; 
			}

			// Painting goes to an off-screen buffer first and is copied in one step, avoiding
			// flicker; the buffer exists only after Execute.
			using (Graphics g = Graphics.FromImage(fBackBuffer)) 
			{

				Rectangle clientRectangle = fParent.ClientRectangle;

				//parent.BackColor gives wrong color when Windows XP is in silver
				g.FillRectangle(new SolidBrush((fParent.Parent ?? fParent).BackColor), 0, 
					0, clientRectangle.Width, clientRectangle.Height);

				// fade back
				UpdateOverlayBounds(fParent);
				g.FillRectangle(new SolidBrush(fOverlayColor), 0, 
					0, this.PanelSize.Width, this.PanelSize.Height);


				// text
				SizeF textHeight = g.MeasureString(Text, fFont);
				SizeF captionHeight = g.MeasureString(fCaption, fFont);

				// glyph size
				float width = 0;
				float height = 0;
				if (fGlyph != null) 
				{
					width = fGlyph.Width; 
					height = fGlyph.Height; 
				}

				if ((width > 0) && (height > 0)) 
				{
					//draw glyph
					g.DrawImage(fGlyph, (int)(this.PanelSize.Width - width) / 2, (int)(this.PanelSize.Height - height) / 2, width, height);
						

				}
				else 
				{
					//draw glyph
					fGlyph = new Bitmap(GetType().Assembly.GetManifestResourceStream("WelroNix.Resources.Bitmaps.Info.Glyph.bmp"));
					width = fGlyph.Width; 
					height = fGlyph.Height; 

					// Pixels of this exact colour in the glyph become transparent.
					fGlyph.MakeTransparent(Color.FromArgb(255, 0, 5, 0));

					g.DrawImage(fGlyph, (this.PanelSize.Width - width) / 2, (this.PanelSize.Height - height - textHeight.Height - 0), width, height);

				}

				// message text
				if (Text != null && Text.Length > 0) {

					// Placeholders in the text are substituted on each paint, so Text itself keeps
					// the tokens.
					string message = Text.Replace("[Version]", Application.ProductVersion);
					message = message.Replace("[Message]", "Message: ");

					SizeF textSize = g.MeasureString(message, fFont);

					g.DrawString(message, fFont, new SolidBrush(this.ForeColor), 
						(this.PanelSize.Width - textSize.Width) / 2, this.PanelSize.Height - textSize.Height - 4);
				}

				//caption
				if (fCaption.Length > 0) {
					g.DrawString(fCaption, fFont, new SolidBrush(Color.FromArgb(255, 255, 255, 255)), (this.PanelSize.Width - captionHeight.Width) / 2 - 5, height + 20);

				}

				g.Dispose();
			}

			pevent.Graphics.DrawImage(fBackBuffer, 0, 0);

		}

		/// <summary>Updates the bounds of the overlay window.</summary>
		protected void UpdateOverlayBounds(Control parent) 
		{
			if (parent == null) { 
				return;
			}

			Rectangle rect;

			rect = 
				new Rectangle( 
				parent.PointToScreen(new Point(parent.ClientRectangle.Left, 
				parent.ClientRectangle.Top)), 
				new Size(parent.ClientRectangle.Width,
				parent.ClientRectangle.Height));	
			this.Bounds = rect;

			if (fBackBuffer != null) 
			{

				// The buffer's top-left pixel sets the transparency key, so any pixel of that
				// colour is drawn see-through.
				this.TransparencyKey = fBackBuffer.GetPixel(0, 0);	
				if (fOverlayTransparency < 100) 
				{ 
					this.Opacity = (double)fOverlayTransparency / 100; 
				}

			}

		}
        #endregion

		#region Designer generated code
		private void Execute(Control parent) 
		{
			fParent = parent;
			ShowInTaskbar = false;
			InitializeOverlay();
			parent.SizeChanged += new EventHandler(parent_SizeChanged);
			// Sized to the parent's client area; a resize replaces it in parent_SizeChanged using
			// the full Size, which may be larger than the client area.
			fBackBuffer = new Bitmap(parent.ClientRectangle.Width, parent.ClientRectangle.Height);

			if (parent.Parent != null) 
			{ 
				Owner = parent.TopLevelControl as Form; 
			}

			// A DataGrid can change its visible content without resizing, so clicks, scrolling and
			// cell moves also trigger a redraw; the repeated CurrentCellChanged subscription runs
			// the handler three times per change.
			if (parent is DataGrid) 
			{
				DataGrid dg = (DataGrid)parent;
				dg.Click += new EventHandler(parent_SizeChanged);
				dg.Scroll += new EventHandler(parent_SizeChanged);
				dg.CurrentCellChanged += new EventHandler(parent_SizeChanged);
				dg.CurrentCellChanged+=new EventHandler(parent_SizeChanged);
				dg.CurrentCellChanged+=new EventHandler(parent_SizeChanged);

			}

		}

		private void InitializeOverlay() 
		{
			// Kept one pixel in size off-screen until Shown re-parents it and sets its real
			// bounds.
			Bounds = new Rectangle(-100, -100, 1, 1);
			Cursor = Cursors.Default;
			BackColor = Color.White;
			FormBorderStyle = FormBorderStyle.None;
			ControlBox = false;
			Shown += new EventHandler(nxMessageOverlayWindow_Shown);
		}

		private void nxMessageOverlayWindow_Shown(object sender, EventArgs e) 
		{
			// Making the overlay a native child of the linked control keeps it over that control
			// when the control moves; Shown runs only after Execute, so fParent is set.
			IntPtr dummy = SetParent(Handle, fParent.Handle);
			UpdateOverlayBounds(fParent);
			fParent.Invalidate();
		}

		private void parent_SizeChanged(object sender, EventArgs e)
		{
			fBackBuffer = new Bitmap(fParent.Size.Width, fParent.Size.Height);
			UpdateOverlayBounds(fParent);
			fParent.Invalidate();
		}

		/// <summary>Clean up any resources being used.</summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
		}

		/// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
		private void InitializeComponent()
		{
			// 
			// nxMessageOverlayWindow
			// 
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "nxMessageOverlayWindow";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "[Message]";

		}

		#endregion

	}

}

/// <summary>Represents the content displayed on the nxHeaderPanel.</summary>
/// <remarks>
/// <para>
/// This control supports the .NET Framework infrastructure and is not intended to be used directly from your code.
/// </para>
/// </remarks>
namespace WelroNix.NextCollection {
	[ToolboxItem(false)]
	public class nxHeaderPanelContent : Panel {

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			// Clearing the border on every paint overrides any border style set from outside.
			BorderStyle = BorderStyle.None;
		}

	}

}
