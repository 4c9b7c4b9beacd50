/*
 * Builds a drop-down list picker on nxBasePicker and uses nxListBoxPickerControl as its picker.
 * Items, DropDownCount, SelectedIndex and Value have no state of their own and forward through a
 * cast to that control. When the popup closes, the highlighted entry becomes the picker's value
 * and ValueChanged is raised if the text changed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace WelroNix
{
    [ToolboxItem(true)]
    public class nxListBoxPicker : nxBasePicker, InxListBoxPickerProperties
    {


        /// <summary>
        /// At this point the list is empty, so the control ignores the Value and SelectedIndex
        /// assignments. Only DropDownCount is actually stored.
        /// </summary>
        public nxListBoxPicker()
        {
            Value = string.Empty ;
            DropDownCount = 8;
            SelectedIndex = -1;
        }

        [Category("WelroNix"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public ArrayList Items
        {
            get
            {
                // Every forwarding property casts PickerControl. Assigning a control of another
                // type through PickerControl makes these casts throw InvalidCastException.
                return ((nxListBoxPickerControl)PickerControl).Items;
            }
            set
            {
                ((nxListBoxPickerControl)PickerControl).Items = value;
            }
        }

        [DefaultValue(8), Category("WelroNix")]
        public int DropDownCount
        {
            get
            {
                return ((nxListBoxPickerControl)PickerControl).DropDownCount;
            }
            set
            {
                ((nxListBoxPickerControl)PickerControl).DropDownCount = value;
            }
        }

        [RefreshProperties(RefreshProperties.All), Category("WelroNix"), DefaultValue(-1)]
        public int SelectedIndex
        {
            get
            {
                return ((nxListBoxPickerControl)PickerControl).SelectedIndex;
            }
            set
            {
                ((nxListBoxPickerControl)PickerControl).SelectedIndex = value;
            }
        }

        [RefreshProperties(RefreshProperties.All), Category("WelroNix"), Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public new object Value
        {
            get
            {
                return ((nxListBoxPickerControl)PickerControl).Value;
            }
            set
            {
                ((nxListBoxPickerControl)PickerControl).Value = value;
            }
        }


        protected override void DropDownControl_Close(object sender, EventArgs e)
        {
            base.DropDownControl_Close(sender, e);
            // A null Value means items exist but none is selected. The control then selects an
            // item equal to the empty string if there is one; otherwise the selection stays as it
            // is.
            if (this.Value == null)
                ((nxListBoxPickerControl)PickerControl).Value = string.Empty;
            else
            if ((string)this.Value != ((nxListBoxPickerControl)PickerControl).ControlValue.ToString())
            {
                this.Value = ((nxListBoxPickerControl)PickerControl).ControlValue;
                DoValueChanged();
            }
        }


        public override void Refresh()
        {
            base.Refresh();
            // Value is an empty string when the list is empty, but null when items exist and none
            // is selected, so a null Value is shown as empty text.
            Text = Value == null ? string.Empty : Value.ToString();
        }

        protected override InxPickerControl CreatePickerControl()
        {
            // Button is already set, because the nxUserButtonTextBox constructor ran before this
            // virtual call. The side button is passed along as an extra control.
            return new nxListBoxPickerControl(this, new Control[] { (Control)Button });
        }

        protected override void BeforeDrop()
        {
            ((nxListBoxPickerControl)PickerControl).ControlValue = Value;
        }

    }
}
