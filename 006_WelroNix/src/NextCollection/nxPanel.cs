/*
 * A scrollable page meant to live inside a container. It fills its parent, snaps back to the
 * parent's origin whenever it moves, and hides Dock and Anchor from the property grid and from
 * code completion.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.Versioning;

namespace WelroNix.NextCollection {
  [ToolboxItem(false), Designer(typeof(nxPanelDesigner))]
  public class nxPanel : ScrollableControl {
    public nxPanel()
      : base() {
      // Fill matches the DefaultValue declared on Dock, so the designer does not write it into
      // generated code.
      base.Dock = DockStyle.Fill;
      // ResizeRedraw repaints the whole panel on every size change, not just newly exposed areas.
      this.SetStyle(ControlStyles.ResizeRedraw, true);
    }

    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue(typeof(AnchorStyles), "None")]
    public override AnchorStyles Anchor {
      get {
        return base.Anchor;
      }
      set {
        base.Anchor = value;
        //
        // the designer does not respect your anchor setting.
        // reading back the property gives the latest value.
        // 
        // therefor you have to set it explicitly
        // http://stackoverflow.com/questions/4092226/custom-user-control-ignoring-anchor-property
        // 
      }
    }

    [Browsable(false), DefaultValue(typeof(DockStyle), "Fill"), EditorBrowsable(EditorBrowsableState.Never)]
    public override DockStyle Dock {
      get {
        return base.Dock;
      }
      set {
        base.Dock = value;
      }
    }

    protected override void OnLocationChanged(EventArgs e) {
      base.OnLocationChanged(e);
      // Any move is undone by putting the panel back at the parent's top-left corner.
      Left = 0;
      Top = 0;
    }

    protected override void OnParentChanged(EventArgs e) {
        base.OnParentChanged(e);
        // The anchor is applied again each time the panel is given a new parent.
        Anchor = (AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Bottom);
    }

    protected override void OnSizeChanged(EventArgs e) {
      base.OnSizeChanged(e);
    }

    protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {
      base.SetBoundsCore(x, y, width, height, specified);
    }
  }
}
