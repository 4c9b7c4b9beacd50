/*
 * A TabControl that hides pages by taking them out of TabPages and recording them in
 * PageVisibility, and brings them back with ShowPage. Turning ShowTabs off resizes the control
 * from a TCM_ADJUSTRECT query, snapshots the current pages and hides each of them, and turning it
 * on shows that snapshot again in order. WndProc selects a tab on a left-button press or
 * double-click by hit-testing each tab rectangle itself. The ControlAdded and ControlRemoved
 * handlers react to pages entering and leaving the collection, and a parent change near the top of
 * the screen turns the tabs off.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace WelroNix
{
    /// <summary>
    /// The standard tabcontrol in .net doesn't support hiding tabs. This tabcontrol DOES SUPPORT HIDING TABS
    /// </summary>
    public partial class nxTabControl : TabControl
    {
        /// <summary>
        /// Tab-control and common-control message numbers passed to SendMessage.
        /// </summary>
        const int TCM_ADJUSTRECT = 0x1328;
        const int TCM_DELETEALLITEMS = 0x1309;
        const int TCM_DELETEITEM = 0x1308;
        const int TCM_DESELECTALL = 0x1332;
        const int TCM_FIRST = 0x1300;
        const int TCM_GETCURFOCUS = 0x132f;
        const int TCM_GETCURSEL = 0x130b;
        const int TCM_GETEXTENDEDSTYLE = 0x1335;
        const int TCM_GETIMAGELIST = 0x1302;
        const int TCM_GETITEM = 0x133c;
        const int TCM_GETITEMA = 0x1305;
        const int TCM_GETITEMCOUNT = 0x1304;
        const int TCM_GETITEMRECT = 0x130a;
        const int TCM_GETROWCOUNT = 0x132c;
        const int TCM_GETTOOLTIPS = 0x132d;
        const int TCM_GETUNICODEFORMAT = 0x2006;
        const int TCM_HIGHLIGHTITEM = 0x1333;
        const int TCM_HITTEST = 0x130d;
        const int TCM_INSERTITEM = 0x133e;
        const int TCM_INSERTITEMA = 0x1307;
        const int TCM_REMOVEIMAGE = 0x132a;
        const int TCM_SETCURFOCUS = 0x1330;
        const int TCM_SETCURSEL = 0x130c;
        const int TCM_SETEXTENDEDSTYLE = 0x1334;
        const int TCM_SETIMAGELIST = 0x1303;
        const int TCM_SETITEM = 0x133d;
        const int TCM_SETITEMA = 0x1306;
        const int TCM_SETITEMEXTRA = 0x130e;
        const int TCM_SETITEMSIZE = 0x1329;
        const int TCM_SETMINTABWIDTH = 0x1331;
        const int TCM_SETPADDING = 0x132b;
        const int TCM_SETTOOLTIPS = 0x132e;
        const int TCM_SETUNICODEFORMAT = 0x2005;
        const int CCM_DPISCALE = 0x200C;
        const int CCM_FIRST = 0x2000;
        const int CCM_GETCOLORSCHEME = 0x2003;
        const int CCM_GETDROPTARGET = 0x2004;
        const int CCM_GETUNICODEFORMAT = 0x2006;
        const int CCM_GETVERSION = 0x2008;
        const int CCM_SETBKCOLOR = 0x2001;
        const int CCM_SETCOLORSCHEME = 0x2002;
        const int CCM_SETNOTIFYWINDOW = 0x2009;
        const int CCM_SETUNICODEFORMAT = 0x2005;
        const int CCM_SETVERSION = 0x2007;
        const int CCM_SETWINDOWTHEME = 0x200B;

        private bool FShowtabs = true;
        /// <summary>
        /// Pages hidden through HidePage, each mapped to false; ShowPage removes a page's entry
        /// before adding the page back.
        /// </summary>
        Dictionary<TabPage, Boolean> PageVisibility = new Dictionary<TabPage, Boolean>();
        List<TabPage> TabsHiddenPages = new List<TabPage>();
        private nxPromptLabel FPromptLabel;

        /// <summary>
        /// FShowtabs already starts true, so this assignment changes nothing; the handlers are
        /// hooked on the control's own events.
        /// </summary>
        public nxTabControl()
        {
            this.ShowTabs = true;
            this.ControlAdded += new ControlEventHandler(nxTabControl_ControlAdded);
            this.ControlRemoved += new ControlEventHandler(nxTabControl_ControlRemoved);
            this.ParentChanged += new EventHandler(nxTabControl_ParentChanged);
        }

        /// <summary>
        /// The label that prompts for this tab control: it stands before the control and follows it.
        /// </summary>
        [DefaultValue(null)]
        public nxPromptLabel PromptLabel
        {
            get
            {
                return FPromptLabel;
            }
            // The previous label gets Follow(null) before the new one gets Follow(this), so
            // through this property only one label at a time is tied to the control.
            set
            {
                if (FPromptLabel != null)
                    FPromptLabel.Follow(null);
                FPromptLabel = value;
                if (FPromptLabel != null)
                    FPromptLabel.Follow(this);
            }
        }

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

                    SendMessage(this.Handle, CCM_SETVERSION, 5, 0);

                    RECT pr = new RECT();
                    // An empty rectangle passed with wParam 1 gives back the display-to-window
                    // adjustment, the height of the tab strip and border: the control keeps its
                    // size, and is never lower than that and a line of text.
                    SendMessage(this.Handle, TCM_ADJUSTRECT, 1, ref pr);

                    // Example: a rectangle 20 high and a Font.Height of 13 give at least 32 with
                    // tabs shown and at least 34 with them hidden; the floors below then add 24
                    // with tabs and 22 without.
                    Height = Math.Max(Height, (pr.bottom - pr.top) + this.Font.Height + (FShowtabs ? -1 : 1));

                    if (FShowtabs)
                    {
                        if (Height < 24)
                            Height = 24;
                    }
                    else
                    {
                        if (Height < 22)
                            Height = 22;
                    }

                    // Hiding a page removes it from TabPages, so the pages are walked from a list
                    // taken when the tabs are hidden; showing brings them back in that order.
                    if (!FShowtabs)
                    {
                        TabsHiddenPages.Clear();
                        foreach (TabPage pg in this.TabPages)
                            TabsHiddenPages.Add(pg);
                    }
                    foreach (TabPage pg in TabsHiddenPages)
                    {
                        if (FShowtabs)
                            ShowPage(pg);
                        else
                            HidePage(pg);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false for a page not currently in TabPages, including one that is already
        /// hidden.
        /// </summary>
        public bool HidePage(TabPage page)
        {
            if (TabPages.Contains(page))
            {
                // The page is removed before its entry is added because the removal raises
                // ControlRemoved, which deletes any existing entry for it; adding first would have
                // the entry wiped.
                TabPages.Remove(page);
                PageVisibility.Add(page, false);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns false unless HidePage recorded the page. A restored page goes to the end of
        /// TabPages, so hiding B from A, B, C and then showing it gives A, C, B.
        /// </summary>
        public bool ShowPage(TabPage page)
        {
            if (PageVisibility.ContainsKey(page))
            {
                PageVisibility.Remove(page);
                TabPages.Add(page);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// A left-button press or double-click over a tab selects that tab and is not passed on; a
        /// click anywhere else reaches base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == (int)WM.LBUTTONDOWN || m.Msg == (int)WM.LBUTTONDBLCLK)
            {
                try
                {
                    Point pt;

                    // The point comes from the current cursor position, not from the message's own
                    // coordinates.
                    pt = this.PointToClient(Cursor.Position);

                    for (int i = 0; i < TabPages.Count; ++i)
                    {
                        RECT rc = new RECT();
                        IntPtr pRc = IntPtr.Zero;

                        // TCM_GETITEMRECT fills an unmanaged RECT buffer, which is copied out and
                        // then freed in finally, even if the copy throws.
                        pRc = Marshal.AllocHGlobal(Marshal.SizeOf(rc));
                        try
                        {
                            SendMessage(this.Handle, TCM_GETITEMRECT, i, pRc);
                            rc = (RECT)Marshal.PtrToStructure(pRc, typeof(RECT));
                        }
                        finally
                        {
                            Marshal.FreeHGlobal(pRc);
                        }

                        // Both the tab rectangle and pt are in client coordinates.
                        Rectangle rr = new Rectangle(rc.left, rc.top, rc.right - rc.left, rc.bottom - rc.top);

                        if (rr.Contains(pt))
                        {
                            SendMessage(this.Handle, WM.LBUTTONUP, (int)0, IntPtr.Zero);
                            this.SelectedIndex = i;
                            return;
                        }
                    }
                }
                catch
                {
                    throw;
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// A page that arrives while recorded as hidden is passed to HidePage again.
        /// </summary>
        void nxTabControl_ControlAdded(object sender, ControlEventArgs e)
        {
            if (sender == this)
            {
                if (e.Control != null)
                {
                    if (e.Control is TabPage)
                    {
                        if (PageVisibility.ContainsKey((TabPage)e.Control) && PageVisibility[(e.Control as TabPage)] == false)
                            HidePage((e.Control as TabPage));
                    }
                }
            }
        }

        /// <summary>
        /// Any page leaving the collection loses its hidden entry, including the removal that
        /// HidePage performs itself.
        /// </summary>
        void nxTabControl_ControlRemoved(object sender, ControlEventArgs e)
        {
            if ((sender == this) && (e.Control is TabPage))
            {
                if (PageVisibility.ContainsKey((e.Control as TabPage)))
                    PageVisibility.Remove((e.Control as TabPage));
            }
        }

        void nxTabControl_ParentChanged(object sender, EventArgs e)
        {
            // When the control's top edge lands within 25 pixels of the screen top, the tab strip
            // is turned off. A control whose window is not shown yet has no place on the screen.
            if (this.TopLevelControl != null && this.TopLevelControl.Visible && this.PointToScreen(new Point(0, 0)).Y < 25)
                this.ShowTabs = false;
        }

    }
}
