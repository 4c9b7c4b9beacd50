using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    [ToolboxItem(false)]
    public partial class nxBasePickerControl : UserControl, InxPickerControl, InxBasePickerproperties
    {

        #region declarations
        #region Constructor
        /// <summary>
        /// Parameterless constructor used for design and by subclasses; it does not attach to an
        /// owner.
        /// </summary>
        public nxBasePickerControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runtime constructor: it attaches to the owner but skips InitializeComponent.
        /// </summary>
        public nxBasePickerControl(Control Owner, Control[] ExtraControls)
        {
            this.DoInitBaseControl(Owner, ExtraControls);
        }
        #endregion

        #region Fields
        /// <summary>
        /// Backing delegates for the custom add/remove events; null while nobody subscribes.
        /// </summary>
        private EventHandler CloseHandler;
        private EventHandler ValueChangedHandler;
        protected Control[] FExtraControls = null;
        protected Control FOwningPicker = null;
        private DialogResult FResult;
        private object FValue;
        private nxClosingReason FReasonOfClosing;
        private bool _trigger;
        #endregion

        #region Events
        [Category("WelroNix")]
        public event EventHandler Close
        {
            add
            {
                CloseHandler += value;
                
            }
            remove
            {
                CloseHandler -= value;
            }
        }

        [Category("WelroNix")]
        public event EventHandler ValueChanged
        {
            add
            {
                ValueChangedHandler += value;
            }
            remove
            {
                ValueChangedHandler-= value;
            }
        }
        #endregion
        #endregion //-----end of declarations

        #region Properties
        [Category("WelroNix"), DefaultValue((object)DialogResult.None)]
        public DialogResult DialogResult
        {
            get
            {
                return this.FResult;
            }
            internal set
            {
                this.FResult = value;
            }
        }

        [Category("WelroNix")]
        public bool IsDesignTime
        {
            get
            {
                return (base.Site != null) && base.Site.DesignMode;
            }
        }

        [Category("WelroNix"), DefaultValue(false)]
        public bool Multiline
        {
            get
            {
                if (this.Control is TextBox)
                {
                    return ((TextBox)this.Control).Multiline;
                }
                else
                    return false;
            }
            set
            {
                if (this.Control is TextBox)
                {
                    ((TextBox)this.Control).Multiline = value;
                }
                if (value)
                {
                    base.Width =  this.MinimumSize.Width; 
                }
            }
        }

        [Category("WelroNix")]
        public virtual object Value
        {
            get
            {
                return this.FValue;
            }
            set
            {
                this.FValue = value;
            }
        }

        internal nxClosingReason ReasonOfClosing
        {
            get
            {
                return this.FReasonOfClosing;
            }
            set
            {
                this.FReasonOfClosing = value;
            }
        }

        internal bool Trigger
        {
            get
            {
                return this._trigger;
            }
            set
            {
                this._trigger = value;
            }
        }
        protected override CreateParams CreateParams
        {
            get
            {
                try
                {

                    // Style is overwritten outright, not OR-ed, so window styles set by
                    // base.CreateParams are dropped.
                    CreateParams createParams = base.CreateParams;
                    // Only a drop-down, which has no parent, is a popup window; a control placed
                    // on a form stays a plain child.
                    if (this.Parent != null)
                        return createParams;
                    createParams.ExStyle |= 0x80;
                    createParams.Style = -2080374784;
                    createParams.X = 0;
                    createParams.Y = 0;
                    // The window keeps the size the control was given.
                    return createParams;
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// The control this drop-down edits: the owner handed to DoInitBaseControl.
        /// </summary>
        protected Control Control { get; set; }

        /// <summary>
        /// Room the one-pixel frame takes on each side of the drop-down's items.
        /// </summary>
        protected Padding BorderOffset
        {
            get { return new Padding(1); }
        }

        /// <summary>
        /// Whether the drop-down is drawn with visual styles (Windows XP themes) on.
        /// </summary>
        protected bool IsWinXP
        {
            get { return Application.RenderWithVisualStyles; }
        }

        /// <summary>
        /// The picker that drops this control down.
        /// </summary>
        [Browsable(false)]
        public Control OwningPicker
        {
            get
            {
                return this.FOwningPicker;
            }
            set
            {
                this.FOwningPicker = value;
            }
        }

        /// <summary>
        /// The frame drawn in the non-client area; Flat draws none.
        /// </summary>
        [Category("WelroNix"), DefaultValue(Border3DStyle.Flat)]
        public Border3DStyle Border3DStyle { get; set; } = Border3DStyle.Flat;

        /// <summary>
        /// The picture that stands for this drop-down where it is shown as a button, as in the
        /// Buttons of a list picker control.
        /// </summary>
        [Category("WelroNix"), DefaultValue(null)]
        public Image Image { get; set; }

        private Form FParentForm;

        /// <summary>
        /// The form this control belongs to. A drop-down shown as a top-level window has no parent
        /// form, so the designer sets it; when none was set, the form found from its parents.
        /// </summary>
        [Browsable(false)]
        public new Form ParentForm
        {
            get
            {
                return this.FParentForm ?? base.ParentForm;
            }
            set
            {
                this.FParentForm = value;
            }
        }

        /// <summary>
        /// The value picked here; subclasses that hold their own value return it.
        /// </summary>
        [Browsable(false)]
        public virtual object PickValue
        {
            get
            {
                return this.Value;
            }
        }

        protected Rectangle ScreenBounds
        {
            get
            {
                // The owner's client area converted to screen coordinates.
                return this.OwningPicker.RectangleToScreen(this.OwningPicker.ClientRectangle);
            }
        }
        #endregion

        // Methods
        #region Methods
        public void Popup(Point location)
        {
            this.Trigger = false;

            // Shifts the popup up or left so it stays inside the working area of the screen under
            // location. Example: bottom 1040, height 67, Y 1000 gives Y 973. The top and left
            // edges are not clamped.
            Rectangle rect = Screen.FromPoint(location).WorkingArea;
            if ((location.Y + this.Size.Height) > rect.Bottom)
            {
                location.Y = rect.Bottom - this.Size.Height;
            }
            if ((location.X + this.Size.Width) > rect.Right)
            {
                location.X = rect.Right - this.Size.Width;
            }
            this.Location = location;
            // Reset before OnBeforePopup so subclasses never see the previous result.
            this.DialogResult = DialogResult.None;
            this.OnBeforePopup();
            this.Show();
            base.SetDisplayRectLocation(location.X, location.Y);
        }

        /// <summary>
        /// Called by the picker just before it shows this control: it becomes the owner, the last
        /// result and closing reason are cleared and OnBeforePopup runs, as in Popup.
        /// </summary>
        public void SetOwner(nxBasePicker owner)
        {
            if (this.OwningPicker == null)
            {
                this.OwningPicker = owner;
            }
            this.DialogResult = DialogResult.None;
            this.ReasonOfClosing = nxClosingReason.None;
            this.OnBeforePopup();
        }

        /// <summary>
        /// A drop-down that is shown comes over the form that holds its picker.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible)
            {
                this.BringToFront();
            }
        }

        /// <summary>
        /// Takes the picker's value without raising ValueChanged.
        /// </summary>
        public virtual void DoValueChange(object value)
        {
            this.Value = value;
        }
        #endregion

        #region Internal/Protected routines
        /// <summary>
        /// Makes the control a top-level popup. It hooks key handling on the owner and on every
        /// extra control so Esc, Enter, Alt+F4 and Alt+Down close it from any of them.
        /// </summary>
        internal void DoInitBaseControl(Control Owner, Control[] ExtraControls)
        {
            this.Control = Owner;
            this.FExtraControls = ExtraControls;
            this.OwningPicker = Owner;
            this.SetTopLevel(true);
            this.DoAttachPreviewKeyDown(this.OwningPicker);
            if (this.FExtraControls != null)
            {
                foreach (Control control in this.FExtraControls)
                {
                    this.DoAttachPreviewKeyDown(control);
                }
            }
            // Stays hidden until Popup is called.
            base.Visible = false;

        }

        protected void AdjustClientRect(ref RECT rcClient)
        {
             // Each side shrinks by a system metric: left and right by the first, top and bottom
             // by the second.
             int num1 = CPI.SM.GetSystemMetrics(2);
             int num2 = CPI.SM.GetSystemMetrics(7);
             rcClient.left += num1;
             rcClient.top += num2;
             rcClient.right -= num1;
             rcClient.bottom -= num2;
        }
          
        /// <summary>
        /// Hidden before Close is raised, so Close handlers see the picker already hidden.
        /// </summary>
        protected void DoClose()
        {
            this.DoHide();
            this.OnClose(EventArgs.Empty);
        }

        protected void DoValueChanged( )
        {
            if (this.ValueChangedHandler != null)
            {
                ValueChangedHandler(this, EventArgs.Empty);
            }
        }
        protected virtual void OnBeforePopup()
        {
        }

        protected void OnClose(EventArgs e)
        {
            if (this.CloseHandler != null)
            {
                this.CloseHandler(this, e);
            }
        }

        protected void OnNCPaint(ref Message msg, bool active)
        {
            if (this.Border3DStyle != Border3DStyle.Flat)
            {
                PaintHelper.DrawSquareBorder(ref msg, base.Handle, active);
            }
        }
        /// <summary>
        /// In spite of its name, this ends the popup: it raises ValueChanged first, then hides
        /// and raises Close, so the picker takes the value and knows it is closed.
        /// </summary>
        protected virtual void OnPopup()
        {
            this.DoValueChanged();
            this.DoClose();
        }

        protected override void WndProc(ref Message msg)
        {
            // Message 6 is WM_ACTIVATE, and wParam 1 is plain activation. Losing activation while
            // the owner has focus, or to one of the extra controls, keeps the popup open.
            // Otherwise it closes.
            if (msg.Msg == 6)
            {
                if (base.Visible)
                {
                    if ((msg.WParam.ToInt32() != 1) && ((base.Visible && this.OwningPicker.Focused) || ((this.FExtraControls != null) && (Array.IndexOf<Control>(this.FExtraControls, Control.FromHandle(msg.LParam)) != -1))))
                    {
                        return;
                    }
                    this.OnPopup();
                }
                // On deactivation the base handler is skipped and the reason is recorded as
                // Deactivate.
                if (msg.WParam.ToInt32() != 1)
                {
                    this.ReasonOfClosing = nxClosingReason.Deactivate;
                    return;
                }
            }   
                // Message 0x85 is WM_NCPAINT. The custom border is drawn first, then base
                // processing still runs.
                if ((msg.Msg == 0x85) && ((base.Visible || (msg.WParam.ToInt32() != 0)) && (this.BorderStyle != BorderStyle.None)))
                {
                    this.OnNCPaint(ref msg, msg.WParam.ToInt32() == 1);
                }
            base.WndProc(ref msg);
        }
        #endregion

        //------end of internal/protected routines
        #region Private Routines
        private void DoAttachPreviewKeyDown(Control c)
        {
            c.PreviewKeyDown += new PreviewKeyDownEventHandler(this.DoPreviewKeyDown);
        }

        private void DoDeAttachPreviewKeyDown(Control c)
        {
            c.PreviewKeyDown -= new PreviewKeyDownEventHandler(this.DoPreviewKeyDown);
        }
        private void DoHide()
        {
            // A control placed on a form stays shown; only a drop-down window hides.
            if (!this.GetTopLevel())
                return;
            base.Hide();
        }
        private void DoPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Here the reason is set after OnPopup, so ValueChanged handlers still see the
            // previous ReasonOfClosing.
            if (e.Alt && ((e.KeyCode == Keys.F4) || (e.KeyCode == Keys.Down)))
            {
                this.OnPopup();
                this.ReasonOfClosing = nxClosingReason.AltF4;
            }
            else if ((e.KeyCode == Keys.Escape) || (e.KeyCode == Keys.Return))
            {
                // The reason is set before OnPopup so ValueChanged handlers can tell Escape from
                // Enter.
                this.ReasonOfClosing = (e.KeyCode == Keys.Escape) ? nxClosingReason.Escape : nxClosingReason.Enter;
                this.OnPopup();
                // Returns the keyboard focus to the owner after closing.
                this.OwningPicker.Focus();
            }
        }
        private void InitializeComponent()
        {
            try
            {
                this.SuspendLayout();
                base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.Name = "nxBasePickerControl";
                this.Size = new System.Drawing.Size(118, 57);
                this.ResumeLayout(false);
            }
            catch
            {
                throw;
            }
        }
        #endregion
        //-----end Of private

        #region Hidden/InXBaseProperties implementation
        Control InxPickerControl.Parent
        {
            get
            {
                return base.Parent;
            }
            set
            {
                base.Parent = value;
            }
        }

        /// <summary>
        /// Explicit Hide hides without raising Close.
        /// </summary>
        void InxPickerControl.Hide()
        {
            base.Hide();
        }
        #endregion
    }
}
