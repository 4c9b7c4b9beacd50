using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace WelroNix.NextCollection {
  [ToolboxBitmap(typeof(Form), "wfc.ico"), ToolboxItem(true)] // Define icon of the Component in the Tool Box
  public class nxEllipseButton : Button {
    private bool fAutoMargin = true;
    [NonSerialized]
    private AutoSizeMode fAutoSizeMode = AutoSizeMode.GrowAndShrink;
    private Control fControl = null;
    private int fSpacing = 3;
    [NonSerialized]
    private string fText = "···";
    private System.ComponentModel.IContainer components = null;

    public nxEllipseButton() : base() {
      InitializeComponent();

      // Set the Component as Visibility Events and Position
      AutoSize = true;
      Location = new Point(3, 0);
      Name = "ellipsebutton1";
      Size = new Size(26, 23);
      TabIndex = 0;

      // The Text property below hides Button.Text and only stores fText, so the caption shown
      // comes from this assignment.
      base.Text = fText;

      // Moving the button drags the linked control with it.
      LocationChanged += new EventHandler(EllipseButton_LocationChanged);
      ParentChanged += new EventHandler(EllipseButton_ParentChanged);
    }

    #region Public properties --------------------------------------------------------------------
    public bool AutoMargin {
      get { return fAutoMargin; }
      set { fAutoMargin = value; }
    }

    [Browsable(false)]
    public AutoSizeMode AutoSizeMode {
      get { return fAutoSizeMode; } // Get / Define the Size of Component
      set { fAutoSizeMode = value; }
    }

    public Control Linkedto {
      get { return fControl; } // Get / Define the Control which is linked to the Component
      set {
        if (fControl != null) {
          fControl.LocationChanged -= new EventHandler(Control_LocationChanged);
          fControl.SizeChanged -= new EventHandler(Control_SizeChanged);
        }
        fControl = value;
        if (fControl != null) {
          fControl.LocationChanged += new EventHandler(Control_LocationChanged);
          fControl.SizeChanged += new EventHandler(Control_SizeChanged);
        }
      }
    }

    public int Spacing {
      get { return fSpacing; } // Get / Define the Spacing Size Between the Text and the Border of the Button
      set { fSpacing = value; }
    }

    /// <summary>
    /// Setting this does not change the displayed caption; see the constructor.
    /// </summary>
    [Browsable(false)]
    public string Text {
      get { return fText; } // Get / Define the Text of the Component
      set { fText = value; }
    }
    #endregion

    #region Protected properties -----------------------------------------------------------------
    protected override Size DefaultSize { // Define the Default Size of the Control
      get { return new Size(24, 24); }
    }
    #endregion

    #region Public Methods -----------------------------------------------------------------------
    /// <summary>
    /// Fixed at 24x24 whatever is proposed, matching DefaultSize, so AutoSize keeps the button at
    /// that size.
    /// </summary>
    public override Size GetPreferredSize(Size proposedSize) {
      return new Size(24, 24);
    }
    #endregion

    #region Private Events -----------------------------------------------------------------------
    private void Control_LocationChanged(object sender, EventArgs e) {
      EllipseButton_UpdatePosition();
    }

    private void Control_Move(object sender, EventArgs e) {
      EllipseButton_UpdatePosition();
    }

    public void Control_ParentChanged(object sender, EventArgs E) {}

    /// <summary>
    /// Makes the button a square whose side is the measured text height plus Spacing on both sides;
    /// text height 13 and Spacing 3 give 19x19. The linked control's right margin grows by the
    /// button width minus 2 to leave room. The size is set before positioning because the vertical
    /// centring uses this.Height.
    /// </summary>
    private void Control_SizeChanged(object sender, EventArgs e) {
      if (AutoMargin && fControl != null) {
        // Initialize variables
        int j = fControl.Margin.Right;

        // Set the new Size of the Button
        Size = new Size(
          System.Windows.Forms.TextRenderer.MeasureText(Text, Font,
            new Size(fControl.Height, fControl.Height),
            TextFormatFlags.SingleLine | TextFormatFlags.NoPadding).Height + (Spacing * 2),
          System.Windows.Forms.TextRenderer.MeasureText(Text, Font,
            new Size(fControl.Height, fControl.Height),
            TextFormatFlags.SingleLine | TextFormatFlags.NoPadding).Height + (Spacing * 2)); j += this.Size.Width - 2;

        // Setup the Position of the Button to the Right of the control, and Vertically Aligned
        EllipseButton_UpdatePosition();
        fControl.Margin = new Padding(fControl.Margin.Left, fControl.Margin.Top, j, fControl.Margin.Bottom);
      }
    }

    private void EllipseButton_LocationChanged(object sender, EventArgs e) {
      if (fControl != null) {
        // Inverse of EllipseButton_UpdatePosition: the control's right edge overlaps the button by
        // 2 pixels and their centres line up. Keep both formulas matched, since each position
        // change triggers the other.
        fControl.Location = new Point(Location.X - fControl.Size.Width + 2, (Location.Y + (Size.Height / 2)) - (fControl.Size.Height / 2));
      }
    }

    private void EllipseButton_ParentChanged(object sender, EventArgs e) {
      if (fControl != null) {
        // Setup the Size and Position of the Button
        if (AutoMargin) {
          Control_SizeChanged(sender, e);
        } else {
          EllipseButton_UpdatePosition();
        }
      }
    }
    #endregion

    #region Private methods ----------------------------------------------------------------------
    /// <summary>
    /// Places the button 2 pixels inside the linked control's right edge, vertically centred. A
    /// 100x21 control at (10, 20) and a 23-high button give (108, 19). Setting Location raises
    /// LocationChanged, which moves the control to the position it already has.
    /// </summary>
    private void EllipseButton_UpdatePosition() {
      if (fControl != null) {
        Location = new Point(
          fControl.Location.X + (fControl.Width - 2),
          fControl.Location.Y + ((fControl.Height / 2) - (this.Height / 2)));
      }
    }
    #endregion

    #region Fields Control Layout ----------------------------------------------------------------
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      components = new Container();
    }
    #endregion

  }
}
