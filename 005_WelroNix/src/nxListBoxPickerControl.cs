/*
 * Builds a list-box drop-down on the base picker, whose Items are the inner ListBox's own items
 * seen through an ArrayList wrapper and whose height follows DropDownCount rows. When the list's
 * selected index changes to an entry, by mouse, keyboard or the SelectedIndex and Value setters,
 * the item becomes the base Value and the picker closes as Accepted. A double click closes it even
 * without a new selection.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing.Design;
using System.Drawing;
using System.ComponentModel;

namespace WelroNix
{
    [ToolboxItem(true)]
    public class nxListBoxPickerControl : nxBasePickerControl, InxListBoxPickerProperties, InxBasePickerproperties
    {
        private ListBox listBox1;
        private ArrayList FItems;
        private Int32 FDropDownCount;
        /// <summary>
        /// DropDownCount is set after InitializeComponent because its setter sizes the control from
        /// listBox1.ItemHeight; 8 differs from the field's initial 0, so the size is applied.
        /// </summary>
        public nxListBoxPickerControl()
        {
            InitializeComponent();
            this.BackColor = System.Drawing.SystemColors.Window;
            this.MinimumSize = new System.Drawing.Size(0, 0);
            this.DropDownCount = 8;
            // ArrayList.Adapter wraps listBox1.Items without copying, so reads and writes through
            // Items act on the list box directly.
            FItems = ArrayList.Adapter(listBox1.Items);
        }

        public nxListBoxPickerControl(Control Owner, Control[] ExtraControls)
            : this()
        {
            DoInitBaseControl(Owner, ExtraControls);

            this.BringToFront();
            this.Refresh();
        }

        #region Public Properties
        [Category("WelroNix")]
        [DefaultValue((Int32)8)]
        public Int32 DropDownCount
        {
            get
            {
                if (FDropDownCount < 1)
                    FDropDownCount = 1;
                if (FDropDownCount > 64)
                    FDropDownCount = 64;
                return FDropDownCount;
            }
            // Clamped to 1..64, so 0 becomes 1 and 100 becomes 64; the size is recomputed only
            // when the clamped value changes.
            set
            {
                if (value < 1)
                    value = 1;
                if (value > 64)
                    value = 64;
                if (value != FDropDownCount)
                {
                    FDropDownCount = value;
                    this.Size = BestSize;
                }
            }
        }

        protected Int32 Count
        {
            get
            {
                return FItems.Count;
            }
        }
        [Category("WelroNix")]
        [Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ArrayList Items
        {
            get
            {
                return FItems;
            }
            // Clears the list box and copies the given entries in one by one; null leaves it
            // empty.
            set
            {
                FItems.Clear();
                if (value != null)
                {
                    for (int i = 0; i < value.Count; i++)
                    {
                        FItems.Add(value[i]);
                    }
                }
            }
        }
        [Category("WelroNix")]
        [RefreshProperties(RefreshProperties.All)]
        public Int32 SelectedIndex
        {
            get
            {
                return listBox1.SelectedIndex;
            }
            // When the index changes, the list box raises SelectedIndexChanged, which for 0 or
            // more already stores Value and closes; base.Value is then set again, raising
            // ValueChanged once more. -1 clears the selection, and this[-1] gives null.
            set
            {
                listBox1.SelectedIndex = value;
                base.Value = this[value];
            }
        }

        /// <summary>
        /// Without override this hides the base Value, so it runs only through an
        /// nxListBoxPickerControl reference. It selects the first item that Equals the value, or
        /// sets -1 if none does; with items "a", "b", "c", setting "b" selects index 1.
        /// </summary>
        [Category("WelroNix")]
        [RefreshProperties(RefreshProperties.All)]
        public Object Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                Int32 i = SelectedIndex;
                for (i = 0; i < FItems.Count; i++)
                {
                    if (FItems[i].Equals(value))
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
                SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Keeps the width and makes room for DropDownCount rows plus 4 pixels; an item height of
        /// 13 with 8 rows gives 13 * 8 + 4 = 108.
        /// </summary>
        protected Size BestSize
        {
            get
            {
                return new Size(Width, listBox1.ItemHeight * DropDownCount + 4);
            }
        }

        /// <summary>
        /// Gives null for any index outside 0..Count-1 instead of throwing.
        /// </summary>
        protected Object this[Int32 index]
        {
            get
            {
                if (ItemExist(index))
                    return FItems[index];
                return null;
            }
        }
        #endregion
        #region Private methods
        protected Boolean ItemExist(Int32 index)
        {
            return (index >= 0) && (FItems.Count > index);
        }

        /// <summary>
        /// Runs from Popup after Show; the resize happens even when a minimized form already hid
        /// the picker, but focus goes to the list only while it is visible.
        /// </summary>
        protected override void OnBeforePopup()
        {
            Size = BestSize;
            if (base.Visible)
                listBox1.Select();
        }
        #endregion
        #region Windows Forms Designer generated code
        private void InitializeComponent()
        {
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.IntegralHeight = false;
            this.listBox1.Location = new System.Drawing.Point(0, 0);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(150, 150);
            this.listBox1.TabIndex = 0;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(listBox1_SelectedIndexChanged);
            this.listBox1.MouseDoubleClick += new MouseEventHandler(listBox1_MouseDoubleClick);
            // 
            // nxListBoxPickerControl
            // 
            this.Controls.Add(this.listBox1);
            this.Name = "nxListBoxPickerControl";
            this.ResumeLayout(false);
        }
        #endregion
        #region Events
        /// <summary>
        /// Any selection of an entry closes the picker at once, so a single click or an arrow key
        /// accepts; clearing to -1 does nothing.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedIndex >= 0)
            {
                base.Value = this[SelectedIndex];
                ReasonOfClosing = nxClosingReason.Accepted;
                DoClose();
            }
        }

        /// <summary>
        /// Closes without touching Value, so the last selection stays as the result.
        /// </summary>
        private void listBox1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ReasonOfClosing = nxClosingReason.Accepted;
            DoClose();
        }
        #endregion

    }
}
