namespace WelroNix
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;


	/// <summary>
	/// Picker that shows a ListBox. It sizes itself from DropDownCount rows of 17 pixels each.
	/// </summary>
	[ToolboxItem(true)]
	public class nxListBoxPickerControl : nxBasePickerControl, InxListBoxPickerProperties, InxBasePickerproperties
	{
		ListBox listBox1;

		ArrayList FItems;
		int FDropDownCount;

		public nxListBoxPickerControl()
		{
			InitializeComponent();
			this.BackColor = SystemColors.Window;
			this.MinimumSize = new Size(0, 0);
			DropDownCount = 8;
			// The adapter wraps listBox1.Items, so adding or removing through Items changes the
			// visible list. Assigning a new list to Items breaks that link.
			FItems = ArrayList.Adapter(listBox1.Items);
		}

		public nxListBoxPickerControl(Control Owner, Control[] ExtraControls)
			: this()
		{
			DoInitBaseControl(Owner, ExtraControls);
			BringToFront();
			Refresh();
		}

		[DefaultValue(8)]
		[Category("WelroNix")]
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
				return FItems.Count;
			}
		}

		[Category("WelroNix")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, " + "System.Design, Version=2.0.0.0, Culture=neutral, " + "PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
		public ArrayList Items
		{
			get
			{
				return FItems;
			}
			set
			{
				FItems = value;
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[Category("WelroNix")]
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
		new public object Value
		{
			get
			{
				// Returns null when nothing is selected, which is index -1.
				if (ItemExist(listBox1.SelectedIndex))
				{
					return listBox1.Items[listBox1.SelectedIndex];
				}
				else
				{
					return null;
				}

			}
			set
			{
				listBox1.SelectedItem = value;
			}
		}

		protected Size BestSize
		{
			get
			{
				Size propSize;
				// One row is 17 pixels, matching listBox1.ItemHeight. With the default of 8 rows
				// the height is 136.
				Size rowsSize = new Size(Width, 17 * this.DropDownCount);
				// This needs Parent to be set, otherwise it throws.
				Size innetScreenBounds = Parent.Size;
				int width = Width;
				if ((rowsSize.Width > Width))
				{
					width = rowsSize.Width;
				}
				else
				{
					int recalvalue = innetScreenBounds.Width - Width;
					if (((width + 100) > recalvalue))
					{
						width = recalvalue - 100;
					}
					if ((recalvalue > width))
					{
						width = Width;
					}
				}
				// ' Determine Height
				int height = Height;
				// If twice the current height below Top would go past the parent, the height is
				// limited to Top. The row height still takes priority when it is larger.
				if (((Top + Height * 2) > innetScreenBounds.Height))
				{
					height = Top;
				}
				if ((rowsSize.Height > height))
				{
					height = rowsSize.Height;
				}

				propSize = new Size(width, height);
				return propSize;
			}
		}

		protected object this[int index]
		{
			get
			{
				return listBox1.Items[index];
			}
		}

		protected bool ItemExist(int index)
		{
			return (index >= 0) && (index < listBox1.Items.Count);
		}

		protected override void OnBeforePopup()
		{
			base.OnBeforePopup();
			Size size = BestSize;
			// The subtraction of 2 appears to allow for the 1-pixel border on each side, since
			// listBox1 sits at (1,1).
			this.Width = size.Width - 2;
			this.Height = size.Height - 2;
			// Heights below 70 are raised to 70 whatever the row count is.
			if (Height < 70)
			{
				this.Height = 70;
			}
		}


		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// listBox1
			// 
			this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBox1.ItemHeight = 17;
			this.listBox1.Items.AddRange(new object[] {
            "List item 1",
            "List item 2",
            "List item 3",
            "List item 4",
            "List item 5",
            "List item 6",
            "List item 7",
            "List item 8"});
			this.listBox1.Location = new System.Drawing.Point(1, 1);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(163, 142);
			this.listBox1.TabIndex = 0;
			this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			this.listBox1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBox1_MouseDoubleClick);
			// 
			// nxListBoxPickerControl
			// 
			this.Controls.Add(this.listBox1);
			this.MinimumSize = new System.Drawing.Size(81, 100);
			this.Name = "nxListBoxPickerControl";
			this.Size = new System.Drawing.Size(165, 144);
			this.ResumeLayout(false);

		}
		#endregion


		private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			DoValueChanged();
		}

		private void listBox1_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// This only records the reason. It does not close the popup or raise Close.
			ReasonOfClosing = nxClosingReason.Selected;

		}

	}
}
