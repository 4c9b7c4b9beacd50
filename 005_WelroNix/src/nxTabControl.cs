/*
 * Hides a tab page by removing it from Controls and shows it by adding it back, and the ShowTabs
 * switch applies this to every page the control currently holds. A dictionary gains an entry when
 * a TabPage is added and loses it when the page is removed, so hiding and reshowing a page cycles
 * its entry. Before removing a page, HidePage asks the native tab control for that page's item
 * rectangle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WelroNix
{
    public class nxTabControl : TabControl
    {
        /// <summary>
        /// Message ids are offsets from CCM_FIRST (0x2000) and TCM_FIRST (0x1300), so
        /// TCM_GETITEMRECT is 0x1300 + 10 = 0x130A; C# constants may use TCM_FIRST before its
        /// declaration.
        /// </summary>
        private const Int32 CCM_DPISCALE = 0x2000 + 12;
        private const Int32 CCM_FIRST = 0x2000;
        private const Int32 CCM_GETCOLORSCHEME = CCM_FIRST + 3;
        private const Int32 CCM_GETDROPTARGET = CCM_FIRST + 4;
        private const Int32 CCM_GETUNICODEFORMAT = CCM_FIRST + 6;
        private const Int32 CCM_GETVERSION = CCM_FIRST + 8;
        private const Int32 CCM_SETBKCOLOR = CCM_FIRST + 1;
        private const Int32 CCM_SETCOLORSCHEME = CCM_FIRST + 2;
        private const Int32 CCM_SETNOTIFYWINDOW = CCM_FIRST + 9;
        private const Int32 CCM_SETUNICODEFORMAT = CCM_FIRST + 5;
        private const Int32 CCM_SETVERSION = CCM_FIRST + 7;
        private const Int32 CCM_SETWINDOWTHEME = CCM_FIRST + 0xB;
        private const Int32 TCM_ADJUSTRECT = TCM_FIRST + 40;
        private const Int32 TCM_DELETEALLITEMS = TCM_FIRST + 9;
        private const Int32 TCM_DELETEITEM = TCM_FIRST + 8;
        private const Int32 TCM_DESELECTALL = TCM_FIRST + 50;
        private const Int32 TCM_FIRST = 0x1300;
        private const Int32 TCM_GETCURFOCUS = TCM_FIRST + 47;
        private const Int32 TCM_GETCURSEL = TCM_FIRST + 11;
        private const Int32 TCM_GETEXTENDEDSTYLE = TCM_FIRST + 53;
        private const Int32 TCM_GETIMAGELIST = TCM_FIRST + 2;
        private const Int32 TCM_GETITEM = TCM_FIRST + 60;
        private const Int32 TCM_GETITEMA = TCM_FIRST + 5;
        private const Int32 TCM_GETITEMCOUNT = TCM_FIRST + 4;
        private const Int32 TCM_GETITEMRECT = TCM_FIRST + 10;
        private const Int32 TCM_GETROWCOUNT = TCM_FIRST + 44;
        private const Int32 TCM_GETTOOLTIPS = TCM_FIRST + 45;
        private const Int32 TCM_GETUNICODEFORMAT = CCM_GETUNICODEFORMAT; // &h2000 + 6;
        private const Int32 TCM_HIGHLIGHTITEM = TCM_FIRST + 51;
        private const Int32 TCM_HITTEST = TCM_FIRST + 13;
        private const Int32 TCM_INSERTITEM = TCM_FIRST + 62;
        private const Int32 TCM_INSERTITEMA = TCM_FIRST + 7;
        private const Int32 TCM_REMOVEIMAGE = TCM_FIRST + 42;
        private const Int32 TCM_SETCURFOCUS = TCM_FIRST + 48;
        private const Int32 TCM_SETCURSEL = TCM_FIRST + 12;
        private const Int32 TCM_SETEXTENDEDSTYLE = TCM_FIRST + 52;
        private const Int32 TCM_SETIMAGELIST = TCM_FIRST + 3;
        private const Int32 TCM_SETITEM = TCM_FIRST + 61;
        private const Int32 TCM_SETITEMA = TCM_FIRST + 6;
        private const Int32 TCM_SETITEMEXTRA = TCM_FIRST + 14;
        private const Int32 TCM_SETITEMSIZE = TCM_FIRST + 41;
        private const Int32 TCM_SETMINTABWIDTH = TCM_FIRST + 49;
        private const Int32 TCM_SETPADDING = TCM_FIRST + 43;
        private const Int32 TCM_SETTOOLTIPS = TCM_FIRST + 46;
        private const Int32 TCM_SETUNICODEFORMAT = CCM_SETUNICODEFORMAT; // &h2000 + 5;

        private Boolean FShowtabs = true;
        /// <summary>
        /// Holds an entry for each TabPage now in Controls; the value is the opposite of ShowTabs
        /// at the moment the page was added.
        /// </summary>
        private System.Collections.Generic.Dictionary<TabPage, Boolean> PageVisibility = new System.Collections.Generic.Dictionary<TabPage, Boolean>();

        /// <summary>
        /// TabPages is still empty here, so setting ShowTabs only stores the flag.
        /// </summary>
        public nxTabControl()
        {
            ShowTabs = true;
            ControlAdded += new ControlEventHandler(nxTabControl_ControlAdded);
            ControlRemoved += new ControlEventHandler(nxTabControl_ControlRemoved);
            ParentChanged += new EventHandler(nxTabControl_ParentChanged);
        }


        [DefaultValue(true)]
        public Boolean ShowTabs
        {
            get
            {
                return FShowtabs;
            }
            set
            {
                FShowtabs = value;
                // Pages are touched only while Visible is true; otherwise just the flag changes.
                if (this.Visible)
                {
                    foreach (TabPage item in this.TabPages)
                    {
                        // Each page still in TabPages is shown or hidden as the new value says; a
                        // page hidden before is no longer there, so true does not bring it back.
                        if (value)
                            ShowPage(item);
                        else
                            HidePage(item);
                    }
                }
            }
        }
        /// <summary>
        /// A null page, or one not in Controls, is replaced by SelectedTab, and false comes back
        /// only when that fails too. Reading base.Handle creates the native window if needed, so
        /// TCM_GETITEMRECT has a target.
        /// </summary>
        public bool HidePage(TabPage page)
        {
            if ((page == null) || !base.Controls.Contains(page))
            {
                page = this.SelectedTab;
                if ((page == null) || !base.Controls.Contains(page))
                {
                    return false;
                }
            }
            int index = this.TabPages.IndexOf(page);
            RECT rect = new RECT();
            IntPtr ptr1 = UnsafeNotNativeMethods.SendMessage(new HandleRef(this, base.Handle), TCM_GETITEMRECT, new IntPtr(index), ref rect);
            // Removing the page from Controls deletes its native tab item.
            if (Controls.Contains(page))
                Controls.Remove(page);
            return true;
        }
        /// <summary>
        /// Returns false only for null; a page already present stays where it is, while a page
        /// added back goes to the end of the tabs.
        /// </summary>
        public bool ShowPage(TabPage page)
        {
            if (page == null)
                return false;
            if (this.TabPages.IndexOf(page) == -1)
                Controls.Add(page);
            return true;
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }
        /// <summary>
        /// Dictionary.Add throws if the page already has an entry; ControlRemoved drops entries, so
        /// a page hidden and shown again is added without clashing.
        /// </summary>
        private void nxTabControl_ControlAdded(object sender, ControlEventArgs e)
        {
            if (e.Control is TabPage)
            {
                if (ShowTabs)
                    PageVisibility.Add((TabPage)e.Control, false);
                else
                    PageVisibility.Add((TabPage)e.Control, true);
            }
        }
        private void nxTabControl_ControlRemoved(object sender, ControlEventArgs e)
        {
            if (PageVisibility.ContainsKey((TabPage)e.Control))
                PageVisibility.Remove((TabPage)e.Control);
        }
        private void nxTabControl_ParentChanged(object sender, EventArgs e)
        {
        }
    }
}
