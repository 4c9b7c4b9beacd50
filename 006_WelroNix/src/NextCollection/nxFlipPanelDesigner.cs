/*
 * Design-time support for nxFlipPanel. As a ParentControlDesigner it lets other controls be
 * dropped onto the panel in the designer, trims the property grid and supplies a smart-tag action
 * list. It creates the action list lazily and returns the same instance on each request, and a
 * nested reference converter narrows component pickers to nxFlipPanel instances.
 */
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.Versioning;
using System.Drawing.Drawing2D;

namespace WelroNix.NextCollection {
  public class nxFlipPanelDesigner : ParentControlDesigner {
    /// <summary>
    /// The action list is built on first access and cached in fActionList, so later calls wrap the
    /// same instance in a new collection.
    /// </summary>
    public override DesignerActionListCollection ActionLists {
      get {
        if (fActionList == null)
          fActionList = new nxFlipPanelActionList(Component, this);
        return new DesignerActionListCollection(new DesignerActionList[] { fActionList });
      }
    }

    public IDesignerHost DesignerHost {
      get {
        return fDesignerHost;
      }
    }

    public ISelectionService SelectionService {
      get {
        return fSelectionService;
      }
    }

    private nxFlipPanel HostControl {
      get {
        return (nxFlipPanel)Control;
      }
    }


    public override void InitializeNewComponent(IDictionary defaultValues) {
      base.InitializeNewComponent(defaultValues);
    }

    protected override void OnPaintAdornments(PaintEventArgs pe) {
      base.OnPaintAdornments(pe);
    }

    /// <summary>
    /// These entries are dropped after filtering, so the designer's property grid no longer offers
    /// them for this panel.
    /// </summary>
    protected override void PostFilterProperties(IDictionary properties) {
      properties.Remove("BackgroundImage");
      properties.Remove("BackgroundImageLayout");
      properties.Remove("Enabled");
      properties.Remove("ImeMode");
      properties.Remove("Text");
    }

    public class nxFlipPanelActionList : DesignerActionList {
      private IComponentChangeService compSvc;
      private ControlDesigner controlDsgn;
      private IDesignerHost hostSvc;
      /// <summary>
      /// Both services are read from the component's Site, so the component must already be sited;
      /// if a service is not available, the as cast leaves the field null.
      /// </summary>
      public nxFlipPanelActionList(IComponent component, ControlDesigner controldesigner)
        : base(component) {
        this.controlDsgn = controldesigner;
        this.hostSvc = component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
        this.compSvc = component.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
      }
      private nxPanelCollection HostControl {
        get {
          return (nxPanelCollection)Component;
        }
      }
      public override DesignerActionItemCollection GetSortedActionItems() {
        DesignerActionItemCollection items = new DesignerActionItemCollection();


        return items;
      }
    }

    public class nxSelectedPanelConverter : ReferenceConverter {
      public nxSelectedPanelConverter()
        : base(typeof(nxFlipPanel)) {
      }
      /// <summary>
      /// ReferenceConverter offers the design container's components of the given type, and this
      /// check also rejects any candidate that is not an nxFlipPanel.
      /// </summary>
      protected override bool IsValueAllowed(ITypeDescriptorContext context, object value) {
        return (value is nxFlipPanel);
      }
    }

    private nxFlipPanelActionList fActionList;
    private IDesignerHost fDesignerHost;
    private ISelectionService fSelectionService;
  }

}
