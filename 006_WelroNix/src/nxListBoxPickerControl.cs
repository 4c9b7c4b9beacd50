/*
 * Shows a list of items as a drop-down picker built on nxBasePickerControl, with a docked ListBox
 * as its only child. BestSize turns the item count, item height and longest text into a drop-down
 * size. Before each popup the first item is pre-selected, a left-click in the list closes the
 * picker, and Value reports the selected index only after an Enter close.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    public interface InxListBoxPickerProperties:InxBasePickerproperties
    {
        
    }

    [ToolboxItem(true)]
    public class nxListBoxPickerControl : nxBasePickerControl,InxListBoxPickerProperties
    {
        private ListBox listBox1;
        /// <summary>
        /// Starts as an adapter over listBox1.Items, so adding to it adds to the list box;
        /// assigning Items instead binds the new list through DataSource.
        /// </summary>
        private ArrayList FItems;
        private int FDropDownCount;
        public nxListBoxPickerControl()
            : base()
        {
            this.InitializeComponent();
            this.BackColor = SystemColors.Window;
            base.MinimumSize = new Size(0, 0);
            this.DropDownCount = 8;
            FItems=ArrayList.Adapter(this.listBox1.Items as IList);
        }

        /// <summary>
        /// Chains to the parameterless constructor first so listBox1 exists before
        /// DoInitBaseControl makes this a hidden top-level window and hooks PreviewKeyDown on the
        /// owner and the extra controls.
        /// </summary>
        public nxListBoxPickerControl(Control Owner, Control[] ExtraControls):this()
        {
            base.DoInitBaseControl(Owner, ExtraControls);
            base.BringToFront();
            base.Refresh();
        }


        #region Properties
        [Category("WelroNix"), DefaultValue(8)]
        public int DropDownCount
        {
            get
            {
                return this.FDropDownCount;
            }
            set
            {
                // Negative values become 8, so -3 gives 8, while 0 is kept.
                this.FDropDownCount = value < 0 ? 8 : value;
            }
        }

        protected int Count
        {
            get
            {
                return this.Items.Count;
                
            }
        }
        [Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("WelroNix")]
        public ArrayList Items
        {
            get
            {
                return this.FItems;
            }
            set
            {
                this.FItems = value;
                this.listBox1.DataSource = FItems;
            }
        }

        [RefreshProperties(RefreshProperties.All), Category("WelroNix")]
        public int SelectedIndex
        {
            get
            {
                return this.listBox1.SelectedIndex;
            }
            set
            {
                this.listBox1.SelectedIndex = value;
            }
        }

        /// <summary>
        /// Declared without override, so it hides the base Value: code reading Value through
        /// nxBasePickerControl, as PickValue does, gets the base field, not this index.
        /// </summary>
        [RefreshProperties(RefreshProperties.All), Category("WelroNix")]
        public object Value
        {
            get
            {
                    // Gives the boxed selected index only after an Enter close; Escape, Alt+F4,
                    // Alt+Down or deactivation give -1.
                    if (base.ReasonOfClosing == nxClosingReason.Enter)
                    {
                        return this.SelectedIndex;
                    }
                    else
                    {
                        return -1;
                    }
            }
            set
            {
            }
        }

        protected Size BestSize
        {
            get
            {
                int num4;
                // An OwnerDrawVariable list counts each row as one pixel; otherwise ItemHeight is
                // used.
                int val = this.listBox1.DrawMode == DrawMode.OwnerDrawVariable ? 1 : this.listBox1.ItemHeight;
                // At most nine rows: with ItemHeight 20 and DropDownCount 8 or more, height starts
                // at 20 * 9 = 180; with DropDownCount 3 it is 80.
                int height = val * (Math.Min(this.DropDownCount, 8) + 1);
                int num3 = 50;
                if (this.Count > 0)
                {
                    int num2 = 0;
                    Graphics graphics = Graphics.FromHdc(GDI32.CreateCompatibleDC(IntPtr.Zero));
                    try
                    {
                        // Shrinks to the items when they need less: 3 items give 60 + 4 = 64,
                        // while 20 items give 400, cut to 180 + 4 = 184. An empty list keeps the
                        // uncut height and width 50.
                        int num1 = val * this.Count;
                        if (num1 > height)
                        {
                            num4 = height;
                        }
                        else
                        {
                            num4 = num1;
                        }
                        height = num4 + 4;
                        foreach (object item in this.FItems)
                        {
                            // IndexOf finds the first matching item, so duplicates read the first
                            // copy's text.
                            string text = this.listBox1.GetItemText(this.FItems[this.listBox1.Items.IndexOf(item)]);
                            if ((text != null) && (text.Length > num2))
                            {
                                num2 = text.Length;
                                // Width follows the text with the most characters, not the widest
                                // measured one, plus the margin and two scroll bar widths.
                                num3 = (Size.Ceiling(graphics.MeasureString(text, this.listBox1.Font)).Width + this.listBox1.Margin.Horizontal) + (SystemInformation.VerticalScrollBarWidth * 2);
                            }
                        }
                    }
                    finally
                    {
                        graphics.Dispose();
                    }
                }
                return new Size(num3, height);
            }
        }

        /// <summary>
        /// Returns null for any index outside 0 to Count - 1, such as -1 or Count.
        /// </summary>
        protected object this[int index]
        {
            get
            {
                if (this.ItemExist(index))
                {
                    return this.Items[index];
                }
                return null;
            }
        }
        #endregion

        //----end of properties
        #region Methods
        protected bool ItemExist(int index)
        {
            return ((index >= 0) && (index < this.Count));
        }

        protected override void OnBeforePopup()
        {
            base.OnBeforePopup();
            // Selects the first item when nothing is selected, so a non-empty list never opens
            // with no selection.
            if (this.SelectedIndex == -1 && this.Count > 0)
            {
                this.SelectedIndex = 0;
            }
        }

        #endregion
        #region Others
        private void InitializeComponent()
        {
            try
            {
                this.listBox1 = new System.Windows.Forms.ListBox();
                this.SuspendLayout();
                // 
                // listBox1
                // 
                this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
                this.listBox1.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.World, ((byte)(204)));
                this.listBox1.FormattingEnabled = true;
                this.listBox1.ItemHeight = 20;
                this.listBox1.Location = new System.Drawing.Point(0, 0);
                this.listBox1.Name = "listBox1";
                this.listBox1.Size = new System.Drawing.Size(150, 90);
                this.listBox1.TabIndex = 0;
                this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
                                                  this.listBox1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBox1_MouseDoubleClick);
                // 
                // nxListBoxPickerControl
                // 
                base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                base.Controls.Add(this.listBox1);
                this.Name = "nxListBoxPickerControl";
                this.ResumeLayout(false);

            }
            catch
            {
                throw;
            }
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A change of selection made with the left mouse button in the list hides the picker
            // and raises Close; keyboard and programmatic changes, as the pre-select on popup
            // while the picker's button is still held, keep it open.
            if (Control.MouseButtons == MouseButtons.Left && this.listBox1.ClientRectangle.Contains(this.listBox1.PointToClient(Control.MousePosition)))
            {
                // DoClose hides and raises Close but not ValueChanged, unlike Enter and Escape,
                // which go through OnPopup.
                this.DoClose();
            }
        }

        private void listBox1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }
        #endregion
    }
}
