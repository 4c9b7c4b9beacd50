/*
 * Design-time support for an nxPanel, built on the scrollable-control designer. It draws a dashed
 * outline around the panel, offers one verb that makes this component the designer's selection,
 * and hides any SelectedPanel property from the property grid. Sizing handles depend on whether
 * that property is browsable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Collections;

namespace WelroNix.NextCollection
{
	public class nxPanelDesigner : ScrollableControlDesigner
	{
		ISelectionService fSelectionService;
		private DesignerVerbCollection fVerbs = new DesignerVerbCollection();
		public nxPanelDesigner()
		{
			DesignerVerb  WelroNixSelectPanel= new DesignerVerb("Select PanelCollection", new EventHandler(OnSelectCollection));
			fVerbs.Add(WelroNixSelectPanel);
		}
		public override SelectionRules SelectionRules
		{
			get
			{
				SelectionRules selectionRules = SelectionRules.None;

				PropertyDescriptor panelProp = TypeDescriptor.GetProperties(Component)["SelectedPanel"];

				// Bottom-sizeable only when a SelectedPanel property exists and is browsable. When
				// the descriptor left by PostFilterProperties is what TypeDescriptor returns, it
				// carries Browsable(false), and the panel can be neither moved nor resized.
				if ((panelProp != null) && (panelProp.Attributes[typeof(BrowsableAttribute)].Equals(BrowsableAttribute.Yes)))
				{
					selectionRules = SelectionRules.BottomSizeable;
				}
				return selectionRules;
			}
		}

		public ISelectionService SelectionService
		{
			get { return fSelectionService; }
		}
		public override DesignerVerbCollection Verbs {
			get { return fVerbs; }
		}
		private nxPanel HostControl
		{
			get {return Component as nxPanel; }
		}
		protected  override void OnPaintAdornments(PaintEventArgs pe)
		{
			using (Pen lpen = new Pen(System.Drawing.Color.Black))
			{
				float[] pattern = { 2F, 2F };
				lpen.DashPattern = pattern;
				lpen.DashStyle = DashStyle.Dash;
				lpen.Width = 1;
				// Width and height minus one keep the right and bottom dashes inside the client
				// area. The dash pattern is two units on, two off.
				pe.Graphics.DrawRectangle(lpen, 0, 0, (HostControl.Width - 1), (HostControl.Height - 1));
			}
		}
		protected override void PostFilterProperties(IDictionary properties)
		{
			PropertyDescriptor OldPanelProperty = properties["SelectedPanel"] as PropertyDescriptor;
			if (OldPanelProperty != null)
			{
				// Copies the descriptor with Browsable(false) added, so the property stays but is
				// not shown.
				PropertyDescriptor PanelProperty=TypeDescriptor.CreateProperty(GetType(),OldPanelProperty,new Attribute[]{new BrowsableAttribute(false)});
				
				properties["SelectedPanel"]  = PanelProperty;
			}
			base.PostFilterProperties(properties);
		}
		private void OnSelectCollection(Object sender, EventArgs e)
		{
			// The selection service is fetched on first use and cached. If none is found, the verb
			// does nothing.
			if (fSelectionService == null)
				fSelectionService = (ISelectionService) GetService(typeof (ISelectionService));
			if (fSelectionService != null)
				fSelectionService.SetSelectedComponents(new object[] { Component }, SelectionTypes.Replace);
		}
		public override void InitializeNewComponent(IDictionary defaultValues)
		{
			base.InitializeNewComponent(defaultValues);
		}

	}
}
