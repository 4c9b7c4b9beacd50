using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;

namespace WelroNix
{
    /// <summary>
    /// Text box with a button inside its client area on the right.
    /// </summary>
    [ToolboxItem(false)]
    public class nxUserButtonTextBox : nxTextBox
    {
        #region Private Members
        InxSideButton FButton;
        #endregion

        #region Public Constructor
        public nxUserButtonTextBox()
        {
            // CreateButton is virtual and runs before any derived constructor body, so an override
            // must not rely on derived fields being set.
            FButton = CreateButton();

            FButton.Parent = this;
            FButton.Visible = true;
            FButton.MouseDown += new MouseEventHandler(OnButtonMouseDown);
            FButton.Click += new EventHandler(OnButtonClick);
        }
        #endregion

        #region Internal InxSideButton Button
        internal InxSideButton Button
        {
            get { return FButton; }
        }
        #endregion

        #region virtual protected InxSideButton CreateButton
        protected virtual InxSideButton CreateButton()
        {
            return new nxPickerSideButton();
        }
        #endregion
        #region virtual protected void OnButtonClick
        protected virtual void OnButtonClick(object sender, EventArgs e)
        {
        }
        #endregion
        #region virtual protected void OnButtonMouseDown
        protected virtual void OnButtonMouseDown(object sender, MouseEventArgs e)
        {
        }
        #endregion

        #region protected override void OnResize
        /// <summary>
        /// Realigns after the base call so ClientRectangle already has the new size.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            try
            {
                base.OnResize(e);
                RealignButton();
            }
            catch
            {
                throw;
            }
        }
        #endregion
        #region protected void RealignButton
        /// <summary>
        /// Places a 14-pixel-wide button at the right edge, inset 1 pixel top and bottom. A 100×20
        /// client area gives a 14×18 button at (87,1).
        /// </summary>
        protected void RealignButton()
        {
            Rectangle R = ClientRectangle;
            Rectangle Workback = DisplayRectangle;
            System.Windows.Forms.Padding defpadding = Padding;

            int btnwidth = 14;
            int tmoffset = -1;

            int LWidth = R.Width;
            int LHeight = R.Height;

            Rectangle BtnRect;
            BtnRect = new System.Drawing.Rectangle(0, 0, LWidth, LHeight);
            BtnRect.Inflate(-1, -1);
            BtnRect.Width = btnwidth;
            BtnRect.Offset(Workback.Right - BtnRect.Width, 0);

            // Right padding is set to 13 (14 - 1).
            defpadding.Right = BtnRect.Width + tmoffset;
            Padding = defpadding;

            FButton.Location = new Point(BtnRect.Left, BtnRect.Top);
            FButton.Size = new Size(BtnRect.Width, BtnRect.Height);
        }
        #endregion
    }

    #region nxBasePicker...
    /// <summary>
    /// Base for drop-down pickers. Subclasses supply the drop-down control through
    /// CreatePickerControl.
    /// </summary>
    [ToolboxItem(false)]
    public class nxBasePicker : nxUserButtonTextBox, InxBasePickerproperties
    {
        #region Private Members
        private NxDropDownAnchor FDropAnchor = NxDropDownAnchor.Left;
        private bool FDroppedDown = false;
        #endregion

        #region Public Constructor
		public nxBasePicker()
			: base()
		{
			RealignButton();
			// Reading PickerControl calls CreatePickerControl. The base version returns null, and a
			// picker without a drop-down, as nxUserPicker, has no Close to hook.
			if (PickerControl != null)
				PickerControl.Close += new EventHandler(DropDownControl_Close);
		}
		#endregion
		
		#region Public event EventHandler ValueChanged
		private EventHandler dyn;
		[Category("WelroNix")]
		public event EventHandler ValueChanged
        {
            add
            {
                dyn = (EventHandler)System.Delegate.Combine(dyn, value);
            }
            remove
            {
                dyn = (EventHandler)System.Delegate.Remove(dyn, value);
            }
        }
        #endregion

        #region Public NxDropDownAnchor DropAnchor
        [Category("WelroNix"),
        DefaultValue(NxDropDownAnchor.Left)]
        public NxDropDownAnchor DropAnchor
        {
            get { return FDropAnchor; }
            set { FDropAnchor = value; }
        }
        #endregion
        #region Public InxPickerControl PickerControl
        private InxPickerControl _PickerControl;
        [
        Browsable(true),
        Category("WelroNix")
        ]
        public InxPickerControl PickerControl
        {
            // Created on first read; the result is cached even if it is null.
            get { if (_PickerControl == null) _PickerControl = CreatePickerControl(); return _PickerControl; }
            set { _PickerControl = value; }
        }
        #endregion
        #region Public bool DroppedDown
        [Category("WelroNix"),
        DefaultValue(false)]
        public bool DroppedDown
        {
            get { return FDroppedDown; }
            // True always calls DropDown, which re-runs BeforeDrop and repositions the picker even
            // when it is already open. False (the arrow button) hides it and runs the close step,
            // so the box shows the value the picker holds.
            set { if (value) DropDown(); else { PickerControl.Visible = false; DropDownControl_Close(PickerControl, EventArgs.Empty); } }
        }
        #endregion
        #region Public bool IsDesignTime
        [Category("WelroNix")]
        public bool IsDesignTime
        {
            get {
                return false;
            }
        }
        #endregion
        #region public DialogResult DialogResult {get; private set}
        [Category("WelroNix"),
        DefaultValue(DialogResult.None)]
		public System.Windows.Forms.DialogResult DialogResult
        {
            get;
            private set;
        }
        #endregion
        #region Public object Value
        /// <summary>
        /// nxListBoxPicker hides this with new. Code that holds an nxBasePicker reference reads
        /// this stored value, not the list's.
        /// </summary>
        [Category("WelroNix")]
        public object Value
        {
            get;
            set;
        }
        #endregion

        #region Drop-down members the pickers share
        /// <summary>
        /// The drop-down as a control; null until CreatePickerControl has made it.
        /// </summary>
        [Browsable(false)]
        public Control DropDownControl
        {
            get { return PickerControl as Control; }
        }

        /// <summary>
        /// The window that holds the drop-down: its parent, or the drop-down itself when it is a
        /// top-level window.
        /// </summary>
        protected Control dropListContainer
        {
            get
            {
                Control c = DropDownControl;
                return (c == null || c.Parent == null) ? c : c.Parent;
            }
        }

        /// <summary>
        /// Controls beside the box (extra side buttons) that the drop-down treats as its own: a
        /// click on one does not close it. None by default.
        /// </summary>
        [Browsable(false)]
        public Control[] ExtraDropdownControls
        {
            get { return FExtraDropdownControls; }
            set { FExtraDropdownControls = value ?? new Control[0]; }
        }
        private Control[] FExtraDropdownControls = new Control[0];

        /// <summary>
        /// The same controls, as the drop-down constructors take them.
        /// </summary>
        protected Control[] ExtraControls
        {
            get { return ExtraDropdownControls; }
        }

        /// <summary>
        /// True when the side buttons stand at the left of the box.
        /// </summary>
        [Category("WelroNix"), DefaultValue(false)]
        public bool ButtonsOnLeft { get; set; }

        /// <summary>
        /// Width of one side button.
        /// </summary>
        [Browsable(false)]
        public int ButtonWidth
        {
            get { return Button.Width; }
        }

        /// <summary>
        /// The text box part of the picker: the picker itself.
        /// </summary>
        [Browsable(false)]
        public TextBox TextBox
        {
            get { return this; }
        }

        private Form FParentForm;

        /// <summary>
        /// The form the picker stands on; when none was set, the form found from its parents.
        /// </summary>
        [Browsable(false)]
        public Form ParentForm
        {
            get { return FParentForm ?? FindForm(); }
            set { FParentForm = value; }
        }

        private nxPromptLabel FPromptLabel;

        /// <summary>
        /// The label that prompts for this picker: it stands before the picker and follows it.
        /// </summary>
        [Category("WelroNix"), DefaultValue(null)]
        public nxPromptLabel PromptLabel
        {
            get { return FPromptLabel; }
            set
            {
                if (FPromptLabel != null)
                    FPromptLabel.Follow(null);
                FPromptLabel = value;
                if (FPromptLabel != null)
                    FPromptLabel.Follow(this);
            }
        }
        #endregion

        #region protected virtual void BeforeDrop
        protected virtual void BeforeDrop()
        {
            // Opening changes no value, so nothing is raised here; each picker raises ValueChanged
            // when its value changes.
        }
        #endregion
        #region protected virtual void ReadText()
        /// <summary>
        /// Reads text typed into the box as the picker's value, on Return (before the drop-down's
        /// close reads it) and on leaving the box; a picker that reads none leaves it empty.
        /// </summary>
        protected virtual void ReadText()
        {
        }
        #endregion
        #region protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return) ReadText();
            base.OnPreviewKeyDown(e);
        }
        #endregion
        #region protected override void OnLeave(EventArgs e)
        protected override void OnLeave(EventArgs e)
        {
            ReadText();
            base.OnLeave(e);
        }
        #endregion
        #region protected virtual void Close()
        protected virtual void Close()
        {
            PickerControl.Visible = FDroppedDown = false;
            Invalidate();
        }
        #endregion
        #region protected override InxSideButton CreateButton()
        protected override InxSideButton CreateButton()
        {
            InxSideButton Result = base.CreateButton();
            return Result;
        }
        #endregion
        #region protected virtual InxPickerControl CreatePickerControl()
        protected virtual InxPickerControl CreatePickerControl()
        {
            return null;
        }
        #endregion
        #region protected void DoValueChanged()
        protected void DoValueChanged()
        {
            if (dyn != null) dyn(this, EventArgs.Empty);
        }
        #endregion
        #region protected void DropDown()
        protected void DropDown()
        {
            if (PickerControl == null)
                PickerControl = CreatePickerControl();
            // Runs before FDroppedDown becomes true, so the check in BeforeDrop sees the closed
            // state.
            BeforeDrop();
            Point P = new Point(0, 0);
            switch (DropAnchor)
            {
                case NxDropDownAnchor.Left:
                    // Height - 1 overlaps the picker with the box's bottom border by one pixel.
                    // Other anchors right-align the picker with the box.
                    P = new Point(ClientRectangle.Left, Height - 1);
                    break;
                default:
                    P = new Point(ClientRectangle.Right - PickerControl.Width, Height - 1);
                    break;
            }
            PickerControl.SetOwner(this);
            PickerControl.Location = this.PointToScreen(P);
            PickerControl.Visible = FDroppedDown = true;
        }
        #endregion
        #region protected virtual void DropDownControl_Close(object sender, EventArgs e)
        protected virtual void DropDownControl_Close(object sender, EventArgs e)
        {
            try
            {
                if (PickerControl != null)
                {
                    // Result is read before Close hides the picker; Close runs even if reading it
                    // throws.
                    DialogResult = PickerControl.DialogResult;
                }
            }
            finally
            {
                Close();
            }
        }
        #endregion

        #region protected override void OnButtonMouseDown(object sender, MouseEventArgs e)
        protected override void OnButtonMouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                base.OnButtonMouseDown(sender, e);
                // Each press on the button toggles between open and closed.
                DroppedDown = !DroppedDown;
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region private void OnClose(object sender, EventArgs e)
        private void OnClose(object sender, EventArgs e)
        {
            DroppedDown = false;
        }
        #endregion
    }
    #endregion
}
