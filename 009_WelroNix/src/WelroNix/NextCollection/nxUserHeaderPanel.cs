/*
 * Header panels that paint a strip of HeaderHeight pixels across their top and keep a child
 * content control filling the area below it. nxUserHeaderPanel owns the header geometry and the
 * content layout; HeaderRectangle and UpdateContentBounds both derive from the border style, the
 * divider flag and the header height, so any change to those re-runs the layout. Painting runs
 * OnPaint, then the overridable OnPaintHeader, where each subclass calls the base fill first and
 * then draws on top of it: text and an image in nxHeaderPanel, a collapse button in nxFlipPanel.
 * nxPanelCollection holds nxPanel pages and shows only the selected one, and the two designer
 * classes shape how these controls behave in the forms designer.
 */
namespace WelroNix.NextCollection
{
  using System;
  using System.Drawing;
  using System.Drawing.Design;
  using System.Drawing.Drawing2D;
  using System.Windows.Forms;
  using System.ComponentModel;
  using System.ComponentModel.Design;
  using System.Windows.Forms.Design;

  #region HeaderPanel
  /// <summary>
  /// Base UserControl that draws a header across its top and lays the child _Content out in the
  /// remaining area below it. The designer attribute lets controls be dropped into that content
  /// area at design time.
  /// </summary>
  [Designer(typeof(nxContentPanelDesigner))]
  [ToolboxItem(false)]
  public class nxUserHeaderPanel: UserControl {
    /// <summary>
    /// Default header height. The HeaderHeight setter never stores less than 14.
    /// </summary>
    private const int szHeaderHeight = 18;
    /// <summary>
    /// Created in InitializeComponent. It is the only child this class positions, and it is resized
    /// whenever the panel, border, divider or header height changes.
    /// </summary>
    private nxHeaderPanelContent _Content;
    private Image _Image;
    /// <summary>
    /// Built in the constructor as a bold copy of the control's Font. Later changes to Font do not
    /// update it.
    /// </summary>
    private Font FHeaderFont;
    private string FHeaderText;
    // Fields
    private bool _HotTrack = false;
    private bool FDividerLine = false;
    private Color FDividerLineColor = SystemColors.GrayText;
    private nxImagePosition FGlyphPosition = nxImagePosition.Before;
    private Color FHeaderForeColor = SystemColors.ControlText;
    private int FHeaderIndent = 4;
    private nxButtonState FHeaderState = nxButtonState.Normal;
    private Color FHeaderBackColor = SystemColors.ButtonFace;
    private int FHeaderHeight = szHeaderHeight;
    private nxHeaderLayout FHeaderLayout = nxHeaderLayout.LeftToRight;
    private nxFlipHeaderStyle FHeaderStyle = nxFlipHeaderStyle.Solid;

    public nxUserHeaderPanel() {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();

      // Opaque stops the framework from painting the background, so OnPaint and the content child
      // together cover the client area; double buffering avoids flicker from that full repaint.
      SetStyle(ControlStyles.Opaque, true);
      SetStyle(ControlStyles.Selectable, true);
      SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

      UpdateContentBounds();

      _Content.Resize += new EventHandler(OnContentResize);

      // nxFlipPanel checks for exactly this colour to choose a white rather than a Gainsboro
      // button face.
      BackColor = SystemColors.Window;
      FHeaderFont = new Font(Font, FontStyle.Bold);
    }

    /// <summary>
    /// When the content child changes size, the panel redraws all of itself, because the divider
    /// outline depends on the content area.
    /// </summary>
    private void OnContentResize(object sender, EventArgs e) {
      ResizeRedraw = true;
      Invalidate();
    }

    #region HeaderPanel Properties
    [DefaultValue(false), Category("Divider")]
    public bool DividerLine {
      get { return FDividerLine; }
      set {
        if (FDividerLine != value) {
          FDividerLine = value;
          // Switching the divider on insets the content by one more pixel on the left, right and
          // bottom, leaving room for the outline drawn in OnPaint.
          UpdateContentBounds();
          Invalidate(false);
        }
      }
    }

    #region DividerLineColor
    [Category("Divider")]
    public Color DividerLineColor {
      get { return FDividerLineColor; }
      set {
        if (FDividerLineColor != value) {
          FDividerLineColor = value;
          // The colour is only visible while the divider is drawn, so no repaint is needed
          // otherwise.
          if (DividerLine)
            Invalidate(false);
        }
      }
    }
    #endregion

    /// <summary>
    /// Content serialization makes the designer write out the content panel's own properties and
    /// children instead of replacing the object; the property is read-only.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Container")]
    public nxHeaderPanelContent FlipContent {
      get { return _Content; }
    }

    #region ImagePosition
    [DefaultValue(nxImagePosition.Before), Category("Glyph")]
    public nxImagePosition ImagePosition {
      get { return FGlyphPosition; }
      set {
        if (FGlyphPosition != value) {
          FGlyphPosition = value;
          Invalidate();
        }
      }
    }
    #endregion

    #region HeaderBackColor
    [Category("Header")]
    public Color HeaderBackColor {
      get { return FHeaderBackColor; }
      set {
        if (FHeaderBackColor != value) {
          FHeaderBackColor = value;
          Invalidate();
        }
      }
    }
    #endregion

    #region HeaderFont
    [Category("Header")]
    public Font HeaderFont {
      get { return FHeaderFont; }
      set {
        if (FHeaderFont != value) {
          FHeaderFont = value;
          Invalidate();
        }
      }
    }
    #endregion

    #region HeaderForeColor
    [Category("Header")]
    public Color HeaderForeColor {
      get { return FHeaderForeColor; }
      set {
        if (FHeaderForeColor != value) {
          FHeaderForeColor = value;
          Invalidate();
        }
      }
    }
    #endregion

    #region HeaderHeight
    [Category("Header"), DefaultValue(szHeaderHeight)]
    public int HeaderHeight {
      get { return FHeaderHeight; }
      set {
        if (FHeaderHeight != value) {
          // The clamp happens after the change test, so for example setting 10 stores 14 and still
          // re-runs the layout.
          if (value < 14)
            value = 14;
          FHeaderHeight = value;
          // The content's top edge is HeaderRectangle.Bottom, so it has to move with the height.
          UpdateContentBounds();
          Invalidate();
        }
      }
    }
    #endregion

    #region HeaderIndent
    [DefaultValue(4), Category("Header")]
    public int HeaderIndent {
      get { return FHeaderIndent; }
      set {
        if (FHeaderIndent != value) {
          FHeaderIndent = value;
          Invalidate();
        }
      }
    }
    #endregion

    #region HeaderLayout
    [Category("Header"), DefaultValue(nxHeaderLayout.LeftToRight)]
    public nxHeaderLayout HeaderLayout {
      get { return FHeaderLayout; }
      set {
        if (FHeaderLayout != value) {
          FHeaderLayout = value;
          Invalidate();
        }
      }
    }
    #endregion

    #region HeaderRectangle
    [Browsable(false)]
    public Rectangle HeaderRectangle {
      // Example: with a FixedSingle border, Width 200 and HeaderHeight 18, the result is (1, 1,
      // 198, 18), so its Bottom is 19. Without a border it is (0, 0, 200, 18).
      get {
        int xy = 0;
        if (BorderStyle == BorderStyle.FixedSingle)
          xy = 1;
        return new Rectangle(xy, xy, Width - (xy * 2), FHeaderHeight);
      }
    }
    #endregion

    #region HeaderState
    /// <summary>
    /// Set by the mouse handlers and by nxFlipPanel. Every change triggers a repaint.
    /// </summary>
    protected nxButtonState HeaderState {
      get { return FHeaderState; }
      set {
        if (FHeaderState != value) {
          FHeaderState = value;
          Invalidate(false);
        }
      }
    }
    #endregion

    #region HeaderStyle
    [Category("Header"), DefaultValue(nxFlipHeaderStyle.Solid)]
    public nxFlipHeaderStyle HeaderStyle {
      get { return FHeaderStyle; }
      set {
        if (FHeaderStyle != value) {
          FHeaderStyle = value;
          Invalidate(false);
        }
      }
    }
    #endregion

    #region HeaderText
    [Category("Header")]
    public string HeaderText {
      get { return FHeaderText; }
      set {
        if (FHeaderText != value) {
          FHeaderText = value;
          Invalidate();
        }
      }
    }
    #endregion

    #region HotTrack
    [DefaultValue(false), Category("Header")]
    public bool HotTrack {
      get { return _HotTrack; }
      set {
        if (_HotTrack != value) {
          _HotTrack = value;
          Invalidate(false);
        }
      }

    }
    #endregion

    #region ImageList
    [Category("Header")]
    public Image Image {
      get { return _Image; }
      set {
        if (_Image != value) {
          _Image = value;
          Invalidate();
        }
      }
    }
    #endregion

    #endregion
    #region HeaderPanel Protected Methods

    /// <summary>
    /// Public repaint entry point for callers outside the class.
    /// </summary>
    public void InvalidateHeader() {
      Invalidate(false);
    }

    protected override void OnMouseLeave(EventArgs e) {
      HeaderState = nxButtonState.Normal;
      base.OnMouseLeave(e);
    }

    /// <summary>
    /// Outside the header the state drops to Normal. Inside it, any pressed button gives Pressed,
    /// and hovering gives Hot only when HotTrack is on; with no button and HotTrack off, the state
    /// is left as it was.
    /// </summary>
    protected override void OnMouseMove(MouseEventArgs e) {
      Point pt = new Point(e.X, e.Y);
      if (!HeaderRectangle.Contains(pt)) {
        HeaderState = nxButtonState.Normal;
        base.OnMouseMove(e);
        return;
      }

      if (e.Button != MouseButtons.None)
        HeaderState = nxButtonState.Pressed;
      else if (_HotTrack)
        HeaderState = nxButtonState.Hot;

      base.OnMouseMove(e);
    }

    protected override void OnPaint(PaintEventArgs e) {
      // Paint Base
      base.OnPaint(e);
      // Paint the divider in the inset strip around the content.
      if (FDividerLine) {
        Rectangle hr = HeaderRectangle;
        using (Pen pen = new Pen(FDividerLineColor))
          e.Graphics.DrawRectangle(pen, hr.X, hr.Bottom, hr.Width - 1, Height - hr.Bottom - hr.X - 1);
      }
      // Paint Header BackColor
      OnPaintHeader(e, HeaderRectangle);
    }

    /// <summary>
    /// Solid fills with the system control brush, so HeaderBackColor only shows in the other
    /// styles. Those paint a vertical gradient from HeaderBackColor at the top to white, using a
    /// brush rectangle one pixel larger than the filled area in each direction.
    /// </summary>
    protected virtual void OnPaintHeader(PaintEventArgs e, Rectangle r) {
      if (HeaderStyle == nxFlipHeaderStyle.Solid)
        e.Graphics.FillRectangle(SystemBrushes.Control, r);
      else {
        Rectangle rr = new Rectangle(r.X, r.Y, r.Width + 1, r.Height + 1);
        using (LinearGradientBrush brush = new LinearGradientBrush(rr, FHeaderBackColor,
          Color.White, LinearGradientMode.Vertical)) {
          e.Graphics.FillRectangle(brush, r);
        }
      }
    }

    /// <summary>
    /// Re-lays out the content before the base raises Resize, so handlers already see the new
    /// content bounds.
    /// </summary>
    protected override void OnResize(EventArgs e) {
      UpdateContentBounds();
      base.OnResize(e);
    }

    /// <summary>
    /// Example: FixedSingle border with the divider on gives an inset of 2, so on a 200x100 panel
    /// with header 18 the content gets (2, 19, 196, 79). Nothing happens before InitializeComponent
    /// has created the content.
    /// </summary>
    protected void UpdateContentBounds() {
      if (_Content != null) {
        int xy = 0;
        if (BorderStyle == BorderStyle.FixedSingle)
          xy = 1;
        if (FDividerLine)
          xy += 1;

        _Content.Bounds = new Rectangle(xy, HeaderRectangle.Bottom, Width - (xy * 2), Height - HeaderRectangle.Bottom - xy);
      }
    }
    #endregion
    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(nxUserHeaderPanel));
      this._Content = new nxHeaderPanelContent();
      this.SuspendLayout();
      // 
      // _Content
      // 
      this._Content.Name = "_Content";
      // 
      // nxUserHeaderPanel
      // 
      this.Controls.Add(this._Content);
      this.Name = "nxUserHeaderPanel";
      this.ResumeLayout(false);
    }
    #endregion
  }
  #endregion

  #region Designer
  /// <summary>
  /// Design-time support for nxUserHeaderPanel. It expects the component to be that type, because
  /// the cast throws otherwise.
  /// </summary>
  public class nxContentPanelDesigner: ParentControlDesigner {

    public override void Initialize(IComponent component) {
      base.Initialize(component);
      // Makes the content child its own design surface under the name FlipContent, matching the
      // public property, so controls can be dropped into it.
      EnableDesignMode(((nxUserHeaderPanel)component).FlipContent, "FlipContent");
    }
  }
  #endregion

  #region HeaderPanel
  /// <summary>
  /// Header panel that draws the optional Image and the HeaderText over the base header fill, laid
  /// out according to HeaderLayout.
  /// </summary>
  [ToolboxItem(true)]
  public class nxHeaderPanel: nxUserHeaderPanel {

    /// <summary>
    /// x is the running left edge. It starts at HeaderIndent and, when an image is drawn, moves
    /// past the image plus 2 pixels before any text is placed.
    /// </summary>
    protected override void OnPaintHeader(PaintEventArgs e, Rectangle r) {
      base.OnPaintHeader(e, r);

      int x = HeaderIndent;
      string HeaderStr = HeaderText ?? string.Empty;
      if (Image != null) {
        if (ImagePosition == nxImagePosition.Before) {
          // Example: indent 4, a 16x16 image and an 18-pixel header at Y 0 draw the image at (4,
          // 0) and move x to 22.
          e.Graphics.DrawImage(Image, x, r.Y + (r.Height - Image.Height) / 2 - 1,
            Image.Width, Image.Height);
          x += Image.Width + 2;
        } else {
          // After places the image at the right end, indented by x from the right edge, yet x
          // still advances, so the text start shifts right as well.
          e.Graphics.DrawImage(Image, r.Right - x - Image.Width, r.Y + (r.Height - Image.Height) / 2 - 1,
            Image.Width, Image.Height);
          x += Image.Width + 2;
        }
      }
      // Draw Text
      int pxy = 0;
      if (HeaderLayout == nxHeaderLayout.LeftToRight) {
        // Centres one line of text vertically. Example: a header height of 18 and a font height of
        // 13 give pxy = 2.
        pxy = r.Y + ((r.Height - HeaderFont.Height) / 2);
      } else if (HeaderLayout == nxHeaderLayout.TopToBottom) {
        pxy = r.Y + ((r.Height - HeaderFont.Height)/2);
        Rectangle[] rxs = NxUtils.fromCharRect(e.Graphics, HeaderStr, HeaderFont,
          new Rectangle(x, pxy, 1, r.Height - HeaderIndent));
        // The count of rectangles sets how many characters are drawn. Each pass draws the first
        // remaining character, removes it from HeaderStr and moves down by the font height plus 1.
        foreach (Rectangle rx in rxs) {
          e.Graphics.DrawString(HeaderStr.Substring(0,1), HeaderFont, new SolidBrush(HeaderForeColor),
            new Rectangle(x, pxy, 1, HeaderFont.Height),
            new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.LineLimit));
          HeaderStr = HeaderStr.Substring(1);
          pxy += HeaderFont.Height + 1;
        }
        return;
      } else {
        // maxHeight collects the largest rectangle width, which the drawing below uses as each
        // character's height.
        int maxHeight = 0;
        pxy = (r.Y + ((r.Height - HeaderFont.Height) / 2));
        Rectangle[] rxs = NxUtils.fromCharRect(e.Graphics, HeaderStr, HeaderFont,
          new Rectangle(x, pxy, HeaderFont.Height, r.Height - HeaderIndent));
        foreach (Rectangle rx in rxs) {
          maxHeight = Math.Max(rx.Width, maxHeight);
        }
        // The start is shifted up by HeaderIndent, and each later character is placed higher than
        // the one before it.
        pxy = r.Y + ((r.Height - maxHeight) / 2) - HeaderIndent;
        foreach (Rectangle rx in rxs) {
          e.Graphics.DrawString(HeaderStr.Substring(0, 1), HeaderFont, new SolidBrush(HeaderForeColor),
            new Rectangle(x, pxy, HeaderFont.Height, rx.Width),
            new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.LineLimit));
          HeaderStr = HeaderStr.Substring(1);
          // BottomToTop steps up by exactly the font height; other non-horizontal layouts step up
          // by the font height plus 1.
          pxy -= HeaderLayout == nxHeaderLayout.BottomToTop ? (HeaderFont.Height) : HeaderFont.Height + 1;
        }
        return;
      }
      // for LeftToRight
      if (HeaderStr.Length > 0) {
        // Only LeftToRight reaches this point, since the other layouts return above, and empty
        // text draws nothing. The text width leaves a margin of x on both sides, so with x 22 and
        // Width 200 it is 156.
        e.Graphics.DrawString(HeaderStr, HeaderFont, new SolidBrush(HeaderForeColor),
          new RectangleF(x, pxy, Width - (x * 2), HeaderFont.Height),
          new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.LineLimit));
      }
    }
  }
  #endregion
  
  #region FlipPanel
  /// <summary>
  /// Header panel with a toggle button at the right end of its header that collapses the control to
  /// the header's height and restores it again.
  /// </summary>
  [ToolboxItem(true), ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxFlipPanel.bmp")]
  public class nxFlipPanel: nxUserHeaderPanel {
    private nxFlipButtonStyle _ButtonStyle = nxFlipButtonStyle.Triangle;
    private bool _Expanded = true;
    /// <summary>
    /// True from a qualifying mouse press in the header until the mouse is released. While it is
    /// true, OnResize is skipped.
    /// </summary>
    private bool _Flipping = false;
    /// <summary>
    /// Height saved when collapsing. It stays 0 until the first collapse, so expanding before then
    /// does not change the height.
    /// </summary>
    private int _FullHeight = 0;
    private nxToggleArea _ToggleArea = nxToggleArea.Button;

    #region FlipPanel Properties

    [Browsable(false)]
    public Rectangle ButtonRectangle {
      // The button is square, two pixels smaller than the header unless the style is Flat without
      // a FixedSingle border. Example: header 18, Triangle style, Width 200 gives (182, 2, 16,
      // 16).
      get {
        int szButton = HeaderHeight;
        if (ButtonStyle != nxFlipButtonStyle.Flat || BorderStyle == BorderStyle.FixedSingle)
          szButton -= 2;
        return new Rectangle(Width - szButton - 2, 2, szButton, szButton);
      }
    }

    [Browsable(false)]
    public Size ButtonSize {
      // Same size rule as ButtonRectangle, without the position.
      get {
        int szButton = HeaderHeight;
        if (ButtonStyle != nxFlipButtonStyle.Flat || BorderStyle == BorderStyle.FixedSingle)
          szButton -= 2;
        return new Size(szButton, szButton);
      }
    }

    #region ButtonStyle
    [DefaultValue(nxFlipButtonStyle.Triangle)]
    public nxFlipButtonStyle ButtonStyle {
      get { return _ButtonStyle; }
      set {
        if (_ButtonStyle != value) {
          _ButtonStyle = value;
          Invalidate(false);
        }
      }
    }
    #endregion

    #region Expanded
    [DefaultValue(true)]
    public bool Expanded {
      get { return _Expanded; }
      set {
        if (_Expanded != value) {
          _Expanded = value;

          // Expanding only grows the control back to the saved height and never shrinks it.
          // Collapsing saves the current height, then cuts the control to just below the button: 2
          // + 16 + 2 = 20 with the example above.
          if (value) {
            if (Height < _FullHeight)
              Height = _FullHeight;
          } else {
            _FullHeight = Height;
            Height = ButtonRectangle.Bottom + 2;
          }
        }
      }
    }
    #endregion

    #region ToggleArea
    [DefaultValue(nxToggleArea.Button)]
    public nxToggleArea ToggleArea {
      get { return _ToggleArea; }
      set {
        if (_ToggleArea != value) {
          _ToggleArea = value;
          Invalidate(false);
        }
      }
    }
    #endregion

    #endregion FlipPanel Properties
    #region FlipPanel Methods
    public void Flip() {
      // Toggles the current state, which sets Height through the Expanded setter.
      Expanded ^= true;
    }
    #endregion
    #region FlipPanel Protected Methods

    protected override void OnMouseDown(MouseEventArgs e) {
      base.OnMouseDown(e);

      // Presses outside the header are ignored and leave any earlier flipping state unchanged.
      if (!HeaderRectangle.Contains(e.X, e.Y))
        return;

      // Only the left button can start a flip. With ToggleArea Button the press must land on the
      // button; any other ToggleArea accepts a press anywhere in the header.
      _Flipping =
        (e.Button == MouseButtons.Left &&
          (_ToggleArea == nxToggleArea.Button ?
            ButtonRectangle.Contains(e.X, e.Y) : true));

      if (_Flipping)
        HeaderState = nxButtonState.Pressed;
    }

    protected override void OnMouseUp(MouseEventArgs e) {
      base.OnMouseUp(e);

      if (_Flipping) {
        _Flipping = false;
        HeaderState = nxButtonState.Normal;
        // A release on the button always flips. A release elsewhere in the header flips only with
        // HeaderAll, and a release outside both cancels the flip.
        if (ButtonRectangle.Contains(e.X, e.Y) ||
            (_ToggleArea == nxToggleArea.HeaderAll && HeaderRectangle.Contains(e.X, e.Y))) {
          Flip();
        }
      }
    }

    protected virtual void OnPaintButton(PaintEventArgs e, Rectangle r) {
      // Only the default case exists, so every ComponentStyle value draws the same way.
      switch (nxDesignMode.ComponentStyle) {
        default:
          if (BackColor == SystemColors.Window)
            e.Graphics.FillRectangle(Brushes.White, r);
          else
            e.Graphics.FillRectangle(Brushes.Gainsboro, r);
          // Below 8 bits per pixel, Triangle draws nothing over the background fill and Box stops
          // after its focus rectangle; Flat ignores the colour depth.
          int on = DisplayInformation.BitsPerPixel;

          switch (_ButtonStyle) {
            case nxFlipButtonStyle.Triangle:
              if (on >= 8) {
                // Example for (182, 2, 16, 16) when expanded: the points (185, 6), (195, 6) and
                // (190, 14) form a triangle pointing down.
                if (_Expanded)
                  e.Graphics.FillPolygon(SystemBrushes.WindowText,
                    new Point[3] {
                      new Point(r.X + 3, r.Y + 4),
                      new Point(r.X + r.Width - 3, r.Y + 4),
                      new Point(r.X + 3 + (r.Width - 6)/2, r.Bottom - 4)});
                else
                  e.Graphics.FillPolygon(SystemBrushes.WindowText,
                    new Point[3] {
                      new Point(r.X + (r.Width - 3)/2, r.Y + 4),
                      new Point(r.Right - 3 - (r.Width - 6)/2, r.Y + ((r.Height - 6)/2)),
                      new Point(r.X + (r.Width - 3)/2, r.Bottom - 4)});
              }
              break;
            case nxFlipButtonStyle.Box:
              ControlPaint.DrawFocusRectangle(e.Graphics, new Rectangle(r.X, r.Y, r.Width + 1, r.Height + 1));
              if (on < 8)
                return;
              // A horizontal bar alone marks the expanded state; collapsed adds a vertical bar,
              // forming a plus.
              if (_Expanded)
                e.Graphics.DrawLine(SystemPens.WindowText,
                  new Point(r.X + 4, r.Y + ((r.Height - 2) / 2)),
                  new Point(r.Right - 5, r.Y + ((r.Height - 2) / 2)));
              else {
                e.Graphics.DrawLine(SystemPens.WindowText,
                  new Point(r.X + 4, r.Y + ((r.Height - 2) / 2)),
                  new Point(r.Right - 5, r.Y + ((r.Height - 2) / 2)));
                e.Graphics.DrawLine(SystemPens.WindowText,
                  new Point(r.X + ((r.Width - 2) / 2), r.Y + 4),
                  new Point(r.X + ((r.Width - 2) / 2), r.Bottom - 5));
              }
              break;
            case nxFlipButtonStyle.Flat:
              // Flat draws each bar as two parallel lines one pixel apart, the inner one shorter.
              if (_Expanded) {
                e.Graphics.DrawLine(SystemPens.WindowText,
                  new Point(r.X + 5, r.Y + ((r.Height - 2) / 2)),
                  new Point(r.Right - 5, r.Y + ((r.Height - 2) / 2)));
                e.Graphics.DrawLine(SystemPens.WindowText,
                  new Point(r.X + 6, r.Y + ((r.Height) / 2)),
                  new Point(r.Right - 6, r.Y + ((r.Height) / 2)));
              } else {
                e.Graphics.DrawLine(SystemPens.WindowText,
                  new Point(r.X + 5, r.Y + ((r.Height - 2) / 2)),
                  new Point(r.Right - 5, r.Y + ((r.Height - 2) / 2)));
                e.Graphics.DrawLine(SystemPens.WindowText,
                  new Point(r.X + ((r.Width - 2) / 2), r.Y + 5),
                  new Point(r.X + ((r.Width - 2) / 2), r.Bottom - 5));
                e.Graphics.DrawLine(SystemPens.WindowText,
                  new Point(r.X + ((r.Width) / 2), r.Y + 6),
                  new Point(r.X + ((r.Width) / 2), r.Bottom - 6));
              }
              break;
          }
          break;
      }
    }

    protected override void OnPaintHeader(PaintEventArgs e, Rectangle r) {
      base.OnPaintHeader(e, r);
      // The button is drawn after the header fill so that it sits on top of it.
      OnPaintButton(e, ButtonRectangle);
    }

    protected override void OnResize(EventArgs e) {
      // While a press is armed, resizing neither re-lays out the content nor runs the base resize
      // handling.
      if (!_Flipping)
        base.OnResize(e);
    }
    #endregion
  }
  #endregion

  #region PanelCollection
  /// <summary>
  /// Container of nxPanel pages in which only the selected page is visible and enabled. Adding or
  /// removing pages keeps the selection valid.
  /// </summary>
  [DefaultEvent("SelectedIndexChanged")]
  [DefaultProperty("SelectedPanel")]
  [Designer(typeof(nxPanelCollectionDesigner))]
  public class nxPanelCollection: Control {
    #region PanelCollection Public Events
    public event EventHandler SelectedIndexChanged {
      add { fSelectedIndexChanged += value; }
      remove { fSelectedIndexChanged -= value; }
    }
    #endregion
    #region PanelCollection Private Fields
    private nxPanel fSelectedPanel;
    private EventHandler fSelectedIndexChanged;
    private System.ComponentModel.Container components = null;
    #endregion
    // Fields
    private nxPanel fOldSelection = null;
    #region PanelCollection Constructors
    public nxPanelCollection() {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();

      // For each child control of each panel, the anchor is switched to top-left, the size is
      // reassigned and the control is refreshed, and then the original anchor is put back.
      foreach (nxPanel panel in Controls) {
        foreach (Control c in panel.Controls) {
          AnchorStyles xa = c.Anchor;
          c.Anchor = AnchorStyles.Top | AnchorStyles.Left;
          c.Size = c.Size;
          c.Refresh();
          c.Anchor = xa;
        }
      }
    }
    #endregion
    #region PanelCollection Public Properties

    #region Panels
    [Editor(typeof(nxPanelCollectionDesigner.nxPanelCollectionEditor), typeof(UITypeEditor))]
    [Category("WelroNix")]
    public ControlCollection Panels {
      // Returns the control collection itself, so additions made through it pass through
      // OnControlAdded.
      get { return Controls; }
    }
    #endregion

    #region SelectedIndex
    [Category("WelroNix"), Browsable(false)]
    public int SelectedIndex {
      get {
        if (SelectedPanel != null)
          return Controls.IndexOf(SelectedPanel);
        return -1;
      }
      set {
        // -1 clears the selection, as the getter reports it. Any other index outside 0..Count-1
        // throws from the collection indexer; a child that is not an nxPanel yields null.
        SelectedPanel = (value == -1) ? null : Controls[value] as nxPanel;
      }
    }
    #endregion

    #region SelectedPanel
    [Category("WelroNix"), TypeConverter(typeof(nxPanelCollectionDesigner.nxSelectedPanelConverter))]
    public nxPanel SelectedPanel {
      get { return fSelectedPanel; }
      set {
        // A panel whose parent is another control is ignored. Null clears the selection and hides
        // every page.
        if (value != null && value.Parent != this)
          return;
        bool changed = fSelectedPanel != value;
        fSelectedPanel = value;
        // Visibility and enabled state are re-applied on every call, even when the selection does
        // not change; only an actual change raises SelectedIndexChanged.
        foreach (Control control in Controls) {
          control.Visible = (control == fSelectedPanel);
          control.Enabled = control.Visible;
        }
        if (changed)
          OnSelectedPanelChanged(EventArgs.Empty);
      }
    }

    #endregion
    #endregion

    #region PanelCollection System Events

    protected override Size DefaultSize {
      get {
        return new Size(288, 144);
      }
    }
    #endregion
    #region PanelCollection Protected Methods
    /// <summary>
    /// Dropping the handler list first means no subscriber is called during or after disposal.
    /// </summary>
    protected override void Dispose(bool disposing) {
      fSelectedIndexChanged = null;
      base.Dispose(disposing);
      components = null;
    }

    protected override void OnControlAdded(ControlEventArgs e) {
      // The base call runs first, so ControlAdded is raised even for a control that is then
      // removed.
      base.OnControlAdded(e);
      Control control = e.Control;
      // Only nxPanel pages are kept; anything else is taken out of the collection straight away.
      if (!(control is nxPanel)) {
        Controls.Remove(control);
        return;
      }
      SuspendLayout();
      control.Dock = DockStyle.Fill;
      control.Visible = true;
      control.Enabled = true;
      // The first page becomes the selection and stays visible. Every later page starts hidden and
      // disabled until it is selected.
      if (Controls.Count > 1) {
        control.Visible = false;
        control.Enabled = false;
      } else
        SelectedPanel = (nxPanel)control;
      ResumeLayout();
    }

    protected override void OnControlRemoved(ControlEventArgs e) {
      base.OnControlRemoved(e);
      // When the selected page is removed and at least one page remains, the first remaining page
      // becomes the selection.
      if (Controls.Count > 0 && e.Control == SelectedPanel) {
        SelectedIndex = 0;
      }
    }

    protected void OnSelectedPanelChanged(EventArgs e) {
      if (fSelectedIndexChanged != null)
        fSelectedIndexChanged(this, e);
    }
    #endregion
    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
    }
    #endregion
  }
  #endregion
  #region PanelCollectionDesigner
  /// <summary>
  /// Designer for nxPanel pages. While a page sits inside a parent, it can't be resized or moved in
  /// the designer, and it offers a verb to select that parent.
  /// </summary>
  public class nxPanelDesigner: ScrollableControlDesigner {
    #region nxPanelDesigner Private
    private ISelectionService fSelectionService;
    private DesignerVerbCollection fVerbs = new DesignerVerbCollection();
    #endregion
    #region nxPanelDesigner Constructors
    public nxPanelDesigner() {
      DesignerVerb selectCollection;

      selectCollection = new
        DesignerVerb("Select PanelCollection",
        new EventHandler(OnSelectCollection));

      fVerbs.Add(selectCollection);
    }
    #endregion
    #region nxPanelDesigner Properties
    public override SelectionRules SelectionRules {
      get {
        SelectionRules selectionRules = base.SelectionRules;
        // Sizing grips are removed while the page has a parent.
        if (HostControl != null && HostControl.Parent != null)
          selectionRules = selectionRules & ~SelectionRules.AllSizeable;

        return selectionRules;
      }
    }

    public ISelectionService SelectionService {
      get {
        // Looks up the selection service on first use and caches it; it stays null while the
        // service is unavailable.
        if (fSelectionService == null && GetService(typeof(ISelectionService)) != null)
          fSelectionService = (ISelectionService)GetService(typeof(ISelectionService));
        return fSelectionService;
      }
    }

    public override DesignerVerbCollection Verbs {
      get {
        return fVerbs;
      }
    }

    private nxPanel HostControl {
      get {
        // Null when the designed control is not an nxPanel, which turns off both the sizing and
        // the Location rules.
        return Control as nxPanel;
      }
    }
    #endregion
    #region nxPanelDesigner Protected Methods
    protected override void OnPaintAdornments(PaintEventArgs pe) {
      base.OnPaintAdornments(pe);
    }

    protected override void PostFilterProperties(System.Collections.IDictionary properties) {
      base.PostFilterProperties(properties);

      if (HostControl != null) {
        if (HostControl.Parent != null) {
          // A page inside a parent has no Location entry in the property grid.
          properties.Remove("Location");
        }
      }
    }
    #endregion
    #region PanelCollectionDesinger Private Methods

    private void OnSelectCollection(object sender, EventArgs e) {
      // Makes the page's parent the only selected component, so its properties can be edited.
      if (SelectionService != null && Control.Parent != null) {
        SelectionService.SetSelectedComponents(new IComponent[] { Control.Parent });
      }
    }

    public override void InitializeNewComponent(System.Collections.IDictionary defaultValues) {
      base.InitializeNewComponent(defaultValues);
    }
    #endregion

  }
  #endregion
}
