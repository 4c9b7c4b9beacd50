/*
 * Gives the NextGrid control a design-time smart tag. Each read of ActionLists builds a new
 * NextGridActionList, which offers four collection editors, an about dialog and three grid
 * properties. The property setters write through the grid's PropertyDescriptor, tell the
 * component-change service, then repaint the grid. The list also acts as the type-descriptor
 * context, service provider and editor service handed to the grid's modal UITypeEditors. Those
 * editors therefore see the grid as the instance being edited and reach host services through the
 * grid's site.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Reflection;
using System.Windows.Forms.VisualStyles;
using System.Collections;
using System.Drawing.Design;
using WelroNix;
using WelroNix.NorsaLia;

namespace WelroNix
{
    public class NextGridControlDesigner : ControlDesigner
    {
        IDesignerHost fDesignerHost;
        /// <summary>
        /// Replaced with a new list on every read of ActionLists.
        /// </summary>
        NextGridActionList theList;

        public class NextGridActionList : DesignerActionList, ITypeDescriptorContext, IServiceProvider, IWindowsFormsEditorService
        {
            /// <summary>
            /// Fetched from the site with an "as" cast, so it is null if the site does not offer
            /// the service; the setters and the context's change methods call it without a check.
            /// </summary>
            IComponentChangeService compSvc;
            ControlDesigner controlDsgn;
            IEventBindingService evtSvc;
            IDesignerHost hostSvc;
            PropertyDescriptor propPD;

            #region Construtor

            /// <summary>
            /// The component must already be sited, because Site is dereferenced here. The services
            /// are looked up once, when the list is built.
            /// </summary>
            public NextGridActionList(IComponent component, ControlDesigner controldesigner)
              : base(component)
            {
                this.controlDsgn = controldesigner;
                this.hostSvc = component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
                this.compSvc = component.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
                this.evtSvc = new nxEventBindingService(this.hostSvc);
            }
            #endregion

            #region Required Methods



            /// <summary>
            /// As a ReferenceConverter for nxGridView, it draws candidate views from the components
            /// in the design container. IsValueAllowed then keeps only the views that belong to
            /// this grid.
            /// </summary>
            public class nxActiveViewConverter : ReferenceConverter
            {
                public nxActiveViewConverter()
                    : base(typeof(nxGridView))
                {
                }

                /// <summary>
                /// Only views already in the grid's own Views collection are offered in the
                /// smart-tag drop-down; with no context or an instance that is neither a grid nor
                /// its action list the list is empty.
                /// </summary>
                protected override bool IsValueAllowed(System.ComponentModel.ITypeDescriptorContext context, object value)
                {
                    if (context == null)
                        return false;

                    NextGrid grid = context.Instance as NextGrid;
                    // When ActiveView is edited on the smart-tag panel, the instance may be this
                    // action list rather than the grid, so the grid is reached through the list's
                    // Component.
                    if (grid == null && context.Instance is NextGridActionList)
                        grid = ((NextGridActionList)context.Instance).Component as NextGrid;
                    if (grid != null)
                    {
                        if (grid.Views.Contains(value))
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }

            #endregion

            #region Edit Methods

            void EditCells()
            {
                nxCellsUITypeEditor theEditor = new nxCellsUITypeEditor();
                NextGrid grid = this.Component as NextGrid;
                // The list is passed as the context, and the editor reads context.Instance, which
                // this list answers with the grid. The grid goes in the provider slot, and the
                // value is null. The editor's return value is dropped, because the dialog edits
                // the grid's designer collections in place.
                theEditor.EditValue(this, grid, null);
            }

            void EditColumns()
            {
                nxColumnsUITypeEditor theEditor = new nxColumnsUITypeEditor();
                NextGrid grid = this.Component as NextGrid;
                theEditor.EditValue(this, grid, null);
            }

            void EditSlides()
            {
                nxSlidesUITypeEditor theEditor = new nxSlidesUITypeEditor();
                NextGrid grid = this.Component as NextGrid;
                theEditor.EditValue(this, grid, null);
            }
            void EditViews()
            {
                nxViewsUITypeEditor theEditor = new nxViewsUITypeEditor();
                NextGrid grid = this.Component as NextGrid;
                theEditor.EditValue(this, grid, null);
            }
            void ShowVersion()
            {
                AboutForm frm = new AboutForm();
                frm.ShowDialog();
            }



            /// <summary>
            /// Gives the smart-tag ActiveView entry a drop-down limited to this grid's views.
            /// </summary>
            [TypeConverter(typeof(nxActiveViewConverter))]
            public nxGridView ActiveView
            {
                set
                {
                    NextGrid grid = this.Component as NextGrid;
                    // An unchanged value returns early, so there is no change notification and no
                    // repaint.
                    if (value == grid.ActiveView) return;
                    PropertyDescriptor propActiveView = TypeDescriptor.GetProperties(grid)["ActiveView"];
                    propActiveView.SetValue(grid, value);
                    // Telling the change service after the set lets the designer record that the
                    // grid changed. Skipping this call would leave the edit unnoticed by the host.
                    compSvc.OnComponentChanged(grid, propActiveView, grid.ActiveView, value);
                    // Paints any regions the new value invalidated right away, so the design
                    // surface shows the change.
                    grid.Update();
                }
                get
                {
                    NextGrid grid = this.Component as NextGrid;
                    return grid.ActiveView;
                }
            }

            /// <summary>
            /// Follows the same set, notify and repaint steps as ActiveView.
            /// </summary>
            public bool DockInParent
            {
                set
                {
                    NextGrid grid = this.Component as NextGrid;
                    if (value == grid.DockInParent) return;
                    PropertyDescriptor propactivev = TypeDescriptor.GetProperties(grid)["DockInParent"];
                    propactivev.SetValue(grid, value);
                    compSvc.OnComponentChanged(grid, propactivev, grid.DockInParent, value);
                    grid.Update();

                }
                get
                {
                    NextGrid grid = this.Component as NextGrid;
                    return grid.DockInParent;
                }
            }


            /// <summary>
            /// Follows the same set, notify and repaint steps as ActiveView.
            /// </summary>
            public bool MultiSelect
            {
                set
                {
                    NextGrid grid = this.Component as NextGrid;
                    if (value == grid.MultiSelect) return;
                    PropertyDescriptor propMotionTimer = TypeDescriptor.GetProperties(grid)["MultiSelect"];
                    propMotionTimer.SetValue(grid, value);
                    compSvc.OnComponentChanged(grid, propMotionTimer, grid.MultiSelect, value);
                    grid.Update();

                }
                get
                {
                    NextGrid grid = this.Component as NextGrid;
                    return grid.MultiSelect;
                }
            }
            #endregion

            #region Collection Methods
            /// <summary>
            /// The panel shows items in the order they are added. The strings in the method and
            /// property items must match the member names of this list exactly, since the items are
            /// bound by name. A rename without updating them breaks the entry.
            /// </summary>
            public override DesignerActionItemCollection GetSortedActionItems()
            {
                DesignerActionItemCollection items = new DesignerActionItemCollection();


                items.Add(new DesignerActionHeaderItem("Editors"));
                // The final true also lists the command as a designer verb, for example in the
                // control's context menu.
                items.Add(new DesignerActionMethodItem(this, "EditCells", "View Cells", "Editors", "Opens the Cells Editor", true));
                items.Add(new DesignerActionMethodItem(this, "EditColumns", "View Columns", "Editors", "Opens the Columns Editor", true));
                items.Add(new DesignerActionMethodItem(this, "EditSlides", "View Slides", "Editors", "Opens the Slides Editor", true));
                items.Add(new DesignerActionMethodItem(this, "EditViews", "View Views", "Editors", "Opens the Views Editor", true));
                // This item sits in the "General" category, which has no header item of its own.
                items.Add(new DesignerActionMethodItem(this, "ShowVersion", "Show Version", "General", "Show Version Number", true));


                items.Add(new DesignerActionHeaderItem("Properties"));

                // Binds to the ActiveView property above, so its drop-down comes from
                // nxActiveViewConverter.
                items.Add(new DesignerActionPropertyItem("ActiveView", "ActiveView", "Next Grid", "Test"));


                items.Add(new DesignerActionPropertyItem("DockInParent", "Dock State", "Next Grid", "The Grid will automatically try and fill the parent body space"));
                items.Add(new DesignerActionPropertyItem("MultiSelect", "MultiSelect", "Next Grid", "The Grid will allow multiple row selection"));


                return items;
            }

            #endregion

            #region ITypeDescriptorContext Members

            /// <summary>
            /// Answered from the grid's site, so it needs the same sited component as the
            /// constructor.
            /// </summary>
            IContainer ITypeDescriptorContext.Container
            {
                get
                {
                    return this.Component.Site.Container;
                }
            }

            object ITypeDescriptorContext.Instance
            {
                get
                {
                    return this.Component;
                }
            }

            /// <summary>
            /// Nothing shown here assigns propPD.
            /// </summary>
            PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor
            {
                get
                {
                    return this.propPD;
                }
            }

            #endregion

            #region IServiceProvider Members

            /// <summary>
            /// Every service request goes straight to the grid's site.
            /// </summary>
            object IServiceProvider.GetService(Type serviceType)
            {
                return this.Component.Site.GetService(serviceType);
            }

            /// <summary>
            /// Reports a change to the whole grid, with no old or new value, to the service fetched
            /// in the constructor.
            /// </summary>
            void ITypeDescriptorContext.OnComponentChanged()
            {
                this.compSvc.OnComponentChanged(this.Component, this.propPD, null, null);
            }

            /// <summary>
            /// Always returns true, which means the change may go ahead.
            /// </summary>
            bool ITypeDescriptorContext.OnComponentChanging()
            {
                this.compSvc.OnComponentChanging(this.Component, this.propPD);
                return true;
            }

            #endregion

            #region IWindowsFormsEditorService Members

            /// <summary>
            /// Drop-down editing is not supported, so this member and DropDownControl do nothing.
            /// </summary>
            void IWindowsFormsEditorService.CloseDropDown()
            {
            }

            void IWindowsFormsEditorService.DropDownControl(Control control)
            {
            }

            /// <summary>
            /// Reports OK without showing the form. The grid editors open their own dialogs with
            /// Form.ShowDialog instead.
            /// </summary>
            DialogResult IWindowsFormsEditorService.ShowDialog(Form dialog)
            {
                return DialogResult.OK;
            }
            #endregion
        }


        #region NextGridControlDesigner

        /// <summary>
        /// Rebuilt on each read, so the list reads the site's current services.
        /// </summary>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                this.theList = new NextGridActionList(this.HostControl, this);
                DesignerActionListCollection actionLists = new DesignerActionListCollection();
                actionLists.Add(this.theList);
                return actionLists;
            }
        }

        public IDesignerHost DesignerHost
        {
            get
            {
                return this.fDesignerHost;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if this designer is attached to anything other than
        /// a NextGrid.
        /// </summary>
        private NextGrid HostControl
        {
            get
            {
                return (NextGrid)this.Component;
            }
        }

        public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
        {
            base.InitializeNewComponent(defaultValues);
        }
        #endregion
    }
}
