using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace WelroNix
{
	[ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxDatePicker.bmp")]
	[ToolboxItem(true)]
	public class nxDatePicker : nxBasePicker, InxDatePickerProperties, InxBasePickerproperties
	{
		public nxDatePicker()
		{
			Value = DateTime.Today;
		}

		private DateTime FDate = DateTime.MinValue;

		/// <summary>
		/// Stores the date, shows it in the box and hands it to the drop-down, raising ValueChanged
		/// when it changed.
		/// </summary>
		protected void SetDate(DateTime value)
		{
			bool changed = FDate != value;
			FDate = value;
			nxDatePickerControl control = DropDownControl as nxDatePickerControl;
			if (control != null)
			{
				control.Value = value;
			}
			Refresh();
			if (changed)
			{
				DoValueChanged();
			}
		}

		#region INextControl Members

		public override object EditValue
		{
			get
			{
				return Value;
			}
			set
			{
				// Only DateTime values are accepted; any other value, including null, throws.
				if (value is DateTime)
				{
					Value = (DateTime)value;
				}
				else
				{
					throw new ArgumentException("invalid argument", "value");
				}
			}
		}

		#endregion

		#region InxDatePickerProperties Members

		[Category("WelroNix")]
		public DateTime Value
		{
			get
			{
				return FDate;
			}
			set
			{
				SetDate(value);
			}
		}

		#endregion

		/// <summary>
		/// Define texto de acordo com o valor exibido
		/// </summary>
		public override void Refresh()
		{
			// DateTime.MinValue stands for "no date" and shows an empty box.
			if (FDate == DateTime.MinValue)
			{
				Text = string.Empty;
			}
			else
			{
				Text = FDate.ToShortDateString();
			}
			base.Refresh();
		}

		protected override void BeforeDrop()
		{
		}

		/// <summary>
		/// A date typed into the box becomes the Value; a text that is no date leaves the old one.
		/// </summary>
		protected override void ReadText()
		{
			DateTime d;
			if (DateTime.TryParse(Text, out d) && d != FDate.Date) Value = d;
		}

		protected override InxPickerControl CreatePickerControl()
		{
			return new nxDatePickerControl(this, null);
		}

		protected override void DropDownControl_Close(object sender, EventArgs e)
		{
			// Copies the picked date only while the window handle and the drop-down still exist,
			// and before the base class closes it.
			if (Handle.ToInt32() != 0 && DropDownControl != null)
			{
				Value = ((nxDatePickerControl)sender).Value;
			}
			base.DropDownControl_Close(sender, e);
		}
	}
}
