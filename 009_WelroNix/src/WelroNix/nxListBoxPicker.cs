using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WelroNix.NorsaLia;

namespace WelroNix
{
	/// <summary>
	/// Summary description for nxListBoxPicker.
	/// </summary>
	[ToolboxItem(true)]
	public class nxListBoxPicker : nxBasePicker, InxListBoxPickerProperties
	{
		private ArrayList FItems = new ArrayList();
		private int FDropDownCount = 8;
		private int FSelectedIndex = -1;

		public nxListBoxPicker()
		{
			// This runs the overridden Value setter, which also raises ValueChanged outside design
			// mode.
			Value = String.Empty;
			DropDownCount = 8;
			SelectedIndex = -1;
		}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
				Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)), Category("WelroNix")]
        public ArrayList Items
		{
			get{return FItems;}
			// The same list instance is kept; the assigned items are copied in, and null leaves it
			// empty.
			set{FItems.Clear();
				if (value != null)
				{
					FItems.AddRange(value);
				}
			}
		}
		[Category("WelroNix"), DefaultValue(8)]
		public int DropDownCount
		{
			get{return FDropDownCount;}
			// Values outside the MinPickerDropDown-MaxPickerDropDown range are ignored silently,
			// keeping the previous count.
			set{if ((value >= NxPickerConsts.MinPickerDropDown) && (value <= NxPickerConsts.MaxPickerDropDown))
				{
					FDropDownCount=value;
				}
			}
		}
		[DefaultValue(-1), RefreshProperties(RefreshProperties.All), Category("WelroNix")]
		public int SelectedIndex
		{
			get{return FSelectedIndex;} 
			// Any index below Items.Count is accepted, including -1 to clear; an index at or past
			// the end is ignored.
			set{if ((FSelectedIndex != value)&&
					 (FItems.Count > value))
				{
					FSelectedIndex = value;
					// With a negative index Value keeps its previous content rather than being
					// cleared. The Value setter raises ValueChanged when the value changes.
					if (FSelectedIndex >= 0)
						Value = FItems[FSelectedIndex];
					if (PickerControl != null)
						PickerControl.DoValueChange(Value);
				}
			}
		}
		[Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)), RefreshProperties(RefreshProperties.All), Category("WelroNix")]
		public object Value
		{
			get{return base.Value;} 
			set{
				// Compared by reference, because the operands are typed object; equal strings held
				// in different instances still count as a change.
				if (Value != value)
				{
					if (value != null)
					{
						// Assigning an ArrayList replaces the items with its non-null entries; i--
						// re-checks the slot that moved down after a removal.
						if (value is ArrayList)
						{
							FItems.Clear();
							FItems.AddRange((ArrayList)value);
							for (int i=0; i<FItems.Count; i++)
							{
								if (FItems[i]==null)
									FItems.RemoveAt(i--);
							}
						}
					}
					base.Value = value;
					// SelectedIndex follows: the value's place in Items, -1 when it is not there.
					FSelectedIndex = FItems.IndexOf(value);
					// The box shows the value, as the 008 copy's Value does.
					Text = Convert.ToString(value);
					if (PickerControl != null)
						PickerControl.DoValueChange(Value);
					if (DesignMode == false)
					{
						DoValueChanged();
					}
				}
			}
		}
        #region overrides
       protected override void DropDownControl_Close(object sender, System.EventArgs e)
		{
			if (PickerControl.DialogResult == DialogResult.OK)
			{
				// IndexOf returns -1 when the picked value is not in Items, which clears the
				// selection.
				int index = FItems.IndexOf(PickerControl.PickValue);
				SelectedIndex = index;
			}
			// Closed without a pick (Escape), the picker keeps its value.
			else if (FSelectedIndex >= 0) Value = FItems[FSelectedIndex];
			Close();
		}
		protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
		{
			nxListBoxDropDown list = (nxListBoxDropDown)PickerControl;
			// With the list open, Up and Down in the box move its selection, and Return picks it
			// as a double click does; the drop-down's own key handler then closes it.
			if (DroppedDown && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down))
				list.SelectedIndex = Math.Min(list.Items.Count - 1, Math.Max(0, list.SelectedIndex + (e.KeyCode == Keys.Down ? 1 : -1)));
			if (DroppedDown && e.KeyCode == Keys.Return)
				list.DialogResult = DialogResult.OK;
			base.OnPreviewKeyDown(e);
		}
		public override void Refresh()
		{
			base.Refresh ();
		}
		protected override InxPickerControl CreatePickerControl()
		{
			nxListBoxDropDown Control =new nxListBoxDropDown(this);
			// Its height is a fixed constant; BeforeDrop makes it as wide as the picker.
			Control.Size = new Size(Size.Width, NxPickerConsts.ListPickerControlHeight);
			Control.DropDownCount = DropDownCount;
			return Control;
		}
		protected override void BeforeDrop()
		{
			base.BeforeDrop ();
			// The picker may have been resized since the drop-down was made.
			DropDownControl.Width = Width;
		}
		#endregion
    }
}
