/*
 * Specializes the base picker for a list. The created picker is an nxListBoxPickerControl, and
 * Items, DropDownCount, SelectedIndex and a new Value all read and write that control directly.
 * Before the list opens, the box's text is handed to it as the selected value. After it closes
 * with ApplyClick set, the list's selected text is written back into the box.
 */
using System.Collections;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace WelroNix
{
    [ToolboxItem(true)]
    public class nxListBoxPicker : nxBasePicker, InxListBoxPickerProperties
    {
        public nxListBoxPicker()
        {
            // Value here is the new property, so this sets the list's SelectedValue, not the box's
            // text.
            Value = string.Empty;
            DropDownCount = 8;
            SelectedIndex = -1;
        }

        [Category("WelroNix"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public ArrayList Items
        {
            // Every cast assumes PickerControl is still the nxListBoxPickerControl from
            // CreatePickerControl; assigning another picker type makes these accessors throw
            // InvalidCastException.
            get { return ((nxListBoxPickerControl)PickerControl).Items; }
            set { ((nxListBoxPickerControl)PickerControl).Items = value; }
        }

        [DefaultValue(8), Category("WelroNix")]
        public int DropDownCount
        {
            get { return ((nxListBoxPickerControl)PickerControl).DropDownCount; }
            set { ((nxListBoxPickerControl)PickerControl).DropDownCount = value; }
        }

        [RefreshProperties(RefreshProperties.All), DefaultValue(-1), Category("WelroNix")]
        public int SelectedIndex
        {
            get { return ((nxListBoxPickerControl)PickerControl).SelectedIndex; }
            set { ((nxListBoxPickerControl)PickerControl).SelectedIndex = value; }
        }

        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor)), RefreshProperties(RefreshProperties.All), Category("WelroNix")]
        public new object Value
        {
            get { return ((nxListBoxPickerControl)PickerControl).SelectedValue; }
            set { ((nxListBoxPickerControl)PickerControl).SelectedValue=value; }
        }

        protected override void DropDownControl_Close(object sender, System.EventArgs e)
        {
            // The base handler raises ValueChanged before the selected text is copied, so its
            // subscribers still see the previous text.
            base.DropDownControl_Close(sender, e);
            if (((nxListBoxPickerControl)PickerControl).ApplyClick)
                base.Value = ((nxListBoxPickerControl)PickerControl).SelectedText;
        }

        public override void Refresh()
        {
            // Repaints only; the drop-down opens when the user asks for it.
            base.Refresh();
        }

        protected override InxPickerControl CreatePickerControl()
        {
            return new nxListBoxPickerControl();
        }

        /// <summary>
        /// base.Value is the box's own text, which becomes the list's selected value each time it
        /// opens.
        /// </summary>
        protected override void BeforeDrop()
        {
            ((nxListBoxPickerControl)this.PickerControl).SelectedValue=base.Value;
        }
    }
}
