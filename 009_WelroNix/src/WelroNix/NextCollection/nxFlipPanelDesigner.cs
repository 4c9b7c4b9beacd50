/*
 * Design-time support for nxFlipPanel. Because it derives from ParentControlDesigner, controls can
 * be dropped onto the panel in the designer. The ActionLists property returns a new empty
 * collection on each call, so no smart-tag items are shown. The nested action list reads the
 * designer host and component-change services from the component's site. The nested reference
 * converter offers nxFlipPanel components as the choices for a property. The designer's own
 * overrides either pass straight through to the base class or do nothing.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections;


namespace WelroNix.NextCollection
{
    public class nxFlipPanelDesigner : ParentControlDesigner
    {
        #region Nested Classes (2) 

        /// <summary>
        /// Action list whose HostControl casts the designed control to nxPanelCollection.
        /// GetSortedActionItems returns an empty collection, so this list adds no items.
        /// </summary>
        public class nxFlipPanelActionList : DesignerActionList
        {
            IComponentChangeService compSvc = null;
            ControlDesigner controlDsgn = null;
            IDesignerHost hostSvc = null;

            public nxFlipPanelActionList(IComponent component, ControlDesigner controldesigner)
                : base(component)
            {
                controlDsgn = controldesigner;
                // The component must already be sited, otherwise Site is null and this throws. If
                // a service is not available, the 'as' cast leaves the field null.
                hostSvc = component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
                compSvc = component.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            }
            private nxPanelCollection HostControl
            {
                get { return (controlDsgn.Control as nxPanelCollection); }
            }
            public override DesignerActionItemCollection GetSortedActionItems()
            {
                return new DesignerActionItemCollection();
            }
        }
        /// <summary>
        /// A ReferenceConverter lets the property grid offer the nxFlipPanel instances in the
        /// container as a drop-down of choices. IsValueAllowed applies the base rule unchanged.
        /// </summary>
        public class nxSelectedPanelConverter : ReferenceConverter
        {
            public nxSelectedPanelConverter() : base(typeof(nxFlipPanel))
            {
            }

            protected override bool IsValueAllowed(ITypeDescriptorContext context, object value)
            {
                bool val = base.IsValueAllowed(context, value);
                return val;
            }
        }

        #endregion Nested Classes 

        #region Fields (3) 

        nxFlipPanelActionList fActionList;
        IDesignerHost fDesignerHost;
        ISelectionService fSelectionService;

        #endregion Fields 

        #region Public Properties (3) 

        /// <summary>
        /// Returns a fresh empty collection, so no action list is shown for this designer.
        /// </summary>
        public override DesignerActionListCollection ActionLists
        {
            get { return new DesignerActionListCollection(); }
        }
        public IDesignerHost DesignerHost
        {
            get { return fDesignerHost; }
        }
        public ISelectionService SelectionService
        {
            get { return fSelectionService; }
        }

        #endregion Public Properties 

        #region Private Properties (1) 

        /// <summary>
        /// Null when the designed control is not an nxFlipPanel.
        /// </summary>
        private nxFlipPanel HostControl
        {
            get { return (this.Control as nxFlipPanel); }
        }

        #endregion Private Properties 

        #region Constructors (1) 

        public nxFlipPanelDesigner()
            : base()
        {
        }

        #endregion Constructors 

        #region Public Methods (1) 

        /// <summary>
        /// The empty body skips the base setup, so the defaultValues for a newly dropped panel are
        /// not applied here.
        /// </summary>
        public override void InitializeNewComponent(IDictionary defaultValues)
        {
        }

        #endregion Public Methods 

        #region Protected Methods (2) 

        /// <summary>
        /// Provides an opportunity to draw adornments on the design surface in design mode
        /// for the control to which this designer is attached</summary>
        /// <param name="pe">A PaintEventArgs that contains both a graphics object
        /// used to draw the adornment, as well as clipping information</param>
        protected override void OnPaintAdornments(PaintEventArgs pe)
        {
            base.OnPaintAdornments(pe);
        }
        protected override void PostFilterProperties(IDictionary properties)
        {
            base.PostFilterProperties(properties);
        }

        #endregion Protected Methods 
    }

}
