/*
 * Extends the tab control so single pages can be marked hidden or shown again, and maps ShowTabs
 * onto Appearance. A dictionary holds one visibility flag per page: ControlAdded adds a page as
 * shown and ControlRemoved drops it. HidePage and ShowPage change a flag and then call FixupPages,
 * which also runs when the parent changes and, deferred, after a TCM_ADJUSTRECT message.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Permissions;
using Microsoft.Win32;

namespace WelroNix
{
    public partial class nxTabControl : TabControl
    {
        //Declarations
        #region Win32 Constants

        private const int CCM_DPISCALE = 0x200c; // Allow the control to scale for DPI.
        private const int CCM_FIRST = 0x2000; // Shared control styles
        private const int CCM_GETCOLORSCHEME = (CCM_FIRST + 3);
        private const int CCM_GETDROPTARGET = (CCM_FIRST + 4);
        private const int CCM_GETUNICODEFORMAT = (CCM_FIRST + 6);
        private const int CCM_GETVERSION = (CCM_FIRST + 8);
        private const int CCM_SETBKCOLOR = (CCM_FIRST + 1);
        private const int CCM_SETCOLORSCHEME = (CCM_FIRST + 2);
        private const int CCM_SETNOTIFYWINDOW = (CCM_FIRST + 9);
        private const int CCM_SETUNICODEFORMAT = (CCM_FIRST + 5);
        private const int CCM_SETVERSION = (CCM_FIRST + 7);
        private const int CCM_SETWINDOWTHEME = (CCM_FIRST + 11);
        /// <summary>
        /// 0x1300 + 40 = 0x1328; WndProc reads only this constant of the set.
        /// </summary>
        private const int TCM_ADJUSTRECT = (TCM_FIRST + 40);
        private const int TCM_DELETEALLITEMS = (TCM_FIRST + 9);
        private const int TCM_DELETEITEM = (TCM_FIRST + 8);
        private const int TCM_DESELECTALL = (TCM_FIRST + 50);
        private const int TCM_FIRST = 0x1300; // Tab control messages
        private const int TCM_GETCURFOCUS = (TCM_FIRST + 47);
        private const int TCM_GETCURSEL = (TCM_FIRST + 11);
        private const int TCM_GETEXTENDEDSTYLE = (TCM_FIRST + 53);
        private const int TCM_GETIMAGELIST = (TCM_FIRST + 2);
        private const int TCM_GETITEM = (TCM_FIRST + 60);
        private const int TCM_GETITEMA = (TCM_FIRST + 5);
        private const int TCM_GETITEMCOUNT = (TCM_FIRST + 4);
        private const int TCM_GETITEMRECT = (TCM_FIRST + 10);
        private const int TCM_GETROWCOUNT = (TCM_FIRST + 44);
        private const int TCM_GETTOOLTIPS = (TCM_FIRST + 45);
        private const int TCM_GETUNICODEFORMAT = CCM_GETUNICODEFORMAT;
        private const int TCM_HIGHLIGHTITEM = (TCM_FIRST + 51);
        private const int TCM_HITTEST = (TCM_FIRST + 13);
        private const int TCM_INSERTITEM = (TCM_FIRST + 62);
        private const int TCM_INSERTITEMA = (TCM_FIRST + 7);
        private const int TCM_REMOVEIMAGE = (TCM_FIRST + 42);
        private const int TCM_SETCURFOCUS = (TCM_FIRST + 48);
        private const int TCM_SETCURSEL = (TCM_FIRST + 12);
        private const int TCM_SETEXTENDEDSTYLE = (TCM_FIRST + 52);
        private const int TCM_SETIMAGELIST = (TCM_FIRST + 3);
        private const int TCM_SETITEM = (TCM_FIRST + 61);
        private const int TCM_SETITEMA = (TCM_FIRST + 6);
        private const int TCM_SETITEMEXTRA = (TCM_FIRST + 14);
        private const int TCM_SETITEMSIZE = (TCM_FIRST + 41);
        private const int TCM_SETMINTABWIDTH = (TCM_FIRST + 49);
        private const int TCM_SETPADDING = (TCM_FIRST + 43);
        private const int TCM_SETTOOLTIPS = (TCM_FIRST + 46);
        private const int TCM_SETUNICODEFORMAT = CCM_SETUNICODEFORMAT;
        #endregion
        ///--------end of declarations

        #region Fields
        private bool FShowtabs = true;
        /// <summary>
        /// True when a page is shown, false once HidePage marks it.
        /// </summary>
        private Dictionary<TabPage, bool> PageVisibility = new Dictionary<TabPage, bool>();
        #endregion
        //-------end of fields

        #region Constructor
        public nxTabControl()
        {
            // Sets Appearance to Normal through the setter.
            this.ShowTabs = true;
            this.ControlAdded += new ControlEventHandler(nxTabControl_ControlAdded);
            this.ControlRemoved += new ControlEventHandler(nxTabControl_ControlRemoved);
            this.ParentChanged += new EventHandler(nxTabControl_ParentChanged);
        }
        #endregion
        //-------end of constructor
        #region Properties
        [DefaultValue(true)]
        public bool ShowTabs
        {
            // Reads back from Appearance each time, so Normal and Buttons give true and only
            // FlatButtons gives false, even when Appearance was set directly.
            get
            {
                
                //copy the current state onto FShowtabs, so we don't break any code
                this.FShowtabs = this.Appearance != TabAppearance.FlatButtons;
                //return the state whatever it is.
                return this.FShowtabs;
            }
            set
            {
                this.FShowtabs = value;
                if (value)
                    this.Appearance = TabAppearance.Normal;
                else
                    this.Appearance = TabAppearance.FlatButtons;
                
            }
        }
        
        #endregion
        //----end of properties
        #region Methods
        public bool HidePage(TabPage page)
        {
            // Only a page that is now a child of this control can be hidden; any other page
            // returns false and nothing changes.
            if (this.Controls.Contains(page))
            {
                PageVisibility[page] = false;
                this.FixupPages();
                return true;
            }
            else
                return false;
        }

        public bool ShowPage(TabPage page)
        {
            // Checks the dictionary, not Controls: the page must have an entry, added when it
            // joined and dropped when it was removed.
            if (PageVisibility.ContainsKey(page))
            {
                PageVisibility[page] = true;
                FixupPages();
                return true;
            }
            return false;

        }

        #endregion
        //-------end of methods
        #region Others
        protected override void WndProc(ref Message m)
        {
            // A nonzero WParam asks for a window rectangle from a display rectangle; BeginInvoke
            // runs FixupPages after this message is handled, not inside it.
            if ((m.Msg == TCM_ADJUSTRECT) && (m.WParam.ToInt32() != 0))
                this.BeginInvoke(new MethodInvoker(delegate { this.FixupPages(); }));

            base.WndProc(ref m);
        }
        
         void nxTabControl_ControlAdded(object sender, ControlEventArgs e)
        {
            // Children that are not TabPages are skipped, and a page already listed keeps its
            // flag.
            if (e.Control is TabPage && !PageVisibility.ContainsKey((TabPage)e.Control))
                PageVisibility.Add((TabPage)e.Control, true);
        }

         void nxTabControl_ControlRemoved(object sender, ControlEventArgs e)
        {
            // Once the entry is gone, ShowPage for this page returns false.
            if (PageVisibility.ContainsKey((TabPage)e.Control))
                PageVisibility.Remove((TabPage)e.Control);
        }

         void nxTabControl_ParentChanged(object sender, EventArgs e)
        {
            // Moving to a new parent reruns FixupPages.
            this.FixupPages();
        }
        #endregion
    }
}
