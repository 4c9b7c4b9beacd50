/*
 * Picker popup that lists items in a list box and exposes the list box's selection as Value and
 * SelectedIndex. Items starts as a wrapper around the list box's own item collection. A change of
 * selection raises the base class's ValueChanged event. A left double-click on a selected item
 * marks the close as successful and hides the popup. Before each popup, OnBeforePopup fits the
 * list box column to the client width without letting the popup's width change.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace WelroNix
{
    [ToolboxItem(true)]
    public class nxListBoxPickerControl : nxBasePickerControl, InxListBoxPickerProperties, InxBasePickerproperties
    {
        private ListBox listBox1;
        private ArrayList FItems;
        private int FDropDownCount;

        public nxListBoxPickerControl()
        {
            InitializeComponent();
            BackColor = SystemColors.Window;
            MinimumSize = new Size(0, 0);
            DropDownCount = 8;
            // The adapter wraps listBox1.Items itself, so adding to Items adds straight to the
            // list box until the setter replaces it.
            FItems = ArrayList.Adapter(listBox1.Items);
        }

        /// <summary>
        /// Chains to the default constructor first, so listBox1 exists before DoInitBaseControl and
        /// its OnInitBaseControl hook run.
        /// </summary>
        public nxListBoxPickerControl(Control Owner, Control[] ExtraControls) : this()
        {
            DoInitBaseControl(Owner, ExtraControls);
            BringToFront();
            Refresh();
        }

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
                return Items.Count;
            }
        }

        [Category("WelroNix"), Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ArrayList Items
        {
            get
            {
                return FItems;
            }
            set
            {
                // After assignment, FItems is the caller's list and its current contents are
                // copied into the list box. Later changes to that list do not reach the list box
                // unless Items is set again.
                FItems = value;
                listBox1.BeginUpdate();
                listBox1.Items.Clear();
                if (FItems != null)
                {
                    listBox1.Items.AddRange(FItems.ToArray());
                }
                listBox1.EndUpdate();
            }
        }

        [Category("WelroNix"), RefreshProperties(RefreshProperties.All)]
        public int SelectedIndex
        {
            get
            {
                return listBox1.SelectedIndex;
            }
            set
            {
                // Out-of-range values are ignored instead of throwing. With 5 items only 0 through
                // 4 take effect, so −1 cannot clear the selection through this property.
                if (ItemExist(value))
                {
                    listBox1.SelectedIndex = value;
                }
            }
        }

        /// <summary>
        /// Hides the base Value and reads and writes the list box's selected item directly; the
        /// base class's stored value is not used here.
        /// </summary>
        [Category("WelroNix"), RefreshProperties(RefreshProperties.All)]
        public new Object Value
        {
            get
            {
                return listBox1.SelectedItem;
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
                // Adds 20 to the column width only when the column is at least as wide as the
                // control, takes the larger of that and Width, and then adds one border width.
                return new Size(Math.Max(listBox1.ColumnWidth + (listBox1.ColumnWidth < Width ? 0 : 20), Width) + SystemInformation.BorderSize.Width, base.Size.Height);
            }
        }

        protected Object this[int index]
        {
            get
            {
                return Items[index];
            }
        }

        protected bool ItemExist(int index)
        {
            return ((index > -1) && (index < Count));
        }

        protected override void OnBeforePopup()
        {
            base.OnBeforePopup();
            listBox1.ItemHeight = 1;

            // Client width minus the border and the vertical scrollbar. For example, Width 178,
            // border 1 and scrollbar 17 give 160; BestSize is then max(160, 178) + 1 = 179, and
            // the new width is 179 − 1 = 178.
            int num = Width - SystemInformation.BorderSize.Width - SystemInformation.VerticalScrollBarWidth;
            listBox1.ColumnWidth = num;
            // The new size is BestSize less the border width it adds, so the width does not
            // creep on each popup.
            Size = new Size(BestSize.Width - SystemInformation.BorderSize.Width, BestSize.Height);
        }

        private void InitializeComponent()
        {
            listBox1 = new ListBox();
            SuspendLayout();
            listBox1.BackColor = SystemColors.Window;
            listBox1.BorderStyle = BorderStyle.None;
            listBox1.Dock = DockStyle.Fill;
            listBox1.IntegralHeight = false;
            listBox1.ItemHeight = 20;
            listBox1.Items.AddRange(new Object[] { "xczczxc", "zxczczxc", "xzczxc", "zxczxczxc", "zxczxc", "xzczxczxc", "xzczxczxc", "xczczc", "zxczxc", "zxczxc", "zxczxczxc", "xzczxczxc", "zxczxczxczxc", "xzczxc", "zxczxc", "xzczxc", "xzczxc", "xczczxczxc", "zxczxc", "zzxczxc", "zxczxc", "zxczxc", "zxczxczxc", "zxczxczxc", "zxczxczxc", "zxczxczxc", "zxczxc", "xczczxczxc", "zczxczxc", "zxczxczxc" });
            listBox1.Location = new Point(1, 1);
            listBox1.Margin = new Padding(0);
            listBox1.Name = "listBox1";
            listBox1.Size = new Size(176, 140);
            listBox1.SelectionMode = SelectionMode.One;
            listBox1.MouseDoubleClick += new MouseEventHandler(listBox1_MouseDoubleClick);
            listBox1.SelectedIndexChanged += new EventHandler(listBox1_SelectedIndexChanged);
            BackColor = Color.FromArgb(171, 171, 171);
            BorderStyle = BorderStyle.None;
            Controls.Add(listBox1);
            Name = "NXListBoxPickerControl";
            Size = new Size(178, 142);
            ResumeLayout(false);
        }

        private void listBox1_MouseDoubleClick(Object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (listBox1.SelectedIndex >= 0)
                {
                    // Only a left double-click with an item selected closes the popup. It sets the
                    // reason first, then hides the control directly.
                    ReasonOfClosing = nxClosingReason.SuccessfulClose;
                    Visible = false;
                }
            }
        }

        /// <summary>
        /// Each selection change, including one made through Value or SelectedIndex, raises
        /// ValueChanged.
        /// </summary>
        private void listBox1_SelectedIndexChanged(Object sender, EventArgs e)
        {
            DoValueChanged();
        }
    }
}
