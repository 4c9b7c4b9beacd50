/*
 * Provides the popup list used by nxListBoxPicker: a borderless ListBox filling a bordered panel.
 * Items exposes the ListBox's own item collection through an ArrayList adapter, so edits go
 * straight into the list. Value and SelectedIndex map onto the ListBox selection and ignore writes
 * while the list is empty. Moving the selection copies the item's text into the owner's Text, and
 * a double-click closes the popup.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace WelroNix
{
    [ToolboxItem(true)]
    public class nxListBoxPickerControl : nxBasePickerControl, InxListBoxPickerProperties
    {
        private ListBox listBox1;
        private ArrayList FItems;
        private int FDropDownCount;

        public nxListBoxPickerControl()
        {
            // This must come before the adapter, because listBox1 is created here.
            InitializeComponent();
            BackColor = SystemColors.Window;

            MinimumSize = new Size(0, 0);

            DropDownCount = 8;
            // ArrayList.Adapter wraps listBox1.Items without copying. Adding or removing through
            // Items changes the visible list.
            FItems =  ArrayList.Adapter(listBox1.Items);
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the list exists before the base
        /// initialisation receives the owner and extra controls.
        /// </summary>
        public nxListBoxPickerControl(Control Owner, Control[] ExtraControls)
            : this()
        {
            DoInitBaseControl(Owner, ExtraControls);
            BringToFront();
            Refresh();
        }

        [DefaultValue(8), Category("WelroNix")]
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
            // The number of entries in the list, read directly from the ListBox.
            get { return listBox1.Items.Count; }
        }

        [Category("WelroNix"), Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor)),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ArrayList Items
        {
            get
            {
                return FItems;
            }
            set
            {
            }
        }

        [RefreshProperties(RefreshProperties.All), Category("WelroNix")]
        public int SelectedIndex
        {
            get
            {
                return listBox1.SelectedIndex;
            }
            set
            {
                // Writes are ignored while the list is empty. Otherwise ListBox throws
                // ArgumentOutOfRangeException for values below -1 or at or above the count.
                if (listBox1.Items.Count > 0)
                    listBox1.SelectedIndex = value;
            }
        }

        [RefreshProperties(RefreshProperties.All), Category("WelroNix")]
        public object Value
        {
            get
            {
                // An empty list reads as string.Empty; a filled list with no selection reads as
                // null.
                if (listBox1.Items.Count > 0)
                    return listBox1.SelectedItem;
                else
                    return string.Empty;
            }
            set
            {
                if (listBox1.Items.Count > 0)
                {
                    // Linear search with Equals, and the first match wins. For items "a", "b", "a"
                    // and value "a", index 0 is selected. A null value or an absent value leaves
                    // the selection unchanged.
                    int index = -1;
                    for (int i = 0; i < listBox1.Items.Count; i++)
                    {
                        if (listBox1.Items[i].Equals(value))
                        {
                            index = i;
                            break;
                        }
                    }
                    if (index != -1)
                        listBox1.SelectedIndex = index;
                }
            }
        }


        protected Size BestSize
        {
            get
            {
                Size prefSize;
                // The 2 extra pixels cover the one-pixel padding at top and bottom. A zero width
                // or height falls back to 1 by 1.
                prefSize = new Size(this.ClientRectangle.Width, listBox1.PreferredHeight + 2);
                if ((prefSize.Width != 0) & (prefSize.Height != 0))
                    return prefSize;
                else
                    return new Size(1, 1);
            }
        }

        protected object this[int index]
        {
            get
            {
                // Out-of-range indexes throw from the ListBox collection; ItemExist is the range
                // check.
                return listBox1.Items[index];
            }
        }


        protected  bool ItemExist(int index)
        {
            if ((index >= 0) & (index < listBox1.Items.Count))
                return true;
            else
                return false;
        }

        protected override void OnBeforePopup()
        {
            // IndexOf returns -1 when Value is not in the list, which clears the selection before
            // the popup shows.
            listBox1.SelectedIndex = listBox1.Items.IndexOf(Value);
        }


        #region Component Designer generated code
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
            this.listBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox1.Location = new System.Drawing.Point(1, 1);
            this.listBox1.Name = "listBox1";
            this.listBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.listBox1.Size = new System.Drawing.Size(235, 93);
            this.listBox1.TabIndex = 0;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            this.listBox1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBox1_MouseDoubleClick);
            // 
            // nxListBoxPickerControl
            // 
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.listBox1);
            this.Name = "nxListBoxPickerControl";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(237, 95);
            this.ResumeLayout(false);

        }
        #endregion

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs on every selection move, so the owner's text follows the highlighted item
            // before the popup closes.
            if (listBox1.SelectedItem != null)
                (Owner).Text = listBox1.SelectedItem.ToString();
        }

        private void listBox1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Close(true);
        }
    }
}
