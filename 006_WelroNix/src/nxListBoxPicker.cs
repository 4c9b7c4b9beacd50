/*
 * A drop-down picker that chooses one entry from a list held by nxListBoxPickerControl. Items,
 * DropDownCount and SelectedIndex cast PickerControl to that type, so the picker must stay an
 * nxListBoxPickerControl. Value reads the picker's value; setting it moves SelectedIndex to the
 * matching item. This Value hides the base one, so code typed as nxBasePicker, including the base
 * DropDown, still reads the base Value, which is EditValue.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;

namespace WelroNix
{
    [ToolboxItem(true)]
    public class nxListBoxPicker : nxBasePicker, InxListBoxPickerProperties
    {
        public nxListBoxPicker()
        {
            // Setting an empty Value takes the branch that sets SelectedIndex to -1, before
            // DropDownCount and SelectedIndex receive their defaults.
            Value = string.Empty;
            DropDownCount = 8;
            SelectedIndex = -1;
        }

        [Category("WelroNix")]
        [Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, " +
        "Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ArrayList Items
        {
            get { return ((nxListBoxPickerControl)PickerControl).Items; }
            set { ((nxListBoxPickerControl)PickerControl).Items = value; }
        }

        [DefaultValue(8)]
        [Category("WelroNix")]
        public int DropDownCount
        {
            get { return ((nxListBoxPickerControl)PickerControl).DropDownCount; }
            set { ((nxListBoxPickerControl)PickerControl).DropDownCount = value; }
        }

        [DefaultValue(-1)]
        [RefreshProperties(RefreshProperties.All)]
        [Category("WelroNix")]
        public int SelectedIndex
        {
            get { return ((nxListBoxPickerControl)PickerControl).SelectedIndex; }
            set { ((nxListBoxPickerControl)PickerControl).SelectedIndex = value; }
        }

        [RefreshProperties(RefreshProperties.All)]
        [Category("WelroNix")]
        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, " +
        "Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public new object Value
        {
            get { return PickerControl.Value; }
            set 
            {
                // Null or empty text clears the selection. Otherwise the current index is kept if
                // it points at an item with the same text; if not, IndexOf searches by Equals.
                // Example: with Items {"a","b"} and index 1, setting "b" keeps 1, while "c" yields
                // -1.
                if ((value == null) || (value.ToString() == string.Empty))
                {
                    SelectedIndex = -1;
                }
                else
                {
                    ((nxListBoxPickerControl)PickerControl).Refresh(); 

                    //SelectedIndex возвращает позицию, которая отсчитывается с начала
                    int TextIndex = SelectedIndex;

                    if (TextIndex >= Items.Count || TextIndex < 0 || Items[TextIndex].ToString() != value.ToString()) 
                    {
                        SelectedIndex = Items.IndexOf(value);
                    }                                                    
                }
            }
        }

        protected override void DropDownControl_Close(object sender, EventArgs e)
        {
            // Passes the picker's current index back through this control's SelectedIndex setter
            // before the base handler copies the picker value into EditValue.
            SelectedIndex = ((nxListBoxPickerControl)PickerControl).SelectedIndex;
            base.DropDownControl_Close(sender, e);
        }

        /// <summary>
        /// Refreshes only the picker's list; base.Refresh is not called, so the text box itself is
        /// not redrawn here.
        /// </summary>
        public override void Refresh()
        {
            ((nxListBoxPickerControl)PickerControl).Refresh();
        }

        protected override InxPickerControl CreatePickerControl()
        {
            // Button is already set, because the nxUserButtonTextBox constructor runs before the
            // nxBasePicker constructor that triggers this call. It is handed to the picker
            // together with this control as owner.
            return new nxListBoxPickerControl(this, new Control[]
            {
                Button
            });
        }

        protected override void BeforeDrop()
        {
            ((nxListBoxPickerControl)PickerControl).Refresh();
        }      
    }
}
