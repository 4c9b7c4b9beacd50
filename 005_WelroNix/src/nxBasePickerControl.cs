/*
 * Works as a popup panel that sits hidden under an owner control until Popup places and shows it.
 * It is hidden again by Escape or Enter in its extra controls, by custom hide messages, or by the
 * owning form closing. Popup clears the value, brings the panel to the front and rebinds a
 * PreviewKeyDown handler on the extra controls found in its own control tree. That handler records
 * the close reason in ReasonOfClosing and calls DoClose, which hides the panel and raises Close.
 * Subclasses fill in OnBeforePopup and OnPopup, and every Value set raises ValueChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

namespace WelroNix
{
    [ToolboxItem(false)]
    public class nxBasePickerControl : UserControl, InxPickerControl, InxBasePickerproperties
    {
        #region Events
        private EventHandler FOnClose;
        private EventHandler FOnValueChanged;
        #endregion
        #region FieldMembers

        private DialogResult FDialogResult;
        private object FValue;
        /// <summary>
        /// Set just before DoClose, by the key handler or by subclasses, so code handling Close can
        /// tell an accepted close from a canceled one.
        /// </summary>
        private nxClosingReason FReasonOfClosing;
        private Boolean FTrigger;
        /// <summary>
        /// Controls whose PreviewKeyDown gets the Escape/Enter handler; Popup turns an empty array
        /// into null, and only listed controls inside this control's own tree are bound.
        /// </summary>
        protected Control[] FExtraControls = null;
        /// <summary>
        /// Backs the explicit InxPickerControl.Parent and is separate from Control.Parent, which
        /// DoInitBaseControl sets to the owner.
        /// </summary>
        protected Control FOwningPicker = null;
        #endregion
        #region Constructor Descructor
        /// <summary>
        /// This constructor does not call DoInitBaseControl, so the control keeps default bounds
        /// and visibility and has no parent until it is set up another way.
        /// </summary>
        public nxBasePickerControl()
        {
            InitializeComponent();
        }

        public nxBasePickerControl(Control Owner, Control[] ExtraControls)
        {
            DoInitBaseControl(Owner, ExtraControls);
        }
        #endregion
        #region Public Properties
        [Category("WelroNix")]
        public event EventHandler Close
        {
            add
            {
                FOnClose = (EventHandler)System.Delegate.Combine(FOnClose, value);
            }
            remove
            {
                FOnClose = (EventHandler)System.Delegate.Remove(FOnClose, value);
            }
        }
        [Category("WelroNix")]
        public event EventHandler ValueChanged
        {
            add
            {
                FOnValueChanged = (EventHandler)System.Delegate.Combine(FOnValueChanged, value);
            }
            remove
            {
                FOnValueChanged = (EventHandler)System.Delegate.Remove(FOnValueChanged, value);
            }
        }
        [Category("WelroNix")]
        [DefaultValue(DialogResult.None)]
        public DialogResult DialogResult
        {
            get
            {
                return FDialogResult;
            }
            internal set
            {
                FDialogResult = value;
            }
        }
        /// <summary>
        /// Always false, so OnClose always raises Close and Popup's ResumeLayout never forces a
        /// layout pass.
        /// </summary>
        [Category("WelroNix")]
        public Boolean IsDesignTime
        {
            get
            {
                return false;
            }
        }
        [Category("WelroNix")]
        [DefaultValue(false)]
        public bool Multiline
        {
            get
            {
                return false;
            }
            set
            {

            }
        }
        [Category("WelroNix")]
        public virtual object Value
        {
            get
            {
                return FValue;
            }
            set
            {
                // Raised on every set, even when the value is the same; Popup writes FValue
                // directly to clear it without raising the event.
                FValue = value;
                DoValueChanged();
            }
        }

        internal nxClosingReason ReasonOfClosing
        {
            get
            {
                return FReasonOfClosing;
            }
            set
            {
                FReasonOfClosing = value;
            }
        }

        internal Boolean Trigger
        {
            get
            {
                return FTrigger;
            }
            set
            {
                FTrigger = value;
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams Ret = base.CreateParams;
                return Ret;
            }
        }

        /// <summary>
        /// Intersects the working area of the screen showing Parent with a rectangle of this
        /// control's size placed just below it. For example, Location (10, 20) and Size 100x50 give
        /// the point (10, 70) in Parent's client coordinates; after PointToScreen, a 100x50
        /// rectangle there is clipped to the working area and comes back empty if it lies fully
        /// outside.
        /// </summary>
        protected Rectangle ScreenBounds
        {
            get
            {
                Rectangle rect = Screen.GetWorkingArea(Parent);
                Point point = this.Location;
                point.Y += this.Size.Height;
                point = Parent.PointToScreen(point);
                rect.Intersect(new Rectangle(point.X, point.Y, this.Size.Width, this.Size.Height));
                return rect;
            }
        }
        #endregion
        #region ProtectedMethods
        /// <summary>
        /// Shrinks the rectangle by 4 pixels on each side, so left 0 and right 100 become 4 and 96.
        /// </summary>
        protected void AdjustClientRect(ref RECT rcClient)
        {
            rcClient.left += 4;
            rcClient.right -= 4;
            rcClient.top += 4;
            rcClient.bottom -= 4;
        }

        protected void DoClose()
        {
            OnClose(EventArgs.Empty);
        }

        protected void DoValueChanged()
        {
            if (FOnValueChanged != null)
            {
                FOnValueChanged(this, EventArgs.Empty);
            }
        }

        protected virtual void OnBeforePopup()
        {
        }

        /// <summary>
        /// Hide here is Control.Hide, not the InxPickerControl one, so the parent is not refocused
        /// and key handlers stay bound until DoHide runs; handlers of Close already see the control
        /// hidden.
        /// </summary>
        protected void OnClose(EventArgs e)
        {
            Hide();
            if (IsDesignTime)
                return;
            if (this.FOnClose != null)
            {
                FOnClose(this, e);
            }
        }

        protected void OnNCPaint(ref Message msg, bool active)
        {
            base.WndProc(ref msg);
        }


        protected virtual void OnPopup()
        {
        }

        /// <summary>
        /// The custom popup and hide messages are consumed here and never reach base.WndProc;
        /// WM_NCPAINT and WM_NCACTIVATE go through OnNCPaint, which still hands them to the base
        /// for default handling.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            switch (msg.Msg)
            {
                case (int)MsgConst.WM_Popup:
                    OnPopup();
                    break;
                case (int)MsgConst.Wm_HidePopup:
                case (int)MsgConst.WM_AFTERPOPUP0:
                case (int)MsgConst.WM_AFTERPOPUP1:
                    this.SuspendLayout();
                    DoHide();
                    this.ResumeLayout();
                    break;
                case (int)MsgConst.WM_NCPAINT:
                    OnNCPaint(ref msg, true);
                    break;
                case (int)MsgConst.WM_NCACTIVATE:
                    OnNCPaint(ref msg, msg.WParam != IntPtr.Zero);
                    break;
                default:
                    base.WndProc(ref msg);
                    break;
            }
        }
        #endregion
        #region Private methods
        /// <summary>
        /// Walks c and all its descendants depth first and binds DoPreviewKeyDown only to those
        /// listed in FExtraControls; listed controls outside this tree get nothing.
        /// </summary>
        private void DoAttachPreviewKeyDown(Control c)
        {
            if (FExtraControls != null)
            {
                foreach (Control cc in FExtraControls)
                {
                    // Popup calls this each time the picker is shown.
                    if (cc == c)
                        cc.PreviewKeyDown += new PreviewKeyDownEventHandler(DoPreviewKeyDown);
                }
            }
            foreach (Control cc in c.Controls)
            {
                DoAttachPreviewKeyDown(cc);
            }
        }

        /// <summary>
        /// Removing a delegate built from the same method and target drops one earlier
        /// subscription, and it does nothing when none is bound.
        /// </summary>
        private void DoDeAttachPreviewKeyDown(Control c)
        {
            if (FExtraControls != null)
            {
                foreach (Control cc in FExtraControls)
                {
                    if (cc == c)
                        cc.PreviewKeyDown -= new PreviewKeyDownEventHandler(DoPreviewKeyDown);
                }
            }
            foreach (Control cc in c.Controls)
            {
                DoDeAttachPreviewKeyDown(cc);
            }
        }

        /// <summary>
        /// Focus moves to Control.Parent before the control turns invisible, so it does not stay on
        /// a hidden child; key handlers are unbound even when the control was already hidden.
        /// </summary>
        private void DoHide()
        {
            if (base.Visible)
            {
                this.Parent.Focus();
                base.Visible = false;
            }
            DoDeAttachPreviewKeyDown(this);
        }

        /// <summary>
        /// Escape closes as Canceled; Enter closes as Accepted only with no modifier, so
        /// Shift+Enter passes through, and other keys do nothing here.
        /// </summary>
        private void DoPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                ReasonOfClosing = nxClosingReason.Canceled;
                DoClose();
            }
            else if ((e.KeyCode == Keys.Return) && (e.Modifiers == Keys.None))
            {
                ReasonOfClosing = nxClosingReason.Accepted;
                DoClose();
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // InxBaseControl
            // 
            this.Name = "InxBaseControl";
            this.ResumeLayout(false);
        }

        #region InxPickerProperties Members
        void InxPickerControl.Hide()
        {
            base.SuspendLayout();
            DoHide();
            base.ResumeLayout();
        }

        Control InxPickerControl.Parent
        {
            get
            {
                return FOwningPicker;
            }
            set
            {
                FOwningPicker = value;
            }
        }
        /// <summary>
        /// Parks the control at (-1000, -1000) with size 1x1 and hides it before making Owner its
        /// parent, so joining Owner's Controls shows nothing until Popup places and shows it.
        /// </summary>
        internal void DoInitBaseControl(Control Owner, Control[] ExtraControls)
        {
            SetBounds(-1000, -1000, 1, 1);
            Visible = false;
            FExtraControls = ExtraControls;
            base.Parent = Owner;
        }
        #endregion
        #endregion
        #region Interface members
        /// <summary>
        /// Layout stays suspended for the whole sequence. SetChildIndex(this, 0) moves the control
        /// to the front only if Show left it visible. A minimized form hides it again at once, yet
        /// OnBeforePopup still runs.
        /// </summary>
        public void Popup(Point location)
        {
            if ((FExtraControls != null) && (FExtraControls.Length == 0))
            {
                FExtraControls = null;
            }
            base.SuspendLayout();
            FValue = null;
            Location = location;
            base.Show();
            if (Visible)
                this.Parent.Controls.SetChildIndex(this, 0);
            // Unbinding first keeps a single handler per extra control across repeated popups.
            DoDeAttachPreviewKeyDown(this);
            DoAttachPreviewKeyDown(this);
            // The control must sit on a form, since FindForm's result is used without a null
            // check; closing that form hides the picker.
            this.FindForm().FormClosing += new FormClosingEventHandler(nxBasePickerControl_FormClosing);
            if (this.FindForm().WindowState == FormWindowState.Minimized)
                DoHide();
            OnBeforePopup();
            base.ResumeLayout(IsDesignTime);
        }

        void nxBasePickerControl_FormClosing(object sender, FormClosingEventArgs e)
        {
            DoHide();
        }
        #endregion
    }
}
