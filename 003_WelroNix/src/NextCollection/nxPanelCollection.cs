/*
 * Implements a page container that shows one nxPanel child at a time. The SelectedPanel and
 * SelectedIndex setters both hide what was shown, show the new page and raise SelectedIndexChanged
 * only when the selection actually changed; fOldSelection remembers the page last made visible.
 * The child add and remove handlers keep a page selected: the first nxPanel added while none is
 * selected becomes current, and removing the current page falls back to the first remaining child.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

	namespace WelroNix.NextCollection
{
    [DefaultProperty("SelectedPanel")]
    [Designer(typeof(nxPanelCollectionDesigner))]
    [DefaultEvent("SelectedIndexChanged")]
    public partial class nxPanelCollection : System.Windows.Forms.Control
	{
		#region Variable Declarations
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Page last made visible by a setter; SelectedPanel hides it when a different page is
		/// chosen.
		/// </summary>
		private nxPanel fOldSelection = null;
		#endregion
		#region Constructors
		public nxPanelCollection()
		{
			InitializeComponent();

			// Each control on each page is refreshed with only Top and Left anchoring in effect
			// and its size reassigned, then its own anchoring is put back.
			foreach (nxPanel panel in this.Controls)
			{
				foreach (Control ctrl in panel.Controls)
				{
					System.Windows.Forms.AnchorStyles tempStyle = ctrl.Anchor;

					ctrl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
					ctrl.Size = ctrl.Size;
					ctrl.Refresh();

					ctrl.Anchor = tempStyle;
				}
			}
		}
		#endregion
		#region Members
		#region Properties
		private nxPanel fSelectedPanel;

		[Category("WelroNix")]
		[Editor(typeof(WelroNix.NextCollection.nxPanelCollectionDesigner.nxPanelCollectionEditor), typeof(UITypeEditor))]
		public System.Windows.Forms.Control.ControlCollection Panels
		{
			get
			{
				// Returns the live child collection, so adding or removing through it runs
				// OnControlAdded and OnControlRemoved.
				return this.Controls;
			}
		}
		[Category("WelroNix")]
		[Browsable(false)]
		public int SelectedIndex
		{
			get
			{
				// Passing false makes GetChildIndex return -1 instead of throwing when
				// SelectedPanel is null or not a child.
				return Controls.GetChildIndex(SelectedPanel, false);
			}
			set
			{
				// Hides every page first, then shows the one at value; unlike the SelectedPanel
				// setter it does not bring that page to the front.
				foreach (nxPanel panel in Controls)
					panel.Visible = false;

				nxPanel panelNr = (nxPanel) Controls[value];
				panelNr.Visible = true;
				panelNr.Refresh();

				bool changed = fSelectedPanel != panelNr;
				fSelectedPanel = panelNr;
				fOldSelection = panelNr;
				if (changed)
					OnSelectedPanelChanged(EventArgs.Empty);
			}
		}
		[Category("WelroNix")]
		[TypeConverter(typeof(WelroNix.NextCollection.nxPanelCollectionDesigner.nxSelectedPanelConverter))]
		public nxPanel SelectedPanel
		{
			get
			{
				// With nothing selected yet, the first child is picked lazily; the as cast gives
				// null if that child is not an nxPanel.
				if (fSelectedPanel == null && Controls.Count > 0)
					fSelectedPanel = Controls[0] as nxPanel;

				return fSelectedPanel;
			}
			set
			{
				// Null is accepted: the previous page is hidden and nothing new is shown.
				bool changed = fSelectedPanel != value;
				fSelectedPanel = value;
				if ((fOldSelection != null) && (fOldSelection != fSelectedPanel))
					fOldSelection.Visible = false;

				if (fSelectedPanel != null)
				{
					fSelectedPanel.Visible = true;
					fSelectedPanel.BringToFront();
					fSelectedPanel.Refresh();
				}

				fOldSelection = fSelectedPanel;
				if (changed)
					OnSelectedPanelChanged(EventArgs.Empty);
			}
		}
		#endregion
		#region Events

		/// <summary>
		/// Backing delegate for SelectedIndexChanged, raised through OnSelectedPanelChanged by both
		/// selection setters.
		/// </summary>
		private EventHandler fSelectedIndexChanged;
		public event EventHandler SelectedIndexChanged
		{
			add
			{
				fSelectedIndexChanged += value;
			}
			remove
			{
				fSelectedIndexChanged -= value;
			}
		}
		#endregion
		#endregion
		#region Overrides
		protected override Size DefaultSize
		{
			get
			{
				return new Size(256, 192);
			}
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		protected override void OnControlAdded(ControlEventArgs e)
		{
			// Tests the field, not the getter, so the getter's lazy pick of the first child cannot
			// count as a selection here. Adding three pages to an empty collection shows the first
			// and hides the other two; any control that is not an nxPanel is hidden as well.
			if (e.Control is nxPanel && fSelectedPanel == null)
				SelectedPanel = e.Control as nxPanel;
			else
				e.Control.Visible = false ;
		}
		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);

			// Acts only once the control is no longer in this collection. Removing the selected
			// page selects the first remaining one.
			if (!Controls.Contains(e.Control))
			{
				if (Controls.Count == 0)
					SelectedPanel = null;
				else
					if (e.Control == SelectedPanel)
					SelectedPanel = (nxPanel) Controls[0];

			}
		}
		protected void OnSelectedPanelChanged(EventArgs e)
		{
			if (fSelectedIndexChanged != null)
				fSelectedIndexChanged(this, e);
		}
		#endregion
	}
}
