using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix.NextCollection
{
  // The overlay half of nxMessageOverlayWindow: the message panel's layout and the attaching to
  // the covered control.
  public partial class nxMessageOverlayWindow
  {
    private Size fMessagePanelSize = new Size(200, 60);
    private int fGlyphPadding = 4;
    private bool fShowBorder = true;

    /// <summary>
    /// Size of the coloured panel that holds the message.
    /// </summary>
    public Size MessagePanelSize
    {
      get { return fMessagePanelSize; }
      set { fMessagePanelSize = value; Invalidate(); }
    }

    /// <summary>
    /// Gap between the glyph and the message panel.
    /// </summary>
    [DefaultValue(4)]
    public int GlyphPadding
    {
      get { return fGlyphPadding; }
      set { fGlyphPadding = value; Invalidate(); }
    }

    /// <summary>
    /// Colour of the tint and of the message panel.
    /// </summary>
    public Color OverLayColor
    {
      get { return fOverlayColor; }
      set { fOverlayColor = value; Invalidate(); }
    }

    [DefaultValue(true)]
    public bool ShowBorder
    {
      get { return fShowBorder; }
      set { fShowBorder = value; Invalidate(); }
    }

    /// <summary>
    /// Embeds the window in the parent's native window, covers the parent and follows its form's
    /// moves and the parent's size and visibility. Dispose unhooks the same handlers.
    /// </summary>
    private void SetOwnerOverlay(Control parent)
    {
      fParent = parent;
      SetParent(this.Handle, parent.Handle);
      UpdateOverlayBounds(parent);
      parent.FindForm().Move += new EventHandler(fParent_Move);
      parent.SizeChanged += new EventHandler(fParent_Resize);
      parent.VisibleChanged += new EventHandler(fParent_VisibleChanged);
    }

    /// <summary>
    /// Gives the window back to the desktop; nothing to do when it covers no control.
    /// </summary>
    private void UnSelfOverlay(Control parent)
    {
      if (parent == null) return;
      SetParent(this.Handle, IntPtr.Zero);
      fParent = null;
    }
  }
}
