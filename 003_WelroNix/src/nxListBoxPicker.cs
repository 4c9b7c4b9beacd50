/*
 * A picker whose drop-down is a list box control. Every list property is forwarded through
 * InxListBoxPickerProperties, so PickerControl must implement that interface or each cast throws
 * InvalidCastException. Before opening, the typed Text becomes the list's value; on closing, the
 * list's value is written back to Text and ValueChanged is raised.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace WelroNix
{
    [ToolboxItem(true)]
    public class nxListBoxPicker : nxBasePicker, InxListBoxPickerProperties
    {
        #region properties
        [Category("WelroNix")]
        [Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public System.Collections.ArrayList Items
        {
            get
            {
                return ((InxListBoxPickerProperties)PickerControl).Items;
            }
            set
            {
                ((InxListBoxPickerProperties)PickerControl).Items = value;
            }
        }

        [Category("WelroNix")]
        [DefaultValue(8)]
        public int DropDownCount
        {
            get
            {
                return ((InxListBoxPickerProperties)PickerControl).DropDownCount;
            }
            set
            {
                ((InxListBoxPickerProperties)PickerControl).DropDownCount = value;
            }
        }

        [Category("WelroNix")]
        [DefaultValue(-1)]
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        public int SelectedIndex
        {
            get
            {
                return ((InxListBoxPickerProperties)PickerControl).SelectedIndex;
            }
            set
            {
                ((InxListBoxPickerProperties)PickerControl).SelectedIndex = value;
            }
        }

        [Category("WelroNix")]
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public new object Value
        {
            get
            {
                return ((InxListBoxPickerProperties)PickerControl).Value;
            }
            set
            {
                ((InxListBoxPickerProperties)PickerControl).Value=value;
                DoValueChanged();
            }
        }

        #endregion properties

        public nxListBoxPicker()
            : base()
        {
            // Runs after the base constructor has created the list control. The values match the
            // DefaultValue attributes, and setting Value here already raises ValueChanged once.
            Value = string.Empty;
            DropDownCount = 8;
            SelectedIndex = -1;
        }

        protected override void DropDownControl_Close(object sender, EventArgs e)
        {
            base.DropDownControl_Close(sender, e);
            // The cast requires the list's value to be a string or null. ValueChanged fires on
            // every close, even if nothing was picked.
            Text = (string)PickerControl.Value;
            DoValueChanged();
        }
        
        public override void Refresh()
        {
            base.Refresh();
            // After repainting, Refresh resyncs Text from the list value and maps null to an empty
            // string.
            if (((InxListBoxPickerProperties)PickerControl).Value == null)
                Text = string.Empty;
            else
                Text = (string)((InxListBoxPickerProperties)PickerControl).Value;
        }
        #region overrides
        protected override InxPickerControl CreatePickerControl()
        {
            return new nxListBoxPickerControl();
        }

        protected override void BeforeDrop()
        {
            ((InxListBoxPickerProperties)PickerControl).Value = Text;
            base.BeforeDrop();
        }
        #endregion overrides

    }
}
