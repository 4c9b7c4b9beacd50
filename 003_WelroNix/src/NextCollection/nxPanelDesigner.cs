/*
 * Sets the design-time behaviour of an nxPanel. Inside an nxPanelCollection the panel cannot be
 * resized, its Dock and Visible entries are nulled in the property set, and a designer verb moves
 * the selection to the parent collection. A standalone panel keeps all four resize edges. A dashed
 * border marks the panel's bounds on the design surface.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace WelroNix.NextCollection
{
	#region nxPanelDesigner
	public class nxPanelDesigner : ScrollableControlDesigner
	{
		private ISelectionService fSelectionService;
		private DesignerVerbCollection fVerbs = new DesignerVerbCollection();

		public nxPanelDesigner()
		{
			DesignerVerb verbSelectCollection = new DesignerVerb("Select PanelCollection", new EventHandler(OnSelectCollection));
			fVerbs.Add(verbSelectCollection);
		}

		private nxPanel HostControl
		{
			get
			{
				return (nxPanel) this.Control;
			}
		}

		public override SelectionRules SelectionRules
		{
			get
			{
				// Inside a collection the page gets no sizeable edges and is locked; standalone it
				// can be sized from every side.
				if (HostControl.Parent is nxPanelCollection)
					return SelectionRules.Visible | SelectionRules.Locked | SelectionRules.Moveable;
				else
					return SelectionRules.BottomSizeable | SelectionRules.LeftSizeable | SelectionRules.Moveable | SelectionRules.RightSizeable | SelectionRules.TopSizeable | SelectionRules.Visible;
			}
		}

		public ISelectionService SelectionService
		{
			get
			{
				// Looked up once from the designer's service provider, then cached.
				if (fSelectionService == null)
					fSelectionService = (ISelectionService) GetService(typeof(ISelectionService));

				return fSelectionService;
			}
		}
		public override DesignerVerbCollection Verbs
		{
			get
			{
				return fVerbs;
			}
		}

		protected override void OnPaintAdornments(PaintEventArgs pe)
		{
			Pen borderPen = new Pen(Color.BlueViolet, 1);
			borderPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

			// Inset by one pixel so the dashed border's right and bottom edges fall inside the
			// control.
			pe.Graphics.DrawRectangle(borderPen, 0, 0, this.Control.Size.Width - 1, this.Control.Size.Height - 1);
		}


		protected override void PostFilterProperties(IDictionary properties)
		{
			if (this.Control.Parent is nxPanelCollection)
			{
				properties["Dock"] = null;
				properties["Visible"] = null;
			}
		}

		private void OnSelectCollection(object sender, EventArgs e)
		{

			// Does nothing for a panel whose parent is not a collection.
			if ((Control.Parent != null) && (Control.Parent is nxPanelCollection))
			{
				SelectionService.SetSelectedComponents(new IComponent[] {Control.Parent});
			}
		}

		public override void InitializeNewComponent(IDictionary defaultValues)
		{
			base.InitializeNewComponent(defaultValues);

			// Takes the Size entry supplied at creation and reduces its height by 25, so 256 x 192
			// becomes 256 x 167.
			if (defaultValues != null && defaultValues["Size"] is Size)
			{
				Size parentSize = (Size) defaultValues["Size"];
				this.Control.Size = new Size(parentSize.Width, parentSize.Height - 25);
			}

		}
	}
	#endregion
}
