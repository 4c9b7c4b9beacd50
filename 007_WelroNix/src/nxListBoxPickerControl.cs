namespace WelroNix
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Data;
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
		bool FImageOnly;
		bool FUseTextForAutoComplete;
		ButtonCollection FButtons;

		public nxListBoxPickerControl()
		{
			InitializeComponent();
			this.BackColor = SystemColors.Window;
			this.MinimumSize = new Size(0, 0);
			DropDownCount = 8;
			// The adapter wraps listBox1.Items, so adding or removing through Items changes the
			// visible list. Assigning a new list to Items breaks that link.
			FItems = ArrayList.Adapter(listBox1.Items);
			FButtons = new ButtonCollection(this);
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
				// A bound list gives the BoundProperty of the selected row.
				if (listBox1.DataSource != null)
				{
					return listBox1.SelectedValue;
				}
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
				// A text of several lines is a table to show, not an item to select.
				if (value is string && ((string)value).Contains("\n"))
				{
					ReadTable((string)value);
					return;
				}
				if (listBox1.DataSource != null)
				{
					listBox1.SelectedValue = value;
					return;
				}
				listBox1.SelectedItem = value;
			}
		}

		/// <summary>
		/// The rows the list shows instead of Items.
		/// </summary>
		[Category("WelroNix"), DefaultValue(null)]
		public BindingSource BindingSource
		{
			get
			{
				return listBox1.DataSource as BindingSource;
			}
			set
			{
				listBox1.DataSource = value;
			}
		}

		/// <summary>
		/// The property of each row of BindingSource that the list shows and Value gives.
		/// </summary>
		[Category("WelroNix"), DefaultValue("")]
		public string BoundProperty
		{
			get
			{
				return listBox1.ValueMember;
			}
			set
			{
				listBox1.DisplayMember = value;
				listBox1.ValueMember = value;
			}
		}

		/// <summary>
		/// When set, the control shows Image in place of the list.
		/// </summary>
		[Category("WelroNix"), DefaultValue(false)]
		public bool ImageOnly
		{
			get
			{
				return FImageOnly;
			}
			set
			{
				FImageOnly = value;
				listBox1.Visible = !value;
				Invalidate();
			}
		}

		/// <summary>
		/// When set, Text selects the first item of the list that starts with it.
		/// </summary>
		[Category("WelroNix"), DefaultValue(false)]
		public bool UseTextForAutoComplete
		{
			get
			{
				return FUseTextForAutoComplete;
			}
			set
			{
				FUseTextForAutoComplete = value;
			}
		}

		/// <summary>
		/// Drop-down controls reached from buttons at the right of the list: each shows as a
		/// button with its Image, and a click drops the control down under its button.
		/// </summary>
		[Browsable(false)]
		public ButtonCollection Buttons
		{
			get
			{
				return FButtons;
			}
		}

		/// <summary>
		/// A text of several lines is read as a table: its first line names the columns, each
		/// further line is a row of fields parted by spaces, and the list shows the rows by their
		/// first column.
		/// </summary>
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				if (value != null && value.Contains("\n"))
				{
					ReadTable(value);
				}
			}
		}

		private void ReadTable(string text)
		{
			DataTable table = new DataTable();
			foreach (string line in text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] fields = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (fields.Length == 0)
				{
					continue;
				}
				if (table.Columns.Count == 0)
				{
					foreach (string name in fields)
					{
						table.Columns.Add(name);
					}
				}
				else
				{
					table.Rows.Add(fields);
				}
			}
			BoundProperty = table.Columns[0].ColumnName;
			BindingSource = new BindingSource(table, "");
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (FUseTextForAutoComplete)
			{
				listBox1.SelectedIndex = listBox1.FindString(Text);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (FImageOnly && Image != null)
			{
				e.Graphics.DrawImage(Image, (Width - Image.Width) / 2, (Height - Image.Height) / 2, Image.Width, Image.Height);
			}
		}

		/// <summary>
		/// The controls of Buttons; adding one puts its button at the right of the list.
		/// </summary>
		public class ButtonCollection : System.Collections.ObjectModel.Collection<Control>
		{
			private readonly nxListBoxPickerControl FOwner;

			internal ButtonCollection(nxListBoxPickerControl owner)
			{
				FOwner = owner;
			}

			protected override void InsertItem(int index, Control item)
			{
				base.InsertItem(index, item);
				Button button = new Button();
				button.Dock = DockStyle.Right;
				// As wide as the picture and its border, or as the control without one.
				button.Width = item is nxBasePickerControl && ((nxBasePickerControl)item).Image != null ? ((nxBasePickerControl)item).Image.Width + 2 : item.Width;
				button.Image = (item as nxBasePickerControl)?.Image;
				button.Click += delegate { DropDown(item, button); };
				FOwner.Controls.Add(button);
				// The list fills what the buttons leave.
				FOwner.listBox1.BringToFront();
				nxBasePickerControl picker = item as nxBasePickerControl;
				if (picker != null)
				{
					picker.DoInitBaseControl(button, null);
				}
			}

			/// <summary>
			/// Shows the control under its button, at the size its parts need, or hides it when it
			/// is shown.
			/// </summary>
			private static void DropDown(Control item, Button button)
			{
				if (item.Visible)
				{
					item.Hide();
					return;
				}
				Rectangle parts = Rectangle.Empty;
				foreach (Control part in item.Controls)
				{
					parts = Rectangle.Union(parts, part.Bounds);
				}
				item.Size = new Size(parts.Right + 1, parts.Bottom + 1);
				Point location = button.PointToScreen(new Point(0, button.Height));
				nxBasePickerControl picker = item as nxBasePickerControl;
				if (picker != null)
				{
					picker.Popup(location);
				}
				else
				{
					item.Location = location;
					item.Show();
				}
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
			// The subtraction of 2 from the height appears to allow for the 1-pixel border on each side, since
			// listBox1 sits at (1,1).
			this.Width = size.Width;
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
