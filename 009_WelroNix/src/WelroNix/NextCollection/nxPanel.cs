using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace WelroNix.NextCollection
{
    /// <summary>
    /// This is a page for nxPanelCollection. It is hidden from the toolbox and always fills its
    /// parent.
    /// </summary>
    [Designer(typeof(nxPanelDesigner))]
    [ToolboxItem(false)]
    public class nxPanel : ScrollableControl
    {
        #region Constructors (1) 

        public nxPanel() : base()
        {
            // Sets the base property directly so that docking is in place before any parent is
            // assigned.
            base.Dock = DockStyle.Fill;
            // Repaints the whole client area on every resize, not only the newly exposed strip.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        #endregion Constructors 

        #region Public Properties (2) 

        /// <summary>
        /// Hidden from the property grid and editor, since a panel docked to Fill ignores
        /// anchoring.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DefaultValue(typeof(AnchorStyles), "None")]
        public override AnchorStyles Anchor
        {
            get { return base.Anchor; }
            set { base.Anchor = value; }
        }
        [DefaultValue(typeof(DockStyle), "Fill")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override DockStyle Dock
        {
            // Always reports Fill, and replaces any assigned value with Fill, so the panel cannot
            // be undocked.
            get { return DockStyle.Fill; }
            set { base.Dock = DockStyle.Fill; }
        }

        #endregion Public Properties 

        #region Protected Methods (4) 

        /// <summary>
        /// This member overrides System.Windows.Forms.Control.OnLocationChanged(System.EventArgs)</summary>
        /// <param name="e">An EventArgs that contains the event data</param>
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
        }
        /// <summary>
        /// This member overrides System.Windows.Forms.Control.OnParentChanged(System.EventArgs)</summary>
        /// <param name="e">An EventArgs that contains the event data</param>
        protected override void OnParentChanged(EventArgs e)
        {
            // Re-applies Fill when the panel joins an nxPanelCollection, before the base raises
            // ParentChanged.
            if (Parent is nxPanelCollection)
                this.Dock = DockStyle.Fill;
            base.OnParentChanged(e);
        }
        /// <summary>
        /// This member overrides System.Windows.Forms.Control.OnSizeChanged(System.EventArgs)</summary>
        /// <param name="e">An EventArgs that contains the event data</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }
        /// <summary>
        /// This member overrides System.Windows.Forms.Control.SetBoundsCore(System.Int32,System.Int32,System.Int32,
        /// System.Int32,System.Windows.Forms.BoundsSpecified)</summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="specified"></param>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, height, specified);
        }

        #endregion Protected Methods 
    }

}
