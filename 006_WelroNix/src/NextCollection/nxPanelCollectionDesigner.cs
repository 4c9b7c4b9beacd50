/*
 * Design-time support for nxPanelCollection. As a ParentControlDesigner it accepts child controls
 * on the design surface, hides several properties from the grid and offers a smart-tag panel. The
 * action list adds panels through the designer host, wrapped in component-change notifications so
 * the edit can be undone and is serialized. Next, previous and remove are passed on to methods of
 * the collection control. The selected panel is set through a property descriptor, and a reference
 * converter limits the choices to nxPanel components.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.Versioning;
using System.Drawing.Drawing2D;

namespace WelroNix.NextCollection {
  public class nxPanelCollectionDesigner : ParentControlDesigner {
    /// <summary>
    /// Created on first request and reused afterwards.
    /// </summary>
    public override DesignerActionListCollection ActionLists {
      get {
        if (fActionList == null)
          fActionList = new nxPanelCollectionActionList(Component, this);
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

    private nxPanelCollection HostControl {
      get {
        return (nxPanelCollection)Control;
      }
    }


    public override void InitializeNewComponent(IDictionary defaultValues) {
      base.InitializeNewComponent(defaultValues);
    }

    protected override void OnPaintAdornments(PaintEventArgs e) {
      base.OnPaintAdornments(e);
    }

    protected override void PostFilterProperties(IDictionary properties) {
      properties.Remove("BackgroundImage");
      properties.Remove("BackgroundImageLayout");
      properties.Remove("Enabled");
      properties.Remove("ImeMode");
      properties.Remove("Text");
    }

    public class nxSelectedPanelConverter : ReferenceConverter {
      public nxSelectedPanelConverter() : base(typeof(nxPanel)) {
      }

      /// <summary>
      /// Candidates come from the design container's nxPanel components, and this check rejects
      /// anything else, including null.
      /// </summary>
      protected override bool IsValueAllowed(ITypeDescriptorContext context, object value) {
        return (value is nxPanel);
      }
    }

    public class nxPanelCollectionActionList : DesignerActionList {
      private IComponentChangeService compSvc;
      private ControlDesigner controlDsgn;
      private IDesignerHost hostSvc;
      private PropertyDescriptor propPD;
      public nxPanelCollectionActionList(IComponent component, ControlDesigner controldesigner)
        : base(component) {
        this.controlDsgn = controldesigner;
        // Both services come from the component's Site, and OnAddPanel needs both of them.
        this.hostSvc = component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
        this.compSvc = component.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
      }

      public Control.ControlCollection EditPanels {
        get {
          return HostControl.Controls;
        }
        set {
          // Assignment goes through the component's property descriptor named EditPanels, so the
          // designer is told of the change.
          PropertyDescriptor pd = TypeDescriptor.GetProperties(Component)["EditPanels"];
          pd.SetValue(Component, value);
        }
      }

      /// <summary>
      /// This converter gives the smart tag a drop-down of nxPanel components.
      /// </summary>
      [TypeConverter(typeof(nxPanelCollectionDesigner.nxSelectedPanelConverter))]
      public nxPanel SelectedPanel {
        get {
          // Reads activePanel straight from the control. Writes go through its property descriptor
          // so the designer can record the change for undo and code generation.
          return HostControl.activePanel;
        }
        set {
          propPD = TypeDescriptor.GetProperties(Component)["activePanel"];
          propPD.SetValue(Component, value);
        }
      }

      private nxPanelCollection HostControl {
        get {
          return (nxPanelCollection)Component;
        }
      }

      public override DesignerActionItemCollection GetSortedActionItems() {
        DesignerActionItemCollection items = new DesignerActionItemCollection();
        // Each method item names its handler as a string and is invoked by reflection, so renaming
        // OnAddPanel or the others breaks the item. The final true also lists each action as a
        // designer verb on the context menu.
        items.Add(new DesignerActionHeaderItem("Pages"));
        items.Add(new DesignerActionMethodItem(this, "OnAddPanel", "Add Panel", "Pages", "Adds a new panel to the collection.", true));
        items.Add(new DesignerActionMethodItem(this, "OnRemovePanel", "Remove Panel", "Pages", "Removes the active panel from the collection.", true));
        items.Add(new DesignerActionMethodItem(this, "OnNextPanel", "Next Panel", "Pages", "Makes the next panel active.", true));
        items.Add(new DesignerActionMethodItem(this, "OnPrevPanel", "Previous Panel", "Pages", "Makes the previous panel active.", true));
        return items;
      }

      private void OnAddPanel() {
        PropertyDescriptor controlsPD = TypeDescriptor.GetProperties(HostControl)["Controls"];
        // CreateComponent sites the new panel in the designer host, giving it a name and a place
        // in generated code. The Changing call must come before Controls.Add and the Changed call
        // after it, so undo and serialization capture the new child.
        nxPanel panel = (nxPanel)hostSvc.CreateComponent(typeof(nxPanel));
        compSvc.OnComponentChanging(HostControl, controlsPD);
        HostControl.Controls.Add(panel);
        compSvc.OnComponentChanged(HostControl, controlsPD, null, null);
      }
      private void OnNextPanel() {
        HostControl.nextPanel();
      }
      private void OnPrevPanel() {
        HostControl.prevPanel();
      }
      private void OnRemovePanel() {
        HostControl.removeActivePanel();
      }
    }

    public class nxPanelCollectionEditor : CollectionEditor {
      public nxPanelCollectionEditor(Type type) : base(type) {
      }
      /// <summary>
      /// The collection editor creates nxPanel instances when the user adds an item.
      /// </summary>
      protected override Type CreateCollectionItemType() {
        return typeof(nxPanel);
      }
    }

    private nxPanelCollectionActionList fActionList;
    private IDesignerHost fDesignerHost;
    private ISelectionService fSelectionService;
  }

}
