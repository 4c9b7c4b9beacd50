/*
 * A picker whose drop-down is a nxListBoxPickerControl: Items, DropDownCount, SelectedIndex and
 * Value all read and write that control. The base class builds the control on the first read of
 * PickerControl, which already happens during the base constructor. Writing SelectedIndex passes
 * the control's selected value on to Value. Writing Value sets the box text, raises ValueChanged
 * and selects that value in the list. BeforeDrop pushes the index into the list before it opens,
 * and DropDownControl_Close copies the list's selection back into Value before the base close
 * hides it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelroNix
{
    [ToolboxItem(true)]
    public class nxListBoxPicker : nxBasePicker, InxListBoxPickerProperties
    {
        /// <summary>
        /// The base constructor has already made the list control through CreatePickerControl, so
        /// these three writes reach it. No ValueChanged handler can be attached yet, so the event
        /// raised by writing Value goes to nobody.
        /// </summary>
        public nxListBoxPicker()
            : base()
        {
            Value = String.Empty;
            DropDownCount = 8;
            SelectedIndex = -1;
        }

        #region Public ArrayList Items
        /// <summary>
        /// The list lives in the drop-down control; Content makes the designer write the list's
        /// contents rather than the list object.
        /// </summary>
        [Category("WelroNix"),
        Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public System.Collections.ArrayList Items
        {
            get { return ((nxListBoxPickerControl)PickerControl).Items; }
            set { ((nxListBoxPickerControl)PickerControl).Items = value; }
        }
        #endregion

        #region Public int DropDownCount
        [Category("WelroNix"),
        DefaultValue(8)]
        public int DropDownCount
        {
            get { return ((nxListBoxPickerControl)PickerControl).DropDownCount; }
            set { ((nxListBoxPickerControl)PickerControl).DropDownCount = value; }
        }
        #endregion
        #region Public int SelectedIndex
        [Category("WelroNix"),
        DefaultValue(-1),
        RefreshProperties(RefreshProperties.All)]
        public int SelectedIndex
        {
            get { return ((nxListBoxPickerControl)PickerControl).SelectedIndex; }
            // Value is assigned after the index, so the text and ValueChanged follow the new
            // selection; when the control reports no selected value, Value and the text stay as
            // they were.
            set { ((nxListBoxPickerControl)PickerControl).SelectedIndex = value; if (((nxListBoxPickerControl)PickerControl).SelectedValue != null) Value = ((nxListBoxPickerControl)PickerControl).SelectedValue; }			
        }
        #endregion

		#region Public object Value
		[Category("WelroNix"),
		RefreshProperties(RefreshProperties.All),
		Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
		public new object Value
        {
            get { return ((nxListBoxPickerControl)PickerControl).SelectedValue; }
            // ValueChanged is raised before the list's SelectedValue is written, so a handler
            // reading Value still gets the earlier selection. The finally block writes the value
            // even if a handler or the conversion throws. A null value gives empty text.
            set { try { DoValueChanged(); Text = Convert.ToString(value); } finally { ((nxListBoxPickerControl)PickerControl).SelectedValue = value; } }
        }
		#endregion

		#region protected override void DropDownControl_Close
		protected override void DropDownControl_Close(object sender, EventArgs e)
        {
            try
            {
                // When the picker's SelectedIndex is -1, the list's SelectedValue is still copied
                // into Value. The base close in finally hides the drop-down and takes its
                // DialogResult even if this throws.
                if (DialogResult == System.Windows.Forms.DialogResult.OK && PickerControl.SelectedIndex >= 0)
                    Value = ((nxListBoxPickerControl)PickerControl).SelectedValue;
                else if (SelectedIndex == -1)
                    Value = ((nxListBoxPickerControl)PickerControl).SelectedValue;
            }
            catch
            {
                throw;
            }
            finally
            {
                base.DropDownControl_Close(sender, e);
            }
        }
        #endregion
		#region public override void Refresh
		public override void Refresh()
        {
            try
            {
                if (PickerControl != null)
                {
                    ((nxListBoxPickerControl)PickerControl).hideScroll = false;
                    PickerControl.Refresh();
                }
                base.Refresh();
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region protected override InxPickerControl CreatePickerControl()
        protected override InxPickerControl CreatePickerControl()
        {
            try
            {
                return new nxListBoxPickerControl(this, null);
            }
            catch
            {
                throw;
            }
        }
        #endregion
        #region protected override void BeforeDrop()
        protected override void BeforeDrop()
        {
            try
            {
                // DropDown calls this before positioning and showing the list, so the list opens
                // on the picker's current index.
                PickerControl.SelectedIndex = this.SelectedIndex;
                base.BeforeDrop();
            }
            catch
            {
                throw;
            }
        }
        #endregion
    }
}
