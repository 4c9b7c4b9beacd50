/*
 * A selectable, double-buffered user control that tracks a button-like state from focus and mouse
 * events. Gaining focus moves Normal or Hot to Selected, and losing it moves Selected back to
 * Normal. Mouse movement switches between Normal and Hot depending on whether the pointer is
 * inside the client area. Each handler invalidates afterwards, and painting fills the client area
 * with BackColor. FocusedStyle, HotStyle, Image and LinkArea are kept as designer-visible
 * properties.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Runtime;
using System.Security.Permissions;
using System.Xml.Serialization;
 

namespace WelroNix.NextCollection
{
	[ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxLinkLabel.bmp")]
	public class nxLinkLabel : System.Windows.Forms.UserControl
	{
		nxPaintStyle _FocusedStyle;
		nxPaintStyle _HotStyle;
		Image _Image;
		nxLinkArea _LinkArea = nxLinkArea.ImageAndText;
		nxButtonState _State = nxButtonState.Normal;
		

		public nxLinkLabel()
		{
			_FocusedStyle = new nxPaintStyle();
			_HotStyle = new nxPaintStyle();
			
			// With Opaque set, the background is not erased before OnPaint, so OnPaint has to
			// cover the whole client area itself.
			SetStyle(ControlStyles.Opaque, true);
			SetStyle(ControlStyles.Selectable, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			
			Height = 20;
			Width = 100;
		}
		
		protected Point ContentLocation 
		{
			get
			{
				return new Point(2, 2);
			}
		}
		
		/// <summary>
		/// The client area inset by 2 pixels on each side. A 100x20 client gives (2, 2, 96, 16).
		/// </summary>
		protected Rectangle ContentRectangle
		{
			get
			{
				Rectangle rect = ClientRectangle;
				rect.X += 2;
				rect.Y += 2;
				rect.Width -= 4;
				rect.Height -= 4;
				return rect;
			}
		}
		
		protected Size ContentSize
		{
			get
			{
				Size size = ClientSize;
				size.Width -= 4;
				size.Height -= 4;
				return size;
			}
		}
		
		[Category("State Styles")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public nxPaintStyle FocusedStyle 
		{
			get
			{
				return _FocusedStyle;
			}
			set
			{
				_FocusedStyle = value;
			}
		}
		
		[Category("State Styles")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public nxPaintStyle HotStyle 
		{
			get
			{
				return _HotStyle;
			}
			set
			{
				_HotStyle = value;
			}
		}
		
		[Category("Appearance")]
		public Image Image
		{
			get
			{
				return _Image;
			}
			set
			{
				if(_Image != value)
				{
					_Image = value;
					Invalidate();
				}
			}
		}
		
		[DefaultValue(nxLinkArea.ImageAndText)]
		public nxLinkArea LinkArea
		{
			get
			{
				return _LinkArea;
			}
			set
			{
				_LinkArea = value;
			}
		}
		
		protected nxButtonState State
		{
			get
			{
				return _State;
			}
			set
			{
				_State = value;
				
				// Any state except Disabled enables the control. So assigning Disabled disables
				// it, and assigning any other state enables it again.
				this.Enabled = (State!=nxButtonState.Disabled);
			}
		}
		
		[Bindable(true)]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				Invalidate();
			}
		}
		
		protected override void OnEnter(EventArgs e)
		{	
			base.OnEnter(e);
			
			// Selected and Disabled are left as they are. Only Normal and Hot become Selected.
			if(State == nxButtonState.Normal || State == nxButtonState.Hot)
			{
				State = nxButtonState.Selected;
			}
			Invalidate();
		}
		
		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			
			if(State == nxButtonState.Selected)
			{
				State = nxButtonState.Normal;
			}

			Invalidate();
		}
		
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			
			if(State == nxButtonState.Hot)
			{
				State = nxButtonState.Normal;
			}
			
			Invalidate();
		}
		
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			// Only Normal and Hot change here, so a Selected or Disabled state survives mouse
			// movement.
			if(ClientRectangle.Contains(e.X, e.Y))
			{
				if(State == nxButtonState.Normal)
				{
					State = nxButtonState.Hot;
				}
			}
			else
			{
				if(State == nxButtonState.Hot)
				{
					State = nxButtonState.Normal;
				}
			}
			
			Invalidate();
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{	
			e.Graphics.FillRectangle(new SolidBrush(this.BackColor), ClientRectangle);
		}
	}
}
