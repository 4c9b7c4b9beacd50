/*
 * Draws a colored frame around one control and, when following focus, moves that frame to
 * whichever control the mouse is over inside a chosen container. nxFocusIndicator is a transparent
 * control placed over its neighbors. Setting Linkedto hooks that control's move and resize events,
 * and each of those events recomputes the frame's bounds through DoUpdatePosition. FollowFocus and
 * Container together decide whether the indicator is registered as an application message filter;
 * once it is, PreFilterMessage re-links the frame to the control under the mouse. A handler of
 * OnCanIndicateFocus can turn down each candidate through nxCanIndicateFocusEventArgs before the
 * link changes.
 */
namespace WelroNix
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;

    /// <summary>
    /// Handlers receive the indicator and one shared args object; whatever CanIndicateFocus holds
    /// after they return decides whether the frame moves.
    /// </summary>
    public delegate void nxCanIndicateFocusEvent(nxFocusIndicator sender, nxCanIndicateFocusEventArgs e);

    /// <summary>
    /// Carries one candidate control and the answer for it; a handler sets CanIndicateFocus to
    /// false to keep the frame where it is.
    /// </summary>
    public class nxCanIndicateFocusEventArgs
    {
        public bool CanIndicateFocus;
        public Control Target;

        public nxCanIndicateFocusEventArgs()
        {
            this.CanIndicateFocus = true;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so CanIndicateFocus is first true and is then
        /// overwritten by the value passed in.
        /// </summary>
        public nxCanIndicateFocusEventArgs(Control Target, bool CanIndicateFocus) : this()
        {
            this.Target = Target;
            this.CanIndicateFocus = CanIndicateFocus;
        }
    }

    public class nxFocusIndicator : Control, IMessageFilter
    {
        private nxCanIndicateFocusEvent fCanIndicateFocus;
        private ContainerControl fContainer;
        private Color fColor = Color.Salmon;
        private Control fControl = null;
        private bool fFollowFocus = false;
        private int fLineWidth = 1;
        private int fSpacing = 3;

        public nxFocusIndicator()
        {
            InitializeComponent();
            // SupportsTransparentBackColor has to be on before BackColor is set to Transparent,
            // because WinForms rejects a transparent back color otherwise; Opaque stops the
            // control from painting a background of its own.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.Opaque, true);
            BackColor = Color.Transparent;
        }

        /// <summary>
        /// An indicator that container disposes with its other components.
        /// </summary>
        public nxFocusIndicator(System.ComponentModel.IContainer container)
            : this()
        {
            container.Add(this);
        }

        /// <summary>
        /// Subscribers are stored in fCanIndicateFocus, which DoCanIndicateFocus invokes for each
        /// candidate control found under the mouse.
        /// </summary>
        [Category("WelroNix")]

        public event nxCanIndicateFocusEvent OnCanIndicateFocus
        {
            add => this.fCanIndicateFocus += value;
            remove => this.fCanIndicateFocus -= value;
        }

        [DefaultValue(typeof(Color), "Transparent")]
        public override Color BackColor
        {
            get => base.BackColor;
            set
            {
                base.BackColor = value;
                // Do not remove the Below (Invalidate Only doesnt Work!!).
                Size size = this.Size;
                // MinimumSize is 5 by 5, so this first assignment shrinks the control to 5 by 5
                // rather than to nothing; the next line puts the saved size back.
                this.Size = new Size(0, 0);
                this.Size = size;
            }
        }
        [Description("The FocusControl Color.")]
        [DefaultValue(typeof(Color), "Salmon")]
        [Category("WelroNix")]
        public Color Color
        {
            get => this.fColor;
            set
            {
                this.fColor = value;
                // Only a repaint is needed, because the color does not change the frame's bounds.
                Invalidate();
            }
        }
        [Category("WelroNix")]
        [Description("The Container to Follow focus inside.")]
        public ContainerControl Container
        {
            get => this.fContainer;
            set
            {
                this.fContainer = value;
                // Registers the message filter when FollowFocus was set first.
                this.FollowFocus = this.fFollowFocus;
            }
        }
        [Category("WelroNix")]
        [DefaultValue(false)]
        [Description("Gets or sets a value indicating whether Follow Focus.")]
        public bool FollowFocus
        {
            get => this.fFollowFocus;
            set
            {
                this.fFollowFocus = value;
                // The filter is registered once, while both FollowFocus and Container are set,
                // whichever of them is set last.
                Application.RemoveMessageFilter(this);
                if (!(Container is null) && this.FollowFocus)
                {
                    Application.AddMessageFilter(this);
                };
                Invalidate();
            }
        }
        [Description("The FocusControl Line Width.")]
        [Category("WelroNix")]
        [DefaultValue(2)]
        public int LineWidth
        {
            get => this.fLineWidth;
            set
            {
                // A new line width only repaints here; the frame's margin, which uses twice the
                // line width, is recomputed at the next DoUpdatePosition, such as when the linked
                // control moves or Spacing is set.
                this.fLineWidth = value;
                Invalidate();
            }
        }
        [Category("WelroNix")]
        [Description("The Control to Follow.")]
        [TypeConverter(typeof(nxSiblingConverter))]
        public Control Linkedto
        {
            get => this.fControl;
            set
            {
                // Unhooking the previous control first means a control carries at most one set of
                // these handlers, even when the same control is assigned again.
                if (!(this.fControl is null))
                {
                    this.fControl.LocationChanged -= this.fControl_LocationChanged;
                    this.fControl.Move -= this.fControl_Move;
                    this.fControl.SizeChanged -= this.fControl_SizeChanged;
                };
                this.fControl = value;
                if (!(this.fControl is null))
                {
                    this.fControl.LocationChanged += this.fControl_LocationChanged;
                    this.fControl.Move += this.fControl_Move;
                    this.fControl.SizeChanged += this.fControl_SizeChanged;
                    // While nxParentForm.FormLoading is true the bounds are left alone; the next
                    // move or resize of the control then places the frame.
                    if (nxParentForm.FormLoading == false)
                        DoUpdatePosition();
                };
            }
        }
        [Category("WelroNix")]
        [DefaultValue(3)]
        [Description("The Spacing Between this PromptLabel and the Control to Follow.")]
        public int Spacing
        {
            get => this.fSpacing;
            set
            {
                this.fSpacing = value;
                // Unlike Linkedto, this repositions at once without checking FormLoading; with no
                // linked control, DoUpdatePosition simply returns.
                DoUpdatePosition();
            }
        }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                // Turn on WS_EX_TRANSPARENT            
                createParams.ExStyle = createParams.ExStyle | 0x20;
                return createParams;
            }
        }
        public void DoUpdatePosition()
        {
            if (this.Linkedto is null)
            {
                return;
            };
            // The frame surrounds the control with a margin of twice the line width plus the
            // spacing on each side. With a line width of 1 and spacing 3, it sits 5 pixels out and
            // is 10 pixels wider and taller. The control's place already holds the container's
            // scroll and padding.
            var location = new Point(this.Linkedto.Left - (this.LineWidth * 2) - this.fSpacing,
                this.Linkedto.Top - (this.LineWidth * 2) - this.fSpacing);
            // Left and Top are in the linked control's parent coordinates, so the frame lines up
            // only when the indicator shares that parent.
            var size = new Size(this.Linkedto.Width + (this.LineWidth * 4) + (this.fSpacing * 2), this.Linkedto.Height + (this.LineWidth * 4) + (this.fSpacing * 2));
            // Bounds are written only when they differ, which avoids a layout and repaint on every
            // move event; this step also shows an indicator that was hidden.
            if (this.Location != location || this.Size != size || !this.Visible)
            {
                this.Location = location;
                this.Size = size;
                this.Visible = true;
            };
        }
        /// <summary>
        /// Runs for every message the application's loop dispatches, not only mouse messages, and
        /// reads the mouse position each time; returning false lets each message go on to its
        /// target.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (this.Container is null)
            {
                return false;
            }

            // get Control under mouse (the mouse position is in screen coordinates):
            var target = this.Container.GetChildAtPoint(this.Container.PointToClient(nxLicensingSupport.ReadMousePosition()),
                                                                     GetChildAtPointSkip.Invisible | GetChildAtPointSkip.Disabled);

            // Check if target control can indicate focus; the indicator itself, standing in front
            // of the control it frames, is never followed:
            if (target != this && this.DoCanIndicateFocus(target, this.FollowFocus))
            {
                // When no child is under the mouse, target is null and the link is cleared, so the
                // paint handler then draws nothing; assigning the control already linked rehooks
                // its events and repositions the frame.
                this.Linkedto = target;
            }

            return false;
        }

        /// <summary>
        /// With no subscribers the answer is CanFocus unchanged; otherwise one args object passes
        /// through every handler, so the last handler to write CanIndicateFocus decides.
        /// </summary>
        protected bool DoCanIndicateFocus(Control Target, bool CanFocus)
        {
            if (!(this.fCanIndicateFocus is null))
            {
                var args = new nxCanIndicateFocusEventArgs(Target, CanFocus);
                this.fCanIndicateFocus(this, args);
                return args.CanIndicateFocus;
            };
            return CanFocus;
        }

        /// <summary>
        /// Leaving this empty, together with the Opaque style and WS_EX_TRANSPARENT, keeps the area
        /// inside the frame unpainted, so the framed control stays visible.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
        /// <summary>
        /// All three handlers of the linked control reposition the frame; one move raises both Move
        /// and LocationChanged, so DoUpdatePosition may run twice, and the second run finds nothing
        /// changed.
        /// </summary>
        private void fControl_LocationChanged(object sender, EventArgs e)
        {
            DoUpdatePosition();
        }
        private void fControl_Move(object sender, EventArgs e)
        {
            DoUpdatePosition();
        }

        private void fControl_SizeChanged(object sender, EventArgs e)
        {
            DoUpdatePosition();
        }
        private void FocusIndicator_LocationChanged(object sender, EventArgs e)
        {
            Invalidate();
        }
        private void FocusIndicator_Paint(object sender, PaintEventArgs e)
        {
            // Nothing is drawn without a line width, a linked control, a color with some opacity,
            // a container, or visibility of both the indicator and its control.
            if (this.fLineWidth == 0 || this.fControl is null || this.fColor.A == 0 || this.Container is null ||
                !this.fControl.Visible || this.Visible == false)
            {
                return;
            };

            // li is the thickness of each bar: half the line width rounded up, plus the line
            // width. A line width of 1 gives 1 + 1 = 2; a line width of 3 gives 2 + 3 = 5.
            int li = (int)Math.Ceiling(this.fLineWidth / 2m) + this.LineWidth;

            // For a 30 by 20 indicator with line width 1 and spacing 3 (li 2), the bars are a
            // right bar (28, 0, 2, 18), a bottom piece (24, 16, 4, 2), a left bar (0, 3, 2, 16), a
            // top bar (2, 0, 26, 2) and a bottom left square (0, 18, 2, 2).
            e.Graphics.FillRectangle(new SolidBrush(this.fColor),
                                    new Rectangle(this.Width - li, 0, li, this.Height - li));
            e.Graphics.FillRectangle(new SolidBrush(this.fColor),
                                    new Rectangle(this.Width - li - li - this.Spacing + this.LineWidth, this.Height - (li * 2),
                                            li + this.Spacing - this.LineWidth, li));
            e.Graphics.FillRectangle(new SolidBrush(this.fColor),
                                    new Rectangle(0, li + (li / 2), li, this.Height - (li * 2)));
            e.Graphics.FillRectangle(new SolidBrush(this.fColor),
                                    new Rectangle(li, 0, this.Width - (li * 2), li));
            e.Graphics.FillRectangle(new SolidBrush(this.fColor),
                                    new Rectangle(0, Height - li, li, li));
        }

        private void FocusIndicator_VisibleChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Sets the 5 by 5 minimum size and wires the indicator's own visibility, location and
        /// paint events to its handlers; the constructor calls this before it sets the styles.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FocusIndicator
            // 
            this.MinimumSize = new System.Drawing.Size(5, 5);
            this.VisibleChanged += new System.EventHandler(this.FocusIndicator_VisibleChanged);
            this.LocationChanged += new System.EventHandler(this.FocusIndicator_LocationChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FocusIndicator_Paint);
            this.ResumeLayout(false);
        }
    }
}
