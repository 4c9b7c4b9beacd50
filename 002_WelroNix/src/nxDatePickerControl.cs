/*
 * Drop-down month calendar for nxDatePicker: a title, a row of day names, a six-week grid of days
 * starting on a Monday, and buttons to pick today or no date. Hover holds the day under the mouse
 * and also decides which month is shown, while FDate holds the picked date, with DateTime.MinValue
 * for none. A mouse-up on a day or a button click goes through OnAfterSelect, which stores the
 * date, sets DialogResult to OK and raises ValueChanged. Painting and hit testing share one fixed
 * layout: the day grid starts at (10, 40) with cells 23 by 21 pixels.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
namespace WelroNix
{
	[ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxDatePickerControl.bmp")]
	[ToolboxItem(true)]
	public class nxDatePickerControl : nxBasePickerControl, InxDatePickerProperties, InxBasePickerproperties
	{
		private int DayHeight = 21;
		private int DayWidth = 23;
		private DateTime FDate;
		private bool FDown;
		private DateTime FHover;
		private int FMonth;
		private nxButton FNoneButton;
		private nxButton FTodayButton;
		private int FYear;

		/// <summary>
		/// Runs the parameterless constructor first, so the buttons, size and start month exist
		/// before DoInitBaseControl gets the owner and extra controls.
		/// </summary>
		public nxDatePickerControl(Control Owner, Control[] ExtraControls) : this()
		{
			DoInitBaseControl(Owner, ExtraControls);
			
			this.BringToFront();
			this.Refresh();
		}

		public nxDatePickerControl()
		{			
			MinimumSize = new Size(180, 210);
			FTodayButton = new nxButton();
			// Both buttons sit at y 179, below the day grid, which ends at y 166 (40 plus six rows
			// of 21).
			FTodayButton.SetBounds(20, 179, 60, 26);
			FTodayButton.Text = "today".ToUpper();
			FTodayButton.Parent = this;
			FTodayButton.Click += new EventHandler(OnTodayButtonClick);
			FNoneButton = new nxButton();
			FNoneButton.SetBounds(100, 179, 60, 26);
			FNoneButton.Text = "none".ToUpper();
			FNoneButton.Parent = this;
			FNoneButton.Click += new EventHandler(OnNoneButtonClick);
			Width = MinimumSize.Width;
			Height = MinimumSize.Height;
			// Starts on today's month; Value and Hover move it later.
			FDate = DateTime.Today;
			FMonth = FDate.Month;
			FYear = FDate.Year;			
		}

		/// <summary>
		/// The first day shown: the Monday on or before the first day of the shown month.
		/// </summary>
		private DateTime FMonth1
		{
			get
			{
				var first = new DateTime(FYear, FMonth, 1);
				// Monday is column 0, so Sunday counts as day 7.
				int back = ((int)first.DayOfWeek + 6) % 7;
				// Example: a month starting on a Wednesday (DayOfWeek 3) goes back (3 + 6) % 7 = 2
				// days to Monday; one starting on a Sunday goes back 6.
				return first.AddDays(-back);
			}
		}

		/// <summary>
		/// The first day of the sixth and last row.
		/// </summary>
		private DateTime FMonth6
		{
			get { return FMonth1.AddDays(5 * 7); }
		}

		/// <summary>
		/// The date picked; DateTime.MinValue means none.
		/// </summary>
		protected DateTime SelectedDate
		{
			get { return FDate; }
			set { FDate = value; }
		}

		/// <summary>
		/// A day was picked: it becomes the value (DateTime.MinValue clears it), the result is OK
		/// and ValueChanged is raised.
		/// </summary>
		protected virtual void OnAfterSelect(DateTime day)
		{
			FDate = day;
			DialogResult = DialogResult.OK;
			DoValueChanged();
		}

		/// <summary>
		/// A one-pixel frame round the control.
		/// </summary>
		protected virtual void OnDrawBorder(PaintEventArgs e)
		{
			using (var pen = new Pen(SystemColors.ControlDark))
			{
				// Width and height less one, because DrawRectangle covers one pixel more than its
				// size; this keeps the frame inside the client area.
				e.Graphics.DrawRectangle(pen, 0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
			}
		}

		/// <summary>
		/// The frame round the selected day.
		/// </summary>
		protected virtual void DrawSelect(Graphics g, Rectangle r)
		{
			using (var pen = new Pen(SystemColors.Highlight))
			{
				g.DrawRectangle(pen, r);
			}
		}

		/// <summary>
		/// The text cut at the end, with "...", to fit width pixels.
		/// </summary>
		protected string GetSuitableString(Graphics g, string text, int width)
		{
			if (g.MeasureString(text, Font).Width <= width)
			{
				return text;
			}
			// Drops one character at a time from the end and measures each try, so the result is
			// the longest prefix plus "..." that fits; if even one character plus "..." is too
			// wide, the result is empty.
			for (int n = text.Length - 1; n > 0; n--)
			{
				string s = text.Substring(0, n) + "...";
				if (g.MeasureString(s, Font).Width <= width)
				{
					return s;
				}
			}
			return string.Empty;
		}

		#region InxDatePickerProperties Members

		[Category("WelroNix")]
		public DateTime Hover
		{
			get
			{
				return FHover;
			}
			set
			{
				InvalidateDay(FHover);
				FHover = value;
				// Hover also moves the shown month to the hovered day's month, so hovering a grey
				// day of the month before or after switches to that month. The old and new cells
				// and the title are repainted.
				FMonth = FHover.Month;
				FYear = FHover.Year;
				InvalidateDay(FHover);
				Invalidate(MonthRectangle);
			}
		}

		[Category("WelroNix")]
		public DateTime Value
		{
			get
			{
				return FDate;
			}
			set
			{
				FDate = value;
				// Through Hover, setting Value also shows the value's month.
				Hover = value;
			}
		}

		#endregion

		#region InxPickerControl Members

		protected Rectangle LeftArrowRectangle
		{
			get
			{
				return new Rectangle(15, 6, 15, 15);
			}
		}

		protected Rectangle MonthRectangle
		{
			get
			{
				// The title band is 28 pixels high, and the month text, cut to the width less 60,
				// is centred in it. Example: width 180 and text 84 wide give w 80 and X 50.
				// Graphics.FromHwnd needs the window handle.
				var r = ClientRectangle;
				r.Height = 28;
				using (Graphics g = Graphics.FromHwnd(Handle))
				{
					string t = GetSuitableString(g, Hover.ToString("MMMM yyyy"), r.Width - 60);
					int w = (int)g.MeasureString(t, Font).Width;
					w -= 4;
					r.X = (r.Width - w) / 2;
					r.Width = w;
				}
				return r;
			}
		}

		protected Rectangle RightArrowRectangle
		{
			get
			{
				int right = ClientRectangle.Right - 15;
				return new Rectangle(right - 15, 6, 15, 15);
			}
		}

		private Rectangle DaysRectangle
		{
			get
			{
				// Six rows of 21 pixels from y 40, with 10 pixels of margin on the left.
				var r = ClientRectangle;
				r.X = 10;
				r.Width -= 20;
				r.Y = 40;
				r.Height = 6 * 21;
				return r;
			}
		}

		public DateTime GetDayAtPoint(Point location)
		{
			if (DaysRectangle.Contains(location))
			{
				// Example: point (56, 85) gives column (56 - 10) / 23 = 2 and row (85 - 40) / 21 =
				// 2, so the day is FMonth1 plus 16. Points off the grid give DateTime.MinValue,
				// which the mouse handlers treat as no day.
				int col = (location.X - 10) / 23;
				int row = (location.Y - 40) / 21;
				return FMonth1.AddDays(row * 7 + col);
			}
			return DateTime.MinValue;
		}

		public Rectangle GetDayRectangle(DateTime day)
		{
			if (day >= FMonth1 && day <= FMonth6.AddMonths(1))
			{
				// The reverse of GetDayAtPoint: FMonth1 plus 16 days is column 2, row 2, a cell at
				// (56, 82).
				var d = day.Subtract(FMonth1).Days;
				int col = d % 7;
				int row = d / 7;
				var r = DaysRectangle;
				r.Width = 23;
				r.Height = 21;
				r.X += col * 23;
				r.Y += row * 21;
				return r;
			}
			return Rectangle.Empty;
		}

		protected void InvalidateDay(DateTime day)
		{
			if (day >= FMonth1 && day <= FMonth6.AddMonths(1))
			{
				Invalidate(GetDayRectangle(day));
			}
		}

		protected override void OnBeforePopup()
		{
			base.OnBeforePopup();
			// Opens on the picked date's month; with no date picked, the calendar keeps the month
			// it had.
			if (SelectedDate != DateTime.MinValue)
			{
				Hover = SelectedDate;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			var pt = new Point(e.X, e.Y);
			if (GetDayAtPoint(pt) != DateTime.MinValue)
			{
				FDown = true;
				Invalidate(true);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (GetDayAtPoint(e.Location) != DateTime.MinValue)
			{
				// Only points over the grid move Hover; elsewhere the last hovered day stays.
				Hover = GetDayAtPoint(e.Location);
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			var pt = new Point(e.X, e.Y);
			if (GetDayAtPoint(pt) != DateTime.MinValue)
			{
				FDown = false;
				Invalidate(true);
				// OnMouseMove has already made the day under the pointer Hover, so Hover is the
				// picked day. OnAfterSelect stores it in FDate before the comparison below reads
				// Value.
				OnAfterSelect(Hover);
				if (Hover.Date == Value.Date) DoClose();
			}
		}

		protected void OnNoneButtonClick(object sender, EventArgs e)
		{
			// Acts only when a date is picked; nxDatePicker shows DateTime.MinValue as an empty
			// box.
			if (SelectedDate != DateTime.MinValue)
			{
				SelectedDate = DateTime.MinValue;
				Refresh();
				//link de result to control
				OnAfterSelect(DateTime.MinValue);
				DoClose();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The border is drawn last, so no cell fill covers it.
			e.Graphics.Clear(BackColor);
			OnPaintMonth(e);
			OnPaintWeekDays(e);
			OnPaintDays(e);
			OnDrawBorder(e);
		}

		protected virtual void OnPaintDay(PaintEventArgs e, Rectangle r, DateTime day)
		{
			using (var brush = new SolidBrush(BackColor))
			{
				e.Graphics.FillRectangle(brush, r.X, r.Top, r.Width, r.Height + 1);
				// The frame marks the picked day, or today when none is picked (FDate is
				// DateTime.MinValue).
				if (day == (FDate > DateTime.MinValue ? Value.Date : DateTime.Today.Date) ||
					day == (FDate == DateTime.MinValue ? (DateTime?)null : Value.Date))
				{
					DrawSelect(e.Graphics, new Rectangle(r.X, r.Top, r.Width - 1, r.Height));
				}
			}
			Color textColor;
			// Days of the shown month are black on a light background (brightness above 0.5) and
			// ControlLightLight on a dark one; days of the months before and after are grey.
			if (day.Month == FMonth)
			{
				textColor = BackColor.GetBrightness() > 0.5 ? Color.Black : SystemColors.ControlLightLight;
			}
			else
			{
				textColor = BackColor.GetBrightness() > 0.5 ? Color.Gray : Color.Gray;
			}
			using (var format = new StringFormat())
			{
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				using (var foreBrush = new SolidBrush(textColor))
				{
					e.Graphics.DrawString(day.Day.ToString(), Font, foreBrush, r, format);
				}
			}
		}

		protected virtual void OnPaintDays(PaintEventArgs e)
		{
			var r = DaysRectangle;
			r.Width = 23;
			r.Height = 21;
			int dow = 0;
			// Forty-two cells, row by row from FMonth1; dow counts columns as k does, so row 2,
			// column 3 is FMonth1 plus 17, drawn at (79, 82).
			for (int i = 0; i < 6; i++)
			{
				for (int k = 0; k < 7; k++)
				{
					var day = FMonth1.AddDays(i * 7 + k);
					var rr = r;
					rr.X += dow * 23;
					rr.Y += i * 21;
					OnPaintDay(e, rr, day);
				   dow++;
				} dow = 0;
			}
		}

		protected virtual void OnPaintMonth(PaintEventArgs e)
		{
			var font = new Font(Font, FontStyle.Bold);
			var rc = MonthRectangle;
			using (var brush = new SolidBrush(ForeColor))
			{
				// The shown month is formatted here, while MonthRectangle measures Hover.
				var s = GetSuitableString(e.Graphics, new DateTime(FYear, FMonth, 1).ToString("MMMM yyyy"), Width - 60 - 8);
				e.Graphics.DrawString(s, font, brush, rc);
			}
		}

		protected virtual void OnPaintWeekDays(PaintEventArgs e)
		{
			var r = DaysRectangle;
			r.Width = 23;
			r.Height = 16;
			// The day-name row starts 22 pixels above the grid, at y 18, and is 16 pixels high.
			r.Y -= 24;
			r.Y += 2;
			for (int day = 1; day <= 7; day++)
			{
				// day % 7 turns 1 to 6 into Monday to Saturday and 7 into Sunday (0), matching the
				// Monday-first columns; names come from the current culture.
				var s = CultureInfo.CurrentCulture.DateTimeFormat.GetShortestDayName((DayOfWeek)(day % 7));
				using (var format = new StringFormat())
				{
					// Days 1 to 5, Monday to Friday, are dim grey; Saturday and Sunday take the
					// else branch.
					if (day < 6)
					{   
						e.Graphics.DrawString(s, Font, new SolidBrush(Color.DimGray), r, format);
					}
					else
					{ //weekend
						e.Graphics.DrawString(s, Font, new SolidBrush(BackColor.GetBrightness() < 0.5 ? Color.Gray : Color.Gray), r, format);
					}
				}
				r.X += 23;
			}
		}

		protected void OnTodayButtonClick(object sender, EventArgs e)
		{
			// Compares with today at midnight, so it does nothing only when exactly today is
			// picked.
			if (SelectedDate != DateTime.Today)
			{
				SelectedDate = DateTime.Today;
				Refresh();
				OnAfterSelect(DateTime.Today);
				DoClose();
			}
		}

		#endregion
	}
}
