/*
 * Draws a value as a track bar inside a grid cell, beside the text that the side-edit view paints,
 * and lets the user change it by key or mouse. TrackRectangle places the track within the edit
 * rectangle. ThumbSize and ThumbRectangle derive the thumb from that track and from CurrentValue
 * on a Minimum..100 scale. GetValueAtPos maps a mouse offset back to that same scale, so these
 * members must change together. Key and mouse handlers write the new value through a
 * ValueViewState and invalidate the cell's interactive area. A tooltip is created on the first
 * left click and turned off on release.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Resources = WelroNix.Properties.Resources;

namespace WelroNix
{
    /// <summary>
    /// Track Bar View
    /// </summary>
    public class nxTrackBarColumnView : nxSideEditColumnView, InxColumnInteractive , InxInteractive
    {
        /// <summary>
        /// Stays null until the first left click; ShowToolTip then creates it and reuses it, and
        /// OnMouseUp only deactivates it.
        /// </summary>
        ToolTip FThumbToolTip = null;

        /// <summary>
        /// ThumbRectangle
        /// </summary>
        protected Rectangle ThumbRectangle
        {
            get
            {
                Rectangle r = TrackRectangle;
                // The thumb is placed by the value on a Minimum..100 scale: the track is cut by
                // the value's share of the room beside the thumb at the start (the right end when
                // right-aligned) and by the rest at the other end.
                int free = r.Width - ThumbSize.Width;
                // For example, a track 200 wide with a thumb of 16 leaves free = 184; with Minimum
                // 0 and value 25, at = (int)(184 * 25 / 100) = 46, so the thumb starts 46 pixels
                // in from its start end. The int cast truncates.
                int at = ( int ) ( ( double ) free
                                         * ( CurrentValue.Value - SideEditColumn.Minimum )
                                         / ( 100 - SideEditColumn.Minimum ) );
                // When right-aligned, the cut amounts swap sides so the value grows leftwards,
                // matching the right-aligned branch of GetValueAtPos.
                if ( ColumnViewOwner.Figure.RightAlignedColumnHeaders )
                    r = ColumnHelper.CutRectangle ( r, free - at, 0, at, 0 );
                else
                    r = ColumnHelper.CutRectangle ( r, at, 0, free - at, 0 );
                return r;
            }
        }

        /// <summary>
        /// Thumb size of the track bar
        /// </summary>
        protected Size ThumbSize
        {
            // Gives 8% of the track width, truncated, at the track's height: a 200-pixel track
            // gives a 16-pixel thumb, and a track under 13 pixels gives a thumb 0 wide.
            get
            {
                //calc size aka 8% of width of track rectangle
                return new Size ( ( int ) ( TrackRectangle.Width * 0.08 ), TrackRectangle.Height );
            }
        }

        /// <summary>
        /// Track area
        /// </summary>
        protected Rectangle TrackRectangle
        {
            get
            {
                // Starts from EditRectangle, which the side-edit view returns as its
                // InteractiveRectangle.
                Rectangle r = EditRectangle;
                r.Height = TrackBarColumn.TrackHeight;
                // The track is centred in the edit rectangle, from its top.
                r.Y = EditRectangle.Y + ( EditRectangle.Height - TrackBarColumn.TrackHeight ) / 2;
                int w;
                // The width leaves room for TextToBarDistance and two text areas. With
                // EditRectangle 200 wide and TextWidth 32, w = 200 - 30 - 64 = 106 when Is64Bit,
                // and 107 otherwise.
                if (nxBarGrid.Is64Bit)
                    w = EditRectangle.Width - TextToBarDistance
                    - 2 * SideEditColumn.TextWidth;
                else
                    w = EditRectangle.Width - TextToBarDistance
                    - 2 * SideEditColumn.TextWidth + 1;
                
                // Below 10 pixels, a 2-pixel track is used instead, centred as though it were 4
                // high, and its width no longer depends on TextWidth. For example, 100 wide with
                // TextWidth 32 first gives w = 7, so w becomes 100 - 74 = 26.
                if ( w < 10 )
                {
                    r = EditRectangle;
                    r.Height = 2;
                    r.Y = EditRectangle.Y + ( EditRectangle.Height - 4 ) / 2;
                    w = EditRectangle.Width - 74;
                }
                // In both branches, the track starts TextWidth pixels right of the edit
                // rectangle's left edge.
                r.X += SideEditColumn.TextWidth;
                r.Width = w;
                return r;
            }
        }
        
        /// <summary>
        /// OnKeyDown
        /// </summary>
        /// <param name="e">
        /// KeyEventArgs
        /// </param>
        public virtual void OnKeyDown ( KeyEventArgs e )
        {
            // current value copy
            double D = CurrentValue.Value;

            // test delta of 1
            switch ( e.KeyCode )
            {
                // Digit keys jump to fixed values: 1 gives Minimum, 2 through 9 give 10 through
                // 80, and 0 gives 90. Each is raised to Minimum when Minimum is higher, so with
                // Minimum 35 the keys 2, 3 and 4 all give 35.
                case Keys.NumPad1:
                case Keys.D1:
                    D = SideEditColumn.Minimum;
                    break;
                case Keys.NumPad2:
                case Keys.D2:
                    D = 10;
                    if ( SideEditColumn.Minimum > 10 )
                        D = SideEditColumn.Minimum;
                    break;
                case Keys.NumPad3:
                case Keys.D3:
                    D = 20;
                    if ( SideEditColumn.Minimum > 20 )
                        D = SideEditColumn.Minimum;
                    break;
                case Keys.NumPad4:
                case Keys.D4:
                    D = 30;
                    if ( SideEditColumn.Minimum > 30 )
                        D = SideEditColumn.Minimum;
                    break;
                case Keys.NumPad5:
                case Keys.D5:
                    D = 40;
                    if ( SideEditColumn.Minimum > 40 )
                        D = SideEditColumn.Minimum;
                    break;
                case Keys.NumPad6:
                case Keys.D6:
                    D = 50;
                    if ( SideEditColumn.Minimum > 50 )
                        D = SideEditColumn.Minimum;
                    break;
                case Keys.NumPad7:
                case Keys.D7:
                    D = 60;
                    if ( SideEditColumn.Minimum > 60 )
                        D = SideEditColumn.Minimum;
                    break;
                case Keys.NumPad8:
                case Keys.D8:
                    D = 70;
                    if ( SideEditColumn.Minimum > 70 )
                        D = SideEditColumn.Minimum;
                    break;
                case Keys.NumPad9:
                case Keys.D9:
                    D = 80;
                    if ( SideEditColumn.Minimum > 80 )
                        D = SideEditColumn.Minimum;
                    break;
                case Keys.NumPad0:
                case Keys.D0:
                    D = 90;
                    if ( SideEditColumn.Minimum > 90 )
                        D = SideEditColumn.Minimum;
                    break;
                // Arrows step by 1 in value units, not pixels.
                case Keys.Left:
                    D --;
                    break;
                case Keys.Right:
                    D ++;
                    break;
                // Any other key returns at once, leaving e.Handled as it arrived and skipping
                // base.OnKeyDown.
                default:
                    return ;
            }

            // Clamped to the same Minimum..100 scale the thumb uses; Right at 100 gives 101, which
            // becomes 100 again.
            if ( D < SideEditColumn.Minimum )
                D = SideEditColumn.Minimum;
            if ( D > 100 )
                D = 100;

            // update value & invalidate
            if ( CurrentValue.Value != D )
            {
                // A changed value consumes the key and returns before base.OnKeyDown, so an arrow
                // that moves the thumb does not also move the selection.
                ValueViewState v = CurrentValue;
                v.Value = D;
                ColumnViewOwner.InvalidateColumnCellAreas ( this, false , RefreshCell.InteractiveArea);
                CurrentValue = v;

                e.Handled = true;
                return ;
            }
            // Reached only when the value did not change: Left at Minimum, Right at 100, or a
            // digit naming the current value. Arrows then move between columns, and the key goes
            // on to base.OnKeyDown with Handled false.
            e.Handled = false;
            switch ( e.KeyCode )
            {
                case Keys.Down:
                    ColumnViewOwner.Selection.SelectCurrentRow ();
                    {
                        if ( ColumnViewOwner.Selection.CurrentRow > -1 )
                        {
                            ColumnViewOwner.Selection.SelectedNext ();
                        }
                    }
                    break;
                case Keys.Up:
                    ColumnViewOwner.Selection.SelectCurrentRow ();
                    {
                        if ( ColumnViewOwner.Selection.CurrentRow > -1 )
                        {
                            ColumnViewOwner.Selection.SelectedPrevious ();
                        }
                    }
                    break;
                case Keys.Left:
                    {
                        VisibleRowCollection visibleRows = ColumnViewOwner.VisibleRows;
                        int selectedRow = ColumnViewOwner.Selection.FocusedRow;
                        int selectedColumn = ColumnViewOwner.Selection.CurrentColumn;
                        int prev;
                        // i is the position of the current column in VisibleRows. From position 0,
                        // Left wraps to the previous row's last entry, but only when selectedRow >
                        // 0 and NextSibling(selectedRow, false) returns more than -1.
                        int i = visibleRows.IndexOf ( selectedColumn );
                        if ( i > 0 )
                        {
                            prev = visibleRows[i - 1];
                            ColumnViewOwner.Selection.CurrentColumn = prev;
                        }
                        else
                        {
                            if ( selectedRow > 0 )
                            {
                                prev = ColumnViewOwner.Selection.NextSibling ( selectedRow, false );
                                if ( prev > -1 )
                                {
                                    ColumnViewOwner.Selection.SelectedPrevious ();
                                    ColumnViewOwner.Selection.CurrentColumn = visibleRows[visibleRows.Count - 1];
                                }
                            }
                        }
                    }
                    break;
                case Keys.Right:
                    {
                        VisibleRowCollection visibleRows = ColumnViewOwner.VisibleRows;
                        int selectedRow = ColumnViewOwner.Selection.FocusedRow;
                        int selectedColumn = ColumnViewOwner.Selection.CurrentColumn;
                        int next;
                        int i = visibleRows.IndexOf ( selectedColumn );
                        // Mirrors Left: inside the list it steps to the next entry. From the last
                        // entry it wraps to the next row's first entry, only when selectedRow is
                        // below VisibleRows.Count - 1 and NextSibling finds one.
                        if ( i >= 0 && i < visibleRows.Count - 1 )
                        {
                            next = visibleRows[i + 1];
                            ColumnViewOwner.Selection.CurrentColumn = next;
                        }
                        else
                        {
                            if ( selectedRow >= 0 && selectedRow < ColumnViewOwner.VisibleRows.Count - 1 )
                            {
                                next = ColumnViewOwner.Selection.NextSibling ( selectedRow );
                                if ( next > -1 )
                                {
                                    ColumnViewOwner.Selection.SelectedNext ();
                                    ColumnViewOwner.Selection.CurrentColumn = visibleRows[0];
                                }
                            }
                        }
                    }
                    break;
            }
            base.OnKeyDown ( e );
        }
        
        /// <summary>
        /// OnKeyPress
        /// </summary>
        /// <param name="e">
        /// KeyPressEventArgs
        /// </param>
        public virtual void OnKeyPress ( KeyPressEventArgs e )
        {
            // Only forwards to the base; a key press does not change the value here.
            base.OnKeyPress ( e );
        }
        
        /// <summary>
        /// OnMouseDown
        /// </summary>
        /// <param name="e">
        /// MouseEventArgs
        /// </param>
        public override void OnMouseDown ( MouseEventArgs e )
        {
            // The base handles the press first; only the left button goes on to set a value.
            base.OnMouseDown ( e );

            if ( e.Button == MouseButtons.Left )
            {
                Point pt;
                // The offset is taken from the track's left edge when right-aligned and from its
                // right edge otherwise; GetValueAtPos counts from that edge.
                if ( ColumnViewOwner.Figure.RightAlignedColumnHeaders )
                    pt = new Point ( e.X - TrackRectangle.Left, e.Y );
                else
                    pt = new Point ( e.X - TrackRectangle.Right, e.Y );

                ValueViewState v = CurrentValue;
                double old = CurrentValue.Value;
                v.Value = GetValueAtPos ( pt );
                // The cell is invalidated and PerformItemClick raised on every left click, even
                // one that leaves the value as it was.
                ColumnViewOwner.InvalidateColumnCellAreas ( this, false, RefreshCell.InteractiveArea);
                ColumnViewOwner.PerformItemClick ( Column );

                // The cursor is moved onto the thumb centre, a point of the grid, only when the
                // value actually changed.
                if ( old != v.Value )
                {
                    // CurrentValue must be stored before ThumbRectangle is read on the next line,
                    // because the thumb is placed from CurrentValue.Value; otherwise the cursor
                    // would land on the old thumb. The cursor keeps the mouse's Y, and
                    // PointToScreen converts the grid point.
                    CurrentValue = v;
                    pt = new Point ( ThumbRectangle.Left + ThumbSize.Width / 2, e.Location.Y );
                    Cursor.Position = ColumnViewOwner.PointToScreen ( pt );
                }

                // Shown on every left click, whether or not the value changed.
                ShowToolTip ();
            }
        }
        
        /// <summary>
        /// OnMouseMove
        /// </summary>
        /// <param name="e">
        /// MouseEventArgs
        /// </param>
        public virtual void OnMouseMove ( MouseEventArgs e )
        {
            // Only a drag with the left button held changes the value; a plain move does nothing.
            if ( e.Button == MouseButtons.Left )
            {
                Rectangle r = TrackRectangle;
                Point pt;

                if ( ColumnViewOwner.Figure.RightAlignedColumnHeaders )
                    pt = new Point ( e.X - r.Left, e.Y );
                else
                    pt = new Point ( e.X - r.Right, e.Y );

                ValueViewState v = CurrentValue;
                v.Value = GetValueAtPos ( pt );

                // As in OnMouseDown, the value is stored and the cursor moved onto the thumb centre.
                if ( CurrentValue.Value != v.Value )
                {
                    ColumnViewOwner.InvalidateColumnCellAreas ( this, false, RefreshCell.InteractiveArea);
                    CurrentValue = v;
                    pt = new Point ( ThumbRectangle.Left + ThumbSize.Width / 2, e.Location.Y );
                    Cursor.Position = ColumnViewOwner.PointToScreen ( pt );
                }
            }
        }

        /// <summary>
        /// OnMouseUp
        /// </summary>
        /// <param name="e">
        /// MouseEventArgs
        /// </param>
        public override void OnMouseUp ( MouseEventArgs e )
        {
            // The release maps the point the same way for any button, without checking e.Button.
            Rectangle r = TrackRectangle;
            Point pt;
            if ( ColumnViewOwner.Figure.RightAlignedColumnHeaders )
                pt = new Point ( e.X - r.Left, e.Y );
            else
                pt = new Point ( e.X - r.Right, e.Y );

            ValueViewState v = CurrentValue;
            v.Value = GetValueAtPos ( pt );

            // Invalidation and PerformItemClick happen only when the release moved the value. The
            // check runs before the store below, so it compares against the old value.
            if ( CurrentValue.Value != v.Value )
            {
                ColumnViewOwner.InvalidateColumnCellAreas ( this, false, RefreshCell.InteractiveArea);
                ColumnViewOwner.PerformItemClick ( Column );
            }
            // Stored in every case, even when unchanged.
            CurrentValue = v;

            // The tooltip is only deactivated, not released; ShowToolTip reactivates this same
            // instance on the next click.
            if ( FThumbToolTip != null )
                FThumbToolTip.Active = false;

            base.OnMouseUp ( e );
        }

        /// <summary>
        /// Draw the column track bar
        /// </summary>
        /// <param name="e">
        /// PaintEventArgs
        /// </param>
        /// <param name="r">
        /// Rectangle
        /// </param>
        protected void DrawTrackBar ( PaintEventArgs e, Rectangle r )
        {
            // The renderer paints first, then the figure's theme paints with the same arguments.
            // Both receive ThumbRectangle for the current value, not a thumb derived from r.
            ColumnViewOwner.Renderer.PaintTrackBar ( e.Graphics,
                                                    r,
                                                    TrackBarColumn.BackColor,
                                                    TrackBarColumn.ActiveColor,
                                                    ColumnViewOwner.Figure.RightAlignedColumnHeaders,
                                                    TrackBarColumn.Alignment,
                                                    ThumbRectangle );
            // Because it runs second, the theme's drawing lies over the renderer's.
            ColumnViewOwner.Figure.Theme.PaintTrackBar ( ColumnViewOwner, e.Graphics,
                                                    r,
                                                    TrackBarColumn.BackColor,
                                                    TrackBarColumn.ActiveColor,
                                                    ColumnViewOwner.Figure.RightAlignedColumnHeaders,
                                                    TrackBarColumn.Alignment,
                                                    ThumbRectangle );
        }
        
        /// <summary>
        /// To get a position of mouse convert to track value
        /// </summary>
        /// <param name="location">
        /// Location of mouse
        /// </param>
        /// <returns>
        /// Value of track
        /// </returns>
        protected double GetValueAtPos ( Point location )
        {
            Rectangle r = TrackRectangle;
            // The value whose thumb centre stands at the point, as ThumbRectangle places it. For
            // example, with Minimum 0, a track 200 pixels wide (its thumb 16) and a point 54 pixels
            // from the start gives 25; the result is then clamped to Minimum..100.
            double free = r.Width - ThumbSize.Width;
            double val;
            if ( ColumnViewOwner.Figure.RightAlignedColumnHeaders )
            {
                // location.X counts from the left end; the value grows leftwards.
                val = SideEditColumn.Minimum + (double)(100 - SideEditColumn.Minimum) * (r.Width - ThumbSize.Width / 2 - (double)location.X) / free;
            }
            else
            {
                // location.X counts from the right end (it is negative); the value grows rightwards.
                val = SideEditColumn.Minimum + (double)(100 - SideEditColumn.Minimum) * (r.Width - ThumbSize.Width / 2 + (double)location.X) / free;
            }
            // Clamping turns a point beyond either end into Minimum or 100. For example, with
            // Minimum 0, a 200-pixel track with a 16-pixel thumb, not right-aligned, X = 0 (the
            // right edge) gives 100 * 192 / 184 ≈ 104.3, which becomes 100.
            if ( val < SideEditColumn.Minimum )
                val = SideEditColumn.Minimum;
            else if ( val > 100 )
                val = 100;
            return val;
        }
        
        /// <summary>
        /// OnPaintContent
        /// </summary>
        /// <param name="e">
        /// PaintEventArgs
        /// </param>
        /// <param name="foreColor">
        /// Color
        /// </param>
        protected override void OnPaintContent ( PaintEventArgs e, Color foreColor )
        {
            if ( SideEditColumn.ShowText )
            {
                base.OnPaintContent ( e, foreColor );
            }
            // The track is drawn after the text, and is drawn whether or not ShowText is set.
            DrawTrackBar ( e, TrackRectangle );
        }
        
        /// <summary>
        /// Show tooltip
        /// </summary>
        protected void ShowToolTip ( )
        {
            // Created once, on the first call; later calls only reactivate it.
            if ( FThumbToolTip == null )
            {
                FThumbToolTip = new ToolTip ();
                FThumbToolTip.Active = true;
                FThumbToolTip.ToolTipTitle = Resources.UITips;
                FThumbToolTip.ToolTipIcon = ToolTipIcon.Info;
            }
            else
                FThumbToolTip.Active = true;

            // The tip text is set only for Localization.English; for any other value the owner
            // keeps whatever tip it had before, or none.
            switch ( ColumnViewOwner.Figure.Localization )
            {
                case Localization.English:
                    {
                        FThumbToolTip.SetToolTip ( ColumnViewOwner, "Drag to low to cancel" );
                        break;
                    }
            }
        }
    }
}
