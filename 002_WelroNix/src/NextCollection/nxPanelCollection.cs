using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.ComponentModel;

namespace WelroNix.NextCollection
{
	/// <summary>
	/// Stacks nxPanel children and shows only the selected one.
	/// </summary>
	[DefaultProperty("SelectedPanel")]
	[Designer(typeof(nxPanelCollectionDesigner))]
	[DefaultEvent("SelectedIndexChanged")]
	public class nxPanelCollection : Control
	{
		nxPanel fOldSelection = null;
		private EventHandler fSelectedIndexChanged;
		private nxPanel fSelectedPanel;
		private System.ComponentModel.Container components = null;
		public nxPanelCollection()
		{
			
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			foreach (nxPanel g in this.Controls)
			{
				foreach (System.Windows.Forms.Control c in g.Controls)
				{
					AnchorStyles aa=c.Anchor;
					c.Anchor=(AnchorStyles.Top | AnchorStyles.Left);
					c.Size=c.Size;
					c.Refresh();
					c.Anchor=aa;
					
            }
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// nxPanelCollection
			// 
			this.BackColor=System.Drawing.SystemColors.Control;

		}
		#endregion
		public event EventHandler SelectedIndexChanged {
			add {
				// Subscribing and unsubscribing lock on this instance.
				lock(this) {
						fSelectedIndexChanged += value;
				}
			}
			remove {
				lock(this) {
					fSelectedIndexChanged -= value;
				}
			}
		}
		[Category("WelroNix")]
		[Editor(typeof(nxPanelCollectionDesigner.nxPanelCollectionEditor), typeof(UITypeEditor))]
		public ControlCollection Panels
		{
			get
			{
				return Controls;
			}
		}

		[Browsable(false)]
		[Category("WelroNix")]
		public int SelectedIndex
		{
			get
			{
				// The selected panel's position in Panels, as the setter picks it. -1 means no
				// selection.
				return (this.SelectedPanel==null)? -1: Panels.IndexOf(SelectedPanel);
			}
			set
			{
				if (value == -1)
					SelectedPanel=null;
				else
					{
						// Throws if the index is out of range or the control there is not an
						// nxPanel.
						this.SelectedPanel=(nxPanel) this.Panels[value];
					}
			}
		}

		protected override Size DefaultSize
		{
			get
			{
				return new Size(50, 50);
			}
		}

		[Category("WelroNix")]
		[TypeConverter(typeof(nxPanelCollectionDesigner.nxSelectedPanelConverter))]
		public nxPanel SelectedPanel
		{
			get
			{
				return fSelectedPanel;
			}
			set
			{
				if (value!=fSelectedPanel)
				{
					fSelectedPanel = value;
					if (value != null)
					{
						// Shown, not brought to front, so that Panels keeps its order.
						fSelectedPanel.Visible=true;
						fSelectedPanel.Focus();
					}
					// Every other child is hidden, including children that are not nxPanel.
					for (int i=0;i<Panels.Count;i++)
					{
						if ((Panels[i] as nxPanel)!=fSelectedPanel) 
						{
							Panels[i].Visible=false;
						}
					}
					this.OnSelectedPanelChanged(EventArgs.Empty);
				}
			}
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			nxPanel panel = e.Control as nxPanel;
			// The first nxPanel added becomes the selection when there is none.
			if ((panel != null) && (fSelectedPanel == null))
				SelectedPanel = panel;
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			// Falls back to the first remaining child. This is null if none is left or if it is
			// not an nxPanel.
			if (e.Control == fSelectedPanel)
				SelectedPanel = (Panels.Count > 0) ? Panels[0] as nxPanel : null;
		}

		protected void OnSelectedPanelChanged(EventArgs e)
		{
			// A local copy keeps the null check and the call on the same delegate.
			EventHandler handler = fSelectedIndexChanged;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// The glyph the designer shows in the corner of a hidden collection; none by default.
		/// </summary>
		public static Image GlyphImage { get; set; }

		/// <summary>
		/// Selects the panel at that position in Panels and returns it; throws like SelectedIndex
		/// for a position out of range.
		/// </summary>
		public nxPanel SelectPanel(int index)
		{
			SelectedIndex = index;
			return SelectedPanel;
		}

		/// <summary>
		/// Removes the selected panel; the first remaining panel becomes the selection.
		/// </summary>
		public void Delete()
		{
			if (fSelectedPanel != null)
				Controls.Remove(fSelectedPanel);
		}
	}
}
