/*
 * Design-time support for nxPanelCollection, the container of nxPanel pages. The nested action
 * list exposes the host's Panels collection and its SelectedPanel. SelectedPanel uses a reference
 * converter, so the property grid can pick among the nxPanel components on the design surface. The
 * nested collection editor makes every item it creates an nxPanel. The designer's ActionLists
 * returns an empty collection. Its OnPaintAdornments and PostFilterProperties overrides have empty
 * bodies, so the base class's adornment drawing and property post-filtering do not run.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections;
using System.Diagnostics;

namespace WelroNix.NextCollection
{
    public class nxPanelCollectionDesigner : ParentControlDesigner
    {
        #region Nested Classes (3) 

        /// <summary>
        /// The drop-down choices are the nxPanel components found in the container. IsValueAllowed
        /// keeps the base decision.
        /// </summary>
        public class nxSelectedPanelConverter : ReferenceConverter
        {
            public nxSelectedPanelConverter() : base(typeof(nxPanel))
            {
            }

            protected override bool IsValueAllowed(ITypeDescriptorContext context, object value)
            {
                bool val = base.IsValueAllowed(context, value);
                return val;
            }
        }
        public class nxPanelCollectionActionList : DesignerActionList
        {
            IComponentChangeService compSvc = null;
            ControlDesigner controlDsgn = null;
            IDesignerHost hostSvc = null;
            PropertyDescriptor propPD = null;

            /// <summary>
            /// Requires a sited component. Each service field is null when the site does not supply
            /// that service.
            /// </summary>
            public nxPanelCollectionActionList(IComponent component, ControlDesigner controldesigner)
                : base(component)
            {
                controlDsgn = controldesigner;
                hostSvc = component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
                compSvc = component.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            }
            /// <summary>
            /// The getter hands out the host's live Panels collection, so any change is made to
            /// that collection directly. The setter only writes a debug line and does not replace
            /// the collection.
            /// </summary>
            public System.Windows.Forms.Control.ControlCollection EditPanels
            {
                get { return HostControl.Panels; }
                set
                {
                    Debug.WriteLine("edition");
                }
            }
            /// <summary>
            /// The converter turns the property into a list of the existing nxPanel instances
            /// rather than a free-text value.
            /// </summary>
            [TypeConverter(typeof(nxSelectedPanelConverter))]
            public nxPanel SelectedPanel
            {
                get
                {
                    return HostControl.SelectedPanel;
                }
                set
                {
                    // Writes straight through to the host control. If the designed control is not
                    // an nxPanelCollection, HostControl is null and this throws.
                    HostControl.SelectedPanel = value;
                }
            }
            private nxPanelCollection HostControl
            {
                get { return (controlDsgn.Control as nxPanelCollection); }
            }
            /// <summary>
            /// Returns no items, so the private handlers below are not offered as smart-tag
            /// actions.
            /// </summary>
            public override DesignerActionItemCollection GetSortedActionItems()
            {
                return new DesignerActionItemCollection();
            }
            private void OnAddPanel()
            {
            }
            private void OnNextPanel()
            {
            }
            private void OnPrevPanel()
            {
            }
            private void OnRemovePanel()
            {
            }
        }
        /// <summary>
        /// Collection editor whose new entries are always nxPanel, whatever item type the edited
        /// collection declares.
        /// </summary>
        public class nxPanelCollectionEditor : System.ComponentModel.Design.CollectionEditor
        {
            public nxPanelCollectionEditor(Type type)
                : base(type)
            {
            }
            protected override Type CreateCollectionItemType()
            {
                // The editor's Add command instantiates this type.
                return typeof(nxPanel);
            }
        }

        #endregion Nested Classes 

        #region Fields (3) 

        nxPanelCollectionActionList fActionList;
        IDesignerHost fDesignerHost;
        ISelectionService fSelectionService;

        #endregion Fields 

        #region Public Properties (3) 

        /// <summary>
        /// A new empty collection on every call, so the designer shows no smart-tag panel.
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
        /// Null when the designed control is not an nxPanelCollection.
        /// </summary>
        private nxPanelCollection HostControl
        {
            get { return (this.Control as nxPanelCollection); }
        }

        #endregion Private Properties 

        #region Constructors (1) 

        public nxPanelCollectionDesigner()
            : base()
        {
        }

        #endregion Constructors 

        #region Public Methods (1) 

        /// <summary>
        /// The base method runs its setup for a newly dropped component.
        /// </summary>
        public override void InitializeNewComponent(IDictionary defaultValues)
        {
            // The base call applies the designer's default setup for a control that has just been
            // dropped on the surface.
            base.InitializeNewComponent(defaultValues);
        }

        #endregion Public Methods 

        #region Protected Methods (2) 

        /// <summary>
        /// Provides an opportunity to draw adornments on the design surface in design mode
        /// for the control to which this designer is attached</summary>
        /// <param name="e">A PaintEventArgs that contains both a graphics object
        /// used to draw the adornment, as well as clipping information</param>
        protected override void OnPaintAdornments(PaintEventArgs e)
        {
        }
        /// <summary>
        /// With no base call, the properties dictionary is left exactly as the earlier filtering
        /// stages produced it.
        /// </summary>
        protected override void PostFilterProperties(IDictionary properties)
        {
        }

        #endregion Protected Methods 
    }

}
