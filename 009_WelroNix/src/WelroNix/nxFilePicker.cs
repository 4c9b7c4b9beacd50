using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.IO;

namespace WelroNix
{
    /// <summary>
    /// Allows the user to select a file through a drop down.
    /// </summary>
    [ToolboxItem(true)]
    public class nxFilePicker : nxBasePicker, InxFilePickerProperties
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the nxFilePicker
        /// </summary>
        public nxFilePicker() : base()
        {
            // The drop-down list control exists once the base constructor has run, so these
            // settings forward to it.
            this.Value = ".";
            this.baseDirectory = System.IO.Directory.GetCurrentDirectory();
            this.searchPattern = "*";
            this.wildCard = "*.*";
        }

        #endregion Constructor

        #region InxFilePickerProperties Members
        /// <summary>
        /// Gets or sets the base directory
        /// </summary>
        [Category("WelroNix")]
        [DefaultValue(@".")]
        public string baseDirectory
        {
            get
            {
                // Each property casts pickerControl to nxFilePickerControl and forwards, so it
                // holds no value of its own.
                var fp = (nxFilePickerControl)pickerControl;
                return fp.baseDirectory;
            }
            set
            {
                var fp = (nxFilePickerControl)pickerControl;
                fp.baseDirectory = value;
            }
        }

        /// <summary>
        /// Gets or sets whether to search subdirectories.
        /// </summary>
        [Category("WelroNix")]
        [DefaultValue(SearchOption.TopDirectoryOnly)]
        public SearchOption searchOption
        {
            get
            {
                var fp = (nxFilePickerControl)pickerControl;
                return fp.searchOption;
            }
            set
            {
                var fp = (nxFilePickerControl)pickerControl;
                fp.searchOption = value;
            }
        }

        /// <summary>
        /// Gets or sets the file search pattern.
        /// </summary>
        [Category("WelroNix")]
        [DefaultValue("*")]
        public string searchPattern
        {
            get
            {
                var fp = (nxFilePickerControl)pickerControl;
                return fp.searchPattern;
            }
            set
            {
                var fp = (nxFilePickerControl)pickerControl;
                fp.searchPattern = value;
            }
        }

        /// <summary>
        /// Gets the SelectedIndex of the file in the list
        /// </summary>
        [Category("WelroNix")]
        [DefaultValue(-1)]
        public int SelectedIndex
        {
            get
            {
                var fp = (nxFilePickerControl)pickerControl;
                return fp.SelectedIndex;
            }
            set
            {
                var fp = (nxFilePickerControl)pickerControl;
                fp.SelectedIndex = value;
            }
        }

        /// <summary>
        /// Show the File Size Column
        /// </summary>
        [Category("WelroNix")]
        [DefaultValue(true)]
        public bool showSize
        {
            get
            {
                var fp = (nxFilePickerControl)pickerControl;
                return fp.showSize;
            }
            set
            {
                var fp = (nxFilePickerControl)pickerControl;
                fp.showSize = value;
            }
        }

        /// <summary>
        /// Show the File Type Column
        /// </summary>
        [Category("WelroNix")]
        [DefaultValue(true)]
        public bool showType
        {
            get
            {
                var fp = (nxFilePickerControl)pickerControl;
                return fp.showType;
            }
            set
            {
                var fp = (nxFilePickerControl)pickerControl;
                fp.showType = value;
            }
        }

        /// <summary>
        /// Gets/sets the file value in the nxFilePicker
        /// </summary>
        [Category("WelroNix")]
        public string Value
        {
            get
            {
                var fp = (nxFilePickerControl)pickerControl;
                return fp.Value;
            }
            set
            {
                var fp = (nxFilePickerControl)pickerControl;
                fp.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the platform wildcard *.* in Windows
        /// </summary>
        [Category("WelroNix")]
        public string wildCard
        {
            get
            {
                var fp = (nxFilePickerControl)pickerControl;
                return fp.wildCard;
            }
            set
            {
                var fp = (nxFilePickerControl)pickerControl;
                fp.wildCard = value;
            }
        }
        #endregion

        #region Protected Members
        /// <summary>
        /// Refreshes the control
        /// </summary>
        public override void Refresh()
        {
            // Sets the bounds of the SideButton
            SetSideButtonBounds();
        }

        /// <summary>
        /// Fires before the dropdown of the Descendant is dropped
        /// </summary>
        protected override void BeforeDrop() { PrepareDropDown(); }

        /// <summary>
        /// Creates the Descendant picker control
        /// </summary>
        /// <returns></returns>
        protected override InxPickerControl CreatePickerControl()
        {
            // A null list of extra controls is passed to the drop-down's base setup.
            return new nxFilePickerControl(this, null);
        }

        protected override void DropDownControl_Close(object sender, EventArgs e)
        {
            // Closing with no selected row keeps the previous value.
            if (SelectedRow != null)
            {
                var fp = (nxFilePickerControl)pickerControl;
                // The hidden full-path column supplies the value, not the displayed name.
                Value = (string)SelectedRow.Cells[fp.PathIndex].Value;
            }
        }
        #endregion
    }
}
