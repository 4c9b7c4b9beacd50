/*
 * Acts as the per-cell view that a grid column uses to paint one cell inside a rectangle. The
 * caller sets the cell, row, column, paint state and button state from outside. OnPaint fills the
 * client rectangle with the back colour, then calls the overridable OnPaintContent unless
 * SkipContent is set. Column falls back to the cell's own column, and setting Value pushes a new
 * nxCell to an explicitly assigned column. The input handlers are empty hooks for subclasses.
 * GetBestSize, GetHintOffset and Reset all read through Cell, so Cell must be set before any of
 * them is called.
 */
using WelroNix.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
	public class nxColumnView : nxControlView, InxColumnView
	{
		protected Font FFont;
		private nxGridRow FRow = null;
		private bool _SkipContent = false;
		private bool FActive;
		private InxCell FCell;
		private nxCellPaintState FCellState;
		private InxColumn FColumn;
		private nxButtonState FState;
		private object _Value;

		public nxColumnView()
			: base()
		{
		}

		public bool Active
		{
			get
			{
				return this.FActive;
			}
			set
			{
				this.FActive = value;
			}
		}

		public InxCell Cell
		{
			get
			{
				return this.FCell;
			}
			set
			{
				this.FCell = value;
			}
		}

		public nxCellPaintState CellState
		{
			get
			{
				return this.FCellState;
			}
			set
			{
				this.FCellState = value;
			}
		}

		/// <summary>
		/// The explicitly assigned FColumn wins, then the column of the current Cell, then null.
		/// </summary>
		public InxColumn Column
		{
			get
			{
				if (this.FColumn != null)
				{
					return this.FColumn;
				}
				if (this.Cell != null)
				{
					return this.Cell.Column;
				}
				return null;
			}
			set
			{
				this.FColumn = value;
			}
		}

		public Rectangle ContentRectangle
		{
			get
			{
				return this.ClientRectangle;
			}
		}

		public virtual Rectangle EditRectangle
		{
			get
			{
				return this.ContentRectangle;
			}
		}

		public virtual Rectangle InteractiveRectangle
		{
			get
			{
				return this.ClientRectangle;
			}
		}

		public nxGridRow Row
		{
			get
			{
				return this.FRow;
			}
			set
			{
				this.FRow = value;
			}
		}

		public object Value
		{
			get
			{
				return this._Value;
			}
			set
			{
				this._Value = value;
				// Only a column assigned through the Column setter is notified; a column found
				// through Cell is not. OnSetCell also lands here.
				if (this.FColumn != null)
				{
					this.FColumn.OnSetCell(new nxCell(value));
				}
			}
		}

		public bool SkipContent
		{
			get
			{
				return _SkipContent;
			}
			set
			{
				_SkipContent = value;
			}
		}

		protected nxButtonState State
		{
			get
			{
				return this.FState;
			}
			set
			{
				this.FState = value;
			}
		}

		public virtual Size GetBestSize(Graphics g)
		{
			// The width is 0 and the height is one line of sample text in the grid font and column
			// format, so subclasses that only need a row height can inherit this.
			return new Size(0, g.MeasureString("Text", this.Cell.Grid.Font, 0, this.Cell.Grid.GridView.ColumnStringFormat).ToSize().Height);
		}

		public virtual Point GetHintOffset(Graphics g)
		{
			Rectangle r = this.ContentRectangle;
			// The rectangle is shifted by the cell's text offsets, less 2 and 1 pixels.
			r.Offset(this.Cell.TextXOffset - 2, this.Cell.TextYOffset - 1);
			// The shared grid format is cloned so that changing its trimming and wrapping does not
			// alter other cells; the finally block disposes the clone.
			StringFormat format = this.Cell.Grid.GridView.ColumnStringFormat.Clone() as StringFormat;
			try
			{
				format.Trimming = StringTrimming.None;
				// NoWrap is cleared so the text wraps inside r and the measured height covers
				// every wrapped line.
				format.FormatFlags &= ~StringFormatFlags.NoWrap;
				int i;
				nxGridTextBox textBox = new nxGridTextBox();
				SizeF s = nxGridUtils.GetTextSize(textBox, g, format, (string)textBox.GetDisplayText(this.Cell.Value), r, out i);
				// The x offset is fixed at 2, and y is the full wrapped text height, so the hint
				// sits below the text.
				return new Point(2, (int)s.Height);
			}
			finally
			{
				format.Dispose();
			}
		}

		public bool IsFirst()
		{
			if (this.Cell != null)
			{
				// This is true only when the cell is in both the first visible column and the
				// first visible row.
				return ((this.Cell.Column == this.Cell.Grid.FirstVisibleColumn) && (this.Cell.Row == this.Cell.Grid.FirstVisibleRow));
			}
			return false;
		}

		public bool IsHot()
		{
			return (this.FState == nxButtonState.Hot);
		}

		public bool IsPressed()
		{
			return (this.FState == nxButtonState.Pressed);
		}

		public virtual void OnDoubleClick(EventArgs e)
		{
		}

		public virtual void OnKeyUp(KeyEventArgs e)
		{
		}

		public virtual void OnMouseDown(MouseEventArgs e)
		{
		}

		public virtual void OnMouseLeave(EventArgs e)
		{
		}

		public virtual void OnMouseUp(MouseEventArgs e)
		{
		}

		protected virtual void OnNCPaint(PaintEventArgs e)
		{
		}

		public override void OnPaint(PaintEventArgs e, Color backColor, Color foreColor, object value)
		{
			// The background is always filled, even when SkipContent suppresses the content.
			using (var brush = new SolidBrush(backColor))
			{
				e.Graphics.FillRectangle(brush, this.ClientRectangle);
			}
			if (this.SkipContent == false)
			{
				this.OnPaintContent(e, foreColor);
			}
		}

		public void OnSetCell(object value)
		{
			this.Value = value;
		}

		public virtual void Reset()
		{
			// The font is refreshed from the grid, so a grid font change shows up after Reset.
			this.FFont = this.Cell.Grid.Font;
		}

		protected virtual void OnPaintContent(PaintEventArgs e, Color foreColor)
		{
		}

		protected void OnPaintEmptyContent(PaintEventArgs e)
		{
		}
	}
}
