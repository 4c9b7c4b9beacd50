/*
 * Tab control that can take pages out of TabPages and later put them back, remembering which pages
 * it removed. It also swallows some tab messages before the native control sees them. HidePage
 * records a page in PageVisibility and removes it from TabPages. ShowPage forgets the page and
 * adds it back at the end. While ShowTabs is true, adding or removing a page or changing the
 * parent recreates the native handle. Setting ShowTabs always recreates the handle between Hide
 * and Show.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelroNix
{
    public class nxTabControl : TabControl
    {
        /// <summary>
        /// Common-control and tab-control message numbers; WndProc compares incoming messages
        /// against TCM_SETIMAGELIST and TCM_DELETEALLITEMS.
        /// </summary>
        private const int CCM_DPISCALE = 0x200C;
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
        private const int CCM_SETWINDOWTHEME = 0x200B;
        private const int TCM_ADJUSTRECT = 0x1328;
        private const int TCM_DELETEALLITEMS = 0x1309;
        private const int TCM_DELETEITEM = 0x1308;
        private const int TCM_DESELECTALL = 0x1332;
        private const int TCM_FIRST = 0x1300;
        private const int TCM_GETCURFOCUS = 0x132F;
        private const int TCM_GETCURSEL = 0x130B;
        private const int TCM_GETEXTENDEDSTYLE = 0x1335;
        private const int TCM_GETIMAGELIST = 0x1302;
        private const int TCM_GETITEM = 0x133C;
        private const int TCM_GETITEMA = 0x1305;
        private const int TCM_GETITEMCOUNT = 0x1304;
        private const int TCM_GETITEMRECT = 0x130A;
        private const int TCM_GETROWCOUNT = 0x132C;
        private const int TCM_GETTOOLTIPS = 0x132D;
        private const int TCM_GETUNICODEFORMAT = 0x2006;
        private const int TCM_HIGHLIGHTITEM = 0x1333;
        private const int TCM_HITTEST = 0x130D;
        private const int TCM_INSERTITEM = 0x133E;
        private const int TCM_INSERTITEMA = 0x1307;
        private const int TCM_REMOVEIMAGE = 0x132A;
        private const int TCM_SETCURFOCUS = 0x1330;
        private const int TCM_SETCURSEL = 0x130C;
        private const int TCM_SETEXTENDEDSTYLE = 0x1334;
        private const int TCM_SETIMAGELIST = 0x1303;
        private const int TCM_SETITEM = 0x133D;
        private const int TCM_SETITEMA = 0x1306;
        private const int TCM_SETITEMEXTRA = 0x130E;
        private const int TCM_SETITEMSIZE = 0x1329;
        private const int TCM_SETMINTABWIDTH = 0x1331;
        private const int TCM_SETPADDING = 0x132B;
        private const int TCM_SETTOOLTIPS = 0x132E;
        private const int TCM_SETUNICODEFORMAT = 0x2005;

        private bool FShowtabs = true;
        /// <summary>
        /// Keys are the pages currently hidden by HidePage. The value is always true, and ShowPage
        /// removes the entry.
        /// </summary>
        private Dictionary<TabPage, Boolean> PageVisibility = new Dictionary<TabPage, bool>();

        public nxTabControl()
        {
            // The setter runs at construction as well, so a new control goes through Hide,
            // RecreateHandle and Show once before the event handlers are attached.
            ShowTabs = true;
            this.ControlAdded += new ControlEventHandler(nxTabControl_ControlAdded);
            this.ControlRemoved += new ControlEventHandler(nxTabControl_ControlRemoved);
            this.ParentChanged += new EventHandler(nxTabControl_ParentChanged);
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
                FShowtabs = value;
                // Hides the control, recreates the native window and shows it again, so the handle
                // change happens while the control is not visible.
                Hide();
                this.RecreateHandle();
                Show();
            }
        }

        public bool HidePage(TabPage page)
        {
            // Scans with reference equality. A page that is already hidden returns early, so it is
            // never added twice and Add cannot throw on a duplicate.
            foreach (TabPage key in PageVisibility.Keys)
            {
                if (key == page)
                {
                    // For a page already tracked, returns true if it is still out of TabPages and
                    // false if it was added back by other means.
                    return !TabPages.Contains(page);
                }
            }
            // Records the page before removing it, so ShowPage can tell that this control hid it.
            PageVisibility.Add(page, true);
            TabPages.Remove(page);
            return true;
        }

        public bool ShowPage(TabPage page)
        {
            // True only when HidePage had recorded the page; calling ShowPage on a page that was
            // never hidden returns false.
            var result = PageVisibility.Remove(page);
            if (!TabPages.Contains(page))
            {
                // The page returns at the end of the tab order. For example, with pages A, B, C,
                // hiding B and then showing it gives A, C, B.
                TabPages.Add(page);
            }
            return result;
        }

        protected override void WndProc(ref Message m)
        {
            // These four messages are answered with a result of 0 and never reach the base
            // handler, so the native control does not act on them.
            if (m.Msg == TCM_SETIMAGELIST || m.Msg == TCM_DELETEALLITEMS || m.Msg == 0x2200 || m.Msg == 0x1337)
            {
                m.Result = new IntPtr(0);
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Only TabPage additions and removals trigger a handle rebuild, and only while ShowTabs is
        /// true; other child controls are ignored.
        /// </summary>
        private void nxTabControl_ControlAdded(Object sender, ControlEventArgs e)
        {
            if ((e.Control is TabPage) && ShowTabs)
            {
                RecreateHandle();
            }
        }

        private void nxTabControl_ControlRemoved(Object sender, ControlEventArgs e)
        {
            if ((e.Control is TabPage) && ShowTabs)
            {
                RecreateHandle();
            }
        }

        private void nxTabControl_ParentChanged(Object sender, EventArgs e)
        {
            if (ShowTabs)
            {
                RecreateHandle();
            }
        }
    }
}
