/*
 * Wraps a ListBox in the base picker so that items can be shown in a popup and one of them chosen.
 * The parameterless constructor sets defaults and binds FItems as an ArrayList view over the list
 * box's own items. The owner-taking constructor chains to it, runs the base initialization, then
 * brings the control forward and repaints. The properties, indexer, ItemExist, OnBeforePopup and
 * list box handlers forward to delegates fetched by index from Module.Invoke.Invoke, with this
 * instance as first argument.
 */
using System;
using System.Collections;  
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace WelroNix
{
  /// <summary>
  /// ListBox Picker control
  /// </summary>
  [ToolboxItem(true)]
  public class nxListBoxPickerControl : nxBasePickerControl,
    InxListBoxPickerProperties, InxBasePickerproperties
  {
    /// <summary>
    /// リストボックス
    /// </summary>
    private ListBox listBox1;

    /// <summary>
    /// 項目
    /// </summary>
    private ArrayList FItems;

    /// <summary>
    /// Slotの数
    /// </summary>
    private int FDropDownCount;

    /// <summary>
    /// Constructor
    /// </summary>
    public nxListBoxPickerControl()
    { 
      // listBox1 is not assigned in this constructor, so the dispatched InitializeComponent has to
      // create it before the Adapter call below. Otherwise that call fails on a null list box.
      InitializeComponent();
      BackColor = SystemColors.Window;
      MinimumSize = new Size(0, 0);
      // The default of 8 matches DefaultValue(8) and goes through the dispatched setter rather
      // than straight into FDropDownCount.
      DropDownCount = 8;
      // ArrayList.Adapter wraps rather than copies, so FItems is a live view in which an addition
      // on either side shows up on the other.
      FItems = ArrayList.Adapter(listBox1.Items);
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public nxListBoxPickerControl(Control Owner, Control[] ExtraControls)
      : this()
    {
      //コントロールに必要な初期化を行う
      DoInitBaseControl(Owner, ExtraControls);

      //BringToFront を行う
      BringToFront();
      // By this point the base parameterless constructor, this class's setup and DoInitBaseControl
      // have all run. The control is then raised above its siblings and repainted at once.
      Refresh();
    }

    #region Enveloped properties
    /// <summary>
    /// Slotの数
    /// </summary>
    [Category("WelroNix")]
    [DefaultValue(8)]
    public int DropDownCount
    {
      get 
      {
        return ((GetDropDownCountProc)(Module.Invoke.Invoke(329)))(this);
      }
      set 
      {
        ((SetDropDownCountProc)(Module.Invoke.Invoke(330)))(this, value);
      }
    }

    /// <summary>
    /// 項目数を返す
    /// </summary>
    protected int Count
    {
      // Count is protected and read-only, so only subclasses can query it.
      get 
      {
        return ((GetCountProc)(Module.Invoke.Invoke(331)))(this);
      }
    }

    /// <summary>
    /// 項目
    /// </summary>
    [Category("WelroNix")]
    [EditorAttribute("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
    public ArrayList Items
    {
      get 
      {
        return ((GetItemsProc)(Module.Invoke.Invoke(332)))(this);
      }
      // The designer serializes Items by content, so the list's contents, not the reference, are
      // written out and set through this dispatched setter.
      set 
      {
        ((SetItemsProc)(Module.Invoke.Invoke(333)))(this, value);
      }
    }

    /// <summary>
    /// 選択インデックス
    /// </summary>
    [RefreshPropertiesAttribute(RefreshProperties.All)]
    [Category("WelroNix")]
    public int SelectedIndex
    {
      // RefreshProperties.All makes the property grid reread every property after SelectedIndex
      // changes, since Value can change with it.
      get 
      {
        return ((GetSelectedIndexProc)(Module.Invoke.Invoke(334)))(this);
      }
      set 
      {
        ((SetSelectedIndexProc)(Module.Invoke.Invoke(335)))(this, value);
      }
    }

    /// <summary>
    /// 値
    /// </summary>
    [RefreshPropertiesAttribute(RefreshProperties.All)]
    [Category("WelroNix")]
    public new object Value
    {
      // new hides the base Value instead of overriding it, so a call through an
      // nxBasePickerControl reference reaches the base accessors, not these.
      get 
      {
        return ((GetValueProc)(Module.Invoke.Invoke(336)))(this);
      }
      set
      {
        ((SetValueProc)(Module.Invoke.Invoke(337)))(this, value);
      }
    }
    #endregion

    #region pved properties
    /// <summary>
    /// ベストサイズを返す
    /// </summary>
    protected Size BestSize
    {
      get 
      {
        return ((GetBestSizeProc)(Module.Invoke.Invoke(338)))(this);
      }
    }

    /// <summary>
    /// 指定したインデックスの値を取得する
    /// </summary>
    protected object this[int index]
    {
      // The indexer is read-only and protected; out-of-range handling is left to the routine, and
      // ItemExist exists to test an index first.
      get 
      {
        return ((GetItemProc)(Module.Invoke.Invoke(339)))(this, index);
      }
    }

    /// <summary>
    /// 指定したインデックスが有効かを調べる
    /// </summary>
    protected bool ItemExist(int index)
    {
      // ItemExist returns a bool from its routine instead of throwing, so it can guard reads
      // through the indexer.
      return ((ItemExistProc)(Module.Invoke.Invoke(340)))(this, index);
    }
    #endregion

    #region Overrided methods
    /// <summary>
    /// OnBeforePopup
    /// </summary>
    protected override void OnBeforePopup()
    {
      ((OnBeforePopupProc)(Module.Invoke.Invoke(341)))(this);
    }
    #endregion

    #region Windows Forms デザイナで生成されたコード 
    /// <summary>
    /// デザイナのサポートに必要なメソッドです。
    /// このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      ((InitializeComponentProc)(Module.Invoke.Invoke(342)))(this);
    }
    #endregion

    #region イベントハンドラ
    /// <summary>
    /// オーナーListBox の SelectedIndexChanged イベントを捕まえる
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event argument</param>
    private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      ((SelectedIndexChangedProc)(Module.Invoke.Invoke(343)))(this, sender, e);
    }

    /// <summary>
    /// リストボックスの MouseDoubleClick イベントを捕まえる
    /// </summary>
    private void listBox1_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      ((MouseDoubleClickProc)(Module.Invoke.Invoke(344)))(this, sender, e);
    }
    #endregion
    /// <summary>
    /// These delegate types share names with the base class's private ones, but they take this
    /// class as p0, so the casts here resolve to these types.
    /// </summary>
    private delegate void InitializeComponentProc(nxListBoxPickerControl p0);
    private delegate bool ItemExistProc(nxListBoxPickerControl p0, int index);
    private delegate void OnBeforePopupProc(nxListBoxPickerControl p0);
    private delegate System.Drawing.Size GetBestSizeProc(nxListBoxPickerControl p0);
    private delegate int GetCountProc(nxListBoxPickerControl p0);
    private delegate int GetDropDownCountProc(nxListBoxPickerControl p0);
    private delegate object GetItemProc(nxListBoxPickerControl p0, int index);
    private delegate System.Collections.ArrayList GetItemsProc(nxListBoxPickerControl p0);
    private delegate int GetSelectedIndexProc(nxListBoxPickerControl p0);
    private delegate object GetValueProc(nxListBoxPickerControl p0);
    private delegate void MouseDoubleClickProc(nxListBoxPickerControl p0, object sender, System.Windows.Forms.MouseEventArgs e);
    private delegate void SelectedIndexChangedProc(nxListBoxPickerControl p0, object sender, System.EventArgs e);
    private delegate void SetDropDownCountProc(nxListBoxPickerControl p0, int value);
    private delegate void SetItemsProc(nxListBoxPickerControl p0, System.Collections.ArrayList value);
    private delegate void SetSelectedIndexProc(nxListBoxPickerControl p0, int value);
    private delegate void SetValueProc(nxListBoxPickerControl p0, object value);
  }
}
