/*
 * A user control that, once given a parent through a constructor or Execute, adds itself hidden to
 * that parent's Controls and then follows the parent's size. Every constructor chains to the
 * five-argument one. That constructor calls the parameterless one for the base size and white
 * ForeColor, stores color, transparency, text and caption, and calls Execute when a parent is
 * given. At design time OnPaint draws a dashed placeholder with glyph, text and caption; at run
 * time it uses the base painting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;


namespace WelroNix.NextCollection
{
	[ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxMessageOverlay.bmp")]
	[DesignTimeVisible(false)]
	public class nxMessageOverlay : System.Windows.Forms.UserControl, IDisposable
	{
		private string fCaption = string.Empty;
		private Bitmap fGlyph = null;
		private Font fFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
		private Padding fMargin = Padding.Empty;
		private Color fOverlayColor = SystemColors.Control;
		private byte fOverlayTransparency = 128;
		private Control fParent = null;
		private System.ComponentModel.IContainer components = null;
														
		public nxMessageOverlay()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.ForeColor = Color.White;
		}
		
		/// <summary>
		/// Constructors without a parent default to transparency 128, and those with a parent
		/// default to 192. The caption defaults to "Message:".
		/// </summary>
		public nxMessageOverlay(string text) : this(null, "Message:", text, 128, SystemColors.Control) {}

		public nxMessageOverlay(string caption, string text) : 
				this(null, caption, text, 128, SystemColors.Control) {}

		public nxMessageOverlay(string text, byte transparency, Color color) : 
				this(null, "Message:", text, transparency, color) {}
	
		public nxMessageOverlay(string caption, string text, byte transparency, Color color) : 
				this(null, caption, text, transparency, color) {}
		
		public nxMessageOverlay(System.Windows.Forms.Control parent, string text) : 
				this(parent, "Message:", text, 192, SystemColors.Control) {}
	
		public nxMessageOverlay(System.Windows.Forms.Control parent, string caption, string text) : 
				this(parent, caption, text, 192, SystemColors.Control) {}

		public nxMessageOverlay(System.Windows.Forms.Control parent, string text, byte transparency, Color color) : 
				this(parent, "Message:", text, transparency, color) {}
	
		public nxMessageOverlay(System.Windows.Forms.Control parent, string caption, string text, byte transparency, Color color) : this()
		{	
			fOverlayColor = color;
			fOverlayTransparency = transparency;
			Text = text;
			Caption = caption;
			
			if (parent != null)
			{
				Execute(parent);
			}
		}
		
		[DefaultValue("Message:")]
		public string Caption 
		{
			get
			{
				return fCaption;
			}
			set
			{
				fCaption = value;
				this.Refresh();
			}
		}
		
		[Category("Glyph")]
		[Editor(typeof(System.Drawing.Design.BitmapEditor), typeof(UITypeEditor))]
		public Bitmap Glyph 
		{
			get
			{
				return fGlyph;
			}
			set
			{
				fGlyph = value;
				this.Refresh();
			}
		}
		
		public Font MessageFont 
		{
			get
			{
				return fFont;
			}
			set
			{
				fFont = value;
				this.Refresh();
			}
		}
		
		[Browsable(false)]
		public Size PanelSize 
		{
			get
			{
				return this.Size;
			}
		}

		[DefaultValue("[Message]")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Bindable(true)]
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				this.Refresh();
			}
		}
		
		/// <summary>
		/// Hides Component.Dispose with an empty body, so calling Dispose on an nxMessageOverlay
		/// reference does not reach Dispose(bool).
		/// </summary>
		new public void Dispose()
		{			
		}
		
		public void Execute(Control parent)
		{
			fParent = parent;
			
			// In design mode nothing is added, though the parent is still kept in fParent.
			if(fParent==null || false==RunTime())
			{
				return;
			}
			
			InitializeOverlay();		
		}
		
		/// <summary>
		/// Calls through an IDisposable reference land here and also skip Dispose(bool).
		/// </summary>
		void IDisposable.Dispose()
		{			
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{
			if(!RunTime())
			{
				e.Graphics.DrawRectangle(new Pen(Color.LightGray, 2), 0, 0, this.Width-1, this.Height-1);
				e.Graphics.DrawRectangle(Pens.LightGray, 5, 5, this.Width-11, this.Height - 11);
				
				SizeF size = e.Graphics.MeasureString(Text, fFont);
				int left = 5;
				
				if(fGlyph != null)
				{
					e.Graphics.DrawImageUnscaled(fGlyph, 5, 5);
					// Text starts right of the glyph, or at x = 5 when there is no glyph.
					left = 5 + fGlyph.Width;
				}

				e.Graphics.DrawString(Text, fFont, Brushes.LightGray, left, 2+5);
				
				if(fCaption.Length>0)
				{
					size = e.Graphics.MeasureString(fCaption, fFont);
					e.Graphics.DrawString(fCaption, fFont, Brushes.LightGray, 2, 0);
				}
				Pen pen = new Pen(Brushes.LightGray);
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
				e.Graphics.DrawRectangle(pen, 0, 0, this.Width-1, this.Height-1);
			}
			else
			{
				base.OnPaint(e);
			}
		}
				
		protected bool RunTime()
		{
			// With no site the control is not hosted in a designer, so it counts as run time.
			if(Site==null)
			{
				return true;
			}
				
			return !Site.DesignMode;
		}		
		
		// This makes the overlay fit exactly over its parent.
		protected void UpdateOverlayBounds(Control parent)
		{
			if (parent != null)
			{
				Rectangle bounds;
				
				// Only the parent's size is kept, because Location is reset to (0, 0) below. With
				// fMargin at Padding.Empty, a 300x200 parent gives a 300x200 overlay at (0, 0).
				bounds = parent.Bounds;
		
				bounds.Width -= fMargin.Horizontal;
				bounds.Height -= fMargin.Vertical;
				
				Bounds = bounds;
				
				Location = new Point(0 ,0);				
				Refresh();
			}
		}
		
		private void InitializeOverlay()
		{
			if(fParent==null || !RunTime())
			{
				return;
			}
			
			// The first size is half the parent's width and a third of its height, so 300x200
			// gives 150x66. The parent's next SizeChanged replaces it with the full parent size.
			this.Size = new Size(fParent.Width / 2, fParent.Height / 3);
			
			fParent.Controls.Add(this);
			fParent.BringToFront();
			
			this.BringToFront();
			// The overlay is added hidden, so Visible must be set to show it.
			this.Visible = false;
			this.Refresh();
			
			// Subscribed after the overlay is added, so every later resize of the parent refits
			// it.
			fParent.SizeChanged += new System.EventHandler(nxMessageOverlay_SizeChanged);
		}
		
		private void nxMessageOverlay_SizeChanged(object sender, System.EventArgs e)
		{
			UpdateOverlayBounds(fParent);
		}
		
		// designer support
		protected override void Dispose(bool disposing)
		{
			try
			{
				if(disposing)
				{
					base.Dispose(disposing);
				}
			}
			catch {}
		}
		
		private void InitializeComponent()
		{
			try
			{
				this.Size = new System.Drawing.Size(100, 100);
				this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			}
			catch {}
		}		
	}
}
