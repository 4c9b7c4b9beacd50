/*
 * Base for lightweight views that paint inside an owner control without being controls themselves;
 * each derived view implements OnPaint and draws within ClientRectangle.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix {
  public abstract class nxControlView : WelroNix.InxControlView {
    private   bool FCaptured;
    private   Rectangle FClientRectangle;
    private   Control FOwner;

    public bool Captured {
      get { return FCaptured; }
      set { FCaptured = value; }
    }

    public Rectangle ClientRectangle {
      get { return FClientRectangle; }
      set { FClientRectangle = value; }
    }

    public Control Owner
    {
        get { return FOwner; }
        set { FOwner = value; }
    }

    /// <summary>
    /// MemberwiseClone makes a shallow copy, so the copy shares the same Owner control.
    /// </summary>
    public object Clone() {
      return this.MemberwiseClone();
    }

    protected nxControlView() {
    }

    public abstract void OnPaint(PaintEventArgs e, Color backColor, Color foreColor, object value);
    
  }
}
