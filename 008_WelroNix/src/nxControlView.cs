/*
 * Abstract base for a cell view. It keeps a capture flag, the client rectangle and the owning
 * Control, and leaves painting to subclasses through the abstract OnPaint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix {
  /// <summary>
  /// Base class for create a InxControlView.
  /// </summary>
  public abstract class nxControlView : InxControlView, InxView, ICloneable {

    bool FCaptured = false;
    public bool Captured {
      get { return FCaptured; }
      set { FCaptured = value; }
    }

    Rectangle FClientRectangle;
    public Rectangle ClientRectangle {
      get { return FClientRectangle; }
      set { FClientRectangle = value; }
    }

    Control FOwner;
    public Control Owner {
      get { return FOwner; }
      set { FOwner = value; }
    }

    /// <summary>
    /// MemberwiseClone makes a shallow copy, so the clone shares the same Owner control, while the
    /// rectangle struct and the flag are copied by value.
    /// </summary>
    public object Clone() {
      return this.MemberwiseClone(); 
    }

    public abstract void OnPaint(PaintEventArgs e, Color backColor, Color foreColor, object value);

    protected nxControlView() {
    }
  }
}
