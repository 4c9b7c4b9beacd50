/*
 * Defines a tab control subclass and two picker user controls, the second built on the first. The
 * tab control keeps a per-page visibility flag and, when constructed, hooks its own control-added,
 * control-removed and parent-changed events. It also declares the common-control and tab-control
 * message numbers. The list-box picker inherits the base picker's owner, extra-control, close and
 * value state, and exposes its inner list box's items as an ArrayList.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Resources;
using WelroNix;

namespace WelroNix
{
	#region nxTabControl

	public partial class nxTabControl : TabControl
	{
		/// <summary>
		/// Backing flag for tab visibility, true by default.
		/// </summary>
		private bool FShowtabs = true;
		/// <summary>
		/// Maps each tracked TabPage to a visibility flag; keys are page references, so each page
		/// has at most one entry.
		/// </summary>
		private System.Collections.Generic.Dictionary<TabPage, bool> PageVisibility = new System.Collections.Generic.Dictionary<TabPage, bool>();

		public nxTabControl()
		{
			// Goes through the ShowTabs setter instead of only the field, so any logic in that
			// setter also runs on construction.
			this.ShowTabs = true;
			this.ControlAdded += new ControlEventHandler(this.nxTabControl_ControlAdded);
			this.ControlRemoved += new ControlEventHandler(this.nxTabControl_ControlRemoved);
			this.ParentChanged += new EventHandler(this.nxTabControl_ParentChanged);
		}

		#region Message constants
		/// <summary>
		/// Shared common-control message numbers start here; the CCM values below are this base
		/// plus an offset.
		/// </summary>
		const int CCM_FIRST = 0x2000;      // Common control shared messages
		const int CCM_SETBKCOLOR = (CCM_FIRST + 1);
		const int CCM_SETCOLORSCHEME = (CCM_FIRST + 2);
		const int CCM_GETCOLORSCHEME = (CCM_FIRST + 3);
		const int CCM_GETDROPTARGET = (CCM_FIRST + 4);
		const int CCM_SETUNICODEFORMAT = (CCM_FIRST + 5);
		const int CCM_GETUNICODEFORMAT = (CCM_FIRST + 6);
		const int CCM_SETVERSION = (CCM_FIRST + 7);
		const int CCM_GETVERSION = (CCM_FIRST + 8);
		const int CCM_SETNOTIFYWINDOW = (CCM_FIRST + 9);
		const int CCM_SETWINDOWTHEME = (CCM_FIRST + 11);
		const int CCM_DPISCALE = (CCM_FIRST + 12);

		/// <summary>
		/// Tab-control message numbers are this base plus a fixed offset.
		/// </summary>
		const int TCM_FIRST = 0x1300;      // Tab control messages
		const int TCM_GETIMAGELIST = (TCM_FIRST + 2);
		const int TCM_SETIMAGELIST = (TCM_FIRST + 3);
		const int TCM_GETITEMCOUNT = (TCM_FIRST + 4);
		const int TCM_GETITEMA = (TCM_FIRST + 5);
		const int TCM_SETITEMA = (TCM_FIRST + 6);
		const int TCM_INSERTITEMA = (TCM_FIRST + 7);
		const int TCM_GETITEM = (TCM_FIRST + 60);
		const int TCM_SETITEM = (TCM_FIRST + 61);
		const int TCM_INSERTITEM = (TCM_FIRST + 62);
		const int TCM_DELETEITEM = (TCM_FIRST + 8);
		const int TCM_DELETEALLITEMS = (TCM_FIRST + 9);
		const int TCM_GETITEMRECT = (TCM_FIRST + 10);
		const int TCM_GETCURSEL = (TCM_FIRST + 11);
		const int TCM_SETCURSEL = (TCM_FIRST + 12);
		const int TCM_HITTEST = (TCM_FIRST + 13);
		const int TCM_SETITEMEXTRA = (TCM_FIRST + 14);
		const int TCM_ADJUSTRECT = (TCM_FIRST + 40);
		const int TCM_SETITEMSIZE = (TCM_FIRST + 41);
		const int TCM_REMOVEIMAGE = (TCM_FIRST + 42);
		const int TCM_SETPADDING = (TCM_FIRST + 43);
		const int TCM_GETROWCOUNT = (TCM_FIRST + 44);
		const int TCM_GETTOOLTIPS = (TCM_FIRST + 45);
		const int TCM_SETTOOLTIPS = (TCM_FIRST + 46);
		const int TCM_GETCURFOCUS = (TCM_FIRST + 47);
		const int TCM_SETCURFOCUS = (TCM_FIRST + 48);
		const int TCM_SETMINTABWIDTH = (TCM_FIRST + 49);
		const int TCM_DESELECTALL = (TCM_FIRST + 50);
		const int TCM_HIGHLIGHTITEM = (TCM_FIRST + 51);
		const int TCM_SETEXTENDEDSTYLE = (TCM_FIRST + 52);  // optional wParam == mask
		const int TCM_GETEXTENDEDSTYLE = (TCM_FIRST + 53);
		/// <summary>
		/// Here the Unicode-format get and set messages are the shared common-control ones, not a
		/// tab-specific number.
		/// </summary>
		const int TCM_GETUNICODEFORMAT = CCM_GETUNICODEFORMAT;
		const int TCM_SETUNICODEFORMAT = CCM_SETUNICODEFORMAT;

		#endregion //Message constants

	}
	
	#endregion nxTabControl



	#region nxBasePickerControl

	/// <summary>
	/// Summary description for PickerControl.
	/// </summary>

	[ToolboxItem(false)]
	public partial class nxBasePickerControl : UserControl, InxPickerControl, InxBasePickerproperties
	{
		#region Fields
		protected Control[] FExtraControls = null;
		protected Control FOwningPicker = null;
		private EventHandler FClose;
		private EventHandler FValueChanged;
		private DialogResult FDialogResult;
		private object FValue;
		private nxClosingReason FReasonOfClosing;
		private bool FTrigger;
		#endregion //Fields

		#region Constructor
		public nxBasePickerControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Unlike the parameterless constructor, this one does not call InitializeComponent before
		/// DoInitBaseControl.
		/// </summary>
		public nxBasePickerControl(Control Owner, Control[] ExtraControls)
		{
			DoInitBaseControl(Owner, ExtraControls);
		}
		#endregion //Constructor

	}
	#endregion nxBasePickerControl	

	#region nxListBoxPickerControl

	/// <summary>
	/// Summary description for DropDownListBox.
	/// </summary>
	[ToolboxItem(true)]
	public partial class nxListBoxPickerControl : nxBasePickerControl, InxListBoxPickerProperties, InxBasePickerproperties
	{
		private System.Windows.Forms.ListBox listBox1;

		#region Fields
		/// <summary>
		/// Filled in the constructor as a wrapper over the list box's own item collection.
		/// </summary>
		private ArrayList FItems;
		private int FDropDownCount;
		#endregion //Fields

		#region Methods

		public nxListBoxPickerControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.BackColor = System.Drawing.SystemColors.Window;
			this.MinimumSize = new Size(0,0);
			// Default drop-down length of 8 items.
			DropDownCount = 8;
			// ArrayList.Adapter wraps the list box's Items without copying them, so any change
			// made through FItems changes the items the list box shows.
			FItems = ArrayList.Adapter(listBox1.Items);
		}       

		/// <summary>
		/// Through this(), the base parameterless constructor runs first, then the list-box setup.
		/// Only after that does DoInitBaseControl attach the owner and extra controls.
		/// </summary>
		public nxListBoxPickerControl(Control Owner, Control[] ExtraControls) : this()
		{
			DoInitBaseControl(Owner, ExtraControls);
			// Brought to the front and refreshed after owner setup so the picker is drawn above
			// its siblings.
			BringToFront();
			Refresh();
		}

		#endregion //Methods
	}
	#endregion nxListBoxPickerControl	
}
