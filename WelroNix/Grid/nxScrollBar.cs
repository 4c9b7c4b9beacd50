/*
 * A self-painted scroll bar that turns mouse input into a clamped Position and reports each change
 * through PositionChanged. Max and PageSize both go through SetValues, which clamps them and pulls
 * Position back inside the new range, and the Position setter clamps every write between Min and
 * LastPosition. A press on an end button or on the bare track scrolls once and then again on each
 * timer tick while the left button stays down. A press on the thumb captures the mouse and maps
 * each move to a position until release. Lock and Unlock are counted, so nested pairs report once,
 * at the outermost Unlock.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// A scroll bar drawn by the library and placed on its owner: along the bottom edge when
    /// horizontal, along the right edge when vertical. Positions run from Min to Max; a page shows
    /// PageSize of them, so the last useful position is Max - PageSize + 1.
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class nxScrollBar : Control, InxScrollBar
    {
        /// <summary>
        /// Nesting count of Lock calls; while above zero, Position changes are stored but
        /// PositionChanged is not raised.
        /// </summary>
        private int fLocks = 0;
        private int fMax = 0;
        /// <summary>
        /// Min has no setter and fMin is assigned nowhere else, so positions always start at 0.
        /// </summary>
        private int fMin = 0;
        private nxScrollBarOrientation fOrientation = nxScrollBarOrientation.Vertical;
        private int fPageSize = 1;
        private int fPosition = 0;
        /// <summary>
        /// -1 means no thumb drag is in progress; OnMouseDown sets it to Position, OnMouseUp puts
        /// it back to -1, and TrackPosition and OnMouseMove test it against 0.
        /// </summary>
        private int fTrackPosition = -1;
        /// <summary>
        /// Distance from the thumb's leading edge to the grab point, so the thumb does not jump to
        /// put its edge under the cursor on the first move.
        /// </summary>
        private int fTrackOffset;
        private Timer fRepeatTimer;
        private ScrollEventType fRepeatType;

        public nxScrollBar(Control owner)
        {
            // User painting with double buffering lets OnPaint draw the whole bar at once without
            // flicker; not being selectable keeps clicks from giving the bar focus.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
            Size = new Size(SystemInformation.VerticalScrollBarWidth, SystemInformation.HorizontalScrollBarHeight);
            fRepeatTimer = new Timer();
            // While a button or the track is held, Scroll repeats every 80 ms.
            fRepeatTimer.Interval = 80;
            fRepeatTimer.Tick += new EventHandler(OnRepeatTimerTick);
            if (owner != null)
                owner.Controls.Add(this);
        }

        /// <summary>
        /// Occurs after Position has changed, unless the bar is locked.
        /// </summary>
        public event EventHandler PositionChanged;

        #region InxScrollBar
        /// <summary>
        /// The number of positions the bar can take; 0 when there is nothing to scroll.
        /// </summary>
        [Browsable(false)]
        public int Count
        {
            // Counts LastPosition - Min + 1 positions: Max 9 with PageSize 3 gives LastPosition 7
            // and Count 8, while Max equal to Min drops the 1 and gives 0.
            get { return Math.Max(0, LastPosition - fMin + (fMax > fMin ? 1 : 0)); }
        }

        [Browsable(false)]
        public bool IsFirst
        {
            get { return fPosition <= fMin; }
        }

        [Browsable(false)]
        public bool IsLast
        {
            get { return fPosition >= LastPosition; }
        }

        public int Max
        {
            get { return fMax; }
            // Going through SetValues raises a Max below Min to Min and pulls Position back if it
            // now lies past the last position.
            set { SetValues(value, fPageSize); }
        }

        public int Min
        {
            get { return fMin; }
        }

        public nxScrollBarOrientation Orientation
        {
            get { return fOrientation; }
            set
            {
                if (fOrientation != value)
                {
                    fOrientation = value;
                    Invalidate();
                }
            }
        }

        public int PageSize
        {
            get { return fPageSize; }
            set { SetValues(fMax, value); }
        }

        /// <summary>
        /// Values are kept between Min and the last useful position.
        /// </summary>
        public int Position
        {
            get { return fPosition; }
            set
            {
                // With Max 9 and PageSize 3 the last position is 7, so setting 10 stores 7 and
                // setting -2 stores 0.
                int position = Math.Max(fMin, Math.Min(value, LastPosition));
                if (position != fPosition)
                {
                    fPosition = position;
                    Invalidate();
                    // While locked the change is kept but not reported; Unlock reports it later.
                    if (fLocks == 0 && PositionChanged != null)
                        PositionChanged(this, EventArgs.Empty);
                }
            }
        }

        [Browsable(false)]
        public bool Showing
        {
            get { return Visible; }
        }

        /// <summary>
        /// The position under the thumb while it is dragged, otherwise Position.
        /// </summary>
        [Browsable(false)]
        public int TrackPosition
        {
            get { return fTrackPosition >= 0 ? fTrackPosition : fPosition; }
        }

        /// <summary>
        /// Whether the item at index lies within the page that starts at Position.
        /// </summary>
        public bool ItemIsInView(int index)
        {
            // Uses PageSize rather than the clamped last position: with Position 7 and PageSize 3,
            // indices 7 to 9 are in view.
            return (index >= fPosition) && (index < fPosition + fPageSize);
        }

        public void Lock()
        {
            fLocks++;
        }

        public void Next()
        {
            Position = fPosition + 1;
        }

        public void Prev()
        {
            Position = fPosition - 1;
        }

        public void Scroll(ScrollEventType ScrollType)
        {
            switch (ScrollType)
            {
                case ScrollEventType.SmallDecrement: Prev(); break;
                case ScrollEventType.SmallIncrement: Next(); break;
                // Moves a whole page; the clamp in Position stops it at either end.
                case ScrollEventType.LargeDecrement: Position = fPosition - Math.Max(1, fPageSize); break;
                case ScrollEventType.LargeIncrement: Position = fPosition + Math.Max(1, fPageSize); break;
                case ScrollEventType.First: Position = fMin; break;
                // Any other ScrollEventType, such as ThumbTrack or EndScroll, leaves Position as
                // it is.
                case ScrollEventType.Last: Position = LastPosition; break;
            }
        }

        public void SetValues(int max, int pageSize)
        {
            // A page size under 1 becomes 1 and Max never drops below Min, so LastPosition is at
            // least Min and the thumb arithmetic never sees an empty range.
            fMax = Math.Max(fMin, max);
            fPageSize = Math.Max(1, pageSize);
            // Shrinking Max or growing PageSize can leave Position past the new end; assigning
            // through Position raises PositionChanged unless locked.
            if (fPosition > LastPosition)
                Position = LastPosition;
            Invalidate();
        }

        /// <summary>
        /// Ends one Lock; a position change made while locked is reported when the last lock ends.
        /// </summary>
        public void Unlock()
        {
            // Decrements only while locked, so an extra Unlock does nothing; reaching zero raises
            // the event even if Position did not move.
            if (fLocks > 0 && --fLocks == 0 && PositionChanged != null)
                PositionChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Layout
        private bool Horizontal
        {
            get { return fOrientation == nxScrollBarOrientation.Horizontal; }
        }

        private int LastPosition
        {
            // Max 9 and PageSize 3 give 7; a page larger than the range gives Min.
            get { return Math.Max(fMin, fMax - fPageSize + 1); }
        }

        private int ButtonSize
        {
            // Buttons are as long as the bar is thick, but at most half its length so both fit: a
            // vertical bar 17 wide and 20 tall gets 10-pixel buttons.
            get { return Math.Min(Horizontal ? Height : Width, (Horizontal ? Width : Height) / 2); }
        }

        private int TrackLength
        {
            get { return Math.Max(0, (Horizontal ? Width : Height) - 2 * ButtonSize); }
        }

        private int ThumbLength
        {
            get
            {
                // With a 100-pixel track, Max 99 and PageSize 10, the range is 100 and the thumb
                // is 100 * 10 / 100 = 10 pixels, never below 8; when the whole range fits in a
                // page the thumb fills the track.
                int range = fMax - fMin + 1;
                if (range <= fPageSize)
                    return TrackLength;
                return Math.Min(TrackLength, Math.Max(8, TrackLength * fPageSize / range));
            }
        }

        /// <summary>
        /// The thumb's offset from the start of the track for a position.
        /// </summary>
        private int ThumbOffset(int position)
        {
            // Spreads positions over the free track: track 100, thumb 10 and LastPosition 90 put
            // position 45 at offset 90 * 45 / 90 = 45.
            int span = LastPosition - fMin;
            if (span <= 0)
                return 0;
            return (TrackLength - ThumbLength) * (position - fMin) / span;
        }

        private Rectangle PartRectangle(int start, int length)
        {
            return Horizontal ? new Rectangle(start, 0, length, Height) : new Rectangle(0, start, Width, length);
        }

        private Rectangle ThumbRectangle
        {
            // Uses TrackPosition so the thumb follows the mouse during a drag.
            get { return PartRectangle(ButtonSize + ThumbOffset(TrackPosition), ThumbLength); }
        }
        #endregion

        #region Painting and mouse
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (Brush track = new SolidBrush(ControlPaint.Light(SystemColors.Control)))
                g.FillRectangle(track, ClientRectangle);
            int button = ButtonSize;
            // Arrows are drawn inactive and the thumb is left out when there is nothing to scroll.
            bool enabled = Enabled && fMax > fMin && LastPosition > fMin;
            ButtonState state = enabled ? ButtonState.Normal : ButtonState.Inactive;
            if (button > 0)
            {
                ControlPaint.DrawScrollButton(g, PartRectangle(0, button), Horizontal ? ScrollButton.Left : ScrollButton.Up, state);
                ControlPaint.DrawScrollButton(g, PartRectangle((Horizontal ? Width : Height) - button, button), Horizontal ? ScrollButton.Right : ScrollButton.Down, state);
            }
            if (enabled && ThumbLength > 0)
                ControlPaint.DrawButton(g, ThumbRectangle, ButtonState.Normal);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            int at = Horizontal ? e.X : e.Y;
            Rectangle thumb = ThumbRectangle;
            // Checked in this order: end buttons first, then the thumb, then the track on either
            // side of it, which pages toward the press point.
            if (at < ButtonSize)
                StartRepeat(ScrollEventType.SmallDecrement);
            else if (at >= (Horizontal ? Width : Height) - ButtonSize)
                StartRepeat(ScrollEventType.SmallIncrement);
            else if (thumb.Contains(e.Location))
            {
                fTrackPosition = fPosition;
                fTrackOffset = at - (Horizontal ? thumb.Left : thumb.Top);
                // Capture keeps moves arriving while the cursor is outside the bar.
                Capture = true;
            }
            else
                StartRepeat(at < (Horizontal ? thumb.Left : thumb.Top) ? ScrollEventType.LargeDecrement : ScrollEventType.LargeIncrement);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (fTrackPosition < 0)
                return;
            int free = TrackLength - ThumbLength;
            int offset = (Horizontal ? e.X : e.Y) - ButtonSize - fTrackOffset;
            int span = LastPosition - fMin;
            // Adding free / 2 rounds to the nearest position: free 90, span 45 and offset 45 give
            // (2025 + 45) / 90 = 23.
            fTrackPosition = free <= 0 ? fMin : fMin + Math.Max(0, Math.Min(span, (offset * span + free / 2) / free));
            Position = fTrackPosition;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Any release stops repeating, even one that did not begin on a button or the track.
            fRepeatTimer.Enabled = false;
            if (fTrackPosition >= 0)
            {
                fTrackPosition = -1;
                Capture = false;
                // Repaints so the thumb is drawn at Position again.
                Invalidate();
            }
        }

        private void StartRepeat(ScrollEventType type)
        {
            fRepeatType = type;
            // Scrolls at once so a single click moves before the first tick; track repeats do not
            // stop when the thumb reaches the cursor, only on release or at an end.
            Scroll(type);
            fRepeatTimer.Enabled = true;
        }

        private void OnRepeatTimerTick(object sender, EventArgs e)
        {
            // Reads the global button state, so the timer stops once the left button is up even if
            // this control got no MouseUp.
            if ((Control.MouseButtons & MouseButtons.Left) == 0)
                fRepeatTimer.Enabled = false;
            else
                Scroll(fRepeatType);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                fRepeatTimer.Dispose();
            base.Dispose(disposing);
        }
        #endregion
    }
}
