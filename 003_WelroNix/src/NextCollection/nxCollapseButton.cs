#region using

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;

#endregion

namespace WelroNix.NextCollection
{
	#region CollapseButton

	/// <summary>
	/// nxCollapseButton
	/// </summary>
	/// <remarks>A CollapseButton instance is aimed to fit very specifically into (at least) one of the corners of a linked Control.
	/// We can nonetheless take advantage of the built-in Control of CollapseButton and move it to anywhere if necessary, despite the
	/// risk of overlaying the CollapseButton on its Parent.</remarks>
	[ToolboxBitmap(typeof(Form), "wfc.ico")]
	[ToolboxItem(true)]
	public class nxCollapseButton : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Loaded once in the constructor from manifest resources and reused on every toggle.
		/// </summary>
		private readonly Image plus; //The 'Plus' picture when the Control is minimized
		private readonly Image minus; //The 'Minus' picture when the Control is maximized
		private EventHandler EventCollapsing; //Event handler for the Collapsing event
		private EventHandler EventCollapsed; //Event handler for the Collapsed event
		private EventHandler EventExpanding; //Event handler for the Expanding event
		private EventHandler EventExpanded; //Event handler for the Expanded event
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// Restored on vertical expansion; refreshed by Control_SizeChanged only while expanded, so
		/// a resize during the collapsed state is not kept.
		/// </summary>
		private int fControlHeight; //Stored Initial Height of the LinkedTo Control
		private CollapseDirections fCollapseDirection; //You can specify the way CollapseButton should collapse
		/// <summary>
		/// Set only when the link is assigned; unlike the height it is never refreshed, so
		/// horizontal expansion returns to the width from link time.
		/// </summary>
		private int fControlWidth; //Stored Initial Width of the LinkedTo Control

		/// <summary>Occurs just before the linked Control is being Collapsed.</summary>
		[Category("Misc"), Description("Occurs just before the linked Control is being Collapsed.")]
		public event EventHandler Collapsing
		{
			// Delegate.Combine and Remove keep a plain field behind the event, so the On methods
			// below can test it for null and call it directly.
			add => EventCollapsing = (EventHandler)System.Delegate.Combine(EventCollapsing, value);
			remove => EventCollapsing = (EventHandler)System.Delegate.Remove(EventCollapsing, value);
		}

		/// <summary>Occurs just after the linked Control is Collapsed.</summary>
		[Category("Misc"), Description("Occurs just after the linked Control is Collapsed.")]
		public event EventHandler Collapsed
		{
			add => EventCollapsed = (EventHandler)System.Delegate.Combine(EventCollapsed, value);
			remove => EventCollapsed = (EventHandler)System.Delegate.Remove(EventCollapsed, value);
		}

		/// <summary>Occurs just before the linked Control is being Expanded.</summary>
		[Category("Misc"), Description("Occurs just before the linked Control is being Expanded.")]
		public event EventHandler Expanding
		{
			add => EventExpanding = (EventHandler)System.Delegate.Combine(EventExpanding, value);
			remove => EventExpanding = (EventHandler)System.Delegate.Remove(EventExpanding, value);
		}

		/// <summary>Occurs just after the linked Control is Expanded.</summary>
		[Category("Misc"), Description("Occurs just after the linked Control is Expanded.")]
		public event EventHandler Expanded
		{
			add => EventExpanded= (EventHandler)System.Delegate.Combine(EventExpanded, value);
			remove => EventExpanded = (EventHandler)System.Delegate.Remove(EventExpanded, value);
		}

		#region Properties

		private ContentAlignment fAlignment = ContentAlignment.TopLeft;
		/// <summary>Alignment of the PrompLabel.</summary>
		/// <remarks>Specify where the CollapseButton should lie over the linked Control.</remarks>
		[DefaultValue(ContentAlignment.TopLeft), Category("Misc"), Description("Alignment of the PrompLabel.")]
		public ContentAlignment Alignment
		{
			get => fAlignment;
			set
			{
				fAlignment = value;
				Invalidate();
			}
		}

		private bool fAuto = true;
		/// <summary>If true, perform automatic positioning for (Group)Controls.</summary>
		[DefaultValue(true), Category("Misc"), Description("If true, perform automatic positioning for (Group)Controls.")]
		public bool Auto
		{
			get => fAuto;
			set
			{
				fAuto = value;
				CollapseButton_UpdatePosition();
			}
		}

		/// <summary>
		/// Toggled before any resize in CollapseButton_Click, so handlers of Collapsing already see
		/// the new state.
		/// </summary>
		private bool fCollapsed = false;

		private int fHeight = 32;
		/// <summary>Collapsed Height of Linked Control.</summary>
		[DefaultValue(32), Category("Misc"), Description("Collapsed Height of Linked Control.")]
		public int CollapsedHeight
		{
			get => fHeight;
		    set => fHeight = value;
		}

		/// <summary>Collapse Direction.</summary>
		[DefaultValue(CollapseDirections.Vertical), Category("Misc"), Description("Collapse Direction.")]
		public CollapseDirections CollapseDirection
		{
			get => fCollapseDirection;
		    set => fCollapseDirection = value;
		}

		private int fWidth = 32;
		/// <summary>Collapsed Width of Linked Control.</summary>
		[DefaultValue(32), Category("Misc"), Description("Collapsed Width of Linked Control.")]
		public int CollapsedWidth
		{
			get => fWidth;
		    set => fWidth = value;
		}

		private Control fControl = null;
		/// <summary>The Control to Follow.</summary>
		/// <remarks>The control property just acts as a reference. Please note that nxCollapseButton can handle only one Control for each
		/// object instance.
		/// Using multiple instances of the CollapseButton (e.g. 1 per corner), we can handle multiple Controls.
		/// You simply need to set the linked Control to use one instance of the CollapseButton, and do nothing for the others.
		/// The control will adjust the CollapseButton Size and Location by listening the LinkedTo Control resizing.</remarks>
		[DefaultValue(null), Category("Misc"), Description("The Control to Follow.")]
		public Control Linkedto
		{
			get => fControl;
		    set
			{
				// Only a non-null value is taken; assigning null leaves the previous link and its
				// stored size in place.
				if (value is Control)
				{
					fControl = value;
					//Saves the size of the linked Control (if changed further on, we don't care)
					fControlHeight = fControl.Height;
					fControlWidth = fControl.Width;
					CollapseButton_UpdatePosition();

					//If somebody attaches to this control, we assume they want to sync the Collapse Button
					//onto the specified Control
					if (fControl.Parent != null)
					{
						// Subscribes the siblings of the linked control and their children, not
						// the linked control itself; setting the link again adds the handlers a
						// second time, so each event then runs the update more than once.
						foreach (Control ct in fControl.Parent.Controls)
						{
							foreach (Control c in ct.Controls)
							{
									// This subscribes the outer control once for every child it
									// holds, so a sibling with three children raises three
									// position updates per move.
									ct.LocationChanged += new EventHandler(Control_LocationChanged);
									c.SizeChanged += new EventHandler(Control_SizeChanged);
									c.ParentChanged += new EventHandler(Control_ParentChanged);

							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Added to the computed corner position; for example Left 10, Width 200, button width 16
		/// and Offset.X 4 give X = 10 + 4 + 184 = 198.
		/// </summary>
		private Point fOffset = new Point( 0, 0 );
		/// <summary>Offset to Top Left Corner of LinkedTo Control. Used to fine-tune alignment.</summary>
		[Category("Misc"), Description("Offset to Top Left Corner of LinkedTo Control. Used to fine-tune alignment.")]
		public Point Offset
		{
			get => fOffset;
		    set
			{
				fOffset = value;
				CollapseButton_UpdatePosition();
			}
		}

		#endregion

		#region Events/Methods

		/// <summary>CollapseButton_UpdatePosition</summary>
		private void CollapseButton_UpdatePosition()
		{
			//If a LinkedTo Control has been set and Auto property is true
			if(Linkedto is Control && Auto == true)
			{
				//Depending on the Alignment property, position the CollapseButton over the LinkedTo Control.
				switch(Alignment)
				{
					// TopLeft puts the button at the right edge of the linked control and TopRight
					// at its left edge; both directions give the same point, and Diagonal sets no
					// position at all.
					case ContentAlignment.TopLeft:
						//Set the Location (with checking the Offset value) in a ConstantCollapsed state
						if(CollapseDirection == CollapseDirections.Horizontal)
						{
							this.Location = new Point( Convert.ToInt32( (Linkedto.Left + Offset.X) + (Linkedto.Width -
								this.Width) ), Linkedto.Top + Offset.Y);
						}
						else if (CollapseDirection == CollapseDirections.Vertical)
						{
							this.Location = new Point( Convert.ToInt32( (Linkedto.Left + Offset.X) + (Linkedto.Width -
								this.Width) ), Linkedto.Top + Offset.Y);
						}
						break;
					case ContentAlignment.TopRight:
						//Set the Location (with checking the Offset value) in a ConstantCollapsed state
						if (CollapseDirection == CollapseDirections.Horizontal)
						{
							this.Location = new Point( Linkedto.Left + Offset.X, Linkedto.Top + Offset.Y);
						}
						else if (CollapseDirection == CollapseDirections.Vertical)
						{
							this.Location = new Point( Linkedto.Left + Offset.X, Linkedto.Top + Offset.Y);
						}
						break;
					// Bottom alignments subtract the button height, so the button sits inside the
					// bottom corner, e.g. Top 50, Height 120, button height 16 gives Y = 154.
					case ContentAlignment.BottomLeft:
						//Set the Location (with checking the Offset value) in a ConstantCollapsed state
						if (CollapseDirection == CollapseDirections.Horizontal)
						{
							this.Location = new Point( Convert.ToInt32( (Linkedto.Left + Offset.X) + (Linkedto.Width -
								this.Width) ), Convert.ToInt32( (Linkedto.Top + Offset.Y) + (Linkedto.Height -
								this.Height) ));
						}
						else if (CollapseDirection == CollapseDirections.Vertical)
						{
							this.Location = new Point( Convert.ToInt32( (Linkedto.Left + Offset.X) + (Linkedto.Width -
								this.Width) ), Convert.ToInt32( (Linkedto.Top + Offset.Y) + (Linkedto.Height -
								this.Height) ));
						}
						break;
					case ContentAlignment.BottomRight:
						//Set the Location (with checking the Offset value) in a ConstantCollapsed state
						if (CollapseDirection == CollapseDirections.Horizontal)
						{
							this.Location = new Point( Linkedto.Left + Offset.X, Convert.ToInt32( (Linkedto.Top + Offset.Y) +
								(Linkedto.Height - this.Height) ));
						}
						else if (CollapseDirection == CollapseDirections.Vertical)
						{
							this.Location = new Point( Linkedto.Left + Offset.X, Convert.ToInt32( (Linkedto.Top + Offset.Y) +
								(Linkedto.Height - this.Height) ));
						}
						break;
				}
			}
		}

		#region Event handlers (after Control resizing, move, ...)

		/// <summary>Event handler for the event "LocationChanged" of the Linked Control</summary>
		private void Control_LocationChanged(object sender, System.EventArgs e)
		{
			//If the LinkedTo Control changes its location, adjust the one of CollapseButton
			CollapseButton_UpdatePosition();
		}

		/// <summary>Event handler for the event "Move" of the Linked Control</summary>
		private void Control_Move(object sender, System.EventArgs e)
		{
			//If the LinkedTo Control changes its region, adjust the one of CollapseButton
			CollapseButton_UpdatePosition();
		}

		/// <summary>Event handler for the event "SizeChanged" of the Linked Control</summary>
		private void Control_SizeChanged(object sender, System.EventArgs e)
		{
			//If the LinkedTo Control changes its size, adjust the one of CollapseButton
			if(fCollapsed == false)
				fControlHeight = this.Linkedto.Height;

			CollapseButton_UpdatePosition();
		}

		/// <summary>Event handler for the click event of the CollapseButton</summary>
		private void CollapseButton_Click(object sender, System.EventArgs e)
		{
			//Can't do expansion/collapsion when the Control is disabled
			if (Enabled == false)
				return;

			//Do our toggle  collapse/expansion thing
			fCollapsed = !fCollapsed;

			if(fCollapsed == true)
			{
				//We're currently CollapseButtond. Run the collapsing event
				OnCollapsing(e);

				//Check if we're vertically or horizontally collapsing and act accordingly for maximum/minimum height
				//and lock the Height

				//If we're performing automatic adjustments, adjust the Height accordingly
				if ((CollapseDirection == CollapseDirections.Vertical) && this.Auto == true)
				{
					// Limits are cleared first, because the height is clamped by the MinimumSize
					// and MaximumSize from the previous toggle.
					Linkedto.MinimumSize = new Size(0,0);
					Linkedto.MaximumSize = new Size( int.MaxValue,int.MaxValue);
					Linkedto.Height = CollapsedHeight;
					// Pinning min and max to the collapsed size stops layout or docking from
					// enlarging the control while collapsed.
					Linkedto.MinimumSize = new Size(Linkedto.Width,CollapsedHeight);
					Linkedto.MaximumSize = new Size(Linkedto.Width,CollapsedHeight);
				}
				//If we're performing automatic adjustments, adjust the Width accordingly
				else if ((CollapseDirection == CollapseDirections.Horizontal) && this.Auto == true)
				{
					Linkedto.MinimumSize = new Size(0,0);
					Linkedto.MaximumSize = new Size( int.MaxValue,int.MaxValue);
					Linkedto.Width = CollapsedWidth;
					Linkedto.MinimumSize = new Size(CollapsedWidth,Linkedto.Height);
					Linkedto.MaximumSize = new Size(CollapsedWidth,Linkedto.Height);
				}

				// Repositioned after the resize, because the bottom alignments depend on the new
				// height of the linked control.
				CollapseButton_UpdatePosition();
				
				//Apply transformation to picture box(es)
				if (CollapseDirection == CollapseDirections.Vertical)
				{
					pictureBox1.Image = plus;
					// Centres the picture horizontally within the button: for a 16 pixel button
					// and 16 pixel image, X = 8 - 8 = 0.
					pictureBox1.Location = new Point(Convert.ToInt32( (this.Width / 2) - ((plus.Width) / 2) ), 0);
				}
				else if (CollapseDirection == CollapseDirections.Horizontal)
				{
					pictureBox1.Image = plus;
					pictureBox1.Location = new Point(Convert.ToInt32( (this.Width / 2) - ((plus.Width) / 2) ), 0);
				}

				OnCollapsed(e);
			}
			else
			{
				//We're currently Expanded. Run the Expanding event
				OnExpanding(e);

				//Check if we're vertically or horizontally collapsing and act accordingly for maximum/minimum height
				//and UNlock the Height

				//If we're performing automatic adjustments, adjust the Height accordingly
				if ((CollapseDirection == CollapseDirections.Vertical) && this.Auto == true)
				{
					// Only the limits are cleared here, so after expansion the height, and below the
					// width, can be changed freely.
					Linkedto.MinimumSize = new Size(0,0);
					Linkedto.MaximumSize = new Size( int.MaxValue,int.MaxValue);
					Linkedto.Height = fControlHeight;
				}
				//If we're performing automatic adjustments, adjust the Width accordingly
				else if ((CollapseDirection == CollapseDirections.Horizontal) && this.Auto == true)
				{
					Linkedto.MinimumSize = new Size(0,0);
					Linkedto.MaximumSize = new Size( int.MaxValue,int.MaxValue);
					Linkedto.Width = fControlWidth;
				}

				CollapseButton_UpdatePosition();

				//Apply transformation to picture box(es)
				if (CollapseDirection == CollapseDirections.Vertical)
				{
					pictureBox1.Image = minus;
					pictureBox1.Location = new Point(Convert.ToInt32((this.Width / 2) - (minus.Width / 2)), 0);
				}
				else if (CollapseDirection == CollapseDirections.Horizontal)
				{
					pictureBox1.Image = minus;
					pictureBox1.Location = new Point(Convert.ToInt32((this.Width / 2) - (minus.Width / 2)), 0);
				}

				OnExpanded(e);
			}
		}

		/// <summary>CollapseButton_LocationChanged</summary>
		private void CollapseButton_LocationChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>Event handler for the event "ParentChanged" of the CollapseButton</summary>
		private void CollapseButton_ParentChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>Event handler for the event "ParentChanged" of the LinkedTo Control</summary>
		private void Control_ParentChanged(object sender, System.EventArgs e)
		{
		}

		#endregion

		/// <summary>Maintains performance while events are fired. Fire Event EventCollapsing</summary>
		protected virtual void OnCollapsing(EventArgs e)
		{
			// Delegates run in subscription order on the calling thread; an exception in one stops
			// the rest and the toggle.
			if(EventCollapsing != null)
			{
				//Invokes the delegates.
				EventCollapsing(this,e);
			}
		}

		/// <summary>Maintains performance while events are fired. Fire Event EventCollapsed</summary>
		protected virtual void OnCollapsed(EventArgs e)
		{
			if(EventCollapsed != null)
			{
				//Invokes the delegates.
				EventCollapsed(this,e);
			}
		}

		/// <summary>Maintains performance while events are fired. Fire Event EventExpanding</summary>
		protected virtual void OnExpanding(EventArgs e)
		{
			if(EventExpanding != null)
			{
				//Invokes the delegates.
				EventExpanding(this,e);
			}
		}

		/// <summary>Maintains performance while events are fired. Fire Event EventExpanded</summary>
		protected virtual void OnExpanded(EventArgs e)
		{
			if(EventExpanded != null)
			{
				//Invokes the delegates.
				EventExpanded(this,e);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The two bitmaps are not disposed here.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>Constructor</summary>
		public nxCollapseButton()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();

			//Load the 2 bitmaps (as a manifest resource)
			string minusFile = string.Format("WelroNix.Resources.Bitmaps.minus.bmp");
			// These names must match the embedded resource names exactly; a mismatch returns a
			// null stream and the Bitmap constructor throws.
			string plusFile = string.Format("WelroNix.Resources.Bitmaps.plus.bmp");
			minus = new Bitmap(GetType().Assembly.GetManifestResourceStream(minusFile));
			plus = new Bitmap(GetType().Assembly.GetManifestResourceStream(plusFile));
			pictureBox1.Image = minus;

			//Tie up with the LocationChanged event
			LocationChanged += new EventHandler(CollapseButton_LocationChanged);

			//Set the initial Width and Height of the pictureBox1
			pictureBox1.Width = minus.Width;
			pictureBox1.Height = minus.Height;

            //Apply the same Max and Min size to the CollapseButton. Setting AutoSize = true will force 
            //the pictureBox to fit the control
			MaximumSize = pictureBox1.Size;
			MinimumSize = pictureBox1.Size;
			AutoSize = true;

			//Do some miscellaneous settings for the CollapseButton
			CollapseDirection = CollapseDirections.Vertical;
			// These repeat the field defaults of 32 so the designer values and the constructor
			// agree.
			CollapsedHeight = 32;
			CollapsedWidth = 32;
		}

		/// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(16, 16);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new System.EventHandler(this.CollapseButton_Click);
			// 
			// nxCollapseButton
			// 
			this.Controls.Add(this.pictureBox1);
			this.Name = "nxCollapseButton";
			this.Size = new System.Drawing.Size(16, 16);
			this.ParentChanged += new System.EventHandler(this.CollapseButton_ParentChanged);
			this.ResumeLayout(false);
		}

		#region Nested type: CollapseDirections

		/// <summary>An enumeration used to specify the directionof the Collapse of the nxCollapseButton control.</summary>
		public enum CollapseDirections
		{
			///<summary>Specifies horizontal CollapseButton expansion/minization.</summary>
			Horizontal,
			///<summary>Specifies vertical expansion/minization.</summary>
			Vertical,
			///<summary>Specifies both horizontal and vertical expansion/minization.</summary>
			Diagonal
		} ;

		#endregion

		#endregion
	}

	#endregion

}
