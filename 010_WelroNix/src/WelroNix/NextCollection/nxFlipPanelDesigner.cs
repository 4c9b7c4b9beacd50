/*
 * Design-time support for nxFlipPanel, built on ParentControlDesigner so controls can be dropped
 * onto the panel in the designer. When the panel is hidden, the designer paints its outline
 * itself. It also takes the visibility and colour properties out of the property grid and out of
 * serialization. It supplies a smart-tag action list that has no items yet, and a reference
 * converter that offers only hidden flip panels. The designer host and selection services are
 * looked up lazily and cached in fields.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;

namespace WelroNix.NextCollection
{
	//
	/// <summary>
	/// the designer that handles nxFlipPanel(s)
	/// </summary>
	public class nxFlipPanelDesigner : System.Windows.Forms.Design.ParentControlDesigner
	{
		private nxFlipPanelActionList fActionList;
		/// <summary>
		/// Filled on first read of DesignerHost; stays null until then.
		/// </summary>
		private IDesignerHost fDesignerHost;
		private ISelectionService fSelectionService;
		//
		/// <summary>
		/// This property returns the collection of nxPanelCollectionDesignerActionList for our control
		/// </summary> 
		public override DesignerActionListCollection ActionLists
		{
			// Builds a fresh collection, with a new action list bound to this component, every
			// time the designer asks.
			get
			{
				DesignerActionListCollection actionlists = new DesignerActionListCollection();
				actionlists.Add(new nxFlipPanelActionList(this.Component, this));
				return actionlists;
			}
		}
		//
		/// <summary>
		/// This property returns an IDesignerHost for our control
		/// </summary>
		public IDesignerHost DesignerHost
		{
			get
			{
				// If GetService returns null, the field stays null and the lookup is tried again
				// on the next read.
				if (fDesignerHost == null)
					fDesignerHost = (IDesignerHost)GetService(typeof(IDesignerHost));
				return fDesignerHost;
			}
		}
		//
		/// <summary>
		/// This property returns an ISelectionService for our control
		/// </summary>
		public ISelectionService SelectionService
		{
			get
			{
				if (fSelectionService == null)
					fSelectionService = (ISelectionService)GetService(typeof(ISelectionService));
				return fSelectionService;
			}
		}
		/// <summary>
		/// Null when the designed component is not an nxFlipPanel.
		/// </summary>
		private nxFlipPanel HostControl
		{
			get { return this.Component as nxFlipPanel; }
		}
		//
		public override void InitializeNewComponent(IDictionary defaultValues)
		{
			base.InitializeNewComponent(defaultValues);
		}
		//
		protected override void OnPaintAdornments(System.Windows.Forms.PaintEventArgs pe)
		{
			// Only a hidden panel is drawn here; a visible one gets the base adornments.
			if (!this.Control.Visible)
			{
				nxFlipPanel srcctl = (nxFlipPanel)this.Component;
				//
				using (Pen lineColor = new Pen(srcctl.DividerLineColor, 2))
				{
					//
					using (Pen scanner = new Pen(srcctl.HighlightColor, 2))
					{
						Rectangle subRect = srcctl.DisplayRect;
						// Inset highlight border: for a 200×100 client area this is the rectangle
						// at (1,1) with size 197×98.
						Rectangle adRect = new Rectangle(1, 1, this.Control.ClientSize.Width - 3, this.Control.ClientSize.Height - 2);
						// Order matters: the background fill comes first, then the highlight, then
						// the divider line around DisplayRect, so later strokes are not covered.
						// The brush comes from the panel and is not disposed here, unlike the two
						// pens.
						pe.Graphics.FillRectangles(srcctl.PanelBackgroundBrush,
							new Rectangle[] { srcctl.DisplayRect });
						pe.Graphics.DrawRectangles(scanner, new Rectangle[] { adRect });
						pe.Graphics.DrawRectangles(lineColor, new Rectangle[] { subRect });
					}
				}
			}
			else base.OnPaintAdornments(pe);
		}
		//
		//
		protected override void PostFilterProperties(IDictionary properties)
		{
			// The base call must run first so the dictionary already holds the properties being
			// replaced.
			base.PostFilterProperties(properties);
			PropertyDescriptor ttl = (PropertyDescriptor)properties["Visible"];
			if (ttl != null)
			{
				// Replaces the descriptor with a copy that is hidden from the property grid and
				// not written to designer code; properties that are absent are left alone.
				properties["Visible"] = TypeDescriptor.CreateProperty(
				   typeof(nxFlipPanelDesigner),
				   ttl,
				   System.ComponentModel.DesignerSerializationVisibilityAttribute.Hidden,
				   System.ComponentModel.BrowsableAttribute.No);
			}
			//
			ttl = (PropertyDescriptor)properties["BorderColor1"];
			if (ttl != null)
			{
				properties["BorderColor1"] = TypeDescriptor.CreateProperty(
				   typeof(nxFlipPanelDesigner),
				   ttl,
				   System.ComponentModel.DesignerSerializationVisibilityAttribute.Hidden,
				   System.ComponentModel.BrowsableAttribute.No);
			}
			//
			ttl = (PropertyDescriptor)properties["BorderColor2"];
			if (ttl != null)
			{
				properties["BorderColor2"] = TypeDescriptor.CreateProperty(
				   typeof(nxFlipPanelDesigner),
				   ttl,
				   System.ComponentModel.DesignerSerializationVisibilityAttribute.Hidden,
				   System.ComponentModel.BrowsableAttribute.No);
			}
			//
			ttl = (PropertyDescriptor)properties["HighlightColor"];
			if (ttl != null)
			{
				properties["HighlightColor"] = TypeDescriptor.CreateProperty(
				   typeof(nxFlipPanelDesigner),
				   ttl,
				   System.ComponentModel.DesignerSerializationVisibilityAttribute.Hidden,
				   System.ComponentModel.BrowsableAttribute.No);
			}
			//
			ttl = (PropertyDescriptor)properties["BackgroundColor"];
			if (ttl != null)
			{
				properties["BackgroundColor"] = TypeDescriptor.CreateProperty(
				   typeof(nxFlipPanelDesigner),
				   ttl,
				   System.ComponentModel.DesignerSerializationVisibilityAttribute.Hidden,
				   System.ComponentModel.BrowsableAttribute.No);
			}
		}

		// desiganer ActionList
		//
		/// <summary>
		/// runs on the designer for the canned defaults
		/// </summary>
		public class nxFlipPanelActionList : DesignerActionList
		{
			/// <summary>
			/// Fields are set from the component's Site in the constructor, so a component without
			/// a Site throws there.
			/// </summary>
			private IComponentChangeService compSvc;
			private ControlDesigner controlDsgn;
			private IDesignerHost hostSvc;
			public nxFlipPanelActionList(IComponent component, ControlDesigner controldesigner)
				: base(component)
			{
				// Get the associated component.
				controlDsgn = controldesigner;
				hostSvc = component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
				compSvc = component.Site.GetService(typeof(IComponentChangeService))
					as IComponentChangeService;
			}
			//
			// Get the panel(s) that will be controlled.
			private nxPanelCollection HostControl
			{
				get { return this.Component as nxPanelCollection; }
			}
			//
			// Implement GetSortedActionItems method
			public override DesignerActionItemCollection GetSortedActionItems()
			{
				// Define the new action list
				DesignerActionItemCollection actionlist = new DesignerActionItemCollection();
				//

				return actionlist;
			}
		}
		//
		/// <summary>
		/// we need this to show panels that can be reset when formatting entries, and then selected from a drop-down list
		/// </summary>
		public class nxSelectedPanelConverter : ReferenceConverter
		{
			/// <summary>
			/// Lists the nxFlipPanel components of the design container as drop-down choices.
			/// </summary>
			public nxSelectedPanelConverter() : base(typeof(nxFlipPanel))
			{
			}
			//
			protected override bool IsValueAllowed(ITypeDescriptorContext context, object value)
			{
				// Only flip panels that are hidden are offered; null and other types are rejected.
				return ((value is nxFlipPanel) && ((nxFlipPanel)value).Visible == false);
			}
		}
	}
}
