/*
 * Hosts the file-list drop-down and keeps its own copy of the selection between openings.
 * CreatePickerControl builds an nxFilePickerControl around BackControl and ExtraControls and hands
 * it to toDropDownControl. BeforeDrop pushes the stored SelectedIndex into that control before it
 * opens. DropDownControl_Close copies SelectedIndex and Value back, then repaints. A control Value
 * of "." means nothing has been chosen yet.
 */
using System;
using System.IO;
using System.Windows.Forms;
using WelroNix.NorsaLia;
using System.ComponentModel;

namespace WelroNix
{
    [ToolboxItem(true)]
    public class nxFilePicker : nxBasePicker, InxFilePickerProperties, InxBasePickerproperties
    {
        #region Construction
        public nxFilePicker()
        {
            Value = ".";
            // Captured once at construction, so this is the working directory at that moment, not
            // when the list is later shown.
            baseDirectory = Directory.GetCurrentDirectory();
            searchPattern = "*";
            wildCard = "*.*";
            SelectedIndex = -1;
            showSize = true;
            showType = true;
        }
        #endregion

        #region Properties
        [Category("WelroNix"), DefaultValue(".")]
        public string baseDirectory { get; set; }

        [Category("WelroNix"), DefaultValue(SearchOption.TopDirectoryOnly)]
        public SearchOption searchOption { get; set; }

        [Category("WelroNix"), DefaultValue("*")]
        public string searchPattern { get; set; }

        [Category("WelroNix"), DefaultValue(-1)]
        public int SelectedIndex { get; set; }

        [Category("WelroNix"), DefaultValue(true)]
        public bool showSize { get; set; }

        [Category("WelroNix"), DefaultValue(true)]
        public bool showType { get; set; }

        [Category("WelroNix")]
        public string Value { get; set; }

        [Category("WelroNix")]
        public string wildCard { get; set; }

        #endregion
        #region Methods

        public override void Refresh()
        {
            ((InxFilePicker)pickerControl).SelectedIndex=SelectedIndex;
            base.Refresh();
		}

		protected override void BeforeDrop()
        {
            // While the control still holds the "." placeholder no file was picked, so the
            // selection is cleared to -1 instead of restored.
            if (ipickerControl.Value != ".")
            {
                ((InxFilePicker)ipickerControl).SelectedIndex = SelectedIndex;
                Refresh();
            }
            else
                ((InxFilePicker)ipickerControl).SelectedIndex = -1;

        }

        protected override InxPickerControl CreatePickerControl()
        {
            var picker = new nxFilePickerControl(BackControl, ExtraControls);
            toDropDownControl(picker);
            return picker;
        }

        protected override void DropDownControl_Close(object sender, EventArgs e)
        {
            SelectedIndex=((InxFilePicker)ipickerControl).SelectedIndex;
            Value = ((InxFilePicker)ipickerControl).Value;
            // Invalidate(false) repaints this control without its children, so the new Value shows
            // in the closed picker.
            Invalidate(false);
		}
		#endregion
	}
}
