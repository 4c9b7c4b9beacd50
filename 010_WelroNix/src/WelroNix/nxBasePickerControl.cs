/*
 * Implements a pop-up picker surface that stays detached and hidden until it is shown, and then
 * floats as a child of the desktop window. DoInitBaseControl sets the starting state, either from
 * the owner-taking constructor or from a subclass constructor. Popup runs OnBeforePopup, reparents
 * the control, clamps its position onto the primary screen, wires Escape and Cancel handling
 * through the whole child tree, then calls OnPopup before making it visible. DoHide and DoClose
 * hide the control again, and DoHide also unwires those key handlers. Subclasses report selection
 * through ValueChanged and set ReasonOfClosing to record why the popup went away.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace WelroNix
{
    [ToolboxItem(false)]
    public partial class nxBasePickerControl : UserControl, InxPickerControl, InxBasePickerproperties
    {
        /// <summary>
        /// Backs DialogResult; its setter is internal, so only code in this assembly can change the
        /// result.
        /// </summary>
        private DialogResult FDialogResult;
        private Object FValue;
        private nxClosingReason FReasonOfClosing;
        private Boolean FMultiline;

        public nxBasePickerControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// After DoInitBaseControl this is never null: it is an empty array when no extra controls
        /// were given.
        /// </summary>
        protected Control[] FExtraControls = null;
        /// <summary>
        /// The control passed as Owner; Multiline refreshes it so the owner redraws along with the
        /// popup.
        /// </summary>
        protected Control FOwningPicker = null;

        /// <summary>
        /// Sets state only through DoInitBaseControl and does not run InitializeComponent, so the
        /// red background and size set there are not applied.
        /// </summary>
        public nxBasePickerControl(Control Owner, Control[] ExtraControls)
        {
            DoInitBaseControl(Owner, ExtraControls);
        }

        [Category("WelroNix")]
        public event EventHandler Close;

        [Category("WelroNix")]
        public event EventHandler ValueChanged;

        [Category("WelroNix"), DefaultValue(DialogResult.None)]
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

        [Category("WelroNix")]
        public Boolean IsDesignTime
        {
            get
            {
                return DesignMode;
            }
        }

        [Category("WelroNix"), DefaultValue(false)]
        public Boolean Multiline
        {
            get
            {
                return FMultiline;
            }
            set
            {
                FMultiline = value;
                // Repaints this control first, then the owning picker when one is set, so both
                // show the new setting.
                Invalidate();
                if (FOwningPicker != null)
                {
                    FOwningPicker.Refresh();
                }
            }
        }

        [Category("WelroNix")]
        public virtual Object Value
        {
            get
            {
                return FValue;
            }
            set
            {
                FValue = value;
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

        /// <summary>
        /// Reads true only when FTrigger is exactly 1. Popup adds 1 on every call, so a second
        /// Popup without a reset moves 0 → 1 → 2 and Trigger reads false.
        /// </summary>
        internal Boolean Trigger
        {
            get
            {
                return FTrigger == 1;
            }
            set
            {
                FTrigger = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Read whenever the native handle is created; it ORs extra style bits into the base
        /// parameters and adds WS_EX_TOOLWINDOW to the extended style.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.Style = cp.Style | unchecked((int)0x80000000);
                cp.ExStyle = cp.ExStyle | WS_EX_TOOLWINDOW;
                return cp;
            }
        }

        /// <summary>
        /// Uses only the primary screen, so Popup clamps positions to that screen even on a
        /// multi-monitor setup.
        /// </summary>
        protected Rectangle ScreenBounds
        {
            get
            {
                return Screen.PrimaryScreen.Bounds;
            }
        }

        public void Popup(Point location)
        {
            // Counts calls to Popup; DoHide hides only while this counter is not negative.
            FTrigger += 1;
            ReasonOfClosing = nxClosingReason.None;
            OnBeforePopup();
            if (Parent != null)
            {
                // Takes the control out of its current parent's Controls collection before it is
                // reparented below.
                Parent.Controls.Remove(this);
            }
            base.Parent = Control.FromHandle(GetDesktopWindow());
            // Kept invisible while it is moved, so it does not appear at its old position first.
            Visible = false;
            // Clamps the point so the whole control fits on the screen. For example, on a
            // 1920×1080 screen with Width 200, X 1800 becomes min(1800, 1720) = 1720, and Y −50
            // becomes max(−50, 0) = 0.
            Location = new Point(Math.Max(Math.Min(location.X, ScreenBounds.Right - Width), ScreenBounds.Left), Math.Max(Math.Min(location.Y, ScreenBounds.Bottom - Height), ScreenBounds.Top));
            // Handlers are attached on each Popup and removed by DoHide, so Escape and Cancel from
            // any child reach DoPreviewKeyDown.
            DoAttachPreviewKeyDown(this);
            OnPopup();
            Visible = true;
        }

        /// <summary>
        /// Resets the fields before OnInitBaseControl runs, so the subclass hook sees the default
        /// state. It then clears the parent and hides the control, so nothing is shown until Popup.
        /// </summary>
        internal void DoInitBaseControl(Control Owner, Control[] ExtraControls)
        {
            FOwningPicker = Owner;
            FValue = null;
            FReasonOfClosing = nxClosingReason.UnDefined;
            FMultiline = false;
            FTrigger = 0;
            // The position is copied from base.Parent only when a parent is already set.
            if (base.Parent != null)
            {
                Left = base.Parent.Left;
                Top = base.Parent.Top;
            }
            if (ExtraControls == null)
            {
                FExtraControls = new Control[0];
            }
            else
            {
                // Builds a new Control[] from the caller's array, so later changes to the caller's
                // array do not affect FExtraControls.
                FExtraControls = (Control[])ArrayList.Adapter(ExtraControls).ToArray(typeof(Control));
            }
            PopupCursor = null;
            OnInitBaseControl(Owner, ExtraControls);
            base.Parent = null;
            Hide();
            Disposed += new EventHandler(UnAttachEvents);
        }

        /// <summary>
        /// Shifts a rectangle that overflows the primary screen back onto it and keeps it Width or
        /// Height wide. For example, with a screen 1920 wide, Right = 2000 moves Left back by 80
        /// and sets Right to Left + Width.
        /// </summary>
        protected void AdjustClientRect(ref RECT rcClient)
        {
            if (rcClient.Right > Screen.PrimaryScreen.Bounds.Width)
            {
                rcClient.Left -= (rcClient.Right - Screen.PrimaryScreen.Bounds.Width);
                rcClient.Right = (rcClient.Left + Width);
            }
            if (rcClient.Bottom > Screen.PrimaryScreen.Bounds.Height)
            {
                rcClient.Top -= (rcClient.Bottom - Screen.PrimaryScreen.Bounds.Height);
                rcClient.Bottom = (rcClient.Top + Height);
            }
        }

        /// <summary>
        /// Recursion attaches the handler to this control and to every descendant exactly once:
        /// leaf children are attached directly, and containers are attached by the recursive call.
        /// </summary>
        private void DoAttachPreviewKeyDown(Control c)
        {
            c.PreviewKeyDown += new PreviewKeyDownEventHandler(DoPreviewKeyDown);
            foreach (Control child in c.Controls)
            {
                if (child.Controls.Count == 0)
                {
                    child.PreviewKeyDown += new PreviewKeyDownEventHandler(DoPreviewKeyDown);
                }
                else
                {
                    DoAttachPreviewKeyDown(child);
                }
            }
        }

        /// <summary>
        /// Sets the closing reason to None and hides the popup only when it still exists and is
        /// showing.
        /// </summary>
        protected void DoClose()
        {
            ReasonOfClosing = nxClosingReason.None;
            if (!IsDisposed && Visible)
            {
                DoHide();
            }
        }

        protected void DoValueChanged()
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }
        }

        private void DoDeAttachPreviewKeyDown(Control c)
        {
            c.PreviewKeyDown -= new PreviewKeyDownEventHandler(DoPreviewKeyDown);
            foreach (Control child in c.Controls)
            {
                if ((child.Controls == null) || (child.Controls.Count == 0))
                {
                    child.PreviewKeyDown -= new PreviewKeyDownEventHandler(DoPreviewKeyDown);
                }
                else
                {
                    DoDeAttachPreviewKeyDown(child);
                }
            }
        }

        private void DoHide()
        {
            // Hides the popup and detaches the key handlers that Popup attached, but only while it
            // is visible and the Popup counter is not negative.
            if (Visible && (FTrigger >= 0))
            {
                Visible = false;
                DoDeAttachPreviewKeyDown(this);
            }
        }

        /// <summary>
        /// Both Cancel and Escape simply hide the popup; ReasonOfClosing is left unchanged and all
        /// other keys are ignored.
        /// </summary>
        private void DoPreviewKeyDown(Object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Cancel)
            {
                DoHide();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                DoHide();
            }
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            BackColor = Color.Red;
            Name = "nxBasePickerControl";
            Size = new Size((40 * XX), (28 * XX));
            ResumeLayout(false);
        }

        protected void OnClose(EventArgs e)
        {
            if (!(Close == null))
            {
                Close(this, e);
            }
        }

        protected void OnNCPaint(ref Message msg, Boolean active)
        {
        }

        protected virtual void OnBeforePopup()
        {
        }

        protected virtual void OnPopup()
        {
        }

        /// <summary>
        /// The explicit interface members forward to the control's own Parent and Hide.
        /// </summary>
        Control InxPickerControl.Parent
        {
            get
            {
                return Parent;
            }
            set
            {
                Parent = value;
            }
        }

        void InxPickerControl.Hide()
        {
            Hide();
        }
    }
}
