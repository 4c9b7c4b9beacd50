using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace WelroNix.NextCollection
{
  /// <summary>
  /// This control enable any message to be displayed as an overlay
  /// window within a different control.
  /// </summary>
  [DesignTimeVisible(false)]
  public partial class nxMessageOverlayWindow : Form, IDisposable
  {
    [DllImport("user32.dll")]
    extern protected static IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

    /// <summary>
    /// Default for MessageFont. The form's own Font is used for the caption.
    /// </summary>
    private System.Drawing.Font fFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, 
      System.Drawing.FontStyle.Regular);
    
    private Color fOverlayColor = System.Drawing.SystemColors.Control;
    /// <summary>
    /// Alpha of the overlay tint applied in OnPaintBackground; 0 leaves the background as is, 255
    /// covers it fully.
    /// </summary>
    private byte fOverlayTransparency = 64;
    private System.ComponentModel.IContainer components = null;
    System.Drawing.Bitmap fBackBuffer;

    ///<overloads>
    ///Initializes a new instance of the <see cref="nxMessageOverlayWindow"/> class.
    ///</overloads>
    ///<summary>
    ///Initializes a new instance of the <see cref="nxMessageOverlayWindow"/> class.
    ///</summary>
    public nxMessageOverlayWindow()
    {
      InitializeComponent();
      ForeColor = Color.White;
    }
    ///<summary>
    ///Initializes a new instance of the <see cref="nxMessageOverlayWindow"/> class.
    ///</summary>
    ///<param name="text">A message.</param>
    public nxMessageOverlayWindow(string text) : this(null, "Message:", text, 192, SystemColors.Control)
    {
    }
    ///<summary>
    ///Initializes a new instance of the <see cref="nxMessageOverlayWindow"/> class.
    ///</summary>
    ///<param name="caption">A window title.</param>
    ///<param name="text">A message.</param>
    public nxMessageOverlayWindow(string caption, string text) : this(null, caption, text,64, SystemColors.Control)
    {
    }
    ///<summary>
    ///Initializes a new instance of the <see cref="nxMessageOverlayWindow"/> class.
    ///</summary>
    ///<param name="text">A message.</param>
    ///<param name="transparency">The overlay transparency.</param>
    ///<param name="color">The color to use for the overlay. The value 0 indicates solid black and 255 solid white.</param>
    public nxMessageOverlayWindow(string text, byte transparency, Color color) : this(null, "Message:", text, transparency, color)
    {
      // These repeat what the chained constructor already set from the same arguments.
      this.fOverlayColor = color;
      this.fOverlayTransparency = transparency;
      this.Text = text;
    }
    ///<summary>
    ///Initializes a new instance of the <see cref="nxMessageOverlayWindow"/> class.
    ///</summary>
    ///<param name="caption">A window title.</param>
    ///<param name="text">A message.</param>
    ///<param name="transparency">The overlay transparency.</param>
    ///<param name="color">The color to use for the overlay. The value 0 indicates solid black and 255 solid white.</param>
    public nxMessageOverlayWindow(string caption, string text, byte transparency, Color color): this(null, caption, text, transparency, color)
    {
    }
    ///<summary>
    ///Initializes a new instance of the <see cref="nxMessageOverlayWindow"/> class.
    ///</summary>
    ///<param name="parent">A parent component/window</param>
    ///<param name="text">A message.</param>
    public nxMessageOverlayWindow(Control parent, string text) : this(parent ,text, 64,SystemColors.Control)
    {
    }
    ///<summary>
    ///Initializes a new instance of the <see cref="nxMessageOverlayWindow"/> class.
    ///</summary>
    ///<param name="parent">A parent component/window</param>
    ///<param name="caption">A window title.</param>
    ///<param name="text">A message.</param>
    public nxMessageOverlayWindow(Control parent, string caption, string text) : this(parent, caption, text, 64, SystemColors.Control)
    {
    }
    ///<summary>
    ///Initializes a new instance of the <see cref="nxMessageOverlayWindow"/> class.
    ///</summary>
    ///<param name="parent">A parent component/window</param>
    ///<param name="text">A message.</param>
    ///<param name="transparency">The overlay transparency.</param>
    ///<param name="color">The color to use for the overlay. The value 0 indicates solid black and 255 solid white.</param>
    public nxMessageOverlayWindow(Control parent, string text, byte transparency, Color color) : this(parent, "Message:", text, transparency, color)
    {
    }


    ///<summary>
    ///Initializes a new instance of the <see cref="nxMessageOverlayWindow"/> class.
    ///</summary>
    ///<param name="parent">A parent component/window</param>
    ///<param name="caption">A window title.</param>
    ///<param name="text">A message.</param>
    ///<param name="transparency">The overlay transparency.</param>
    ///<param name="color">The color to use for the overlay. The value 0 indicates solid black and 255 solid white.</param>
    public nxMessageOverlayWindow(Control parent, string caption, string text, byte transparency, Color color) : this()
    {
      this.fOverlayTransparency = transparency;
      this.fOverlayColor = color;
      // When a parent is given, this assignment must come before Execute, so the caption is set
      // before the overlay attaches.
      this.fCaption = caption;
      this.Text = text;
      fCaption = caption;
      if (parent != null) {Execute(parent);}
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      //Display the caption in the MessageOverlayWindow#s Paint event
      if (Text.Length == 0) return;

      // fBackBuffer is filled in OnPaintBackground, which WinForms calls before OnPaint for the
      // same paint pass.
      e.Graphics.DrawImage(fBackBuffer, 0, 0);
      
      Size lCaptionSize = e.Graphics.MeasureString(fCaption, Font).ToSize();
      Rectangle lCaptionRect = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, lCaptionSize.Width + 4, lCaptionSize.Height + 4);
      e.Graphics.FillRectangle(Brushes.Blue, lCaptionRect);
      
      StringFormat lSf = new StringFormat();
      lSf.Alignment = StringAlignment.Near;
      lSf.LineAlignment = StringAlignment.Center;
      e.Graphics.DrawString(fCaption, Font, Brushes.White, new PointF(lCaptionRect.Left + 4, lCaptionRect.Top + lCaptionRect.Height / 2), lSf);

      // fGlyph is set only in InitializeOverlay, on Shown, or through Glyph; painting before that
      // with a null glyph throws here.
      Rectangle lImageRect = new Rectangle(new Point(lCaptionRect.Left + lCaptionRect.Width + 4, ClientRectangle.Top), fGlyph.Size);

      e.Graphics.DrawImage(fGlyph, lImageRect);

      // The message panel starts GlyphPadding to the right of the glyph and is vertically centred
      // on the glyph's midline.
      Rectangle lPanelRect = new Rectangle(new Point(lImageRect.Left + lImageRect.Width + GlyphPadding, lImageRect.Top + (lImageRect.Height / 2) - (MessagePanelSize.Height / 2)),
                                           MessagePanelSize);
      e.Graphics.FillRectangle(new SolidBrush(fOverlayColor), lPanelRect);
      // Grows the window downward when the panel overflows. The resize itself triggers another
      // paint.
      if(lPanelRect.Bottom > Height)
      {
        SetBounds(Bounds.X, Bounds.Y, Bounds.Width, lPanelRect.Bottom);
      }
      StringFormat lStringformat = new StringFormat();                     
      lStringformat.Alignment = StringAlignment.Center; lStringformat.LineAlignment = StringAlignment.Center;
      e.Graphics.DrawString(Text, MessageFont, new SolidBrush(ForeColor), lPanelRect, lStringformat);
    }

    protected override void OnPaintBackground(PaintEventArgs pevent)
    {
      // A new bitmap is created on every background paint; the previous one is released here and
      // the Graphics and brushes are disposed after use.
      if (fBackBuffer != null) fBackBuffer.Dispose();
      fBackBuffer = new Bitmap(Width, Height, pevent.Graphics);
      Graphics g = Graphics.FromImage(fBackBuffer);
      using (SolidBrush lBackBrush = new SolidBrush(BackColor)) g.FillRectangle(lBackBrush, ClientRectangle);
      base.OnPaintBackground(new PaintEventArgs(g, ClientRectangle));
      // Tint over the drawn background. For example, alpha 64 over Control colour is about a
      // quarter-strength wash.
      using (SolidBrush lTintBrush = new SolidBrush(Color.FromArgb(fOverlayTransparency, OverLayColor))) g.FillRectangle(lTintBrush, ClientRectangle);

      if (ShowBorder)
      {
        BorderStyle lBd = new BorderStyle();
        lBd.Color = new Pen(Color.Black, 3);
        // Inset by one pixel and shrunk by the pen width of 3, so the thick border stays inside
        // the client area.
        lBd.ModifyRectangle = new Rectangle(new Point(ClientRectangle.Location.X + 1, ClientRectangle.Location.Y + 1), new Size(ClientRectangle.Width - Convert.ToInt32(lBd.Color.Width), ClientRectangle.Height - Convert.ToInt32(lBd.Color.Width)));
        lBd.LineStyles.Add(new LineStyle(ClientRectangle.Width - 2, 0, ClientRectangle.Width - 2, ClientRectangle.Height - 3));
        lBd.LineStyles.Add(new LineStyle(0, ClientRectangle.Height - 2, ClientRectangle.Width - 3, ClientRectangle.Height - 2));

        GDIOUtils.DrawBorderStyle(g, lBd);
      }
      g.Dispose();
    }

    /// <summary>
    /// Sizes the overlay to cover the given control and brings it to the front.
    /// </summary>
    /// <param name="parent">The control to cover.</param>
    protected void UpdateOverlayBounds(Control parent)
    {
      if (parent == null) return;
      // Uses the parent's Location, which is relative to its own container, as this form's bounds.
      SetBounds(parent.Location.X, parent.Location.Y, parent.Width, parent.Height);
      BringToFront();
    }

    private void Execute(Control parent)
    {
      SetOwnerOverlay(parent);
    }

    private void InitializeOverlay()
    {
      // Uses a blank 16x16 bitmap when no glyph was assigned before the form is shown.
      if (fGlyph == null) fGlyph = new Bitmap(16, 16);
      ShowIcon = false;
      MinimizeBox = false;
      MaximizeBox = false;
      FormBorderStyle = FormBorderStyle.None;
      ShowInTaskbar = false;
    }

    private void nxMessageOverlayWindow_Shown(object sender, System.EventArgs e)
    {
      InitializeOverlay();
    }

    private void parent_SizeChanged(object sender, EventArgs e)
    {
      UpdateOverlayBounds(fParent);
    }

    string fCaption;
    [DefaultValue("Message:")] 
    public string Caption
    {
      get { return fCaption; }
      set
      {
        fCaption = value;
        Invalidate();
      }
    }
    System.Drawing.Bitmap fGlyph;
    [Category("Glyph")]
    [Editor(typeof(System.Drawing.Design.BitmapEditor), typeof(UITypeEditor))]
    public Bitmap Glyph
    {
      get { return fGlyph; }
      set { fGlyph = value; Invalidate(true); }
    }
    public System.Drawing.Font MessageFont
    {
      get { return fFont; }
      set { fFont = value; Invalidate(); }
    }
    [System.ComponentModel.Browsable(false)]
    public Size PanelSize
    {
      // Width and height left over around the message panel, not the panel's own size.
      get { return new Size(Width - MessagePanelSize.Width, Height - MessagePanelSize.Height); }
    }
    Control fParent;
    /// <summary>
    /// Gets or sets the message shown in the overlay.
    /// </summary>
    [DefaultValue("[Message]")]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
    [Bindable(true)]
    [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
    public override string Text
    {
      get { return base.Text; }
      set { base.Text = value; base.Invalidate(); }
    }

    public void Dispose()
    {
      //Unhook Event Handler
      if (fParent != null)
      {
        // FindForm returns null if the parent is not on a form; the form unhook is then skipped.
        Form lParentForm = fParent.FindForm();
        if (lParentForm != null) lParentForm.Move -= new EventHandler(fParent_Move);
        fParent.SizeChanged -= new EventHandler(fParent_Resize);
        fParent.VisibleChanged -= new EventHandler(fParent_VisibleChanged);
      }

      UnSelfOverlay(fParent);

      if (components != null)
        components.Dispose();
      base.Dispose();
    }

    /// <summary>
    /// Callers going through IDisposable reach this method, which forwards to the public Dispose
    /// so the unhooking is done.
    /// </summary>
    void System.IDisposable.Dispose()
    {
      Dispose();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          if (fParent != null)
          {
            //Unhook Event Handler
            fParent.FindForm().LocationChanged -= new EventHandler(fParent_Move);
          }
        }
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources =
        new System.Resources.ResourceManager(typeof(nxMessageOverlayWindow));
      this.SuspendLayout();
      // 
      // MessageOverlayWindow
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackgroundImage =
        ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.ClientSize = new System.Drawing.Size(292, 255);
      this.ControlBox = false;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.ShowInTaskbar = false;
      this.Shown += new System.EventHandler(nxMessageOverlayWindow_Shown);
      this.ResumeLayout(false);

    }

    void fParent_Resize(object sender, System.EventArgs e)
    {
      // Size is copied too, since one handler serves both resize and move.
      Location = ((Control)sender).Location;
      Size = ((Control)sender).Size;
    }
    void fParent_VisibleChanged(object sender, System.EventArgs e)
    {
      Visible = ((Control)sender).Visible;
    }
    void fParent_Move(object sender, System.EventArgs e)
    {
      Location = ((Control)sender).Location;
      Size = ((Control)sender).Size;
    }
  }
}
