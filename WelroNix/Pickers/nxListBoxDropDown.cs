using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// The drop-down of an nxListBoxPicker: the picker's items in a list. A double click picks the
    /// item under the mouse and closes the drop-down with DialogResult.OK.
    /// </summary>
    [ToolboxItem(false)]
    public class nxListBoxDropDown : nxListBoxPickerControl
    {
        private nxListBoxPicker FPicker;

        public nxListBoxDropDown(nxListBoxPicker Owner)
            : base(Owner, null)
        {
            this.FPicker = Owner;
            this.Controls[0].MouseDoubleClick += new MouseEventHandler(this.OnListDoubleClick);
        }

        /// <summary>
        /// The item picked in the list.
        /// </summary>
        public override object PickValue
        {
            get
            {
                return this.Value;
            }
        }

        /// <summary>
        /// Selects the picker's value in the list.
        /// </summary>
        public override void DoValueChange(object value)
        {
            this.Value = value;
        }

        /// <summary>
        /// The list is filled from the picker each time it drops down; the picker has sized it.
        /// </summary>
        protected override void OnBeforePopup()
        {
            object value = this.FPicker.Value;
            this.Items.Clear();
            this.Items.AddRange(this.FPicker.Items);
            this.Value = value;
        }

        private void OnListDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.Value != null)
            {
                this.ReasonOfClosing = nxClosingReason.Selected;
                this.DialogResult = DialogResult.OK;
                this.DoClose();
            }
        }
    }
}
