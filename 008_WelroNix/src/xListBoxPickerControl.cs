using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace WelroNix
{
	/// <summary>
	/// Provides support for properties of the <see cref="nxListBoxPickerControl"/> implemented of <see cref="InxBasePickerproperties"/>.
	/// </summary>
	internal interface InxListBoxPickerProperties
	{
		/// <summary>
		/// Gets or sets the number of items which can be displayed in the pop up window.
		/// </summary>
		int DropDownCount
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the list of items to dislay.
		/// </summary>
		ArrayList Items
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the currently selected index. A value of <code>-1</code> means that there is no selection.
		/// </summary>
		int SelectedIndex
		{
			get;
			set;
		}
	}

	/// <summary>
	/// A <code>ListBox</code> based picker control.
	/// </summary>
	[ToolboxItem(true)]
	public class nxListBoxPickerControl : nxBasePickerControl, InxListBoxPickerProperties
	{
		private ListBox listBox1;
		private ArrayList FItems;
		private int FDropDownCount;

		public nxListBoxPickerControl() : base()
		{
			InitializeComponent();
			BackColor = SystemColors.Window;

			MinimumSize = new Size(0, 0);
			DropDownCount = 8;
			// Items starts as a wrapper over the list box collection, so edits through it reach
			// the list box directly.
			FItems = ArrayList.Adapter(listBox1.Items);
		}

		public nxListBoxPickerControl(Control Owner, Control[] ExtraControls)
			: this()
		{
			DoInitBaseControl(Owner, ExtraControls);

			BringToFront();
			Refresh();
		}

		#region Properties: DropDownCount, Items, SelectedItem, Value
		/// <summary>
		/// See <see cref="InxListBoxPickerProperties.DropDownCount"/> for more info.
		/// </summary>
		[Category("WelroNix"), DefaultValue(8)]
		public int DropDownCount
		{
			get
			{
				return FDropDownCount;
			}
			set
			{
				FDropDownCount = value;
			}
		}

		protected int Count
		{
			get
			{
				return listBox1.Items.Count;
			}
		}

		/// <summary>
		/// See <see cref="InxListBoxPickerProperties.Items"/> for more info.
		/// </summary>
		[Category("WelroNix"), Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ArrayList Items
		{
			get
			{
				return FItems;
			}
			set
			{
				// A null assignment is ignored and the previous list stays in place.
				if (value != null)
				{
					// After replacement FItems is a separate list; the list box is cleared and
					// refilled from it, so later edits through Items no longer reach it.
					FItems = value;
					// The entries are copied first, since value may be the adapter over the list box.
					object[] entries = FItems.ToArray();
					listBox1.Items.Clear();
					listBox1.Items.AddRange(entries);
				}
			}
		}

		/// <summary>
		/// See <see cref="InxListBoxPickerProperties.SelectedIndex"/> for more info.
		/// </summary>
		[Category("WelroNix"), RefreshProperties(RefreshProperties.All)]
		public int SelectedIndex
		{
			get
			{
				return listBox1.SelectedIndex;
			}
			set
			{
				listBox1.SelectedIndex = value;
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[Category("WelroNix")]
		public new object Value
		{
			get
			{
				// Index -1 means no selection and yields null; otherwise the entry comes from
				// Items, not the list box.
				if (SelectedIndex != -1)
				{
					return Items[SelectedIndex];
				}
				else
					return null;
			}
			set
			{
				if (value == null)
				{
					SelectedIndex = -1;
				}
				else
				{
					// A value not found in Items gives IndexOf -1, which clears the selection.
					SelectedIndex = Items.IndexOf(value);
				}
			}
		}
		#endregion

		protected Size BestSize
		{
			get
			{
				// Height is one item row times DropDownCount, for example 13 pixels times 8 gives
				// 104; width grows to fit the widest entry.
				System.Drawing.Size sz = new Size(Width, listBox1.ItemHeight * DropDownCount);
				// Measuring needs a Graphics object tied to this control's handle, which creates
				// the handle if it does not exist yet.
				using (Graphics g = Graphics.FromHwnd(Handle))
				{
					for (int i = 0; i < Items.Count; i++)
					{
						sz.Width = Math.Max(
							sz.Width,
							Convert.ToInt32(g.MeasureString(listBox1.GetItemText(Items[i]), listBox1.Font).Width) + 6);
					}
				}
				return sz;
			}
		}

		protected object this[int index]
		{
			get
			{
				if (ItemExist(index))
				{
					return listBox1.Items[index];
				}
				else
					return null;
			}
		}

		protected bool ItemExist(int index)
		{
			// Bounds are checked against Items, which agrees with the list box only while Items
			// still wraps it.
			return index >= 0 && index < Items.Count;
		}

		protected override void OnBeforePopup()
		{
			Size bestsize = BestSize;
			// Width is clamped to the primary screen's working area; height is taken as measured.
			listBox1.SetBounds(0, 0, Math.Min(Screen.PrimaryScreen.WorkingArea.Width, bestsize.Width), bestsize.Height);
			// The client area is clamped to the primary screen on both axes, so a tall list may be
			// cut short.
			ClientSize = new Size(Math.Min(Screen.PrimaryScreen.WorkingArea.Width, listBox1.Width), Math.Min(Screen.PrimaryScreen.WorkingArea.Height, listBox1.Height));
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listBox1 = new ListBox();
			this.SuspendLayout();
			// 
			// listBox1
			// 
			this.listBox1.Dock = DockStyle.Fill;
			this.listBox1.IntegralHeight = false;
			this.listBox1.Location = new System.Drawing.Point(0, 0);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(128, 144);
			this.listBox1.TabIndex = 0;
			this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			this.listBox1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBox1_MouseDoubleClick);
			// 
			// xListBoxPickerControl
			// 
			this.Name = "xListBoxPickerControl";
			this.ResumeLayout(false);
		}
		#endregion

		private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Any selection change closes the picker at once, so a single choice ends the drop
			// down.
			DoClose();
		}

		private void listBox1_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			DoClose();
		}
	}
}
