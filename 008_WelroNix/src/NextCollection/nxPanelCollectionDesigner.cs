/*
 * Design-time support for a panel collection. A parent-control designer hosts the panels, and a
 * smart-tag action list exposes the collection's panels and the selected panel, with add, remove,
 * next and previous actions. A reference converter is limited to nxPanel components, and a
 * collection editor handles the panels as a list. Every overridden member, property accessor and
 * action method casts the object returned by Module.Invoke.Invoke to its private delegate type and
 * calls it with the current instance, rethrowing failures unchanged. The action list reads its
 * designer host and change service from the component's site when built, so the component has to
 * be sited first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing.Design;

namespace WelroNix.NextCollection
{
    /// <summary>
    /// Represents the designer for a panel collection 
    /// </summary>
    public class nxPanelCollectionDesigner : ParentControlDesigner
    {
        /// <summary>
        /// Provides panel collection action list support
        /// </summary>
        public class nxPanelCollectionActionList : DesignerActionList
        {
            /// <summary>
            /// Change service from the site; it stays null if the site does not provide one.
            /// </summary>
            private IComponentChangeService compSvc;
            private ControlDesigner controlDsgn;
            private IDesignerHost hostSvc;
            /// <summary>
            /// A property descriptor slot next to the services; the constructor leaves it null.
            /// </summary>
            private PropertyDescriptor propPD;

            /// <summary>
            /// Initializes a new instance of the nxPanelCollectionActionList class
            /// </summary>
            /// <param name="component">
            /// The component to associate with the action list.
            /// </param>
            /// <param name="controldesigner">
            /// The control designer.
            /// </param>
            public nxPanelCollectionActionList(IComponent component, ControlDesigner controldesigner) : base(component)
            {
                this.controlDsgn = controldesigner;
                // Both lookups go through component.Site, so an unsited component throws
                // NullReferenceException. A missing service yields null, because of the as-cast,
                // rather than an exception.
                this.hostSvc = (component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost);
                this.compSvc = (component.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService);
            }

            #region Properties

            /// <summary>
            /// Read and written through delegates, typed as the standard WinForms child-control
            /// list, Control.ControlCollection.
            /// </summary>
            public Control.ControlCollection EditPanels 
            {
                get 
                {
                    try
                    {
                        return( (nxPanelCollectionDesigner.nxPanelCollectionActionList.EditPanelsGetter)Module.Invoke.Invoke(109))(this) ;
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
                        ((nxPanelCollectionDesigner.nxPanelCollectionActionList.EditPanelsSetter)Module.Invoke.Invoke(110))(this, value) ;
                    }
                    catch
                    {
                        throw ;
                    }
                }
            }

            /// <summary>
            /// The attribute makes the grid and smart tag use the nested nxSelectedPanelConverter,
            /// which offers the nxPanel components in the container as a drop-down of choices.
            /// </summary>
            [TypeConverter(typeof(nxSelectedPanelConverter))]
            public nxPanel SelectedPanel 
            {
                get 
                {
                    try
                    {
                        return( (nxPanelCollectionDesigner.nxPanelCollectionActionList.SelectedPanelGetter)Module.Invoke.Invoke(111))(this) ;
                    }
                    catch
                    {
                        throw ;
                    }
                }
                set 
                {
                    // The chosen nxPanel is passed to SelectedPanelSetter with this list. The
                    // value can be null, because ReferenceConverter includes an empty choice among
                    // its standard values.
                    try
                    {
                        ((nxPanelCollectionDesigner.nxPanelCollectionActionList.SelectedPanelSetter)Module.Invoke.Invoke(112))(this, value) ;
                    }
                    catch
                    {
                        throw ;
                    }
                }
            }

            /// <summary>
            /// Private, read-only and typed nxPanelCollection; the delegate supplies it for this
            /// list.
            /// </summary>
            private nxPanelCollection HostControl 
            {
                get 
                {
                    try
                    {
                        return( (nxPanelCollectionDesigner.nxPanelCollectionActionList.HostControlGetter)Module.Invoke.Invoke(113))(this) ;
                    }
                    catch
                    {
                        throw ;
                    }
                }
            }

            #endregion
            
            public override DesignerActionItemCollection GetSortedActionItems()
            {
                try
                {
                    // Builds the items the smart tag shows, in order. The four action methods
                    // below take no arguments and return nothing, the form a designer action
                    // method item invokes by name.
                    return( (nxPanelCollectionDesigner.nxPanelCollectionActionList.GetSortedActionItemsInvoker)Module.Invoke.Invoke(114))(this) ;
                }
                catch
                {
                    throw ;
                }
            }

            #region Action List Panel Items

            /// <summary>
            /// The delegate receives this list as its only argument, so any state it needs has to
            /// be reached from the list instance.
            /// </summary>
            private void OnAddPanel()
            {
                try
                {
                    ((nxPanelCollectionDesigner.nxPanelCollectionActionList.OnAddPanelInvoker)Module.Invoke.Invoke(115))(this) ;
                }
                catch
                {
                    throw ;
                }
            }

            /// <summary>
            /// OnNextPanel and OnPrevPanel have the same shape, each passing only this list to its
            /// own delegate.
            /// </summary>
            private void OnNextPanel()
            {
                try
                {
                    ((nxPanelCollectionDesigner.nxPanelCollectionActionList.OnNextPanelInvoker)Module.Invoke.Invoke(116))(this) ;
                }
                catch
                {
                    throw ;
                }
            }

            private void OnPrevPanel()
            {
                try
                {
                    ((nxPanelCollectionDesigner.nxPanelCollectionActionList.OnPrevPanelInvoker)Module.Invoke.Invoke(117))(this) ;
                }
                catch
                {
                    throw ;
                }
            }

            /// <summary>
            /// Like the other action methods, the only argument it passes to its delegate is this
            /// list.
            /// </summary>
            private void OnRemovePanel()
            {
                try
                {
                    ((nxPanelCollectionDesigner.nxPanelCollectionActionList.OnRemovePanelInvoker)Module.Invoke.Invoke(118))(this) ;
                }
                catch
                {
                    throw ;
                }
            }
            #endregion
            /// <summary>
            /// Every delegate in this class takes the action list as p0, standing in for this in
            /// the code it points to.
            /// </summary>
            private delegate DesignerActionItemCollection GetSortedActionItemsInvoker(nxPanelCollectionDesigner.nxPanelCollectionActionList p0) ;
            
            private delegate void OnAddPanelInvoker(nxPanelCollectionDesigner.nxPanelCollectionActionList p0) ;
            
            private delegate void OnNextPanelInvoker(nxPanelCollectionDesigner.nxPanelCollectionActionList p0) ;
            
            private delegate void OnPrevPanelInvoker(nxPanelCollectionDesigner.nxPanelCollectionActionList p0) ;
            
            private delegate void OnRemovePanelInvoker(nxPanelCollectionDesigner.nxPanelCollectionActionList p0) ;
            
            private delegate Control.ControlCollection EditPanelsGetter(nxPanelCollectionDesigner.nxPanelCollectionActionList p0) ;
            
            private delegate nxPanelCollection HostControlGetter(nxPanelCollectionDesigner.nxPanelCollectionActionList p0) ;
            
            private delegate nxPanel SelectedPanelGetter(nxPanelCollectionDesigner.nxPanelCollectionActionList p0) ;
            
            private delegate void EditPanelsSetter(nxPanelCollectionDesigner.nxPanelCollectionActionList p0, Control.ControlCollection value) ;
            
            private delegate void SelectedPanelSetter(nxPanelCollectionDesigner.nxPanelCollectionActionList p0, nxPanel value) ;
        }

        /// <summary>
        /// Provides selected panel converter
        /// </summary>
        public class nxSelectedPanelConverter : ReferenceConverter
        {
            /// <summary>
            /// Initializes a new instance of the SelectedPanelConverter class
            /// </summary>
            public nxSelectedPanelConverter () : base(typeof(nxPanel))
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
            protected override bool IsValueAllowed(ITypeDescriptorContext context, 
                object value)
            {
                // ReferenceConverter, given typeof(nxPanel) by the constructor, collects nxPanel
                // components from the design container and calls this for each one. A false result
                // keeps that component out of the offered values.
                try
                {
                    return( (nxPanelCollectionDesigner.nxSelectedPanelConverter.IsValueAllowedInvoker)Module.Invoke.Invoke(108))(this, context, value) ;
                }
                catch
                {
                    throw ;
                }
            }
            private delegate bool IsValueAllowedInvoker(nxPanelCollectionDesigner.nxSelectedPanelConverter p0, ITypeDescriptorContext context, object value) ;
        }
        /// <summary>
        /// A CollectionEditor for the collection type handed to its constructor; the type of item
        /// it creates is decided by CreateCollectionItemType.
        /// </summary>
        public class nxPanelCollectionEditor : CollectionEditor
        {
            /// <summary>
            /// Initializes a new instance of nxPanelCollectionEditor class
            /// </summary>
            /// <param name="type"></param>
            public nxPanelCollectionEditor (Type type): base(type)
            {
            }
            protected override Type CreateCollectionItemType()
            {
                try
                {
                    // CollectionEditor uses the returned Type when the user adds an item, so new
                    // entries are instances of whatever type the delegate gives back.
                    return( (nxPanelCollectionDesigner.nxPanelCollectionEditor.CreateCollectionItemTypeInvoker)Module.Invoke.Invoke(119))(this) ;
                }
                catch
                {
                    throw ;
                }
            }
            private delegate Type CreateCollectionItemTypeInvoker(nxPanelCollectionDesigner.nxPanelCollectionEditor p0) ;
        } 

        #region Methods
        /// <summary>
        /// Initializes the nxPanelCollectionDesigner
        /// </summary>
        /// <param name="defaultValues">
        /// new components default property values
        /// </param>
        public override void InitializeNewComponent(
            IDictionary defaultValues)
        {
            // Called by the host when the collection is first created on the design surface, with
            // defaultValues holding its initial property values.
            try
            {
                ((nxPanelCollectionDesigner.InitializeNewComponentInvoker)Module.Invoke.Invoke(105))(this, defaultValues) ;
            }
            catch
            {
                throw ;
            }
        }

        /// <summary>
        /// Paint adornments and glyphs
        /// </summary>
        /// <param name="e">
        /// PaintEventArgs
        /// </param>
        protected override void OnPaintAdornments(PaintEventArgs e)
        {
            // Draws over the control after it has painted at design time.
            try
            {
                ((nxPanelCollectionDesigner.OnPaintAdornmentsInvoker)Module.Invoke.Invoke(106))(this, e) ;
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
        protected override void PostFilterProperties(
            IDictionary properties)
        {
            // Runs after TypeDescriptor filtering. Changes the delegate makes to properties decide
            // what the grid lists for the component.
            try
            {
                ((nxPanelCollectionDesigner.PostFilterPropertiesInvoker)Module.Invoke.Invoke(107))(this, properties) ;
            }
            catch
            {
                throw ;
            }
        }
        #endregion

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
                    // Smart-tag lists for this designer; fActionList is typed to hold the nested
                    // nxPanelCollectionActionList.
                    return( (nxPanelCollectionDesigner.ActionListsGetter)Module.Invoke.Invoke(101))(this) ;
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
                    // Public and read-only; the host comes from the delegate called with this
                    // designer.
                    return( (nxPanelCollectionDesigner.DesignerHostGetter)Module.Invoke.Invoke(102))(this) ;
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
        private nxPanelCollection HostControl 
        {
            get 
            {
                try
                {
                    // Private and read-only, typed nxPanelCollection, and supplied by the
                    // delegate.
                    return( (nxPanelCollectionDesigner.HostControlGetter)Module.Invoke.Invoke(104))(this) ;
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
                    // The selection service for the design surface, as returned by the delegate.
                    return( (nxPanelCollectionDesigner.SelectionServiceGetter)Module.Invoke.Invoke(103))(this) ;
                }
                catch
                {
                    throw ;
                }
            }
        }
        #endregion

        /// <summary>
        /// Can hold only the nested nxPanelCollectionActionList type.
        /// </summary>
        private nxPanelCollectionDesigner.nxPanelCollectionActionList fActionList;

        /// <summary>
        /// Same service types as the DesignerHost and SelectionService properties.
        /// </summary>
        private IDesignerHost fDesignerHost;

        private ISelectionService fSelectionService;
        /// <summary>
        /// Each delegate mirrors its member's parameters, with the designer as p0. If
        /// Module.Invoke.Invoke returns another delegate type, the cast throws
        /// InvalidCastException.
        /// </summary>
        private delegate void InitializeNewComponentInvoker(nxPanelCollectionDesigner p0, IDictionary defaultValues) ;
        
        private delegate void OnPaintAdornmentsInvoker(nxPanelCollectionDesigner p0, PaintEventArgs e) ;
        
        private delegate void PostFilterPropertiesInvoker(nxPanelCollectionDesigner p0, IDictionary properties) ;
        
        private delegate DesignerActionListCollection ActionListsGetter(nxPanelCollectionDesigner p0) ;
        
        private delegate IDesignerHost DesignerHostGetter(nxPanelCollectionDesigner p0) ;
        
        private delegate nxPanelCollection HostControlGetter(nxPanelCollectionDesigner p0) ;
        
        private delegate ISelectionService SelectionServiceGetter(nxPanelCollectionDesigner p0) ;
    }
}
