/*
 * Hides tab pages by taking them out of TabPages and keeping them in PageVisibility so they can be
 * put back later. Setting ShowTabs to false moves every page into the dictionary, and setting it
 * to true adds the recorded pages back and clears it. HidePage and ShowPage work on TabPages
 * directly while tabs are shown, but only edit the dictionary while they are hidden. The
 * ControlAdded and ControlRemoved handlers keep the dictionary in step with TabPages, a parent
 * change turns tabs back on, and WndProc alters TCM_ADJUSTRECT while tabs are hidden.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;

namespace WelroNix
{
    public class nxTabControl : TabControl
    {
 	    #region Private constants

	    /// <summary>
	    /// The TCM_ message ids are offsets from TCM_FIRST, e.g. TCM_ADJUSTRECT is 4864 + 40 =
	    /// 4904; WndProc below checks for that one.
	    /// </summary>
	    private const Int32 CCM_DPISCALE = 8204;
	    private const Int32 CCM_FIRST = 8192;
	    private const Int32 CCM_GETCOLORSCHEME = 8195;
	    private const Int32 CCM_GETDROPTARGET = 8196;
	    private const Int32 CCM_GETUNICODEFORMAT = 8198;
	    private const Int32 CCM_GETVERSION = 8200;
	    private const Int32 CCM_SETBKCOLOR = 8193;
	    private const Int32 CCM_SETCOLORSCHEME = 8194;
	    private const Int32 CCM_SETNOTIFYWINDOW = 8201;
	    private const Int32 CCM_SETUNICODEFORMAT = 8197;
	    private const Int32 CCM_SETVERSION = 8199;
	    private const Int32 CCM_SETWINDOWTHEME = 8203;
	    private const Int32 TCM_ADJUSTRECT = 4904;
	    private const Int32 TCM_DELETEALLITEMS = 4873;
	    private const Int32 TCM_DELETEITEM = 4872;
	    private const Int32 TCM_DESELECTALL = 4914;
	    private const Int32 TCM_FIRST = 4864;
	    private const Int32 TCM_GETCURFOCUS = 4911;
	    private const Int32 TCM_GETCURSEL = 4875;
	    private const Int32 TCM_GETEXTENDEDSTYLE = 4917;
	    private const Int32 TCM_GETIMAGELIST = 4866;
	    private const Int32 TCM_GETITEM = 4924;
	    private const Int32 TCM_GETITEMA = 4869;
	    private const Int32 TCM_GETITEMCOUNT = 4868;
	    private const Int32 TCM_GETITEMRECT = 4874;
	    private const Int32 TCM_GETROWCOUNT = 4908;
	    private const Int32 TCM_GETTOOLTIPS = 4909;
	    private const Int32 TCM_GETUNICODEFORMAT = CCM_GETUNICODEFORMAT;
	    private const Int32 TCM_HIGHLIGHTITEM = 4915;
	    private const Int32 TCM_HITTEST = 4877;
	    private const Int32 TCM_INSERTITEM = 4926;
	    private const Int32 TCM_INSERTITEMA = 4871;
	    private const Int32 TCM_REMOVEIMAGE = 4906;
	    private const Int32 TCM_SETCURFOCUS = 4912;
	    private const Int32 TCM_SETCURSEL = 4876;
	    private const Int32 TCM_SETEXTENDEDSTYLE = 4916;
	    private const Int32 TCM_SETIMAGELIST = 4867;
	    private const Int32 TCM_SETITEM = 4925;
	    private const Int32 TCM_SETITEMA = 4870;
	    private const Int32 TCM_SETITEMEXTRA = 4878;
	    private const Int32 TCM_SETITEMSIZE = 4905;
	    private const Int32 TCM_SETMINTABWIDTH = 4913;
	    private const Int32 TCM_SETPADDING = 4907;
	    private const Int32 TCM_SETTOOLTIPS = 4910;
	    private const Int32 TCM_SETUNICODEFORMAT = CCM_SETUNICODEFORMAT;

	    #endregion
        #region Private variables

        private Boolean FShowtabs = true;
        /// <summary>
        /// Keys are pages taken out of TabPages while tabs are hidden; the value is true when the
        /// page's tab had zero width at the time it was recorded.
        /// </summary>
        private Dictionary<TabPage, Boolean> PageVisibility = new Dictionary<TabPage, Boolean>();

        #endregion
        #region Construction
        public nxTabControl()
            : base()
        {
            // FShowtabs already starts as true, so the setter sees no change here and touches no
            // pages.
            ShowTabs = true;
            this.ControlAdded += new ControlEventHandler(nxTabControl_ControlAdded);
            this.ControlRemoved += new ControlEventHandler(nxTabControl_ControlRemoved);
            this.ParentChanged += new System.EventHandler(nxTabControl_ParentChanged);
        }

        #endregion
        #region Properties
        [DefaultValue(true)]
        public bool ShowTabs
        {
            get
            {
                return FShowtabs;
            }
            set
            {
                if (FShowtabs != value)
                {
                    FShowtabs = value;
                    if (FShowtabs)
                    {
                        // Loops over a copy because each Add raises ControlAdded, which removes
                        // that key from PageVisibility; changing the dictionary while enumerating
                        // it directly would throw InvalidOperationException.
                        foreach (TabPage page in new List<TabPage>(PageVisibility.Keys))
                        {
                            this.TabPages.Add(page);
                        }
                        // Clears any keys left over, so the dictionary is empty whenever tabs are
                        // shown.
                        PageVisibility.Clear();
                    }
                    else
                    {
                        foreach (TabPage page in this.TabPages)
                        {
                            // Records true for a page whose tab rectangle has zero width and false
                            // for one with a visible tab.
                            if (GetTabRect(this.TabPages.IndexOf(page)).Width == 0)
                            {
                                this.TabPages.Remove(page);
                                PageVisibility[page] = true;
                            }
                            else
                            {
                                this.TabPages.Remove(page);
                                PageVisibility[page] = false;
                            }
                        }
                    }
                    this.Invalidate();
                }
            }
        }

        #endregion
        #region Public Methods
        /// <summary>
        /// Removes the page at once while tabs are shown, returning true, or false if Remove
        /// throws; while tabs are hidden it only records the page so that it returns with ShowTabs,
        /// and returns false.
        /// </summary>
        public bool HidePage(TabPage page)
        {
            bool result = false;
            if (FShowtabs)
            {
                try
                {
                    base.TabPages.Remove(page);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                // A page already recorded is left with its first flag.
                if (PageVisibility.ContainsKey(page) == false)
                {
                    // IndexOf returns -1 for a page that is not in TabPages; such a page has no
                    // tab and is recorded as having zero width.
                    if (this.TabPages.IndexOf(page) < 0 || GetTabRect(this.TabPages.IndexOf(page)).Width == 0)
                        PageVisibility.Add(page, true);
                    else
                        PageVisibility.Add(page, false);
                }
                else
                {
                    return result;
                }
            }
            return result;
        }
        /// <summary>
        /// While tabs are shown, returns true if the page is already present or was added; while
        /// tabs are hidden it only edits the record and returns false.
        /// </summary>
        public bool ShowPage(TabPage page)
        {
            bool result = false;
            if (FShowtabs)
            {
                if (this.TabPages.Contains(page))
                {
                    return true;
                }
                else
                {
                    try
                    {
                        this.TabPages.Add(page);
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }
            }
            else
            {
                // Dropping the record means the page is not added back when ShowTabs next becomes
                // true.
                if (PageVisibility.ContainsKey(page))
                {
                    PageVisibility.Remove(page);
                    return false;
                }
            }
            return result;
        }

        #endregion
        #region Protected Methods
        protected override void WndProc(ref Message m)
        {
            if (!(this.FShowtabs))
            {
                // While tabs are hidden, a selected page that has no entry in PageVisibility moves
                // the selection back to the first page.
                if (this.SelectedTab != null)
                {
                    if (!(PageVisibility.ContainsKey(this.SelectedTab)))
                    {
                        this.SelectedIndex = 0;
                    }
                }
                switch (m.Msg)
                {
                    case TCM_ADJUSTRECT:
                        {
                            m.Msg = TCM_ADJUSTRECT;
                            // A wParam of 0 (FALSE) asks TCM_ADJUSTRECT to compute the display
                            // area from the window rectangle, whichever way the caller asked; the
                            // message then goes on to the base handler.
                            m.WParam = new IntPtr(0);
                            break;
                        }

                }
            }
            base.WndProc(ref m);
        }

        #endregion
        #region Private Methods
        private void nxTabControl_ControlAdded(object sender, ControlEventArgs e)
        {
            if (e.Control is TabPage)
            {
                // A page added back no longer counts as hidden, so its record is removed.
                if (PageVisibility.ContainsKey(e.Control as TabPage))
                {
                    PageVisibility.Remove(e.Control as TabPage);
                }
            }
        }
        private void nxTabControl_ControlRemoved(object sender, ControlEventArgs e)
        {
            // Removals are recorded only while tabs are hidden; the empty-rectangle test gives the
            // same true or false flag that the ShowTabs setter stores.
            if (!(FShowtabs))
            {
                if (GetTabRect(this.TabPages.IndexOf(e.Control as TabPage)) == new Rectangle(0, 0, 0, 0))
                {
                    PageVisibility.Add((TabPage)e.Control, true);
                }
                else
                {
                    PageVisibility.Add((TabPage)e.Control, false);
                }
                this.Invalidate();
            }
        }

        #endregion

        private void nxTabControl_ParentChanged(object sender, EventArgs e)
        {
            // Moving the control to another parent turns tabs back on, which adds every recorded
            // page back.
            ShowTabs = true;
        }
    }
}
