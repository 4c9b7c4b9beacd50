using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WelroNix
{
  /// <summary>
  /// This class extends the standard <see cref="System.Windows.Forms.TabControl"/> class.
  /// </summary>
  /// <remarks>
  /// The most notable extension is the addition of the ability to programmatically show and
  /// hide <see cref="System.Windows.Forms.TabPage"/> objects.
  /// </remarks>
  public class nxTabControl : TabControl
  {
    /// <summary>
    /// Hide tabPage
    /// </summary>
    /// <param name="page"><see cref="System.Windows.Forms.TabPage"/> to Hide</param>
    public bool HidePage(TabPage page)
    {
      // The body is not inline. It fetches a delegate by number from Module.Invoke, casts it to
      // HidePageProc and passes this control first. The number and the delegate type must stay
      // paired, or the cast throws InvalidCastException at run time.
      return ((HidePageProc)(Module.Invoke.Invoke(288)))(this, page);
    }

    /// <summary>
    /// Show tabPage
    /// </summary>
    /// <param name="page"><see cref="System.Windows.Forms.TabPage"/> to Show</param>
    public bool ShowPage(TabPage page)
    {
      // ShowPage uses its own slot number. If it is swapped with HidePage's number, the call still
      // compiles and casts but runs the other operation.
      return ((ShowPageProc)(Module.Invoke.Invoke(289)))(this, page);
    }

    #region TabControl-extended Members & Interop

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int CCM_DPISCALE = 8204;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int CCM_FIRST = 8192;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int CCM_GETCOLORSCHEME = 8195;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int CCM_GETDROPTARGET = 8196;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int CCM_GETUNICODEFORMAT = 8198;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int CCM_GETVERSION = 8200;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int CCM_SETBKCOLOR = 8193;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int CCM_SETCOLORSCHEME = 8194;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int CCM_SETNOTIFYWINDOW = 8201;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int CCM_SETUNICODEFORMAT = 8197;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int CCM_SETVERSION = 8199;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int CCM_SETWINDOWTHEME = 8203;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_ADJUSTRECT = 4904;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_DELETEALLITEMS = 4873;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_DELETEITEM = 4872;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_DESELECTALL = 4914;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_FIRST = 4864;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_GETCURFOCUS = 4911;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_GETCURSEL = 4875;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_GETEXTENDEDSTYLE = 4917;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_GETIMAGELIST = 4866;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_GETITEM = 4924;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_GETITEMA = 4869;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_GETITEMCOUNT = 4868;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_GETITEMRECT = 4874;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_GETROWCOUNT = 4908;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_GETTOOLTIPS = 4909;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_GETUNICODEFORMAT = 8198;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_HIGHLIGHTITEM = 4915;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_HITTEST = 4877;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_INSERTITEM = 4926;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_INSERTITEMA = 4871;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_REMOVEIMAGE = 4906;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_SETCURFOCUS = 4912;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_SETCURSEL = 4876;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_SETEXTENDEDSTYLE = 4916;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_SETIMAGELIST = 4867;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_SETITEM = 4925;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_SETITEMA = 4870;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_SETITEMEXTRA = 4878;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_SETITEMSIZE = 4905;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_SETMINTABWIDTH = 4913;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_SETPADDING = 4907;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_SETTOOLTIPS = 4910;

    /// <summary>
    /// Win32 message constant
    /// </summary>
    private const int TCM_SETUNICODEFORMAT = 8197;

    /// <summary>
    /// Tracking variable for ShowTab.
    /// </summary>
    private bool FShowtabs = true;

    /// <summary>
    /// Dictionary that holds the visibility state of <see cref="System.Windows.Forms.TabPage"/> objects.
    /// </summary>
    private Dictionary<TabPage,bool> PageVisibility = new Dictionary<TabPage,bool>();

    /// <summary>
    /// Whether or not to show tabs in the <see cref="nxTabControl"/>.
    /// </summary>
    [System.ComponentModel.DefaultValue(true)]
    public bool ShowTabs
    {
      // Both accessors pass through the delegate lookup, so reading or writing ShowTabs costs a
      // Module.Invoke call each time. There is no cached local copy.
      get { return ((GetShowTabsProc)(Module.Invoke.Invoke(286)))(this); }
      // The getter and setter use separate slots, each with its own delegate type. A value set
      // here is only seen by the getter if both slots refer to the same stored state.
      set { ((SetShowTabsProc)(Module.Invoke.Invoke(287)))(this, value); }
    }

    /// <summary>
    /// Handles the ControlAdded event.
    /// </summary>
    /// <param name="sender">The control raising the event.</param>
    /// <param name="e">A ControlEventArgs object describing the event, including the Control parameter.</param>
    private void nxTabControl_ControlAdded(object sender, ControlEventArgs e)
    {
      ((ControlAddedProc)(Module.Invoke.Invoke(291)))(this, sender, e);
    }

    /// <summary>
    /// Constructor for <see cref="nxTabControl "/> class.
    /// </summary>
    public nxTabControl()
    {
      // This assigns through the property setter, not a field. The setter's delegate must
      // therefore be resolvable while the constructor is still running.
      ShowTabs = true;
      // Handlers are attached once per instance in the constructor. Attaching them again elsewhere
      // would run each handler twice per event.
      ControlAdded += new ControlEventHandler(nxTabControl_ControlAdded);
      // ControlRemoved is wired next to ControlAdded, so that pages leaving the collection reach a
      // handler just as added ones do.
      ControlRemoved += new ControlEventHandler(nxTabControl_ControlRemoved);
      // ParentChanged fires when the control is placed on or moved between containers, including
      // during designer load.
      ParentChanged += new EventHandler(nxTabControl_ParentChanged);
    }

    /// <summary>
    /// Overrides the WndProc.
    /// </summary>
    /// <param name="m"></param>
    protected override void WndProc(ref Message m)
    {
      ((WndProcProc)(Module.Invoke.Invoke(290)))(this, ref m);
    }

    /// <summary>
    /// Handles the ParentChanged event.
    /// </summary>
    private void nxTabControl_ParentChanged(object sender, EventArgs e)
    {
      ((ParentChangedProc)(Module.Invoke.Invoke(293)))(this, sender, e);
    }

    /// <summary>
    /// Handles the ControlRemoved event.
    /// </summary>
    /// <param name="sender">The control raising the event.</param>
    /// <param name="e">
    /// A ControlEventArgs object describing the event, 
    /// including the Control parameter.
    /// </param>
    private void nxTabControl_ControlRemoved(object sender, ControlEventArgs e)
    {
      ((ControlRemovedProc)(Module.Invoke.Invoke(292)))(this, sender, e);
    }
    #endregion

    /// <summary>
    /// Every delegate takes the owning nxTabControl as its first argument, ahead of the original
    /// parameters. The method's own parameters follow in their declared order.
    /// </summary>
    private delegate bool HidePageProc(nxTabControl p0, TabPage page);
    private delegate bool ShowPageProc(nxTabControl p0, TabPage page);
    /// <summary>
    /// The Message is passed by ref, so whatever the target changes, such as Result, reaches the
    /// caller of WndProc.
    /// </summary>
    private delegate void WndProcProc(nxTabControl p0, ref Message m);
    /// <summary>
    /// The getter delegate takes only the instance. The setter delegate below adds the bool value.
    /// </summary>
    private delegate bool GetShowTabsProc(nxTabControl p0);
    /// <summary>
    /// sender is forwarded as well as this. For the constructor's subscriptions both refer to the
    /// same control.
    /// </summary>
    private delegate void ControlAddedProc(nxTabControl p0, object sender, ControlEventArgs e);
    private delegate void ControlRemovedProc(nxTabControl p0, object sender, ControlEventArgs e);
    private delegate void ParentChangedProc(nxTabControl p0, object sender, EventArgs e);
    /// <summary>
    /// The setter's signature must match what slot 287 returns, or the cast in ShowTabs.set fails.
    /// </summary>
    private delegate void SetShowTabsProc(nxTabControl p0, bool value);
  }
}
