using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
namespace WelroNix.NextCollection
{
	// A controllable Overlay Control/Container for DesignTime|RunTime notifications and messages
	[ToolboxBitmap(typeof(nxTextBox),"Resources.Icons.nxMessageOverlay.bmp"),DesignTimeVisible(false)]
	public class nxMessageOverlay:UserControl,IDisposable
	{
		private Bitmap fGlyph;
		private string fCaption = string.Empty;
		/// <summary>
		/// Replaced in Execute, which assigns the parent's font and then the system message box
		/// font.
		/// </summary>
		private Font fFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
		private Padding fMargin = Padding.Empty;
		private Color fOverlayColor = SystemColors.Control;
		/// <summary>
		/// Byte range 0 to 255; parentless constructors default to 128, those taking a parent
		/// default to 192.
		/// </summary>
		private byte fOverlayTransparency = 128;
		private Control fParent = null;
		private IContainer components = null;

		public nxMessageOverlay()
		{
			// Must run first so that the defaults it sets can be overridden by the constructors
			// chained through this one.
			InitializeComponent();
			
			//	default vals
			ForeColor = Color.White;
		}

		#region	Advanced nxMessage Constructors
		// RunTime Notify of Message with user text and default caption
		public nxMessageOverlay(string text):this(null,"Message:",text,128,SystemColors.Control) {}
		// RunTime Notify with caption and user text
		public nxMessageOverlay(string caption,string text):this(null,caption,text,128,SystemColors.Control) { }
		// RunTime Notify of Message with user text, default caption and color
		public nxMessageOverlay(string text,byte transparency,Color color):this(null,"Message:",text,transparency,color){}
		// RunTime Notify with caption, user text and color
		public nxMessageOverlay(string caption,string text,byte transparency,Color color):this(null,caption,text,transparency,color){}

		// RunTime Notify
		public nxMessageOverlay(Control parent,string text):this(parent,"Message:",text,192,SystemColors.Control)
		{
		}
		// RunTime Notify with caption
		public nxMessageOverlay(Control parent, string caption, string text):this(parent,caption,text,192, SystemColors.Control)
		{
		}
		// RunTime Notify with color
		public nxMessageOverlay(Control parent,string text,byte transparency, Color color):this(parent,"Message:",text,transparency,color)
		{
		}
		// RunTime Notify with caption and color
		public nxMessageOverlay(Control parent,string caption, string text,byte transparency, Color color):this()
		{
			// Color and transparency are only stored here; nothing shown paints with them.
			fOverlayColor = color;
			fOverlayTransparency = transparency;
			//	assign message parts
			Text	= text;
			Caption = caption;
			//	execute the overlay
			if (parent != null) { Execute(parent); }
		}
		#endregion

		#region Message Properties and Overrides

		// Gets and sets the caption appearing in the overlay
		[DefaultValue("Message:")]
		public string Caption
		{
			get { return fCaption; }
			// Nothing repaints when the caption changes, so an overlay already on screen keeps its
			// old look.
			set { if (fCaption != value) { fCaption = value; } }
		}
		// Gets and sets the glyph bitmap appearing in the overlay
		[Category("Glyph"), Editor(typeof(System.Drawing.Design.BitmapEditor), typeof(UITypeEditor))]
		public Bitmap Glyph
		{
			get { return this.fGlyph; }
			set
			{
				if (value != this.fGlyph)
				{
					this.fGlyph = value;
				}
			}
		}
		// Gets and sets the font of the overlay message
		public Font MessageFont
		{
			get { return this.fFont; }
			set
			{
				if (value != this.fFont)
				{
					this.fFont	= value;
				}
			}
		}
		// Gets the bounding size of the panel
		[Browsable(false)]
		public Size PanelSize { get { return this.Size; } }
		// Gets or sets the text of the overlay
		[DefaultValue("[Message]"),EditorBrowsable(EditorBrowsableState.Always),DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),Browsable(true),Bindable(true)]
		public override string Text
		{
			get { return base.Text; }
			// Returning early on an equal value skips the base setter and so the TextChanged event
			// it raises.
			set { if (base.Text == value) { return; } base.Text = value; }
		}
		#endregion
		/// <summary>
		/// Hides the inherited Dispose, so a call through a Component reference still reaches the
		/// base version directly.
		/// </summary>
		public new void Dispose() { base.Dispose(); }
		//	Executes one instance of a message overlay
		public void Execute(Control parent)
		{
			//	inherit parent's font as default for our overlay
			this.MessageFont= parent.Font;
			// InitializeOverlay overwrites the font set just above, so the message box font is the
			// one that remains.
			InitializeOverlay();
			// Layout is suspended around the Add so the parent lays out only once after the
			// overlay joins it.
			parent.SuspendLayout();
			Control control = parent;
			//	add control overlay to control collection
			parent.Controls.Add(this);
			// control is the same object as parent, so this balances the SuspendLayout call above.
			control.ResumeLayout();
		}
		protected bool RunTime() { return !this.DesignMode; }
		/// <summary>
		/// Margins grow the overlay outward; for a 200x100 parent at (10,10) with margin 5 on each
		/// side it becomes 210x110 at (5,5).
		/// </summary>
		protected void UpdateOverlayBounds(Control parent)
		{
			//	Place our overlay size on parent size plus margins.
			this.Size = new Size(parent.Bounds.Width + this.fMargin.Horizontal, parent.Bounds.Height + this.fMargin.Vertical);
			//	Move our overlay to cover parent.
			this.Location = new Point(parent.Left - this.fMargin.Left, parent.Top - this.fMargin.Top);
		}
		/// <summary>
		/// Each call attaches another SizeChanged handler, so calling Execute twice makes the
		/// handler run twice per resize.
		/// </summary>
		private void InitializeOverlay()
		{
			//	Default message box font
			this.fFont		= SystemFonts.MessageBoxFont.Clone() as Font;
			//	add size changed event handler
			this.SizeChanged+=new System.EventHandler(this.nxMessageOverlay_SizeChanged);
		}
		//	This defines action upon a size change
		private void nxMessageOverlay_SizeChanged(object sender, System.EventArgs e) { this.Size=this.Parent.Size; }
		protected override void Dispose(bool disposing) { base.Dispose(disposing); }

		
		/// <summary>
		/// Called once from the default constructor; every other constructor chains through it.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// nxMessageOverlay
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "nxMessageOverlay";
			this.ResumeLayout(false);
		}
	}
}
