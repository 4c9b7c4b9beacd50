using System;

using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;

namespace WelroNix
{
	namespace NextCollection
	{
		//
		/// <summary>
		/// the designer that handles nxPanelCollection(s)
		/// </summary>
		public class nxPanelCollectionDesigner : System.Windows.Forms.Design.ParentControlDesigner
		{
			private nxPanelCollectionActionList fActionList;
			private IDesignerHost fDesignerHost;
			private ISelectionService fSelectionService;
			//
			/// <summary>
			/// This property returns the ActionList for our control
			/// </summary> 
			public override DesignerActionListCollection ActionLists
			{
				get
				{
					DesignerActionListCollection actionlists = new DesignerActionListCollection();
					// A new action list is built on every read of this property.
					actionlists.Add(new nxPanelCollectionActionList(this.Component, this));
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
					// Looked up once and then cached. It stays null when the site provides no such
					// service.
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
			private nxPanelCollection HostControl
			{
				get { return this.Component as nxPanelCollection; }
			}
			//
			public override void InitializeNewComponent(IDictionary defaultValues)
			{
				base.InitializeNewComponent(defaultValues);
			}
			//
			/// <summary>
			/// this paints the non-visible areas of the control with a white background, black border lines and a 
			/// typical 3-d highlight, the image appears in the upper left corner.  This is designer code.
			/// </summary>
			/// <param name="e"></param>
			protected override void OnPaintAdornments(PaintEventArgs e)
			{
				// Custom adornments are drawn only while the control is hidden; otherwise the base
				// designer draws.
				if (!this.Control.Visible)
				{
					nxPanelCollection srcctl = (nxPanelCollection)this.Component;
					//
					using (Pen lineColor = new Pen(Color.Black, 2))
					{
						//
						using (Pen scanner = new Pen(Color.WhiteSmoke, 2))
						{
							// Fill, then the WhiteSmoke inner frame, then the black border, so
							// each layer covers the previous one.
							Rectangle subRect = new Rectangle(1, 1, this.Control.ClientSize.Width - 1, this.Control.ClientSize.Height - 1);
							Rectangle adRect = new Rectangle(1, 1, this.Control.ClientSize.Width - 3, this.Control.ClientSize.Height - 2);
							e.Graphics.FillRectangles(SystemBrushes.Window,
								new Rectangle[] { subRect });
							e.Graphics.DrawRectangles(scanner, new Rectangle[] { adRect });
							e.Graphics.DrawRectangles(lineColor, new Rectangle[] { subRect });
							// The 13x13 glyph at (4,4) ends at x=17, so the name starts at x=18
							// just right of it.
							if (nxPanelCollection.GlyphImage != null)
								e.Graphics.DrawImage(nxPanelCollection.GlyphImage, 4, 4, 13, 13);
							//
							// Display this in bold, 8-point Arial
							using (Font largeArialFont = new Font("Arial", 8, FontStyle.Bold))
							using (StringFormat stringFormat = new StringFormat())
							{
								e.Graphics.DrawString(this.Control.Name,
									  largeArialFont,
									  SystemBrushes.ControlText,
									  18, 6, stringFormat);
							}
						}
					}
				}
				else base.OnPaintAdornments(e);
			}
			//
			/// <summary>
			/// hides the "Visible" property while we are in "designer-mode".
			/// </summary>
			/// <param name="properties"></param>
			protected override void PostFilterProperties(IDictionary properties)
			{
				base.PostFilterProperties(properties);
				PropertyDescriptor ttl = (PropertyDescriptor)properties["Visible"];
				if (ttl != null)
				{
					// Visible is hidden from the property grid and from generated code while
					// designing.
					properties["Visible"] = TypeDescriptor.CreateProperty(
					   typeof(nxPanelCollectionDesigner),
					   ttl,
					   System.ComponentModel.DesignerSerializationVisibilityAttribute.Hidden,
					   System.ComponentModel.BrowsableAttribute.No);
				}
			}

			// translates source panels to a drop-down list type editor w/cache model
			//
			/// <summary>
			/// this object converts a nxPanel into a drop-down selector object
			/// </summary>
			public class nxSelectedPanelConverter : ReferenceConverter
			{
				public nxSelectedPanelConverter() : base(typeof(nxPanel))
				{
				}
				//
				protected override bool IsValueAllowed(ITypeDescriptorContext context, object value)
				{
					// Only hidden nxPanel instances are offered in the drop-down.
					return ((value is nxPanel) && ((nxPanel)value).Visible == false);
				}
			}

			// panel designer handles ActionList, offers a quick way to edit panels, and a selecter to change editable
			// instances
			public class nxPanelCollectionActionList : DesignerActionList
			{
				private IComponentChangeService compSvc;
				private ControlDesigner controlDsgn;
				private IDesignerHost hostSvc;
				private PropertyDescriptor propPD;
				public nxPanelCollectionActionList(IComponent component, ControlDesigner controldesigner)
					: base(component)
				{
					// Get the associated component.
					controlDsgn = controldesigner;
					// component.Site must be set; an unsited component throws
					// NullReferenceException here.
					hostSvc = component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
					compSvc = component.Site.GetService(typeof(IComponentChangeService))
						as IComponentChangeService;
				}
				//
				/// <summary>
				/// add, remove, inspect panels, edit the "scratch-pad" or non-visible panel
				/// </summary>
				public System.Windows.Forms.Control.ControlCollection EditPanels
				{
					// The setter ignores assignments. The collection is edited in place through
					// the returned reference.
					get { return HostControl.Panels; }
					set
					{
					}
				}

				// get a panel by that name, or nothing at all
				/// <summary>
				/// lookup a nxPanel instance by name
				/// </summary>
				[TypeConverter(typeof(nxSelectedPanelConverter))]
				public nxPanel SelectedPanel
				{
					get { return HostControl.SelectedPanel; }
					set
					{
						if (value is nxPanel)
						{
							string panelname = value.Name;
							// false limits the search to direct children. Only the first control
							// with that name is used.
							Control[] panels = HostControl.Panels.Find(panelname, false);
							if (panels.Length > 0)
							{
								// If that control is not an nxPanel, panel is null and the
								// selection is cleared.
								nxPanel panel = panels[0] as nxPanel;
								//
								propPD = TypeDescriptor.GetProperties(HostControl)["SelectedPanel"];
								propPD.SetValue(HostControl, panel);
							}
						}
					}
				}
				//
				/// <summary>
				/// Gets the panel collection being designed
				/// </summary>
				private nxPanelCollection HostControl
				{
					get { return this.Component as nxPanelCollection; }
				}

				//
				/// <summary>
				/// lists the panel properties and the panel management actions.
				/// </summary>
				public override DesignerActionItemCollection GetSortedActionItems()
				{
					// Define the new action list
					DesignerActionItemCollection actionlist = new DesignerActionItemCollection();
					//
					actionlist.Add(new DesignerActionHeaderItem("Debugging/settings"));
					// Property and method names in these items are matched as strings, so they
					// must equal the member names exactly.
					actionlist.Add(new DesignerActionPropertyItem("EditPanels", "Edit the collection encapsulated panels", "Quick Panel Overview"));
					//
					actionlist.Add(new DesignerActionHeaderItem("Selected panel"));
					actionlist.Add(new DesignerActionPropertyItem("SelectedPanel", "Selects/displays panel(s):" + "\r\nEditable panel(s)", "Edit the current panel"));
					//
					actionlist.Add(new DesignerActionHeaderItem("Panel management"));
					actionlist.Add(new DesignerActionMethodItem(this, "OnAddPanel", "Add panel", "adds/appends a new panel to this overview:" + "\r\nAdd a new work area"));
					actionlist.Add(new DesignerActionMethodItem(this, "OnRemovePanel", "Remove panel", "removes the current panel from the overview:" + "\r\nRemove active panel"));
					actionlist.Add(new DesignerActionMethodItem(this, "OnPrevPanel", "Previous panel", "changes to the previous panel editing here:" + "\r\nLast panel"));
					actionlist.Add(new DesignerActionMethodItem(this, "OnNextPanel", "Next panel", "changes to the next panel editing here:" + "\r\nNext panel"));
					//
					return actionlist;
				}

				//
				// add a panel to the collection: the designer host creates it, named after the
				// collection, and it becomes the selected panel
				//
				private void OnAddPanel()
				{
					nxPanel panel = (nxPanel)Utilities.CreateTypeInstance(typeof(nxPanel), HostControl.Name, hostSvc);
					PropertyDescriptor panelsPD = TypeDescriptor.GetProperties(HostControl)["Panels"];
					compSvc.OnComponentChanging(HostControl, panelsPD);
					HostControl.Panels.Add(panel);
					compSvc.OnComponentChanged(HostControl, panelsPD, null, null);
					// Set as SelectedPanel does, without its lookup by Name (Mono leaves a sited
					// control's Name empty).
					TypeDescriptor.GetProperties(HostControl)["SelectedPanel"].SetValue(HostControl, panel);
				}

				//
				// go to the next panel
				//
				private void OnNextPanel()
				{
					// Any exception, including one from an out-of-range index passed to
					// SelectPanel, is swallowed so the designer keeps running.
					try
					{
						nxPanelCollection srcctl = this.Component as nxPanelCollection;
						if (srcctl != null)
						{
							srcctl.SelectPanel(srcctl.SelectedIndex + 1);
						}
					}
					catch
					{
					}
				}
				//
				// go to the previous panel
				//
				private void OnPrevPanel()
				{
					// SelectPanel takes -1 as no selection, so the first panel stays selected, as
					// Next keeps the last one; any exception is swallowed.
					try
					{
						nxPanelCollection srcctl = this.Component as nxPanelCollection;
						if (srcctl != null)
						{
							srcctl.SelectPanel(Math.Max(srcctl.SelectedIndex - 1, 0));
						}
					}
					catch
					{
					}
				}
				// remove the current panel
				//
				private void OnRemovePanel()
				{
					try
					{
						nxPanelCollection srcctl = this.Component as nxPanelCollection;
						if (srcctl != null)
						{
							// Removes the panel chosen by nxPanelCollection, and from the designer
							// host, through which OnAddPanel brought it in; failures are swallowed
							// like in the navigation actions.
							nxPanel panel = srcctl.SelectedPanel;
							srcctl.Delete();
							hostSvc.DestroyComponent(panel);
						}
					}
					catch
					{
					}
				}
			}

			public class nxPanelCollectionEditor : CollectionEditor
			{
				public nxPanelCollectionEditor(Type type) : base(type)
				{
				}
				//
				protected override Type CreateCollectionItemType()
				{
					// New entries added through the collection editor are always nxPanel
					// instances.
					return typeof(nxPanel);
				}
			}
		}
	}
}
