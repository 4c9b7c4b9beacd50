using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace WelroNix
{
    [ToolboxItem(true)]
    public class nxListBoxPickerControl : nxBasePickerControl, InxListBoxPickerProperties, InxBasePickerproperties
    {
        #region Private Variables
	    private ListBox listBox1;
	    private System.Collections.ArrayList FItems;
	    private Int32 FDropDownCount;
        #endregion

        #region Construction
        // The default constructor.
        public nxListBoxPickerControl()
            : base()
        {
            this.InitializeComponent();

            this.BackColor = SystemColors.Window;
            this.MinimumSize = new Size(0, 0);
            this.DropDownCount = 8;
            // The adapter wraps the ListBox item collection without copying it, so changes to
            // Items appear in the list immediately.
            this.FItems = System.Collections.ArrayList.Adapter(this.listBox1.Items);
        }

        // Extranded constructor. Initializes this control and sets the parent to Owner specifed. 
        // The extra controls intended for receiving a value selected, ie. valueto show it.
        public nxListBoxPickerControl(Control Owner, Control[] ExtraControls)
            : this()
        {
            // The owner is set after the default constructor has run; the base constructor that
            // takes an owner is not used.
            this.DoInitBaseControl(Owner, ExtraControls);
                    
            this.BringToFront();
            this.Refresh();
        }// ctor
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the maximum number of items to be displayed in the drop-down portion of the list control. The default value of this property is 8.
        /// </summary>
        [Category("WelroNix")]
	    [DefaultValue(8)]
	    public Int32 DropDownCount
	    {
		    get
		    {
                return this.FDropDownCount;
            }
		    set
		    {
                this.FDropDownCount = value;
            }
	    }//prop DropDownCount
	
	    /// <summary>
	    /// Gets the number of items contained by the list.
	    /// </summary>
	    protected Int32 Count
	    {
		    get
		    {
                return this.Items.Count;
            }
	    }//prop Count

	    /// <summary>
	    /// A collection that contains the items in the list.
	    /// </summary>
        [Category("WelroNix")]
	    [Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ArrayList Items
	    {
		    get
		    {
                return this.FItems;
            }
		    set
		    {
                // Assigning a new list copies its items into the ListBox; the adapter is kept, so
                // Items keeps reflecting the ListBox after that.
                Object[] items = (value != null) ? value.ToArray() : new Object[0];
                this.listBox1.Items.Clear();
                this.listBox1.Items.AddRange(items);
            }
	    }//prop Items

	    /// <summary>
        /// Gets or sets index specifying the currently selected item.
	    /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [Category("WelroNix")]
	    public Int32 SelectedIndex
	    {
		    get
		    {
                return this.listBox1.SelectedIndex;
            }
		    set
		    {
                this.listBox1.SelectedIndex = value;
            }
	    }//prop SelectedIndex

	    /// <summary>
	    /// Gets or sets the value of the control as an Object.
	    /// </summary>
        [Category("WelroNix")]
        [RefreshProperties(RefreshProperties.All)]
        public Object Value
	    {
		    get
		    {
                return this.listBox1.SelectedItem;
            }
		    set
		    {
                Object obj = (Object)value;
                // IndexOf returns -1 for a null or unknown value, which clears the selection.
                this.listBox1.SelectedIndex = this.Items.IndexOf(obj);
            }
	    }//prop Value

        protected Size BestSize
        {
            get
            {
                // For example, an ItemHeight of 13 with 8 items gives a height of 104.
                Int32 height = this.listBox1.ItemHeight * this.DropDownCount;
                return new Size(this.Width, height);
            }
        }

        protected Object this[Int32 index]
        {
            get
            {
                if (index >= 0 && index < this.Items.Count)
                {
                    return this.Items[index];
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion

        #region Protected Methods
        // The method checks the existence of the item by checking the index for the range validity.
        protected bool ItemExist(Int32 index)
	    {
            return (index >= 0 && index < this.Items.Count);
	    }//method ItemExist

	    // The method is calls before the control appears on the screen. It sets the height
	    // of the control to fit DropDownCount items.
        protected override void OnBeforePopup()
	    {
            // The cast reads the same base Parent, so the two sides are always equal and this
            // assignment never runs.
            if (this.Parent != ((InxPickerControl)this).Parent)
            {
                this.Parent = ((InxPickerControl)this).Parent;
            }
            // Adds 4 pixels of vertical space on top of the item rows.
            this.Height = this.BestSize.Height + 4;
        }//method OnBeforePopup
        #endregion

        #region Private Methods
        // The method creates the wrapped list box and lays out the control.
        private void InitializeComponent()
        {
            this.listBox1 = new ListBox();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.BorderStyle = BorderStyle.None;
            this.listBox1.Dock = DockStyle.Fill;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.IntegralHeight = false;            
            this.listBox1.Location = new System.Drawing.Point(0, 0);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(323, 158);
            this.listBox1.TabIndex = 0;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            this.listBox1.MouseDoubleClick += new MouseEventHandler(listBox1_MouseDoubleClick);
            // 
            // nxListBoxPickerControl
            // 
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.listBox1);
            this.Name = "nxListBoxPickerControl";
            this.Size = new System.Drawing.Size(323, 158);
            this.ResumeLayout(false);
        }// InitializeComponent
	
	    // The method handles event SelectedIndexChanged of the wrapped listBox control. It raises ValueChanged.
        private void listBox1_SelectedIndexChanged(Object sender, EventArgs e)
	    {
            // Fires for programmatic selection changes too, including changes made through the
            // Value or SelectedIndex setters.
            this.DoValueChanged();
        }

        private void listBox1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // DialogResult is set before Close is raised so handlers can read it as OK.
            this.DialogResult = DialogResult.OK;
            this.DoClose();
        }//method listBox1_MouseDoubleClick
        #endregion
    }//class nxListBoxPickerControl
}
