/*
 * A scrollable panel that fills its parent and repaints in full on resize. It is kept out of the
 * toolbox and edited through nxPanelDesigner. Anchor and Dock are hidden from the property grid
 * and code completion. Those accessors, plus the location, parent, size and bounds overrides, each
 * call a delegate cast from Module.Invoke.Invoke with this panel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace WelroNix.NextCollection
{
    /// <summary>
    /// ToolboxItem(false) keeps the panel out of the toolbox, and the Designer attribute names
    /// nxPanelDesigner for design time.
    /// </summary>
    [ToolboxItem(false), Designer(typeof(nxPanelDesigner))]
    public class nxPanel : ScrollableControl
    {
        public nxPanel()
        {
            // Writing base.Dock runs the ScrollableControl setter directly, skipping this class's
            // Dock override and its delegate. Fill here matches the DefaultValue on Dock.
            base.Dock = DockStyle.Fill;

            // ResizeRedraw invalidates the whole client area on each resize, so anything drawn
            // relative to the size is redrawn instead of leaving stale edges.
            this.SetStyle(ControlStyles.ResizeRedraw, true);

        }

        #region Overridden Properties

        /// <summary>
        /// The attribute turns the string "None" into AnchorStyles.None. With Browsable(false) and
        /// EditorBrowsable(Never), Anchor stays out of the grid and code completion but can still
        /// be set from code.
        /// </summary>
        [Browsable(false), DefaultValue(typeof(AnchorStyles), "None"), EditorBrowsable(EditorBrowsableState.Never)]
        public override AnchorStyles Anchor
        {
            get 
            {
                try
                {
                    return( (nxPanel.AnchorGetter)Module.Invoke.Invoke(120))(this) ;
                }
                catch
                {
                    throw ;
                }
            }
            set 
            {
                try
                {
                    ((nxPanel.AnchorSetter)Module.Invoke.Invoke(121))(this, value) ;
                }
                catch
                {
                    throw ;
                }
            }
        }

        [Browsable(false), DefaultValue(typeof(DockStyle), "Fill"), EditorBrowsable(EditorBrowsableState.Never)]
        public override DockStyle Dock
        {
            get 
            {
                try
                {
                    return( (nxPanel.DockGetter)Module.Invoke.Invoke(122))(this) ;
                }
                catch
                {
                    throw ;
                }
            }
            set 
            {
                try
                {
                    ((nxPanel.DockSetter)Module.Invoke.Invoke(123))(this, value) ;
                }
                catch
                {
                    throw ;
                }
            }
        }

        #endregion

        #region Overridden Methods

        protected override void OnLocationChanged(EventArgs e)
        {
            try
            {
                ((nxPanel.OnLocationChangedInvoker)Module.Invoke.Invoke(124))(this, e) ;
            }
            catch
            {
                throw ;
            }
        }

        /// <summary>
        /// Runs when the panel is added to or removed from a parent, which is when Fill docking
        /// first has an area to fill.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            try
            {
                ((nxPanel.OnParentChangedInvoker)Module.Invoke.Invoke(125))(this, e) ;
            }
            catch
            {
                throw ;
            }
        }

        /// <summary>
        /// Runs after the size has changed, for example when a docked panel's parent is resized.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            try
            {
                ((nxPanel.OnSizeChangedInvoker)Module.Invoke.Invoke(126))(this, e) ;
            }
            catch
            {
                throw ;
            }
        }

        /// <summary>
        /// All bounds changes pass through here, whether they come from Location, Size, Bounds or
        /// SetBounds. specified tells which of x, y, width and height the caller meant to set; for
        /// example, BoundsSpecified.Size marks a size-only change.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            try
            {
                ((nxPanel.SetBoundsCoreInvoker)Module.Invoke.Invoke(127))(this, x, y, width, height, specified) ;
            }
            catch
            {
                throw ;
            }
        }

        #endregion
        
        private delegate void OnLocationChangedInvoker(nxPanel p0, EventArgs e) ;
        
        private delegate void OnParentChangedInvoker(nxPanel p0, EventArgs e) ;
        
        private delegate void OnSizeChangedInvoker(nxPanel p0, EventArgs e) ;
        
        private delegate void SetBoundsCoreInvoker(nxPanel p0, int x, int y, int width, int height, BoundsSpecified specified) ;
        
        private delegate AnchorStyles AnchorGetter(nxPanel p0) ;
        
        private delegate DockStyle DockGetter(nxPanel p0) ;
        
        private delegate void AnchorSetter(nxPanel p0, AnchorStyles value) ;
        
        private delegate void DockSetter(nxPanel p0, DockStyle value) ;
    }
}
