/*
 * Lets a TabControl hide and re-show individual pages and, when ShowTabs is false, stretch the
 * page area over the tab header strip. HidePage takes a page out of TabPages and records it as
 * hidden in PageVisibility. ShowPage re-adds only pages recorded there as hidden. WndProc reads
 * ShowTabs each time TCM_ADJUSTRECT arrives and rewrites the rectangle before the base control
 * handles it.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace WelroNix
{
	/// <summary>
	/// A specialized <see cref="TabControl"/> that allows dynamically hiding of tab pages and the headers themselves.
	/// </summary>
	public class nxTabControl : TabControl
	{
		private const int CCM_DPISCALE = 0x200c;
		private const int CCM_FIRST = 0x2000;
		private const int CCM_GETCOLORSCHEME = 0x2003;
		private const int CCM_GETDROPTARGET = 0x2004;
		private const int CCM_GETUNICODEFORMAT = 0x2006;
		private const int CCM_GETVERSION = 0x2008;
		private const int CCM_SETBKCOLOR = 0x2001;
		private const int CCM_SETCOLORSCHEME = 0x2002;
		private const int CCM_SETNOTIFYWINDOW = 0x2009;
		private const int CCM_SETUNICODEFORMAT = 0x2005;
		private const int CCM_SETVERSION = 0x2007;
		private const int CCM_SETWINDOWTHEME = 0x200b;
		private const int TCM_ADJUSTRECT = TCM_FIRST + 40;
		private const int TCM_DELETEALLITEMS = TCM_FIRST + 9;
		private const int TCM_DELETEITEM = TCM_FIRST + 8;
		private const int TCM_DESELECTALL = TCM_FIRST + 50;
		private const int TCM_FIRST = 0x1300;
		private const int TCM_GETCURFOCUS = TCM_FIRST + 47;
		private const int TCM_GETCURSEL = TCM_FIRST + 11;
		private const int TCM_GETEXTENDEDSTYLE = TCM_FIRST + 53;
		private const int TCM_GETIMAGELIST = TCM_FIRST + 2;
		private const int TCM_GETITEM = TCM_FIRST + 60;
		private const int TCM_GETITEMA = TCM_FIRST + 5;
		private const int TCM_GETITEMCOUNT = TCM_FIRST + 4;
		private const int TCM_GETITEMRECT = TCM_FIRST + 10;
		private const int TCM_GETROWCOUNT = TCM_FIRST + 44;
		private const int TCM_GETTOOLTIPS = TCM_FIRST + 45;
		private const int TCM_GETUNICODEFORMAT = CCM_GETUNICODEFORMAT;
		private const int TCM_HIGHLIGHTITEM = TCM_FIRST + 51;
		private const int TCM_HITTEST = TCM_FIRST + 13;
		private const int TCM_INSERTITEM = TCM_FIRST + 62;
		private const int TCM_INSERTITEMA = TCM_FIRST + 7;
		private const int TCM_REMOVEIMAGE = TCM_FIRST + 42;
		private const int TCM_SETCURFOCUS = TCM_FIRST + 48;
		private const int TCM_SETCURSEL = TCM_FIRST + 12;
		private const int TCM_SETEXTENDEDSTYLE = TCM_FIRST + 52;
		private const int TCM_SETIMAGELIST = TCM_FIRST + 3;
		private const int TCM_SETITEM = TCM_FIRST + 61;
		private const int TCM_SETITEMA = TCM_FIRST + 6;
		private const int TCM_SETITEMEXTRA = TCM_FIRST + 14;
		private const int TCM_SETITEMSIZE = TCM_FIRST + 41;
		private const int TCM_SETMINTABWIDTH = TCM_FIRST + 49;
		private const int TCM_SETPADDING = TCM_FIRST + 43;
		private const int TCM_SETTOOLTIPS = TCM_FIRST + 46;
		private const int TCM_SETUNICODEFORMAT = CCM_SETUNICODEFORMAT;

		private bool FShowtabs = true;
		/// <summary>
		/// Maps each page HidePage has touched to true while it is in TabPages and false after
		/// removal, so hidden pages stay referenced here and ShowPage can find them.
		/// </summary>
		private Dictionary<TabPage, bool> PageVisibility = new Dictionary<TabPage, bool>();

		public nxTabControl()
		{
			ShowTabs = true;

			this.ControlAdded += new ControlEventHandler(nxTabControl_ControlAdded);
			this.ControlRemoved += new ControlEventHandler(nxTabControl_ControlRemoved);
			this.ParentChanged += new EventHandler(nxTabControl_ParentChanged);
		}

		/// <summary>
		/// Gets or sets whether the tabs can be shown without selection. This property allows you to see pages of which tabs exist.
		/// This does not affect which pages are selectable or not.
		/// </summary>
		[System.ComponentModel.DefaultValue(true)]
		public bool ShowTabs
		{
			get
			{
				return FShowtabs;
			}
			set
			{
				FShowtabs = value;
			}
		}

		/// <summary>
		/// Hides the given <see cref="TabPage"/>.
		/// </summary>
		/// <param name="page">The page to hide</param>
		/// <returns><code>true</code> on success.</returns>
		public bool HidePage(TabPage page)
		{
			// Matches by reference, so a page not currently in TabPages returns false.
			for (int i = 0; i < TabCount; i++)
			{
				if (((TabPage)TabPages[i]) == page)
				{
					// TopLevelControl is cast to Form, so a control not hosted in a Form throws
					// here; the empty catch swallows it, the loop continues and the method ends up
					// returning false.
					try
					{
						if (!PageVisibility.ContainsKey((TabPage)TabPages[i]))
						{
							PageVisibility.Add((TabPage)TabPages[i], true);
						}
						// The form is hidden only while the page is removed, unless it is modal,
						// and its earlier visibility is then restored.
						bool pause_value = ((Form)TopLevelControl).Visible;
						if (!((Form)TopLevelControl).Modal)
						{
							((Form)TopLevelControl).Visible = false;
						}
						GetControl(i).Visible = false;
						PageVisibility[((TabPage)TabPages[i])] = false;
						TabPages.Remove((TabPage)TabPages[i]);
						((Form)TopLevelControl).Visible = pause_value;
						return true;
					}
					catch { }
				}
			}
			return false;
		}

		/// <summary>
		/// Shows the given <see cref="TabPage"/>.
		/// </summary>
		/// <param name="page">The page to show.</param>
		/// <returns><code>true</code> on success.</returns>
		public bool ShowPage(TabPage page)
		{
			// A page that is unknown or already marked visible yields false; a restored page is
			// appended at the end, not at its former index.
			if (PageVisibility.ContainsKey(page))
			{
				foreach (TabPage key in PageVisibility.Keys)
				{
					if (key == page && PageVisibility[key] == false)
					{
						TabPages.Add(page);
						// The page just added is the last one, so its index is Count - 1.
						GetControl(TabPages.Count - 1).Visible = true;
						PageVisibility[page] = true;
						return true;
					}
				}
			}
			return false;
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == TCM_ADJUSTRECT)
			{
				// The rectangle in LParam is rewritten in place, and base.WndProc then works on
				// the modified values.
				if (!ShowTabs)
				{
					// LParam points to the rectangle; its left and top are taken as given.
					RECT rc = (RECT)System.Runtime.InteropServices.Marshal.PtrToStructure(m.LParam, typeof(RECT));
					// The size comes from the control minus its margins, e.g. Width 300 with
					// Margin 3 on each side gives right = left + 294.
					rc.right = rc.left + (this.Width - this.Margin.Horizontal);
					rc.bottom = rc.top + (this.Height - this.Margin.Vertical);

					switch (Alignment)
					{
						case TabAlignment.Left:
							if (SizeMode == TabSizeMode.FillToRight || SizeMode == TabSizeMode.Fixed)
							{
								// The left edge moves outward by the header height, plus 4 unless
								// ItemSize.Width is 2. For example, ItemSize 60x20 moves it 24
								// pixels left.
								rc.left = rc.left - ItemSize.Height - (ItemSize.Width != 2 ? 4 : 0 /* Magic of the rows */);
								rc.right = rc.right + 2;
							}
							else
							{
								// For other size modes, the left edge is set to 0.
								rc.left = 0;
							}
							break;
						case TabAlignment.Right:
							if (SizeMode == TabSizeMode.FillToRight || SizeMode == TabSizeMode.Fixed)
							{
								// This mirrors the Left case: the right edge grows by the header
								// height plus the same 4-pixel allowance.
								rc.right = rc.right + ItemSize.Height + (ItemSize.Width != 2 ? 4 : 0 /* Magic of the rows */);
								rc.left = rc.left - 2;
							}
							else
							{
								rc.right = Width;
							}
							break;
						case TabAlignment.Top:
							// Bounds.Top is the control's top in its parent's coordinates, and it
							// replaces the rectangle's top.
							rc.top = Bounds.Top;
							break;
						case TabAlignment.Bottom:
							rc.bottom = Bounds.Bottom;
							break;
					}

					// The result is written back to the same unmanaged memory. false is passed
					// because RECT holds no references that need freeing.
					System.Runtime.InteropServices.Marshal.StructureToPtr(rc, m.LParam, false);
				}
			}

			// Every message, changed or not, still goes to the base handler.
			base.WndProc(ref m);
		}

		private void nxTabControl_ControlAdded(object sender, ControlEventArgs e)
		{
			if (sender is TabPage)
			{
				PageVisibility.Add((TabPage)sender, true);
			}
		}

		private void nxTabControl_ControlRemoved(object sender, ControlEventArgs e)
		{
			if (sender is TabPage)
			{
				PageVisibility.Remove((TabPage)sender);
			}
		}

		void nxTabControl_ParentChanged(object sender, EventArgs e)
		{
		}
	}
}
