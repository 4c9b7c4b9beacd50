/*
 * Wraps the base drop-down picker around a file-list control and keeps its own copy of every
 * listing setting. When the drop-down opens, BeforeDrop pushes the current Value and those
 * settings into the control. When it closes, DropDownControl_Close reads the chosen Value back.
 * The control itself is built by CreatePickerControl, which passes this picker as its owner.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using WelroNix.NorsaLia;
using System.IO;
namespace WelroNix
{
    /// <summary>
    /// Drop-down picker that lets the user choose a file from a directory listing.
    /// </summary>
	[System.ComponentModel.ToolboxItem(true)]
    public class nxFilePicker : nxBasePicker, InxFilePickerProperties, InxBasePickerproperties
    {
        /// <summary>
        /// Starts from the process working directory with a match-all search pattern, so a freshly
        /// dropped picker lists the current folder. Value starts as the relative path ".".
        /// </summary>
        public nxFilePicker():base()
        {
            Value = ".";
            baseDirectory = System.IO.Directory.GetCurrentDirectory();
            searchPattern = "*";
            wildCard = "*.*";
            showSize = true;
            showType = true;
        }

 

        #region Properties
        [DefaultValue(".")]
        [Category("WelroNix")]
        public string baseDirectory
        { get; set; }
        [DefaultValue(SearchOption.TopDirectoryOnly)]
        [Category("WelroNix")]
        public SearchOption searchOption { get; set; }

        [DefaultValue("*")]
        [Category("WelroNix")]
        public string searchPattern
        {
            get; set; 
        }


        [Category("WelroNix")]
        public string Value
        {
            get; set;


        }


        [Category("WelroNix")]
        [DefaultValue(-1)]
        public int SelectedIndex
        {
            get; set;
        }



        [Category("WelroNix")]
        [DefaultValue(true)]
        public bool showSize
        {
            get; set; 
        }

        [Category("WelroNix")]
        [DefaultValue(true)]
        public bool showType
        {
            get; set; 
        }

        [Category("WelroNix")]
        public string wildCard
        {
            get; set; 
        }
        #endregion


        public override void Refresh()
        {
            // The drop-down control is refreshed first, and only when one exists, so calling
            // Refresh before any control has been created does not throw.
            if (this.pickerControl!=null ) this.pickerControl.Refresh();

            base.Refresh();
        }



        #region Interface API calls
  
        /// <summary>
        /// Runs each time the drop-down opens, so settings changed in the property grid since the
        /// last drop take effect. The casts assume pickerControl is the nxFilePickerControl that
        /// CreatePickerControl builds.
        /// </summary>
        protected override void BeforeDrop()
        {

              ((nxFilePickerControl)pickerControl).Value = Value;

            ((nxFilePickerControl)pickerControl).wildCard= this.wildCard;
            ((nxFilePickerControl)pickerControl).showSize = this.showSize;
            ((nxFilePickerControl)pickerControl).showType = this.showType;
            ((nxFilePickerControl)pickerControl).searchOption = this.searchOption;
            ((nxFilePickerControl)pickerControl).searchPattern = this.searchPattern;
            ((nxFilePickerControl)pickerControl).baseDirectory = this.baseDirectory;

        
        }

        protected override InxPickerControl CreatePickerControl()
        {
            // Owner is this picker and no extra controls are passed.
            return new nxFilePickerControl(this, null);
        }

        #endregion

        #region Events

        /// <summary>
        /// The sender is the drop-down control. Its Value, last written by the grid's selection
        /// handler, becomes the picker's Value.
        /// </summary>
        protected override void DropDownControl_Close(object sender, EventArgs e)
        {
            Value = ((nxFilePickerControl)sender).Value;
       
        }

 
        #endregion

    }
}
