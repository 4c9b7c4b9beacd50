/*
 * A translucent message panel that lays itself over a host control and draws a tinted fill, an
 * optional glyph, and a caption with text. Every constructor funnels into the five-argument one.
 * That one runs the parameterless constructor for component setup and a white foreground, stores
 * colour, alpha, text and caption, and calls Execute when a parent is given. Execute adds the
 * overlay to the parent's Controls, raises it to the top of the z-order and subscribes to the
 * parent's SizeChanged. Both Dispose entry points unhook that handler before disposing the base
 * control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.Versioning;

namespace WelroNix.NextCollection {
  [DesignTimeVisible(false)]
  [ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxMessageOverlay.bmp")]
  public partial class nxMessageOverlay : UserControl, IDisposable {
    public nxMessageOverlay() {
      InitializeComponent();
      this.ForeColor = Color.White;
    }

    /// <summary>
    /// Constructors without a parent use alpha 128, those with a parent use 192 for a more opaque
    /// fill; the colour defaults to SystemColors.Control.
    /// </summary>
    public nxMessageOverlay(string text)
      : this(null, "Message:", text, 128, SystemColors.Control) {
    }
    public nxMessageOverlay(string caption, string text)
      : this(null, caption, text, 128, SystemColors.Control) {
    }
    public nxMessageOverlay(string text, byte transparency, Color color)
      : this(null, "Message:", text, transparency, color) {
    }
    public nxMessageOverlay(string caption, string text, byte transparency, Color color)
      : this(null, caption, text, transparency, color) {
    }
    public nxMessageOverlay(Control parent, string text)
      : this(parent, "Message:", text, 192, SystemColors.Control) {
    }
    public nxMessageOverlay(Control parent, string caption, string text)
      : this(parent, caption, text, 192, SystemColors.Control) {
    }

    public nxMessageOverlay(Control parent, string text, byte transparency, Color color)
      : this(parent, "Message:", text, transparency, color) {
    }

    public nxMessageOverlay(Control parent, string caption, string text, byte transparency, Color color)
      : this() {
      fOverlayColor = color;
      fOverlayTransparency = transparency;
      this.Text = text;
      this.Caption = caption;

      // add ourselves to our parent and make us bigger
      if (parent != null)
        Execute(parent);
    }

    [DefaultValue("Message:")]
    public string Caption {
      get { return fCaption; }
      set { fCaption = value; }
    }

    [Editor(typeof(BitmapEditor), typeof(UITypeEditor))]
    [Category("Glyph")]
    public Bitmap Glyph {
      get { return fGlyph; }
      set { fGlyph = value; }
    }

    public Font MessageFont {
      get { return fFont; }
      set { fFont = value; }
    }

    [Browsable(false)]
    public Size PanelSize {
      get {
        return new Size(this.Width, this.Height);
      }
    }

    [DefaultValue("[Message]")]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Bindable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public override string Text {
      get {
        return base.Text;
      }
      set {
        base.Text = value;
        // Refresh repaints synchronously, so a new message shows without waiting for the next
        // paint cycle.
        Refresh();
      }
    }

    /// <summary>
    /// Unsubscribing with a newly created delegate works because delegates compare equal when they
    /// wrap the same method on the same target. Without this, the parent would keep calling into
    /// the disposed overlay on every resize.
    /// </summary>
    public void Dispose() {
      if (fParent != null) {
        fParent.SizeChanged -= new System.EventHandler(this.nxMessageOverlay_SizeChanged);
      }
      base.Dispose();
    }

    public void Execute(Control parent) {
      // The overlay stays hidden while it is added and positioned. It is then raised with
      // BringToFront so it sits above the parent's other children before it becomes visible.
      this.Visible = false;
      parent.Controls.Add(this);
      UpdateOverlayBounds(parent);
      this.BringToFront();
      Visible = true;

      fParent = parent;
      parent.SizeChanged += new System.EventHandler(this.nxMessageOverlay_SizeChanged);
    }

    /// <summary>
    /// This explicit IDisposable implementation means callers holding the overlay as IDisposable,
    /// for example in a using block, also unhook the parent's SizeChanged.
    /// </summary>
    void IDisposable.Dispose() {
      if (fParent != null)
        fParent.SizeChanged -= new System.EventHandler(this.nxMessageOverlay_SizeChanged);
      base.Dispose();
    }

    protected override void OnPaint(PaintEventArgs e) {
      base.OnPaint(e);
      // RunTime is true once the overlay has a parent. Only then is the tinted fill drawn and the
      // bounds recomputed; the other branch draws just the glyph and text.
      if (RunTime()) {
        Rectangle bounds = new Rectangle(0, 0, Width, Height);

        const int FORM_PAD = 15;
        const int GLYPH_OFFSET = 10;
        const int TEXT_OFFSET = 10;

        // Drawing goes to an off-screen buffer the size of the control and is copied to the screen
        // in one Render call.
        using (BufferedGraphics bufferedGraphics = BufferedGraphicsManager.Current.Allocate(e.Graphics, bounds)) {
          Graphics g = bufferedGraphics.Graphics;
          g.SmoothingMode = SmoothingMode.AntiAlias;

          UpdateOverlayBounds(this.Parent);

          // Draw Overlay
          Color translucentColor = Color.FromArgb(fOverlayTransparency, fOverlayColor);
          using (SolidBrush pMessageOverlay = new SolidBrush(translucentColor)) {
            g.FillRectangle(pMessageOverlay, bounds);
          }

          // Draw Glyph
          if (fGlyph != null) {
            // The glyph sits FORM_PAD (15) pixels from the left edge and is centred vertically.
            // For example, a 32-pixel glyph on a 140-pixel-high overlay gets top (140 - 32) / 2 =
            // 54.
            Rectangle glyphRect = new Rectangle(bounds.Left + FORM_PAD,
                                      bounds.Top + (bounds.Height - fGlyph.Height) / 2,
                                      fGlyph.Width,
                                      fGlyph.Height);

            g.DrawImage(Glyph, glyphRect, 0, 0, fGlyph.Width, fGlyph.Height, GraphicsUnit.Pixel);
          }

          // Draw Text
          Rectangle textRect = new Rectangle(bounds.Left + FORM_PAD + (fGlyph == null ? TEXT_OFFSET + FORM_PAD : fGlyph.Width + GLYPH_OFFSET + FORM_PAD),
                                             bounds.Top + FORM_PAD,
                                             bounds.Width - FORM_PAD * 3 - (fGlyph == null ? 0 : fGlyph.Width) - GLYPH_OFFSET,
                                             bounds.Height - FORM_PAD * 2);

          // The text box keeps 15-pixel pads top and bottom, so it is Height - 30 tall. With no
          // glyph it starts at x = 15 + 10 + 15 = 40 and is Width - 55 wide. With a 32-pixel glyph
          // it starts at x = 15 + 32 + 10 + 15 = 72 and is Width - 87 wide.
          DrawText(g, textRect, fFont, fCaption, Text);

          bufferedGraphics.Render();
        }
      }
      else {
        Rectangle bounds = new Rectangle(0, 0, Width, Height);

        const int FORM_PAD = 15;
        const int GLYPH_OFFSET = 10;
        const int TEXT_OFFSET = 10;

        using (BufferedGraphics bufferedGraphics = BufferedGraphicsManager.Current.Allocate(e.Graphics, bounds)) {
          Graphics g = bufferedGraphics.Graphics;
          g.SmoothingMode = SmoothingMode.AntiAlias;

          // Draw Glyph
          if (fGlyph != null) {
            Rectangle glyphRect = new Rectangle(bounds.Left + FORM_PAD,
                                      bounds.Top + (bounds.Height - fGlyph.Height) / 2,
                                      fGlyph.Width,
                                      fGlyph.Height);

            g.DrawImage(Glyph, glyphRect, 0, 0, fGlyph.Width, fGlyph.Height, GraphicsUnit.Pixel);
          }

          // Draw Text
          Rectangle textRect = new Rectangle(bounds.Left + FORM_PAD + (fGlyph == null ? TEXT_OFFSET + FORM_PAD : fGlyph.Width + GLYPH_OFFSET + FORM_PAD),
                                             bounds.Top + FORM_PAD,
                                             bounds.Width - FORM_PAD * 3 - (fGlyph == null ? 0 : fGlyph.Width) - GLYPH_OFFSET,
                                             bounds.Height - FORM_PAD * 2);

          DrawText(g, textRect, fFont, fCaption, Text);

          bufferedGraphics.Render();
        }
      }
    }

    /// <summary>
    /// Returns true whenever Parent is set, whatever the design or run mode.
    /// </summary>
    protected bool RunTime() {
      return (this.Parent != null);
    }

    /// <summary>
    /// Sizing uses fParent, not the parent argument, and does nothing while fParent is null. If the
    /// parent plus margins is at least as wide or at least as tall as the overlay, the overlay is
    /// stretched over the parent plus fMargin and shifted by the left and top margins. Otherwise
    /// the overlay is larger in both directions and gets centred. For example, 400x200 in a 300x150
    /// parent lands at Left = 150 - 200 = -50 and Top = 75 - 100 = -25.
    /// </summary>
    protected void UpdateOverlayBounds(Control parent) {
      if (fParent != null) {
        if ((fParent.Width + fMargin.Left + fMargin.Right >= this.Width) || (fParent.Height + fMargin.Top + fMargin.Bottom >= this.Height)) {
          this.Width = fParent.Width + fMargin.Left + fMargin.Right;
          this.Height = fParent.Height + fMargin.Top + fMargin.Bottom;

          this.Left = -fMargin.Left;
          this.Top = -fMargin.Top;
        }
        else {
          this.Left = (fParent.Width / 2 - this.Width / 2);
          this.Top = (fParent.Height / 2 - this.Height / 2);
        }
      }
    }

    private void InitializeOverlay() {
      // Setup the default window size
      Width = 400;
      Height = 200;

      SetStyle(ControlStyles.Opaque, true);
      SetStyle(ControlStyles.DoubleBuffer, true);
      SetStyle(ControlStyles.ResizeRedraw, true);

      // Setup the default Window position
      Location = new Point(0, 0);

      // Setup the default text display
      MessageFont = new Font("Tahoma", (float)8.25, FontStyle.Bold);
    }

    /// <summary>
    /// The bounds are recomputed from fParent whichever control raised the event.
    /// </summary>
    private void nxMessageOverlay_SizeChanged(object sender, EventArgs e) {
      UpdateOverlayBounds((Control)sender);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.SuspendLayout();
      // 
      // nxMessageOverlay
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "nxMessageOverlay";
      this.Size = new System.Drawing.Size(443, 140);
      this.ResumeLayout(false);

    }

    #endregion

    #endregion
    private Bitmap fGlyph;
    private string fCaption = string.Empty;
    private Font fFont = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
    /// <summary>
    /// With Padding.Empty, the stretched overlay matches the parent's size exactly and sits at 0,0.
    /// </summary>
    private Padding fMargin = Padding.Empty;
    private Color fOverlayColor = SystemColors.Control;
    private byte fOverlayTransparency = 128;
    /// <summary>
    /// Execute sets this field. It is used both for sizing and for unhooking SizeChanged on
    /// dispose.
    /// </summary>
    private Control fParent = null;
    private System.ComponentModel.IContainer components = null;
  }
}
