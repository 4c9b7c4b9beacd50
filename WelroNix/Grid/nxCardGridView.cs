/*
 * Lays out rows as stacked cards and paints them, then maps points back to cards and lines.
 * GetItemHeight sizes each card. CardRectangle places each card by its RowOffset from the first
 * row in the page. GetCellRectangle, GetRowAt, GetColumnAt and OnPaintData all start from
 * CardRectangle, so they use the same card geometry. A column's line on a card is its rank among
 * the visible columns. Changing CaptionWidth or CardWidth repaints at once.
 */
namespace WelroNix
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Card view over nxRowGridView: each row is a card, one line per visible column, the column's
    /// caption on the left of the line and the cell's value on the right.
    /// </summary>
    public class nxCardGridView : nxRowGridView
    {
        /// <summary>
        /// Gap between a card's slot and its frame, and between the frame and its lines.
        /// CardRectangle, GetItemHeight and GetRowAt each count it once on each side of a card.
        /// </summary>
        private const int CardPadding = 3;
        private int FCaptionWidth = 80;
        private int FCardWidth = 240;

        public nxCardGridView()
        {
        }

        /// <summary>
        /// Width of the captions at the left of a card.
        /// </summary>
        [DefaultValue(80)]
        public int CaptionWidth
        {
            get { return FCaptionWidth; }
            set
            {
                // Nothing checks the value, but GetCellRectangle clamps a negative value width to
                // zero. Invalidate repaints because the caption width moves every value rectangle.
                FCaptionWidth = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Width of a card; a narrower grid makes the cards as wide as it is.
        /// </summary>
        [DefaultValue(240)]
        public int CardWidth
        {
            get { return FCardWidth; }
            set
            {
                // Only an upper bound: CardRectangle narrows cards to the data area minus padding.
                FCardWidth = value;
                Invalidate();
            }
        }

        /// <summary>
        /// A card layout has no column strip, so header, footer, indicator and insert row stay
        /// hidden whatever the base view's settings are.
        /// </summary>
        public override bool ShowFooter => false;
        public override bool ShowHeader => false;
        public override bool ShowIndicator => false;
        public override bool ShowInsertRow => false;

        /// <summary>
        /// The value part of column X's line on card Y.
        /// </summary>
        public override Rectangle GetCellRectangle(int X, int Y)
        {
            // Example: with CardWidth 240, CaptionWidth 80 and padding 3, the value part is 240 -
            // 6 - 80 = 154 wide. A column with two visible columns before it starts 3 + 2 *
            // RowHeight below the card top.
            Rectangle card = CardRectangle(Y);
            int line = LineOf(X);
            return new Rectangle(card.Left + CardPadding + FCaptionWidth, card.Top + CardPadding + line * RowHeight,
                Math.Max(0, card.Width - 2 * CardPadding - FCaptionWidth), RowHeight);
        }

        /// <summary>
        /// The column of the line under location, on whichever card it is.
        /// </summary>
        public override nxUserColumn GetColumnAt(Point location)
        {
            int row = GetRowAt(location);
            if (row < 0)
                return null;
            Rectangle card = CardRectangle(row);
            if (!card.Contains(location))
                return null;
            int line = (location.Y - card.Top - CardPadding) / RowHeight;
            int index = 0;
            foreach (nxUserColumn column in Columns)
            {
                if (!column.Visible)
                    continue;
                if (index++ == line)
                    return column;
            }
            return null;
        }

        /// <summary>
        /// The card whose band of the data area holds location.
        /// </summary>
        public override int GetRowAt(Point location)
        {
            // Only Y picks the card here; X just has to lie in the data area.
            if (!DataRectangle.Contains(location))
                return -1;
            for (int i = FirstRowInPage; i < RowCount; i++)
            {
                Rectangle card = CardRectangle(i);
                // Cards run top to bottom, so once the point is above a card's slot, no later card
                // can hold it. Widening by padding on both sides makes each test cover the card's
                // whole GetItemHeight slot, so a click between frames still finds a card.
                if (location.Y < card.Top - CardPadding)
                    break;
                if (location.Y < card.Bottom + CardPadding)
                    return i;
            }
            return -1;
        }

        protected override int GetItemHeight(int index)
        {
            // Example: three visible columns, RowHeight 20 and GridLinesThickness 1 give 3 * 20 +
            // 6 + 1 = 67. With no visible column, a card keeps one line.
            return Math.Max(1, VisibleColumnCount) * RowHeight + 2 * CardPadding + GridLinesThickness;
        }

        protected override void OnPaintData(PaintEventArgs e)
        {
            if (Columns.Count < 1)
                return;
            Font font = ((Control)GridControl).Font;
            // Both bounds are tested because LastRowInPage may lie past the last row.
            for (int i = FirstRowInPage; (i <= LastRowInPage) && (i < RowCount); i++)
            {
                Rectangle card = CardRectangle(i);
                bool selected = SelectedCell.Y == i;
                using (SolidBrush back = new SolidBrush(BackColor))
                    e.Graphics.FillRectangle(back, card);
                int line = 0;
                foreach (nxUserColumn column in Columns)
                {
                    if (!column.Visible)
                        continue;
                    Rectangle caption = new Rectangle(card.Left + CardPadding, card.Top + CardPadding + line * RowHeight, FCaptionWidth, RowHeight);
                    TextRenderer.DrawText(e.Graphics, column.Header.Text, font, caption, ForeColor,
                        TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                    Rectangle value = GetCellRectangle(column.Index, i);
                    Color fore = GetActualCellForeColor(column.Index, i);
                    // Only the selected column on the selected card is filled. The unfocused
                    // selection colour is used while the grid lacks focus.
                    if (selected && (column.Index == SelectedCell.X))
                    {
                        using (SolidBrush mark = new SolidBrush(GridControl.Focused ? GridControl.SelectionColor : GridControl.SelectionUnfocusedColor))
                            e.Graphics.FillRectangle(mark, value);
                        fore = GridControl.SelectionForeColor;
                    }
                    nxGridCell cell = this[column.Index, i];
                    // The stored value, or null when the row has no cell object, goes to
                    // OnGetCellValue. The column formats the result, not the stored value.
                    object shown = GridControl.OnGetCellValue(column.Index, i, cell == null ? null : cell.Value);
                    TextRenderer.DrawText(e.Graphics, column.GetDisplayText(shown), font, value, fore,
                        TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                    line++;
                }
                // The frame is drawn last, over the fill. Width and height are one less because
                // DrawRectangle covers one pixel more than its size.
                using (Pen frame = new Pen(selected ? GridControl.SelectionColor : GridLinesColor))
                    e.Graphics.DrawRectangle(frame, card.Left, card.Top, card.Width - 1, card.Height - 1);
            }
        }

        /// <summary>
        /// Card index, left-aligned in the data area below the cards before it.
        /// </summary>
        private Rectangle CardRectangle(int index)
        {
            Rectangle data = DataRectangle;
            // Cards are placed by their offset from the first row in the page, so scrolling shifts
            // all of them equally.
            int top = data.Top + RowOffset(index) - RowOffset(FirstRowInPage);
            // Example: a data area 200 wide with CardWidth 240 gives cards 194 wide. Max(0, ...)
            // keeps a very narrow area from producing a negative width.
            int width = Math.Min(FCardWidth, data.Width - 2 * CardPadding);
            return new Rectangle(data.Left + CardPadding, top + CardPadding, Math.Max(0, width), GetItemHeight(index) - 2 * CardPadding);
        }

        private int LineOf(int columnIndex)
        {
            int line = 0;
            // Counts the visible columns at indices below columnIndex; an index past the end
            // counts them all.
            for (int i = 0; (i < columnIndex) && (i < Columns.Count); i++)
                if (Columns[i].Visible)
                    line++;
            return line;
        }

        private int VisibleColumnCount
        {
            get
            {
                int result = 0;
                foreach (nxUserColumn column in Columns)
                    if (column.Visible)
                        result++;
                return result;
            }
        }
    }
}
