/*
 * A tab control that can take pages out and put them back, recording in PageVisibility whether
 * each page it knows of is shown. Pages added or removed by any means update that map through the
 * ControlAdded and ControlRemoved handlers. ShowTabs switches the tab strip between a left-aligned
 * multiline layout and a right-aligned single-line one.
 */
namespace WelroNix
{
	using System;
	using System.Windows.Forms;
	using System.Collections.Generic;

	using System.ComponentModel;

	public class nxTabControl : TabControl
	{

		bool FShowtabs = true;
		Dictionary<TabPage, bool> PageVisibility = new Dictionary<TabPage, bool>();

		[DefaultValue(true)]
		public bool ShowTabs
		{
			get
			{	   
				return FShowtabs;
			}

			set
			{
				if (value != FShowtabs)
				{
					FShowtabs = value;
					if (value)
					{
						Alignment = TabAlignment.Left;
						Multiline = true;
					}
					else
					{
						Alignment = TabAlignment.Right;
						Multiline = false;
					}

				}
			}
		}

		public bool HidePage(TabPage page)
		{
			// A null page fails the is test, and a page not in TabPages is left alone, so both
			// cases return false.
			if (page is TabPage && TabPages.Contains(page))
			{
				PageVisibility[page] = false;
				TabPages.Remove(page);
				return true;
			}

			return false;
		}

		public bool ShowPage(TabPage page)
		{
			if (page is TabPage && !TabPages.Contains(page))
			{
				PageVisibility[page] = true;
				// Add puts the page last, so a page hidden from the middle comes back at the end:
				// hiding the second of three pages and showing it again gives the order 1, 3, 2.
				TabPages.Add(page);
				return true;
			}

			return false;
		}

		public nxTabControl()
		{
			// FShowtabs already starts true, so this assignment changes nothing, and Alignment and
			// Multiline keep the TabControl defaults until ShowTabs is changed.
			ShowTabs = true;
			this.ControlAdded += new ControlEventHandler(nxTabControl_ControlAdded);
			this.ControlRemoved += new ControlEventHandler(nxTabControl_ControlRemoved);
			this.ParentChanged += new EventHandler(nxTabControl_ParentChanged);

		}

		/// <summary>
		/// Win32 common-control and tab-control message numbers, each an offset from CCM_FIRST
		/// (0x2000) or TCM_FIRST (0x1300). The two unicode-format TCM_ values reuse the CCM_
		/// numbers.
		/// </summary>
		private const int
			CCM_DPISCALE = 0x2000 + 12,
			CCM_FIRST = 0x2000,
			CCM_GETCOLORSCHEME = 0x2000 + 3,
			CCM_GETDROPTARGET = 0x2000 + 4,
			CCM_GETUNICODEFORMAT = 0x2000 + 6,
			CCM_GETVERSION = 0x2000 + 8,
			CCM_SETBKCOLOR = 0x2000 + 1,
			CCM_SETCOLORSCHEME = 0x2000 + 2,
			CCM_SETNOTIFYWINDOW = 0x2000 + 9,
			CCM_SETUNICODEFORMAT = 0x2000 + 5,
			CCM_SETVERSION = 0x2000 + 7,
			CCM_SETWINDOWTHEME = 0x2000 + 11,
			TCM_ADJUSTRECT = 0x1300 + 40,
			TCM_DELETEALLITEMS = 0x1300 + 9,
			TCM_DELETEITEM = 0x1300 + 8,
			TCM_DESELECTALL = 0x1300 + 50,
			TCM_FIRST = 0x1300,
			TCM_GETCURFOCUS = 0x1300 + 47,
			TCM_GETCURSEL = 0x1300 + 11,
			TCM_GETEXTENDEDSTYLE = 0x1300 + 53,
			TCM_GETIMAGELIST = 0x1300 + 2,
			TCM_GETITEM = 0x1300 + 60,
			TCM_GETITEMA = 0x1300 + 5,
			TCM_GETITEMCOUNT = 0x1300 + 4,
			TCM_GETITEMRECT = 0x1300 + 10,
			TCM_GETROWCOUNT = 0x1300 + 44,
			TCM_GETTOOLTIPS = 0x1300 + 45,
			TCM_GETUNICODEFORMAT = 0x2000 + 6,
			TCM_HIGHLIGHTITEM = 0x1300 + 51,
			TCM_HITTEST = 0x1300 + 13,
			TCM_INSERTITEM = 0x1300 + 62,
			TCM_INSERTITEMA = 0x1300 + 7,
			TCM_REMOVEIMAGE = 0x1300 + 42,
			TCM_SETCURFOCUS = 0x1300 + 48,
			TCM_SETCURSEL = 0x1300 + 12,
			TCM_SETEXTENDEDSTYLE = 0x1300 + 52,
			TCM_SETIMAGELIST = 0x1300 + 3,
			TCM_SETITEM = 0x1300 + 61,
			TCM_SETITEMA = 0x1300 + 6,
			TCM_SETITEMEXTRA = 0x1300 + 14,
			TCM_SETITEMSIZE = 0x1300 + 41,
			TCM_SETMINTABWIDTH = 0x1300 + 49,
			TCM_SETPADDING = 0x1300 + 43,
			TCM_SETTOOLTIPS = 0x1300 + 46,
			TCM_SETUNICODEFORMAT = 0x2000 + 5;

		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			base.WndProc(ref m);
		}

		void nxTabControl_ControlAdded(object sender, ControlEventArgs e)
		{
			if (e.Control is TabPage)
			{
				PageVisibility[(TabPage)e.Control] = true;
			}
		}

		void nxTabControl_ControlRemoved(object sender, ControlEventArgs e)
		{
			if (e.Control is TabPage)
			{
				PageVisibility.Remove((TabPage)e.Control);
			}
		}

		void nxTabControl_ParentChanged(object sender, EventArgs e)
		{
			// When the control is reparented, pages marked hidden are taken out of TabPages again.
			foreach (KeyValuePair<TabPage, bool> kv in PageVisibility)
			{
				if (!kv.Value)
				{
					TabPages.Remove(kv.Key);
				}
			}
		}
	}
}
