/*
 * Provides a base popup picker control in which each property accessor, event accessor and method
 * forwards to a delegate. The delegate is fetched by a fixed index from Module.Invoke.Invoke, cast
 * to a matching private delegate type, and called with this control as its first argument followed
 * by the original arguments. Ref parameters, such as the window message and the client rectangle,
 * pass straight through, so values written by the routine reach the caller. The two constructors
 * take different paths: the parameterless one runs InitializeComponent, and the owner-taking one
 * runs DoInitBaseControl. InxPickerControl's Parent and Hide are implemented explicitly, so they
 * reach their routines only through an interface reference.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Permissions;
using System.Reflection;

namespace WelroNix
{
  /// <summary>
  /// nxBasePickerControl 
  /// </summary>
  /// <remarks>
  /// nxBasePickerControl
  /// </remarks>
  [ToolboxItem(false)]
  public class nxBasePickerControl : UserControl, InxPickerControl, InxBasePickerproperties
  {
    /// <summary>
    /// Close イベントハンドラ保持
    /// </summary>
    private EventHandler FClose;

    /// <summary>
    /// ValueChanged イベントハンドラ保持
    /// </summary>
    private EventHandler FValueChanged;

    /// <summary>
    /// DialogResult 保持
    /// </summary>
    private DialogResult FDialogResult;

    /// <summary>
    /// Value 保持
    /// </summary>
    private object FValue;

    /// <summary>
    /// 終了理由保持
    /// </summary>
    private nxClosingReason FReasonOfClosing;

    /// <summary>
    /// Trigger 保持
    /// </summary>
    private bool FTrigger;

    /// <summary>
    /// 追加コントロール
    /// </summary>
    protected Control[] FExtraControls = null;

    /// <summary>
    /// 所有する Picker
    /// </summary>
    protected Control FOwningPicker = null;

    /// <summary>
    /// Constructor
    /// </summary>
    public nxBasePickerControl()
    {
      // DoInitBaseControl is not run on this path, so a subclass that needs an owner and extra
      // controls calls it itself, as the list box picker's second constructor does after chaining
      // here.
      InitializeComponent();
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public nxBasePickerControl(Control Owner, Control[] ExtraControls)
    {
      // This overload runs only DoInitBaseControl with the given owner and extra controls;
      // InitializeComponent is not called before it.
      DoInitBaseControl(Owner, ExtraControls);
    }

    #region Enveloped properties
    /// <summary>
    /// Close イベントハンドラ
    /// </summary>
    [Category("WelroNix")]
    public event EventHandler Close
    {
      // No backing field is touched here; the handler goes to the dispatched routine together with
      // this control, so null or duplicate handlers get whatever treatment that routine gives.
      add { ((AddCloseProc)(Module.Invoke.Invoke(294)))(this, value); }
      remove { ((RemoveCloseProc)(Module.Invoke.Invoke(295)))(this, value); }
    }

    /// <summary>
    /// ValueChanged イベントハンドラ
    /// </summary>
    [Category("WelroNix")]
    public event EventHandler ValueChanged
    {
      // ValueChanged subscriptions follow the same pattern as Close, but through their own
      // delegate types, so the two events never share an accessor.
      add { ((AddValueChangedProc)(Module.Invoke.Invoke(296)))(this, value); }
      remove { ((RemoveValueChangedProc)(Module.Invoke.Invoke(297)))(this, value); }
    }

    /// <summary>
    /// DialogResult プロパティ
    /// </summary>
    [Category("WelroNix")]
    [DefaultValue(DialogResult.None)]
    public DialogResult DialogResult
    {
      get 
      {
        return ((GetDialogResultProc)(Module.Invoke.Invoke(298)))(this); 
      }
      // The setter is internal, so code outside the assembly can read DialogResult but cannot set
      // it.
      internal set 
      {
        ((SetDialogResultProc)(Module.Invoke.Invoke(299)))(this, value);
      }
    }

    /// <summary>
    /// デザイントイムかどうか
    /// </summary>
    [Category("WelroNix")]
    public bool IsDesignTime
    {
      // The property is read-only, and its answer comes wholly from the dispatched routine; no
      // designer check is done in this body.
      get 
      { 
        return ((GetIsDesignTimeProc)(Module.Invoke.Invoke(300)))(this); 
      }
    }

    /// <summary>
    /// Multiline プロパティ
    /// </summary>
    [Category("WelroNix")]
    [DefaultValue(false)]
    public bool Multiline
    {
      get 
      {
        return ((GetMultilineProc)(Module.Invoke.Invoke(301)))(this); 
      }
      // Both accessors pass this control, so the routine can act on this instance's state rather
      // than on shared state.
      set { ((SetMultilineProc)(Module.Invoke.Invoke(302)))(this, value); }
    }

    /// <summary>
    /// Value プロパティ
    /// </summary>
    [Category("WelroNix")]
    public virtual object Value
    {
      // Value is virtual, yet the list box picker hides it with new instead of overriding it, so a
      // base-typed reference still lands on this pair of accessors.
      get { return ((GetValueProc)(Module.Invoke.Invoke(303)))(this); }
      set { ((SetValueProc)(Module.Invoke.Invoke(304)))(this, value); }
    }

    /// <summary>
    /// 終了理由
    /// </summary>
    internal nxClosingReason ReasonOfClosing
    {
      // Being internal, the closing reason and Trigger below can be read and written only from
      // inside the assembly.
      get 
      {
        return ((GetReasonOfClosingProc)(Module.Invoke.Invoke(305)))(this); 
      }
      set 
      {
        ((SetReasonOfClosingProc)(Module.Invoke.Invoke(306)))(this, value);
      }
    }
    
    /// <summary>
    /// 内部使用
    /// </summary>
    internal bool Trigger
    {
      get 
      {
        return ((GetTriggerProc)(Module.Invoke.Invoke(307)))(this); 
      }
      set 
      {
        ((SetTriggerProc)(Module.Invoke.Invoke(308)))(this, value);
      }
    }
    #endregion

    #region pved properties
    /// <summary>
    /// プロパティを上書き
    /// </summary>
    protected override CreateParams CreateParams
    {
      // CreateParams is overridden, so the window style the routine returns is the one used
      // whenever the window handle is created.
      get 
      {
        return ((GetCreateParamsProc)(Module.Invoke.Invoke(309)))(this);
      }
    }

    /// <summary>
    /// スクリーン Bounds
    /// </summary>
    protected Rectangle ScreenBounds
    {
      // The value is returned as a struct copy, so changing the returned Rectangle does not move
      // the control.
      get 
      {
        return ((GetScreenBoundsProc)(Module.Invoke.Invoke(310)))(this);
      }
    }
    #endregion

    #region pved methods

    /// <summary>
    /// Popup
    /// </summary>
    /// <param name="location">表示場所</param>
    public void Popup(Point location)
    {
      ((PopupProc)(Module.Invoke.Invoke(311)))(this, location);
    }

    /// <summary>
    /// 初期化
    /// </summary>
    internal void DoInitBaseControl(Control Owner, 
      Control[] ExtraControls)
    {
      ((DoInitBaseControlProc)(Module.Invoke.Invoke(312)))(this, Owner, ExtraControls);
    }

    /// <summary>
    /// クライエント矩形調整
    /// </summary>
    protected void AdjustClientRect(ref RECT rcClient)
    {
      ((AdjustClientRectProc)(Module.Invoke.Invoke(313)))(this, ref rcClient);
    }

    /// <summary>
    /// Close イベント発生
    /// </summary>
    protected void DoClose()
    {
      ((DoCloseProc)(Module.Invoke.Invoke(314)))(this);
    }

    /// <summary>
    /// ValueChanged イベント発生
    /// </summary>
    protected void DoValueChanged()
    {
      ((DoValueChangedProc)(Module.Invoke.Invoke(315)))(this);
    }

    /// <summary>
    /// OnBeforePopup
    /// </summary>
    protected virtual void OnBeforePopup()
    {
      ((OnBeforePopupProc)(Module.Invoke.Invoke(316)))(this);
    }

    /// <summary>
    /// Close イベント生成メソッド
    /// </summary>
    /// <param name="e">Event argument</param>
    protected void OnClose(EventArgs e)
    {
      ((OnCloseProc)(Module.Invoke.Invoke(317)))(this, e);
    }

    /// <summary>
    /// OnNCPaint
    /// </summary>
    /// <param name="msg">Msg</param>
    /// <param name="active">Active</param>
    protected void OnNCPaint(ref Message msg, bool active)
    {
      ((OnNCPaintProc)(Module.Invoke.Invoke(318)))(this, ref msg, active);
    }

    /// <summary>
    /// Popup
    /// </summary>
    protected virtual void OnPopup()
    {
      ((OnPopupProc)(Module.Invoke.Invoke(319)))(this);
    }

    /// <summary>
    /// WndProc をここで書き換える
    /// </summary>
    /// <param name="msg">Message オブジェクト</param>
    protected override void WndProc(ref Message msg)
    {
      ((WndProcProc)(Module.Invoke.Invoke(320)))(this, ref msg);
    }
    #endregion

    #region Private methods
    /// <summary>
    /// PreviewKeyDown イベント処理を与える
    /// </summary>
    /// <param name="c">Control object</param>
    private void DoAttachPreviewKeyDown(Control c)
    {
      ((DoAttachPreviewKeyDownProc)(Module.Invoke.Invoke(321)))(this, c);
    }

    /// <summary>
    /// PreviewKeyDown イベント処理を外す
    /// </summary>
    /// <param name="c">Control object</param>
    private void DoDeAttachPreviewKeyDown(Control c)
    {
      ((DoDeAttachPreviewKeyDownProc)(Module.Invoke.Invoke(322)))(this, c);
    }

    /// <summary>
    /// Hide コントロール
    /// </summary>
    private void DoHide()
    {
      ((DoHideProc)(Module.Invoke.Invoke(323)))(this);
    }

    /// <summary>
    /// PreviewKeyDown イベントを捕まえる
    /// </summary>
    private void DoPreviewKeyDown(object sender,
      PreviewKeyDownEventArgs e)
    {
      ((DoPreviewKeyDownProc)(Module.Invoke.Invoke(324)))(this, sender, e);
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
      ((InitializeComponentProc)(Module.Invoke.Invoke(325)))(this);
    }
    #endregion

    /// <summary>
    /// 親に返す Windows.Forms.Controlクラス
    /// </summary>
    System.Windows.Forms.Control InxPickerControl.Parent
    {
      // The explicit interface implementation leaves Control.Parent itself untouched; this
      // accessor runs only when called through an InxPickerControl reference.
      get
      {
        return ((GetParentProc)(Module.Invoke.Invoke(326)))(this);
      }
      // The setter hands the new parent to the routine rather than assigning Control.Parent
      // directly here.
      set
      {
        ((SetParentProc)(Module.Invoke.Invoke(327)))(this, value);
      }
    }

    /// <summary>
    /// Hide する
    /// </summary>
    void InxPickerControl.Hide()
    {
      ((HideProc)(Module.Invoke.Invoke(328)))(this);
    }
    /// <summary>
    /// Each delegate type repeats one member's signature with the control prepended as p0. If the
    /// object returned by Module.Invoke.Invoke is not exactly that type, the cast throws
    /// InvalidCastException.
    /// </summary>
    private delegate void AddCloseProc(nxBasePickerControl p0, System.EventHandler value);
    private delegate void RemoveCloseProc(nxBasePickerControl p0, System.EventHandler value);
    private delegate void AddValueChangedProc(nxBasePickerControl p0, System.EventHandler value);
    private delegate void RemoveValueChangedProc(nxBasePickerControl p0, System.EventHandler value);
    private delegate System.Windows.Forms.DialogResult GetDialogResultProc(nxBasePickerControl p0);
    private delegate void SetDialogResultProc(nxBasePickerControl p0, System.Windows.Forms.DialogResult value);
    private delegate bool GetIsDesignTimeProc(nxBasePickerControl p0);
    private delegate bool GetMultilineProc(nxBasePickerControl p0);
    private delegate void SetMultilineProc(nxBasePickerControl p0, bool value);
    private delegate object GetValueProc(nxBasePickerControl p0);
    private delegate void SetValueProc(nxBasePickerControl p0, object value);
    private delegate nxClosingReason GetReasonOfClosingProc(nxBasePickerControl p0);
    private delegate void SetReasonOfClosingProc(nxBasePickerControl p0, nxClosingReason value);
    private delegate bool GetTriggerProc(nxBasePickerControl p0);
    private delegate void SetTriggerProc(nxBasePickerControl p0, bool value);
    private delegate System.Windows.Forms.CreateParams GetCreateParamsProc(nxBasePickerControl p0);
    private delegate System.Drawing.Rectangle GetScreenBoundsProc(nxBasePickerControl p0);
    private delegate void PopupProc(nxBasePickerControl p0, System.Drawing.Point location);
    private delegate void DoInitBaseControlProc(nxBasePickerControl p0, System.Windows.Forms.Control Owner, System.Windows.Forms.Control[] ExtraControls);
    /// <summary>
    /// ref is kept on rcClient, so the adjusted rectangle written by the routine flows back into
    /// the caller's RECT.
    /// </summary>
    private delegate void AdjustClientRectProc(nxBasePickerControl p0, ref RECT rcClient);
    private delegate void DoCloseProc(nxBasePickerControl p0);
    private delegate void DoValueChangedProc(nxBasePickerControl p0);
    private delegate void OnBeforePopupProc(nxBasePickerControl p0);
    private delegate void OnCloseProc(nxBasePickerControl p0, System.EventArgs e);
    /// <summary>
    /// The message is passed by ref, so a Result set while painting the non-client area reaches the
    /// window procedure.
    /// </summary>
    private delegate void OnNCPaintProc(nxBasePickerControl p0, ref System.Windows.Forms.Message msg, bool active);
    private delegate void OnPopupProc(nxBasePickerControl p0);
    /// <summary>
    /// WndProc routes every window message through this delegate; any call to the default handling
    /// has to happen inside the routine.
    /// </summary>
    private delegate void WndProcProc(nxBasePickerControl p0, ref System.Windows.Forms.Message msg);
    private delegate void DoAttachPreviewKeyDownProc(nxBasePickerControl p0, System.Windows.Forms.Control c);
    private delegate void DoDeAttachPreviewKeyDownProc(nxBasePickerControl p0, System.Windows.Forms.Control c);
    private delegate void DoHideProc(nxBasePickerControl p0);
    private delegate void DoPreviewKeyDownProc(nxBasePickerControl p0, object sender, System.Windows.Forms.PreviewKeyDownEventArgs e);
    private delegate void InitializeComponentProc(nxBasePickerControl p0);
    /// <summary>
    /// The getter and setter use separate delegate types and indices, so reading and writing Parent
    /// may run different routines.
    /// </summary>
    private delegate System.Windows.Forms.Control GetParentProc(nxBasePickerControl p0);
    private delegate void SetParentProc(nxBasePickerControl p0, System.Windows.Forms.Control value);
    private delegate void HideProc(nxBasePickerControl p0);
  }
}
