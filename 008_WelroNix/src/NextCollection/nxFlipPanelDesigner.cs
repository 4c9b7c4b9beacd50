/*
 * Design-time support for a flip panel, made of three parts. A parent-control designer lets child
 * controls be placed on the panel at design time. A smart-tag action list is bound to the
 * component's site services, and a reference converter offers nxFlipPanel components as choices.
 * Each overridden member and property getter casts what Module.Invoke.Invoke returns to a matching
 * private delegate and calls it with the current instance, rethrowing any exception unchanged. The
 * action list must be built for a sited component, because its constructor reads services from
 * component.Site.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Reflection;

namespace WelroNix.NextCollection
{
    /// <summary>
    /// Represents the designer for a FlipPanel 
    /// </summary>
    public class nxFlipPanelDesigner : ParentControlDesigner
    {
        /// <summary>
        /// Provides FlipPanel action list support
        /// </summary>
        public class nxFlipPanelActionList : DesignerActionList
        {
            /// <summary>
            /// Change service taken from the component's site. It stays null when the site offers
            /// none, because of the as-cast.
            /// </summary>
            private IComponentChangeService compSvc;
            /// <summary>
            /// Designer supplied to the constructor; the base DesignerActionList keeps only the
            /// component.
            /// </summary>
            private ControlDesigner controlDsgn;
            private IDesignerHost hostSvc;

            /// <summary>
            /// Initializes a new instance of the FlipPanelActionList class
            /// </summary>
            /// <param name="component">
            /// The component to associate with the action list.
            /// </param>
            /// <param name="controldesigner">
            /// The control designer.
            /// </param>
            public nxFlipPanelActionList(IComponent component, ControlDesigner controldesigner) : base(component)
            {
                this.controlDsgn = controldesigner;
                // GetService returns null for an unavailable service, and the as-cast keeps that
                // null rather than throwing. A component with no Site throws
                // NullReferenceException here instead.
                this.hostSvc = (component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost);
                this.compSvc = (component.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService);
            }


            #region Properties

            /// <summary>
            /// Private and read-only, typed nxPanelCollection; the value is whatever the getter
            /// delegate returns for this action list.
            /// </summary>
            private nxPanelCollection HostControl 
            {
                get 
                {
                    try
                    {
                        return( (nxFlipPanelDesigner.nxFlipPanelActionList.HostControlGetter)Module.Invoke.Invoke(98))(this) ;
                    }
                    catch
                    {
                        throw ;
                    }
                }
            }

            
            #endregion

            /// <summary>
            /// The smart-tag panel calls this to get its items in display order, and the whole
            /// collection comes from the delegate.
            /// </summary>
            public override DesignerActionItemCollection GetSortedActionItems()
            {
                try
                {
                    return( (nxFlipPanelDesigner.nxFlipPanelActionList.GetSortedActionItemsInvoker)Module.Invoke.Invoke(99))(this) ;
                }
                catch
                {
                    throw ;
                }
            }
            /// <summary>
            /// Each private delegate takes the owning instance as p0, so the code it points to can
            /// act on this object as an instance method would.
            /// </summary>
            private delegate DesignerActionItemCollection GetSortedActionItemsInvoker(nxFlipPanelDesigner.nxFlipPanelActionList p0) ;
            
            private delegate nxPanelCollection HostControlGetter(nxFlipPanelDesigner.nxFlipPanelActionList p0) ;
        }

        /// <summary>
        /// Provides selected panel converter
        /// </summary>
        public class nxSelectedPanelConverter : ReferenceConverter
        {
            /// <summary>
            /// Initializes a new instance of the SelectedPanelConverter class
            /// </summary>
            public nxSelectedPanelConverter () : base(typeof(nxFlipPanel))
            {

            }

            /// <summary>
            /// Check to see if a value is an allowed value
            /// </summary>
            /// <param name="context">
            /// ITypeDescriptorContext  
            /// </param>
            /// <param name="value">
            /// value to check
            /// </param>
            /// <returns>
            /// true if allowed else false
            /// </returns>
            protected override bool IsValueAllowed(ITypeDescriptorContext context, object value)
            {
                // ReferenceConverter, set up for nxFlipPanel by the constructor, gathers
                // components of that type from the design container as standard values and asks
                // this method about each one. Returning false drops that candidate from the
                // offered list.
                try
                {
                    return( (nxFlipPanelDesigner.nxSelectedPanelConverter.IsValueAllowedInvoker)Module.Invoke.Invoke(100))(this, context, value) ;
                }
                catch
                {
                    throw ;
                }
            }
            private delegate bool IsValueAllowedInvoker(nxFlipPanelDesigner.nxSelectedPanelConverter p0, ITypeDescriptorContext context, object value) ;
        }
        /// <summary>
        /// Initializes the FlipPanelDesigner
        /// </summary>
        /// <param name="defaultValues">
        /// new components default property values
        /// </param>
        public override void InitializeNewComponent(IDictionary defaultValues)
        {
            // The designer host calls this when the flip panel is first created on the design
            // surface. defaultValues carries the initial property values, and all setup work is
            // done by the delegate.
            try
            {
                ((nxFlipPanelDesigner.InitializeNewComponentInvoker)Module.Invoke.Invoke(95))(this, defaultValues) ;
            }
            catch
            {
                throw ;
            }
        }
        /// <summary>
        /// Paint adornments and glyphs
        /// </summary>
        /// <param name="pe">
        /// PaintEventArgs
        /// </param>
        protected override void OnPaintAdornments(PaintEventArgs pe)
        {
            // ControlDesigner runs this after the control has painted at design time, so anything
            // the delegate draws lies over the panel's own content.
            try
            {
                ((nxFlipPanelDesigner.OnPaintAdornmentsInvoker)Module.Invoke.Invoke(96))(this, pe) ;
            }
            catch
            {
                throw ;
            }
        }

        /// <summary>
        /// Adjust set of properties the component exposes through 
        /// a TypeDescriptor. 
        /// </summary>
        /// <param name="properties">
        /// IDictionary
        /// </param>
        protected override void PostFilterProperties(IDictionary properties)
        {
            // TypeDescriptor calls this after properties have been filtered. Entries the delegate
            // adds, replaces or removes in the dictionary change what the property grid shows for
            // the component.
            try
            {
                ((nxFlipPanelDesigner.PostFilterPropertiesInvoker)Module.Invoke.Invoke(97))(this, properties) ;
            }
            catch
            {
                throw ;
            }
        }


        #region Properties

        /// <summary>
        /// Gets the action lists
        /// </summary>
        public override DesignerActionListCollection ActionLists
        {
            get 
            {
                try
                {
                    // The smart tag's list collection comes from the delegate; the fActionList
                    // field below has the nested list's type.
                    return( (nxFlipPanelDesigner.ActionListsGetter)Module.Invoke.Invoke(91))(this) ;
                }
                catch
                {
                    throw ;
                }
            }
        }

        /// <summary>
        /// DesingerHost property
        /// </summary>
        public IDesignerHost DesignerHost 
        {
            get 
            {
                try
                {
                    // Public and read-only; the host is whatever the delegate returns for this
                    // designer.
                    return( (nxFlipPanelDesigner.DesignerHostGetter)Module.Invoke.Invoke(92))(this) ;
                }
                catch
                {
                    throw ;
                }
            }
        }

        /// <summary>
        /// Gets the host control
        /// </summary>
        private nxFlipPanel HostControl 
        {
            get 
            {
                try
                {
                    // Private and read-only; its value, typed nxFlipPanel, comes from the delegate
                    // called with this designer.
                    return( (nxFlipPanelDesigner.HostControlGetter)Module.Invoke.Invoke(94))(this) ;
                }
                catch
                {
                    throw ;
                }
            }
        }

        /// <summary>
        /// Gets the selection service
        /// </summary>
        public ISelectionService SelectionService 
        {
            get 
            {
                try
                {
                    // ISelectionService reports and changes which components are selected on the
                    // design surface. This getter returns the service the delegate supplies.
                    return( (nxFlipPanelDesigner.SelectionServiceGetter)Module.Invoke.Invoke(93))(this) ;
                }
                catch
                {
                    throw ;
                }
            }
        }
        #endregion

        /// <summary>
        /// Typed to the nested class, so only an nxFlipPanelActionList can be stored here.
        /// </summary>
        private nxFlipPanelDesigner.nxFlipPanelActionList fActionList;

        /// <summary>
        /// Service references of the same types as the DesignerHost and SelectionService
        /// properties.
        /// </summary>
        private IDesignerHost fDesignerHost;

        private ISelectionService fSelectionService;
        /// <summary>
        /// Each signature mirrors the member it serves, with the designer added as p0. A delegate
        /// of another shape from Module.Invoke.Invoke fails the cast with InvalidCastException.
        /// </summary>
        private delegate void InitializeNewComponentInvoker(nxFlipPanelDesigner p0, IDictionary defaultValues) ;
        
        private delegate void OnPaintAdornmentsInvoker(nxFlipPanelDesigner p0, PaintEventArgs pe) ;
        
        private delegate void PostFilterPropertiesInvoker(nxFlipPanelDesigner p0, IDictionary properties) ;
        
        private delegate DesignerActionListCollection ActionListsGetter(nxFlipPanelDesigner p0) ;
        
        private delegate IDesignerHost DesignerHostGetter(nxFlipPanelDesigner p0) ;
        
        private delegate nxFlipPanel HostControlGetter(nxFlipPanelDesigner p0) ;
        
        private delegate ISelectionService SelectionServiceGetter(nxFlipPanelDesigner p0) ;
    }
}
