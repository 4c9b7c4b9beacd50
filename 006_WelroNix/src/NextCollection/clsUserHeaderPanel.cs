/*
 * Provides WinForms panels made of a header strip above a hosted content control, plus a container
 * that stacks such panels and keeps one open. nxUserHeaderPanel places its nxHeaderPanelContent
 * child below a HeaderHeight-tall strip, tracks hover and press state for that strip, and leaves
 * drawing to the OnPaintHeader hook. nxFlipPanel collapses to its header by saving its full height
 * and restores that height on expand. nxPanelCollection collapses every nxPanel child when one is
 * selected and lays them out top to bottom. The designer classes let controls be dropped onto the
 * inner content control at design time and lock panels that sit inside a collection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms.Design;

namespace WelroNix.NextCollection
{
    /// <summary>
    /// Kept out of the toolbox; the designer attribute exposes the content child for design-time
    /// editing.
    /// </summary>
    [ToolboxItem(false)]
    [Designer(typeof(nxContentPanelDesigner))]
    public class nxUserHeaderPanel : UserControl
    {
        /// <summary>
        /// Default header height in pixels; it also serves as the DefaultValue of HeaderHeight.
        /// </summary>
        private const int szHeaderHeight = 18;

        /// <summary>
        /// Created in InitializeComponent and always sized to the area below the header by
        /// UpdateContentBounds.
        /// </summary>
        private nxHeaderPanelContent _Content;
        private bool _HotTrack = false;
        private Image _Image;
        private Font FHeaderFont;
        private string FHeaderText;

        public nxUserHeaderPanel()
        {
            // Must run first, because UpdateContentBounds and the Resize subscription below both
            // dereference _Content.
            InitializeComponent();

            // Opaque means the background is not erased before OnPaint, so all drawing is left to
            // the paint hooks.
            SetStyle(ControlStyles.Opaque, true);
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            UpdateContentBounds();
            _Content.Resize += OnContentResize;

            BackColor = SystemColors.Window;
            // Bold copy of the font current at construction; later changes to Font do not update
            // it, only the HeaderFont setter does.
            FHeaderFont = new Font(Font, FontStyle.Bold);
        }

        private void OnContentResize(object sender, EventArgs e)
        {
            // Any size change of the content child repaints the whole control, header included.
            Invalidate();
        }

        #region "Properties"

        private bool FDividerLine = false;
        [DefaultValue(false)]
        [Category("Divider")]
        public bool DividerLine
        {
            get { return FDividerLine; }
            set
            {
                FDividerLine = value;
                Invalidate();
            }
        }

        private Color FDividerLineColor = SystemColors.GrayText;
        [Category("Divider")]
        public Color DividerLineColor
        {
            get { return FDividerLineColor; }
            set
            {
                FDividerLineColor = value;
                Invalidate();
            }
        }

        [Category("Container")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public nxHeaderPanelContent FlipContent { get { return _Content; } }

        private nxImagePosition FGlyphPosition = nxImagePosition.Before;
        [Category("Glyph")]
        [DefaultValue(nxImagePosition.Before)]
        public nxImagePosition ImagePosition
        {
            get { return FGlyphPosition; }
            set
            {
                FGlyphPosition = value;
                Invalidate();
            }
        }

        private Color FHeaderBackColor = SystemColors.ButtonFace;
        [Category("Header")]
        public Color HeaderBackColor
        {
            get { return FHeaderBackColor; }
            set
            {
                FHeaderBackColor = value;
                Invalidate();
            }
        }

        [Category("Header")]
        public Font HeaderFont
        {
            get { return FHeaderFont; }
            set
            {
                FHeaderFont = value;
                Invalidate();
            }
        }

        private Color FHeaderForeColor = SystemColors.ControlText;
        [Category("Header")]
        public Color HeaderForeColor
        {
            get { return FHeaderForeColor; }
            set
            {
                FHeaderForeColor = value;
                Invalidate();
            }
        }

        private int FHeaderHeight = szHeaderHeight;
        [Category("Header")]
        [DefaultValue(szHeaderHeight)]
        public int HeaderHeight
        {
            get { return FHeaderHeight; }
            set
            {
                FHeaderHeight = value;
                // Changing the height moves the content child. For example, in a 350x250 control
                // with a header of 18, the content gets bounds 0,18,350,232.
                UpdateContentBounds();
                Invalidate();
            }
        }

        private int FHeaderIndent = 4;
        [Category("Header")]
        [DefaultValue(4)]
        public int HeaderIndent
        {
            get { return FHeaderIndent; }
            set
            {
                FHeaderIndent = value;
                Invalidate();
            }
        }

        private nxHeaderLayout FHeaderLayout = nxHeaderLayout.LeftToRight;
        [DefaultValue(nxHeaderLayout.LeftToRight)]
        [Category("Header")]
        public nxHeaderLayout HeaderLayout
        {
            get { return FHeaderLayout; }
            set
            {
                FHeaderLayout = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Uses ClientSize.Width, while the mouse and paint code build the same strip from Width.
        /// </summary>
        [Browsable(false)]
        public Rectangle HeaderRectangle { get { return new Rectangle(0, 0, ClientSize.Width, HeaderHeight); } }

        private nxButtonState FHeaderState = nxButtonState.Normal;
        /// <summary>
        /// Each assignment repaints the whole control, even when the value is unchanged.
        /// </summary>
        protected nxButtonState HeaderState
        {
            get { return FHeaderState; }
            set
            {
                FHeaderState = value;
                Invalidate();
            }
        }

        private nxFlipHeaderStyle FHeaderStyle = nxFlipHeaderStyle.Solid;
        [Category("Header")]
        [DefaultValue(nxFlipHeaderStyle.Solid)]
        public nxFlipHeaderStyle HeaderStyle
        {
            get { return FHeaderStyle; }
            set
            {
                FHeaderStyle = value;
                Invalidate();
            }
        }

        [Category("Header")]
        public string HeaderText
        {
            get { return FHeaderText; }
            set
            {
                FHeaderText = value;
                Invalidate();
            }
        }

        [Category("Header")]
        [DefaultValue(false)]
        public bool HotTrack
        {
            get { return _HotTrack; }
            set
            {
                _HotTrack = value;
                Invalidate();
            }
        }

        [Category("Header")]
        public Image Image
        {
            get { return _Image; }
            set
            {
                _Image = value;
                Invalidate();
            }
        }
        #endregion

        /// <summary>
        /// Repaints only the header strip, leaving the content area untouched.
        /// </summary>
        public void InvalidateHeader()
        {
            Invalidate(new Rectangle(0, 0, Width, HeaderHeight));
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Leaving the control clears all hover and press bits at once.
            HeaderState = nxButtonState.Normal;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            Rectangle r = new Rectangle(0, 0, Width, HeaderHeight);
            // The flag values are compared as ints because the bits below are combined with |=, so
            // any added bit counts as a change.
            int oldstate = (int)HeaderState;
            if (r.Contains(e.X, e.Y))
            {
                // Bits only accumulate while the pointer is over the header. With HotTrack,
                // hovering gives Normal|Pressed, and dragging with a button held also adds
                // Selected. They are cleared only once the pointer is outside the strip or leaves
                // the control.
                if (HotTrack)
                    HeaderState |= nxButtonState.Pressed;
                if (e.Button != MouseButtons.None)
                {
                    HeaderState |= nxButtonState.Selected;
                }
            }
            else
                HeaderState = nxButtonState.Normal;

            if (oldstate != (int)HeaderState) Invalidate(r);

            base.OnMouseMove(e);
        }

        /// <summary>
        /// Only the hook runs, with the header rectangle. Because base.OnPaint is not called,
        /// handlers attached to the Paint event are not raised.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = new Rectangle(0, 0, Width, HeaderHeight);
            OnPaintHeader(e, r);
        }

        /// <summary>
        /// Empty by default; subclasses draw the header into r here.
        /// </summary>
        protected virtual void OnPaintHeader(PaintEventArgs e, Rectangle r)
        {
        }

        protected override void OnResize(EventArgs e)
        {
            // The control is repainted and the content refitted before base.OnResize raises
            // Resize, so handlers already see the new content bounds.
            Invalidate();
            UpdateContentBounds();
            base.OnResize(e);
        }

        protected void UpdateContentBounds()
        {
            // Content spans the full client width and everything below the header.
            _Content.Bounds = new Rectangle(0, HeaderHeight,
                ClientRectangle.Width, ClientRectangle.Height - HeaderHeight);
        }

        #region Designer generated code
        private void InitializeComponent()
        {
            this._Content = new nxHeaderPanelContent();
            this.SuspendLayout();
            // 
            // _Content
            // 
            this.Controls.Add(this._Content);
            // 
            // nxUserHeaderPanel
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Size = new System.Drawing.Size(350, 250);
            this.ResumeLayout(false);

        }
        #endregion
    }
    
    /// <summary>
    /// Registers the panel's content child as a nested designable part, so controls can be dropped
    /// onto it at design time. Any failure is reported in a message box instead of being thrown to
    /// the designer host.
    /// </summary>
    public class nxContentPanelDesigner : ParentControlDesigner
    {
        public override void Initialize(System.ComponentModel.IComponent component)
        {
            try
            {
                base.Initialize(component);
                EnableDesignMode(((nxUserHeaderPanel)component).FlipContent, "FlipContent");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
    #region nxHeaderPanel
    /// <summary>
    /// Adds nothing to the base drawing; it only makes the panel available in the toolbox.
    /// </summary>
    [ToolboxItem(true)]
    public class nxHeaderPanel : nxUserHeaderPanel
    {
        protected override void OnPaintHeader(PaintEventArgs e, Rectangle r)
        {
            base.OnPaintHeader(e, r);
        }
    }
    #endregion

    #region nxFlipPanel
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxFlipPanel.bmp")]
    public class nxFlipPanel : nxUserHeaderPanel
    {
        /// <summary>
        /// A square of side HeaderHeight centred across the client width at the top. For example,
        /// width 350 and header 18 give x = (350-18)/2 = 166, so the rectangle is 166,0,18,18.
        /// </summary>
        [Browsable(false)]
        public Rectangle ButtonRectangle
        {
            get
            {
                return new Rectangle((ButtonSize.Width - HeaderHeight) / 2, ClientRectangle.Top, HeaderHeight, HeaderHeight);
            }
        }

        /// <summary>
        /// Only the Width of this size is read here, by ButtonRectangle.
        /// </summary>
        [Browsable(false)]
        public Size ButtonSize { get { return new Size(ClientRectangle.Width, HeaderHeight * 2); } }

        private nxFlipButtonStyle _ButtonStyle = nxFlipButtonStyle.Triangle;
        [DefaultValue(nxFlipButtonStyle.Triangle)]
        public nxFlipButtonStyle ButtonStyle
        {
            get { return _ButtonStyle; }
            set
            {
                _ButtonStyle = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The panel starts expanded, so its first collapse shrinks it from its designed height.
        /// </summary>
        private bool _Expanded = true;
        [DefaultValue(true)]
        public bool Expanded
        {
            get
            {
                return _Expanded;
            }
            set
            {
                // Calls that do not change the value, or that arrive while a flip is in progress,
                // are ignored.
                if (_Expanded != value)
                {
                    if (_Flipping) return;
                    if (!_Expanded)
                        HeaderState = nxButtonState.Normal;
                    // Must be assigned before Flip, which reads Expanded to decide whether to
                    // shrink or restore.
                    _Expanded = value;
                    Flip();
                    if (_Expanded)
                        HeaderState = nxButtonState.Normal;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Last height recorded while not flipping; it is 0 until the first resize and is what an
        /// expand restores.
        /// </summary>
        private int _FullHeight = 0;

        /// <summary>
        /// Collapse saves the current height and shrinks to the bottom of ButtonRectangle, which is
        /// HeaderHeight because the client top is 0. For example, 250 becomes 18 and expanding sets
        /// 250 back. The _Flipping guard stops OnResize, which runs when Height is set, from
        /// overwriting _FullHeight with the collapsed height.
        /// </summary>
        public void Flip()
        {
            if (_Flipping) return;
            _Flipping = true;
            if (Expanded)
            {
                Height = _FullHeight;
            }
            else
            {
                _FullHeight = Height;
                Height = ButtonRectangle.Top + ButtonRectangle.Height;
            }
            _Flipping = false;
        }

        private bool _Flipping = false;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // A press anywhere in the control marks the header pressed, not only a press on the
            // header strip.
            HeaderState = nxButtonState.Pressed;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // With All, a release anywhere in the control toggles; with Button, only a release
            // inside ButtonRectangle toggles; with None, nothing toggles. After a toggle the
            // Expanded setter has already reset the state, so the method returns early.
            if (ToggleArea != nxToggleArea.None)
                if ((ToggleArea == nxToggleArea.All) ||
                   ((ToggleArea == nxToggleArea.Button) && ButtonRectangle.Contains(e.X, e.Y)
                   ))
                {
                    Expanded = !Expanded;
                    return;
                }
            HeaderState = nxButtonState.Normal;
        }

        protected virtual void OnPaintButton(PaintEventArgs e, Rectangle r)
        {
        }

        protected override void OnPaintHeader(PaintEventArgs e, Rectangle r)
        {
            base.OnPaintHeader(e, r);
            // The button is drawn after the header so it appears on top, always at ButtonRectangle
            // rather than r.
            OnPaintButton(e, ButtonRectangle);
        }

        protected override void OnResize(EventArgs e)
        {
            // The base resize refits the content first. The new height is then recorded as the
            // full height unless Flip caused the resize.
            base.OnResize(e);
            Invalidate();
            if (!_Flipping)
                _FullHeight = Height;
        }

        private nxToggleArea _ToggleArea = nxToggleArea.Button;
        [DefaultValue(nxToggleArea.Button)]
        public nxToggleArea ToggleArea
        {
            get { return _ToggleArea; }
            set
            {
                _ToggleArea = value;
                Invalidate();
            }
        }
    }
    #endregion

    #region nxAccordionPanel designer
    [DefaultEvent("SelectedIndexChanged")]
    [DefaultProperty("SelectedPanel")]
    [Designer(typeof(nxPanelCollectionDesigner))]
    public class nxPanelCollection : Control
    {
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Last selection reported through SelectedIndexChanged, used to suppress repeated events
        /// for the same panel.
        /// </summary>
        private nxPanel fOldSelection = null;

        public nxPanelCollection()
        {
            InitializeComponent();

            // For each control inside each panel, the anchor is set to top-left, the size
            // reassigned and the control refreshed, then the original anchor is restored. The
            // foreach cast assumes every child is an nxPanel.
            foreach (nxPanel p in this.Controls)
                foreach (Control c in p.Controls)
                {
                    AnchorStyles xAnchor = c.Anchor;
                    c.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    c.Size = c.Size;
                    c.Refresh();
                    c.Anchor = xAnchor;
                }
        }

        public event EventHandler SelectedIndexChanged;

        [Category("WelroNix")]
        [Editor(typeof(nxPanelCollectionDesigner.nxPanelCollectionEditor), typeof(UITypeEditor))]
        public ControlCollection Panels
        {
            get { return Controls; }
        }

        [Category("WelroNix")]
        [Browsable(false)]
        public int SelectedIndex
        {
            // Returns -1 when no panel is selected or the selection is not among the children.
            get { return Panels.IndexOf(SelectedPanel); }
            set
            {
                // Out-of-range indexes are ignored silently; the cast requires that child to be an
                // nxPanel.
                if (value < 0 || value >= Controls.Count) return;
                SelectedPanel = (nxPanel)Controls[value];
            }
        }

        private nxPanel fSelectedPanel;
        [Category("WelroNix")]
        [TypeConverter(typeof(nxPanelCollectionDesigner.nxSelectedPanelConverter))]
        public nxPanel SelectedPanel
        {
            get { return fSelectedPanel; }
            set
            {
                // Setting null only clears the selection, with no relayout. A panel whose parent
                // is another control is ignored without any event.
                if (fSelectedPanel != value)
                {
                    if (value == null) fSelectedPanel = null;
                    else
                    {
                        if (value.Parent != this) return;
                        fSelectedPanel = value;
                        Control.ControlCollection oControls = Panels;
                        // The number of panels this pass collapses, the selected one included,
                        // decides how much height the selection receives.
                        int iExpanded = 0;
                        foreach (Control oControl in oControls)
                        {
                            if (oControl is nxPanel)
                            {
                                nxPanel oPanel = (nxPanel)oControl;
                                if (oPanel.Expanded) { oPanel.Expanded = false; iExpanded++; }
                            }
                        }
                        // Example: a 350-high collection with three expanded panels whose headers
                        // are 18 gives iVisible = 350 - 3*18 = 296.
                        int iVisible = Height - iExpanded * fSelectedPanel.HeaderHeight;
                        int iTop = 0;
                        foreach (Control oControl in oControls)
                        {
                            // Only Y and Height are applied, so X and Width are left as they are.
                            // Unselected panels get height 0, and the selected panel gets
                            // iVisible.
                            oControl.SetBounds(0, iTop, Width, oControl == value ? iVisible : 0, BoundsSpecified.Y | BoundsSpecified.Height);
                            // Tab order follows vertical position, because TabIndex is set to each
                            // panel's top.
                            oControl.TabIndex = iTop;
                            if (oControl == value)
                            {
                                iTop += iVisible;
                                oControl.Visible = true;
                            }
                            else
                            {
                                // Continuing the example: panel 0 sits at top 0 and hidden, and
                                // pushes iTop to 18. The selected panel 1 sits at 18 with height
                                // 296, so iTop reaches 314, and panel 2 sits at 314. Unselected
                                // panels are hidden, and this line casts each of them to nxPanel.
                                iTop += ((nxPanel)oControl).Expanded ? 0 : ((nxPanel)oControl).HeaderHeight;
                                oControl.Visible = false;
                            }
                        }
                    }
                    if (fSelectedPanel != null)
                        fSelectedPanel.Invalidate(new Rectangle(0, 0, fSelectedPanel.Width, fSelectedPanel.HeaderHeight));
                    OnSelectedPanelChanged(new EventArgs());
                }
            }
        }

        protected override Size DefaultSize
        {
            get { return new Size(200, 350); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            // Each added nxPanel becomes the selection before base handling, so after adding
            // several panels the last one is selected.
            if (e.Control is nxPanel) SelectedPanel = (nxPanel)e.Control;
            base.OnControlAdded(e);
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
        }

        protected void OnSelectedPanelChanged(EventArgs e)
        {
            // The event fires only when the selection differs from the last one reported, even if
            // the setter calls this again.
            if (SelectedPanel == fOldSelection)
                return;
            fOldSelection = SelectedPanel;
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, new EventArgs());
        }
        #region Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            // 
            // nxPanelCollection
            // 
            this.Size = new System.Drawing.Size(200, 350);
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// Adds a verb that jumps to the parent collection and locks panels that are hosted by a
    /// collection.
    /// </summary>
    public class nxPanelDesigner : ScrollableControlDesigner
    {
        private nxPanel HostControl
        {
            get { return (nxPanel)Control; }
        }

        private ISelectionService fSelectionService;
        private DesignerVerbCollection fVerbs = new DesignerVerbCollection();

        public nxPanelDesigner()
        {
            DesignerVerb oVerb;
            oVerb = new DesignerVerb("Select PanelCollection", new EventHandler(OnSelectCollection));
            fVerbs.Add(oVerb);
        }

        public override SelectionRules SelectionRules
        {
            get
            {
                // A collection sets each panel's bounds itself, so inside one the designer cannot
                // move or resize the panel.
                if (HostControl.Parent is nxPanelCollection)
                    return SelectionRules.Locked;
                else
                    return SelectionRules.Visible | SelectionRules.Moveable | SelectionRules.AllSizeable;
            }
        }

         public ISelectionService SelectionService
         {
             get
             {
                 // The service is fetched once and cached; it stays null if the host does not
                 // provide it.
                 if (fSelectionService == null)
                     fSelectionService = (ISelectionService)base.GetService(typeof(ISelectionService));
                 return fSelectionService;
             }
         }

        public override DesignerVerbCollection Verbs
        {
            get { return fVerbs; }
        }

        protected override void OnPaintAdornments(PaintEventArgs pe)
        {
            // The outline is drawn only around a selected stand-alone panel. Its height is reduced
            // by one pixel so the bottom edge falls inside the client area.
            if (SelectionService.PrimarySelection == this.Control && !(HostControl.Parent is nxPanelCollection))
            {
                pe.Graphics.DrawRectangle(SystemPens.ControlDark, 
                    new Rectangle(0, 0, Control.ClientSize.Width, Control.ClientSize.Height - 1)
                    );
            }
        }

        protected override void PostFilterProperties(System.Collections.IDictionary properties)
        {
            // The Parent descriptor is replaced with a copy marked non-browsable, which hides it
            // in the property grid.
            base.PostFilterProperties(properties);
            // Hide Parent
            properties["Parent"] = TypeDescriptor.CreateProperty(typeof(nxPanelDesigner),
                (PropertyDescriptor)properties["Parent"], new Attribute[] { new BrowsableAttribute(false) });
        }

        private void OnSelectCollection(object sender, EventArgs e)
        {
            // If the panel's parent is not a collection, the as cast yields null and a one-element
            // array holding null is passed.
            if (SelectionService != null)
                SelectionService.SetSelectedComponents(new object[] { (HostControl.Parent as nxPanelCollection) }, SelectionTypes.Primary);
        }

        public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
        {
            // A newly created panel's content child is made designable so controls can be dropped
            // onto it.
            base.InitializeNewComponent(defaultValues);
            // Set LimitChildren
            if (this.Component != null)
                EnableDesignMode(((nxPanel)this.Component).FlipContent, "FlipContent");
        }
    }
        #endregion
}
