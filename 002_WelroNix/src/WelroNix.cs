/*
 * Provides a sheet cell that stores a value, a result and an Evaluated flag, and a line style
 * whose Color and Width setters raise a Change event. Also provides a divider control that
 * repaints when its line style or orientation changes, plus design-time designers for flip panels
 * and panel collections. The divider subscribes to the Change event of the line style it creates,
 * so each edit of that style calls Invalidate. Each designer builds its action list on first use
 * and looks up the designer host and selection service lazily through GetService, keeping what it
 * finds.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace WelroNix
{
    public class nxSheetCell
    {
        public nxSheetCell() 
        {
            // Result starts as a boxed double 0, not null, so a cell read before any evaluation
            // reports 0.
            this.Result = (double)0;
            this.Evaluated = false;
            this.Value = null;
        }

        /// <summary>
        /// Chaining to this() sets the defaults first; only Value is then overwritten.
        /// </summary>
        public nxSheetCell(object value) : this()
        {
            this.Value = value;
        }

        /// <summary>
        /// The setter only stores the flag; nothing in this class reacts when it changes.
        /// </summary>
        public bool Evaluated
        {
            get { return fEvaluated; }
            set
            {
                fEvaluated = value;
            }
        }

        public object Result
        {
            get { return fResult; }
            set
            {
                fResult = value;
            }
        }


        public object Value
        {
            get { return fValue; }
            set
            {
                fValue = value;
            }
        }

        private bool fEvaluated;
        private object fResult,fValue;
    }
}
namespace WelroNix.NextCollection
{
    public class nxLineStyleTypeConverter : TypeConverter
    {
        /// <summary>
        /// Returning true lets a property grid show the line style as an expandable entry.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes)
        {
            // The sub-properties shown are the value's own public properties, filtered by the
            // given attributes, here Color and Width.
            return TypeDescriptor.GetProperties(value, attributes);
        }
    }

    [TypeConverter(typeof(nxLineStyleTypeConverter))]
    public class nxLineStyle
    {
        /// <summary>
        /// Custom accessors route subscriptions to the private fChange field, which OnChange can
        /// invoke directly.
        /// </summary>
        public event EventHandler Change
        {
            add
            {
                fChange += value;
            }
            remove
            {
                fChange -= value;
            }
        }

        public Color Color
        {
            get { return _Color; }
            set
            {
                _Color = value;
                // Change is raised on every assignment, even when the new color equals the old
                // one.
                OnChange();
            }
        }

        /// <summary>
        /// The default of 1 matches the _Width initializer, so designer serialization can skip a
        /// width of 1.
        /// </summary>
        [DefaultValue(1)]
        public int Width
        {
            get { return _Width; }
            set
            {
                _Width = value;
                OnChange();
            }
        }

        /// <summary>
        /// With no subscribers fChange is null and nothing is raised.
        /// </summary>
        protected void OnChange()
        {
            if (fChange != null)
                fChange(this, EventArgs.Empty);
        }

        private EventHandler fChange;
        private Color _Color = Color.Black;
        private int _Width = 1;
    }

    public class nxDivider : System.Windows.Forms.UserControl
    {
        public nxDivider()
        {
            _LineStyle = new nxLineStyle();
            // This subscription ties the initial line style to the divider, so setting its Color
            // or Width repaints the control.
            _LineStyle.Change += new EventHandler(OnLineStyleChange);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance")]
        public nxLineStyle LineStyle
        {
            get { return _LineStyle; }
            set
            {
                _LineStyle = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The default matches the _Orientation initializer, so a horizontal divider is not written
        /// out by the designer.
        /// </summary>
        [DefaultValue(nxOrientation.Horizontal)]
        [Category("Appearance")]
        public nxOrientation Orientation
        {
            get { return _Orientation; }
            set
            {
                _Orientation = value;
                Invalidate();
            }
        }

        protected void OnLineStyleChange(object sender, System.EventArgs e)
        {
            Invalidate();
        }

        nxLineStyle _LineStyle;
        nxOrientation _Orientation = nxOrientation.Horizontal;
    }
    /// <summary>
    /// Deriving from ParentControlDesigner lets the control hold child controls at design time.
    /// </summary>
    public class nxFlipPanelDesigner : ParentControlDesigner
    {
        public class nxFlipPanelActionList : DesignerActionList
        {
            /// <summary>
            /// component.Site must be set, or reading its services fails; a service the site does
            /// not offer leaves the matching field null.
            /// </summary>
            public nxFlipPanelActionList(IComponent component, System.Windows.Forms.Design.ControlDesigner controldesigner) : base (component)
            {
                controlDsgn	 = controldesigner;
                hostSvc = component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
                compSvc = component.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            }

            nxPanelCollection HostControl
            {
                get { return Component as nxPanelCollection; }
            }

            IComponentChangeService compSvc;
            System.Windows.Forms.Design.ControlDesigner controlDsgn;
            IDesignerHost hostSvc;
        }

        public class nxSelectedPanelConverter : ReferenceConverter
        {
            /// <summary>
            /// Passing nxFlipPanel makes the converter offer the components of that type found in
            /// the design container.
            /// </summary>
            public nxSelectedPanelConverter() : 
                base(typeof(nxFlipPanel))
            {
            }
        }

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // The action list is created once and reused, while every read wraps it in a new
                // collection.
                if (fActionList == null)
                    fActionList = new nxFlipPanelActionList(Component, this);
                DesignerActionListCollection actionLists = new DesignerActionListCollection();
                actionLists.Add(fActionList);
                return actionLists;
            }
        }

        public IDesignerHost DesignerHost
        {
            get
            {
                // A null result is not cached, so each read retries GetService until a host is
                // found.
                if (fDesignerHost == null)
                    fDesignerHost = GetService(typeof(IDesignerHost)) as IDesignerHost;
                return fDesignerHost;
            }
        }

        public ISelectionService SelectionService
        {
            get
            {
                if (fSelectionService == null)
                    fSelectionService = GetService(typeof(ISelectionService)) as ISelectionService;
                return fSelectionService;
            }
        }

        private nxFlipPanel HostControl
        {
            // The cast yields null when the designed control is not an nxFlipPanel.
            get { return Control as nxFlipPanel; }
        }

        private nxFlipPanelActionList fActionList;
        private IDesignerHost fDesignerHost;
        private ISelectionService fSelectionService;
    }

    public class nxPanelCollectionDesigner : ParentControlDesigner
    {
        public class nxSelectedPanelConverter : ReferenceConverter
        {
            public nxSelectedPanelConverter() : 
                base(typeof(nxPanel))
            {
            }
        }
        
        public class nxPanelCollectionActionList : DesignerActionList
        {
            public nxPanelCollectionActionList(IComponent component, System.Windows.Forms.Design.ControlDesigner controldesigner) : base (component)
            {
                controlDsgn	 = controldesigner;
                hostSvc = component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
                compSvc = component.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            }

            nxPanelCollection HostControl
            {
                get { return Component as nxPanelCollection; }
            }

            IComponentChangeService compSvc;
            System.Windows.Forms.Design.ControlDesigner controlDsgn;
            IDesignerHost hostSvc;
            PropertyDescriptor propPD;
        }

        public class nxPanelCollectionEditor : System.ComponentModel.Design.CollectionEditor
        {
            public nxPanelCollectionEditor(Type type) : base(type)
            {
            }

            /// <summary>
            /// The collection editor creates nxPanel instances when the user adds an item.
            /// </summary>
            protected override Type CreateCollectionItemType()
            {
                return typeof(nxPanel);
            }
        }

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // As in nxFlipPanelDesigner, one action list instance serves every read.
                if (fActionList == null)
                    fActionList = new nxPanelCollectionActionList(Component, this);
                DesignerActionListCollection actionLists = new DesignerActionListCollection();
                actionLists.Add(fActionList);
                return actionLists;
            }
        }

        public IDesignerHost DesignerHost
        {
            get
            {
                if (fDesignerHost == null)
                    fDesignerHost = GetService(typeof(IDesignerHost)) as IDesignerHost;
                return fDesignerHost;
            }
        }

        public ISelectionService SelectionService
        {
            get
            {
                // The lookup is repeated on later reads for as long as no selection service is
                // returned.
                if (fSelectionService == null)
                    fSelectionService = GetService(typeof(ISelectionService)) as ISelectionService;
                return fSelectionService;
            }
        }

        private nxPanelCollection HostControl
        {
            get { return Control as nxPanelCollection; }
        }

        private nxPanelCollectionActionList fActionList;
        private IDesignerHost fDesignerHost;
        private ISelectionService fSelectionService;
    }
}
