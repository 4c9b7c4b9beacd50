/*
 * Provides borderless popup pickers that drop down beneath an owning control. nxBasePickerControl
 * holds the shared machinery. DoInitBaseControl records the owner and extra controls and hooks
 * PreviewKeyDown on them. Popup calls OnBeforePopup, clamps the requested location to the screen
 * and shows the window, and WndProc hands message 0x85 to OnNCPaint, which draws a frame on the
 * popup's window DC using the owner's width. nxListBoxPickerControl wraps a docked ListBox, sizes
 * itself from the item text in OnBeforePopup, and raises ValueChanged and Close from list events
 * only while Trigger is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.ComponentModel.Design;
using System.Collections;


namespace WelroNix
{
    /// <summary>
    /// Geometry and parent members of a picker; Control already supplies all three publicly, so the
    /// picker classes satisfy this interface without extra code.
    /// </summary>
    public interface InxBasePickerproperties
    {
        Size Size { get; set; }
        Point Location { get; set; }
        Control Parent {get;set;}
    }
    [ToolboxItem(false)]
    public partial class nxBasePickerControl : UserControl, InxBasePickerproperties, InxPickerControl
    {
        /// <summary>
        /// Used by the designer and by subclasses; it only builds the component, so FOwningPicker
        /// stays null and Popup returns right after OnBeforePopup without showing anything.
        /// </summary>
        public nxBasePickerControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DoInitBaseControl runs InitializeComponent itself, which is why this constructor does
        /// not call it directly.
        /// </summary>
        public nxBasePickerControl(Control Owner, Control[] ExtraControls)
        {
            DoInitBaseControl(Owner, ExtraControls);
        }

        /// <summary>
        /// Backing delegates for the Close and ValueChanged events; the accessors below combine and
        /// remove handlers on them, and DoClose and DoValueChanged invoke them.
        /// </summary>
        private EventHandler EventClosing;
        private EventHandler EventValueChanged;
        /// <summary>
        /// Starts at None; its setter is internal, and the list picker sets it to OK on a
        /// double-click.
        /// </summary>
        private DialogResult FDialogResult = DialogResult.None;
        private object FValue;

        #region Properties

        /// <summary>
        /// Controls besides this one whose key previews are hooked; DoInitBaseControl turns null
        /// into a one-slot array holding null, which the attach loop skips.
        /// </summary>
        protected Control[] FExtraControls = null;
        /// <summary>
        /// The control the popup belongs to; while it is null, Popup shows nothing and OnNCPaint
        /// draws nothing.
        /// </summary>
        protected Control FOwningPicker = null;

        [Category("WelroNix")]
        public event EventHandler Close
        {
            add
            {
                this.EventClosing = (EventHandler)Delegate.Combine(this.EventClosing, value);
            }
            remove
            {
                this.EventClosing = (EventHandler)Delegate.Remove(this.EventClosing, value);
            }
        }

        [Category("WelroNix")]
        public event EventHandler ValueChanged
        {
            add
            {
                this.EventValueChanged = (EventHandler)Delegate.Combine(this.EventValueChanged, value);
            }
            remove
            {
                this.EventValueChanged = (EventHandler)Delegate.Remove(this.EventValueChanged, value);
            }
        }

        [DefaultValue(DialogResult.None), Category("WelroNix")]
        public DialogResult DialogResult
        {
            get
            {
                return this.FDialogResult;
            }
            internal set
            {
                this.FDialogResult = value;
            }
        }

        [Category("WelroNix")]
        public bool IsDesignTime
        {
            get
            {
                return DesignMode;
            }
        }

        [DefaultValue(false), Category("WelroNix")]
        public bool Multiline
        {
            get
            {
                return FMultiline;
            }
            set
            {
                FMultiline = value;
            }
        }

        /// <summary>
        /// Every assignment raises ValueChanged, even when the new value equals the old one, and
        /// regardless of Trigger.
        /// </summary>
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
                this.DoValueChanged();
            }
        }

        /// <summary>
        /// Trigger is read by the list picker to decide whether its list events raise ValueChanged
        /// and Close; ReasonOfClosing is set there on a double-click.
        /// </summary>
        internal nxClosingReason ReasonOfClosing { get; set; }
        internal bool Trigger { get; set; }

        #endregion

        #region Overrides

        /// <summary>
        /// Style is assigned outright, dropping the base style bits, and starts from WS_POPUP so
        /// the control gets its own top-level window rather than a child window. Two further bits
        /// are flipped with XOR, and WS_EX_TOOLWINDOW is set while WS_EX_APPWINDOW is cleared,
        /// which keeps the popup off the taskbar.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.Style = (unchecked((int)WindowStyles.WS_POPUP) | 262144);
                cp.Style ^= 8388608;
                cp.Style ^= 4194304;
                cp.ExStyle = ((((unchecked((int)WindowStylesEx.WS_EX_TOOLWINDOW) | 128) | 8) | 8388608) | 8);
                cp.ExStyle &= ~(int)WindowStylesEx.WS_EX_APPWINDOW;
                return cp;
            }
        }

        #endregion

        /// <summary>
        /// Uses the monitor's full bounds, not its working area, so space under a taskbar counts as
        /// room for the popup.
        /// </summary>
        protected Rectangle ScreenBounds
        {
            get
            {
                return Screen.FromControl(this).Bounds;
            }
        }

        public void Popup(Point location)
        {
            // OnBeforePopup runs first, even when there is no owner, so that a subclass has
            // already set Width and Height before the clamps below read them.
            this.OnBeforePopup();
            if (((this.FOwningPicker == null) || DesignMode))
                return;
            Control parent = this.FOwningPicker.Parent;
            // The parent's Location is converted as if it were a client point of the parent, and
            // the resulting screen point shifts both limits below.
            Point p = parent.PointToScreen(parent.Location);
            Rectangle screenBounds = ScreenBounds;
            // Example: with a screen 1920 wide, Width 200, p.X 0 and location.X 1800, the right
            // edge would reach 2000, so X becomes 1920 - 200 + 0 = 1720; Y is clamped the same way
            // against the screen height.
            if ((((location.X + Width) - p.X) > screenBounds.Width))
            {
                location.X = (screenBounds.Width - Width) + p.X;
            }
            if ((((location.Y + Height) - p.Y) > screenBounds.Height))
            {
                location.Y = (screenBounds.Height - Height) + p.Y;

            }
            Location = location;
            try
            {
                // If Show throws, a message box is shown and the same exception is rethrown to the
                // caller.
                Show();
            }
            catch (Exception)
            {
                MessageBox.Show("??");
                throw;
            }

        }

        #region Implementaion

        /// <summary>
        /// Shared setup for the owner-bound constructors: it runs InitializeComponent, starts
        /// hidden on a window-coloured background, repaints on every resize, and copies the owner's
        /// font once, so later font changes on the owner are not followed.
        /// </summary>
        internal void DoInitBaseControl(Control Owner, Control[] ExtraControls)
        {
            InitializeComponent();
            BackColor = SystemColors.Window;
            FExtraControls = ExtraControls;
            FOwningPicker = Owner;
            ResizeRedraw = true;
            Visible = false;
            if (FExtraControls == null)
                FExtraControls = new Control[1];
            // Hooking PreviewKeyDown on this control and on each non-null extra control makes
            // every key an input key there, so keys such as the arrows and Tab reach those
            // controls' key handlers instead of being used for dialog navigation.
            DoAttachPreviewKeyDown(this);
            foreach (Control control in FExtraControls)
            {
                if (control != null)
                {
                    DoAttachPreviewKeyDown(control);
                }
            }
            if (FOwningPicker != null)
                Font = FOwningPicker.Font;
        }

        /// <summary>
        /// Shrinks the rectangle by one pixel per side; for example, left 0, top 0, right 100,
        /// bottom 50 becomes 1, 1, 99, 49.
        /// </summary>
        protected void AdjustClientRect(ref RECT rcClient)
        {
            int border = 1;
            rcClient.left += border;
            rcClient.top += border;
            rcClient.right -= border;
            rcClient.bottom -= border;
        }

        /// <summary>
        /// Raises Close with this picker as sender; the picker does not hide itself here.
        /// </summary>
        protected void DoClose()
        {
            if (EventClosing != null)
                EventClosing(this, EventArgs.Empty);
        }

        protected void DoValueChanged()
        {
            if (EventValueChanged != null)
                EventValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Hook for subclasses, called at the start of Popup; the list picker uses it to size
        /// itself and its list.
        /// </summary>
        protected virtual void OnBeforePopup()
        {
        }

        protected void OnClose(EventArgs e)
        {
        }

        /// <summary>
        /// Paints only when an owner with a created handle is set and wParam is nonzero; it draws
        /// with GDI straight onto the popup's whole-window DC.
        /// </summary>
        protected void OnNCPaint(ref Message msg, bool active)
        {
            if ((((this.FOwningPicker != null) && (msg.WParam != IntPtr.Zero)) && this.FOwningPicker.IsHandleCreated))
            {
                IntPtr hDC = GetWindowDC(Handle);
                IntPtr ownerDC = GetWindowDC(this.FOwningPicker.Handle);
                RECT lprc = new RECT();
                GetWindowRect(Handle, ref lprc);
                // The offsets are the negated screen position and the sizes come from the same
                // window rectangle; every point below is a size plus an offset, e.g. a window from
                // left 300 to right 500 gives windowWidth 200 and offsetLeft -300, so the outer
                // right edge is at x = 199 + (-300).
                int offsetTop = 0 - lprc.top;
                int offsetLeft = 0 - lprc.left;
                int windowHeight = lprc.bottom - lprc.top;
                int windowWidth = lprc.right - lprc.left;
                if (((hDC != IntPtr.Zero) && (ownerDC != IntPtr.Zero)))
                {
                    IntPtr pen = CreatePen(0, 1, GetSysColor(0x10));
                    IntPtr lightPen = CreatePen(0, 1, GetSysColor(15));
                    IntPtr oldPen = SelectObject(hDC, pen);
                    IntPtr oldOwnerPen = SelectObject(ownerDC, pen);
                    // First pass with pen: down the right edge, along the bottom to the left edge,
                    // back right to the owner's width, then up a vertical line at the owner's
                    // width.
                    MoveToEx(hDC, (windowWidth - 1) + offsetLeft, offsetTop, 0);
                    LineTo(hDC, (windowWidth - 1) + offsetLeft, (windowHeight - 1) + offsetTop);
                    LineTo(hDC, offsetLeft, (windowHeight - 1) + offsetTop);
                    LineTo(hDC, (this.FOwningPicker.Width - 1) + offsetLeft, (windowHeight - 1) + offsetTop);
                    LineTo(hDC, (this.FOwningPicker.Width - 1) + offsetLeft, offsetTop);
                    SelectObject(hDC, pen);
                    pen = lightPen;
                    SelectObject(hDC, pen);
                    // Second pass with lightPen: an inner right edge and bottom edge, one pixel
                    // inside the first.
                    MoveToEx(hDC, (windowWidth - 2) + offsetLeft, offsetTop + 1, 0);
                    LineTo(hDC, (windowWidth - 2) + offsetLeft, ((windowHeight - 2) + offsetTop));
                    LineTo(hDC, 1 + offsetLeft, ((windowHeight - 2) + offsetTop));
                    SelectObject(hDC, lightPen);
                    SelectObject(hDC, pen);
                    // Third pass reselects the pen the DC had originally and draws a short stroke
                    // at the bottom-right corner, then up the inner right edge.
                    pen = oldPen;
                    SelectObject(hDC, pen);
                    MoveToEx(hDC, (windowWidth - 3) + offsetLeft, ((windowHeight - 2) + offsetTop), 0);
                    LineTo(hDC, (windowWidth - 2) + offsetLeft, ((windowHeight - 2) + offsetTop));
                    LineTo(hDC, (windowWidth - 2) + offsetLeft, offsetTop + 1);
                    // The owner DC gets its original pen back, and the pen it hands back is
                    // deleted, along with lightPen.
                    DeleteObject(SelectObject(ownerDC, oldOwnerPen));
                    DeleteObject(lightPen);
                    // lprc is rebuilt from its right edge minus 13 and the offsets, and that
                    // rectangle of the owner's parent is invalidated without erasing its
                    // background.
                    lprc.left = (lprc.right - 13) - offsetLeft;
                    GetSystemMetrics(0x12);
                    lprc.top = 1 + offsetTop;
                    Rectangle lpRect = new Rectangle(lprc.left, lprc.top, lprc.right - lprc.left, lprc.bottom - lprc.top);
                    object parentHandle = this.FOwningPicker.Parent.Handle;
                    InvalidateRect((IntPtr)parentHandle, lpRect, false);
                }
                // In the designer, an outline in ControlDark is also drawn around the control's
                // bounds through a Graphics made from the window DC.
                if (base.DesignMode)
                {
                    Pen pen = new Pen(SystemColors.ControlDark);
                    Graphics graphics = Graphics.FromHdc(hDC);
                    graphics.DrawRectangle(pen, new Rectangle(0, 0, Width - 1, Height - 1));
                }
                // Both DCs are released whether or not the drawing above took place.
                ReleaseDC(this.FOwningPicker.Handle, ownerDC);
                ReleaseDC(Handle, hDC);
            }
        }

        protected virtual void OnPopup()
        {
        }

        /// <summary>
        /// Message 0x85 is handled entirely here: the frame is painted, SetWindowPos is called on
        /// the popup's own handle with fixed flags, and the client rectangle is read and passed to
        /// AdjustClientRect; base.WndProc is not called for it. Every other message, including the
        /// listed cases, gets the default handling.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            switch (msg.Msg)
            {
                case 0x85:
                    OnNCPaint(ref msg, true);
                    SetWindowPos(Handle, (IntPtr)(-2), 0, 0, 0, 0, 0x4013);
                    RECT rcClient = new RECT();
                    GetClientRect(Handle, ref rcClient);
                    AdjustClientRect(ref rcClient);
                    break;
                case 0x286:
                case 0x132:
                case 70:
                case 6:
                default:
                    base.WndProc(ref msg);
                    return;
            }
        }

        #endregion

        #region Private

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
            this.Hide();
        }

        /// <summary>
        /// Runs for whichever hooked control raised the event and marks the key as input.
        /// </summary>
        private void DoPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            e.IsInputKey = true;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // nxBasePickerControl
            // 

            this.Name = "nxBasePickerControl";
            this.ResumeLayout(false);

        }

        #endregion

        #region Explicit Interface

        /// <summary>
        /// Forwards to Control.Parent, so assigning through the interface reparents the popup
        /// window.
        /// </summary>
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
        /// Hides through DoHide, which calls Control.Hide; no Close event is raised.
        /// </summary>
        void InxPickerControl.Hide()
        {
            this.DoHide();
        }

        #endregion
    }
    [ToolboxItem(true)]
    public partial class nxListBoxPickerControl : nxBasePickerControl, InxListBoxPickerProperties, InxBasePickerproperties
    {
        private System.Windows.Forms.ListBox listBox1;

        /// <summary>
        /// InitializeComponent creates listBox1 before FItems is built as an ArrayList adapter over
        /// listBox1.Items, so additions through Items reach the list box directly.
        /// </summary>
        public nxListBoxPickerControl()
        {
            InitializeComponent();
            this.BackColor = SystemColors.Window;
            MinimumSize = new Size(0, 0);
            DropDownCount = 8;
            FItems = ArrayList.Adapter(listBox1.Items);
        }

        /// <summary>
        /// this() builds the list first; DoInitBaseControl then binds the owner and hooks key
        /// previews on this control and on the extras.
        /// </summary>
        public nxListBoxPickerControl(Control Owner, Control[] ExtraControls)
            : this()
        {
            DoInitBaseControl(Owner, ExtraControls);
            BringToFront();
            Refresh();
        }

        /// <summary>
        /// Row limit: BestSize caps the height at this many rows and adds a scrollbar width when
        /// there are more items.
        /// </summary>
        [Category("WelroNix"), DefaultValue(8)]
        public int DropDownCount
        {
            get;
            set;
        }

        protected int Count
        {
            get
            {
                return FItems.Count;
            }
        }

        /// <summary>
        /// Replacing Items copies the new list's contents into the list box once; later changes to
        /// that ArrayList are not seen by listBox1, while Count reads the ArrayList.
        /// </summary>
        ArrayList FItems;
        [Category("WelroNix"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public ArrayList Items
        {
            get
            {
                return FItems;
            }
            // null clears the list box and leaves FItems null.
            set
            {
                FItems = value;
                listBox1.Items.Clear();
                if (value != null)
                {
                    listBox1.Items.AddRange(value.ToArray());
                }
            }
        }

        /// <summary>
        /// Mirrors listBox1.SelectedIndex and is written only by the SelectedIndexChanged handler;
        /// it starts at 0.
        /// </summary>
        int FIndex;
        [Category("WelroNix"), RefreshProperties(RefreshProperties.All)]
        public int SelectedIndex
        {
            get
            {
                return FIndex;
            }
            // Writes only listBox1.SelectedIndex, and FIndex follows through the list's event. A
            // value equal to FIndex is ignored, and -1 clears the selection. Values outside
            // 0..Count-1 throw; with FItems null, any value clears. E.g. with 3 items, 2 selects
            // the third and 3 throws.
            set
            {
                if (FIndex != value)
                {
                    if (FItems != null)
                    {
                        if ((value >= 0) && (value < FItems.Count))
                            listBox1.SelectedIndex = value;
                        else if (value == -1)
                            listBox1.SelectedIndex = value;
                        else
                            throw new ArgumentOutOfRangeException("SelectedIndex", "Index out of range.");
                    }
                    else
                        listBox1.SelectedIndex = -1;
                }
            }
        }

        /// <summary>
        /// An int is treated as an index and goes to SelectedIndex, so base.Value keeps the last
        /// non-int value. Any other value is stored in the base and raises ValueChanged. Callers
        /// holding an nxBasePickerControl reference reach the base property instead.
        /// </summary>
        [Category("WelroNix"), RefreshProperties(RefreshProperties.All)]
        public new object Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                if (value is int)
                    SelectedIndex = (int)value;
                else
                    base.Value = value;
            }
        }

        /// <summary>
        /// Width is the widest item as measured by TextRenderer with the control's Font, plus a
        /// scrollbar width past DropDownCount items, and never under 132. Example with ItemHeight
        /// 13: 5 items give 65 + (0 + 2) * 2 = 69 high; 20 items with DropDownCount 8 give 104 + 4
        /// = 108. No items give 0 by 0.
        /// </summary>
        protected Size BestSize
        {
            get
            {
                int height = 0;
                int width = 0;
                if (Count == 0)
                {
                    return new Size(width, height);
                }
                IntPtr hDC = GetDC(listBox1.Handle);
                IntPtr hFont = listBox1.Font.ToHfont();
                IntPtr oldFont = SelectObject(hDC, hFont);
                foreach (object item in listBox1.Items)
                {
                    string text = item.ToString();
                    Size size = TextRenderer.MeasureText(text, base.Font);
                    width = Math.Max(width, size.Width);
                }

                if (Count > this.DropDownCount)
                {
                    width += SystemInformation.VerticalScrollBarWidth;
                }
                SelectObject(hDC, oldFont);
                DeleteObject(hFont);
                ReleaseDC(listBox1.Handle, hDC);
                width = Math.Max(width, 132);
                if (Count <= this.DropDownCount)
                {
                    height = Math.Max(2, (Count * listBox1.ItemHeight) + (((Count / 10) + 2) * 2));
                    return new Size(width, height);
                }
                height = (this.DropDownCount * listBox1.ItemHeight) + (((this.DropDownCount / 10) + 2) * 2);
                return new Size(width, height);
            }
        }

        protected object this[int index]
        {
            get
            {
                return FItems[index];
            }
        }

        /// <summary>
        /// True for 0..Count-1; -1 and indexes past the end give false.
        /// </summary>
        protected bool ItemExist(int index)
        {
            return ((index >= 0) && (index < this.Count));
        }

        protected override void OnBeforePopup()
        {
            SelectedIndex = FIndex;
            // With index fixed at 1 the added row term is zero, so the client area becomes
            // BestSize plus two pixels of height, e.g. 132 by 69 becomes 132 by 71.
            int index = 1;
            base.ClientSize = BestSize;

            if (index > 0)
            {
                base.ClientSize = new Size(base.ClientSize.Width, (base.ClientSize.Height + ((index - 1) * 14)) + 2);
            }
            // Scrollbars are forced on past DropDownCount items, which matches the scrollbar width
            // BestSize added.
            if (Count > this.DropDownCount)
            {
                listBox1.ScrollAlwaysVisible = true;
                listBox1.VerticalScrollbar = true;
            }
            listBox1.Size = new Size((Width - 2), (Height - 2));
            // The list scrolls back to the top and reselects the stored index, or clears the
            // selection if that index no longer exists.
            listBox1.TopIndex = 0;
            listBox1.SelectedIndex = ItemExist(SelectedIndex) ? SelectedIndex : -1;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox1.Location = new System.Drawing.Point(0, 0);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(120, 95);
            this.listBox1.TabIndex = 5;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            this.listBox1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBox1_MouseDoubleClick);
            // 
            // nxListBoxPickerControl
            // 
            this.Controls.Add(this.listBox1);
            this.Name = "nxListBoxPickerControl";
            this.ResumeLayout(false);
        }

        #endregion

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ValueChanged fires only when Trigger is set, and after FIndex is updated, so
            // handlers read the new SelectedIndex.
            FIndex = listBox1.SelectedIndex;
            if (Trigger)
                DoValueChanged();
        }

        /// <summary>
        /// A double-click always sets DialogResult to OK, while ReasonOfClosing and the Close event
        /// are only touched while Trigger is set.
        /// </summary>
        private void listBox1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (Trigger != false)
            {
                ReasonOfClosing = nxClosingReason.Ok;
            }
            DialogResult = DialogResult.OK;
            if (Trigger == true)
                DoClose();
        }
    }


}
