/*
 * Scrolls content larger than the client area using two nxScrollBar children, one along the bottom
 * and one along the right edge. OnResize compares ScrollSize with the client size to decide which
 * bars show, then sizes, places and sets the ranges of both. ScrollTo and ScrollContent move the
 * bar positions, and ScrollTo raises HorizontalScroll or VerticalScroll when a position changes.
 * WndProc turns the two scroll messages it handles into ScrollEventArgs for the eer and ees
 * handlers and writes back any NewValue they change. A middle-button rolling mode shows a
 * RollShadow at the click point, mouse moves pick a direction from it, and a timer steps the
 * matching bar.
 */
namespace WelroNix 
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

[ToolboxItem(false),DesignTimeVisible(false)]
   public partial class  nxScrollControl :  Control, InxScrollControl
   {
        #region | Private |

        ScrollInfo si=new ScrollInfo();

        /// <summary>
        /// Both bars are created in the constructor, and the layout, scroll, offset and timer code
        /// all read them through these fields.
        /// </summary>
        private nxScrollBar fHorzScrollBar;
        private Rectangle fHorzScrollClipRect;
        private RollDirection fRollDirection = RollDirection.Center;
        private Cursor fRollCenter;
        private Cursor fRollDown;
        private bool fRolling;
        private Point fRollPoint;
        /// <summary>
        /// Its Position is in screen coordinates, taken from PointToScreen, and mouse moves are
        /// measured against its center.
        /// </summary>
        private RollShadow fRollShadow;
        private  System.Windows.Forms.Timer fRollTimer;
        private Cursor fRollUp;
        private   nxScrollBar fVertScrollBar;
        private Rectangle fVertScrollClipRect;
        private Size scrollsize;
        /// <summary>
        /// WndProc invokes this handler and ees for the horizontal and vertical scroll messages; it
        /// may change NewValue to move the bar.
        /// </summary>
        private System.Windows.Forms.ScrollEventHandler eer;
        private System.Windows.Forms.ScrollEventHandler ees;
        #endregion

        public nxScrollControl()  
        {
            // A zero content size means neither bar shows on the first resize until ScrollSize is
            // set larger than the client area.
            ScrollSize = new Size(0, 0);
            fHorzScrollBar = new nxScrollBar(this);
            fHorzScrollBar.Orientation = nxScrollBarOrientation.Horizontal;
            fHorzScrollBar.Hide();
            fVertScrollBar = new nxScrollBar(this);
            fVertScrollBar.Orientation = nxScrollBarOrientation.Vertical;
            fVertScrollBar.Hide();
            fRollShadow = new RollShadow();
            fRollShadow.Visible = false;
            // No Interval is set here, and the timer stays off until BeginRolling enables it.
            fRollTimer = new System.Windows.Forms.Timer();
            fRollTimer.Enabled = false;
            fRollTimer.Tick += new EventHandler(OnRollTimerTick);
            fRollCenter = GetCursorFromResx(WelroNix.Sources.CommonCursors.RollCenter);
            fRollDown = GetCursorFromResx(WelroNix.Sources.CommonCursors.RollDown);
            fRollUp = GetCursorFromResx(WelroNix.Sources.CommonCursors.RollUp);
        }

        #region | Events |
        public event ScrollEventHandler HorizontalScroll;
        public event ScrollEventHandler VerticalScroll;
        #endregion

        #region | Properties |
        public nxScrollBar HorzScrollBar
        {
            get
            {
                return this.fHorzScrollBar; }
            set
            {
                this.fHorzScrollBar = value;
            }
        }
        public nxScrollBar VertScrollBar
        {
            get
            {
                return this.fVertScrollBar;
            }
            set
            {
                this.fVertScrollBar = value;
            }
        }
        /// <summary>
        /// Each time the handle is created, extra bits are ORed into the style and extended style
        /// that the base class returns.
        /// </summary>
        protected override  System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                  System.Windows.Forms.CreateParams result = base.CreateParams;
                result.Style |= 1048576;
                result.ExStyle |= 512;
                return result;
           }
        }
        protected Rectangle HorzScrollClipRect
        {
            get
            {
                return this.fHorzScrollClipRect;
            }
            set
            {
                this.fHorzScrollClipRect = value;
            }
        }
        protected bool Rolling
        {
            get
            {
                return this.fRolling;
            }
        }
        /// <summary>
        /// The setter only stores the size; bars appear, hide or change range only on the next
        /// OnResize.
        /// </summary>
        protected Size ScrollSize
        {
            get
            {
                return this.scrollsize;
            }
            set
            {
                this.scrollsize = value;
            }
        }
        /// <summary>
        /// OnResize recomputes both clip rectangles on every resize, replacing any value set here.
        /// </summary>
        protected Rectangle VertScrollClipRect
        {
            get
            {
                return this.fVertScrollClipRect;
            }
            set
            {
                this.fVertScrollClipRect = value;
            }
        }
        #endregion

        #region | Routines |
        /// <summary>
        /// Puts high in the upper 16 bits and low in the lower 16, e.g. low 5 and high 2 give
        /// 2*65536+5 = 131077.
        /// </summary>
        public static uint BuildWParam(ushort low, ushort high)
        {
            return ((uint)((ulong)(high * 65536) + low));
        }

        /// <summary>
        /// Inverse of BuildWParam for the upper half: 131077 &gt;&gt; 16 gives 2.
        /// </summary>
        public static ushort HighWord(uint val)
        {
            return (ushort)(val >> 16);
        }

        /// <summary>
        /// Masks off the upper half: 131077 &amp; 65535 gives 5.
        /// </summary>
        public static ushort LowWord(uint val)
        {
            return (ushort)(val & 65535);
        }

        /// <summary>
        /// OnMouseMove calls this with ToPos 0, so while the horizontal bar shows, the result is
        /// just the cursor's horizontal distance from the roll center.
        /// </summary>
        public virtual int GetHorzScrollOffset(int FromPos, int ToPos)
        {
            int urs;
            Debug.Trace("nxScrollControl.GetHorzScrollOffset");
            if (fHorzScrollBar.Visible)
            {
                urs = FromPos - ToPos;
            }
            else
            {
                urs = 0;
                Debug.Trace("nxScrollControl.GetHorzScrollOffset done");
            }
            return urs;
        }

        /// <summary>
        /// Scales delta by the vertical range beyond the content height over the client height left
        /// after the clip strip, then halves it; integer division truncates, e.g. delta 30, Max
        /// 1200, content height 1000, client height 400, clip 0: 30*200/400 = 15, /2 = 7.
        /// </summary>
        public virtual int GetVertScrollOffset(int delta)
        {
            int urs;
            if (fVertScrollBar.Visible)
            {
                urs = (delta * (fVertScrollBar.Max - scrollsize.Height)) / (ClientSize.Height - fVertScrollClipRect.Height) / 2;
            }
            else
            {
                urs = 0;
            }
            return urs;
        }

        /// <summary>
        /// Only one axis moves per call, chosen by Orientation; the other delta is ignored, and no
        /// scroll event is raised, unlike ScrollTo.
        /// </summary>
        public virtual void ScrollContent(nxScrollBarOrientation Orientation, int DeltaX, int DeltaY)
        {
            Debug.Trace("nxScrollControl.ScrollContent");
            if (Orientation == nxScrollBarOrientation.Horizontal)
            {
                fHorzScrollBar.Position += DeltaX;
            }
            else
            {
                fVertScrollBar.Position += DeltaY;
            }
            Invalidate();
            Debug.Trace("nxScrollControlScrollContent done");
        }

        /// <summary>
        /// Hidden bars are left untouched, so x or y is ignored for an axis whose content fits.
        /// </summary>
        public void ScrollTo(int x, int y)
        {
           
            int num ;
            int num2 ;
           System.Windows.Forms.ScrollEventArgs sea;
            Debug.Trace("nxScrollControl.ScrollTo");
            if (fHorzScrollBar.Visible)
            {
                num = fHorzScrollBar.Position;
                fHorzScrollBar.Position = x;
                // Comparing against the position read back after the assignment means the event
                // fires only when the stored position really differs.
                if (num != fHorzScrollBar.Position)
                {
                    // OldValue and NewValue carry the before and after positions, and the type is
                    // always EndScroll.
                    sea = new ScrollEventArgs(ScrollEventType.EndScroll, num, fHorzScrollBar.Position, ScrollOrientation.HorizontalScroll);
                    OnHorizontalScroll(sea);
                }
            }
            if (fVertScrollBar.Visible)
            {
                num2 = fVertScrollBar.Position;
                fVertScrollBar.Position = y;
                if (num2 != fVertScrollBar.Position)
                {
                    sea = new ScrollEventArgs(ScrollEventType.EndScroll, num2, fVertScrollBar.Position, ScrollOrientation.VerticalScroll);
                    OnVerticalScroll(sea);
                }
            }
        
            // Repaints even when neither position changed.
            Invalidate();
            Debug.Trace("nxScrollControl.ScrollTo done");
        }

        protected virtual void BeginRolling()
        {
            if (!fRolling)
            {
                // Captures the mouse so moves keep arriving while the cursor is outside the
                // control.
                SetCapture(Handle);
                fRollDirection = RollDirection.Center;
                // Index 4 is the entry OnMouseMove also uses for the center dead zone.
                fRollPoint = fRollShadow.RollPoints[4];
                // The timer is enabled before fRolling is set, but OnRollTimerTick checks
                // fRolling, so no step runs until both are done.
                fRollTimer.Enabled = true;
                fRolling = true;
            }
        }

        protected virtual void EndRolling()
        {
            if (fRolling)
            {
                ReleaseCapture();
                // X of -1 marks the shadow as no longer placed.
                fRollShadow.Position.X = -1;
                fRollTimer.Enabled = false;
                fRolling = false;
                // Posts message 0x20a with zero parameters to the control's own handle after
                // rolling stops.
                SendMessage(Handle, 0x20a, IntPtr.Zero, IntPtr.Zero);
            }
        }

        protected Cursor GetCursorFromResx(byte[] buffer)
        {
            // The cursor is read from the byte array held in resources.
            MemoryStream input = new MemoryStream(buffer);
            return new Cursor(input);
        }

        protected virtual void OnHorizontalScroll(ScrollEventArgs sea)
        {
            if (HorizontalScroll != null)
            {
                HorizontalScroll(this, sea);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Middle)
            {
                // Centers the shadow on the click point in screen coordinates, matching the
                // Control.MousePosition used in OnMouseMove.
                fRollShadow.Position = this.PointToScreen(e.Location);
                fRollShadow.Position.X -= fRollShadow.Width / 2;
                fRollShadow.Position.Y -= fRollShadow.Height / 2;
                fRollShadow.Visible = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point point = Control.MousePosition;
            // Positive when the cursor is left of a point 3 pixels before the shadow center, e.g.
            // shadow at 100 and width 32 give 100+16-3 = 113, so a cursor at 150 gives -37.
            int num = ((fRollShadow.Position.X + (fRollShadow.Width / 2)) - 3) - point.X;
            int num2 = ((fRollShadow.Position.Y + (fRollShadow.Height / 2)) - 3) - point.Y;
        
            if (this.fRolling)
            {
                fRollPoint.X = -this.GetHorzScrollOffset(num, 0);
                fRollPoint.Y = -this.GetVertScrollOffset(num2);
                // A 6-pixel dead zone on both axes keeps the center direction for small moves.
                if ((Math.Abs(num) <= 6) && (Math.Abs(num2) <= 6))
                {
                    fRollDirection = RollDirection.Center;
                    fRollPoint = fRollShadow.RollPoints[4];
                }
                else if (Math.Sqrt(((double) num2) * num2) == Math.Max(Math.Sqrt(((double) num) * num), Math.Sqrt(((double) num2) * num2)))
                {
                    // num2 is negative when the cursor is lower on screen than the reference
                    // point, which selects North here.
                    if (num2 < 0)
                    {
                        fRollDirection = RollDirection.North;
                        fRollPoint = fRollShadow.RollPoints[1];
                    }
                    else
                    {
                        fRollDirection = RollDirection.South;
                        fRollPoint = fRollShadow.RollPoints[7];
                    }
                }
                else if (num < 0)
                {
                    fRollDirection = RollDirection.West;
                    fRollPoint = fRollShadow.RollPoints[5];
                }
                else
                {
                    fRollDirection = RollDirection.East;
                    fRollPoint = fRollShadow.RollPoints[3];
                }
                // The cursor depends only on the axis: North and South share one image, East and
                // West another, and the center its own.
                switch (fRollDirection)
                {
                    case RollDirection.North:
                    case RollDirection.South:
                        Cursor.Current = this.fRollDown;
                        break;

                    case RollDirection.East:
                    case RollDirection.West:
                        Cursor.Current = this.fRollUp;
                        break;

                    default:
                        Cursor.Current = this.fRollCenter;
                        break;
                }
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Releasing the middle button only hides the shadow; fRolling and the timer are left
            // as they are.
            if (e.Button == MouseButtons.Middle)
            {
                fRollShadow.Visible = false;
            }
        }

        protected virtual void OnVerticalScroll(ScrollEventArgs sea)
        {
            if (this.VerticalScroll != null)
            {
                this.VerticalScroll(this, sea);
            }
        }

        /// <summary>
        /// Handles the standard Win32 scroll and extra-mouse messages itself before the base window
        /// procedure runs.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
           ScrollEventArgs sea;
               switch (msg.Msg)
                {
                    // The OldValue is 0 and NewValue starts at the current horizontal position;
                    // the scroll type comes from the low word of WParam.
                    case 0x114:
                        sea = new ScrollEventArgs(GetEventType(msg.WParam), 0, this.fHorzScrollBar.Position, ScrollOrientation.HorizontalScroll);
                        if (eer != null)
                        {
                            eer(this, sea);
                        }
                        // The bar moves only if the eer handler changed NewValue.
                        if (sea.NewValue != this.fHorzScrollBar.Position)
                        {
                            this.fHorzScrollBar.Position = sea.NewValue;
                        }
                        break;

                    case 0x115:
                        sea = new ScrollEventArgs(GetEventType(msg.WParam), 0, this.fVertScrollBar.Position, ScrollOrientation.VerticalScroll);
                        if (ees != null)
                        {
                            ees(this, sea);
                        }
                        // The vertical case mirrors the horizontal one with ees and the vertical
                        // bar.
                        if (sea.NewValue != this.fVertScrollBar.Position)
                        {
                            this.fVertScrollBar.Position = sea.NewValue;
                        }
                        break;

                    // Any of these three messages ends rolling mode before the base window
                    // procedure sees it.
                    case 0x20b:
                    case 0x20e:
                    case 0x20d:
                        if (fRolling)
                        {
                            EndRolling();
                        }
                        break;
                }
            

            // Every message, handled above or not, still reaches the base window procedure.
            base.WndProc(ref msg);
        }

        /// <summary>
        /// Lays the bars out after every resize, from the new client size (Mono sends no WM_SIZE,
        /// and a resize is raised on every platform).
        /// </summary>
        protected override void OnResize(EventArgs args)
        {
            base.OnResize(args);
            {

                {
                    // Packs the client width in the low word and the height in the high word, as
                    // WM_SIZE does, e.g. 0x00C80190 gives width 400 and height 200.
                    int val = (int)BuildWParam((ushort)ClientSize.Width, (ushort)ClientSize.Height);
                    try
                    {
                        // A bar shows while the content is larger than the client area; its clip
                        // rectangle is the strip it takes along its edge.
                        fHorzScrollBar.Visible = scrollsize.Width > ClientSize.Width;
                        fVertScrollBar.Visible = scrollsize.Height > ClientSize.Height;
                        // The clip strip is the bar's current thickness along the bottom edge, or
                        // empty when the bar is hidden, so its height is 0 in later subtractions.
                        fHorzScrollClipRect = fHorzScrollBar.Visible ? new Rectangle(0, ClientSize.Height - fHorzScrollBar.Height, ClientSize.Width, fHorzScrollBar.Height) : Rectangle.Empty;
                        fVertScrollClipRect = fVertScrollBar.Visible ? new Rectangle(ClientSize.Width - fVertScrollBar.Width, 0, fVertScrollBar.Width, ClientSize.Height) : Rectangle.Empty;
                        // With a horizontal bar this takes the packed client width minus the
                        // vertical clip width; the values set here and in the two ifs are replaced
                        // by the block that follows.
                        fHorzScrollBar.Width = fHorzScrollBar.Orientation == nxScrollBarOrientation.Horizontal ?  LowWord((uint)val)- fVertScrollClipRect.Width : Math.Min(ClientSize.Width, scrollsize.Width);
                        fVertScrollBar.Height = fHorzScrollBar.Orientation == nxScrollBarOrientation.Horizontal ? (ClientSize.Height - fHorzScrollClipRect.Height) : Math.Min(ClientSize.Height, scrollsize.Height);
                        if (fHorzScrollBar.Visible)
                        {
                            fVertScrollBar.Height = fVertScrollBar.Height- fHorzScrollClipRect.Height;
                        }
                        if (fVertScrollBar.Visible)
                        {

                            fHorzScrollBar.Width = fHorzScrollBar.Width - fVertScrollClipRect.Width;

                        }

                        // Either branch assigns the same final sizes, e.g. client 400x200 with
                        // both bars 17 thick: vertical height 200-17-1 = 182, horizontal width
                        // 400-17 = 383.
                        if ((HighWord((uint)val) - fHorzScrollClipRect.Height) > (fVertScrollBar.Height + 1))
                        {
                            fVertScrollBar.Height=(HighWord((uint)val) - fHorzScrollClipRect.Height)-1;
                            fHorzScrollBar.Width = LowWord((uint)val) - fVertScrollClipRect.Width;
                        }
                        else
                        {
                       
                            fVertScrollBar.Height = (HighWord((uint)val) - fHorzScrollClipRect.Height) - 1;
                            fHorzScrollBar.Width = (LowWord((uint)val) - fVertScrollClipRect.Width);

                        }
                        // Max is the full content length and PageSize the visible bar length; e.g.
                        // content 1000x600 with the sizes above gives Max 1000 and page 383
                        // horizontally, Max 600 and page 182 vertically.
                        fHorzScrollBar.Max = (fHorzScrollBar.Width > 0) ? Math.Max(scrollsize.Width, fHorzScrollBar.Width) : scrollsize.Width;
                        // A zero or negative height sets the vertical Max to 0, while the
                        // horizontal Max falls back to the content width.
                        fVertScrollBar.Max = (fVertScrollBar.Height > 0) ? Math.Max(scrollsize.Height, fVertScrollBar.Height) : 0;
                        fHorzScrollBar.PageSize = fHorzScrollBar.Width;
                        fVertScrollBar.PageSize = fVertScrollBar.Height;
                        // The bars run along the bottom and the right edge.
                        fHorzScrollBar.Location = new Point(0, ClientSize.Height - fHorzScrollBar.Height);
                        fVertScrollBar.Location = new Point(ClientSize.Width - fVertScrollBar.Width, 0);
                    }
                    catch (Exception e)
                    {
                        // Any exception during layout is traced and swallowed, so a resize never
                        // lets it escape from OnResize.
                        Debug.Trace("ScrollControl: iteration " + e.Message);
                    }
                }
            }
        }
        #endregion

        #region | Misc |
        private static ScrollEventType GetEventType(IntPtr wparam)
        {
            // BuildWParam with a high word of 0 keeps only the low 16 bits, e.g. a WParam of
            // 0x00320005 gives 5 and ThumbTrack.
            switch (BuildWParam((ushort)(int)wparam, 0))
            {
                case 0:
                    return ScrollEventType.SmallDecrement;

                case 1:
                    return ScrollEventType.SmallIncrement;

                case 2:
                    return ScrollEventType.LargeDecrement;

                case 3:
                    return ScrollEventType.LargeIncrement;

                case 4:
                    return ScrollEventType.ThumbPosition;

                case 5:
                    return ScrollEventType.ThumbTrack;

                case 6:
                    return ScrollEventType.First;

                case 7:
                    return ScrollEventType.Last;

                case 8:
                    return ScrollEventType.EndScroll;
            }
            // Codes above 8 are treated as EndScroll.
            return ScrollEventType.EndScroll;
        }

        private void OnRollTimerTick(object sender, EventArgs e)
        {
            // Each tick moves one bar 4 units in the chosen direction, and Center moves nothing;
            // North lowers the vertical position, and East raises the horizontal one.
            if (fRolling)
            {
                switch (fRollDirection)
                {
                    case RollDirection.North:
                        fVertScrollBar.Position -= 4;
                        break;

                    case RollDirection.East:
                        fHorzScrollBar.Position += 4;
                        break;

                    case RollDirection.South:
                        fVertScrollBar.Position += 4;
                        break;

                    case RollDirection.West:
                        fHorzScrollBar.Position -= 4;
                        break;
                }
            }
        }
        #endregion
    }
}
