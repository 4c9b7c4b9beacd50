/*
 * A small fixed-size Button showing "···" that attaches itself as a child of another control.
 * Setting Linkedto hooks that control's events and adds the button to its Controls. While
 * AutoMargin is on, changing AutoMargin or Spacing moves the button to the linked control's right
 * edge and centers it vertically through EllipseButton_UpdatePosition. Text and AutoSizeMode are
 * hidden from the designer and kept in local fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace WelroNix.NextCollection
{	
	[ToolboxBitmap(typeof(Form), "wfc.ico"), ToolboxItem(true)]
	public class nxEllipseButton : Button
	{
		private System.Windows.Forms.Control fControl = null;
		private int fSpacing = 3;
		private bool fAutoMargin=true;
		[NonSerialized]
		private AutoSizeMode fAutoSizeMode = AutoSizeMode.GrowAndShrink;
		[NonSerialized]
		private string fText = "···";

		// designer support
		private System.ComponentModel.IContainer components = null;
		
		public nxEllipseButton()
		{
			//This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			this.AutoSize = true;
			this.Location = new System.Drawing.Point(3, 0);
			this.Name = "ellipsebutton1";
			this.Size = new System.Drawing.Size(26, 23);
			this.TabIndex = 0;
			// The caption is set from fText only here. The Text property below only updates fText,
			// so later assignments never reach base.Text.
			base.Text = fText;
			this.LocationChanged += new EventHandler(EllipseButton_LocationChanged);
		}
		
		public bool AutoMargin
		{
			get { return fAutoMargin; }
			set 
			{
				fAutoMargin = value;
				if(fAutoMargin)
				{
					EllipseButton_UpdatePosition();
				}	
			}
		}

		[Browsable(false)]
		public AutoSizeMode AutoSizeMode
		{
			get{ return fAutoSizeMode; }
			set{ fAutoSizeMode = value; }
		}

		public Control Linkedto
		{
			get{ return fControl; }
			set
			{
				// Before switching, it detaches the five handlers from the old control and removes
				// the button from its current parent. The -= works because new delegates for the
				// same method and target compare equal.
				if(fControl != null)
				{
					fControl.ParentChanged -= new EventHandler(Control_ParentChanged);
					fControl.LocationChanged -= new EventHandler(Control_LocationChanged);
					fControl.SizeChanged -= new EventHandler(Control_SizeChanged);
					fControl.BackColorChanged -= new EventHandler(Control_SizeChanged);
					fControl.Move -= new EventHandler(Control_Move);
					if(this.Parent != null)
					{
						this.Parent.Controls.Remove(this);
					}
				}
				fControl = value;
				if(fControl != null)
				{
					fControl.ParentChanged += new EventHandler(Control_ParentChanged);
					fControl.LocationChanged += new EventHandler(Control_LocationChanged);
					fControl.SizeChanged += new EventHandler(Control_SizeChanged);
					fControl.BackColorChanged += new EventHandler(Control_SizeChanged);
					fControl.Move += new EventHandler(Control_Move);
					// The button becomes a child of the linked control, so its Location is in that
					// control's client coordinates.
					fControl.Controls.Add(this);
				}
			}
		}
		
		public int Spacing
		{
			get { return fSpacing; }
			set
			{
				fSpacing = value;
				if(fAutoMargin)
				{
					EllipseButton_UpdatePosition();
				}
			}
		}
		
		[Browsable(false)]
		public string Text
		{
			get { return fText; }
			set { fText = value; }
		}

		protected override Size DefaultSize
		{
			get
			{
				return new Size(26, 23);
			}
		}

		/// <summary>
		/// Ignores proposedSize. With AutoSize on, the button stays 26x23 whatever its text.
		/// </summary>
		public override Size GetPreferredSize(Size proposedSize)
		{
			return new Size(26, 23);
		}

		private void Control_LocationChanged(object sender, EventArgs e)
		{
		}

		private void Control_Move(object sender, EventArgs e)
		{
		}

		public void Control_ParentChanged(object sender, EventArgs E)
		{
		}

		private void Control_SizeChanged(object sender, EventArgs e)
		{
		}

		private void EllipseButton_LocationChanged(object sender, EventArgs e)
		{
		}

		private void EllipseButton_ParentChanged(object sender, EventArgs e)
		{
		}
	
		private void EllipseButton_UpdatePosition()
		{
			try
			{
				if(fControl != null)
				{
					// Example: a 100x23 linked control and a 26x23 button give X = 100 - 26 + 3 =
					// 77 and Y = (21 - 23) / 2 = -1. Any exception here is swallowed.
					Location = new Point((fControl.Size.Width - this.Width) + 3, ((fControl.Height - 2) - this.Height) / 2);
				}
			}
			catch {}
		}
		
		// designer support
		protected override void Dispose(bool disposing)
		{
			try
			{
				if(disposing)
				{
					base.Dispose(disposing);
				}
			}
			catch {}
		}
		
		private void InitializeComponent()
		{
			try
			{
			}
			catch {}
		}
	}
}
