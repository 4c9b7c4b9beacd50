using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix.NextCollection
{
  /// <summary>
  /// Summary description for nxCollapseButton.
  /// </summary>
  [ToolboxItem(true),
  System.Drawing.ToolboxBitmap(typeof(Form),"wfc.ico")
   ]
  public class nxCollapseButton : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// Added to the linked control's position when placing this button, and subtracted from the
    /// collapsed size when collapsing.
    /// </summary>
    private System.Drawing.Point fOffset = new Point(0, 0);
    private System.ComponentModel.IContainer components = null;
    private int fWidth = 32;
    private int fHeight = 32;
    private System.Drawing.Image plus;
    private System.Drawing.Image minus;
    private ContentAlignment fAlignment = ContentAlignment.TopLeft;
    private bool fAuto = true;
    private bool fCollapsed = false;
    /// <summary>
    /// Only the four handlers attached in Linkedto are kept on this control; they must be removed
    /// before it is replaced.
    /// </summary>
    private Control fControl = null;

    event System.EventHandler fCollapsingHandler;
    event System.EventHandler fCollapsedHandler;
    event System.EventHandler fExpandingHandler;
    event System.EventHandler fExpandedHandler;

    /// <summary>
    /// Occurs just before the linked Control is being Collapsed.
    /// </summary>
    [Category("Misc")]
    [Description("Occurs just before the linked Control is being Collapsed.")]
    public event System.EventHandler Collapsing
    {
      add { fCollapsingHandler += value; }
      remove { fCollapsingHandler -= value; }
    }
    /// <summary>
    /// Occurs just after the linked Control is Collapsed.
    /// </summary>
    [Category("Misc")]
    [Description("Occurs just after the linked Control is Collapsed.")]
    public event System.EventHandler Collapsed
    {
      add { fCollapsedHandler += value; }
      remove { fCollapsedHandler -= value; }
    }
    /// <summary>
    /// Occurs just before the linked Control is being Expanded.
    /// </summary>
    [Category("Misc")]
    [Description("Occurs just before the linked Control is being Expanded.")]
    public event System.EventHandler Expanding
    {
      add { fExpandingHandler += value; }
      remove { fExpandingHandler -= value; }
    }
    /// <summary>
    /// Occurs just after the linked Control is Expanded.
    /// </summary>
    [Category("Misc")]
    [Description("Occurs just after the linked Control is Expanded.")]
    public event System.EventHandler Expanded
    {
      add { fExpandedHandler += value; }
      remove { fExpandedHandler -= value; }
    }

    /// <summary>
    /// Offset to Top Left Corner of LinkedTo Control.
    /// Used to fine-tune alignment.
    /// </summary>
    [Category("Misc")]
    [Description("Offset to Top Left Corner of LinkedTo Control. Used to fine-tune alignment.")]
    public System.Drawing.Point Offset
    {
      get { return fOffset; }
      set { fOffset = value; }
    }

    private int fCollapsedHeight;
    /// <summary>
    /// Collapsed Height of Linked Control.
    /// </summary>
    [Category("Misc")]
    [Description("Collapsed Height of Linked Control.")]
    [DefaultValue(32)]
    public int CollapsedHeight
    {
      get { return fCollapsedHeight; }
      set { fCollapsedHeight = value; }
    }

    private int fCollapsedWidth;
    /// <summary>
    /// Collapsed Width of Linked Control.
    /// </summary>
    [Description("Collapsed Width of Linked Control.")]
    [DefaultValue(32)]
    [Category("Misc")]
    public int CollapsedWidth
    {
      get { return fCollapsedWidth; }
      set { fCollapsedWidth = value; }
    }

    /// <summary>
    /// Alignment of the PrompLabel.
    /// </summary>
    [Category("Misc")]
    [Description("Alignment of the PrompLabel.")]
    [DefaultValue(ContentAlignment.TopLeft)]
    public ContentAlignment Alignment
    {
      get{return fAlignment;}
      set 
      {
        fAlignment = value;
        CollapseButton_UpdatePosition();
      }
    }

    /// <summary>
    /// If true, perform automatic positioning for (Group)Controls.
    /// </summary>
    [Category("Misc")]
    [Description("If true, perform automatic positioning for (Group)Controls.")]
    [DefaultValue(true)]
    public bool Auto
    {
        get{ return fAuto; }
        set {
          fAuto = value;
          CollapseButton_UpdatePosition();
        }
    }

    private nxCollapseButton.CollapseDirections fCollapseDirection;
    /// <summary>
    /// Collapse Direction.
    /// </summary>
    [Category("Misc")]
    [Description("Collapse Direction.")]
    [DefaultValue(CollapseDirections.Vertical)]
    public nxCollapseButton.CollapseDirections CollapseDirection
    {
      get { return fCollapseDirection; }
      set { fCollapseDirection = value; }
    }

    /// <summary>
    /// The Control to Follow.
    /// </summary>
    [Description("The Control to Follow.")]
    [DefaultValue(null)]
    [Category("Misc")]
    public Control Linkedto
    {
        get{ return fControl; }
        set
        {
          if (fControl != null)
          {
          fControl.LocationChanged -= new EventHandler(Control_LocationChanged);
          fControl.ParentChanged -= new EventHandler(Control_ParentChanged);
          fControl.SizeChanged -= new EventHandler(Control_SizeChanged);
          fControl.Move -= new EventHandler(Control_Move);
          }
          fControl = value;
          if (fControl != null) 
          {
          fControl.LocationChanged += new EventHandler(Control_LocationChanged);
          fControl.ParentChanged += new EventHandler(Control_ParentChanged);
          fControl.SizeChanged += new EventHandler(Control_SizeChanged);
          fControl.Move += new EventHandler(Control_Move);
          }

          // Passes null as the EventArgs, so any SizeChanged handler on this button has to accept
          // null.
          OnSizeChanged(null);

        }
    }

    /// <summary>
    /// CollapseButton_UpdatePosition
    /// </summary>
    private void CollapseButton_UpdatePosition()
    {
      // Runs before the null checks, so the bounds refresh even when no control is linked or
      // Auto is off; with Auto off the button stays where it is put.
      UpdateBounds();
      if (fControl == null || !fAuto)
        return;

      //ensure it has been added to its parent control
      if (fControl.Parent == null)
        return;

      // The rectangle is built from the control's location in its parent's client area, so its
      // screen position includes that location once.
      System.Drawing.Rectangle lR = fControl.Parent.RectangleToScreen(
        new System.Drawing.Rectangle(
        fControl.Location,fControl.Size));

      // Parent is this button's parent, not the linked control's; nothing is placed until the
      // button has a parent.
      if (Parent == null)
        return;
      System.Drawing.Rectangle lRa = Parent.RectangleToScreen(Parent.ClientRectangle);
      lR = new Rectangle(
        new Point(lR.Left - lRa.Left,
        lR.Top - lRa.Top),
        lR.Size);
      // Alignment picks the point on the linked control and the offset is added to it. For a
      // control at (10,20) with offset (2,3), TopLeft and a shared parent, the button moves to
      // (12,23).
      int lX = lR.Left;
      int lY = lR.Top;
      if ((fAlignment & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
        lX += (lR.Width - Width) / 2;
      else if ((fAlignment & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
        lX = lR.Right - Width;
      if ((fAlignment & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
        lY += (lR.Height - Height) / 2;
      else if ((fAlignment & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
        lY = lR.Bottom - Height;
      Location = new Point(
        lX + fOffset.X,
        lY + fOffset.Y);

    }

    /// <summary>
    /// Control_LocationChanged
    /// </summary>
    private void Control_LocationChanged(object sender, System.EventArgs e)
    {
      CollapseButton_UpdatePosition();
    }
    /// <summary>
    /// Control_Move
    /// </summary>
    private void Control_Move(object sender, System.EventArgs e)
    {
      CollapseButton_UpdatePosition();
    }
    /// <summary>
    /// Control_SizeChanged
    /// </summary>
    private void Control_SizeChanged(object sender, System.EventArgs e)
    {
      CollapseButton_UpdatePosition();
    }
    /// <summary>
    /// CollapseButton_Click
    /// </summary>
    private void CollapseButton_Click(object sender, System.EventArgs e)
    {
      if (fControl == null)
        return;

      // Visibility, not fCollapsed, decides the direction, so a linked control hidden by other
      // code is expanded on the next click.
      if (Linkedto.Visible == false)
      {
        OnExpanding(EventArgs.Empty);
        if (CollapseDirection == CollapseDirections.Diagonal)
        {
          // Tag holds a Size only after a diagonal collapse; otherwise the collapsed size is used.
          Linkedto.Width = !(Linkedto.Tag is Size) ? CollapsedWidth : ((Size)Linkedto.Tag).Width;
          Linkedto.Height = !(Linkedto.Tag is Size) ? CollapsedHeight : ((Size)Linkedto.Tag).Height;
        }
        else if (CollapseDirection == CollapseDirections.Vertical)
          Linkedto.Height = !(Linkedto.Tag is int) ? CollapsedHeight : (int)Linkedto.Tag;
        else
          Linkedto.Width = !(Linkedto.Tag is int) ? CollapsedWidth : (int)Linkedto.Tag;

        Linkedto.Show();
        pictureBox1.Image = minus;
        fCollapsed = false;
        OnExpanded(EventArgs.Empty);
      }
      else
      {
        OnCollapsing(EventArgs.Empty);
        if (CollapseDirection == CollapseDirections.Diagonal)
        {
          // The linked control's Tag is overwritten to remember the expanded size, so any other
          // use of that Tag is lost.
          Linkedto.Tag = Linkedto.Size;
          // With the default 32 and an offset of (4,4), the hidden control is 28 wide. A negative
          // result depends on the control's own size limits.
          Linkedto.Width = CollapsedWidth - Offset.X;
          Linkedto.Height = CollapsedHeight - Offset.Y;
        }
        else if (CollapseDirection == CollapseDirections.Vertical)
        {
          Linkedto.Tag = Linkedto.Height;
          Linkedto.Height = CollapsedHeight - Offset.Y;
        }
        else
        {
          Linkedto.Tag = Linkedto.Width;
          Linkedto.Width = CollapsedWidth - Offset.X;
        }

        Linkedto.Hide();
        pictureBox1.Image = plus;
        fCollapsed = true;
        OnCollapsed(EventArgs.Empty);
      }
    }

    /// <summary>
    /// CollapseButton_LocationChanged
    /// </summary>
    private void CollapseButton_LocationChanged(object sender, System.EventArgs e)
    {
      // These fields are only written and never read here.
      fWidth = Width;
      fHeight = Height;
    }

    /// <summary>
    /// CollapseButton_ParentChanged
    /// </summary>
    private void CollapseButton_ParentChanged(object sender, System.EventArgs e)
    {
      // Moves the button to the parent's bottom-right corner. When linked, an UpdatePosition later
      // places it by the linked control instead.
      if (Parent != null)
      this.Location = new Point(this.Parent.ClientRectangle.Width - this.Width,
        this.Parent.ClientRectangle.Height - this.Height);
    }
    /// <summary>
    /// Control_ParentChanged
    /// </summary>
    private void Control_ParentChanged(object sender, System.EventArgs e)
    {
      if (fControl != null)
      {
      if (fControl.Parent == null)
        return;

      // Moves this button into the linked control's new container so the positioning math uses the
      // same parent.
      this.Parent = fControl.Parent;
      }
    }

    /// <summary>
    /// OnCollapsing
    /// </summary>
    protected virtual void OnCollapsing(System.EventArgs e)
    {
      if (fCollapsingHandler != null)
        fCollapsingHandler(this, e);
    }
    /// <summary>
    /// OnCollapsed
    /// </summary>
    protected virtual void OnCollapsed(System.EventArgs e)
    {
      if (fCollapsedHandler != null)
        fCollapsedHandler(this, e);
    }
    /// <summary>
    /// OnExpanding
    /// </summary>
    protected virtual void OnExpanding(System.EventArgs e)
    {
      if (fExpandingHandler != null)
        fExpandingHandler(this, e);
    }
    /// <summary>
    /// OnExpanded
    /// </summary>
    protected virtual void OnExpanded(System.EventArgs e)
    {
      if (fExpandedHandler != null)
        fExpandedHandler(this, e);
    }

    private System.Windows.Forms.PictureBox pictureBox1;

    /// <summary>
    /// Constructor
    /// </summary>
    public nxCollapseButton()
    {
      InitializeComponent();
      // Embedded resource names. A missing resource gives a null stream, and the Bitmap
      // constructor then throws.
      string lm = string.Format("WelroNix.Resources.Bitmaps.{0}.bmp", "minus");
      string ln = string.Format("WelroNix.Resources.Bitmaps.{0}.bmp", "plus");
      minus = new System.Drawing.Bitmap(GetType().Assembly.GetManifestResourceStream(lm));
      plus = new System.Drawing.Bitmap(GetType().Assembly.GetManifestResourceStream(ln));

      pictureBox1.Image = minus;
      this.LocationChanged += new EventHandler(CollapseButton_LocationChanged);
      this.pictureBox1.Width = minus.Width;
      this.pictureBox1.Height = minus.Height;
      // Minimum and maximum are both fixed to the glyph size, so the button cannot be resized to
      // anything else.
      this.MaximumSize = this.pictureBox1.Size;
      this.MinimumSize = this.pictureBox1.Size;
      this.AutoSize = true;

      // Set after InitializeComponent; these match the DefaultValue attributes so the designer
      // does not serialize them.
      CollapseDirection = CollapseDirections.Vertical;
      CollapsedHeight = 32;
      CollapsedWidth = 32;
    }

    /// <summary> 
    /// Clean up any resources being used
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if(disposing) 
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.SuspendLayout();
      // 
      // pictureBox1
      // 
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.AllowDrop = false;
      this.pictureBox1.Cursor = Cursors.Hand;
      this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
      this.pictureBox1.Click += CollapseButton_Click;
      // 
      // nxCollapseButton
      // 
      this.Controls.Add(this.pictureBox1);      
      this.Name = "nxCollapseButton";
      this.ResumeLayout(false);
    }
    #endregion

    /// <summary>
    /// Enum
    /// </summary>
    public enum CollapseDirections
    {
      /// <summary>
      /// enum
      /// </summary>
      Horizontal = 0,
      /// <summary>
      /// enum
      /// </summary>      
      Vertical = 1,
      /// <summary>
      /// enum
      /// </summary>      
      Diagonal = 2,
    }
  }
}
